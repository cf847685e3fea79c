/*
 * Names EventCenter ids for lobby, hall and user-info notices. Several values alias EventConst
 * ids, such as 800000405 and 42000, or the 1100 id that all four id classes share. The rest are
 * named only here.
 */
namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class NotifyUInumber
    {
        public const int AiHelpMsgCome = 47000;
        public const int BuyuExitUpdate = 800001379;
        public const int CloseActivityCollectionGame = 800001380;
        public const int FirstChargeStateUpdate = 800001381;
        public const int GloryRoadLevelUpdate = 48000;
        public const int GradientChange = 800001383;
        /// <summary>
        /// Same event as EventConst.UpdateLobbyDrawerReddot.
        /// </summary>
        public const int HallDrawerRefreshRedPoint = 800000406;
        public const int HallMsg = 5601;
        public const int LobbyButtonLockChange = 71603;
        public const int LobbyCoundDown = 800001387;
        public const int LobbyDoushenInfoUpdate = 800001388;
        public const int LobbyEnterGuideShow = 800001389;
        public const int LobbyReEnter_Rebuild = 800001390;
        public const int LobbyStateUpdate = 800001391;
        public const int LoginToHallDisplayFinish = 800001119;
        public const int MailStateUpdate = 6003;
        /// <summary>
        /// 104001, 104018 and 104002 are three separate ids; List2 is not the number after List.
        /// </summary>
        public const int OpenDefendingAnchorList = 104001;
        public const int OpenDefendingAnchorList2 = 104018;
        public const int OpenDefendingAnchorMainView = 104002;
        public const int PROP_UPDATE = 800001395;
        /// <summary>
        /// 1100 is also EEventId.OnPackUpdateSelfMoney, EventCenterType.UpdateAvatarDecoration and
        /// EventConst.OnUserInfoChanged.
        /// </summary>
        public const int PlayerInfoUpdate = 1100;
        public const int PrivilegeNotify = 800001397;
        public const int PushWindowOver = 5511;
        /// <summary>
        /// The three lobby top-button ids 71601, 71602 and 71603 are adjacent but distinct, so each
        /// needs its own listener.
        /// </summary>
        public const int RefreshLobbyLeftTopActBtn = 71602;
        public const int RefreshLobbyMallTips = 800001400;
        public const int RefreshLobbyRightTopActBtn = 71601;
        public const int ResetHallSizeUpdate = 190000;
        public const int StartLobbyVideo = 800001069;
        public const int Switch_roleId = 800000946;
        public const int UI_Refresh_animator = 800001405;
        public const int UI_UserTitleInfo_Change = 800001066;
        public const int UI_UserTitleReward_RefreshSuccess = 800001067;
        public const int UpdateBindPhoneRed = 42000;
        public const int UpdateCarefreeCardShowState = 800001463;
        /// <summary>
        /// These three reuse EventConst's collect and decoration red-point ids (800000339,
        /// 800000359, 800000358), so a name from either class raises the same event.
        /// </summary>
        public const int UpdateCollectRedPoint = 800000339;
        public const int UpdateDecorationRedPoint = 800000359;
        public const int UpdateDecorationStoreViewRed = 800000358;
        public const int UpdateFrameAndBg = 800001412;
        public const int UpdateLobbyFanstoLocation = 5610;
        public const int UpdateQuickStartRoom = 5603;
        public const int UpdateTitleInfo = 3902;
        public const int UpdateUserVipLevelInfo = 800000822;
        public const int WelfareRedRefresh = 800000405;
    }
}
