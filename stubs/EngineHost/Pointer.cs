// Stand-in host API for pointer input: UI raycasts over Graphics (GraphicRaycaster rules) and the mouse processing of Unity's input module (enter/exit, down/up/click, drag/drop, scroll), called directly or polled each frame from Input.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace EngineHost
{
    public static partial class Host
    {
        static bool pointerHooked, pointerKnown, scrollSent;
        static Vector2 pointerPos;
        static readonly PointerEventData[] pointerData = new PointerEventData[3];
        static readonly bool[] pointerPressed = new bool[3];
        static GameObject hoverTarget;
        static readonly List<GameObject> hovered = new List<GameObject>();

        internal static void EnsurePointer()
        {
            if (pointerHooked) return;
            pointerHooked = true;
            Engine.AddBeforeUpdate(PollPointer);
            Engine.AddReset(ResetPointer);
        }
        static void ResetPointer()
        {
            for (int i = 0; i < 3; i++) { pointerData[i] = null; pointerPressed[i] = false; }
            hoverTarget = null; hovered.Clear(); pointerPos = Vector2.zero; pointerKnown = scrollSent = false;
            EventSystem.ResetAll();
        }

        // ---------- raycast ----------

        /// <summary>Every UI Graphic under a screen point that takes raycasts, topmost first (overlay above camera canvases, higher canvas sorting order above lower, later in hierarchy above earlier); none off the screen.</summary>
        public static List<RaycastResult> RaycastUI(Vector2 screen)
        {
            if (screen.x < 0 || screen.y < 0 || screen.x > Screen.width || screen.y > Screen.height) return new List<RaycastResult>();
            var hits = new List<Hit>();
            int index = 0;
            var scenes = new List<SceneData>(SceneManager.loaded) { SceneManager.DontDestroyScene };
            foreach (var scene in scenes)
                foreach (var root in scene.roots.ToArray())
                    if (Object.Alive(root)) Walk(root.transform, default, screen, hits, ref index);
            hits.Sort((a, b) =>
            {
                if (a.overlay != b.overlay) return a.overlay ? -1 : 1;
                if (a.camDepth != b.camDepth) return b.camDepth.CompareTo(a.camDepth);
                if (a.r.sortingOrder != b.r.sortingOrder) return b.r.sortingOrder.CompareTo(a.r.sortingOrder);
                if (!a.overlay && a.root != b.root && a.r.distance != b.r.distance) return a.r.distance.CompareTo(b.r.distance);
                return b.index.CompareTo(a.index);
            });
            var list = new List<RaycastResult>();
            foreach (var h in hits) { var r = h.r; r.index = list.Count; list.Add(r); }
            return list;
        }

        struct Hit { public RaycastResult r; public bool overlay; public float camDepth; public Canvas root; public int index; }
        /// <summary>What a subtree inherits from the canvases above it.</summary>
        struct CanvasContext { public Canvas canvas, root; public GraphicRaycaster module; public bool moduleOff; public Camera cam; public int order; }

        static void Walk(Transform t, CanvasContext ctx, Vector2 screen, List<Hit> hits, ref int index)
        {
            var go = t.gameObject;
            if (!go.activeSelfField || go.isDestroyed) return;
            index++;
            Canvas cv = null; GraphicRaycaster gr = null;
            foreach (var c in go.components) { if (c is Canvas x && !x.isDestroyed) cv = x; else if (c is GraphicRaycaster r && !r.isDestroyed) gr = r; }
            if (cv != null)
            {
                if (!cv.enabledField) return;
                if (ctx.root == null) { ctx.root = cv; ctx.cam = cv.EventCamera; ctx.order = cv.sortingOrder; }
                else if (cv.overrideSorting) ctx.order = cv.sortingOrder;
                ctx.canvas = cv;
                if (gr != null) { ctx.module = gr; ctx.moduleOff = !gr.enabledField; }
            }
            if (ctx.canvas != null && !ctx.moduleOff)
                foreach (var c in go.components.ToArray())
                    if (c is Graphic g && !g.isDestroyed && g.enabledField && g.raycastTarget) TestGraphic(g, ctx, screen, hits, index);
            foreach (var ch in t.children.ToArray()) Walk(ch, ctx, screen, hits, ref index);
        }

        static void TestGraphic(Graphic g, CanvasContext ctx, Vector2 screen, List<Hit> hits, int index)
        {
            var cr = g.GetComponent<CanvasRenderer>();
            if (cr != null && cr.cull) return;
            var cam = ctx.cam;
            if (!RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, screen, cam)) return;
            var module = ctx.module;
            if (module == null) module = ctx.root.GetComponent<GraphicRaycaster>() ?? ctx.root.gameObject.AddComponent<GraphicRaycaster>();
            var look = cam != null ? cam.transform.forward : Vector3.forward;
            if (module.ignoreReversedGraphics && Vector3.Dot(look, g.transform.forward) <= 0) return;
            RectTransformUtility.ScreenPointToWorldPointInRectangle(g.rectTransform, screen, cam, out var world);
            float distance = cam != null ? Vector3.Dot(world - cam.transform.position, look) : 0;
            if (cam != null && (distance < 0 || distance > cam.farClipPlane)) return;
            if (!g.Raycast(screen, cam)) return;
            var r = new RaycastResult
            {
                gameObject = g.gameObject, module = module, distance = distance, depth = index, sortingLayer = ctx.canvas.sortingLayerID,
                sortingOrder = ctx.order, worldPosition = world, worldNormal = -g.transform.forward, screenPosition = screen
            };
            hits.Add(new Hit { r = r, overlay = cam == null, camDepth = cam == null ? float.MaxValue : cam.depth, root = ctx.root, index = index });
        }

        /// <summary>The topmost UI object under a screen point, or null.</summary>
        public static GameObject UIObjectAt(Vector2 screen) { var l = RaycastUI(screen); return l.Count > 0 ? l[0].gameObject : null; }

        /// <summary>Screen position (pixels, origin bottom-left) of the centre of an object's rect; for non-UI objects, of its collider or transform through Camera.main.</summary>
        public static Vector2 ScreenPointOf(GameObject go)
        {
            var canvas = go.transform.GetComponentInParent<Canvas>(true);
            if (go.transform is RectTransform rt && canvas != null)
                return RectTransformUtility.WorldToScreenPoint(canvas.EventCamera, rt.TransformPoint(rt.rect.center));
            var c2 = go.GetComponent<Collider2D>(); var c3 = go.GetComponent<Collider>();
            Vector3 p = c2 != null ? c2.bounds.center : c3 != null ? c3.bounds.center : go.transform.position;
            var main = Camera.main;
            return main != null ? (Vector2)main.WorldToScreenPoint(p) : (Vector2)p;
        }

        // ---------- pointer API ----------

        /// <summary>Moves the pointer: pointer-exit/enter as the object under it changes; with a button held, begin-drag once past the drag threshold, then drag.</summary>
        public static void MovePointer(Vector2 screen) => MoveTo(screen, true);
        /// <summary>Press and release at a screen point.</summary>
        public static void Click(Vector2 screen, int button = 0) { Down(screen, button); Up(screen, button); }
        /// <summary>Presses at the centre of go; events go to what the UI raycast hits there (go only when it is on top), bubbling up its parents.</summary>
        public static void PointerDown(GameObject go, int button = 0) => Down(ScreenPointOf(go), button);
        /// <summary>Releases at the centre of go.</summary>
        public static void PointerUp(GameObject go, int button = 0) => Up(ScreenPointOf(go), button);
        /// <summary>Clicks at the centre of go's rect: enter, down, up, click sent to what the raycast hits there and bubbled up like ExecuteEvents.ExecuteHierarchy.</summary>
        public static void Click(GameObject go, int button = 0) => Click(ScreenPointOf(go), button);
        /// <summary>Moves the pointer to the centre of go: pointer-enter to what it reaches there and its parents (exit to what it leaves).</summary>
        public static void PointerEnter(GameObject go) => MovePointer(ScreenPointOf(go));
        /// <summary>Drags from go's centre (what the raycast hits there) to a screen point in steps, running one frame after the press and after each move, then releases (drop on the object under the pointer); no frame after the release.</summary>
        public static void Drag(GameObject go, Vector2 toScreen, int steps = 5, int button = 0) => Drag(ScreenPointOf(go), toScreen, steps, button);
        /// <summary>Drag between two screen points, as Drag(GameObject, ...).</summary>
        public static void Drag(Vector2 fromScreen, Vector2 toScreen, int steps = 5, int button = 0)
        {
            Down(fromScreen, button);
            Engine.Frame();
            steps = Mathf.Max(1, steps);
            for (int i = 1; i <= steps; i++) { MoveTo(Vector2.Lerp(fromScreen, toScreen, i / (float)steps), true); Engine.Frame(); }
            Up(toScreen, button);
        }
        /// <summary>Turns the wheel over go's centre (pointer moved there): scroll event to the first scroll handler up from what the raycast hits; Input.mouseScrollDelta set too.</summary>
        public static void ScrollOver(GameObject go, Vector2 delta) => ScrollAt(ScreenPointOf(go), delta);
        /// <summary>Turns the wheel at a screen point.</summary>
        public static void ScrollAt(Vector2 screen, Vector2 delta)
        {
            MoveTo(screen, true);
            Input.mouseScrollDelta = delta;
            scrollSent = true;
            SendScroll(delta);
        }

        // ---------- processing (as the input module does) ----------

        static PointerEventData Data(int b)
        {
            var es = EventSystem.current;
            var d = pointerData[b];
            if (d == null || d.eventSystem != es)
            {
                var n = new PointerEventData(es) { pointerId = -1 - b, button = (PointerEventData.InputButton)b, position = pointerPos };
                if (d != null)
                {
                    n.pointerPress = d.pointerPress; n.rawPointerPress = d.rawPointerPress; n.pointerDrag = d.pointerDrag; n.pointerClick = d.pointerClick;
                    n.pressPosition = d.pressPosition; n.pointerPressRaycast = d.pointerPressRaycast; n.dragging = d.dragging; n.eligibleForClick = d.eligibleForClick;
                    n.clickCount = d.clickCount; n.clickTime = d.clickTime; n.useDragThreshold = d.useDragThreshold;
                }
                d = pointerData[b] = n;
            }
            d.pointerEnter = hoverTarget;
            d.hovered.Clear(); d.hovered.AddRange(hovered);
            return d;
        }

        static void MoveTo(Vector2 screen, bool drag)
        {
            EnsurePointer();
            var delta = pointerKnown ? screen - pointerPos : Vector2.zero;
            pointerPos = screen; pointerKnown = true;
            Input.mousePosition = screen;
            var list = RaycastUI(screen);
            var hit = list.Count > 0 ? list[0] : default;
            UpdateHover(hit.gameObject);
            for (int b = 0; b < 3; b++)
            {
                var d = Data(b);
                d.position = screen; d.delta = delta; d.pointerCurrentRaycast = hit; d.scrollDelta = Vector2.zero;
                if (drag && pointerPressed[b]) ProcessDrag(d);
            }
        }

        /// <summary>Pointer-exit to what the pointer left and pointer-enter to what it reached, up to (not including) their common parent.</summary>
        static void UpdateHover(GameObject target)
        {
            if (target != null && target == hoverTarget) return;
            var d = Data(0);
            Transform common = null;
            if (hoverTarget == null)
            {
                foreach (var h in hovered.ToArray()) ExecuteEvents.Execute(h, d, ExecuteEvents.pointerExitHandler);
                hovered.Clear();
            }
            else
            {
                if (target != null)
                    for (var t = target.transform; t != null && common == null; t = t.parent) if (hoverTarget.transform.IsChildOf(t)) common = t;
                for (var t = hoverTarget.transform; t != null && t != common; t = t.parent)
                {
                    ExecuteEvents.Execute(t.gameObject, d, ExecuteEvents.pointerExitHandler);
                    hovered.Remove(t.gameObject);
                }
                hovered.RemoveAll(h => h == null);
            }
            hoverTarget = target;
            d.pointerEnter = target;
            if (target != null)
                for (var t = target.transform; t != null && t != common; t = t.parent)
                {
                    hovered.Add(t.gameObject);
                    ExecuteEvents.Execute(t.gameObject, d, ExecuteEvents.pointerEnterHandler);
                }
        }

        static void Down(Vector2 screen, int b)
        {
            MoveTo(screen, true);
            Input.SetMouseButton(b, true);
            pointerPressed[b] = true;
            var d = Data(b);
            var hit = d.pointerCurrentRaycast; var go = hit.gameObject;
            d.eligibleForClick = true; d.delta = Vector2.zero; d.dragging = false; d.useDragThreshold = true;
            d.pressPosition = d.position; d.pointerPressRaycast = hit;
            var es = EventSystem.current;
            if (es != null && ExecuteEvents.GetEventHandler<ISelectHandler>(go) != es.currentSelectedGameObject) es.SetSelectedGameObject(null, d);
            var pressed = ExecuteEvents.ExecuteHierarchy(go, d, ExecuteEvents.pointerDownHandler);
            var click = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            if (pressed == null) pressed = click;
            float now = Time.unscaledTime;
            d.clickCount = pressed == d.lastPress && now - d.clickTime < 0.3f ? d.clickCount + 1 : 1;
            d.clickTime = now;
            d.pointerPress = pressed; d.rawPointerPress = go; d.pointerClick = click;
            d.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(go);
            if (d.pointerDrag != null) ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.initializePotentialDrag);
        }

        static void Up(Vector2 screen, int b)
        {
            MoveTo(screen, false);
            Input.SetMouseButton(b, false);
            if (!pointerPressed[b]) return;
            pointerPressed[b] = false;
            var d = Data(b);
            var go = d.pointerCurrentRaycast.gameObject;
            ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerUpHandler);
            var click = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            if (d.pointerClick != null && d.pointerClick == click && d.eligibleForClick) ExecuteEvents.Execute(d.pointerClick, d, ExecuteEvents.pointerClickHandler);
            bool dragged = d.pointerDrag != null && d.dragging;
            if (dragged) ExecuteEvents.ExecuteHierarchy(go, d, ExecuteEvents.dropHandler);
            d.eligibleForClick = false; d.pointerPress = null; d.rawPointerPress = null; d.pointerClick = null;
            if (dragged) ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.endDragHandler);
            d.dragging = false; d.pointerDrag = null;
        }

        static void ProcessDrag(PointerEventData d)
        {
            if (!d.IsPointerMoving() || d.pointerDrag == null) return;
            int threshold = EventSystem.current != null ? EventSystem.current.pixelDragThreshold : 10;
            if (!d.dragging && (!d.useDragThreshold || (d.pressPosition - d.position).sqrMagnitude >= threshold * threshold))
            {
                ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.beginDragHandler);
                d.dragging = true;
            }
            if (!d.dragging) return;
            if (d.pointerPress != d.pointerDrag)
            {
                ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerUpHandler);
                d.eligibleForClick = false; d.pointerPress = null; d.rawPointerPress = null;
            }
            ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.dragHandler);
        }

        static void SendScroll(Vector2 delta)
        {
            var d = Data(0);
            d.scrollDelta = delta;
            var handler = ExecuteEvents.GetEventHandler<IScrollHandler>(d.pointerCurrentRaycast.gameObject);
            ExecuteEvents.ExecuteHierarchy(handler, d, ExecuteEvents.scrollHandler);
        }

        /// <summary>Each frame with an EventSystem: mouse moves, button changes and wheel set through Input (Host.MoveMouse/MouseButton/Scroll) are processed; hover follows UI that moved; the selected object gets OnUpdateSelected.</summary>
        static void PollPointer()
        {
            var es = EventSystem.current;
            if (es == null) { scrollSent = false; return; }
            Vector2 pos = Input.mousePosition;
            if (pointerKnown || pos != pointerPos) MoveTo(pos, true);
            for (int b = 0; b < 3; b++)
            {
                bool held = Input.GetMouseButton(b);
                if (held && !pointerPressed[b]) Down(pos, b);
                else if (!held && pointerPressed[b]) Up(pos, b);
            }
            if (!scrollSent && Input.mouseScrollDelta.sqrMagnitude > 0) SendScroll(Input.mouseScrollDelta);
            scrollSent = false;
            var sel = es.currentSelectedGameObject;
            if (sel != null) ExecuteEvents.Execute(sel, new BaseEventData(es), ExecuteEvents.updateSelectedHandler);
        }
    }
}
