/*
 * Walks a first-time player through five upgrade hints, one per NextText call. The component stays
 * active only while the "tutorUpgrade" preference parses as false. After the last hint, CloseTutor
 * stores "true" so the tutorial stays hidden on later visits.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeTutor : MonoBehaviour
{
    public Text text;
    string[] texts;
    int index;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log(Convert.ToBoolean(PlayerPrefs.GetString("tutorUpgrade", "false")));
        texts = new string[5];
        // Convert.ToBoolean parses the stored string, with "false" as the default when nothing is
        // saved, so a new player sees the tutorial.
        if (!Convert.ToBoolean(PlayerPrefs.GetString("tutorUpgrade", "false")))
        {
            gameObject.SetActive(true);
        }
        if (Convert.ToBoolean(PlayerPrefs.GetString("tutorUpgrade", "false")))
        {
            gameObject.SetActive(false);
        }
        texts[0] = "If you have enough money, you can upgrade your spaceship. There are three things to improve.";
        texts[1] = "First is Speed. It increases power of the engine. It allows you to fly to the destination points faster.";
        texts[2] = "Second is Fuel. It increases the amount of fuel you can have. It allows you to fly further.";
        texts[3] = "Third is Capacity. It increases payload capability. Remember, the heavier your cargo -the more money you get.";
        texts[4] = "Each parameter has ten steps of upgrade. Spare no expense to improve spaceships, son!";
        // Shows texts[0] and advances index to 1.
        NextText();
    }

    public void NextText()
    {
        // After all five hints are shown, index is 5, which equals texts.Length. The next call
        // closes the tutorial instead of reading past the array.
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
        
        // Saving the flag before deactivating keeps the tutorial from reopening when the scene
        // loads again.
        PlayerPrefs.SetString("tutorUpgrade", "true");
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
