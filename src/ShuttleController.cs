/*
 * Flies the player's shuttle through the launch pad ("shuttleLevel"), "Stratosphere" and "Earth
 * Scene" scenes, choosing sounds, height offset, mass and fuel budget in Start from the active
 * scene's name. On the launch pad the start button plays a countdown and calls StartUp 12 seconds
 * later, or pushing the gas joystick up launches at once; FixedUpdate then applies fixed
 * ship-specific thrust and loads Stratosphere above 30000 height. In the space scenes
 * AscentToOrbit pushes the ship until a timed RemoveStage sets onOrbit, after which the two
 * joysticks drive thrust and rotation. Every physics step drains fuel, and a negative balance
 * calls the current scene's GameOver, while timers refresh the readouts and trajectory check.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public class ShuttleController : MonoBehaviour
{
    /// <summary>
    /// Side stages whose fires StartUp lights before space and which RemoveStage detaches.
    /// </summary>
    public ShuttleStage stage;
    public GameObject fire;
    public EllipsoidParticleEmitter[] particleEmitter;

    private Rigidbody _rigidBody;
    /// <summary>
    /// Set by StartUp; gates launch thrust, the joystick auto-launch and launch-pad fuel burn.
    /// </summary>
    private bool _go;
    /// <summary>
    /// Cached by GetHeight and read by CheckHeight, so GetHeight must run first in the same step.
    /// </summary>
    private float _height;
    private Transform _myTransform;
    private DataView _dataView;
    /// <summary>
    /// Reference point for GetHeight: the spawn position on the launch pad, otherwise the object
    /// tagged "cosmosCenter".
    /// </summary>
    private Vector3 _startCoords;
    /// <summary>
    /// Stops AscentToOrbit, which runs every physics step, from scheduling RemoveStage more than
    /// once.
    /// </summary>
    private bool _stageRemove = false;
    public bool _inSpace;
    public bool _inStrat;
    public bool removeFirstStage;
    /// <summary>
    /// Set only by RemoveStage; switches FixedUpdate from automatic ascent to joystick control.
    /// </summary>
    private bool onOrbit;
    /// <summary>
    /// Written by both GasInputs and TorqueInputs, so it holds whichever stick was read last.
    /// </summary>
    private Vector3 _gasInput;
    private Vector3 _pivotCoords;

    /// <summary>
    /// Fuel left in this scene; the 700 set in Start stays only in scenes FuelInit does not
    /// recognise.
    /// </summary>
    private float fuelCount;

    private Stats stats;

    private BuildTrajectory _buildTrajectory;

    /// <summary>
    /// Added to every height; left at 0 on the launch pad, so heights there start from the spawn
    /// point.
    /// </summary>
    private float offsetValue;
    /// <summary>
    /// This scene's fuel budget, the 100 percent mark for the fuel readout.
    /// </summary>
    private float stageLimit;

    private NTSound startUpSnd;
    private NTSound shuttleEngine;
    private NTSound shuttleInSpace;
    private NTSound countdown;
    public GameObject exp;
    private NTSound exhaustedSnd;

    /// <summary>
    /// Keeps repeated start-button presses from replaying the countdown.
    /// </summary>
    private bool _pressStart;

    public GameObject BackFire;

    public float curMass;

    private NTSound smallEngine;

    public Text inputLbl;

    public struct Stats
    {
        public float maxFuel;
        public float speed;
        public float cargoSpace;
    }
    private void Start()
    {
        // Example: fuel 200 gives mass 200 in Stratosphere and 120 in Earth Scene.
        if (SceneManager.GetActiveScene().name == "Stratosphere")
        {
            curMass = CurrentShipData.fuel;
        }
        else if (SceneManager.GetActiveScene().name == "Earth Scene")
        {
            curMass = (CurrentShipData.fuel / 100f) * 60f;
        }
        else { curMass = CurrentShipData.fuel; }
        _buildTrajectory = FindObjectOfType<BuildTrajectory>();
        _myTransform = transform;
        _rigidBody = GetComponent<Rigidbody>();
        // Gravity stays off until the launch phase of FixedUpdate turns it on.
        _rigidBody.useGravity = false;
        _dataView = FindObjectOfType<DataView>();
        fuelCount = 700;
        DataView.Instance.myCam.SetTarget(gameObject.transform);

        startUpSnd = GameObject.Find("shuttleStartUp").GetComponent<NTSound>();
        if (SceneManager.GetActiveScene().name == "Earth Scene")
        {
            shuttleEngine = GameObject.Find("shuttleEngine").GetComponent<NTSound>();
            shuttleInSpace = GameObject.Find("shuttleInSpace").GetComponent<NTSound>();
            exhaustedSnd = GameObject.Find("exhaustedSnd").GetComponent<NTSound>();
            smallEngine = GameObject.Find("smallEngine").GetComponent<NTSound>();
            startUpSnd.PlayOneShot();
            offsetValue = 125000;
            _inSpace = true;
            // Both space scenes measure height as distance from this tagged object, so the scene
            // must contain one.
            GameObject spaceCenter = GameObject.FindGameObjectWithTag("cosmosCenter");
            _startCoords = spaceCenter.transform.position;
            FindObjectOfType<MissionTargetGenerator>().distance.text = Vector3.Distance(FindObjectOfType<MissionTargetGenerator>().targetPos, gameObject.transform.position).ToString();
        }
        else if(SceneManager.GetActiveScene().name == "Stratosphere")
        {
            offsetValue = 118000;
            _inSpace = true;
            shuttleEngine = GameObject.Find("shuttleEngine").GetComponent<NTSound>();
            shuttleInSpace = GameObject.Find("shuttleInSpace").GetComponent<NTSound>();
            exhaustedSnd = GameObject.Find("exhaustedSnd").GetComponent<NTSound>();
            smallEngine = GameObject.Find("smallEngine").GetComponent<NTSound>();
            startUpSnd.PlayOneShot();
            GameObject spaceCenter = GameObject.FindGameObjectWithTag("cosmosCenter");
            _startCoords = spaceCenter.transform.position;
        }
        else
        {
            // The start button and countdown sound exist only in this branch, so CountDown works
            // only here.
            _startCoords = _myTransform.position;

            DataView.Instance.startButton.onClick.AddListener(() =>
            {
                if (!_pressStart)
                {
                    _pressStart = true;
                    CountDown();
                }

            });


            countdown = GameObject.Find("countdown").GetComponent<NTSound>();
        }

        // Readouts refresh every 1.5 seconds and the trajectory check every 2 seconds, both
        // starting without delay.
        InvokeRepeating("DataUpdate", 0f, 1.5f);
        InvokeRepeating("TrajectoryUpdate", 0f, 2f);

        FuelInit();
    }

    private void CountDown()
    {
        countdown.PlayOneShot();
        Invoke("StartUp", 12f);
    }

    private void DataUpdate()
    {
        // Height goes out in thousands and fuel as a percent of the budget: 45 left of 60 shows
        // 75.
        _dataView.UpdateData(_rigidBody.velocity.magnitude, GetHeight() / 1000f, curMass, (fuelCount / stageLimit) * 100f);
    }

    private void TrajectoryUpdate()
    {
        if (SceneManager.GetActiveScene().name != "Earth Scene")
        {
            _buildTrajectory.CheckDistance(transform);
        }

    }
    private void FixedUpdate()
    {
        // Pushing the gas stick up launches in any scene; in space scenes StartUp then only lights
        // the main fire and sets _go.
        if (DataView.Instance.gasJoystick.JoystickTouch.y > 0 && !_go)
        {
            StartUp();
        }
        if (_go && !_inSpace)
        {
            // Ship names other than these two get no launch thrust.
            if (PlayerPrefs.GetString("currentShip") == "NeedleX")
            {
                _rigidBody.AddRelativeForce(new Vector3(0, 30000000, 0));
            }
            if (PlayerPrefs.GetString("currentShip") == "StarDagon")
            {
                _rigidBody.AddRelativeForce(new Vector3(0, 50000000, 0));
            }
            // Above 15000 a fixed -0.02 pitch adds to the player's 0.02 times stick input: full
            // forward stick cancels it to 0, full back doubles it to -0.04.
            if (GetHeight() > 15000)
            {
                _rigidBody.AddRelativeTorque(new Vector3(-0.02f, 0, 0), ForceMode.Acceleration);
            }
            _rigidBody.useGravity = true;
            _rigidBody.AddRelativeTorque(new Vector3(0.02f * TorqueInputs().y, 0f, 0f), ForceMode.Acceleration);
            // Uses the _height just refreshed by the GetHeight call in the 15000 check above.
            CheckHeight();
        }

        if (_inSpace)
        {
            if (onOrbit)
            {
                // Positive gas runs the main engine effects; zero or negative input takes the else
                // branch instead.
                if (GasInputs().y > 0)
                {
                    if(shuttleEngine != null && !shuttleEngine.IsPlaying())
                    {
                        shuttleEngine.PlayLoop();
                    }

                    foreach (var em in particleEmitter)
                    {
                        em.emit = true;
                    }

                    BackFire.SetActive(false);

                    if (smallEngine.IsPlaying())
                    {
                        smallEngine.Stop();
                    }

                }
                else
                {
                    // shuttleEngine is looked up only in the two space scenes, hence the null
                    // check.
                    if(shuttleEngine != null)
                    {
                        shuttleEngine.gameObject.GetComponent<AudioSource>().Stop();
                    }

                    foreach (var em in particleEmitter)
                    {
                        em.emit = false;
                    }

                    BackFire.SetActive(true);

                    if (!smallEngine.IsPlaying())
                    {
                        smallEngine.PlayOneShot();
                        
                    }

                }

                // Zero input also turns the backfire and small engine off again, so the else
                // branch's backfire stays only for negative, reverse thrust.
                if (GasInputs().y == 0)
                {
                    BackFire.SetActive(false);

                    if (smallEngine.IsPlaying())
                    {
                        smallEngine.Stop();
                    }
                }

                if (PlayerPrefs.GetString("currentShip") == "NeedleX")
                {
                    // Thrust scales with upgrade level. Level 0 counts as 1, level 1 as 1.02 and
                    // level 3 as 1.06, which gives NeedleX 8.48 million at full stick. Negative
                    // input thrusts backwards.
                    _rigidBody.AddRelativeForce(new Vector3(0, 8000000 * (1 + CurrentShipData.speedLevel * 0.02f), 0) * GasInputs().y);
                }
                if (PlayerPrefs.GetString("currentShip") == "StarDagon")
                {
                    // Example: speed level 3 gives StarDagon 11 × 1.06 = 11.66 million at full
                    // stick.
                    _rigidBody.AddRelativeForce(new Vector3(0, 11000000 * (1 + CurrentShipData.speedLevel * 0.02f), 0) * GasInputs().y);
                }
                var tor = 0f;
                // Torque is ten times stronger while the gas stick is off centre: with gas idle a
                // full torque stick gives 0.01 acceleration, with gas held 0.1.
                if (DataView.Instance.gasJoystick.JoystickTouch.y != 0)
                {
                    tor = 0.1f;
                }
                else
                {
                    tor = 0.01f;
                }
                // The torque stick's y pitches about the local x axis and its x rolls about the
                // local z axis.
                _rigidBody.AddRelativeTorque(new Vector3(tor * TorqueInputs().y, 0f, tor * TorqueInputs().x), ForceMode.Acceleration);

            }
            else
            {
                // Runs every step until RemoveStage, scheduled 6 seconds after the first call,
                // sets onOrbit.
                AscentToOrbit(6f);
            }
        }

        FuelUpdate();
    }

    /// <summary>
    /// Reached from the countdown's delayed Invoke or from the gas joystick; side-stage fires and
    /// the start-up sound are skipped once in space.
    /// </summary>
    public void StartUp()
    {
        fire.SetActive(true);
        if (!_inSpace)
        {
            stage.leftStage.transform.Find("Fire").gameObject.SetActive(true);
        }

        if (!_inSpace)
        {
            stage.rightStage.transform.Find("Fire").gameObject.SetActive(true);
        }

        if (!_inSpace)
        {
            startUpSnd.PlayOneShot();
        }

        _go = true;
    }

    /// <summary>
    /// Applies constant gravity-free thrust each physics step; only the first call schedules
    /// RemoveStage after time seconds.
    /// </summary>
    public void AscentToOrbit(float time)
    {
        if (PlayerPrefs.GetString("currentShip") == "NeedleX")
        {
            _rigidBody.AddRelativeForce(new Vector3(0, 6000000, 0));
        }
        if (PlayerPrefs.GetString("currentShip") == "StarDagon")
        {
            _rigidBody.AddRelativeForce(new Vector3(0, 8000000, 0));
        }
        _rigidBody.useGravity = false;
        if (!_stageRemove)
        {
            _stageRemove = true;
            Invoke("RemoveStage", time);
        }
    }

    /// <summary>
    /// Switches to orbital control: stops start-up sound and exhaust particles, adds temporary
    /// drag, drops the stage and resets the mass.
    /// </summary>
    private void RemoveStage()
    {
        onOrbit = true;
        _stageRemove = true;
        shuttleInSpace.PlayLoop();
        exhaustedSnd.PlayOneShot();

        if (startUpSnd.IsPlaying())
        {
            startUpSnd.Stop();
        }
        foreach (var em in particleEmitter)
        {
            em.emit = false;
        }
        Stabilization();
        stage.RemoveStage();

        // Example: fuel 200 gives mass 120 outside Earth Scene and 60 inside it.
        if (SceneManager.GetActiveScene().name != "Earth Scene")
        {
            curMass = (CurrentShipData.fuel / 100f) * 60f;
        }
        else
        {
            curMass = (CurrentShipData.fuel / 100f) * 30f;
        }

    }

    /// <summary>
    /// Also stores the result in _height for CheckHeight.
    /// </summary>
    public float GetHeight()
    {
        Scene curScene = SceneManager.GetActiveScene();

        if (curScene.name == "shuttleLevel")
        {
            // On the launch pad only vertical rise counts, so sideways drift does not raise the
            // height.
            _height = _myTransform.position.y - _startCoords.y + offsetValue;
        }
        else
        {
            // Elsewhere straight-line distance plus the offset: 5000 units from the centre in
            // Earth Scene reads 130000.
            _height = Vector3.Distance(_myTransform.position, _startCoords) + offsetValue;
        }

        return _height;
    }

    private void CheckHeight()
    {
        // Only the launch pad moves on, loading Stratosphere once the ship is 30000 above spawn.
        if (_height > 30000)
        {
            if (SceneManager.GetActiveScene().name == "shuttleLevel")
            {
                LaunchPad.Instance.Dummy.SetActive(true);
                SceneManager.LoadScene("Stratosphere");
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
    
    /// <summary>
    /// The budget is a scene share of the ship's fuel: fuel 500 gives 300 on the launch pad, 150 in
    /// Stratosphere and 50 in Earth Scene; other scenes keep stageLimit 0.
    /// </summary>
    private void FuelInit()
    {
        var stageUsage = 0f;

        if (SceneManager.GetActiveScene().name == "shuttleLevel")
        {
            stageUsage = 60;
            stageLimit = (CurrentShipData.fuel / 100f) * stageUsage;
            fuelCount = stageLimit;
        }
        else if (SceneManager.GetActiveScene().name == "Stratosphere")
        {
            stageUsage = 30;
            stageLimit = (CurrentShipData.fuel / 100f) * stageUsage;
            fuelCount = stageLimit;
        }
        else if (SceneManager.GetActiveScene().name == "Earth Scene")
        {
            stageUsage = 10;
            stageLimit = (CurrentShipData.fuel / 100f) * stageUsage;
            fuelCount = stageLimit;
        }
    }

    private void FuelUpdate()
    {
        // On the launch pad fuel burns from launch whatever the stick does; NeedleX burns 6500 per
        // second scaled by cargo, any other ship 9000 with no cargo factor.
        if (SceneManager.GetActiveScene().name == "shuttleLevel")
        {
            if (_go)
            {
                if (PlayerPrefs.GetString("currentShip") == "NeedleX")
                {
                    fuelCount -= 6500 * Time.fixedDeltaTime * FuelConsumptionMultiplier();
                }
                else
                {
                    fuelCount -= 9000 * Time.fixedDeltaTime;
                }
            }
        }
        else if (SceneManager.GetActiveScene().name == "Stratosphere")
        {
            // In space fuel burns only while the gas stick pushes forward.
            if (DataView.Instance.gasJoystick.JoystickTouch.y > 0)
            {
                fuelCount -= 800 * Time.fixedDeltaTime * FuelConsumptionMultiplier();
            }
        }
        else if (SceneManager.GetActiveScene().name == "Earth Scene")
        {
            if (DataView.Instance.gasJoystick.JoystickTouch.y > 0)
            {
                fuelCount -= 400 * Time.fixedDeltaTime * FuelConsumptionMultiplier();
            }
        }

        // GameOver is called again on every step while the balance stays below zero.
        if (fuelCount < 0)
        {
            GameOver();
        }
    }

    /// <summary>
    /// Maps mission cargo in half steps from 0.5 to 8.5 onto 1.01 to 1.17; invariant culture keeps
    /// "." as separator. Example: cargo 2 gives 1.04, so Stratosphere burns 800 × 0.02 × 1.04 =
    /// 16.64 per step at a 0.02 step. Other values return 0, giving no burn where this factor
    /// applies.
    /// </summary>
    private float FuelConsumptionMultiplier()
    {
        float result = 0;

        switch (CurrentMission.cargo.ToString(System.Globalization.CultureInfo.InvariantCulture))
        {
            case "0.5":
                result = 1.01f;
                break;
            case "1":
                result = 1.02f;
                break;
            case "1.5":
                result = 1.03f;
                break;
            case "2":
                result = 1.04f;
                break;
            case "2.5":
                result = 1.05f;
                break;
            case "3":
                result = 1.06f;
                break;
            case "3.5":
                result = 1.07f;
                break;
            case "4":
                result = 1.08f;
                break;
            case "4.5":
                result = 1.09f;
                break;
            case "5":
                result = 1.1f;
                break;
            case "5.5":
                result = 1.11f;
                break;
            case "6":
                result = 1.12f;
                break;
            case "6.5":
                result = 1.13f;
                break;
            case "7":
                result = 1.14f;
                break;
            case "7.5":
                result = 1.15f;
                break;
            case "8":
                result = 1.16f;
                break;
            case "8.5":
                result = 1.17f;
                break;
            default:
                break;
        }
        return result;
    }

    /// <summary>
    /// Raises linear and angular drag to 1 to damp motion after staging, then restores 0.3 after 2
    /// seconds of scaled time.
    /// </summary>
    public void Stabilization()
    {
        _rigidBody.drag = 1f;
        _rigidBody.angularDrag = 1f;
        Invoke("ResetDrag", 2f);
    }

    private void ResetDrag()
    {
        _rigidBody.drag = 0.3f;
        _rigidBody.angularDrag = 0.3f;
    }

    /// <summary>
    /// Every collision is logged, but only an "earth"-tagged object explodes the ship and ends the
    /// game.
    /// </summary>
    void OnCollisionEnter(Collision coll)
    {
        Debug.Log("GAME OVER 1");

        if (coll.gameObject.tag == "earth")
        {
            exp.SetActive(true);
            GameOver();
            Debug.Log("GAME OVER 2 !");
        }
    }

    /// <summary>
    /// Routes to the current scene's singleton; scenes other than these three do nothing.
    /// </summary>
    private void GameOver()
    {
        if(SceneManager.GetActiveScene().name == "Earth Scene")
        {
            Space2.Instance.GameOver();
        }

        if (SceneManager.GetActiveScene().name == "Stratosphere")
        {
            Stratosphere.Instance.GameOver();
        }

        if (SceneManager.GetActiveScene().name == "shuttleLevel")
        {
            LaunchPad.Instance.GameOver();
        }
    }
}
