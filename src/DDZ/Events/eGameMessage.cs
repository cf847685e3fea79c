namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class eGameMessage
    {
        public const int MSG_ARENA_SIGN_UP = 30121;
        public const int MSG_ITEM_UPDATE = 1100;
    }
}
