// Stand-in for Unity's UI (UnityEngine.UI) and its pointer events (UnityEngine.EventSystems):
// Image, Text, CanvasScaler, CanvasGroup (in UnityEngine, as Unity has it), Toggle, and EventTrigger, the component that the scene
// wires a button's click, press, release, enter and exit to. The host delivers a user's pointer
// event by calling the handler interface that a component implements.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class CanvasGroup : MonoBehaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
    }

    public class Toggle : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>Set by code: no event.</summary>
        public bool isOn { get; set; } = true;
        public event Action<bool> onValueChanged;

        public void OnPointerClick()
        {
            isOn = !isOn;
            onValueChanged?.Invoke(isOn);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler { void OnPointerClick(); }
    public interface IPointerDownHandler { void OnPointerDown(); }
    public interface IPointerUpHandler { void OnPointerUp(); }
    public interface IPointerEnterHandler { void OnPointerEnter(); }
    public interface IPointerExitHandler { void OnPointerExit(); }

    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

    public class EventTrigger : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        readonly Dictionary<EventTriggerType, Action> callbacks = new Dictionary<EventTriggerType, Action>();

        public void Add(EventTriggerType eventID, Action callback) =>
            callbacks[eventID] = callbacks.TryGetValue(eventID, out Action before) ? before + callback : callback;

        void fire(EventTriggerType eventID)
        {
            if (callbacks.TryGetValue(eventID, out Action callback))
                callback();
        }

        public void OnPointerClick() => fire(EventTriggerType.PointerClick);
        public void OnPointerDown() => fire(EventTriggerType.PointerDown);
        public void OnPointerUp() => fire(EventTriggerType.PointerUp);
        public void OnPointerEnter() => fire(EventTriggerType.PointerEnter);
        public void OnPointerExit() => fire(EventTriggerType.PointerExit);
    }
}
