// Stand-in for UnityEngine.AssetBundle: a bundle by name whose loads give blank placeholder assets (missing art).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly Dictionary<string, AssetBundle> loaded = new Dictionary<string, AssetBundle>();

        internal static AssetBundle Named(string name)
        {
            if (!loaded.TryGetValue(name, out AssetBundle b) || b == null) loaded[name] = b = new AssetBundle { name = name };
            return b;
        }
        public static AssetBundle LoadFromMemory(byte[] binary) => binary == null ? null : Named("memory" + binary.Length);

        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        /// <summary>
        /// Any name gives a new placeholder asset here; Unity gives null for a name the bundle
        /// lacks.
        /// </summary>
        public Object LoadAsset(string name, Type type) => Assets.Make(name, type == typeof(Object) ? typeof(GameObject) : type);
        public AssetBundleRequest LoadAssetAsync(string name) => LoadAssetAsync(name, typeof(Object));
        public AssetBundleRequest LoadAssetAsync(string name, Type type) => new AssetBundleRequest(() => LoadAsset(name, type));
        /// <summary>
        /// Always empty here; Unity lists the bundle's contents.
        /// </summary>
        public T[] LoadAllAssets<T>() where T : Object => Array.Empty<T>();
        public string[] GetAllAssetNames() => Array.Empty<string>();
        public void Unload(bool unloadAllLoadedObjects) { loaded.Remove(name); Destroy(this); }
    }
}
