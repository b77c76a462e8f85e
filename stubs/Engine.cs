// Stand-in for the Unity player loop and renderer: not Unity. It keeps the objects, calls the scripts'
// Awake, Start and FixedUpdate, runs coroutines and Invoke on game time, loads scenes through the host's
// scene table, and prints what the screen would show, one line per change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const int FrameMs = 20;

        //where the screen lines go
        public static TextWriter Output = Console.Out;
        //builds the named scene's objects (the host's scene table)
        public static Action<string> BuildScene;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
        static readonly List<Object> destroying = new List<Object>();
        static readonly List<(long due, long seq, MonoBehaviour owner, Action action)> timers = new List<(long, long, MonoBehaviour, Action)>();
        static long now, seq;
        static bool building;
        static string pendingScene;

        public static string activeScene { get; private set; }
        //a destroyed object leaves the list
        public static IEnumerable<GameObject> sceneObjects => objects;

        //a new launch: nothing loaded, time at zero
        public static void Reset()
        {
            objects.Clear(); kept.Clear(); starting.Clear(); destroying.Clear(); timers.Clear();
            now = seq = 0;
            building = false;
            pendingScene = activeScene = null;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Together.TGSDK.Reset();
        }

        //a scene as it is built is its first picture, not a change
        public static void Print(string line)
        {
            if (!building) Output.WriteLine(line);
        }

        internal static void Register(GameObject go) => objects.Add(go);

        internal static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal static void Added(Component c)
        {
            if (!building && c is MonoBehaviour m && c.gameObject.activeInHierarchy) Awake(m);
        }

        //a script on a hidden object wakes when the object is first shown
        internal static void Activated(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList())
                if (!m.awoken && !m.destroyed) Awake(m);
            foreach (Transform child in go.transform.children.ToList())
                Activated(child.gameObject);
        }

        static void Awake(MonoBehaviour m)
        {
            m.awoken = true;
            starting.Add(m);
            Call(m, "Awake");
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour m in starting.ToList())
            {
                if (m.destroyed) { starting.Remove(m); continue; }
                if (!m.enabled || !m.gameObject.activeInHierarchy) continue;
                starting.Remove(m);
                m.started = true;
                Call(m, "Start");
            }
        }

        //calls a script's own method, public or not, as Unity's messages do
        public static void Call(MonoBehaviour m, string method, params object[] args)
        {
            MethodInfo info = null;
            for (Type t = m.GetType(); info == null && t != null; t = t.BaseType)
                info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, args.Select(a => a.GetType()).ToArray(), null);
            info?.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Schedule(MonoBehaviour owner, float seconds, Action action) =>
            timers.Add((now + (long)Math.Round(seconds * 1000), seq++, owner, action));

        internal static void Destroy(Object obj) => destroying.Add(obj);

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            kept.Add(go);
        }

        internal static void LoadScene(string name) => pendingScene = name;

        //at the end of a frame or a tap: the destroys asked for, then the Starts of scripts shown since
        public static void Flush()
        {
            FlushDestroys();
            RunStarts();
        }

        static void FlushDestroys()
        {
            List<Object> list = destroying.ToList();
            destroying.Clear();
            foreach (Object obj in list)
            {
                if (obj is GameObject go)
                {
                    //a shown object leaves the screen, as SetActive(false) would say
                    if (go && go.activeInHierarchy) Print("hide " + go.path);
                    Kill(go);
                }
                else if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
            go.transform.parent?.children.Remove(go.transform);
            objects.Remove(go);
        }

        //one frame of 0.02 s: a pending scene load, Starts, FixedUpdate, then the coroutines and invokes now due
        public static void Frame()
        {
            if (pendingScene != null) Load(pendingScene);
            now += FrameMs;
            RunStarts();
            foreach (GameObject go in objects.ToList())
                foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList())
                    if (!m.destroyed && m.started && m.enabled && go.activeInHierarchy)
                        Call(m, "FixedUpdate");
            foreach (var t in timers.Where(t => t.due <= now).OrderBy(t => t.due).ThenBy(t => t.seq).ToList())
            {
                timers.Remove(t);
                if (t.owner) t.action();
            }
            Flush();
        }

        public static void Run(float seconds)
        {
            for (long end = now + (long)Math.Round(seconds * 1000); now < end;) Frame();
        }

        //the old scene's objects go (DontDestroyOnLoad ones stay), the host builds the new one, then Awake, then Start
        public static void Load(string name)
        {
            pendingScene = null;
            Print("scene " + name);
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !kept.Contains(o)).ToList()) Kill(go);
            activeScene = name;
            building = true;
            try { BuildScene(name); }
            finally { building = false; }
            foreach (GameObject go in objects.ToList())
                foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList())
                    if (!m.awoken && !m.destroyed && go.activeInHierarchy) Awake(m);
            RunStarts();
        }
    }
}
