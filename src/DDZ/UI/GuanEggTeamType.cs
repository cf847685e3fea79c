namespace DDZ.UI
{
    /// <summary>
    /// How a Guan Egg team was formed (GuanEggTeamInfo.teamType): 1 is a team of friends; other
    /// values are single-player matching.
    /// </summary>
    public enum GuanEggTeamType
    {
        TeamMode = 1,
    }
}
