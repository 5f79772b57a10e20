// Stand-in host asset registry (not part of Unity): the assets an Addressables build would hold, registered by key (address or GUID).
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace EngineHost
{
    public static partial class Host
    {
        /// <summary>Makes an asset loadable under a key (an Addressables address or an AssetReference GUID); one key may hold assets of several types.</summary>
        public static void RegisterAsset(string key, Object asset)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            if (asset is null) throw new ArgumentNullException(nameof(asset));
            AssetRegistry.Add(key, asset);
        }
    }

    internal static class AssetRegistry
    {
        static readonly Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>>();
        static AssetRegistry() { Engine.AddReset(assets.Clear); }

        internal static void Add(string key, Object asset)
        {
            if (!assets.TryGetValue(key, out var list)) assets[key] = list = new List<Object>();
            list.Remove(asset); list.Add(asset);
        }
        internal static bool Contains(string key) => key != null && assets.ContainsKey(key);
        /// <summary>The asset under key that is a <paramref name="type"/>, or null.</summary>
        internal static Object Find(string key, Type type)
        {
            if (key == null || !assets.TryGetValue(key, out var list)) return null;
            foreach (var a in list) if (Object.Alive(a) && type.IsInstanceOfType(a)) return a;
            return null;
        }
    }
}
