// Stand-in for UnityEngine.Events and UnityEngine.UI: events hold runtime listeners; widgets keep their values and raise their events; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (var c in calls.ToArray()) c(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public struct Navigation
    {
        public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
        public Mode mode { get; set; }
        public Selectable selectOnUp { get; set; }
        public Selectable selectOnDown { get; set; }
        public Selectable selectOnLeft { get; set; }
        public Selectable selectOnRight { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Navigation navigation = new Navigation { mode = Navigation.Mode.Automatic };
        public Graphic targetGraphic;
        // Without a wired target graphic, the Graphic on the same object stands in (as the editor wires it).
        public Image image { get => (targetGraphic != null ? targetGraphic : GetComponent<Graphic>()) as Image; set => targetGraphic = value; }
        public virtual void Select() { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject); }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        void Press() { if (enabled && gameObject.activeInHierarchy && interactable) onClick.Invoke(); }
        /// <summary>
        /// eventData is ignored, so any pointer button presses here, while Unity's Button acts only
        /// on a left click; the interactable check also skips parent CanvasGroups, which Unity's
        /// check heeds.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { Press(); }
        public virtual void OnSubmit(BaseEventData eventData) { Press(); }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        internal readonly List<Toggle> toggles = new List<Toggle>();
        internal void NotifyToggleOn(Toggle on) { foreach (var t in toggles.ToArray()) if (t != on) t.isOn = false; }
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;
        ToggleGroup toggleGroup;
        public ToggleGroup group
        {
            get => toggleGroup;
            set { toggleGroup?.toggles.Remove(this); toggleGroup = value; toggleGroup?.toggles.Add(this); if (on) toggleGroup?.NotifyToggleOn(this); }
        }
        // Raises onValueChanged when the value changes; turning on switches the group's others off.
        public bool isOn
        {
            get => on;
            // Setting false here can leave a group with no toggle on even when allowSwitchOff is
            // false; in Unity the setter keeps that last toggle on.
            set
            {
                if (on == value) return;
                on = value;
                if (on) toggleGroup?.NotifyToggleOn(this);
                onValueChanged.Invoke(on);
            }
        }
        void Press()
        {
            if (!enabled || !gameObject.activeInHierarchy || !interactable) return;
            if (on && toggleGroup != null && !toggleGroup.allowSwitchOff) return;
            isOn = !on;
        }
        public virtual void OnPointerClick(PointerEventData eventData) { Press(); }
        public virtual void OnSubmit(BaseEventData eventData) { Press(); }
    }

    /// <summary>
    /// This stub has no drag or pointer handlers, unlike Unity's Slider, so the value changes only
    /// when code sets it.
    /// </summary>
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        float min, max = 1f, val;
        bool whole;
        public float minValue { get => min; set { min = value; Set(val); } }
        public float maxValue { get => max; set { max = value; Set(val); } }
        public bool wholeNumbers { get => whole; set { whole = value; Set(val); } }
        // Clamped to minValue..maxValue (rounded when wholeNumbers); raises onValueChanged when it changes.
        public float value { get => val; set => Set(value); }
        void Set(float v)
        {
            v = Mathf.Clamp(v, min, max);
            if (whole) v = Mathf.Round(v);
            if (v == val) return;
            val = v;
            onValueChanged.Invoke(v);
        }
    }
}
