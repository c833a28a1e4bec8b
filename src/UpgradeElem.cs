using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One upgrade row for the current ship. It reads the ship's level for upgradeType from PlayerPrefs
/// and prices the next level from a fixed table. A purchase deducts gold and stores the new level.
/// The buy button is hidden once level 10 is reached. SetLabels relies on Upgrade.Instance, so an
/// Upgrade component must exist in the scene.
/// </summary>
public class UpgradeElem : MonoBehaviour
{
    public Text level;
    public Text type;
    public Text price;
    public Button buyButton;
    string _currentShip;
    int _currentUpgradeLevel;
    int _currentPrice;
    public enum UpgradeTypes { speed, fuel, cargo };
    private int[] upgradePrices;
    public UpgradeTypes upgradeType;
    // Start is called before the first frame update
    void Start()
    {
        // The price of reaching level n is upgradePrices[n], so index 0 is never charged and the
        // table covers levels 1 to 10.
        upgradePrices = new int[] { 0, 200, 300, 500, 700, 1000, 2000, 3000, 5000, 7000, 10000 };
         _currentShip = PlayerPrefs.GetString("currentShip");
        // The key combines the ship name and the enum name, for example "Current" + ship +
        // "_speed", so each ship and upgrade type keeps its own level.
        _currentUpgradeLevel = PlayerPrefs.GetInt("Current" + _currentShip + "_" + upgradeType, 0);
        // Level 9 or lower still has a next level. For example, level 3 costs upgradePrices[4] =
        // 500 to raise.
        if (_currentUpgradeLevel <= 9)
        {
            _currentPrice = upgradePrices[_currentUpgradeLevel + 1];
            SetLabels();
            buyButton.onClick.AddListener(() => { BuyUpgrade(); });
        }
        else
        {
            buyButton.gameObject.SetActive(false);
            level.text = "Level: " + 10;
        }
    }

    void SetValue()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void BuyUpgrade()
    {
        // Without enough gold nothing is stored and the labels stay unchanged.
        if (PlayerPrefs.GetInt("gold") >= _currentPrice)
        {
            PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - _currentPrice);
            PlayerPrefs.SetInt("Current" + _currentShip + "_" + upgradeType, _currentUpgradeLevel + 1);
            // The level is read back from PlayerPrefs, so the cached value matches what was saved.
            _currentUpgradeLevel = PlayerPrefs.GetInt("Current" + _currentShip + "_" + upgradeType, 0);
            Debug.Log(_currentUpgradeLevel);
            if (_currentUpgradeLevel <= 9)
            {
                _currentPrice = upgradePrices[_currentUpgradeLevel + 1];
                SetLabels();
            }
            else
            {
                level.text = "Level: " + 10;
                buyButton.gameObject.SetActive(false);
                Upgrade.Instance.UpdateGold();
            }
        }
        Debug.Log("Buy");
    }

    public void SetLabels()
    {
        Debug.Log("Set labels");
        level.text = "Level: " + _currentUpgradeLevel.ToString();
        price.text = _currentPrice.ToString();
        Upgrade.Instance.UpdateGold();
    }
}
