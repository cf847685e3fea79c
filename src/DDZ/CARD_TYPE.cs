namespace DDZ
{
    /// <summary>
    /// Card type numbers as GDYCardHelper and GoFastCardHelper return them (1 single, 4 and 5 triple with
    /// one or two, 6 straight, 9 plane with singles, 10 plane with pairs, 11 and 12 four with two, 13 bomb,
    /// 14 the joker pair), compared with the int outCardType.
    /// </summary>
    public static class CARD_TYPE
    {
        public const int SINGLE = 1;
        public const int TRIPLE_WITH_ONE = 4;
        public const int TRIPLE_WITH_TWO = 5;
        public const int SINGLE_LINK = 6;
        public const int FEIJI_WITH_ONE = 9;
        public const int FEIJI_WITH_PAIR = 10;
        public const int FEIJI_WITH_ONE_PAIR = 11;
        public const int ZHADAN_WITH_ONE_PAIR = 12;
        public const int ZHADAN = 13;
        public const int CARD_TYPE_BOMB = 13;
        public const int WANGZHA = 14;
    }
}
