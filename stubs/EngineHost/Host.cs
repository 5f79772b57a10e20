// Stand-in host API (not part of Unity): what the Unity player would do for the project: run frames, reset state, register scenes and assets.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace EngineHost
{
    public static partial class Host
    {
        /// <summary>Exceptions thrown by scripts (Unity logs them and goes on); tests may assert it stays empty.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Every message sent to Debug.Log*, in order.</summary>
        public static readonly List<string> Logs = new List<string>();
        public static bool EchoLogs { get; set; }

        internal static void ReportException(Exception ex)
        {
            Exceptions.Add(ex);
            Logs.Add("Exception: " + ex);
            if (EchoLogs) Console.Error.WriteLine(ex);
        }
        internal static void Log(string s) { Logs.Add(s); if (EchoLogs) Console.WriteLine(s); }

        static string madeFolder;

        /// <summary>Clears every object, scene, timer, tween, preference and input state, and points persistentDataPath at a fresh folder.</summary>
        public static void Reset(string persistentDataPath = null)
        {
            Engine.Reset();
            SceneManager.Reset();
            Time.Reset();
            Input.Reset();
            Exceptions.Clear(); Logs.Clear(); Application.OpenedURLs.Clear();
            string path = persistentDataPath ?? Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
            // A folder made by an earlier reset goes once nothing points at it any more.
            if (madeFolder != null && madeFolder != path && Directory.Exists(madeFolder)) Directory.Delete(madeFolder, true);
            madeFolder = persistentDataPath == null ? path : madeFolder == path ? path : null;
            Application.persistentDataPath = path;
            Directory.CreateDirectory(Application.persistentDataPath);
            PlayerPrefs.Load();
        }

        /// <summary>Adds a scene to the build list; its builder creates the scene's root objects as the editor would have saved them.</summary>
        public static int RegisterScene(string path, Action build)
        {
            SceneManager.buildList.Add((path, build));
            return SceneManager.buildList.Count - 1;
        }

        /// <summary>Creates objects as one scene load would: Awake/OnEnable run once the builder has set every field.</summary>
        public static void Build(Action build)
        {
            SceneManager.SceneForNewObjects();
            Engine.buildDepth++;
            try { build(); } finally { Engine.buildDepth--; }
            if (Engine.buildDepth == 0) Engine.FlushDeferred();
        }

        /// <summary>Marks a GameObject tree as a prefab asset: out of every scene, no messages, only a source for Instantiate.</summary>
        public static GameObject Prefab(GameObject root)
        {
            void Walk(Transform t) { t.gameObject.isAsset = true; Engine.deferred.RemoveAll(c => c.gameObject == t.gameObject); foreach (var c in t.children) Walk(c); }
            Engine.RemoveRoot(root);
            root.sceneData = null;
            Walk(root.transform);
            return root;
        }

        public static void Frame() => Engine.Frame();
        public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }
        public static void RunSeconds(float seconds)
        {
            float end = Time.unscaledTime + seconds - 1e-5f;
            while (Time.unscaledTime < end) Engine.Frame();
        }
        /// <summary>Runs frames until the condition holds; false if it still does not after maxSeconds.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds = 30f)
        {
            float end = Time.unscaledTime + maxSeconds;
            while (!condition()) { if (Time.unscaledTime >= end) return false; Engine.Frame(); }
            return true;
        }
        public static float FrameStep { get => Time.step; set => Time.step = value; }
    }
}

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Emit(LogType.Log, message);
        public static void LogWarning(object message) => Emit(LogType.Warning, message);
        public static void LogError(object message) => Emit(LogType.Error, message);
        public static void LogException(Exception ex) => EngineHost.Host.ReportException(ex);
        static void Emit(LogType type, object message)
        {
            string s = message?.ToString() ?? "Null";
            EngineHost.Host.Log(type == LogType.Log ? s : type + ": " + s);
            Application.RaiseLog(s, type == LogType.Log ? "" : Environment.StackTrace, type);
        }
    }
}
