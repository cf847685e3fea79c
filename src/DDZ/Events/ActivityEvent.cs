namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class ActivityEvent
    {
        public const int MarblesCloseTurntable = 800000007;
        public const int MarblesDrawSend = 800000008;
        public const int MarblesHitRes = 800000009;
        public const int MarblesRewardClose = 800000010;
        public const int MarblesRewardHit = 800000011;
    }
}
