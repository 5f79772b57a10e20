// Stand-in for UnityEngine.UI.Image and RawImage: sprite/texture, fill and aspect settings kept; native and preferred sizes from the sprite; alpha hit test reads the sprite's real pixels.
using System;

namespace UnityEngine.UI
{
    public class Image : MaskableGraphic, ILayoutElement, ICanvasRaycastFilter
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

        [SerializeField] Sprite m_Sprite;
        [NonSerialized] Sprite m_OverrideSprite;
        [SerializeField] Type m_Type = Type.Simple;
        [SerializeField] bool m_PreserveAspect;
        [SerializeField] FillMethod m_FillMethod = FillMethod.Radial360;
        [SerializeField] float m_FillAmount = 1f, m_AlphaHitTestMinimumThreshold;
        [SerializeField] int m_FillOrigin;

        public Sprite sprite { get => m_Sprite; set { if (m_Sprite == value) return; m_Sprite = value; SetAllDirty(); } }
        public Sprite overrideSprite { get => activeSprite; set { if (m_OverrideSprite == value) return; m_OverrideSprite = value; SetAllDirty(); } }
        Sprite activeSprite => m_OverrideSprite != null ? m_OverrideSprite : m_Sprite;
        public Type type { get => m_Type; set { if (m_Type == value) return; m_Type = value; SetVerticesDirty(); } }
        public bool preserveAspect { get => m_PreserveAspect; set { if (m_PreserveAspect == value) return; m_PreserveAspect = value; SetVerticesDirty(); } }
        public float fillAmount { get => m_FillAmount; set { value = Mathf.Clamp01(value); if (m_FillAmount == value) return; m_FillAmount = value; SetVerticesDirty(); } }
        public float alphaHitTestMinimumThreshold { get => m_AlphaHitTestMinimumThreshold; set => m_AlphaHitTestMinimumThreshold = value; }
        public float pixelsPerUnit
        {
            get
            {
                float spritePpu = activeSprite != null ? activeSprite.pixelsPerUnit : 100f;
                float refPpu = canvas != null ? canvas.referencePixelsPerUnit : 100f;
                return spritePpu / refPpu;
            }
        }
        public override Texture mainTexture
        {
            get
            {
                if (activeSprite != null) return activeSprite.texture;
                if (material != null && material.mainTexture != null) return material.mainTexture;
                return s_WhiteTexture;
            }
        }

        public override void SetNativeSize()
        {
            if (activeSprite == null) return;
            var rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = activeSprite.rect.size / pixelsPerUnit;
            SetAllDirty();
        }

        // ILayoutElement: preferred size is the sprite's size in canvas units.
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual float minWidth => 0;
        /// <summary>
        /// Preferred size does not depend on the image type here, whereas Unity takes the sprite's
        /// border size for Sliced and Tiled images.
        /// </summary>
        public virtual float preferredWidth => activeSprite == null ? 0 : activeSprite.rect.width / pixelsPerUnit;
        public virtual float flexibleWidth => -1;
        public virtual float minHeight => 0;
        public virtual float preferredHeight => activeSprite == null ? 0 : activeSprite.rect.height / pixelsPerUnit;
        public virtual float flexibleHeight => -1;
        public virtual int layoutPriority => 0;

        /// <summary>The part of the rect the sprite covers (smaller than the rect when preserveAspect keeps the sprite's ratio).</summary>
        Rect DrawingRect()
        {
            var r = GetPixelAdjustedRect();
            var s = activeSprite;
            if (!m_PreserveAspect || s == null || s.rect.height <= 0 || r.height <= 0 || (m_Type != Type.Simple && m_Type != Type.Filled)) return r;
            float spriteRatio = s.rect.width / s.rect.height, rectRatio = r.width / r.height;
            var pivot = rectTransform.pivot;
            if (spriteRatio > rectRatio) { float h = r.width / spriteRatio; r.y += (r.height - h) * pivot.y; r.height = h; }
            else { float w = r.height * spriteRatio; r.x += (r.width - w) * pivot.x; r.width = w; }
            return r;
        }

        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
        {
            if (m_AlphaHitTestMinimumThreshold <= 0) return true;
            if (m_AlphaHitTestMinimumThreshold > 1) return false;
            var s = activeSprite;
            if (s == null || s.texture == null) return true;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, screenPoint, eventCamera, out var local)) return false;
            var r = DrawingRect();
            if (r.width <= 0 || r.height <= 0) return false;
            float u = (local.x - r.x) / r.width, v = (local.y - r.y) / r.height;
            if (m_Type == Type.Tiled)
            {
                float tw = s.rect.width / pixelsPerUnit, th = s.rect.height / pixelsPerUnit;
                if (tw > 0) u = Mathf.Repeat(local.x - r.x, tw) / tw;
                if (th > 0) v = Mathf.Repeat(local.y - r.y, th) / th;
            }
            if (u < 0 || u > 1 || v < 0 || v > 1) return false;
            var sr = s.rect;
            int px = Mathf.Clamp((int)(sr.x + u * sr.width), (int)sr.x, (int)(sr.x + sr.width) - 1);
            int py = Mathf.Clamp((int)(sr.y + v * sr.height), (int)sr.y, (int)(sr.y + sr.height) - 1);
            return s.texture.GetPixel(px, py).a >= m_AlphaHitTestMinimumThreshold;
        }

        /// <summary>
        /// Every type draws one quad over the drawing rect, with UVs 0 to 1 across the whole
        /// texture. Sliced ignores the sprite's borders, Tiled does not repeat, and radial fills
        /// draw as if full. Unity builds nine-slice, tiled and radial meshes from the sprite's own
        /// UVs.
        /// </summary>
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            var r = DrawingRect();
            if (m_Type == Type.Filled && m_FillAmount <= 0) return;
            if (m_Type == Type.Filled && m_FillMethod == FillMethod.Horizontal)
            {
                // Only the quad is narrowed and its UVs stay 0 to 1, so the texture is squeezed
                // into the filled part rather than cropped as in Unity.
                float w = r.width * m_FillAmount;
                if (m_FillOrigin == 1) r.x += r.width - w;
                r.width = w;
            }
            else if (m_Type == Type.Filled && m_FillMethod == FillMethod.Vertical)
            {
                float h = r.height * m_FillAmount;
                if (m_FillOrigin == 1) r.y += r.height - h;
                r.height = h;
            }
            Color32 c = color;
            vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector2(0, 0));
            vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector2(0, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector2(1, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector2(1, 0));
            vh.AddTriangle(0, 1, 2); vh.AddTriangle(2, 3, 0);
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;
        [SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);
        public Texture texture { get => m_Texture; set { if (m_Texture == value) return; m_Texture = value; SetVerticesDirty(); SetMaterialDirty(); } }
        public override Texture mainTexture
        {
            get
            {
                if (m_Texture != null) return m_Texture;
                if (material != null && material.mainTexture != null) return material.mainTexture;
                return s_WhiteTexture;
            }
        }
        public override void SetNativeSize()
        {
            var t = mainTexture;
            if (t == null) return;
            var rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(Mathf.RoundToInt(t.width * m_UVRect.width), Mathf.RoundToInt(t.height * m_UVRect.height));
        }
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            var r = GetPixelAdjustedRect(); var uv = m_UVRect;
            Color32 c = color;
            vh.Clear();
            vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector2(uv.xMin, uv.yMin));
            vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector2(uv.xMin, uv.yMax));
            vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector2(uv.xMax, uv.yMax));
            vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector2(uv.xMax, uv.yMin));
            vh.AddTriangle(0, 1, 2); vh.AddTriangle(2, 3, 0);
        }
    }
}
