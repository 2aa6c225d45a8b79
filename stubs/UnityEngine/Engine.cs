// Stand-in for Unity's player loop: lifecycle messages called by name, coroutines, end-of-frame
// Destroy and scene loads. SceneManager is the host's side: the program that plays the player's
// part registers the scenes and steps the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static string sceneName = "", pendingScene;
        internal static int frameCount;
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static List<MonoBehaviour> awakeLater;
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        [ThreadStatic] static bool constructing;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float resumeAt;
        }

        internal static void Send(MonoBehaviour target, string message)
        {
            string key = target.GetType().FullName + "." + message;
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                for (Type t = target.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            if (method == null) return;
            // Only parameterless methods are found, and their return value is dropped. An
            // IEnumerator Start therefore never runs its body here, whereas Unity runs an
            // IEnumerator Start as a coroutine.
            try { method.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.Log("Exception in " + key + ": " + e.InnerException); }
        }

        /// <summary>Makes a component; its constructor and field initializers run as Unity runs them.</summary>
        internal static Component Construct(Type type)
        {
            constructing = true;
            try { return (Component)Activator.CreateInstance(type, true); }
            finally { constructing = false; }
        }

        /// <summary>As in Unity, the API refuses calls from a component's constructor or field initializers.</summary>
        internal static void RefuseInConstructor(string api)
        {
            // This stub throws InvalidOperationException, whereas Unity throws UnityException for
            // the same call.
            if (constructing) throw new InvalidOperationException(api + " is not allowed to be called from a MonoBehaviour constructor (or instance field initializer), call it in Awake or Start instead.");
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (b.awoken || !b.gameObject.activeInHierarchy) return;
            if (awakeLater != null) { awakeLater.Add(b); return; }
            b.awoken = true;
            Send(b, "Awake");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Advance(r)) routines.Add(r);
            return new Coroutine();
        }

        static bool Advance(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            r.frame = frameCount;
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            if (wait != null) r.resumeAt = Time.time + wait.seconds;
            return true;
        }

        static bool Ready(Routine r)
        {
            WWW www = r.body.Current as WWW;
            // Any yielded value other than WaitForSeconds or WWW resumes on the next frame.
            // Yielding a Coroutine therefore doesn't wait for that coroutine to finish, unlike
            // Unity, which waits for the nested coroutine.
            return r.frame < frameCount && Time.time >= r.resumeAt && (www == null || www.isDone);
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>()
                .Where(b => b.enabled && b.awoken).ToList();
        }

        internal static void Step(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> live = Live().ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started)) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in live.Where(b => !b.destroyed && b.enabled)) Send(b, "Update");
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (Ready(r) && !Advance(r)) routines.Remove(r);
            }
            foreach (MonoBehaviour b in live.Where(b => !b.destroyed && b.enabled)) Send(b, "LateUpdate");
            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            Input.EndFrame();
            if (pendingScene != null) LoadNow();
        }

        internal static void Destroy(Object obj) { if ((object)obj != null) toDestroy.Add(obj); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                if (c is MonoBehaviour b && b.awoken) Send(b, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken)) Send(b, "OnDestroy");
            go.transform.SetParent(null);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            Objects.Remove(go);
        }

        static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in Objects.Where(o => o.transform.parent == null && !o.kept).ToList()) DestroyNow(go);
            sceneName = name;
            Build(Scenes[name]);
        }

        /// <summary>Runs a scene's builder, then wakes its objects once all of them exist, as a scene load does.</summary>
        internal static void Build(Action builder)
        {
            awakeLater = new List<MonoBehaviour>();
            try { builder(); }
            finally
            {
                List<MonoBehaviour> woken = awakeLater;
                awakeLater = null;
                foreach (MonoBehaviour b in woken) Awake(b);
            }
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour b in Live()) Send(b, "OnApplicationQuit");
        }

        internal static void Reset()
        {
            foreach (GameObject go in Objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(go);
            routines.Clear();
            toDestroy.Clear();
            pendingScene = null;
            sceneName = "";
        }

        /// <summary>
        /// Copies an object with its children and components. References that point inside the
        /// original point to the matching part of the copy; events get their own listener lists.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is GameObject) continue;
                for (Type t = pair.Key.GetType(); t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.Name == "children" || f.Name == "parentTransform" || f.DeclaringType == typeof(MonoBehaviour) || f.Name.Contains("<gameObject>")) continue;
                        // Every instance field is copied, private and non-serialized ones
                        // included. Unity's Instantiate copies only serialized fields and leaves
                        // the rest at the values the constructor and field initializers give.
                        object value = f.GetValue(pair.Key);
                        Object mapped;
                        if (value is Object o && map.TryGetValue(o, out mapped)) value = mapped;
                        else if (value is Events.UnityEventBase e) value = e.Copy();
                        f.SetValue(pair.Value, value);
                    }
            }
            foreach (MonoBehaviour b in copy.GetComponentsInChildren<MonoBehaviour>()) Awake(b);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Skip(1))
            {
                Component made = Construct(c.GetType());
                made.gameObject = copy;
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in original.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The host's side of the player: scenes are registered by name with the code that builds their
    /// objects, and frames are stepped one at a time.
    /// </summary>
    public static class SceneManager
    {
        public static void AddScene(string name, Action build) { Engine.Scenes[name] = build; }

        /// <summary>Takes effect at the end of the frame; an unknown name logs an error and changes nothing.</summary>
        public static void LoadScene(string name)
        {
            if (Engine.Scenes.ContainsKey(name)) Engine.pendingScene = name;
            else Debug.Log("Error: scene '" + name + "' couldn't be loaded because it is not registered");
        }

        public static void Step(float deltaTime) { Engine.Step(deltaTime); }

        /// <summary>Destroys every object, kept ones too, and drops coroutines: a fresh player.</summary>
        public static void Reset() { Engine.Reset(); }
    }
}
