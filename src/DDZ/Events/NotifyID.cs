namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class NotifyID
    {
        public const int FeedBackDataMsg = 800001375;
        public const int GetFakeTable = 800001376;
        public const int userMoney = 1100;
    }
}
