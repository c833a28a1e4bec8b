/*
 * Checks that the main menu keeps the screen awake and that its Play button shows a cover object
 * before the hangar loads. It also checks that the hangar shows the first ship's stats at the
 * saved speed level, shows the gold, and makes that ship current.
 */
using UnityEngine;
using Xunit;

public class MenuAndHangarTests : GameTest
{
    [Fact]
    public void Job01_PlayShowsTheCoverLoadsTheHangarAndTheScreenNeverSleeps()
    {
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Game.Tap("Play");
        Assert.True(Game.Find("Dummy").activeSelf);
        Game.Run(3);
        Assert.Equal("Hangar", Game.Scene);
    }

    [Fact]
    public void Job02_FirstShipShowsItsStatsWithItsLevelAndBecomesCurrent()
    {
        PlayerPrefs.SetInt("CurrentSpaceBee_speed", 3);
        ToHangar(gold: 500);
        Assert.Equal("SPACE BEE", Game.Label("ShipName"));
        // Speed level 3 raises the base speed of 10000 by 6 percent, 2 percent a level, giving
        // 10600.
        Assert.Equal("SPEED: 10600", Game.Label("Speed"));
        Assert.Equal("FUEL: 300000", Game.Label("Fuel"));
        Assert.Equal("CAPACITY: 1500", Game.Label("Capacity"));
        Assert.Equal("500", Game.Label("Gold"));
        Assert.Equal("SpaceBee", PlayerPrefs.GetString("currentShip"));
        Assert.Equal((10600f, 300000f, 1500f, 3, 10000f),
            (CurrentShipData.speed, CurrentShipData.fuel, CurrentShipData.cargo, CurrentShipData.speedLevel, CurrentShipData.baseSpeed));
    }
}
