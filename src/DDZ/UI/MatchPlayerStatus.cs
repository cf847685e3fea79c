namespace DDZ.UI
{
    /// <summary>
    /// An endgame-match player's status (DDZEgmTablePlayerInfo.status): 1 the badge stage, where
    /// the player confirms a choice, 3 the player's round has ended.
    /// </summary>
    public enum MatchPlayerStatus
    {
        Confirming = 1,
        End = 3,
    }
}
