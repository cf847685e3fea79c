namespace DDZ.UI
{
    /// <summary>
    /// A Doushen return reward's state; UIDoushenReturnMgr counts state 0 as not yet received.
    /// </summary>
    public enum DoushenRewardGetState
    {
        NotReceive = 0,
        Receive = 1,
    }
}
