/*
 * Names EventCenter ids for table, anchor-challenge, chat and panel events. Most numbers here
 * reappear under other names in EventCenterType, EventConst and NotifyUInumber, so raising any one
 * of those names reaches the listeners of all its aliases.
 */
namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EEventId
    {
        public const int OnAddPlayingEffectCount = 71300;
        public const int OnBFChatGetForever = 40601;
        public const int OnBFChatGetTryOut = 40602;
        public const int OnChangeBaseHideCardShow = 20130;
        public const int OnChoiceBaseHideCardShow = 20131;
        public const int OnCloseTableBuyCoinPanel = 60003;
        public const int OnCompetitoinAnchorTableInfo = 71000;
        /// <summary>
        /// 12008 is also EventCenterType.ChangeDecorationSucc and
        /// EventConst.DDZRefreshDecorationEvent, so these are three names for one event.
        /// </summary>
        public const int OnDecorationLoadOK = 12008;
        public const int OnDefendingAnchorGameResult = 10414;
        public const int OnDefendingAnchorMatchResult = 10412;
        public const int OnDefendingAnchorPlayEffect = 10413;
        public const int OnGuideCantAfford = 4201;
        public const int OnGuideReSelectCards = 4202;
        public const int OnHideAllPanel = 800000167;
        public const int OnLWDHideMingEffect = 800000168;
        public const int OnLWDShowMingEffect = 800000169;
        public const int OnOutCardSelectedCard = 20203;
        /// <summary>
        /// 1100 is the most shared id: EventCenterType.UpdateAvatarDecoration,
        /// EventConst.OnUserInfoChanged and NotifyUInumber.PlayerInfoUpdate carry it too.
        /// </summary>
        public const int OnPackUpdateSelfMoney = 1100;
        public const int OnReConnectGameUi = 15004;
        /// <summary>
        /// 800000170 differs from EventCenterType.Reconnect2Lobby (800000309) and
        /// EventConst.DdzReconnect2Lobby (800000337), so these three similarly named ids are
        /// separate events and never reach each other's listeners.
        /// </summary>
        public const int OnReconnect2Lobby = 800000170;
        public const int OnRefrashTableBuyCoinPanel = 60004;
        public const int OnReturnFakeTable = 20101;
        public const int OnSendSystemCompetInfo = 71104;
        public const int OnShowBFReward = 40600;
        public const int OnShowRadarEmpty = 49020;
        public const int OnShowScoreboardBtn = 20301;
        public const int OnShowSelectCardType = 60001;
        public const int OnSniperAnchorGameResult = 49004;
        public const int OnSniperAnchorMatchResult = 49003;
        public const int OnSniperAnchorPlaySniperEffect = 49005;
        public const int OnStartSupei = 800000631;
        public const int OnTableBuyCoinSuccess = 20302;
        public const int OnUpdateSystemCompetIsOpen = 71103;
    }
}
