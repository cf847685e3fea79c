namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class SM
    {
        public static class EventIds
        {
            public static class EventId
            {
                public const int START_BACK_HALL = 800001434;
                public const int UPDATE_MINE_INFO = 800001435;
            }
        }
    }
}
