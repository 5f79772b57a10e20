// Stand-in for the canvas update Unity runs before rendering (and UnityEngine.UI.CanvasUpdateRegistry): cross-fades step after Update; queued elements, dirty layouts and meshes are rebuilt after LateUpdate.
using System.Collections.Generic;
using System.Linq;
using EngineHost;

namespace UnityEngine.UI
{
    internal static class CanvasUpdateLoop
    {
        static bool hooked;
        static readonly HashSet<Graphic> dirtyGraphics = new HashSet<Graphic>();
        static readonly HashSet<CanvasRenderer> fades = new HashSet<CanvasRenderer>();

        internal static void Ensure()
        {
            if (hooked) return;
            hooked = true;
            Engine.AddAfterUpdate(StepFades);
            Engine.AddAfterLateUpdate(Run);
            Engine.AddReset(() => { dirtyGraphics.Clear(); fades.Clear(); LayoutRebuilder.ResetState(); CanvasUpdateRegistry.ResetState(); });
        }
        internal static void MarkGraphic(Graphic g) { Ensure(); dirtyGraphics.Add(g); }
        internal static void MarkFade(CanvasRenderer r) { Ensure(); fades.Add(r); }

        static void StepFades()
        {
            foreach (var r in fades.ToArray()) if (!r.StepFade()) fades.Remove(r);
        }

        /// <summary>Layout first (dirty layout roots), then meshes of dirty graphics, as Canvas.willRenderCanvases does.</summary>
        internal static void Run()
        {
            var layout = CanvasUpdateRegistry.Take(CanvasUpdateRegistry.layoutQueue);
            CanvasUpdateRegistry.rebuildingLayout = true;
            try
            {
                Each(layout, e => e.Rebuild(CanvasUpdate.Prelayout));
                LayoutRebuilder.RebuildDirty();
                Each(layout, e => e.Rebuild(CanvasUpdate.Layout));
                Each(layout, e => e.Rebuild(CanvasUpdate.PostLayout));
                Each(layout, e => e.LayoutComplete());
            }
            finally { CanvasUpdateRegistry.rebuildingLayout = false; }
            var graphics = CanvasUpdateRegistry.Take(CanvasUpdateRegistry.graphicQueue);
            CanvasUpdateRegistry.rebuildingGraphics = true;
            try
            {
                foreach (var g in dirtyGraphics.ToArray())
                {
                    dirtyGraphics.Remove(g);
                    if (Object.Alive(g) && g.isActiveAndEnabled && IsDrawn(g)) Engine.Safe(() => g.Rebuild(CanvasUpdate.PreRender));
                }
                Each(graphics, e => e.Rebuild(CanvasUpdate.PreRender));
                Each(graphics, e => e.Rebuild(CanvasUpdate.LatePreRender));
                Each(graphics, e => e.GraphicUpdateComplete());
            }
            finally { CanvasUpdateRegistry.rebuildingGraphics = false; }
        }
        static void Each(List<ICanvasElement> list, System.Action<ICanvasElement> a)
        {
            foreach (var e in list) if (!(e is Object o) || Object.Alive(o)) Engine.Safe(() => a(e));
        }

        /// <summary>A graphic is drawn when it is active under at least one Canvas and every Canvas above it is enabled.</summary>
        internal static bool IsDrawn(Graphic g)
        {
            if (!Object.Alive(g) || !g.isActiveAndEnabled) return false;
            bool any = false;
            foreach (var c in g.GetComponentsInParent<Canvas>()) { if (!c.enabled) return false; any = true; }
            return any;
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>Queues elements for the next canvas update (after LateUpdate): layout elements get Prelayout/Layout/PostLayout, graphic elements PreRender/LatePreRender.</summary>
    public class CanvasUpdateRegistry
    {
        internal static readonly List<ICanvasElement> layoutQueue = new List<ICanvasElement>(), graphicQueue = new List<ICanvasElement>();
        internal static bool rebuildingLayout, rebuildingGraphics;
        internal static List<ICanvasElement> Take(List<ICanvasElement> queue) { var l = queue.ToList(); queue.Clear(); return l; }
        internal static void ResetState() { layoutQueue.Clear(); graphicQueue.Clear(); rebuildingLayout = rebuildingGraphics = false; }
    }
}
