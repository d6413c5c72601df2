// The example host: does Unity's part on the engine stand-in. It opens a scene, keeps PlayerPrefs in a file,
// turns typed lines into taps and game time, and prints the screen as text.
//   dotnet run --project example -- [SCENE] [PREFS]
//   click OBJECT METHOD [ARG] | wait SECONDS | quit
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs a scene from the console and prints what it shows after each step. Start loads the prefs
/// and the scene, then runs one frame so that each script's Start has run before the first screen.
/// Do passes each typed line to Carry. Carry either runs whole frames of game time, or calls a
/// public method by reflection on the first script of the named object that has one with that name
/// and parameter count; it then runs one frame. Quit sends OnApplicationQuit before it saves the
/// prefs, so values that scripts store on quit reach the file.
/// </summary>
public static class Host
{
    public const float FrameTime = 0.02f;

    static void Main(string[] args)
    {
        // With no arguments the scene is "Menu" and the prefs file is null, so PlayerPrefs.Load
        // finds no file and Save later writes nothing.
        Console.WriteLine(Start(args.Length > 0 ? args[0] : "Menu", args.Length > 1 ? args[1] : null));
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            if (line.Trim() != "") Console.WriteLine(Do(line));
        Quit();
    }

    public static string Start(string scene, string prefsFile)
    {
        Scenes.Register();
        PlayerPrefs.Load(prefsFile);
        // Clears a share recorded in an earlier run, so the screen reports only what this session
        // starts.
        AndroidJavaObject.Started = null;
        Engine.Load(scene);
        Engine.Frame(FrameTime);
        return Screen();
    }

    public static void Quit()
    {
        Engine.Quit();
        PlayerPrefs.Save();
    }

    public static string Do(string line)
    {
        // Because Carry invokes with DoNotWrapExceptions, the message is the game's own exception
        // rather than a reflection wrapper. The screen is printed after it so the state can still
        // be seen.
        try { return Carry(line); }
        catch (Exception e) { return "error: " + e.Message + Environment.NewLine + Screen(); }
    }

    static string Carry(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "wait" && words.Length == 2 && double.TryParse(words[1], out double seconds))
        {
            // Seconds are rounded to whole frames: "wait 1" runs 50 frames of 0.02. "wait 0.01"
            // gives Round(0.5) = 0 under round-half-to-even and runs no frame, as does any
            // negative time.
            for (long n = (long)Math.Round(seconds / FrameTime); n > 0; n--) Engine.Frame(FrameTime);
            return Screen();
        }
        // A wait whose argument doesn't parse also ends here.
        if (words[0] != "click" || words.Length < 3 || words.Length > 4) return "can't: " + line;
        GameObject target = GameObject.Find(words[1]);
        if (target == null) return "can't: no active object " + words[1];
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            // Only public methods are found, and a name with several overloads makes GetMethod
            // throw, which Do reports as an error.
            MethodInfo method = script.GetType().GetMethod(words[2]);
            ParameterInfo[] parameters = method?.GetParameters();
            if (method == null || parameters.Length != words.Length - 3) continue;
            // There is at most one argument. It is converted to the parameter's type, so "3"
            // becomes an int 3 for an int parameter, and text that won't convert throws.
            object[] args = parameters.Select(p => Convert.ChangeType(words[3], p.ParameterType)).ToArray();
            method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
            Engine.Frame(FrameTime);
            return Screen();
        }
        return "can't: no method " + string.Join(" ", words.Skip(2)) + " on " + words[1];
    }

    // What each active object shows, in the order of the hierarchy; like cards that lie together make one line.
    public static string Screen()
    {
        List<string> lines = new List<string> { "== " + Engine.Scene + " ==" };
        List(Engine.Objects.Where(o => o.transform.parent == null), lines);
        if (AndroidJavaObject.Started != null) lines.Add("Android started: " + AndroidJavaObject.Started);
        return string.Join(Environment.NewLine, lines);
    }

    static void List(IEnumerable<GameObject> siblings, List<string> lines)
    {
        string last = null, first = null;
        int count = 0;
        foreach (GameObject g in siblings.Where(o => o.activeSelf).ToList())
        {
            Transform t = g.transform;
            string shows = string.Join(" ", g.GetComponents<Behaviour>().Where(b => b.enabled).Select(Show).Where(s => s != null));
            if (t.rotation.eulerAngles.z != 0) shows += " turned " + Math.Round(t.rotation.eulerAngles.z) + "°";
            string parent = t.parent == null ? "" : t.parent.name + "/";
            // Neighbouring siblings under the same parent that show the same thing share one line.
            // For example, buttons "1", "2" and "3" under CardSelectPanel become
            // "CardSelectPanel/1…3 (3): (button)".
            if (shows != "" && parent + shows == last) lines[lines.Count - 1] = parent + first + "…" + g.name + " (" + ++count + "): " + shows;
            else if (shows != "") { lines.Add(parent + g.name + ": " + shows); first = g.name; count = 1; }
            // Objects with a Text never merge, so each label keeps its own line.
            last = g.GetComponent<Text>() == null ? parent + shows : null;
            int before = lines.Count;
            List(Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).gameObject), lines);
            // Any line from a child ends the run, so only lines that lie together merge.
            if (lines.Count != before) last = null;
        }
    }

    static string Show(Behaviour b)
    {
        // Empty text and an Animator that has never played give null and are left out of the line.
        if (b is Text text) return text.text == "" ? null : "\"" + text.text + "\"";
        if (b is Image image) return "[" + image.sprite?.name + "]";
        if (b is Button button) return button.interactable ? "(button)" : "(button off)";
        if (b is Animator animator) return animator.state;
        return null;
    }
}
