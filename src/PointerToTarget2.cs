/*
 * Points an arrow at the target given to InitTarget. While the target is on screen, the arrow is
 * hidden and the TargetLabel is shown. Otherwise the label is hidden and the arrow moves to where
 * the line from the screen centre toward the target crosses the border, turned to face outward.
 * Nothing happens until InitTarget has set t.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointerToTarget2 : MonoBehaviour
{

    public GameObject goTarget;
    public Transform t;
    public Transform t2;
    public TargetLabel targetLabel;

    public void InitTarget(GameObject go)
    {
        t = go.transform;
        t2 = gameObject.transform;
        targetLabel = FindObjectOfType<TargetLabel>();
        targetLabel.target = t;
    }

   
    void FixedUpdate()
    {
        if ( t != null )
        {
              PositionArrow();
        }
      
    }

    void PositionArrow()
    {
        Vector3 target = Camera.main.WorldToScreenPoint(t.position);
        // x and y are checked in pixels; a point behind the camera (negative z) is off screen.
        if (target.z > 0 && onScreen(target))
        {
            GetComponent<Image>().enabled = false;
            targetLabel.gameObject.SetActive(true);
            return;
        }
        GetComponent<Image>().enabled = true;
        targetLabel.gameObject.SetActive(false);
        Vector3 screenCenter = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        float angle = Mathf.Atan2(target.y - screenCenter.y, target.x - screenCenter.x) * Mathf.Rad2Deg;
        float kEdges;
        // Divided as floats: 1920 over 1080 gives 1.78, cornerAngle 129.6, and edge borders at
        // about 32°, 148°, 212° and 328°.
        if (Screen.width > Screen.height)
            kEdges = (float)Screen.width / Screen.height;
        else
            kEdges = (float)Screen.height / Screen.width;
        float cornerAngle = 360 / (kEdges + 1);

        // The angle runs from 0 to 360 counter-clockwise from the right: edge 0 is right, 1 is
        // top, 2 is left and 3 is bottom.
        if (angle < 0) angle = angle + 360;
        int edgeLine = 0;

        if (angle < cornerAngle / 4)
        {
            edgeLine = 0;
        }
        else if (angle < 180 - cornerAngle / 4)
        {
            edgeLine = 1;
        }
        else if (angle < 180 + cornerAngle / 4)
        {
            edgeLine = 2;
        }
        else if (angle < 360 - cornerAngle / 4)
        {
            edgeLine = 3;
        }
        else
        {
            edgeLine = 0;
        }

        // A z of 10 puts the arrow 10 units in front of the camera; its z rotation equals the
        // angle, so 0° faces right.
        t2.position = Camera.main.ScreenToWorldPoint(intersect(edgeLine, screenCenter, target) + new Vector3(0, 0, 10));
        t2.eulerAngles = new Vector3(t2.eulerAngles.x, t2.eulerAngles.y, angle);
    }

    /// <summary>
    /// Each edge is stored as A1·x + B1·y = C1 across xEdges, yEdges and zEdges: edge 0 is x =
    /// width, 1 is y = height, 2 is x = 0 and 3 is y = 0. The centre-to-target line is A2·x + B2·y
    /// = C2, and Cramer's rule gives the crossing point. At 1920×1080 with the target at (2920,
    /// 540), edge 0 yields (1920, 540).
    /// </summary>
    Vector3 intersect(int edgeLine, Vector3 line2point1, Vector3 line2point2)
    {

        float[] xEdges = { -Screen.height, 0, Screen.height, 0 };
        float[] yEdges = { 0, -Screen.width, 0, Screen.width };
        float[] zEdges = { -Screen.width * Screen.height, -Screen.width * Screen.height, 0, 0 };

        float A2 = line2point2.y - line2point1.y;
        float B2 = line2point1.x - line2point2.x;
        float C2 = A2 * line2point1.x + B2 * line2point1.y;
        float det = xEdges[edgeLine] * B2 - A2 * yEdges[edgeLine];
        return new Vector3((B2 * zEdges[edgeLine] - yEdges[edgeLine] * C2) / det,
                    (xEdges[edgeLine] * C2 - A2 * zEdges[edgeLine]) / det, 0);
    }
    /// <summary>
    /// Takes a Vector2, so z is dropped; the caller checks z on its own.
    /// </summary>
    bool onScreen(Vector2 input)
    {
        if (input.x > Screen.width || input.x < 0 || input.y > Screen.height || input.y < 0) return false;
        return true;
    }
}
