namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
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
