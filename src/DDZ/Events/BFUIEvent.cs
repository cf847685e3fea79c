namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class BFUIEvent
    {
        public const int BF_GetForever = 40601;
        public const int BF_GetReward = 40600;
        public const int BF_TryOut = 40602;
    }
}
