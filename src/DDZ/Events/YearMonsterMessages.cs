namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class YearMonsterMessages
    {
        public const int MSG_YEAR_MONSTER_ATTACK_INFO_ERROR_TIP = 140005;
        public const int MSG_YEAR_MONSTER_ATTACK_INFO_INIT = 800001499;
        public const int MSG_YEAR_MONSTER_BAOZHU_COUNT_UPDATE = 800001500;
        public const int MSG_YEAR_MONSTER_DAILY_GIFT_BTN_REFRESH = 800001501;
        public const int MSG_YEAR_MONSTER_INFO_INIT = 800001502;
        public const int MSG_YEAR_MONSTER_RANK_TYPE_1_DATA_INIT = 800001503;
        public const int MSG_YEAR_MONSTER_RANK_TYPE_2_DATA_INIT = 800001504;
        public const int MSG_YEAR_MONSTER_TASK_DATA_INIT = 800001505;
        public const int MSG_YEAR_MONSTER_TASK_RED_POINT_UPDATE = 800001506;
    }
}
