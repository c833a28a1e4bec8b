// Stand-in for the Unity player: Time, the frame loop that the host runs, and SceneManager.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; private set; }
        public static float time { get { return (float)now; } }
        public static float timeSinceLevelLoad { get; internal set; }

        internal static void Advance()
        {
            // Each frame is one fixed step of scaled time, so deltaTime is fixedDeltaTime times
            // timeScale (0.02 at scale 1), not real elapsed time as in Unity.
            deltaTime = fixedDeltaTime * timeScale;
            now += deltaTime;
            timeSinceLevelLoad += deltaTime;
        }

        internal static void Reset() { now = 0; timeScale = 1; timeSinceLevelLoad = 0; deltaTime = 0; }
    }

    /// <summary>The host's entry: runs frames as the Unity player does.</summary>
    public static class PlayerLoop
    {
        /// <summary>Exceptions that scripts threw; like Unity, the loop logs them and goes on.</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();

        internal static void Report(Exception e)
        {
            exceptions.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        static void Frame()
        {
            for (bool woke = true; woke;)
            {
                woke = false;
                foreach (var b in MonoBehaviour.all.ToArray())
                    if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) { woke = true; b.Wake(); }
            }
            foreach (var b in MonoBehaviour.all.ToArray())
                if (b.awoken && !b.started && !b.destroyed && b.isActiveAndEnabled) { b.started = true; b.Call("Start"); }
            Time.Advance();
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                foreach (var g in GameObject.all.ToArray()) g.GetComponent<Rigidbody>()?.Step(Time.fixedDeltaTime);
            }
            Each("Update");
            Each("LateUpdate");
            // OnGUI is called once per frame here; Unity calls it once per GUI event, often more
            // than once a frame.
            Each("OnGUI");
            // Invokes and coroutines resume after OnGUI here, while Unity resumes them after
            // Update and before LateUpdate.
            MonoBehaviour.RunTimers();
            LeanTween.Update(Time.deltaTime);
            Object.FlushDestroys();
            SceneManager.FlushLoad();
        }

        static void Each(string message)
        {
            foreach (var b in MonoBehaviour.all.ToArray())
                if (b.started && !b.destroyed && b.isActiveAndEnabled) b.Call(message);
        }

        /// <summary>Destroys every object, kept ones too, and resets time, input and tweens: a new
        /// start of the player.</summary>
        public static void Clear()
        {
            foreach (var g in GameObject.all.ToArray()) GameObject.DestroyNow(g);
            MonoBehaviour.ClearTimers();
            LeanTween.Clear();
            Time.Reset();
            Input.touches = new Touch[0];
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            exceptions.Clear();
            SceneManager.pending = null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static Scene active;
        internal static string pending;
        internal static bool building;

        /// <summary>Raised when a scene has loaded: the host builds its objects here.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        /// <summary>Finishes at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { pending = sceneName; }

        internal static void FlushLoad()
        {
            if (pending == null) return;
            active = new Scene { name = pending };
            pending = null;
            foreach (var g in GameObject.all.ToArray())
                if (g.transform.parent == null && !g.keep) GameObject.DestroyNow(g);
            Time.timeSinceLevelLoad = 0;
            building = true;
            try { sceneLoaded?.Invoke(active, LoadSceneMode.Single); }
            finally { building = false; }
        }
    }
}
