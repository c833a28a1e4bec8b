using UnityEngine;

public class CloudRotation : MonoBehaviour
{
	//planet rotation speed
	public float planetSpeedRotation = 3.0F;

	void Start () {

	}
	/// <summary>
	/// Scaled by deltaTime, so planetSpeedRotation is in degrees per second around the Y axis.
	/// </summary>
	void Update () {
		//cloud rotation
		transform.Rotate (Vector3.up * Time.deltaTime * planetSpeedRotation);
	}
}
