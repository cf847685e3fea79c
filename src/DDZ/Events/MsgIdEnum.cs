namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class MsgIdEnum
    {
        public const int CLOSEJIESUAN = 40915;
        public const int DISSOLVE_ROOM_MSG_CLOSEJIESUAN = 800001324;
        public const int UPDATE_BANKRUPT_BTN = 800001325;
    }
}
