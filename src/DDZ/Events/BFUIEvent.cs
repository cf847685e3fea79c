namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class BFUIEvent
    {
        public const int BF_GetForever = 40601;
        public const int BF_GetReward = 40600;
        public const int BF_TryOut = 40602;
    }
}
