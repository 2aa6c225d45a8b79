// Stand-in for Unity's runtime services: Application, PlayerPrefs, Resources, Time, Input, Debug,
// Random, Screen, WWW and the coroutine waits. Only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>Raised by Quit after every script's OnApplicationQuit; the host ends the program then.</summary>
        public static event Action quitting;

        /// <summary>The folder named by the GUITAR_GAME_DATA setting, else one in the user's local data.</summary>
        public static string persistentDataPath
        {
            get
            {
                Engine.RefuseInConstructor("get_persistentDataPath");
                string path = Environment.GetEnvironmentVariable("GUITAR_GAME_DATA");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GuitarGame");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string streamingAssetsPath { get { Engine.RefuseInConstructor("get_streamingAssetsPath"); return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StreamingAssets"); } }
        public static string loadedLevelName { get { return Engine.sceneName; } }

        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.Quit();
            if (quitting != null) quitting();
        }
    }

    /// <summary>Kept in playerprefs.txt in persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static Dictionary<string, string> Values
        {
            get
            {
                string file = File();
                if (file != loadedFrom)
                {
                    loadedFrom = file;
                    values = System.IO.File.Exists(file)
                        ? System.IO.File.ReadAllLines(file).Select(l => l.Split(new[] { '\t' }, 2)).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static string File() { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }

        static void Set(string key, string value)
        {
            Values[key] = value;
            System.IO.File.WriteAllLines(File(), values.Select(p => p.Key + "\t" + p.Value));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { string v; return Values.TryGetValue(key, out v) ? int.Parse(v) : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static string GetString(string key) { string v; return Values.TryGetValue(key, out v) ? v : ""; }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    /// <summary>Reads the game's Resources folder: text files give a TextAsset, images a Sprite or Texture2D.</summary>
    public static class Resources
    {
        static readonly string[] images = { ".png", ".jpg" };

        static string Root { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"); } }

        static Object Make(string file, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            bool image = images.Contains(Path.GetExtension(file).ToLowerInvariant());
            if (image && type.IsAssignableFrom(typeof(Sprite))) return new Sprite { name = name };
            if (image && type.IsAssignableFrom(typeof(Texture2D))) return new Texture2D { name = name };
            if (!image && type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset { name = name, bytes = System.IO.File.ReadAllBytes(file) };
            return null;
        }

        static Object Find(string path, Type type)
        {
            string full = Path.Combine(Root, path), dir = Path.GetDirectoryName(full);
            // A path that includes its file extension also loads here, while Unity's
            // Resources.Load finds an asset only by its path without the extension.
            if (System.IO.File.Exists(full)) return Make(full, type);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full))
                .Select(f => Make(f, type)).FirstOrDefault(o => o != null);
        }

        public static Object Load(string path) { return Find(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Find(path, typeof(T)); }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(f => Make(f, typeof(T))).OfType<T>().ToArray();
        }
    }

    public static class Time
    {
        /// <summary>
        /// These are plain fields that the host sets, whereas in Unity they are read-only.
        /// </summary>
        public static float deltaTime, time;
        /// <summary>
        /// This always equals deltaTime, as the stub has no timeScale. In Unity the two differ
        /// whenever timeScale is not 1.
        /// </summary>
        public static float unscaledDeltaTime { get { return deltaTime; } }
        public static float maximumDeltaTime = 1f / 3;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();

        /// <summary>The host holds a key down for the next frame; pressed again, it stays held.</summary>
        public static void Press(KeyCode key) { held.Add(key); }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }

        /// <summary>Only in the frame the key goes down.</summary>
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !heldBefore.Contains(key); }

        internal static void EndFrame()
        {
            heldBefore.Clear();
            heldBefore.UnionWith(held);
            held.Clear();
        }
    }

    public static class Debug
    {
        static readonly object writing = new object();

        public static void Log(object message)
        {
            lock (writing) Console.WriteLine(message);
        }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        /// <summary>
        /// This never reaches 1 here, since NextDouble stays below it, while Unity's Random.value
        /// can return 1.
        /// </summary>
        public static float value { get { lock (source) return (float)source.NextDouble(); } }
    }

    public static class Screen
    {
        /// <summary>
        /// This is fixed at 1080 and can be set here, while Unity reports the real screen or window
        /// height and cannot be set.
        /// </summary>
        public static int height = 1080;
    }

    public sealed class Coroutine { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Reads a file path or does a real HTTP GET in the background; a coroutine resumes once it is done.</summary>
    public sealed class WWW
    {
        volatile bool done;
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return done; } }

        public WWW(string url)
        {
            // Its own thread, so a slow request holds none of the pool that the song timers run on.
            new Thread(() =>
            {
                try { using (WebClient client = new WebClient()) bytes = client.DownloadData(url); }
                catch (Exception e) { error = e.Message; }
                done = true;
            }) { IsBackground = true }.Start();
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
    }

    public class Sprite : Object { }
    public class Texture2D : Object { }
    public class AudioClip : Object { }
    public class GUIStyle { }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
}
