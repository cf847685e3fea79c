namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class FreeAd
    {
        public static class EventID
        {
            public const int OnFreeToProfitsChange = 800001123;
        }
    }
}
