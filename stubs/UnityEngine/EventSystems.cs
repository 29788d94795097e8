// Stand-in for UnityEngine.EventSystems: selection and handler calls as in Unity; no raycasts and no input processing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public interface IEventSystemHandler { }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);
        public static readonly EventFunction<ISubmitHandler> submitHandler = (h, d) => h.OnSubmit(d);
        public static readonly EventFunction<ISelectHandler> selectHandler = (h, d) => h.OnSelect(d);
        public static readonly EventFunction<IDeselectHandler> deselectHandler = (h, d) => h.OnDeselect(d);

        // Calls the function on every component of target implementing T; Behaviours must be enabled on an active object.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null) return false;
            // Unity skips a target inactive in the hierarchy entirely and logs handler exceptions;
            // here non-Behaviour components are still called and exceptions reach the caller.
            var handlers = target.GetComponents<Component>().Where(c => c is T && (!(c is Behaviour b) || (b.enabled && b.gameObject.activeInHierarchy))).ToList();
            foreach (var h in handlers) functor((T)(object)h, eventData);
            return handlers.Count > 0;
        }
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem last;
        public GameObject firstSelectedGameObject;
        public GameObject currentSelectedGameObject { get; private set; }
        bool selecting;

        // Host-set: whether the pointer is over a UI object (there is no pointer here).
        public bool pointerOverUI;
        public bool IsPointerOverGameObject() => pointerOverUI;

        // The last enabled EventSystem: the one most recently enabled if still enabled, else the last live one.
        public static EventSystem current
        {
            get
            {
                // Unity returns the earliest-enabled system still enabled, and its setter only
                // reorders enabled ones; here the latest enabled or assigned one wins.
                if (last != null && last.enabled && last.gameObject.activeInHierarchy) return last;
                return Engine.Components<EventSystem>().LastOrDefault(e => e.enabled);
            }
            set => last = value;
        }

        protected virtual void OnEnable() { last = this; }

        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            // Unity logs an error for this nested call; here it returns silently.
            if (selecting || selected == currentSelectedGameObject) return;
            selecting = true;
            ExecuteEvents.Execute(currentSelectedGameObject, pointer, ExecuteEvents.deselectHandler);
            currentSelectedGameObject = selected;
            ExecuteEvents.Execute(selected, pointer, ExecuteEvents.selectHandler);
            selecting = false;
        }
    }

    public class BaseInputModule : UIBehaviour { }

    public class StandaloneInputModule : BaseInputModule
    {
        public string horizontalAxis = "Horizontal";
        public string verticalAxis = "Vertical";
    }
}
