// Stand-in for UnityEngine.Resources: only UnloadUnusedAssets is used by the project; nothing is held in memory to unload.
using System.Collections.Generic;
using EngineHost;

namespace UnityEngine
{
    public static partial class Resources
    {
        static readonly List<AsyncOperation> unloading = new List<AsyncOperation>();
        static Resources()
        {
            Engine.AddAfterUpdate(() => { var ops = unloading.ToArray(); unloading.Clear(); foreach (var op in ops) op.Complete(); });
            Engine.AddReset(unloading.Clear);
        }
        /// <summary>Completes on the next frame.</summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            unloading.Add(op);
            return op;
        }
    }
}
