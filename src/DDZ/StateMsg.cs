namespace DDZ
{
    /// <summary>
    /// The super guan-egg right seat's numbers, as DDZSuperGuanEggManager and the sibling seats
    /// use them: seat states (ST_IDLE 0, ST_READY 20, ST_PLAYING 30), the table's call, double and
    /// play stages (15, 18, 20), the highest server number of one deck (53), the card-type ids
    /// and the bomb kinds that take the + 2 effect (4 to 10).
    /// </summary>
    public static class StateMsg
    {
        public const int StStatus_NoStart = 0;
        public const int StStatus_Null = 0;
        public const int StStatus_Stand = 20;
        public const int StStatus_Ready = 30;

        public const int TableStatus_QiangDizhu_Start = 15;
        public const int TableStatus_JiaBei_Start = 18;
        public const int TableStatus_TableStart = 20;

        public const int maxCardNum = 53;

        public const int CardTypeShunzi = 6;
        public const int CardTypeLianDui = 7;
        public const int CardTypeGangban = 8;
        public const int CardTypeBomb = 13;
        public const int CardTypeTianwangzha = 14;
        public const int MaxNormalCardType = 15;

        public const int FeiJiBombType = 4;
        public const int FourTakeOneJueZhangBombType = 5;
        public const int FourTakeJueZhangBombType = 6;
        public const int FourTakeTwoJueZhangBombType = 7;
        public const int FourTakeTwoJueZhangBlackBombType = 8;
        public const int SixTakeTwoJueZhangBombType = 9;
        public const int SixTakeTwoJueZhangBlackBombType = 10;
    }
}
