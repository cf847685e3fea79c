namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class NetDefine
    {
        public static class SLOT_EVENT_ID
        {
            public const int ET_PLAYER_EMOJI = 3090;
            public const int ET_SHARE_TABLE_TIP = 800001334;
        }
    }
}
