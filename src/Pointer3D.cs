using UnityEngine;

public class Pointer3D : MonoBehaviour {

    public Transform target;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if ( target != null )
        {
            // LookAt resets the whole rotation each frame, so the extra 90° about X never
            // accumulates.
            gameObject.transform.LookAt(target.position);
            gameObject.transform.rotation = transform.rotation * Quaternion.Euler(90f, 0, 0);
        }
        
    }
}
