/*
 * Upgrade screen controller that shows the stored gold amount, exposes itself as a static Instance
 * for upgrade rows, and loads the Hangar scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Upgrade : MonoBehaviour
{
    public Text gold;
    public static Upgrade Instance;
    public GameObject Dummy;

    void Awake()
    {
        // Gold defaults to 0 when nothing is stored yet.
        UpdateGold();
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UpdateGold()
    {
        gold.text = PlayerPrefs.GetInt("gold", 0).ToString();
    }

    public void ToHangar()
    {
        Dummy.SetActive(true);
        SceneManager.LoadScene("Hangar");
    }
}
