// Stand-in for the canvas update Unity runs before rendering: cross-fades step after Update, dirty layouts and meshes are rebuilt after LateUpdate.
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
            Engine.AddReset(() => { dirtyGraphics.Clear(); fades.Clear(); LayoutRebuilder.ResetState(); });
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
            LayoutRebuilder.RebuildDirty();
            foreach (var g in dirtyGraphics.ToArray())
            {
                dirtyGraphics.Remove(g);
                if (Object.Alive(g) && g.isActiveAndEnabled && IsDrawn(g)) Engine.Safe(() => g.Rebuild(CanvasUpdate.PreRender));
            }
        }

        /// <summary>A graphic is drawn when it is active under at least one Canvas and every Canvas above it is enabled.</summary>
        internal static bool IsDrawn(Graphic g)
        {
            if (!Object.Alive(g) || !g.isActiveAndEnabled) return false;
            bool any = false;
            foreach (var c in g.GetComponentsInParent<Canvas>()) { if (!c.enabled) return false; any = true; }
            return any;
        }

        internal static int DepthOf(Graphic g)
        {
            if (!IsDrawn(g)) return -1;
            var root = g.canvas.rootCanvas;
            int i = 0;
            foreach (var x in root.GetComponentsInChildren<Graphic>())
            {
                if (x == g) return i;
                if (IsDrawn(x)) i++;
            }
            return -1;
        }
    }
}
