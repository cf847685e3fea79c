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
        public const int LegendWish_RefreshFirshReward = 406009;
        public const int LegendWish_RefreshLuckyInfo = 406011;
        public const int LegendWish_RefreshWishBtnState = 406014;
        public const int LegendWish_RefreshWishList = 406001;
        public const int LegendWish_ShowRewardAni = 406013;
        public const int OpenBuyCoinPackage = 800000099;
        public const int UpdateScoreRecords = 800000100;
    }
}
