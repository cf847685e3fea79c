namespace DDZ
{
    /// <summary>
    /// The guan-egg table's card pattern numbers from the server, as the other seats switch on them: straight 6,
    /// pairs 7, plate 8, bomb 13, the four-joker bomb 14, the straight flush 15.
    /// </summary>
    public enum EggCardType
    {
        Straight = 6,
        ContinuousPair = 7,
        Aircraft = 8,
        Bomb = 13,
        MissileBomb = 14,
        FiveBomb = 15,
    }
}
