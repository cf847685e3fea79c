namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class NWGameEventOpt
    {
        public const int BOMB_SETTLE = 61013;
        public const int NEW_ROUND = 61015;
        public const int TRICK_SETTLE = 61012;
        public const int UPDATE_SCORE_SHEET = 61010;
    }
}
