namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class ENUM_EVENT
    {
        public const int POKER_SHOW_COMMON = 800000212;
        public const int POKER_SHOW_LINGQI = 800000213;
        public const int SYS_SHOW_MAINVIEW = 800000214;
    }
}
