/*
 * Names EventCenter ids mainly for lobby red points, decoration, end-of-game and Canju events.
 * Most values sit in an 8000003xx–8000004xx run that only this class uses. A few equal ids that
 * NotifyUInumber or EEventId also name: 42000, 12008, 1100, 800000339, 800000358, 800000359,
 * 800000405 and 800000406. Each such pair is one event, so listeners on either name hear both.
 */
namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventConst
    {
        /// <summary>
        /// Same event as NotifyUInumber.UpdateBindPhoneRed (42000).
        /// </summary>
        public const int BindPhoneRedPointRefresh = 42000;
        /// <summary>
        /// 12008 is shared with EEventId.OnDecorationLoadOK and
        /// EventCenterType.ChangeDecorationSucc.
        /// </summary>
        public const int DDZRefreshDecorationEvent = 12008;
        public const int DaougeLimitMatch_Update_Red = 800000332;
        /// <summary>
        /// The four Canju ids fill 40317 to 40320, and none of them is shared with another id
        /// class.
        /// </summary>
        public const int DdzCanjuGameReady = 40318;
        public const int DdzCanjuGoodgameEnd = 40317;
        public const int DdzCanjuPauseRefresh = 40320;
        public const int DdzCanjuReceiveMsg = 40319;
        /// <summary>
        /// 800000337 is neither EEventId's 800000170 nor EventCenterType's 800000309, so the three
        /// reconnect-to-lobby names are three separate events.
        /// </summary>
        public const int DdzReconnect2Lobby = 800000337;
        /// <summary>
        /// 10415 continues the defending-anchor run 10412–10414 that EEventId and EventCenterType
        /// name, but only this class names 10415.
        /// </summary>
        public const int DefendingAnchor_RefreshUI = 10415;
        /// <summary>
        /// Shares 800000339 with NotifyUInumber.UpdateCollectRedPoint.
        /// </summary>
        public const int EventConst_UpdateDizhuCollect = 800000339;
        public const int EventConst_UpdateDizhuManual = 800000340;
        public const int ExitTableToLobbyForBankrupt = 400301;
        public const int HALL_RECHARGE_RED_POINT = 800000341;
        public const int Haii_UpdateCumulativeRechargeRed = 800000342;
        public const int Haii_updateActivityCollectionRed = 800000343;
        public const int HallEntityTaskEggGamePlayOne = 800000344;
        public const int HallEntityTaskEggGameStart = 800000345;
        public const int Hall_BhdfGiftRed = 800000346;
        public const int Hall_FirstPurchaseChangeTip = 800000347;
        public const int Hall_FishGameRed = 800000348;
        public const int Hall_LegendWishRed = 800000349;
        public const int Hall_LuckyHuntPlayUIRedData = 800000350;
        public const int Hall_UnlimiteGiftRed = 800000351;
        public const int Hall_UpdateAccumulatePayEntanceRedData = 800000352;
        public const int Hall_UpdateAdvanceSkillEntanceRedData = 800000353;
        public const int Hall_UpdateAffinityChaoyueEntanceRedData = 800000354;
        public const int Hall_UpdateAmusementParkEntanceRedData = 800000355;
        public const int Hall_UpdateDailyTreasureHuntEntanceRedData = 800000356;
        public const int Hall_UpdateDauSign = 800000357;
        /// <summary>
        /// 800000358 is also NotifyUInumber.UpdateDecorationStoreViewRed.
        /// </summary>
        public const int Hall_UpdateDecorationNavBarRedData = 800000358;
        /// <summary>
        /// 800000359 is also NotifyUInumber.UpdateDecorationRedPoint.
        /// </summary>
        public const int Hall_UpdateDecorationTipCount = 800000359;
        public const int Hall_UpdateGameManualRedPoint = 800000360;
        public const int Hall_UpdateGemWorkShopEntanceRedData = 800000361;
        public const int Hall_UpdateMarblesGameEntanceRedData = 800000362;
        public const int Hall_UpdateMoreFortuneEntanceRedData = 800000363;
        public const int Hall_UpdatePartner = 800000364;
        public const int Hall_UpdateRolePieceInfoEntanceRedData = 800000365;
        public const int Hall_UpdateSkillMasterEntanceRedData = 800000366;
        public const int Hall_UpdateTreasureBoxRed = 800000367;
        public const int Hall_playModeChallengeTip = 800000368;
        public const int Hall_updateNewcomerGuideEntanceRedData = 800000369;
        public const int JieSuan_KeepWinStreakSuccess = 800000370;
        /// <summary>
        /// 800000857 lies outside this class's 8000003xx–8000004xx run, yet it is still unique and
        /// names its own event.
        /// </summary>
        public const int JieSuan_PaySuccessForKeepWinStreak = 800000857;
        public const int JieSuan_ReturnLostMedalsProtectTitle = 800000372;
        public const int JieSuan_ShowJiesuanBtn = 800000373;
        public const int OnCheckClickDecorationData = 800000374;
        public const int OnClearContent = 800000375;
        public const int OnRefreshRedPoint = 800000376;
        public const int OnResetSelectState = 800000377;
        /// <summary>
        /// 5135 is not the 12008 that DDZRefreshDecorationEvent uses, so decoration-bag scrolling
        /// and decoration refresh are separate events.
        /// </summary>
        public const int OnUpdateDecorationBagScroll = 5135;
        /// <summary>
        /// The left and right tab updates use separate, non-adjacent ids: 800000666 and 800000569.
        /// </summary>
        public const int OnUpdateTabsLeft = 800000666;
        public const int OnUpdateTabsRight = 800000569;
        public const int OnUpdateXiangQing = 800000381;
        /// <summary>
        /// 1100 is the same event as EEventId.OnPackUpdateSelfMoney and
        /// NotifyUInumber.PlayerInfoUpdate.
        /// </summary>
        public const int OnUserInfoChanged = 1100;
        public const int Open_DouShen_Collect = 800000382;
        public const int Open_Puzzle_Collect = 800000383;
        public const int RefreshTaskBtn = 41920;
        public const int ShowTablePushType = 800000384;
        public const int ShowUserInvisibleTip = 800000385;
        /// <summary>
        /// 49006 follows the sniper-anchor ids 49003–49005 of EEventId, but only this class names
        /// it.
        /// </summary>
        public const int SniperAnchor_RefreshUI = 49006;
        public const int SwitchStoreTab = 800000387;
        public const int UI_StoreBackButtonDown = 800000388;
        /// <summary>
        /// The digits in UPDATE_300152 and UPDATE_350020 are not their ids; the two are raised as
        /// 800000389 and 800000390.
        /// </summary>
        public const int UPDATE_300152 = 800000389;
        public const int UPDATE_350020 = 800000390;
        public const int UPDATE_ACTIVITYCENTER_RED_DOT = 800000391;
        public const int UPDATE_AD_NEWYEAR_RED_DOT = 800000392;
        public const int UPDATE_CHARGEREBATE_RED_DOT = 800000393;
        public const int UPDATE_CHENZERED_RED_DOT = 800000394;
        public const int UPDATE_COIN_GO_RED_DOT = 800000395;
        public const int UPDATE_DAILSIGNIN_RED_DOT = 800000396;
        public const int UPDATE_GOBACKBUNDLE_RED_DOT = 800000397;
        public const int UPDATE_JACKPOT_RED_DOT = 800000398;
        public const int UPDATE_SIGNIN_RED_DOT = 800000399;
        public const int UPDATE_SUPERME_RED_DOT = 800000400;
        public const int UPDATE_TREASURE_RED_DOT = 800000401;
        public const int UPDATE_TURNPLATE_RED_DOT = 800000402;
        public const int UPDATE_UNLIMITED_RED_DOT = 800000403;
        public const int UPDATE_VIDEOCOLLECTION_RED_DOT = 800000404;
        /// <summary>
        /// 800000405 is also NotifyUInumber.WelfareRedRefresh.
        /// </summary>
        public const int UPDATE_WELFARE_RED_DOT = 800000405;
        /// <summary>
        /// 800000406 is also NotifyUInumber.HallDrawerRefreshRedPoint.
        /// </summary>
        public const int UpdateLobbyDrawerReddot = 800000406;
        public const int UpdateRedpoint_Sign = 800000407;
        public const int UpdateWitchHideTips = 4011;
        public const int UpdateZuduiState = 800000408;
        public const int Wabao_Update_Ui = 800000409;
        public const int refreshShareSetting = 800000410;
    }
}
