using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public Button playButton;
    public GameObject Dummy;

    // Use this for initialization
    void Start()
    {
        // Stops the device screen from dimming or locking. The setting is app-wide, not limited to
        // this scene.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        playButton.onClick.AddListener(() => { StartGame(); });
    }

    void StartGame()
    {
        Dummy.SetActive(true);
        SceneManager.LoadScene("Hangar");
    }

    // Update is called once per frame
    void Update()
    {
    }
}
