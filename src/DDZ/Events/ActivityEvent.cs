namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class ActivityEvent
    {
        public const int MarblesCloseTurntable = 800000007;
        public const int MarblesDrawSend = 800000660;
        public const int MarblesHitRes = 800000662;
        public const int MarblesRewardClose = 400431;
        public const int MarblesRewardHit = 800000011;
    }
}
