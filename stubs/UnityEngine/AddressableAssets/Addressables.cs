// Stand-in for UnityEngine.AddressableAssets: loads assets the host registered (Host.RegisterAsset) by address or GUID, completing on the next frame.
using System;
using System.Collections.Generic;
using EngineHost;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.AddressableAssets
{
    public static partial class Addressables
    {
        static readonly Dictionary<(string, Type), ResourceOp> live = new Dictionary<(string, Type), ResourceOp>();
        static readonly List<ResourceOp> pending = new List<ResourceOp>();
        static Addressables()
        {
            Engine.AddAfterUpdate(() =>
            {
                foreach (var op in pending.ToArray())
                {
                    pending.Remove(op);
                    var asset = AssetRegistry.Find(op.key, op.type);
                    op.Finish(asset, asset == null ? new InvalidKeyException(op.key, op.type) : null);
                }
            });
            Engine.AddReset(() => { live.Clear(); pending.Clear(); });
        }

        /// <summary>Loads the asset of type T under key (an address, a GUID or an AssetReference); a load of the same key and type already held is shared and counted.</summary>
        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key)
        {
            string k = key is AssetReference r ? r.RuntimeKey?.ToString() : key?.ToString();
            var id = (k ?? "", typeof(TObject));
            if (live.TryGetValue(id, out var op)) op.refCount++;
            else { live[id] = op = new ResourceOp(k, typeof(TObject)); pending.Add(op); }
            return new AsyncOperationHandle<TObject>(op, op.version);
        }

        public static void Release<TObject>(AsyncOperationHandle<TObject> handle) => Release((AsyncOperationHandle)handle);
        /// <summary>Drops one reference; at none left the load is let go and every handle to it becomes invalid.</summary>
        public static void Release(AsyncOperationHandle handle)
        {
            if (!handle.IsValid()) throw new Exception("Attempting to use an invalid operation handle");
            var op = handle.op;
            if (--op.refCount > 0) return;
            op.version++;
            pending.Remove(op);
            live.Remove((op.key ?? "", op.type));
        }
    }

    /// <summary>A serialized link to an addressable asset by GUID.</summary>
    [Serializable]
    public partial class AssetReference
    {
        [SerializeField] string m_AssetGUID = "";
        [NonSerialized] AsyncOperationHandle operation;

        public AssetReference() { }
        public AssetReference(string guid) { m_AssetGUID = guid ?? ""; }
        public virtual object RuntimeKey => m_AssetGUID;
        /// <summary>True when the key is a well-formed GUID, or (stand-in) a key the host registered.</summary>
        public virtual bool RuntimeKeyIsValid() => Guid.TryParse(m_AssetGUID, out _) || AssetRegistry.Contains(m_AssetGUID);

        /// <summary>Loads the referenced asset; a second load before the first is released logs an error and returns an invalid handle, as in Unity.</summary>
        public virtual AsyncOperationHandle<TObject> LoadAssetAsync<TObject>()
        {
            if (operation.IsValid())
            {
                Debug.LogError("Attempting to load AssetReference that has already been loaded. Handle is exposed through getter OperationHandle");
                return default;
            }
            var h = Addressables.LoadAssetAsync<TObject>(RuntimeKey);
            operation = h;
            return h;
        }
        public override string ToString() => "[" + m_AssetGUID + "]";
    }

    public class InvalidKeyException : Exception
    {
        public object Key { get; }
        public Type Type { get; }
        public InvalidKeyException(object key, Type type) : base($"No Location found for Key={key}, Type={type}") { Key = key; Type = type; }
    }
}
