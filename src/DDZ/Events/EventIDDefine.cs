namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventIDDefine
    {
        public const int SniperAnchorDailyListRsp = 49002;
        public const int UIZhuBoPkChallengeReplyView_Close = 800000959;
    }

    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventIdDefine
    {
        public const int AppEnterForeground = 800001045;
        public const int ExchangeImmediately = 30210;
        public const int SdkPayResult = 1303;
    }
}
