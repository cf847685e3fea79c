namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class NotifyUInumber
    {
        public const int AiHelpMsgCome = 800001378;
        public const int BuyuExitUpdate = 800001379;
        public const int CloseActivityCollectionGame = 800001380;
        public const int FirstChargeStateUpdate = 800001381;
        public const int GloryRoadLevelUpdate = 800001382;
        public const int GradientChange = 800001383;
        public const int HallDrawerRefreshRedPoint = 800001384;
        public const int HallMsg = 800001385;
        public const int LobbyButtonLockChange = 800001386;
        public const int LobbyCoundDown = 800001387;
        public const int LobbyDoushenInfoUpdate = 800001388;
        public const int LobbyEnterGuideShow = 800001389;
        public const int LobbyReEnter_Rebuild = 800001390;
        public const int LobbyStateUpdate = 800001391;
        public const int LoginToHallDisplayFinish = 800001392;
        public const int MailStateUpdate = 800001393;
        public const int OpenDefendingAnchorList = 104018;
        public const int OpenDefendingAnchorList2 = 800001394;
        public const int OpenDefendingAnchorMainView = 104002;
        public const int PROP_UPDATE = 800001395;
        public const int PlayerInfoUpdate = 800001396;
        public const int PrivilegeNotify = 800001397;
        public const int PushWindowOver = 800001398;
        public const int RefreshLobbyLeftTopActBtn = 800001399;
        public const int RefreshLobbyMallTips = 800001400;
        public const int RefreshLobbyRightTopActBtn = 800001401;
        public const int ResetHallSizeUpdate = 800001402;
        public const int StartLobbyVideo = 800001403;
        public const int Switch_roleId = 800001404;
        public const int UI_Refresh_animator = 800001405;
        public const int UI_UserTitleInfo_Change = 800001406;
        public const int UI_UserTitleReward_RefreshSuccess = 800001407;
        public const int UpdateBindPhoneRed = 42000;
        public const int UpdateCarefreeCardShowState = 800001408;
        public const int UpdateCollectRedPoint = 800001409;
        public const int UpdateDecorationRedPoint = 800001410;
        public const int UpdateDecorationStoreViewRed = 800001411;
        public const int UpdateFrameAndBg = 800001412;
        public const int UpdateLobbyFanstoLocation = 5610;
        public const int UpdateQuickStartRoom = 800001414;
        public const int UpdateTitleInfo = 800001415;
        public const int UpdateUserVipLevelInfo = 800001416;
        public const int WelfareRedRefresh = 800001417;
    }
}
