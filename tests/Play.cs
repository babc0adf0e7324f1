using System;
using System.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

// The engine and the game keep static state: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, in a save folder of the test's own, and plays it with
/// the example's commands.
/// </summary>
static class Play
{
    public static string Folder;

    /// <summary>The one save file the game keeps in the folder.</summary>
    public static string SaveFile { get { return Directory.GetFiles(Folder, "*.dat").Single(); } }

    /// <summary>
    /// A fresh engine and save folder, with the cloud's saved games in the cloud folder if given; a
    /// save, if given, is the file an earlier session left: a first start makes it, the test writes it.
    /// </summary>
    public static void Boot(Action<ScoreData> save = null, string cloud = null)
    {
        Folder = NewFolder();
        if (save != null)
        {
            Reboot();
            ScoreData data = Defaults();
            save(data);
            Write(data);
        }
        Reboot(cloud);
    }

    public static string NewFolder() { return Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")); }

    /// <summary>The same save folder on a fresh engine, as when the game starts again.</summary>
    public static void Reboot(string cloud = null)
    {
        Program.Start(cloud == null ? new[] { Folder } : new[] { Folder, cloud });
        Run(1f);
    }

    /// <summary>A save as a finished tutorial leaves it.</summary>
    public static ScoreData Defaults()
    {
        var data = new ScoreData { character = "RobinHood", diaCount = 10, musicVolume = .3f, audioVolume = 1, sens = 1, palette = "Default" };
        data.unlockedCharacters[0] = true;
        return data;
    }

    public static void Write(ScoreData data)
    {
        using (var file = new FileStream(SaveFile, FileMode.Create)) new BinaryFormatter().Serialize(file, data);
    }

    public static ScoreData Saved()
    {
        using (var file = new FileStream(SaveFile, FileMode.Open, FileAccess.Read)) return (ScoreData)new BinaryFormatter().Deserialize(file);
    }

    public static string Do(string command) { return Program.Run(command.Split(' ')); }

    public static void Run(float seconds) { EngineHost.Run(seconds); }

    /// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
    public static void Until(Func<bool> condition, float seconds = 30f)
    {
        for (int frame = 0; frame < seconds * 60 && !condition(); frame++) EngineHost.Frame();
        Xunit.Assert.True(condition(), "not reached in " + seconds + " s");
    }

    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    public static string Screen { get { return Program.Screen(); } }

    /// <summary>What the game writes to the console while the action runs.</summary>
    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    /// <summary>From the menu into a game, past its first second.</summary>
    public static void StartGame()
    {
        Do("click UIManager PlayGame");
        Run(1.5f);
    }

    /// <summary>A game from a save with the tutorial done, past its first second.</summary>
    public static void Game(Action<ScoreData> save = null)
    {
        Boot(data => { if (save != null) save(data); });
        StartGame();
    }

    /// <summary>Puts a copy of one of the spawner's prefabs at x, y, as the spawner does.</summary>
    public static GameObject Spawn(Func<CreateEnemy, GameObject> prefab, float x, float y)
    {
        return UnityEngine.Object.Instantiate(prefab(Get<CreateEnemy>("Obstacle")), new Vector3(x, y, 0f), Quaternion.identity);
    }

    /// <summary>The drag in pixels that launches an arrow from the archer to hit x, y with horizontal speed vx.</summary>
    public static void ShootAt(float x, float y, float vx)
    {
        Vector3 from = Archer.transform.position;
        float t = (x - from.x) / vx;
        float vy = (y - from.y + 9.81f * t * t / 2f) / t;
        float pixels = 400f / 3f / Archer.sens;
        Shoot(vx / 6f * pixels, vy / 18f * pixels);
    }

    public static ArcherController Archer { get { return ArcherController.instance; } }

    public static float Points { get { return Get<Score>("Score").points; } }

    /// <summary>Drags from the aiming circle by dx, dy pixels and lets go.</summary>
    public static void Shoot(float dx, float dy)
    {
        Do("touch 576 864");
        Do("move " + (576 - dx) + " " + (864 - dy));
        Do("lift");
    }

    /// <summary>
    /// Plays on for the given seconds: jumps each mine and low gate that comes near, and shoots each
    /// powered laser ahead where it will be when the arrow gets there.
    /// </summary>
    public static void Survive(float seconds)
    {
        var shot = new System.Collections.Generic.List<ScrollAcross>();
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            bool jump = false;
            foreach (ScrollAcross o in UnityEngine.Object.FindObjectsOfType<ScrollAcross>())
            {
                Vector3 p = o.transform.position;
                float ahead = p.x - Archer.transform.position.x;
                jump |= o.name == "Mine(Clone)" && ahead > 1f && ahead < 2.5f || o.name == "Gate(Clone)" && p.y < 5.2f && ahead > 0f && ahead < 4f;
                if (o.name == "PoweredLaserChassis(Clone)" && ahead > 5f && ahead < 9f && Archer.arrowCount > 0 && !shot.Contains(o))
                {
                    shot.Add(o);
                    ShootAt(p.x - 8f * ahead / 20f, p.y, 12f);
                }
            }
            Archer.JumpButtonDown(jump);
            EngineHost.Frame();
        }
        Archer.JumpButtonDown(false);
    }

    /// <summary>Puts a power-up where an arrow launched at (12, 9) passes after 0.4 s, and shoots it.</summary>
    public static void ShootPowerUp(Func<CreateEnemy, GameObject> prefab)
    {
        Until(() => Archer.arrowCount > 0 && Archer.transform.position.y < 2.35f, 5f);
        Spawn(prefab, 3.8f + 8f * 0.4f, 5.12f);
        Shoot(12f / 6f * 400f / 3f, 9f / 18f * 400f / 3f);
        Run(0.5f);
    }

    /// <summary>Presses the jump button for the given seconds.</summary>
    public static void Jump(float seconds)
    {
        Do("click Player JumpButtonDown true");
        Run(seconds);
        Do("click Player JumpButtonDown false");
    }
}
