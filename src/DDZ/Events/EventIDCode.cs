namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventIDCode
    {
        public const int ON_DARK_CARDS_KING_UPDATE = 5852;
        public const int ON_OPEN_DARK_CARDS_KING = 5851;
    }
}
