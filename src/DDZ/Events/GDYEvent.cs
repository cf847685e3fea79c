namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class GDYEvent
    {
        public const int DIZHUMAO_MOVE_FINISH = 800001124;
        public const int GDY_BombInfoRefresh = 800001125;
        public const int GDY_ChipFlowCheck = 800001126;
        public const int GDY_PlayerCardRecoderRefresh = 800001127;
        public const int GDY_TABLE_HIDE = 800001128;
        public const int ON_CLICK_JIESUAN_CONTINUEBTN = 61001;
        public const int SCORE_RECORD_UPDATE = 61010;
        public const int TRUST_ALLCARDSENDTIME = 60102;
    }
}
