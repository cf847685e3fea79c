namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class Bulletin
    {
        public static class EventID
        {
            public const int BuyuRewardGetData = 5314;
            public const int BuyuRewardGetRefreshData = 5313;
            public const int WelfareBuyuRefreshData = 5315;
        }
    }
}
