/*
 * Names EventCenter ids under a second set of names, and most values equal exactly one EEventId
 * constant. TableShowBaseCardHide and EEventId.OnChangeBaseHideCardShow, for example, share 20130.
 * The 8000003xx values appear only in this class among the id classes.
 */
namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventCenterType
    {
        public const int ChangeDecorationSucc = 12008;
        /// <summary>
        /// 60004 is the same event as EEventId.OnRefrashTableBuyCoinPanel.
        /// </summary>
        public const int FishFuckOff = 60004;
        public const int GameFinishCtrlCount = 800000304;
        public const int GameFinishShowBFReward = 40600;
        public const int GuideCantAfford = 4201;
        public const int GuideReSelectCards = 4202;
        public const int HideStartupFundEntry = 800000305;
        /// <summary>
        /// 20100 sits next to ReturnFakeTable's 20101 but matches no other name among the id
        /// classes, so it is an event of its own.
        /// </summary>
        public const int KeepWinStart = 20100;
        public const int LotteryStart = 800000307;
        public const int OnShowPerformance = 800000308;
        public const int RecieveBFChatGetForever = 40601;
        public const int RecieveBFChatTryOut = 40602;
        /// <summary>
        /// This is not the same id as EEventId.OnReconnect2Lobby or EventConst.DdzReconnect2Lobby,
        /// so each of the three is raised and heard separately.
        /// </summary>
        public const int Reconnect2Lobby = 800000309;
        public const int RefrashBuyCoin = 20302;
        public const int RefrashNewYearCompetitionInfo = 71000;
        public const int ReloadAllEffectInPool = 15004;
        public const int ReturnFakeTable = 20101;
        public const int SelectedPlayCardType = 20203;
        public const int SendSystemComparedTableInfo = 71104;
        public const int SetBaseCardShow = 20131;
        public const int ShowDefendingAnchorTableResult = 10414;
        public const int ShowScoreboardBtn = 20301;
        public const int ShowStartupFundEntry = 800000311;
        public const int ShuoHuaSetShow = 800000312;
        public const int StartDefendingChallengeResultResult = 10412;
        public const int StopSupeiTaskTimer = 800000313;
        public const int StopSupeiTaskTimerOnLeave = 800000314;
        public const int SwitchDaoju = 800000315;
        public const int TableAddPlayingEffectCount = 71300;
        public const int TableShowBaseCardHide = 20130;
        public const int Table_PlayDefendingAnchorEffect = 10413;
        public const int Table_PlaySniperAnchorEffect = 49005;
        public const int Table_RadarEmpty = 49020;
        public const int Table_ResetTargetTask = 800000316;
        public const int Table_ShowSelectCardsTypeAni = 60001;
        public const int Table_SniperAnchorGameResult = 49004;
        public const int Table_SniperAnchorMatchResult = 49003;
        public const int Table_StartResetCardAni = 800000317;
        public const int UpAnchorBuyCoin = 60003;
        /// <summary>
        /// Shares 1100 with EEventId.OnPackUpdateSelfMoney, EventConst.OnUserInfoChanged and
        /// NotifyUInumber.PlayerInfoUpdate, so raising any of them runs the listeners of all four.
        /// </summary>
        public const int UpdateAvatarDecoration = 1100;
        public const int UpdateSystemComparedSitRank = 71103;
    }
}
