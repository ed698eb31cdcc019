// Test helper: a fresh start of the game through the host's scenes, then taps and frames.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>As a new start of the program on a machine with no saved progress: statics back to their first values.</summary>
    public static void Start(bool keepPrefs = false)
    {
        foreach (Type type in typeof(GameManager).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral))
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            if (type.TypeInitializer != null) type.TypeInitializer.Invoke(null, null);
        }
        Time.time = 0;
        Time.timeScale = 1;
        Application.platform = RuntimePlatform.LinuxPlayer;
        Engine.quitRequested = false;
        Engine.tiltX = 0;
        Social.signInAvailable = true;
        Social.scores.Clear();
        Social.progress.Clear();
        if (!keepPrefs) PlayerPrefs.DeleteAll();
        else Restart();
        Scenes.Register();
        Engine.LoadScene(Scenes.title);
        Frames(1);
    }

    /// <summary>As the program's end and a new start: the preferences are saved to their file and read again.</summary>
    public static void Restart()
    {
        PlayerPrefs.Save();
        typeof(PlayerPrefs).GetField("values", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    public static void Tap(float x, float y)
    {
        Engine.tap = new Vector2(x, y);
        Engine.Frame();
    }

    public static string Screen { get { return Program.ScreenText(); } }

    /// <summary>What the game printed while the action ran.</summary>
    public static string Printed(Action action)
    {
        var old = Console.Out;
        var log = new System.IO.StringWriter();
        Console.SetOut(log);
        try { action(); } finally { Console.SetOut(old); }
        return log.ToString();
    }

    /// <summary>The start button of the title scene.</summary>
    public static void StartRound()
    {
        Tap(640, 600);
        Frames(1);
    }
}

static class Round
{
    public static GameObject Player { get { return Camera.main.GetComponent<GameManager>().player; } }

    /// <summary>Drops a pooled rock on the track just ahead of the player and runs into it.</summary>
    public static void HitARock()
    {
        Play.Frames(100);
        GameObject rock = LavaRocksSpawner.lavaRockPool[0];
        LavaRocksSpawner.lavaRockPool.RemoveAt(0);
        rock.transform.position = Player.transform.position + new Vector3(0, 0.5f, 8);
        rock.SetActive(true);
        for (int i = 0; i < 100 && !GameManager.showScore; i++) Engine.Frame();
        Assert.True(GameManager.showScore);
        Play.Frames(2);
    }

    /// <summary>Ends the round as a rock hit does, with the player stopped score points from the start.</summary>
    public static void EndAt(int score)
    {
        GameManager.stopMovement = true;
        Play.Frames(1);
        Player.transform.position = new Vector3(0, 0.5f, score * 10 + 5);
        Play.Frames(1);
        GameManager.showScore = true;
        Play.Frames(2);
    }

    public static void Retry() { Play.Tap(100, 650); Play.Frames(1); }
    public static void Title() { Play.Tap(1160, 650); Play.Frames(1); }

    public static int CheckValue(int value) { return ShopManager.ItsASecretToEverybody(value); }

    /// <summary>Saves a count with its check value, as the scripts do.</summary>
    public static void Save(string key, string checkKey, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.SetInt(checkKey, CheckValue(value));
    }
}
