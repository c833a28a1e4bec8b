/*
 * Builds a y-sorted set of reference points from this object's children plus the midpoint of each
 * adjacent pair. On each CheckDistance call it finds the reference point nearest a tracked
 * transform and drives the shared TrajectoryDisplay: it raises or clears a wrong-way flag and
 * passes the nearest distance and a z-side direction to RotatePlot. Start must run before
 * CheckDistance, since Start fills the list that CheckDistance reorders.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BuildTrajectory : MonoBehaviour
{
    public Transform firtsPoint;
    public Transform lastPoint;
    public List<Transform> points;
    public int currentIndex = 0;
    public TrajectoryDisplay trajectoryDisplay;

    // Use this for initialization  
    void Start()
    {
        trajectoryDisplay = FindObjectOfType<TrajectoryDisplay>();
        points = new List<Transform>();
        foreach (Transform point in transform)
        {
            points.Add(point);
        }
        List<Transform> midpoints = new List<Transform>();
        for (int i = 0; i < points.Count - 1; i++)
        {
            GameObject midpoint = new GameObject();
            midpoint.name += i;
            midpoint.transform.parent = gameObject.transform;
            // Midpoints follow child hierarchy order, so N children yield N-1 midpoints; children
            // at y 0 and y 10 give one at y 5, which sorts between them.
            midpoint.transform.position = (points[i].position + points[i + 1].position) / 2;
            midpoints.Add(midpoint.transform);
        }
        foreach (Transform point in midpoints)
        {
            points.Add(point);
        }

        points = points.OrderBy(x => x.position.y).ToList();


    }

    public void CheckDistance(Transform t)
    {
        // Vector2.Distance drops z, so nearness is measured in the x-y plane only, and the
        // in-place re-sort leaves the nearest point at index 0.
        points = points.OrderBy(x => Vector2.Distance(t.position, x.position)).ToList();

        if (Vector2.Distance(t.position, points[0].position) > 100f)
        {
            trajectoryDisplay.isWrongWay = true;
            trajectoryDisplay.TextPingPong();

        }
        else
        {
            trajectoryDisplay.isWrongWay = false;
            trajectoryDisplay.CancelInvoke();
        }


        int dir = 0;
        if (t.position.z > points[0].position.z)
        {
            dir = -1;
        }
        if (t.position.z < points[0].position.z)
        {
            dir = 1;
        }
        trajectoryDisplay.RotatePlot(Vector2.Distance(t.position, points[0].position), dir);


    }
    // Update is called once per frame  
    void Update()
    {
    }



}
