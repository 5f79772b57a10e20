// Stand-in for UnityEngine.Events: UnityEvent with runtime listeners and "persistent" listeners (the editor's wiring, copied by Instantiate).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A call wired in the editor: target object, method name and an optional fixed argument.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target; public string methodName; public object argument; public bool hasArgument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();
        /// <summary>Wires a call as the editor would (stand-in only): it survives Instantiate with its target remapped.</summary>
        public void AddPersistentListener(Object target, string methodName) => persistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
        public void AddPersistentListener(Object target, string methodName, object argument) => persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument, hasArgument = true });
        public void RemoveAllListeners() { ClearRuntime(); }
        internal abstract void ClearRuntime();
        /// <summary>
        /// Picks the first method with the call's name and parameter count, from the target's own
        /// type up through its bases; Unity also matches the parameter types for the call's mode,
        /// so here an overload with the same count but other types may be chosen.
        /// </summary>
        static MethodInfo Find(PersistentCall pc, int argc)
        {
            for (var t = pc.target.GetType(); t != null; t = t.BaseType)
                foreach (var x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (x.Name == pc.methodName && x.GetParameters().Length == argc) return x;
            return null;
        }
        protected void InvokePersistent(object[] dynamicArgs)
        {
            foreach (var pc in persistentCalls.ToArray())
            {
                if (!Object.Alive(pc.target)) continue;
                var args = pc.hasArgument ? new[] { pc.argument } : dynamicArgs;
                MethodInfo m = Find(pc, args?.Length ?? 0);
                // The editor may wire a call that takes none of the event's arguments.
                if (m == null && !pc.hasArgument && args != null) { m = Find(pc, 0); if (m != null) args = null; }
                if (m == null && pc.target.GetType().GetProperty(pc.methodName) is PropertyInfo p && p.CanWrite && args?.Length == 1) { EngineHost.Engine.Safe(() => p.SetValue(pc.target, args[0])); continue; }
                if (m == null) { Debug.LogError($"Persistent call {pc.methodName} not found on {pc.target}"); continue; }
                EngineHost.Engine.Safe(() => m.Invoke(pc.target, args));
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        internal override void ClearRuntime() => calls.Clear();
        public void Invoke()
        {
            InvokePersistent(null);
            foreach (var c in calls.ToArray()) EngineHost.Engine.Safe(() => c());
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        internal override void ClearRuntime() => calls.Clear();
        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (var c in calls.ToArray()) EngineHost.Engine.Safe(() => c(arg0));
        }
    }
}
