/*
 * Drives the game from a fresh save into the Earth scene and checks how the mission target behaves
 * there. It covers the prefab and radius chosen for each mission card, the 3D pointer and distance
 * label, the mm:ss timer, the off-screen arrow and on-screen label, the quest button and its
 * reward, the crosshair and the turning clouds. Each test starts with ToEarth, which runs the
 * inherited Launch path and then loads the scene directly. The target is always read through the
 * scene's Pointer3D target field.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

public class EarthTests : GameTest
{
    /// <summary>
    /// Read fresh on every use, so it always refers to the target of the Pointer3D in the scene now
    /// loaded.
    /// </summary>
    static Transform Target { get { return UnityEngine.Object.FindObjectOfType<Pointer3D>().target; } }

    /// <summary>
    /// Launch ends on the launch pad; the Earth scene is then loaded straight away, skipping the
    /// flight through the Stratosphere scene.
    /// </summary>
    static void ToEarth(string card, string ship = "SpaceBee")
    {
        Launch(ship, card);
        Game.Load("Earth Scene");
    }

    [Theory]
    [InlineData("SpaceBee")]
    [InlineData("NeedleX")]
    public void Job17_TargetIsPlacedPointedAtMeasuredAndTimed(string ship)
    {
        ToEarth("CargoCard", ship);
        Assert.StartsWith("Station", Target.name);
        var pointer = Game.Find("Pointer3D").transform;
        var toTarget = (Target.position - pointer.position).normalized;
        // The pointer's local up axis, not its forward, must face the target; a dot product above
        // 0.999 between unit vectors allows about 2.6 degrees of error.
        Assert.True(Vector3.Dot(pointer.rotation * Vector3.up, toTarget) > 0.999f);
        // The distance label is parsed as a float and may differ from the true ship-to-target
        // distance by up to 1 unit.
        Assert.Equal(Vector3.Distance(Target.position, Game.Find(ship).transform.position), float.Parse(Game.Label("Distance")), 1f);
        // 2.1 seconds is just past two whole seconds, so the timer must read 00:02.
        Game.Seconds(2.1f);
        Assert.Equal("00:02", Game.Label("Timer"));
    }

    [Theory]
    [InlineData("CargoCard", "Station", 3000, "DOCK")]
    [InlineData("RepairCard", "Hubble", 5000, "REPAIR")]
    [InlineData("LaunchCard", "Point", 6000, "SET UP")]
    public void TargetAndButtonWordFollowTheMissionType(string card, string prefab, float radius, string word)
    {
        ToEarth(card);
        Assert.StartsWith(prefab, Target.name);
        // Vector2.Distance drops z, so the radius is measured in the x-y plane around CenterPoint,
        // within 1 unit.
        Assert.Equal(radius, Vector2.Distance(Target.position, Game.Find("CenterPoint").transform.position), 1);
        // Entering the target's trigger is simulated by sending the message to it directly with
        // the ship's collider, not through physics.
        Target.gameObject.SendMessage("OnTriggerEnter", Game.Find("SpaceBee").GetComponent<Collider>());
        Assert.Equal(word, Game.Label("QuestLabel"));
    }

    [Fact]
    public void TimerShowsMinutesAndSeconds()
    {
        ToEarth("CargoCard");
        // 75.4 s holds 75 whole seconds, shown as 01:15; 59.6 s must show 00:59, so the seconds
        // are truncated and not rounded.
        foreach (var (seconds, shown) in new[] { (75.4f, "01:15"), (59.6f, "00:59") })
        {
            // The timer is set one fixed step short, so that after the single frame run below it
            // should hold the listed seconds.
            UnityEngine.Object.FindObjectOfType<MissionTargetGenerator>().timer = seconds - Time.fixedDeltaTime;
            Game.Run(1);
            Assert.Equal(shown, Game.Label("Timer"));
        }
    }

    /// <summary>Puts the target off screen, far out at this angle from the screen's centre
    /// (counterclockwise from the right), and returns where the arrow goes on the screen.</summary>
    static Vector3 ArrowFor(float degrees)
    {
        var camera = Camera.main;
        // A screen-space offset 3000 pixels long in the given direction; at 40 degrees it is about
        // (2298, 1928), far outside a 1920 by 1080 screen.
        var towards = new Vector3(Mathf.Cos(degrees * Mathf.Deg2Rad), Mathf.Sin(degrees * Mathf.Deg2Rad), 0) * 3000;
        // The offset is added to the screen centre (960, 540) at depth 100 and turned back into a
        // world point, so the target lies off screen in that direction.
        Target.position = camera.ScreenToWorldPoint(new Vector3(960, 540, 100) + towards);
        Game.Run(1);
        // The arrow's position is returned in screen pixels so callers can compare it with the
        // screen edges.
        return camera.WorldToScreenPoint(Game.Find("TargetArrow").transform.position);
    }

    [Fact]
    public void Job18_ArrowsPointAtOffScreenTargetsAndTheLabelFollowsOnScreen()
    {
        ToEarth("CargoCard");
        // The follow camera is switched off so it cannot move between placing the target and
        // reading the arrow, which would shift the expected screen positions.
        UnityEngine.Object.FindObjectOfType<MyCam>().enabled = false;
        var arrow = Game.Find("TargetArrow");
        var at = ArrowFor(40);
        Assert.True(arrow.GetComponent<Image>().enabled);
        Assert.Null(Game.Find("TargetLabel"));
        // At 40 degrees the ray from the centre meets the top edge first, since tan 40 is about
        // 0.84 and so above 540 / 960 = 0.56; y is then 1080 and x is 960 + 540 / tan 40, about
        // 960 + 643.5 = 1603.5.
        Assert.Equal(1080, at.y, 0);
        Assert.Equal(960 + 540 / Math.Tan(40 * Math.PI / 180), at.x, 0);
        // Back on screen at (1200, 700), the arrow must hide and the label must appear at the
        // target's screen point.
        Target.position = Camera.main.ScreenToWorldPoint(new Vector3(1200, 700, 100));
        Game.Run(2);
        Assert.False(arrow.GetComponent<Image>().enabled);
        var label = Game.Find("TargetLabel").transform.position;
        Assert.Equal((1200, 700), (Math.Round(label.x), Math.Round(label.y)));
        var camera = Camera.main.transform;
        // A point 100 units behind the camera and 10 to its right must count as off screen,
        // although it lies near the view axis.
        Target.position = camera.position - camera.forward * 100 + camera.rotation * Vector3.right * 10;
        Game.Run(2);
        Assert.True(arrow.GetComponent<Image>().enabled);
        Assert.Null(Game.Find("TargetLabel"));

        // The same checks run in the Stratosphere scene on RingArrow, which carries both a
        // Renderer and an Image: both hide when Ring0 is straight ahead, and both show when it is
        // 1000 units to the side.
        Game.Load("Stratosphere");
        var ringArrow = Game.Find("RingArrow");
        Assert.True(ringArrow.GetComponent<Renderer>().enabled);
        camera = Game.Find("MainCamera").transform;
        Game.Find("Ring0").transform.position = camera.position + camera.forward * 100;
        Game.Run(1);
        Assert.False(ringArrow.GetComponent<Renderer>().enabled || ringArrow.GetComponent<Image>().enabled);
        Game.Find("Ring0").transform.position = camera.position + camera.forward * 100 + camera.rotation * Vector3.right * 1000;
        Game.Run(1);
        Assert.True(ringArrow.GetComponent<Renderer>().enabled && ringArrow.GetComponent<Image>().enabled);
    }

    [Theory]
    [InlineData(10, 1920, -1)]
    [InlineData(170, 0, -1)]
    [InlineData(260, -1, 0)]
    public void ArrowTakesTheScreenEdgeThatItsAngleFalls(float degrees, float x, float y)
    {
        ToEarth("CargoCard");
        UnityEngine.Object.FindObjectOfType<MyCam>().enabled = false;
        var at = ArrowFor(degrees);
        // A negative x or y in the data means that axis is not checked, because the value is then
        // compared with itself; 10 degrees meets the right edge at x 1920, 170 the left at x 0,
        // and 260 the bottom at y 0.
        Assert.Equal(x < 0 ? at.x : x, at.x, 0);
        Assert.Equal(y < 0 ? at.y : y, at.y, 0);
    }

    [Fact]
    public void Job19_ReachingTheTargetAndTappingItsButtonPaysTheReward()
    {
        ToEarth("CargoCard");
        int reward = (int)CurrentMission.reward;
        Assert.Null(Game.Find("QuestButton"));
        Target.gameObject.SendMessage("OnTriggerEnter", Game.Find("SpaceBee").GetComponent<Collider>());
        Game.Tap("QuestButton");
        Assert.Null(Game.Find("QuestButton"));
        Assert.Equal(reward.ToString(), Game.Label("BonusCount"));
        // Launch starts with 30000 gold, so the saved gold must be that plus the reward.
        Assert.Equal(30000 + reward, PlayerPrefs.GetInt("gold"));
        // The reward screen stops time; going to the hangar must set the time scale back to 1.
        Assert.Equal(0, Time.timeScale);
        Game.Tap("ToHangar");
        Game.Run(3);
        Assert.Equal((30000 + reward).ToString(), Game.Label("Gold"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Job27_CrosshairHidesTheCursorAndIsDrawnOnTheMouse()
    {
        ToEarth("CargoCard");
        Input.mousePosition = new Vector3(100, 200, 0);
        Game.Run(1);
        Assert.False(Cursor.visible);
        // The 32 by 32 crosshair is centred on the mouse: x is 100 - 16 = 84, and because GUI's y
        // runs down from the top, y is 1080 - 200 - 16 = 864.
        Assert.Equal(new Rect(84, 864, 32, 32), GUI.drawnAt);
    }

    [Fact]
    public void Job28_CloudsTurnAboutYAtTheirSpeed()
    {
        ToEarth("CargoCard");
        var clouds = Game.Find("Clouds").transform;
        float before = clouds.eulerAngles.y;
        Game.Seconds(1);
        // The clouds must turn about 3 degrees about y in one second, within 1 degree.
        Assert.Equal(3, clouds.eulerAngles.y - before, 1);
    }
}
