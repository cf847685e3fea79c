// Stand-in for Post Processing v2's PostProcessManager: the volumes it tracks, dropped when the game reloads.
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class PostProcessManager
    {
        static PostProcessManager current;
        readonly List<PostProcessVolume> volumes = new List<PostProcessVolume>();
        /// <summary>Forgets the tracked volumes, as a fresh start of the game has none.</summary>
        public static void OnGameReload() => current = null;
    }
}
