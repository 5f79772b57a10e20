// Stand-in for Unity asset types (Texture2D with real pixels, Sprite, AudioClip, TextAsset, Material, Shader) and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, BGRA32 = 14 }

    public partial class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public partial class Texture2D : Texture
    {
        /// <summary>The pixels as Color or as Color32: whichever was set last is kept and the other is worked out from it only
        /// when asked for (whole-texture brushes read and write Color32 every frame; Color32 to Color and back is exact).
        /// A new texture holds neither until it is used: all its pixels are the default grey.</summary>
        Color[] colors; Color32[] colors32;
        static readonly Color NewPixel = new Color(0.804f, 0.804f, 0.804f, 1f);
        internal Color[] pixels
        {
            get
            {
                if (colors == null && colors32 == null) { colors = new Color[width * height]; Array.Fill(colors, NewPixel); }
                return colors ??= Array.ConvertAll(colors32, c => (Color)c);
            }
            set { colors = value; colors32 = null; }
        }
        internal Color32[] Pixels32 => colors32 ??= Array.ConvertAll(pixels, c => (Color32)c);
        public TextureFormat format { get; private set; } = TextureFormat.RGBA32;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; this.format = format; }
        internal Texture2D() { }
        public Color GetPixel(int x, int y)
        {
            // Out-of-range coordinates are always clamped to the edge here; Unity clamps or
            // repeats them according to the texture's wrap mode.
            int i = Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1);
            return colors != null ? colors[i] : colors32 != null ? colors32[i] : NewPixel;
        }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) { pixels[y * width + x] = c; colors32 = null; } }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); colors32 = null; }
        public Color32[] GetPixels32() => (Color32[])Pixels32.Clone();
        public void SetPixels32(Color32[] colors)
        {
            if (colors.Length == width * height) { colors32 = (Color32[])colors.Clone(); this.colors = null; return; }
            var p = pixels;
            for (int i = 0; i < p.Length && i < colors.Length; i++) p[i] = colors[i];
            colors32 = null;
        }
        /// <summary>
        /// Does nothing because there is no GPU copy to upload to: pixels are read straight from
        /// the arrays, so changes show without Apply, while in Unity they reach rendering only
        /// after Apply.
        /// </summary>
        public void Apply() { }
        public static Texture2D whiteTexture { get { var t = new Texture2D(4, 4); t.SetPixels(Enumerable.Repeat(Color.white, 16).ToArray()); return t; } }
    }

    public sealed partial class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>In pixels from the rect's corner, as Unity gives it; Create takes it as a 0-1 fraction of the rect.</summary>
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture?.name ?? "" };
    }

    public partial class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = System.Text.Encoding.UTF8.GetBytes(text ?? ""); }
        public string text => System.Text.Encoding.UTF8.GetString(data);
        public override string ToString() => text;
    }

    public partial class Shader : Object
    {
        /// <summary>
        /// Always returns a new Shader with the given name, even for names that match no shader;
        /// Unity returns null when no shader of that name is found.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        public static int PropertyToID(string name) { int id = StringComparer.Ordinal.GetHashCode(name); names[id] = name; return id; }
        internal static string NameOf(int id) => names.TryGetValue(id, out var n) ? n : id.ToString();
    }

    public partial class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader { get; set; }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; foreach (var kv in source.props) props[kv.Key] = kv.Value; name = source.name; }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetFloat(string n, float v) => props[n] = v;
        public void SetFloat(int id, float v) => props[Shader.NameOf(id)] = v;
        public float GetFloat(string n) => props.TryGetValue(n, out var v) && v is float f ? f : 0f;
        public void SetTexture(string n, Texture t) => props[n] = t;
        public Texture GetTexture(string n) => props.TryGetValue(n, out var v) ? v as Texture : null;
    }
}
