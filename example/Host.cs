// The host's part of a player's session: what a player does, typed as commands, and what the
// screen would show. Unity's input, physics and screen are not here; these stand in for them.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public const float Frame = 1f / 60f;

    public const string Help = "commands: click NAME, tap, key escape, wait SECONDS, enter TAG [NAME], stay TAG, video watch|close, show, prefs, load NAME, quit";

    /// <summary>Loads a level's scene and runs its first frame.</summary>
    public static void Load(string level)
    {
        SceneManager.LoadScene(level);
        Engine.Step(Frame);
    }

    /// <summary>Runs one command; false when the player quits.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words.Length > 0 ? words[0] : "")
        {
            case "":
                break;
            case "click":
                Click(argument);
                break;
            case "tap":
                Engine.PressMouse(0);
                Engine.Step(Frame);
                break;
            case "key" when argument == "escape":
                Engine.ReleaseKey(KeyCode.Escape);
                Engine.Step(Frame);
                break;
            case "wait":
                Wait(float.Parse(argument, CultureInfo.InvariantCulture));
                break;
            case "enter":
                Touch(argument, "OnTriggerEnter2D");
                break;
            case "stay":
                Touch(argument, "OnTriggerStay2D");
                break;
            case "video" when argument == "watch" || argument == "close":
                Tapdaq.AdManager.EndRewardVideo(argument == "watch");
                break;
            case "show":
                Show();
                break;
            case "prefs":
                Prefs();
                break;
            case "load":
                Load(argument);
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + line.Trim() + "; " + Help);
                break;
        }
        return true;
    }

    public static void Wait(float seconds)
    {
        for (int frames = (int)Math.Round(seconds / Frame); frames > 0; frames--)
        {
            Engine.Step(Frame);
        }
    }

    /// <summary>A tap on the button of the active object of that name; a disabled button does not respond.</summary>
    public static void Click(string name)
    {
        GameObject target = GameObject.Find(name);
        Button button = target != null ? target.GetComponent<Button>() : null;
        if (button == null)
        {
            Console.WriteLine("no button to click: " + name);
        }
        else if (!button.enabled)
        {
            Console.WriteLine(name + " does not respond");
        }
        else
        {
            button.onClick.Invoke();
        }
    }

    /// <summary>The physics' part: the ball meets a trigger of that tag and name. The ball's own
    /// scripts get it while the ball's collider is on; an object of the scene with that name, if
    /// any, gets the ball's collider.</summary>
    public static void Touch(string argument, string message)
    {
        string[] words = argument.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        GameObject ball = GameObject.Find("r2b2");
        CircleCollider2D ballCollider = ball != null ? ball.GetComponent<CircleCollider2D>() : null;
        // Physics steps with scaled time: nothing meets while time is frozen.
        if (words.Length == 0 || ballCollider == null || !ballCollider.enabled || Time.timeScale == 0)
        {
            Console.WriteLine("no contact: no tag given, the ball's collider is off or time is frozen");
            return;
        }
        string name = words.Length > 1 ? words[1] : words[0];
        GameObject other = GameObject.Find(name);
        GameObject contact = new GameObject(name);
        contact.tag = words[0];
        ball.SendMessage(message, contact.AddComponent<BoxCollider2D>());
        UnityEngine.Object.Destroy(contact);
        if (other != null)
        {
            other.SendMessage(message, ballCollider);
        }
    }

    /// <summary>Each active object: its name, position, enabled text and its colour, sprite
    /// material, image, animator; then the time scale.</summary>
    public static void Show()
    {
        foreach (Transform transform in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            GameObject gameObject = transform.gameObject;
            StringBuilder line = new StringBuilder(gameObject.name + " " + (Vector2)transform.position);
            Text text = gameObject.GetComponent<Text>();
            if (text != null && text.enabled)
            {
                line.Append(" text \"" + text.text + "\"" + (text.color.Equals(new Color(1f, 1f, 1f)) ? "" : " " + text.color));
            }
            SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
            if (sprite != null && sprite.enabled && sprite.sharedMaterial != null)
            {
                line.Append(" material " + sprite.sharedMaterial.name);
            }
            Image image = gameObject.GetComponent<Image>();
            if (image != null && image.sprite != null)
            {
                line.Append(" sprite " + image.sprite.name);
            }
            Button button = gameObject.GetComponent<Button>();
            if (button != null && !button.enabled)
            {
                line.Append(" (button off)");
            }
            Animator animator = gameObject.GetComponent<Animator>();
            if (animator != null)
            {
                line.Append(" animator " + (animator.enabled ? "on" : "off") + (animator.currentState != null ? " " + animator.currentState : ""));
            }
            Console.WriteLine(line);
        }
        Console.WriteLine("time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
    }

    public static void Prefs()
    {
        if (!File.Exists(PlayerPrefs.FilePath))
        {
            Console.WriteLine("no preferences saved yet");
            return;
        }
        foreach (string line in File.ReadAllLines(PlayerPrefs.FilePath))
        {
            string[] pair = line.Split('\t');
            Console.WriteLine(pair[0] + " = " + pair[1].Substring(2));
        }
    }
}
