namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class ArrowSDK
    {
        public static class EventID
        {
            public const int OpenGamePage = 800000015;
        }
    }
}
