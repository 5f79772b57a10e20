// Stand-in for TMPro.TMP_Text and TextMeshProUGUI: text and style kept, laid out with a plain fixed-advance font (no glyphs drawn).
using System;
using System.Collections.Generic;
using System.Globalization;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic, ILayoutElement
    {
        [SerializeField] protected string m_text = "";
        [SerializeField] protected TMP_FontAsset m_fontAsset;
        [SerializeField] protected float m_fontSize = 36f;
        [SerializeField] protected FontStyles m_fontStyle = FontStyles.Normal;
        [SerializeField] protected bool m_enableWordWrapping = true;
        [SerializeField] protected bool m_isRichText = true;
        [SerializeField] protected TMP_ColorGradient m_fontColorGradientPreset;
        [NonSerialized] Material instanceMaterial;
        [NonSerialized] TMP_TextInfo info;
        [NonSerialized] bool changed = true, queued;

        // Texts whose mesh must be regenerated before the frame is rendered (Unity does it in Canvas.willRenderCanvases).
        static readonly List<TMP_Text> pending = new List<TMP_Text>();
        static TMP_Text()
        {
            Engine.AddAfterLateUpdate(RenderPending);
            Engine.AddReset(pending.Clear);
        }
        static void RenderPending()
        {
            var list = pending.ToArray(); pending.Clear();
            foreach (var t in list)
            {
                t.queued = false;
                if (UnityEngine.Object.Alive(t) && t.changed && t.isActiveAndEnabled) Engine.Safe(t.GenerateTextMesh);
            }
        }

        /// <summary>Raised each time the text is laid out again, before it is drawn.</summary>
        public event Action<TMP_TextInfo> OnPreRenderText;

        public virtual string text
        {
            get => m_text;
            set { value ??= ""; if (value == m_text) return; m_text = value; SetLayoutDirty(); }
        }
        public TMP_FontAsset font
        {
            get { if (m_fontAsset == null) m_fontAsset = TMP_FontAsset.defaultFontAsset; return m_fontAsset; }
            set { if (m_fontAsset == value) return; m_fontAsset = value; instanceMaterial = null; MarkChanged(); }
        }
        /// <summary>A material of this text's own, copied from the font's on first use.</summary>
        public Material fontMaterial
        {
            get
            {
                if (instanceMaterial == null) instanceMaterial = new Material(font.material) { name = font.material.name + " (Instance)" };
                return instanceMaterial;
            }
        }
        public float fontSize { get => m_fontSize; set { if (m_fontSize == value) return; m_fontSize = value; MarkChanged(); } }
        public FontStyles fontStyle { get => m_fontStyle; set { if (m_fontStyle == value) return; m_fontStyle = value; MarkChanged(); } }
        public TMP_ColorGradient colorGradientPreset { get => m_fontColorGradientPreset; set { m_fontColorGradientPreset = value; MarkChanged(); } }
        public override Color color { get => m_Color; set { if (m_Color == value) return; base.color = value; } }
        public float alpha { get => m_Color.a; set { var c = m_Color; c.a = value; color = c; } }

        /// <summary>Layout of the last generated mesh (after a rendered frame or ForceMeshUpdate).</summary>
        public TMP_TextInfo textInfo => info ??= new TMP_TextInfo(this);
        /// <summary>Width of the text on one line per paragraph (no wrapping).</summary>
        public float preferredWidth
        {
            get
            {
                var l = Layout(false, 0); float w = 0;
                for (int i = 0; i < l.glyphs.Count; i++) if (l.glyphs[i].visible) w = Math.Max(w, l.x[i] + l.glyphs[i].advance);
                return w;
            }
        }
        /// <summary>Height of the lines the text wraps to in its rect's width.</summary>
        public float preferredHeight
        {
            get
            {
                var l = Layout(m_enableWordWrapping, rectTransform.rect.width); float h = 0;
                foreach (var line in l.lines) h += LineHeightRatio * LineSize(l, line);
                return h;
            }
        }
        // ILayoutElement: the preferred size is the laid-out text's; no min or flexible size.
        public void CalculateLayoutInputHorizontal() { }
        public void CalculateLayoutInputVertical() { }
        public float minWidth => 0;
        public float flexibleWidth => -1;
        public float minHeight => 0;
        public float flexibleHeight => -1;
        public int layoutPriority => 0;

        /// <summary>
        /// forceTextReparsing is ignored, since every call parses m_text again anyway.
        /// </summary>
        public void ForceMeshUpdate(bool ignoreActiveState = false, bool forceTextReparsing = false)
        {
            if (!isActiveAndEnabled && !ignoreActiveState) return;
            GenerateTextMesh();
        }

        public override void SetVerticesDirty() => MarkChanged();
        public override void SetLayoutDirty() { MarkChanged(); base.SetLayoutDirty(); }
        protected override void OnEnable() { base.OnEnable(); MarkChanged(); }
        protected override void OnRectTransformDimensionsChange() => MarkChanged();
        void MarkChanged()
        {
            changed = true;
            if (!queued) { queued = true; pending.Add(this); }
        }

        // ---------- layout ----------
        float Ascent => font.faceInfo.ascentLine / font.faceInfo.pointSize;
        float Descent => -font.faceInfo.descentLine / font.faceInfo.pointSize;
        float LineHeightRatio => font.faceInfo.lineHeight / font.faceInfo.pointSize;

        struct Glyph { public char c; public int index, length; public float size, advance; public bool visible; }
        struct LinkSpan { public string id; public int idStart, idLength, first, count; }
        sealed class LayoutResult
        {
            public readonly List<Glyph> glyphs = new List<Glyph>();
            public readonly List<LinkSpan> links = new List<LinkSpan>();
            public readonly List<(int first, int last)> lines = new List<(int, int)>();
            public float[] x;
        }

        static readonly HashSet<string> tagNames = new HashSet<string>
        {
            "b", "i", "u", "s", "color", "alpha", "link", "mark", "size", "br", "sprite", "font", "font-weight", "material", "sup", "sub",
            "lowercase", "uppercase", "allcaps", "smallcaps", "align", "indent", "line-height", "line-indent", "margin", "cspace",
            "mspace", "nobr", "noparse", "pos", "rotate", "space", "style", "voffset", "width", "gradient", "a", "page"
        };
        static bool IsBreak(char c) => c == ' ' || c == '\t' || c == '\u200B';

        /// <summary>Turns the source text into displayed characters: rich-text tags are removed (br becomes a newline, sprite one character).</summary>
        void Parse(LayoutResult r)
        {
            string s = m_text ?? "";
            float size = m_fontSize; var sizes = new Stack<float>();
            bool noparse = false; int openLink = -1;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '<' && m_isRichText)
                {
                    int end = s.IndexOf('>', i + 1);
                    if (end > i + 1 && Tag(s, i, end)) { i = end; continue; }
                }
                int len = char.IsHighSurrogate(c) && i + 1 < s.Length && char.IsLowSurrogate(s[i + 1]) ? 2 : 1;
                bool visible = !char.IsWhiteSpace(c) && !char.IsControl(c) && c != '\u200B';
                // Every character advances half its size and a tab twice its size. TMP instead
                // takes each advance from the font asset's glyph metrics and character spacing. At
                // the default size of 36, a five-letter word is 90 units wide.
                float adv = c == '\n' || c == '\r' || c == '\u200B' ? 0 : c == '\t' ? 2f * size : 0.5f * size;
                r.glyphs.Add(new Glyph { c = Cased(c), index = i, length = len, size = size, advance = adv, visible = visible });
                i += len - 1;
            }
            CloseLink();

            bool Tag(string src, int start, int end)
            {
                string body = src.Substring(start + 1, end - start - 1);
                bool closing = body.StartsWith("/");
                if (closing) body = body.Substring(1);
                int cut = body.IndexOfAny(new[] { '=', ' ' });
                string name = (cut < 0 ? body : body.Substring(0, cut)).ToLowerInvariant();
                string value = cut >= 0 && body[cut] == '=' ? body.Substring(cut + 1) : null;
                if (noparse)
                {
                    if (!(closing && name == "noparse")) return false;
                    noparse = false; return true;
                }
                // Only noparse, br, sprite, size and link change the parse result. Every other
                // listed tag, and any tag starting with #, is simply removed, whereas TMP also
                // applies them (colour, cspace, mspace, indent, line-height, case tags and more).
                if (!tagNames.Contains(name) && !(name.StartsWith("#") && !closing)) return false;
                switch (name)
                {
                    case "noparse": noparse = !closing; break;
                    case "br": if (!closing) r.glyphs.Add(new Glyph { c = '\n', index = start, length = end - start + 1, size = size }); break;
                    // A sprite becomes one visible private-use character, one size wide, whatever
                    // its sprite asset holds. TMP sizes a sprite from that sprite's glyph metrics.
                    case "sprite": if (!closing) r.glyphs.Add(new Glyph { c = '\uE000', index = start, length = end - start + 1, size = size, advance = size, visible = true }); break;
                    case "size":
                        if (closing) { size = sizes.Count > 0 ? sizes.Pop() : m_fontSize; break; }
                        if (!TryParseSize(value, out float ns)) return false;
                        sizes.Push(size); size = ns; break;
                    case "link":
                        CloseLink();
                        if (closing) break;
                        string id = value ?? ""; int idStart = start + 1 + cut + 1;
                        if (id.Length >= 2 && (id[0] == '"' || id[0] == '\'') && id[id.Length - 1] == id[0]) { id = id.Substring(1, id.Length - 2); idStart++; }
                        r.links.Add(new LinkSpan { id = id, idStart = idStart, idLength = id.Length, first = r.glyphs.Count });
                        openLink = r.links.Count - 1; break;
                }
                return true;
            }
            void CloseLink()
            {
                if (openLink < 0) return;
                var l = r.links[openLink]; l.count = r.glyphs.Count - l.first; r.links[openLink] = l; openLink = -1;
            }
            bool TryParseSize(string v, out float result)
            {
                result = 0; v = v?.Trim('"', '\'', ' ');
                if (string.IsNullOrEmpty(v)) return false;
                float scale = 1; bool rel = v[0] == '+' || v[0] == '-', percent = v.EndsWith("%"), em = v.EndsWith("em");
                if (percent) v = v.Substring(0, v.Length - 1); else if (em) v = v.Substring(0, v.Length - 2); else if (v.EndsWith("px")) v = v.Substring(0, v.Length - 2);
                if (!float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float n)) return false;
                if (percent) scale = m_fontSize / 100f; else if (em) scale = m_fontSize;
                result = rel && !percent && !em ? m_fontSize + n : n * scale;
                return true;
            }
        }
        /// <summary>
        /// SmallCaps gives plain uppercase at full size here, where TMP draws lowercase letters as
        /// smaller capitals. Bold and Italic have no effect on this layout.
        /// </summary>
        char Cased(char c) =>
            (m_fontStyle & (FontStyles.UpperCase | FontStyles.SmallCaps)) != 0 ? char.ToUpperInvariant(c) :
            (m_fontStyle & FontStyles.LowerCase) != 0 ? char.ToLowerInvariant(c) : c;

        /// <summary>Places the characters from the rect's top-left; with wrapping, a word that does not fit goes to the next line.</summary>
        LayoutResult Layout(bool wrap, float width)
        {
            // No alignment, margins, or word or line spacing apply: lines start at the rect's left
            // edge and stack down from its top. TMP positions lines by its alignment and margin
            // settings.
            var r = new LayoutResult(); Parse(r);
            var g = r.glyphs; int n = g.Count; r.x = new float[n];
            wrap &= width > 0;
            float pen = 0; int start = 0; bool hasInk = false;
            for (int i = 0; i < n; i++)
            {
                if (wrap && hasInk && g[i].c != '\n' && !IsBreak(g[i].c))
                {
                    float need = g[i].advance;
                    if (IsBreak(g[i - 1].c))
                        for (int j = i + 1; j < n && g[j].c != '\n' && !IsBreak(g[j].c); j++) need += g[j].advance;
                    if (pen + need > width + 0.001f) { r.lines.Add((start, i - 1)); start = i; pen = 0; hasInk = false; }
                }
                r.x[i] = pen; pen += g[i].advance;
                if (g[i].visible) hasInk = true;
                if (g[i].c == '\n') { r.lines.Add((start, i)); start = i + 1; pen = 0; hasInk = false; }
            }
            if (start < n) r.lines.Add((start, n - 1));
            return r;
        }
        static float LineSize(LayoutResult l, (int first, int last) line)
        {
            float s = 0;
            for (int i = line.first; i <= line.last; i++) s = Math.Max(s, l.glyphs[i].size);
            return s;
        }

        /// <summary>
        /// Fills textInfo only. Unlike TMP, no vertices or mesh are built and nothing is drawn.
        /// </summary>
        void GenerateTextMesh()
        {
            var l = Layout(m_enableWordWrapping, rectTransform.rect.width);
            var ti = textInfo; var rect = rectTransform.rect;
            int n = l.glyphs.Count;
            TMP_TextInfo.Fit(ref ti.characterInfo, n);
            TMP_TextInfo.Fit(ref ti.lineInfo, l.lines.Count);
            TMP_TextInfo.Fit(ref ti.linkInfo, l.links.Count);
            ti.characterCount = n; ti.lineCount = l.lines.Count; ti.linkCount = l.links.Count; ti.spaceCount = 0;
            float top = rect.yMax, asc = Ascent, desc = Descent;
            for (int li = 0; li < l.lines.Count; li++)
            {
                var (first, last) = l.lines[li];
                float size = LineSize(l, l.lines[li]), baseline = top - asc * size;
                var line = new TMP_LineInfo
                {
                    firstCharacterIndex = first, lastCharacterIndex = last, characterCount = last - first + 1,
                    firstVisibleCharacterIndex = -1, lastVisibleCharacterIndex = -1,
                    lineHeight = LineHeightRatio * size, ascender = top, baseline = baseline, descender = baseline - desc * size, width = rect.width
                };
                for (int i = first; i <= last; i++)
                {
                    var gl = l.glyphs[i]; float x = rect.xMin + l.x[i];
                    float cb = baseline - desc * gl.size, ct = baseline + asc * gl.size;
                    ti.characterInfo[i] = new TMP_CharacterInfo
                    {
                        character = gl.c, index = gl.index, stringLength = gl.length, lineNumber = li, isVisible = gl.visible,
                        pointSize = gl.size, xAdvance = x + gl.advance, ascender = ct, descender = cb, baseLine = baseline,
                        origin = new Vector3(x, baseline), bottomLeft = new Vector3(x, cb), topLeft = new Vector3(x, ct),
                        topRight = new Vector3(x + gl.advance, ct), bottomRight = new Vector3(x + gl.advance, cb)
                    };
                    if (gl.visible)
                    {
                        if (line.firstVisibleCharacterIndex < 0) line.firstVisibleCharacterIndex = i;
                        line.lastVisibleCharacterIndex = i; line.visibleCharacterCount++;
                        line.length = l.x[i] + gl.advance - l.x[first];
                    }
                    else if (IsBreak(gl.c) || gl.c == '\u00A0') { line.spaceCount++; ti.spaceCount++; }
                }
                if (line.firstVisibleCharacterIndex < 0) { line.firstVisibleCharacterIndex = first; line.lastVisibleCharacterIndex = last; }
                ti.lineInfo[li] = line;
                top -= line.lineHeight;
            }
            for (int k = 0; k < l.links.Count; k++)
            {
                var s = l.links[k];
                ti.linkInfo[k] = new TMP_LinkInfo
                {
                    textComponent = this, linkID = s.id, linkIdFirstCharacterIndex = s.idStart, linkIdLength = s.idLength,
                    linkTextfirstCharacterIndex = s.first, linkTextLength = s.count
                };
            }
            changed = false;
            OnPreRenderText?.Invoke(ti);
        }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
