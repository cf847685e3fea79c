// Stand-in for UnityEngine.SceneManagement.SceneManager: loads the scenes that the host registers in
// Engine.Scenes, at the end of the frame as the engine does; an unknown scene logs the engine's error.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        static readonly List<string> loaded = new List<string>();
        static readonly List<(string name, LoadSceneMode mode, Action done)> pending = new List<(string, LoadSceneMode, Action)>();
        internal static string ActiveName = "";

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() => new Scene(ActiveName);
        public static Scene GetSceneByName(string name) => new Scene(loaded.Contains(name) ? name : null);
        internal static bool IsLoaded(string name) => loaded.Contains(name);

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!Known(sceneName)) return;
            pending.Add((sceneName, mode, null));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!Known(sceneName)) return null;
            return new AsyncOperation(() => Load(sceneName, mode));
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            if (!loaded.Contains(sceneName))
                throw new ArgumentException("Scene to unload is invalid");
            return new AsyncOperation(() => Unload(sceneName));
        }

        static string Key(string sceneName)
        {
            if (Engine.Scenes.ContainsKey(sceneName)) return sceneName;
            // A scene named by path loads by its file name, as the engine matches it.
            string shortName = System.IO.Path.GetFileNameWithoutExtension(sceneName);
            return Engine.Scenes.ContainsKey(shortName) ? shortName : null;
        }

        static bool Known(string sceneName)
        {
            if (Key(sceneName) != null) return true;
            Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }

        internal static void ProcessPending()
        {
            var due = pending.ToArray();
            pending.Clear();
            foreach (var (name, mode, _) in due) Load(name, mode);
        }

        internal static void Load(string sceneName, LoadSceneMode mode)
        {
            string name = Key(sceneName);
            // Loading an already loaded scene additively destroys and rebuilds it here, while
            // Unity would load a second copy of that scene.
            if (mode == LoadSceneMode.Single)
            {
                // Reloading a scene in Single mode sends no sceneUnloaded for its old copy here,
                // while Unity does.
                foreach (string old in loaded.ToArray()) if (old != name) sceneUnloaded?.Invoke(new Scene(old));
                Engine.DestroyScene(null);
                loaded.Clear();
            }
            else if (loaded.Contains(name)) Engine.DestroyScene(name);
            if (!loaded.Contains(name)) loaded.Add(name);
            string previous = ActiveName;
            if (mode == LoadSceneMode.Single || loaded.Count == 1) ActiveName = name;
            string building = ActiveName;
            ActiveName = name;
            Engine.Build(Engine.Scenes[name]);
            ActiveName = building;
            sceneLoaded?.Invoke(new Scene(name), mode);
            if (previous != ActiveName) activeSceneChanged?.Invoke(new Scene(previous), new Scene(ActiveName));
        }

        static void Unload(string name)
        {
            Engine.DestroyScene(name);
            loaded.Remove(name);
            if (ActiveName == name) ActiveName = loaded.FirstOrDefault() ?? "";
            sceneUnloaded?.Invoke(new Scene(name));
        }

        /// <summary>
        /// Unity has no such member; it also drops every event subscriber, so handlers must be
        /// added again after a reset.
        /// </summary>
        internal static void ResetState()
        {
            loaded.Clear();
            pending.Clear();
            ActiveName = "";
            sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null;
        }
    }
}
