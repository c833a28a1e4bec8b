using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the text labels for speed, height, mass, fuel and pressure readouts.
/// </summary>
public class DataDisplay : MonoBehaviour
{
    public Text SpeedLable;
    public Text HeightLabel;
    public Text MassLabel;
    public Text FuelLabel;
    public Text PressureLabel;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
