/*
 * Exercises the hangar carousel, ship purchase, upgrades and mission cards by tapping named UI
 * objects, advancing time or frames, then checking labels, scene names and PlayerPrefs keys. Gold,
 * unlock flags, the current ship and upgrade levels are read back from PlayerPrefs, so each check
 * covers what was saved as well as what is shown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// The x offset of the "Ships" object shows how far the carousel has slid.
    /// </summary>
    static float Strip { get { return Game.Find("Ships").transform.localPosition.x; } }

    [Fact]
    public void Job03_CarouselSlidesOneShipAtATimeAndHidesArrowsAtTheEnds()
    {
        ToHangar();
        Assert.False(Game.Find("Left") != null);
        Game.Tap("Right");
        // The second tap comes before the first slide finishes and is ignored, so only one step is
        // taken and the label reads PHOTON M, the ship at index 1.
        Game.Tap("Right");
        Assert.Equal("PHOTON M", Game.Label("ShipName"));
        Game.Seconds(1.1f);
        // Each ship is 800 units apart: index 1 sits at -800, and NEEDLE X at index 2 sits at
        // -1600 further down.
        Assert.Equal(-800, Strip, 1);
        Game.Tap("Right");
        Game.Seconds(1.1f);
        Game.Tap("Right");
        Game.Seconds(1.1f);
        Assert.Equal("STAR DAGON", Game.Label("ShipName"));
        Assert.Equal("SPEED: 25000", Game.Label("Speed"));
        // STAR DAGON at index 3 is the last ship, so the Right arrow is removed.
        Assert.Null(Game.Find("Right"));
        Game.Tap("Left");
        Game.Seconds(1.1f);
        Assert.Equal("NEEDLE X", Game.Label("ShipName"));
        Assert.Equal(-1600, Strip, 1);
        Assert.NotNull(Game.Find("Right"));
    }

    [Fact]
    public void Job04_BuyingWithExactlyThePriceUnlocksTheShipAndMakesItCurrent()
    {
        // Gold equals the PhotonM price, so the purchase must succeed and leave exactly 0.
        ToHangar(gold: 10000);
        ViewShip("PhotonM");
        Assert.Equal("true", PlayerPrefs.GetString("PhotonMUnlock"));
        Assert.Equal(0, PlayerPrefs.GetInt("gold"));
        Assert.Equal("0", Game.Label("Gold"));
        Assert.Equal("PhotonM", PlayerPrefs.GetString("currentShip"));
        Assert.Equal(3000, CurrentShipData.cargo);
        // For an unlocked ship the price text is hidden and the Go text is shown.
        Assert.False(Game.Find("Price").GetComponent<UnityEngine.UI.Text>().enabled);
        Assert.True(Game.Find("Go").GetComponent<UnityEngine.UI.Text>().enabled);
    }

    [Fact]
    public void BuyWithTooLittleGoldChangesNothing()
    {
        // 19999 is one short of the NeedleX price of 20000 checked below.
        ToHangar(gold: 19999);
        Game.Tap("Right");
        Game.Seconds(1.1f);
        Game.Tap("Right");
        Game.Tap("Buy");
        Game.Run(2);
        Assert.Equal("Hangar", Game.Scene);
        // The "false" default makes a missing key count as locked.
        Assert.Equal("false", PlayerPrefs.GetString("NeedleXUnlock", "false"));
        Assert.Equal(19999, PlayerPrefs.GetInt("gold"));
        Assert.Equal("SpaceBee", PlayerPrefs.GetString("currentShip"));
        Assert.Equal("20000", Game.Label("Price"));
    }

    [Fact]
    public void Job05_GoOnAnUnlockedShipLoadsMissionsAndToUpgradeLoadsUpgrades()
    {
        ToHangar();
        ToMissions();
        Assert.Equal("Missions", Game.Scene);
        Game.Tap("ToHangar");
        Game.Run(3);
        Game.Tap("ToUpgrade");
        Game.Run(3);
        Assert.Equal("Upgrades", Game.Scene);
    }

    [Fact]
    public void Job06_UpgradeTakesThePriceRaisesAndSavesTheLevel()
    {
        ToHangar(gold: 1000);
        Game.Tap("ToUpgrade");
        Game.Run(3);
        Assert.Equal("Level: 0", Game.Label("speedLevel"));
        Assert.Equal("200", Game.Label("speedPrice"));
        Game.Tap("speedBuy");
        // The speed level goes from 0 to 1, its price from 200 to 300, and gold from 1000 to 800.
        Assert.Equal("Level: 1", Game.Label("speedLevel"));
        Assert.Equal("300", Game.Label("speedPrice"));
        Assert.Equal("800", Game.Label("Gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentSpaceBee_speed"));
        Game.Tap("ToHangar");
        Game.Run(3);
        // One speed level on SpaceBee shows as 10200 in the hangar.
        Assert.Equal("SPEED: 10200", Game.Label("Speed"));
    }

    [Fact]
    public void UpgradePriceFollowsTheTableUpToTheCapOfTen()
    {
        // Levels are saved before the screens open so that the Upgrades screen reads them; cargo
        // is already at the cap of 10.
        PlayerPrefs.SetInt("CurrentSpaceBee_fuel", 9);
        PlayerPrefs.SetInt("CurrentSpaceBee_cargo", 10);
        ToHangar(gold: 10050);
        Game.Tap("ToUpgrade");
        Game.Run(3);
        Assert.Null(Game.Find("cargoBuy"));
        Assert.Equal("Level: 10", Game.Label("cargoLevel"));
        // At level 9 fuel costs 10000, so 10050 gold leaves 50 after the buy.
        Assert.Equal("10000", Game.Label("fuelPrice"));
        Game.Tap("fuelBuy");
        Assert.Equal("Level: 10", Game.Label("fuelLevel"));
        Assert.Null(Game.Find("fuelBuy"));
        Assert.Equal(50, PlayerPrefs.GetInt("gold"));
        Assert.Equal("50", Game.Label("Gold"));
        // Speed at level 0 costs 200, more than the 50 left, so the level and gold stay the same.
        Game.Tap("speedBuy");
        Assert.Equal("Level: 0", Game.Label("speedLevel"));
        Assert.Equal(50, PlayerPrefs.GetInt("gold"));
    }

    [Fact]
    public void Job07_CardsShowCargoThatFitsTheShipOrderedByReward()
    {
        ToHangar(gold: 42);
        ToMissions();
        Assert.Equal("42", Game.Label("Gold"));
        // Cards are sorted top to bottom by y, so the rewards must rise down the screen.
        var cards = new[] { "RepairCard", "LaunchCard", "CargoCard" }
            .Select(c => (cargo: Game.Label(c + "Cargo"), reward: int.Parse(Game.Label(c + "Reward")), y: Game.Find(c).transform.position.y))
            .OrderByDescending(c => c.y).ToList();
        Assert.All(cards, c => Assert.Contains(c.cargo, new[] { "0.5k kg", "1k kg", "1.5k kg" }));
        Assert.Equal(cards.Select(c => c.reward).OrderBy(r => r), cards.Select(c => c.reward));
    }

    [Fact]
    public void EachShipDrawsItsOwnLaunchTable()
    {
        ToHangar(gold: 10000);
        ViewShip("PhotonM");
        // Thirty draws sample the random table, and every pair must be one of the PhotonM rows,
        // where the second value is 450 times the first.
        for (int i = 0; i < 30; i++)
        {
            var mission = LaunchMission.GetMissionParams();
            Assert.Contains((mission[0], mission[1]), new[] { (2f, 900f), (2.5f, 1125f), (3f, 1350f) });
        }
    }

    [Fact]
    public void Job08_ACardHandsItsMissionToTheFlightAndToHangarGoesBack()
    {
        ToHangar();
        ToMissions();
        Game.TapCard("CargoCard");
        Assert.Equal(("cargo", Game.Label("CargoCard" + "Reward")), (CurrentMission.type, CurrentMission.reward.ToString()));
        Assert.Equal(Game.Label("CargoCardCargo"), CurrentMission.cargo + "k kg");
        Game.Run(2);
        Assert.Equal("shuttleLevel", Game.Scene);
        // The Missions scene is loaded directly, so the test does not have to play the flight.
        Game.Load("Missions");
        Game.Tap("ToHangar");
        Game.Run(3);
        Assert.Equal("Hangar", Game.Scene);
    }
}
