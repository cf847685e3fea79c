namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EventName
    {
        public const int DisbandedByFriend = 800001080;
        public const int TouzhuViewUpdate = 800001081;
    }
}
