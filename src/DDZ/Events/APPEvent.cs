namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class APPEvent
    {
        public const int APP_EVENT_ACTIVITIES_PUZZLE_GUIDE2 = 400034;
        public const int APP_EVENT_ACTIVITIES_PUZZLE_GUIDE3 = 400035;
        public const int APP_EVENT_ACTIVITIES_PUZZLE_GUIDE_END = 800000005;
        public const int APP_EVENT_ACTIVITIES_PUZZLE_UNLOCK = 400031;
        public const int APP_EVENT_ACTIVITIES_PUZZLE_UPDATE = 400030;
        public const int APP_EVENT_ACTIVITIES_TURNTABLE_HIDDEN = 400038;
        public const int APP_EVENT_ACTIVITIES_TURNTABLE_SHOWN = 400037;
    }
}
