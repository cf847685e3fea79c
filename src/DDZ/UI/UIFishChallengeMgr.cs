/*
 * Drives a fishing-challenge screen by exchanging action-named packages with a server over the
 * "dizhu" message channel and by watching "bag" updates for item counts. The public SendMsg
 * methods each build a package for one action and send it. Replies come back through MsgHandle,
 * which switches on the action name, pulls the typed result out of the package and either shows a
 * tip, updates an open window or opens a new one. The enter reply is stored in enterInfo and gates
 * every state reply that goes through HandleView. Fish display data is a fixed table built once in
 * InitData and read through GetFishCount and GetFishData.
 */
using QFramework;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ.UI
{
    /// <summary>
    /// Single scene-wide instance; Init registers both message handlers before filling the fish
    /// table, and OnDestroy unregisters the same two handler delegates so no callbacks reach a
    /// destroyed object.
    /// </summary>
    public class UIFishChallengeMgr : MonoSingleton<UIFishChallengeMgr>
    {
        /// <summary>
        /// Action names shared by sending and receiving: ENTER through TICKETSTORE are matched in
        /// MsgHandle, while ENTER, FISHBOOK, FISHBOOKRWD, HOOKSTORE, TICKETSTORE and the START to
        /// GIVEUP group are used by the send methods.
        /// </summary>
        public const string FISH_CHALLENGE_ENTER = "FCEnter";
        public const string FISH_CHALLENGE_IDLE = "FCStateIdle";
        public const string FISH_CHALLENGE_FISHING = "FCStateFishing";
        public const string FISH_CHALLENGE_FISHWIN = "FCStateWin";
        public const string FISH_CHALLENGE_FISHLOSE = "FCStateLose";
        public const string FISH_CHALLENGE_FISHERROR = "FCErrorMsg";
        public const string FISH_CHALLENGE_FISHERWD = "FCRecvRwdPartly";
        public const string FISH_CHALLENGE_FISHBOOK = "FCFishBook";
        public const string FISH_CHALLENGE_FISHBOOKRWD = "FCFishBookReward";

        public const string FISH_CHALLENGE_FISHHOOKSTORE = "FCHookStore";
        public const string FISH_CHALLENGE_FISHTICKETSTORE = "FCReviveTicketStore";

        /// <summary>
        /// Actions below are only sent, never matched in MsgHandle; their results arrive under the
        /// state names above.
        /// </summary>
        public const string FISH_CHALLENGE_START = "FCActStartFishing";
        public const string FISH_CHALLENGE_CASTROB = "FCActCastingRob";
        public const string FISH_CHALLENGE_GOON = "FCActGoOn";
        public const string FISH_CHALLENGE_STOP = "FCActStop";
        public const string FISH_CHALLENGE_REVIVE = "FCActRevive";
        public const string FISH_CHALLENGE_GIVEUP = "FCActGiveUp";

        /// <summary>
        /// Last enter reply; HandleView does nothing while this is null, so no state reply reaches
        /// the view before an enter reply has been received.
        /// </summary>
        public FishChallengeEnterResult enterInfo;
        /// <summary>
        /// Result handed over when HandleView has to open the challenge window instead of updating
        /// it.
        /// </summary>
        public FishChallengeResultBase openPageInfo;
        /// <summary>
        /// Set from a fish book reply just before the book window is opened.
        /// </summary>
        public FishChallengeBookResult bookInfo;

        /// <summary>
        /// Latest ticket store reply, kept for the ticket purchase window.
        /// </summary>
        public FishChallengeTicketStoreResult buyTicketProductInfo;
        /// <summary>
        /// Shortfall computed by SendMsgFishTicketStore, never negative.
        /// </summary>
        public int fishTicketStoreGap = 0;

        /// <summary>
        /// Keyed by fish id string; each entry's Id matches its key.
        /// </summary>
        public Dictionary<string, FishData> fishDatas;

        protected override void Init()
        {
            RegisterMsgHandler();
            InitData();
        }

        protected override void OnDestroy()
        {
            UnRegisterMsgHandler();

            // Only these three replies are cleared; buyTicketProductInfo, fishTicketStoreGap and
            // fishDatas keep their values.
            enterInfo = null;
            openPageInfo = null;
            bookInfo = null;
        }

        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", MsgHandle);
            QMsgService.Instance.RegisterMsg("bag", BagUpdateMsgRspHandler);
        }

        private void UnRegisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", MsgHandle);
            QMsgService.Instance.UnregisterMsg("bag", BagUpdateMsgRspHandler);
        }

        private void InitData()
        {
            // The null check makes a second call a no-op, which matters because Dictionary.Add
            // throws on a key that is already present.
            if (fishDatas == null)
            {
                // Ten entries, ids "1001" to "1010", with Star running from 1 to 5 and StarName
                // holding the matching numeral text.
                fishDatas = new Dictionary<string, FishData>();
                fishDatas.Add("1001", new FishData() { Id = "1001", Name = "小金", Star=1, StarName="一", Res = "icon_xiaojin.png", ResSmall = "icon_tujian_xiaojin.png" });
                fishDatas.Add("1002", new FishData() { Id = "1002", Name = "锦绣 ", Star = 1, StarName = "一", Res = "icon_jinxiu.png", ResSmall = "icon_tujian_jinxiu.png" });
                fishDatas.Add("1003", new FishData() { Id = "1003", Name = "翠花", Star = 1, StarName = "一", Res = "icon_cuihua.png", ResSmall = "icon_tujian_cuihua.png" });
                fishDatas.Add("1004", new FishData() { Id = "1004", Name = "元宝", Star = 1, StarName = "一", Res = "icon_yuanbao.png", ResSmall = "icon_tujian_yuanbao.png" });
                fishDatas.Add("1005", new FishData() { Id = "1005", Name = "富贵", Star = 2, StarName = "二", Res = "icon_fugui.png", ResSmall = "icon_tujian_fugui.png" });
                fishDatas.Add("1006", new FishData() { Id = "1006", Name = "王炸", Star = 2, StarName = "二", Res = "icon_wangzha.png", ResSmall = "icon_tujian_wangzha.png" });
                fishDatas.Add("1007", new FishData() { Id = "1007", Name = "墨玉", Star = 3, StarName = "三", Res = "icon_moyu.png", ResSmall = "icon_tujian_moyu.png" });
                fishDatas.Add("1008", new FishData() { Id = "1008", Name = "烈焰", Star = 3, StarName = "三", Res = "icon_lieyan.png", ResSmall = "icon_tujian_lieyan.png" });
                fishDatas.Add("1009", new FishData() { Id = "1009", Name = "大吉彩虹", Star = 4, StarName = "四", Res = "icon_dajicaihong.png", ResSmall = "icon_tujian_dajicaihong.png" });
                fishDatas.Add("1010", new FishData() { Id = "1010", Name = "大七星", Star = 5, StarName = "五", Res = "icon_daqixing.png", ResSmall = "icon_tujian_daqixing.png" });

            }
        }

        /// <summary>
        /// Replies with a null registerObj or one of an unexpected type yield a null result through
        /// the as-cast and ?. access; each branch then either skips the work or passes null on to
        /// HandleView, which ignores it.
        /// </summary>
        private void MsgHandle(TMsgBody netPackage)
        {
            switch (netPackage.ActionName)
            {
                case FISH_CHALLENGE_ENTER:
                    // Stored before HandleView runs, so the enter reply itself passes the
                    // enterInfo gate when it carries a result.
                    enterInfo = (netPackage.registerObj as FishChallengeEnterPackage)?.result;
                    HandleView(enterInfo);
                    break;
                case FISH_CHALLENGE_IDLE:
                    FishChallengeIdleResult stateIdleInfo = (netPackage.registerObj as FishChallengeIdlePackage)?.result;
                    HandleView(stateIdleInfo);
                    break;
                case FISH_CHALLENGE_FISHING:
                    FishChallengeFishingResult stateFishingInfo = (netPackage.registerObj as FishChallengeFishingPackage)?.result;
                    HandleView(stateFishingInfo);
                    break;
                case FISH_CHALLENGE_FISHWIN:
                    FishChallengeWinResult stateWinInfo = (netPackage.registerObj as FishChallengeWinPackage)?.result;
                    HandleView(stateWinInfo);
                    break;
                case FISH_CHALLENGE_FISHLOSE:
                    FishChallengeLoseResult stateLoseInfo = (netPackage.registerObj as FishChallengeLosePackage)?.result;
                    HandleView(stateLoseInfo);
                    break;
                case FISH_CHALLENGE_FISHERROR:
                    FishChallengeErrorResult stateErrorInfo = (netPackage.registerObj as FishChallengeErrorPackage)?.result;
                    // Errors skip HandleView, so they are shown even when enterInfo is null or the
                    // challenge has ended.
                    if (stateErrorInfo != null && !string.IsNullOrEmpty(stateErrorInfo.errMsg))
                    {
                        GameCommon.ShowTips(stateErrorInfo.errMsg);
                    }
                    break;
                case FISH_CHALLENGE_FISHERWD:
                    FishChallengeRwdResult rewardInfo = (netPackage.registerObj as FishChallengeRwdPackage)?.result;
                    // The reward is only shown in an existing challenge window; with no window the
                    // reply is dropped.
                    if (rewardInfo != null)
                    {
                        UIFishChallengeView uiView = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIFishChallengeView>();
                        if (uiView != null)
                        {
                            uiView.ShowReward(rewardInfo.reward);
                        }
                    }
                    break;
                case FISH_CHALLENGE_FISHBOOK:
                    FishChallengeBookResult bookResult = (netPackage.registerObj as FishChallengeBookPackage)?.result;
                    if (bookResult != null)
                    {
                        // Stored first so the book data is already in place when UIFishAllView is
                        // opened.
                        bookInfo = bookResult;
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFishAllView>();
                    }
                    break;
                case FISH_CHALLENGE_FISHBOOKRWD:
                    // Book rewards share the reward result type with FCRecvRwdPartly, but also
                    // clear the hook red point and switch an open book window to its received
                    // state; each window is handled independently, so either may be absent.
                    FishChallengeRwdResult bookRewardInfo = (netPackage.registerObj as FishChallengeRwdPackage)?.result;
                    if (bookRewardInfo != null)
                    {
                        UIFishChallengeView uiView = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIFishChallengeView>();
                        if (uiView != null)
                        {
                            uiView.ShowReward(bookRewardInfo.reward);
                            uiView.HideFishHookRedPoint();
                        }
                        UIFishAllView uiFishAllView = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIFishAllView>();
                        if(uiFishAllView != null)
                        {
                            uiFishAllView.ChangeToReceivedState();
                        }
                    }
                    break;

                // A null result means no purchase window is opened; OpenShopView checks for null
                // again on its own.
                case FISH_CHALLENGE_FISHHOOKSTORE:
                    FishChallengeHookStoreResult storeInfo = (netPackage.registerObj as FishChallengeHookStorePackage)?.result;

                    if (storeInfo != null)
                    {
                        OpenShopView(storeInfo);
                    }
                    break;
                case FISH_CHALLENGE_FISHTICKETSTORE:
                    FishChallengeTicketStoreResult ticketStoreInfo = (netPackage.registerObj as FishChallengeTicketStorePackage)?.result;

                    if (ticketStoreInfo != null)
                    {
                        buyTicketProductInfo = ticketStoreInfo;
                        OpenShopView2();
                    }
                    break;
            }
        }

        /// <summary>
        /// Only "update" actions are read; the listed item ids are matched by value and their
        /// counts passed to the challenge window when it exists.
        /// </summary>
        protected void BagUpdateMsgRspHandler(TMsgBody netpackage)
        {
            if (netpackage.ActionName == "update")
            {
                BagUpdateResult result = (netpackage.registerObj as BagUpdatePackage).result;
                if (result.normal_list != null)
                {
                    // Counts matched items, not distinct ids, so the scan stops after the third
                    // match of any of the three ids. For example, a list holding 19460, 19460 and
                    // 19461 stops after the 19461 entry, and a later 19476 is not read.
                    int handleCnt = 0;
                    for (int i = 0; i < result.normal_list.Count; i++)
                    {
                        BagItem bagItem = result.normal_list[i];
                        if (bagItem.id == 19460)
                        {
                            UIFishChallengeView uiView = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIFishChallengeView>();
                            if (uiView != null)
                            {
                                // Bag counts are cast from their stored type to int for the view.
                                uiView.UpdateFishHookNum((int)bagItem.num);
                            }
                            handleCnt++;
                            if (handleCnt >= 3) return;
                        }
                        else if (bagItem.id == 19461)
                        {
                            UIFishChallengeView uiView = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIFishChallengeView>();
                            if (uiView != null)
                            {
                                uiView.UpdateFishTichetNum((int)bagItem.num);
                            }
                            handleCnt++;
                            if (handleCnt >= 3) return;
                        }
                        else if (bagItem.id == 19476)
                        {
                            UIFishChallengeView uiView = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIFishChallengeView>();
                            if (uiView != null)
                            {
                                uiView.UpdateRustedFishHookNum((int)bagItem.num);
                            }
                            handleCnt++;
                            // Break and the returns above have the same effect, since nothing
                            // follows the loop.
                            if (handleCnt >= 3) break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Order of checks: no enter reply means silent return; an enter reply with leftSeconds
        /// below 2 (for example 1 or 0) shows the ended tip and stops; a null data stops silently;
        /// otherwise the data goes to the window.
        /// </summary>
        private void HandleView(FishChallengeResultBase data)
        {
            // enterInfo is read, not data, so a newer state reply cannot reopen a challenge whose
            // stored enter reply says it is over, until a new enter reply replaces it.
            if (enterInfo == null) return;
            if (enterInfo.leftSeconds < 2)
            {
                GameCommon.ShowTips("已结束！");
                return;
            }
            if (data!=null)
            {
                // An inactive window is opened with the data stored first in openPageInfo, so the
                // data is set before OpenWindow runs; an active one gets the data pushed straight
                // in through SetView.
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIFishChallengeView>())
                {
                    openPageInfo = data;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFishChallengeView>();
                }
                else
                {
                    UIFishChallengeView uiFishingView = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIFishChallengeView>();
                    // The window can report as active yet return no view; in that case the update
                    // is skipped.
                    if (uiFishingView!=null)
                    {
                        uiFishingView.SetView(data);
                    }
                }
            }
        }

        private void MsgBuyProductHandle(TMsgBody netPackage)
        {
            ProdDeliveryVo prodDeliveryResult = (netPackage.registerObj as ProdDeliveryPackage)?.result;

        }

        /// <summary>
        /// Each sender builds a fresh package for its action on the "dizhu" channel; the reply is
        /// handled later in MsgHandle, not returned here.
        /// </summary>
        public void SendMsgEnterInfo()
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage("dizhu", FISH_CHALLENGE_ENTER);
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendMsgStartInfo(int mode)
        {
            // The generic overload supplies a typed params object, cast back here so the mode can
            // be written before sending.
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<FishChallengeStartFishSendPackage>("dizhu", FISH_CHALLENGE_START);
            (sendPackage.@params as FishChallengeStartFishSendPackage).mode = mode;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendMsgCastRobInfo()
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage("dizhu", FISH_CHALLENGE_CASTROB);
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendMsgGoOnInfo()
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage("dizhu", FISH_CHALLENGE_GOON);
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendMsgStopInfo()
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage("dizhu", FISH_CHALLENGE_STOP);
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendMsgReviveInfo()
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage("dizhu", FISH_CHALLENGE_REVIVE);
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendMsgGiveInfo()
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage("dizhu", FISH_CHALLENGE_GIVEUP);
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendMsgFishBook()
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage("dizhu", FISH_CHALLENGE_FISHBOOK);
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// The reply comes back under FCFishBookReward and is handled in the book reward case of
        /// MsgHandle.
        /// </summary>
        public void SendMsgRvBookRd(int bookId)
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<FishChallengeBookRdSendPackage>("dizhu", FISH_CHALLENGE_FISHBOOKRWD);
            (sendPackage.@params as FishChallengeBookRdSendPackage).bookId = bookId;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// hookType defaults to 1 when the caller gives none.
        /// </summary>
        public void SendMsgHookStore(int hookType = 1)
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<FishChallengeHookStoreSendPackage>("dizhu", FISH_CHALLENGE_FISHHOOKSTORE);
            (sendPackage.@params as FishChallengeHookStoreSendPackage).hookType = hookType;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendMsgFishTicketStore(int nowNum, int needNum, int mode = 0)
        {
            // Stores the shortfall before sending so it is set when the store reply arrives; for
            // example nowNum 3 and needNum 5 give 2, while nowNum 6 and needNum 5 give 0 rather
            // than -1.
            fishTicketStoreGap = Mathf.Max(0, needNum - nowNum);
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<FishChallengeTicketStoreSendPackage>("dizhu", FISH_CHALLENGE_FISHTICKETSTORE);
            (sendPackage.@params as FishChallengeTicketStoreSendPackage).mode = mode;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// Opens the purchase window with a starting quantity of 1 and the product from the store
        /// reply; a null store reply opens nothing.
        /// </summary>
        public void OpenShopView(FishChallengeHookStoreResult storeInfo)
        {
            if (storeInfo != null)
            {
                UIFestivalZPBuyViewData uiZPBuyViewData = new UIFestivalZPBuyViewData();
                uiZPBuyViewData.initialVal = 1;
                uiZPBuyViewData.product = storeInfo.product;

                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFishChallengeBuy>(null, uiZPBuyViewData);
            }
        }

        /// <summary>
        /// Reuses an existing ticket window by refreshing it, and opens one only when none is
        /// found, so repeated store replies do not open a second window.
        /// </summary>
        public void OpenShopView2()
        {
            UIFishChallengeBuyTicketView uiTicket = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIFishChallengeBuyTicketView>();
            if (uiTicket == null)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFishChallengeBuyTicketView>();
            }
            else
            {
                uiTicket.RefreshUI();
            }
        }

        /// <summary>
        /// Counts the table built in InitData, giving 10; fishDatas must already be built, which
        /// Init does.
        /// </summary>
        public int GetFishCount()
        {
            return fishDatas.Count;
        }

        /// <summary>
        /// Returns null for any id not in the table, so callers must check the result; the id has
        /// to match the key text exactly, such as "1005".
        /// </summary>
        public FishData GetFishData(string fishId)
        {
            if (fishDatas.ContainsKey(fishId))
            {
                return fishDatas[fishId];
            }
            else
            {
                return null;
            }
        }
    }
}
