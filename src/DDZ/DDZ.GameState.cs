namespace DDZ
{
    /// <summary>
    /// The server's table state (stat.state) under the names the bottom and tip bars and the
    /// guide tables switch on. The numbers are the managers' TABLE_STATE_* values that the sibling
    /// bars use for the same branches: idle 10, calling 15, doubling 18, playing 20, waiting for
    /// the next hand 99 and settled 199.
    /// </summary>
    public static class GameState
    {
        // classic tip bar (JingdianManager)
        public const int GAME_START = 10;
        public const int FAPAI_CARD = 15;
        public const int MATCHING = 18;
        public const int CHECK_MATCH_SUCCESS = 20;
        public const int CHIP_SCORE = 99;
        public const int DDZ_OVER = 199;

        // two-player bottom bar (ErDouManager)
        public const int MiPai = 10;
        public const int RoundStart = 18;
        public const int RoundOver = 20;
        public const int BeginChipOverTime = 99;
        public const int CheckPlayers = 199;

        // double-landlord guide table (DLJingdianManager)
        public const int STATE_BEGIN = 10;
        public const int STATE_ROB_B = 15;
        public const int STATE_MULTI_SCORE_C = 18;
        public const int STATE_SCORE_C = 20;
        public const int STATE_STATE_OFFLINE = 99;

        // fans-match tip bar (FansMatchJDManager)
        public const int MATCH_INIT = 10;
        public const int NONE = 15;
        public const int RESULT = 18;
        public const int AUTOSTART = 20;
        public const int OVER = 99;
        public const int MATCH_RESULT = 199;
    }
}
