namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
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
