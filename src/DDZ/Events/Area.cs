namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class Area
    {
        public static class C1Game
        {
            public static class EventType
            {
                public const int GuideActionEventsCompleted = 150002;
                public const int GuideActionEventsNext = 150001;
                public const int SuperGuanEggGuideActionEvents = 150005;
            }
        }
    }
}
