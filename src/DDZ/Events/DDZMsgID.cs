namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class DDZMsgID
    {
        public const int MsgID_CANJUMATCH_LIST_S2C = 800000091;
        public const int MsgID_OB_JOIN_S2C = 401157;
        public const int MsgID_OB_MATCHSTART_S2C = 800000092;
    }
}
