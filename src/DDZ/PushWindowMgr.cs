/*
 * Queues and shows the pop-up windows the server chooses for login, returning to the hall or
 * sub-hall, and entering the store. RequestPopWndList sends a request under the "dizhu" command:
 * login requests go out only once, the other kinds are time-throttled. PopWndHandler passes the
 * reply to ParseMsgLoginPopWnd, which builds the ordered id queue toPushWindowList and hands
 * per-window data to other managers. PushWindow runs the callback mapped to the queue head. Each
 * UIWindowClosed event then drops the head and shows the next, until the empty queue is announced
 * with UIAllWindowClosed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DDZ.UI;
using EvmeTia;
using DDZ;

namespace DDZ
{
    /// <summary>
    /// State here is shared through the singleton instance; the queue, currPopId and
    /// pushWindowResult are read by callbacks long after the parse that filled them.
    /// </summary>
    public class PushWindowMgr : Singleton<PushWindowMgr>
    {
        /// <summary>
        /// Server action names for the five request kinds; PopWndHandler parses a reply only when
        /// its action is one of these, and each Send* method below uses one of them as the request
        /// action.
        /// </summary>
        const string AN_LOGIN_POP_WND = "login_popwnd";
        const string AN_BACK_HALL_POP_WND = "backHall_popwnd";
        const string AN_DDZ_SUBHALL_POP_WND = "ddz_subHall_popwnd";
        const string AN_STORE_POP_WND = "store_popwnd";
        const string AN_BACK_DDZ_SUBHALL_POP_WND = "desk_back_subHall_popwnd";

        /// <summary>
        /// Window type ids as they arrive in PushWindowItem.typeId. The two activity ids and the
        /// two slap-face ids are not table keys; ParseMsgLoginPopWnd queues those items under their
        /// actId or slapFaceId instead. Ids with no table entry fall to the default branch, get
        /// queued, and are then skipped by PushWindow.
        /// </summary>
        public const string PUSHWND_ACTIVITY = "popwnd.activity";
        public const string PUSHWND_ACTIVITYANDPROCLAIM = "popwnd.activityAndProclaim";
        public const string PUSHWND_SIGN_IN = "popwnd.signIn";
        public const string PUSHWND_DAILY_SIGN_IN = "popwnd.dailySignIn";
        public const string PUSHWND_NEW_SIGN_IN = "popwnd.newSignIn";
        public const string PUSHWND_TURNPLATE = "popwnd.luckyTurnplate";
        public const string PUSHWND_BUY_PRODUCT = "popwnd.buyProduct";
        public const string PUSHWND_CHARGE_REBATE = "popwnd.chargeRebateTask";
        public const string PUSHWND_APP_CHARGE_REBATE = "popwnd.AppChargeRebateTask";
        public const string PUSHWND_APP_SIGN_IN = "popwnd.appSignInSystem";
        public const string PUSHWND_PRODUCT = "popwnd.product";
        public const string PUSHWND_BUYU_ACT_BACKHALL = "popwnd.backHall.fishActivity";
        public const string PUSHWND_WELCOME_NEW_BACKHALL = "popwnd.backHall.welcomeNew";
        public const string PUSHWND_SEVEN_DAY_SIGNIN = "popwnd.login.newerSignin";
        public const string PUSHWND_MYSTERY_SHOP = "popwnd.mysteryShopV2";
        public const string PUSHWND_WELCOME_FIRSTCHARGE = "popwnd.login.firstChargeV2";
        public const string PUSHWND_YIYUAN_GIFT = "popwnd.giftpack.1yuan";
        public const string PUSHWND_FUHAODUOABO = "popwnd.taskTurntable";
        public const string PUSHWND_POPWND_AD = "popwnd.ad";
        public const string PUSHWND_NEWBIEPHONE = "popwnd.newbiePhoneBillTask";
        public const string PUSHWND_LEADTOOTHERGAMETIP = "popwnd.leadToOtherGameTip";
        public const string PUSHWND_GOTOBUYU = "popwnd.gotoBuyuGame";
        public const string PUSHWND_VIP_MAIN = "popwnd.vipRight";
        public const string PUSHWND_AD_LOTTERY = "popwnd.ad.lottery";
        public const string PUSHWND_UIJIESUANGUIDE = "popwnd.uijiesuanGuide";
        public const string PUSHWND_GAMEGUIDEREWARD = "popwnd.gameGuideReward";
        public const string PUSHWND_UIUPGRADETABLE = "popwnd.uiUpgradeTable";
        public const string PUSHWND_UPDATAVERSION = "popwnd.updateversion";
        public const string PUSHWND_PUBLICIZE = "popwnd.publicize";
        public const string PUSHWND_FPF = "popwnd.jieriShopFPF";
        public const string PUSHWND_BALLOONPARTY_RANKREWARD = "popwnd.balloonParty.rankReward";
        public const string PUSHWND_ZHOUYI_GIFT = "popwnd.mondayGift.info";
        public const string PUSHWND_JINBIPENGZHANG = "popwnd.jinbipengzhang";
        public const string PUSHWND_CERTIFICATION = "popwnd.certification.huawei";
        public const string PUSHWND_INFINITECOIN = "popwnd.InfiniteCoin"; //无限豆
        public const string PUSHWND_CRITICAL_COIN = "popwnd.criticalgetcoin.info";
        public const string PUSHWIN_END_GAME_MATCH_ACT = "popwnd.endgameMatch.info";//年终大赏
        public const string PUSHWIN_WENJUAN_START = "popwnd.survey.info";
        public const string PUSHWIN_PRIVILEGE_LEVEL_UP = "popwnd.dizhuPrivilegeLevelUp.new";
        public const string PUSHWIN_QINGMING_HALL = "popwnd.carnival.pop";
        public const string PUSHWIN_VERSION_UPDATE = "popwnd.version.update";
        public const string PUSHWIN_ALIPAY_1FENGOU = "popwnd.alipay1fengou";
        public const string PUSHWIN_DRAGONPALACE = "treasure";
        public const string PUSHWND_LUCKYBUNDLE = "popwnd.luckyBundle.info";
        public const string PUSHWND_BATTLEPASS = "popwnd.battlePass";
        public const string PUSHWND_DOUSHENCOLLECT = "popwnd.doushenCollect";
        public const string PUSHWND_GOTOSUBHALL = "popwnd.goToSubHall";
        public const string PUSHWND_FANINTIMACY = "popwnd.fanIntimacy";
        public const string PUSHWND_SIGNIN = "popwnd.signIn.info";
        public const string PUSHWND_COMMONPATFACE = "popwnd.slapFacePicCommon";
        public const string PUSHWND_COMMONPATFACE_V2 = "popwnd.slapFacePicCommonV2";
        public const string PUSHWND_LUCKYHUNT = "popwnd.slapFacePicLuckyHunt";
        public const string PUSHWND_USERBACK = "popwnd.goBackBundleV2";
        public const string PUSHWND_USERBACK_V3 = "popwnd.goBackBundleV3";
        public const string PUSHWND_TREASURE_BOWL = "popwnd.offlineIncome.info";
        public const string PUSHWND_DUALDAN_SPRINT = "popwnd.dualDanSprint";
        public const string PUSHWND_ROLE_RETURN = "popwnd.roleReturnReward.info";
        public const string PUSHWND_NEWCOMERGUIDEACT = "popwnd.newcomerGuideAct";
        public const string PUSHWND_AMUSEMENTPARK = "popwnd.amusementParkEntrance";
        public const string PUSHWND_BLINDBOXSU = "popwnd.blindBox.supreme";
        public const string PUSHWND_BLINDBOXLE = "popwnd.blindBox.legend";
        public const string PUSHWND_LINGZUANGOU = "popwnd.zeroDiamondBundle";
        public const string PUSHWND_YUEKA = "popwnd.monthlyCard";
        public const string PUSHWND_PLAYMODECHALLENGE = "popwnd.playModeChallenge";
        public const string PUSHWND_RECOMMENDEDGIFT = "popwnd.recommendedGift";
        public const string PUSHWND_CHENZEQIANDAO = "popwnd.exclusiveSignIn";
        public const string PUSHWND_BFDFGIFT = "popwnd.baihuaBundle";
        public const string PUSHWND_WISHSAVING = "popwnd.wishSavingsBook";//愿望储蓄罐
        public const string PUSHWND_GEMWORKSHOP = "popwnd.gemWorkshop";// 钻石工坊
        public const string PUSHWND_LUCKYEGG = "popwnd.luckyEgg";
        /// <summary>
        /// Command name used both to register PopWndHandler and to address every outgoing
        /// pop-window request.
        /// </summary>
        const string cmdName = "dizhu";
        /// <summary>
        /// Guards Init so the callback table is filled once; filling it a second time would make
        /// Dictionary.Add throw on the first repeated key.
        /// </summary>
        private bool _inited = false;

        public delegate void PushWindowCallback();

        /// <summary>
        /// Maps each queue id to the action that opens its window. Besides the fixed entries from
        /// RegisterPushWindowCallback, ParseMsgLoginPopWnd adds entries keyed by activity ids and
        /// slap-face ids, and these stay for the life of the manager. A null value marks an id that
        /// is known but has no action, and PushWindow skips such ids.
        /// </summary>
        Dictionary<string, PushWindowCallback> pushWindowCallbackDic = new Dictionary<string, PushWindowCallback>();
        /// <summary>
        /// Ids waiting to be shown, in server order. Index 0 is the window currently on screen; it
        /// is removed only when a UIWindowClosed event reaches OnPushWindowClosed, or when the
        /// whole list is cleared.
        /// </summary>
        public List<string> toPushWindowList = new List<string>();
        /// <summary>
        /// True until the first login request is sent; OpenWindow flips it, so later login-to-hall
        /// requests skip the server and just announce that no pop windows remain.
        /// </summary>
        public bool firstOpen = true;
        /// <summary>
        /// Id of the queue head most recently opened by PushWindow; OnPopWndBulletin reads it as
        /// the activity tab to select.
        /// </summary>
        public String currPopId = "";

        /// <summary>
        /// 是否手动打开，手动打开需要再推送完成后自动关闭
        /// </summary>
        private bool isManuallyOpen = false;

        /// <summary>
        /// Last parsed server reply. OnPopWndAd and OpenZhahongyanRoom scan its popwndList at the
        /// moment they run, so it must still hold the reply when their turn comes; a parse failure
        /// sets it to null.
        /// </summary>
        private PushWindowResult pushWindowResult;
        public bool signInIconState;

        /// <summary>
        /// Publicize items from the replies; cleared at the start of each non-external parse, so
        /// during an external flow items from several replies accumulate here.
        /// </summary>
        public List<PushWindowItem> popwndonepicList = new List<PushWindowItem>();

        /// <summary>
        /// Item for the version-update notice, captured during parsing and read by
        /// OpenVersionUpdateNotice for its text.
        /// </summary>
        PushWindowItem version_update_data;

        /// <summary>
        /// Battle pass variant from the latest battle pass item; OpenUIBattlePassPatFace opens a
        /// window only for the one value it recognises.
        /// </summary>
        private string battlePassType;
        /// <summary>
        /// Set by PushWindowFromExternal when it starts a window on an otherwise empty queue. While
        /// set, RequestPopWndList does not clear the queue, and the next parse appends to it
        /// instead of replacing it. ParseMsgLoginPopWnd reads the flag and resets it.
        /// </summary>
        private bool isStartFromexternal = false;
        /// <summary>
        /// Play mode from the latest popwnd.baihuaBundle item, handed to the gift request by
        /// OpenBhdfGift and then reset to empty.
        /// </summary>
        private string bhdfGiftMode = "";
        /// <summary>
        /// Latest popwnd.jinbipengzhang item, public for other code to read; it is not cleared
        /// between replies.
        /// </summary>
        public PushWindowItem jinbipengzhangPushWindowData = null;
        /// <summary>
        /// Registers the network handler and the fixed callback table, and does so only on the
        /// first call because of _inited.
        /// </summary>
        protected override void Init()
        {
            if (_inited)
                return;

            _inited = true;

            RegisterMsgHandler();
            RegisterPushWindowCallback();
        }

        /// <summary>
        /// Removes both subscriptions, the network handler and the close listener; the queue and
        /// the callback table are left as they are.
        /// </summary>
        public void Destroy()
        {
            QMsgService.Instance.UnregisterMsg(cmdName, PopWndHandler);
            EventCenter.Instance.Unregister(EventDefined.UIWindowClosed, OnPushWindowClosed);
        }

        /// <summary>
        /// Fills the fixed typeId-to-action table. Keys must be distinct because Dictionary.Add
        /// throws on a repeated key. Entries mapped to null keep the id recognised, but PushWindow
        /// passes over it.
        /// </summary>
        private void RegisterPushWindowCallback()
        {
            pushWindowCallbackDic.Add(PUSHWND_SIGN_IN, null);
            pushWindowCallbackDic.Add(PUSHWND_TURNPLATE, OnPopWndTurnplate);
            pushWindowCallbackDic.Add(PUSHWND_BUY_PRODUCT, null);
            pushWindowCallbackDic.Add(PUSHWND_CHARGE_REBATE, OnPopWndChargeRebate);
            pushWindowCallbackDic.Add(PUSHWND_APP_CHARGE_REBATE, null);
            pushWindowCallbackDic.Add(PUSHWND_APP_SIGN_IN, null);
            pushWindowCallbackDic.Add(PUSHWND_PRODUCT, null);
            pushWindowCallbackDic.Add(PUSHWND_BUYU_ACT_BACKHALL, OnPopWndBuyuAct);
            pushWindowCallbackDic.Add(PUSHWND_WELCOME_NEW_BACKHALL, OnPopWelcomeRedBag);
            pushWindowCallbackDic.Add(PUSHWND_SEVEN_DAY_SIGNIN, OnPopSevenDaySignIn);
            pushWindowCallbackDic.Add(PUSHWND_MYSTERY_SHOP, OnPopMysteryShop);
            pushWindowCallbackDic.Add(PUSHWND_WELCOME_FIRSTCHARGE, OnPopFirstCharge);
            pushWindowCallbackDic.Add(PUSHWND_YIYUAN_GIFT, OnPopYiyuanGift);
            pushWindowCallbackDic.Add(PUSHWND_FUHAODUOABO, OnPopFuhaoduobao);
            pushWindowCallbackDic.Add(PUSHWND_POPWND_AD, OnPopWndAd);
            pushWindowCallbackDic.Add(PUSHWND_NEWBIEPHONE, OnPopNewbiePhone);
            pushWindowCallbackDic.Add(PUSHWND_LEADTOOTHERGAMETIP, OnPopLeadToOtherGame);
            pushWindowCallbackDic.Add(PUSHWND_GOTOBUYU, OnGotoBuyuGame);
            pushWindowCallbackDic.Add(PUSHWND_VIP_MAIN, OnPopVipMain);
            pushWindowCallbackDic.Add(PUSHWND_AD_LOTTERY, OnPopAdTime);
            pushWindowCallbackDic.Add(PUSHWND_UIJIESUANGUIDE, OnPopUIjiesuanGuide);
            pushWindowCallbackDic.Add(PUSHWND_GAMEGUIDEREWARD, OnPopGameGuideReward);
            pushWindowCallbackDic.Add(PUSHWND_UIUPGRADETABLE, OnPopUIUpgradeTable);
            pushWindowCallbackDic.Add(PUSHWND_UPDATAVERSION, OnPopWndUpdate);
            pushWindowCallbackDic.Add(PUSHWND_PUBLICIZE, OnPopPublicize);
            pushWindowCallbackDic.Add(PUSHWND_BALLOONPARTY_RANKREWARD, OpenBPRankReward);
            pushWindowCallbackDic.Add(PUSHWND_ZHOUYI_GIFT, OpenZhouYiGift);
            pushWindowCallbackDic.Add(PUSHWND_CERTIFICATION, OpenCertificationPrompt);
            pushWindowCallbackDic.Add(PUSHWND_INFINITECOIN, OpenWXJB);
            pushWindowCallbackDic.Add(PUSHWIN_END_GAME_MATCH_ACT, OpenEndGameMatchAct);
            pushWindowCallbackDic.Add(PUSHWIN_VERSION_UPDATE, OpenVersionUpdateNotice);
            pushWindowCallbackDic.Add(PUSHWIN_WENJUAN_START, OnWenjuanStart);
            pushWindowCallbackDic.Add(PUSHWIN_PRIVILEGE_LEVEL_UP, OnPrivilegeLevelUp);
            pushWindowCallbackDic.Add(PUSHWIN_QINGMING_HALL, OpenQingmingHallMain);
            pushWindowCallbackDic.Add(PUSHWIN_ALIPAY_1FENGOU, OpenYifengou);
            pushWindowCallbackDic.Add(PUSHWIN_DRAGONPALACE, OpenDragonPalaceView);
            pushWindowCallbackDic.Add(PUSHWND_LUCKYBUNDLE, OpenLuckyBundle);
            pushWindowCallbackDic.Add(PUSHWND_BATTLEPASS, OpenUIBattlePassPatFace);
            pushWindowCallbackDic.Add(PUSHWND_DOUSHENCOLLECT, OpenDoushenCollectPatFace);
            pushWindowCallbackDic.Add(PUSHWND_GOTOSUBHALL, OpenZhahongyanRoom);
            pushWindowCallbackDic.Add(PUSHWND_SIGNIN, OpenSignin);
            pushWindowCallbackDic.Add(PUSHWND_LUCKYHUNT, OpenLuckyHuntView);
            pushWindowCallbackDic.Add(PUSHWND_USERBACK, OpenUserBackView);
            pushWindowCallbackDic.Add(PUSHWND_USERBACK_V3, OpenUserBackNewView);
            pushWindowCallbackDic.Add(PUSHWND_TREASURE_BOWL, OpenTreasureBowlView);
            pushWindowCallbackDic.Add(PUSHWND_DUALDAN_SPRINT, OpenDualDanSprintView);
            pushWindowCallbackDic.Add(PUSHWND_JINBIPENGZHANG, OpenJinBiPengZhangView);
            pushWindowCallbackDic.Add(PUSHWND_ROLE_RETURN, OpenRoleReturnView);
            pushWindowCallbackDic.Add(PUSHWND_NEWCOMERGUIDEACT, OpenNewcomerGuideAct);
            pushWindowCallbackDic.Add(PUSHWND_AMUSEMENTPARK, OpenAmusementPark);
            pushWindowCallbackDic.Add(PUSHWND_LINGZUANGOU, OpenLingZuanGou);
            pushWindowCallbackDic.Add(PUSHWND_YUEKA, OpenYueKa);
            pushWindowCallbackDic.Add(PUSHWND_PLAYMODECHALLENGE, OpenPlayModeChallenge);
            pushWindowCallbackDic.Add(PUSHWND_RECOMMENDEDGIFT, OpenRecommendedGift);
            pushWindowCallbackDic.Add(PUSHWND_CHENZEQIANDAO, OpenDaldalinSignIn);
            pushWindowCallbackDic.Add(PUSHWND_BFDFGIFT, OpenBhdfGift);
            pushWindowCallbackDic.Add(PUSHWND_WISHSAVING, OpenWishSaving);
            pushWindowCallbackDic.Add(PUSHWND_GEMWORKSHOP, OpengemWorkshopView);
            pushWindowCallbackDic.Add(PUSHWND_LUCKYEGG, OpenLuckyEgg);
        }

        /// <summary>
        /// The pop-window flag on LuckyEggManager is set before the info request goes out; this
        /// callback opens no window itself.
        /// </summary>
        private void OpenLuckyEgg()
        {
            LuckyEggManager.Instance.OpenLuckyEggOnPopWindow = true;
            LuckyEggManager.Instance.SendLuckyEggInfoMsg(false);
        }

        /// <summary>
        /// Only sends the gem shop base-info request; no window is opened here.
        /// </summary>
        private void OpengemWorkshopView()
        {
            UIGemShopMgr.Instance.SendBaseInfo();
        }

        private void OpenDragonPalaceView()
        {
            DDZUIMgr.Instance.OpenWindow<UIDragonPalaceStart>();
        }

        private void OnPrivilegeLevelUp()
        {
            DDZUIMgr.Instance.OpenWindow<UIPrivilegePromote>();
        }

        private void OnPopPublicize()
        {
            DDZUIMgr.Instance.OpenWindow<UIPushonepicView>();
        }
        /// <summary>
        /// 充值领取X
        /// </summary>
        private void OnPopWndAd()
        {
            QDebug.Log("OnPopWndAd begin.");
            for (int i = 0; i < pushWindowResult.popwndList.Count; i++)
            {
                PushWindowItem activityWindowData = pushWindowResult.popwndList[i];
                if ((PUSHWND_POPWND_AD == activityWindowData.typeId) && (null != activityWindowData.list)
                    && activityWindowData.list.Count > 0)
                {
                    // Each PushADRewardItem is copied field by field (item id, picture,
                    // description, count) into a RewardItem for the reward popup.
                    List<RewardItem> rewardItemList = new List<RewardItem>();
                    for (int j = 0; j < activityWindowData.list.Count; j++)
                    {
                        PushADRewardItem item = activityWindowData.list[j];
                        RewardItem data = new RewardItem(item.itemId, item.pic, item.desc, item.count);
                        rewardItemList.Add(data);
                    }

                    UIRewardPopupsMgr.Instance.OpenWindowRewardLeadToAds(rewardItemList);
                }
            }
        }
        /// <summary>
        /// 打开公告活动
        /// </summary>
        private void OnPopWndBulletin()
        {
            if (!string.IsNullOrEmpty(currPopId))
            {
                UIBulletinActivityMgr.Instance.defaultTabId = currPopId;
                if (UIBulletinActivityMgr.Instance.actWxResult != null)
                {
                    DDZUIMgr.Instance.OpenWindow<UIBulletinActivityView>();
                }
                else
                {
                    UIBulletinActivityMgr.Instance.OpenWindow();
                }

                // Records an analytics event only when the selected activity's type is
                // ddz.act.wx.newfishLogin.
                if (UIBulletinActivityMgr.Instance.GetTypeIdByActId(UIBulletinActivityMgr.Instance.defaultTabId) == "ddz.act.wx.newfishLogin")
                {
                    GAManager.Instance.track("BuyuRewardLoginPopwnd");
                }
            }
            else
            {
                EventCenter.Instance.SendEvent(EventDefined.UIWindowClosed);
            }
        }
        private void OnPopWndSignIn()
        {
            UINewSignInMgr.Instance.OpenWindow(false);
        }

        private void OnPopWndNewSignIn()
        {
            UISignInForFreshMgr.Instance.OpenWindow();
        }

        private void OnPopWndTurnplate()
        {
            UITurnplateMgr.Instance.OpenWindow(false);
        }

        /// <summary>
        /// Hands off to a coroutine so the rebate view waits until ChargeRebateMgr allows a push,
        /// without blocking the queue code.
        /// </summary>
        private void OnPopWndChargeRebate()
        {
            CoroutineMgr.Instance.StartSomeCoroutine(ShowChargeRebateViewIfPossible());
        }

        /// <summary>
        /// Opens the Buyu hall activity only while the lobby shows the Buyu icon; otherwise it
        /// sends UIWindowClosed so the queue advances.
        /// </summary>
        private void OnPopWndBuyuAct()
        {
            if (LobbyMgr.Instance.showBuyuIcon)
            {
                DDZUIMgr.Instance.OpenWindow<UIBuyuHallActView>();
            }
            else
            {
                EventCenter.Instance.SendEvent(EventDefined.UIWindowClosed);
            }
        }

        /// <summary>
        /// Opens the version tip only when a configured AppVersion exists and CheckIsNewVersionFull
        /// returns true for the running Application.version against it; otherwise it sends
        /// UIWindowClosed to move the queue on.
        /// </summary>
        private void OnPopWndUpdate()
        {
            if (!string.IsNullOrEmpty(VerDataConfig.AppVersion) &&
                BuildUtils.CheckIsNewVersionFull(Application.version, VerDataConfig.AppVersion))
                DDZUIMgr.Instance.OpenWindow<UIVersionTipView>();
            else
            {
                EventCenter.Instance.SendEvent(EventDefined.UIWindowClosed);
            }
        }

        private void OnPopWelcomeRedBag()
        {
        }

        /// <summary>
        /// Sends the shop request first, then sets enterType, so the marker is in place after
        /// SendMsg returns.
        /// </summary>
        private void OnPopMysteryShop()
        {
            MysteryShopInfoMgr.Instance.SendMsg();
            MysteryShopInfoMgr.Instance.enterType = 2;//用作弹窗的进入标识
        }

        private void OnPopSevenDaySignIn()
        {
        }

        private void OnPopVipMain()
        {
        }

        private void OnPopAdTime()
        {
        }

        private void OnPopFirstCharge()
        {
            DDZUIMgr.Instance.OpenWindow<UIFirstChargeView>(null);
        }

        private void OnPopUIjiesuanGuide()
        {
            DDZUIMgr.Instance.OpenWindow<UIJiesuanGuide>(null);
        }

        private void OnPopGameGuideReward()
        {
            DDZUIMgr.Instance.OpenWindow<GameGuideReward>(null);
        }

        /// <summary>
        /// Opens the upgrade-table view and records the GameWinPopUpgrade event each time it runs.
        /// </summary>
        private void OnPopUIUpgradeTable()
        {
            DDZUIMgr.Instance.OpenWindow<UIUpgradeTableView>(null);
            GAManager.Instance.track("GameWinPopUpgrade");
        }

        /// <summary>
        /// Sends the one-gift info request; this callback opens no window itself.
        /// </summary>
        private void OnPopYiyuanGift()
        {
            UIOneGiftMgr.Instance.SendMsgOneGiftInfo();
        }

        private void OnPopFuhaoduobao()
        {
        }

        private void OnPopNewbiePhone()
        {
        }

        private void OnPopLeadToOtherGame()
        {
            DDZUIMgr.Instance.OpenWindow<UILeadToOtherGameTip>();
        }

        /// <summary>
        /// Leaves the current scene for the Buyu game, passing push_window as the entry source.
        /// </summary>
        private void OnGotoBuyuGame()
        {
            ScenesMgr.Instance.EnterBuyu("push_window");
        }

        /// <summary>
        /// Polls ChargeRebateMgr.canPush once per frame (yield return null). When the flag turns
        /// true, it is cleared before the view is shown, so one true value shows the view once, and
        /// the loop ends.
        /// </summary>
        private IEnumerator ShowChargeRebateViewIfPossible()
        {
            while (true)
            {
                if (ChargeRebateMgr.Instance.canPush)
                {
                    ChargeRebateMgr.Instance.canPush = false;
                    ChargeRebateMgr.Instance.ShowChargeRebateView();
                    break;
                }

                yield return null;
            }
        }

        void OpenBPRankReward()
        {
        }

        void OpenZhouYiGift()
        {
            DDZUIMgr.Instance.OpenWindow<ZhouYiGiftShopView>();
        }

        /// <summary>
        /// Shows nothing; it only sends UIWindowClosed, so a certification id at the queue head is
        /// dropped at once.
        /// </summary>
        void OpenCertificationPrompt()  //打开实名认证
        {
            EventCenter.Instance.SendEvent(EventDefined.UIWindowClosed);
        }

        private void OpenEndGameMatchAct()
        {
            DDZUIMgr.Instance.OpenWindow<UIEndGameMatchActView>();
        }

        /// <summary>
        /// Uses version_update_data captured from the reply's version-update item; the notice has a
        /// single confirm button and null callbacks.
        /// </summary>
        private void OpenVersionUpdateNotice()
        {
            UINoticeTip.Instance.ShowOneButtonTip("更新", version_update_data.text, "确定", null, null, true);
        }

        private void OnWenjuanStart()
        {
            DDZUIMgr.Instance.OpenWindow<UIWenjuanStartView>();
        }
        /// <summary>
        /// wxjbUse comes from the infinite-coin item of the last reply. When it is null, gift info
        /// is requested with type 0. A userState below 3 shows nothing and advances the queue;
        /// otherwise the use tip opens, except during a replay.
        /// </summary>
        private void OpenWXJB()
        {
            if (UIWXJBGiftMgr.Instance.wxjbUse != null)
            {
                if (UIWXJBGiftMgr.Instance.wxjbUse.userState < 3)
                {
                    EventCenter.Instance.SendEvent(EventDefined.UIWindowClosed);
                }
                else
                {
                    UIWXJBGiftMgr.Instance.wxjbTipType = 0;
                    if (!ReplayManager.Instance.isReplay) DDZUIMgr.Instance.OpenWindow<UIWXJBUseTipView>();
                }
            }
            else
            {
                UIWXJBGiftMgr.Instance.wxjbGiftType = 0;
                UIWXJBGiftMgr.Instance.SendMsgWXGiftViewInfo(0);
            }
        }

        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg(cmdName, PopWndHandler);
        }

        /// <summary>
        /// Receives every reply of the "dizhu" command but acts only on the five pop-window
        /// actions. An exception while parsing discards the stored reply and the queue, and stops
        /// listening for closes. It also sends UIAllWindowClosed so the pop-window phase still
        /// ends. A reply object that is not a LoginPopWndPackage raises such an exception.
        /// </summary>
        private void PopWndHandler(TMsgBody netpackage)
        {
            string actionName = netpackage.ActionName;
            if (AN_LOGIN_POP_WND == actionName || AN_BACK_HALL_POP_WND == actionName ||
                AN_STORE_POP_WND == actionName || AN_DDZ_SUBHALL_POP_WND == actionName ||
                AN_BACK_DDZ_SUBHALL_POP_WND == actionName)
            {
                try
                {
                    ParseMsgLoginPopWnd(netpackage);
                }
                catch (Exception e)
                {
                    pushWindowResult = null;
                    QDebug.LogError("Parse PopWndHandler + " + actionName + " error, err=" + e.Message);
                    toPushWindowList.Clear();
                    EventCenter.Instance.Unregister(EventDefined.UIWindowClosed, OnPushWindowClosed);
                    EventCenter.Instance.SendEvent(EventDefined.UIAllWindowClosed);
                }
            }
        }

        /// <summary>
        /// The login request carries no parameters; the other request kinds below send a
        /// DDZPushWindowActionVo holding playMode.
        /// </summary>
        private void SendMsgLoginPopWnd()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage(cmdName, AN_LOGIN_POP_WND));
        }

        /// <summary>
        /// The package is built with DDZPushWindowActionVo params, so the cast finds that object
        /// and playMode is filled before sending; an empty playMode is sent as is.
        /// </summary>
        private void SendMsgBackHallPopWnd(string playMode = "")
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DDZPushWindowActionVo>(cmdName, AN_BACK_HALL_POP_WND);
            (package.@params as DDZPushWindowActionVo).playMode = playMode;
            QMsgService.Instance.SendMsg(package);
        }

        private void SendStorePopWnd()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage(cmdName, AN_STORE_POP_WND));
        }

        private void SendDDZSubHallPopWnd(string playMode = "")
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DDZPushWindowActionVo>(cmdName, AN_DDZ_SUBHALL_POP_WND);
            (package.@params as DDZPushWindowActionVo).playMode = playMode;
            QMsgService.Instance.SendMsg(package);
        }

        private void SendBackDDZSubHallPopWnd(string playMode = "")
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DDZPushWindowActionVo>(cmdName, AN_BACK_DDZ_SUBHALL_POP_WND);
            (package.@params as DDZPushWindowActionVo).playMode = playMode;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Turns one reply into queue entries and starts showing them. The external flag is read
        /// and reset first. count keeps the queue length from before any clearing; a non-zero count
        /// during an external flow means a window is already on screen.
        /// </summary>
        private void ParseMsgLoginPopWnd(TMsgBody netpackage)
        {
            bool isFromExternal = isStartFromexternal;
            isStartFromexternal = false;
            
            var count = toPushWindowList.Count;
            if(!isFromExternal)
            {
                toPushWindowList.Clear();
                popwndonepicList.Clear();
            }
            
            // The reply is stored before the early returns below, so callbacks that read
            // pushWindowResult see it even when nothing gets queued.
            pushWindowResult = (netpackage.registerObj as LoginPopWndPackage).result;
            // Login页面存在的话 不弹出推送
            // 之后 有扩展需求在优化 此处应该通过监听登陆窗口回调打开推送弹窗
            if (DDZUIMgr.Instance.GetWindowActive<UILoginView>())
            {
                // Returning here leaves the already cleared queue empty and sends no
                // UIAllWindowClosed event.
                return;
            }

            // The same silent skip applies while the activity collection or amusement park view is
            // open.
            if (DDZUIMgr.Instance.GetWindowActive<UIActivityCollectionView>() || DDZUIMgr.Instance.GetWindowActive<UIAmusementParkView>())
            {
                return;
            }

            WindowInPushList(PUSHWND_NEWBIEPHONE);
            // A missing result or list is logged as a parse error and reported as all windows
            // closed.
            if (null == pushWindowResult || null == pushWindowResult.popwndList)
            {
                QDebug.LogError("push window login.popwnd parse error");
                EventCenter.Instance.SendEvent(EventDefined.UIAllWindowClosed);
                return;
            }

            // An empty list is not an error; it just ends the pop-window phase.
            if (pushWindowResult.popwndList.Count < 1)
            {
                EventCenter.Instance.SendEvent(EventDefined.UIAllWindowClosed);
                return;
            }
            // Each item adds at most one queue id, chosen by its type in the switch. After the
            // switch, items of certain types also store their data where their display code reads
            // it.
            for (int i = 0; i < pushWindowResult.popwndList.Count; i++)
            {
                GameCommon.ColorDebug("---------------" + pushWindowResult.popwndList[i].typeId);
                switch (pushWindowResult.popwndList[i].typeId)
                {
                    // Activity items are queued under extraInfo.actId, not the type id, and each
                    // new actId is bound to OnPopWndBulletin. Items without extraInfo or actId are
                    // dropped. Example: an item with actId "A1" queues "A1", and when it reaches
                    // the head OnPopWndBulletin runs with currPopId "A1".
                    case PUSHWND_ACTIVITYANDPROCLAIM:
                    case PUSHWND_ACTIVITY:
                        if (null == pushWindowResult.popwndList[i].extraInfo || string.IsNullOrEmpty(pushWindowResult.popwndList[i].extraInfo.actId))
                        {
                            break;
                        }

                        toPushWindowList.Add(pushWindowResult.popwndList[i].extraInfo.actId);
                        if (!pushWindowCallbackDic.ContainsKey(pushWindowResult.popwndList[i].extraInfo.actId))
                            pushWindowCallbackDic.Add(pushWindowResult.popwndList[i].extraInfo.actId, OnPopWndBulletin);
                        break;
                    // Common slap-face items are keyed by slapFaceId. The id is queued only while
                    // it is not yet a table key, and keys persist, so a slapFaceId already seen in
                    // this or an earlier reply is not queued again. The item itself is always
                    // appended to CommonPatFaceMgr's list.
                    case PUSHWND_COMMONPATFACE:
                        if (string.IsNullOrEmpty(pushWindowResult.popwndList[i].slapFaceId))
                        {
                            break;
                        }
                        if (!pushWindowCallbackDic.ContainsKey(pushWindowResult.popwndList[i].slapFaceId))
                        {
                            toPushWindowList.Add(pushWindowResult.popwndList[i].slapFaceId);
                            pushWindowCallbackDic.Add(pushWindowResult.popwndList[i].slapFaceId, OpenCommonPatFaceView);
                        }
                        CommonPatFaceMgr.Instance.popPatFaceWndList.Add(pushWindowResult.popwndList[i]);
                        break;
                    // The V2 variant queues the slapFaceId every time, even when it is already a
                    // key, and binds new ids to OpenCommonPatFaceViewV2; two items with the same
                    // id in one reply queue it twice.
                    case PUSHWND_COMMONPATFACE_V2://通用新
                        if (string.IsNullOrEmpty(pushWindowResult.popwndList[i].slapFaceId))
                        {
                            break;
                        }
                        if (!pushWindowCallbackDic.ContainsKey(pushWindowResult.popwndList[i].slapFaceId))
                        {
                            pushWindowCallbackDic.Add(pushWindowResult.popwndList[i].slapFaceId, OpenCommonPatFaceViewV2);
                        }
                        toPushWindowList.Add(pushWindowResult.popwndList[i].slapFaceId);
                        CommonPatFaceMgr.Instance.popPatFaceWndList.Add(pushWindowResult.popwndList[i]);
                        break;
                    // Blind box items reuse the common slap-face view and are queued under their
                    // type id. The client picture becomes the local picture, and the actions list
                    // is replaced by one action. That action takes its label from the item's
                    // button text and its target from which of the two boxes it is.
                    case PUSHWND_BLINDBOXSU://最强玩家开宝箱
                    case PUSHWND_BLINDBOXLE://斗地主高手开宝箱
                        toPushWindowList.Add(pushWindowResult.popwndList[i].typeId);
                        if (!pushWindowCallbackDic.ContainsKey(pushWindowResult.popwndList[i].typeId))
                            pushWindowCallbackDic.Add(pushWindowResult.popwndList[i].typeId, OpenCommonPatFaceView);
                        pushWindowResult.popwndList[i].picLocal = pushWindowResult.popwndList[i].clientPic;
                        pushWindowResult.popwndList[i].actions = new List<PatfaceAction>();
                        PatfaceAction action = new PatfaceAction();
                        action.name = pushWindowResult.popwndList[i].button;
                        if(pushWindowResult.popwndList[i].typeId == PUSHWND_BLINDBOXSU)
                        {
                            action.action = "goToEntity#blindBoxSupreme";
                        }
                        else
                        {
                            action.action = "goToEntity#blindBoxLegend";
                        }
                        pushWindowResult.popwndList[i].actions.Add(action);
                        CommonPatFaceMgr.Instance.popPatFaceWndList.Add(pushWindowResult.popwndList[i]);
                        break;
                    // The bundle play mode is kept for OpenBhdfGift; when a reply has several such
                    // items, the last one's mode is used.
                    case PUSHWND_BFDFGIFT:
                        toPushWindowList.Add(pushWindowResult.popwndList[i].typeId);
                        bhdfGiftMode = pushWindowResult.popwndList[i].bundlePlayMode;
                        break;
                    // Any other type is queued under its own type id; if the table has no callback
                    // for it, PushWindow logs it and moves on.
                    default:
                        toPushWindowList.Add(pushWindowResult.popwndList[i].typeId);
                        break;


                }

                // These type checks run for every item whatever the switch did, so the stored data
                // is set even for items the switch dropped.
                if (pushWindowResult.popwndList[i].typeId == PUSHWIN_VERSION_UPDATE)
                {
                    version_update_data = pushWindowResult.popwndList[i];
                }

                if (pushWindowResult.popwndList[i].typeId == PUSHWND_BUYU_ACT_BACKHALL)
                {
                    BuyuHallActMgr.Instance.buyuPopwndItem = pushWindowResult.popwndList[i];
                }

                if (pushWindowResult.popwndList[i].typeId == PUSHWIN_END_GAME_MATCH_ACT)
                {
                    EndGameMatchActMgr.Instance.EndGameItem = pushWindowResult.popwndList[i];
                }

                if (pushWindowResult.popwndList[i].typeId == PUSHWND_USERBACK_V3)
                {
                    UIUserBackNewActivityMgr.Instance.userBackPopItem = pushWindowResult.popwndList[i];
                }

                if (pushWindowResult.popwndList[i].typeId == PUSHWND_JINBIPENGZHANG)
                {
                    jinbipengzhangPushWindowData = pushWindowResult.popwndList[i];
                }

                // Publicize items are appended, so one reply with several leaves all of them in
                // popwndonepicList.
                if (pushWindowResult.popwndList[i].typeId == PUSHWND_PUBLICIZE)
                {
                    popwndonepicList.Add(pushWindowResult.popwndList[i]);
                }

                // The stored info may be null, and OpenWXJB then requests gift info instead of
                // showing the tip.
                if (pushWindowResult.popwndList[i].typeId == PUSHWND_INFINITECOIN)
                {
                    UIWXJBGiftMgr.Instance.wxjbUse = pushWindowResult.popwndList[i].userInfiniteCoinInfo != null ? pushWindowResult.popwndList[i].userInfiniteCoinInfo : null; ;
                }

                if (pushWindowResult.popwndList[i].typeId == PUSHWIN_QINGMING_HALL)
                {
                    CarnivalMgr.Instance.HallPopWndBgImageUrl = pushWindowResult.popwndList[i].carnivalPic;
                    CarnivalMgr.Instance.HallPopWndCloseImageUrl = pushWindowResult.popwndList[i].crossPic;
                }
                
                // Battle pass data is split: the variant stays here for OpenUIBattlePassPatFace,
                // and the resource id goes to DoushenMgr.
                if (pushWindowResult.popwndList[i].typeId == PUSHWND_BATTLEPASS)
                {
                    battlePassType = pushWindowResult.popwndList[i].battlePassType;
                    DoushenMgr.Instance.resourceId = pushWindowResult.popwndList[i].resourceId;
                }

                if (pushWindowResult.popwndList[i].typeId == PUSHWND_LUCKYHUNT)
                {
                    UILuckyHuntMgr.Instance.activityUrl = pushWindowResult.popwndList[i].pic;
                }

                if (pushWindowResult.popwndList[i].typeId == PUSHWND_ROLE_RETURN)
                {
                    CommonPatFaceMgr.Instance.rewardList = pushWindowResult.popwndList[i].rewardList;
                }            
            }
            // Unregistering before registering keeps a single subscription, so one close event
            // never advances the queue twice.
            EventCenter.Instance.Unregister(EventDefined.UIWindowClosed, OnPushWindowClosed);
            EventCenter.Instance.Register(EventDefined.UIWindowClosed, OnPushWindowClosed);
            // 从外部回调弹窗如果已经有界面在操作则不走队列子项推送
            if (!isFromExternal || count <= 0)
            {
                // Starts the queue unless an external window was already queued before this reply.
                // In that case the head is on screen, and its close event carries the chain into
                // the new entries. Example: external item queued (count 1), reply adds two ids;
                // nothing starts here, and closing the external window shows the first of the two.
                PushWindow(false);
            }
        }

        /// <summary>
        /// Runs on every UIWindowClosed while subscribed, whichever window closed, and treats it as
        /// the close of the queue head. RemoveAt(0) throws on an empty queue. The catch then
        /// unsubscribes, announces all closed, leaves manual mode and clears the queue.
        /// </summary>
        private void OnPushWindowClosed()
        {
            try
            {
                toPushWindowList.RemoveAt(0);

                // The last window has closed: announce the end, stop listening and leave manual
                // mode.
                if (toPushWindowList.Count == 0)
                {
                    EventCenter.Instance.SendEvent(EventDefined.UIAllWindowClosed);
                    EventCenter.Instance.Unregister(EventDefined.UIWindowClosed, OnPushWindowClosed);
                    isManuallyOpen = false;
                }
                else
                {
                    // PushWindow and this method call each other: an unregistered head makes
                    // PushWindow call back here, so n such ids in a row nest n call pairs before a
                    // showable window or the end is reached.
                    PushWindow();
                }
            }
            catch (Exception e)
            {
                EventCenter.Instance.Unregister(EventDefined.UIWindowClosed, OnPushWindowClosed);
                EventCenter.Instance.SendEvent(EventDefined.UIAllWindowClosed);
                isManuallyOpen = false;
                toPushWindowList.Clear();
                QDebug.Log("PushWindowMgr.OnWindowClosed error occur, err=" + e.Message);
            }
        }


        /// <summary>
        /// Shows the queue head; isFromExternal only decides whether the last-open timestamp is
        /// saved.
        /// </summary>
        private void PushWindow(bool isFromExternal = false)
        {
            // During a table game the queue is dropped, and UIAllWindowClosed sent, unless the
            // push was started through StartPushWindow.
            if (TableManager.Instance.IsInTableGame() && !isManuallyOpen)
            {
                ClearPushList();
                return;
            }

            // While Login's isShowJinbipengzhangPushAnim flag is set, this returns with the queue
            // and the close subscription left untouched.
            if (Singleton<Login>.Instance.isShowJinbipengzhangPushAnim)
            {
                return;
            }

            // An empty queue ends the phase the same way the last close in OnPushWindowClosed
            // does.
            if (toPushWindowList.Count <= 0)
            {
                EventCenter.Instance.Unregister(EventDefined.UIWindowClosed, OnPushWindowClosed);
                EventCenter.Instance.SendEvent(EventDefined.UIAllWindowClosed);
                isManuallyOpen = false;
                return;
            }

            // A missing or null callback is handled as if its window had opened and closed:
            // OnPushWindowClosed removes it and continues with the next id.
            if (!pushWindowCallbackDic.ContainsKey(toPushWindowList[0]) || null == pushWindowCallbackDic[toPushWindowList[0]])
            {
                QDebug.Log("UIRewradPopupsView.PushWindow unregister window callback, typeId=" + toPushWindowList[0]);
                OnPushWindowClosed();
                return;
            }

            // 从外部打开的弹窗，不是队列中的弹窗，所以不需要保存数据.
            if (!isFromExternal)
                SaveLocalDataMgr.SetLastOpenPushPopWnd();

            // 需要在打开界面之前更新当前弹窗id
            currPopId = toPushWindowList[0];

            // The queue advances only on the next UIWindowClosed, so the callback has to lead to a
            // window that later closes, or send that event itself.
            pushWindowCallbackDic[currPopId]();
        }

        /// <summary>
        /// 注册弹窗回调
        /// </summary>
        /// <param name="typeId"></param>
        /// <param name="callback"></param>
        public void RegisterPushWindowCallback(string typeId, PushWindowCallback callback)
        {
            foreach (var data in pushWindowCallbackDic)
            {
                if (typeId == data.Key && callback == data.Value)
                {
                    QDebug.Log("In PushWindowMgr: typeId has been registered, typeId=" + typeId + ", callback=" + callback);
                    return;
                }
            }

            pushWindowCallbackDic.Add(typeId, callback);
        }
        /// <summary>
        /// 根据typeid打开弹窗
        /// </summary>
        /// <param name="typeId"></param>
        public void PopOneWindowByTypeId(string typeId)
        {
            QDebug.Log("PopOneWindowByTypeId " + typeId);
            if (pushWindowCallbackDic.ContainsKey(typeId))
            {
                pushWindowCallbackDic[typeId]();
            }
            else
            {
                QDebug.LogError("PopOneWindowByTypeId error. can  not find typeid = " + typeId + " 对应方法");
            }
        }
        /// <summary>
        /// 判断界面是否在推送队列中
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public bool WindowInPushList(string typeId)
        {
            if (toPushWindowList.Count == 0)
                return false;
            for (int i = 0; i < toPushWindowList.Count; i++)
            {
                if (typeId == toPushWindowList[i])
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Drops every queued id, stops listening for closes and announces all closed;
        /// isManuallyOpen keeps its value.
        /// </summary>
        public void ClearPushList()
        {
            toPushWindowList.Clear();
            EventCenter.Instance.Unregister(EventDefined.UIWindowClosed, OnPushWindowClosed);
            EventCenter.Instance.SendEvent(EventDefined.UIAllWindowClosed);
        }

        /// <summary>
        /// 登陆后打开弹窗
        /// </summary>
        private void OpenWindow()
        {
            if (!firstOpen)
            {
                EventCenter.Instance.SendEvent(EventDefined.UIAllWindowClosed);

                return;
            }
            else
            {
                firstOpen = false;
                SendMsgLoginPopWnd();
            }
        }
        /// <summary>
        /// 进入大厅后打开弹窗
        /// </summary>
        private void OpenWindowBackHall(string playMode = "")
        {
            QDebug.Log("OpenWindowBackHall popwndSeconds =  " + HallInfo.Instance.popwndSeconds.ToString());
            long curTimeStamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            long lastTimeStamp = SaveLocalDataMgr.GetLastOpenPushPopWnd();
            QDebug.Log("OpenWindowBackHall popwndSeconds =  " + HallInfo.Instance.popwndSeconds.ToString() + "&&&" + curTimeStamp.ToString() + "&&&&" + lastTimeStamp.ToString() + "&&&&&" + (curTimeStamp - lastTimeStamp).ToString());
            if (curTimeStamp - lastTimeStamp > HallInfo.Instance.popwndSeconds)
            {
                SendMsgBackHallPopWnd(playMode);
            }
            
        }
        /// <summary>
        /// 进入商店后打开弹窗
        /// </summary>
        private void OpenWindowComeInStore()
        {
            long curTimeStamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            long lastTimeStamp = SaveLocalDataMgr.GetLastOpenPushPopWnd();
            if (curTimeStamp - lastTimeStamp > HallInfo.Instance.popwndSeconds)
            {
                SendStorePopWnd();
            }

        }

        /// <summary>
        /// 从牌桌回到子大厅后打开弹窗
        /// </summary>
        private void OpenWindowDeskToSubHall(string playMode = "")
        {
            long curTimeStamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            long lastTimeStamp = SaveLocalDataMgr.GetLastOpenPushPopWnd();
            if (curTimeStamp - lastTimeStamp > HallInfo.Instance.popwndSeconds)
            {
                SendBackDDZSubHallPopWnd(playMode);
            }
        }

        /// <summary>
        /// Same throttle, for entering the sub-hall.
        /// </summary>
        private void OpenWindowSubHall(string playMode = "")
        {
            long curTimeStamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            long lastTimeStamp = SaveLocalDataMgr.GetLastOpenPushPopWnd();
            if (curTimeStamp - lastTimeStamp > HallInfo.Instance.popwndSeconds)
            {
                SendDDZSubHallPopWnd(playMode);
            }
        }

        /// <summary>
        /// 此接口需要商城，登陆，进入大厅配合调用
        /// </summary>
        /// <param name="windowTag"></param>
        public void RequestPopWndList(PushOnSpecilWinows windowTag, string playMode = "")
        {
            if(!isStartFromexternal)
            {
                ClearPushList();
            }

            QDebug.Log("RequestPopWndList windowTag " + windowTag.ToString());
            switch (windowTag)
            {
                case PushOnSpecilWinows.PSW_LOGIN_TO_HALL:  //登陆后进入大厅
                    OpenWindow();
                    break;
                case PushOnSpecilWinows.PSW_BACK_TO_HALL:   //返回大厅
                    OpenWindowBackHall(playMode);
                    break;
                case PushOnSpecilWinows.PSW_DDZ_SUB_HALL:   //进入斗地主子大厅
                    OpenWindowSubHall(playMode);
                    break;
                case PushOnSpecilWinows.PSW_DESK_BACK_SUB_HALL: //从牌桌回到子大厅
                    OpenWindowDeskToSubHall(playMode);
                    break;
                case PushOnSpecilWinows.PSW_STORE:  //如果去商店需要调用此命令
                    OpenWindowComeInStore();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 手动打开推送
        /// </summary>
        public void StartPushWindow()
        {
            isManuallyOpen = true;
            EventCenter.Instance.Unregister(EventDefined.UIWindowClosed, OnPushWindowClosed);
            EventCenter.Instance.Register(EventDefined.UIWindowClosed, OnPushWindowClosed);
            PushWindow();
        }

        void OpenQingmingHallMain()
        {
            DDZUIMgr.Instance.OpenWindow<UICommonActivityMainPopView>();
        }
        private void OpenYifengou()
        {
            DDZUIMgr.Instance.OpenWindow<UIOnePurchaseView>();
        }
        void OpenLuckyBundle()
        {
            WelfareMgr.Instance.SendMsgLuckyBundle();
        }

        /// <summary>
        /// Only the dou_shen_ling variant opens a window; any other value, null included, reaches
        /// the default branch and opens nothing.
        /// </summary>
        void OpenUIBattlePassPatFace()
        {
            switch (battlePassType)
            {
                case "dou_shen_ling":
                    DDZUIMgr.Instance.OpenWindow<UIDoushenStart>();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Marks the return-start view as opened from the hall before opening it.
        /// </summary>
        void OpenDoushenCollectPatFace()
        {
            UIDoushenReturnMgr.Instance.doushenReturnStart_from = "hall";
            DDZUIMgr.Instance.OpenWindow<UIDoushenReturnStart>();
        }

        public void OpenChipChallenge()
        {
            DDZUIMgr.Instance.OpenWindow<CoinGoActivity>();
        }

        /// <summary>
        /// 打开子大厅活动
        /// </summary>
        public void OpenZhahongyanRoom()
        {
            PushWindowItem item = pushWindowResult.popwndList.Find(data => data.typeId == PUSHWND_GOTOSUBHALL);
            if(item != null)
            {
                subHallPic = item.pic;
                subHallModeId = item.modeId;
                subHallPlayMode = item.playDesc;
                DDZUIMgr.Instance.OpenWindow<SubHallActivity>();
            }
            
        }

        /// <summary>
        /// Filled by OpenZhahongyanRoom from the reply item; they keep their previous values when
        /// no item is found.
        /// </summary>
        public string subHallPic;
        public int subHallModeId;
        public string subHallPlayMode;

        public void OpenSignin()
        {
            UICheckInMgr.Instance.SendMsgGetInfo();
        }

        /// <summary>
        /// Sends the request and records the lingzuan_btn event with sub-types card1 and pop.
        /// </summary>
        public void OpenLingZuanGou()
        {
            LingZuanGouMgr.Instance.SendLingZuanGouMsg();
            string[] cusSecondType = new string[] { "card1", "pop" };
            GAManager.Instance.track(GAManager.EventType.game, "lingzuan_btn", cusSecondType);
        }

        public void OpenYueKa()
        {
            YueKaMgr.Instance.SendYueKaMsg();
        }

        public void OpenPlayModeChallenge()
        {
            PlayModeChallengeMgr.Instance.SendBaseReq();
        }

        /// <summary>
        /// Shared by common slap-face ids and blind box ids; their item data was appended to
        /// CommonPatFaceMgr's list during parsing.
        /// </summary>
        public void OpenCommonPatFaceView()
        {
            CommonPatFaceMgr.Instance.OpenPatFaceView();
        }

        public void OpenCommonPatFaceViewV2()
        {
            CommonPatFaceMgr.Instance.OpenPatFaceViewV2();
        }

        public void OpenLuckyHuntView()
        {
            DDZUIMgr.Instance.OpenWindow<UILuckyHuntActivity>();
        }

        /// <summary>
        /// Requests the user-back icon info and records a click event tagged back_pop; no window is
        /// opened here.
        /// </summary>
        public void OpenUserBackView()
        {
            UIUserBackActivityMgr.Instance.SendMsgUserBackIconInfo();
            UIUserBackActivityMgr.Instance.WinClickGA("back_pop", "");
        }
        /// <summary>
        /// userBackPopItem comes from the V3 item of the last reply. When its reward list is null
        /// or empty, this requests the icon info and a red-point refresh instead of opening the
        /// pop.
        /// </summary>
        public void OpenUserBackNewView()
        {
            if(UIUserBackNewActivityMgr.Instance.userBackPopItem.rewardList == null || UIUserBackNewActivityMgr.Instance.userBackPopItem.rewardList.Count == 0)
            {
                UIUserBackNewActivityMgr.Instance.SendMsgUserBackIconInfo();
                RedPointMgr.Instance.SendOneRedPoint("goBackBundleV3");
            }
            else
            {
                DDZUIMgr.Instance.OpenWindow<UIUserBackPop>();
                UIUserBackNewActivityMgr.Instance.WinClickGA("back_pop", "");
            }
        }

        public void OpenTreasureBowlView()
        {
            DDZUIMgr.Instance.OpenWindow<UITreasureBowl>();
        }
        
        public void OpenDualDanSprintView()
        {
            DDZUIMgr.Instance.OpenWindow<DualDanSprintActivityView>();
        }
        public void OpenJinBiPengZhangView()
        {
            DDZUIMgr.Instance.OpenWindow<JinBiPengZhangActivityView>();
        }

        public void OpenRoleReturnView()
        {
            DDZUIMgr.Instance.OpenWindow<UICompensationView>();
        }

        public void OpenNewcomerGuideAct()
        {
            NewcomerGuideActMgr.Instance.OpenView();
        }

        public void OpenAmusementPark()
        {
            AmusementParkMgr.Instance.OpenView();
        }

        public void OpenRecommendedGift()
        {
            GiftRecommendMgr.Instance.PopRecommendGift();
        }

        /// <summary>
        /// Sends the sign-in request and records the exposure event with sub-types card1 and
        /// patFaceWindow.
        /// </summary>
        public void OpenDaldalinSignIn()
        {
            DaldalinSignInMgr.Instance.SendBaseReq();
            string[] cusSecondType = new string[] { "card1", "patFaceWindow" };
            GAManager.Instance.track(GAManager.EventType.game, "Chenzeqiandao_BAOGUANG", cusSecondType);
        }

        /// <summary>
        /// Passes the stored play mode and then resets it, so a second call without a new reply
        /// sends an empty mode.
        /// </summary>
        public void OpenBhdfGift()
        {
            UIBhdfGiftMgr.Instance.SendMsgBhdfGiftInfo(bhdfGiftMode);
            bhdfGiftMode = "";
        }
        /// <summary>
        /// Builds a slap-face item here instead of taking it from reply data. Its one action points
        /// to the wishSavingsBook entity, and the item goes to the V2 view.
        /// </summary>
        private void OpenWishSaving()
        {
            PushWindowItem faceWindowData = new PushWindowItem()
            {
                slapFaceId = "wishSavingsBook",
                actions = new List<PatfaceAction> () { new PatfaceAction { action = "goToEntity#wishSavingsBook", name = "去许愿" } }
            };
            CommonPatFaceMgr.Instance.OpenPatFaceViewV2(faceWindowData);
        }
        /// <summary>
        /// Appends an id to the queue. Only when it is the sole entry does it start at once: the
        /// timestamp save is skipped, and isStartFromexternal is set so a following request and
        /// parse append rather than replace. Otherwise the id waits until the windows ahead of it
        /// close. This method does not subscribe the close listener itself.
        /// </summary>
        public void PushWindowFromExternal(String type)
        {
            toPushWindowList.Add(type);
            if(toPushWindowList.Count <= 1)
            {
                isStartFromexternal = true;
                PushWindow(true);
            }
        }
    }
}
