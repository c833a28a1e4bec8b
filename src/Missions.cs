/*
 * Runs the mission selection screen. It shows the saved gold, fills the repair, launch and cargo
 * cards from their mission generators, and reorders the cards on screen. Picking a card copies its
 * cargo, reward and type into CurrentMission, which MissionTargetGenerator reads in Start, and
 * then loads the shuttle level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Missions : MonoBehaviour
{
    public Text gold;
    public MissionElement repairMission;
    public MissionElement launchMission;
    public MissionElement cargoMission;
    public GameObject Dummy;

    private string _currentShip;
    private float[] _distanceRange;
    private float[] _cargoRange;
    private float[] _rewardRange;

    public List<Transform> elementsList;
    public List<Vector3> pos;

    void Start()
    {
        gold.text = PlayerPrefs.GetInt("gold").ToString();
        _currentShip = PlayerPrefs.GetString("currentShip", "SpaceBee");
        FillMissionCards();

        // Records the slot positions in the original list order before sorting, so that the sorted
        // cards move into those same slots.
        pos = new List<Vector3>();

        foreach (Transform t in elementsList)
        {
            pos.Add(t.position);
        }

        // Sorts in ascending order by the integer text under each element's "Button" child, and
        // that text must parse with Convert.ToInt32. The lowest value then takes the first
        // recorded position.
        elementsList = elementsList.OrderBy(x => Convert.ToInt32(x.Find("Button").GetChild(0).GetComponent<Text>().text)).ToList();

        for (int i = 0; i < elementsList.Count; i++)
        {
            elementsList[i].position = pos[i];
        }
    }

    void FillMissionCards()
    {
        repairMission.SetLabels(RepairMission.GetMissionParams());
        launchMission.SetLabels(LaunchMission.GetMissionParams());
        cargoMission.SetLabels(CargoMission.GetMissionParams());
    }

    void Sort()
    {
        
    }

    void Update()
    {
        
    }

    public void ToHangar()
    {
        Dummy.SetActive(true);
        SceneManager.LoadScene("Hangar");
    }

    public void ToGame(MissionElement missionElement)
    {
        CurrentMission.cargo = missionElement.GetCargo();
        CurrentMission.reward = missionElement.GetReward();
        // The enum's ToString gives "repair", "launch" or "cargo", which are the strings
        // MissionTargetGenerator switches on.
        CurrentMission.type = missionElement.missionType.ToString();
        Debug.Log(CurrentMission.cargo);
        Debug.Log(CurrentMission.reward);
        Debug.Log(CurrentMission.type);
        Dummy.SetActive(true);
        SceneManager.LoadScene("shuttleLevel");
    }
}
