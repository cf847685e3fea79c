namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class NotifyID
    {
        public const int FeedBackDataMsg = 800001375;
        public const int GetFakeTable = 800001376;
        public const int userMoney = 1100;
    }
}
