// Stand-in for Unity's scene objects: Object, GameObject, Component, Transform and MonoBehaviour,
// with the lifecycle the engine drives (see Engine.cs). Only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        /// <summary>A component's name is its object's name.</summary>
        public string name
        {
            get { Component c = this as Component; return c != null && c.gameObject != null ? c.gameObject.name : objectName; }
            // Setting a component's name here stores a value that its getter never returns, unlike
            // Unity, where it renames the component's GameObject.
            set { objectName = value; }
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            // This marks the root of the target's hierarchy. Unity instead only takes a root
            // object or a component on one, and warns for any other.
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }

        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = Engine.Clone(go);
            return original is GameObject ? copy : (Object)copy.components[go.components.IndexOf((Component)original)];
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched here, so asking for GameObject gives an empty array,
            // unlike Unity, which returns the active GameObjects.
            return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.Objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy)
                foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>()) Engine.Awake(b);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Engine.Construct(typeof(T));
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour b) Engine.Awake(b);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            T mine = GetComponent<T>();
            return mine != null || transform.parent == null ? mine : transform.parent.gameObject.GetComponentInParent<T>();
        }

        public static GameObject Find(string name) { Engine.RefuseInConstructor("Find"); return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        /// <summary>
        /// worldPositionStays is ignored and position is left as it was. In Unity, false keeps the
        /// local position, so the world position moves with the new parent.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public void Translate(Vector3 translation) { position += translation; }
    }

    /// <summary>Every object's transform is a RectTransform here, as on a UI canvas.</summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 offsetMin, offsetMax;
        public Rect rect;

        /// <summary>Bottom-left, top-left, top-right, bottom-right, from position and rect size.</summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            Vector3 p = position;
            corners[0] = p;
            corners[1] = new Vector3(p.x, p.y + rect.height);
            corners[2] = new Vector3(p.x + rect.width, p.y + rect.height);
            corners[3] = new Vector3(p.x + rect.width, p.y);
        }
    }
}
