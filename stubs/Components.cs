// Stand-in for the game engine's built-in components, which can't be had here: audio, render
// and layout parts, UI, events and the event system, as far as the project's components call them.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class AudioClip : Object { }

    /// <summary>No speaker here: Play marks the source playing and logs the clip.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// This stub logs the object and clip names and sets isPlaying when a clip is set, unlike
        /// Unity, which plays the sound without logging.
        /// </summary>
        public void Play()
        {
            isPlaying = clip != null;
            Debug.Log(name + " plays " + (clip == null ? "nothing" : clip.name));
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Collider2D : Component { }

    public class RectTransform : Component { }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
    }

    public class InputField : MonoBehaviour
    {
        public string text = string.Empty;
        public bool isFocused { get; private set; }

        public void OnPointerClick(PointerEventData eventData)
        {
            isFocused = true;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; internal set; }
        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable() { current = this; }

        /// <summary>
        /// This stub only stores the selection, whereas Unity also sends deselect and select
        /// events.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            currentSelectedGameObject = selected;
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }
}
