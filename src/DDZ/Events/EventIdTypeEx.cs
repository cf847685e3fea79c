namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventIdTypeEx
    {
        public const int TABLE_CALL_SCORE_DATA_PREPARED = 800001048;
        public const int TABLE_RECEIVE_BOMB_INFO = 800001049;
        public const int TABLE_SANDBOX_RESTORE = 800001050;
    }
}
