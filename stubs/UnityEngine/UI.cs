// Stand-in for Unity (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): UI state and
// events; nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke() { foreach (var l in listeners.ToList()) l(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        /// <summary>
        /// Has no RemoveListener, unlike Unity's UnityEvent&lt;T0&gt;.
        /// </summary>
        public void Invoke(T0 arg) { foreach (var l in listeners.ToList()) l(arg); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 delta;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public sealed class Text : Graphic
    {
        public string text = "";
    }

    public sealed class Image : Graphic { }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public sealed class Button : Selectable
    {
        public sealed class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public sealed class Toggle : Selectable
    {
        public sealed class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on = true;

        /// <summary>Setting a new value invokes onValueChanged with it.</summary>
        public bool isOn
        {
            get => on;
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }

    public sealed class Slider : Selectable
    {
        public float minValue = 0, maxValue = 1;
        float current;
        /// <summary>
        /// Setting the value raises no event, unlike Unity's Slider, whose onValueChanged fires
        /// when the value changes.
        /// </summary>
        public float value { get => current; set => current = System.Math.Clamp(value, minValue, maxValue); }
    }

    /// <summary>A scroll view: a drag on it raises onValueChanged with the drag's delta.</summary>
    public sealed class ScrollRect : Behaviour, IDragHandler
    {
        public sealed class ScrollRectEvent : UnityEvent<Vector2> { }
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        /// <summary>
        /// Passes the raw drag delta, unlike Unity's ScrollRect, whose onValueChanged carries the
        /// normalized scroll position.
        /// </summary>
        public void OnDrag(PointerEventData eventData) => onValueChanged.Invoke(eventData.delta);
    }
}
