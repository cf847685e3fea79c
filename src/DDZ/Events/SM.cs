namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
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
