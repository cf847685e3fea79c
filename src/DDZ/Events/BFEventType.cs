namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class BFEventType
    {
        public const int ChatGetForever = 40601;
        public const int ChatGetTryOut = 40602;
        public const int ShowReward = 800000016;
    }
}
