namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EEvent
    {
        public const int EVENT_CLEAR_UNSELECT = 800000143;
        public const int EVENT_EXPLODE_PLANE = 800000144;
        public const int EVENT_JABEI_SUPER = 150002;
        public const int EVENT_OP_MY = 800000146;
        public const int FanWatchWaitEvent = 400204;
        public const int FansMatchAnchorLsitEvent = 400200;
        public const int FansMatchCreateCheckEvent = 800000149;
        public const int FansMatchCreateEvent = 800000150;
        public const int FansMatchPrepareEvent = 800000151;
        public const int FansMatchRankUpdateEvent = 800000152;
        public const int FansMatchResultAllTipsEvent = 400209;
        public const int FansMatchResultTableEvent = 800000154;
        public const int FansMatchSignEvent = 800000155;
        public const int FansMatchSignInfoCancelEvent = 800000156;
        public const int FansMatchStartEvent = 800000157;
        public const int HideOnlyGetTex = 800000158;
        public const int KEvent_HALL_TITLE = 800000159;
        public const int KEvent_OpenFirstChargeRewardTips = 800000160;
        public const int KEvent_PaySuccess = 800000161;
        public const int KEvent_ReqFirstChargeInfo = 800000162;
        public const int PAGE_CHANGE = 800000163;
        public const int e_CoinExchange = 5506;
        public const int e_ShowAdvancedTips = 800001480;
        public const int e_ShowBottomTips = 800001701;
        public const int e_ShowDefendingAnchorTips = 800001481;
        public const int e_ShowTips = 800001714;
    }
}
