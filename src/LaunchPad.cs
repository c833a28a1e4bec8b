/*
 * Runs the shuttle launch scene. On load it stops the menu music, resets the time scale and
 * activates only the ship whose name matches the saved "currentShip". It then provides UI handlers
 * for the countdown, pause, game over and scene changes. Pausing and losing freeze play by setting
 * Time.timeScale to 0, and both scene-loading handlers set it back to 1 before loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LaunchPad : MonoBehaviour
{
    public GameObject[]ships;

    public static LaunchPad Instance;
    public GameObject win;
    public GameObject lose;
    public GameObject pausePopup;
    public GameObject[] displays;
    public GameObject Dummy;
    public Text countdownLabel;

    private int countdown = 10;

    void Awake()
    {
		if(NTMusic.instance != null && NTMusic.instance.isActiveAndEnabled)
		{
			NTMusic.instance.Stop();
		}
        // Time.timeScale persists across scene loads, so a scene entered while time is frozen
        // would otherwise stay frozen.
        Time.timeScale = 1;
        Instance = this;
        foreach(GameObject obj in ships)
        {
            if(obj.name == PlayerPrefs.GetString("currentShip"))
            {
                obj.SetActive(true);
            }
        }
    }

    public void StartCountdown()
    {
        countdownLabel.gameObject.SetActive(true);
        StartCoroutine(Countdown());
    }

    /// <summary>
    /// Waits one second, then shows 9 down to 0 one second apart and hides the label.
    /// WaitForSeconds uses scaled time, so the countdown halts while the game is paused.
    /// </summary>
    IEnumerator Countdown()
    {
        yield return new WaitForSeconds(1f);
        while (countdown > 0)
        {
            countdown -= 1;
            countdownLabel.text = "" + countdown;
            yield return new WaitForSeconds(1f);
        }
        countdownLabel.enabled = false;
    }

    void Start()
    {
        MIBEVO_Show.Instance.ShowNow();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void GameOver()
    {
        lose.SetActive(true);
        Time.timeScale = 0;
        MIBEVO_Show.Instance.ShowNow();

    }

    public void ToHangar()
    {
        Time.timeScale = 1;
        Dummy.SetActive(true);
        SceneManager.LoadScene("Hangar");
    }

    public void Replay()
    {
        Time.timeScale = 1;
        Dummy.SetActive(true);
        SceneManager.LoadScene("shuttleLevel");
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
        foreach (GameObject g in displays)
        {
            // Flips each display's own active flag, so a second call restores the earlier state.
            g.SetActive(!g.activeSelf);
        }
    }
}
