namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventNames
    {
        public const int CloseAllPlayChats = 62001;
        public const int EVENT_SCORE_RECORD = 800001083;
        public const int SEND_GDY_LDDZ_ZHONGZI_ANI = 800001084;
        public const int TableExitStart = 40004;
    }
}
