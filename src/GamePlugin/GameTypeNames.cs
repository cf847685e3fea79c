namespace GamePlugin
{
    /// <summary>
    /// The game names the host app and the enter parameters use.
    /// </summary>
    public static class GameTypeNames
    {
        public const string GAME_FISH = "Fish";
        public const string GAME_DDZ = "DDZ";
        public const string GAME_MJ = "MJ";
    }
}
