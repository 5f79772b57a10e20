// Stand-in for Unity's Instantiate: deep copy of a GameObject tree, serialized fields copied and references inside the copy remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace EngineHost
{
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, (Vector3 pos, Quaternion rot)? at)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Engine.buildDepth++;
            GameObject clone;
            try
            {
                clone = CloneTree(srcGo, map);
                clone.name = srcGo.name + "(Clone)";
                foreach (var kv in map.ToArray()) if (kv.Key is Component sc) CopyFields(sc, (Component)kv.Value, map);
                foreach (var kv in map.ToArray()) if (kv.Key is Transform st)
                    {
                        var ct = (Transform)kv.Value;
                        ct.children = st.children.Select(ch => (Transform)map[ch]).ToList();
                        foreach (var ch in ct.children) ch.parentField = ct;
                    }
            }
            finally { Engine.buildDepth--; }
            var rootT = clone.transform;
            rootT.parentField = null;
            Engine.AddRoot(clone, null);
            if (parent != null)
            {
                Engine.RemoveRoot(clone);
                rootT.parentField = parent; parent.children.Add(rootT); clone.sceneData = null;
                // With worldPositionStays set, only the source's world position is restored.
                // Unity's Instantiate with a parent and instantiateInWorldSpace also keeps the
                // source's world rotation and scale, but here they stay at the local values copied
                // from the source.
                if (worldPositionStays && at == null)
                {
                    var wp = srcGo.transform.position; rootT.position = wp;
                }
            }
            if (at != null) { rootT.position = at.Value.pos; rootT.rotation = at.Value.rot; }
            var comps = new List<Component>();
            void Walk(Transform t) { comps.AddRange(t.gameObject.components); foreach (var ch in t.children) Walk(ch); }
            Walk(rootT);
            foreach (var c in comps) Engine.deferred.Remove(c);
            if (Engine.buildDepth > 0) Engine.deferred.AddRange(comps);
            else foreach (var c in comps) Engine.Activate(c);
            return original is GameObject ? clone : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(true) { name = src.name, tag = src.tag, layer = src.layer };
            g.activeSelfField = src.activeSelfField;
            map[src] = g;
            Engine.gameObjects.Add(g);
            foreach (var c in src.components)
            {
                if (c.isDestroyed) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                g.AttachRaw(cc);
                if (cc is MonoBehaviour mb) Engine.behaviours.Add(mb);
                map[c] = cc;
            }
            foreach (var ch in src.transform.children) CloneTree(ch.gameObject, map);
            return g;
        }

        static bool IsStubType(Type t) => t.Assembly == typeof(Object).Assembly;

        internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool stub = IsStubType(t);
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!stub)
                    {
                        bool serialized = (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && !f.IsInitOnly;
                        if (!serialized || !Serializable(f.FieldType)) continue;
                    }
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, stub));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (IsStubType(t)) return true;
            if (t.IsInterface || t.IsAbstract) return false;
            return t.GetCustomAttribute<SerializableAttribute>() != null && !t.IsGenericType;
        }

        static object CopyValue(object v, Dictionary<object, object> map, bool shallowOk)
        {
            // A null field of a custom serializable class stays null in the copy here. Unity's
            // serializer cannot hold null for such a field, so its clone gets a new default
            // instance.
            if (v == null) return null;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, shallowOk), i);
                return na;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in list) nl.Add(CopyValue(e, map, shallowOk));
                return nl;
            }
            if (t.IsValueType)
            {
                if (IsStubType(t) || t.IsPrimitive) return v;
                var boxed = Activator.CreateInstance(t);
                CopyFields(v, boxed, map);
                return boxed;
            }
            if (t.GetCustomAttribute<SerializableAttribute>() != null || IsStubType(t))
            {
                if (v is Delegate) return null;
                object copy;
                try { copy = Activator.CreateInstance(t, true); } catch { return v; }
                CopyFields(v, copy, map);
                return copy;
            }
            return shallowOk ? v : null;
        }
    }
}
