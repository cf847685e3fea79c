namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class DDZEvent
    {
        public const int DDZ_ResetInfo = 800000049;
        public const int Event_StrategyOptButtonActiveCheck = 800000050;
        public const int HOT_SWITCH_DT_BOTTOM_BRIGHT_BG = 800000051;
        public const int NW_CX_HUOJIAN = 800000052;
        public const int ShareTableTip = 3093;
        public const int UI_StartNewGame = 800000054;
        public const int assetsBagComplete = 800000055;
        public const int bagUpdate = 800000056;
        public const int detailInfoListExpiresUpdate = 800000057;
        public const int updateDecorationRed = 800000058;
        public static class EventList
        {
            public const int FireBattlePassDataRefresh = 400060;
            public const int FireBattlePassGetAllReward = 800000059;
            public const int FireBattlePassGetSingleReward = 800000060;
            public const int ModifyLocalUserInfoData = 400500;
            public const int RechargeSuccess = 5103;
            public const int ResetBubble = 800000061;
            public const int UpdateWindowList = 800000062;
        }
    }
}
