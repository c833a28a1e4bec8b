/*
 * Runs the ring flight level and the scene changes out of it. Awake registers the static Instance
 * and turns on the ship whose name matches the stored "currentShip" preference. ToNextRing shows
 * one ring at a time and loads the Earth scene after the last one. The pause and game-over
 * handlers set Time.timeScale to 0, and each handler that loads a scene sets it back to 1 first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Stratosphere : MonoBehaviour
{
    public GameObject[] rings;
    public int currentIndex;
    public GameObject[] ships;
    public static Stratosphere Instance;
    public GameObject lose;
    public GameObject pausePopup;
    public GameObject[] displays;
    public GameObject Dummy;
    void Awake()
    {
        Instance = this;
        foreach (var item in ships)
        {
            // Any ship with a matching name is turned on, and the others keep their scene state.
            if(item.name == PlayerPrefs.GetString("currentShip"))
            {
                item.SetActive(true);
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ToNextRing()
    {
        rings[currentIndex].SetActive(false);
        // With 3 rings, leaving index 2 makes currentIndex 3, which equals rings.Length, so the
        // level moves to orbit instead of indexing past the array.
        currentIndex = currentIndex + 1;
        if(currentIndex == rings.Length)
        {
            ToOrbit();
            return;
        }
        rings[currentIndex].SetActive(true);
    }

    public void ToOrbit()
    {
        Dummy.SetActive(true);
        SceneManager.LoadScene("Earth Scene");
    }

    public void GameOver()
    {
        lose.SetActive(true);
        // Freezes time-scaled updates and physics while the lose screen is shown.
        Time.timeScale = 0;
        GMHZ_Show.Instance.ShowNow();
    }

    public void ToHangar()
    {
        // Time.timeScale is global and survives a scene load, so it is reset here or the next
        // scene would start frozen after a game over or pause.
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
        foreach (var item in displays)
        {
            // Flips each display on its own, so displays that start in different states stay
            // opposite to each other.
            item.SetActive(!item.activeSelf);
        }
    }

    public void ToSpace()
    {
        Time.timeScale = 1;
        DataView.Instance.gasJoystick.gameObject.SetActive(false);
        DataView.Instance.torqueJoystick.gameObject.SetActive(false);
        Dummy.SetActive(true);
        SceneManager.LoadScene("shuttleLevel");
    }
}
