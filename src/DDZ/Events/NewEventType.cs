namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class NewEventType
    {
        public static class fubenEventType
        {
            public const int ComDetailView = 71001;
            public const int ComListView = 71001;
            public const int facitve_oneGift_state = 800001340;
        }
    }
}
