// Stand-in for the engine's drawn components: SpriteRenderer and CanvasGroup, plus the UI
// namespace (Graphic, Text, Image, Button) and UnityEngine.Events. Nothing is drawn: the host's
// screen reads their state.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _listeners.Add(call); }
        public void RemoveListener(UnityAction call) { _listeners.Remove(call); }

        public void Invoke()
        {
            foreach (var listener in _listeners.ToArray()) Engine.Guard(() => listener());
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public TextAnchor alignment = TextAnchor.MiddleCenter;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }

        /// <summary>A click does nothing while the button is disabled or not interactable.</summary>
        public bool Click()
        {
            if (!enabled || !interactable || !gameObject.activeInHierarchy) return false;
            onClick.Invoke();
            return true;
        }
    }
}

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Nothing is heard: playing prints the clip's name.</summary>
        public void PlayOneShot(AudioClip clip) { Engine.Print("[sound] " + clip.name); }
    }
}
