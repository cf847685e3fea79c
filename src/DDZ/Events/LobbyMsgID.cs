namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class LobbyMsgID
    {
        public const int MSG_CLEAR_LOCK_STATE = 800001268;
    }
}
