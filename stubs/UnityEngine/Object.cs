// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with messages found by name and Invoke, InvokeRepeating and coroutines on scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;
        static readonly List<Object> doomed = new List<Object>();

        public virtual string name { get { return _name; } set { _name = value; } }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only GameObjects can be copied here: passing a component fails this cast, while
            // Unity clones the component's whole object and returns the matching component of the
            // copy.
            var copy = GameObject.Copy((GameObject)(object)original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)(object)copy;
        }

        /// <summary>Destroys a GameObject at the end of the frame, as Unity does.</summary>
        public static void Destroy(Object obj) { doomed.Add(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            // A component passed here fails this cast, while Unity accepts a component and keeps
            // its object.
            var t = ((GameObject)obj).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.keep = true;
        }

        /// <summary>The first component of type T on an active object.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var g in GameObject.all.ToArray())
                if (g.activeInHierarchy)
                    foreach (var c in g.components)
                        if (c is T t) return t;
            return null;
        }

        internal static void FlushDestroys()
        {
            foreach (var o in doomed.ToArray()) GameObject.DestroyNow((GameObject)o);
            doomed.Clear();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;
        public string tag = "Untagged";

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            all.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            var running = Behaviours().Where(b => b.awoken && b.isActiveAndEnabled).ToList();
            active = value;
            // OnDisable is the only message sent: activation here calls Awake on scripts not yet
            // woken but never OnEnable, which Unity sends.
            foreach (var b in running) b.Call("OnDisable");
            // Outside a scene's building, what comes active wakes at once, as in Unity.
            if (!SceneManagement.SceneManager.building)
                foreach (var b in Behaviours().Where(b => !b.awoken && b.gameObject.activeInHierarchy).ToList()) b.Wake();
        }

        IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (var b in components.OfType<MonoBehaviour>()) yield return b;
            foreach (var child in transform.children.ToArray())
                foreach (var b in child.gameObject.Behaviours()) yield return b;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) MonoBehaviour.all.Add(b);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (components.All(c => !r.type.IsInstanceOfType(c))) AddComponent(r.type);
            if (type == typeof(RectTransform))
            {
                var rect = new RectTransform();
                transform.MoveTo(rect);
                rect.gameObject = this;
                components[0] = transform = rect;
                return rect;
            }
            var added = (Component)Activator.CreateInstance(type);
            // Awake waits for the next frame's wake pass in PlayerLoop, while Unity calls Awake at
            // once when a script is added to an active object.
            Attach(added);
            return added;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default(T);
        }

        public static GameObject Find(string name)
        {
            // Only exact names match; Unity also accepts a path with '/' separators.
            return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        /// <summary>Calls the named method on every script of this object, as the physics engine's
        /// OnTriggerEnter and OnCollisionEnter reach them.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A missing receiver is silently skipped, while Unity's default SendMessage logs an
            // error when no script has the method.
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Call(methodName, value);
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name + (parent == null ? "(Clone)" : ""));
            copy.active = original.active;
            copy.tag = original.tag;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (var c in original.components.Skip(1))
            {
                // MemberwiseClone keeps every reference field as it was, so a clone's references
                // to objects in the original's hierarchy still point at the originals, while
                // Unity's Instantiate remaps them to the copies.
                var clone = c.Clone();
                if (clone is MonoBehaviour b) b.awoken = b.started = false;
                copy.Attach(clone);
            }
            foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }

        internal static void DestroyNow(GameObject g)
        {
            if (g.destroyed) return;
            foreach (var child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToArray())
            {
                if (b.isActiveAndEnabled) b.Call("OnDisable");
                b.Call("OnDestroy");
            }
            g.transform.SetParent(null, true);
            foreach (var c in g.components) { c.destroyed = true; MonoBehaviour.all.Remove(c as MonoBehaviour); }
            g.destroyed = true;
            all.Remove(g);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        internal Component Clone() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                var b = this as MonoBehaviour;
                bool running = b != null && b.awoken && isActiveAndEnabled;
                _enabled = value;
                // Setting enabled to true sends nothing here, while Unity sends OnEnable.
                if (running && !value) b.Call("OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal static readonly List<MonoBehaviour> all = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Timer> timers = new List<Timer>();
        internal bool awoken, started;

        class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double due;
            public float repeat = -1;
        }

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time)
        {
            timers.Add(new Timer { owner = this, method = methodName, due = Time.now + time });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            timers.Add(new Timer { owner = this, method = methodName, due = Time.now + time, repeat = repeatRate });
        }

        /// <summary>Runs the routine to its first yield now; the rest on scaled time, while the
        /// object stays active.</summary>
        public void StartCoroutine(IEnumerator routine) { Step(new Timer { owner = this, routine = routine }); }

        static void Step(Timer t)
        {
            bool more = false;
            try { more = t.routine.MoveNext(); }
            catch (Exception e) { PlayerLoop.Report(e); }
            timers.Remove(t);
            if (!more) return;
            var wait = t.routine.Current as WaitForSeconds;
            // Any yield other than WaitForSeconds, null included, makes the routine due at once,
            // so the next RunTimers pass (possibly later in this same frame) resumes it, while
            // Unity waits until the next frame.
            t.due = Time.now + (wait == null ? 0 : wait.seconds);
            timers.Add(t);
        }

        internal static void RunTimers()
        {
            foreach (var t in timers.ToArray())
            {
                if (!timers.Contains(t) || t.due > Time.now + 1e-3) continue;
                if (t.owner.destroyed || (t.routine != null && !t.owner.gameObject.activeInHierarchy)) timers.Remove(t);
                else if (t.routine != null) Step(t);
                else
                {
                    if (t.repeat < 0) timers.Remove(t); else t.due += t.repeat;
                    t.owner.Call(t.method);
                }
            }
        }

        internal static void ClearTimers() { timers.Clear(); }

        internal void Wake()
        {
            awoken = true;
            Call("Awake");
        }

        /// <summary>Finds a message by name, private ones and those of base classes too.</summary>
        internal void Call(string message, object value = null)
        {
            var key = (GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var type = GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                messages[key] = method;
            }
            if (method == null) return;
            // A message method returning IEnumerator, such as a coroutine Start, is only invoked,
            // which runs none of its body, while Unity starts it as a coroutine.
            try { method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { PlayerLoop.Report(e.InnerException); }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
