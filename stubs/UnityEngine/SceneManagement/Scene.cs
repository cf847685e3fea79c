// Stand-in for UnityEngine.SceneManagement.Scene: a loaded (or unknown) scene by name.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
        public bool isLoaded => name != null && SceneManager.IsLoaded(name);
        public bool IsValid() => isLoaded;
        /// <summary>
        /// There is no loaded check here, while Unity throws ArgumentException for an invalid or
        /// unloaded scene.
        /// </summary>
        public GameObject[] GetRootGameObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject root in Engine.Roots()) if (root.sceneName == name) list.Add(root);
            return list.ToArray();
        }
        public void GetRootGameObjects(List<GameObject> rootGameObjects)
        {
            rootGameObjects.Clear();
            rootGameObjects.AddRange(GetRootGameObjects());
        }
    }
}
