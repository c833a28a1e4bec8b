/*
 * Runs the orbital scene that ShuttleController ends through its GameOver. Awake registers the
 * singleton and shows the ship whose object name matches the "currentShip" preference. Game over
 * and pause stop the game by setting Time.timeScale to 0; every way out puts it back to 1, hides
 * both joysticks and shows Dummy before loading the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Cameras;

public class Space2 : MonoBehaviour
{
    public GameObject[] ships;

    public static Space2 Instance;

    public GameObject lose;
    public GameObject pausePopup;
    public GameObject[] displays;

    public GameObject Dummy;
    private void Awake()
    {
        // Set in Awake so the shuttle can reach it as soon as its own Start runs.
        Instance = this;

        // Ships whose names do not match are left as they are, so none shows if the preference
        // matches no name.
        for (var i = 0; i < ships.Length; i++)
        {
            if (ships[i].name == PlayerPrefs.GetString("currentShip"))
            {
                ships[i].SetActive(true);
            }
        }

    }

    public void GameOver()
    {
        lose.SetActive(true);
        Time.timeScale = 0;
        // Freezing time here is undone only by ToHangar, Replay or ToUpgrade.
        MIBEVO_Show.Instance.ShowNow();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ToHangar()
    {
        // timeScale is global and survives scene loads, so it must be reset before leaving a
        // frozen scene.
        Time.timeScale = 1;
        DataView.Instance.gasJoystick.gameObject.SetActive(false);
        DataView.Instance.torqueJoystick.gameObject.SetActive(false);
        Dummy.SetActive(true);
        SceneManager.LoadScene("Hangar");
    }

    public void Replay()
    {
        Time.timeScale = 1;
        DataView.Instance.gasJoystick.gameObject.SetActive(false);
        DataView.Instance.torqueJoystick.gameObject.SetActive(false);
        Dummy.SetActive(true);
        SceneManager.LoadScene("shuttleLevel");
    }

    public void ToUpgrade()
    {
        Time.timeScale = 1;
        DataView.Instance.gasJoystick.gameObject.SetActive(false);
        DataView.Instance.torqueJoystick.gameObject.SetActive(false);
        Dummy.SetActive(true);
        SceneManager.LoadScene("Upgrades");
    }

    public void OpenPause()
    {
        pausePopup.SetActive(true);
        Time.timeScale = 0;
    }

    public void ClosePause()
    {
        pausePopup.SetActive(false);
        Time.timeScale = 1;
    }

    public void FadeDisplays()
    {
        foreach (var display in displays)
        {
            // Each display flips on its own, so a mix of shown and hidden displays swaps states
            // rather than all aligning.
            display.SetActive(!display.activeSelf);
        }
    }
}
