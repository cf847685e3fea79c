namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class DDZUIEvent
    {
        public const int Base_ScreenAdjust = 190000;
        public const int EnterRoom_Start = 800000093;
        public const int LegendWish_RefreshFirshReward = 800000094;
        public const int LegendWish_RefreshLuckyInfo = 800000095;
        public const int LegendWish_RefreshWishBtnState = 800000096;
        public const int LegendWish_RefreshWishList = 800000097;
        public const int LegendWish_ShowRewardAni = 800000098;
        public const int OpenBuyCoinPackage = 800000099;
        public const int UpdateScoreRecords = 800000100;
    }
}
