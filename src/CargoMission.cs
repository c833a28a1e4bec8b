/*
 * Picks a random cargo delivery for the currently selected ship. The ship name read from
 * PlayerPrefs selects parallel tables of cargo amounts and rewards, and one shared index is drawn
 * until that cargo fits the ship's capacity. The capacity comes from CurrentShipData.cargo, which
 * Hangar.SetLabels fills when the selected ship is shown, so that must happen before
 * GetMissionParams is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class CargoMission
{
    static string _currentShip;
    static List<float> _distanceRange;
    static List<float> _cargoRange;
    static List<float> _rewardRange;

    /// <summary>
    /// Returns a two-element array, cargo amount then reward, read at the same index of both lists;
    /// the lists are rebuilt on every call.
    /// </summary>
    public static float[] GetMissionParams()
    {
        _cargoRange = new List<float>();
        _rewardRange = new List<float>();
        Debug.Log("!!!!!!");
        Debug.Log(PlayerPrefs.GetString(PlayerPrefs.GetString("currentShip"), "SpaceBee"));
        _currentShip = PlayerPrefs.GetString("currentShip", "SpaceBee");
        Debug.LogError(_currentShip);
        switch (_currentShip)
        {
            case "SpaceBee":
                _cargoRange.Add(.5f);
                _cargoRange.Add(1);
                _cargoRange.Add(1.5f);
                _cargoRange.Add(2);
                _rewardRange.Add(200);
                _rewardRange.Add(300);
                _rewardRange.Add(400);
                _rewardRange.Add(500);
                Debug.LogError("!");
                break;
            case "PhotonM":
                _cargoRange.Add(2);
                _cargoRange.Add(2.5f);
                _cargoRange.Add(3);
                _cargoRange.Add(3.5f);
                _cargoRange.Add(4);
                _rewardRange.Add(400);
                _rewardRange.Add(475);
                _rewardRange.Add(550);
                _rewardRange.Add(625);
                _rewardRange.Add(700);
                Debug.LogError("!");
                break;
            case "NeedleX":
                _cargoRange.Add(4);
                _cargoRange.Add(4.5f);
                _cargoRange.Add(5);
                _cargoRange.Add(5.5f);
                _cargoRange.Add(6);
                _rewardRange.Add(900);
                _rewardRange.Add(1125);
                _rewardRange.Add(1350);
                _rewardRange.Add(1575);
                _rewardRange.Add(1800);
                Debug.LogError("!");
                break;
            case "StarDagon":
                _cargoRange.Add(6);
                _cargoRange.Add(6.5f);
                _cargoRange.Add(7);
                _cargoRange.Add(7.5f);
                _cargoRange.Add(8);
                _rewardRange.Add(2000);
                _rewardRange.Add(2500);
                _rewardRange.Add(3000);
                _rewardRange.Add(3500);
                _rewardRange.Add(4000);
                Debug.LogError("!");
                break;
            default:
                Debug.LogError("!");
                break;
        }

        int rewardIndex = 0;
        // Cargo entries are in thousands of capacity units, so an entry passes when entry × 1000
        // is at most the capacity. For SpaceBee with capacity 1500, the entries 0.5, 1 and 1.5
        // pass because 1500 is not below 1500, while 2 is redrawn, so the reward is 200, 300 or
        // 400.
        do
        {
            rewardIndex = UnityEngine.Random.Range(0, _cargoRange.Count);

        } while (CurrentShipData.cargo < _cargoRange[rewardIndex] * 1000);
        return new float[] { _cargoRange[rewardIndex], _rewardRange[rewardIndex] };
    }
}
