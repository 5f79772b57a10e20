// Stand-in for UnityEngine.SceneManagement: a build list of scenes registered by the host, each with a builder of its root objects.
using System;
using System.Collections.Generic;
using System.Linq;
using EngineHost;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal sealed class SceneData
    {
        static int nextHandle;
        public readonly int handle = ++nextHandle;
        public string path, name; public int buildIndex = -1;
        public bool isLoaded;
        public readonly List<GameObject> roots = new List<GameObject>();
    }

    public struct Scene
    {
        internal readonly SceneData data;
        internal Scene(SceneData d) { data = d; }
        public string name => data?.name;
        public string path => data?.path;
        public int buildIndex => data?.buildIndex ?? -1;
        public bool isLoaded => data?.isLoaded ?? false;
        public bool IsValid() => data != null;
        public GameObject[] GetRootGameObjects() => data == null ? new GameObject[0] : data.roots.Where(Object.Alive).ToArray();
        public static bool operator ==(Scene a, Scene b) => a.data == b.data;
        public static bool operator !=(Scene a, Scene b) => a.data != b.data;
        public override bool Equals(object o) => o is Scene s && s.data == data;
        public override int GetHashCode() => data?.handle ?? 0;
    }

    public static class SceneManager
    {
        internal static readonly List<(string path, Action build)> buildList = new List<(string, Action)>();
        internal static readonly List<SceneData> loaded = new List<SceneData>();
        internal static SceneData active, building;
        static SceneData dontDestroy;
        static readonly List<(AsyncOperation op, bool isLoad)> queue = new List<(AsyncOperation, bool)>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        internal static SceneData DontDestroyScene => dontDestroy ??= new SceneData { name = "DontDestroyOnLoad", isLoaded = true };
        internal static SceneData SceneForNewObjects()
        {
            if (building != null) return building;
            if (active == null)
            {
                active = new SceneData { name = "Untitled", path = "", isLoaded = true };
                loaded.Add(active);
            }
            return active;
        }
        internal static IEnumerable<GameObject> OrderedObjects()
        {
            IEnumerable<GameObject> Walk(Transform t)
            {
                if (!Object.Alive(t)) yield break;
                yield return t.gameObject;
                foreach (var ch in t.children.ToArray()) foreach (var g in Walk(ch)) yield return g;
            }
            var scenes = loaded.ToList(); if (dontDestroy != null) scenes.Add(dontDestroy);
            foreach (var s in scenes) foreach (var r in s.roots.ToArray()) foreach (var g in Walk(r.transform)) yield return g;
        }
        internal static void Reset()
        {
            buildList.Clear(); loaded.Clear(); queue.Clear(); active = null; building = null; dontDestroy = null;
            sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null;
        }

        public static int sceneCount => loaded.Count;
        public static int sceneCountInBuildSettings => buildList.Count;
        public static Scene GetSceneAt(int index) => new Scene(loaded[index]);
        public static Scene GetSceneByBuildIndex(int index) => new Scene(loaded.FirstOrDefault(s => s.buildIndex == index));
        public static Scene GetSceneByPath(string path) => new Scene(loaded.FirstOrDefault(s => s.path == path));

        static int IndexOf(string nameOrPath)
        {
            for (int i = 0; i < buildList.Count; i++)
                if (SceneUtility.Matches(buildList[i].path, nameOrPath)) return i;
            return -1;
        }

        public static void LoadScene(int index) => LoadScene(index, LoadSceneMode.Single);
        public static void LoadScene(int index, LoadSceneMode mode)
        {
            if (index < 0 || index >= buildList.Count) { Debug.LogError($"Scene with build index {index} couldn't be loaded"); return; }
            // Runs the whole load at once, while Unity's LoadScene finishes it in the next frame.
            DoLoad(index, mode);
        }
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode) => LoadSceneAsync(IndexOf(name), mode);
        public static AsyncOperation LoadSceneAsync(int index, LoadSceneMode mode)
        {
            if (index < 0 || index >= buildList.Count) { Debug.LogError($"Scene with build index {index} couldn't be loaded"); return null; }
            var op = new AsyncOperation { work = () => DoLoad(index, mode) };
            queue.Add((op, true));
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(int index) => Unload(loaded.FirstOrDefault(s => s.buildIndex == index));
        public static AsyncOperation UnloadSceneAsync(string nameOrPath) => Unload(loaded.FirstOrDefault(s => s.path == nameOrPath || s.name == nameOrPath));
        static AsyncOperation Unload(SceneData s)
        {
            // Lets the only loaded scene be unloaded; Unity refuses to unload the last loaded
            // scene.
            if (s == null || !loaded.Contains(s)) { Debug.LogError("Scene to unload is invalid"); return null; }
            var op = new AsyncOperation { work = () => DoUnload(s) };
            queue.Add((op, false));
            return op;
        }

        internal static void ProcessOperations()
        {
            // Unity runs queued scene operations in order; a load held by allowSceneActivation = false holds those behind it.
            while (queue.Count > 0)
            {
                var (op, isLoad) = queue[0];
                if (isLoad && !op.ready) { op.ready = true; if (!op.allowSceneActivation) return; }
                if (!op.allowSceneActivation) return;
                queue.RemoveAt(0);
                op.work();
                op.Complete();
                if (isLoad) return;
            }
        }

        static void DoLoad(int index, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single) foreach (var s in loaded.ToList()) DoUnload(s);
            var (path, build) = buildList[index];
            var data = new SceneData { path = path, name = SceneUtility.NameOf(path), buildIndex = index };
            var prev = building; building = data;
            loaded.Add(data);
            Engine.buildDepth++;
            try { build?.Invoke(); }
            catch (Exception ex) { Host.ReportException(ex); }
            finally { Engine.buildDepth--; building = prev; }
            data.isLoaded = true;
            // Active-scene changes here and in DoUnload never raise activeSceneChanged, which
            // Unity raises when the active scene changes.
            if (active == null || mode == LoadSceneMode.Single || !active.isLoaded || (active.name == "Untitled" && active.roots.Count == 0)) active = data;
            if (Engine.buildDepth == 0) Engine.FlushDeferred();
            sceneLoaded?.Invoke(new Scene(data), mode);
        }
        static void DoUnload(SceneData s)
        {
            foreach (var r in s.roots.ToArray()) if (Object.Alive(r)) Engine.DestroyNow(r);
            s.isLoaded = false;
            loaded.Remove(s);
            if (active == s) active = loaded.FirstOrDefault();
            sceneUnloaded?.Invoke(new Scene(s));
        }
    }

    public static class SceneUtility
    {
        internal static string NameOf(string path) => System.IO.Path.GetFileNameWithoutExtension(path ?? "");
        /// <summary>A scene is named by its full path, its name, or its path as the Build Settings list shows it (under Assets/, no extension).</summary>
        internal static bool Matches(string buildPath, string nameOrPath) =>
            buildPath == nameOrPath || NameOf(buildPath) == nameOrPath || buildPath == "Assets/" + nameOrPath + ".unity";
        public static string GetScenePathByBuildIndex(int index) => index >= 0 && index < SceneManager.buildList.Count ? SceneManager.buildList[index].path : "";
        public static int GetBuildIndexByScenePath(string path)
        {
            for (int i = 0; i < SceneManager.buildList.Count; i++) if (Matches(SceneManager.buildList[i].path, path)) return i;
            return -1;
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal bool done; internal bool ready;
        internal Action work;
        bool allow = true;
        public bool isDone => done;
        /// <summary>
        /// Progress jumps from 0 to 0.9 to 1 in single steps, where Unity's rises gradually during
        /// the load.
        /// </summary>
        public float progress => done ? 1f : ready ? 0.9f : 0f;
        public bool allowSceneActivation { get => allow; set => allow = value; }
        /// <summary>
        /// A handler added after completion is never called here; Unity calls such a handler at
        /// once.
        /// </summary>
        public event Action<AsyncOperation> completed;
        internal void Complete() { done = true; completed?.Invoke(this); }
    }

}
