namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class TableSocketEvent
    {
        public const int CatchCat = 800001455;
        public const int StreamerRefreshCoin = 20302;
        public const int TableJinBiBuZu = 800001456;
        public const int UpdateHideCardShow = 20130;
        public const int WaitingPlayCard = 20203;
    }
}
