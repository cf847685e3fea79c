// Stand-in for UniFramework.Singleton.UniSingleton: creates singletons, runs their OnUpdate once a frame from a
// kept driver object, and runs coroutines on that driver.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UniFramework.Singleton
{
    public static class UniSingleton
    {
        private class Driver : MonoBehaviour
        {
            void Update() => UniSingleton.Update();
        }

        private static readonly List<ISingleton> _singletons = new List<ISingleton>();
        private static GameObject _driver;
        private static bool _initialized;

        // A clean engine is a new player process: nothing is initialized.
        static UniSingleton() => Engine.Resetting += () => { _singletons.Clear(); _driver = null; _initialized = false; };

        public static void Initialize()
        {
            if (_initialized) throw new Exception($"{nameof(UniSingleton)} is initialized !");
            _initialized = true;
            _driver = new GameObject($"[{nameof(UniSingleton)}]");
            _driver.AddComponent<Driver>();
            UnityEngine.Object.DontDestroyOnLoad(_driver);
        }

        public static void Destroy()
        {
            if (!_initialized) return;
            for (int i = _singletons.Count - 1; i >= 0; i--) _singletons[i].OnDestroy();
            _singletons.Clear();
            if (_driver != null) UnityEngine.Object.Destroy(_driver);
            _driver = null;
            _initialized = false;
        }

        private static void Update()
        {
            // Runs in creation order here; UniFramework's CreateSingleton also takes a priority
            // that orders the updates.
            foreach (ISingleton singleton in _singletons.ToArray()) singleton.OnUpdate();
        }

        public static T CreateSingleton<T>(object createParam = null) where T : class, ISingleton
        {
            if (!_initialized) throw new Exception($"{nameof(UniSingleton)} is not initialized !");
            if (_singletons.Exists(s => s is T)) throw new Exception($"Singleton is exist : {typeof(T)}");
            T instance = (T)Activator.CreateInstance(typeof(T), true);
            instance.OnCreate(createParam);
            _singletons.Add(instance);
            return instance;
        }

        public static Coroutine StartCoroutine(IEnumerator coroutine) => _driver.GetComponent<Driver>().StartCoroutine(coroutine);
    }
}
