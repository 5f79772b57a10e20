// Stand-in engine core: the headless player loop behind the UnityEngine stand-in (lifecycle, coroutines, Invoke, destroy, scenes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace EngineHost
{
    internal static class Engine
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();
        static readonly List<CoroutineState> coroutines = new List<CoroutineState>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int buildDepth;
        internal static readonly List<Component> deferred = new List<Component>();
        internal static bool inEndOfFrame;
        /// <summary>True while Frame runs; host calls between frames act as part of the coming frame (its input).</summary>
        static bool inFrame;

        internal static event Action BeforeUpdate, AfterUpdate, AfterLateUpdate, OnReset;
        internal static void AddBeforeUpdate(Action a) => BeforeUpdate += a;
        internal static void AddAfterUpdate(Action a) => AfterUpdate += a;
        internal static void AddAfterLateUpdate(Action a) => AfterLateUpdate += a;
        internal static void AddReset(Action a) => OnReset += a;

        internal static void Reset()
        {
            foreach (var g in gameObjects.ToArray()) { g.isDestroyed = true; foreach (var c in g.components) c.isDestroyed = true; }
            gameObjects.Clear(); behaviours.Clear(); pendingDestroy.Clear(); coroutines.Clear(); invokes.Clear(); deferred.Clear();
            buildDepth = 0;
            OnReset?.Invoke();
        }

        // ---------- registry ----------
        internal static void RegisterGameObject(GameObject g)
        {
            gameObjects.Add(g);
            AddRoot(g, null);
        }
        internal static IEnumerable<GameObject> AllGameObjects() => gameObjects.Where(g => Object.Alive(g) && !g.isAsset);
        internal static IEnumerable<T> FindObjects<T>(bool includeInactive) where T : Object
        {
            foreach (var g in SceneManager.OrderedObjects())
            {
                if (!includeInactive && !g.activeInHierarchy) continue;
                if (g is T t) yield return t;
                foreach (var c in g.components.ToArray()) if (c is T tc && Object.Alive(c)) yield return tc;
            }
        }
        internal static GameObject FindGameObject(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/').Split('/', 2);
                foreach (var r in SceneManager.OrderedObjects().Where(g => g.transform.parentField == null && g.name == parts[0]))
                {
                    var t = r.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return SceneManager.OrderedObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        internal static void AddRoot(GameObject g, SceneData scene)
        {
            if (g.isAsset) return;
            scene ??= SceneManager.SceneForNewObjects();
            g.sceneData = scene;
            if (scene != null && !scene.roots.Contains(g)) scene.roots.Add(g);
        }
        internal static void RemoveRoot(GameObject g)
        {
            g.sceneData?.roots.Remove(g);
        }
        internal static SceneData SceneOfOrActive(GameObject g) => g.transform.root.gameObject.sceneData ?? SceneManager.SceneForNewObjects();
        internal static int RootIndex(GameObject g) => g.sceneData?.roots.IndexOf(g) ?? 0;

        internal static void UpgradeToRect(GameObject g)
        {
            var old = g.transform; var rt = new RectTransform();
            rt.gameObjectField = g; rt.parentField = old.parentField; rt.children = old.children;
            rt.localRotationField = old.localRotationField; rt.localScaleField = old.localScaleField;
            rt.localPositionField = old.localPositionField;
            if (old.parentField != null) { var i = old.parentField.children.IndexOf(old); old.parentField.children[i] = rt; }
            foreach (var c in rt.children) c.parentField = rt;
            g.components[0] = rt;
            old.isDestroyed = true;
        }
        internal static void RectChanged(RectTransform rt)
        {
            if (!rt.gameObject.activeInHierarchy) return;
            foreach (var mb in rt.gameObject.components.OfType<MonoBehaviour>().ToArray())
                if (mb.awakened && mb.enabledField) CallMessage(mb, "OnRectTransformDimensionsChange", null);
        }

        // ---------- lifecycle ----------
        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (buildDepth > 0 || c.gameObject.isAsset) { deferred.Add(c); return; }
            Activate(c);
        }
        internal static void Activate(Component c)
        {
            if (c.isDestroyed || !c.gameObject.activeInHierarchy) return;
            if (c is MonoBehaviour mb)
            {
                if (!mb.awakened) { mb.awakened = true; CallMessage(mb, "Awake", null); }
                if (mb.enabledField && !mb.onEnableCalled && Object.Alive(mb) && mb.gameObject.activeInHierarchy) { mb.onEnableCalled = true; CallMessage(mb, "OnEnable", null); }
            }
            else if (c is Behaviour b && c is IEngineComponent ec && b.enabledField) ec.OnEngineEnable();
        }
        internal static void Deactivate(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.onEnableCalled) { mb.onEnableCalled = false; CallMessage(mb, "OnDisable", null); }
            }
            else if (c is IEngineComponent ec) ec.OnEngineDisable();
        }
        internal static void FlushDeferred()
        {
            var list = deferred.ToList(); deferred.Clear();
            // Unity runs Awake+OnEnable per object in hierarchy order once the whole scene exists.
            foreach (var c in list) if (!c.gameObject.isAsset) Activate(c);
        }
        internal static List<GameObject> SnapshotActive(GameObject g)
        {
            var list = new List<GameObject>();
            void Walk(Transform t) { if (t.gameObject.activeInHierarchy) list.Add(t.gameObject); foreach (var ch in t.children) Walk(ch); }
            Walk(g.transform);
            list.Add(g); // marker: root of change
            return list;
        }
        internal static void ApplyActiveChanges(List<GameObject> before)
        {
            var root = before[before.Count - 1];
            var was = new HashSet<GameObject>(before.Take(before.Count - 1));
            var all = new List<GameObject>();
            void Walk(Transform t) { all.Add(t.gameObject); foreach (var ch in t.children.ToArray()) Walk(ch); }
            Walk(root.transform);
            if (buildDepth > 0) return;
            foreach (var g in all)
            {
                bool now = g.activeInHierarchy, then = was.Contains(g);
                if (now && !then) foreach (var c in g.components.ToArray()) Activate(c);
                else if (!now && then)
                {
                    foreach (var c in g.components.ToArray()) Deactivate(c);
                    foreach (var mb in g.components.OfType<MonoBehaviour>()) StopAllCoroutines(mb);
                }
            }
        }
        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.gameObject.activeInHierarchy || buildDepth > 0) return;
            if (b.enabledField) Activate(b); else Deactivate(b);
        }

        // ---------- messages ----------
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc && !x.IsGenericMethodDefinition);
                if (m != null) break;
            }
            methodCache[key] = m;
            return m;
        }
        internal static void CallMessage(MonoBehaviour mb, string name, object arg)
        {
            var m = FindMethod(mb.GetType(), name, arg == null ? 0 : 1) ?? (arg != null ? null : null);
            if (m == null && arg != null) m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return;
            try
            {
                var r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                // Any message whose method returns an IEnumerator is started as a coroutine here,
                // including Update, LateUpdate, FixedUpdate and invoked methods. Unity runs Start
                // that way but logs an error for an Update declared as a coroutine.
                if (r is IEnumerator e) StartCoroutine(mb, e, null);
            }
            catch (TargetInvocationException ex) { Host.ReportException(ex.InnerException ?? ex); }
        }
        internal static void Safe(Action a)
        {
            try { a(); } catch (TargetInvocationException ex) { Host.ReportException(ex.InnerException ?? ex); } catch (Exception ex) { Host.ReportException(ex); }
        }

        // ---------- frame ----------
        internal static void Frame()
        {
            Time.Advance();
            inFrame = true;
            foreach (var mb in behaviours.ToArray())
                if (Object.Alive(mb) && !mb.started && mb.awakened && mb.enabledField && mb.gameObject.activeInHierarchy)
                { mb.started = true; CallMessage(mb, "Start", null); }
            // each frame is one fixed step: FixedUpdate comes before Update, as the engine runs it
            foreach (var mb in behaviours.ToArray())
                if (LoopMessages(mb.GetType()).fix && Object.Alive(mb) && mb.started && mb.enabledField && mb.gameObject.activeInHierarchy) CallMessage(mb, "FixedUpdate", null);
            SafeEvent(BeforeUpdate);
            foreach (var mb in behaviours.ToArray())
                if (LoopMessages(mb.GetType()).update && Object.Alive(mb) && mb.started && mb.enabledField && mb.gameObject.activeInHierarchy) CallMessage(mb, "Update", null);
            RunInvokes();
            RunCoroutines(false);
            SceneManager.ProcessOperations();
            SafeEvent(AfterUpdate);
            foreach (var mb in behaviours.ToArray())
                if (LoopMessages(mb.GetType()).late && Object.Alive(mb) && mb.started && mb.enabledField && mb.gameObject.activeInHierarchy) CallMessage(mb, "LateUpdate", null);
            SafeEvent(AfterLateUpdate);
            inEndOfFrame = true; RunCoroutines(true); inEndOfFrame = false;
            ProcessDestroy();
            inFrame = false;
            Input.EndFrame();
        }
        /// <summary>Per script type, whether it has an Update / LateUpdate / FixedUpdate (most UI components have none): the frame loops skip the others at once.</summary>
        static readonly Dictionary<Type, (bool update, bool late, bool fix)> loopMessages = new Dictionary<Type, (bool, bool, bool)>();
        static (bool update, bool late, bool fix) LoopMessages(Type t)
        {
            if (!loopMessages.TryGetValue(t, out var r)) loopMessages[t] = r = (FindMethod(t, "Update", 0) != null, FindMethod(t, "LateUpdate", 0) != null, FindMethod(t, "FixedUpdate", 0) != null);
            return r;
        }
        static void SafeEvent(Action a) { if (a == null) return; foreach (Action d in a.GetInvocationList()) Safe(d); }

        // ---------- destroy ----------
        internal static void ScheduleDestroy(Object o, float t) => pendingDestroy.Add((o, Time.time + t));
        static void ProcessDestroy()
        {
            var due = pendingDestroy.Where(p => p.at <= Time.time + 1e-6f).ToList();
            foreach (var p in due) pendingDestroy.Remove(p);
            foreach (var p in due) if (Object.Alive(p.obj)) DestroyNow(p.obj);
        }
        internal static void DestroyNow(Object o)
        {
            if (o is GameObject g)
            {
                var all = new List<GameObject>();
                void Walk(Transform t) { all.Add(t.gameObject); foreach (var ch in t.children.ToArray()) Walk(ch); }
                Walk(g.transform);
                foreach (var x in all) if (x.activeInHierarchy) foreach (var c in x.components.ToArray()) Deactivate(c);
                foreach (var x in all)
                    foreach (var c in x.components.ToArray())
                    {
                        if (c is MonoBehaviour mb) { StopAllCoroutines(mb); CancelInvoke(mb, null); if (mb.awakened) CallMessage(mb, "OnDestroy", null); }
                        else if (c is IEngineComponent ec) ec.OnEngineDestroy();
                    }
                if (g.transform.parentField != null) g.transform.parentField.children.Remove(g.transform); else RemoveRoot(g);
                foreach (var x in all) { x.isDestroyed = true; foreach (var c in x.components) { c.isDestroyed = true; if (c is MonoBehaviour mb) behaviours.Remove(mb); } gameObjects.Remove(x); }
            }
            else if (o is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c.gameObject.activeInHierarchy) Deactivate(c);
                if (c is MonoBehaviour mb) { StopAllCoroutines(mb); CancelInvoke(mb, null); if (mb.awakened) CallMessage(mb, "OnDestroy", null); behaviours.Remove(mb); }
                else if (c is IEngineComponent ec) ec.OnEngineDestroy();
                c.gameObject.components.Remove(c);
                c.isDestroyed = true;
            }
            else o.isDestroyed = true;
        }

        // ---------- coroutines ----------
        internal sealed class CoroutineState
        {
            public MonoBehaviour owner; public IEnumerator root; public string methodName;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object waitOn; public float waitUntil; public bool endOfFrame; public bool done; public Coroutine handle;
            /// <summary>The frame of the last yield: a yield null resumes in a later frame, as in Unity.</summary>
            public int frame;
        }
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{mb.name}' is inactive!");
                return null;
            }
            var st = new CoroutineState { owner = mb, root = routine, methodName = methodName };
            st.handle = new Coroutine(st);
            st.stack.Push(routine);
            coroutines.Add(st);
            Step(st);
            return st.handle;
        }
        static void Step(CoroutineState st)
        {
            st.waitOn = null; st.endOfFrame = false; st.waitUntil = 0; st.frame = Time.frameCount + (inFrame ? 0 : 1);
            while (!st.done)
            {
                if (st.stack.Count == 0) { Finish(st); return; }
                var top = st.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Host.ReportException(ex); Finish(st); return; }
                if (st.done) return;
                if (!more) { st.stack.Pop(); continue; }
                var y = top.Current;
                switch (y)
                {
                    case null: return;
                    case WaitForSeconds w: st.waitUntil = Time.time + w.seconds; st.waitOn = w; return;
                    // WaitForSecondsRealtime is matched before the IEnumerator case, so its
                    // waitTime is counted on scaled Time.time, as WaitForSeconds is. Unity waits
                    // on real time, but here the wait runs longer when timeScale is below 1 and
                    // does not end while timeScale stays 0. Its own keepWaiting is never asked.
                    case WaitForSecondsRealtime wr: st.waitUntil = Time.time + wr.waitTime; st.waitOn = wr; return;
                    case WaitForEndOfFrame _: st.endOfFrame = true; return;
                    case Coroutine c: if (c.state == null || c.state.done) continue; st.waitOn = c; return;
                    case AsyncOperation op: if (op.isDone) continue; st.waitOn = op; return;
                    case IEnumerator e: st.stack.Push(e); continue;
                    default: return;
                }
            }
        }
        static void Finish(CoroutineState st) { st.done = true; coroutines.Remove(st); }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var st in coroutines.ToArray())
            {
                if (st.done || st.endOfFrame != endOfFrame) continue;
                if (!Object.Alive(st.owner)) { Finish(st); continue; }
                if (st.waitOn == null && !endOfFrame && st.frame >= Time.frameCount) continue;
                if (st.waitOn is WaitForSeconds || st.waitOn is WaitForSecondsRealtime) { if (Time.time + 1e-5f < st.waitUntil) continue; }
                else if (st.waitOn is Coroutine c) { if (!c.state.done) continue; }
                else if (st.waitOn is AsyncOperation op) { if (!op.isDone) continue; }
                Step(st);
            }
        }
        internal static void StopCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            foreach (var st in coroutines.ToArray()) if (st.owner == mb && (st.root == routine || st.stack.Contains(routine))) Finish(st);
        }
        /// <summary>
        /// The mb argument is ignored, so a handle stops its coroutine whichever behaviour this is
        /// called on. Unity only stops a coroutine through the MonoBehaviour that started it.
        /// </summary>
        internal static void StopCoroutine(MonoBehaviour mb, Coroutine c) { if (c?.state != null && !c.state.done) Finish(c.state); }
        internal static void StopAllCoroutines(MonoBehaviour mb)
        {
            foreach (var st in coroutines.ToArray()) if (ReferenceEquals(st.owner, mb)) Finish(st);
        }

        // ---------- Invoke ----------
        sealed class InvokeEntry { public MonoBehaviour mb; public string name; public float at; public float repeat; }
        internal static void AddInvoke(MonoBehaviour mb, string name, float t, float repeat) => invokes.Add(new InvokeEntry { mb = mb, name = name, at = Time.time + t, repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour mb, string name) => invokes.RemoveAll(i => ReferenceEquals(i.mb, mb) && (name == null || i.name == name));
        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || i.at > Time.time + 1e-5f) continue;
                if (!Object.Alive(i.mb)) { invokes.Remove(i); continue; }
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                if (FindMethod(i.mb.GetType(), i.name, 0) == null) Debug.LogError($"Trying to Invoke method: {i.mb.GetType().Name}.{i.name} couldn't be called.");
                CallMessage(i.mb, i.name, null);
            }
        }
    }

    /// <summary>Engine-side hooks for built-in (non-MonoBehaviour) components of the stand-in.</summary>
    internal interface IEngineComponent
    {
        void OnEngineEnable();
        void OnEngineDisable();
        void OnEngineDestroy();
    }
}

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime; float until = -1;
        public override bool keepWaiting { get { if (until < 0) until = Time.realtimeSinceStartup + waitTime; if (Time.realtimeSinceStartup + 1e-5f >= until) { until = -1; return false; } return true; } }
    }
    public sealed class WaitUntil : CustomYieldInstruction { readonly Func<bool> p; public WaitUntil(Func<bool> predicate) { p = predicate; } public override bool keepWaiting => !p(); }
    public sealed class Coroutine : YieldInstruction { internal EngineHost.Engine.CoroutineState state; internal Coroutine(EngineHost.Engine.CoroutineState s) { state = s; } }

    public static partial class Time
    {
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Any float is accepted here, and a negative value makes time and deltaTime run backwards.
        /// Unity rejects a timeScale outside 0 to 100 with an error.
        /// </summary>
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        /// <summary>
        /// This follows the simulated unscaled time, not a real clock as in Unity, so it moves only
        /// when Advance runs and stays put while the host is idle between frames.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        /// <summary>Fixed step of the stand-in's frame loop, in seconds.</summary>
        internal static float step = 1f / 60f;
        internal static void Advance()
        {
            frameCount++;
            // deltaTime is always the fixed step times timeScale and unscaledDeltaTime the bare
            // step, never measured wall-clock time as in Unity. With step 1/60 and timeScale 0.5,
            // each frame adds about 0.0167 to unscaledTime and 0.0083 to time.
            unscaledDeltaTime = step; deltaTime = step * timeScale;
            unscaledTime += step; time += deltaTime;
        }
        internal static void Reset() { time = 0; unscaledTime = 0; deltaTime = 0; unscaledDeltaTime = 0; frameCount = 0; timeScale = 1; }
    }
}
