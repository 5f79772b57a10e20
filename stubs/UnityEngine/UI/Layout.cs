// Stand-in for the UnityEngine.UI layout system: ILayoutElement sizes, the LayoutGroup base, ContentSizeFitter and LayoutRebuilder (dirty roots and changed child lists are rebuilt after LateUpdate).
using System;
using System.Collections.Generic;
using System.Linq;
using EngineHost;
using UnityEngine.EventSystems;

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
        public static float GetMinWidth(RectTransform rect) => GetLayoutProperty(rect, e => e.minWidth, 0);
        public static float GetPreferredWidth(RectTransform rect) => Mathf.Max(GetMinWidth(rect), GetLayoutProperty(rect, e => e.preferredWidth, 0));
        public static float GetMinHeight(RectTransform rect) => GetLayoutProperty(rect, e => e.minHeight, 0);
        public static float GetPreferredHeight(RectTransform rect) => Mathf.Max(GetMinHeight(rect), GetLayoutProperty(rect, e => e.preferredHeight, 0));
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
        [NonSerialized] readonly List<RectTransform> children = new List<RectTransform>();
        [NonSerialized] Vector2 totalMin, totalPreferred, totalFlexible;
        [NonSerialized] internal string childKey;

        protected RectTransform rectTransform => transform as RectTransform;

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

        protected void SetDirty() { if (IsActive()) LayoutRebuilder.MarkLayoutForRebuild(rectTransform); }
        protected override void OnEnable() { LayoutRebuilder.groups.Add(this); SetDirty(); }
        protected override void OnDisable() { LayoutRebuilder.groups.Remove(this); LayoutRebuilder.MarkLayoutForRebuild(rectTransform); }
        protected override void OnRectTransformDimensionsChange() => SetDirty();
    }

    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour, ILayoutSelfController
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        [SerializeField] protected FitMode m_HorizontalFit = FitMode.Unconstrained;
        [SerializeField] protected FitMode m_VerticalFit = FitMode.Unconstrained;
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
        /// <summary>
        /// Recurses into every active child. Unity descends only below rects that carry an enabled
        /// layout element or a layout group, so here elements below a group's children are also
        /// recalculated.
        /// </summary>
        static void Calculate(Transform t, Action<ILayoutElement> action)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (Transform ch in t) Calculate(ch, action);
            foreach (var c in t.GetComponents<Component>()) if (c is ILayoutElement e && Enabled(c)) Engine.Safe(() => action(e));
        }
        /// <summary>
        /// Visits the whole active subtree, whereas Unity recurses only below rects that have an
        /// enabled layout controller.
        /// </summary>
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
            // A group's child list changes are found here by comparing the instance IDs of its
            // taking-part children once per pass. Unity marks the group from its
            // transform-children-changed callback instead.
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
