// Stand-in for small UnityEngine pieces the project touches: SystemInfo, Display, QualitySettings, Gizmos/GUI (editor and debug drawing: no-ops), AnimationCurve, and namespaces it names.
using System;

namespace UnityEngine
{
    public static partial class SystemInfo
    {
        /// <summary>The stand-in reports the Windows player it stands in for (see Application.platform).</summary>
        public static string operatingSystem => "Windows 11  (10.0.22631) 64bit";
    }

    public partial class Display
    {
        public static Display main { get; } = new Display();
        /// <summary>The monitor's resolution: the stand-in's Screen.currentResolution.</summary>
        public int systemWidth => Screen.currentResolution.width;
        public int systemHeight => Screen.currentResolution.height;
    }

    public static partial class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    /// <summary>Scene-view drawing of the editor: nothing to draw in a player.</summary>
    public static partial class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    /// <summary>Immediate-mode GUI: nothing is drawn and nobody types into it, so controls give back their value.</summary>
    public static partial class GUI
    {
        public static string TextArea(Rect position, string text) => text;
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    /// <summary>A curve of keyframes joined by cubic Hermite segments, clamped outside its keys.</summary>
    [Serializable]
    public partial class AnimationCurve
    {
        [SerializeField] Keyframe[] m_Curve = new Keyframe[0];
        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public Keyframe[] keys
        {
            get => (Keyframe[])m_Curve.Clone();
            set { m_Curve = (Keyframe[])(value ?? new Keyframe[0]).Clone(); Array.Sort(m_Curve, (a, b) => a.time.CompareTo(b.time)); }
        }
        public int length => m_Curve.Length;
        public float Evaluate(float time)
        {
            var k = m_Curve;
            if (k.Length == 0) return 0f;
            if (time <= k[0].time) return k[0].value;
            if (time >= k[k.Length - 1].time) return k[k.Length - 1].value;
            int i = 0;
            while (time > k[i + 1].time) i++;
            Keyframe a = k[i], b = k[i + 1];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value; // stepped key
            float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
        }
    }

    /// <summary>GPU buffer type; the project only names it in a using static directive.</summary>
    public sealed partial class GraphicsBuffer { GraphicsBuffer() { } }
}

namespace UnityEngine.Device
{
    /// <summary>Device-specific SystemInfo (same values in a player).</summary>
    public static partial class SystemInfo
    {
        public static string operatingSystem => UnityEngine.SystemInfo.operatingSystem;
    }
}

namespace UnityEngine.Playables
{
    /// <summary>Timeline player; the project only names its namespace.</summary>
    public partial class PlayableDirector : Behaviour { }
}

namespace UnityEngine.Assertions
{
    /// <summary>Unity's assertion helpers; the project only names their namespace.</summary>
    public static partial class Assert { }
}

namespace UnityEngine.Serialization
{
    /// <summary>Keeps a field's data when it was renamed; no effect in the stand-in.</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
        public string oldName { get; }
    }
}

namespace UnityEngine.Scripting
{
    /// <summary>Keeps code from being stripped; no effect in the stand-in.</summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class PreserveAttribute : Attribute { }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    /// <summary>Social-platform user data; the project only names its namespace.</summary>
    public partial class UserProfile { }
}
