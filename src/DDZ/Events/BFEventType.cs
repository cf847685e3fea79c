namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class BFEventType
    {
        public const int ChatGetForever = 40601;
        public const int ChatGetTryOut = 40602;
        public const int ShowReward = 40600;
    }
}
