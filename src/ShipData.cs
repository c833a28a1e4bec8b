using UnityEngine;

/// <summary>
/// Per-ship stats set in the Inspector. None of these fields is read in this file.
/// </summary>
public class ShipData : MonoBehaviour {

	public string shipName;
	public int fuel;
	public int speed;
	public int cargoSpace;
	public int price;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
