namespace DDZ.UI
{
    /// <summary>
    /// A Guan Egg teammate's state as the team panel shows it: 0 not ready, 1 ready; higher values
    /// are coin and recharge warnings.
    /// </summary>
    public enum GuanEggTeamPlayerState
    {
        NotReady = 0,
        Ready = 1,
    }
}
