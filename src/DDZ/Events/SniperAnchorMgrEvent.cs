namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class SniperAnchorMgrEvent
    {
        public const int SniperAnchorLuckDrawInfoEvent = 49012;
        public const int SniperAnchorLuckDrawResultEvent = 800001439;
        public const int SniperAnchorMatchAgainEvent = 800001440;
        public const int SniperOpenListEvent = 800001441;
    }
}
