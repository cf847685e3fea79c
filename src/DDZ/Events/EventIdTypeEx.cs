namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EventIdTypeEx
    {
        public const int TABLE_CALL_SCORE_DATA_PREPARED = 800001048;
        public const int TABLE_RECEIVE_BOMB_INFO = 800001049;
        public const int TABLE_SANDBOX_RESTORE = 800001050;
    }
}
