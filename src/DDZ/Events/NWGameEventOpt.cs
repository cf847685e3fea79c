namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class NWGameEventOpt
    {
        public const int BOMB_SETTLE = 800001330;
        public const int NEW_ROUND = 800001331;
        public const int TRICK_SETTLE = 800001332;
        public const int UPDATE_SCORE_SHEET = 800001333;
    }
}
