namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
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
