/*
 * Spawns the mission target when the scene starts and updates an on-screen elapsed-time clock
 * every frame. The mission type from CurrentMission selects the prefab and orbit radius.
 * RandomCircle then picks a point at that radius around centerPoint. The spawned object is handed
 * to Pointer3D and PointerToTarget2 so that they track it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionTargetGenerator : MonoBehaviour
{
    public GameObject station;
    public GameObject hubble;
    public GameObject point;
    public Transform centerPoint;
    public Text time;
    public Text distance;
    public float _time;
    public float _distance;

    public float timer = 0;
    public float seconds;
    public float minutes;
    public Vector3 targetPos;

    public int numObjects = 10;
    GameObject _prefab;

    private string missionType;
    private float radius;
    private float stationRadius = 3000f;
    private float hubbleRadius = 5000f;
    private float satelliteRadius = 6000f;

    string[] types;

	void Start ()
	{
        missionType = CurrentMission.type;
        types = new string[] { "repair", "launch", "cargo" };
        // These strings match the MissionElement.MissionsTypes names, because Missions.ToGame
        // stores the enum's ToString value in CurrentMission.type.
        switch (missionType)
        {
            case "repair":
                radius = hubbleRadius;
                _prefab = hubble;
                break;
            case "launch":
                radius = satelliteRadius;
                _prefab = point;
                break;
            case "cargo":
                radius = stationRadius;
                _prefab = station;
                break;
        }

        Vector3 center = centerPoint.position;

	    // The loop runs once, so exactly one target is created.
	    for (int i = 0; i < 1; i++)
	    {
            Debug.LogError("AAAAAA");
	        Vector3 pos = RandomCircle(center);

	        // Turns the object so that its forward axis points toward the center.
	        Quaternion rot = Quaternion.FromToRotation(Vector3.forward, center - pos);
	        GameObject orbit = Instantiate(_prefab, pos, rot);

	        targetPos = orbit.transform.position;
	        FindObjectOfType<Pointer3D>().target = orbit.transform;
	        FindObjectOfType<PointerToTarget2>().InitTarget(orbit);
            Debug.Log("Pos: "+pos+"Rot: "+rot);
	    }
	}

    void Update()
    {
        TimerUpdate();
    }
 
	Vector3 RandomCircle ( Vector3 center)
	{
        float ang = Random.value * 360;
	    // This local radius hides the field and is chosen again by the same switch on missionType.
	    float radius = 0f;
        switch (missionType)
        {
            case "repair":
                radius = hubbleRadius;
                break;
            case "launch":
                radius = satelliteRadius;
                break;
            case "cargo":
                radius = stationRadius;
                break;
        }

        Vector3 pos;
		// x and y lie on a circle of the chosen radius, while z adds radius times sin times cos of
		// the angle. For the cargo radius of 3000 at 45°, the offset from the center is about
		// (2121, 2121, 1500).
		pos.x = center.x + radius * Mathf.Sin(ang * Mathf.Deg2Rad);
		pos.y = center.y + radius * Mathf.Cos(ang * Mathf.Deg2Rad);
		pos.z = center.z + radius * Mathf.Sin(ang * Mathf.Deg2Rad) * Mathf.Cos(ang * Mathf.Deg2Rad);
		return pos;
	}

    public void TimerUpdate()
    {
        // Time.deltaTime is scaled, so the clock stops whenever time is frozen. At 125.7 seconds,
        // minutes is 2 and seconds is 5, which shows as "02:05".
        timer = timer + Time.deltaTime;
        minutes = Mathf.Floor(timer / 60);
        seconds = Mathf.Floor(timer % 60);

        time.text = minutes.ToString("00") + ":" + seconds.ToString("00");
    }
}
