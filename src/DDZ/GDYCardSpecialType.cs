namespace DDZ
{
    /// <summary>
    /// The gandengyan bomb kinds (outBombType) that pick the bomb banner: 3 and 4 the first two, 2 and 5 or
    /// more the third, as the other seat views compare them.
    /// </summary>
    public enum GDYCardSpecialType
    {
        JOKER_DOUBLE = 2,
        BOMB_TYPE_THREE_SINGLE = 3,
        BOMB_TYPE_FOUR_SINGLE = 4,
        FOUR = 5
    }
}
