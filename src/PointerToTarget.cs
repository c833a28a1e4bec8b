/*
 * Each frame, places an arrow on the edge of the camera's view that points toward a target behind
 * the camera or outside the viewport, and hides it while the target is in view.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointerToTarget : MonoBehaviour {

    public GameObject goTarget;
    public Camera myCamera;

    void Update()
    {
        PositionArrow();
    }

    void PositionArrow()
    {
            GetComponent<Renderer>().enabled = false;
            Vector3 target = myCamera.WorldToViewportPoint(goTarget.transform.position);
        if (target.z < myCamera.nearClipPlane)
        {
            GetComponent<Image>().enabled = false;
            return;
        }

        if (target.x >= 0 && target.x <= 1 && target.y >= 0 && target.y <= 1)
        {
            GetComponent<Image>().enabled = false;
            return;
        }
        GetComponent<Renderer>().enabled = true;
        GetComponent<Image>().enabled = true;
            // Viewport coordinates are shifted to the centre and the angle runs clockwise from up:
            // a target at (1.5, 0.5) gives x 1, y 0 and an angle of 90°, so the z rotation is -90°
            // and the position is (1, 0.5), the middle of the right edge.
            target.x -= 0.5f;
            target.y -= 0.5f;
            target.z = 0;
            float angle = Mathf.Atan2(target.x, target.y);
            transform.localEulerAngles = new Vector3(0, 0, -angle * Mathf.Rad2Deg);
            target.x = 0.5f * Mathf.Sin(angle) + 0.5f;
            target.y = 0.5f * Mathf.Cos(angle) + 0.5f;
            target.z = myCamera.nearClipPlane + 0.01f;
            transform.position = myCamera.ViewportToWorldPoint(target);
    }
}
