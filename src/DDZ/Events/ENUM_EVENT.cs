namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class ENUM_EVENT
    {
        public const int POKER_SHOW_COMMON = 40004;
        public const int POKER_SHOW_LINGQI = 50000;
        public const int SYS_SHOW_MAINVIEW = 20101;
    }
}
