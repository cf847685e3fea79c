namespace DDZ
{
    /// <summary>
    /// The server's card pattern numbers as the fans-match 310 seats compare them (0: no pattern). A plane with
    /// singles or pairs has two names, as the effect and the sort switches call it.
    /// </summary>
    public static class CardType2
    {
        public const int CardTypeError = 0;
        public const int CardTypeSandai1 = 4;
        public const int CardTypeSandai2 = 5;
        public const int CardTypeShunzi = 6;
        public const int CardTypeLiandui = 7;
        public const int CardTypeSanshun = 8;
        public const int CardTypeSanshundai1 = 9;
        public const int CardTypeSanshundai2 = 10;
        public const int CardTypeFeiji = 9;
        public const int CardTypeFeiji2 = 10;
        public const int CardTypeSidai1 = 11;
        public const int CardTypeSidai2 = 12;
        public const int CardTypeBomb = 13;
        public const int CardTypeRocket = 14;
    }
}
