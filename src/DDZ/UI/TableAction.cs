namespace DDZ.UI
{
    /// <summary>
    /// Whether this player sits inside a real table (the managers' innerTable): 0 out, 1 once
    /// table_info or game_ready has arrived.
    /// </summary>
    public enum TableAction
    {
        OUT = 0,
        IN = 1,
    }
}
