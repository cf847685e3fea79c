namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class MarketActiveEvenType
    {
        public const int CardHide = 800001314;
        public const int CardReward = 800001315;
        public const int RefreshSixiangRedPoint = 800001316;
    }
}
