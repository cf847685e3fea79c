// Stand-in for Post Processing v2's PostProcessManager: its one instance, dropped when the game reloads.
namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class PostProcessManager
    {
        static PostProcessManager current;
        /// <summary>Forgets the instance, as a fresh start of the game has none.</summary>
        public static void OnGameReload() => current = null;
    }
}
