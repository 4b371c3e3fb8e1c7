// Stand-in for Unity's static services (not Unity's code): time, input, saved preferences,
// resources, random numbers, maths and the log, with the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Seconds of the last frame, scaled by timeScale: 0 while time is frozen.</summary>
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float timeScale = 1;

        public static float time { get { return (float)Engine.clock; } }
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>Answers what the host fed for this frame (Engine.PressMouse, ReleaseKey); no axis is fed.</summary>
    public static class Input
    {
        public static bool GetMouseButtonDown(int button)
        {
            return Engine.mouseDown.Contains(button);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return Engine.keyUp.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            return 0f;
        }
    }

    /// <summary>Saved preferences, kept in a text file between runs: FilePath, or the
    /// PLAYERPREFS_FILE environment variable, or a file in the user's local data folder.</summary>
    public static class PlayerPrefs
    {
        static string filePath;
        static Dictionary<string, string> values;

        public static string FilePath
        {
            get
            {
                return filePath ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin", "playerprefs.txt");
            }
            set
            {
                filePath = value;
                values = null;
            }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                            {
                                values[line.Substring(0, tab)] = line.Substring(tab + 1);
                            }
                        }
                    }
                }
                return values;
            }
        }

        /// <summary>Each line of the file: the key, a tab, then i: and a whole number or s: and a text.</summary>
        static void Set(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values)
            {
                lines.Add(pair.Key + "\t" + pair.Value);
            }
            File.WriteAllLines(FilePath, lines);
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string value) && value.StartsWith("i:") ? int.Parse(value.Substring(2)) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string value) && value.StartsWith("s:") ? value.Substring(2) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, "i:" + value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, "s:" + value);
        }
    }

    /// <summary>Loads the assets of a folder of the game's Resources, shipped beside the program:
    /// one asset a file, named after the file (.mat a Material, .prefab a GameObject).</summary>
    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string extension = typeof(T) == typeof(Material) ? ".mat" : ".prefab";
            List<T> assets = new List<T>();
            if (Directory.Exists(folder))
            {
                string[] files = Directory.GetFiles(folder, "*" + extension);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string file in files)
                {
                    string name = Path.GetFileNameWithoutExtension(file);
                    assets.Add((T)(typeof(T) == typeof(Material) ? (Object)new Material(name) : new GameObject(name, false)));
                }
            }
            return assets.ToArray();
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>A whole number from min up to, not including, max.</summary>
        public static int Range(int min, int max)
        {
            return min < max ? generator.Next(min, max) : min;
        }

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Mathf
    {
        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }

        public static float Cos(float f)
        {
            return (float)Math.Cos(f);
        }

        /// <summary>1 for zero or more, -1 below zero.</summary>
        public static float Sign(float f)
        {
            return f >= 0f ? 1f : -1f;
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
