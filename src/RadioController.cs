/*
 * Collects the NTSound on each child and, starting 10 seconds after Start, plays a random one at
 * intervals, skipping the play while time is frozen at a timeScale of 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class RadioController : MonoBehaviour
{
    public List<NTSound> sounds;
    void Start()
    {
        foreach ( Transform tr in transform )
        {
            sounds.Add(tr.GetComponent<NTSound>());
        }

        Invoke("PlayRadio", 10);
    }

    void PlayRadio()
    {
        if (Time.timeScale != 0f)
        {
            sounds[UnityEngine.Random.Range(0, sounds.Count)].PlayOneShot();
        }
        Invoke("PlayRadio", UnityEngine.Random.Range(50, 30));
    }

    void Update()
    {

    }
}
