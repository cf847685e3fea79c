namespace DDZ
{
    /// <summary>
    /// The table's phase as a bottom bar reads it: 10 and 99 wait, 18 and 20 play, 199 settles
    /// (the classic table's bottom bar switches on the same numbers).
    /// </summary>
    public enum GAMESTATE
    {
        TH_WAITOTHERS = 10,
        TH_CHAGEROOM = 99,
        TH_BEGIN = 18,
        TH_DISPATCH = 20,
        REBACK = 199,
    }
}
