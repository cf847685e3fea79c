namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventType310
    {
        public const int FansMatch_CloseSettlementView = 800001086;
        public const int FansMatch_InTableTips = 800001087;
        public const int FansMatch_MatchCreateBack = 800001088;
        public const int FansMatch_MatchListBack = 800001089;
        public const int FansMatch_MatchRankListBack = 800001090;
        public const int FansMatch_RankAnchorHistoryBack = 800001091;
        public const int FansMatch_RankUserHistoryBack = 800001092;
        public const int FansMatch_ReceiveRewardBack = 400230;
        public const int FansMatch_ReceiveRewardFail = 800001094;
        public const int FansMatch_ReviveConfirm = 800001095;
        public const int FansMatch_ReviveStart = 400240;
        public const int FansMatch_Signup = 400221;
        public const int FansMatch_SimpleRulesBack = 400233;
        public const int FansMatch_TableShow = 400205;
        public const int FansMatch_Update = 400222;
    }
}
