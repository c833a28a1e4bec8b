using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays on a fresh save; none may leave a script's exception behind.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest() { Game.Start(); }

    public void Dispose() { Assert.Empty(PlayerLoop.exceptions); }

    /// <summary>From the menu into the hangar with this much gold.</summary>
    protected static void ToHangar(int gold = 0)
    {
        PlayerPrefs.SetInt("gold", gold);
        Game.Tap("Play");
        Game.Run(3);
    }

    /// <summary>From the hangar, through its buttons, to the named ship, bought if need be; it
    /// becomes the current ship.</summary>
    protected static void ViewShip(string ship)
    {
        for (int i = 0; i < System.Array.IndexOf(Scenes.Ships, ship); i++)
        {
            Game.Tap("Right");
            Game.Seconds(1.1f);
        }
        if (PlayerPrefs.GetString(ship + "Unlock", "false") != "true") Game.Tap("Buy");
    }

    /// <summary>From a fresh save to the launch pad with the named ship and the mission of the
    /// named card.</summary>
    protected static void Launch(string ship = "SpaceBee", string card = "CargoCard")
    {
        ToHangar(gold: 30000);
        ViewShip(ship);
        ToMissions();
        Game.TapCard(card);
        Game.Run(3);
    }

    /// <summary>Launched as the game would, and at 30 km.</summary>
    protected static void ToStratosphere(string ship = "SpaceBee")
    {
        Launch(ship);
        Game.Load("Stratosphere");
    }

    protected static void Stick(string stick, float x, float y)
    {
        Game.Find(stick).GetComponent<EasyJoystick>().JoystickTouch = new Vector2(x, y);
    }

    /// <summary>The flight display's fuel share, at its next refresh.</summary>
    protected static float NextFuel()
    {
        var shown = Game.Label("FuelData");
        for (int i = 0; i < 100 && Game.Label("FuelData") == shown; i++) Game.Run(1);
        return float.Parse(Game.Label("FuelData").Split(' ')[1].TrimEnd('%'));
    }

    /// <summary>From the hangar, with the current ship, to the missions screen.</summary>
    protected static void ToMissions()
    {
        Game.Tap("Buy");
        Game.Run(3);
    }
}
