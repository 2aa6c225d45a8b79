// Stand-in for Unity's UI controls, animation and audio components. Only the members the game's
// scripts call; the scene wires the controls' events, and setting Toggle.isOn or Slider.value to a
// new value fires them, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Copy();
    }

    public class UnityEvent : UnityEventBase
    {
        List<Action> listeners = new List<Action>();
        public void AddListener(Action call) { listeners.Add(call); }
        public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
        internal override UnityEventBase Copy() { return new UnityEvent { listeners = new List<Action>(listeners) }; }
    }

    public class UnityEvent<T> : UnityEventBase
    {
        List<Action<T>> listeners = new List<Action<T>>();
        public void AddListener(Action<T> call) { listeners.Add(call); }
        public void Invoke(T value) { foreach (Action<T> call in listeners.ToArray()) call(value); }
        internal override UnityEventBase Copy() { return new UnityEvent<T> { listeners = new List<Action<T>>(listeners) }; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
        public int fontSize = 14;
        public FontStyle fontStyle;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Toggle : MonoBehaviour
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return on; }
            set { if (on != value) { on = value; onValueChanged.Invoke(value); } }
        }
    }

    public class Slider : MonoBehaviour
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return current; }
            // Nothing clamps the value here, unlike Unity, which keeps it between minValue and
            // maxValue (0 and 1 by default).
            set { if (current != value) { current = value; onValueChanged.Invoke(value); } }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        public MovementType movementType = MovementType.Elastic;
        public float horizontalNormalizedPosition, verticalNormalizedPosition;
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public float scaleFactor = 1;
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1;
        public void SetAlpha(float value) { alpha = value; }
    }

    /// <summary>Has no animation clips: a trigger is only reported.</summary>
    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { Debug.Log("Animation " + name + " on " + gameObject.name); }
    }

    /// <summary>Legacy animation whose clips are blank placeholders, each a quarter second long.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string clip]
        {
            get
            {
                AnimationState state;
                if (!states.TryGetValue(clip, out state)) states[clip] = state = new AnimationState();
                return state;
            }
        }

        /// <summary>
        /// This always returns true here, even for a clip never added, while Unity returns false
        /// when there is no clip to play.
        /// </summary>
        public bool Play(string clip) { this[clip].time = 0; return true; }
        public void Sample() { }
    }

    public class AnimationState
    {
        public float time;
        public bool enabled;
        public float length = 0.25f;
    }

    /// <summary>The game ships no sound clips, so a source plays nothing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() { }
    }
}
