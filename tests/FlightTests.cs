/*
 * Plays the launch and flight stages from a fresh save and checks what each stage shows and does.
 * It covers the pad countdown and ignition, the climb to the Stratosphere scene, fuel burn and
 * flight data, the trajectory warning and plot tilt, staging and the rings that lead to the Earth
 * scene, and orbital thrust and steering. It also covers losing, pausing, sounds, the radio, the
 * camera rig and the trajectory graph. Tests reach a stage through the inherited Launch and
 * ToStratosphere helpers, drive the ship with Stick, and move time forward with Game.Run for
 * frames and Game.Seconds for seconds.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;

public class FlightTests : GameTest
{
    /// <summary>
    /// Looked up on every use from the saved ship name, so it finds the ship in whichever scene is
    /// loaded.
    /// </summary>
    static Transform Ship { get { return Game.Find(PlayerPrefs.GetString("currentShip")).transform; } }

    /// <summary>
    /// The angle in degrees between the ship's up axis and world up, 0 when upright; Math.Min
    /// clamps the dot product, which rounding can push just above 1, so Acos cannot give NaN.
    /// </summary>
    static double Tilt { get { return Math.Acos(Math.Min(1, Vector3.Dot(Ship.rotation * Vector3.up, Vector3.up))) * 180 / Math.PI; } }

    static bool Playing(string sound) { return NTSound.GetSound(sound).IsPlaying(); }

    /// <summary>
    /// Runs one frame at a time until done is true or the frame budget runs out; it does not fail
    /// by itself, so callers assert afterwards.
    /// </summary>
    static void RunUntil(Func<bool> done, int frames = 5000)
    {
        for (int i = 0; i < frames && !done(); i++) Game.Run(1);
    }

    [Fact]
    public void Job09_PadSwitchesTheShipOnStopsTheMusicAndCountsDownToIgnition()
    {
        // The ad count is taken before Launch so the check below can require exactly one more ad
        // shown on the way to the pad.
        int ads = MIBEVO_Show.Instance.shown;
        Launch();
        Assert.NotNull(Game.Find("SpaceBee"));
        Assert.Null(Game.Find("NeedleX"));
        Assert.False(NTMusic.instance.audio.isPlaying);
        Assert.Equal(ads + 1, MIBEVO_Show.Instance.shown);
        Game.Tap("StartButton");
        Game.Run(1);
        Assert.True(Playing("countdown"));
        // Just over a second after the countdown starts it must read 9, and nine seconds later 0;
        // the first stage's fire must light only within the two seconds after that.
        Game.Seconds(1.05f);
        Assert.Equal("9", Game.Label("Countdown"));
        Game.Seconds(9);
        Assert.Equal("0", Game.Label("Countdown"));
        var fire = Ship.Find("FirstStage").Find("Fire").gameObject;
        Assert.False(fire.activeSelf);
        Game.Seconds(2);
        Assert.True(fire.activeSelf);
    }

    [Theory]
    [InlineData("SpaceBee")]
    [InlineData("NeedleX")]
    public void Job10_GasStickIgnitesAndTheShipClimbsPitchesOverAndReachesStratosphere(string ship)
    {
        Launch(ship);
        Stick("GasStick", 0, 1);
        // Up to a height of 14000 the ship must stay upright within 0.001 degrees; by 29000 it
        // must have pitched over by more than 0.1 degrees.
        RunUntil(() => Ship.position.y > 14000);
        Assert.True(Tilt < 0.001);
        RunUntil(() => Ship.position.y > 29000);
        Assert.True(Tilt > 0.1);
        // Only 100 more frames are allowed for the scene to change.
        RunUntil(() => Game.Scene == "Stratosphere", 100);
        Assert.Equal("Stratosphere", Game.Scene);
    }

    [Fact]
    public void FuelBurnsEachScenesShareByCargoOncePerStep()
    {
        Launch();
        // Each unit of cargo adds 2 percent to the burn.
        float multiplier = 1 + 0.02f * CurrentMission.cargo;
        Stick("GasStick", 0, 1);
        // The expected drop in the shown fuel percent per display refresh on the pad is 75 × 4300
        // × 0.02 × multiplier as a share of 180000, times 100; with a multiplier of 1 that is 6450
        // / 180000 × 100, about 3.58. In the Stratosphere, 75 × 300 × 0.02 / 90000 × 100 gives
        // 0.5.
        Near(75 * 4300 * 0.02 * multiplier / 180000 * 100, FuelDrop());
        Game.Load("Stratosphere");
        Stick("GasStick", 0, 1);
        Game.Seconds(5.5f);
        Near(75 * 300 * 0.02 * multiplier / 90000 * 100, FuelDrop());

        // The burn runs again under a German culture, where the decimal separator is a comma, with
        // a fractional cargo of 4.5; the finally block restores the culture so that later tests
        // parse numbers as before.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            // Game.Start gives a fresh save inside this test before the second launch.
            Game.Start();
            Launch("NeedleX");
            CurrentMission.cargo = 4.5f;
            Stick("GasStick", 0, 1);
            Assert.True(FuelDrop() > 0);
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    /// <summary>
    /// Reads two successive display refreshes; their difference is the fuel burned in one refresh
    /// interval.
    /// </summary>
    static float FuelDrop() { return NextFuel() - NextFuel(); }

    /// <summary>
    /// Allows 0.02 percentage points either way.
    /// </summary>
    static void Near(double expected, double actual) { Assert.InRange(actual, expected - 0.02, expected + 0.02); }

    [Fact]
    public void Job11_FlightDataShowsSpeedHeightMassFuelAndPressure()
    {
        Launch();
        // At rest on the pad the five labels must show zero speed and height, full fuel and
        // sea-level pressure.
        Assert.Equal("Speed: 0 m/s|Height: 0 km|Mass: 300k tons|Fuel: 100%|Atm. press.: 101.33 kPa",
            string.Join("|", new[] { "SpeedData", "HeightData", "MassData", "FuelData", "PressureData" }.Select(Game.Label)));
        Stick("GasStick", 0, 1);
        Game.Seconds(1.6f);
        Assert.NotEqual("Speed: 0 m/s", Game.Label("SpeedData"));
        Assert.NotEqual("Fuel: 100%", Game.Label("FuelData"));
    }

    [Fact]
    public void PressureFollowsHeightBandsAndSpaceSpeedScalesToTheShip()
    {
        PlayerPrefs.SetInt("CurrentSpaceBee_speed", 2);
        ToStratosphere();
        // Each pair is a height in km passed to UpdateData and the pressure it must show: 0.05 km
        // still reads 101.33, while 0.1 km and 35 km read 0, so the band edges matter.
        foreach (var (km, kPa) in new[] { (0.05f, "101.33"), (0.1f, "0"), (4f, "79.46"), (16f, "5.47"), (30f, "0.27"), (35f, "0") })
        {
            DataView.Instance.UpdateData(245, km, 0, 0);
            Assert.Equal("Atm. press.: " + kPa + " kPa", Game.Label("PressureData"));
        }
        Assert.Equal("Speed: 10000 m/s", Game.Label("SpeedData"));
    }

    [Fact]
    public void Job12_OffThePathPulsesTheWarningAndTiltsThePlotToTheShipsSide()
    {
        ToStratosphere();
        Ship.position = new Vector3(500, 100, 50);
        Game.Seconds(2.1f);
        Assert.True(LeanTween.isTweening(Game.Find("CorrectCourse")));
        Game.Seconds(1.1f);
        // 353 is 7 degrees the other way from 0, because euler angles wrap into 0 to 360.
        Assert.Equal(353, Game.Find("Plot").transform.localEulerAngles.z, 1);
    }

    [Fact]
    public void TrajectoryWarnsPast100AndTiltsByDistanceBand()
    {
        ToStratosphere();
        // Made kinematic so physics cannot move the ship away from the positions set below.
        Ship.GetComponent<Rigidbody>().isKinematic = true;
        var display = UnityEngine.Object.FindObjectOfType<TrajectoryDisplay>();
        // With x at 250, beyond the 100 in the test name, the warning must be raised and the plot
        // tilted 3 degrees; back at x 60, both must end and the tilt must return to 0.
        Ship.position = new Vector3(250, 500, -10);
        Game.Seconds(4.2f);
        Assert.True(display.isWrongWay);
        Assert.Equal(3, Game.Find("Plot").transform.localEulerAngles.z, 1);
        Ship.position = new Vector3(60, 500, -10);
        Game.Seconds(4.2f);
        Assert.False(display.isWrongWay || LeanTween.isTweening(Game.Find("CorrectCourse")));
        Assert.Equal(0, Game.Find("Plot").transform.localEulerAngles.z, 1);
    }

    [Theory]
    [InlineData("SpaceBee", "FirstStage", 5)]
    [InlineData("NeedleX", "Boosters/LeftBooster", 6)]
    public void Job13_ShipStagesAfterItsDelayAndTheRingsLeadToEarthScene(string ship, string stagePath, float delay)
    {
        ToStratosphere(ship);
        // Walks the slash-separated path one Find at a time, because each Find matches only a
        // direct child's name.
        var stage = stagePath.Split('/').Aggregate(Ship, (t, name) => t.Find(name));
        // 0.2 s before the delay the stage must still be attached and the ship climbing; 0.2 s
        // after it, the stage must be detached.
        Game.Seconds(delay - 0.2f);
        Assert.NotNull(stage.parent);
        Assert.True(Ship.GetComponent<Rigidbody>().velocity.y > 0);
        Game.Seconds(0.4f);
        Assert.Null(stage.parent);
        // A collider that is not the ship's must leave the ring in place.
        Game.Find("Ring0").SendMessage("OnTriggerEnter", new GameObject("Debris").AddComponent<Collider>());
        Assert.NotNull(Game.Find("Ring0"));
        // Each ring the ship enters must be removed, and the next ring must not exist until the
        // one before it is passed; one frame after Ring2 is passed, the Earth scene must be
        // loaded.
        for (int ring = 0; ring < 3; ring++)
        {
            Assert.Null(Game.Find("Ring" + (ring + 1)));
            Game.Find("Ring" + ring).SendMessage("OnTriggerEnter", Ship.GetComponent<Collider>());
            Assert.Null(Game.Find("Ring" + ring));
        }
        Game.Run(1);
        Assert.Equal("Earth Scene", Game.Scene);
    }

    [Fact]
    public void ShuttleDropsItsBoostersOnce()
    {
        ToStratosphere("NeedleX");
        var booster = Ship.Find("Boosters").Find("LeftBooster").GetComponent<Rigidbody>();
        Game.Seconds(6.5f);
        // A second after separation the booster's velocity must be unchanged, so it was pushed
        // only once.
        var pushed = booster.velocity;
        Game.Seconds(1);
        Assert.Equal(pushed, booster.velocity);
    }

    [Theory]
    [InlineData("SpaceBee")]
    [InlineData("NeedleX")]
    public void OrbitalThrustGrowsTwoPercentASpeedLevel(string ship)
    {
        PlayerPrefs.SetInt("Current" + ship + "_speed", 2);
        ToStratosphere(ship);
        Game.Seconds(9);
        var body = Ship.GetComponent<Rigidbody>();
        // The velocity that one step of drag alone would leave, with drag applied as v × (1 − drag
        // × dt).
        var coasting = body.velocity * (1 - body.drag * Time.fixedDeltaTime);
        Stick("GasStick", 0, 1);
        Game.Run(1);
        // The thrust's share of the change is a force of 8000000, raised 4 percent for speed level
        // 2 at 2 percent a level, divided by mass and multiplied by one fixed step, then damped by
        // the same drag factor; it is checked to 3 decimal places.
        Assert.Equal(8000000 * 1.04f / body.mass * Time.fixedDeltaTime * (1 - body.drag * Time.fixedDeltaTime), (body.velocity - coasting).magnitude, 3);
    }

    [Theory]
    [InlineData("SpaceBee", "Stratosphere", "Smoke", 5.5f)]
    [InlineData("NeedleX", "Stratosphere", "Smoke", 6.5f)]
    [InlineData("SpaceBee", "Earth Scene", "SpaceFlame", 5.5f)]
    public void Job14_OnOrbitTheSticksThrustBackFireAndSteer(string ship, string scene, string flame, float orbit)
    {
        Launch(ship);
        Game.Load(scene);
        // After the orbit delay for this ship, with no stick input, the fuel must stay the same
        // across a display refresh.
        Game.Seconds(orbit);
        var smoke = Ship.Find(flame).GetComponent<EllipsoidParticleEmitter>();
        var fuel = NextFuel();
        Game.Seconds(1.6f);
        Assert.Equal(fuel, NextFuel());
        Stick("GasStick", 0, 1);
        Game.Run(2);
        Assert.True(Playing("shuttleEngine") && smoke.emit);
        Assert.Null(Game.Find("BackFire"));
        Assert.True(NextFuel() < fuel);
        // Pulling the gas stick back must stop the main engine and the smoke and bring up BackFire
        // with the small engine sound.
        Stick("GasStick", 0, -1);
        Game.Run(2);
        Assert.False(Playing("shuttleEngine") || smoke.emit);
        Assert.NotNull(Game.Find("BackFire"));
        Assert.True(Playing("smallEngine"));
        // A sideways push on the torque stick must set the ship spinning.
        Stick("TorqueStick", 1, 0);
        Game.Run(2);
        Assert.True(Ship.GetComponent<Rigidbody>().angularVelocity.magnitude > 0);
    }

    [Theory]
    [InlineData("shuttleLevel", "Replay", "shuttleLevel")]
    [InlineData("Stratosphere", "Replay", "shuttleLevel")]
    [InlineData("Earth Scene", "ToUpgrade", "Upgrades")]
    public void Job15_HittingTheEarthLosesStopsTimeShowsAnAdAndItsButtonsLeave(string scene, string button, string next)
    {
        Launch();
        // Launch already leaves the game on shuttleLevel, so only the other scenes are loaded.
        if (scene != Game.Scene) Game.Load(scene);
        // Either of two ad counters may be the one that shows an ad; their sum must rise by
        // exactly one.
        int ads = MIBEVO_Show.Instance.shown + GMHZ_Show.Instance.shown;
        // The collision with the Earth object is sent straight to the ship instead of being
        // simulated.
        Ship.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = Game.Find("Earth") });
        Assert.True(Ship.Find("Explosion").gameObject.activeSelf);
        Assert.NotNull(Game.Find("LosePanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(ads + 1, MIBEVO_Show.Instance.shown + GMHZ_Show.Instance.shown);
        Game.Tap(button);
        Game.Run(3);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(next, Game.Scene);
    }

    [Fact]
    public void FuelBelowZeroLosesAndToHangarLeaves()
    {
        Launch();
        // Kinematic keeps the ship in place so only fuel use can end the run; the run must not be
        // lost in the first 30 seconds, and then up to 1500 frames are allowed for the fuel to run
        // out.
        Ship.GetComponent<Rigidbody>().isKinematic = true;
        Stick("GasStick", 0, 1);
        Game.Seconds(30);
        Assert.Null(Game.Find("LosePanel"));
        RunUntil(() => Game.Find("LosePanel") != null, 1500);
        Assert.Equal(0, Time.timeScale);
        Game.Tap("ToHangar");
        Game.Run(3);
        Assert.Equal(("Hangar", 1f), (Game.Scene, Time.timeScale));
    }

    [Theory]
    [InlineData("shuttleLevel")]
    [InlineData("Stratosphere")]
    [InlineData("Earth Scene")]
    public void Job16_PauseStopsAndRestartsTimeAndDisplaysToggle(string scene)
    {
        Launch();
        if (scene != Game.Scene) Game.Load(scene);
        Game.Tap("OpenPause");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Game.Find("PausePopup"));
        Game.Tap("ClosePause");
        Assert.Equal(1, Time.timeScale);
        Game.Tap("FadeDisplays");
        // The ?? expression is null only when both lookups are null, so this asserts that both
        // displays are gone.
        Assert.Null(Game.Find("DataDisplay") ?? Game.Find("TrajectoryDisplay"));
        Game.Tap("FadeDisplays");
        Assert.NotNull(Game.Find("DataDisplay"));
        Assert.NotNull(Game.Find("TrajectoryDisplay"));
    }

    [Fact]
    public void Job22_SoundsAreFoundByNameAndLoopsPauseTogether()
    {
        NTSound.volume = 0.7f;
        Launch();
        var engine = NTSound.GetSound("shuttleEngine");
        // GetSound must return the NTSound on the object of that name, with the volume set before
        // the launch applied to it.
        Assert.Same(Game.Find("shuttleEngine").GetComponent<NTSound>(), engine);
        Assert.Equal(0.7f, engine.audio.volume);
        // A second object with the same name is added and then destroyed; afterwards the lookup
        // must still return the first sound.
        var twin = new GameObject("shuttleEngine");
        twin.AddComponent<NTSound>();
        Game.Run(1);
        UnityEngine.Object.Destroy(twin);
        Game.Run(1);
        Assert.Same(engine, NTSound.GetSound("shuttleEngine"));
        Assert.Null(NTSound.GetSound("nowhere"));
        NTSound.volume = 0.4f;
        // Setting the volume must both save it and update the loaded sound at once.
        Assert.Equal((0.4f, 0.4f), (PlayerPrefs.GetFloat("sound_volume"), engine.audio.volume));
        engine.PlayLoop();
        NTSound.GetSound("expSnd").PlayOneShot();
        // Pausing affects only the looped sound; the one-shot explosion must keep playing.
        NTSound.PauseAllLoops();
        Assert.False(engine.IsPlaying());
        Assert.True(Playing("expSnd"));
        NTSound.UnpauseAllLoops();
        Assert.True(engine.IsPlaying());
        NTSound.StopAllLoops();
        Assert.False(engine.IsPlaying());
    }

    [Fact]
    public void Job23_RadioPlaysTenSecondsInThenEvery30To50Seconds()
    {
        Launch();
        Func<bool> radio = () => Enumerable.Range(0, 3).Any(i => Playing("Radio" + i));
        // The radio must be silent at 9.8 s and playing by 10.2 s.
        Game.Seconds(9.8f);
        Assert.False(radio());
        Game.Seconds(0.4f);
        Assert.True(radio());
        // Adding 3 back to the gap measures from when the radio was first found playing; the next
        // start must fall 30 to 50 seconds after that, with 0.2 s of slack.
        Game.Seconds(3);
        float quiet = Time.time;
        RunUntil(radio, 3000);
        Assert.InRange(Time.time - quiet + 3, 30, 50.2);
    }

    [Fact]
    public void Job24_CameraFollowsTurnsWithADragOutsideItsZonesAndZooms()
    {
        Launch();
        var rig = Game.Find("CameraRig").transform;
        Stick("GasStick", 0, 1);
        Game.Seconds(3);
        // After three seconds of thrust the rig must have risen above 1 but no higher than the
        // ship.
        Assert.InRange(rig.position.y, 1, Ship.position.y);
        Stick("GasStick", 0, 0);
        // A drag that starts at 90 percent of the screen width must not turn the rig, while one
        // that starts at the screen centre must.
        Drag(new Vector2(0.9f * Screen.width, 100));
        Assert.Equal(0, rig.eulerAngles.y);
        Drag(new Vector2(960, 540));
        Assert.True(rig.eulerAngles.y > 0);
        var cam = Game.Find("MainCamera").GetComponent<Camera>();
        Game.Tap("Zoom");
        // Zoom cycles through three states: camera z of -60 with pivot height 4, then a field of
        // view of 50, then camera z of -30.
        Assert.Equal((-60f, 4f), (cam.transform.localPosition.z, Game.Find("Pivot").transform.localPosition.y));
        Game.Tap("Zoom");
        Assert.Equal(50, cam.fieldOfView);
        Game.Tap("Zoom");
        Assert.Equal(-30, cam.transform.localPosition.z);
    }

    /// <summary>
    /// Feeds 21 frames of one touch, a Began at from and then Moved steps of 10 pixels to the right
    /// for 200 pixels in all, then a frame with no touches to end it.
    /// </summary>
    static void Drag(Vector2 from)
    {
        for (int i = 0; i <= 20; i++)
        {
            Input.touches = new[] { new Touch { fingerId = 0, position = from + new Vector2(10 * i, 0), phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved } };
            Game.Run(1);
        }
        Input.touches = new Touch[0];
        Game.Run(1);
    }

    [Fact]
    public void Job29_GraphAnimatesItsGridAndRebuildsOnANewResolution()
    {
        Launch();
        var graph = UnityEngine.Object.FindObjectOfType<Trajectory>();
        // With the linear function each point's y must equal its x; resolution 20 must rebuild the
        // graph to 400 = 20 × 20 particles, and the first 100 match 10 × 10.
        graph.function = Trajectory.FunctionOption.Linear;
        Game.Run(1);
        var particles = graph.GetComponent<ParticleSystem>().particles;
        Assert.Equal(100, particles.Length);
        Assert.All(particles, p => Assert.Equal(p.position.x, p.position.y));
        graph.resolution = 20;
        Game.Run(1);
        Assert.Equal(400, graph.GetComponent<ParticleSystem>().particles.Length);
    }
}
