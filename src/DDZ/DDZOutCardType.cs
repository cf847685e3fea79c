namespace DDZ
{
    /// <summary>
    /// The server's card pattern numbers of a fans-match play (as CardPatternType numbers them): 0 is a pass.
    /// </summary>
    public enum DDZOutCardType
    {
        CTYPE_EMPTY = 0,
        CTYPE_ONE = 1,
        CTYPE_SANDAI_ONE = 4,
        CTYPE_SANDAI_TWO = 5,
        CTYPE_STRAIGHT = 6,
        CTYPE_PAIR_STRAIGHT = 7,
        CTYPE_PLANE1 = 8,
        CTYPE_PLANE2 = 9,
        CTYPE_PLANE3 = 10,
        CTYPE_FPLANE1 = 11,
        CTYPE_FPLANE2 = 12,
        CTYPE_BOMB = 13,
        CTYPE_ROCKET = 14,
    }
}
