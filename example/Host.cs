// Plays the engine's part for the game's scripts on the UnityEngine stand-in: builds each scene as
// the editor wired it, runs the frames, loads the scene a script asks for, and feeds the player's
// input, one command a line on standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds one game session over the static state of the UnityEngine classes. Load builds scenes,
/// Frame runs the frames, and every click or frame ends in LoadAsked, so a scene a script asks for
/// is in place before the next command.
/// </summary>
public class Host
{
    /// <summary>
    /// Only these three verbs make touches; Frame turns them into Stationary, and Canceled is never
    /// made.
    /// </summary>
    static readonly Dictionary<string, TouchPhase> phases = new Dictionary<string, TouchPhase>
        { { "press", TouchPhase.Began }, { "move", TouchPhase.Moved }, { "release", TouchPhase.Ended } };

    /// <summary>
    /// Scripts whose Start has run. Start is called once per script, and only scripts in this set
    /// get FixedUpdate and Update.
    /// </summary>
    readonly HashSet<Component> started = new HashSet<Component>();

    /// <summary>
    /// Objects, input and platform live in static fields, so each new Host clears what an earlier
    /// one left. Load(0) then builds scene 0 and calls Awake, but no frame runs until a command
    /// asks for one.
    /// </summary>
    public Host(RuntimePlatform platform, string dataPath)
    {
        GameObject.all.Clear();
        Input.touches = new Touch[0];
        Input.mouseDown = Input.mouseUp = false;
        Input.mousePosition = new Vector3();
        Application.platform = platform;
        Application.persistentDataPath = dataPath;
        Load(0);
    }

    public static void Main(string[] args)
    {
        int at = Array.IndexOf(args, "--platform");
        // Without --platform the game runs as on Android, with touches; the word after the flag
        // must name a RuntimePlatform member, such as WindowsPlayer, to get the mouse. Saves go in
        // the working folder.
        Host host = new Host(at < 0 ? RuntimePlatform.Android : Enum.Parse<RuntimePlatform>(args[at + 1]), ".");
        string line;
        while ((line = Console.ReadLine()) != null)
            host.Command(line);
    }

    public void Command(string line)
    {
        // 'click UI_Manager.LoadLevel 3' gives three words with number 3, and 'press 500 200'
        // gives a point at x 500, y 200. 'frames 200' reuses number as its count, and a count of
        // zero or less runs no frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        int number = 0;
        float x = 0, y = 0;
        bool numbered = words.Length == 3 && int.TryParse(words[2], out number);
        bool point = words.Length == 3 && float.TryParse(words[1], out x) && float.TryParse(words[2], out y);

        // A click has two words for a method with no parameters, or three with a whole number
        // passed as the method's one argument.
        if (verb == "click" && (words.Length == 2 || numbered))
            Click(words[1], words.Length == 3 ? new object[] { number } : new object[0]);
        else if (verb == "frames" && words.Length == 2 && int.TryParse(words[1], out number))
            for (; number > 0; number--)
                Frame();
        else if (phases.ContainsKey(verb) && point)
            Finger(phases[verb], x, y);
        else if (line.Trim() == "show")
            Show();
        else
            Console.WriteLine("unknown command: " + line);
    }

    /// <summary>What a UI button does: calls a public method of a script in the loaded scene.</summary>
    void Click(string button, object[] args)
    {
        // 'UI_Manager.LoadLevel' splits into a class name and a method name. The script is the
        // first one on a live object whose class has that name. A name without exactly one dot, a
        // missing script or method, or a parameter count that differs is refused. After the call,
        // a scene it asked for loads at once, with no frame between.
        string[] names = button.Split('.');
        Component script = Live().SelectMany(o => o.components).FirstOrDefault(c => c.GetType().Name == names[0]);
        MethodInfo method = script == null ? null : script.GetType().GetMethod(names[names.Length - 1]);
        if (names.Length != 2 || method == null || method.GetParameters().Length != args.Length)
        {
            Console.WriteLine("no such button: " + button);
            return;
        }
        method.Invoke(script, args);
        LoadAsked();
    }

    /// <summary>The finger on a touch screen; the left mouse button on Windows.</summary>
    void Finger(TouchPhase phase, float x, float y)
    {
        Input.mousePosition = new Vector3(x, y);
        // Every Windows member's name starts with 'Windows', so the editor, player and web player
        // all take the mouse path. The button flags hold for this one frame, and a move sets
        // neither. On a touch platform the one touch replaces any earlier touches.
        if (Application.platform.ToString().StartsWith("Windows"))
        {
            Input.mouseDown = phase == TouchPhase.Began;
            Input.mouseUp = phase == TouchPhase.Ended;
        }
        else
            Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = phase } };
        Frame();
    }

    /// <summary>Start for the scripts new to the frame, then FixedUpdate and Update, then a load asked for.</summary>
    void Frame()
    {
        // The scripts are listed once, before any Start, so objects made during this frame wait
        // for the next one. Start runs before the first FixedUpdate and Update of the same frame.
        // Call checks Runs again, so a script turned off earlier in the frame is skipped.
        List<Component> scripts = Live().SelectMany(o => o.components).ToList();
        foreach (Component script in scripts)
            if (Runs(script) && started.Add(script))
                Call(script, "Start");
        foreach (string message in new[] { "FixedUpdate", "Update" })
            foreach (Component script in scripts.Where(started.Contains))
                Call(script, message);

        // A touch that began or moved stays down; one that ended is gone, and so are the button's edges.
        Input.touches = Input.touches.Where(t => t.phase != TouchPhase.Ended)
            .Select(t => new Touch { position = t.position, phase = TouchPhase.Stationary }).ToArray();
        Input.mouseDown = Input.mouseUp = false;
        LoadAsked();
    }

    static bool Runs(Component script)
    {
        // Only Behaviours run, so Transform, Renderer, LineRenderer and ParticleSystem get no
        // messages; an object hidden with SetActive(false) stops all its scripts.
        return script is Behaviour behaviour && behaviour.enabled && script.gameObject.activeSelf && !script.gameObject.destroyed;
    }

    static void Call(Component script, string message)
    {
        // The message is a parameterless instance method, public or not; a script without one is
        // passed over.
        if (Runs(script))
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(script, null);
    }

    static IEnumerable<GameObject> Live()
    {
        return GameObject.all.Where(o => o.activeSelf && !o.destroyed);
    }

    void LoadAsked()
    {
        // Objects that called DontDestroyOnLoad stay, in their order, ahead of the new scene's
        // objects; destroyed ones go even if they were kept.
        if (Application.levelToLoad < 0)
            return;
        GameObject.all.RemoveAll(o => o.destroyed || !o.keptOnLoad);
        Load(Application.levelToLoad);
    }

    /// <summary>Builds the scene, then wakes its scripts.</summary>
    void Load(int level)
    {
        // Cleared before Build and Awake, so a LoadLevel called in Awake is kept waiting, and the
        // next click or frame loads it.
        Application.levelToLoad = -1;
        Application.loadedLevel = level;
        int kept = GameObject.all.Count;
        Build(level);
        Console.WriteLine("loaded scene " + level);
        // Skip(kept) wakes only the new scene's objects, so a kept controller gets no second
        // Awake, while a GameControl made when scene 0 loads again does and meets the kept one.
        // Call skips scripts on inactive objects.
        foreach (Component script in GameObject.all.Skip(kept).SelectMany(o => o.components).ToList())
            Call(script, "Awake");
    }

    static void Build(int level)
    {
        // Scene 0 is the intro, 31 the map and 33 the settings page. Every other index up to 30,
        // negative ones included, gets the one level layout; 32 and anything above 33 get the
        // plain canvas.
        if (level == 0)
        {
            Make("GameControl").AddComponent<SaveLoadController>();
            Make("Video").AddComponent<PlayVideo>();
        }
        else if (level <= 30)
        {
            Make("Main Camera", 0, 0, -10).AddComponent<Camera>();
            GameObject canvas = Make("Canvas");
            Canvas_Script buttons = canvas.AddComponent<Canvas_Script>();
            buttons.next_Butt = Make("next button", 3, -4, 0, false);
            buttons.replay_Butt = Make("replay button", -3, -4, 0, false);
            canvas.AddComponent<Level_01_UIMANAGER>();
            GameObject target = Make("target");
            target.AddComponent<LineRenderer>();
            target.AddComponent<LineScript>();
            Make("shooter", 0, -4).AddComponent<LisserScript>().target = target;
            Make("flower", 5, 3).AddComponent<FlowerRotate>();
            Make("key", -5, 3).AddComponent<KeyRotat>();
            Make("moving down", 0, 10).AddComponent<MoveDown>();
            Make("moving right", 10, 2).AddComponent<Move_Right>();
            GameObject sparkles = Make("sparkles", 5, 3);
            sparkles.AddComponent<ParticleSystem>();
            sparkles.AddComponent<Renderer>();
            sparkles.AddComponent<ParticalsScript>();
        }
        else if (level == 31)
        {
            GameObject map = Make("map");
            LevelsPage page = map.AddComponent<LevelsPage>();
            map.AddComponent<UI_Manager>();
            page.heartsList = Many("heart", 90, true);
            page.keys = Many("stage key", 24, false);
            page.lockKeys = Many("lock", 5, true);
            page.LevelKeys = Many("level key", 30, true);
            page.mice = Many("mouse", 30, true);
            page.flowers = Many("flower", 30, true);
            foreach (GameObject flower in page.flowers)
                flower.AddComponent<FlowerRotate>();
            page.scoreObj = Make("score");
            page.scoreObj.AddComponent<Text>();
            // Hidden at the map's far right: the camera's x once all 30 levels are open.
            page.danyah_Final_Poz = Make("final pose", 92.934f, 0, 0, false);
            GameObject camera = Make("Main Camera", -4.0842f, 0, -10);
            camera.AddComponent<Camera>();
            SwipScript swip = camera.AddComponent<SwipScript>();
            swip.controller = map;
            swip.score = page.scoreObj;
        }
        else if (level == 33)
        {
            UI_Settings_Page settings = Make("Canvas").AddComponent<UI_Settings_Page>();
            settings.active_Music_Butt = Make("music on");
            settings.inactive_Music_Butt = Make("music off");
            settings.active_Sfx_Butt = Make("sfx on");
            settings.inactive_Sfx_Butt = Make("sfx off");
        }
        else // 32, the landing page, and 34, the credits
            Make("Canvas").AddComponent<Level_01_UIMANAGER>();
    }

    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        // The constructor adds the object to GameObject.all, so making an object is enough to put
        // it in the scene.
        GameObject made = new GameObject(name);
        made.transform.position = new Vector3(x, y, z);
        made.SetActive(active);
        return made;
    }

    static GameObject[] Many(string name, int count, bool active)
    {
        return Enumerable.Range(0, count).Select(i => Make(name + " " + i, 0, 0, 0, active)).ToArray();
    }

    void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevel);
        foreach (GameObject shown in Live())
        {
            Transform place = shown.transform;
            string line = shown.name + " at " + place.position;
            // Rotation is printed only when up or forward has left its axis; the 0.9999 bound lets
            // float drift from Rotate pass as unturned.
            if (place.up.y < 0.9999f || place.forward.z < 0.9999f)
                line += ", turned: up " + place.up + " forward " + place.forward;
            Text text = shown.GetComponent<Text>();
            LineRenderer drawn = shown.GetComponent<LineRenderer>();
            // A LineRenderer is a Renderer, so an object with one prints both its line and its
            // sorting.
            Renderer sorted = shown.GetComponent<Renderer>();
            if (text != null)
                line += ", text " + text.text;
            if (drawn != null)
                line += ", line " + drawn.positions[0] + " to " + drawn.positions[1];
            if (sorted != null)
                line += ", sorting " + sorted.sortingLayerName + " " + sorted.sortingOrder;
            Console.WriteLine(line);
        }
    }
}
