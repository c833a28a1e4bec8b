/*
 * Picks a random cargo mass and reward for the launch mission card, based on the ship name saved
 * under "currentShip" (default "SpaceBee"). Each ship case fills two parallel lists in which the
 * same index pairs a cargo amount with its reward. An index is then drawn at random until its
 * cargo fits the current ship's capacity. The pair is returned as {cargo, reward} and is read by
 * MissionElement.SetLabels at indices 0 and 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class LaunchMission
{
    private static string _currentShip;
    private static List<float> _distanceRange;
    private static List<float> _cargoRange;
    private static List<float> _rewardRange;

    /// <summary>
    /// Both lists are rebuilt on every call, so entries from an earlier ship never carry over.
    /// </summary>
    public static float[] GetMissionParams() // cargo, reward.
    {
        _cargoRange = new List<float>();
        _rewardRange = new List<float>();

        Debug.Log("!!!!!!");

        Debug.Log(PlayerPrefs.GetString(PlayerPrefs.GetString("currentShip"), "SpaceBee"));

        _currentShip = PlayerPrefs.GetString("currentShip", "SpaceBee");
        Debug.LogError(_currentShip);

        // Each case adds the same number of entries to both lists, which keeps cargo and reward
        // paired by index.
        switch (_currentShip)
        {
            case "SpaceBee":
                _cargoRange.Add(1);
                _cargoRange.Add(1.5f);
                _cargoRange.Add(2);

                _rewardRange.Add(2000);
                _rewardRange.Add(2500);
                _rewardRange.Add(3000);
                break;
            case "PhotonM":
                _cargoRange.Add(2);
                _cargoRange.Add(2.5f);
                _cargoRange.Add(3);
                _cargoRange.Add(3.5f);
                _cargoRange.Add(4);

                _rewardRange.Add(900);
                _rewardRange.Add(1125);
                _rewardRange.Add(1350);
                _rewardRange.Add(1575);
                _rewardRange.Add(1800);
                break;
            case "NeedleX":
                _cargoRange.Add(4);
                _cargoRange.Add(4.5f);
                _cargoRange.Add(5);
                _cargoRange.Add(5.5f);
                _cargoRange.Add(6);

                _rewardRange.Add(2000);
                _rewardRange.Add(2500);
                _rewardRange.Add(3000);
                _rewardRange.Add(3500);
                _rewardRange.Add(4000);
                break;
            case "StarDagon":
                _cargoRange.Add(6);
                _cargoRange.Add(6.5f);
                _cargoRange.Add(7);
                _cargoRange.Add(7.5f);
                _cargoRange.Add(8);

                _rewardRange.Add(4000);
                _rewardRange.Add(5000);
                _rewardRange.Add(6000);
                _rewardRange.Add(7000);
                _rewardRange.Add(8000);
                break;
        }

        int randomIndex = 0;
        // Cargo is in thousands of kilograms, so it is multiplied by 1000 before it is compared
        // with CurrentShipData.cargo. For SpaceBee with a capacity of 1500, index 2 (2000) is
        // drawn again, while indices 0 and 1 pass, giving {1, 2000} or {1.5, 2500}.
        do {
            randomIndex = UnityEngine.Random.Range(0, _cargoRange.Count);
            Debug.Log(_cargoRange[randomIndex]);
            Debug.Log(CurrentShipData.cargo);
        }
        while (_cargoRange[randomIndex] * 1000f > CurrentShipData.cargo);

        return new float[2] {_cargoRange[randomIndex], _rewardRange[randomIndex]};
    }
}
