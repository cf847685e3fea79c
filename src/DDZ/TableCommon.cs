namespace DDZ
{
    /// <summary>
    /// The classic table's numbers as the right-hand seat view names them: the seat's state
    /// (tseat.state), the table's phase (stat.state), the server's card pattern numbers, the seat
    /// positions the effects and statistics take, and the strings its effect calls pass. The
    /// left-hand seat view switches on the same numbers written out.
    /// </summary>
    public static class TableCommon
    {
        public static class TableState
        {
            public const int waiting = 0;
            public const int watching = 20;
            public const int gaming = 30;
            public const int gameComplete = 199;
        }

        public static class GameState
        {
            public const int call = 15;
            public const int @double = 18;
            public const int play = 20;
        }

        /// <summary>Seat positions as the role effects take them: 1 is the own seat, 2 the right one.</summary>
        public static class Position
        {
            public const int down = 1;
            public const int right = 2;
        }

        /// <summary>Pattern numbers; 8 is the plane without wings, 9 and 10 the planes with singles and pairs.</summary>
        public static class CardsType
        {
            public const int Unkowm = 0;
            public const int ThreeWithOne = 4;
            public const int ThreeWithTwo = 5;
            public const int Straight = 6;
            public const int DoubleStraight = 7;
            public const int FourWithTwoPlane = 8;
            public const int THREEWITHONEPLANE = 9;
            public const int THREEWITHTWOPLANE = 10;
            public const int FourWithTwo = 11;
            public const int FourWithTwoPair = 12;
            public const int Bomb = 13;
            public const int rocket = 14;
        }

        public static class PlayMode
        {
            public const string COMBO_BOMB = "combo_bomb";
        }

        public static class NamePositon
        {
            public const string rightSeat = "rightSeat";
        }

        public static class RoleEffectMode
        {
            public const int FourthDeskMode = 3;
        }

        public static class HeroType
        {
            public const string ROLE = "role";
        }
    }
}
