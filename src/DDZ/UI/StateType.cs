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
    }
}
