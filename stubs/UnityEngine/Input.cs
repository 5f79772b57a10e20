// Stand-in for UnityEngine.Input: state the host sets (mouse, keys, axes); "down/up this frame" flags clear after each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Plus = 43, Minus = 45,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public static partial class Input
    {
        static readonly HashSet<int> held = new HashSet<int>(), down = new HashSet<int>(), up = new HashSet<int>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; set; }
        public static Vector2 mouseScrollDelta { get; set; }
        public static string inputString { get; set; } = "";

        public static bool GetMouseButton(int b) => held.Contains(b);
        public static bool GetMouseButtonDown(int b) => down.Contains(b);
        public static bool GetMouseButtonUp(int b) => up.Contains(b);
        public static bool GetKey(KeyCode k) => keys.Contains(k);
        public static bool GetKeyDown(KeyCode k) => keysDown.Contains(k);
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : name == "Mouse ScrollWheel" ? mouseScrollDelta.y * 0.1f : 0f;

        // host side
        internal static void SetMouseButton(int b, bool pressed) { if (pressed) { if (held.Add(b)) down.Add(b); } else if (held.Remove(b)) up.Add(b); }
        internal static void SetKey(KeyCode k, bool pressed) { if (pressed) { if (keys.Add(k)) keysDown.Add(k); } else if (keys.Remove(k)) keysUp.Add(k); }
        internal static void SetAxis(string name, float v) => axes[name] = v;
        internal static void EndFrame() { down.Clear(); up.Clear(); keysDown.Clear(); keysUp.Clear(); inputString = ""; mouseScrollDelta = Vector2.zero; }
        internal static void Reset() { held.Clear(); keys.Clear(); axes.Clear(); EndFrame(); mousePosition = Vector3.zero; }
    }
}

namespace EngineHost
{
    using UnityEngine;
    public static partial class Host
    {
        /// <summary>Moves the mouse to a screen position (pixels, origin bottom-left).</summary>
        public static void MoveMouse(Vector2 screen) => Input.mousePosition = screen;
        /// <summary>Presses or releases a mouse button; GetMouseButtonDown/Up see it for the next frame.</summary>
        public static void MouseButton(int button, bool pressed) => Input.SetMouseButton(button, pressed);
        /// <summary>Presses or releases a key; GetKeyDown sees it for the next frame.</summary>
        public static void Key(KeyCode key, bool pressed) => Input.SetKey(key, pressed);
        /// <summary>Sets an input axis ("Mouse X", "Mouse Y") until set again.</summary>
        public static void Axis(string name, float value) => Input.SetAxis(name, value);
        /// <summary>Turns the mouse wheel for the next frame.</summary>
        public static void Scroll(float delta) => Input.mouseScrollDelta = new Vector2(0, delta);
    }
}
