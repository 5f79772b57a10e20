// Scene-building helpers for the host: what the editor's scene files would hold, made in code.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    public static class UI
    {
        /// <summary>A plain object (no rect) at the scene root or under a parent.</summary>
        public static GameObject Node(string name, Transform parent = null)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>A UI object with a RectTransform of the given size, centred in its parent.</summary>
        public static RectTransform Rect(string name, Transform parent, float width = 100, float height = 100)
        {
            var go = new GameObject(name, typeof(RectTransform));
            var rt = (RectTransform)go.transform;
            if (parent != null) rt.SetParent(parent, false);
            rt.sizeDelta = new Vector2(width, height);
            return rt;
        }

        /// <summary>A rect that fills its parent.</summary>
        public static RectTransform Fill(string name, Transform parent)
        {
            var rt = Rect(name, parent, 0, 0);
            rt.anchorMin = Vector2.zero; rt.anchorMax = Vector2.one;
            return rt;
        }

        /// <summary>A root overlay canvas covering the screen (world units are screen pixels).</summary>
        public static Canvas Canvas(string name, int sortingOrder = 0)
        {
            var rt = Rect(name, null, Screen.width, Screen.height);
            rt.localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            var canvas = rt.gameObject.AddComponent<Canvas>();
            canvas.sortingOrder = sortingOrder;
            rt.gameObject.AddComponent<GraphicRaycaster>();
            return canvas;
        }

        public static T Add<T>(string name, Transform parent, float width = 100, float height = 100) where T : Component
            => Rect(name, parent, width, height).gameObject.AddComponent<T>();

        public static Image Image(string name, Transform parent, float width = 100, float height = 100) => Add<Image>(name, parent, width, height);
        public static RawImage RawImage(string name, Transform parent, float width = 100, float height = 100) => Add<RawImage>(name, parent, width, height);

        public static TextMeshProUGUI Text(string name, Transform parent, string text = "", float width = 200, float height = 50)
        {
            var t = Add<TextMeshProUGUI>(name, parent, width, height);
            t.text = text;
            return t;
        }

        public static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

        public static Sprite Sprite(string name, int width = 8, int height = 8)
        {
            var tex = new Texture2D(width, height) { name = name };
            var s = UnityEngine.Sprite.Create(tex, new UnityEngine.Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
            s.name = name;
            return s;
        }

        public static Texture2D Texture(string name, int width = 8, int height = 8) => new Texture2D(width, height) { name = name };
    }
}
