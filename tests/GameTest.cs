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
}
