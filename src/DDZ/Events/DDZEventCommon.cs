namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class DDZEventCommon
    {
        public const int EVENT_PLAYER_SHARE_TABLE_ALL = 800000063;
        public const int PLAYER_CHAT = 3090;
        public const int PLAYER_DI_ZHU_TAG_SHOW = 3091;
    }
}
