/*
 * Shows the intro tutorial until it is dismissed once: Start reads the "tutorMenu" PlayerPrefs
 * flag that CloseTutor sets to decide visibility, and NextText pages through the texts.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TutorMenu : MonoBehaviour {

	private int index;
	public Text text;
	private string[] texts;

	void Start () {
		if (!Convert.ToBoolean( PlayerPrefs.GetString( "tutorMenu", "false" ) ) )
			gameObject.SetActive( true );
		
		if (Convert.ToBoolean( PlayerPrefs.GetString( "tutorMenu", "false" ) ) )
			gameObject.SetActive( false );

		texts = new string[] {
			"Welcome aboard, captain! Keen to explore space? You'll have the chance to do it!",
			"Now your mission is to buy spaceships, upgrade them and do different types of tasks. Trust me, sometimes is hard, but exciting!"
		};

		NextText ();
	}

	public void CloseTutor () {
		gameObject.SetActive (false);
		PlayerPrefs.SetString("tutorMenu", "true");
	}

	/// <summary>
	/// Index starts at 0, so Start shows page 0; the next call shows page 1, and the third call
	/// (index 2) closes.
	/// </summary>
	public void NextText () {
		if (index == texts.Length)
			CloseTutor ();
		else
			text.text = texts [index];

		index++;
	}


	void Update () {
		
	}
}
