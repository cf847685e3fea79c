namespace DDZ
{
    /// <summary>
    /// The server's card-type ids (outCardType, topCardTypeId) under the names each mode's seat
    /// panels switch on. The numbers are the ones the sibling panels and CardGroupType use: single
    /// 1, trio with one 4, trio with a pair 5, straight 6, pairs in a row 7, plane 8, plane with
    /// singles 9, plane with pairs 10, four with two 11, four with two pairs 12, bomb 13, rocket 14.
    /// </summary>
    public static class CardType
    {
        // friends' table
        public const int TYPE_TRIAL_WITHKICKER = 4;
        public const int TYPE_TRIAL_WITHPAIRKICKER = 5;
        public const int TYPE_SHUNZI = 6;
        public const int TYPE_2345_LIANDUI = 7;
        public const int TYPE_PLANE = 8;
        public const int TYPE_PLANE_WITHKICKER = 9;
        public const int TYPE_PLANE_WITHPAIRKICKER = 10;
        public const int TYPE_SIDAI = 11;
        public const int TYPE_SIDAIDUI = 12;
        public const int TYPE_BOMB = 13;
        public const int TYPE_ROCKET = 14;

        // fans-match and classic guide tables
        public const int Invalid = 0;
        public const int Single = 1;
        public const int ThreeOne = 4;
        public const int ThreeTwo = 5;
        public const int Shunzi = 6;
        public const int Liandui = 7;
        public const int Feiji = 8;
        public const int FeijiWithSingle = 9;
        public const int FeijiWithPair = 10;
        public const int FourTwo = 11;
        public const int FourWithThePair = 12;
        public const int Bomb = 13;
        public const int Rocket = 14;
        public const int Three_PlusOne = 4;
        public const int Three_PlusTwo = 5;
        public const int Sunzi = 6;
        public const int Feiji_2 = 9;
        public const int Feiji_pair_2 = 10;
        public const int Four_PlusOne = 11;
        public const int Four_PlusTwo = 12;
        public const int RocketBomb = 14;

        // run-fast table
        public const int SanDai1 = 4;
        public const int SanDai2 = 5;
        public const int ShunZi = 6;
        public const int Sandai1 = 8;
        public const int Sandai2Duizi = 9;
        public const int Sandai1DaHu = 10;
        public const int Boom = 13;

        // big bang table
        public const int SandaiOne = 4;
        public const int SandaiTwo = 5;
        public const int Sandai = 9;
        public const int SidaiOne = 11;
        public const int SidaiTwo = 12;

        // gandengyan table
        public const int SANDAI = 4;
        public const int SANDAIER = 5;
        public const int SHUNZI = 6;
        public const int ZHADAN = 9;
        public const int FEIJI_PLUS = 10;
        public const int SIDAI = 11;
        public const int SIDAI2 = 12;
        public const int BADAO = 13;
        public const int BISHANG = 14;

        // super guan-egg table
        public const int FiveCards_Single = 6;
        public const int SixCards_Pair = 7;
        public const int Bomb_Six = 8;
        public const int Bomb_Normal = 13;
        public const int Bomb_DF = 14;
        public const int FiveCards_ShunJin = 15;

        // two-player table: the two readings of an eight-card run of fours, and planes with pairs
        public const int JetPack = 9;
        public const int ThreeWithPairs = 10;
        public const int WingedBomb = 12;
    }
}
