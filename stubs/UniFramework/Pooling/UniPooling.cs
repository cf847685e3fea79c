// Stand-in for UniFramework.Pooling.UniPooling: keeps one spawner per asset package.
using System;
using System.Collections.Generic;

namespace UniFramework.Pooling
{
    public static class UniPooling
    {
        private static readonly List<Spawner> _spawners = new List<Spawner>();
        private static bool _initialized;

        // A clean engine is a new player process: nothing is initialized.
        static UniPooling() => UnityEngine.Engine.Resetting += Destroy;

        public static void Initalize()
        {
            if (_initialized) throw new Exception($"{nameof(UniPooling)} is initialized !");
            _initialized = true;
        }

        public static void Destroy()
        {
            // The spawners are dropped without destroying any pooled object, which UniFramework's
            // Destroy does through each spawner.
            _spawners.Clear();
            _initialized = false;
        }

        public static Spawner CreateSpawner(string packageName)
        {
            if (_spawners.Exists(s => s.PackageName == packageName)) throw new Exception($"Spawner with package name is already existed : {packageName}");
            var spawner = new Spawner(packageName);
            _spawners.Add(spawner);
            return spawner;
        }
    }
}
