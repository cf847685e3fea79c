namespace DDZ.UI
{
    public static class GameEnum
    {
        /// <summary>
        /// tabType of a secondary hall tab. Types 1 and 3 list rooms (3 without player counts).
        /// </summary>
        public enum RoomLayoutTabType
        {
            Normal = 1,
            SwitchLobby = 2,
            Normal_season = 3,
            Mode = 4,
        }

        /// <summary>
        /// Card-type ids as DDZJDCardHelper.GetCardType gives them (CardGroupType's numbers): the
        /// table effects pick the plane and lightning effects by them.
        /// </summary>
        public static class DDZCardsType
        {
            public const int single = 1;
            public const int pair = 2;
            public const int three = 3;
            public const int feiji3 = 8;
            public const int feiji3dai2dan = 9;
            public const int feiji3dai2duizi = 10;
            public const int bomb4 = 13;
            public const int xl_natureBomb = 16;
            public const int bomb3 = 26;
        }

        /// <summary>
        /// Card values as DDZJDCardHelperVersion2.GetCardsValue gives them: the two ranks 15, a
        /// joker keeps its server number (the big joker 53).
        /// </summary>
        public static class DDZCardPointType
        {
            public const int two = 15;
            public const int feijiStartTwo = 15;
            public const int wang = 53;
        }

        /// <summary>
        /// Run-fast bomb kinds that choose the hand's fire effect, numbered in the order the
        /// effect code names them.
        /// </summary>
        public static class GoFastBombsType
        {
            public const int Common = 0;
            public const int Boom3 = 1;
            public const int SmallBombQK = 2;
            public const int NatureBomb = 3;
            public const int BigBombQK = 4;
            public const int SmallBombHH = 5;
            public const int NaughtyBomb = 6;
            public const int BigBombHH = 7;
        }
    }
}
