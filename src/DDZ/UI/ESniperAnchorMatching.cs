namespace DDZ.UI
{
    /// <summary>
    /// The sharpshooter's anchor match result (MatchResult.result), numbered as the other tables read
    /// it: 0 failed, 1 still matching, 2 matched.
    /// </summary>
    public enum ESniperAnchorMatching
    {
        Fail = 0,
        None = 1,
        Success = 2,
    }
}
