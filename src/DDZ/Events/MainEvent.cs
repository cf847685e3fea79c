namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class MainEvent
    {
        public const int DouShenAllReward = 800001311;
        public const int DouShenInfoChange = 800001312;
        public const int DouShenSingleReward = 800001313;
    }
}
