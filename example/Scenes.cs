/*
 * Builds each scene in code when SceneManager reports it loaded: Build picks the builder by the
 * scene's name, and the builder creates named objects, adds the game's scripts, fills their public
 * fields and hooks buttons to their methods. Small helpers make an object, a component, a label or
 * a button, so each builder reads as a list of objects. The three flight scenes share Flight,
 * which takes the scene's manager as dynamic and hands back the DataView so the scene can wire its
 * own start button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TalroDor.VSRATE;
using UnityStandardAssets.Cameras;

/// <summary>
/// The game's scenes, built in code when SceneManager loads them: the objects that the scripts look
/// up, by their names, tags and children, the fields an inspector would set, and each button wired to
/// the method it stands for.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Order matters: the hangar strip places ship i at x = 800 * i (SpaceBee 0, PhotonM 800,
    /// NeedleX 1600, StarDagon 2400), and each flight scene builds one ship per name, named after
    /// it.
    /// </summary>
    public static readonly string[] Ships = { "SpaceBee", "PhotonM", "NeedleX", "StarDagon" };

    /// <summary>
    /// Keys must match scene names exactly, including the space in Earth Scene.
    /// </summary>
    static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>
    {
        { "MainMenu", MainMenu },
        { "Hangar", Hangar },
        { "Upgrades", Upgrades },
        { "Missions", Missions },
        { "shuttleLevel", ShuttleLevel },
        { "Stratosphere", Stratosphere },
        { "Earth Scene", EarthScene },
    };

    /// <summary>
    /// Matches the sceneLoaded signature and ignores the load mode; a scene with no builder makes
    /// the dictionary throw KeyNotFoundException.
    /// </summary>
    public static void Build(Scene scene, LoadSceneMode mode) { builders[scene.name](); }

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // False keeps the local position, rotation and scale as set instead of preserving the
        // world pose; a null parent leaves the object at the root.
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static Text Label(string name, Transform parent = null, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// A null action leaves the button without a listener, for buttons whose action is added
    /// elsewhere or not at all.
    /// </summary>
    static Button Button(string name, Action onClick, Transform parent = null)
    {
        var button = Add<Button>(name, parent);
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>A button that carries the script whose method it calls.</summary>
    static T ButtonWith<T>(string name, Func<T, Action> method, Transform parent = null) where T : Component
    {
        var script = Add<T>(name, parent);
        // method(script) picks the method of this very instance, so b => b.OnClicked calls
        // OnClicked on the component added just above.
        script.gameObject.AddComponent<Button>().onClick.AddListener(method(script));
        return script;
    }

    /// <summary>A tutorial's Next and Close buttons.</summary>
    static void TutorButtons(Transform tutor, Action next, Action close)
    {
        Button("TutorNext", next, tutor);
        Button("TutorClose", close, tutor);
    }

    /// <summary>
    /// One clip, 120 seconds long, shared by the Music object of every scene that calls Music.
    /// </summary>
    static readonly AudioClip theme = new AudioClip { name = "theme", length = 120 };

    static void Music()
    {
        var music = Obj("Music");
        music.AddComponent<NTMusic>();
        // The AudioSource must be on the object once NTMusic is added; otherwise GetComponent
        // gives null and setting the clip throws.
        music.GetComponent<AudioSource>().clip = theme;
    }

    /// <summary>The loading cover that a scene shows as it leaves.</summary>
    static GameObject Dummy() { return Obj("Dummy", null, false); }

    static void MainMenu()
    {
        var menu = Add<MainMenu>("MainMenu");
        menu.playButton = Button("Play", null);
        menu.Dummy = Dummy();
        Music();

        var tutor = Add<TutorMenu>("Tutor");
        tutor.text = Label("TutorText", tutor.transform);
        TutorButtons(tutor.transform, tutor.NextText, tutor.CloseTutor);

        var rating = Add<RateUsManager>("RateUsManager");
        rating.email = "support@example.com";
        rating.window = Obj("RatingWindow", null, false);
        var starsManager = rating.gameObject.AddComponent<StarsManager>();
        starsManager.stars = new GameObject[5];
        for (int i = 0; i < starsManager.stars.Length; i++)
        {
            // A copy per pass: the lambda captures star, so Star2 calls OnClicked(2); capturing i
            // itself would give every star 5, its value after the loop.
            int star = i;
            starsManager.stars[i] = Button("Star" + i, () => starsManager.OnClicked(star), rating.window.transform).gameObject;
            starsManager.stars[i].AddComponent<Image>();
        }
        ButtonWith<ButtonRateUs>("WindowRateUs", b => b.OnClikedRateUs, rating.window.transform);
        ButtonWith<ButtonSendEmail>("SendEmail", b => b.OnClikedSendEmail, rating.window.transform);
        ButtonWith<ButtonClose>("CloseRating", b => b.OnClickedClose, rating.window.transform);
        Add<GraphicIgnoreRaycast>("Overlay", rating.window.transform);
        var toggle = ButtonWith<ButtonShowRatingWindows>("RatingToggle", b => b.OnClicked);
        toggle.text = Label("RatingToggleLabel", toggle.transform);

        ButtonWith<URLButton>("FreeGames", b => b.FreeGamesBtn);
        ButtonWith<URLButton>("RateUs", b => b.RateUs);
    }

    static void Hangar()
    {
        Music();
        var hangar = Add<Hangar>("Hangar");
        hangar.speedLabel = Label("Speed");
        hangar.fuelLabel = Label("Fuel");
        hangar.cargoSpaceLabel = Label("Capacity");
        hangar.shipNameLabel = Label("ShipName");
        hangar.priceLabel = Label("Price");
        hangar.goldLabel = Label("Gold");
        // The button Program taps after reading the hangar; its child label reads GO.
        hangar.BuyButton = Button("Buy", hangar.PressBuyButton);
        hangar.IconBuyButton = Add<Image>("BuyIcon", hangar.BuyButton.transform);
        hangar.go = Label("Go", hangar.BuyButton.transform, "GO");
        hangar.Dummy = Dummy();
        Button("ToUpgrade", hangar.ToUpgrade);

        var strip = Obj("Ships");
        strip.AddComponent<RectTransform>();
        var slider = strip.AddComponent<Slider>();
        // Select passes each name with its index; ToArray runs the lambda at once, creating the
        // four ShipData children in Ships order.
        slider.shipArr = Ships.Select((name, i) =>
        {
            var ship = Add<ShipData>(name, strip.transform);
            ship.transform.localPosition = new Vector3(800 * i, 0, 0);
            return ship;
        }).ToArray();
        slider.leftButton = Button("Left", slider.MoveLeft);
        slider.rightButton = Button("Right", slider.MoveRight);
    }

    static void Upgrades()
    {
        var upgrade = Add<Upgrade>("Upgrade");
        upgrade.gold = Label("Gold");
        upgrade.Dummy = Dummy();
        Button("ToHangar", upgrade.ToHangar);
        // One element per UpgradeTypes value, with its objects named from the value's name
        // followed by Upgrade, Level, Price or Buy.
        foreach (UpgradeElem.UpgradeTypes type in Enum.GetValues(typeof(UpgradeElem.UpgradeTypes)))
        {
            var elem = Add<UpgradeElem>(type + "Upgrade");
            elem.upgradeType = type;
            elem.level = Label(type + "Level", elem.transform);
            elem.price = Label(type + "Price", elem.transform);
            elem.buyButton = Button(type + "Buy", null, elem.transform);
        }

        var tutor = Add<UpgradeTutor>("Tutor");
        tutor.text = Label("TutorText", tutor.transform);
        TutorButtons(tutor.transform, tutor.NextText, tutor.CloseTutor);
    }

    static void Missions()
    {
        var missions = Add<Missions>("Missions");
        missions.gold = Label("Gold");
        missions.Dummy = Dummy();
        Button("ToHangar", missions.ToHangar);

        // A card's "Button" child holds its reward label first, which Missions sorts the cards by.
        Func<string, MissionElement.MissionsTypes, int, MissionElement> card = (name, type, slot) =>
        {
            var element = Add<MissionElement>(name);
            element.missionType = type;
            // Cards stack down the screen: slot 0 at y 300, slot 1 at 0, slot 2 at -300.
            element.transform.localPosition = new Vector3(0, 300 - 300 * slot, 0);
            // Labels are named after the card, as Program reads them, such as CargoCardCargo and
            // CargoCardReward.
            element.mass = Label(name + "Cargo", element.transform);
            // The lambda keeps this card's element, so tapping the cargo card's Button calls
            // ToGame with the cargo element.
            var button = Button("Button", () => missions.ToGame(element), element.transform);
            element.reward = Label(name + "Reward", button.transform);
            return element;
        };
        missions.repairMission = card("RepairCard", MissionElement.MissionsTypes.repair, 0);
        missions.launchMission = card("LaunchCard", MissionElement.MissionsTypes.launch, 1);
        missions.cargoMission = card("CargoCard", MissionElement.MissionsTypes.cargo, 2);
        missions.elementsList = new List<Transform> { missions.repairMission.transform, missions.launchMission.transform, missions.cargoMission.transform };

        var tutor = Add<MissionsTutor>("Tutor");
        tutor.text = Label("TutorText", tutor.transform);
        TutorButtons(tutor.transform, tutor.NextText, tutor.CloseTutor);
    }

    /// <summary>
    /// Each name becomes an NTSound object of that name with a two-second clip, built in Flight.
    /// </summary>
    static readonly string[] Sounds = { "expSnd", "shuttleStartUp", "countdown", "shuttleEngine", "shuttleInSpace", "exhaustedSnd", "smallEngine" };

    /// <summary>A stage or booster: a body that rides on the ship until dropped, with its flame.</summary>
    static GameObject Booster(string name, Transform parent)
    {
        var booster = Obj(name, parent);
        var body = booster.AddComponent<Rigidbody>();
        body.mass = 10000;
        // Kinematic, so physics forces don't move it while it rides on the ship.
        body.isKinematic = true;
        // The flame starts off; stages find it again by the name Fire.
        Obj("Fire", booster.transform, false);
        return booster;
    }

    /// <summary>A ship of the flight scenes, off until the scene switches the current one on.
    /// SpaceBee and PhotonM fly with RocketController, NeedleX and StarDagon with ShuttleController.</summary>
    static GameObject Ship(string name)
    {
        var ship = Obj(name, null, false);
        // Each ship starts off, tagged shuttle, with the Collider that Program passes to
        // OnTriggerEnter.
        ship.tag = "shuttle";
        ship.AddComponent<Collider>();
        var body = ship.AddComponent<Rigidbody>();
        // SpaceBee 100000, NeedleX 150000; PhotonM and StarDagon fall to the last case, 250000.
        body.mass = name == "SpaceBee" ? 100000 : name == "NeedleX" ? 150000 : 250000;
        body.drag = 0.05f;
        body.angularDrag = 5;
        // A one-element array, used by both controller kinds.
        var emitters = new[] { Add<EllipsoidParticleEmitter>("Smoke", ship.transform) };
        var backFire = Obj("BackFire", ship.transform, false);
        var explosion = Obj("Explosion", ship.transform, false);
        if (name == "SpaceBee" || name == "PhotonM")
        {
            var rocket = ship.AddComponent<RocketController>();
            rocket.firstStage = Booster("FirstStage", ship.transform).AddComponent<Stage>();
            rocket.secondStage = Booster("SecondStage", ship.transform).AddComponent<Stage>();
            foreach (var stage in new[] { rocket.firstStage, rocket.secondStage })
            {
                // Finds the Fire child that Booster made for this stage, so each stage holds its
                // own flame.
                stage.Fire = stage.transform.Find("Fire").gameObject;
                // Side boosters are children of their stage, two levels under the ship.
                stage.leftStage = Booster("LeftBooster", stage.transform);
                stage.rightStage = Booster("RightBooster", stage.transform);
            }
            rocket.particleEmitter = emitters;
            rocket.spaceParticleEmitter = Add<EllipsoidParticleEmitter>("SpaceFlame", ship.transform);
            rocket.BackFire = backFire;
            rocket.exp = explosion;
        }
        else
        {
            var shuttle = ship.AddComponent<ShuttleController>();
            shuttle.stage = Booster("Boosters", ship.transform).AddComponent<ShuttleStage>();
            shuttle.stage.Fire = shuttle.stage.transform.Find("Fire").gameObject;
            shuttle.stage.leftStage = Booster("LeftBooster", shuttle.stage.transform);
            shuttle.stage.rightStage = Booster("RightBooster", shuttle.stage.transform);
            // The shuttle's own flame, apart from the one under Boosters.
            shuttle.fire = Obj("Fire", ship.transform, false);
            shuttle.particleEmitter = emitters;
            shuttle.BackFire = backFire;
            shuttle.exp = explosion;
        }
        return ship;
    }

    /// <summary>What the flight scenes share, handed to the scene's manager (LaunchPad, Stratosphere
    /// or Space2): its ships, panels and displays, with the buttons wired to its methods; the flight
    /// display with its sticks and start button, the camera rig, the sounds and the radio.</summary>
    static DataView Flight(dynamic manager, float pathLength)
    {
        // Each flight scene builds a fresh set of four ships, in Ships order.
        manager.ships = Ships.Select(Ship).ToArray();
        manager.Dummy = Dummy();
        GameObject lose = Obj("LosePanel", null, false), pause = Obj("PausePopup", null, false);
        manager.lose = lose;
        manager.pausePopup = pause;
        Button("Replay", () => manager.Replay(), lose.transform);
        Button("ToHangar", () => manager.ToHangar(), lose.transform);
        Button("ClosePause", () => manager.ClosePause(), pause.transform);
        Button("OpenPause", () => manager.OpenPause());
        Button("FadeDisplays", () => manager.FadeDisplays());
        Obj("Earth").tag = "earth";
        Obj("CosmosCenter").tag = "cosmosCenter";

        var rig = Add<MyCam>("CameraRig");
        // MainCamera sits under Pivot, which sits under the rig: the first child of the rig's
        // first child.
        var pivot = Obj("Pivot", rig.transform);
        rig.cam = Add<Camera>("MainCamera", pivot.transform);
        rig.cam.tag = "MainCamera";
        // Three zoom levels, from close (distance 30, height 2) to far (distance 120, height 8,
        // field of view 50).
        rig.zooms = new[]
        {
            new ZoomStats { relativeMouseSencity = 300, pivotHeight = 2, camDistance = 30, fildOfView = 60 },
            new ZoomStats { relativeMouseSencity = 300, pivotHeight = 4, camDistance = 60, fildOfView = 60 },
            new ZoomStats { relativeMouseSencity = 200, pivotHeight = 8, camDistance = 120, fildOfView = 50 },
        };
        Button("Zoom", rig.Zoom);

        var view = Add<DataView>("DataView");
        // Program finds GasStick by name and sets its JoystickTouch.
        view.gasJoystick = Add<EasyJoystick>("GasStick");
        view.torqueJoystick = Add<EasyJoystick>("TorqueStick");
        // No listener here; ShuttleLevel hooks it to StartCountdown, and the other flight scenes
        // leave it bare.
        view.startButton = Button("StartButton", null);
        view.myCam = rig;
        view.dataDisplay = Add<DataDisplay>("DataDisplay");
        view.dataDisplay.SpeedLable = Label("SpeedData", view.dataDisplay.transform);
        view.dataDisplay.HeightLabel = Label("HeightData", view.dataDisplay.transform);
        view.dataDisplay.MassLabel = Label("MassData", view.dataDisplay.transform);
        view.dataDisplay.FuelLabel = Label("FuelData", view.dataDisplay.transform);
        view.dataDisplay.PressureLabel = Label("PressureData", view.dataDisplay.transform);

        var path = Add<BuildTrajectory>("TrajectoryPath");
        // Seven waypoints, i from 0 to 6, evenly spaced up to pathLength: 30000 gives 0, 5000 and
        // so on to 30000, and 3000 gives steps of 500.
        for (int i = 0; i <= 6; i++) Obj("Waypoint" + i, path.transform).transform.localPosition = new Vector3(0, pathLength * i / 6, 0);
        var trajectory = Add<TrajectoryDisplay>("TrajectoryDisplay");
        trajectory.wrongWay = Obj("Plot", trajectory.transform).transform;
        trajectory.correctAngle = Label("CorrectCourse", trajectory.transform, "Correct your trajectory");
        // Alpha 0, so the warning starts invisible.
        trajectory.correctAngle.color = new Color(1, 1, 1, 0);
        var graph = Add<Trajectory>("Graph", trajectory.transform);
        graph.gameObject.AddComponent<ParticleSystem>();
        graph.function = Trajectory.FunctionOption.Sine;
        manager.displays = new[] { view.dataDisplay.gameObject, trajectory.gameObject };

        foreach (var sound in Sounds) Add<NTSound>(sound).audio.clip = new AudioClip { name = sound, length = 2 };
        var radio = Add<RadioController>("Radio");
        radio.sounds = new List<NTSound>();
        for (int i = 0; i < 3; i++) Add<NTSound>("Radio" + i, radio.transform).audio.clip = new AudioClip { name = "radio" + i, length = 2 };
        return view;
    }

    static void ShuttleLevel()
    {
        var pad = Add<LaunchPad>("LaunchPad");
        // The launch scene's path is 30000 tall; the other flight scenes pass 3000.
        DataView view = Flight(pad, 30000);
        pad.countdownLabel = Label("Countdown");
        pad.countdownLabel.gameObject.SetActive(false);
        // The start button's only listener, added once Flight has returned the DataView.
        view.startButton.onClick.AddListener(pad.StartCountdown);

        var tutor = Add<GameplayTutor>("Tutor");
        tutor.text = Label("TutorText", tutor.transform);
        TutorButtons(tutor.transform, tutor.NextText, tutor.CloseTutor);
    }

    static void Stratosphere()
    {
        var stratosphere = Add<Stratosphere>("Stratosphere");
        DataView view = Flight(stratosphere, 3000);
        stratosphere.rings = new GameObject[3];
        // Rings at y 500, 1000 and 1500; only Ring0 starts active.
        for (int i = 0; i < stratosphere.rings.Length; i++)
        {
            stratosphere.rings[i] = Add<TrajectoryTrigger>("Ring" + i).gameObject;
            stratosphere.rings[i].transform.position = new Vector3(0, 500 * (i + 1), 0);
            stratosphere.rings[i].SetActive(i == 0);
        }
        var ringArrow = Add<PointerToTarget>("RingArrow");
        ringArrow.gameObject.AddComponent<Renderer>();
        ringArrow.gameObject.AddComponent<Image>();
        // The arrow starts on the first ring and uses the camera that Flight created.
        ringArrow.goTarget = stratosphere.rings[0];
        ringArrow.myCamera = view.myCam.cam;
    }

    /// <summary>A mission target that MissionTargetGenerator copies.</summary>
    static GameObject Target(string name, Transform prefabs)
    {
        // Placed under the inactive Prefabs object, so the originals are inactive in the
        // hierarchy.
        var target = Obj(name, prefabs);
        target.AddComponent<TargetTrigger>();
        return target;
    }

    static void EarthScene()
    {
        var prefabs = Obj("Prefabs", null, false);
        var generator = Add<MissionTargetGenerator>("TargetGenerator");
        generator.station = Target("Station", prefabs.transform);
        generator.hubble = Target("Hubble", prefabs.transform);
        generator.point = Target("Point", prefabs.transform);
        generator.centerPoint = Obj("CenterPoint").transform;
        generator.time = Label("Timer");
        generator.distance = Label("Distance");
        Add<Pointer3D>("Pointer3D");
        Add<PointerToTarget2>("TargetArrow").gameObject.AddComponent<Image>();
        Obj("TargetLabel").AddComponent<RectTransform>().gameObject.AddComponent<TargetLabel>();

        var quest = Add<QuestController>("QuestController");
        quest.questButton = Button("QuestButton", null);
        // QuestLabel is a child of the button; Program reads it before tapping QuestButton.
        Label("QuestLabel", quest.questButton.transform);
        quest.questButton.gameObject.SetActive(false);
        quest.popup = Obj("BonusPopup", null, false);
        Label("BonusCount", quest.popup.transform);
        Button("Replay", quest.Replay, quest.popup.transform);
        Button("ToHangar", quest.ToHangar, quest.popup.transform);

        Add<CloudRotation>("Clouds");
        Add<Crosshair>("Crosshair").crosshairTexture = new Texture2D(32, 32);

        var space = Add<Space2>("Space2");
        // Flight must run first: it creates the lose panel and sets space.lose, which the next
        // line needs; the returned DataView goes unused here.
        Flight(space, 3000);
        Button("ToUpgrade", space.ToUpgrade, space.lose.transform);
    }
}
