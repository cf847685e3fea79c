namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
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
