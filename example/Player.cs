using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the Unity player's part: runs the frames and turns typed commands into the user's taps,
/// clicks and keys. Commands: show, click NAME, toggle NAME on|off, slide NAME VALUE,
/// tap STRING FRET, key escape, wait SECONDS, quit.
/// </summary>
public static class Player
{
    static bool quit;

    public static void Main()
    {
        Application.quitting += () => quit = true;
        Open("GuitarScene");
        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        while (!quit)
        {
            string line;
            if (lines.TryTake(out line)) Run(line);
            else if (lines.IsCompleted) Application.Quit();
            else Wait(0.02f);
        }
        // The game's song and playback threads are not background threads.
        Environment.Exit(0);
    }

    /// <summary>Starts a fresh player on the given scene and runs its first frames.</summary>
    public static void Open(string scene)
    {
        Scenes.Register();
        SceneManager.Reset();
        SceneManager.LoadScene(scene);
        Wait(0.1f);
    }

    /// <summary>
    /// Runs frames for the given real time, and at least three (a scene load, its Start, a
    /// coroutine's next step), each frame's time being the time it took.
    /// </summary>
    public static void Wait(float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        float last = 0, now;
        int frames = 0;
        do
        {
            frames++;
            Thread.Sleep(10);
            now = (float)clock.Elapsed.TotalSeconds;
            SceneManager.Step(now - last);
            last = now;
        } while ((now < seconds || frames < 3) && !quit);
    }

    /// <summary>Runs one command, then lets a tenth of a second of frames pass, as between a user's actions.</summary>
    public static void Run(string command)
    {
        string[] words = command.Trim().Split(' ');
        string rest = string.Join(" ", words.Skip(1));
        string allButLast = string.Join(" ", words.Skip(1).Take(words.Length - 2));
        switch (words[0])
        {
            case "show": Show(); break;
            case "click": Click(rest); break;
            case "tap": Click(rest); break;
            case "toggle": Find<Toggle>(allButLast).isOn = words.Last() == "on"; break;
            case "slide": Find<Slider>(allButLast).value = float.Parse(words.Last(), CultureInfo.InvariantCulture); break;
            case "key": Input.Press(KeyCode.Escape); break;
            case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); return;
            case "quit": Application.Quit(); return;
            case "": return;
            default: Console.WriteLine("Unknown command: " + command); return;
        }
        Wait(0.1f);
    }

    static T Find<T>(string name) where T : Component
    {
        return Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.name == name);
    }

    /// <summary>Presses the button of that name, or the one whose label reads so, if it takes presses.</summary>
    static void Click(string name)
    {
        Button button = Find<Button>(name)
            ?? Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.GetComponentsInChildren<Text>().Any(t => t.text == name));
        if (button == null) Console.WriteLine("No button " + name);
        else if (!button.interactable || !button.enabled) Console.WriteLine(name + " can't be pressed");
        else button.onClick.Invoke();
    }

    static void Show()
    {
        Console.WriteLine("Scene: " + Application.loadedLevelName);
        foreach (Transform root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) Show(root, "");
    }

    static void Show(Transform node, string indent)
    {
        GameObject go = node.gameObject;
        string name = go.name;
        string line = null;
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Button button = go.GetComponent<Button>();
        Toggle toggle = go.GetComponent<Toggle>();
        Slider slider = go.GetComponent<Slider>();
        if (go.GetComponent<FretScript>() != null) line = image.color.a > 0 ? "Lit fret: " + name : null;
        else if (button != null) line = "[" + name + "]" + (button.interactable ? "" : " (not interactable)") + (button.enabled ? "" : " (disabled)");
        else if (text != null && text.enabled) line = name + ": " + text.text;
        else if (image != null && image.enabled && image.sprite != null) line = name + ": <" + image.sprite.name + ">";
        else if (toggle != null) line = name + ": " + (toggle.isOn ? "on" : "off");
        else if (slider != null) line = name + ": " + slider.value.ToString(CultureInfo.InvariantCulture);
        if (line != null) Console.WriteLine(indent + line);
        for (int i = 0; i < node.childCount; i++)
            if (node.GetChild(i).gameObject.activeSelf) Show(node.GetChild(i), line != null ? indent + "  " : indent);
    }
}
