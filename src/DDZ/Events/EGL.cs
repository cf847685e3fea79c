namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EGL
    {
        public static class EEvent
        {
            public const int FansMatchRankUpdateEvent = 800000188;
        }
    }
}
