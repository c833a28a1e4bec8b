/*
 * Runs a one-time gameplay tutorial. On start it shows or hides its own object depending on the
 * tutorGameplay flag in PlayerPrefs, fills seven hint strings and shows the first. Each NextText
 * call advances one hint, and the call after the last hint hides the object and stores the flag as
 * true, so later sessions skip the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayTutor : MonoBehaviour {
    public Text text;
    string[] texts;
    int index;
	// Use this for initialization
	void Start () {
        texts = new string[7];
        // The flag is stored as a string and parsed with Convert.ToBoolean; a missing key defaults
        // to "false", so the tutorial shows.
        if (!System.Convert.ToBoolean(PlayerPrefs.GetString("tutorGameplay", "false")))
        {
            this.gameObject.SetActive(true);
        }
        if(System.Convert.ToBoolean(PlayerPrefs.GetString("tutorGameplay", "false")))
        {
            this.gameObject.SetActive(false);
        }
        texts[0] = "Press the button on the left on the screen to start.";
        texts[1] = "On the second and third stages keep the lever on the up position. On the third stage you'll be able to adjust throttle and drive your ship.";
        texts[2] = "There are two displays. First shows info like: your speed, altitude, mass and atmosphere pressure.";
        texts[3] = "Second display shows a calculated trajectory (green) and your real one (red). If you are too far from the desirable trajectory, you'll see a notification \"Correct your trajectory\".";
        texts[4] = "When you successfully enter the orbit, you'll see an arrow, which shows you where your destination point is.";
        texts[5] = "Don't forget that the Left lever is for engine power. Turn it up to move forward or turn it down to reverse. Right joystick allows you to turn your ship up, down, left and right.";
        texts[6] = "Watch how much fuel you have. If it is not enough - you'll fall.";
        NextText();
    }
	
    public void NextText()
    {
        Debug.Log("Next");
        // Start has already shown index 0, so six more calls show hints 1 to 6 and the seventh
        // closes the tutorial; index keeps counting after that.
        if (index == texts.Length)
        {
            CloseTutor();
        }
        else
        {
            text.text = texts[index];
        }
        index++;
        
    }

    public void CloseTutor()
    {
        this.gameObject.SetActive(false);
        PlayerPrefs.SetString("tutorGameplay", "true");
    }

	// Update is called once per frame
	void Update () {
		
	}
}
