namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class CLIENT_MSG_ID
    {
        public const int ES2C_DDZ_EGM_RECORD = 800000019;
        public const int ES2C_DDZ_EGM_ROOM_DETAIL = 40321;
        public const int UPDATE_USER_DIAMONDS = 1100;
    }
}
