namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class DDZEventType
    {
        public const int BFGetBulletReward_GetReward = 40601;
        public const int BFGetBulletReward_GetRewardSeconds = 40602;
        public const int BFGetBulletReward_Show = 40600;
        public const int ChangeBaseHideCardState = 20130;
        public const int GuideCantAfford = 4201;
        public const int GuideReSelectCards = 4202;
        public const int Jin_bi_bu_zu_close = 60004;
        public const int Reconnect2Lobby = 800000073;
        public const int RefreshUIAfterSelfPlayCard = 800000074;
        public const int ResetToGoldMatchCountDown = 800000075;
        public const int ResetToQueueMatchCountdown = 800000076;
        public const int ResponseGetChip = 1100;
        public const int ReturnFakeTable = 20401;
        public const int SelectedPlayCard = 20203;
        public const int SetBaseCardAni = 20131;
        public const int SetJiesuanPanelInitModeData = 800000078;
        public const int ShowRecordCount = 800000079;
        public const int ShowScoreboardBtn = 20301;
        public const int StartSupei = 800000710;
        public const int UnRegisterFAMMsg = 800000081;
        public const int UpdateDecoration = 12008;
        public const int WindowCloseInGame = 800000082;
    }
}
