namespace DDZ.UI
{
    /// <summary>
    /// Where worn decorations are looked up: DecorationMgr keeps the player's own under seat 1001.
    /// </summary>
    public enum WearLoactionType
    {
        GameTable = 1001,
    }
}
