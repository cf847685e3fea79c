namespace DDZ.UI
{
    /// <summary>
    /// Event ids of the subscription views, in the one int space all events share; an event that a
    /// listener or sender also names by number or by another name has that same number.
    /// </summary>
    public static class Singleton
    {
        public static class EventID
        {
            public const int EVT_UPDATE_DIAMOND = 1100;
            public const int EVT_UPDATE_PROTOCOL = 800001713;
        }
    }
}
