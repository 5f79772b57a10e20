// Stand-in for UnityEngine.ResourceManagement's operation handles: a load runs in the engine's frame loop and completes on the next frame.
using System;
using System.Collections.Generic;
using EngineHost;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None, Succeeded, Failed }

    /// <summary>One load shared by every handle to it; released when its reference count drops to 0 (handles to it turn invalid).</summary>
    internal sealed class ResourceOp
    {
        internal readonly string key; internal readonly Type type;
        internal object result; internal AsyncOperationStatus status; internal Exception exception;
        internal bool done; internal int version = 1, refCount = 1;
        internal readonly List<(Delegate original, Action<ResourceOp> call)> completed = new List<(Delegate, Action<ResourceOp>)>();
        internal ResourceOp(string key, Type type) { this.key = key; this.type = type; }

        internal void Check(int v) { if (v != version) throw new Exception("Attempting to use an invalid operation handle"); }
        internal void Finish(object asset, Exception error)
        {
            result = asset; exception = error; done = true;
            status = error == null ? AsyncOperationStatus.Succeeded : AsyncOperationStatus.Failed;
            if (error != null) Debug.LogException(error);
            var calls = completed.ToArray(); completed.Clear();
            foreach (var c in calls) Engine.Safe(() => c.call(this));
        }
    }

    public struct AsyncOperationHandle
    {
        internal readonly ResourceOp op; readonly int version;
        internal AsyncOperationHandle(ResourceOp op, int version) { this.op = op; this.version = version; }
        ResourceOp Op { get { if (op == null) throw new Exception("Attempting to use an invalid operation handle"); op.Check(version); return op; } }

        public bool IsValid() => op != null && op.version == version;
        /// <summary>True once the load finished; an invalid handle counts as done.</summary>
        public bool IsDone => !IsValid() || op.done;
        public object Result => Op.result;
    }

    public struct AsyncOperationHandle<TObject>
    {
        internal readonly ResourceOp op; readonly int version;
        internal AsyncOperationHandle(ResourceOp op, int version) { this.op = op; this.version = version; }
        ResourceOp Op { get { if (op == null) throw new Exception("Attempting to use an invalid operation handle"); op.Check(version); return op; } }

        public bool IsValid() => op != null && op.version == version;
        /// <summary>True once the load finished; an invalid handle counts as done.</summary>
        public bool IsDone => !IsValid() || op.done;
        public TObject Result => Op.result is TObject t ? t : default;
        public float PercentComplete => Op.done ? 1f : 0f;
        public static implicit operator AsyncOperationHandle(AsyncOperationHandle<TObject> h) => new AsyncOperationHandle(h.op, h.version);
    }
}
