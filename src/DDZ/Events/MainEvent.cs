namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class MainEvent
    {
        public const int DouShenAllReward = 800001311;
        public const int DouShenInfoChange = 800001312;
        public const int DouShenSingleReward = 800001313;
    }
}
