using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads scene 0, runs 60 frames a second as the typed commands ask, and
/// gives the player's touches, buttons and clicks.
/// Saves go to the folder given as the first argument, else $SAVES, else ./saves; the cloud's saved
/// games to the folder given as the second, else memory; $SCREEN (e.g. 1024x768) is the screen size.
/// </summary>
public static class Program
{
    static Vector2 finger;

    public static int Main(string[] args)
    {
        Start(args);
        EngineHost.Frame();
        Console.WriteLine("Commands: wait S | touch X Y | move X Y | lift | hold NAME | let NAME | click OBJECT METHOD [ARG] | background | foreground | screen | quit");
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

    /// <summary>A fresh engine with the scenes, the save and cloud folders of the arguments and the host's screen.</summary>
    public static void Start(string[] args)
    {
        Scenes.Start(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SAVES") ?? "saves", args.Length > 1 ? args[1] : null);
        string screen = Environment.GetEnvironmentVariable("SCREEN");
        if (!string.IsNullOrEmpty(screen))
        {
            string[] size = screen.Split('x');
            EngineHost.SetScreen(int.Parse(size[0]), int.Parse(size[1]), 400f);
        }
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
            case "background":
            case "foreground":
                EngineHost.ApplicationPause(words[0] == "background");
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

    /// <summary>The active scene, each shown Text with its text, each shown Image and each animator's last state.</summary>
    public static string Screen()
    {
        var lines = new System.Collections.Generic.List<string> { "scene " + SceneManager.GetActiveScene().buildIndex };
        foreach (GameObject go in EngineHost.SceneObjects())
        {
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled) lines.Add("text " + go.name + ": " + text.text);
            Image image = go.GetComponent<Image>();
            if (image != null && image.enabled) lines.Add("image " + go.name);
            Animator animator = go.GetComponent<Animator>();
            if (animator != null && animator.currentState != null) lines.Add("anim " + go.name + ": " + animator.currentState);
        }
        return string.Join(Environment.NewLine, lines);
    }
}
