// Stand-in for UnityEngine.Application, Screen, Cursor and PlayerPrefs: plain values the host can read and set; PlayerPrefs kept in a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum CursorMode { Auto, ForceSoftware }

    public static partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        internal static void RaiseLog(string s, string st, LogType t) { logMessageReceived?.Invoke(s, st, t); logMessageReceivedThreaded?.Invoke(s, st, t); }

        public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "standin-data");
        public static string dataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");
        public static string version { get; set; } = "1.0";
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>URLs the project asked the system to open (the host's browser is not started).</summary>
        public static readonly List<string> OpenedURLs = new List<string>();
        public static void OpenURL(string url) { OpenedURLs.Add(url); }
    }

    public struct Resolution { public int width, height; public int refreshRate; public override string ToString() => $"{width} x {height}"; }

    public static partial class Screen
    {
        /// <summary>
        /// Unlike Unity, where Screen.width and height are read-only and change through
        /// Screen.SetResolution, these can be set directly, and currentResolution just mirrors them
        /// with a fixed 60 Hz refresh rate.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
    }

    public static partial class Cursor
    {
        public static bool visible { get; set; } = true;
        /// <summary>The texture last set (null for the system cursor) and its hotspot.</summary>
        public static Texture2D CurrentTexture { get; private set; }
        public static Vector2 CurrentHotspot { get; private set; }
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) { CurrentTexture = texture; CurrentHotspot = hotspot; }
    }

    public static partial class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        internal static void Load()
        {
            values = new Dictionary<string, JsonElement>();
            if (File.Exists(FilePath)) values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) ?? values;
        }
        /// <summary>
        /// Every SetInt or SetFloat rewrites the whole JSON file at once; Unity keeps changes in
        /// memory until Save is called or the application quits.
        /// </summary>
        static void Set(string key, object v) { values[key] = JsonSerializer.SerializeToElement(v); Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out var i) ? i : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
    }
}
