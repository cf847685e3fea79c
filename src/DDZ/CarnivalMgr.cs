/*
 * Keeps the client-side state of the carnival event and exchanges it with the server over the
 * "dizhu" message channel. Each Send...Req method builds a request by action name. The single
 * handler registered in Init receives the reply with the same name, stores its result in a
 * property, reorders task lists for display and raises an EventCenter event so views can refresh.
 * A code of -1 on most replies closes the activity window and asks again for the overall carnival
 * info, while failed box opens and exchanges only show the server's error text. The class also
 * builds reward views from a prefab it loads once, and answers red-dot and entry-source questions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DDZ.UI;
using QFramework;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Tab keys. The same strings are sent as the argument of OnRefreshCarnivalContentUI and are
    /// the values IsTabRed switches on.
    /// </summary>
    public class CarnivalType
    {
        public const string SignIn = "signin";
        public const string Challenge = "challenge_gift";
        public const string Gift = "special_package";
        public const string DailyBox = "daily_treasure";
        public const string Exchange = "exchange";
    }
    
    /// <summary>
    /// Entry-source values that GaEnterType is compared against; IsFromQingming treats the last
    /// three as one group.
    /// </summary>
    public class CarnivalEnterType
    {
        public const string Hall = "hall";
        public const string Activity = "activity";
        
        //清明
        public const string Hall_Qingming_Icon = "hall_qingming_icon";
        public const string Qingming_Activity = "activity_qingming";
        public const string Qingming_Pop = "hall_pop_qingming";
    }
    
    public class CarnivalMgr : MonoSingleton<CarnivalMgr>
    {
        public static string ClickIcon = "ddz_carnival_lobby_click";
        public static string ClickQingmingIcon = "ddz_qingming_lobby_click";

        /// <summary>
        /// Latest server results, each replaced as a whole when its reply arrives. They stay null
        /// until that first reply, so anything reading them depends on the matching request having
        /// completed.
        /// </summary>
        public CarnivalSignInInfo SignInInfo { get; set; }
        public CarnivalChallengeInfo ChallengeInfo { get; set; }
        public CarnivalGiftInfo GiftInfo { get; set; }
        public CarnivalInfoResult Info { get; set; }
        public CarnivalRedInfo RedInfo { get; set; }

        public CarnivalDailyBoxResult dailyBoxResult { get; set; }
        public CarnivalDailyBoxOpenResult dailyBoxOpenResult { get; set; }
        
        public CarnivalExchangeResult exchangeResult { get; set; }
        public CarnivalExchangeRewardResult exchangeRewardResult { get; set; }

        /// <summary>
        /// Entry context for analytics; GaEnterType also decides the result of IsFromQingming.
        /// </summary>
        public string GaEnterType { get; set; }
        public string GaGiftId { get; set; }
        public string GaGiftPrice { get; set; }

        public string HallPopWndBgImageUrl { get; set; }
        public string HallPopWndCloseImageUrl { get; set; }

        /// <summary>
        /// The listener is registered when the singleton initialises, so replies are handled for
        /// the life of the manager.
        /// </summary>
        protected override void Init() {
            base.Init();
            RegisterListener();
        }

        private void RegisterListener() {
            QMsgService.Instance.RegisterMsg("dizhu", MsgHandler);
        }

        /// <summary>
        /// Dispatches every "dizhu" message by ActionName, and any action not listed here is
        /// ignored. Each case casts registerObj to the package type fixed for that action.
        /// </summary>
        private void MsgHandler(TMsgBody netpackage) {
            switch (netpackage.ActionName) {
                case "carnival_info":
                    Info = ((CarnivalInfoPackage)netpackage.registerObj).result;
                    EventCenter.Instance.SendEvent(EventId.OnReceiveCarnvalInfoMsg);
                    break;
                case "carnival_red_point_state":
                    RedInfo = ((CarnivalRedInfoPackage)netpackage.registerObj).result;
                    EventCenter.Instance.SendEvent(EventId.OnRefreshCarnvalTabRedUI);
                    break;
                case "carnival_signin_info":
                    SignInInfo = ((CarnivalSignInInfoPackage)netpackage.registerObj).result;
                    // A code of -1 ends the flow here, so the list is not sorted and no refresh
                    // event is sent.
                    if (SignInInfo.code == -1)
                    {
                        CarnivalFinish();
                        break;
                    }
                    // Sorts sign-in tasks by state rank: state 1 first, then 0, then 2, then any
                    // other state. For states [0, 2, 1, 5] the keys are [1, 2, 0, MaxValue],
                    // giving [1, 0, 2, 5]. OrderBy is stable, so tasks with equal state keep the
                    // server's order.
                    var orderArr = new[] { 1, 0, 2 };
                    SignInInfo.signinTasks = SignInInfo.signinTasks.OrderBy(e => {
                        var index = Array.IndexOf(orderArr, e.state);
                        return index != -1 ? index : int.MaxValue;
                    }).ToList();
                    // Supreme tasks use a different rank: 0, 2, 1, 3, then any other state. For
                    // example, states [3, 1, 0] get keys [3, 2, 0] and sort to [0, 1, 3].
                    int[] supremeOrderArr = { 0, 2, 1, 3 };
                    SignInInfo.supremeTasks = SignInInfo.supremeTasks.OrderBy(e => {
                        var index = Array.IndexOf(supremeOrderArr, e.state);
                        return index != -1 ? index : int.MaxValue;
                    }).ToList();
                    EventCenter.Instance.SendEvent(EventId.OnRefreshCarnivalContentUI, CarnivalType.SignIn);
                    break;
                case "carnival_signin_reward":
                    var claimResult = ((CarnivalSignInClaimPackage)netpackage.registerObj).result;
                    if (claimResult.code == -1)
                    {
                        CarnivalFinish();
                        break;
                    }
                    // After a successful claim, the sign-in list and the tab red points are both
                    // requested again, so the task and the dot update when those replies arrive.
                    // The reward popup opens at once.
                    SendSignInInfoReq();
                    SendTabRedInfoReq();
                    ShowReward(claimResult.rewards);
                    break;
                case "carnival_special_package_info":
                    GiftInfo = ((CarnivalGiftInfoPackage)netpackage.registerObj).result;
                    if (GiftInfo.code == -1)
                    {
                        CarnivalFinish();
                        break;
                    }
                    EventCenter.Instance.SendEvent(EventId.OnRefreshCarnivalContentUI, CarnivalType.Gift);
                    break;
                case "carnival_challenge_gift_info":
                    ChallengeInfo = ((CarnivalChallengeInfoPackage)netpackage.registerObj).result;
                    if (ChallengeInfo.code == -1)
                    {
                        CarnivalFinish();
                        break;
                    }
                    // Challenge tasks are sorted by rewardState, using the same 1, 0, 2 rank as
                    // the sign-in tasks.
                    var orderArr2 = new[] { 1, 0, 2 };
                    ChallengeInfo.challengeTaskInfos = ChallengeInfo.challengeTaskInfos.OrderBy(e => {
                        var index = Array.IndexOf(orderArr2, e.rewardState);
                        return index != -1 ? index : int.MaxValue;
                    }).ToList();
                    EventCenter.Instance.SendEvent(EventId.OnRefreshCarnivalContentUI, CarnivalType.Challenge);
                    break;
                case "carnival_challenge_gift_reward":
                    var challengeRewardResult = ((CarnivalChallengeClaimPackage)netpackage.registerObj).result;
                    if (challengeRewardResult.code == -1)
                    {
                        CarnivalFinish();
                        break;
                    }
                    // This works the same as the sign-in claim: it refreshes the challenge list
                    // and the red points, then shows the rewards.
                    SendChallengeInfoReq();
                    SendTabRedInfoReq();
                    ShowReward(challengeRewardResult.rewards);
                    break;
                case "carnival_daily_treasure_info":
                    dailyBoxResult = ((CarnivalDailyBoxPackage)netpackage.registerObj).result;
                    if (dailyBoxResult.code == -1)
                    {
                        CarnivalFinish();
                        break;
                    }
                    EventCenter.Instance.SendEvent(EventId.OnRefreshDailyBoxContentUI);
                    break;
                case "carnival_daily_treasure_open":
                    // A failed open only shows the server's error and leaves the window open. This
                    // differs from the -1 handling of info replies.
                    dailyBoxOpenResult = ((CarnivalDailyBoxOpenPackage)netpackage.registerObj).result;
                    if (dailyBoxOpenResult.code == -1)
                    {
                        GameCommon.ShowTips(dailyBoxOpenResult.errInfo);
                        break;
                    }

                    // Only the remaining count is merged into the cached box info. This requires
                    // that a daily_treasure_info reply has already set dailyBoxResult.
                    dailyBoxResult.haveCount = dailyBoxOpenResult.haveCount;
                    EventCenter.Instance.SendEvent(EventId.OnRefreshDailyBoxOpenAnimUI);
                    break;
                case "carnival_exchange_info":
                    exchangeResult = ((CarnivalExchangePackage)netpackage.registerObj).result;
                    if (exchangeResult.code == -1) {
                        CarnivalFinish();
                        break;
                    }
                    EventCenter.Instance.SendEvent(EventId.OnCarnivalExchangeInfoResp);
                    break;
                case "carnival_exchange_reward":
                    var rewardResult = ((CarnivalExchangeRewardPackage)netpackage.registerObj).result;
                    if (rewardResult.code == -1) {
                        GameCommon.ShowTips(rewardResult.errInfo);
                        break;
                    }
                    // Shows the rewards, then requests the exchange info again so the exchange
                    // list reflects the completed exchange.
                    ShowReward(rewardResult.rewards);
                    SendExchangeReq();
                    break;
            }
        }

        /// <summary>
        /// Closes the common activity window if it is open, then asks again for the overall info.
        /// That reply raises OnReceiveCarnvalInfoMsg, so listeners can rebuild from the new state.
        /// </summary>
        private void CarnivalFinish()
        {
            if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UICommonActivityView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICommonActivityView>();
            }
            SendInfoReq();
        }

        /// <summary>
        /// The request methods only send. Results arrive later, asynchronously, in MsgHandler under
        /// the same action name.
        /// </summary>
        public void SendInfoReq() {
            var package = QMessageTools.GetBaseSendPackage("dizhu", "carnival_info");
            QMsgService.Instance.SendMsg(package);
        }
        
        public void SendSignInInfoReq() {
            var package = QMessageTools.GetBaseSendPackage("dizhu", "carnival_signin_info");
            QMsgService.Instance.SendMsg(package);
        }
        
        /// <summary>
        /// taskType and taskId are written into the typed params object that
        /// GetBaseSendPackage&lt;T&gt; attaches to the package.
        /// </summary>
        public void SendSignClaimReq(string taskType, string taskId) {
            var package = QMessageTools.GetBaseSendPackage<DizhuCarnivalSignInClaimVo>("dizhu", "carnival_signin_reward");
            var vo = (DizhuCarnivalSignInClaimVo)package.@params;
            vo.taskType = taskType;
            vo.taskId = taskId;
            QMsgService.Instance.SendMsg(package);
        }
        
        public void SendGiftInfoReq() {
            var package = QMessageTools.GetBaseSendPackage("dizhu", "carnival_special_package_info");
            QMsgService.Instance.SendMsg(package);
        }
        
        public void SendChallengeInfoReq() {
            var package = QMessageTools.GetBaseSendPackage("dizhu", "carnival_challenge_gift_info");
            QMsgService.Instance.SendMsg(package);
        }

        public void SendChallengeClaimReq(string taskType, string taskId) {
            var package = QMessageTools.GetBaseSendPackage<DizhuCarnivalChallengeClaimVo>("dizhu", "carnival_challenge_gift_reward");
            var vo = (DizhuCarnivalChallengeClaimVo)package.@params;
            vo.taskType = taskType;
            vo.taskId = taskId;
            QMsgService.Instance.SendMsg(package);
        }
        
        public void SendTabRedInfoReq() {
            var package = QMessageTools.GetBaseSendPackage("dizhu", "carnival_red_point_state");
            QMsgService.Instance.SendMsg(package);
        }
        
        public void SendDailyBoxInfoReq() {
            var package = QMessageTools.GetBaseSendPackage("dizhu", "carnival_daily_treasure_info");
            QMsgService.Instance.SendMsg(package);
        }
        
        /// <summary>
        /// openCount is sent as given; the reply updates dailyBoxResult.haveCount.
        /// </summary>
        public void SendDailyBoxOpenReq(int openCount) {
            var package = QMessageTools.GetBaseSendPackage<DizhuCarnivalDailyBoxOpenVo>("dizhu", "carnival_daily_treasure_open");
            var vo = (DizhuCarnivalDailyBoxOpenVo)package.@params;
            vo.openCount = openCount;
            QMsgService.Instance.SendMsg(package);
        }

        public void SendExchangeReq() {
            var package = QMessageTools.GetBaseSendPackage("dizhu", "carnival_exchange_info");
            QMsgService.Instance.SendMsg(package);
        }
        
        public void SendExchangeRewardReq(string exchangeId) {
            var package = QMessageTools.GetBaseSendPackage<DizhuCarnivalExchangeRewardVo>("dizhu", "carnival_exchange_reward");
            var vo = (DizhuCarnivalExchangeRewardVo)package.@params;
            vo.exchangeId = exchangeId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Converts server rewards into popup items. pic_yuan is used as the image when it is
        /// non-empty, and pic otherwise. An empty list still opens the popup, with no items.
        /// </summary>
        public void ShowReward(List<CarnivalReward> rewards) {
            var items = new List<RewardItem>();
            for (int i = 0; i < rewards.Count; i++)
            {
                var item = rewards[i];
                if (string.IsNullOrEmpty(item.pic_yuan))
                {
                    items.Add(new RewardItem(item.itemId, item.pic, item.desc, item.count));
                }
                else
                {
                    items.Add(new RewardItem(item.itemId, item.pic_yuan, item.desc, item.count));
                }
            }
            UIRewardPopupsMgr.Instance.OpenWindowNormal(items);
        }

        /// <summary>
        /// Any non-zero flag counts as red. Other types, such as DailyBox and Exchange, always
        /// return false. RedInfo must already be set; HasRed checks this before it calls.
        /// </summary>
        public bool IsTabRed(string type) {
            switch (type) {
                case CarnivalType.SignIn:
                    return RedInfo.tabRedPointState.signin != 0;
                case CarnivalType.Challenge:
                    return RedInfo.tabRedPointState.challenge_gift != 0;
                case CarnivalType.Gift:
                    return RedInfo.tabRedPointState.special_package != 0;
            }
            return false;
        }

        /// <summary>
        /// The reward prefab is cached after the first load and reused by every later
        /// CreateRewardItem call.
        /// </summary>
        private GameObject CarnivalReward { get; set; }
        /// <summary>
        /// 嘉年华通用奖励创建方法
        /// </summary>
        public void CreateRewardItem(List<CarnivalReward> rewards, Transform parent, Color? color = null) {
            // On the first call the prefab loads asynchronously, so items appear only in the load
            // callback. Once it is cached, later calls build the items synchronously.
            if (CarnivalReward == null)
            {
                LoadReward((o) =>
                {
                    CarnivalReward = o;
                    CreateReward(rewards, parent, color);
                });
            }
            else
            {
                CreateReward(rewards, parent, color);
            }
        }

        private void CreateReward(List<CarnivalReward> rewards, Transform parent, Color? color = null)
        {
            // The parent may have been destroyed while the prefab was loading. Unity's overloaded
            // null check on Transform also catches that case.
            if (parent == null) return;
            // Existing children are cleared before rebuilding. Destroy is deferred to the end of
            // the frame, so childCount does not shrink during the loop and every index stays
            // valid.
            if (parent.childCount != 0) {
                for (int i = 0; i < parent.childCount; i++) {
                    GameObject.Destroy(parent.GetChild(i).gameObject);
                }
            }
            foreach (var item in rewards) {
                var instance = GameObject.Instantiate(CarnivalReward, parent);
                // A UICarnivalReward component is added to each instance at runtime, then given
                // its reward and the optional tint.
                var reward = instance.AddComponent<UICarnivalReward>();
                reward.Init(item, color);
            }
        }

        /// <summary>
        /// Loads the prefab from a fixed path and casts the loaded object to GameObject for the
        /// callback.
        /// </summary>
        private void LoadReward(Action<GameObject> callBack)
        {
            var url = "UI/Prefabs/View/carnival/carnival_reward.prefab";
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(url, typeof(GameObject), (obj) =>{ callBack((GameObject)obj); });
        }

        /// <summary>
        /// The rule text is passed in the window's open callback. The type check skips SetShow if
        /// the view is of another type.
        /// </summary>
        public void ShowRule(string ruleStr)
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICarnivalRuleView>(view =>
            {
                var rule = view as UICarnivalRuleView;
                if (rule != null)
                {
                    rule.SetShow(ruleStr);
                }
            });
        }

        /// <summary>
        /// The lobby red dot is true if the sign-in, challenge or gift tab is red. It is false
        /// until a red-point reply has arrived.
        /// </summary>
        public bool HasRed()
        {
            if (RedInfo == null)
                return false;
            return IsTabRed(CarnivalType.SignIn) || IsTabRed(CarnivalType.Challenge) || IsTabRed(CarnivalType.Gift);
        }

        /// <summary>
        /// Returns "supreme" only when isActivate is non-zero and at least one supreme task has
        /// state 2; otherwise it returns "normal". For example, isActivate 1 with states [0, 1]
        /// gives "normal".
        /// </summary>
        public string GetSignInShowType() {
            if (SignInInfo.isActivate == 0)
                return "normal";
            foreach (var item in SignInInfo.supremeTasks) {
                if (item.state == 2)
                    return "supreme";
            }
            return "normal";
        }

        /// <summary>
        /// True when the entry source is any of the three Qingming entry values. A null or hall
        /// entry gives false.
        /// </summary>
        public bool IsFromQingming()
        {
            if (GaEnterType == CarnivalEnterType.Qingming_Pop || GaEnterType == CarnivalEnterType.Qingming_Activity || GaEnterType == CarnivalEnterType.Hall_Qingming_Icon)
                return true;
            return false;
        }
    }
}
