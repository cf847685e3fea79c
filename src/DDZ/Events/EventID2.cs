namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EventID2
    {
        public const int DefendingAnchorPlayModeSelectFalse = 800000950;
    }
}
