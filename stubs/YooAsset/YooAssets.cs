// Stand-in for YooAsset.YooAssets: the registry of resource packages.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace YooAsset
{
    public static class YooAssets
    {
        private static readonly Dictionary<string, ResourcePackage> _packages = new Dictionary<string, ResourcePackage>();

        public static bool Initialized { get; private set; }

        // A clean engine is a new player process: nothing is initialized.
        static YooAssets() => Engine.Resetting += Destroy;

        public static void Initialize()
        {
            if (Initialized) { Debug.LogWarning($"{nameof(YooAssets)} is initialized !"); return; }
            Initialized = true;
        }

        public static void Destroy()
        {
            _packages.Clear();
            Initialized = false;
        }

        public static ResourcePackage CreatePackage(string packageName)
        {
            if (!Initialized) throw new Exception($"{nameof(YooAssets)} not initialize !");
            if (_packages.ContainsKey(packageName)) throw new Exception($"Package {packageName} already existed !");
            var package = new ResourcePackage(packageName);
            _packages.Add(packageName, package);
            return package;
        }

        public static ResourcePackage GetPackage(string packageName)
        {
            ResourcePackage package = TryGetPackage(packageName);
            if (package == null) Debug.LogError($"Can not found asset package : {packageName}");
            return package;
        }

        public static ResourcePackage TryGetPackage(string packageName)
        {
            _packages.TryGetValue(packageName ?? string.Empty, out ResourcePackage package);
            return package;
        }

        public static void DestroyPackage(string packageName) => _packages.Remove(packageName);
        public static void DestroyByPackageName(params string[] packageNames) { foreach (string name in packageNames) DestroyPackage(name); }

        /// <summary>
        /// Empty here; in YooAsset this caps the milliseconds its operation system spends on
        /// asynchronous operations each frame.
        /// </summary>
        public static void SetOperationSystemMaxTimeSlice(long milliseconds) { }
    }
}
