namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EventEnumDefine
    {
        public const int EUIBuyBonusWelcomeRefreshData = 800000724;
        public const int EUIDiceGameRefreshData = 800000725;
        public const int EUIDiceGameRefreshItem = 300602;
        public const int EUIDiceGameShowRewardsDetail = 300600;
        public const int OnBuyProductClose = 800000726;
    }
}
