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

    /// <summary>From the hangar, with the current ship, to the missions screen.</summary>
    protected static void ToMissions()
    {
        Game.Tap("Buy");
        Game.Run(3);
    }
}
