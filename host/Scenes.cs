// The scenes and prefabs that the start routes load by name: each scene's root objects and the components
// they carry, as the engine would load them from the build.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        public static void Register()
        {
            Engine.Scenes["splash"] = () => new GameObject("SceneSplash").AddComponent<SceneSplash>();

            RegisterHall();
        }

        /// <summary>The hall and chess scenes and prefabs (HallScenes.cs).</summary>
        static partial void RegisterHall();
    }
}
