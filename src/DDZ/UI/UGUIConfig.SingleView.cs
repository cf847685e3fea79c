
/*
 * Fills the UIWindowsConfig collection with one Add call per window, inside the SingleView method
 * of the UGUIConfig singleton. Each call pairs a view type key with a UIWindow built from a window
 * name, a UILayers value, the same type again and a prefab asset path; some calls add a trailing
 * true or false. In every call the key and the third constructor argument are the same type, so a
 * new entry must repeat its type in both places. Nothing here is read or returned, so these
 * entries exist only once SingleView has run. The region blocks only group lines in the editor and
 * have no effect at run time.
 */
namespace DDZ.UI
{
    public partial class UGUIConfig : Singleton<UGUIConfig>
    {
        /// <summary>
        /// 添加界面
        /// </summary>
        public void SingleView()
        {
            //每日签到
            UIWindowsConfig.Add(typeof(UICheckInView), new UIWindow("UICheckInView", UILayers.NormalLayer, typeof(UICheckInView), "UI/Prefabs/View/CheckIn/UICheckIn.prefab"));

            // The rule popup goes on TipLayer, while the check-in view it belongs to uses
            // NormalLayer.
            UIWindowsConfig.Add(typeof(UICheckInRuleView), new UIWindow("UICheckInRuleView", UILayers.TipLayer, typeof(UICheckInRuleView), "UI/Prefabs/View/CheckIn/UICheckInRule.prefab"));

            // Registered on NormalLayer with no trailing flag, so the UIWindow constructor's
            // default for that argument applies. The prefab sits in a folder named after the type,
            // unlike most entries above and below, which use short or lowercase folder names.
            UIWindowsConfig.Add(typeof(UIAgeProtectView), new UIWindow("UIAgeProtectView", UILayers.NormalLayer, typeof(UIAgeProtectView), "UI/Prefabs/View/UIAgeProtectView/UIAgeProtectView.prefab"));


            //登录界面
            UIWindowsConfig.Add(typeof(UILoginView), new UIWindow("UILoginView", UILayers.SceneLayer, typeof(UILoginView),
                "UI/Prefabs/View/loading/UILogin.prefab"));

            // The settings window is on InfoLayer, one of the layers most popups in this table
            // use. The window name, the type name and the folder name all match, so lookups by
            // name and by type give the same entry.
            UIWindowsConfig.Add(typeof(UISettingView), new UIWindow("UISettingView", UILayers.InfoLayer, typeof(UISettingView),
                "UI/Prefabs/View/UISetting/UISetting.prefab"));

            // A second settings window with its own type, folder and prefab on the same InfoLayer.
            // It shares no asset with UISettingView, so editing one prefab leaves the other
            // unchanged.
            UIWindowsConfig.Add(typeof(UINianPaiSettingView), new UIWindow("UINianPaiSettingView", UILayers.InfoLayer, typeof(UINianPaiSettingView),
                "UI/Prefabs/View/UINianPaiSetting/UINianPaiSetting.prefab"));

            // The window name differs from the type name. Anything that refers to this window by
            // name must use "UINewSignInForFresh".
            UIWindowsConfig.Add(typeof(UISignInForFreshView), new UIWindow("UINewSignInForFresh", UILayers.NormalLayer, typeof(UISignInForFreshView),
                "UI/Prefabs/View/UISignInForFresh/UISignInForFresh.prefab"));

            // The folder name "chargerebate" is all lowercase while the prefab file uses mixed
            // case. The path is stored exactly as written, so any rename of the folder or file
            // must be copied here letter for letter.
            UIWindowsConfig.Add(typeof(UIChargeRebateView), new UIWindow("UIChargeRebateView", UILayers.NormalLayer, typeof(UIChargeRebateView),
                "UI/Prefabs/View/chargerebate/UIChargeRebate.prefab"));

            // Its prefab lives in the shared "activity" folder, which also holds the
            // UITomorrowGiftRuleView prefab a few lines down. Moving that folder affects both
            // entries.
            UIWindowsConfig.Add(typeof(UIBulletinActivityView), new UIWindow("UIBulletinActivityView", UILayers.NormalLayer, typeof(UIBulletinActivityView),
                "UI/Prefabs/View/activity/UIBulletinActivity.prefab"));


            // InfoLayer, unlike UIBulletinActivityView above, which is on NormalLayer although its
            // prefab comes from the same folder.
            UIWindowsConfig.Add(typeof(UITomorrowGiftRuleView), new UIWindow("UITomorrowGiftRuleView", UILayers.InfoLayer, typeof(UITomorrowGiftRuleView),
                "UI/Prefabs/View/activity/UITomorrowGiftRule.prefab"));

            // This prefab is loaded from the EffPref tree rather than UI/Prefabs, so moving UI
            // folders does not relocate it.
            UIWindowsConfig.Add(typeof(UITurnplateView), new UIWindow("UITurnplateView", UILayers.NormalLayer, typeof(UITurnplateView),
                "EffPref/turnplatenew/UITurnplateNew.prefab"));

            // The personalInfo folder holds the prefabs for this entry and for several others in
            // this method: the in-game info view, head selection, upload, magic sending, magic
            // tips and name change. Renaming that folder means editing all of those paths.
            UIWindowsConfig.Add(typeof(UIPersonalInfoView), new UIWindow("UIPersonalInfoView", UILayers.InfoLayer, typeof(UIPersonalInfoView),
                "UI/Prefabs/View/personalInfo/UIPersonalInfo.prefab"));

            //游戏中个人信息
            UIWindowsConfig.Add(typeof(UIPersonalInfoInGameView), new UIWindow("UIPersonalInfoInGameView", UILayers.InfoLayer, typeof(UIPersonalInfoInGameView),
                "UI/Prefabs/View/personalInfo/UIPersonalInfoInGame.prefab"));

            // The type and window name are PersonalInfoSelectHead, but the prefab file is
            // DDZChangeHead.prefab. Searching the project for the type name will not find the
            // asset; search for the path instead.
            UIWindowsConfig.Add(typeof(PersonalInfoSelectHead), new UIWindow("PersonalInfoSelectHead", UILayers.InfoLayer, typeof(PersonalInfoSelectHead),
                "UI/Prefabs/View/personalInfo/DDZChangeHead.prefab"));

            // The upload view is on TopLayer, while its sibling personal info screens use
            // InfoLayer.
            UIWindowsConfig.Add(typeof(PersonalInfoUpload), new UIWindow("PersonalInfoUpload", UILayers.TopLayer, typeof(PersonalInfoUpload)
                , "UI/Prefabs/View/personalInfo/PersonalInfoUpload.prefab"));


            // Same personalInfo folder and InfoLayer as the other personal info popups, registered
            // with no trailing flag.
            UIWindowsConfig.Add(typeof(DDZSendMagicView), new UIWindow("DDZSendMagicView", UILayers.InfoLayer, typeof(DDZSendMagicView),
                "UI/Prefabs/View/personalInfo/DDZSendMagic.prefab"));

            // Also from personalInfo on InfoLayer. Its prefab file drops the "View" suffix that
            // the type and window name carry.
            UIWindowsConfig.Add(typeof(DDZMagicSmilesTipView), new UIWindow("DDZMagicSmilesTipView", UILayers.InfoLayer, typeof(DDZMagicSmilesTipView),
                "UI/Prefabs/View/personalInfo/DDZMagicSmilesTip.prefab"));


            // The two wenjuan entries keep the full type name, "View" included, as the prefab file
            // name. Both are on NormalLayer in the same folder.
            UIWindowsConfig.Add(typeof(UIWenjuanStartView), new UIWindow("UIWenjuanStartView", UILayers.NormalLayer, typeof(UIWenjuanStartView),
                "UI/Prefabs/View/wenjuan/UIWenjuanStartView.prefab"));

            // The second wenjuan window follows the same naming and folder as the start view just
            // above.
            UIWindowsConfig.Add(typeof(UIWenjuanView), new UIWindow("UIWenjuanView", UILayers.NormalLayer, typeof(UIWenjuanView),
                "UI/Prefabs/View/wenjuan/UIWenjuanView.prefab"));

            // NormalLayer with no flag. The folder is rewardIntegrate while the file drops the
            // "View" suffix.
            UIWindowsConfig.Add(typeof(UIRewardIntegrateView), new UIWindow("UIRewardIntegrateView", UILayers.NormalLayer, typeof(UIRewardIntegrateView),
               "UI/Prefabs/View/rewardIntegrate/UIRewardIntegrate.prefab"));

            // The shutdown notice is registered on TopLayer.
            UIWindowsConfig.Add(typeof(UIShutDownView), new UIWindow("UIShutDownView", UILayers.TopLayer, typeof(UIShutDownView), "UI/Prefabs/View/UIShutDown/UIShutDown.prefab"));

            //有惊喜数据错误
            UIWindowsConfig.Add(typeof(DDZDataErrorTipView), new UIWindow("DDZDataErrorTipView", UILayers.TopLayer, typeof(DDZDataErrorTipView),
                "UI/Prefabs/View/DDZDataErrorTip.prefab"));

            //防沉迷
            UIWindowsConfig.Add(typeof(UIAttestationView), new UIWindow("UIAttestationView", UILayers.UPInfoLayer, typeof(UIAttestationView)
                , "UI/Prefabs/View/attestation/UIAttestation.prefab"));


            //大厅玩例
            UIWindowsConfig.Add(typeof(UIGameRuleView), new UIWindow("UIGameRuleView", UILayers.NormalLayer, typeof(UIGameRuleView)
                , "UI/Prefabs/View/UIGameRule/UIGameRule.prefab"));

            // This entry passes false as the last argument, while UIGameRuleView just above leaves
            // it out. The two use different prefabs in the same UIGameRule folder, so they are
            // separate windows and not one asset under two keys.
            UIWindowsConfig.Add(typeof(UIGameRuleV4View), new UIWindow("UIGameRuleV4View", UILayers.NormalLayer, typeof(UIGameRuleV4View)
                , "UI/Prefabs/View/UIGameRule/UIGameRuleV4.prefab", false));

            //背景模糊
            UIWindowsConfig.Add(typeof(UIBlurView), new UIWindow("UIBlurView", UILayers.BackgroudLayer, typeof(UIBlurView)
                , "UI/Prefabs/View/blur/UIBlurView.prefab"));

            //捕鱼---大厅活动
            UIWindowsConfig.Add(typeof(UIBuyuHallActView), new UIWindow("UIBuyuHallActView", UILayers.NormalLayer, typeof(UIBuyuHallActView),
                "UI/Prefabs/View/UIBuyuHallAct/UIBuyuHallAct.prefab"));

            //背景
            UIWindowsConfig.Add(typeof(UIBackgroundView), new UIWindow("UIBackgroundView", UILayers.BackgroudLayer, typeof(UIBackgroundView)
                , "UI/Prefabs/View/UIBackGround/UIBackGround.prefab"
                , true));

            //视频
            UIWindowsConfig.Add(typeof(UIVideoCollectionView), new UIWindow("UIVideoCollectionView", UILayers.TopLayer, typeof(UIVideoCollectionView), "UI/Prefabs/View/videoPrefab/UIVideoCollectionPrefab.prefab"));
            // This and the next two video entries stay on TopLayer like UIVideoCollectionView
            // above. Here the prefab is UIVideoPlayNodePrefab, so neither the window name nor the
            // type matches the file name.
            UIWindowsConfig.Add(typeof(UIVideoPlayLayerView), new UIWindow("UIVideoPlayLayerView", UILayers.TopLayer, typeof(UIVideoPlayLayerView), "UI/Prefabs/View/videoPrefab/UIVideoPlayNodePrefab.prefab"));
            // TopLayer, in the videoPrefab folder. The file name adds no "Prefab" suffix, unlike
            // the two entries above.
            UIWindowsConfig.Add(typeof(UIVideoLobbyPlayView), new UIWindow("UIVideoLobbyPlayView", UILayers.TopLayer, typeof(UIVideoLobbyPlayView), "UI/Prefabs/View/videoPrefab/UIVideoLobbyPlay.prefab"));
            // The last of the four TopLayer video windows, from the same videoPrefab folder.
            UIWindowsConfig.Add(typeof(UIVideoGameWinPlayView), new UIWindow("UIVideoGameWinPlayView", UILayers.TopLayer, typeof(UIVideoGameWinPlayView), "UI/Prefabs/View/videoPrefab/UIVideoGameWinPlay.prefab"));

            // InfoLayer with an explicit false, while most InfoLayer entries in this part of the
            // table leave the flag out.
            UIWindowsConfig.Add(typeof(UIExitView), new UIWindow("UIExitView", UILayers.InfoLayer, typeof(UIExitView), "UI/Prefabs/View/exit/UIExit.prefab", false));

            // The policy and rule detail windows are both InfoLayer entries, each with its own
            // folder named after the prefab.
            UIWindowsConfig.Add(typeof(UIPolicyDetailsView), new UIWindow("UIPolicyDetailsView", UILayers.InfoLayer, typeof(UIPolicyDetailsView)
                , "UI/Prefabs/View/UIPolicyDetails/UIPolicyDetails.prefab"));

            // Same InfoLayer and folder pattern as the policy details entry above, with a separate
            // prefab.
            UIWindowsConfig.Add(typeof(UIRuleDetailsView), new UIWindow("UIRuleDetailsView", UILayers.InfoLayer, typeof(UIRuleDetailsView)
                , "UI/Prefabs/View/UIRuleDetails/UIRuleDetails.prefab"));

            // The prefab file here keeps the "View" suffix, while UIOnePurchaseView just below
            // drops it. Treat each path as fixed text and do not infer it from the type name.
            UIWindowsConfig.Add(typeof(UIFirstChargeView), new UIWindow("UIFirstChargeView", UILayers.NormalLayer, typeof(UIFirstChargeView), "UI/Prefabs/View/UIFirstCharge/UIFirstChargeView.prefab"));

            // The UIOne folder is shared with UIOneGiftView further down. Both are NormalLayer
            // windows with separate prefabs.
            UIWindowsConfig.Add(typeof(UIOnePurchaseView), new UIWindow("UIOnePurchaseView", UILayers.NormalLayer, typeof(UIOnePurchaseView), "UI/Prefabs/View/UIOne/UIOnePurchase.prefab"));


            // The registered name reads "UIMysteryShopView" while the type is UIMysteryStoreView.
            // Name-based references must use the shop spelling.
            UIWindowsConfig.Add(typeof(UIMysteryStoreView), new UIWindow("UIMysteryShopView", UILayers.NormalLayer, typeof(UIMysteryStoreView), "UI/Prefabs/View/MysteryStore/UIMysteryStoreView.prefab"));

            // The type is ZhouYiGiftShopView without a "UI" prefix, while its prefab is
            // UIZhouYiGift.prefab. The window name follows the type, not the file.
            UIWindowsConfig.Add(typeof(ZhouYiGiftShopView), new UIWindow("ZhouYiGiftShopView", UILayers.NormalLayer, typeof(ZhouYiGiftShopView), "UI/Prefabs/View/ZhouYiGift/UIZhouYiGift.prefab"));
            // The rule window for the same folder is on InfoLayer, while the shop view above is on
            // NormalLayer.
            UIWindowsConfig.Add(typeof(UIZhouYiGiftRuleView), new UIWindow("UIZhouYiGiftRuleView", UILayers.InfoLayer, typeof(UIZhouYiGiftRuleView), "UI/Prefabs/View/ZhouYiGift/UIZhouYiGiftRule.prefab"));

            //新的单礼包
            UIWindowsConfig.Add(typeof(UIOneGiftView), new UIWindow("UIOneGiftView", UILayers.NormalLayer, typeof(UIOneGiftView), "UI/Prefabs/View/UIOne/UIOneGift.prefab"));

            // A type with no "View" suffix; window name and type match, and the prefab lives in
            // the userBack folder.
            UIWindowsConfig.Add(typeof(UIUserBackMain), new UIWindow("UIUserBackMain", UILayers.NormalLayer, typeof(UIUserBackMain), "UI/Prefabs/View/userBack/UIUserBackMain.prefab"));

            // The privilege entries pass false explicitly and use UPInfoLayer.
            UIWindowsConfig.Add(typeof(UIPrivilege), new UIWindow("UIPrivilege", UILayers.UPInfoLayer, typeof(UIPrivilege), "UI/Prefabs/View/privilege/UIPrivilege.prefab", false));
            // Same layer, folder and explicit false as UIPrivilege above.
            UIWindowsConfig.Add(typeof(UIPrivilegePromote), new UIWindow("UIPrivilegePromote", UILayers.UPInfoLayer, typeof(UIPrivilegePromote), "UI/Prefabs/View/privilege/UIPrivilegePromote.prefab", false));

            //折扣商店
            UIWindowsConfig.Add(typeof(UIDiscountStoreView), new UIWindow("UIDiscountStoreView", UILayers.UPInfoLayer, typeof(UIDiscountStoreView), "UI/Prefabs/View/discountStore/UIDiscountStore.prefab", false));

            //超值热卖
            UIWindowsConfig.Add(typeof(UIPushonepicView), new UIWindow("UIPushonepicView", UILayers.NormalLayer, typeof(UIPushonepicView), "UI/Prefabs/View/UIPushonepic/UIPushonepic.prefab", false));
            // Certification is on UPInfoLayer, alongside UIAttestationView.
            UIWindowsConfig.Add(typeof(UIActCertification), new UIWindow("UIActCertification", UILayers.UPInfoLayer, typeof(UIActCertification), "UI/Prefabs/View/ActCertification/UIActCertification.prefab", false));

            // Unlike most entries, this prefab is under UI/Prefabs/Common rather than
            // UI/Prefabs/View, and the entry passes false on InfoLayer.
            UIWindowsConfig.Add(typeof(UIWNoticeTipView), new UIWindow("UIWNoticeTipView", UILayers.InfoLayer, typeof(UIWNoticeTipView), "UI/Prefabs/Common/UIWNoticeTipView.prefab", false));


            //模式选择界面
            UIWindowsConfig.Add(typeof(UIModeView), new UIWindow("UIMode", UILayers.SceneLayer, typeof(UIModeView), "UI/Prefabs/View/UIMode/UIMode.prefab"));

            // SceneLayer is shared with UILoginView, UIModeView and GuideUITableXL. This one also
            // passes false, while UILoginView and UIModeView leave the flag out.
            UIWindowsConfig.Add(typeof(UISecondaryHallView), new UIWindow("UISecondaryHallView", UILayers.SceneLayer, typeof(UISecondaryHallView), "UI/Prefabs/View/UISecondaryHall/UISecondaryHallView.prefab", false));
            // The chat panel is one of the few entries that pass true as the last argument. Most
            // others pass false or leave it out.
            UIWindowsConfig.Add(typeof(ChatPanelView), new UIWindow("ChatPanelView", UILayers.NormalLayer, typeof(ChatPanelView), "UI/Prefabs/View/chat/ChatPanel.prefab", true));
            // The Join, UpGrade and JieSuan entries sit on TopLayer, while DarkCardsKingMain below
            // is on InfoLayer. All four share the DarkCardsKing folder.
            UIWindowsConfig.Add(typeof(DarkCardsKingJoin), new UIWindow("DarkCardsKingJoin", UILayers.TopLayer, typeof(DarkCardsKingJoin), "UI/Prefabs/View/DarkCardsKing/DarkCardsKingJoin.prefab"));
            // TopLayer like Join above, with its own prefab in the same folder.
            UIWindowsConfig.Add(typeof(DarkCardsKingUpGrade), new UIWindow("DarkCardsKingUpGrade", UILayers.TopLayer, typeof(DarkCardsKingUpGrade), "UI/Prefabs/View/DarkCardsKing/DarkCardsKingUpGrade.prefab"));
            // The last of the three TopLayer DarkCardsKing popups.
            UIWindowsConfig.Add(typeof(DarkCardsKingJieSuan), new UIWindow("DarkCardsKingJieSuan", UILayers.TopLayer, typeof(DarkCardsKingJieSuan), "UI/Prefabs/View/DarkCardsKing/DarkCardsKingJieSuan.prefab"));

            // The main DarkCardsKing window is registered on InfoLayer, a different layer from the
            // three popups above.
            UIWindowsConfig.Add(typeof(DarkCardsKingMain), new UIWindow("DarkCardsKingMain", UILayers.InfoLayer, typeof(DarkCardsKingMain), "UI/Prefabs/View/DarkCardsKing/DarkCardsKingMain.prefab"));

            //强制下线
            UIWindowsConfig.Add(typeof(UIForceLogoutView), new UIWindow("UIForceLogout", UILayers.InfoLayer, typeof(UIForceLogoutView), "UI/Prefabs/View/UIForceLogout/UIForceLogout.prefab", false));

            // GuideXLHintPanel further down loads this same XLWinCardHintPanel prefab under its
            // own type. The window name and the type are XLHintPanel, not the prefab's file name.
            UIWindowsConfig.Add(typeof(XLHintPanel), new UIWindow("XLHintPanel", UILayers.NormalLayer, typeof(XLHintPanel), "UI/Prefabs/Common/XueLiu/XLWinCardHintPanel.prefab", false));

            #region 雪琉新手指引prefab
            // This guide prefab is loaded from Extend/GuidePic rather than UI/Prefabs.
            UIWindowsConfig.Add(typeof(UITableXLGuide2View), new UIWindow("UITableXLGuide2View", UILayers.TipLayer, typeof(UITableXLGuide2View)
                , "Extend/GuidePic/Prefab/UITableXLGuide2.prefab", false));
            // TipLayer with an explicit false. The prefab comes from UI/Prefabs/Common/GameGuide,
            // and its name matches the type, including the spelling "Guidel".
            UIWindowsConfig.Add(typeof(UITableGameGuidelView), new UIWindow("UITableGameGuidelView", UILayers.TipLayer, typeof(UITableGameGuidelView)
                , "UI/Prefabs/Common/GameGuide/UITableGameGuidelView.prefab", false));
            // The guide table is registered on SceneLayer, the same layer as the login and mode
            // screens.
            UIWindowsConfig.Add(typeof(GuideUITableXL), new UIWindow("GuideUITableXL", UILayers.SceneLayer, typeof(GuideUITableXL)
                , "UI/Prefabs/View/GuideUITableXueLiu/GuideUITableXueLiu.prefab", false));
            // The guide mirror view reuses the table mirror node prefab from the table folder.
            UIWindowsConfig.Add(typeof(GuideUIXLMirrorView), new UIWindow("GuideUIXLMirrorView", UILayers.InfoLayer, typeof(GuideUIXLMirrorView)
                , "UI/Prefabs/View/table/UITableMirrorNode.prefab"));
            // This entry reuses the table prefab for the hundred-flower exchange node under a
            // guide type.
            UIWindowsConfig.Add(typeof(GuideUIHundredFlowerExchangeNode), new UIWindow("GuideUIHundredFlowerExchangeNode", UILayers.InfoLayer, typeof(GuideUIHundredFlowerExchangeNode)
                , "UI/Prefabs/View/table/UIHundredFlowerExchangeNode.prefab"));
            // This entry loads the same prefab as XLHintPanel but under a separate type key.
            // Moving or editing that prefab changes both the in-game and the guide hint panel.
            UIWindowsConfig.Add(typeof(GuideXLHintPanel), new UIWindow("GuideXLHintPanel", UILayers.NormalLayer, typeof(GuideXLHintPanel), "UI/Prefabs/Common/XueLiu/XLWinCardHintPanel.prefab", false));

            // This entry shares its prefab with UIJiesuanXL, registered further down under its own
            // type. Keep the path in step with that entry.
            UIWindowsConfig.Add(typeof(GuideUIJiesuanXL), new UIWindow("GuideUIJiesuanXL", UILayers.NormalLayer,
                    typeof(GuideUIJiesuanXL), "UI/Prefabs/View/jiesuanNew/UIJiesuanXL.prefab"));
            #endregion
            // The three Guide entries share the Guide folder. GuideMain is on NormalLayer and
            // leaves out the flag.
            UIWindowsConfig.Add(typeof(GuideMain), new UIWindow("GuideMain", UILayers.NormalLayer, typeof(GuideMain), "UI/Prefabs/View/Guide/GuideMain.prefab"));
            // The reward window is on InfoLayer and passes false, unlike GuideMain above.
            UIWindowsConfig.Add(typeof(GuideReward), new UIWindow("GuideReward", UILayers.InfoLayer, typeof(GuideReward), "UI/Prefabs/View/Guide/GuideReward.prefab", false));
            // NormalLayer with false, from the same Guide folder.
            UIWindowsConfig.Add(typeof(GuideNewUserReward), new UIWindow("GuideNewUserReward", UILayers.NormalLayer, typeof(GuideNewUserReward), "UI/Prefabs/View/Guide/GuideNewUserReward.prefab", false));

            // The three guide popups below are all TopLayer, each with a folder named after its
            // own type.
            UIWindowsConfig.Add(typeof(UIGuideStartPopupView), new UIWindow("UIGuideStartPopupView", UILayers.TopLayer, typeof(UIGuideStartPopupView),
                "UI/Prefabs/View/UIGuideStartPopupView/UIGuideStartPopupView.prefab"));
            // TopLayer with no flag, matching the start popup above.
            UIWindowsConfig.Add(typeof(UIGuideSkipPopupView), new UIWindow("UIGuideSkipPopupView", UILayers.TopLayer, typeof(UIGuideSkipPopupView),
                "UI/Prefabs/View/UIGuideSkipPopupView/UIGuideSkipPopupView.prefab"));
            // The third TopLayer guide popup, which follows the same naming pattern.
            UIWindowsConfig.Add(typeof(UIGuideRewardPopupView), new UIWindow("UIGuideRewardPopupView", UILayers.TopLayer, typeof(UIGuideRewardPopupView),
                "UI/Prefabs/View/UIGuideRewardPopupView/UIGuideRewardPopupView.prefab"));

            // Doushen windows from here to UIDoushenBuyLevel share the UIDoushenCommon folder and
            // all use InfoLayer.
            UIWindowsConfig.Add(typeof(UIDoushenRewardPopups), new UIWindow("UIDoushenRewardPopups", UILayers.InfoLayer, typeof(UIDoushenRewardPopups),
                "UI/Prefabs/View/UIDoushenCommon/UIDoushenRewardPopups.prefab"));
            // InfoLayer, same shared UIDoushenCommon folder.
            UIWindowsConfig.Add(typeof(UIDoushenRule), new UIWindow("UIDoushenRule", UILayers.InfoLayer, typeof(UIDoushenRule),
                "UI/Prefabs/View/UIDoushenCommon/UIDoushenRule.prefab"));
            // InfoLayer start window in UIDoushenCommon.
            UIWindowsConfig.Add(typeof(UIDoushenStart), new UIWindow("UIDoushenStart", UILayers.InfoLayer, typeof(UIDoushenStart),
                "UI/Prefabs/View/UIDoushenCommon/UIDoushenStart.prefab"));
            // InfoLayer animation window in UIDoushenCommon.
            UIWindowsConfig.Add(typeof(UIDoushenAnimation), new UIWindow("UIDoushenAnimation", UILayers.InfoLayer, typeof(UIDoushenAnimation),
                "UI/Prefabs/View/UIDoushenCommon/UIDoushenAnimation.prefab"));

            // The last UIDoushenCommon entry, also on InfoLayer.
            UIWindowsConfig.Add(typeof(UIDoushenBuyLevel), new UIWindow("UIDoushenBuyLevel", UILayers.InfoLayer, typeof(UIDoushenBuyLevel),
                "UI/Prefabs/View/UIDoushenCommon/UIDoushenBuyLevel.prefab"));

            // Each Doushen variant suffix has its own folder. In this group only the main view is
            // on NormalLayer; the buy, reward and level-up windows below are on InfoLayer.
            UIWindowsConfig.Add(typeof(UIDoushenView_yundongkuangchao), new UIWindow("UIDoushenView_yundongkuangchao", UILayers.NormalLayer, typeof(UIDoushenView_yundongkuangchao),
                "UI/Prefabs/View/UIDoushen_yundongkuangchao/UIDoushenView_yundongkuangchao.prefab"));
            // InfoLayer, from the same suffixed folder as the main view above.
            UIWindowsConfig.Add(typeof(UIDoushenBuyPass_yundongkuangchao), new UIWindow("UIDoushenBuyPass_yundongkuangchao", UILayers.InfoLayer, typeof(UIDoushenBuyPass_yundongkuangchao),
                "UI/Prefabs/View/UIDoushen_yundongkuangchao/UIDoushenBuyPass_yundongkuangchao.prefab"));
            // InfoLayer. The type, window name and file all carry the same suffix.
            UIWindowsConfig.Add(typeof(UIDoushenBuyAllLevel_yundongkuangchao), new UIWindow("UIDoushenBuyAllLevel_yundongkuangchao", UILayers.InfoLayer, typeof(UIDoushenBuyAllLevel_yundongkuangchao),
                "UI/Prefabs/View/UIDoushen_yundongkuangchao/UIDoushenBuyAllLevel_yundongkuangchao.prefab"));

            // InfoLayer reward window for this variant.
            UIWindowsConfig.Add(typeof(UIDoushenAllReward_yundongkuangchao), new UIWindow("UIDoushenAllReward_yundongkuangchao", UILayers.InfoLayer, typeof(UIDoushenAllReward_yundongkuangchao),
                "UI/Prefabs/View/UIDoushen_yundongkuangchao/UIDoushenAllReward_yundongkuangchao.prefab"));

            // Last window of the _yundongkuangchao group, on InfoLayer.
            UIWindowsConfig.Add(typeof(UIDoushenLevelUp_yundongkuangchao), new UIWindow("UIDoushenLevelUp_yundongkuangchao", UILayers.InfoLayer, typeof(UIDoushenLevelUp_yundongkuangchao),
                "UI/Prefabs/View/UIDoushen_yundongkuangchao/UIDoushenLevelUp_yundongkuangchao.prefab"));

            // The _haiyangdamaoxian group repeats the _yundongkuangchao pattern: main view on
            // NormalLayer, the other four on InfoLayer, each in its own suffixed folder. A change
            // to one variant's layer or paths is not copied to the other.
            UIWindowsConfig.Add(typeof(UIDoushenView_haiyangdamaoxian), new UIWindow("UIDoushenView_haiyangdamaoxian", UILayers.NormalLayer, typeof(UIDoushenView_haiyangdamaoxian),
                "UI/Prefabs/View/UIDoushen_haiyangdamaoxian/UIDoushenView_haiyangdamaoxian.prefab"));
            // InfoLayer buy-pass window for this variant.
            UIWindowsConfig.Add(typeof(UIDoushenBuyPass_haiyangdamaoxian), new UIWindow("UIDoushenBuyPass_haiyangdamaoxian", UILayers.InfoLayer, typeof(UIDoushenBuyPass_haiyangdamaoxian),
                "UI/Prefabs/View/UIDoushen_haiyangdamaoxian/UIDoushenBuyPass_haiyangdamaoxian.prefab"));
            // InfoLayer, same folder and suffix.
            UIWindowsConfig.Add(typeof(UIDoushenBuyAllLevel_haiyangdamaoxian), new UIWindow("UIDoushenBuyAllLevel_haiyangdamaoxian", UILayers.InfoLayer, typeof(UIDoushenBuyAllLevel_haiyangdamaoxian),
                "UI/Prefabs/View/UIDoushen_haiyangdamaoxian/UIDoushenBuyAllLevel_haiyangdamaoxian.prefab"));

            // InfoLayer reward window for this variant.
            UIWindowsConfig.Add(typeof(UIDoushenAllReward_haiyangdamaoxian), new UIWindow("UIDoushenAllReward_haiyangdamaoxian", UILayers.InfoLayer, typeof(UIDoushenAllReward_haiyangdamaoxian),
                "UI/Prefabs/View/UIDoushen_haiyangdamaoxian/UIDoushenAllReward_haiyangdamaoxian.prefab"));

            // Last window of the _haiyangdamaoxian group, on InfoLayer.
            UIWindowsConfig.Add(typeof(UIDoushenLevelUp_haiyangdamaoxian), new UIWindow("UIDoushenLevelUp_haiyangdamaoxian", UILayers.InfoLayer, typeof(UIDoushenLevelUp_haiyangdamaoxian),
                "UI/Prefabs/View/UIDoushen_haiyangdamaoxian/UIDoushenLevelUp_haiyangdamaoxian.prefab"));

            // This DragonPalace-folder window is registered here, apart from the DragonPalace
            // region further down, on NormalLayer.
            UIWindowsConfig.Add(typeof(UIDragonPalaceSupplyRewardPopups), new UIWindow("UIDragonPalaceSupplyRewardPopups", UILayers.NormalLayer, typeof(UIDragonPalaceSupplyRewardPopups),
               "UI/Prefabs/View/DragonPalace/UIDragonPalaceSupplyRewardPopups.prefab"));

            #region 游戏中得分记录
            // UIGDYScoreRecordView_XL, on the next entry, points at this same prefab. One asset
            // serves two window types.
            UIWindowsConfig.Add(typeof(UIGDYScoreRecordView), new UIWindow("UIGDYScoreRecordView", UILayers.InfoLayer, typeof(UIGDYScoreRecordView)
                , "UI/Prefabs/Common/GDY/UIGDYScoreRecord.prefab", false));
            // This entry reuses the GDY score record prefab under a separate type key.
            UIWindowsConfig.Add(typeof(UIGDYScoreRecordView_XL), new UIWindow("UIGDYScoreRecordView_XL", UILayers.InfoLayer, typeof(UIGDYScoreRecordView_XL)
                , "UI/Prefabs/Common/GDY/UIGDYScoreRecord.prefab", false));
            // Same InfoLayer and explicit false as the GDY score records above, with its prefab in
            // the SevenJokerTie folder and the short "SJT" file name.
            UIWindowsConfig.Add(typeof(UISJTScoreRecordView), new UIWindow("UISJTScoreRecordView", UILayers.InfoLayer, typeof(UISJTScoreRecordView)
                , "UI/Prefabs/Common/SevenJokerTie/UISJTScoreRecord.prefab", false));

            // The prefab is in Common/XueLiu, although the type name carries no XueLiu marker.
            UIWindowsConfig.Add(typeof(UIScoreRecordView), new UIWindow("UIScoreRecordView", UILayers.InfoLayer, typeof(UIScoreRecordView)
                , "UI/Prefabs/Common/XueLiu/UIScoreRecord.prefab", false));
            // Also from Common/XueLiu with InfoLayer and false.
            UIWindowsConfig.Add(typeof(UIScoreRecordZhuluView), new UIWindow("UIScoreRecordZhuluView", UILayers.InfoLayer, typeof(UIScoreRecordZhuluView)
                , "UI/Prefabs/Common/XueLiu/UIScoreRecordZhulu.prefab", false));
            // The one score record here loaded from UI/Prefabs/View rather than UI/Prefabs/Common.
            UIWindowsConfig.Add(typeof(UIGoFastScoreRecordView), new UIWindow("UIGoFastScoreRecordView", UILayers.InfoLayer, typeof(UIGoFastScoreRecordView)
                , "UI/Prefabs/View/GoFast/UIGoFastScoreRecord.prefab", false));
            #endregion
            // InfoLayer, with no flag. The folder is BindPhone and the file drops the "View"
            // suffix.
            UIWindowsConfig.Add(typeof(UIBindPhoneView), new UIWindow("UIBindPhoneView", UILayers.InfoLayer, typeof(UIBindPhoneView),
                "UI/Prefabs/View/BindPhone/UIBindPhone.prefab"));
            // The guide entry GuideUIJiesuanXL loads this same prefab.
            UIWindowsConfig.Add(typeof(UIJiesuanXL), new UIWindow("UIJiesuanXL", UILayers.NormalLayer,
                    typeof(UIJiesuanXL), "UI/Prefabs/View/jiesuanNew/UIJiesuanXL.prefab"));
            // The prefab is directly under UI/Prefabs/View with no subfolder.
            UIWindowsConfig.Add(typeof(DDZBlessingBagView), new UIWindow("DDZBlessingBagView", UILayers.NormalLayer,
                    typeof(DDZBlessingBagView), "UI/Prefabs/View/DDZBlessingBagView.prefab"));
            #region 八月末比赛结束界面活动
            // InfoLayer, with a folder and file that drop the "View" suffix.
            UIWindowsConfig.Add(typeof(UIEndGameMatchActView), new UIWindow("UIEndGameMatchActView", UILayers.InfoLayer, typeof(UIEndGameMatchActView)
                , "UI/Prefabs/View/EndGameMatchAct/UIEndGameMatchAct.prefab"));
            #endregion
            // Another personalInfo prefab; the file drops the "View" suffix.
            UIWindowsConfig.Add(typeof(DDZChangeNameView), new UIWindow("DDZChangeNameView", UILayers.InfoLayer, typeof(DDZChangeNameView),
                "UI/Prefabs/View/personalInfo/DDZChangeName.prefab"));

            #region 评价(5星好评)
            // The window name carries a "DDZ" prefix that the type name lacks.
            UIWindowsConfig.Add(typeof(UIFiveStarView), new UIWindow("DDZUIFiveStarView", UILayers.InfoLayer, typeof(UIFiveStarView),
                "UI/Prefabs/View/fiveStar/UIFiveStarView.prefab"));

            // Here the window name matches the type, unlike UIFiveStarView above, which is
            // registered as "DDZUIFiveStarView".
            UIWindowsConfig.Add(typeof(UIFiveStarTipView), new UIWindow("UIFiveStarTipView", UILayers.InfoLayer, typeof(UIFiveStarTipView),
                "UI/Prefabs/View/fiveStar/UIFiveStarTipView.prefab"));
            #endregion

            // This is the only entry here on TopTipsLayer.
            UIWindowsConfig.Add(typeof(UISharkChargeTip), new UIWindow("UISharkChargeTip", UILayers.TopTipsLayer, typeof(UISharkChargeTip),
                "UI/Prefabs/Common/UISharkChargeTip.prefab"));

            //桌子控制
            UIWindowsConfig.Add(typeof(UITalnotiaZBControl), new UIWindow("UITalnotiaZBControl", UILayers.TopLayer, typeof(UITalnotiaZBControl),
                "UI/Prefabs/View/TalnotiaZBControl/UITalnotiaZBControl.prefab", true));
            #region 每日任务完成页面
            // The type is UITargetTaskView but the prefab file is UITargetTaskReward.prefab.
            UIWindowsConfig.Add(typeof(UITargetTaskView), new UIWindow("UITargetTaskView", UILayers.NormalLayer, typeof(UITargetTaskView),
                "UI/Prefabs/View/targetTask/UITargetTaskReward.prefab"));
            #endregion
            #region 游戏中续币界面
            // Same targetTask folder as UITargetTaskView. Here the file name matches the type
            // without "View".
            UIWindowsConfig.Add(typeof(UITargetTaskRetainView), new UIWindow("UITargetTaskRetainView", UILayers.NormalLayer, typeof(UITargetTaskRetainView),
                "UI/Prefabs/View/targetTask/UITargetTaskRetain.prefab"));

            #endregion
            // TopLayer. The folder is chargeSelect, not a name based on the type.
            UIWindowsConfig.Add(typeof(UIChargeView), new UIWindow("UIChargeView", UILayers.TopLayer, typeof(UIChargeView),
                "UI/Prefabs/View/chargeSelect/UIChargeView.prefab"));
            #region 牌型收集
            // The first three card-type collection windows are on NormalLayer in the
            // CardTypeCollect folder.
            UIWindowsConfig.Add(typeof(UICardTypeCollect), new UIWindow("UICardTypeCollect", UILayers.NormalLayer, typeof(UICardTypeCollect),
                "UI/Prefabs/View/CardTypeCollect/UICardTypeCollect.prefab"));
            // NormalLayer; the file keeps the "View" suffix.
            UIWindowsConfig.Add(typeof(UICardTypeCollectShowView), new UIWindow("UICardTypeCollectShowView", UILayers.NormalLayer, typeof(UICardTypeCollectShowView),
                "UI/Prefabs/View/CardTypeCollect/UICardTypeCollectShowView.prefab"));
            // NormalLayer, same folder.
            UIWindowsConfig.Add(typeof(UICardTypeCollectHuoDe), new UIWindow("UICardTypeCollectHuoDe", UILayers.NormalLayer, typeof(UICardTypeCollectHuoDe),
                "UI/Prefabs/View/CardTypeCollect/UICardTypeCollectHuoDe.prefab"));
            // The rule view is on TipLayer, while the other card-type collection screens are on
            // NormalLayer.
            UIWindowsConfig.Add(typeof(UICardTypeCollectRule), new UIWindow("UICardTypeCollectRule", UILayers.TipLayer, typeof(UICardTypeCollectRule),
                "UI/Prefabs/View/CardTypeCollect/UICardTypeCollectRule.prefab"));
            #endregion
            #region 信息
            // The prefab is under Common/XueLiu, like the XueLiu score record prefabs.
            UIWindowsConfig.Add(typeof(UIXLInfo), new UIWindow("UIXLInfo", UILayers.NormalLayer, typeof(UIXLInfo),
                "UI/Prefabs/Common/XueLiu/UIXLInfo.prefab"));
            #endregion
            #region 龙宫寻宝
            // The DragonPalace folder also holds the supply reward popup registered earlier and
            // UICityTreasuresBuyTips below.
            UIWindowsConfig.Add(typeof(UIDragonPalaceView), new UIWindow("UIDragonPalaceView", UILayers.NormalLayer, typeof(UIDragonPalaceView),
                "UI/Prefabs/View/DragonPalace/UIDragonPalaceView.prefab"));
            // The rule window is on NormalLayer here, while several other rule windows in this
            // table use InfoLayer or TipLayer.
            UIWindowsConfig.Add(typeof(UIDragonPalaceRule), new UIWindow("UIDragonPalaceRule", UILayers.NormalLayer, typeof(UIDragonPalaceRule),
                "UI/Prefabs/View/DragonPalace/UIDragonPalaceRule.prefab"));
            // Only the start screen of the dragon palace group passes false as the last argument.
            UIWindowsConfig.Add(typeof(UIDragonPalaceStart), new UIWindow("UIDragonPalaceStart", UILayers.NormalLayer, typeof(UIDragonPalaceStart),
                "UI/Prefabs/View/DragonPalace/UIDragonPalaceStart.prefab", false));
            // The type name does not mention DragonPalace, but its prefab lives in the
            // DragonPalace folder, so moving that folder moves this asset too.
            UIWindowsConfig.Add(typeof(UICityTreasuresBuyTips), new UIWindow("UICityTreasuresBuyTips", UILayers.NormalLayer, typeof(UICityTreasuresBuyTips),
                "UI/Prefabs/View/DragonPalace/UICityTreasuresBuyTips.prefab"));
            #endregion
            #region 角色获得提示
            // TipLayer, from the RoleEffect folder.
            UIWindowsConfig.Add(typeof(UIRoleEffectShowCommon), new UIWindow("UIRoleEffectShowCommon", UILayers.TipLayer, typeof(UIRoleEffectShowCommon),
                "UI/Prefabs/View/RoleEffect/UIRoleEffectShowCommon.prefab"));
            #endregion

            #region 抽卡
            // NormalLayer, with a folder and file both named after the type.
            UIWindowsConfig.Add(typeof(UIDrawEffectsView), new UIWindow("UIDrawEffectsView", UILayers.NormalLayer, typeof(UIDrawEffectsView),
                "UI/Prefabs/View/DrawEffects/UIDrawEffectsView.prefab"));
            #endregion
            #region 惊喜赠送话费卡
            // TipLayer. The prefab sits in the lingqi folder, whose name does not follow the type.
            UIWindowsConfig.Add(typeof(DDZUISelectCardTip), new UIWindow("DDZUISelectCardTip", UILayers.TipLayer, typeof(DDZUISelectCardTip),
                "UI/Prefabs/View/lingqi/DDZUISelectCardTip.prefab"));
            #endregion

            #region 主炉阵法
            // The prefab is in the UITableXueLiu folder, on InfoLayer.
            UIWindowsConfig.Add(typeof(UIZhuLuZhenfaView), new UIWindow("UIZhuLuZhenfaView", UILayers.InfoLayer, typeof(UIZhuLuZhenfaView),
                "UI/Prefabs/View/UITableXueLiu/UIZhuLuZhenfaView.prefab"));
            #endregion
            #region 每日寻宝
            // The main view and the rule view below share the DailyTreasureHunt folder and
            // NormalLayer.
            UIWindowsConfig.Add(typeof(UIDailyTreasureHuntView), new UIWindow("UIDailyTreasureHuntView", UILayers.NormalLayer, typeof(UIDailyTreasureHuntView),
                "UI/Prefabs/View/DailyTreasureHunt/UIDailyTreasureHuntView.prefab"));
            // NormalLayer, same folder as the main view.
            UIWindowsConfig.Add(typeof(UIDailyTreasureHuntRule), new UIWindow("UIDailyTreasureHuntRule", UILayers.NormalLayer, typeof(UIDailyTreasureHuntRule),
                "UI/Prefabs/View/DailyTreasureHunt/UIDailyTreasureHuntRule.prefab"));

            // Task and shop items for the daily treasure hunt are registered as full windows on
            // NormalLayer, the same as the main view.
            UIWindowsConfig.Add(typeof(ItemTaskDailyTreasureHunt), new UIWindow("ItemTaskDailyTreasureHunt", UILayers.NormalLayer, typeof(ItemTaskDailyTreasureHunt),
                "UI/Prefabs/View/DailyTreasureHunt/ItemTaskDailyTreasureHunt.prefab"));
            // Same folder and NormalLayer as the task item above.
            UIWindowsConfig.Add(typeof(ItemShopDailyTreasureHunt), new UIWindow("ItemShopDailyTreasureHunt", UILayers.NormalLayer, typeof(ItemShopDailyTreasureHunt),
                "UI/Prefabs/View/DailyTreasureHunt/ItemShopDailyTreasureHunt.prefab"));

            #endregion
            #region 比赛场
            // NormalLayer, with a folder named after the type.
            UIWindowsConfig.Add(typeof(UIMatchView), new UIWindow("UIMatchView", UILayers.NormalLayer, typeof(UIMatchView),
                "UI/Prefabs/View/UIMatchView/UIMatchView.prefab"));

            // NormalLayer, while UIStartGameView just below is on TopLayer.
            UIWindowsConfig.Add(typeof(UIStartGameEffectView), new UIWindow("UIStartGameEffectView", UILayers.NormalLayer, typeof(UIStartGameEffectView),
                "UI/Prefabs/View/StartGameEffect/UIStartGameEffectView.prefab"));

            // TopLayer, one layer name apart from the start-game effect view above.
            UIWindowsConfig.Add(typeof(UIStartGameView), new UIWindow("UIStartGameView", UILayers.TopLayer, typeof(UIStartGameView),
                "UI/Prefabs/View/UIStartGameView/UIStartGameView.prefab"));
            #endregion

            #region 幸运寻宝
            // The luckyHunt folder is shared with UILuckyHuntTaskTipsView, which is registered
            // further down on TopLayer.
            UIWindowsConfig.Add(typeof(UILuckyHuntActivity), new UIWindow("UILuckyHuntActivity", UILayers.NormalLayer, typeof(UILuckyHuntActivity),
                "UI/Prefabs/View/luckyHunt/UILuckyHuntActivity.prefab"));
            #endregion

            #region 累计充值
            // NormalLayer main view, while the table-show view in the same folder is on InfoLayer.
            UIWindowsConfig.Add(typeof(UICumulativeRechargeView), new UIWindow("UICumulativeRechargeView", UILayers.NormalLayer, typeof(UICumulativeRechargeView),
                "UI/Prefabs/View/CumulativeRecharge/UICumulativeRechargeView.prefab"));
            // The name "UITableShowView" is shorter than the type name and matches the prefab
            // file, not the class.
            UIWindowsConfig.Add(typeof(UICumulativeRechargeTableShowView), new UIWindow("UITableShowView", UILayers.InfoLayer, typeof(UICumulativeRechargeTableShowView),
                "UI/Prefabs/View/CumulativeRecharge/UITableShowView.prefab"));
            #endregion

            #region 胡桃一家
            // NormalLayer, with a folder and file named after the type.
            UIWindowsConfig.Add(typeof(UIMoreFortuneView), new UIWindow("UIMoreFortuneView", UILayers.NormalLayer, typeof(UIMoreFortuneView),
                "UI/Prefabs/View/UIMoreFortuneView/UIMoreFortuneView.prefab"));
            #endregion
            #region 幸运寻宝提示
            // TopLayer, while the activity view from the same luckyHunt folder is on NormalLayer.
            UIWindowsConfig.Add(typeof(UILuckyHuntTaskTipsView), new UIWindow("UILuckyHuntTaskTipsView", UILayers.TopLayer, typeof(UILuckyHuntTaskTipsView),
                "UI/Prefabs/View/luckyHunt/UILuckyHuntTaskTipsView.prefab"));
            #endregion

            #region 玩法更新
            // The prefab is under UI/Prefabs/Common, on InfoLayer.
            UIWindowsConfig.Add(typeof(UIPlayModeUpdateTip), new UIWindow("UIPlayModeUpdateTip", UILayers.InfoLayer, typeof(UIPlayModeUpdateTip),
                "UI/Prefabs/Common/UIPlayModeUpdateTip.prefab"));
            #endregion

            #region 转盘活动
            // The TurntableGame folder also holds the detail, indirection and retain prefabs
            // registered below.
            UIWindowsConfig.Add(typeof(UITurntableGame), new UIWindow("UITurntableGame", UILayers.NormalLayer, typeof(UITurntableGame),
                "UI/Prefabs/View/TurntableGame/UITurntableGame.prefab"));

            // InfoLayer, while the turntable main view above is on NormalLayer.
            UIWindowsConfig.Add(typeof(UITurntableGameDetailView), new UIWindow("UITurntableGameDetailView", UILayers.InfoLayer, typeof(UITurntableGameDetailView),
                "UI/Prefabs/View/TurntableGame/UITurntableGameDetailView.prefab"));
            #endregion

            #region 骰子活动
            // NormalLayer, with a folder named after the type.
            UIWindowsConfig.Add(typeof(UIDiceGameView), new UIWindow("UIDiceGameView", UILayers.NormalLayer, typeof(UIDiceGameView),
                "UI/Prefabs/View/UIDiceGameView/UIDiceGameView.prefab"));
            #endregion

            #region 转盘、骰子中心引向
            // Its prefab lives in the TurntableGame folder, so moving that folder moves this asset
            // too.
            UIWindowsConfig.Add(typeof(UIBuyProductIndirection), new UIWindow("UIBuyProductIndirection", UILayers.NormalLayer, typeof(UIBuyProductIndirection),
                "UI/Prefabs/View/TurntableGame/UIBuyProductIndirection.prefab"));
            #endregion

            #region 转盘游戏中续币
            // NormalLayer, from the TurntableGame folder.
            UIWindowsConfig.Add(typeof(UITurntableGameRetain), new UIWindow("UITurntableGameRetain", UILayers.NormalLayer, typeof(UITurntableGameRetain),
                "UI/Prefabs/View/TurntableGame/UITurntableGameRetain.prefab"));
            #endregion

            #region 口令兑换
            // NormalLayer, with a folder named UIExchangeCode.
            UIWindowsConfig.Add(typeof(UIExchangeCodeView), new UIWindow("UIExchangeCodeView", UILayers.NormalLayer, typeof(UIExchangeCodeView),
                        "UI/Prefabs/View/UIExchangeCode/UIExchangeCodeView.prefab"));
            #endregion

            #region 粉丝专属赛
            // NormalLayer, from the FansMatch folder; the type has no "UI" prefix.
            UIWindowsConfig.Add(typeof(FansMatchSetting), new UIWindow("FansMatchSetting", UILayers.NormalLayer, typeof(FansMatchSetting),
                       "UI/Prefabs/View/FansMatch/FansMatchSetting.prefab"));
            #endregion

            #region 竞技场排位
            // The prefab is under DualDan/BattlePassCommon, a nested folder.
            UIWindowsConfig.Add(typeof(UIFireBattlePassRewardPopups), new UIWindow("UIFireBattlePassRewardPopups", UILayers.NormalLayer, typeof(UIFireBattlePassRewardPopups),
                "UI/Prefabs/View/DualDan/BattlePassCommon/UIFireBattlePassRewardPopups.prefab"));
            #endregion

            #region 周年 双段数充值礼包
            // Battle pass buy prefabs live under Extend/Minigame with a numbered folder suffix.
            // Each variant is a separate type.
            UIWindowsConfig.Add(typeof(UZhouNianBattlePassBuy), new UIWindow("UZhouNianBattlePassBuy", UILayers.NormalLayer, typeof(UZhouNianBattlePassBuy),
                "Extend/Minigame/ZhouNianBattlePass316/Prefab/UZhouNianBattlePassBuy.prefab"));
            #endregion

            #region 仙蛋 双段数充值礼包
            // Same pattern as the entry above with a different numbered folder. Note the folder
            // spells "Xiandan" with a lower-case d while the type uses "XianDan".
            UIWindowsConfig.Add(typeof(UIXianDanBattlePassBuy), new UIWindow("UIXianDanBattlePassBuy", UILayers.NormalLayer, typeof(UIXianDanBattlePassBuy),
                "Extend/Minigame/XiandanBattlePass312/Prefab/UIXianDanBattlePassBuy.prefab"));
            #endregion

            #region 加沙 双段数充值礼包
            // Third battle pass buy variant, from a folder numbered 315.
            UIWindowsConfig.Add(typeof(UIJiaShaBattlePassBuy), new UIWindow("UIJiaShaBattlePassBuy", UILayers.NormalLayer, typeof(UIJiaShaBattlePassBuy),
                "Extend/Minigame/JiaShaBattlePass315/Prefab/UIJiaShaBattlePassBuy.prefab"));

            // InfoLayer, in its own UIPreviewTableShowView folder, registered inside the battle
            // pass region.
            UIWindowsConfig.Add(typeof(UIPreviewTableShowView), new UIWindow("UIPreviewTableShowView", UILayers.InfoLayer, typeof(UIPreviewTableShowView),
                "UI/Prefabs/View/UIPreviewTableShowView/UIPreviewTableShowView.prefab"));
            #endregion

            #region 寻宝小鱼塘(冰泊捕鱼)
            // NormalLayer; the prefab is under DualDan/LuckyIceFish.
            UIWindowsConfig.Add(typeof(UILuckyIceFishView), new UIWindow("UILuckyIceFishView", UILayers.NormalLayer, typeof(UILuckyIceFishView),
                "UI/Prefabs/View/DualDan/LuckyIceFish/UILuckyIceFishView.prefab"));
            // This entry sits in the ice fish region but loads its prefab from the FeedMonkey312
            // minigame folder. Removing that folder breaks this entry.
            UIWindowsConfig.Add(typeof(UISeaShellProgressView), new UIWindow("UISeaShellProgressView", UILayers.InfoLayer, typeof(UISeaShellProgressView)
                , "Extend/Minigame/FeedMonkey312/Prefab/UISeaShellProgressView.prefab"));
            // NormalLayer store window from the same DualDan/LuckyIceFish folder as the main view.
            UIWindowsConfig.Add(typeof(UILuckyIceFishStoreView), new UIWindow("UILuckyIceFishStoreView", UILayers.NormalLayer, typeof(UILuckyIceFishStoreView),
                "UI/Prefabs/View/DualDan/LuckyIceFish/UILuckyIceFishStoreView.prefab"));


            #endregion

            #region 喂猴子
            // The FeedMonkey312 folder also supplies UISeaShellProgressView above.
            UIWindowsConfig.Add(typeof(UIFeedMonkeyView), new UIWindow("UIFeedMonkeyView", UILayers.NormalLayer, typeof(UIFeedMonkeyView),
                "Extend/Minigame/FeedMonkey312/Prefab/UIFeedMonkeyView.prefab"));
            #endregion

            #region 财神送财宝回归玩法
            // These prefabs come from the FeedMonkey319 folder, not from a folder named after the
            // view.
            UIWindowsConfig.Add(typeof(UIFuHaoBaoBaoWuView), new UIWindow("UIFuHaoBaoBaoWuView", UILayers.NormalLayer, typeof(UIFuHaoBaoBaoWuView),
                "Extend/Minigame/FeedMonkey319/Prefab/UIFuHaoBaoBaoWuView.prefab"));
            // InfoLayer progress window from the same FeedMonkey319 folder as the main view above.
            UIWindowsConfig.Add(typeof(UIFuHaoBaoBaoProgressView), new UIWindow("UIFuHaoBaoBaoProgressView", UILayers.InfoLayer, typeof(UIFuHaoBaoBaoProgressView)
                , "Extend/Minigame/FeedMonkey319/Prefab/UIFuHaoBaoBaoProgressView.prefab"));
            #endregion


            #region 周年角色礼包
            // These four character gift entries share the window name "UIChargeCharacterGiftView".
            // Only the type key and the prefab path tell them apart, so look them up by type and
            // not by name.
            UIWindowsConfig.Add(typeof(UIChargeCharacterGiftView316), new UIWindow("UIChargeCharacterGiftView", UILayers.NormalLayer, typeof(UIChargeCharacterGiftView316),
                "Extend/Minigame/ChargeCharacterGift/Prefab/UIChargeCharacterGiftView.prefab"));
            #endregion
            #region 仙蛋角色礼包
            // This entry uses the same window name as the 316 and 315 variants; its prefab lives
            // in the 312 folder.
            UIWindowsConfig.Add(typeof(UIChargeCharacterGiftView312), new UIWindow("UIChargeCharacterGiftView", UILayers.NormalLayer, typeof(UIChargeCharacterGiftView312),
                "Extend/Minigame/ChargeCharacterGift312/Prefab/UIChargeCharacterGiftView312.prefab"));

            #endregion
            #region 加沙角色礼包
            // This entry uses the same window name as the other character gift variants; its
            // prefab lives in the 315 folder.
            UIWindowsConfig.Add(typeof(UIChargeCharacterGiftView315), new UIWindow("UIChargeCharacterGiftView", UILayers.NormalLayer, typeof(UIChargeCharacterGiftView315),
                "Extend/Minigame/ChargeCharacterGift315/Prefab/UIChargeCharacterGiftView315.prefab"));

            #endregion
            #region 财神爷角色礼包
            // This entry uses the same window name as the other character gift variants; its
            // prefab lives in the 319 folder.
            UIWindowsConfig.Add(typeof(UIChargeCharacterGiftView319), new UIWindow("UIChargeCharacterGiftView", UILayers.NormalLayer, typeof(UIChargeCharacterGiftView319),
                "Extend/Minigame/ChargeCharacterGift319/Prefab/UIChargeCharacterGiftView319.prefab"));

            #endregion

            #region 累充钻石挑战
            // The name "ActivityLeiChong" matches the prefab file, not the type
            // UIActivityLeiChongView.
            UIWindowsConfig.Add(typeof(UIActivityLeiChongView), new UIWindow("ActivityLeiChong", UILayers.NormalLayer, typeof(UIActivityLeiChongView),
                "UI/Prefabs/View/ActLeiChong/ActivityLeiChong.prefab"));

            #endregion

            #region 集卡获得角色
            // The five role-show entries all load from EffPref/UI_manghe and sit on UPInfoLayer.
            // Each colour variant is a separate type and prefab.
            UIWindowsConfig.Add(typeof(UIRoleShowHong), new UIWindow("UIRoleShowHong", UILayers.UPInfoLayer, typeof(UIRoleShowHong),
                "EffPref/UI_manghe/UIRoleShowHong.prefab"));

            // UPInfoLayer, same EffPref/UI_manghe folder.
            UIWindowsConfig.Add(typeof(UIRoleShowZi), new UIWindow("UIRoleShowZi", UILayers.UPInfoLayer, typeof(UIRoleShowZi),
                "EffPref/UI_manghe/UIRoleShowZi.prefab"));

            // UPInfoLayer, same folder.
            UIWindowsConfig.Add(typeof(UIRoleShowLan), new UIWindow("UIRoleShowLan", UILayers.UPInfoLayer, typeof(UIRoleShowLan),
                "EffPref/UI_manghe/UIRoleShowLan.prefab"));

            // UPInfoLayer, same folder.
            UIWindowsConfig.Add(typeof(UIRoleShowJin), new UIWindow("UIRoleShowJin", UILayers.UPInfoLayer, typeof(UIRoleShowJin),
                "EffPref/UI_manghe/UIRoleShowJin.prefab"));

            // Last of the five role-show variants, on UPInfoLayer.
            UIWindowsConfig.Add(typeof(UIRoleShowMecha), new UIWindow("UIRoleShowMecha", UILayers.UPInfoLayer, typeof(UIRoleShowMecha),
                "EffPref/UI_manghe/UIRoleShowMecha.prefab"));

            #endregion

            #region 补偿返还活动
            // NormalLayer, from the Compensation folder.
            UIWindowsConfig.Add(typeof(UICompensationView), new UIWindow("UICompensationView", UILayers.NormalLayer, typeof(UICompensationView),
                        "UI/Prefabs/View/Compensation/UICompensationView.prefab"));
            #endregion
            #region 新手指引活动
            // The file drops the "View" suffix that the type and window name carry.
            UIWindowsConfig.Add(typeof(UINewcomerGuideActView), new UIWindow("UINewcomerGuideActView", UILayers.NormalLayer, typeof(UINewcomerGuideActView),
                        "UI/Prefabs/View/NewcomerGuideAct/UINewcomerGuideAct.prefab"));
            #endregion

            #region 新手图鉴
            // The three NewPlayerBook windows share one folder and NormalLayer; each file name
            // matches its type.
            UIWindowsConfig.Add(typeof(NewPlayerBookLiuMangXingView), new UIWindow("NewPlayerBookLiuMangXingView", UILayers.NormalLayer, typeof(NewPlayerBookLiuMangXingView),
                        "UI/Prefabs/View/NewPlayerBook/NewPlayerBookLiuMangXingView.prefab"));
            // NormalLayer, same NewPlayerBook folder.
            UIWindowsConfig.Add(typeof(NewPlayerBookFuXingView), new UIWindow("NewPlayerBookFuXingView", UILayers.NormalLayer, typeof(NewPlayerBookFuXingView),
                        "UI/Prefabs/View/NewPlayerBook/NewPlayerBookFuXingView.prefab"));
            // NormalLayer, same NewPlayerBook folder.
            UIWindowsConfig.Add(typeof(NewPlayerBookDalleLorView), new UIWindow("NewPlayerBookDalleLorView", UILayers.NormalLayer, typeof(NewPlayerBookDalleLorView),
                        "UI/Prefabs/View/NewPlayerBook/NewPlayerBookDalleLorView.prefab"));
            #endregion

            #region 角色解锁提示界面
            // UPInfoLayer, with a folder named after the type.
            UIWindowsConfig.Add(typeof(UIUnlockShowView), new UIWindow("UIUnlockShowView", UILayers.UPInfoLayer, typeof(UIUnlockShowView),
                "UI/Prefabs/View/UIUnlockShowView/UIUnlockShowView.prefab"));
            // UPInfoLayer, same pattern as UIUnlockShowView.
            UIWindowsConfig.Add(typeof(UIUnlockAllView), new UIWindow("UIUnlockAllView", UILayers.UPInfoLayer, typeof(UIUnlockAllView),
                "UI/Prefabs/View/UIUnlockAllView/UIUnlockAllView.prefab"));

            #endregion

            #region 怪物来了玩法
            // The monster view prefab is loaded from Extend/Minigame/Monster.
            UIWindowsConfig.Add(typeof(UIMonsterView_stl), new UIWindow("UIMonsterView_stl", UILayers.NormalLayer, typeof(UIMonsterView_stl),
                "Extend/Minigame/Monster/UIMonsterView_stl.prefab"));
            #endregion

            #region 图鉴
            // NormalLayer, with a folder named after the type.
            UIWindowsConfig.Add(typeof(UICollectionView), new UIWindow("UICollectionView", UILayers.NormalLayer, typeof(UICollectionView),
                "UI/Prefabs/View/UICollectionView/UICollectionView.prefab"));
            #endregion

            #region 斗神回归
            // The main view is on NormalLayer and the start window below is on InfoLayer; both
            // share the UIDoushenReturnView folder.
            UIWindowsConfig.Add(typeof(UIDoushenReturnView), new UIWindow("UIDoushenReturnView", UILayers.NormalLayer, typeof(UIDoushenReturnView)
                , "UI/Prefabs/View/UIDoushenReturnView/UIDoushenReturnView.prefab"));
            // InfoLayer, with its prefab in the folder named after the main view.
            UIWindowsConfig.Add(typeof(UIDoushenReturnStart), new UIWindow("UIDoushenReturnStart", UILayers.InfoLayer, typeof(UIDoushenReturnStart)
                , "UI/Prefabs/View/UIDoushenReturnView/UIDoushenReturnStart.prefab"));
            #endregion
            #region 玩法挑战
            // Both play-mode challenge windows share the UIPlayModeChallenge folder and
            // NormalLayer.
            UIWindowsConfig.Add(typeof(UIPlayModeChallengeView), new UIWindow("UIPlayModeChallengeView", UILayers.NormalLayer, typeof(UIPlayModeChallengeView)
                , "UI/Prefabs/View/UIPlayModeChallenge/UIPlayModeChallengeView.prefab"));
            // NormalLayer, same folder.
            UIWindowsConfig.Add(typeof(UIPlayModePopWindView), new UIWindow("UIPlayModePopWindView", UILayers.NormalLayer, typeof(UIPlayModePopWindView)
                , "UI/Prefabs/View/UIPlayModeChallenge/UIPlayModePopWindView.prefab"));
            #endregion

            #region 游戏化图销玩法
            // The crush minigame prefab lives under Extend/Minigame rather than UI/Prefabs.
            UIWindowsConfig.Add(typeof(UICrushView), new UIWindow("UICrushView", UILayers.NormalLayer, typeof(UICrushView),
               "Extend/Minigame/UICrushView/UICrushView.prefab"));
            #endregion

            #region 通用的提示界面,只有一个文字提示
            // The prefab is under UI/Prefabs/Common, on NormalLayer.
            UIWindowsConfig.Add(typeof(UIActTipsView), new UIWindow("UIActTipsView", UILayers.NormalLayer, typeof(UIActTipsView),
                        "UI/Prefabs/Common/UIActTipsView.prefab"));
            #endregion
            #region 拼图
            // The puzzle view and its reward popup share one folder but are on different layers.
            UIWindowsConfig.Add(typeof(UIPuzzleView), new UIWindow("UIPuzzleView", UILayers.NormalLayer, typeof(UIPuzzleView),
               "Extend/Minigame/UIPuzzleView/UIPuzzleView.prefab"));
            // InfoLayer, while UIPuzzleView above is on NormalLayer.
            UIWindowsConfig.Add(typeof(UIGetPuzzleView), new UIWindow("UIGetPuzzleView", UILayers.InfoLayer, typeof(UIGetPuzzleView),
                        "Extend/Minigame/UIPuzzleView/UIGetPuzzleView.prefab"));
            #endregion

            #region 麻将版本扭蛋机玩法
            // The Balinko prefab file names differ from the type names, so search by path, not by
            // type, when renaming assets.
            UIWindowsConfig.Add(typeof(UIBalinkoView), new UIWindow("UIBalinkoView", UILayers.NormalLayer, typeof(UIBalinkoView),
               "Extend/Minigame/Balinko/Prefab/majiang_balinko.prefab"));
            // The file is CapsuleToysRankView.prefab, which does not match the type.
            UIWindowsConfig.Add(typeof(UIBalinkoRankView), new UIWindow("UIBalinkoRankView", UILayers.NormalLayer, typeof(UIBalinkoRankView),
               "Extend/Minigame/Balinko/Prefab/CapsuleToysRankView.prefab"));
            // The file is MajiangBalinkoZhanLingUI.prefab.
            UIWindowsConfig.Add(typeof(UIBalinkoZhanlingView), new UIWindow("UIBalinkoZhanlingView", UILayers.NormalLayer, typeof(UIBalinkoZhanlingView),
               "Extend/Minigame/Balinko/Prefab/MajiangBalinkoZhanLingUI.prefab"));
            // The file is MajiangBalinkoTurnTable.prefab.
            UIWindowsConfig.Add(typeof(UIBalinkoTurntableView), new UIWindow("UIBalinkoTurntableView", UILayers.NormalLayer, typeof(UIBalinkoTurntableView),
               "Extend/Minigame/Balinko/Prefab/MajiangBalinkoTurnTable.prefab"));
            // The last Balinko entry, on NormalLayer, with the file
            // MajiangBalinkoShowRewards.prefab.
            UIWindowsConfig.Add(typeof(UIBalinkoShowRewardsView), new UIWindow("UIBalinkoShowRewardsView", UILayers.NormalLayer, typeof(UIBalinkoShowRewardsView),
               "Extend/Minigame/Balinko/Prefab/MajiangBalinkoShowRewards.prefab"));

            #endregion

            // InfoLayer, with a folder named after the type.
            UIWindowsConfig.Add(typeof(UIRoleDetailView), new UIWindow("UIRoleDetailView", UILayers.InfoLayer, typeof(UIRoleDetailView),
                "UI/Prefabs/View/UIRoleDetailView/UIRoleDetailView.prefab"));

            // InfoLayer, separate from the TopLayer video windows registered earlier.
            UIWindowsConfig.Add(typeof(UIVideoView), new UIWindow("UIVideoView", UILayers.InfoLayer, typeof(UIVideoView),
                "UI/Prefabs/View/UIVideoView/UIVideoView.prefab"));

            // TipLayer, with a folder named after the type.
            UIWindowsConfig.Add(typeof(UIRoleSkillTipsView), new UIWindow("UIRoleSkillTipsView", UILayers.TipLayer, typeof(UIRoleSkillTipsView),
                "UI/Prefabs/View/UIRoleSkillTipsView/UIRoleSkillTipsView.prefab"));

            // NormalLayer, with a folder named after the type.
            UIWindowsConfig.Add(typeof(UIGemShopView), new UIWindow("UIGemShopView", UILayers.NormalLayer, typeof(UIGemShopView),
                "UI/Prefabs/View/UIGemShopView/UIGemShopView.prefab"));

            #region 彩蛋挑战
            // InfoLayer, with its prefab in the LuckyEgg folder.
            UIWindowsConfig.Add(typeof(UILuckyEggView), new UIWindow("UILuckyEggView", UILayers.InfoLayer, typeof(UILuckyEggView),
                "UI/Prefabs/View/LuckyEgg/UILuckyEggView.prefab"));
            #endregion

            #region 荐将除群臣
            //荐将除群臣
            UIWindowsConfig.Add(typeof(JianJiangXQCMain), new UIWindow("JianJiangXQCMain", UILayers.NormalLayer, typeof(JianJiangXQCMain),
                "Extend/Minigame/JianJiangXiangQianChong/JJXQCPrefab/JianJiangXQCMain.prefab"));

            //排行榜
            UIWindowsConfig.Add(typeof(JianJiangXQCRank), new UIWindow("JianJiangXQCRank", UILayers.NormalLayer, typeof(JianJiangXQCRank),
                "Extend/Minigame/JianJiangXiangQianChong/JJXQCPrefab/JianJiangXQCRank.prefab"));

            //商店
            UIWindowsConfig.Add(typeof(JianJiangXQCShop), new UIWindow("JianJiangXQCShop", UILayers.NormalLayer, typeof(JianJiangXQCShop),
                "Extend/Minigame/JianJiangXiangQianChong/JJXQCPrefab/JianJiangXQCShop.prefab"));

            //任务
            UIWindowsConfig.Add(typeof(JianJiangXQCTask), new UIWindow("JianJiangXQCTask", UILayers.NormalLayer, typeof(JianJiangXQCTask),
                "Extend/Minigame/JianJiangXiangQianChong/JJXQCPrefab/JianJiangXQCTask.prefab"));
            #endregion
        }
    }
}
