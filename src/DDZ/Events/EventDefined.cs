namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventDefined
    {
        public const int UIAllWindowClosed = 800000530;
        public const int UIWindowClosed = 800000531;
    }
}
