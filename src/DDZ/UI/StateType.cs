namespace DDZ.UI
{
    /// <summary>
    /// Claim state of a scoreboard reward (ScoreboardActivityReward.state); 0 is not yet
    /// claimable, and a claim reply sets 2.
    /// </summary>
    public static class StateType
    {
        public const int NEED_GET = 1;
        public const int GETED = 2;

        // A match table's top-bar phases (the server's stat.state): 10 and 99 idle, 15, 18 and 20 in game, 199 offline.
        public const int TABLE_IDEL = 10;
        public const int TABLE_INVITE_IDEL = 99;
        public const int TABLE_GAME = 15;
        public const int TABLE_JUST_START_GAME = 18;
        public const int TABLE_GAMEING = 20;
        public const int TABLE_OFFLINE_ING = 199;
    }
}
