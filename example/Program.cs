/*
 * Plays one session from a fresh save back to the hangar, printing what each screen's labels show.
 * Game.Start resets the player, taps stand in for the player's presses, and Run or Seconds give
 * the scenes frames to react before the next label is read. Trigger entries are sent with
 * SendMessage rather than flown to. The exit code is 1 when the player loop caught any exception.
 */
using System;
using System.Linq;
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

    static void FlightData()
    {
        Console.WriteLine("   " + string.Join(", ", new[] { "SpeedData", "HeightData", "MassData", "FuelData", "PressureData" }.Select(Game.Label)));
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

        Game.TapCard("CargoCard");
        Game.Run(3);
        Console.WriteLine("== " + Game.Scene + ": mission " + CurrentMission.type + ", cargo " + CurrentMission.cargo + "k kg, reward " + CurrentMission.reward);
        Game.Tap("StartButton");
        // Twelve one-second steps; Game.Seconds turns each into round(1 / Time.fixedDeltaTime)
        // frames, 50 when the fixed step is 0.02.
        for (int i = 0; i < 12; i++)
        {
            Game.Seconds(1);
            Console.WriteLine("   countdown " + Game.Label("Countdown"));
        }
        var gas = Game.Find("GasStick").GetComponent<EasyJoystick>();
        // Holds the gas stick fully forward, y at the top of its -1 to 1 range, for the rest of
        // the flight.
        gas.JoystickTouch = new Vector2(0, 1);
        // Leaves when the scene changes; 120 seconds of game time end the loop if it never does.
        while (Game.Scene == "shuttleLevel" && Time.time < 120)
        {
            Game.Seconds(3);
            FlightData();
        }

        Console.WriteLine("== " + Game.Scene);
        Game.Seconds(6);
        FlightData();
        var ship = Game.Find(PlayerPrefs.GetString("currentShip"));
        for (int ring = 0; ring < 3; ring++)
        {
            Console.WriteLine("   ring " + ring + " passed");
            // Stands in for the ship flying through the ring; one frame follows each so the scene
            // can react before the next ring is looked up.
            Game.Find("Ring" + ring).SendMessage("OnTriggerEnter", ship.GetComponent<Collider>());
            Game.Run(1);
        }
        Game.Run(2);
        var target = UnityEngine.Object.FindObjectOfType<Pointer3D>().target.gameObject;
        Console.WriteLine("== " + Game.Scene + ": target " + target.name + " at " + target.transform.position);
        Game.Seconds(3);
        FlightData();
        Console.WriteLine("   timer " + Game.Label("Timer") + ", distance " + Game.Label("Distance"));
        // Read before the target is reached so the last line can show the gold before and after
        // the mission.
        int gold = PlayerPrefs.GetInt("gold");
        Console.WriteLine("   target reached");
        // The ship is looked up again by its saved name, since the earlier object belonged to the
        // ring scene.
        target.SendMessage("OnTriggerEnter", Game.Find(PlayerPrefs.GetString("currentShip")).GetComponent<Collider>());
        Console.WriteLine("   button: " + Game.Label("QuestLabel"));
        Game.Tap("QuestButton");
        Console.WriteLine("== Bonus: " + Game.Label("BonusCount"));
        Game.Tap("ToHangar");
        Game.Run(3);
        Console.WriteLine("== " + Game.Scene + ": gold " + gold + " before the mission, " + Game.Label("Gold") + " after");
        if (PlayerLoop.exceptions.Count > 0) Environment.Exit(1);
    }
}
