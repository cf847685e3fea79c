namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class MarketActiveEvenType
    {
        public const int CardHide = 800001314;
        public const int CardReward = 800001315;
        public const int RefreshSixiangRedPoint = 800001316;
    }
}
