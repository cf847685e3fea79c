namespace DDZ
{
    /// <summary>
    /// The gandengyan card types (outCardType) as GDYCardHelper.GetCardType numbers them and the other seat
    /// views switch on them: 6 the straight, 13 and 14 the bombs, 4, 5 and 9 sorted as triples, 10 as a
    /// plane with pairs, 11 and 12 as four with two.
    /// </summary>
    public enum GDYCardType
    {
        CARD_SINGLE = 1,
        CARD_THREE_ONE = 4,
        CARD_THREE_TWO = 5,
        CARD_STRAIGHT = 6,
        CARD_THREE = 9,
        CARD_SERIES_THREE = 10,
        CARD_SERIES_FOUR_DOUBLE_ONE = 11,
        CARD_SERIES_FOUR_DOUBLE_TWO = 12,
        CARD_BOMB = 13,
        CARD_FOUR = 14
    }
}
