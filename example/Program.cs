using System;
using UnityEngine;

/// <summary>
/// One session of the game on a fresh save, printing what each screen shows.
/// </summary>
public static class Program
{
    static void Show(string screen, params string[] labels)
    {
        Console.WriteLine("== " + screen);
        foreach (var label in labels) Console.WriteLine("   " + Game.Label(label));
    }

    public static void Main()
    {
        Game.Start();
        Console.WriteLine("== Main menu: Play");
        Game.Tap("Play");
        Game.Run(2);
        Show("Hangar", "ShipName", "Speed", "Fuel", "Capacity");
        Console.WriteLine("   Gold: " + Game.Label("Gold"));

        Console.WriteLine("== Hangar: Go");
        Game.Tap("Buy");
        Game.Run(3);
        Console.WriteLine("== Missions (gold " + Game.Label("Gold") + ")");
        foreach (var card in new[] { "RepairCard", "LaunchCard", "CargoCard" })
            Console.WriteLine("   " + card + ": cargo " + Game.Label(card + "Cargo") + ", reward " + Game.Label(card + "Reward"));
        if (PlayerLoop.exceptions.Count > 0) Environment.Exit(1);
    }
}
