namespace DDZ
{
    /// <summary>
    /// Columns of a seat's row in the game-win result; the chip change is the first, as the
    /// fans-match settlement reads it.
    /// </summary>
    public enum ResultIndex
    {
        CHIP_CHANGE = 0,
    }
}
