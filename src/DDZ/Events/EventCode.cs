namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventCode
    {
        public const int CHECK_IS_START_HIDEPLAYER = 800000319;
        public const int PlayerViewFlag = 800000320;
        public const int SHOW_BASE_CARDS = 800000321;
        public const int UPDATE_JIANBI_DATA = 800000322;
        public const int UPDATE_SCOREBOARD_DATA = 800000323;
        public const int VIDEO_RANK_REPLAT_DATA = 800000324;
        public static class DDZ
        {
            public const int PEAK_RACE_CLICK_DAYS_CELL = 800000325;
            public const int SITUATION_RANK_LIST_NEXT_PAGE = 800000326;
        }
        public static class UWAMessage
        {
            public const int PEAK_RACE_DAY_TASK_INFO = 401156;
            public const int PEAK_RACE_MATCH_ANCHOR_TODAY_RANK_LIST = 401152;
        }
    }
}
