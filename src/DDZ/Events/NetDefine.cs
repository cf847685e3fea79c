namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class NetDefine
    {
        public static class SLOT_EVENT_ID
        {
            public const int ET_PLAYER_EMOJI = 3090;
            public const int ET_SHARE_TABLE_TIP = 3093;
        }
    }
}
