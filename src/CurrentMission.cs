/// <summary>
/// The chosen mission, set by Missions.ToGame and read in the flight scenes.
/// </summary>
public static class CurrentMission
{
    public static float cargo;
    public static float reward;
    public static string type;
}
