namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EventDefineCode
    {
        public const int RefreshMastersTournamentRankInfo = 40100;
        public const int ShowMastersTournamentRankRewardTips = 40101;
        public const int UpdateMastersTournamentRewardRedPoint = 800000528;
    }
}
