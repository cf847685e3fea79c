namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EventIDCode
    {
        public const int ON_DARK_CARDS_KING_UPDATE = 800000951;
        public const int ON_OPEN_DARK_CARDS_KING = 800000952;
    }
}
