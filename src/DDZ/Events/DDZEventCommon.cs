namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class DDZEventCommon
    {
        public const int EVENT_PLAYER_SHARE_TABLE_ALL = 3093;
        public const int PLAYER_CHAT = 3090;
        public const int PLAYER_DI_ZHU_TAG_SHOW = 3091;
    }
}
