/*
 * Drives the ship hangar screen. It seeds each ship's base stats and the starter unlock into
 * PlayerPrefs, shows a chosen ship's upgraded stats with either its price or the go state, buys
 * locked ships with gold, and leaves for the Missions or Upgrades scene. SetLabels is the hub: it
 * reads the stat string, applies upgrade levels, refreshes the buy button and, for the selected
 * ship, copies the figures into CurrentShipData for other scenes. _currentShip and
 * _priceCurrentShip carry the shown ship from SetLabels to PressBuyButton.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Hangar : MonoBehaviour
{
    public static Hangar Instance;
    public Text speedLabel;
    public Text fuelLabel;
    public Text cargoSpaceLabel;
    public Text shipNameLabel;
    public Text priceLabel;
    public Text goldLabel;
    public Button BuyButton;
    public Image IconBuyButton;
    public Text go;
    public GameObject Dummy;



    string _currentShip;
    float _priceCurrentShip;
    //BASE STATS
    private int _speed;
    private int _fuel;
    private int _cargo;


    void Awake()
    {
        Time.timeScale = 1;
        Instance = this;
        InitBaseStats();
        GoldUpdate();
        // Music is started only when an NTMusic instance exists and is not both active and
        // enabled.
        if (NTMusic.instance != null && !NTMusic.instance.isActiveAndEnabled)
        {
            FindObjectOfType<NTMusic>().Play();
        }


    }
    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Overwrites the stat strings on every Awake. Each string holds semicolon-separated "key:
    /// value" fields, read by position: name 0, speed 1, fuel 2, cargo 3, price 4.
    /// </summary>
    void InitBaseStats()
    {
        PlayerPrefs.SetString("BaseSpaceBee", "name: SPACE BEE; speed: 10000; fuel: 300000; cargo: 1500; price: 0");
        PlayerPrefs.SetString("BasePhotonM", "name: PHOTON M; speed: 15000; fuel: 400000; cargo: 3000; price: 10000");
        PlayerPrefs.SetString("BaseNeedleX", "name: NEEDLE X; speed: 20000; fuel: 500000; cargo: 5000; price: 20000");
        PlayerPrefs.SetString("BaseStarDagon", "name: STAR DAGON; speed: 25000; fuel: 700000; cargo: 7000; price: 30000");
        PlayerPrefs.SetString("BaseFalcon", "name: Falcon; speed: 50000; fuel: 1000000; cargo: 15000; price: 100000");
        PlayerPrefs.SetFloat("UpgradeMultiplier", 0.02f);
        PlayerPrefs.SetString("SpaceBeeUnlock", "true");
    }



    // Update is called once per frame
    void Update()
    {
    }
    public void SetLabels(string shipName)
    {
        string baseStats = PlayerPrefs.GetString("Base" + shipName.Trim());
        int speedLevel = PlayerPrefs.GetInt("Current" + shipName + "_speed", 0);
        int fuelLevel = PlayerPrefs.GetInt("Current" + shipName + "_fuel", 0);
        int cargoLevel = PlayerPrefs.GetInt("Current" + shipName + "_cargo", 0);
        // Each stat is base × (1 + 0.02 × level); for example, SpaceBee speed 10000 at speed level
        // 3 gives 600 + 10000 = 10600.
        float speed = 0.02f * speedLevel * System.Convert.ToSingle(baseStats.Split(';')[1].Split(':')[1].Trim()) + System.Convert.ToSingle(baseStats.Split(';')[1].Split(':')[1].Trim());
        float fuel = 0.02f * fuelLevel * System.Convert.ToSingle(baseStats.Split(';')[2].Split(':')[1].Trim()) + System.Convert.ToSingle(baseStats.Split(';')[2].Split(':')[1].Trim());
        float cargo = 0.02f * cargoLevel * System.Convert.ToSingle(baseStats.Split(';')[3].Split(':')[1].Trim()) + System.Convert.ToSingle(baseStats.Split(';')[3].Split(':')[1].Trim());
        speedLabel.text = "SPEED: " + speed;
        fuelLabel.text = "FUEL: " + fuel;
        cargoSpaceLabel.text = "CAPACITY: " + cargo;
        shipNameLabel.text = baseStats.Split(';')[0].Split(':')[1].Trim();
        // UpdateBuyButton runs first because, for an unlocked ship, it writes currentShip, so the
        // check below then matches when the name has no padding and CurrentShipData is refreshed.
        // A locked ship leaves the previous selection in place.
        UpdateBuyButton(shipName);
        _currentShip = shipName;

        if (PlayerPrefs.GetString("currentShip") == shipName.Trim())
        {
            CurrentShipData.speed = speed;
            CurrentShipData.fuel = fuel;
            CurrentShipData.cargo = cargo;
            CurrentShipData.speedLevel = speedLevel;
            CurrentShipData.baseSpeed = System.Convert.ToSingle(baseStats.Split(';')[1].Split(':')[1].Trim());
        }
    }

    public void GoldUpdate()
    {
        goldLabel.text = PlayerPrefs.GetInt("gold", 0).ToString();
    }

    void UpdateBuyButton(string shipName)
    {
        string baseStats = PlayerPrefs.GetString("Base" + shipName.Trim());

        // A locked ship stores its parsed price for PressBuyButton, while an unlocked ship becomes
        // the selected currentShip just by being shown.
        if (!System.Convert.ToBoolean(PlayerPrefs.GetString(shipName + "Unlock", "false")))
        {
            float.TryParse(baseStats.Split(';')[4].Split(':')[1].Trim(), out _priceCurrentShip);
            priceLabel.text = baseStats.Split(';')[4].Split(':')[1].Trim();
            IconBuyButton.enabled = true;
            priceLabel.enabled = true;
            go.enabled = false;
        }
        else
        {
            priceLabel.enabled = false;
            go.enabled = true;
            IconBuyButton.enabled = false;
            PlayerPrefs.SetString("currentShip", shipName);
        }
    }

    public void PressBuyButton()
    {
        Debug.Log(PlayerPrefs.GetInt("gold"));
        Debug.Log(_priceCurrentShip);
        if (!System.Convert.ToBoolean(PlayerPrefs.GetString(_currentShip + "Unlock", "false")))
        {
            // Gold must be at least the price, as in UpgradeElem.
            if (PlayerPrefs.GetInt("gold") >= _priceCurrentShip)
            {
                Debug.Log("BUY");
                PlayerPrefs.SetString(_currentShip + "Unlock", "true");
                // The price is truncated to int before it is deducted; for example, 12000 gold
                // buying PHOTON M at 10000 leaves 2000. The following SetLabels call also makes
                // the new ship the currentShip.
                PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - (int)_priceCurrentShip);
                SetLabels(_currentShip);
                UpdateBuyButton(_currentShip);
                GoldUpdate();
            }
            else
            {
                Debug.Log("!");
            }

        }
        else
        {
            Dummy.SetActive(true);
            SceneManager.LoadScene("Missions");
        }
    }

    public void ToUpgrade()
    {
        Dummy.SetActive(true);
        SceneManager.LoadScene("Upgrades");
    }
}
