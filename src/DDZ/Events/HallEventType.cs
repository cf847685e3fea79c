namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class HallEventType
    {
        public const int FriendTableSynInvite = 800001259;
    }
}
