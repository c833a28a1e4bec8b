/*
 * Shows the quest button whenever any collider enters this trigger, with no tag check.
 */
using UnityEngine;

public class TargetTrigger : MonoBehaviour
{
    private QuestController _questController;

    private void Awake()
    {
        // Looked up once; the scene needs a QuestController before a collider enters.
        _questController = FindObjectOfType<QuestController>();
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider coll)
    {
        Debug.Log("Trigger");
        _questController.ShowButton();
    }

}
