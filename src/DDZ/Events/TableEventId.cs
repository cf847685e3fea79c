namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class TableEventId
    {
        public const int EVENT_UPDATE_FRAME_MYDECORATION = 4206;
    }
}
