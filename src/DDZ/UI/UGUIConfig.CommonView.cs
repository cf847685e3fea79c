/*
 * Builds a lookup table from each view type to a UIWindow holding its window name, its UILayers
 * value, the same type again, a prefab asset path and sometimes a trailing bool. The singleton
 * owns one shared dictionary, and CommonView fills it in a single pass of Add calls grouped by
 * feature. A lookup by view type finds nothing until CommonView has run, because the field starts
 * empty.
 */
using UnityEngine;
using DG.Tweening;
using DDZ;

namespace DDZ.UI
{
    /// <summary>
    /// Singleton registry that maps each view type to its window name, display layer, prefab path
    /// and optional cache flag.
    /// </summary>
    public partial class UGUIConfig : Singleton<UGUIConfig>
    {
        /// <summary>
        /// Keyed by view type, so each type can be registered only once. Dictionary.Add throws
        /// ArgumentException on a duplicate key, which makes a second CommonView call throw on its
        /// first entry.
        /// </summary>
        public System.Collections.Generic.Dictionary<System.Type, UIWindow> UIWindowsConfig = new System.Collections.Generic.Dictionary<System.Type, UIWindow>();
        #region 通用界面

        /// <summary>
        /// Fills the registry with the shared screens. Call it exactly once, because every line
        /// uses Add rather than the indexer.
        /// </summary>
        public void CommonView()
        {
            #region 个人中心

            // Arguments in order are window name, layer, view type, prefab path and an optional
            // trailing bool. When the bool is omitted the constructor's default applies.
            UIWindowsConfig.Add(typeof(UIDeleteAccount), new UIWindow("UIDeleteAccount", UILayers.InfoLayer, typeof(UIDeleteAccount), "UI/Prefabs/View/UIDeleteAccount/UIDeleteAccount.prefab"));
            // If any Add in this method throws, the entries before it stay registered and those
            // after it are never added. Each path string is used exactly as written, so a prefab
            // that is renamed or moved must also be updated in its entry here.
            UIWindowsConfig.Add(typeof(UILeadToOtherGameTip), new UIWindow("UILeadToOtherGameTip", UILayers.InfoLayer, typeof(UILeadToOtherGameTip), "UI/Prefabs/View/UILeadToOtherGameTip/UILeadToOtherGameTip.prefab"));

            #endregion

            #region 通用界面

            // The trailing true is set only on a few entries like this one, such as the tips view,
            // the lobby and most reward popups. Everything else relies on the default or passes an
            // explicit false.
            UIWindowsConfig.Add(typeof(UITipsView), new UIWindow("UITipsView", UILayers.TopTipsLayer, typeof(UITipsView), "UI/Prefabs/Common/UITips.prefab", true));
            // Shares TopTipsLayer with the tips view above but leaves out the trailing bool, so it
            // takes the constructor default instead of true.
            UIWindowsConfig.Add(typeof(UICoinEffView), new UIWindow("UICoinEffView", UILayers.TopTipsLayer, typeof(UICoinEffView), "UI/Prefabs/Common/UICoinEff.prefab"));
            #endregion

            #region 红包任务

            // All four entries in this group sit on InfoLayer with the default flag. The prefab
            // file drops the View suffix, so UITableRedBagExchangeView loads
            // UITableRedBagExchange.prefab.
            UIWindowsConfig.Add(typeof(UITableRedBagExchangeView), new UIWindow("UITableRedBagExchangeView", UILayers.InfoLayer, typeof(UITableRedBagExchangeView), "UI/Prefabs/View/tableNewRedTask/UITableRedBagExchange.prefab"));
            UIWindowsConfig.Add(typeof(UIRedBagTaskRuleView), new UIWindow("UIRedBagTaskRuleView", UILayers.InfoLayer, typeof(UIRedBagTaskRuleView), "UI/Prefabs/View/tableNewRedTask/UIRedBagTaskRule.prefab"));
            UIWindowsConfig.Add(typeof(UIDuihuanRuleView), new UIWindow("UIDuihuanRuleView", UILayers.InfoLayer, typeof(UIDuihuanRuleView), "UI/Prefabs/View/tableNewRedTask/UIDuihuanRule.prefab"));
            // Although it is grouped with the red-bag task views, this rule view loads its prefab
            // from the activity folder rather than tableNewRedTask.
            UIWindowsConfig.Add(typeof(UIBaoxiangRuleView), new UIWindow("UIBaoxiangRuleView", UILayers.InfoLayer, typeof(UIBaoxiangRuleView), "UI/Prefabs/View/activity/UIBaoxiangRule.prefab"));

            #endregion

            #region 主播活动

            // The only entry in its group, on InfoLayer with the default flag.
            UIWindowsConfig.Add(typeof(UIAnchorActivityView), new UIWindow("UIAnchorActivityView", UILayers.InfoLayer, typeof(UIAnchorActivityView), "UI/Prefabs/View/UIAnchorActivity/UIAnchorActivity.prefab"));

            #endregion

            #region 背包

            // The bag registers on NormalLayer, unlike the InfoLayer popups in the groups before
            // it.
            UIWindowsConfig.Add(typeof(UIBagView), new UIWindow("UIBagView", UILayers.NormalLayer, typeof(UIBagView), "UI/Prefabs/View/bag/UIBag.prefab"));
            #endregion

            #region 通用公共 

            // Detail info sits on InfoLayer, while the count-buy view on the next line uses
            // NormalLayer. Both take the default flag.
            UIWindowsConfig.Add(typeof(UIDetailInfoView), new UIWindow("UIDetailInfoView", UILayers.InfoLayer, typeof(UIDetailInfoView), "UI/Prefabs/View/UIDetailInfo/UIDetailInfo.prefab"));
            UIWindowsConfig.Add(typeof(UICountBuyProductsView), new UIWindow("UICountBuyProductsView", UILayers.NormalLayer, typeof(UICountBuyProductsView), "UI/Prefabs/View/UICountBuyProducts/UICountBuyProducts.prefab"));

            #endregion

            #region Lobby

            // The lobby sits on SceneLayer and passes true as its trailing flag.
            UIWindowsConfig.Add(typeof(UILobbyView), new UIWindow("UILobbyView", UILayers.SceneLayer, typeof(UILobbyView), "UI/Prefabs/View/UILobby/UILobby.prefab", true));

            #endregion

            #region 奖励弹窗

            // Reward popups sit on UPInfoLayer. Most pass true, but UIBaoxiangRewardPopupsView and
            // UIRewardPopupsView2 fall back to the default.
            UIWindowsConfig.Add(typeof(UIRewardPopupsView), new UIWindow("UIRewardPopupsView", UILayers.UPInfoLayer, typeof(UIRewardPopupsView), "UI/Prefabs/View/rewardpopups/UIRewardPopups.prefab", true));
            // The ADS and lead-to-ADS variants are separate types, and each has its own prefab in
            // the rewardpopups folder.
            UIWindowsConfig.Add(typeof(UIRewardPopupsADSView), new UIWindow("UIRewardPopupsADSView", UILayers.UPInfoLayer, typeof(UIRewardPopupsADSView), "UI/Prefabs/View/rewardpopups/UIRewardPopupsADS.prefab", true));
            UIWindowsConfig.Add(typeof(UIRewardPopupsLeadToADSView), new UIWindow("UIRewardPopupsLeadToADSView", UILayers.UPInfoLayer, typeof(UIRewardPopupsLeadToADSView), "UI/Prefabs/View/rewardpopups/UIRewardPopupsLeadToADS.prefab", true));
            // Unlike the neighbouring reward popups, this entry has no trailing bool.
            UIWindowsConfig.Add(typeof(UIBaoxiangRewardPopupsView), new UIWindow("UIBaoxiangRewardPopupsView", UILayers.UPInfoLayer, typeof(UIBaoxiangRewardPopupsView), "UI/Prefabs/View/rewardpopups/UIBaoxiangRewardPopups.prefab"));
            UIWindowsConfig.Add(typeof(UIRewardPopupsView2), new UIWindow("UIRewardPopupsView2", UILayers.UPInfoLayer, typeof(UIRewardPopupsView2), "UI/Prefabs/View/rewardpopups/UIRewardPopups2.prefab"));
            UIWindowsConfig.Add(typeof(UIRewardPopupsExtendView), new UIWindow("UIRewardPopupsExtendView", UILayers.UPInfoLayer, typeof(UIRewardPopupsExtendView), "UI/Prefabs/View/rewardpopups/UIRewardPopupsExtend.prefab", true));
            UIWindowsConfig.Add(typeof(UIRewardPopupsYearMonsterView), new UIWindow("UIRewardPopupsYearMonsterView", UILayers.UPInfoLayer, typeof(UIRewardPopupsYearMonsterView), "UI/Prefabs/View/rewardpopups/UIRewardPopupsYearMonster.prefab", true));
			// Unlike the other reward popups, this prefab file keeps the View suffix:
			// UIRewardPopupsLuckyHuntView.prefab.
			UIWindowsConfig.Add(typeof(UIRewardPopupsLuckyHuntView), new UIWindow("UIRewardPopupsLuckyHuntView", UILayers.UPInfoLayer, typeof(UIRewardPopupsLuckyHuntView), "UI/Prefabs/View/rewardpopups/UIRewardPopupsLuckyHuntView.prefab", true));

			#endregion

			#region 费率说明

		    // The rate description view sits on InfoLayer with the default flag.
		    UIWindowsConfig.Add(typeof(UIRateDescriptionView), new UIWindow("UIRateDescriptionView", UILayers.InfoLayer, typeof(UIRateDescriptionView), "UI/Prefabs/View/UIRateDescription/UIRateDescription.prefab"));

			#endregion

			#region 成就

			// The achievement views share UPInfoLayer with the reward popups but take the default
			// flag. The prefab file AchRuleView does not follow the type name
			// UITaskAchievementRule.
			UIWindowsConfig.Add(typeof(UITaskAchievementRule), new UIWindow("UITaskAchievementRule", UILayers.UPInfoLayer, typeof(UITaskAchievementRule), "UI/Prefabs/View/task/achievement/AchRuleView.prefab"));
            // The prefab file is UIAchTreasureRec, without the Task part of the type name
            // UITaskAchTreasureRec.
            UIWindowsConfig.Add(typeof(UITaskAchTreasureRec), new UIWindow("UITaskAchTreasureRec", UILayers.UPInfoLayer, typeof(UITaskAchTreasureRec), "UI/Prefabs/View/task/achievement/UIAchTreasureRec.prefab"));

            #endregion

            #region DDZUILoadTipsView

            // The load tips and deadline tips views use TipLayer and share the UI/Prefabs/Common
            // folder with UITipsView, which is on TopTipsLayer instead.
            UIWindowsConfig.Add(typeof(DDZUILoadTipsView), new UIWindow("DDZUILoadTipsView", UILayers.TipLayer, typeof(DDZUILoadTipsView), "UI/Prefabs/Common/DDZUILoadTips.prefab"));

            #endregion

            #region DDZFishDeadLineUITipsView

            // Uses the same TipLayer and Common folder as the load tips view above, with the
            // default flag.
            UIWindowsConfig.Add(typeof(DDZFishDeadLineUITipsView), new UIWindow("DDZFishDeadLineUITipsView", UILayers.TipLayer, typeof(DDZFishDeadLineUITipsView), "UI/Prefabs/Common/DDZFishDeadLineUITips.prefab"));

            #endregion

            #region 年兽

            // The main year-monster view is on NormalLayer, while its tip and award record views
            // on the next two lines sit on TipLayer.
            UIWindowsConfig.Add(typeof(UIYearMonsterMainView), new UIWindow("UIYearMonsterMainView", UILayers.NormalLayer, typeof(UIYearMonsterMainView), "UI/Prefabs/View/YearMonster/UIYearMonsterMain.prefab"));
            // This prefab file keeps the View suffix (UIYearMonsterTipView.prefab), unlike the
            // main view's UIYearMonsterMain.prefab.
            UIWindowsConfig.Add(typeof(UIYearMonsterTipView), new UIWindow("UIYearMonsterTipView", UILayers.TipLayer, typeof(UIYearMonsterTipView), "UI/Prefabs/View/YearMonster/UIYearMonsterTipView.prefab"));
            UIWindowsConfig.Add(typeof(UIYearMonsterAwardRecord), new UIWindow("UIYearMonsterAwardRecord", UILayers.TipLayer, typeof(UIYearMonsterAwardRecord), "UI/Prefabs/View/YearMonster/UIYearMonsterAwardRecord.prefab"));

            #endregion

            #region 做任务再充值
            // The subscribe help and protocol views both load from the store folder on NormalLayer
            // with the default flag.
            UIWindowsConfig.Add(typeof(UISubscribeHelp), new UIWindow("UISubscribeHelp", UILayers.NormalLayer, typeof(UISubscribeHelp), "UI/Prefabs/View/store/UISubscribeHelp.prefab"));
            UIWindowsConfig.Add(typeof(UISubscribeProtocol), new UIWindow("UISubscribeProtocol", UILayers.NormalLayer, typeof(UISubscribeProtocol), "UI/Prefabs/View/store/UISubscribeProtocol.prefab"));
            #endregion

            #region 安抚面板
            // The two pat-face panels differ in folder. The first loads straight from Common, and
            // the V2 panel loads from Common/PatFace.
            UIWindowsConfig.Add(typeof(UICommonPatFace), new UIWindow("UICommonPatFace", UILayers.NormalLayer, typeof(UICommonPatFace), "UI/Prefabs/Common/UICommonPatFace.prefab"));
            UIWindowsConfig.Add(typeof(UICommonPatFaceV2), new UIWindow("UICommonPatFaceV2", UILayers.NormalLayer, typeof(UICommonPatFaceV2), "UI/Prefabs/Common/PatFace/UICommonPatFaceV2.prefab"));
            #endregion

            #region 视频回放
            // Replay comments are the only entry here on TopLayer.
            UIWindowsConfig.Add(typeof(ReplayUIComment), new UIWindow("ReplayUIComment", UILayers.TopLayer, typeof(ReplayUIComment), "UI/Prefabs/View/replay/ReplayUIComment.prefab"));
            #endregion

            #region 粉丝赛界面

            // In this first fans-match group, the list and sign views use NormalLayer, while rank,
            // ready and wait use InfoLayer.
            UIWindowsConfig.Add(typeof(FansMatchList), new UIWindow("FansMatchList", UILayers.NormalLayer, typeof(FansMatchList), "UI/Prefabs/View/FansMatch/FansMatchList.prefab"));
            UIWindowsConfig.Add(typeof(FansMatchRank), new UIWindow("FansMatchRank", UILayers.InfoLayer, typeof(FansMatchRank), "UI/Prefabs/View/FansMatch/FansMatchRank.prefab"));
            UIWindowsConfig.Add(typeof(FansMatchSign), new UIWindow("FansMatchSign", UILayers.NormalLayer, typeof(FansMatchSign), "UI/Prefabs/View/FansMatch/FansMatchSign.prefab"));
            // Ready and wait are separate types with their own prefabs, and both are on InfoLayer.
            UIWindowsConfig.Add(typeof(FansMatchReady), new UIWindow("FansMatchReady", UILayers.InfoLayer, typeof(FansMatchReady), "UI/Prefabs/View/FansMatch/FansMatchReady.prefab"));
            UIWindowsConfig.Add(typeof(FansMatchWait), new UIWindow("FansMatchWait", UILayers.InfoLayer, typeof(FansMatchWait), "UI/Prefabs/View/FansMatch/FansMatchWait.prefab"));
            // Table views register on SceneLayer, while their settlement (Jiesuan) screens
            // register on NormalLayer.
            UIWindowsConfig.Add(typeof(UITableJD_FansMatch), new UIWindow("UITableJD_FansMatch", UILayers.SceneLayer, typeof(UITableJD_FansMatch), "UI/Prefabs/View/FansMatch/jdMatch/UITableJD_FansMatch.prefab"));
            // The settlement prefab loads from jiesuanNew, outside the FansMatch folder that holds
            // the table view.
            UIWindowsConfig.Add(typeof(UIJiesuanJD_FansMatch), new UIWindow("UIJiesuanJD_FansMatch", UILayers.NormalLayer, typeof(UIJiesuanJD_FansMatch), "UI/Prefabs/View/jiesuanNew/UIJiesuanJD_FansMatch.prefab"));
            // From this entry on, the window name no longer matches the type name. For example,
            // "ActivityCollection" is stored for UIActivityCollectionView, so any lookup by name
            // must use the string given here.
            UIWindowsConfig.Add(typeof(UIActivityCollectionView), new UIWindow("ActivityCollection", UILayers.NormalLayer, typeof(UIActivityCollectionView), "UI/Prefabs/View/ActivityCollection/UIActivityCollectionView.prefab"));
            // Puzzle prefabs load from Extend/Minigame rather than UI/Prefabs. Each numbered
            // variant (311, 312, 315, 316, 319) has its own view type and folder.
            UIWindowsConfig.Add(typeof(UIActivityPuzzleView311), new UIWindow("ActivityPuzzle", UILayers.NormalLayer, typeof(UIActivityPuzzleView311), "Extend/Minigame/Puzzle/Prefab/UIActivityPuzzleView.prefab"));
            // The 311 names carry no number, for example "ActivityPuzzleUnlock", and their prefabs
            // sit in the plain Puzzle folder. Later sets add the number to both.
            UIWindowsConfig.Add(typeof(UIActivityPuzzleUnlockView311), new UIWindow("ActivityPuzzleUnlock", UILayers.NormalLayer, typeof(UIActivityPuzzleUnlockView311), "Extend/Minigame/Puzzle/Prefab/UIActivityPuzzleUnlockView.prefab"));
            // Only the 311 puzzle set registers a turntable view.
            UIWindowsConfig.Add(typeof(UIActivityPuzzleTurnTableView311), new UIWindow("ActivityPuzzleTurnTable", UILayers.NormalLayer, typeof(UIActivityPuzzleTurnTableView311), "Extend/Minigame/Puzzle/Prefab/UIActivityPuzzleTurnTableView.prefab"));
			// From 312 on, the number appears in the name, the folder and the file, as in
			// "ActivityPuzzle312" and Puzzle312/Prefab/UIActivityPuzzleView312.prefab. Only type
			// keys are checked for duplicates, so nothing here stops two entries from sharing a
			// name string.
			UIWindowsConfig.Add(typeof(UIActivityPuzzleView312), new UIWindow("ActivityPuzzle312", UILayers.NormalLayer, typeof(UIActivityPuzzleView312), "Extend/Minigame/Puzzle312/Prefab/UIActivityPuzzleView312.prefab"));
			UIWindowsConfig.Add(typeof(UIActivityPuzzleUnlockView312), new UIWindow("ActivityPuzzleUnlock312", UILayers.NormalLayer, typeof(UIActivityPuzzleUnlockView312), "Extend/Minigame/Puzzle312/Prefab/UIActivityPuzzleUnlockView312.prefab"));
			// Follows the 312 pattern. The 315 view and unlock view each have their own folder.
			UIWindowsConfig.Add(typeof(UIActivityPuzzleView315), new UIWindow("ActivityPuzzle315", UILayers.NormalLayer, typeof(UIActivityPuzzleView315), "Extend/Minigame/Puzzle315/Prefab/UIActivityPuzzleView315.prefab"));
			UIWindowsConfig.Add(typeof(UIActivityPuzzleUnlockView315), new UIWindow("ActivityPuzzleUnlock315", UILayers.NormalLayer, typeof(UIActivityPuzzleUnlockView315), "Extend/Minigame/Puzzle315/Prefab/UIActivityPuzzleUnlockView315.prefab"));
			// Follows the same pattern for 316: a view plus an unlock view, both on NormalLayer
			// with the default flag.
			UIWindowsConfig.Add(typeof(UIActivityPuzzleView316), new UIWindow("ActivityPuzzle316", UILayers.NormalLayer, typeof(UIActivityPuzzleView316), "Extend/Minigame/Puzzle316/Prefab/UIActivityPuzzleView316.prefab"));
			UIWindowsConfig.Add(typeof(UIActivityPuzzleUnlockView316), new UIWindow("ActivityPuzzleUnlock316", UILayers.NormalLayer, typeof(UIActivityPuzzleUnlockView316), "Extend/Minigame/Puzzle316/Prefab/UIActivityPuzzleUnlockView316.prefab"));
			// The 319 set is the last puzzle set and, like 312 to 316, has no turntable view.
			UIWindowsConfig.Add(typeof(UIActivityPuzzleView319), new UIWindow("ActivityPuzzle319", UILayers.NormalLayer, typeof(UIActivityPuzzleView319), "Extend/Minigame/Puzzle319/Prefab/UIActivityPuzzleView319.prefab"));
			UIWindowsConfig.Add(typeof(UIActivityPuzzleUnlockView319), new UIWindow("ActivityPuzzleUnlock319", UILayers.NormalLayer, typeof(UIActivityPuzzleUnlockView319), "Extend/Minigame/Puzzle319/Prefab/UIActivityPuzzleUnlockView319.prefab"));

			#endregion

			#region 粉丝赛310

			// Every 310 fans-match entry passes false explicitly for the trailing flag.
			UIWindowsConfig.Add(typeof(UIFansMatchListView310), new UIWindow("FansMatchList310", UILayers.NormalLayer, typeof(UIFansMatchListView310), "UI/Prefabs/View/FansMatch310/FansMatchList310.prefab", false));
			// In the 310 names the UI prefix and View suffix are dropped, so
			// UIFansMatchSettingView310 is stored as "FansMatchSetting310".
			UIWindowsConfig.Add(typeof(UIFansMatchSettingView310), new UIWindow("FansMatchSetting310", UILayers.NormalLayer, typeof(UIFansMatchSettingView310), "UI/Prefabs/View/FansMatch310/FansMatchSetting310.prefab", false));
			// The confirm step is its own type and prefab, separate from the settings view above
			// it.
			UIWindowsConfig.Add(typeof(UIFansMatchSettingConfirmView310), new UIWindow("FansMatchSettingConfirm310", UILayers.NormalLayer, typeof(UIFansMatchSettingConfirmView310), "UI/Prefabs/View/FansMatch310/FansMatchSettingConfirm310.prefab", false));
			UIWindowsConfig.Add(typeof(UIFansMatchSignView310), new UIWindow("FansMatchSign310", UILayers.NormalLayer, typeof(UIFansMatchSignView310), "UI/Prefabs/View/FansMatch310/FansMatchSign310.prefab", false));
			// The 310 ready view is on NormalLayer, whereas the earlier FansMatchReady sits on
			// InfoLayer.
			UIWindowsConfig.Add(typeof(UIFansMatchReadyView310), new UIWindow("FansMatchReady310", UILayers.NormalLayer, typeof(UIFansMatchReadyView310), "UI/Prefabs/View/FansMatch310/FansMatchReady310.prefab", false));
			// The 310 table view keeps its full type name as its window name, unlike the other 310
			// entries.
			UIWindowsConfig.Add(typeof(UITableJD_FansMatch310), new UIWindow("UITableJD_FansMatch310", UILayers.SceneLayer, typeof(UITableJD_FansMatch310), "UI/Prefabs/View/FansMatch310/UITableJD_FansMatch310.prefab", false));
			// Like the earlier fans-match settlement, this prefab loads from jiesuanNew rather
			// than the FansMatch310 folder.
			UIWindowsConfig.Add(typeof(UIJiesuanJD_FansMatch310), new UIWindow("UIJiesuanJD_FansMatch310", UILayers.NormalLayer, typeof(UIJiesuanJD_FansMatch310), "UI/Prefabs/View/jiesuanNew/UIJiesuanJD_FansMatch310.prefab", false));
			// The rank list and the single rank view are separate types, each with its own prefab.
			UIWindowsConfig.Add(typeof(UIFansMatchRankListView310), new UIWindow("FansMatchRankList310", UILayers.NormalLayer, typeof(UIFansMatchRankListView310), "UI/Prefabs/View/FansMatch310/FansMatchRankList310.prefab", false));
			UIWindowsConfig.Add(typeof(UIFansMatchRankView310), new UIWindow("FansMatchRank310", UILayers.NormalLayer, typeof(UIFansMatchRankView310), "UI/Prefabs/View/FansMatch310/FansMatchRank310.prefab", false));
			// The settlement view loads from FansMatch310, while the Jiesuan view two lines above
			// loads from jiesuanNew.
			UIWindowsConfig.Add(typeof(UIFansMatchSettlementView310), new UIWindow("FansMatchSettlement310", UILayers.NormalLayer, typeof(UIFansMatchSettlementView310), "UI/Prefabs/View/FansMatch310/FansMatchSettlement310.prefab", false));
			// The revive view is the only 310 entry on InfoLayer. The table view is on SceneLayer,
			// and all the others are on NormalLayer.
			UIWindowsConfig.Add(typeof(UIFansMatchReviveView310), new UIWindow("FansMatchRevive310", UILayers.InfoLayer, typeof(UIFansMatchReviveView310), "UI/Prefabs/View/FansMatch310/FansMatchRevive310.prefab", false));
			// Rule, tips and ceremony follow the usual 310 pattern: NormalLayer, an explicit
			// false, and a name without the UI prefix.
			UIWindowsConfig.Add(typeof(UIFansMatchRuleView310), new UIWindow("FansMatchRule310", UILayers.NormalLayer, typeof(UIFansMatchRuleView310), "UI/Prefabs/View/FansMatch310/FansMatchRule310.prefab", false));
			UIWindowsConfig.Add(typeof(UIFansMatchTipsView310), new UIWindow("FansMatchTips310", UILayers.NormalLayer, typeof(UIFansMatchTipsView310), "UI/Prefabs/View/FansMatch310/FansMatchTips310.prefab", false));
			UIWindowsConfig.Add(typeof(UIFansMatchCeremonyView310), new UIWindow("FansMatchCeremony310", UILayers.NormalLayer, typeof(UIFansMatchCeremonyView310), "UI/Prefabs/View/FansMatch310/FansMatchCeremony310.prefab", false));
			// The prefab file keeps the UI prefix (UIFansMatchAnchorMatched310.prefab), even
			// though the stored name "FansMatchAnchorMatched310" drops it.
			UIWindowsConfig.Add(typeof(UIFansMatchAnchorMatchedView310), new UIWindow("FansMatchAnchorMatched310", UILayers.NormalLayer, typeof(UIFansMatchAnchorMatchedView310), "UI/Prefabs/View/FansMatch310/UIFansMatchAnchorMatched310.prefab", false));
			UIWindowsConfig.Add(typeof(UIFansMatchStartView310), new UIWindow("FansMatchStart310", UILayers.NormalLayer, typeof(UIFansMatchStartView310), "UI/Prefabs/View/FansMatch310/FansMatchStart310.prefab", false));
			// The start tip is a separate type from the start view above, with its own prefab.
			UIWindowsConfig.Add(typeof(UIFansMatchStartTipView310), new UIWindow("FansMatchStartTip310", UILayers.NormalLayer, typeof(UIFansMatchStartTipView310), "UI/Prefabs/View/FansMatch310/FansMatchStartTip310.prefab", false));
			// As with the anchor-matched view, the prefab file keeps the UI prefix while the
			// stored name drops it.
			UIWindowsConfig.Add(typeof(UIFansMatchJiesuanTipView310), new UIWindow("FansMatchJiesuanTip310", UILayers.NormalLayer, typeof(UIFansMatchJiesuanTipView310), "UI/Prefabs/View/FansMatch310/UIFansMatchJiesuanTip310.prefab", false));

			#endregion
			#region 黄金塔小游戏

			// Like the puzzle sets, the golden tower loads from Extend/Minigame. Its name equals
			// its type name, and it takes the default flag.
			UIWindowsConfig.Add(typeof(UIGoldenTowerView), new UIWindow("UIGoldenTowerView", UILayers.NormalLayer, typeof(UIGoldenTowerView), "Extend/Minigame/GoldenTower/Prefab/UIGoldenTowerView.prefab"));
			#endregion
			#region 314欢乐渔场活动界面
			// Registered on SceneLayer with an explicit false for the trailing flag.
			UIWindowsConfig.Add(typeof(UIAmusementParkView), new UIWindow("UIAmusementParkView", UILayers.SceneLayer, typeof(UIAmusementParkView), "UI/Prefabs/View/AmusementPark/UIAmusementParkView.prefab", false));
			#endregion
		}
        #endregion

    }
}
