/*
 * Holds one mission card's labels and keeps the cargo and reward it was filled with, so
 * Missions.ToGame can read them back after the player picks the card.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionElement : MonoBehaviour
{
    public enum MissionsTypes
    {
        repair,
        cargo,
        launch
    }

    public Text distance;
    public Text mass;
    public Text reward;
    public MissionsTypes missionType;
    private float _cargo;
    private float _reward;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public float GetCargo()
    {
        return _cargo;
    }

    public float GetReward()
    {
        return _reward;
    }

    public void SetLabels(float[] missionParams)
    {
        _cargo = missionParams[0];
        _reward = missionParams[1];

        // Cargo is shown in thousands, so {1.5, 2500} displays as "1.5k kg" and "2500".
        mass.text = missionParams[0] + "k kg";
        reward.text = "" + missionParams[1];
    }
}
