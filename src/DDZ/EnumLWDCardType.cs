namespace DDZ
{
    /// <summary>
    /// The server's card pattern numbers at the dragon-king table, as its other seats switch on them;
    /// patterns from the bomb up count as bombs.
    /// </summary>
    public enum EnumLWDCardType
    {
        lwd_cards_invalid = 0,
        lwd_cards_single = 1,
        lwd_cards_3_1 = 4,
        lwd_cards_3_2 = 5,
        lwd_cards_straight = 6,
        lwd_cards_damonds = 7,
        lwd_cards_flushTo = 8,
        lwd_cards_flushToWithWing = 9,
        lwd_cards_flushToWithWing_2 = 10,
        lwd_cards_4_2 = 11,
        lwd_cards_4_2_2 = 12,
        lwd_cards_bomb = 13,
        lwd_cards_avobe_maxcard = 14,
    }
}
