// Stand-in for Unity's UI and event system: events, Text, Image, Button, Toggle, raycasts over
// the drawn graphics and the pointer and submit handlers.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) { listeners.Add(call); }
        public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<Action<T0>> listeners = new List<Action<T0>>();
        public void AddListener(Action<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg) { foreach (Action<T0> a in listeners.ToArray()) a(arg); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;
        public Sprite sprite;
        public Material material = new Material();
    }

    public class Button : Behaviour, IPointerClickHandler, ISubmitHandler
    {
        public UnityEvent onClick = new UnityEvent();
        /// <summary>
        /// The stub invokes onClick on every click or submit, while Unity's Button ignores clicks
        /// other than the left button and does nothing when the button is inactive or not
        /// interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) { onClick.Invoke(); }
        public void OnSubmit(BaseEventData eventData) { onClick.Invoke(); }
    }

    public class Toggle : Behaviour, IPointerClickHandler
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        bool on;

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }

        public void OnPointerClick(PointerEventData eventData) { isOn = !isOn; }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public RaycastResult pointerCurrentRaycast;
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            // In this stub, any enabled Graphic whose transform contains the point is a hit, and
            // the last one found is put first. Unity's raycaster also checks raycastTarget and
            // sorts the hits by depth.
            foreach (UI.Graphic g in Player.FindAll<UI.Graphic>())
                if (g.enabled && g.transform.Contains(eventData.position))
                    raycastResults.Insert(0, new RaycastResult { gameObject = g.gameObject });
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static readonly EventFunction<IPointerDownHandler> pointerDownHandler = (h, d) => h.OnPointerDown((PointerEventData)d);
        public static readonly EventFunction<IPointerUpHandler> pointerUpHandler = (h, d) => h.OnPointerUp((PointerEventData)d);
        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, d) => h.OnPointerClick((PointerEventData)d);
        public static readonly EventFunction<ISubmitHandler> submitHandler = (h, d) => h.OnSubmit(d);

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            bool handled = false;
            foreach (Component c in target.components.ToArray())
            {
                if (c is T handler && (!(c is Behaviour b) || b.enabled) && target.activeInHierarchy)
                {
                    functor(handler, eventData);
                    handled = true;
                }
            }
            return handled;
        }
    }
}
