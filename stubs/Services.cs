// Stand-in for Unity's saved preferences, resources, audio, scene loading, application and analytics
// (UnityEngine, UnityEngine.SceneManagement, UnityEngine.Analytics): not Unity. Audio and analytics only report.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    //kept in a text file of one "KEY VALUE" a line, so that progress survives a restart
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string[] kv in File.ReadAllLines(path).Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(kv => kv.Length == 2))
                values[kv[0]] = int.Parse(kv[1]);
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Engine.Print("prefs " + key + " " + value);
            File.WriteAllLines(file, values.Select(kv => kv.Key + " " + kv.Value));
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    //the art is missing: a blank placeholder named by its path
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public static class Resources
    {
        //Unity's Resources folder, copied beside the build
        public static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            string dir = Path.Combine(folder, Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
        }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(Sprite)) return new Sprite { name = path } as T;
            if (typeof(T) == typeof(AudioClip)) return new AudioClip { name = Path.GetFileName(path) } as T;
            return Load(path) as T;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() => Engine.Print("bgm " + clip?.name);
        public void Stop() => Engine.Print("bgm stop");
        public void PlayOneShot(AudioClip sound) => Engine.Print("se " + sound?.name);
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        //the host switches it with "net off" / "net on"
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url) => Engine.Print("url " + url);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        //done at the next frame, as Unity does
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}

namespace UnityEngine.Analytics
{
    //analytics service stand-in: only reports the event
    public static class AnalyticsEvent
    {
        public static void Custom(string customEventName, IDictionary<string, object> eventData) =>
            Engine.Print("analytics " + customEventName + " " + string.Join(" ", eventData.Select(kv => kv.Key + "=" + kv.Value)));
    }
}

namespace Together
{
    //ad service stand-in (the Together / YoMob SDK is not rebuilt): ads are only reported, never shown or paid
    public static class TGSDK
    {
        static bool preloaded;

        internal static void Reset() => preloaded = false;

        public static void Initialize(string appId) { }
        public static void SetDebugModel(bool debug) { }
        public static void PreloadAd() => preloaded = true;
        public static bool CouldShowAd(string sceneId) => preloaded;
        public static void ShowAd(string sceneId) => UnityEngine.Engine.Print("ad " + sceneId);
    }
}
