/// <summary>
/// The current ship's stats with its upgrades, set by Hangar.SetLabels and read in flight and by the
/// mission tables.
/// </summary>
public static class CurrentShipData
{
    public static float speed;
    public static float fuel;
    public static float cargo;
    public static float baseSpeed;
    public static int speedLevel;
}
