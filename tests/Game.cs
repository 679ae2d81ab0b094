/*
 * Lets tests drive the game by name: Start resets the world, statics and PlayerPrefs and returns a
 * writer capturing console output, Level walks the menu into a level and waits 1.2 s, and the
 * other members pass through to Program or read found objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts the game afresh as example/ does, then types commands and waits, unpaced.
/// </summary>
static class Game
{
    // The scripts' static fields as a new run of the game finds them.
    static readonly Dictionary<FieldInfo, object> initial = typeof(MainMenu).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.IsGenericTypeDefinition)
        .ToDictionary(f => f, f => f.GetValue(null));

    public static StringWriter Start(float seconds = 0.2f)
    {
        Host.objects.ForEach(UnityEngine.Object.Destroy);
        Program.Boot();
        Host.Frame(0);
        // Statics are restored after the boot frame, so whatever that frame or an earlier test
        // left in them is replaced by the captured values.
        foreach (KeyValuePair<FieldInfo, object> field in initial)
        {
            field.Key.SetValue(null, field.Value);
        }
        Time.timeScale = 1;
        Host.quit = false;
        PlayerPrefs.DeleteAll();
        StringWriter output = new StringWriter();
        // Output is captured before waiting, so messages from the opening frames land in the
        // returned writer.
        Console.SetOut(output);
        Wait(seconds);
        return output;
    }

    public static StringWriter Level(int environment, int mode, int level)
    {
        StringWriter output = Start();
        Do("MainMenu en " + environment, "MainMenu mode_button " + mode, mode == 2 ? "" : "MainMenu LevelsSelection " + level);
        Wait(1.2f);
        return output;
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Command(line);
        }
    }

    public static void Wait(float seconds)
    {
        Program.Wait(seconds, false);
    }

    public static GameObject Named(string name)
    {
        return Program.Named(name);
    }

    public static bool Shown(string name)
    {
        // Reads activeSelf, so an object counts as shown even when a parent is hidden.
        return Named(name).activeSelf;
    }

    public static T Get<T>(string name)
    {
        return Named(name).GetComponent<T>();
    }
}
