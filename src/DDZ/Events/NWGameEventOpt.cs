namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class NWGameEventOpt
    {
        public const int BOMB_SETTLE = 800001330;
        public const int NEW_ROUND = 800001331;
        public const int TRICK_SETTLE = 800001332;
        public const int UPDATE_SCORE_SHEET = 800001333;
    }
}
