namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class SniperAnchorMgrEvent
    {
        public const int SniperAnchorLuckDrawInfoEvent = 49012;
        public const int SniperAnchorLuckDrawResultEvent = 800001439;
        public const int SniperAnchorMatchAgainEvent = 800001440;
        public const int SniperOpenListEvent = 800001441;
    }
}
