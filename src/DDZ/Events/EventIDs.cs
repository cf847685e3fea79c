namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventIDs
    {
        public const int ChangeMatchTablecloth = 800000976;
        public const int ChangeMatchTablecloth02 = 800000977;
        public const int FansMatchListCompleted = 180052;
        public const int GAME_GUIDE_REWARD_CLOSE = 800000978;
        public const int GAME_GUIDE_SHOW_ICON = 800000979;
        public const int GAME_GUIDE_UPDATE_EXTRA_REWARDS = 180053;
        public const int GAME_GUIDE_UPDATE_ITEMS = 800000981;
        public const int ROOM_GIVE_UP_ROOM = 800000982;
        public const int TABLE_GIVE_UP_JINGDIAN = 800000983;
        public const int TABLE_ITEM_USE_START_GAME = 800000984;
        public const int TABLE_ITEM_USE_START_GAME_GDY = 800000985;
        public const int TABLE_ITEM_USE_START_GAME_JD = 800000986;
        public const int TABLE_ITEM_USE_START_GAME_TALVARIO = 800000987;
        public const int TABLE_QUICK_START = 800000988;
        public const int TABLE_TRUN_TO_JINGDIAN = 800000989;
        public const int TABLE_XL_GIVE_UP_XL = 800000990;
        public const int TABLE_XL_SWITCH_BTNS_STATUS = 800000991;
    }

    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventIds
    {
        public static class EventCommon
        {
            public const int BlindBoxItemCountChanged = 800001052;
            public const int BlindBoxThemeTypeChanged = 401207;
            public const int NotifyActBlindBoxBuyPanel = 800001054;
            public const int ReflashUI = 800001055;
            public const int UIOpenBlindBoxRefresh = 401201;
            public const int UIOpenBlindBoxUIState = 401200;
            public const int UIReceiveBoxRewardsCallback = 401202;
        }
    }
}
