// Stand-in for the system's shell verbs (System.Diagnostics.Process started on a file with a verb such as "print"): nothing is launched and no printer is reached; the host reads the requests in Host.StartedProcesses.
using System.Collections.Generic;
using System.Diagnostics;

/// <summary>The process the project's scripts start (they name it through "using System.Diagnostics": a type of the
/// global namespace is found before a using directive's, so this one is theirs). Start records StartInfo.</summary>
public class Process
{
    static Process() { EngineHost.Engine.AddReset(EngineHost.Host.StartedProcesses.Clear); }
    public ProcessStartInfo StartInfo { get; set; } = new ProcessStartInfo();
    public bool Start() { EngineHost.Host.StartedProcesses.Add(StartInfo); return true; }
}

namespace EngineHost
{
    public static partial class Host
    {
        /// <summary>What the project asked the system to start (FileName, Verb), in order; nothing was started.</summary>
        public static readonly List<ProcessStartInfo> StartedProcesses = new List<ProcessStartInfo>();
    }
}
