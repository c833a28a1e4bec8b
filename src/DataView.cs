/*
 * Formats flight telemetry onto DataDisplay labels: speed, height, mass, fuel, and an atmospheric
 * pressure looked up from height. A static Instance is set in Awake so that other code can reach
 * the view, and UpdateData is the one method here that writes label text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataView : MonoBehaviour
{
    public static DataView Instance;

	public Text heightLable;

    ///<Button B controll> 

	public EasyJoystick gasJoystick;

	public EasyJoystick torqueJoystick;

	///</Button B controll>
	
	// for minig sance
	public Image fuelLevel;

	public Text fuelLbl;

	public Button startButton;
	public DataDisplay dataDisplay;
	public UnityStandardAssets.Cameras.MyCam myCam;
    void Awake()
    {
        Instance = this;
    }
	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void UpdateData(float speed, float height, float mass, float fuel)
	{
		float baseSpeed = 0;
	
		switch (PlayerPrefs.GetString("currentShip"))
		{
			case "SpaceBee":
				baseSpeed = 245;
				break;
			case "PhotonM":
				baseSpeed = 245;
				break;
			case "NeedleX":
				baseSpeed = 145;
				break;
			case "StarDagon":
				baseSpeed = 145;
				break;
		}
		// Outside the shuttleLevel scene, speed is rescaled by the ship's upgraded speed over the
		// per-ship baseSpeed grown by 2% per upgrade level. For example, speed 100 with
		// CurrentShipData.speed 10000 on SpaceBee (245) at level 0 shows about 4081.63 m/s.
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "shuttleLevel")
			dataDisplay.SpeedLable.text = "Speed: " + speed.ToString ("0.##") + " m/s";
		else
			dataDisplay.SpeedLable.text = "Speed: " + (speed * CurrentShipData.speed / (baseSpeed * (1 + CurrentShipData.speedLevel * 0.02f))).ToString ("0.##") + " m/s";
		
		dataDisplay.HeightLabel.text = "Height: " + height.ToString ("0.##") + " km";
		dataDisplay.MassLabel.text = "Mass: " + (mass / 1000f).ToString () + "k tons";
		dataDisplay.FuelLabel.text = "Fuel: " + fuel.ToString ("0.##")+"%";

		//pressure calc
		float referencePr = 0;
		// Height arrives in km and is converted to metres for the band table; a height below 0 or
		// above 35000 m leaves referencePr at 0.
		height *= 1000;
		if (height >= 0 & height < 100)
		{
			referencePr = 760;
		}
		else if (height > 100 & height < 1000)
		{
			referencePr = 755;
		}
		else if (height > 1000 & height < 2000)
		{
			referencePr = 751;
		}
		else if (height > 2000 & height < 3000)
		{
			referencePr = 652;
		}
		else if (height > 3000 & height < 5000)
		{
			referencePr = 596;
		}
		else if (height > 5000 & height < 7000)
		{
			referencePr = 405;
		}
		else if (height > 7000 & height < 9000)
		{
			referencePr = 267;
		}
		else if (height > 9000 & height < 12000)
		{
			referencePr = 198;
		}
		else if (height > 12000 & height < 15000)
		{
			referencePr = 90;
		}
		else if (height > 15000 & height < 20000)
		{
			referencePr = 41;
		}
		else if (height > 20000 & height < 25000)
		{
			referencePr = 8;
		}
		else if (height > 25000 & height < 35000)
		{
			referencePr = 2;
		}
		// referencePr is in mmHg; multiplying by 133.3224 Pa per mmHg and dividing by 1000 gives
		// kPa, so 760 shows 101.33 kPa.
		dataDisplay.PressureLabel.text = "Atm. press.: " + (referencePr * 133.3224/1000).ToString("0.##") + " kPa";
	}
}
