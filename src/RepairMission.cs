/*
 * Picks a random cargo size and reward for the ship stored under "currentShip", which defaults to
 * "SpaceBee". Each ship fills two lists of equal length, so index i of one list pairs with index i
 * of the other. An index is drawn at random until its cargo fits the ship's capacity, and the
 * matching pair is returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class RepairMission
{
    private static string _currentShip;

    private static List<float> _distanceRange;
    private static List<float> _cargoRange;
    private static List<float> _rewardRange;

    // Параметры, важные для create mission
    public static float[] GetMissionParams()
    {
        // The lists are rebuilt on each call so that entries from an earlier ship do not
        // accumulate.
        _cargoRange = new List<float>();
        _rewardRange = new List<float>();


        UnityEngine.Debug.Log("!!!!!!");
        UnityEngine.Debug.Log(PlayerPrefs.GetString(PlayerPrefs.GetString("currentShip"), "SpaceBee"));
        _currentShip = PlayerPrefs.GetString("currentShip", "SpaceBee");
        Debug.LogError(_currentShip);
        switch (_currentShip)
        {
            case "SpaceBee":
                _cargoRange.Add(0.5f);
                _cargoRange.Add(1f);
                _rewardRange.Add(500);
                _rewardRange.Add(1000);
                break;
            case "PhotonM":
                _cargoRange.Add(1f);
                _cargoRange.Add(1.5f);
                _cargoRange.Add(2f);
                _rewardRange.Add(700);
                _rewardRange.Add(1100);
                _rewardRange.Add(1400);

                break;
            case "NeedleX":
                _cargoRange.Add(1f);
                _cargoRange.Add(1.5f);
                _cargoRange.Add(2f);
                _rewardRange.Add(1500);
                _rewardRange.Add(2300);
                _rewardRange.Add(3000);

                break;
            case "StarDagon":
                _cargoRange.Add(2f);
                _cargoRange.Add(2.5f);
                _cargoRange.Add(3f);
                _cargoRange.Add(3.5f);
                _cargoRange.Add(4f);
                _rewardRange.Add(3000);
                _rewardRange.Add(3750);
                _rewardRange.Add(4500);
                _rewardRange.Add(5250);
                _rewardRange.Add(6000);

                break;
        }
        int rnd = 0;
        do
        {
            // The integer overload of Range excludes its maximum, so the index stays within the
            // list.
            rnd = UnityEngine.Random.Range(0, _cargoRange.Count);
        } while (_cargoRange[rnd] * 1000 > CurrentShipData.cargo);
        
        // The array holds cargo first and reward second, for example {1.5, 1100}.
        return new float[]{_cargoRange[rnd], _rewardRange[rnd]};
    }

    static private void Rnd()
    {
        
    }
}
