// The host: does what Unity's player does for this game. It builds each scene the scripts expect from a short
// table, fills the scripts' fields as a scene would, runs the frames, and turns typed commands into the
// scripts' own handlers. What the screen would show is printed by the engine stand-in (stubs/).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    static readonly Assembly game = typeof(UIManager).Assembly;

    //a new launch on this save file: scene Title
    public static void Start(string saveFile, TextWriter output)
    {
        Engine.Output = output;
        Engine.Reset();
        Engine.BuildScene = Build;
        PlayerPrefs.Open(saveFile);

        //the scripts' statics as in a fresh process
        AudioManager.instance = null;
        AudioManager.audioSource = null;
        AudioManager.pause = false;
        AdManager.instance = null;
        UIManager.adCount = 0;

        Engine.Load("Title");
    }

    //runs one typed command; false on quit
    public static bool Command(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        switch (w[0])
        {
            case "quit": return false;
            case "tap": Tap(w[1], w.Length > 2 ? int.Parse(w[2]) : (int?)null); break;
            case "drag": Drag(w[1], w.Length > 2 ? w[2] : null); break;
            case "wait": Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
            case "net": Application.internetReachability = w[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; break;
            default: Engine.Print("no command " + w[0]); break;
        }
        Engine.Flush();
        return true;
    }

    //as a Button or EventTrigger would: the public method on a script of a shown object
    static void Tap(string method, int? n)
    {
        object[] args = n == null ? new object[0] : new object[] { n.Value };
        foreach (GameObject go in Engine.sceneObjects.Where(o => o.activeInHierarchy).ToList())
            foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
            {
                MethodInfo info = m.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, args.Select(a => a.GetType()).ToArray());
                if (info == null) continue;
                info.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);
                return;
            }
        Engine.Print("no " + method + " here");
    }

    //a slot item dragged, dropped on an object tagged TAG (or on nothing)
    static void Drag(string slot, string targetTag)
    {
        GameObject item = GameObject.Find(slot);
        if (item == null) { Engine.Print("no " + slot + " here"); return; }
        PointerEventData e = new PointerEventData();
        foreach (IBeginDragHandler h in item.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(e);
        foreach (IDragHandler h in item.GetComponents<IDragHandler>()) h.OnDrag(e);
        if (targetTag != null)
        {
            //the scene's drop target of that tag, made at its first drop and kept, as a scene's object is
            GameObject target = Engine.sceneObjects.FirstOrDefault(o => o.tag == targetTag) ?? new GameObject(targetTag) { tag = targetTag };
            Collider2D other = target.GetComponent<Collider2D>() ?? target.AddComponent<Collider2D>();
            foreach (MonoBehaviour m in item.GetComponents<MonoBehaviour>()) Engine.Call(m, "OnTriggerEnter2D", other);
        }
        foreach (IEndDragHandler h in item.GetComponents<IEndDragHandler>()) h.OnEndDrag(e);
    }

    //the part of each scene the scripts rely on
    static void Build(string scene)
    {
        switch (scene)
        {
            case "Title":
                Make("AudioManager", typeof(AudioSource), typeof(AudioManager));
                Make("AdManager", typeof(AdManager));
                Make("TitleManager", typeof(TitleManager));
                break;
            case "Opening": Make("OpeningManager", typeof(OpeningManager)); break;
            case "End": Make("EndingManager", typeof(EndingManager)); break;
            case "ItemLibrary":
                Buttons("thumbnails", 27, null);
                Make("ItemLibraryManager", typeof(ItemLibraryManager));
                break;
            case "PictureLibrary":
                Buttons("thumbnails", 33, "HintKey");
                Make("Manager", typeof(PictureLibraryManager));
                break;
            case "StageSelect":
                Buttons("stageBtns", 24, "OK");
                Make("StageSelectManager", typeof(StageSelectManager));
                Make("FooterAreaManager", typeof(FooterAreaManager));
                Child(Hidden(Make("settingPanel")), "FooterCancelBtn");
                break;
            default:
                int n = int.Parse(scene.Substring("Stage".Length));
                Hidden(Child(Make("Prefabs"), "BlockPanel"));
                Make("Background");
                Make("UIManager", typeof(UIManager), typeof(ItemlistManager), typeof(StageNoManager));
                for (int k = 1; k <= 5; k++)
                    Make("Item" + k, game.GetType("Stage" + n + "_Item" + k));
                GameObject hint = Hidden(Make("HintPanel", typeof(HintManager)));
                Child(Hidden(Child(hint, "HintLog")), "HintTextBox", typeof(Text));
                Child(Hidden(Child(hint, "AnswerLog")), "AnswerTextBox", typeof(Text));
                Make("StageManager", game.GetType("Stage" + n + "Manager"));
                break;
        }
        foreach (MonoBehaviour m in Engine.sceneObjects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
            Fill(m);
    }

    static GameObject Make(string name, params Type[] components) => Add(new GameObject(name), components);

    static GameObject Child(GameObject parent, string name, params Type[] components) => Add(new GameObject(name, parent.transform), components);

    static GameObject Add(GameObject go, Type[] components)
    {
        foreach (Type t in components.Where(t => t != null)) go.AddComponent(t);
        return go;
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    //array elements: Images with an EventTrigger, named field[i], with a hidden child mark
    static void Buttons(string field, int count, string mark)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject b = Make(field + "[" + i + "]", typeof(Image), typeof(EventTrigger));
            if (mark != null) Hidden(Child(b, mark));
        }
    }

    //as Unity fills fields from a scene: every public or [SerializeField] field still empty
    static void Fill(MonoBehaviour m)
    {
        foreach (FieldInfo f in m.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(m) != null) continue;
            Type t = f.FieldType;
            object value = null;
            if (t == typeof(GameObject)) value = Named(f.Name);
            else if (t == typeof(string)) value = f.Name;
            else if (t == typeof(Sprite)) value = new Sprite { name = f.Name };
            else if (t == typeof(AudioClip)) value = new AudioClip { name = f.Name };
            else if (t == typeof(Image[])) value = Engine.sceneObjects.Where(o => o.name.StartsWith(f.Name + "[")).Select(o => o.GetComponent<Image>()).ToArray();
            else if (t.Assembly == game) value = Engine.sceneObjects.Select(o => o.GetComponents<Component>().FirstOrDefault(t.IsInstanceOfType)).FirstOrDefault(c => c != null);
            else if (typeof(Component).IsAssignableFrom(t))
            {
                GameObject go = Named(f.Name);
                value = go.GetComponents<Component>().FirstOrDefault(t.IsInstanceOfType) ?? go.AddComponent(t);
            }
            if (value != null) f.SetValue(m, value);
        }
    }

    //the scene's object of that name, case ignored, or else a new hidden one
    static GameObject Named(string name) =>
        Engine.sceneObjects.FirstOrDefault(o => string.Equals(o.name, name, StringComparison.OrdinalIgnoreCase)) ?? Hidden(new GameObject(name));

    static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "save.txt", Console.Out);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try
            {
                if (!Command(line)) break;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("error: " + e.Message);
            }
        }
    }
}
