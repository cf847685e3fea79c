namespace DDZ.UI
{
    /// <summary>
    /// Stages of an endgame-match table (DDZEgmTableStateInfo.stateId), in the order they run:
    /// accepting players, choosing, competing, the deciding round; 4, the settlement, is read by
    /// DDZCanjuMatchMgr.
    /// </summary>
    public enum StateIdType
    {
        GG_ACCEPT = 0,
        GG_CHOICE = 1,
        GG_COMPETING = 2,
        GG_DECIDE = 3,
    }
}
