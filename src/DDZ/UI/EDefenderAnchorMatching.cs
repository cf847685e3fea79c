namespace DDZ.UI
{
    /// <summary>
    /// The defending anchor's queue result (DefendingAnchorMatchResult.queueResult), numbered as the
    /// other tables read it: 0 failed, 1 matched, 2 still matching.
    /// </summary>
    public enum EDefenderAnchorMatching
    {
        Fail = 0,
        Success = 1,
        Process = 2,
    }
}
