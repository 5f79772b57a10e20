// Stand-in for UnityEngine.UI.Slider and Scrollbar: values clamped (whole numbers / steps), onValueChanged on change, fill and handle rects follow the value, pointer press and drag set it.
using System;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// This stub has no direction property or SetDirection, unlike Unity's Slider, so the direction
    /// is only the serialized field. It also inherits the empty OnMove, so arrow keys do not step
    /// the value as they do in Unity.
    /// </summary>
    public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] RectTransform m_FillRect, m_HandleRect;
        [SerializeField] Direction m_Direction = Direction.LeftToRight;
        [SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
        [SerializeField] bool m_WholeNumbers;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();
        [NonSerialized] Vector2 offset;

        public RectTransform fillRect { get => m_FillRect; set { m_FillRect = value; UpdateVisuals(); } }
        public RectTransform handleRect { get => m_HandleRect; set { m_HandleRect = value; UpdateVisuals(); } }
        public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value, true); UpdateVisuals(); } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value, true); UpdateVisuals(); } }
        public bool wholeNumbers { get => m_WholeNumbers; set { m_WholeNumbers = value; Set(m_Value, true); UpdateVisuals(); } }
        public virtual float value { get => m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; set => Set(value, true); }
        public float normalizedValue
        {
            get => Mathf.Approximately(m_MinValue, m_MaxValue) ? 0 : Mathf.InverseLerp(m_MinValue, m_MaxValue, value);
            set => this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value);
        }
        public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        int Axis => m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft ? 0 : 1;
        bool Reversed => m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom;
        float Clamp(float v) { v = Mathf.Clamp(v, m_MinValue, m_MaxValue); return m_WholeNumbers ? Mathf.Round(v) : v; }
        protected virtual void Set(float input, bool sendCallback)
        {
            float v = Clamp(input);
            if (m_Value == v) return;
            m_Value = v;
            UpdateVisuals();
            if (sendCallback) m_OnValueChanged.Invoke(v);
        }
        protected override void OnEnable() { base.OnEnable(); Set(m_Value, false); UpdateVisuals(); }

        /// <summary>Fill stretches from the start to the value (or sets fillAmount of a Filled image); the handle's anchors sit at the value.</summary>
        void UpdateVisuals()
        {
            float nv = normalizedValue;
            if (m_FillRect != null)
            {
                var min = Vector2.zero; var max = Vector2.one;
                var img = m_FillRect.GetComponent<Image>();
                if (img != null && img.type == Image.Type.Filled) img.fillAmount = nv;
                else if (Reversed) min[Axis] = 1 - nv;
                else max[Axis] = nv;
                m_FillRect.anchorMin = min; m_FillRect.anchorMax = max;
            }
            if (m_HandleRect != null)
            {
                var min = Vector2.zero; var max = Vector2.one;
                min[Axis] = max[Axis] = Reversed ? 1 - nv : nv;
                m_HandleRect.anchorMin = min; m_HandleRect.anchorMax = max;
            }
        }

        RectTransform ClickRect => m_HandleRect != null && m_HandleRect.parent is RectTransform h ? h : m_FillRect != null ? m_FillRect.parent as RectTransform : null;
        bool MayDrag(PointerEventData e) => IsActive() && IsInteractable() && e.button == PointerEventData.InputButton.Left;
        void UpdateDrag(PointerEventData e, Camera cam)
        {
            var area = ClickRect;
            if (area == null || area.rect.size[Axis] <= 0) return;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(area, e.position, cam, out var local)) return;
            local -= area.rect.position;
            float v = Mathf.Clamp01((local - offset)[Axis] / area.rect.size[Axis]);
            normalizedValue = Reversed ? 1 - v : v;
        }
        public override void OnPointerDown(PointerEventData eventData)
        {
            if (!MayDrag(eventData)) return;
            base.OnPointerDown(eventData);
            offset = Vector2.zero;
            var at = eventData.pointerPressRaycast.screenPosition;
            if (m_HandleRect != null && RectTransformUtility.RectangleContainsScreenPoint(m_HandleRect, at, eventData.enterEventCamera))
            {
                if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_HandleRect, at, eventData.pressEventCamera, out var local)) offset = local;
            }
            else UpdateDrag(eventData, eventData.pressEventCamera);
        }
        public virtual void OnDrag(PointerEventData eventData) { if (MayDrag(eventData)) UpdateDrag(eventData, eventData.pressEventCamera); }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) => eventData.useDragThreshold = false;
    }

    /// <summary>
    /// This stub has no public handleRect or numberOfSteps properties, unlike Unity's Scrollbar, so
    /// both are only serialized fields. Its inherited OnMove is empty, whereas Unity's Scrollbar
    /// changes the value on a move along its axis.
    /// </summary>
    public class Scrollbar : Selectable, IBeginDragHandler, IDragHandler, IInitializePotentialDragHandler
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class ScrollEvent : UnityEvent<float> { }

        [SerializeField] RectTransform m_HandleRect;
        [SerializeField] Direction m_Direction = Direction.LeftToRight;
        [SerializeField] float m_Value, m_Size = 0.2f;
        [SerializeField] int m_NumberOfSteps;
        [SerializeField] ScrollEvent m_OnValueChanged = new ScrollEvent();
        [NonSerialized] Vector2 offset;
        [NonSerialized] bool pressedNotDragging;

        public Direction direction { get => m_Direction; set { m_Direction = value; UpdateVisuals(); } }
        public float value
        {
            get { float v = m_Value; if (m_NumberOfSteps > 1) v = Mathf.Round(v * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1); return v; }
            set => Set(value, true);
        }
        public float size { get => m_Size; set { m_Size = Mathf.Clamp01(value); UpdateVisuals(); } }
        public ScrollEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        int Axis => m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft ? 0 : 1;
        bool Reversed => m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom;
        void Set(float input, bool sendCallback)
        {
            float before = value;
            m_Value = Mathf.Clamp01(input);
            if (before == value) return;
            UpdateVisuals();
            if (sendCallback) m_OnValueChanged.Invoke(value);
        }
        protected override void OnEnable() { base.OnEnable(); Set(m_Value, false); UpdateVisuals(); }
        protected override void OnDisable() { pressedNotDragging = false; base.OnDisable(); }

        /// <summary>The handle covers size of the track, placed at value along the rest.</summary>
        void UpdateVisuals()
        {
            if (m_HandleRect == null) return;
            var min = Vector2.zero; var max = Vector2.one;
            float start = Mathf.Clamp01(value) * (1 - m_Size);
            if (Reversed) { min[Axis] = 1 - start - m_Size; max[Axis] = 1 - start; }
            else { min[Axis] = start; max[Axis] = start + m_Size; }
            m_HandleRect.anchorMin = min; m_HandleRect.anchorMax = max;
        }

        RectTransform Track => m_HandleRect != null ? m_HandleRect.parent as RectTransform : null;
        bool MayDrag(PointerEventData e) => IsActive() && IsInteractable() && e.button == PointerEventData.InputButton.Left;
        void UpdateDrag(PointerEventData e)
        {
            var track = Track;
            if (track == null) return;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(track, e.position, e.pressEventCamera, out var local)) return;
            float trackSize = track.rect.size[Axis], free = trackSize * (1 - m_Size);
            if (free <= 0) return;
            float handleStart = (local - offset - track.rect.position)[Axis] - trackSize * m_Size * 0.5f;
            float v = handleStart / free;
            Set(Reversed ? 1 - v : v, true);
        }
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            pressedNotDragging = false;
            if (!MayDrag(eventData) || m_HandleRect == null) return;
            offset = Vector2.zero;
            var at = eventData.pointerPressRaycast.screenPosition;
            if (RectTransformUtility.RectangleContainsScreenPoint(m_HandleRect, at, eventData.enterEventCamera)
                && RectTransformUtility.ScreenPointToLocalPointInRectangle(m_HandleRect, at, eventData.pressEventCamera, out var local))
                offset = local - m_HandleRect.rect.center;
        }
        public virtual void OnDrag(PointerEventData eventData) { if (MayDrag(eventData) && m_HandleRect != null) UpdateDrag(eventData); }
        public override void OnPointerDown(PointerEventData eventData)
        {
            if (!MayDrag(eventData)) return;
            base.OnPointerDown(eventData);
            pressedNotDragging = true;
            StartCoroutine(ClickRepeat(eventData.pointerPressRaycast.screenPosition, eventData.enterEventCamera));
        }
        public override void OnPointerUp(PointerEventData eventData) { pressedNotDragging = false; base.OnPointerUp(eventData); }
        /// <summary>While held outside the handle, the value pages by size toward the pointer each frame.</summary>
        IEnumerator ClickRepeat(Vector2 screen, Camera cam)
        {
            while (pressedNotDragging && m_HandleRect != null)
            {
                // The coroutine ends as soon as the handle covers the press point. Unity's loop
                // keeps running until the pointer is released or a drag starts, and resumes paging
                // if the handle moves away from that point again.
                if (RectTransformUtility.RectangleContainsScreenPoint(m_HandleRect, screen, cam)) yield break;
                if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_HandleRect, screen, cam, out var local))
                {
                    float step = (local[Axis] < m_HandleRect.rect.center[Axis] ? -1 : 1) * m_Size;
                    Set(value + (Reversed ? -step : step), true);
                }
                yield return null;
            }
        }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) => eventData.useDragThreshold = false;
    }
}
