namespace DDZ.UI
{
    /// <summary>
    /// The result of a streamer hunt match (SniperAnchorMgr.matchResult.result): 0 failed,
    /// 1 still matching, 2 matched.
    /// </summary>
    public enum MatchStatus
    {
        Normal = 1,
        MatchSuc = 2,
    }
}
