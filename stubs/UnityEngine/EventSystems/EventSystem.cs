// Stand-in for UnityEngine.EventSystems.EventSystem, UIBehaviour, ExecuteEvents, the raycaster/input-module bases and StandaloneInputModule; pointer processing lives in EngineHost/Pointer.cs.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() => isActiveAndEnabled;
        protected virtual void OnRectTransformDimensionsChange() { }
        protected virtual void OnCanvasGroupChanged() { }
        public bool IsDestroyed() => this == null;
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
        public abstract Camera eventCamera { get; }
    }

    public abstract class BaseInputModule : UIBehaviour { }
    /// <summary>The mouse/touch and keyboard input module of a UI scene; the pointer itself is processed by EngineHost/Pointer.cs.</summary>
    public class StandaloneInputModule : BaseInputModule { }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();
        static EventSystem currentField;
        /// <summary>The first enabled EventSystem (null if there is none).</summary>
        public static EventSystem current
        {
            // Returns the stored system while it is alive and enabled, and only otherwise the
            // first of the enabled list; Unity's getter always gives the first of its list.
            get { if (Object.Alive(currentField) && currentField.isActiveAndEnabled) return currentField; systems.RemoveAll(s => !Object.Alive(s)); currentField = systems.Count > 0 ? systems[0] : null; return currentField; }
            // Stores any value, null included, unlike Unity, whose setter only moves an
            // EventSystem already in its list to the front.
            set { currentField = value; }
        }
        GameObject selected;
        public GameObject currentSelectedGameObject => Object.Alive(selected) ? selected : null;
        /// <summary>
        /// Keeps the last non-null object selected, while in Unity this obsolete property always
        /// gives null.
        /// </summary>
        public GameObject lastSelectedGameObject { get; private set; }
        [SerializeField] GameObject m_FirstSelected;
        public int pixelDragThreshold { get; set; } = 10;
        public bool alreadySelecting { get; private set; }
        public BaseInputModule currentInputModule { get { foreach (var m in GetComponents<BaseInputModule>()) if (m.isActiveAndEnabled) return m; return null; } }
        protected override void OnEnable()
        {
            if (!systems.Contains(this)) systems.Add(this);
            if (!Object.Alive(currentField) || !currentField.isActiveAndEnabled) currentField = this;
            EngineHost.Host.EnsurePointer();
        }
        protected override void OnDisable()
        {
            systems.Remove(this);
            if (currentField == this) currentField = systems.Count > 0 ? systems[0] : null;
        }
        protected override void Start() { if (m_FirstSelected != null && selected == null) SetSelectedGameObject(m_FirstSelected); }
        internal static void ResetAll() { systems.Clear(); currentField = null; }
        public void SetSelectedGameObject(GameObject go) => SetSelectedGameObject(go, new BaseEventData(this));
        public void SetSelectedGameObject(GameObject go, BaseEventData data)
        {
            if (alreadySelecting) { Debug.LogError("Attempting to select " + go + " while already selecting an object."); return; }
            if (go == currentSelectedGameObject) return;
            alreadySelecting = true;
            try
            {
                ExecuteEvents.Execute(currentSelectedGameObject, data, ExecuteEvents.deselectHandler);
                selected = go;
                if (go != null) lastSelectedGameObject = go;
                ExecuteEvents.Execute(selected, data, ExecuteEvents.selectHandler);
            }
            finally { alreadySelecting = false; }
        }
        public override string ToString() => "EventSystem: selected " + (currentSelectedGameObject != null ? currentSelectedGameObject.name : "none");
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);
        public static bool Execute<T>(GameObject target, BaseEventData data, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (!Object.Alive(target) || !target.activeInHierarchy) return false;
            var handlers = new List<T>();
            foreach (var c in target.GetComponents<Component>())
                if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled)) handlers.Add(h);
            foreach (var h in handlers) EngineHost.Engine.Safe(() => functor(h, data));
            return handlers.Count > 0;
        }
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData data, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var h = GetEventHandler<T>(root);
            if (h != null) Execute(h, data, functor);
            return h;
        }
        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
        {
            if (!Object.Alive(go) || !go.activeInHierarchy) return false;
            foreach (var c in go.GetComponents<Component>()) if (c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)) return true;
            return false;
        }
        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            for (var t = root?.transform; t != null; t = t.parent) if (CanHandleEvent<T>(t.gameObject)) return t.gameObject;
            return null;
        }
        public static EventFunction<IPointerEnterHandler> pointerEnterHandler => (h, d) => h.OnPointerEnter((PointerEventData)d);
        public static EventFunction<IPointerExitHandler> pointerExitHandler => (h, d) => h.OnPointerExit((PointerEventData)d);
        public static EventFunction<IPointerDownHandler> pointerDownHandler => (h, d) => h.OnPointerDown((PointerEventData)d);
        public static EventFunction<IPointerUpHandler> pointerUpHandler => (h, d) => h.OnPointerUp((PointerEventData)d);
        public static EventFunction<IPointerClickHandler> pointerClickHandler => (h, d) => h.OnPointerClick((PointerEventData)d);
        public static EventFunction<IBeginDragHandler> beginDragHandler => (h, d) => h.OnBeginDrag((PointerEventData)d);
        public static EventFunction<IDragHandler> dragHandler => (h, d) => h.OnDrag((PointerEventData)d);
        public static EventFunction<IEndDragHandler> endDragHandler => (h, d) => h.OnEndDrag((PointerEventData)d);
        public static EventFunction<IDropHandler> dropHandler => (h, d) => h.OnDrop((PointerEventData)d);
        public static EventFunction<IScrollHandler> scrollHandler => (h, d) => h.OnScroll((PointerEventData)d);
        public static EventFunction<IInitializePotentialDragHandler> initializePotentialDrag => (h, d) => h.OnInitializePotentialDrag((PointerEventData)d);
        public static EventFunction<ISelectHandler> selectHandler => (h, d) => h.OnSelect(d);
        public static EventFunction<IDeselectHandler> deselectHandler => (h, d) => h.OnDeselect(d);
        public static EventFunction<IUpdateSelectedHandler> updateSelectedHandler => (h, d) => h.OnUpdateSelected(d);
    }
}
