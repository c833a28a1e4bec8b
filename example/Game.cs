using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's hands: starts the player on a fresh save, runs frames, taps buttons and reads labels.
/// </summary>
public static class Game
{
    /// <summary>A fresh save and a new start of the player, on the main menu.</summary>
    public static void Start()
    {
        PlayerLoop.Clear();
        ResetScripts();
        PlayerPrefs.DeleteAll();
        SceneManager.sceneLoaded -= Scenes.Build;
        SceneManager.sceneLoaded += Scenes.Build;
        Load("MainMenu");
    }

    static Dictionary<FieldInfo, object> firstValues;

    /// <summary>Gives the scripts' static fields their first values again, as a new start of the
    /// player does.</summary>
    static void ResetScripts()
    {
        if (firstValues == null)
        {
            firstValues = new Dictionary<FieldInfo, object>();
            foreach (var type in typeof(Hangar).Assembly.GetTypes())
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!field.IsInitOnly && !field.IsLiteral) firstValues[field] = field.GetValue(null);
        }
        foreach (var first in firstValues) first.Key.SetValue(null, first.Value);
    }

    /// <summary>Loads a scene as the game does, and runs its first frames.</summary>
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Run(3);
    }

    public static void Run(int frames) { PlayerLoop.Run(frames); }

    public static void Seconds(float seconds) { Run((int)Math.Round(seconds / Time.fixedDeltaTime)); }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    /// <summary>The player's tap on the named button.</summary>
    public static void Tap(string button) { Find(button).GetComponent<Button>().onClick.Invoke(); }

    /// <summary>The tap on a mission card's button.</summary>
    public static void TapCard(string card) { Find(card).transform.Find("Button").GetComponent<Button>().onClick.Invoke(); }

    public static string Label(string name) { return Find(name).GetComponent<Text>().text; }

    public static string Scene { get { return SceneManager.GetActiveScene().name; } }
}
