// Stand-in for UnityEngine.UI.Graphic / MaskableGraphic and CanvasRenderer: colour, material and raycast target kept; meshes built when dirty; cross-fades run on the simulated clock; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>A component that can veto raycasts at a screen point (Image alpha test).</summary>
    public interface ICanvasRaycastFilter { bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera); }
    /// <summary>Something rebuilt by the canvas update (see CanvasUpdateRegistry).</summary>
    public interface ICanvasElement { void Rebuild(CanvasUpdate executing); Transform transform { get; } void LayoutComplete(); void GraphicUpdateComplete(); bool IsDestroyed(); }
    /// <summary>A component that edits the mesh of the Graphic on its object after it is filled.</summary>
    public interface IMeshModifier { void ModifyMesh(VertexHelper verts); }
    /// <summary>A component that swaps the material a Graphic on its object renders with.</summary>
    public interface IMaterialModifier { Material GetModifiedMaterial(Material baseMaterial); }

    [RequireComponent(typeof(RectTransform), typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour, ICanvasElement
    {
        [SerializeField] protected Color m_Color = Color.white;
        [SerializeField] protected Material m_Material;
        [SerializeField] bool m_RaycastTarget = true;
        [System.NonSerialized] internal bool verticesDirty = true;
        [System.NonSerialized] internal VertexHelper lastMesh;
        static Texture2D whiteTexture;
        public static Material defaultGraphicMaterial { get; } = new Material((Shader)null) { name = "Default UI Material" };
        protected static Texture2D s_WhiteTexture => whiteTexture ??= Texture2D.whiteTexture;
        public virtual Color color { get => m_Color; set { if (m_Color == value) return; m_Color = value; SetVerticesDirty(); } }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public virtual Material material { get => m_Material != null ? m_Material : defaultMaterial; set { if (m_Material == value) return; m_Material = value; SetMaterialDirty(); } }
        public virtual Material defaultMaterial => defaultGraphicMaterial;
        public virtual Texture mainTexture => s_WhiteTexture;
        public RectTransform rectTransform => transform as RectTransform;
        /// <summary>The nearest enabled Canvas above (or on) this object.</summary>
        public Canvas canvas { get { foreach (var c in GetComponentsInParent<Canvas>()) if (c.enabled) return c; return null; } }
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();

        public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
        public virtual void SetVerticesDirty() { if (!IsActive()) return; verticesDirty = true; CanvasUpdateLoop.MarkGraphic(this); }
        /// <summary>
        /// Empty here, so a material change queues no rebuild; Unity marks the material dirty and
        /// registers the graphic for the next graphic rebuild.
        /// </summary>
        public virtual void SetMaterialDirty() { }
        public virtual void SetLayoutDirty() { if (IsActive()) LayoutRebuilder.MarkLayoutForRebuild(rectTransform); }
        public virtual void SetNativeSize() { }
        public virtual void Rebuild(CanvasUpdate update)
        {
            // CanvasRenderer.cull is not checked and only vertices are rebuilt, whereas Unity
            // skips a culled renderer and also updates the material.
            if (update != CanvasUpdate.PreRender || !verticesDirty) return;
            verticesDirty = false;
            UpdateGeometry();
        }
        protected virtual void UpdateGeometry()
        {
            var vh = new VertexHelper();
            if (rectTransform != null && rectTransform.rect.width >= 0 && rectTransform.rect.height >= 0) OnPopulateMesh(vh); else vh.Clear();
            foreach (var c in GetComponents<Component>()) if (c is IMeshModifier m && (!(c is Behaviour b) || b.enabled)) m.ModifyMesh(vh);
            // The mesh stays on the graphic; Unity hands it to the CanvasRenderer.
            lastMesh = vh;
        }
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            var r = GetPixelAdjustedRect();
            Color32 c = color;
            vh.Clear();
            vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector2(0, 0));
            vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector2(0, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector2(1, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector2(1, 0));
            vh.AddTriangle(0, 1, 2); vh.AddTriangle(2, 3, 0);
        }
        public virtual void LayoutComplete() { }
        public virtual void GraphicUpdateComplete() { }
        /// <summary>
        /// Returns the raw rect; Unity pixel-snaps it when the canvas is pixel perfect.
        /// </summary>
        public Rect GetPixelAdjustedRect() => rectTransform.rect;

        protected override void OnEnable() { SetAllDirty(); }
        protected override void OnDisable() { LayoutRebuilder.MarkLayoutForRebuild(rectTransform); }
        /// <summary>
        /// Also marks layout dirty while a layout rebuild is running, which Unity avoids by marking
        /// only the vertices then.
        /// </summary>
        protected override void OnRectTransformDimensionsChange() { if (gameObject.activeInHierarchy) { SetVerticesDirty(); SetLayoutDirty(); } }

        /// <summary>Fades the CanvasRenderer colour (not Graphic.color) to the target over duration seconds.</summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) => CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true);
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            if (!useRGB && !useAlpha) return;
            canvasRenderer.StartFade(targetColor, duration, ignoreTimeScale, useRGB, useAlpha, gameObject.activeInHierarchy);
        }
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => CrossFadeColor(new Color(1, 1, 1, alpha), duration, ignoreTimeScale, true, false);

        /// <summary>True when this graphic takes a raycast at the screen point: inside its rect, no CanvasGroup blocking, every raycast filter above agreeing.</summary>
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            if (!isActiveAndEnabled) return false;
            bool groupsDone = false;
            for (var t = transform; t != null; t = t.parent)
            {
                bool stopAfter = false;
                foreach (var c in t.GetComponents<Component>())
                {
                    if (c is Canvas cv && cv.overrideSorting) stopAfter = true;
                    if (c is CanvasGroup g)
                    {
                        if (groupsDone || !g.enabled) continue;
                        if (!g.blocksRaycasts) return false;
                        if (g.ignoreParentGroups) groupsDone = true;
                    }
                    else if (c is ICanvasRaycastFilter f && (!(c is Behaviour b) || b.isActiveAndEnabled))
                    {
                        if (!f.IsRaycastLocationValid(sp, eventCamera)) return false;
                    }
                }
                if (stopAfter) return true;
            }
            return true;
        }
    }

    public enum CanvasUpdate { Prelayout, Layout, PostLayout, PreRender, LatePreRender, MaxUpdateValue }

    public abstract class MaskableGraphic : Graphic, IMaterialModifier
    {
        /// <summary>
        /// Returns the material unchanged; Unity swaps in a stencil material for masking when the
        /// graphic is maskable and under a mask.
        /// </summary>
        public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;
        [SerializeField] bool m_Maskable = true;
        /// <summary>
        /// Setting this changes nothing else here; Unity also marks the material dirty.
        /// </summary>
        public bool maskable { get => m_Maskable; set => m_Maskable = value; }
    }
}

namespace UnityEngine
{
    public partial class CanvasRenderer : Component
    {
        Color color = Color.white;
        [System.NonSerialized] Color fadeFrom, fadeTo;
        [System.NonSerialized] float fadeElapsed, fadeDuration;
        [System.NonSerialized] bool fadeUnscaled, fadeRGB, fadeAlpha;
        [System.NonSerialized] internal bool fading;
        public bool cull { get; set; }

        internal void StartFade(Color target, float duration, bool unscaled, bool rgb, bool alpha, bool running)
        {
            fading = false;
            if (color == target) return;
            fadeFrom = color; fadeTo = target; fadeElapsed = 0; fadeDuration = duration;
            fadeUnscaled = unscaled; fadeRGB = rgb; fadeAlpha = alpha;
            if (duration <= 0 || !running) { ApplyFade(1); return; }
            fading = true;
            UI.CanvasUpdateLoop.MarkFade(this);
        }
        /// <summary>Advances the running fade by one frame; false once it has ended.</summary>
        internal bool StepFade()
        {
            if (!fading || !Object.Alive(this)) return false;
            fadeElapsed += fadeUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = Mathf.Clamp01(fadeElapsed / fadeDuration);
            ApplyFade(t);
            if (t >= 1) fading = false;
            return fading;
        }
        void ApplyFade(float t)
        {
            var c = Color.Lerp(fadeFrom, fadeTo, t);
            if (!fadeRGB) { c.r = fadeFrom.r; c.g = fadeFrom.g; c.b = fadeFrom.b; }
            if (!fadeAlpha) c.a = fadeFrom.a;
            color = c;
        }
    }
}
