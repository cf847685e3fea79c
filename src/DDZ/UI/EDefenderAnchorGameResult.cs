namespace DDZ.UI
{
    /// <summary>
    /// The defending anchor's game result (DefendingAnchorAttackResult.gameResult), numbered as the
    /// other tables read it.
    /// </summary>
    public enum EDefenderAnchorGameResult
    {
        DefendSucc = 0,
        DefendFail = 1,
        DefendFailOut = 2,
        DefendSuccOnChallenge = 3,
        DefendFailOnChallenge = 4,
    }
}
