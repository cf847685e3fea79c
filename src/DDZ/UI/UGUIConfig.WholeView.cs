/*
 * Builds the global window registry by calling UIWindowsConfig.Add once per window class, pairing
 * each Type key with a UIWindow that carries a display name, a UILayers value, the same Type
 * again, an asset path and, in some entries, a trailing bool. The work is one flat sequence of
 * registrations with a single branch: a channel query on the AppInfoManager singleton decides
 * which of two shark-charge gift sets is added. Most display names come from nameof, which yields
 * the bare class identifier, but a number of entries pass string literals that differ from it.
 * Several types point at the same prefab path, and paths come from three roots: UI/Prefabs,
 * Extend/Minigame and EffPref.
 */
using DDZ.UI;
using EvmeTia;

namespace DDZ.UI
{ 
    /// <summary>
    /// 全局UI注册
    /// </summary>
    public partial class UGUIConfig : Singleton<UGUIConfig>
    {
        /// <summary>
        /// Registers every window type with its display name, layer and prefab path. Each entry is
        /// keyed by the window's Type, and the same Type is also passed as the third argument, so
        /// the two must always name the same class.
        /// </summary>
        public void WholeView()
        {
            // The prefab file shortens "Competition" to "Com" and inserts "System", so a search
            // for the type name will not find the asset. The path string is the only link between
            // this class and its prefab.
            UIWindowsConfig.Add(typeof(UINewYearCompetitionMain), new UIWindow(
                nameof(UINewYearCompetitionMain),
                UILayers.NormalLayer,
                typeof(UINewYearCompetitionMain),
                "UI/Prefabs/View/newYearCompetition/UINewYearComSystemMain.prefab",
                false
                ));

            // The help window sits in the same newYearCompetition folder and on NormalLayer with
            // the main screen. Its file follows the shortened "UINewYearCom" prefix rather than
            // the full type name.
            UIWindowsConfig.Add(typeof(UINewYearCompetitionHelp), new UIWindow(
                nameof(UINewYearCompetitionHelp),
                UILayers.NormalLayer,
                typeof(UINewYearCompetitionHelp),
                "UI/Prefabs/View/newYearCompetition/UINewYearComHelp.prefab",
                false
                ));

            // Unlike its neighbours in this folder, the type name and the prefab file name match
            // exactly here. Both read UINewYearComRewardDetails, so renaming one without the other
            // breaks the load.
            UIWindowsConfig.Add(typeof(UINewYearComRewardDetails), new UIWindow(
                nameof(UINewYearComRewardDetails),
                UILayers.NormalLayer,
                typeof(UINewYearComRewardDetails),
                "UI/Prefabs/View/newYearCompetition/UINewYearComRewardDetails.prefab",
                false
                ));

            // The sign-up type follows the same Com/System pattern as the main window, so
            // UINewYearCompetitionSignUp loads UINewYearComSystemSignUp.prefab.
            UIWindowsConfig.Add(typeof(UINewYearCompetitionSignUp), new UIWindow(
                nameof(UINewYearCompetitionSignUp),
                UILayers.NormalLayer,
                typeof(UINewYearCompetitionSignUp),
                "UI/Prefabs/View/newYearCompetition/UINewYearComSystemSignUp.prefab",
                false
                ));

            // This village main view is registered on NormalLayer well apart from the other
            // villageOfAnchor windows, even though all of them load from the same villageOfAnchor
            // prefab folder. VillageOfAnchorList, for comparison, is registered on SceneLayer.
            UIWindowsConfig.Add(typeof(UIVillageOfAnchorMainView), new UIWindow(
                nameof(UIVillageOfAnchorMainView),
                UILayers.NormalLayer,
                typeof(UIVillageOfAnchorMainView),
                "UI/Prefabs/View/villageOfAnchor/UIVillageOfAnchorMain.prefab",
                false
                ));

            // The entries up to the email screens pass an explicit false as the last argument.
            // Later entries omit it and rely on the UIWindow constructor's default.
            UIWindowsConfig.Add(typeof(UIXLPoChanGiftView), new UIWindow(
                nameof(UIXLPoChanGiftView),
                UILayers.InfoLayer,
                typeof(UIXLPoChanGiftView),
                "UI/Prefabs/View/baopei/UIXLPochanGift.prefab",
                false
                ));
            
            // The preceding entry's prefab spells "Pochan" where its type spells "PoChan". Here
            // the type and file use the same spelling, UIPochanGiftView and UIPochanGift.prefab.
            UIWindowsConfig.Add(typeof(UIPochanGiftView), new UIWindow(
                nameof(UIPochanGiftView),
                UILayers.InfoLayer,
                typeof(UIPochanGiftView),
                "UI/Prefabs/View/baopei/UIPochanGift.prefab",
                false
                ));
            // Prefab names in this baopei run drop the type's "View" suffix. For example,
            // nameof(UIBaopeiView) gives "UIBaopeiView" as the display name, while the asset is
            // UIBaopei.prefab.
            UIWindowsConfig.Add(typeof(UIBaopeiView), new UIWindow(
                nameof(UIBaopeiView),
                UILayers.InfoLayer,
                typeof(UIBaopeiView),
                "UI/Prefabs/View/baopei/UIBaopei.prefab",
                false
                ));
            // The run of InfoLayer windows with an explicit false continues here. Every baopei,
            // Zhuanyun, upgrade-table and quick-start entry up to the email screens uses that same
            // layer and flag.
            UIWindowsConfig.Add(typeof(UIMianshuView), new UIWindow(
                nameof(UIMianshuView),
                UILayers.InfoLayer,
                typeof(UIMianshuView),
                "UI/Prefabs/View/baopei/UIMianshu.prefab",
                false
                ));
            // The VIP screen is its own type with its own prefab, not a mode of UIMianshuView, so
            // each needs a separate Add. Opening one never brings in the other's entry.
            UIWindowsConfig.Add(typeof(UIMianshuVipView), new UIWindow(
                nameof(UIMianshuVipView),
                UILayers.InfoLayer,
                typeof(UIMianshuVipView),
                "UI/Prefabs/View/baopei/UIMianshuVip.prefab",
                false
                ));
            // Although registered inside the baopei run, the Zhuanyun prefabs come from a separate
            // UIZhuanyun folder, so moving the baopei folder does not affect them.
            UIWindowsConfig.Add(typeof(UIZhuanyunView), new UIWindow(
                nameof(UIZhuanyunView),
                UILayers.InfoLayer,
                typeof(UIZhuanyunView),
                "UI/Prefabs/View/UIZhuanyun/UIZhuanyun.prefab",
                false
                ));
            // This is the VIP counterpart of the Zhuanyun window and follows the same pairing as
            // the Mianshu entries: a distinct type and a distinct "Vip"-suffixed prefab in the
            // same folder.
            UIWindowsConfig.Add(typeof(UIZhuanyunVipView), new UIWindow(
                nameof(UIZhuanyunVipView),
                UILayers.InfoLayer,
                typeof(UIZhuanyunVipView),
                "UI/Prefabs/View/UIZhuanyun/UIZhuanyunVip.prefab",
                false
                ));
            // This entry is back in the baopei folder. The file again drops "View":
            // UIJinbiBuzuView loads UIJinbiBuzu.prefab.
            UIWindowsConfig.Add(typeof(UIJinbiBuzuView), new UIWindow(
                nameof(UIJinbiBuzuView),
                UILayers.InfoLayer,
                typeof(UIJinbiBuzuView),
                "UI/Prefabs/View/baopei/UIJinbiBuzu.prefab",
                false
                ));
            // The upgrade-table window has its own upgradeTable folder but keeps the InfoLayer and
            // explicit false used by the surrounding gift popups.
            UIWindowsConfig.Add(typeof(UIUpgradeTableView), new UIWindow(
                nameof(UIUpgradeTableView),
                UILayers.InfoLayer,
                typeof(UIUpgradeTableView),
                "UI/Prefabs/View/upgradeTable/UIUpgradeTable.prefab",
                false
                ));
            // The display name here is a literal rather than nameof, and it drops the "View"
            // suffix. Renaming the class will not rename the window, and any lookup by name must
            // use this literal.
            UIWindowsConfig.Add(typeof(UIGuideOtherGiftView), new UIWindow(
                "UIGuideOtherGift",
                UILayers.InfoLayer,
                typeof(UIGuideOtherGiftView),
                "UI/Prefabs/View/baopei/UIGuideOtherGift.prefab",
                false
                ));
            
            // The quick-start gift prefabs also live in baopei. The file name drops "View", as the
            // rest of the folder does.
            UIWindowsConfig.Add(typeof(UIQuickStartGiftView), new UIWindow(
                nameof(UIQuickStartGiftView),
                UILayers.InfoLayer,
                typeof(UIQuickStartGiftView),
                "UI/Prefabs/View/baopei/UIQuickStartGift.prefab",
                false
                ));

            // The second quick-start gift is a separate type with its own "Two"-suffixed prefab
            // rather than a variant of the first window. The closing parenthesis indentation
            // differs from its neighbours but has no effect.
            UIWindowsConfig.Add(typeof(UIQuickStartGiftTwoView), new UIWindow(
                nameof(UIQuickStartGiftTwoView),
                UILayers.InfoLayer,
                typeof(UIQuickStartGiftTwoView),
                "UI/Prefabs/View/baopei/UIQuickStartGiftTwo.prefab",
                false
            ));
            
            // The email screens switch from InfoLayer back to NormalLayer. These are the last
            // entries in this opening run that pass an explicit false.
            UIWindowsConfig.Add(typeof(UIEmailView), new UIWindow(
                nameof(UIEmailView),
                UILayers.NormalLayer,
                typeof(UIEmailView),
                "UI/Prefabs/View/email/UIEmail.prefab",
                false
            ));
            
            // The detail window shares the email folder and NormalLayer with the list window. Its
            // prefab drops "View", so UIEmailDetailView loads UIEmailDetail.prefab.
            UIWindowsConfig.Add(typeof(UIEmailDetailView), new UIWindow(
                nameof(UIEmailDetailView),
                UILayers.NormalLayer,
                typeof(UIEmailDetailView),
                "UI/Prefabs/View/email/UIEmailDetail.prefab",
                false
            ));

            
            // This starts 20 consecutive sniperAnchor registrations that spread over five layers.
            // TipLayer holds the daily list, radars and result popups; TopTipsLayer holds barrage
            // and pop; UPInfoLayer holds matching and hot rule; NormalLayer holds list, main, hot
            // list, luck draw and setting; InfoLayer holds main rule.
            UIWindowsConfig.Add(typeof(UISniperAnchorDailyListView), new UIWindow(
                nameof(UISniperAnchorDailyListView),
                UILayers.TipLayer,
                typeof(UISniperAnchorDailyListView),
                "UI/Prefabs/View/sniperAnchor/UISniperAnchorDailyList.prefab",
                false
            ));

            // Unlike the rest of the sniperAnchor folder, this prefab file keeps the "View" suffix
            // (UISniperAnchorListView.prefab). The path cannot be derived by stripping "View" from
            // the type name.
            UIWindowsConfig.Add(typeof(UISniperAnchorListView), new UIWindow(
                nameof(UISniperAnchorListView),
                UILayers.NormalLayer,
                typeof(UISniperAnchorListView),
                "UI/Prefabs/View/sniperAnchor/UISniperAnchorListView.prefab",
                false
            ));
            // The main sniper screen is on NormalLayer, the same layer as its list, while its rule
            // window goes onto InfoLayer. A window's layer is set per type, not per feature group.
            UIWindowsConfig.Add(typeof(UISniperAnchorMainView), new UIWindow(
                nameof(UISniperAnchorMainView),
                UILayers.NormalLayer,
                typeof(UISniperAnchorMainView),
                "UI/Prefabs/View/sniperAnchor/UISniperAnchorMain.prefab",
                false
            ));
            // The rule window is the only sniperAnchor entry on InfoLayer. Moving it to another
            // layer changes its stacking against the TipLayer popups of the same feature.
            UIWindowsConfig.Add(typeof(UISniperAnchorMainRuleView), new UIWindow(
                nameof(UISniperAnchorMainRuleView),
                UILayers.InfoLayer,
                typeof(UISniperAnchorMainRuleView),
                "UI/Prefabs/View/sniperAnchor/UISniperAnchorMainRule.prefab",
                false
            ));
            // The barrage and UISniperAnchorPopView are the sniper windows placed on TopTipsLayer.
            // The defending-anchor barrage further down uses that layer as well.
            UIWindowsConfig.Add(typeof(UISniperAnchorBarrageView), new UIWindow(
                nameof(UISniperAnchorBarrageView),
                UILayers.TopTipsLayer,
                typeof(UISniperAnchorBarrageView),
                "UI/Prefabs/View/sniperAnchor/UISniperAnchorBarrage.prefab",
                false
            ));
            // The radar here and UISniperAnchorMatchingRadarView further down are two separate
            // types with separate prefabs, both on TipLayer.
            UIWindowsConfig.Add(typeof(UISniperAnchorRadarView), new UIWindow(
                nameof(UISniperAnchorRadarView),
                UILayers.TipLayer,
                typeof(UISniperAnchorRadarView),
                "UI/Prefabs/View/sniperAnchor/UISniperAnchorRadar.prefab",
                false
            ));
            // The pop window shares TopTipsLayer with the barrage. Every other sniperAnchor popup
            // uses TipLayer or UPInfoLayer.
            UIWindowsConfig.Add(typeof(UISniperAnchorPopView), new UIWindow(
                nameof(UISniperAnchorPopView),
                UILayers.TopTipsLayer,
                typeof(UISniperAnchorPopView),
                "UI/Prefabs/View/sniperAnchor/UISniperAnchorPop.prefab",
                false
            ));
            // Matching goes on UPInfoLayer, while the matched and match-fail outcomes that follow
            // go on TipLayer. The in-progress state and its result windows therefore use different
            // layers.
            UIWindowsConfig.Add(typeof(UISniperAnchorMatchingView), new UIWindow(
                nameof(UISniperAnchorMatchingView),
                UILayers.UPInfoLayer,
                typeof(UISniperAnchorMatchingView),
                "UI/Prefabs/View/sniperAnchor/UISniperAnchorMatching.prefab",
                false
            ));
            // Each defend and sniper outcome (fail, success, big success) is its own type with its
            // own prefab, all on TipLayer. A new outcome needs its own Add here.
            UIWindowsConfig.Add(typeof(UISniperAnchorDefendFailView), new UIWindow(
                nameof(UISniperAnchorDefendFailView),
                UILayers.TipLayer,
                typeof(UISniperAnchorDefendFailView),
                "UI/Prefabs/View/sniperAnchor/UISniperAnchorDefendFail.prefab",
                false
            ));
            // The defend-success prefab name mirrors its type minus "View", matching the naming
            // used for the other outcome windows in this folder.
            UIWindowsConfig.Add(typeof(UISniperAnchorDefendSuccessView), new UIWindow(
                nameof(UISniperAnchorDefendSuccessView),
                UILayers.TipLayer,
                typeof(UISniperAnchorDefendSuccessView),
                "UI/Prefabs/View/sniperAnchor/UISniperAnchorDefendSuccess.prefab",
                false
            ));
            // The sniper-fail outcome is registered on TipLayer, like the defend outcomes, so all
            // four base result popups share one layer.
            UIWindowsConfig.Add(typeof(UISniperAnchorSniperFailView), new UIWindow(
                nameof(UISniperAnchorSniperFailView),
                UILayers.TipLayer,
                typeof(UISniperAnchorSniperFailView),
                "UI/Prefabs/View/sniperAnchor/UISniperAnchorSniperFail.prefab",
                false
            ));
            // The sniper-success popup keeps the same TipLayer and naming scheme as its fail
            // counterpart.
            UIWindowsConfig.Add(typeof(UISniperAnchorSniperSuccessView), new UIWindow(
                nameof(UISniperAnchorSniperSuccessView),
                UILayers.TipLayer,
                typeof(UISniperAnchorSniperSuccessView),
                "UI/Prefabs/View/sniperAnchor/UISniperAnchorSniperSuccess.prefab",
                false
            ));

            // "BigSuccess" is a third sniper outcome beside fail and success, with its own type
            // and prefab. It does not reuse the success prefab.
            UIWindowsConfig.Add(typeof(UISniperAnchorSniperBigSuccessView), new UIWindow(
                nameof(UISniperAnchorSniperBigSuccessView),
                UILayers.TipLayer,
                typeof(UISniperAnchorSniperBigSuccessView),
                "UI/Prefabs/View/sniperAnchor/UISniperAnchorSniperBigSuccess.prefab",
                false
            ));

            // The matched popup is on TipLayer. The defending-anchor matched window further down
            // uses NormalLayer, so the two features differ in layer for the same stage.
            UIWindowsConfig.Add(typeof(UISniperAnchorMatchedView), new UIWindow(
                nameof(UISniperAnchorMatchedView),
                UILayers.TipLayer,
                typeof(UISniperAnchorMatchedView),
                "UI/Prefabs/View/sniperAnchor/UISniperAnchorMatched.prefab",
                false
            ));
            // The match-fail result follows the same TipLayer placement as matched. Its prefab
            // drops "View" as usual for this folder.
            UIWindowsConfig.Add(typeof(UISniperAnchorMatchFailView), new UIWindow(
                nameof(UISniperAnchorMatchFailView),
                UILayers.TipLayer,
                typeof(UISniperAnchorMatchFailView),
                "UI/Prefabs/View/sniperAnchor/UISniperAnchorMatchFail.prefab",
                false
            ));
            // The hot list is a NormalLayer screen, grouped by layer with the main, list,
            // luck-draw and setting windows rather than the popups.
            UIWindowsConfig.Add(typeof(UISniperAnchorHotListView), new UIWindow(
                nameof(UISniperAnchorHotListView),
                UILayers.NormalLayer,
                typeof(UISniperAnchorHotListView),
                "UI/Prefabs/View/sniperAnchor/UISniperAnchorHotList.prefab",
                false
            ));
            // The luck-draw window is NormalLayer, and its prefab sits in the sniperAnchor folder.
            UIWindowsConfig.Add(typeof(UISniperAnchorLuckDrawView), new UIWindow(
                nameof(UISniperAnchorLuckDrawView),
                UILayers.NormalLayer,
                typeof(UISniperAnchorLuckDrawView),
                "UI/Prefabs/View/sniperAnchor/UISniperAnchorLuckDraw.prefab",
                false
            ));
            // The settings screen for sniper anchor is NormalLayer. It has a defending-anchor
            // counterpart (UIDefendingAnchorSettingView) with a separate prefab.
            UIWindowsConfig.Add(typeof(UISniperAnchorSettingView), new UIWindow(
                nameof(UISniperAnchorSettingView),
                UILayers.NormalLayer,
                typeof(UISniperAnchorSettingView),
                "UI/Prefabs/View/sniperAnchor/UISniperAnchorSetting.prefab",
                false
            ));
            // The hot-rule window is on UPInfoLayer, unlike the main rule window on InfoLayer. The
            // two rule screens of this feature therefore stack differently.
            UIWindowsConfig.Add(typeof(UISniperAnchorHotRuleView), new UIWindow(
                nameof(UISniperAnchorHotRuleView),
                UILayers.UPInfoLayer,
                typeof(UISniperAnchorHotRuleView),
                "UI/Prefabs/View/sniperAnchor/UISniperAnchorHotRule.prefab",
                false
            ));
            // The matching radar is a separate type from UISniperAnchorRadarView, with its own
            // prefab, and shares TipLayer with it.
            UIWindowsConfig.Add(typeof(UISniperAnchorMatchingRadarView), new UIWindow(
                nameof(UISniperAnchorMatchingRadarView),
                UILayers.TipLayer,
                typeof(UISniperAnchorMatchingRadarView),
                "UI/Prefabs/View/sniperAnchor/UISniperAnchorMatchingRadar.prefab",
                false
            ));
            // This starts the defendingAnchor group, which mostly uses NormalLayer. The exceptions
            // are the matching radar (TipLayer), the challenge and defend outcomes (UPInfoLayer),
            // and the barrage and round-play windows (TopTipsLayer).
            UIWindowsConfig.Add(typeof(UIDefendingAnchorListView), new UIWindow(
                nameof(UIDefendingAnchorListView),
                UILayers.NormalLayer,
                typeof(UIDefendingAnchorListView),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorList.prefab",
                false
            ));
            // The "2" variants are separate types backed by "2"-suffixed prefabs. For example,
            // nameof(UIDefendingAnchorListView2) gives "UIDefendingAnchorListView2", while the
            // asset is UIDefendingAnchorList2.prefab.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorListView2), new UIWindow(
                nameof(UIDefendingAnchorListView2),
                UILayers.NormalLayer,
                typeof(UIDefendingAnchorListView2),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorList2.prefab",
                false
            ));
            
            // The defending-anchor settings window is NormalLayer and drops "View" in its prefab
            // name, like most of this folder.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorSettingView), new UIWindow(
                nameof(UIDefendingAnchorSettingView),
                UILayers.NormalLayer,
                typeof(UIDefendingAnchorSettingView),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorSetting.prefab",
                false
            ));

            // The main defending screen and its "2" counterpart are registered back to back. Each
            // carries its own prefab, so changing one layout does not alter the other.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorMainView), new UIWindow(
                nameof(UIDefendingAnchorMainView),
                UILayers.NormalLayer,
                typeof(UIDefendingAnchorMainView),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorMain.prefab",
                false
            ));
            
            // The "2" main view follows the same pattern as the "2" list, loading
            // UIDefendingAnchorMain2.prefab.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorMainView2), new UIWindow(
                nameof(UIDefendingAnchorMainView2),
                UILayers.NormalLayer,
                typeof(UIDefendingAnchorMainView2),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorMain2.prefab",
                false
            ));

            // The select screen also comes in a base and a "2" variant, each with its own prefab.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorSelectView), new UIWindow(
                nameof(UIDefendingAnchorSelectView),
                UILayers.NormalLayer,
                typeof(UIDefendingAnchorSelectView),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorSelect.prefab",
                false
            ));
            
            // This second select variant loads UIDefendingAnchorSelect2.prefab and, like the other
            // "2" types, stays on NormalLayer.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorSelectView2), new UIWindow(
                nameof(UIDefendingAnchorSelectView2),
                UILayers.NormalLayer,
                typeof(UIDefendingAnchorSelectView2),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorSelect2.prefab",
                false
            ));
            // The result screen is a NormalLayer window, separate from the UPInfoLayer challenge
            // and defend outcome popups registered next.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorResultView), new UIWindow(
                nameof(UIDefendingAnchorResultView),
                UILayers.NormalLayer,
                typeof(UIDefendingAnchorResultView),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorResult.prefab",
                false
            ));
            // The matching radar is the only defendingAnchor entry on TipLayer, matching the layer
            // its sniperAnchor counterpart uses.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorMatchingRadarView), new UIWindow(
                nameof(UIDefendingAnchorMatchingRadarView),
                UILayers.TipLayer,
                typeof(UIDefendingAnchorMatchingRadarView),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorMatchingRadar.prefab",
                false
            ));
            
            // The challenge and defend outcome popups here use UPInfoLayer, whereas the
            // sniperAnchor outcomes use TipLayer. Similar-looking result windows are not
            // interchangeable across the two features.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorChallengeFailView), new UIWindow(
                nameof(UIDefendingAnchorChallengeFailView),
                UILayers.UPInfoLayer,
                typeof(UIDefendingAnchorChallengeFailView),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorChallengeFail.prefab",
                false
            ));
            
            // The challenge-success popup is registered on UPInfoLayer next to challenge-fail,
            // keeping the outcome pair on one layer.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorChallengeSuccessView), new UIWindow(
                nameof(UIDefendingAnchorChallengeSuccessView),
                UILayers.UPInfoLayer,
                typeof(UIDefendingAnchorChallengeSuccessView),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorChallengeSuccess.prefab",
                false
            ));
            
            // The defend-fail popup is on UPInfoLayer. A separate "FailOut" type and prefab exists
            // beside it.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorDefendFailView), new UIWindow(
                nameof(UIDefendingAnchorDefendFailView),
                UILayers.UPInfoLayer,
                typeof(UIDefendingAnchorDefendFailView),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorDefendFail.prefab",
                false
            ));
            
            // The defend-success popup completes the defend outcome pair on UPInfoLayer.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorDefendSuccessView), new UIWindow(
                nameof(UIDefendingAnchorDefendSuccessView),
                UILayers.UPInfoLayer,
                typeof(UIDefendingAnchorDefendSuccessView),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorDefendSuccess.prefab",
                false
            ));
            
            // "DefendFailOut" is a distinct outcome from "DefendFail", with its own type and
            // prefab, also on UPInfoLayer.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorDefendFailOutView), new UIWindow(
                nameof(UIDefendingAnchorDefendFailOutView),
                UILayers.UPInfoLayer,
                typeof(UIDefendingAnchorDefendFailOutView),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorDefendFailOut.prefab",
                false
            ));
            
            // This is the only defendingAnchor path one folder deeper, under defendingAnchorRank.
            // Moving the rank prefab into the main folder means editing this path.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorSponsorRankView), new UIWindow(
                nameof(UIDefendingAnchorSponsorRankView),
                UILayers.NormalLayer,
                typeof(UIDefendingAnchorSponsorRankView),
                "UI/Prefabs/View/defendingAnchor/defendingAnchorRank/UIDefendingAnchorSponsorRank.prefab",
                false
            ));
            
            // The matched, matching and match-fail windows of this feature all sit on NormalLayer,
            // unlike the sniperAnchor equivalents.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorMatchedView), new UIWindow(
                nameof(UIDefendingAnchorMatchedView),
                UILayers.NormalLayer,
                typeof(UIDefendingAnchorMatchedView),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorMatched.prefab",
                false
            ));
            
            // The matching screen is NormalLayer here, where the sniperAnchor matching screen uses
            // UPInfoLayer.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorMatchingView), new UIWindow(
                nameof(UIDefendingAnchorMatchingView),
                UILayers.NormalLayer,
                typeof(UIDefendingAnchorMatchingView),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorMatching.prefab",
                false
            ));
            
            // The match-fail window follows the matched and matching windows onto NormalLayer.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorMatchFailView), new UIWindow(
                nameof(UIDefendingAnchorMatchFailView),
                UILayers.NormalLayer,
                typeof(UIDefendingAnchorMatchFailView),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorMatchFail.prefab",
                false
            ));
            
            // This prefab keeps the "View" suffix (UIDefendingAnchorDonateView.prefab), so its
            // path does not follow the suffix-dropping rule of its neighbours.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorDonateView), new UIWindow(
                nameof(UIDefendingAnchorDonateView),
                UILayers.NormalLayer,
                typeof(UIDefendingAnchorDonateView),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorDonateView.prefab",
                false
            ));
            
            
            // Two rule windows exist for this feature: MainRule here and Rule next. Each has its
            // own type and prefab, both on NormalLayer.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorMainRuleView), new UIWindow(
                nameof(UIDefendingAnchorMainRuleView),
                UILayers.NormalLayer,
                typeof(UIDefendingAnchorMainRuleView),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorMainRule.prefab",
                false
            ));
            
            // The general rule screen for defending anchor shares NormalLayer with MainRule but
            // loads a separate asset.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorRuleView), new UIWindow(
                nameof(UIDefendingAnchorRuleView),
                UILayers.NormalLayer,
                typeof(UIDefendingAnchorRuleView),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorRule.prefab",
                false
            ));
            // The barrage goes onto TopTipsLayer, the same layer as the sniperAnchor barrage.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorBarrageView), new UIWindow(
                nameof(UIDefendingAnchorBarrageView),
                UILayers.TopTipsLayer,
                typeof(UIDefendingAnchorBarrageView),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorBarrage.prefab",
                false
            ));
            // The round-play window shares TopTipsLayer with the barrage. These are the last
            // entries in this opening run that pass an explicit false.
            UIWindowsConfig.Add(typeof(UIDefendingAnchorRoundPlayView), new UIWindow(
                nameof(UIDefendingAnchorRoundPlayView),
                UILayers.TopTipsLayer,
                typeof(UIDefendingAnchorRoundPlayView),
                "UI/Prefabs/View/defendingAnchor/UIDefendingAnchorRoundPlay.prefab",
                false
            ));
            
            
            // ZhuBoPk prefab files keep the "View" suffix of their types. For example,
            // UIZhuBoPkSettingView loads UIZhuBoPkSettingView.prefab, so here the path can be read
            // directly from the type name.
            UIWindowsConfig.Add(typeof(UIZhuBoPkSettingView), new UIWindow(
                nameof(UIZhuBoPkSettingView),
                UILayers.NormalLayer,
                typeof(UIZhuBoPkSettingView),
                "UI/Prefabs/View/ZhuBoPk/UIZhuBoPkSettingView.prefab"
            ));
            // The challenge-reply window sits on TipLayer, as do the tips, control and detail
            // windows of this feature.
            UIWindowsConfig.Add(typeof(UIZhuBoPkChallengeReplyView), new UIWindow(
                nameof(UIZhuBoPkChallengeReplyView),
                UILayers.TipLayer,
                typeof(UIZhuBoPkChallengeReplyView),
                "UI/Prefabs/View/ZhuBoPk/UIZhuBoPkChallengeReplyView.prefab"
            ));
            // This type name has no "ZhuBo" prefix, but its prefab lives in the ZhuBoPk folder
            // beside the other PK windows.
            UIWindowsConfig.Add(typeof(UIPkRecordHelpListView), new UIWindow(
                nameof(UIPkRecordHelpListView),
                UILayers.NormalLayer,
                typeof(UIPkRecordHelpListView),
                "UI/Prefabs/View/ZhuBoPk/UIPkRecordHelpListView.prefab"
            ));
            // The record list pairs with the record help list. Both use NormalLayer and the
            // ZhuBoPk folder.
            UIWindowsConfig.Add(typeof(UIPkRecordListView), new UIWindow(
                nameof(UIPkRecordListView),
                UILayers.NormalLayer,
                typeof(UIPkRecordListView),
                "UI/Prefabs/View/ZhuBoPk/UIPkRecordListView.prefab"
            ));
            // The tips window is on TipLayer and keeps "View" in its prefab file name, following
            // the ZhuBoPk convention.
            UIWindowsConfig.Add(typeof(UIZhuBoPkTipsView), new UIWindow(
                nameof(UIZhuBoPkTipsView),
                UILayers.TipLayer,
                typeof(UIZhuBoPkTipsView),
                "UI/Prefabs/View/ZhuBoPk/UIZhuBoPkTipsView.prefab"
            ));
            // This is the only entry in the list that passes true as the last argument. Every
            // other entry passes false or leaves the default.
            UIWindowsConfig.Add(typeof(UIZhuBoPkControlView), new UIWindow(
                nameof(UIZhuBoPkControlView),
                UILayers.TipLayer,
                typeof(UIZhuBoPkControlView),
                "UI/Prefabs/View/ZhuBoPk/UIZhuBoPkControlView.prefab",
                true
            ));
            // The start-PK prefab is loaded from a sibling folder, ZhuBoPkStart, not ZhuBoPk. It
            // is also the only ZhuBoPk-family window on UPInfoLayer.
            UIWindowsConfig.Add(typeof(UIZhuBoStartPkView), new UIWindow(
                nameof(UIZhuBoStartPkView),
                UILayers.UPInfoLayer,
                typeof(UIZhuBoStartPkView),
                "UI/Prefabs/View/ZhuBoPkStart/UIZhuBoStartPkView.prefab"
            ));
            // The settlement ("JieSuan") window is NormalLayer, while the fans settlement window
            // registered after it uses InfoLayer.
            UIWindowsConfig.Add(typeof(UIZhuBoPkJieSuanView), new UIWindow(
                nameof(UIZhuBoPkJieSuanView),
                UILayers.NormalLayer,
                typeof(UIZhuBoPkJieSuanView),
                "UI/Prefabs/View/ZhuBoPk/UIZhuBoPkJieSuanView.prefab"
            ));
            // The detail window is TipLayer, grouped with the other ZhuBoPk popups rather than
            // with the NormalLayer list screens.
            UIWindowsConfig.Add(typeof(UIZhuBoPkDetailView), new UIWindow(
                nameof(UIZhuBoPkDetailView),
                UILayers.TipLayer,
                typeof(UIZhuBoPkDetailView),
                "UI/Prefabs/View/ZhuBoPk/UIZhuBoPkDetailView.prefab"
            ));
            // The fans settlement is the only ZhuBoPk-family entry on InfoLayer, so it stacks
            // differently from the main settlement window.
            UIWindowsConfig.Add(typeof(UIZhuBoPkJieSuanFansView), new UIWindow(
                nameof(UIZhuBoPkJieSuanFansView),
                UILayers.InfoLayer,
                typeof(UIZhuBoPkJieSuanFansView),
                "UI/Prefabs/View/ZhuBoPk/UIZhuBoPkJieSuanFansView.prefab"
            ));
            // The rankings screen is a NormalLayer window in the ZhuBoPk folder with the "View"
            // suffix kept in its file name.
            UIWindowsConfig.Add(typeof(UIZhuBoPkRankingsView), new UIWindow(
                nameof(UIZhuBoPkRankingsView),
                UILayers.NormalLayer,
                typeof(UIZhuBoPkRankingsView),
                "UI/Prefabs/View/ZhuBoPk/UIZhuBoPkRankingsView.prefab"
            ));
            // The report prefab is loaded from UI/Prefabs/Common, not the View tree. The file
            // drops "View": UIReportView loads UIReport.prefab.
            UIWindowsConfig.Add(typeof(UIReportView), new UIWindow(
                nameof(UIReportView),
                UILayers.UPInfoLayer,
                typeof(UIReportView),
                "UI/Prefabs/Common/UIReport.prefab"
            ));


            // The game-win report shares the Common folder and UPInfoLayer with the plain report
            // window.
            UIWindowsConfig.Add(typeof(UIReportGameWinView), new UIWindow(
                nameof(UIReportGameWinView),
                UILayers.UPInfoLayer,
                typeof(UIReportGameWinView),
                "UI/Prefabs/Common/UIReportGameWin.prefab"
            ));

            // The rule window's prefab lives under an activity folder and is registered on
            // InfoLayer.
            UIWindowsConfig.Add(typeof(UIFunsWelfareRuleView), new UIWindow(
                nameof(UIFunsWelfareRuleView),
                UILayers.InfoLayer,
                typeof(UIFunsWelfareRuleView),
                "UI/Prefabs/View/activity/UIFunsWelfareRule.prefab"
            ));
            
            // The store is one of the few non-table windows on SceneLayer. The in-game store
            // (UIStoreViewInGame) is a separate type on InfoLayer with its own prefab.
            UIWindowsConfig.Add(typeof(UIStoreView), new UIWindow(
                nameof(UIStoreView),
                UILayers.SceneLayer,
                typeof(UIStoreView),
                "UI/Prefabs/View/UIStore/UIStore.prefab"
            ));

            // "Sence" is spelled the same way in the type and in the prefab file, so the two stay
            // consistent. The prefab sits in the decoration folder.
            UIWindowsConfig.Add(typeof(UISenceProductShowView), new UIWindow(
                nameof(UISenceProductShowView),
                UILayers.NormalLayer,
                typeof(UISenceProductShowView),
                "UI/Prefabs/View/decoration/UISenceProductShow.prefab"
            ));


            
            // The storeWindows folder backs this and the next three entries. The type names carry
            // no "View" suffix, so the prefab names match them exactly.
            UIWindowsConfig.Add(typeof(UIStoreToolsRule), new UIWindow(
                nameof(UIStoreToolsRule),
                UILayers.NormalLayer,
                typeof(UIStoreToolsRule),
                "UI/Prefabs/View/storeWindows/UIStoreToolsRule.prefab"
            ));
            // The tools-jump window follows the same storeWindows naming as the tools rule, with a
            // file name identical to the type.
            UIWindowsConfig.Add(typeof(UIStoreToolsJump), new UIWindow(
                nameof(UIStoreToolsJump),
                UILayers.NormalLayer,
                typeof(UIStoreToolsJump),
                "UI/Prefabs/View/storeWindows/UIStoreToolsJump.prefab"
            ));
            // The table-animation window is a NormalLayer entry, unlike UIStoreDecoration, which
            // follows it on SceneLayer.
            UIWindowsConfig.Add(typeof(UIStoreDecorationTableAni), new UIWindow(
                nameof(UIStoreDecorationTableAni),
                UILayers.NormalLayer,
                typeof(UIStoreDecorationTableAni),
                "UI/Prefabs/View/storeWindows/UIStoreDecorationTableAni.prefab"
            ));
            // UIStoreDecoration is the only storeWindows entry on SceneLayer. The other three from
            // this folder are NormalLayer.
            UIWindowsConfig.Add(typeof(UIStoreDecoration), new UIWindow(
                nameof(UIStoreDecoration),
                UILayers.SceneLayer,
                typeof(UIStoreDecoration),
                "UI/Prefabs/View/storeWindows/UIStoreDecoration.prefab"
            ));
            // The in-game store is a separate type from UIStoreView with its own prefab
            // UIStoreInGame, placed on InfoLayer rather than SceneLayer.
            UIWindowsConfig.Add(typeof(UIStoreViewInGame), new UIWindow(
                nameof(UIStoreViewInGame),
                UILayers.InfoLayer,
                typeof(UIStoreViewInGame),
                "UI/Prefabs/View/UIStore/UIStoreInGame.prefab"
            ));
            // The self-built competition windows are all NormalLayer and leave the trailing bool
            // at its default. Each prefab sits in the selfBuiltCompetition folder.
            UIWindowsConfig.Add(typeof(UISelfBuiltComAnchorCreateView), new UIWindow(
                nameof(UISelfBuiltComAnchorCreateView),
                UILayers.NormalLayer,
                typeof(UISelfBuiltComAnchorCreateView),
                "UI/Prefabs/View/selfBuiltCompetition/UISelfBuiltComAnchorCreate.prefab"
            ));
            // The anchor rule window's file name is identical to its type, as with the other
            // selfBuiltCompetition types, which carry no "View" suffix.
            UIWindowsConfig.Add(typeof(UISelfBuiltComAnchorRule), new UIWindow(
                nameof(UISelfBuiltComAnchorRule),
                UILayers.NormalLayer,
                typeof(UISelfBuiltComAnchorRule),
                "UI/Prefabs/View/selfBuiltCompetition/UISelfBuiltComAnchorRule.prefab"
            ));
            // The champion screen follows the same direct type-to-file naming in the
            // selfBuiltCompetition folder.
            UIWindowsConfig.Add(typeof(UISelfBuiltComAnchorChampion), new UIWindow(
                nameof(UISelfBuiltComAnchorChampion),
                UILayers.NormalLayer,
                typeof(UISelfBuiltComAnchorChampion),
                "UI/Prefabs/View/selfBuiltCompetition/UISelfBuiltComAnchorChampion.prefab"
            ));
            // The add-coin screen is one of several anchor-side windows in this group, each with
            // its own prefab.
            UIWindowsConfig.Add(typeof(UISelfBuiltComAnchorAddCoin), new UIWindow(
                nameof(UISelfBuiltComAnchorAddCoin),
                UILayers.NormalLayer,
                typeof(UISelfBuiltComAnchorAddCoin),
                "UI/Prefabs/View/selfBuiltCompetition/UISelfBuiltComAnchorAddCoin.prefab"
            ));
            // The code-entry window follows the same direct naming and layer as the other anchor
            // windows.
            UIWindowsConfig.Add(typeof(UISelfBuiltComAnchorCode), new UIWindow(
                nameof(UISelfBuiltComAnchorCode),
                UILayers.NormalLayer,
                typeof(UISelfBuiltComAnchorCode),
                "UI/Prefabs/View/selfBuiltCompetition/UISelfBuiltComAnchorCode.prefab"
            ));
            // The player-info window is another NormalLayer entry in selfBuiltCompetition, named
            // exactly like its prefab.
            UIWindowsConfig.Add(typeof(UISelfBuiltComAnchorInfoPlayer), new UIWindow(
                nameof(UISelfBuiltComAnchorInfoPlayer),
                UILayers.NormalLayer,
                typeof(UISelfBuiltComAnchorInfoPlayer),
                "UI/Prefabs/View/selfBuiltCompetition/UISelfBuiltComAnchorInfoPlayer.prefab"
            ));
            // This type loads UISelfBuiltComInfoCommonBegin.prefab, which has an extra "Begin" the
            // type lacks. The Result type registered next matches its file exactly.
            UIWindowsConfig.Add(typeof(UISelfBuiltComInfoCommon), new UIWindow(
                nameof(UISelfBuiltComInfoCommon),
                UILayers.NormalLayer,
                typeof(UISelfBuiltComInfoCommon),
                "UI/Prefabs/View/selfBuiltCompetition/UISelfBuiltComInfoCommonBegin.prefab"
            ));
            // The result screen is the counterpart of the "Begin" prefab used by
            // UISelfBuiltComInfoCommon. The type and the file name match here.
            UIWindowsConfig.Add(typeof(UISelfBuiltComInfoCommonResult), new UIWindow(
                nameof(UISelfBuiltComInfoCommonResult),
                UILayers.NormalLayer,
                typeof(UISelfBuiltComInfoCommonResult),
                "UI/Prefabs/View/selfBuiltCompetition/UISelfBuiltComInfoCommonResult.prefab"
            ));
            // The system-main screen of self-built competition is registered with a file name
            // equal to its type.
            UIWindowsConfig.Add(typeof(UISelfBuiltComSystemMain), new UIWindow(
                nameof(UISelfBuiltComSystemMain),
                UILayers.NormalLayer,
                typeof(UISelfBuiltComSystemMain),
                "UI/Prefabs/View/selfBuiltCompetition/UISelfBuiltComSystemMain.prefab"
            ));
            // The system help window is NormalLayer and shares the folder with the other system
            // windows.
            UIWindowsConfig.Add(typeof(UISelfBuiltComSystemHelp), new UIWindow(
                nameof(UISelfBuiltComSystemHelp),
                UILayers.NormalLayer,
                typeof(UISelfBuiltComSystemHelp),
                "UI/Prefabs/View/selfBuiltCompetition/UISelfBuiltComSystemHelp.prefab"
            ));
            // The history screen follows the same NormalLayer and naming pattern.
            UIWindowsConfig.Add(typeof(UISelfBuiltComSystemHistory), new UIWindow(
                nameof(UISelfBuiltComSystemHistory),
                UILayers.NormalLayer,
                typeof(UISelfBuiltComSystemHistory),
                "UI/Prefabs/View/selfBuiltCompetition/UISelfBuiltComSystemHistory.prefab"
            ));
            // The new-season screen is a separate system window with its own prefab.
            UIWindowsConfig.Add(typeof(UISelfBuiltComSystemNewSeason), new UIWindow(
                nameof(UISelfBuiltComSystemNewSeason),
                UILayers.NormalLayer,
                typeof(UISelfBuiltComSystemNewSeason),
                "UI/Prefabs/View/selfBuiltCompetition/UISelfBuiltComSystemNewSeason.prefab"
            ));
            // The type identifier is spelled "Syetem" while the prefab file is spelled "System".
            // Both strings must be used exactly as written, and nameof yields
            // "UISelfBuiltComSyetemSignUp".
            UIWindowsConfig.Add(typeof(UISelfBuiltComSyetemSignUp), new UIWindow(
                nameof(UISelfBuiltComSyetemSignUp),
                UILayers.NormalLayer,
                typeof(UISelfBuiltComSyetemSignUp),
                "UI/Prefabs/View/selfBuiltCompetition/UISelfBuiltComSystemSignUp.prefab"
            ));

            // The exchange windows return to an explicit false and InfoLayer. Their prefab folder
            // is UIExchange, distinct from the Exchange folder used further down.
            UIWindowsConfig.Add(typeof(UIExchangeTipsView), new UIWindow(
                nameof(UIExchangeTipsView),
                UILayers.InfoLayer,
                typeof(UIExchangeTipsView),
                "UI/Prefabs/View/UIExchange/UIExchangeTips.prefab",
                false
            ));
            
            // The info window shares the UIExchange folder and InfoLayer with the tips window,
            // dropping "View" in its file name.
            UIWindowsConfig.Add(typeof(UIExchangeInfoView), new UIWindow(
                nameof(UIExchangeInfoView),
                UILayers.InfoLayer,
                typeof(UIExchangeInfoView),
                "UI/Prefabs/View/UIExchange/UIExchangeInfo.prefab",
                false
            ));

            
            // The exchange-shop windows load from UIExshop, a different folder from UIExchange,
            // even though both are registered in this block.
            UIWindowsConfig.Add(typeof(UIExshopRecordView), new UIWindow(
                nameof(UIExshopRecordView),
                UILayers.InfoLayer,
                typeof(UIExshopRecordView),
                "UI/Prefabs/View/UIExshop/UIExshopRecord.prefab",
                false
            ));
            // The product-info window sits in UIExshop with the same explicit false and InfoLayer
            // as the record window.
            UIWindowsConfig.Add(typeof(UIExshopProductInfoView), new UIWindow(
                nameof(UIExshopProductInfoView),
                UILayers.InfoLayer,
                typeof(UIExshopProductInfoView),
                "UI/Prefabs/View/UIExshop/UIExshopProductInfo.prefab",
                false
            ));
            
            // Quick exchange has its own UIQuickExchange folder but keeps the InfoLayer and
            // explicit false of this group.
            UIWindowsConfig.Add(typeof(UIQuickExchangeView), new UIWindow(
                nameof(UIQuickExchangeView),
                UILayers.InfoLayer,
                typeof(UIQuickExchangeView),
                "UI/Prefabs/View/UIQuickExchange/UIQuickExchange.prefab",
                false
            ));
            
            
            
            
            // The address-info window loads from UIExchange again, so it belongs to the same
            // folder as the tips and info windows registered earlier.
            UIWindowsConfig.Add(typeof(UIExchangeAddrInfoView), new UIWindow(
                nameof(UIExchangeAddrInfoView),
                UILayers.InfoLayer,
                typeof(UIExchangeAddrInfoView),
                "UI/Prefabs/View/UIExchange/UIExchangeAddrInfo.prefab",
                false
            ));
            
            
            // ItemTipsView has no "UI" prefix, and its prefab sits directly under View with the
            // "View" suffix kept, so no subfolder is involved.
            UIWindowsConfig.Add(typeof(ItemTipsView), new UIWindow(
                nameof(ItemTipsView),
                UILayers.InfoLayer,
                typeof(ItemTipsView),
                "UI/Prefabs/View/ItemTipsView.prefab"
            ));

            

            // The match room is a SceneLayer window. The match feature spreads its prefabs over
            // matchRoom, matchRules, matchTable and matchJiesuan subfolders.
            UIWindowsConfig.Add(typeof(UIMatchRoomView), new UIWindow(
                nameof(UIMatchRoomView),
                UILayers.SceneLayer,
                typeof(UIMatchRoomView),
                "UI/Prefabs/View/match/matchRoom/UIMatchRoom.prefab"
            ));
            
            // The agreement window is loaded from matchRules, as are the rule and reward-detail
            // windows that follow.
            UIWindowsConfig.Add(typeof(UIMatchAgreementView), new UIWindow(
                nameof(UIMatchAgreementView),
                UILayers.NormalLayer,
                typeof(UIMatchAgreementView),
                "UI/Prefabs/View/match/matchRules/UIMatchAgreement.prefab"
            ));
            
            // The rule window shares matchRules and NormalLayer with the agreement screen.
            UIWindowsConfig.Add(typeof(UIMatchRuleView), new UIWindow(
                nameof(UIMatchRuleView),
                UILayers.NormalLayer,
                typeof(UIMatchRuleView),
                "UI/Prefabs/View/match/matchRules/UIMatchRule.prefab"
            ));
            
            // Reward details is the third matchRules window, also on NormalLayer.
            UIWindowsConfig.Add(typeof(UIMatchRewardDetailView), new UIWindow(
                nameof(UIMatchRewardDetailView),
                UILayers.NormalLayer,
                typeof(UIMatchRewardDetailView),
                "UI/Prefabs/View/match/matchRules/UIMatchRewardDetail.prefab"
            ));
            
            // The type UITableMatchJD loads UITableMatch.prefab, which drops the "JD" suffix. The
            // path therefore cannot be derived from the type name.
            UIWindowsConfig.Add(typeof(UITableMatchJD), new UIWindow(
                nameof(UITableMatchJD),
                UILayers.SceneLayer,
                typeof(UITableMatchJD),
                "UI/Prefabs/View/match/matchTable/UITableMatch.prefab"
            ));

            // The JF and TT per-round settlement windows are separate types with separate prefabs
            // in matchJiesuan, both on NormalLayer.
            UIWindowsConfig.Add(typeof(UIJFMatchJiesuanRound), new UIWindow(
                nameof(UIJFMatchJiesuanRound),
                UILayers.NormalLayer,
                typeof(UIJFMatchJiesuanRound),
                "UI/Prefabs/View/match/matchJiesuan/UIJFMatchJiesuanRound.prefab"
            ));
            
            // This is the TT counterpart of the JF round settlement. The names differ only in that
            // prefix, so picking the wrong type opens the other layout.
            UIWindowsConfig.Add(typeof(UITTMatchJiesuanRound), new UIWindow(
                nameof(UITTMatchJiesuanRound),
                UILayers.NormalLayer,
                typeof(UITTMatchJiesuanRound),
                "UI/Prefabs/View/match/matchJiesuan/UITTMatchJiesuanRound.prefab"
            ));

            // The run table is a SceneLayer window whose prefab lives in its own UITableRun
            // folder.
            UIWindowsConfig.Add(typeof(UITableRun), new UIWindow(
                nameof(UITableRun),
                UILayers.SceneLayer,
                typeof(UITableRun),
                "UI/Prefabs/View/UITableRun/UITableRun.prefab"
            ));

            // The PDK room prefab sits directly under View with no subfolder, unlike most table
            // windows.
            UIWindowsConfig.Add(typeof(UIPDKRoom), new UIWindow(
                nameof(UIPDKRoom),
                UILayers.SceneLayer,
                typeof(UIPDKRoom),
                "UI/Prefabs/View/UIPDKRoom.prefab"
            ));
            
            // The display name and prefab belong to the table-run insufficient-coins popup, not to
            // the registered type's own name. A lookup by "UIBombChargeView" will not match this
            // entry.
            UIWindowsConfig.Add(typeof(UIBombChargeView), new UIWindow(
                "UITableRunJinbiBuzuView",
                UILayers.InfoLayer,
                typeof(UIBombChargeView),
                "UI/Prefabs/View/UITableRun/UITableRunJinbiBuzu.prefab"
            ));
            
            // The PDK settlement window loads from jiesuanNew. Some settlement prefabs use jiesuan
            // and others jiesuanNew, so the folder must be checked per entry.
            UIWindowsConfig.Add(typeof(UIJiesuanPDK), new UIWindow(
                nameof(UIJiesuanPDK),
                UILayers.NormalLayer,
                typeof(UIJiesuanPDK),
                "UI/Prefabs/View/jiesuanNew/UIJiesuanPDK.prefab"
            ));

            // The display name is the spelled-out "UITableXueLiu" while the type is UITableXL, so
            // name-based lookups must use the literal.
            UIWindowsConfig.Add(typeof(UITableXL), new UIWindow(
                "UITableXueLiu",
                UILayers.SceneLayer,
                typeof(UITableXL),
                "UI/Prefabs/View/UITableXueLiu/UITableXueLiu.prefab"
            ));
            
            // The JD table is a SceneLayer window in its own UITableJD folder.
            UIWindowsConfig.Add(typeof(UITableJD), new UIWindow(
                nameof(UITableJD),
                UILayers.SceneLayer,
                typeof(UITableJD),
                "UI/Prefabs/View/UITableJD/UITableJD.prefab"
            ));

            // The JD settlement prefab in jiesuanNew is also the path given for UIJiesuanLWD near
            // the end, so this asset backs two settlement types.
            UIWindowsConfig.Add(typeof(UIJiesuanJD), new UIWindow(
                nameof(UIJiesuanJD),
                UILayers.NormalLayer,
                typeof(UIJiesuanJD),
                "UI/Prefabs/View/jiesuanNew/UIJiesuanJD.prefab"
            ));
            
            UIWindowsConfig.Add(typeof(UITableWuWangZha), new UIWindow(
                nameof(UITableWuWangZha),
                UILayers.SceneLayer,
                typeof(UITableWuWangZha),
                "UI/Prefabs/View/wuwangzha/UITableWuWangZha.prefab"
            ));
            
            // The regular wuwangzha settlement prefab is the same path used by
            // GuideUIJiesuanWuWangZha, so changes to it reach both.
            UIWindowsConfig.Add(typeof(UIJiesuanWuWangZha), new UIWindow(
                nameof(UIJiesuanWuWangZha),
                UILayers.NormalLayer,
                typeof(UIJiesuanWuWangZha),
                "UI/Prefabs/View/wuwangzha/UIJiesuanWuWangZha.prefab"
            ));
			
			// The in-table guide uses TipLayer, while the double-landlord table guide further down
			// uses NormalLayer. Guide overlays are not on a single shared layer.
			UIWindowsConfig.Add(typeof(UITableWuWangZhaGuide), new UIWindow(
                nameof(UITableWuWangZhaGuide),
                UILayers.TipLayer,
                typeof(UITableWuWangZhaGuide),
                "UI/Prefabs/View/wuwangzha/UITableWuWangZhaGuide.prefab"
            ));

            // The guided wuwangzha table has its own SceneLayer prefab in a GuideUITableWuWangZha
            // folder, unlike its settlement window, which reuses the regular prefab.
            UIWindowsConfig.Add(typeof(GuideUITableWuWangZha), new UIWindow(
                nameof(GuideUITableWuWangZha),
                UILayers.SceneLayer,
                typeof(GuideUITableWuWangZha),
                "UI/Prefabs/View/GuideUITableWuWangZha/GuideUITableWuWangZha.prefab"
            ));
            // This guide settlement window reuses the regular wuwangzha settlement prefab, so
            // changes to that prefab affect both windows.
            UIWindowsConfig.Add(typeof(GuideUIJiesuanWuWangZha), new UIWindow(
                nameof(GuideUIJiesuanWuWangZha),
                UILayers.NormalLayer,
                typeof(GuideUIJiesuanWuWangZha),
                "UI/Prefabs/View/wuwangzha/UIJiesuanWuWangZha.prefab"
            ));
            
            // The TDLZ table uses a UITableTDLZ folder, like most other game tables.
            UIWindowsConfig.Add(typeof(UITableTDLZ), new UIWindow(
                nameof(UITableTDLZ),
                UILayers.SceneLayer,
                typeof(UITableTDLZ),
                "UI/Prefabs/View/UITableTDLZ/UITableTDLZ.prefab"
            ));
            
            // This settlement prefab is in the older jiesuan folder, not jiesuanNew, so the two
            // folders coexist for settlement screens.
            UIWindowsConfig.Add(typeof(UIJiesuanTDLZ), new UIWindow(
                nameof(UIJiesuanTDLZ),
                UILayers.NormalLayer,
                typeof(UIJiesuanTDLZ),
                "UI/Prefabs/View/jiesuan/UIJiesuanTDLZ.prefab"
            ));
            
            // The Erdou table prefab sits in its own UITableErdou folder on SceneLayer.
            UIWindowsConfig.Add(typeof(UITableErdou), new UIWindow(
                nameof(UITableErdou),
                UILayers.SceneLayer,
                typeof(UITableErdou),
                "UI/Prefabs/View/UITableErdou/UITableErdou.prefab"
            ));

            // The type capitalises "ErDou", while the table type writes "Erdou". Display name and
            // file both follow the "ErDou" form.
            UIWindowsConfig.Add(typeof(UIJiesuanErDou), new UIWindow(
                nameof(UIJiesuanErDou),
                UILayers.NormalLayer,
                typeof(UIJiesuanErDou),
                "UI/Prefabs/View/jiesuan/UIJiesuanErDou.prefab"
            ));
            
            // The display name drops the "View" suffix of the type, so it differs from
            // nameof(UISpecialJiesuanView).
            UIWindowsConfig.Add(typeof(UISpecialJiesuanView), new UIWindow(
                "UISpecialJiesuan",
                UILayers.InfoLayer,
                typeof(UISpecialJiesuanView),
                "UI/Prefabs/View/UISpecialJiesuan/UISpecialJiesuan.prefab"
            ));
            
            // The two version windows share the UIVersion folder and InfoLayer. The file names
            // drop "View".
            UIWindowsConfig.Add(typeof(UIVersionMustUpdateView), new UIWindow(
                nameof(UIVersionMustUpdateView),
                UILayers.InfoLayer,
                typeof(UIVersionMustUpdateView),
                "UI/Prefabs/View/UIVersion/UIVersionMustUpdate.prefab"
            ));
            // The version-tip window is the non-mandatory sibling of UIVersionMustUpdateView, with
            // its own type and prefab.
            UIWindowsConfig.Add(typeof(UIVersionTipView), new UIWindow(
                nameof(UIVersionTipView),
                UILayers.InfoLayer,
                typeof(UIVersionTipView),
                "UI/Prefabs/View/UIVersion/UIVersionTip.prefab"
            ));
            // UIXLMirrorView loads UITableMirrorNode.prefab from the table folder, so neither the
            // file nor the folder echoes the type name.
            UIWindowsConfig.Add(typeof(UIXLMirrorView), new UIWindow(
                nameof(UIXLMirrorView),
                UILayers.InfoLayer,
                typeof(UIXLMirrorView),
                "UI/Prefabs/View/table/UITableMirrorNode.prefab"
            ));
            // This node prefab also lives in the table folder. Here the file name matches the type
            // exactly.
            UIWindowsConfig.Add(typeof(UIHundredFlowerExchangeNode), new UIWindow(
                nameof(UIHundredFlowerExchangeNode),
                UILayers.InfoLayer,
                typeof(UIHundredFlowerExchangeNode),
                "UI/Prefabs/View/table/UIHundredFlowerExchangeNode.prefab"
            ));
            
            // "Privace" is spelled the same way in the type and the prefab. The window is on
            // TopTipsLayer and loaded from the loading folder.
            UIWindowsConfig.Add(typeof(UIPrivaceUpdateTip), new UIWindow(
                nameof(UIPrivaceUpdateTip),
                UILayers.TopTipsLayer,
                typeof(UIPrivaceUpdateTip),
                "UI/Prefabs/View/loading/UIPrivaceUpdateTip.prefab"
            ));
            
            // The full-screen webview is on TopTipsLayer, as is the live-streaming webview
            // registered next.
            UIWindowsConfig.Add(typeof(UIWebviewFullScreen), new UIWindow(
                nameof(UIWebviewFullScreen),
                UILayers.TopTipsLayer,
                typeof(UIWebviewFullScreen),
                "UI/Prefabs/View/UIWebviewFullScreen/UIWebviewFullScreen.prefab"
            ));
            
            // This webview type is separate from UILiveStreaming further down. Both prefabs sit in
            // the liveStreaming folder, but this one uses TopTipsLayer and that one NormalLayer.
            UIWindowsConfig.Add(typeof(UIWebviewLiveStreaming), new UIWindow(
                nameof(UIWebviewLiveStreaming),
                UILayers.TopTipsLayer,
                typeof(UIWebviewLiveStreaming),
                "UI/Prefabs/View/liveStreaming/UIWebviewLiveStreaming.prefab"
            ));
            //好友桌
            UIWindowsConfig.Add(typeof(UIFriendTableJD), new UIWindow(
                nameof(UIFriendTableJD),
                UILayers.SceneLayer,
                typeof(UIFriendTableJD),
                "UI/Prefabs/View/UIFriendTable/UIFriendTableJD.prefab"
            ));
            // The friend-room window loads from haoyouzhuo, while the friend table just registered
            // loads from UIFriendTable. Related windows therefore live in two folders.
            UIWindowsConfig.Add(typeof(UIFriendRoomView), new UIWindow(
                nameof(UIFriendRoomView),
                UILayers.SceneLayer,
                typeof(UIFriendRoomView),
                "UI/Prefabs/View/haoyouzhuo/UIFriendRoom.prefab"
            ));
            // UIAchievementView is registered from the haoyouzhuo folder and is a different type
            // from UIAchievementTaskTableView further down.
            UIWindowsConfig.Add(typeof(UIAchievementView), new UIWindow(
                nameof(UIAchievementView),
                UILayers.NormalLayer,
                typeof(UIAchievementView),
                "UI/Prefabs/View/haoyouzhuo/UIAchievement.prefab"
            ));
            // The join-room window is NormalLayer in haoyouzhuo, with "View" dropped from its file
            // name.
            UIWindowsConfig.Add(typeof(UIJoinRoomView), new UIWindow(
                nameof(UIJoinRoomView),
                UILayers.NormalLayer,
                typeof(UIJoinRoomView),
                "UI/Prefabs/View/haoyouzhuo/UIJoinRoom.prefab"
            ));
            // The invisible-mode window follows the same haoyouzhuo naming and layer.
            UIWindowsConfig.Add(typeof(UIFriendInvisibleView), new UIWindow(
                nameof(UIFriendInvisibleView),
                UILayers.NormalLayer,
                typeof(UIFriendInvisibleView),
                "UI/Prefabs/View/haoyouzhuo/UIFriendInvisible.prefab"
            ));
            // The dissolve send and read windows are separate types with separate prefabs,
            // registered as a pair.
            UIWindowsConfig.Add(typeof(UIDissolveSendView), new UIWindow(
                nameof(UIDissolveSendView),
                UILayers.NormalLayer,
                typeof(UIDissolveSendView),
                "UI/Prefabs/View/haoyouzhuo/UIDissolveSend.prefab"
            ));
            // This is the read side of the dissolve pair and shares haoyouzhuo and NormalLayer
            // with the send side.
            UIWindowsConfig.Add(typeof(UIDissolveReadView), new UIWindow(
                nameof(UIDissolveReadView),
                UILayers.NormalLayer,
                typeof(UIDissolveReadView),
                "UI/Prefabs/View/haoyouzhuo/UIDissolveRead.prefab"
            ));
            
            // The file name reverses the word order: UIFriendJiesuanView loads
            // UIJiesuanFriend.prefab.
            UIWindowsConfig.Add(typeof(UIFriendJiesuanView), new UIWindow(
                nameof(UIFriendJiesuanView),
                UILayers.NormalLayer,
                typeof(UIFriendJiesuanView),
                "UI/Prefabs/View/haoyouzhuo/UIJiesuanFriend.prefab"
            ));
            
             // The round settlement reverses the order too: UIFriendJiesuanRoundView loads
             // UIJiesuanRoundFriend.prefab. The extra indentation has no effect.
             UIWindowsConfig.Add(typeof(UIFriendJiesuanRoundView), new UIWindow(
                nameof(UIFriendJiesuanRoundView),
                UILayers.NormalLayer,
                typeof(UIFriendJiesuanRoundView),
                "UI/Prefabs/View/haoyouzhuo/UIJiesuanRoundFriend.prefab"
            ));
            
             // Despite its name, this match-info window loads from haoyouzhuo, not the match
             // folders.
             UIWindowsConfig.Add(typeof(UIMatchInfoView), new UIWindow(
                nameof(UIMatchInfoView),
                UILayers.NormalLayer,
                typeof(UIMatchInfoView),
                "UI/Prefabs/View/haoyouzhuo/UIMatchInfo.prefab"
            ));
             // The invitation window is on InfoLayer, unlike most haoyouzhuo windows, which use
             // NormalLayer.
             UIWindowsConfig.Add(typeof(UIInvitationView), new UIWindow(
                nameof(UIInvitationView),
                UILayers.InfoLayer,
                typeof(UIInvitationView),
                "UI/Prefabs/View/haoyouzhuo/UIInvitation.prefab"
            ));
              // The apply-game window shares InfoLayer with the invitation window.
              UIWindowsConfig.Add(typeof(UIApplyGameView), new UIWindow(
                nameof(UIApplyGameView),
                UILayers.InfoLayer,
                typeof(UIApplyGameView),
                "UI/Prefabs/View/haoyouzhuo/UIApplyGame.prefab"
            ));
              // The jipaiqi gift prefab is also in haoyouzhuo, on NormalLayer.
              UIWindowsConfig.Add(typeof(UIJipaiqiGiftView), new UIWindow(
                nameof(UIJipaiqiGiftView),
                UILayers.NormalLayer,
                typeof(UIJipaiqiGiftView),
                "UI/Prefabs/View/haoyouzhuo/UIJipaiqiGift.prefab"
            ));


            // HallShareView's prefab sits directly under View and keeps the "View" suffix, like
            // ItemTipsView.
            UIWindowsConfig.Add(typeof(HallShareView), new UIWindow(
                nameof(HallShareView),
                UILayers.NormalLayer,
                typeof(HallShareView),
                "UI/Prefabs/View/HallShareView.prefab"
            ));
            
            // The masters-tournament windows use the mastersTournament folder and NormalLayer,
            // except the table window, which uses InfoLayer.
            UIWindowsConfig.Add(typeof(UIMastersTournamentView), new UIWindow(
                nameof(UIMastersTournamentView),
                UILayers.NormalLayer,
                typeof(UIMastersTournamentView),
                "UI/Prefabs/View/mastersTournament/UIMastersTournament.prefab"
            ));

             // The reward screen drops "View" in its prefab name, consistent with the other
             // mastersTournament files.
             UIWindowsConfig.Add(typeof(UIMastersTournamentRewardView), new UIWindow(
                nameof(UIMastersTournamentRewardView),
                UILayers.NormalLayer,
                typeof(UIMastersTournamentRewardView),
                "UI/Prefabs/View/mastersTournament/UIMastersTournamentReward.prefab"
            ));

             // The score window follows the same mastersTournament naming and layer.
             UIWindowsConfig.Add(typeof(UIMastersTournamentScoreView), new UIWindow(
                nameof(UIMastersTournamentScoreView),
                UILayers.NormalLayer,
                typeof(UIMastersTournamentScoreView),
                "UI/Prefabs/View/mastersTournament/UIMastersTournamentScore.prefab"
            ));
            
             // The rule window is NormalLayer here, although rule windows elsewhere use TipLayer,
             // InfoLayer or UPInfoLayer.
             UIWindowsConfig.Add(typeof(UIMastersTournamentRuleView), new UIWindow(
                nameof(UIMastersTournamentRuleView),
                UILayers.NormalLayer,
                typeof(UIMastersTournamentRuleView),
                "UI/Prefabs/View/mastersTournament/UIMastersTournamentRule.prefab"
            ));
            // The tournament table window is on InfoLayer, the one exception in this group.
            UIWindowsConfig.Add(typeof(UIMastersTournamentTableView), new UIWindow(
                nameof(UIMastersTournamentTableView),
                UILayers.InfoLayer,
                typeof(UIMastersTournamentTableView),
                "UI/Prefabs/View/mastersTournament/UIMastersTournamentTable.prefab"
            ));
            //四人桌
            UIWindowsConfig.Add(typeof(UITableNormal4), new UIWindow(
                nameof(UITableNormal4),
                UILayers.SceneLayer,
                typeof(UITableNormal4),
                "UI/Prefabs/View/UITableNormal4/UITableNormal4.prefab"
            ));
            // The BigBang table has its own UITableBigBang folder and uses SceneLayer like other
            // tables.
            UIWindowsConfig.Add(typeof(UITableBigBang), new UIWindow(
                nameof(UITableBigBang),
                UILayers.SceneLayer,
                typeof(UITableBigBang),
                "UI/Prefabs/View/UITableBigBang/UITableBigBang.prefab"
            ));
            // The settlement type writes "Bigbang" with a lower-case b, unlike UITableBigBang. The
            // display name and file follow that spelling.
            UIWindowsConfig.Add(typeof(UIJiesuanBigbang), new UIWindow(
                nameof(UIJiesuanBigbang),
                UILayers.NormalLayer,
                typeof(UIJiesuanBigbang),
                "UI/Prefabs/View/jiesuanNew/UIJiesuanBigbang.prefab"
            ));

            // The rule window lives in a bigBang folder separate from both the table and
            // settlement folders.
            UIWindowsConfig.Add(typeof(UIBigBangRule), new UIWindow(
                nameof(UIBigBangRule),
                UILayers.NormalLayer,
                typeof(UIBigBangRule),
                "UI/Prefabs/View/bigBang/UIBigBangRule.prefab"
            ));

             // The GDY table is a SceneLayer window in UITableGDY. Its settlement, rule and detail
             // windows come next.
             UIWindowsConfig.Add(typeof(UITableGDY), new UIWindow(
                nameof(UITableGDY),
                UILayers.SceneLayer,
                typeof(UITableGDY),
                "UI/Prefabs/View/UITableGDY/UITableGDY.prefab"
            ));
            // The GDY settlement prefab is shared with GuideUIJiesuanGDY, so layout changes here
            // appear in the guided flow as well.
            UIWindowsConfig.Add(typeof(UIJiesuanGDY), new UIWindow(
                nameof(UIJiesuanGDY),
                UILayers.NormalLayer,
                typeof(UIJiesuanGDY),
                "UI/Prefabs/View/jiesuanNew/UIJiesuanGDY.prefab"
            ));
            // The GDY rule and settle-detail windows use TipLayer, so they stack with the TipLayer
            // popups rather than the NormalLayer settlement.
            UIWindowsConfig.Add(typeof(UIGDYRule), new UIWindow(
                nameof(UIGDYRule),
                UILayers.TipLayer,
                typeof(UIGDYRule),
                "UI/Prefabs/View/GDY/UIGDYRule.prefab"
            ));
            // The settle-detail prefab sits in the GDY folder beside the rule window and drops
            // "View" from its file name.
            UIWindowsConfig.Add(typeof(UIGDYSettleDetailView), new UIWindow(
                nameof(UIGDYSettleDetailView),
                UILayers.TipLayer,
                typeof(UIGDYSettleDetailView),
                "UI/Prefabs/View/GDY/UIGDYSettleDetail.prefab"
            ));
            // The guided GDY table has its own SceneLayer prefab in GuideUITableGDY, unlike its
            // settlement window.
            UIWindowsConfig.Add(typeof(GuideUITableGDY), new UIWindow(
                nameof(GuideUITableGDY),
                UILayers.SceneLayer,
                typeof(GuideUITableGDY),
                "UI/Prefabs/View/GuideUITableGDY/GuideUITableGDY.prefab"
            ));
            // This reuses the regular UIJiesuanGDY prefab, so both windows load the same asset
            // under different types.
            UIWindowsConfig.Add(typeof(GuideUIJiesuanGDY), new UIWindow(
                nameof(GuideUIJiesuanGDY),
                UILayers.NormalLayer,
                typeof(GuideUIJiesuanGDY),
                "UI/Prefabs/View/jiesuanNew/UIJiesuanGDY.prefab"
            ));

            // The GDY_XL table loads from a GDY_XL folder, not a UITable*-named folder.
            UIWindowsConfig.Add(typeof(UITableGDY_XL), new UIWindow(
                nameof(UITableGDY_XL),
                UILayers.SceneLayer,
                typeof(UITableGDY_XL),
                "UI/Prefabs/View/GDY_XL/UITableGDY_XL.prefab"
            ));
            // The GDY_XL settlement prefab is shared with GuideUIJiesuanGDY_XL.
            UIWindowsConfig.Add(typeof(UIJiesuanGDY_XL), new UIWindow(
                nameof(UIJiesuanGDY_XL),
                UILayers.NormalLayer,
                typeof(UIJiesuanGDY_XL),
                "UI/Prefabs/View/jiesuanNew/UIJiesuanGDY_XL.prefab"
            ));

            // SubHallActivity's prefab is loaded from UI/Prefabs/Common, and its file name equals
            // the type name.
            UIWindowsConfig.Add(typeof(SubHallActivity), new UIWindow(
                nameof(SubHallActivity),
                UILayers.NormalLayer,
                typeof(SubHallActivity),
                "UI/Prefabs/Common/SubHallActivity.prefab"
            ));
            // The guided GDY_XL table has its own prefab folder and SceneLayer entry.
            UIWindowsConfig.Add(typeof(GuideUITableGDY_XL), new UIWindow(
                nameof(GuideUITableGDY_XL),
                UILayers.SceneLayer,
                typeof(GuideUITableGDY_XL),
                "UI/Prefabs/View/GuideUITableGDY_XL/GuideUITableGDY_XL.prefab"
            ));
            // This shares the UIJiesuanGDY_XL prefab with the non-guide settlement window.
            UIWindowsConfig.Add(typeof(GuideUIJiesuanGDY_XL), new UIWindow(
                nameof(GuideUIJiesuanGDY_XL),
                UILayers.NormalLayer,
                typeof(GuideUIJiesuanGDY_XL),
                "UI/Prefabs/View/jiesuanNew/UIJiesuanGDY_XL.prefab"
            ));
            // This four-player settlement uses the jiesuan folder, while the matching table sits
            // in UITableNormal4.
            UIWindowsConfig.Add(typeof(UIJiesuanNormal4), new UIWindow(
                nameof(UIJiesuanNormal4),
                UILayers.NormalLayer,
                typeof(UIJiesuanNormal4),
                "UI/Prefabs/View/jiesuan/UIJiesuanNormal4.prefab"
            ));
            // The TALVARIO table has its own folder and SceneLayer entry.
            UIWindowsConfig.Add(typeof(UITableTALVARIO), new UIWindow(
                nameof(UITableTALVARIO),
                UILayers.SceneLayer,
                typeof(UITableTALVARIO),
                "UI/Prefabs/View/UITableTALVARIO/UITableTALVARIO.prefab"
            ));
            // The TALVARIO settlement prefab in jiesuanNew is also used by GuideUIJiesuanTALVARIO.
            UIWindowsConfig.Add(typeof(UIJiesuanTALVARIO), new UIWindow(
                nameof(UIJiesuanTALVARIO),
                UILayers.NormalLayer,
                typeof(UIJiesuanTALVARIO),
                "UI/Prefabs/View/jiesuanNew/UIJiesuanTALVARIO.prefab"
            ));
            // The SJT rule window loads from the SevenJokerTie folder and uses TipLayer, like the
            // GDY rule window.
            UIWindowsConfig.Add(typeof(UISJTRule), new UIWindow(
                nameof(UISJTRule),
                UILayers.TipLayer,
                typeof(UISJTRule),
                "UI/Prefabs/View/SevenJokerTie/UISJTRule.prefab"
            ));
            // The SJT settle-detail window shares the SevenJokerTie folder and TipLayer with the
            // SJT rule.
            UIWindowsConfig.Add(typeof(UISJTSettleDetailView), new UIWindow(
                nameof(UISJTSettleDetailView),
                UILayers.TipLayer,
                typeof(UISJTSettleDetailView),
                "UI/Prefabs/View/SevenJokerTie/UISJTSettleDetail.prefab"
            ));
            // The guided TALVARIO table has its own prefab folder.
            UIWindowsConfig.Add(typeof(GuideUITableTALVARIO), new UIWindow(
                nameof(GuideUITableTALVARIO),
                UILayers.SceneLayer,
                typeof(GuideUITableTALVARIO),
                "UI/Prefabs/View/GuideUITableTALVARIO/GuideUITableTALVARIO.prefab"
            ));
            // This shares the UIJiesuanTALVARIO prefab with the non-guide settlement window.
            UIWindowsConfig.Add(typeof(GuideUIJiesuanTALVARIO), new UIWindow(
                nameof(GuideUIJiesuanTALVARIO),
                UILayers.NormalLayer,
                typeof(GuideUIJiesuanTALVARIO),
                "UI/Prefabs/View/jiesuanNew/UIJiesuanTALVARIO.prefab"
            ));
            #region 残局斗地主

            // The canju prefabs drop both "UI" and "View": UICanjuLevelSelView loads
            // CanjuLevelSel.prefab.
            UIWindowsConfig.Add(typeof(UICanjuLevelSelView), new UIWindow(
                nameof(UICanjuLevelSelView),
                UILayers.SceneLayer,
                typeof(UICanjuLevelSelView),
                "UI/Prefabs/View/Canju/CanjuLevelSel.prefab"
            ));
            // Unlike its siblings, this table prefab keeps the "UI" prefix (UITableCanju.prefab).
            UIWindowsConfig.Add(typeof(UITableCanju), new UIWindow(
                nameof(UITableCanju),
                UILayers.SceneLayer,
                typeof(UITableCanju),
                "UI/Prefabs/View/Canju/UITableCanju.prefab"
            ));
            // The file name capitalises "JieSuan" while the type writes "Jiesuan". The display
            // name follows the type, and the path must keep the file's casing.
            UIWindowsConfig.Add(typeof(UICanjuJiesuan), new UIWindow(
                nameof(UICanjuJiesuan),
                UILayers.NormalLayer,
                typeof(UICanjuJiesuan),
                "UI/Prefabs/View/Canju/CanjuJieSuan.prefab"
            ));
            // The canju rule window uses UPInfoLayer, as does DDZCanjuRule further down.
            UIWindowsConfig.Add(typeof(UICanjuRule), new UIWindow(
                nameof(UICanjuRule),
                UILayers.UPInfoLayer,
                typeof(UICanjuRule),
                "UI/Prefabs/View/Canju/CanjuRule.prefab"
            ));
            // The editor screen loads CanjuEditor.prefab on NormalLayer.
            UIWindowsConfig.Add(typeof(UICanjuEditorView), new UIWindow(
                nameof(UICanjuEditorView),
                UILayers.NormalLayer,
                typeof(UICanjuEditorView),
                "UI/Prefabs/View/Canju/CanjuEditor.prefab"
            ));

            // The display name refers to an editor level-select screen while the type is the live
            // level-select. Code looking this window up by name must use
            // "UICanjuEditorLevelSelView".
            UIWindowsConfig.Add(typeof(UICanjuLiveLevelSelView), new UIWindow(
                "UICanjuEditorLevelSelView",
                UILayers.SceneLayer,
                typeof(UICanjuLiveLevelSelView),
                "UI/Prefabs/View/Canju/CanjuLiveLevelSel.prefab"
            ));
            // The live table keeps the UI prefix in its prefab, like UITableCanju.
            UIWindowsConfig.Add(typeof(UITableCanjuLive), new UIWindow(
                nameof(UITableCanjuLive),
                UILayers.SceneLayer,
                typeof(UITableCanjuLive),
                "UI/Prefabs/View/Canju/UITableCanjuLive.prefab"
            ));
            // The live settlement loads CanjuJieSuanLive.prefab, with the same capitalised
            // "JieSuan" as the non-live file.
            UIWindowsConfig.Add(typeof(UICanjuJiesuanLive), new UIWindow(
                nameof(UICanjuJiesuanLive),
                UILayers.NormalLayer,
                typeof(UICanjuJiesuanLive),
                "UI/Prefabs/View/Canju/CanjuJieSuanLive.prefab"
            ));
            
            #endregion
            #region 残局斗地主（新玩法）
            // The DDZ-prefixed canju types share the Canju folder with the older UICanju* types.
            // The two sets are registered together under different type names and prefab files.
            UIWindowsConfig.Add(typeof(DDZCanjuLevelSelView), new UIWindow(
                nameof(DDZCanjuLevelSelView),
                UILayers.SceneLayer,
                typeof(DDZCanjuLevelSelView),
                "UI/Prefabs/View/Canju/DDZCanjuLevelSel.prefab"
            ));
            // The DDZ canju table's prefab name matches its type exactly.
            UIWindowsConfig.Add(typeof(DDZCanjuTable), new UIWindow(
                nameof(DDZCanjuTable),
                UILayers.SceneLayer,
                typeof(DDZCanjuTable),
                "UI/Prefabs/View/Canju/DDZCanjuTable.prefab"
            ));
            // The file is "DDZCanjuJieSuan" with a capital S, while the type uses "Jiesuan".
            UIWindowsConfig.Add(typeof(DDZCanjuJiesuan), new UIWindow(
                nameof(DDZCanjuJiesuan),
                UILayers.NormalLayer,
                typeof(DDZCanjuJiesuan),
                "UI/Prefabs/View/Canju/DDZCanjuJieSuan.prefab"
            ));
            // The start window drops "View" from its file name, consistent with the rest of the
            // DDZCanju set.
            UIWindowsConfig.Add(typeof(DDZCanjuStartView), new UIWindow(
                nameof(DDZCanjuStartView),
                UILayers.NormalLayer,
                typeof(DDZCanjuStartView),
                "UI/Prefabs/View/Canju/DDZCanjuStart.prefab"
            ));
            // The get-heart window is NormalLayer, like the start and tip windows of this set.
            UIWindowsConfig.Add(typeof(DDZCanjuGetHeartView), new UIWindow(
                nameof(DDZCanjuGetHeartView),
                UILayers.NormalLayer,
                typeof(DDZCanjuGetHeartView),
                "UI/Prefabs/View/Canju/DDZCanjuGetHeart.prefab"
            ));
            // DDZCanjuRule shares UPInfoLayer with UICanjuRule, so both rule windows stack the
            // same way.
            UIWindowsConfig.Add(typeof(DDZCanjuRule), new UIWindow(
                nameof(DDZCanjuRule),
                UILayers.UPInfoLayer,
                typeof(DDZCanjuRule),
                "UI/Prefabs/View/Canju/DDZCanjuRule.prefab"
            ));
            // The tip window closes the DDZCanju set on NormalLayer.
            UIWindowsConfig.Add(typeof(DDZCanjuTipView), new UIWindow(
                nameof(DDZCanjuTipView),
                UILayers.NormalLayer,
                typeof(DDZCanjuTipView),
                "UI/Prefabs/View/Canju/DDZCanjuTip.prefab"
            ));

            #endregion

            #region 残局斗地主—比赛场

            // The match-mode entries below mostly append "View" to the type name for the display
            // name, so they are literals and will not follow a class rename.
            UIWindowsConfig.Add(typeof(DDZMatchLobby), new UIWindow(
                "DDZMatchLobbyView",
                UILayers.SceneLayer,
                typeof(DDZMatchLobby),
                "UI/Prefabs/View/Canju/CanjuMatch/DDZMatchLobby.prefab"
            ));
            // Unlike the surrounding literals, this table uses nameof, so its display name is
            // "DDZCanjuMatchTable" without a "View" suffix.
            UIWindowsConfig.Add(typeof(DDZCanjuMatchTable), new UIWindow(
                nameof(DDZCanjuMatchTable),
                UILayers.SceneLayer,
                typeof(DDZCanjuMatchTable),
                "UI/Prefabs/View/Canju/CanjuMatch/DDZCanjuMatchTable.prefab"
            ));
            // The display name adds "View" to the type: DDZCanjuMatchReady4 is registered as
            // "DDZCanjuMatchReady4View".
            UIWindowsConfig.Add(typeof(DDZCanjuMatchReady4), new UIWindow(
                "DDZCanjuMatchReady4View",
                UILayers.NormalLayer,
                typeof(DDZCanjuMatchReady4),
                "UI/Prefabs/View/Canju/CanjuMatch/DDZCanjuMatchReady4.prefab"
            ));
            // The finish-order window also appends "View" in its literal display name.
            UIWindowsConfig.Add(typeof(DDZCanjuMatchFinishOrder), new UIWindow(
                "DDZCanjuMatchFinishOrderView",
                UILayers.NormalLayer,
                typeof(DDZCanjuMatchFinishOrder),
                "UI/Prefabs/View/Canju/CanjuMatch/DDZCanjuMatchFinishOrder.prefab"
            ));
            // The prefab file carries a "4" suffix that the type name does not.
            UIWindowsConfig.Add(typeof(DDZCanjuMatchFinish), new UIWindow(
                "DDZCanjuMatchFinishView",
                UILayers.NormalLayer,
                typeof(DDZCanjuMatchFinish),
                "UI/Prefabs/View/Canju/CanjuMatch/DDZCanjuMatchFinish4.prefab"
            ));

            // The lobby detail is on SceneLayer, while the arena's lobby detail further down is on
            // NormalLayer.
            UIWindowsConfig.Add(typeof(DDZCanjuMatchLobbyDetail), new UIWindow(
                "DDZCanjuMatchLobbyDetailView",
                UILayers.SceneLayer,
                typeof(DDZCanjuMatchLobbyDetail),
                "UI/Prefabs/View/Canju/CanjuMatch/DDZCanjuMatchLobbyDetail.prefab"
            ));

            // The match rule window is NormalLayer, unlike the canju rule windows on UPInfoLayer.
            UIWindowsConfig.Add(typeof(DDZCanjuMatchRule), new UIWindow(
                "DDZCanjuMatchRuleView",
                UILayers.NormalLayer,
                typeof(DDZCanjuMatchRule),
                "UI/Prefabs/View/Canju/CanjuMatch/DDZCanjuMatchRule.prefab"
            ));
            
            // The literal name follows the "View"-appended pattern. The closing parentheses'
            // indentation is cosmetic.
            UIWindowsConfig.Add(typeof(DDZCanjuMatchFinish2), new UIWindow(
                "DDZCanjuMatchFinish2View",
                UILayers.NormalLayer,
                typeof(DDZCanjuMatchFinish2),
                "UI/Prefabs/View/Canju/CanjuMatch/DDZCanjuMatchFinish2.prefab"
                ));
            
            // The OB entries use nameof, so their names carry no "View". For example, the OB ready
            // window is "DDZCanjuMatchReady2OB", while the non-OB one is
            // "DDZCanjuMatchReady2View".
            UIWindowsConfig.Add(typeof(DDZCanjuMatchReady2OB), new UIWindow(
                nameof(DDZCanjuMatchReady2OB),
                UILayers.NormalLayer,
                typeof(DDZCanjuMatchReady2OB),
                "UI/Prefabs/View/Canju/CanjuMatch/DDZCanjuMatchReady2OB.prefab"
                ));
            
            // The four-player OB ready window is registered on NormalLayer with a prefab named
            // after its type.
            UIWindowsConfig.Add(typeof(DDZCanjuMatchReady4OB), new UIWindow(
                nameof(DDZCanjuMatchReady4OB),
                UILayers.NormalLayer,
                typeof(DDZCanjuMatchReady4OB),
                "UI/Prefabs/View/Canju/CanjuMatch/DDZCanjuMatchReady4OB.prefab"
            ));
            
            // The OB match table is a SceneLayer window, like the non-OB match table.
            UIWindowsConfig.Add(typeof(DDZCanjuMatchTableOB), new UIWindow(
                nameof(DDZCanjuMatchTableOB),
                UILayers.SceneLayer,
                typeof(DDZCanjuMatchTableOB),
                "UI/Prefabs/View/Canju/CanjuMatch/DDZCanjuMatchTableOB.prefab"
            ));
            
            // This method registers a two-player OB table but no DDZCanjuMatchTable2 without the
            // OB suffix.
            UIWindowsConfig.Add(typeof(DDZCanjuMatchTable2OB), new UIWindow(
                nameof(DDZCanjuMatchTable2OB),
                UILayers.SceneLayer,
                typeof(DDZCanjuMatchTable2OB),
                "UI/Prefabs/View/Canju/CanjuMatch/DDZCanjuMatchTable2OB.prefab"
            ));
            
            // The OB finish prefab keeps the "4" in its name, matching the type, unlike the non-OB
            // finish type whose prefab adds the "4".
            UIWindowsConfig.Add(typeof(DDZCanjuMatchFinish4OB), new UIWindow(
                nameof(DDZCanjuMatchFinish4OB),
                UILayers.NormalLayer,
                typeof(DDZCanjuMatchFinish4OB),
                "UI/Prefabs/View/Canju/CanjuMatch/DDZCanjuMatchFinish4OB.prefab"
                
                ));
            
             // The two-player OB finish follows the same nameof naming and NormalLayer as the
             // four-player one.
             UIWindowsConfig.Add(typeof(DDZCanjuMatchFinish2OB), new UIWindow(
                nameof(DDZCanjuMatchFinish2OB),
                UILayers.NormalLayer,
                typeof(DDZCanjuMatchFinish2OB),
                "UI/Prefabs/View/Canju/CanjuMatch/DDZCanjuMatchFinish2OB.prefab"
                
                ));
             
              // The match settlement uses nameof, so its display name is "DDZCanjuMatchJieSuan"
              // with no "View" suffix.
              UIWindowsConfig.Add(typeof(DDZCanjuMatchJieSuan), new UIWindow(
                nameof(DDZCanjuMatchJieSuan),
                UILayers.NormalLayer,
                typeof(DDZCanjuMatchJieSuan),
                "UI/Prefabs/View/Canju/CanjuMatch/DDZCanjuMatchJieSuan.prefab"
                
                ));
              
               // The OB settlement mirrors the non-OB one with an "OB" suffix on both the type and
               // the prefab.
               UIWindowsConfig.Add(typeof(DDZCanjuMatchJieSuanOB), new UIWindow(
                nameof(DDZCanjuMatchJieSuanOB),
                UILayers.NormalLayer,
                typeof(DDZCanjuMatchJieSuanOB),
                "UI/Prefabs/View/Canju/CanjuMatch/DDZCanjuMatchJieSuanOB.prefab"
                
                ));

            // The non-OB two-player ready window returns to the literal "View"-appended name and
            // is registered after its OB counterpart.
            UIWindowsConfig.Add(typeof(DDZCanjuMatchReady2), new UIWindow(
                "DDZCanjuMatchReady2View",
                UILayers.NormalLayer,
                typeof(DDZCanjuMatchReady2),
                "UI/Prefabs/View/Canju/CanjuMatch/DDZCanjuMatchReady2.prefab"
            ));
            
            // The level-select window uses a literal "View"-appended name and is on SceneLayer.
            UIWindowsConfig.Add(typeof(DDZCanjuMatchLevelSel), new UIWindow(
                "DDZCanjuMatchLevelSelView",
                UILayers.SceneLayer,
                typeof(DDZCanjuMatchLevelSel),
                "UI/Prefabs/View/Canju/CanjuMatch/DDZCanjuMatchLevelSel.prefab"
            ));
            
            #endregion


            // The dark-card table has its own UITableDarkCard folder on SceneLayer.
            UIWindowsConfig.Add(typeof(UITableDarkCard), new UIWindow(
                nameof(UITableDarkCard),
                UILayers.SceneLayer,
                typeof(UITableDarkCard),
                "UI/Prefabs/View/UITableDarkCard/UITableDarkCard.prefab"
            ));
            // The dark-card settlement prefab in jiesuanNew is also used by
            // GuideUIJiesuanDarkCard.
            UIWindowsConfig.Add(typeof(UIJiesuanDarkCard), new UIWindow(
                nameof(UIJiesuanDarkCard),
                UILayers.NormalLayer,
                typeof(UIJiesuanDarkCard),
                "UI/Prefabs/View/jiesuanNew/UIJiesuanDarkCard.prefab"
            ));
            // The DarkCard-folder types have no "UI" prefix, and their prefab names equal their
            // type names.
            UIWindowsConfig.Add(typeof(DarkCardScoreRecord), new UIWindow(
                nameof(DarkCardScoreRecord),
                UILayers.NormalLayer,
                typeof(DarkCardScoreRecord),
                "UI/Prefabs/View/DarkCard/DarkCardScoreRecord.prefab"
            ));
            // The rate-detail window shares the DarkCard folder and NormalLayer with the score
            // record.
            UIWindowsConfig.Add(typeof(DarkCardRateDetail), new UIWindow(
                nameof(DarkCardRateDetail),
                UILayers.NormalLayer,
                typeof(DarkCardRateDetail),
                "UI/Prefabs/View/DarkCard/DarkCardRateDetail.prefab"
            ));
            // Despite "TopTips" in its name, this window is registered on InfoLayer, not
            // TopTipsLayer.
            UIWindowsConfig.Add(typeof(DarkCardTopTips), new UIWindow(
                nameof(DarkCardTopTips),
                UILayers.InfoLayer,
                typeof(DarkCardTopTips),
                "UI/Prefabs/View/DarkCard/DarkCardTopTips.prefab"
            ));
            
            // The obtain-ticket window and its tip are separate NormalLayer types with separate
            // prefabs.
            UIWindowsConfig.Add(typeof(DarkCardObtainTicket), new UIWindow(
                nameof(DarkCardObtainTicket),
                UILayers.NormalLayer,
                typeof(DarkCardObtainTicket),
                "UI/Prefabs/View/DarkCard/DarkCardObtainTicket.prefab"
            ));
            
            // The tip companion to the obtain-ticket window has its own prefab in DarkCard.
            UIWindowsConfig.Add(typeof(DarkCardObtainTicketTip), new UIWindow(
                nameof(DarkCardObtainTicketTip),
                UILayers.NormalLayer,
                typeof(DarkCardObtainTicketTip),
                "UI/Prefabs/View/DarkCard/DarkCardObtainTicketTip.prefab"
            ));
            
            // The lose-ticket window completes the ticket windows on NormalLayer.
            UIWindowsConfig.Add(typeof(DarkCardLoseTicket), new UIWindow(
                nameof(DarkCardLoseTicket),
                UILayers.NormalLayer,
                typeof(DarkCardLoseTicket),
                "UI/Prefabs/View/DarkCard/DarkCardLoseTicket.prefab"
            ));
            
            // The guided dark-card table has its own prefab folder, unlike its settlement window.
            UIWindowsConfig.Add(typeof(GuideUITableDarkCard), new UIWindow(
                nameof(GuideUITableDarkCard),
                UILayers.SceneLayer,
                typeof(GuideUITableDarkCard),
                "UI/Prefabs/View/GuideUITableDarkCard/GuideUITableDarkCard.prefab"
            ));
            // This shares the UIJiesuanDarkCard prefab with the regular settlement window.
            UIWindowsConfig.Add(typeof(GuideUIJiesuanDarkCard), new UIWindow(
                nameof(GuideUIJiesuanDarkCard),
                UILayers.NormalLayer,
                typeof(GuideUIJiesuanDarkCard),
                "UI/Prefabs/View/jiesuanNew/UIJiesuanDarkCard.prefab"
            ));
            // The in-game decoration window is on InfoLayer and loads from the decoration folder
            // shared with UISenceProductShowView.
            UIWindowsConfig.Add(typeof(UIDecorationInGameView), new UIWindow(
                nameof(UIDecorationInGameView),
                UILayers.InfoLayer,
                typeof(UIDecorationInGameView),
                "UI/Prefabs/View/decoration/UIDecorationInGame.prefab"
            ));
            // The task window keeps "View" in its prefab file name and is on UPInfoLayer.
            UIWindowsConfig.Add(typeof(UITaskView), new UIWindow(
                nameof(UITaskView),
                UILayers.UPInfoLayer,
                typeof(UITaskView),
                "UI/Prefabs/View/task/UITaskView.prefab"
            ));
            
            // The achievement task table shares the task folder and UPInfoLayer with UITaskView.
            UIWindowsConfig.Add(typeof(UIAchievementTaskTableView), new UIWindow(
                nameof(UIAchievementTaskTableView),
                UILayers.UPInfoLayer,
                typeof(UIAchievementTaskTableView),
                "UI/Prefabs/View/task/UIAchievementTaskTableView.prefab"
            ));

            #region 微信借呗礼包

            // The WXJB windows all use InfoLayer and the wxjb folder, dropping "View" from their
            // file names.
            UIWindowsConfig.Add(typeof(UIWXJBGiftView), new UIWindow(
                nameof(UIWXJBGiftView),
                UILayers.InfoLayer,
                typeof(UIWXJBGiftView),
                "UI/Prefabs/View/wxjb/UIWXJBGift.prefab"
            ));

            // The WXJB rule window follows the same folder and layer.
            UIWindowsConfig.Add(typeof(UIWXJBRuleView), new UIWindow(
                nameof(UIWXJBRuleView),
                UILayers.InfoLayer,
                typeof(UIWXJBRuleView),
                "UI/Prefabs/View/wxjb/UIWXJBRule.prefab"
            ));
            
            // The buy-tip window is a separate InfoLayer popup from the gift window itself.
            UIWindowsConfig.Add(typeof(UIWXJBGiftBuyTipView), new UIWindow(
                nameof(UIWXJBGiftBuyTipView),
                UILayers.InfoLayer,
                typeof(UIWXJBGiftBuyTipView),
                "UI/Prefabs/View/wxjb/UIWXJBGiftBuyTip.prefab"
            ));
            
            // The use-tip window has its own prefab in wxjb.
            UIWindowsConfig.Add(typeof(UIWXJBUseTipView), new UIWindow(
                nameof(UIWXJBUseTipView),
                UILayers.InfoLayer,
                typeof(UIWXJBUseTipView),
                "UI/Prefabs/View/wxjb/UIWXJBUseTip.prefab"
            ));
            
            // The free-tips window closes the WXJB set on InfoLayer.
            UIWindowsConfig.Add(typeof(UIWXJBFreeTipsView), new UIWindow(
                nameof(UIWXJBFreeTipsView),
                UILayers.InfoLayer,
                typeof(UIWXJBFreeTipsView),
                "UI/Prefabs/View/wxjb/UIWXJBFreeTips.prefab"
            ));
            #endregion
            
            #region 娱乐场破产大礼包
            
            // Exactly one of the two gift-screen sets is registered, chosen by whether the app
            // runs on the "DOUYINZB" channel. Code that opens these windows must use the types
            // from the same branch, since the other set's types have no entry.
            if(Singleton<AppInfoManager>.Instance.isNeededChannel(new string[] { "DOUYINZB" }))
            {
                // The shark-charge prefabs in this branch live in sharkChargeDy and keep a "UI"
                // prefix that the types lack. For example, SharkChargeViewDy loads
                // UISharkChargeViewDy.prefab.
                UIWindowsConfig.Add(typeof(SharkChargeViewDy), new UIWindow(
                    nameof(SharkChargeViewDy),
                    UILayers.InfoLayer,
                    typeof(SharkChargeViewDy),
                    "UI/Prefabs/View/sharkChargeDy/UISharkChargeViewDy.prefab"
                ));
                
                // The gift view of the Dy set follows the same UI-prefixed file naming on
                // InfoLayer.
                UIWindowsConfig.Add(typeof(SharkChargeGiftViewDy), new UIWindow(
                    nameof(SharkChargeGiftViewDy),
                    UILayers.InfoLayer,
                    typeof(SharkChargeGiftViewDy),
                    "UI/Prefabs/View/sharkChargeDy/UISharkChargeGiftViewDy.prefab"
                ));
                
                // The VIP type SharkChargeDyVipView loads UISharkChargeDyVip.prefab, dropping
                // "View" while adding "UI".
                UIWindowsConfig.Add(typeof(SharkChargeDyVipView), new UIWindow(
                    nameof(SharkChargeDyVipView),
                    UILayers.InfoLayer,
                    typeof(SharkChargeDyVipView),
                    "UI/Prefabs/View/sharkChargeDy/UISharkChargeDyVip.prefab"
                ));
            }
            else
            {
                // This is the fallback set for every channel other than the one checked above.
                UIWindowsConfig.Add(typeof(SharkChargeViewCommon), new UIWindow(
                    nameof(SharkChargeViewCommon),
                    UILayers.InfoLayer,
                    typeof(SharkChargeViewCommon),
                    "UI/Prefabs/View/sharkChargeCommon/UISharkChargeViewCommon.prefab"
                ));
                
                // The Common gift view mirrors the Dy gift view and loads from sharkChargeCommon.
                UIWindowsConfig.Add(typeof(SharkChargeGiftViewCommon), new UIWindow(
                    nameof(SharkChargeGiftViewCommon),
                    UILayers.InfoLayer,
                    typeof(SharkChargeGiftViewCommon),
                    "UI/Prefabs/View/sharkChargeCommon/UISharkChargeGiftViewCommon.prefab"
                ));
                
                // The Common VIP type mirrors SharkChargeDyVipView. Both are on InfoLayer with the
                // "UI"-prefixed file naming.
                UIWindowsConfig.Add(typeof(SharkChargeCommonVipView), new UIWindow(
                    nameof(SharkChargeCommonVipView),
                    UILayers.InfoLayer,
                    typeof(SharkChargeCommonVipView),
                    "UI/Prefabs/View/sharkChargeCommon/UISharkChargeCommonVip.prefab"
                ));
            }
            
            
            #endregion
            
            #region 残局复活礼包

            // The resurgence-gift prefabs share the ResurgenceGift folder and InfoLayer, and this
            // base window drops "View" from its file.
            UIWindowsConfig.Add(typeof(UIResurgenceGiftView), new UIWindow(
                nameof(UIResurgenceGiftView),
                UILayers.InfoLayer,
                typeof(UIResurgenceGiftView),
                "UI/Prefabs/View/ResurgenceGift/UIResurgenceGift.prefab"
            ));
            #endregion
            #region 复活礼包2
            
            // The B and C variants are separate types with "B"- and "C"-suffixed prefabs.
            UIWindowsConfig.Add(typeof(UIResurgenceGiftBView), new UIWindow(
                nameof(UIResurgenceGiftBView),
                UILayers.InfoLayer,
                typeof(UIResurgenceGiftBView),
                "UI/Prefabs/View/ResurgenceGift/UIResurgenceGiftB.prefab"
            ));

            // The C variant sits beside B in the ResurgenceGift folder.
            UIWindowsConfig.Add(typeof(UIResurgenceGiftCView), new UIWindow(
                nameof(UIResurgenceGiftCView),
                UILayers.InfoLayer,
                typeof(UIResurgenceGiftCView),
                "UI/Prefabs/View/ResurgenceGift/UIResurgenceGiftC.prefab"
            ));
            #endregion
            #region 血流复活礼包
            // The XL resurgence gift has its own prefab, separate from the GDY prefabs that the
            // "_XL" types reuse further down.
            UIWindowsConfig.Add(typeof(UIXLResurgenceGiftView), new UIWindow(
                nameof(UIXLResurgenceGiftView),
                UILayers.InfoLayer,
                typeof(UIXLResurgenceGiftView),
                "UI/Prefabs/View/ResurgenceGift/UIXLResurgenceGift.prefab"
            ));
            #endregion
            #region GDY复活礼包
            // The GDY B prefab is also loaded by UIGDYResurgenceGiftBView_XL, so edits to it
            // affect both types.
            UIWindowsConfig.Add(typeof(UIGDYResurgenceGiftBView), new UIWindow(
                nameof(UIGDYResurgenceGiftBView),
                UILayers.InfoLayer,
                typeof(UIGDYResurgenceGiftBView),
                "UI/Prefabs/View/ResurgenceGift/UIGDYResurgenceGiftB.prefab"
            ));

            // The GDY C prefab is likewise shared with UIGDYResurgenceGiftCView_XL.
            UIWindowsConfig.Add(typeof(UIGDYResurgenceGiftCView), new UIWindow(
                nameof(UIGDYResurgenceGiftCView),
                UILayers.InfoLayer,
                typeof(UIGDYResurgenceGiftCView),
                "UI/Prefabs/View/ResurgenceGift/UIGDYResurgenceGiftC.prefab"
            ));
            #endregion
            #region 7张大丑牌复活礼包
            // The SJT resurgence gifts follow the B/C pattern with their own prefabs.
            UIWindowsConfig.Add(typeof(UISJTResurgenceGiftBView), new UIWindow(
                nameof(UISJTResurgenceGiftBView),
                UILayers.InfoLayer,
                typeof(UISJTResurgenceGiftBView),
                "UI/Prefabs/View/ResurgenceGift/UISJTResurgenceGiftB.prefab"
            ));

            // The SJT C variant completes the pair in ResurgenceGift.
            UIWindowsConfig.Add(typeof(UISJTResurgenceGiftCView), new UIWindow(
                nameof(UISJTResurgenceGiftCView),
                UILayers.InfoLayer,
                typeof(UISJTResurgenceGiftCView),
                "UI/Prefabs/View/ResurgenceGift/UISJTResurgenceGiftC.prefab"
            ));
            #endregion
            #region 血流专用
            // These "_XL" types reuse the GDY resurgence prefabs B and C, so each prefab backs two
            // registered types.
            UIWindowsConfig.Add(typeof(UIGDYResurgenceGiftBView_XL), new UIWindow(
                nameof(UIGDYResurgenceGiftBView_XL),
                UILayers.InfoLayer,
                typeof(UIGDYResurgenceGiftBView_XL),
                "UI/Prefabs/View/ResurgenceGift/UIGDYResurgenceGiftB.prefab"
            ));

            // This type loads the same C prefab as UIGDYResurgenceGiftCView.
            UIWindowsConfig.Add(typeof(UIGDYResurgenceGiftCView_XL), new UIWindow(
                nameof(UIGDYResurgenceGiftCView_XL),
                UILayers.InfoLayer,
                typeof(UIGDYResurgenceGiftCView_XL),
                "UI/Prefabs/View/ResurgenceGift/UIGDYResurgenceGiftC.prefab"
            ));
            #endregion
            #region 特殊礼包
            //---  快速开始复活礼包  ---START
            UIWindowsConfig.Add(typeof(UIGoFastResurgencesGiftView), new UIWindow(
                nameof(UIGoFastResurgencesGiftView),
                UILayers.InfoLayer,
                typeof(UIGoFastResurgencesGiftView),
                "UI/Prefabs/View/ResurgenceGift/UIGoFastResurgencesGift.prefab"
            ));
            // The chip variant of the go-fast resurgence gift has its own prefab, separate from
            // UIGoFastResurgencesGift.
            UIWindowsConfig.Add(typeof(UIGoFastChipResurgencesGiftView), new UIWindow(
                nameof(UIGoFastChipResurgencesGiftView),
                UILayers.InfoLayer,
                typeof(UIGoFastChipResurgencesGiftView),
                "UI/Prefabs/View/ResurgenceGift/UIGoFastChipResurgencesGift.prefab"
            ));
            //---  快速开始复活礼包  ---END

            UIWindowsConfig.Add(typeof(UIDarkCardResurgenceGiftBView), new UIWindow(
                nameof(UIDarkCardResurgenceGiftBView),
                UILayers.InfoLayer,
                typeof(UIDarkCardResurgenceGiftBView),
                "UI/Prefabs/View/ResurgenceGift/UIDarkCardResurgenceGiftB.prefab"
            ));

            // The dark-card C variant follows the B/C naming in ResurgenceGift.
            UIWindowsConfig.Add(typeof(UIDarkCardResurgenceGiftCView), new UIWindow(
                nameof(UIDarkCardResurgenceGiftCView),
                UILayers.InfoLayer,
                typeof(UIDarkCardResurgenceGiftCView),
                "UI/Prefabs/View/ResurgenceGift/UIDarkCardResurgenceGiftC.prefab"
            ));
            
            // This dark-card prefab keeps the "View" suffix (UIDarkCardResurgenceGiftView.prefab),
            // unlike the B and C files.
            UIWindowsConfig.Add(typeof(UIDarkCardResurgenceGiftView), new UIWindow(
                nameof(UIDarkCardResurgenceGiftView),
                UILayers.InfoLayer,
                typeof(UIDarkCardResurgenceGiftView),
                "UI/Prefabs/View/ResurgenceGift/UIDarkCardResurgenceGiftView.prefab"
            ));
            
            // The fans-match variant drops "View" in its file, giving
            // UIDarkCardResurgenceGiftFansMatch.prefab.
            UIWindowsConfig.Add(typeof(UIDarkCardResurgenceGiftFansMatchView), new UIWindow(
                nameof(UIDarkCardResurgenceGiftFansMatchView),
                UILayers.InfoLayer,
                typeof(UIDarkCardResurgenceGiftFansMatchView),
                "UI/Prefabs/View/ResurgenceGift/UIDarkCardResurgenceGiftFansMatch.prefab"
            ));
            #endregion
           
            // The reward-info window is on TipLayer and loads from a RewardInfo folder.
            UIWindowsConfig.Add(typeof(UIRewardInfoView), new UIWindow(
                nameof(UIRewardInfoView),
                UILayers.TipLayer,
                typeof(UIRewardInfoView),
                "UI/Prefabs/View/RewardInfo/UIRewardInfo.prefab"
            ));

            // The carnival rule is on TipLayer. The carnival folder also supplies the common
            // activity prefabs registered further down.
            UIWindowsConfig.Add(typeof(UICarnivalRuleView), new UIWindow(
                nameof(UICarnivalRuleView),
                UILayers.TipLayer,
                typeof(UICarnivalRuleView),
                "UI/Prefabs/View/carnival/UICarnivalRule.prefab"
            ));

            // The goods-detail window loads from storeWindows, the folder used by the store tools
            // and decoration windows.
            UIWindowsConfig.Add(typeof(UIGoodsDetailInfo), new UIWindow(
                nameof(UIGoodsDetailInfo),
                UILayers.NormalLayer,
                typeof(UIGoodsDetailInfo),
                "UI/Prefabs/View/storeWindows/UIGoodsDetailInfo.prefab"
            ));

            // The diamond-to-coin exchange is on InfoLayer in storeWindows, not in either exchange
            // folder.
            UIWindowsConfig.Add(typeof(UIExchangeDiamondToCoin), new UIWindow(
                nameof(UIExchangeDiamondToCoin),
                UILayers.InfoLayer,
                typeof(UIExchangeDiamondToCoin),
                "UI/Prefabs/View/storeWindows/UIExchangeDiamondToCoin.prefab"
            ));

            //救济金
            UIWindowsConfig.Add(typeof(UIStartupFundView), new UIWindow(
                nameof(UIStartupFundView),
                UILayers.InfoLayer,
                typeof(UIStartupFundView),
                "UI/Prefabs/View/StartupFund/UIStartupFundView.prefab", false));
            // The startup-fund entries pass false inline after the path, on the same line, which
            // has the same effect as the multi-line form.
            UIWindowsConfig.Add(typeof(UIStartupFundTipView), new UIWindow(
                nameof(UIStartupFundTipView),
                UILayers.InfoLayer,
                typeof(UIStartupFundTipView),
                "UI/Prefabs/View/StartupFund/UIStartupFundTipView.prefab", false));


            // The glory-road main screen is on InfoLayer, while its settlement reward window is on
            // UPInfoLayer.
            UIWindowsConfig.Add(typeof(UIGloryRoadMainView), new UIWindow(
                nameof(UIGloryRoadMainView),
                UILayers.InfoLayer,
                typeof(UIGloryRoadMainView),
                "UI/Prefabs/View/gloryRoad/UIGloryRoadMain.prefab"));


            // The reward window shares the gloryRoad folder with the main screen but stacks on
            // UPInfoLayer.
            UIWindowsConfig.Add(typeof(UIGloryRoadJiesuanRewardView), new UIWindow(
                nameof(UIGloryRoadJiesuanRewardView),
                UILayers.UPInfoLayer,
                typeof(UIGloryRoadJiesuanRewardView),
                "UI/Prefabs/View/gloryRoad/UIGloryRoadJiesuanReward.prefab"));



            // The settlement effect windows pass an explicit false and use InfoLayer rather than
            // the NormalLayer used by settlement screens.
            UIWindowsConfig.Add(typeof(UIJiesuanEffectWinView), new UIWindow(
                nameof(UIJiesuanEffectWinView),
                UILayers.InfoLayer,
                typeof(UIJiesuanEffectWinView),
                "UI/Prefabs/View/jiesuan/UIJiesuanEffectWin.prefab", false));
            
            // The gold effect shares the jiesuan folder and InfoLayer with the win effect.
            UIWindowsConfig.Add(typeof(UIJiesuanEffectGoldView), new UIWindow(
                nameof(UIJiesuanEffectGoldView),
                UILayers.InfoLayer,
                typeof(UIJiesuanEffectGoldView),
                "UI/Prefabs/View/jiesuan/UIJiesuanEffectGold.prefab", false));

            #region 哈利和他的顺子们活动公用界面

            // UICommonActivityMainPopView loads UICommonActivityPop.prefab from carnival, so both
            // "Main" and "View" are absent from the file name.
            UIWindowsConfig.Add(typeof(UICommonActivityMainPopView), new UIWindow(
                nameof(UICommonActivityMainPopView),
                UILayers.InfoLayer,
                typeof(UICommonActivityMainPopView),
                "UI/Prefabs/View/carnival/UICommonActivityPop.prefab", false));

            // The common activity window also comes from the carnival folder with an explicit
            // false.
            UIWindowsConfig.Add(typeof(UICommonActivityView), new UIWindow(
                nameof(UICommonActivityView),
                UILayers.InfoLayer,
                typeof(UICommonActivityView),
                "UI/Prefabs/View/carnival/UICommonActivity.prefab", false));

            #endregion
            
            //斗地主竞技场
            UIWindowsConfig.Add(typeof(DDZArenaLobby), new UIWindow(
                "DDZArenaLobbyView",
                UILayers.SceneLayer,
                typeof(DDZArenaLobby),
                "UI/Prefabs/View/Arena/DDZArenaLobby.prefab"
            ));
            
            // The literal appends "View", and this arena detail window is on NormalLayer, unlike
            // the SceneLayer canju-match lobby detail.
            UIWindowsConfig.Add(typeof(DDZArenaLobbyDetail), new UIWindow(
                "DDZArenaLobbyDetailView",
                UILayers.NormalLayer,
                typeof(DDZArenaLobbyDetail),
                "UI/Prefabs/View/Arena/DDZArenaLobbyDetail.prefab"
            ));
            
            // The arena settlement prefab sits in jiesuanNew with the other newer settlement
            // screens.
            UIWindowsConfig.Add(typeof(UIJiesuanArena), new UIWindow(
                nameof(UIJiesuanArena),
                UILayers.NormalLayer,
                typeof(UIJiesuanArena),
                "UI/Prefabs/View/jiesuanNew/UIJiesuanArena.prefab"
            ));
            
            // "Revivre" is spelled the same way in the type and the prefab, so both strings must
            // match as written.
            UIWindowsConfig.Add(typeof(DDZArenaRevivre), new UIWindow(
                nameof(DDZArenaRevivre),
                UILayers.InfoLayer,
                typeof(DDZArenaRevivre),
                "UI/Prefabs/View/Arena/DDZArenaRevivre.prefab"
            ));
            
            // The arena reward window is on InfoLayer in the Arena folder.
            UIWindowsConfig.Add(typeof(DDZArenaReward), new UIWindow(
                nameof(DDZArenaReward),
                UILayers.InfoLayer,
                typeof(DDZArenaReward),
                "UI/Prefabs/View/Arena/DDZArenaReward.prefab"
            ));
            
            // "Histroy" is spelled the same way in the type and the prefab file.
            UIWindowsConfig.Add(typeof(DDZArenaHistroy), new UIWindow(
                nameof(DDZArenaHistroy),
                UILayers.InfoLayer,
                typeof(DDZArenaHistroy),
                "UI/Prefabs/View/Arena/DDZArenaHistroy.prefab"
            ));
            
            // The save window is on InfoLayer with a prefab named after the type.
            UIWindowsConfig.Add(typeof(DDZArenaSave), new UIWindow(
                nameof(DDZArenaSave),
                UILayers.InfoLayer,
                typeof(DDZArenaSave),
                "UI/Prefabs/View/Arena/DDZArenaSave.prefab"
            ));
            
            //斗地竞技场观战
            UIWindowsConfig.Add(typeof(DDZArenaOBLobbyDetail), new UIWindow(
                nameof(DDZArenaOBLobbyDetail),
                UILayers.SceneLayer,
                typeof(DDZArenaOBLobbyDetail),
                "UI/Prefabs/View/Arena/ArenaOB/DDZArenaOBLobbyDetail.prefab"
            ));
            
            
            // The arena OB windows load from the ArenaOB subfolder, and their display names come
            // from nameof without "View".
            UIWindowsConfig.Add(typeof(DDZArenaOBReady), new UIWindow(
                nameof(DDZArenaOBReady),
                UILayers.NormalLayer,
                typeof(DDZArenaOBReady),
                "UI/Prefabs/View/Arena/ArenaOB/DDZArenaOBReady.prefab"
            ));
            
            // The OB finish window is NormalLayer in ArenaOB.
            UIWindowsConfig.Add(typeof(DDZArenaOBFinish), new UIWindow(
                nameof(DDZArenaOBFinish),
                UILayers.NormalLayer,
                typeof(DDZArenaOBFinish),
                "UI/Prefabs/View/Arena/ArenaOB/DDZArenaOBFinish.prefab"
            ));

             // The OB lobby is on NormalLayer, while the non-OB DDZArenaLobby is on SceneLayer.
             UIWindowsConfig.Add(typeof(DDZArenaOBLobby), new UIWindow(
                nameof(DDZArenaOBLobby),
                UILayers.NormalLayer,
                typeof(DDZArenaOBLobby),
                "UI/Prefabs/View/Arena/ArenaOB/DDZArenaOBLobby.prefab"
            ));
             
             // The pre-ready window is a separate step from DDZArenaOBReady, with its own prefab.
             UIWindowsConfig.Add(typeof(DDZArenaOBPreReady), new UIWindow(
                nameof(DDZArenaOBPreReady),
                UILayers.NormalLayer,
                typeof(DDZArenaOBPreReady),
                "UI/Prefabs/View/Arena/ArenaOB/DDZArenaOBPreReady.prefab"
            ));
             
             // The OB arena settlement loads from jiesuanNew, not ArenaOB.
             UIWindowsConfig.Add(typeof(UIJiesuanArenaOB), new UIWindow(
                nameof(UIJiesuanArenaOB),
                UILayers.NormalLayer,
                typeof(UIJiesuanArenaOB),
                "UI/Prefabs/View/jiesuanNew/UIJiesuanArenaOB.prefab"
            ));
             
              // The arena exchange is loaded from the Arena folder, not ArenaOB, even though it
              // follows the OB block.
              UIWindowsConfig.Add(typeof(DDZArenaExchange), new UIWindow(
                nameof(DDZArenaExchange),
                UILayers.NormalLayer,
                typeof(DDZArenaExchange),
                "UI/Prefabs/View/Arena/DDZArenaExchange.prefab"
            ));
                
            // The shuffle-cards effect prefab comes from the sniperAnchor folder but is registered
            // separately from that group.
            UIWindowsConfig.Add(typeof(UIShuffleCardsEffectView), new UIWindow(
                nameof(UIShuffleCardsEffectView),
                UILayers.InfoLayer,
                typeof(UIShuffleCardsEffectView),
                "UI/Prefabs/View/sniperAnchor/UIShuffleCardsEffect.prefab", false));
            
            #region 关关蛋桌子

            // These tables pass an explicit false, while most other SceneLayer tables leave the
            // trailing argument at its default.
            UIWindowsConfig.Add(typeof(UITableGuanEgg), new UIWindow(
                nameof(UITableGuanEgg),
                UILayers.SceneLayer,
                typeof(UITableGuanEgg),
                "UI/Prefabs/View/UITableGuanEgg/UITableGuanEgg.prefab", false));

            // The GuanEgg settlement is in jiesuanNew with an explicit false.
            UIWindowsConfig.Add(typeof(UIJiesuanGuanEgg), new UIWindow(
                nameof(UIJiesuanGuanEgg),
                UILayers.NormalLayer,
                typeof(UIJiesuanGuanEgg),
                "UI/Prefabs/View/jiesuanNew/UIJiesuanGuanEgg.prefab", false));

            // The super variant has its own table folder and type, separate from UITableGuanEgg.
            UIWindowsConfig.Add(typeof(UITableSuperGuanEgg), new UIWindow(
                nameof(UITableSuperGuanEgg),
                UILayers.SceneLayer,
                typeof(UITableSuperGuanEgg),
                "UI/Prefabs/View/UITableSuperGuanEgg/UITableSuperGuanEgg.prefab", false));

            // The super settlement is a distinct prefab from the regular GuanEgg settlement.
            UIWindowsConfig.Add(typeof(UIJiesuanSuperGuanEgg), new UIWindow(
                nameof(UIJiesuanSuperGuanEgg),
                UILayers.NormalLayer,
                typeof(UIJiesuanSuperGuanEgg),
                "UI/Prefabs/View/jiesuanNew/UIJiesuanSuperGuanEgg.prefab", false));
            
            
            // A guided table is registered only for the super variant, from a guideSuperGuanEgg
            // folder.
            UIWindowsConfig.Add(typeof(GuideUITableSuperGuanEgg), new UIWindow(
                nameof(GuideUITableSuperGuanEgg),
                UILayers.SceneLayer,
                typeof(GuideUITableSuperGuanEgg),
                "UI/Prefabs/View/guideSuperGuanEgg/GuideUITableSuperGuanEgg.prefab", false));
            #endregion
            
            #region 哈利和他的顺子们活动公用界面
            // The common rule window loads from UI/Prefabs/Common on UPInfoLayer with an explicit
            // false.
            UIWindowsConfig.Add(typeof(UICommonRule), new UIWindow(
                nameof(UICommonRule),
                UILayers.UPInfoLayer,
                typeof(UICommonRule),
                "UI/Prefabs/Common/UICommonRule.prefab", false));
            #endregion
            
            #region 锚龙村
            // The village list is a SceneLayer window. The other village windows that follow are
            // NormalLayer.
            UIWindowsConfig.Add(typeof(VillageOfAnchorList), new UIWindow(
                nameof(VillageOfAnchorList),
                UILayers.SceneLayer,
                typeof(VillageOfAnchorList),
                "UI/Prefabs/View/villageOfAnchor/VillageOfAnchorList.prefab"
            ));

            // The diary window shares the villageOfAnchor folder and NormalLayer with the
            // experience and tip windows.
            UIWindowsConfig.Add(typeof(VillageOfAnchorDiary), new UIWindow(
                nameof(VillageOfAnchorDiary),
                UILayers.NormalLayer,
                typeof(VillageOfAnchorDiary),
                "UI/Prefabs/View/villageOfAnchor/VillageOfAnchorDiary.prefab"
            ));

            // The experience window's prefab name equals its type.
            UIWindowsConfig.Add(typeof(VillageOfAnchorExperience), new UIWindow(
                nameof(VillageOfAnchorExperience),
                UILayers.NormalLayer,
                typeof(VillageOfAnchorExperience),
                "UI/Prefabs/View/villageOfAnchor/VillageOfAnchorExperience.prefab"
            ));

            // The tip window is another NormalLayer village screen.
            UIWindowsConfig.Add(typeof(VillageOfAnchorTip), new UIWindow(
                nameof(VillageOfAnchorTip),
                UILayers.NormalLayer,
                typeof(VillageOfAnchorTip),
                "UI/Prefabs/View/villageOfAnchor/VillageOfAnchorTip.prefab"
            ));
            
            // The capture window follows the same village naming and layer.
            UIWindowsConfig.Add(typeof(VillageOfAnchorCapture), new UIWindow(
                nameof(VillageOfAnchorCapture),
                UILayers.NormalLayer,
                typeof(VillageOfAnchorCapture),
                "UI/Prefabs/View/villageOfAnchor/VillageOfAnchorCapture.prefab"
            ));
            
            // The shop window is NormalLayer with a prefab matching its type.
            UIWindowsConfig.Add(typeof(VillageOfAnchorShop), new UIWindow(
                nameof(VillageOfAnchorShop),
                UILayers.NormalLayer,
                typeof(VillageOfAnchorShop),
                "UI/Prefabs/View/villageOfAnchor/VillageOfAnchorShop.prefab"
            ));
            
            // The honor window closes the village set on NormalLayer.
            UIWindowsConfig.Add(typeof(VillageOfAnchorHonor), new UIWindow(
                nameof(VillageOfAnchorHonor),
                UILayers.NormalLayer,
                typeof(VillageOfAnchorHonor),
                "UI/Prefabs/View/villageOfAnchor/VillageOfAnchorHonor.prefab"
            ));
            
            // This prefab comes from an Exchange folder, not the UIExchange folder used earlier,
            // so the two exchange folders must not be merged without updating paths.
            UIWindowsConfig.Add(typeof(UIExchangeItemToCoin), new UIWindow(
                nameof(UIExchangeItemToCoin),
                UILayers.InfoLayer,
                typeof(UIExchangeItemToCoin),
                "UI/Prefabs/View/Exchange/UIExchangeItemToCoin.prefab", false));
            
            // The address-change window is separate from UIExchangeAddrInfoView and loads from the
            // Exchange folder.
            UIWindowsConfig.Add(typeof(UIExchangeAddrChange), new UIWindow(
                nameof(UIExchangeAddrChange),
                UILayers.InfoLayer,
                typeof(UIExchangeAddrChange),
                "UI/Prefabs/View/Exchange/UIExchangeAddrChange.prefab", false));
            #endregion
            
            #region 累充获豪礼活动

            // The total-recharge main window is NormalLayer with an explicit false, and its tips
            // popup follows on TopLayer.
            UIWindowsConfig.Add(typeof(UITotalRechargeView), new UIWindow(
                nameof(UITotalRechargeView),
                UILayers.NormalLayer,
                typeof(UITotalRechargeView),
                "UI/Prefabs/View/totalRecharge/UITotalRecharge.prefab", false
                ));
            
            // This is the only entry here on TopLayer, which is distinct from TopTipsLayer used
            // elsewhere.
            UIWindowsConfig.Add(typeof(UITotalRechargeTipsView), new UIWindow(
                nameof(UITotalRechargeTipsView),
                UILayers.TopLayer,
                typeof(UITotalRechargeTipsView),
                "UI/Prefabs/View/totalRecharge/UITotalRechargeTips.prefab", false
            ));
            

            #endregion
            
            #region 清凉一夏活动
            // The welfare windows all use NormalLayer with an explicit false and prefabs named
            // after their types.
            UIWindowsConfig.Add(typeof(WelfareLobby), new UIWindow(
                nameof(WelfareLobby),
                UILayers.NormalLayer,
                typeof(WelfareLobby),
                "UI/Prefabs/View/welfare/WelfareLobby.prefab", false
                ));
            
            // This welfare screen shares the folder and flags of the lobby.
            UIWindowsConfig.Add(typeof(WelfareBuyu), new UIWindow(
                nameof(WelfareBuyu),
                UILayers.NormalLayer,
                typeof(WelfareBuyu),
                "UI/Prefabs/View/welfare/WelfareBuyu.prefab", false
            ));
            
            // The tomorrow-gift window follows the welfare pattern.
            UIWindowsConfig.Add(typeof(WelfareTomorrowGift), new UIWindow(
                nameof(WelfareTomorrowGift),
                UILayers.NormalLayer,
                typeof(WelfareTomorrowGift),
                "UI/Prefabs/View/welfare/WelfareTomorrowGift.prefab", false
            ));
            
            // The video window is another NormalLayer welfare screen.
            UIWindowsConfig.Add(typeof(WelfareVideo), new UIWindow(
                nameof(WelfareVideo),
                UILayers.NormalLayer,
                typeof(WelfareVideo),
                "UI/Prefabs/View/welfare/WelfareVideo.prefab", false
            ));
            
            // The task window closes the welfare set. The closing parentheses' indentation is
            // cosmetic.
            UIWindowsConfig.Add(typeof(WelfareTask), new UIWindow(
                nameof(WelfareTask),
                UILayers.NormalLayer,
                typeof(WelfareTask),
                "UI/Prefabs/View/welfare/WelfareTask.prefab", false
                ));
            #endregion
            
            #region 新人引导预设奖励界面
            // The guide reward prefab sits directly under View and uses InfoLayer.
            UIWindowsConfig.Add(typeof(GameGuideReward), new UIWindow(
                nameof(GameGuideReward),
                UILayers.InfoLayer,
                typeof(GameGuideReward),
                "UI/Prefabs/View/GameGuideReward.prefab"
            ));
            
            // This settlement is on InfoLayer, while most other settlement windows use
            // NormalLayer.
            UIWindowsConfig.Add(typeof(UIJiesuanGuide), new UIWindow(
                nameof(UIJiesuanGuide),
                UILayers.InfoLayer,
                typeof(UIJiesuanGuide),
                "UI/Prefabs/View/jiesuan/UIJiesuanGuide.prefab"
            ));
            #endregion
            
            #region 幸运大转盘（锚龙村）
            // The lucky-bag windows load from a LuckyBag subfolder inside villageOfAnchor.
            UIWindowsConfig.Add(typeof(VillageLuckyList), new UIWindow(
                nameof(VillageLuckyList),
                UILayers.NormalLayer,
                typeof(VillageLuckyList),
                "UI/Prefabs/View/villageOfAnchor/LuckyBag/VillageLuckyList.prefab"
                ));
            
            // "My list" is a separate window from VillageLuckyList, with its own prefab.
            UIWindowsConfig.Add(typeof(VillageLuckyMyList), new UIWindow(
                nameof(VillageLuckyMyList),
                UILayers.NormalLayer,
                typeof(VillageLuckyMyList),
                "UI/Prefabs/View/villageOfAnchor/LuckyBag/VillageLuckyMyList.prefab"
            ));
            
            // The share window is NormalLayer in LuckyBag.
            UIWindowsConfig.Add(typeof(VillageLuckyShare), new UIWindow(
                nameof(VillageLuckyShare),
                UILayers.NormalLayer,
                typeof(VillageLuckyShare),
                "UI/Prefabs/View/villageOfAnchor/LuckyBag/VillageLuckyShare.prefab"
            ));

            // The reward window is the InfoLayer exception among the lucky-bag windows.
            UIWindowsConfig.Add(typeof(VillageLuckyReward), new UIWindow(
                nameof(VillageLuckyReward),
                UILayers.InfoLayer,
                typeof(VillageLuckyReward),
                "UI/Prefabs/View/villageOfAnchor/LuckyBag/VillageLuckyReward.prefab"
            ));
            
            #endregion
            
            #region 地主单挑4人桌
            // The double-landlord table loads from a doubleLandlord folder and uses SceneLayer.
            UIWindowsConfig.Add(typeof(UITableJD_DoubleLandlord), new UIWindow(
                nameof(UITableJD_DoubleLandlord),
                UILayers.SceneLayer,
                typeof(UITableJD_DoubleLandlord),
                "UI/Prefabs/View/doubleLandlord/UITableJD_DoubleLandlord.prefab"
            ));

            // The DLJD settlement prefab is also loaded by GuideUIJiesuanDLJD.
            UIWindowsConfig.Add(typeof(UIJiesuanDLJD), new UIWindow(
                nameof(UIJiesuanDLJD),
                UILayers.NormalLayer,
                typeof(UIJiesuanDLJD),
                "UI/Prefabs/View/jiesuanNew/UIJiesuanDLJD.prefab"
            ));
            
            // This table guide uses NormalLayer, while the wuwangzha table guide uses TipLayer.
            UIWindowsConfig.Add(typeof(UITableDLJDGuide), new UIWindow(
                nameof(UITableDLJDGuide),
                UILayers.NormalLayer,
                typeof(UITableDLJDGuide),
                "UI/Prefabs/View/doubleLandlord/UITableDLJDGuide.prefab"
            ));
			
            
            // The guided double-landlord table has its own prefab folder.
            UIWindowsConfig.Add(typeof(GuideUITableJD_DL), new UIWindow(
                nameof(GuideUITableJD_DL),
                UILayers.SceneLayer,
                typeof(GuideUITableJD_DL),
                "UI/Prefabs/View/GuideUITableJD_DL/GuideUITableJD_DL.prefab"
            ));
            // This shares the UIJiesuanDLJD prefab with the regular settlement window.
            UIWindowsConfig.Add(typeof(GuideUIJiesuanDLJD), new UIWindow(
                nameof(GuideUIJiesuanDLJD),
                UILayers.NormalLayer,
                typeof(GuideUIJiesuanDLJD),
                "UI/Prefabs/View/jiesuanNew/UIJiesuanDLJD.prefab"
            ));
            #endregion
            
            #region 直播界面（toutiaominigame）
            // The live-streaming window shares the liveStreaming folder with
            // UIWebviewLiveStreaming but uses NormalLayer, not TopTipsLayer.
            UIWindowsConfig.Add(typeof(UILiveStreaming), new UIWindow(
                nameof(UILiveStreaming),
                UILayers.NormalLayer,
                typeof(UILiveStreaming),
                "UI/Prefabs/View/liveStreaming/UILiveStreaming.prefab"
            ));
            #endregion
            
            #region 币价箱子
            // The CoinGo ready screen is SceneLayer. The rank, store and exchange windows are
            // InfoLayer, and the activity window is NormalLayer.
            UIWindowsConfig.Add(typeof(CoinGoReady), new UIWindow(
                nameof(CoinGoReady),
                UILayers.SceneLayer,
                typeof(CoinGoReady),
                "UI/Prefabs/View/CoinGo/CoinGoReady.prefab"
            ));

            // The rank window is an InfoLayer CoinGo popup.
            UIWindowsConfig.Add(typeof(CoinGoRank), new UIWindow(
                nameof(CoinGoRank),
                UILayers.InfoLayer,
                typeof(CoinGoRank),
                "UI/Prefabs/View/CoinGo/CoinGoRank.prefab"
            ));

            // The store window shares InfoLayer with rank and exchange.
            UIWindowsConfig.Add(typeof(CoinGoStore), new UIWindow(
                nameof(CoinGoStore),
                UILayers.InfoLayer,
                typeof(CoinGoStore),
                "UI/Prefabs/View/CoinGo/CoinGoStore.prefab"
            ));

            // The activity window is the only NormalLayer CoinGo entry.
            UIWindowsConfig.Add(typeof(CoinGoActivity), new UIWindow(
                nameof(CoinGoActivity),
                UILayers.NormalLayer,
                typeof(CoinGoActivity),
                "UI/Prefabs/View/CoinGo/CoinGoActivity.prefab"
            ));

            // The exchange window completes the CoinGo set on InfoLayer.
            UIWindowsConfig.Add(typeof(CoinGoExchange), new UIWindow(
                nameof(CoinGoExchange),
                UILayers.InfoLayer,
                typeof(CoinGoExchange),
                "UI/Prefabs/View/CoinGo/CoinGoExchange.prefab"
            ));
            #endregion
            
            #region 主播游戏记录
            // The game-record screen is SceneLayer, while the homepage is NormalLayer in the same
            // AnchorGameRecord folder.
            UIWindowsConfig.Add(typeof(AnchorGameRecord), new UIWindow(
                nameof(AnchorGameRecord),
                UILayers.SceneLayer,
                typeof(AnchorGameRecord),
                "UI/Prefabs/View/AnchorGameRecord/AnchorGameRecord.prefab"
            ));

            // The homepage window's prefab name equals its type.
            UIWindowsConfig.Add(typeof(AnchorHomepage), new UIWindow(
                nameof(AnchorHomepage),
                UILayers.NormalLayer,
                typeof(AnchorHomepage),
                "UI/Prefabs/View/AnchorGameRecord/AnchorHomepage.prefab"
            ));
            #endregion
            #region 双贺单活动
            // Several entries in this region use a display name without the "View" suffix, so it
            // does not match nameof of the type.
            UIWindowsConfig.Add(typeof(DualDanDailyGiftsView), new UIWindow(
                "DualDanDailyGifts",
                UILayers.NormalLayer,
                typeof(DualDanDailyGiftsView),
                "UI/Prefabs/View/DualDan/DailyGifts/DualDanDailyGifts.prefab"
            ));
            
            // This DualDan entry uses nameof, so its name keeps "View" (DualDanMainView), and its
            // prefab keeps "View" too.
            UIWindowsConfig.Add(typeof(DualDanMainView), new UIWindow(
                nameof(DualDanMainView),
                UILayers.SceneLayer,
                typeof(DualDanMainView),
                "UI/Prefabs/View/DualDan/DualDanMainView.prefab"
            ));
            
            // The literal drops "View": the unlock window is registered as
            // "DualDanDailyGiftsUnlock".
            UIWindowsConfig.Add(typeof(DualDanDailyGiftsUnlockView), new UIWindow(
                "DualDanDailyGiftsUnlock",
                UILayers.NormalLayer,
                typeof(DualDanDailyGiftsUnlockView),
                "UI/Prefabs/View/DualDan/DailyGifts/DualDanDailyGiftsUnlock.prefab"
            ));
            
            // The turntable window is likewise named without "View".
            UIWindowsConfig.Add(typeof(DualDanDailyGiftsTurnTableView), new UIWindow(
                "DualDanDailyGiftsTurnTable",
                UILayers.NormalLayer,
                typeof(DualDanDailyGiftsTurnTableView),
                "UI/Prefabs/View/DualDan/DailyGifts/DualDanDailyGiftsTurnTable.prefab"
            ));
            
            // This path lies under the Extend/Minigame tree rather than UI/Prefabs, so it is
            // loaded from a different asset root than most windows.
            UIWindowsConfig.Add(typeof(DualDanNewYearProgress), new UIWindow(
                nameof(DualDanNewYearProgress),
                UILayers.NormalLayer,
                typeof(DualDanNewYearProgress),
                "Extend/Minigame/PeachBattlePass/Prefab/NewYearChallenge/DualDanNewYearProgress.prefab"
            ));
            
            // The firework window is on UPInfoLayer. Its literal name also omits "View".
            UIWindowsConfig.Add(typeof(DualDanRewardFireworkView), new UIWindow(
                "DualDanRewardFirework",
                UILayers.UPInfoLayer,
                typeof(DualDanRewardFireworkView),
                "UI/Prefabs/View/DualDan/DualDanRewardFirework.prefab"
            ));
            
            // The sprint activity prefab also comes from the Extend/Minigame NewYearChallenge
            // folder, not UI/Prefabs.
            UIWindowsConfig.Add(typeof(DualDanSprintActivityView), new UIWindow(
                "DualDanSprintActivity",
                UILayers.NormalLayer,
                typeof(DualDanSprintActivityView),
                "Extend/Minigame/PeachBattlePass/Prefab/NewYearChallenge/DualDanSprintActivity.prefab"
            ));
            #endregion
            #region 福星转盘活动
            // The literal drops both "UI" and "View" from the type, so the window is named
            // "FestivalZPView" rather than "UIFestivalZPView".
            UIWindowsConfig.Add(typeof(UIFestivalZPView), new UIWindow(
                "FestivalZPView",
                UILayers.NormalLayer,
                typeof(UIFestivalZPView),
                "Extend/Minigame/FuxingZP/Prefab/FestivalZPView.prefab"
            ));
            
            // The show-rewards window is named without the "UI" prefix and "View" suffix.
            UIWindowsConfig.Add(typeof(UIFestivalZPShowRewardsView), new UIWindow(
                "FestivalZPShowRewards",
                UILayers.NormalLayer,
                typeof(UIFestivalZPShowRewardsView),
                "Extend/Minigame/FuxingZP/Prefab/FestivalZPShowRewards.prefab"
            ));
            
            // The preview window is on InfoLayer with a literal name lacking the "UI" prefix.
            UIWindowsConfig.Add(typeof(UIFestivalZPFuXingPreview), new UIWindow(
                "FestivalZPFuXingPreview",
                UILayers.InfoLayer,
                typeof(UIFestivalZPFuXingPreview),
                "Extend/Minigame/FuxingZP/Prefab/FestivalZPFuXingPreview.prefab"
            ));
            // The buy window shares InfoLayer with the preview and uses the same literal naming.
            UIWindowsConfig.Add(typeof(UIFestivalZPBuy), new UIWindow(
                "FestivalZPBuy",
                UILayers.InfoLayer,
                typeof(UIFestivalZPBuy),
                "Extend/Minigame/FuxingZP/Prefab/FestivalZPBuy.prefab"
            ));
            
            #endregion
            #region 周年庆战斗吉利
            // The display name matches a different activity's naming, not the registered type, so
            // name-based lookups must use this literal.
            UIWindowsConfig.Add(typeof(ZhouNianBattlePassView316), new UIWindow(
                "DualDanPeachBattlePass",
                UILayers.NormalLayer,
                typeof(ZhouNianBattlePassView316),
                "Extend/Minigame/ZhouNianBattlePass316/Prefab/ZhouNianBattlePassView.prefab"
            ));
            #endregion
            #region 先到战斗吉利
            // The type carries "312", matching the XiandanBattlePass312 folder, but the prefab
            // file name does not.
            UIWindowsConfig.Add(typeof(UIXiandanBattlePassView312), new UIWindow(
                nameof(UIXiandanBattlePassView312),
                UILayers.NormalLayer,
                typeof(UIXiandanBattlePassView312),
                "Extend/Minigame/XiandanBattlePass312/Prefab/UIXiandanBattlePassView.prefab"
            ));
            #endregion
            #region 甲杀战斗吉利
            // The JiaSha type and folder both carry "315", while the file name drops it.
            UIWindowsConfig.Add(typeof(UIJiaShaBattlePassView315), new UIWindow(
                nameof(UIJiaShaBattlePassView315),
                UILayers.NormalLayer,
                typeof(UIJiaShaBattlePassView315),
                "Extend/Minigame/JiaShaBattlePass315/Prefab/UIJiaShaBattlePassView.prefab"
            ));
            #endregion
            #region 金牌战斗吉利
            // The JinPai type and folder carry "319", and the file is JinPaiBattlePassView.prefab.
            UIWindowsConfig.Add(typeof(JinPaiBattlePassView319), new UIWindow(
                nameof(JinPaiBattlePassView319),
                UILayers.NormalLayer,
                typeof(JinPaiBattlePassView319),
                "Extend/Minigame/JinPaiBattlePass319/Prefab/JinPaiBattlePassView.prefab"
            ));
            // The preview is on InfoLayer, while the other JinPai windows are NormalLayer.
            UIWindowsConfig.Add(typeof(UIJinPaiBattlePassPreview), new UIWindow(
                nameof(UIJinPaiBattlePassPreview),
                UILayers.InfoLayer,
                typeof(UIJinPaiBattlePassPreview),
                "Extend/Minigame/JinPaiBattlePass319/Prefab/UIJinPaiBattlePassPreview.prefab"
            ));
            // The buy window is NormalLayer with a prefab named after its type.
            UIWindowsConfig.Add(typeof(UIJinPaiBattlePassBuy), new UIWindow(
                nameof(UIJinPaiBattlePassBuy),
                UILayers.NormalLayer,
                typeof(UIJinPaiBattlePassBuy),
                "Extend/Minigame/JinPaiBattlePass319/Prefab/UIJinPaiBattlePassBuy.prefab"
            ));
            // The literal appends "View" to the type name, giving
            // "UIJinPaiBattlePassBuyProductsView".
            UIWindowsConfig.Add(typeof(UIJinPaiBattlePassBuyProducts), new UIWindow(
                "UIJinPaiBattlePassBuyProductsView",
                UILayers.NormalLayer,
                typeof(UIJinPaiBattlePassBuyProducts),
                "Extend/Minigame/JinPaiBattlePass319/Prefab/UIJinPaiBattlePassBuyProducts.prefab"
            ));
            #endregion
            #region 安排战斗吉利
            // The AnPai prefabs load from UI/Prefabs in an AnPaiBattlePass318 folder, although the
            // type name has no number.
            UIWindowsConfig.Add(typeof(AnPaiBattlePassView), new UIWindow(
                nameof(AnPaiBattlePassView),
                UILayers.InfoLayer,
                typeof(AnPaiBattlePassView),
                "UI/Prefabs/View/AnPaiBattlePass318/AnPaiBattlePassView.prefab"
            ));
            // The preview shares InfoLayer with the AnPai main view.
            UIWindowsConfig.Add(typeof(UIAnPaiBattlePassPreview), new UIWindow(
                nameof(UIAnPaiBattlePassPreview),
                UILayers.InfoLayer,
                typeof(UIAnPaiBattlePassPreview),
                "UI/Prefabs/View/AnPaiBattlePass318/UIAnPaiBattlePassPreview.prefab"
            ));
            // The reward popups window is another InfoLayer AnPai entry.
            UIWindowsConfig.Add(typeof(UIAnPaiRewardPopups), new UIWindow(
                nameof(UIAnPaiRewardPopups),
                UILayers.InfoLayer,
                typeof(UIAnPaiRewardPopups),
                "UI/Prefabs/View/AnPaiBattlePass318/UIAnPaiRewardPopups.prefab"
            ));
            #endregion
            #region 喜神转盘
            // The Xishen view's literal drops the "UI" prefix, giving "XishenZPView".
            UIWindowsConfig.Add(typeof(UIXishenZPView), new UIWindow(
                "XishenZPView",
                UILayers.NormalLayer,
                typeof(UIXishenZPView),
                "Extend/Minigame/XishenZP/Prefab/XishenZPView.prefab"
            ));
            
            // The prefab file names here are the FestivalZP ones inside the XishenZP folder. The
            // display names are literals unrelated to nameof.
            UIWindowsConfig.Add(typeof(UIXishenZPShowRewardsView), new UIWindow(
                "XishenZPViewShowRewardsView",
                UILayers.NormalLayer,
                typeof(UIXishenZPShowRewardsView),
                "Extend/Minigame/XishenZP/Prefab/FestivalZPShowRewards.prefab"
            ));
            
            // The preview loads FestivalZPXiShenPreview.prefab from the XishenZP folder and is
            // named "XishenZPPreview".
            UIWindowsConfig.Add(typeof(UIXishenZPPreview), new UIWindow(
                "XishenZPPreview",
                UILayers.NormalLayer,
                typeof(UIXishenZPPreview),
                "Extend/Minigame/XishenZP/Prefab/FestivalZPXiShenPreview.prefab"
            ));
            #endregion
            
            #region 幸运狩猎
            // The lucky-hunt prefabs keep the "View" suffix and use NormalLayer.
            UIWindowsConfig.Add(typeof(UILuckyHuntView), new UIWindow(
                nameof(UILuckyHuntView),
                UILayers.NormalLayer,
                typeof(UILuckyHuntView),
                "UI/Prefabs/View/luckyHunt/UILuckyHuntView.prefab"
            ));
            // The VIP-detail window follows the same naming in luckyHunt.
            UIWindowsConfig.Add(typeof(UILuckyHuntVipDetailView), new UIWindow(
                nameof(UILuckyHuntVipDetailView),
                UILayers.NormalLayer,
                typeof(UILuckyHuntVipDetailView),
                "UI/Prefabs/View/luckyHunt/UILuckyHuntVipDetailView.prefab"
            ));
            
            // The reward window is a NormalLayer luckyHunt entry.
            UIWindowsConfig.Add(typeof(UILuckyHuntRewardView), new UIWindow(
                nameof(UILuckyHuntRewardView),
                UILayers.NormalLayer,
                typeof(UILuckyHuntRewardView),
                "UI/Prefabs/View/luckyHunt/UILuckyHuntRewardView.prefab"
            ));
            
            // The gift window keeps "View" in its file name like the rest of the group.
            UIWindowsConfig.Add(typeof(UILuckyHuntGiftView), new UIWindow(
                nameof(UILuckyHuntGiftView),
                UILayers.NormalLayer,
                typeof(UILuckyHuntGiftView),
                "UI/Prefabs/View/luckyHunt/UILuckyHuntGiftView.prefab"
            ));
            
            // The select window closes the luckyHunt set.
            UIWindowsConfig.Add(typeof(UILuckyHuntSelectView), new UIWindow(
                nameof(UILuckyHuntSelectView),
                UILayers.NormalLayer,
                typeof(UILuckyHuntSelectView),
                "UI/Prefabs/View/luckyHunt/UILuckyHuntSelectView.prefab"
            ));
            #endregion
            #region 锦鲤活动
            // The treasure-bowl prefab name matches its type exactly.
            UIWindowsConfig.Add(typeof(UITreasureBowl), new UIWindow(
                nameof(UITreasureBowl),
                UILayers.NormalLayer,
                typeof(UITreasureBowl),
                "UI/Prefabs/View/treasureBowl/UITreasureBowl.prefab"
            ));
            #endregion
            #region 回流优化活动
            
            // The user-back windows load from userBackNew with file names equal to their types.
            UIWindowsConfig.Add(typeof(UIUserBackMainNew), new UIWindow(
                nameof(UIUserBackMainNew),
                UILayers.NormalLayer,
                typeof(UIUserBackMainNew),
                "UI/Prefabs/View/userBackNew/UIUserBackMainNew.prefab"
            ));
            // The pop window shares folder and layer with the main user-back screen.
            UIWindowsConfig.Add(typeof(UIUserBackPop), new UIWindow(
                nameof(UIUserBackPop),
                UILayers.NormalLayer,
                typeof(UIUserBackPop),
                "UI/Prefabs/View/userBackNew/UIUserBackPop.prefab"
            ));
            #endregion

            #region 通用版本跑马灯消息
            // The notice window loads from UI/Prefabs/Common.
            UIWindowsConfig.Add(typeof(UINoticeGame), new UIWindow(
                nameof(UINoticeGame),
                UILayers.NormalLayer,
                typeof(UINoticeGame),
                "UI/Prefabs/Common/UINoticeGame.prefab"
            ));
            #endregion

            #region 快速开始
            // The go-fast table is on SceneLayer, and so is the go-fast main screen that follows.
            UIWindowsConfig.Add(typeof(UITableGoFast), new UIWindow(
                nameof(UITableGoFast),
                UILayers.SceneLayer,
                typeof(UITableGoFast),
                "UI/Prefabs/View/UITableGoFast/UITableGoFast.prefab"
            ));

            // UIGoFastMain is a non-table window on SceneLayer.
            UIWindowsConfig.Add(typeof(UIGoFastMain), new UIWindow(
                nameof(UIGoFastMain),
                UILayers.SceneLayer,
                typeof(UIGoFastMain),
                "UI/Prefabs/View/GoFast/UIGoFastMain.prefab"
            ));
            
            // The go-fast settlement is in jiesuanNew. The chip variant has a separate prefab
            // further down.
            UIWindowsConfig.Add(typeof(UIJiesuanGoFast), new UIWindow(
                nameof(UIJiesuanGoFast),
                UILayers.NormalLayer,
                typeof(UIJiesuanGoFast),
                "UI/Prefabs/View/jiesuanNew/UIJiesuanGoFast.prefab"
            ));
            
            // The result animation is a NormalLayer window in the GoFast folder.
            UIWindowsConfig.Add(typeof(UIGoFastResultAni), new UIWindow(
                nameof(UIGoFastResultAni),
                UILayers.NormalLayer,
                typeof(UIGoFastResultAni),
                "UI/Prefabs/View/GoFast/UIGoFastResultAni.prefab"
            ));
            //---  快速开始复活礼包  ---START
            UIWindowsConfig.Add(typeof(UIResurgenceGiftCViewGoFast), new UIWindow(
                nameof(UIResurgenceGiftCViewGoFast),
                UILayers.InfoLayer,
                typeof(UIResurgenceGiftCViewGoFast),
                "UI/Prefabs/View/ResurgenceGift/UIResurgenceGiftCGoFast.prefab"
            ));
            // This type loads UIMianshuVipGoFast.prefab from baopei, a "Vip" file name the type
            // does not carry.
            UIWindowsConfig.Add(typeof(UIMianshuGoFastView), new UIWindow(
                nameof(UIMianshuGoFastView),
                UILayers.InfoLayer,
                typeof(UIMianshuGoFastView),
                "UI/Prefabs/View/baopei/UIMianshuVipGoFast.prefab"
            ));
            //-- 快速开始自定义轮盘
            UIWindowsConfig.Add(typeof(GoFastRollReward), new UIWindow(
                nameof(GoFastRollReward),
                UILayers.InfoLayer,
                typeof(GoFastRollReward),
                "UI/Prefabs/View/GoFast/GoFastRollReward.prefab"
            ));
            //---  快速开始复活礼包  ---END
            
            UIWindowsConfig.Add(typeof(UIJiesuanGoFastChip), new UIWindow(
                nameof(UIJiesuanGoFastChip),
                UILayers.NormalLayer,
                typeof(UIJiesuanGoFastChip),
                "UI/Prefabs/View/jiesuanNew/UIJiesuanGoFastChip.prefab"
            ));
            
            // The chip table shares the UITableGoFast folder with UITableGoFast but has its own
            // prefab.
            UIWindowsConfig.Add(typeof(UITableGoFastChip), new UIWindow(
                nameof(UITableGoFastChip),
                UILayers.SceneLayer,
                typeof(UITableGoFastChip),
                "UI/Prefabs/View/UITableGoFast/UITableGoFastChip.prefab"
            ));
            #endregion

            #region 巅峰赛
            // The peak-race main screen uses nameof, so it is registered as "UIPeakRaceMain".
            UIWindowsConfig.Add(typeof(UIPeakRaceMain), new UIWindow(
                nameof(UIPeakRaceMain),
                UILayers.NormalLayer,
                typeof(UIPeakRaceMain),
                "UI/Prefabs/View/peakRace/UIPeakRaceMain.prefab"
            ));

            // The literal drops "View", so this window is named "UIPeakRaceRankingList".
            UIWindowsConfig.Add(typeof(UIPeakRaceRankingListView), new UIWindow(
                "UIPeakRaceRankingList",
                UILayers.NormalLayer,
                typeof(UIPeakRaceRankingListView),
                "UI/Prefabs/View/peakRace/UIPeakRaceRankingList.prefab"
            ));

            // These three paths have no ".prefab" extension, unlike the other entries.
            UIWindowsConfig.Add(typeof(UIPeakRaceFanListView), new UIWindow(
                "UIPeakRaceFanList",
                UILayers.NormalLayer,
                typeof(UIPeakRaceFanListView),
                "UI/Prefabs/View/peakRace/UIPeakRaceFanList"
            ));

            UIWindowsConfig.Add(typeof(UIPeakRaceRewardPreview), new UIWindow(
                nameof(UIPeakRaceRewardPreview),
                UILayers.NormalLayer,
                typeof(UIPeakRaceRewardPreview),
                "UI/Prefabs/View/peakRace/UIPeakRaceRewardPreview"
            ));

            UIWindowsConfig.Add(typeof(UIPeakRaceAnchorDetails), new UIWindow(
                nameof(UIPeakRaceAnchorDetails),
                UILayers.NormalLayer,
                typeof(UIPeakRaceAnchorDetails),
                "UI/Prefabs/View/peakRace/UIPeakRaceAnchorDetails"
            ));

            // The tips window is on InfoLayer, while the other peak-race windows are NormalLayer.
            UIWindowsConfig.Add(typeof(UIPeakRaceTips), new UIWindow(
                nameof(UIPeakRaceTips),
                UILayers.InfoLayer,
                typeof(UIPeakRaceTips),
                "UI/Prefabs/View/peakRace/UIPeakRaceTips.prefab"
            ));
            #endregion

            #region 主播入场卡礼包

            // The entry-card gift windows load from gift_ruchangka on InfoLayer.
            UIWindowsConfig.Add(typeof(UIGiftRuChangKaZhuanYun), new UIWindow(
                nameof(UIGiftRuChangKaZhuanYun),
                UILayers.InfoLayer,
                typeof(UIGiftRuChangKaZhuanYun),
                "UI/Prefabs/View/gift_ruchangka/UIGiftRuChangKaZhuanYun.prefab"
            ));

            // This gift variant shares the folder and layer with the ZhuanYun variant.
            UIWindowsConfig.Add(typeof(UIGiftRuChangKaJinBiBuGou), new UIWindow(
                nameof(UIGiftRuChangKaJinBiBuGou),
                UILayers.InfoLayer,
                typeof(UIGiftRuChangKaJinBiBuGou),
                "UI/Prefabs/View/gift_ruchangka/UIGiftRuChangKaJinBiBuGou.prefab"
            ));
            
            // This effect prefab is loaded from EffPref rather than UI/Prefabs.
            UIWindowsConfig.Add(typeof(UIGiftRuChangKaPOSAni), new UIWindow(
                nameof(UIGiftRuChangKaPOSAni),
                UILayers.NormalLayer,
                typeof(UIGiftRuChangKaPOSAni),
                "EffPref/DDZ_TongYongXiTong_RuChangKa_pos_Animation/UIGiftRuChangKaPOSAni.prefab"
            ));
            #endregion

            #region 金币膨胀

            // The opening parenthesis on its own line is formatting only. The prefab drops "View",
            // so JinBiPengZhangActivityView loads JinBiPengZhangActivity.prefab.
            UIWindowsConfig.Add(typeof(JinBiPengZhangActivityView), new UIWindow
            (
                nameof(JinBiPengZhangActivityView),
                UILayers.NormalLayer,
                typeof(JinBiPengZhangActivityView),
                "UI/Prefabs/View/JinBiPengZhang/JinBiPengZhangActivity.prefab"
            ));

            #endregion
            #region 背包

            // The bag main screen is on SceneLayer.
            UIWindowsConfig.Add(typeof(UIBagMain), new UIWindow(
                nameof(UIBagMain),
                UILayers.SceneLayer,
                typeof(UIBagMain),
                "UI/Prefabs/View/bag/UIBagMain.prefab"
            ));
            #endregion
            #region 盲盒活动
            //在游戏底注界面
            UIWindowsConfig.Add(typeof(ActBlindBoxBuy), new UIWindow
            (
                nameof(ActBlindBoxBuy),
                UILayers.UPInfoLayer,
                typeof(ActBlindBoxBuy),
                "UI/Prefabs/View/ActBlindBox/ActBlindBoxBuy.prefab"
            ));
            // The reward preview is NormalLayer, while the buy and dropdown-tips windows are
            // UPInfoLayer.
            UIWindowsConfig.Add(typeof(ActBlindBoxRewardPreview), new UIWindow
            (
                nameof(ActBlindBoxRewardPreview),
                UILayers.NormalLayer,
                typeof(ActBlindBoxRewardPreview),
                "UI/Prefabs/View/ActBlindBox/ActBlindBoxRewardPreview.prefab"
            ));
            // This dropdown-tips prefab keeps the "View" suffix in its file name.
            UIWindowsConfig.Add(typeof(ActBlindBoxDropDownTipsView), new UIWindow
            (
                nameof(ActBlindBoxDropDownTipsView),
                UILayers.UPInfoLayer,
                typeof(ActBlindBoxDropDownTipsView),
                "UI/Prefabs/View/ActBlindBox/ActBlindBoxDropDownTipsView.prefab"
            ));
            
            #endregion
            #region 四象轮盘活动
            // The SIXiang main prefab loads from Extend/Minigame/Sixiang.
            UIWindowsConfig.Add(typeof(UISIXiangMain), new UIWindow(
                nameof(UISIXiangMain),
                UILayers.NormalLayer,
                typeof(UISIXiangMain),
                "Extend/Minigame/Sixiang/Prefab/UISIXiangMain.prefab"
            ));
            // The reward popup for this activity is under UI/Prefabs/View/rewardpopups, not the
            // Sixiang minigame folder.
            UIWindowsConfig.Add(typeof(UIRewardPopupsSiXiangView), new UIWindow(
                nameof(UIRewardPopupsSiXiangView),
                UILayers.UPInfoLayer,
                typeof(UIRewardPopupsSiXiangView),
                "UI/Prefabs/View/rewardpopups/UIRewardPopupsSiXiang.prefab"
            ));
            // The "01" and "02" animation prefabs load from an AnimationPre folder, are each
            // registered as their own type, and use InfoLayer.
            UIWindowsConfig.Add(typeof(DDZ_SIXiangZhuanPan_dajiangUI_01), new UIWindow(
                nameof(DDZ_SIXiangZhuanPan_dajiangUI_01),
                UILayers.InfoLayer,
                typeof(DDZ_SIXiangZhuanPan_dajiangUI_01),
                "Extend/Minigame/Sixiang/AnimationPre/DDZ_SIXiangZhuanPan_dajiangUI_01.prefab"
            ));
            // The second animation type mirrors the first with the "02" prefab.
            UIWindowsConfig.Add(typeof(DDZ_SIXiangZhuanPan_dajiangUI_02), new UIWindow(
                nameof(DDZ_SIXiangZhuanPan_dajiangUI_02),
                UILayers.InfoLayer,
                typeof(DDZ_SIXiangZhuanPan_dajiangUI_02),
                "Extend/Minigame/Sixiang/AnimationPre/DDZ_SIXiangZhuanPan_dajiangUI_02.prefab"
            ));
            #endregion
            #region 先到玫瑰资源选择
            // The literal appends "View", and the prefab sits in the XiandanBattlePass312 folder.
            UIWindowsConfig.Add(typeof(UIPeachBuyProducts), new UIWindow(
                "UIPeachBuyProductsView",
                UILayers.NormalLayer,
                typeof(UIPeachBuyProducts),
                "Extend/Minigame/XiandanBattlePass312/Prefab/UIPeachBuyProducts.prefab"
            ));
            #endregion
            #region 周年庆资源选择
            // The literal appends "View", and the prefab sits in the ZhouNianBattlePass316 folder.
            UIWindowsConfig.Add(typeof(UIZhouNianBattlePassBuyProducts), new UIWindow(
                "UIZhouNianBattlePassBuyProductsView",
                UILayers.NormalLayer,
                typeof(UIZhouNianBattlePassBuyProducts),
                "Extend/Minigame/ZhouNianBattlePass316/Prefab/UIZhouNianBattlePassBuyProducts.prefab"
            ));
            #endregion
            #region 八界转盘
            // The Bajie turntable prefab keeps the "View" suffix.
            UIWindowsConfig.Add(typeof(UIBajieTurnTableView), new UIWindow(
                nameof(UIBajieTurnTableView),
                UILayers.NormalLayer,
                typeof(UIBajieTurnTableView),
                "Extend/Minigame/BajieTurnTable/Prefab/UIBajieTurnTableView.prefab"
            ));
            
            // The CaiShen gift shares the BajieTurnTable folder but uses InfoLayer.
            UIWindowsConfig.Add(typeof(UICaiShenGiftView), new UIWindow(
                nameof(UICaiShenGiftView),
                UILayers.InfoLayer,
                typeof(UICaiShenGiftView),
                "Extend/Minigame/BajieTurnTable/Prefab/UICaiShenGiftView.prefab"
            ));
            #endregion
            #region 仙鹤转盘
            // The XianHe turntable follows the same Extend/Minigame layout.
            UIWindowsConfig.Add(typeof(UIXianHeTurnTableView), new UIWindow(
                nameof(UIXianHeTurnTableView),
                UILayers.NormalLayer,
                typeof(UIXianHeTurnTableView),
                "Extend/Minigame/XianHeTurnTable/Prefab/UIXianHeTurnTableView.prefab"
            ));
            #endregion
            #region 金龙转盘
            // The JinLong turntable has its own minigame folder.
            UIWindowsConfig.Add(typeof(UIJinLongTurnTableView), new UIWindow(
                nameof(UIJinLongTurnTableView),
                UILayers.NormalLayer,
                typeof(UIJinLongTurnTableView),
                "Extend/Minigame/JinLongTurnTable/Prefab/UIJinLongTurnTableView.prefab"
            ));
            #endregion
            #region 冠军转盘
            // The folder carries "319", while the type and file name do not.
            UIWindowsConfig.Add(typeof(UIGuanJunTurnTableView), new UIWindow(
                nameof(UIGuanJunTurnTableView),
                UILayers.NormalLayer,
                typeof(UIGuanJunTurnTableView),
                "Extend/Minigame/GuanJunTurnTable319/Prefab/UIGuanJunTurnTableView.prefab"
            ));
            #endregion

            #region 大富翁活动

            // The DFW main view is NormalLayer, and its buy, dice and task windows use
            // UPInfoLayer.
            UIWindowsConfig.Add(typeof(UIDFWMainView), new UIWindow(
                nameof(UIDFWMainView),
                UILayers.NormalLayer,
                typeof(UIDFWMainView),
                "UI/Prefabs/View/DaFuWeng/UIDFWMainView.prefab"
            ));
            
            // The buy window stacks on UPInfoLayer above the main view.
            UIWindowsConfig.Add(typeof(UIDFWBuyView), new UIWindow(
                nameof(UIDFWBuyView),
                UILayers.UPInfoLayer,
                typeof(UIDFWBuyView),
                "UI/Prefabs/View/DaFuWeng/UIDFWBuyView.prefab"
            ));

            // The dice window shares UPInfoLayer with buy and task.
            UIWindowsConfig.Add(typeof(UIDFWDiceView), new UIWindow(
                nameof(UIDFWDiceView),
                UILayers.UPInfoLayer,
                typeof(UIDFWDiceView),
                "UI/Prefabs/View/DaFuWeng/UIDFWDiceView.prefab"
            ));

            // The task window completes the DFW set on UPInfoLayer.
            UIWindowsConfig.Add(typeof(UIDFWTaskView), new UIWindow(
                nameof(UIDFWTaskView),
                UILayers.UPInfoLayer,
                typeof(UIDFWTaskView),
                "UI/Prefabs/View/DaFuWeng/UIDFWTaskView.prefab"
            ));
            
            
            // The ZNDFW set mirrors DFW but loads from Extend/Minigame/ZhouNianDaFuWeng.
            UIWindowsConfig.Add(typeof(UIZNDFWMainView), new UIWindow(
                nameof(UIZNDFWMainView),
                UILayers.NormalLayer,
                typeof(UIZNDFWMainView),
                "Extend/Minigame/ZhouNianDaFuWeng/Prefab/UIZNDFWMainView.prefab"
            ));
            
            // The ZNDFW buy window uses UPInfoLayer like its DFW counterpart.
            UIWindowsConfig.Add(typeof(UIZNDFWBuyView), new UIWindow(
                nameof(UIZNDFWBuyView),
                UILayers.UPInfoLayer,
                typeof(UIZNDFWBuyView),
                "Extend/Minigame/ZhouNianDaFuWeng/Prefab/UIZNDFWBuyView.prefab"
            ));

            // The ZNDFW dice window follows the same layer.
            UIWindowsConfig.Add(typeof(UIZNDFWDiceView), new UIWindow(
                nameof(UIZNDFWDiceView),
                UILayers.UPInfoLayer,
                typeof(UIZNDFWDiceView),
                "Extend/Minigame/ZhouNianDaFuWeng/Prefab/UIZNDFWDiceView.prefab"
            ));

            // The ZNDFW task window closes the mirrored set.
            UIWindowsConfig.Add(typeof(UIZNDFWTaskView), new UIWindow(
                nameof(UIZNDFWTaskView),
                UILayers.UPInfoLayer,
                typeof(UIZNDFWTaskView),
                "Extend/Minigame/ZhouNianDaFuWeng/Prefab/UIZNDFWTaskView.prefab"
            ));
            #endregion

            #region 福卡炼丹

            // The FKLianDan main prefab loads from Extend/Minigame.
            UIWindowsConfig.Add(typeof(UIFKLianDanMain), new UIWindow(
                nameof(UIFKLianDanMain),
                UILayers.NormalLayer,
                typeof(UIFKLianDanMain),
                "Extend/Minigame/FKLianDan/Prefab/UIFKLianDanMain.prefab"
            ));
            
            // UINiuDanJiMain loads UINiuDanJiView.prefab, so the file name ends in "View" while
            // the type ends in "Main".
            UIWindowsConfig.Add(typeof(UINiuDanJiMain), new UIWindow(
                nameof(UINiuDanJiMain),
                UILayers.NormalLayer,
                typeof(UINiuDanJiMain),
                "Extend/Minigame/NiuDanJi/Prefab/UINiuDanJiView.prefab"
            ));
            #endregion

            #region 灵钻购

            // The LingZuanGou windows use UI/Prefabs and NormalLayer.
            UIWindowsConfig.Add(typeof(UILingZuanGouView), new UIWindow(
                nameof(UILingZuanGouView),
                UILayers.NormalLayer,
                typeof(UILingZuanGouView),
                "UI/Prefabs/View/UILingZuanGou/UILingZuanGouView.prefab"
            ));
            
            // This effect prefab comes from EffPref and is registered as a NormalLayer window.
            UIWindowsConfig.Add(typeof(DDZ_UI_0zuangou), new UIWindow(
                nameof(DDZ_UI_0zuangou),
                UILayers.NormalLayer,
                typeof(DDZ_UI_0zuangou),
                "EffPref/DDZ_UI_0zuangou/DDZ_UI_0zuangou.prefab"
            ));

            // The blank line inside the argument list is cosmetic.
            UIWindowsConfig.Add(typeof(UILingZuanGouReward), new UIWindow(
                nameof(UILingZuanGouReward),
                UILayers.NormalLayer,
                typeof(UILingZuanGouReward),
                "UI/Prefabs/View/UILingZuanGou/UILingZuanGouReward.prefab"

            ));
            
            // The select window keeps "View" in its prefab file name.
            UIWindowsConfig.Add(typeof(UILingZuanGouSelectView), new UIWindow(
                nameof(UILingZuanGouSelectView),
                UILayers.NormalLayer,
                typeof(UILingZuanGouSelectView),
                "UI/Prefabs/View/UILingZuanGou/UILingZuanGouSelectView.prefab"
            ));


            #endregion

            #region 月卡
            // The YueKa window is on InfoLayer in the UIYueKaPre folder.
            UIWindowsConfig.Add(typeof(UIYueKaView), new UIWindow(
                nameof(UIYueKaView),
                UILayers.InfoLayer,
                typeof(UIYueKaView),
                "UI/Prefabs/View/UIYueKaPre/UIYueKaView.prefab"
            ));
            #endregion

            #region 充回钻返回
            
            // The ChongHuiDianFeng window is on InfoLayer.
            UIWindowsConfig.Add(typeof(UIChongHuiDianFengView), new UIWindow(
                nameof(UIChongHuiDianFengView),
                UILayers.InfoLayer,
                typeof(UIChongHuiDianFengView),
                "UI/Prefabs/View/ChongHuiDianFeng/UIChongHuiDianFengView.prefab"
            ));

            #endregion

            #region 签到礼包界面
            // The sign-in window keeps "View" in its file name.
            UIWindowsConfig.Add(typeof(UIDaldalinSignInView), new UIWindow(
                nameof(UIDaldalinSignInView),
                UILayers.NormalLayer,
                typeof(UIDaldalinSignInView),
                "UI/Prefabs/View/DaldalinSignIn/UIDaldalinSignInView.prefab"
            ));

            #endregion
            
            #region 无限制礼包界面
            // The type capitalises "UnLimited", while the folder is "UnlimitedGift".
            UIWindowsConfig.Add(typeof(UIUnLimitedGiftView), new UIWindow(
                nameof(UIUnLimitedGiftView),
                UILayers.NormalLayer,
                typeof(UIUnLimitedGiftView),
                "UI/Prefabs/View/UnlimitedGift/UIUnLimitedGiftView.prefab"
            ));

            #endregion
            #region 免费金币礼包编队
            // Each gift in this group pairs an InfoLayer view with a TopTipsLayer pop view, and
            // all pass explicit false.
            UIWindowsConfig.Add(typeof(UIBhdfGiftView), new UIWindow(
                nameof(UIBhdfGiftView),
                UILayers.InfoLayer,
                typeof(UIBhdfGiftView),
                "UI/Prefabs/View/DFGift/UIBhdfGiftView.prefab",
                false
            ));
            // The pop window stacks on TopTipsLayer above its InfoLayer gift view.
            UIWindowsConfig.Add(typeof(UIBhdfGiftPopView), new UIWindow(
                nameof(UIBhdfGiftPopView),
                UILayers.TopTipsLayer,
                typeof(UIBhdfGiftPopView),
                "UI/Prefabs/View/DFGift/UIBhdfGiftPopView.prefab",
                false
            ));
            // The display names in this group vary in capitalisation from their types (APdf,
            // Zhyf), so they must be used exactly as written.
            UIWindowsConfig.Add(typeof(UIApdfGiftView), new UIWindow(
                "UIAPdfGiftView",
                UILayers.InfoLayer,
                typeof(UIApdfGiftView),
                "UI/Prefabs/View/DFGift/UIAPdfGiftView.prefab",
                false
            ));
            // The literal "UIAPdfGiftPopView" differs from nameof(UIApdfGiftPopView) in
            // capitalisation.
            UIWindowsConfig.Add(typeof(UIApdfGiftPopView), new UIWindow(
                "UIAPdfGiftPopView",
                UILayers.TopTipsLayer,
                typeof(UIApdfGiftPopView),
                "UI/Prefabs/View/DFGift/UIAPdfGiftPopView.prefab",
                false
            ));
            // nameof keeps the type's "Bdkdf" casing, while the prefab uses "BDKdf".
            UIWindowsConfig.Add(typeof(UIBdkdfGiftView), new UIWindow(
                nameof(UIBdkdfGiftView),
                UILayers.InfoLayer,
                typeof(UIBdkdfGiftView),
                "UI/Prefabs/View/DFGift/UIBDKdfGiftView.prefab",
                false
            ));
            // The pop view follows the same casing difference between type and file.
            UIWindowsConfig.Add(typeof(UIBdkdfGiftPopView), new UIWindow(
                nameof(UIBdkdfGiftPopView),
                UILayers.TopTipsLayer,
                typeof(UIBdkdfGiftPopView),
                "UI/Prefabs/View/DFGift/UIBDKdfGiftPopView.prefab",
                false
            ));
            // nameof gives "UIZhydfGiftView", while the prefab file is "UIZHYdfGiftView".
            UIWindowsConfig.Add(typeof(UIZhydfGiftView), new UIWindow(
                nameof(UIZhydfGiftView),
                UILayers.InfoLayer,
                typeof(UIZhydfGiftView),
                "UI/Prefabs/View/DFGift/UIZHYdfGiftView.prefab",
                false
            ));
            // The literal has no "d" after "Zhy", so it differs from nameof(UIZhydfGiftPopView) by
            // more than case.
            UIWindowsConfig.Add(typeof(UIZhydfGiftPopView), new UIWindow(
                "UIZhyfGiftPopView",
                UILayers.TopTipsLayer,
                typeof(UIZhydfGiftPopView),
                "UI/Prefabs/View/DFGift/UIZHYdfGiftPopView.prefab",
                false
            ));
            #endregion
            #region 钓鱼挑战赛
            // The fish-challenge main view is on SceneLayer.
            UIWindowsConfig.Add(typeof(UIFishChallengeView), new UIWindow(
                nameof(UIFishChallengeView),
                UILayers.SceneLayer,
                typeof(UIFishChallengeView),
                "Extend/Minigame/FishChallenge/Prefab/UIFishChallengeView.prefab"
            ));
            // UIFishChallengeBuy loads UIFishChallengeBuyView.prefab, which adds a "View" the type
            // lacks.
            UIWindowsConfig.Add(typeof(UIFishChallengeBuy), new UIWindow(
                nameof(UIFishChallengeBuy),
                UILayers.InfoLayer,
                typeof(UIFishChallengeBuy),
                "Extend/Minigame/FishChallenge/Prefab/UIFishChallengeBuyView.prefab"
            ));

            // The all-fish window is on InfoLayer.
            UIWindowsConfig.Add(typeof(UIFishAllView), new UIWindow(
                nameof(UIFishAllView),
                UILayers.InfoLayer,
                typeof(UIFishAllView),
                "Extend/Minigame/FishChallenge/Prefab/UIFishAllView.prefab"
            ));

            // The buy-ticket window is on UPInfoLayer.
            UIWindowsConfig.Add(typeof(UIFishChallengeBuyTicketView), new UIWindow(
                nameof(UIFishChallengeBuyTicketView),
                UILayers.UPInfoLayer,
                typeof(UIFishChallengeBuyTicketView),
                "Extend/Minigame/FishChallenge/Prefab/UIFishChallengeBuyTicketView.prefab"
            ));
            #endregion

            #region 龙王斗

            // The Longwangdou table loads from a UITableLWD folder.
            UIWindowsConfig.Add(typeof(UITableLongWangDou), new UIWindow(
                nameof(UITableLongWangDou),
                UILayers.SceneLayer,
                typeof(UITableLongWangDou),
                "UI/Prefabs/View/UITableLWD/UITableLongWangDou.prefab"
            ));
            
            // The Longwangdou settlement window reuses the UIJiesuanJD prefab.
            UIWindowsConfig.Add(typeof(UIJiesuanLWD), new UIWindow(
                nameof(UIJiesuanLWD),
                UILayers.NormalLayer,
                typeof(UIJiesuanLWD),
                "UI/Prefabs/View/jiesuanNew/UIJiesuanJD.prefab"
            ));

            // The Longwangdou guide loads from a UIModeGuide folder and uses TipLayer.
            UIWindowsConfig.Add(typeof(UITableLongWangDouGuideView), new UIWindow(
                nameof(UITableLongWangDouGuideView),
                UILayers.TipLayer,
                typeof(UITableLongWangDouGuideView),
                "UI/Prefabs/View/UIModeGuide/UITableLongWangDouGuideView.prefab"
            ));
            #endregion

            #region 吉吉扑克抽奖

            // The purchase window loads from the JiJiaChouJiangPre folder.
            UIWindowsConfig.Add(typeof(JiJiaChouJiangGouMai), new UIWindow(
                nameof(JiJiaChouJiangGouMai),
                UILayers.NormalLayer,
                typeof(JiJiaChouJiangGouMai),
                "UI/Prefabs/View/JiJiaChouJiangPre/JiJiaChouJiangGouMai.prefab"
            ));
            
            // These three draw-animation entries load effect prefabs from EffPref and are
            // registered as windows on NormalLayer.
            UIWindowsConfig.Add(typeof(DDZ_JiJiaMangHe_1chou), new UIWindow(
                nameof(DDZ_JiJiaMangHe_1chou),
                UILayers.NormalLayer,
                typeof(DDZ_JiJiaMangHe_1chou),
                "EffPref/DDZ_JiJia_MangHe/DDZ_JiJiaMangHe_1chou.prefab"
            ));
            // The shilianchou animation is its own registered type.
            UIWindowsConfig.Add(typeof(DDZ_JiJiaMangHe_shilianchou), new UIWindow(
                nameof(DDZ_JiJiaMangHe_shilianchou),
                UILayers.NormalLayer,
                typeof(DDZ_JiJiaMangHe_shilianchou),
                "EffPref/DDZ_JiJia_MangHe/DDZ_JiJiaMangHe_shilianchou.prefab"
            ));
            // The wushilianchou animation completes the set of three draw animations.
            UIWindowsConfig.Add(typeof(DDZ_JiJiaMangHe_wushilianchou), new UIWindow(
                nameof(DDZ_JiJiaMangHe_wushilianchou),
                UILayers.NormalLayer,
                typeof(DDZ_JiJiaMangHe_wushilianchou),
                "EffPref/DDZ_JiJia_MangHe/DDZ_JiJiaMangHe_wushilianchou.prefab"
            ));
            #endregion

            #region 桌面任务系统
            // The in-table task window uses InfoLayer.
            UIWindowsConfig.Add(typeof(UITaskInTableView), new UIWindow(
                nameof(UITaskInTableView),
                UILayers.InfoLayer,
                typeof(UITaskInTableView),
                "UI/Prefabs/View/UITaskInTableView/UITaskInTableView.prefab"
            ));
            // Its deeper indentation is cosmetic. The tips prefab has its own folder.
            UIWindowsConfig.Add(typeof(UITaskInTableTipsView), new UIWindow(
                    nameof(UITaskInTableTipsView),
                    UILayers.InfoLayer,
                    typeof(UITaskInTableTipsView),
                    "UI/Prefabs/View/UITaskInTableTipsView/UITaskInTableTipsView.prefab"
            ));
            #endregion
            
            #region 传奇祈愿
            // The LegendWish windows all use NormalLayer, with prefab names equal to their types.
            UIWindowsConfig.Add(typeof(LegendWishBuy), new UIWindow(
                nameof(LegendWishBuy),
                UILayers.NormalLayer,
                typeof(LegendWishBuy),
                "UI/Prefabs/View/LegendWish/LegendWishBuy.prefab"
            ));
            
            // The role window follows the LegendWish folder naming.
            UIWindowsConfig.Add(typeof(LegendWishRole), new UIWindow(
                nameof(LegendWishRole),
                UILayers.NormalLayer,
                typeof(LegendWishRole),
                "UI/Prefabs/View/LegendWish/LegendWishRole.prefab"
            ));

            // The exchange shop is a NormalLayer LegendWish window.
            UIWindowsConfig.Add(typeof(LegendWishExchangeShop), new UIWindow(
                nameof(LegendWishExchangeShop),
                UILayers.NormalLayer,
                typeof(LegendWishExchangeShop),
                "UI/Prefabs/View/LegendWish/LegendWishExchangeShop.prefab"
            ));

            // The gift pack has its own prefab in LegendWish.
            UIWindowsConfig.Add(typeof(LegendWishGiftPack), new UIWindow(
                nameof(LegendWishGiftPack),
                UILayers.NormalLayer,
                typeof(LegendWishGiftPack),
                "UI/Prefabs/View/LegendWish/LegendWishGiftPack.prefab"
            ));
            
            // The single-exchange window is separate from the exchange shop.
            UIWindowsConfig.Add(typeof(LegendWishExchangeOne), new UIWindow(
                nameof(LegendWishExchangeOne),
                UILayers.NormalLayer,
                typeof(LegendWishExchangeOne),
                "UI/Prefabs/View/LegendWish/LegendWishExchangeOne.prefab"
            ));
            
            // The ten-draw reward window is separate from the one-draw window.
            UIWindowsConfig.Add(typeof(LegendWishLotteryRewardTen), new UIWindow(
                nameof(LegendWishLotteryRewardTen),
                UILayers.NormalLayer,
                typeof(LegendWishLotteryRewardTen),
                "UI/Prefabs/View/LegendWish/LegendWishLotteryRewardTen.prefab"
            ));
            
            // The one-draw reward window is the last registration in WholeView.
            UIWindowsConfig.Add(typeof(LegendWishLotteryRewardOne), new UIWindow(
                nameof(LegendWishLotteryRewardOne),
                UILayers.NormalLayer,
                typeof(LegendWishLotteryRewardOne),
                "UI/Prefabs/View/LegendWish/LegendWishLotteryRewardOne.prefab"
            ));
            #endregion
            
        }
    }
}
