namespace DDZ
{
    /// <summary>
    /// The guan-egg table's bomb kinds (outBombType) that have their own effect, numbered as the
    /// sibling seats compare them: big king 2, sixty-nine 4, the four dragon bombs 5 to 8.
    /// </summary>
    public enum DDZBombType
    {
        BigKing = 2,
        SixtyNine = 4,
        ZIXUAN = 5,
        HUASHUN = 6,
        BIANFEN = 7,
        WANNENG = 8,
    }
}
