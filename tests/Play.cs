// Test helpers: a level's scene built by the host's own code, on a preferences file of the test's own.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>A clean engine and a new preferences file holding the given whole numbers.</summary>
    public static void Prefs(params (string key, int value)[] values)
    {
        Engine.Reset();
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        foreach ((string key, int value) in values)
        {
            PlayerPrefs.SetInt(key, value);
        }
        Scenes.Register();
    }

    public static void Level(string level, params (string key, int value)[] values)
    {
        Prefs(values);
        Host.Load(level);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    /// <summary>Starts the run: the start button, then the intro.</summary>
    public static void Start()
    {
        Do("click startbutton", "wait 1");
    }

    public static GameObject Object(string name)
    {
        return GameObject.Find(name);
    }

    public static T Get<T>(string name) where T : class
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>The level's script on the ball.</summary>
    public static dynamic Player
    {
        get { return Get<MonoBehaviour>("r2b2"); }
    }

    public static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }

    /// <summary>Gives the ball a colour, as the four-second change does.</summary>
    public static void Colour(string colour)
    {
        Get<SpriteRenderer>("r2b2").material = new Material(colour);
    }

    public static string Text(string name)
    {
        return Get<UnityEngine.UI.Text>(name).text;
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
