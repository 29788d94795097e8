using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the start example does, on a save folder of the test's own.</summary>
public static class TestGame
{
    public static string SaveFolder;

    /// <summary>A new save (or the one given), the engine reset, MainMenu loaded and run for a second.</summary>
    public static void Start(string saveFolder = null)
    {
        SaveFolder = saveFolder ?? Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", SaveFolder);
        Debug.unityLogger.logEnabled = false;
        Engine.Reset();
        Steamworks.SteamUserStats.IntStats.Clear();
        Steamworks.SteamUserStats.Achievements.Clear();
        UnityEngine.Analytics.AnalyticsEvent.Sent.Clear();
        Scenes.RegisterAll();
        Engine.LoadScene("MainMenu");
        Engine.Run(60);
    }

    /// <summary>Presses and releases a key, a frame each.</summary>
    public static void Tap(KeyCode key) { Input.Press(key); Engine.Frame(); Input.Release(key); Engine.Frame(); }

    /// <summary>Quits (PlayerPrefs saved) and starts again on the same save.</summary>
    public static void Restart()
    {
        Application.Quit();
        Start(SaveFolder);
    }
}
