/*
 * Main points Host at the scene builder, asks for scene 0 and runs 0.2 s of paced frames. It then
 * loops: print each State entry that is new or changed since the last print, then read one line
 * and hand it to Command. Command either runs frames through Wait, queues a key with Host.Press,
 * toggles an object, or sends a method to an object. Argument converts the text for that method
 * from the type of the method's first parameter. The loop ends when Host.quit is set or input runs
 * out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: loads the scenes, runs frames of 1/60 s and hands each typed command
/// on, then prints what it changed. One command a line: "OBJECT METHOD [ARG]", "OBJECT SetActive
/// true|false", "key NAME" or "wait SECONDS"; "#" starts a comment.
/// </summary>
public static class Program
{
    /// <summary>
    /// Wait rounds to whole frames: "wait 0.5" runs 30 frames, and "wait 0.005" (0.3 of a frame)
    /// runs none.
    /// </summary>
    const float FrameSeconds = 1 / 60f;

    public static void Main()
    {
        // Starts empty so that the first pass prints every entry.
        Dictionary<string, string> before = new Dictionary<string, string>();
        Boot();
        // The first frame builds scene 0, which only asks for scene 1; a later frame builds the
        // menu, well within these 12 frames.
        Wait(0.2f, true);
        string line;
        // State is printed before each read, so each print shows what the previous command
        // changed. A pressed key or a sent message runs no frames, so its effects through Update
        // show only after a later wait.
        do
        {
            Dictionary<string, string> after = State();
            // An entry is printed when it is new or its value differs; an entry that disappears,
            // such as a removed object, is never reported.
            foreach (KeyValuePair<string, string> change in after.Where(p => !before.TryGetValue(p.Key, out string old) || old != p.Value))
            {
                Console.WriteLine(change.Key + " " + change.Value);
            }
            before = after;
        }
        while (!Host.quit && (line = Console.ReadLine()) != null && Command(line));
    }

    public static void Boot()
    {
        Host.sceneBuilder = Scenes.Build;
        SceneManager.LoadSceneAsync(0);
    }

    public static void Wait(float seconds, bool paced)
    {
        Stopwatch clock = Stopwatch.StartNew();
        // The bound is checked on every pass, so Application.Quit stops the run within the frame
        // that called it.
        for (int i = 1; i <= Math.Round(seconds / FrameSeconds) && !Host.quit; i++)
        {
            Host.Frame(FrameSeconds);
            if (paced)
            {
                // Sleeps until frame i's due time counted from the start, so a slow frame shortens
                // the next sleep instead of adding up: frame 3 is due at 50 ms.
                Thread.Sleep(Math.Max(0, (int)(i * FrameSeconds * 1000 - clock.ElapsedMilliseconds)));
            }
        }
    }

    public static bool Command(string line)
    {
        // Text after "#" is dropped, and at most three words are kept, so in "Label SetText hello
        // world" the third word is "hello world".
        string[] words = line.Split('#')[0].Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // The object is looked up first, but the wait and key forms are tested before it, so they
        // win over an object named "wait" or "key".
        GameObject target = words.Length == 0 ? null : Named(words[0]);
        // A wait with an unreadable number falls through to the last branch and is reported as an
        // unknown command.
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Wait(seconds, true);
        }
        else if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out KeyCode key))
        {
            Host.Press(key);
        }
        else if (target != null && words.Length == 3 && words[1] == "SetActive")
        {
            // Any word other than exactly "true" hides the object.
            target.SetActive(words[2] == "true");
        }
        else if (target != null && words.Length >= 2)
        {
            // Only the object's first MonoBehaviour is searched, for public or private methods.
            // When there is no script or no such method, SendMessage gets a null argument.
            MethodInfo method = target.GetComponent<MonoBehaviour>()?.GetType().GetMethod(words[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            ParameterInfo parameter = method?.GetParameters().FirstOrDefault();
            try
            {
                // A missing third word is passed as "", so an int or float parameter throws
                // FormatException and the line is reported.
                target.SendMessage(words[1], parameter == null ? null : Argument(words.Length > 2 ? words[2] : "", parameter.ParameterType));
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException)
            {
                // Type.Name gives names such as "Int32", "Single" or "GameObject".
                Console.WriteLine("not a " + parameter.ParameterType.Name + ": " + line);
            }
        }
        else if (words.Length > 0)
        {
            Console.WriteLine("no such object or command: " + line);
        }
        // Always true, so only Host.quit or the end of input ends Main.
        return true;
    }

    static object Argument(string text, Type type)
    {
        if (type == typeof(int))
        {
            return int.Parse(text, CultureInfo.InvariantCulture);
        }
        if (type == typeof(float))
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }
        if (type == typeof(string))
        {
            return text;
        }
        // Any other parameter type names an object; an unknown name throws ArgumentException,
        // which Command reports.
        GameObject other = Named(text) ?? throw new ArgumentException(text);
        // A Collision parameter gets the named object wrapped as the contact's other party.
        return type == typeof(Collision) ? new Collision(other) : other;
    }

    public static GameObject Named(string name)
    {
        // The first object with that name in Host.objects wins, so later objects with the same
        // name can't be reached.
        return Host.objects.FirstOrDefault(o => o.name == name);
    }

    /// <summary>
    /// What a player sees: objects shown or hidden, texts, buttons, fills, where the root objects
    /// stand and turn, the scene and the time scale.
    /// </summary>
    static Dictionary<string, string> State()
    {
        Dictionary<string, string> state = new Dictionary<string, string>();
        state["scene"] = SceneManager.GetActiveScene().buildIndex.ToString();
        state["timeScale"] = Time.timeScale.ToString(CultureInfo.InvariantCulture);
        foreach (GameObject o in Host.objects)
        {
            // Only one parent level goes into the key, so Canvas/Controls/MissileButton appears as
            // "Controls/MissileButton"; entries whose keys coincide overwrite each other.
            string name = o.transform.parent == null ? o.name : o.transform.parent.name + "/" + o.name;
            state[name] = o.activeSelf ? "shown" : "hidden";
            Add(state, name + " text", o.GetComponent<Text>()?.text);
            Add(state, name + " interactable", o.GetComponent<Button>()?.interactable);
            // Up to two decimals and no trailing zeros: 0.333 gives "0.33" and 1 gives "1".
            Add(state, name + " fill", o.GetComponent<Image>()?.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
            if (o.transform.parent == null)
            {
                Add(state, name + " position", Moved(o.transform.position.ToString()));
                Add(state, name + " turn", Moved(o.transform.eulerAngles.ToString()));
            }
        }
        return state;
    }

    static string Moved(string place)
    {
        // Compares against Vector3's printed form, so a root at the origin, or within rounding of
        // it, reports no position or turn.
        return place == "(0, 0, 0)" ? null : place;
    }

    static void Add(Dictionary<string, string> state, string key, object value)
    {
        // A null value, such as a component the object lacks, adds no entry.
        if (value != null)
        {
            state[key] = value.ToString();
        }
    }
}
