/*
 * Shows a two-page tutorial in a UI Text until it has been dismissed once. Closing stores "true"
 * under tutorMissions, which Start parses to keep the object hidden on later loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionsTutor : MonoBehaviour {

	public Text text;

	string[] texts;
	int index;

	void Start () {
		texts = new string[2];
		if (!System.Convert.ToBoolean (PlayerPrefs.GetString ("tutorMissions", "false"))) {
			gameObject.SetActive (true);
		}


		if (System.Convert.ToBoolean (PlayerPrefs.GetString ("tutorMissions", "false"))) {
			gameObject.SetActive (false);
		}


		texts [0] = "Each spaceship has three types of missions. Delivering, repairing, and launching.";
		texts [1] = "Firstly, choose a mission and get to the destination point. Then you'll see a button, named \"Dock\", \"Set up\" or \"Repair\". Click it and your task will be finished!";

		NextText ();
		
	}
	

	public void NextText() {
		// With two pages, Start shows page 0 and index becomes 1, the next call shows page 1 and
		// index becomes 2, and the third call closes.
		if (index == texts.Length) {
			CloseTutor();
		}
		else {
			text.text = texts [index];
		}
		index ++;
	}

	public void CloseTutor() {
		Debug.Log (index);
		Debug.Log ("Close tutor");
		gameObject.SetActive (false);
		PlayerPrefs.SetString ("tutorMissions", "true");
	}




	// Update is called once per frame
	void Update () {
	
	}
}
