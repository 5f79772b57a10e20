// Stand-in for the UnityEngine.UI layout system: ILayoutElement sizes, Horizontal/Vertical/Grid layout groups, LayoutElement, ContentSizeFitter and LayoutRebuilder (dirty roots and changed child lists are rebuilt after LateUpdate).
using System;
using System.Collections.Generic;
using System.Linq;
using EngineHost;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    [Serializable]
    public class RectOffset
    {
        [SerializeField] int m_Left, m_Right, m_Top, m_Bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { m_Left = left; m_Right = right; m_Top = top; m_Bottom = bottom; }
        public int left { get => m_Left; set => m_Left = value; }
        public int right { get => m_Right; set => m_Right = value; }
        public int top { get => m_Top; set => m_Top = value; }
        public int bottom { get => m_Bottom; set => m_Bottom = value; }
        public int horizontal => m_Left + m_Right;
        public int vertical => m_Top + m_Bottom;
        public override string ToString() => $"RectOffset (l:{left} r:{right} t:{top} b:{bottom})";
    }
}

namespace UnityEngine.UI
{
    public interface ILayoutElement
    {
        void CalculateLayoutInputHorizontal();
        void CalculateLayoutInputVertical();
        float minWidth { get; }
        float preferredWidth { get; }
        float flexibleWidth { get; }
        float minHeight { get; }
        float preferredHeight { get; }
        float flexibleHeight { get; }
        int layoutPriority { get; }
    }
    public interface ILayoutController { void SetLayoutHorizontal(); void SetLayoutVertical(); }
    public interface ILayoutGroup : ILayoutController { }
    public interface ILayoutSelfController : ILayoutController { }
    public interface ILayoutIgnorer { bool ignoreLayout { get; } }

    public static class LayoutUtility
    {
        public static float GetMinSize(RectTransform rect, int axis) => axis == 0 ? GetMinWidth(rect) : GetMinHeight(rect);
        public static float GetPreferredSize(RectTransform rect, int axis) => axis == 0 ? GetPreferredWidth(rect) : GetPreferredHeight(rect);
        public static float GetFlexibleSize(RectTransform rect, int axis) => axis == 0 ? GetFlexibleWidth(rect) : GetFlexibleHeight(rect);
        public static float GetMinWidth(RectTransform rect) => GetLayoutProperty(rect, e => e.minWidth, 0);
        public static float GetPreferredWidth(RectTransform rect) => Mathf.Max(GetMinWidth(rect), GetLayoutProperty(rect, e => e.preferredWidth, 0));
        public static float GetFlexibleWidth(RectTransform rect) => GetLayoutProperty(rect, e => e.flexibleWidth, 0);
        public static float GetMinHeight(RectTransform rect) => GetLayoutProperty(rect, e => e.minHeight, 0);
        public static float GetPreferredHeight(RectTransform rect) => Mathf.Max(GetMinHeight(rect), GetLayoutProperty(rect, e => e.preferredHeight, 0));
        public static float GetFlexibleHeight(RectTransform rect) => GetLayoutProperty(rect, e => e.flexibleHeight, 0);
        public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue) => GetLayoutProperty(rect, property, defaultValue, out _);
        /// <summary>The value from the enabled layout elements on rect: highest priority wins, the largest value among equals; negative values mean "not set".</summary>
        public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue, out ILayoutElement source)
        {
            source = null;
            if (rect == null) return 0;
            float best = defaultValue; int bestPriority = int.MinValue;
            foreach (var c in rect.GetComponents<Component>())
            {
                if (!(c is ILayoutElement e) || (c is Behaviour b && !b.isActiveAndEnabled)) continue;
                int p = e.layoutPriority;
                if (p < bestPriority) continue;
                float v = property(e);
                if (v < 0) continue;
                if (p > bestPriority || v > best) { best = v; bestPriority = p; source = e; }
            }
            return best;
        }
    }

    [DisallowMultipleComponent, RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();
        [SerializeField] protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;
        [NonSerialized] readonly List<RectTransform> children = new List<RectTransform>();
        [NonSerialized] Vector2 totalMin, totalPreferred, totalFlexible;
        [NonSerialized] internal string childKey;

        public RectOffset padding { get => m_Padding; set => SetProperty(ref m_Padding, value); }
        public TextAnchor childAlignment { get => m_ChildAlignment; set => SetProperty(ref m_ChildAlignment, value); }
        protected RectTransform rectTransform => transform as RectTransform;
        protected List<RectTransform> rectChildren => children;

        /// <summary>The children that take part: active, not ignoring layout.</summary>
        internal List<RectTransform> CollectChildren()
        {
            var list = new List<RectTransform>();
            foreach (Transform t in transform)
            {
                if (!(t is RectTransform rt) || !t.gameObject.activeInHierarchy) continue;
                bool ignore = t.GetComponents<Component>().Any(c => c is ILayoutIgnorer i && (!(c is Behaviour b) || b.isActiveAndEnabled) && i.ignoreLayout);
                if (!ignore) list.Add(rt);
            }
            return list;
        }
        public virtual void CalculateLayoutInputHorizontal() { children.Clear(); children.AddRange(CollectChildren()); }
        public abstract void CalculateLayoutInputVertical();
        public abstract void SetLayoutHorizontal();
        public abstract void SetLayoutVertical();
        public virtual float minWidth => totalMin.x;
        public virtual float preferredWidth => totalPreferred.x;
        public virtual float flexibleWidth => totalFlexible.x;
        public virtual float minHeight => totalMin.y;
        public virtual float preferredHeight => totalPreferred.y;
        public virtual float flexibleHeight => totalFlexible.y;
        public virtual int layoutPriority => 0;

        protected float GetTotalMinSize(int axis) => totalMin[axis];
        protected float GetTotalPreferredSize(int axis) => totalPreferred[axis];
        protected float GetTotalFlexibleSize(int axis) => totalFlexible[axis];
        protected void SetLayoutInputForAxis(float min, float preferred, float flexible, int axis) { totalMin[axis] = min; totalPreferred[axis] = preferred; totalFlexible[axis] = flexible; }
        protected float Padding(int axis) => axis == 0 ? m_Padding.horizontal : m_Padding.vertical;
        protected float GetAlignmentOnAxis(int axis) => axis == 0 ? ((int)m_ChildAlignment % 3) * 0.5f : ((int)m_ChildAlignment / 3) * 0.5f;
        /// <summary>Where content of the given size starts (from the left / top), after padding and alignment of the leftover space.</summary>
        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
        {
            float leftover = rectTransform.rect.size[axis] - (requiredSpaceWithoutPadding + Padding(axis));
            return (axis == 0 ? m_Padding.left : m_Padding.top) + leftover * GetAlignmentOnAxis(axis);
        }
        /// <summary>Places a child at pos (from the parent's left / top edge), anchored top-left; sets its size when given.</summary>
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size = -1)
        {
            if (rect == null) return;
            if (size < 0) size = rect.sizeDelta[axis];
            var min = rect.anchorMin; var max = rect.anchorMax;
            min[axis] = max[axis] = axis == 0 ? 0 : 1;
            rect.anchorMin = min; rect.anchorMax = max;
            var sd = rect.sizeDelta; sd[axis] = size; rect.sizeDelta = sd;
            var ap = rect.anchoredPosition;
            ap[axis] = axis == 0 ? pos + size * rect.pivot.x : -pos - size * (1 - rect.pivot.y);
            rect.anchoredPosition = ap;
        }
        protected void SetProperty<T>(ref T current, T value)
        {
            if (EqualityComparer<T>.Default.Equals(current, value)) return;
            current = value; SetDirty();
        }
        protected void SetDirty() { if (IsActive()) LayoutRebuilder.MarkLayoutForRebuild(rectTransform); }
        protected override void OnEnable() { LayoutRebuilder.groups.Add(this); SetDirty(); }
        protected override void OnDisable() { LayoutRebuilder.groups.Remove(this); LayoutRebuilder.MarkLayoutForRebuild(rectTransform); }
        protected override void OnRectTransformDimensionsChange() => SetDirty();
        protected virtual void OnTransformChildrenChanged() => SetDirty();
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] protected float m_Spacing;
        [SerializeField] protected bool m_ChildForceExpandWidth = true, m_ChildForceExpandHeight = true;
        [SerializeField] protected bool m_ChildControlWidth = true, m_ChildControlHeight = true;
        [SerializeField] protected bool m_ChildScaleWidth, m_ChildScaleHeight, m_ReverseArrangement;
        public float spacing { get => m_Spacing; set => SetProperty(ref m_Spacing, value); }
        public bool childForceExpandWidth { get => m_ChildForceExpandWidth; set => SetProperty(ref m_ChildForceExpandWidth, value); }
        public bool childForceExpandHeight { get => m_ChildForceExpandHeight; set => SetProperty(ref m_ChildForceExpandHeight, value); }
        public bool childControlWidth { get => m_ChildControlWidth; set => SetProperty(ref m_ChildControlWidth, value); }
        public bool childControlHeight { get => m_ChildControlHeight; set => SetProperty(ref m_ChildControlHeight, value); }
        public bool childScaleWidth { get => m_ChildScaleWidth; set => SetProperty(ref m_ChildScaleWidth, value); }
        public bool childScaleHeight { get => m_ChildScaleHeight; set => SetProperty(ref m_ChildScaleHeight, value); }
        public bool reverseArrangement { get => m_ReverseArrangement; set => SetProperty(ref m_ReverseArrangement, value); }

        bool Controls(int axis) => axis == 0 ? m_ChildControlWidth : m_ChildControlHeight;
        bool Expands(int axis) => axis == 0 ? m_ChildForceExpandWidth : m_ChildForceExpandHeight;
        float Scale(RectTransform c, int axis) => (axis == 0 ? m_ChildScaleWidth : m_ChildScaleHeight) ? c.localScale[axis] : 1f;
        void ChildSizes(RectTransform c, int axis, out float min, out float preferred, out float flexible)
        {
            if (Controls(axis)) { min = LayoutUtility.GetMinSize(c, axis); preferred = LayoutUtility.GetPreferredSize(c, axis); flexible = LayoutUtility.GetFlexibleSize(c, axis); }
            else { min = preferred = c.sizeDelta[axis]; flexible = 0; }
            if (Expands(axis)) flexible = Mathf.Max(flexible, 1);
        }
        IEnumerable<RectTransform> Ordered => m_ReverseArrangement ? rectChildren.AsEnumerable().Reverse() : rectChildren;

        /// <summary>Sums child sizes along the stacking axis (plus spacing), takes the largest across it; padding added.</summary>
        protected void CalcAlongAxis(int axis, bool isVertical)
        {
            bool across = isVertical != (axis == 1);
            float pad = Padding(axis), min = 0, pref = 0, flex = 0;
            foreach (var c in rectChildren)
            {
                ChildSizes(c, axis, out var cmin, out var cpref, out var cflex);
                float s = Scale(c, axis); cmin *= s; cpref *= s; cflex *= s;
                if (across) { min = Mathf.Max(min, cmin); pref = Mathf.Max(pref, cpref); flex = Mathf.Max(flex, cflex); }
                else { min += cmin; pref += cpref; flex += cflex; }
            }
            if (!across && rectChildren.Count > 1) { min += m_Spacing * (rectChildren.Count - 1); pref += m_Spacing * (rectChildren.Count - 1); }
            SetLayoutInputForAxis(min + pad, Mathf.Max(min, pref) + pad, flex, axis);
        }

        /// <summary>Places children: across the stacking axis each fills (or aligns in) the inner size; along it they are stacked, shrunk toward min or grown by flexible share.</summary>
        protected void SetChildrenAlongAxis(int axis, bool isVertical)
        {
            float size = rectTransform.rect.size[axis];
            bool across = isVertical != (axis == 1);
            float align = GetAlignmentOnAxis(axis);
            if (across)
            {
                float inner = size - Padding(axis);
                foreach (var c in rectChildren)
                {
                    ChildSizes(c, axis, out var min, out var pref, out var flex);
                    float s = Scale(c, axis);
                    float space = Mathf.Clamp(inner, min, flex > 0 ? size : pref);
                    float start = GetStartOffset(axis, space * s);
                    if (Controls(axis)) SetChildAlongAxis(c, axis, start, space);
                    else SetChildAlongAxis(c, axis, start + (space - c.sizeDelta[axis]) * align * s);
                }
                return;
            }
            float totalMin = GetTotalMinSize(axis), totalPref = GetTotalPreferredSize(axis), totalFlex = GetTotalFlexibleSize(axis);
            float pos = axis == 0 ? m_Padding.left : m_Padding.top;
            float flexUnit = 0;
            if (size > totalPref)
            {
                if (totalFlex == 0) pos = GetStartOffset(axis, totalPref - Padding(axis));
                else flexUnit = (size - totalPref) / totalFlex;
            }
            float towardPreferred = totalMin == totalPref ? 0 : Mathf.Clamp01((size - totalMin) / (totalPref - totalMin));
            foreach (var c in Ordered)
            {
                ChildSizes(c, axis, out var min, out var pref, out var flex);
                float s = Scale(c, axis);
                float childSize = Mathf.Lerp(min, pref, towardPreferred) + flex * flexUnit;
                if (Controls(axis)) SetChildAlongAxis(c, axis, pos, childSize);
                else SetChildAlongAxis(c, axis, pos + (childSize - c.sizeDelta[axis]) * align);
                pos += childSize * s + m_Spacing;
            }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public override void CalculateLayoutInputHorizontal() { base.CalculateLayoutInputHorizontal(); CalcAlongAxis(0, false); }
        public override void CalculateLayoutInputVertical() => CalcAlongAxis(1, false);
        public override void SetLayoutHorizontal() => SetChildrenAlongAxis(0, false);
        public override void SetLayoutVertical() => SetChildrenAlongAxis(1, false);
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public override void CalculateLayoutInputHorizontal() { base.CalculateLayoutInputHorizontal(); CalcAlongAxis(0, true); }
        public override void CalculateLayoutInputVertical() => CalcAlongAxis(1, true);
        public override void SetLayoutHorizontal() => SetChildrenAlongAxis(0, true);
        public override void SetLayoutVertical() => SetChildrenAlongAxis(1, true);
    }

    [RequireComponent(typeof(RectTransform))]
    public class LayoutElement : UIBehaviour, ILayoutElement, ILayoutIgnorer
    {
        [SerializeField] bool m_IgnoreLayout;
        [SerializeField] float m_MinWidth = -1, m_MinHeight = -1, m_PreferredWidth = -1, m_PreferredHeight = -1, m_FlexibleWidth = -1, m_FlexibleHeight = -1;
        [SerializeField] int m_LayoutPriority = 1;
        public virtual bool ignoreLayout { get => m_IgnoreLayout; set { m_IgnoreLayout = value; SetDirty(); } }
        public virtual float minWidth { get => m_MinWidth; set { m_MinWidth = value; SetDirty(); } }
        public virtual float minHeight { get => m_MinHeight; set { m_MinHeight = value; SetDirty(); } }
        public virtual float preferredWidth { get => m_PreferredWidth; set { m_PreferredWidth = value; SetDirty(); } }
        public virtual float preferredHeight { get => m_PreferredHeight; set { m_PreferredHeight = value; SetDirty(); } }
        public virtual float flexibleWidth { get => m_FlexibleWidth; set { m_FlexibleWidth = value; SetDirty(); } }
        public virtual float flexibleHeight { get => m_FlexibleHeight; set { m_FlexibleHeight = value; SetDirty(); } }
        public virtual int layoutPriority { get => m_LayoutPriority; set { m_LayoutPriority = value; SetDirty(); } }
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        void SetDirty() { if (IsActive()) LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform); }
        protected override void OnEnable() => SetDirty();
        protected override void OnDisable() => LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform);
    }

    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour, ILayoutSelfController
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        [SerializeField] protected FitMode m_HorizontalFit = FitMode.Unconstrained;
        [SerializeField] protected FitMode m_VerticalFit = FitMode.Unconstrained;
        public FitMode horizontalFit { get => m_HorizontalFit; set { m_HorizontalFit = value; SetDirty(); } }
        public FitMode verticalFit { get => m_VerticalFit; set { m_VerticalFit = value; SetDirty(); } }
        public virtual void SetLayoutHorizontal() => Fit(0);
        public virtual void SetLayoutVertical() => Fit(1);
        /// <summary>Sizes the rect to its own min or preferred size (from its layout elements) on that axis.</summary>
        void Fit(int axis)
        {
            var mode = axis == 0 ? m_HorizontalFit : m_VerticalFit;
            if (mode == FitMode.Unconstrained) return;
            var rt = (RectTransform)transform;
            rt.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, mode == FitMode.MinSize ? LayoutUtility.GetMinSize(rt, axis) : LayoutUtility.GetPreferredSize(rt, axis));
        }
        protected void SetDirty() { if (IsActive()) LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform); }
        protected override void OnEnable() => SetDirty();
        protected override void OnDisable() => LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform);
        protected override void OnRectTransformDimensionsChange() => SetDirty();
    }

    public class LayoutRebuilder
    {
        static readonly HashSet<RectTransform> dirty = new HashSet<RectTransform>();
        internal static readonly HashSet<LayoutGroup> groups = new HashSet<LayoutGroup>();
        static bool rebuilding;

        static bool Enabled(Component c) => !(c is Behaviour b) || b.isActiveAndEnabled;
        static bool HasController(Transform t) => t != null && t.GetComponents<Component>().Any(c => c is ILayoutController && Enabled(c));
        static bool HasGroup(Transform t) => t != null && t.GetComponents<Component>().Any(c => c is ILayoutGroup && Enabled(c));

        /// <summary>Queues the layout root of rect (the topmost of the layout groups enclosing it) for a rebuild after LateUpdate.</summary>
        public static void MarkLayoutForRebuild(RectTransform rect)
        {
            if (rebuilding || rect == null || !Object.Alive(rect) || rect.gameObject == null) return;
            RectTransform root = HasController(rect) ? rect : null;
            for (var p = rect.parent as RectTransform; p != null && HasGroup(p); p = p.parent as RectTransform) root = p;
            if (root == null) return;
            UI.CanvasUpdateLoop.Ensure();
            dirty.Add(root);
        }

        /// <summary>Runs the layout of the subtree now: sizes bottom-up, then placement top-down, horizontal before vertical.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null || !Object.Alive(layoutRoot)) return;
            bool was = rebuilding; rebuilding = true;
            try
            {
                Calculate(layoutRoot, e => e.CalculateLayoutInputHorizontal());
                Control(layoutRoot, c => c.SetLayoutHorizontal());
                Calculate(layoutRoot, e => e.CalculateLayoutInputVertical());
                Control(layoutRoot, c => c.SetLayoutVertical());
            }
            finally { rebuilding = was; }
            dirty.Remove(layoutRoot);
        }
        static void Calculate(Transform t, Action<ILayoutElement> action)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (Transform ch in t) Calculate(ch, action);
            foreach (var c in t.GetComponents<Component>()) if (c is ILayoutElement e && Enabled(c)) Engine.Safe(() => action(e));
        }
        static void Control(Transform t, Action<ILayoutController> action)
        {
            if (!t.gameObject.activeInHierarchy) return;
            var comps = t.GetComponents<Component>().Where(c => c is ILayoutController && Enabled(c)).ToList();
            foreach (var c in comps) if (c is ILayoutSelfController) Engine.Safe(() => action((ILayoutController)c));
            foreach (var c in comps) if (!(c is ILayoutSelfController)) Engine.Safe(() => action((ILayoutController)c));
            foreach (Transform ch in t) Control(ch, action);
        }

        internal static void RebuildDirty()
        {
            foreach (var g in groups.ToArray())
            {
                if (!Object.Alive(g) || !g.isActiveAndEnabled) continue;
                var key = string.Join(",", g.CollectChildren().Select(c => c.GetInstanceID()));
                if (key != g.childKey) { g.childKey = key; MarkLayoutForRebuild(g.transform as RectTransform); }
            }
            foreach (var rt in dirty.ToArray())
            {
                if (!Object.Alive(rt) || !rt.gameObject.activeInHierarchy) { dirty.Remove(rt); continue; }
                if (rt.parent != null && dirty.Any(o => o != rt && rt.IsChildOf(o))) { dirty.Remove(rt); continue; }
                ForceRebuildLayoutImmediate(rt);
            }
            dirty.Clear();
        }
        internal static void ResetState() { dirty.Clear(); groups.Clear(); rebuilding = false; }
    }
}
