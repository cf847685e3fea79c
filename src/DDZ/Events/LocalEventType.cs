namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class LocalEventType
    {
        public const int DecorationChange = 4206;
        public const int ReceiveClickSelectOutCardIndex = 800001270;
    }
}
