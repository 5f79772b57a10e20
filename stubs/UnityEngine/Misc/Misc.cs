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

    /// <summary>GPU buffer type; the project only names it in a using static directive.</summary>
    public sealed partial class GraphicsBuffer { GraphicsBuffer() { } }
}

namespace UnityEngine.Device
{
    /// <summary>Device-specific SystemInfo; the project only names its namespace.</summary>
    public static partial class SystemInfo { }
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
    public sealed class FormerlySerializedAsAttribute : Attribute { }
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
