namespace DDZ
{
    /// <summary>
    /// Suit numbers of the guandan same-suit straight buttons, as DDZSuperGuanEggLiPai and the tables pass
    /// them: 2 hearts, 3 spades.
    /// </summary>
    public enum CardSuit
    {
        Suit_HEART = 2,
        Suit_SPADE = 3
    }
}
