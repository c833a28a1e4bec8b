/*
 * Flies a player rocket through three scenes. On "shuttleLevel" it waits for the start-button
 * countdown or upward gas, pushes the rigidbody up with fixed thrust, and loads "Stratosphere"
 * past height 30000. "Stratosphere" and "Earth Scene" begin in space with a height offset, and
 * AscentToOrbit schedules RemoveStage, whose onOrbit flag hands control to the joysticks. Every
 * physics step burns fuel by scene and cargo, and an empty tank or an "earth" collision calls the
 * active scene's GameOver. Repeating timers send speed, height, mass and fuel percent to DataView
 * and check trajectory distance.
 */
using UnityEngine;
using System.Globalization;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RocketController : MonoBehaviour {

	/// <summary>
	/// RemoveStage drops firstStage outside "Earth Scene" and secondStage inside it, and StartUp
	/// lights firstStage's Fire.
	/// </summary>
	public Stage firstStage;
	public Stage secondStage;

	/// <summary>
	/// These follow the throttle outside "Earth Scene" and all stop at staging, while
	/// spaceParticleEmitter follows the throttle in "Earth Scene".
	/// </summary>
	public EllipsoidParticleEmitter[] particleEmitter;
	public EllipsoidParticleEmitter spaceParticleEmitter;
	
	private Rigidbody _rigidBody;
	private bool _go;
	/// <summary>
	/// GetHeight writes this and CheckHeight reads it, so CheckHeight sees the value from the last
	/// GetHeight call.
	/// </summary>
	private float _height;
	private Transform _myTransform;
	private DataView _dataView;	
	
	/// <summary>
	/// Height is measured from here: the spawn position on the launch scene, or the "cosmosCenter"
	/// object in the two space scenes.
	/// </summary>
	private Vector3 _startCoords;
	private bool _stageRemove;

	/// <summary>
	/// Start sets this in both space scenes, which skips ground launch thrust and the joystick
	/// StartUp path.
	/// </summary>
	public bool _inSpace;
	public bool _inStrat;

	public bool removeFirstStage;

	public GameObject BackFire;
	private bool onOrbit;

	private Vector3 _gasInput;

	private Vector3 _pivotCoords;

	private bool _pressStart;

	/// <summary>
	/// Holds the current stage's remaining fuel, lowered by FuelUpdate, and GameOver fires once it
	/// drops below zero.
	/// </summary>
	private float fuelCount;

	private Stats stats;

	private BuildTrajectory _buildTrajectory;

	/// <summary>
	/// Added to every height so the space scenes report altitude from a high start: 150000 in
	/// "Earth Scene", 118000 in "Stratosphere", 0 otherwise.
	/// </summary>
	private float offsetValue;

	/// <summary>
	/// The stage's full fuel, used as the denominator of the fuel percentage.
	/// </summary>
	private float stageLimit;

	private NTSound startUpSnd;
	private NTSound shuttleEngine;
	private NTSound shuttleInSpace;
	private NTSound expSnd;
	private NTSound countdown;
	private NTSound exhaustedSnd;
	private NTSound smallEngine;

	public GameObject exp;

	public float curMass;

	public Text inputLbl;

	// Use this for initialization
	void Start () {
		//инициализация стартовой массы
		if (SceneManager.GetActiveScene().name == "Stratosphere") {
			curMass = CurrentShipData.fuel;
		} else if (SceneManager.GetActiveScene().name == "Earth Scene") {
			// Earth Scene starts with 60% of ship fuel as mass, e.g. fuel 500 gives 300.
			curMass = (CurrentShipData.fuel / 100f) * 60;
		} else 
			curMass = CurrentShipData.fuel;
		
		_buildTrajectory = FindObjectOfType<BuildTrajectory> ();

		_myTransform = transform;

		_rigidBody = GetComponent<Rigidbody>();

		_rigidBody.useGravity = false;

		expSnd = GameObject.Find ("expSnd").GetComponent<NTSound> ();
		_dataView = FindObjectOfType<DataView> ();

		_startCoords = _myTransform.position;

		fuelCount = 700;

		DataView.Instance.myCam.SetTarget (gameObject.transform);

		if (SceneManager.GetActiveScene().name == "Earth Scene") {

			shuttleEngine = GameObject.Find ("shuttleEngine").GetComponent<NTSound> ();
			shuttleInSpace = GameObject.Find ("shuttleInSpace").GetComponent<NTSound> ();
			startUpSnd = GameObject.Find ("shuttleStartUp").GetComponent<NTSound> ();
			exhaustedSnd = GameObject.Find ("exhaustedSnd").GetComponent<NTSound> ();
			smallEngine = GameObject.Find ("smallEngine").GetComponent<NTSound> ();
			startUpSnd.PlayOneShot ();
			offsetValue = 150000;
			_inSpace = true;
			_startCoords = GameObject.FindGameObjectWithTag ("cosmosCenter").transform.position;
			// Shows the straight-line distance to the mission target once, at start.
			FindObjectOfType<MissionTargetGenerator>().distance.text = Vector3.Distance(FindObjectOfType<MissionTargetGenerator>().targetPos, gameObject.transform.position).ToString();
		} else if (SceneManager.GetActiveScene().name == "Stratosphere") {

			shuttleEngine = GameObject.Find ("shuttleEngine").GetComponent<NTSound> ();
			shuttleInSpace = GameObject.Find ("shuttleInSpace").GetComponent<NTSound> ();
			startUpSnd = GameObject.Find ("shuttleStartUp").GetComponent<NTSound> ();
			exhaustedSnd = GameObject.Find ("exhaustedSnd").GetComponent<NTSound> ();
			smallEngine = GameObject.Find ("smallEngine").GetComponent<NTSound> ();
			startUpSnd.PlayOneShot ();
			offsetValue = 118000;
			_inSpace = true;
			_startCoords = GameObject.FindGameObjectWithTag ("cosmosCenter").transform.position;
		} else {
			_startCoords = _myTransform.position;
			// _pressStart makes repeated taps start only one countdown.
			DataView.Instance.startButton.onClick.AddListener (() => {

				if(!_pressStart){_pressStart = true; CountDown(); } 

			});

			countdown = GameObject.Find("countdown").GetComponent<NTSound> ();
		}
		startUpSnd = GameObject.Find ("shuttleStartUp").GetComponent<NTSound> ();
		InvokeRepeating ("DataUpdate", 0, 1.5f);
		InvokeRepeating ("TrajectoryUpdate", 0, 2f);

		// FuelInit replaces the 700 above with the stage limit on all three scenes.
		FuelInit ();
	}

	private void CountDown()
	{
		countdown.PlayOneShot ();
		// StartUp runs 12 seconds later, while the countdown sound plays.
		Invoke ("StartUp", 12.0f);
	}

	private void DataUpdate()
	{
		// Height is sent in thousands, and fuel as a percent of the stage: fuelCount 150 of
		// stageLimit 300 gives 50.
		_dataView.UpdateData (_rigidBody.velocity.magnitude, GetHeight ()/1000, curMass, (fuelCount / stageLimit) * 100);
	}

	private void TrajectoryUpdate()
	{

		if (SceneManager.GetActiveScene ().name != "Earth Scene") {
			_buildTrajectory.CheckDistance (transform);
		}
	}

	// FixedUpdate is called at a fixed rate
	void FixedUpdate () {

		// Pushing the gas up on the ground starts the engine without the countdown.
		if (DataView.Instance.gasJoystick.JoystickTouch.y > 0 && !_go && !_inSpace)
			StartUp ();

		//лететь
		if (_go && !_inSpace) 
		{
			// Thrust depends only on the ship name, so a ship with a name matched by neither check
			// gets no launch thrust.
			if (PlayerPrefs.GetString ("currentShip") == "SpaceBee") {
				_rigidBody.AddRelativeForce (new Vector3 (0, 18000000, 0));
			}
			if (PlayerPrefs.GetString ("currentShip") == "PhotonM") {
				_rigidBody.AddRelativeForce (new Vector3 (0, 50000000, 0));
			}
				//вращение по оси Х на больших высотах
				if (GetHeight () > 15000 ) {
					// Above 15000 a small fixed pitch each step tilts the rocket over, and
					// VelocityChange applies it regardless of mass.
					_rigidBody.AddRelativeTorque (new Vector3 (-0.008f, 0, 0), ForceMode.VelocityChange);
				}
				_rigidBody.useGravity = true;
				// The torque joystick's y pitches the rocket about X at 0.02 per unit.
				_rigidBody.AddRelativeTorque (new Vector3 (0.02f * TorqueInputs().y, 0, 0), ForceMode.VelocityChange);

				// The GetHeight call above has already refreshed _height this step.
				CheckHeight ();

		}

		//если в космосе
		if (_inSpace) 
		{
			// Only RemoveStage sets onOrbit, so joystick flight starts after staging.
			if (onOrbit) {
				// Positive gas runs the main engine, plume and loop sound, while any other value
				// takes the else branch, which lights BackFire and the small engine.
				if (GasInputs().y > 0) {
					if (shuttleEngine != null && !shuttleEngine.IsPlaying()) {
						shuttleEngine.PlayLoop();
					}
						if (SceneManager.GetActiveScene().name != "Earth Scene") {
						foreach (EllipsoidParticleEmitter emitter in particleEmitter) {
							emitter.emit = true;
						}
					} else {
						spaceParticleEmitter.emit = true;
					}
					BackFire.SetActive (false);
					if(smallEngine.IsPlaying()){
						smallEngine.Stop();
					}
				} else {
					if (shuttleEngine != null) {
						shuttleEngine.gameObject.GetComponent<AudioSource>().Stop();
					}
					if (SceneManager.GetActiveScene().name != "Earth Scene") {
						foreach (EllipsoidParticleEmitter emitter in particleEmitter) {
							emitter.emit = false;
						}
					} else {
						spaceParticleEmitter.emit = false;
					}
					BackFire.SetActive (true);
					if(!smallEngine.IsPlaying()){
						smallEngine.PlayOneShot();
					}
				}
				// Zero gas undoes what the else branch just did, so BackFire stays lit only for
				// negative gas.
				if (GasInputs ().y == 0) {
					BackFire.SetActive (false);
					if (smallEngine.IsPlaying ()) {
						smallEngine.Stop ();
					}
				}

				if (PlayerPrefs.GetString ("currentShip") == "SpaceBee") {
					// Thrust grows 2% for each speed level. For example, level 3 gives
					// 8000000*1.06.
					_rigidBody.AddRelativeForce (new Vector3 (0, 8000000 * (1 + CurrentShipData.speedLevel * 0.02f), 0) * GasInputs ().y);
				}

				if (PlayerPrefs.GetString ("currentShip") == "PhotonM") {
					_rigidBody.AddRelativeForce (new Vector3 (0, 11000000 * (1 + CurrentShipData.speedLevel * 0.02f), 0) * GasInputs ().y);
				}

				//задание угловой скорости вращения
				float speed = 0;
				// Touching the gas stick raises the turn gain tenfold: full deflection 1 gives 0.1
				// instead of 0.01 velocity change per step.
				if (DataView.Instance.gasJoystick.JoystickTouch.y != 0) {
					speed = 0.1f;
				} else {
					speed = 0.01f;
				}

				// The torque joystick's y pitches about X and its x rolls about Z.
				_rigidBody.AddRelativeTorque (new Vector3 (speed * TorqueInputs().y, 0, speed * TorqueInputs().x), ForceMode.VelocityChange);

			} else {
				// Runs every step until RemoveStage sets onOrbit, adding ascent force each time.
				AscentToOrbit (5);
			}
		}

		// Fuel is used once a step, here.
		FuelUpdate ();
	}

	public void StartUp() {
			
		//Start Rocket Fire
		firstStage.Fire.SetActive (true);
		startUpSnd.PlayOneShot ();
		_go = true;
	}

	//функция подъёма ракеты на орбиту (логика)
	public void AscentToOrbit(float time)
	{

		if (PlayerPrefs.GetString ("currentShip") == "SpaceBee") {
			_rigidBody.AddRelativeForce (new Vector3 (0, 3000000, 0));
		}

		if (PlayerPrefs.GetString ("currentShip") == "PhotonM") {
			_rigidBody.AddRelativeForce (new Vector3 (0, 3000000, 0));
		}

		//выключаем гравитационный эффект
		_rigidBody.useGravity = false;

		//проводим операции, если сброс ступени еще не сделан 
		if (!_stageRemove) {
			// The flag is set before Invoke so the steps that follow, which call this again,
			// schedule no second staging.
			_stageRemove = true;

			//вызываем функцию сброса ступени с задержкой
			Invoke ("RemoveStage", time);
		}
	}

	//сброс ступени, стабилизация, обновление настроек
	private void RemoveStage()
	{

		//если запущен звук старта, остановить
		if(startUpSnd.IsPlaying()){
			startUpSnd.Stop ();
		}

		onOrbit = true;

		shuttleInSpace.PlayLoop();

		exhaustedSnd.PlayOneShot();

		Debug.LogError ("!!!!!!!!!!!!!!!!");

		//выключить эффекты частиц(дыма)
		foreach (EllipsoidParticleEmitter emitter in particleEmitter) {
			emitter.emit = false;
		}

		// Holds drag and angular drag at 1 for two seconds to damp motion after the stage drops.
		Stabilization ();

		if (SceneManager.GetActiveScene ().name != "Earth Scene") {
			firstStage.RemoveStage ();
			// Mass resets to 60% of ship fuel here and 30% in "Earth Scene", e.g. fuel 500 gives
			// 300 or 150.
			curMass = (CurrentShipData.fuel / 100f) * 60;
		} else {
			secondStage.RemoveStage ();
			curMass = (CurrentShipData.fuel / 100f) * 30;
		}
	}

	//функция высоты
	public float GetHeight()
	{
		Scene scene = SceneManager.GetActiveScene();
		if(scene.name == "shuttleLevel") {
			// The launch scene counts only vertical rise, while the space scenes use straight-line
			// distance from cosmosCenter plus the offset: 2000 units in "Stratosphere" gives
			// 120000.
			return _height = _myTransform.position.y - _startCoords.y + offsetValue;
		} else {
			return _height = Vector3.Distance(_myTransform.position, _startCoords) + offsetValue;
		}
	}

	private void CheckHeight()
	{
		if (_height > 30000) {
			Scene scene = SceneManager.GetActiveScene();
			if(scene.name == "shuttleLevel") {
				// The LaunchPad's Dummy object is activated before "Stratosphere" is loaded.
				LaunchPad.Instance.Dummy.SetActive(true);
				SceneManager.LoadScene ("Stratosphere");
			}
		}
	}

	private Vector3 GasInputs()
	{
		return _gasInput = DataView.Instance.gasJoystick.JoystickTouch;
	}

	private Vector3 TorqueInputs()
	{
		return _gasInput = DataView.Instance.torqueJoystick.JoystickTouch;
	}

	private void FuelInit()
	{
		float stageUsage = 0;
		//зависимости от сцены
		if (SceneManager.GetActiveScene ().name == "shuttleLevel") {
			stageUsage = 60;
			// Each scene gets its share of ship fuel: with fuel 500, 300 on launch, 150 in
			// Stratosphere and 50 in Earth Scene.
			stageLimit = (CurrentShipData.fuel / 100f) * stageUsage;
			fuelCount = stageLimit;
		} else if(SceneManager.GetActiveScene ().name == "Stratosphere") {
			stageUsage = 30;
			stageLimit = (CurrentShipData.fuel / 100f) * stageUsage;
			fuelCount = stageLimit;
		}else if(SceneManager.GetActiveScene ().name == "Earth Scene") {
			stageUsage = 10;
			stageLimit = (CurrentShipData.fuel / 100f) * stageUsage;
			fuelCount = stageLimit;
		}
	}

	private void FuelUpdate()
	{
		if (SceneManager.GetActiveScene ().name == "shuttleLevel") {
			if (_go) {
				// On launch fuel burns from ignition whatever the throttle, e.g. a 0.02 step with
				// cargo 2 burns 4300*0.02*1.04 = 89.44, while the other scenes burn only while the
				// gas is pushed up.
				fuelCount -= 4300 * Time.fixedDeltaTime * FuelConsumptionMultiplier();
			}
		} else if (SceneManager.GetActiveScene ().name == "Stratosphere") {
			Debug.Log(DataView.Instance.gasJoystick.JoystickTouch.y);
			if (DataView.Instance.gasJoystick.JoystickTouch.y > 0) {
				fuelCount -= 300 * Time.fixedDeltaTime * FuelConsumptionMultiplier();
			}
		} else if(SceneManager.GetActiveScene ().name == "Earth Scene") {
			if (DataView.Instance.gasJoystick.JoystickTouch.y > 0) {
				Debug.Log(PlayerPrefs.GetString ("currentShip"));
				if (PlayerPrefs.GetString ("currentShip") == "SpaceBee") {
					// SpaceBee burns 155 per second and PhotonM 200, each scaled by the cargo
					// multiplier.
					fuelCount -= 155 * Time.fixedDeltaTime * FuelConsumptionMultiplier();
				}

				if (PlayerPrefs.GetString ("currentShip") == "PhotonM") {
					fuelCount -= 200 * Time.fixedDeltaTime * FuelConsumptionMultiplier();
				}
			}
		}

		// A count of exactly zero does not yet end the game.
		if (fuelCount < 0) {
			GameOver();
		}
	}

	//функция стабилизации ракеты
	public void Stabilization()
	{
		_rigidBody.drag = 1;
		_rigidBody.angularDrag = 1;
		// ResetDrag puts both drags back to 0.3 after two seconds.
		Invoke ("ResetDrag", 2f);
	}

	//сброс торможения на ракете
	private void ResetDrag()
	{
		_rigidBody.drag = 0.3f;
		_rigidBody.angularDrag = 0.3f;
	}

	private void OnCollisionEnter(Collision coll)
	{
		Debug.Log("GAME OVER 1");
		// Contacts with any other tag are only logged.
		if (coll.gameObject.tag == "earth") {
			exp.SetActive (true);
			GameOver();
			Debug.Log("GAME OVER 2 !");
			expSnd.PlayOneShot();
		}
	}

	private void GameOver()
	{

		// The active scene's own singleton handles game over, and a scene name not listed here
		// does nothing.
		if (SceneManager.GetActiveScene ().name == "Earth Scene") {

			Space2.Instance.GameOver ();

		}

		if (SceneManager.GetActiveScene ().name == "Stratosphere") {
			
			Stratosphere.Instance.GameOver ();

		}

		if (SceneManager.GetActiveScene ().name == "shuttleLevel") {
			
			LaunchPad.Instance.GameOver ();

		}
	}

	private float FuelConsumptionMultiplier()
	{
		float multiplier = 0;
		// Invariant culture always writes the decimal point as ".", so cargo 2.5 becomes "2.5" and
		// gives 1.05, each half unit adding 0.01.
		switch(CurrentMission.cargo.ToString(CultureInfo.InvariantCulture))
		{
		case "0.5":
			multiplier = 1.01f;
			break;
		case "1":
			multiplier = 1.02f;
			break;
		case "1.5":
			multiplier = 1.03f;
			break;
		case "2":
			multiplier = 1.04f;
			break;
		case "2.5":
			multiplier = 1.05f;
			break;
		case "3":
			multiplier = 1.06f;
			break;
		case "3.5":
			multiplier = 1.07f;
			break;
		case "4":
			multiplier = 1.08f;
			break;
		case "4.5":
			multiplier = 1.09f;
			break;
		case "5":
			multiplier = 1.1f;
			break;
		case "5.5":
			multiplier = 1.11f;
			break;
		case "6":
			multiplier = 1.12f;
			break;
		case "6.5":
			multiplier = 1.13f;
			break;
		case "7":
			multiplier = 1.14f;
			break;
		case "7.5":
			multiplier = 1.15f;
			break;
		case "8":
			multiplier = 1.16f;
			break;
		case "8.5":
			multiplier = 1.17f;
			break;
		default:
			break;
			
		}
		return multiplier;
	}

	public struct Stats
	{
		public float maxFuel;
		public float speed;
		public float cargoSpace;
	}
}
