namespace DDZ
{
    /// <summary>
    /// The server's card-type ids under the names the big bang and run-fast seats compare against;
    /// the numbers are those of CardType and CardGroupType.
    /// </summary>
    public static class ECardType
    {
        public const int Single = 1;
        public const int TripleOne = 4;
        public const int TripleTwo = 5;
        public const int Straight = 6;
        public const int ConnectedPair = 7;
        public const int Airplane = 8;
        public const int AirplaneOne = 9;
        public const int AirplaneTwo = 10;
        public const int FourWithTwo = 11;
        public const int FourWithTwoPair = 12;
        public const int Bomb = 13;
        public const int Rocket = 14;

        public const int 三带1 = 4;
        public const int 三带2 = 5;
        public const int 顺子 = 6;
        public const int 连对 = 7;
        public const int 飞机 = 8;
        public const int 飞机带单 = 9;
        public const int 飞机带双 = 10;
        public const int 炸弹 = 13;
    }
}
