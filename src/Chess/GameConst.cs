namespace Chess
{
    /// <summary>
    /// Game ids of the hall's games; chess is the id that PluginGamesModel.EnterPluginGame opens.
    /// </summary>
    public static class GameConst
    {
        public const int GAME_ID_CHESS = 3;
    }
}
