namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class DDZMsgID
    {
        public const int MsgID_CANJUMATCH_LIST_S2C = 800000091;
        public const int MsgID_OB_JOIN_S2C = 401157;
        public const int MsgID_OB_MATCHSTART_S2C = 800000092;
    }
}
