// Stand-in for the Unity engine (UnityEngine): objects, components, scripts and their math types.
// Not Unity: only the members the game's scripts call, run by the plain player loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's objects, components, coroutines and math types, printing each show, hide,
    /// enable and disable through Engine; DontDestroyOnLoad on a child keeps its whole root here,
    /// whereas Unity keeps only root objects and just warns for others.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        //true when it exists and is not destroyed
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static void DontDestroyOnLoad(Object target) => Engine.KeepOnLoad(target);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name) : this(name, null) { }

        public GameObject(string name, Transform parent)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this, parent = parent };
            components.Add(transform);
            parent?.children.Add(transform);
            Engine.Register(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        //hierarchy path, as the screen lines name an object
        public string path => transform.parent == null ? name : transform.parent.gameObject.path + "/" + name;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Print((value ? "show " : "hide ") + path);
            if (value) Engine.Activated(this);
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public static GameObject Find(string name) => Engine.Find(name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            // Sends no OnEnable or OnDisable here, unlike Unity, which calls them when enabled
            // changes.
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                Engine.Print((value ? "enable " : "disable ") + gameObject.path);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            c.Resume();
            return c;
        }

        public void Invoke(string methodName, float time) =>
            Engine.Schedule(this, time, () => Engine.Call(this, methodName));
    }

    public sealed class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        //runs up to the next yield, then waits its seconds of game time
        internal void Resume()
        {
            // Any yielded value other than WaitForSeconds, such as a nested coroutine, waits no
            // game time here, unlike Unity, which waits for it.
            if (routine.MoveNext())
                Engine.Schedule(owner, (routine.Current as WaitForSeconds)?.seconds ?? 0, Resume);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        public Transform parent { get; internal set; }

        //a direct child by name, shown or not
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n && !c.gameObject.destroyed);
    }

    public class RectTransform : Transform { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion
    {
        public float x, y, z;
        /// <summary>
        /// Stores the three angles as given, with no w part, unlike Unity, which builds a rotation
        /// from them.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { x = x, y = y, z = z };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color operator +(Color p, Color q) => new Color(p.r + q.r, p.g + q.g, p.b + q.b, p.a + q.a);
    }
}
