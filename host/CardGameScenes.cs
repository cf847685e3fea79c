// The card games' prefabs that GameMgr's managers load by name on the way to the login, with the parts each carries.

namespace Host
{
    public static partial class Scenes
    {
        static partial void RegisterCardGames()
        {
            // DDZ3DMgr (the 3D root) is a placeholder: its references come from its reader (PrefabWiring.cs).
        }

        /// <summary>The card games' prefabs (CardGameScenes.cs).</summary>
        static partial void RegisterCardGames();
    }
}
