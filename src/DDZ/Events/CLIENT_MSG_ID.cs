namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class CLIENT_MSG_ID
    {
        public const int ES2C_DDZ_EGM_RECORD = 800000019;
        public const int ES2C_DDZ_EGM_ROOM_DETAIL = 800000020;
        public const int UPDATE_USER_DIAMONDS = 1100;
    }
}
