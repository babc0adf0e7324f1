using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads scene 0, runs 60 frames a second as the typed commands ask, and
/// gives the player's touches, buttons and clicks.
/// Saves go to the folder given as the first argument, else $ARCHER_DASH_SAVES, else ./saves.
/// </summary>
public static class Program
{
    static Vector2 finger;

    public static int Main(string[] args)
    {
        string saves = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("ARCHER_DASH_SAVES") ?? "saves";
        Scenes.Start(saves);
        EngineHost.Frame();
        Console.WriteLine("Commands: wait S | touch X Y | move X Y | lift | hold NAME | let NAME | click OBJECT METHOD [ARG] | screen | quit");
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            try
            {
                Console.WriteLine(Run(words));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        return 0;
    }

    /// <summary>Runs one typed command and says what came of it.</summary>
    public static string Run(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                EngineHost.Run(Number(words[1]));
                return "ok";
            case "touch":
            case "move":
                finger = new Vector2(Number(words[1]), Number(words[2]));
                return Touch(words[0] == "touch" ? TouchPhase.Began : TouchPhase.Moved);
            case "lift":
                return Touch(TouchPhase.Ended);
            case "hold":
            case "let":
                EngineHost.SetButton(words[1], words[0] == "hold");
                EngineHost.Frame();
                return "ok";
            case "click":
                return Click(words[1], words[2], words.Length > 3 ? words[3] : null);
            case "screen":
                return Screen();
            default:
                return "unknown command: " + words[0];
        }
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static string Touch(TouchPhase phase)
    {
        EngineHost.Touch(finger.x, finger.y, phase);
        EngineHost.Frame();
        return "ok";
    }

    /// <summary>What a UI button or slider does: the method, with its argument, on the object's components.</summary>
    static string Click(string objectName, string method, string argument)
    {
        GameObject target = GameObject.Find(objectName);
        if (target == null) return "no object " + objectName;
        target.SendMessage(method, argument);
        return "ok";
    }

    /// <summary>The active scene, each shown Text with its text and each shown Image.</summary>
    public static string Screen()
    {
        var lines = new System.Collections.Generic.List<string> { "scene " + SceneManager.GetActiveScene().buildIndex };
        foreach (GameObject go in EngineHost.SceneObjects())
        {
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled) lines.Add("text " + go.name + ": " + text.text);
            Image image = go.GetComponent<Image>();
            if (image != null && image.enabled) lines.Add("image " + go.name);
        }
        return string.Join(Environment.NewLine, lines);
    }
}
