namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventMsg
    {
        public const int BOMB_DETAIL_INIT_RECONNECT = 800001070;
        public const int CLOSE_JIESUAN_VIEW_MASK = 800001071;
        public const int FIGHT_PERSON_COUNT = 800001072;
        public const int HandleDragPool = 800001073;
        public const int RECONNECT_ENGLISH_EFF_UPDATE = 800001074;
        public const int ShowTotalRechargeViewBtn = 800001075;
        public const int TotalRechargeInfoRsp = 49012;
        public const int TotalRechargeInfoRspRefresh = 800001076;
        public const int TotalRechargeMask = 130004;
        public const int TreasureBowlUpdateState = 800001078;
        public const int WIN_ADD_HUIZHANG = 800001079;
    }
}
