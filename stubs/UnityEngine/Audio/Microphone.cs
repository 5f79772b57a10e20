// Stand-in for UnityEngine.Microphone: the connected devices are whatever the host lists in Host.MicrophoneDevices; recording is state only.
using System.Collections.Generic;
using EngineHost;

namespace UnityEngine
{
    public static partial class Microphone
    {
        internal static readonly List<string> connected = new List<string>();
        static readonly HashSet<string> recording = new HashSet<string>();
        static Microphone() { Engine.AddReset(() => { recording.Clear(); connected.Clear(); }); }

        /// <summary>A fresh array of the connected device names on every call, like Unity.</summary>
        public static string[] devices => connected.ToArray();
        public static bool IsRecording(string deviceName) => recording.Contains(Resolve(deviceName) ?? "");
        // null or "" means the default (first) device.
        static string Resolve(string deviceName) =>
            string.IsNullOrEmpty(deviceName) ? (connected.Count > 0 ? connected[0] : null)
            : connected.Contains(deviceName) ? deviceName : null;
    }
}

namespace EngineHost
{
    public static partial class Host
    {
        /// <summary>Microphones connected to the machine (none by default); add or remove names to plug or unplug one.</summary>
        public static List<string> MicrophoneDevices => UnityEngine.Microphone.connected;
    }
}
