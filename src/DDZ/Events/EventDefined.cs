namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EventDefined
    {
        public const int UIAllWindowClosed = 800000530;
        public const int UIWindowClosed = 800000531;
    }
}
