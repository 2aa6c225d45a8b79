using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh install (its own data folder and player) and reads what the player prints.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    protected readonly string data = Path.Combine(Path.GetTempPath(), "guitar-game-test-" + Guid.NewGuid());

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GUITAR_GAME_DATA", data);
        Console.SetOut(output);
        SongVariables.currentSongId = -1;
        SongVariables.learn = SongVariables.listen = false;
        SongVariables.difficulty = 3;
        LocalNotification.Scheduled.Clear();
        // A fresh start has asked for no ad yet.
        typeof(FullScreenAdSource).GetField("wasRequest", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        typeof(FullScreenAd).GetField("source", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>
    /// Opens a scene the way the game reaches it; the first-run tutorial counts as seen. A song still
    /// running is stopped first, as quitting the game does.
    /// </summary>
    protected static void Open(string scene)
    {
        Application.Quit();
        PlayerPrefs.SetInt("WasTutorial", 1);
        Player.Open(scene);
    }

    protected static string Scene { get { return Application.loadedLevelName; } }

    /// <summary>All the player printed since the test began.</summary>
    protected string Printed { get { return output.ToString(); } }

    /// <summary>What the player printed while the commands ran.</summary>
    protected string Do(params string[] commands)
    {
        int start = output.ToString().Length;
        foreach (string command in commands) Player.Run(command);
        return output.ToString().Substring(start);
    }

    /// <summary>
    /// Lets frames run until the condition holds, for at most the given seconds, then a few more so
    /// that a scene just loaded has started.
    /// </summary>
    protected static bool Within(float seconds, Func<bool> condition)
    {
        for (float waited = 0; waited < seconds && !condition(); waited += 0.05f) Player.Wait(0.05f);
        Player.Wait(0);
        return condition();
    }

    /// <summary>
    /// A learn song waits for the player forever; once it has lit its first note it can be stopped,
    /// as leaving or quitting the game does.
    /// </summary>
    protected static bool LearnSongWaits()
    {
        return Within(3, () => PianoTouchScript.Instance.shouldBePlayed.Any(note => note));
    }

    public void Dispose()
    {
        Application.Quit();
        SceneManager.Reset();
        Console.SetOut(console);
        try { Directory.Delete(data, true); }
        catch (IOException) { }
    }
}
