namespace DDZ
{
    /// <summary>
    /// The table's phase (stat.state) as a seat rebuilds from it: 15 bidding, 18 doubling, 20 play.
    /// </summary>
    public enum GameTableState
    {
        GRABStart = 15,
        DOUBLEStart = 18,
        PLAYING = 20,
    }
}
