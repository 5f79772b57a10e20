// Stand-in for UnityEngine.ImageConversion (PNG/JPG into and out of Texture2D through StbImageSharp/StbImageWriteSharp) and ScreenCapture (nothing is rendered: a blank screen).
using System;
using System.Collections.Generic;
using System.IO;
using EngineHost;
using StbImageSharp;
using StbImageWriteSharp;
using ReadComponents = StbImageSharp.ColorComponents;
using WriteComponents = StbImageWriteSharp.ColorComponents;

namespace UnityEngine
{
    public static partial class ImageConversion
    {
        /// <summary>PNG of the texture (RGB for RGB24 textures, RGBA otherwise).</summary>
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            bool rgb = tex.format == TextureFormat.RGB24;
            var ms = new MemoryStream();
            new ImageWriter().WritePng(Texture2D.ToBytes(tex.Pixels32, tex.width, tex.height, rgb), tex.width, tex.height,
                rgb ? WriteComponents.RedGreenBlue : WriteComponents.RedGreenBlueAlpha, ms);
            return ms.ToArray();
        }

        /// <summary>Replaces the texture's size and pixels with a decoded PNG or JPG (JPG gives RGB24, PNG RGBA32); false, texture unchanged, if the data is not an image.</summary>
        public static bool LoadImage(this Texture2D tex, byte[] data) => LoadImage(tex, data, false);
        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length == 0) return false;
            ImageResult img;
            try { img = ImageResult.FromMemory(data, ReadComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            if (img == null || img.Width <= 0 || img.Height <= 0) return false;
            bool jpg = data.Length > 1 && data[0] == 0xFF && data[1] == 0xD8;
            tex.SetImage(img.Width, img.Height, img.Data, jpg ? TextureFormat.RGB24 : TextureFormat.RGBA32);
            return true;
        }
    }

    public partial class Texture2D
    {
        /// <summary>RGBA (or RGB) bytes, top row first as image files store them; the texture's row 0 is the bottom.</summary>
        internal static byte[] ToBytes(Color32[] px, int w, int h, bool rgb)
        {
            int n = rgb ? 3 : 4;
            var b = new byte[w * h * n];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    Color32 c = px[(h - 1 - y) * w + x];
                    int i = (y * w + x) * n;
                    b[i] = c.r; b[i + 1] = c.g; b[i + 2] = c.b;
                    if (!rgb) b[i + 3] = c.a;
                }
            return b;
        }
        internal void SetImage(int w, int h, byte[] rgbaTopFirst, TextureFormat fmt)
        {
            var px = new Color32[w * h];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    int i = (y * w + x) * 4;
                    px[(h - 1 - y) * w + x] = new Color32(rgbaTopFirst[i], rgbaTopFirst[i + 1], rgbaTopFirst[i + 2], fmt == TextureFormat.RGB24 ? (byte)255 : rgbaTopFirst[i + 3]);
                }
            width = w; height = h; colors32 = px; colors = null; format = fmt;
        }
    }

    public static partial class ScreenCapture
    {
        static readonly List<string> requests = new List<string>();
        static ScreenCapture()
        {
            Engine.AddAfterLateUpdate(() =>
            {
                var paths = requests.ToArray(); requests.Clear();
                foreach (var p in paths)
                {
                    var png = BlankScreenPng();
                    Engine.Safe(() => File.WriteAllBytes(p, png));
                }
            });
            Engine.AddReset(requests.Clear);
        }
        /// <summary>Writes a PNG of the screen (Screen.width x Screen.height, opaque black: nothing is rendered) once the current frame has rendered.</summary>
        public static void CaptureScreenshot(string filename) => requests.Add(filename);
        /// <summary>The PNG of the blank screen, encoded once per screen size.</summary>
        static byte[] blankPng; static int blankWidth, blankHeight;
        static byte[] BlankScreenPng()
        {
            if (blankPng == null || blankWidth != Screen.width || blankHeight != Screen.height)
            {
                var ms = new MemoryStream();
                new ImageWriter().WritePng(BlankScreen(), Screen.width, Screen.height, WriteComponents.RedGreenBlueAlpha, ms);
                (blankPng, blankWidth, blankHeight) = (ms.ToArray(), Screen.width, Screen.height);
            }
            return blankPng;
        }
        static byte[] BlankScreen()
        {
            var b = new byte[Screen.width * Screen.height * 4];
            for (int i = 3; i < b.Length; i += 4) b[i] = 255;
            return b;
        }
    }
}
