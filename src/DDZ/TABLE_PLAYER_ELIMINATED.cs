namespace DDZ
{
    /// <summary>
    /// A GoFast player's eliminated flag (GoFastPlayerInfo.eliminated), which UITableGoFast sets to 1 for a
    /// player out of the match.
    /// </summary>
    public enum TABLE_PLAYER_ELIMINATED
    {
        YES = 1
    }
}
