/*
 * A course ring: when a collider tagged "shuttle" enters, it tells the scene's Stratosphere to
 * move to the next ring.
 */
using UnityEngine;

public class TrajectoryTrigger : MonoBehaviour
{
    private Stratosphere _stratosphere;

    private void Awake()
    {
        // Found once in Awake, so the scene must contain a Stratosphere.
        _stratosphere = FindObjectOfType<Stratosphere>();
    }

    void Update()
    {

    }

    private void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "shuttle")
        {
            _stratosphere.ToNextRing();
        }
    }
}
