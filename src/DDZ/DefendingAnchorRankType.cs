namespace DDZ
{
    // 擂台赛排名类型
    public enum DefendingAnchorRankType
    {
        /// <summary>
        /// Round is -1, so a zero-initialised field reads as Defensive.
        /// </summary>
        Round = -1,         // 轮次排名
        Defensive = 0,      // 守擂排名
        Challenge = 1,      // 挑战排名
        Substitute = 2,      // 替补排名
        CurSponsorship = 3,      // 本届冠军
        HistorySponsorship = 4      // 鬼才冠军擂主
    }
}
