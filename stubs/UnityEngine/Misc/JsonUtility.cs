// Stand-in for UnityEngine.JsonUtility: Unity's field rules (public or [SerializeField], [Serializable] types, arrays/lists, enums as numbers) over System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static partial class JsonUtility
    {
        const int MaxDepth = 10;
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>The object's serialized fields as JSON ("" for null).</summary>
        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                WriteObject(w, obj, 0);
            return System.Text.Encoding.UTF8.GetString(ms.ToArray());
        }

        /// <summary>A new T filled from the JSON object (fields missing from the JSON keep their initial values); default for empty text.</summary>
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (type.IsPrimitive || type == typeof(string) || type.IsEnum || type.IsArray || typeof(IList).IsAssignableFrom(type) || typeof(Object).IsAssignableFrom(type) || type.IsAbstract)
                throw new ArgumentException($"Cannot deserialize JSON to new instances of type '{type.Name}.'");
            using var doc = Parse(json);
            var obj = Activator.CreateInstance(type, true);
            ReadObject(doc.RootElement, obj, 0);
            return obj;
        }

        static JsonDocument Parse(string json)
        {
            try
            {
                var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
                if (doc.RootElement.ValueKind == JsonValueKind.Object) return doc;
                doc.Dispose();
            }
            catch (JsonException) { }
            throw new ArgumentException("JSON parse error: Invalid value.");
        }

        // ---------- which fields ----------
        static bool IsStub(Type t) => t.Assembly == typeof(Object).Assembly;
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object) && !(IsStub(t) && !t.IsValueType && t != type); t = t.BaseType) chain.Insert(0, t);
            foreach (var t in chain)
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (Supported(f.FieldType, true)) yield return f;
                }
        }
        static bool Supported(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return t != typeof(IntPtr) && t != typeof(UIntPtr);
            if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && Supported(t.GetElementType(), false);
            if (IsList(t)) return allowCollection && Supported(t.GetGenericArguments()[0], false);
            if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (IsStub(t) && t.IsValueType) return true; // Vector2/3/4, Color, Rect, ...
            return t.GetCustomAttribute<SerializableAttribute>() != null && (IsStub(t) || t.Namespace?.StartsWith("System") != true);
        }
        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        static Type ElementType(Type t) => t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];

        // ---------- writing ----------
        static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            w.WriteStartObject();
            if (depth <= MaxDepth)
                foreach (var f in SerializedFields(obj.GetType()))
                {
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.FieldType, f.GetValue(obj), depth);
                }
            w.WriteEndObject();
        }
        static void WriteValue(Utf8JsonWriter w, Type t, object v, int depth)
        {
            if (t == typeof(string)) { w.WriteStringValue((string)v ?? ""); return; }
            if (t == typeof(bool)) { w.WriteBooleanValue((bool)v); return; }
            if (t == typeof(char)) { w.WriteNumberValue((char)v); return; }
            if (t.IsEnum) { w.WriteNumberValue(Convert.ToInt64(v)); return; }
            if (t == typeof(float) || t == typeof(double))
            {
                double d = Convert.ToDouble(v);
                if (double.IsNaN(d) || double.IsInfinity(d)) w.WriteRawValue(double.IsNaN(d) ? "NaN" : d > 0 ? "Infinity" : "-Infinity", true);
                else if (t == typeof(float)) w.WriteNumberValue((float)v); else w.WriteNumberValue(d);
                return;
            }
            if (t == typeof(ulong)) { w.WriteNumberValue((ulong)v); return; }
            if (t.IsPrimitive) { w.WriteNumberValue(Convert.ToInt64(v)); return; }
            if (typeof(Object).IsAssignableFrom(t))
            {
                w.WriteStartObject(); w.WriteNumber("instanceID", Object.Alive((Object)v) ? ((Object)v).GetInstanceID() : 0); w.WriteEndObject();
                return;
            }
            if (t.IsArray || IsList(t))
            {
                w.WriteStartArray();
                if (v != null) foreach (var e in (IEnumerable)v) WriteValue(w, ElementType(t), e, depth);
                w.WriteEndArray();
                return;
            }
            // Unity never writes null for a serializable class: it writes one with its initial values.
            WriteObject(w, v ?? Activator.CreateInstance(t, true), depth + 1);
        }

        // ---------- reading ----------
        static void ReadObject(JsonElement e, object target, int depth)
        {
            if (e.ValueKind != JsonValueKind.Object || depth > MaxDepth) return;
            foreach (var f in SerializedFields(target.GetType()))
                if (e.TryGetProperty(f.Name, out var p) && TryRead(p, f.FieldType, f.GetValue(target), depth, out var v))
                    f.SetValue(target, v);
        }
        static bool TryRead(JsonElement e, Type t, object current, int depth, out object value)
        {
            value = null;
            switch (e.ValueKind)
            {
                case JsonValueKind.String when t == typeof(string): value = e.GetString(); return true;
                case JsonValueKind.Null when t == typeof(string): value = ""; return true;
                case JsonValueKind.True when t == typeof(bool): value = true; return true;
                case JsonValueKind.False when t == typeof(bool): value = false; return true;
                case JsonValueKind.Number when t.IsEnum: value = Enum.ToObject(t, (long)e.GetDouble()); return true;
                case JsonValueKind.Number when t.IsPrimitive && t != typeof(bool):
                    try { value = t == typeof(ulong) ? e.GetUInt64() : Convert.ChangeType(e.GetDouble(), t); return true; }
                    catch (Exception) { return false; }
                case JsonValueKind.Array when t.IsArray || IsList(t):
                {
                    var et = ElementType(t);
                    var items = new List<object>();
                    foreach (var x in e.EnumerateArray())
                        items.Add(TryRead(x, et, null, depth, out var item) ? item : et.IsValueType ? Activator.CreateInstance(et) : null);
                    if (t.IsArray) { var a = Array.CreateInstance(et, items.Count); for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i); value = a; }
                    else { var l = (IList)Activator.CreateInstance(t); foreach (var x in items) l.Add(x); value = l; }
                    return true;
                }
                case JsonValueKind.Object when !typeof(Object).IsAssignableFrom(t) && !t.IsPrimitive && t != typeof(string) && !t.IsArray && !IsList(t):
                    value = current ?? Activator.CreateInstance(t, true);
                    ReadObject(e, value, depth + 1);
                    return true;
            }
            return false;
        }
    }
}
