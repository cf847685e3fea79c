namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EGameEvents
    {
        public const int onLiveAnchorInfo = 800000202;
    }
}
