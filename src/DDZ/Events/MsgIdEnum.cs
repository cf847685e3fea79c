namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class MsgIdEnum
    {
        public const int CLOSEJIESUAN = 40915;
        public const int DISSOLVE_ROOM_MSG_CLOSEJIESUAN = 800001324;
        public const int UPDATE_BANKRUPT_BTN = 800001325;
    }
}
