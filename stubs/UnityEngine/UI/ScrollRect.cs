// Stand-in for UnityEngine.UI.ScrollRect: content moved by drag, wheel, scrollbars and normalized position, kept in the viewport (clamped, elastic or free), inertia on the simulated clock, scrollbars sized and shown from content/viewport rects.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity's ScrollRect, this one is neither a layout element nor a layout group, so
    /// LayoutRebuilder never calculates or controls it.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        public enum ScrollbarVisibility { Permanent, AutoHide, AutoHideAndExpandViewport }
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] RectTransform m_Content, m_Viewport;
        [SerializeField] bool m_Horizontal = true, m_Vertical = true, m_Inertia = true;
        [SerializeField] MovementType m_MovementType = MovementType.Elastic;
        [SerializeField] float m_Elasticity = 0.1f, m_DecelerationRate = 0.135f, m_ScrollSensitivity = 1f;
        [SerializeField] Scrollbar m_HorizontalScrollbar, m_VerticalScrollbar;
        [SerializeField] ScrollbarVisibility m_HorizontalScrollbarVisibility, m_VerticalScrollbarVisibility;
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        [NonSerialized] Vector2 pointerStart, contentStart, velocityField, prevPosition;
        [NonSerialized] Rect viewBounds, contentBounds, prevViewBounds, prevContentBounds;
        [NonSerialized] bool dragging, scrolling, updatingScrollbars;

        public RectTransform content { get => m_Content; set => m_Content = value; }
        public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
        public bool horizontal { get => m_Horizontal; set => m_Horizontal = value; }
        public MovementType movementType { get => m_MovementType; set => m_MovementType = value; }
        public float scrollSensitivity { get => m_ScrollSensitivity; set => m_ScrollSensitivity = value; }
        public Scrollbar verticalScrollbar { get => m_VerticalScrollbar; set { Listen(false); m_VerticalScrollbar = value; Listen(true); UpdateScrollbars(Vector2.zero); } }
        public ScrollbarVisibility verticalScrollbarVisibility { get => m_VerticalScrollbarVisibility; set => m_VerticalScrollbarVisibility = value; }
        public ScrollRectEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        protected RectTransform viewRect => m_Viewport != null ? m_Viewport : (RectTransform)transform;
        public Vector2 normalizedPosition { get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); } }
        public float horizontalNormalizedPosition { get => NormalizedPosition(0); set => SetNormalizedPosition(value, 0); }
        public float verticalNormalizedPosition { get => NormalizedPosition(1); set => SetNormalizedPosition(value, 1); }

        void Listen(bool on)
        {
            if (!isActiveAndEnabled) return;
            if (m_HorizontalScrollbar != null) { if (on) m_HorizontalScrollbar.onValueChanged.AddListener(SetHorizontalNormalizedPosition); else m_HorizontalScrollbar.onValueChanged.RemoveListener(SetHorizontalNormalizedPosition); }
            if (m_VerticalScrollbar != null) { if (on) m_VerticalScrollbar.onValueChanged.AddListener(SetVerticalNormalizedPosition); else m_VerticalScrollbar.onValueChanged.RemoveListener(SetVerticalNormalizedPosition); }
        }
        void SetHorizontalNormalizedPosition(float v) { if (!updatingScrollbars) SetNormalizedPosition(v, 0); }
        void SetVerticalNormalizedPosition(float v) { if (!updatingScrollbars) SetNormalizedPosition(v, 1); }

        protected override void OnEnable() { Listen(true); UpdateBounds(); UpdatePrevData(); }
        /// <summary>
        /// Unity's ScrollRect also queues a layout rebuild of its own rect when disabled; this one
        /// does not.
        /// </summary>
        protected override void OnDisable()
        {
            Listen(false);
            dragging = scrolling = false; velocityField = Vector2.zero;
        }
        public override bool IsActive() => base.IsActive() && m_Content != null;

        /// <summary>Viewport rect and content bounds in viewport space; content smaller than the viewport counts as viewport-sized, placed by its pivot.</summary>
        protected void UpdateBounds()
        {
            var view = viewRect;
            viewBounds = view.rect;
            if (m_Content == null) { contentBounds = default; return; }
            var corners = new Vector3[4];
            m_Content.GetWorldCorners(corners);
            Vector2 min = new Vector2(float.MaxValue, float.MaxValue), max = new Vector2(float.MinValue, float.MinValue);
            foreach (var c in corners) { Vector2 p = view.InverseTransformPoint(c); min = Vector2.Min(min, p); max = Vector2.Max(max, p); }
            var b = new Rect(min, max - min);
            for (int a = 0; a < 2; a++)
            {
                float excess = viewBounds.size[a] - b.size[a];
                if (excess <= 0) continue;
                var pos = b.position; var size = b.size;
                pos[a] -= excess * m_Content.pivot[a]; size[a] = viewBounds.size[a];
                b = new Rect(pos, size);
            }
            contentBounds = b;
        }
        /// <summary>How far the content must move (for each scrolling axis) to sit inside the viewport after moving by delta.</summary>
        Vector2 CalculateOffset(Vector2 delta)
        {
            var offset = Vector2.zero;
            if (m_MovementType == MovementType.Unrestricted) return offset;
            for (int a = 0; a < 2; a++)
            {
                if (!(a == 0 ? m_Horizontal : m_Vertical)) continue;
                float min = contentBounds.min[a] + delta[a], max = contentBounds.max[a] + delta[a];
                float towardMin = viewBounds.min[a] - min, towardMax = viewBounds.max[a] - max;
                if (a == 0) { if (towardMin < -0.001f) offset[a] = towardMin; else if (towardMax > 0.001f) offset[a] = towardMax; }
                else { if (towardMax > 0.001f) offset[a] = towardMax; else if (towardMin < -0.001f) offset[a] = towardMin; }
            }
            return offset;
        }
        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            if (!m_Horizontal) position.x = m_Content.anchoredPosition.x;
            if (!m_Vertical) position.y = m_Content.anchoredPosition.y;
            if (position == m_Content.anchoredPosition) return;
            m_Content.anchoredPosition = position;
            UpdateBounds();
        }
        float NormalizedPosition(int a)
        {
            UpdateBounds();
            float hidden = contentBounds.size[a] - viewBounds.size[a];
            if (hidden <= 0.001f) return viewBounds.min[a] > contentBounds.min[a] + 0.001f ? 1 : 0;
            return (viewBounds.min[a] - contentBounds.min[a]) / hidden;
        }
        /// <summary>Moves the content so that value (0 = start, 1 = end) of its hidden part lies before the viewport.</summary>
        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            if (m_Content == null) return;
            // Bounds come from the current rects without first forcing a pending layout rebuild,
            // which Unity does here. A position set right after the content changes therefore uses
            // the old content size.
            UpdateBounds();
            float hidden = contentBounds.size[axis] - viewBounds.size[axis];
            float wantedMin = viewBounds.min[axis] - value * hidden;
            var local = m_Content.localPosition;
            float target = local[axis] + wantedMin - contentBounds.min[axis];
            if (Mathf.Abs(local[axis] - target) > 0.01f)
            {
                local[axis] = target;
                m_Content.localPosition = local;
                var v = velocityField; v[axis] = 0; velocityField = v;
                UpdateBounds();
            }
        }

        public virtual void OnScroll(PointerEventData data)
        {
            if (!IsActive()) return;
            UpdateBounds();
            var delta = data.scrollDelta;
            delta.y *= -1;
            if (m_Vertical && !m_Horizontal) { if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y)) delta.y = delta.x; delta.x = 0; }
            if (m_Horizontal && !m_Vertical) { if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x)) delta.x = delta.y; delta.y = 0; }
            if (data.IsScrolling()) scrolling = true;
            var position = m_Content.anchoredPosition + delta * m_ScrollSensitivity;
            if (m_MovementType == MovementType.Clamped) position += CalculateOffset(position - m_Content.anchoredPosition);
            SetContentAnchoredPosition(position);
            UpdateBounds();
        }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) velocityField = Vector2.zero; }
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
            UpdateBounds();
            RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out pointerStart);
            contentStart = m_Content.anchoredPosition;
            dragging = true;
        }
        public virtual void OnEndDrag(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) dragging = false; }
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out var local)) return;
            UpdateBounds();
            var position = contentStart + (local - pointerStart);
            var offset = CalculateOffset(position - m_Content.anchoredPosition);
            position += offset;
            if (m_MovementType == MovementType.Elastic)
                for (int a = 0; a < 2; a++) if (offset[a] != 0) position[a] -= RubberDelta(offset[a], viewBounds.size[a]);
            SetContentAnchoredPosition(position);
        }
        /// <summary>Overstretch shown when pulled past the edge: grows ever slower, never beyond the viewport size.</summary>
        static float RubberDelta(float over, float viewSize) => (1 - 1 / (Mathf.Abs(over) * 0.55f / viewSize + 1)) * viewSize * Mathf.Sign(over);
        /// <summary>Critically damped approach of target (a spring with no overshoot).</summary>
        static float Spring(float current, float target, ref float speed, float smoothTime, float dt)
        {
            float omega = 2f / Mathf.Max(0.0001f, smoothTime), x = omega * dt;
            float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = current - target, temp = (speed + omega * change) * dt;
            speed = (speed - omega * temp) * decay;
            float result = target + (change + temp) * decay;
            if ((target > current) == (result > target)) { result = target; speed = 0; }
            return result;
        }

        protected virtual void LateUpdate()
        {
            if (m_Content == null) return;
            // No layout rebuild is forced before the bounds are read, unlike Unity's LateUpdate.
            UpdateBounds();
            float dt = Time.unscaledDeltaTime;
            var offset = CalculateOffset(Vector2.zero);
            if (dt > 0)
            {
                if (!dragging && (offset != Vector2.zero || velocityField != Vector2.zero))
                {
                    var position = m_Content.anchoredPosition;
                    for (int a = 0; a < 2; a++)
                    {
                        float v = velocityField[a];
                        if (m_MovementType == MovementType.Elastic && offset[a] != 0)
                        {
                            position[a] = Spring(position[a], position[a] + offset[a], ref v, m_Elasticity * (scrolling ? 3 : 1), dt);
                            if (Mathf.Abs(v) < 1) v = 0;
                        }
                        else if (m_Inertia)
                        {
                            v *= Mathf.Pow(m_DecelerationRate, dt);
                            if (Mathf.Abs(v) < 1) v = 0;
                            position[a] += v * dt;
                        }
                        else v = 0;
                        var vel = velocityField; vel[a] = v; velocityField = vel;
                    }
                    if (m_MovementType == MovementType.Clamped) position += CalculateOffset(position - m_Content.anchoredPosition);
                    SetContentAnchoredPosition(position);
                }
                if (dragging && m_Inertia) velocityField = Vector2.Lerp(velocityField, (m_Content.anchoredPosition - prevPosition) / dt, dt * 10);
            }
            if (viewBounds.position != prevViewBounds.position || viewBounds.size != prevViewBounds.size || contentBounds.position != prevContentBounds.position
                || contentBounds.size != prevContentBounds.size || m_Content.anchoredPosition != prevPosition)
            {
                UpdateScrollbars(offset);
                m_OnValueChanged.Invoke(normalizedPosition);
                UpdatePrevData();
            }
            UpdateScrollbarVisibility();
            scrolling = false;
        }
        void UpdatePrevData()
        {
            prevPosition = m_Content != null ? m_Content.anchoredPosition : Vector2.zero;
            prevViewBounds = viewBounds; prevContentBounds = contentBounds;
        }
        /// <summary>Scrollbar size = visible share of the content, value = normalized position.</summary>
        void UpdateScrollbars(Vector2 offset)
        {
            if (m_Content == null) return;
            UpdateBounds();
            updatingScrollbars = true;
            try
            {
                if (m_HorizontalScrollbar != null)
                {
                    m_HorizontalScrollbar.size = contentBounds.size.x > 0 ? Mathf.Clamp01((viewBounds.size.x - Mathf.Abs(offset.x)) / contentBounds.size.x) : 1;
                    m_HorizontalScrollbar.value = horizontalNormalizedPosition;
                }
                if (m_VerticalScrollbar != null)
                {
                    m_VerticalScrollbar.size = contentBounds.size.y > 0 ? Mathf.Clamp01((viewBounds.size.y - Mathf.Abs(offset.y)) / contentBounds.size.y) : 1;
                    m_VerticalScrollbar.value = verticalNormalizedPosition;
                }
            }
            finally { updatingScrollbars = false; }
        }
        void UpdateScrollbarVisibility()
        {
            Show(m_HorizontalScrollbar, m_HorizontalScrollbarVisibility, m_Horizontal, contentBounds.size.x > viewBounds.size.x + 0.01f);
            Show(m_VerticalScrollbar, m_VerticalScrollbarVisibility, m_Vertical, contentBounds.size.y > viewBounds.size.y + 0.01f);
        }
        /// <summary>A permanent scrollbar shows while its axis scrolls; an auto-hiding one only while the content overflows.</summary>
        static void Show(Scrollbar bar, ScrollbarVisibility mode, bool axisOn, bool needed)
        {
            if (bar == null) return;
            // AutoHideAndExpandViewport behaves like AutoHide here, whereas Unity also widens the
            // viewport into the hidden scrollbar's space.
            bool on = mode == ScrollbarVisibility.Permanent ? axisOn : needed;
            if (bar.gameObject.activeSelf != on) bar.gameObject.SetActive(on);
        }
    }
}
