// Stand-in for TMPro's asset and style types (TMP_FontAsset, TMP_ColorGradient, FontStyles) and UnityEngine.TextCore.FaceInfo: plain data holders.
using System;
using UnityEngine;
using UnityEngine.TextCore;

namespace TMPro
{
    [Flags]
    public enum FontStyles
    {
        Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16,
        SmallCaps = 32, Strikethrough = 64, Superscript = 128, Subscript = 256, Highlight = 512
    }

    /// <summary>A font: its metrics drive the stand-in layout (every glyph advances half the point size).</summary>
    public class TMP_FontAsset : UnityEngine.Object
    {
        static TMP_FontAsset defaultField;
        public FaceInfo faceInfo = new FaceInfo { familyName = "Liberation Sans", pointSize = 100, lineHeight = 120, ascentLine = 90, descentLine = -30 };
        public Material material;
        public TMP_FontAsset() { material = new Material((Shader)null) { name = "Font Material" }; }
        /// <summary>The font a text gets when none is set (TMP's default settings font).</summary>
        internal static TMP_FontAsset defaultFontAsset => defaultField ??= new TMP_FontAsset { name = "LiberationSans SDF", material = new Material((Shader)null) { name = "LiberationSans SDF Material" } };
    }

    public class TMP_ColorGradient : UnityEngine.Object
    {
        public Color topLeft = Color.white, topRight = Color.white, bottomLeft = Color.white, bottomRight = Color.white;
        public TMP_ColorGradient() { }
        public TMP_ColorGradient(Color color) { topLeft = topRight = bottomLeft = bottomRight = color; }
    }
}

namespace UnityEngine.TextCore
{
    public struct FaceInfo
    {
        public string familyName { get; set; }
        public float pointSize { get; set; }
        public float lineHeight { get; set; }
        public float ascentLine { get; set; }
        public float descentLine { get; set; }
    }
}

namespace TMPro
{
    /// <summary>Shader property ids of the TMP SDF material that the scripts set.</summary>
    public static class ShaderUtilities
    {
        public static readonly int ID_OutlineWidth = UnityEngine.Shader.PropertyToID("_OutlineWidth");
        public static readonly int ID_FaceDilate = UnityEngine.Shader.PropertyToID("_FaceDilate");
    }
}
