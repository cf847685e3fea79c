// Stand-in for UnityEngine.Resources: a prefab the host registers is built with its components; any other
// asset is a blank placeholder named after it (missing art).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) => Load(path, typeof(GameObject));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if (cache.TryGetValue((path, type), out Object cached) && cached) return cached;
            Object asset = Assets.Make(path, type);
            if (asset != null) cache[(path, type)] = asset;
            return asset;
        }

        /// <summary>
        /// Always returns an empty array, unlike Unity, which returns every asset of type T under
        /// the path.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object => Array.Empty<T>();

        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(GameObject));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        public static ResourceRequest LoadAsync(string path, Type type) => new ResourceRequest(() => Load(path, type));

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        internal static void Clear() => cache.Clear();
    }
}
