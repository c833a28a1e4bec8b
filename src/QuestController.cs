/*
 * Ends a mission when the player clicks the quest button. ShowButton reveals the button, labelled
 * for CurrentMission.type, and the click runs EndQuest. EndQuest shows the result popup and the
 * reward, adds the reward to saved gold and freezes time. Replay and ToHangar load the named
 * scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class QuestController : MonoBehaviour {

    public Button questButton;
    public string[] messages;
    public GameObject popup;

    void Start()
    {
        messages = new string[] { "Dock", "Set Up", "Repair" };
        questButton.onClick.AddListener(() =>
        {
            EndQuest();

        });
    }

        

    public void ShowButton()
    {
        questButton.gameObject.SetActive(true);

        string buttonString = string.Empty;
        // A type other than the three listed leaves the label empty.
        switch (CurrentMission.type)
        {
            case "repair":
                buttonString = "REPAIR";
                break;
            case "launch":
                buttonString = "SET UP";
                break;
            case "cargo":
                buttonString = "DOCK";
                break;
            default:
                break;
        }
        // The label text is read from the button's first child.
        questButton.transform.GetChild(0).GetComponent<Text>().text = buttonString;
    }
       

	
	void Update ()
    {
	}

    void EndQuest()
    {
        GMHZ_Show.Instance.ShowNow();
        popup.SetActive(true);
        Debug.Log((int)CurrentMission.reward);
        Debug.Log(PlayerPrefs.GetInt("gold"));
        GameObject.Find("BonusCount").GetComponent<Text>().text = CurrentMission.reward.ToString();
        // Gold reads as 0 when unset. The button is hidden so the reward is added once.
        questButton.gameObject.SetActive(false);
        PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + (int)CurrentMission.reward);
        Debug.Log(PlayerPrefs.GetInt("gold"));
        // A timeScale of 0 stops scaled time, which halts motion driven by it while the popup is
        // up.
        Time.timeScale = 0f;
        Debug.Log("WIN");

    }

    public void Replay()
    {
        SceneManager.LoadScene("shuttleLevel");
    }

    public void ToHangar()
    {
        SceneManager.LoadScene("Hangar");
    }
}
