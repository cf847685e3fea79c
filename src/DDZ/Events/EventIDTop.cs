namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EventIDTop
    {
        public const int OnCloseStore = 800000975;
        public const int RefreshWatchHide = 4011;
    }
}
