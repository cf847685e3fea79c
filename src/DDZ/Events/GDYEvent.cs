namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class GDYEvent
    {
        public const int DIZHUMAO_MOVE_FINISH = 800001124;
        public const int GDY_BombInfoRefresh = 800001125;
        public const int GDY_ChipFlowCheck = 800001126;
        public const int GDY_PlayerCardRecoderRefresh = 800001127;
        public const int GDY_TABLE_HIDE = 800001128;
        public const int ON_CLICK_JIESUAN_CONTINUEBTN = 800001129;
        public const int SCORE_RECORD_UPDATE = 800001130;
        public const int TRUST_ALLCARDSENDTIME = 800001131;
    }
}
