namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class Area
    {
        public static class C1Game
        {
            public static class EventType
            {
                public const int GuideActionEventsCompleted = 800000012;
                public const int GuideActionEventsNext = 800000013;
                public const int SuperGuanEggGuideActionEvents = 800000014;
            }
        }
    }
}
