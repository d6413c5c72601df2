// Stand-in for the Unity engine, not Unity: objects, components, the transform hierarchy, script messages,
// coroutines and the frame loop, with only the members that the game's scripts and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every object in one engine-wide list and runs scene builds, frames, coroutines and
    /// messages by name. Each frame sends Start once to scripts that have newly become active, then
    /// Update, then resumes coroutines whose wait is over, and then removes destroyed objects with
    /// their children.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.activeSelf = original.activeSelf;
            copy.transform.localPosition = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            // Only the object's own components are copied, and only shallowly. Unlike Unity, which
            // clones the whole hierarchy, children are not copied.
            foreach (Component c in original.components.Skip(1))
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            if (copy.activeInHierarchy) copy.Enable();
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // As in Unity, the object goes at the end of the frame.
        public static void Destroy(GameObject obj) { Engine.destroyed.Add(obj); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour m && activeInHierarchy && !Engine.loading) m.Send("OnEnable");
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Enable();
            if (was && !value) Engine.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        // OnEnable to the scripts that have just become active, down the hierarchy.
        internal void Enable()
        {
            if (Engine.loading) return;
            foreach (MonoBehaviour m in GetComponents<MonoBehaviour>()) if (m.enabled) m.Send("OnEnable");
            foreach (Transform child in transform.children.ToList()) if (child.gameObject.activeSelf) child.gameObject.Enable();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Routine r = new Routine { owner = this, steps = routine };
            Engine.routines.Add(r);
            r.Step();
        }

        public static void print(object message) { Console.WriteLine(message); }

        // Unity calls a script's messages by name, private ones and those of its base classes too.
        internal void Send(string message)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (m != null) { m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null); return; }
            }
        }
    }

    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator steps;
        public double until;

        public void Step()
        {
            if (steps.MoveNext()) until = Engine.now + ((steps.Current as WaitForSeconds)?.seconds ?? 0);
            else Engine.routines.Remove(this);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
        public Vector3 position
        {
            // Only the parent's position is added, unlike Unity, which also applies the parent's
            // rotation and scale.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
        // As in Unity, a new parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public void Rotate(Vector3 eulers) { rotation.eulerAngles = rotation.eulerAngles + eulers; }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
    }

    // The host's side of the engine, which Unity keeps to itself: scenes, frames and quitting.
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string Scene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static bool loading;
        internal static double now;

        public static IEnumerable<GameObject> Objects { get { return objects; } }

        // The scene replaces the one before; its scripts get OnEnable once all its objects stand.
        public static void Load(string scene)
        {
            Action build = Scenes[scene];
            objects.Clear();
            routines.Clear();
            destroyed.Clear();
            Scene = scene;
            loading = true;
            build();
            loading = false;
            foreach (GameObject g in objects.ToList()) if (g.transform.parent == null && g.activeSelf) g.Enable();
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            // No script ever gets Awake or OnDisable here, not even on SetActive(false), unlike
            // Unity, which sends both.
            foreach (MonoBehaviour m in Live()) if (!m.started && m.gameObject.activeInHierarchy) { m.started = true; m.Send("Start"); }
            foreach (MonoBehaviour m in Live()) if (m.started && m.gameObject.activeInHierarchy) m.Send("Update");
            foreach (Routine r in routines.ToList()) if (now >= r.until && routines.Contains(r)) r.Step();
            foreach (GameObject g in destroyed) Remove(g);
            destroyed.Clear();
        }

        public static void Quit()
        {
            foreach (MonoBehaviour m in Live()) m.Send("OnApplicationQuit");
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(m => m.enabled).ToList();
        }

        static void Remove(GameObject g)
        {
            g.transform.parent = null;
            objects.Remove(g);
            routines.RemoveAll(r => r.owner.gameObject == g);
            foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
        }
    }
}
