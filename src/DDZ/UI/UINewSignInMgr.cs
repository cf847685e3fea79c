/*
 * Runs the daily sign-in flow over the "dizhu" channel: SignInMsgHandler dispatches info, sign-in
 * and reward-claim responses, and each is kept in a public field for the view to read. An info
 * response stores signInDailyInfo, updates the red point and, unless forceClose is set, raises the
 * popup event when forceOpen is set or the base reward is not yet taken. The view then sends
 * sign-in and claim requests. A claim response moves rewardState to 2 for base or 3 for extra,
 * merges the returned reward into the list and shows it; BaseRewardGet reads these ordered state
 * values as thresholds.
 */
using System;
using QFramework;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI {
    public class SignInDailyRewardItem
    {
        public int count;
        public int weight;
        public int index;
        public int isGet;
        public string itemId;
        public string desc;
        public string pic;
        public string showPic;
        public string type;
    }

    /// <summary>
    /// rewardState here is compared against the manager's state values, from 0 for the initial
    /// state up to 3 for extra taken.
    /// </summary>
    public class SignInDailyInfo
    {
        public int totalDays;
        public int rewardState;
        public int timestamp;
        public int highMulti;
        public int isLucky;
        public int luckyLeftDays;
        public List<SignInDailyRewardItem> rewards;
    }

    public class SignInDailyInfoData
    {
        public SignInDailyInfo signinDailyInfo;
    }

    public class SignInDailySignInInfo
    {
        public int rewardState;
        public string errmsg;
        public SignInDailyRewardItem signinDailyInfo;
    }

    public class SignInDaysInfo
    {
        public int totalDays;
        public int luckyLeftDays;
    }

    /// <summary>
    /// rewardType decides the new state in ParseSignInDailyGetReward, and reward.index picks which
    /// list entry UpdateSignInInfo replaces.
    /// </summary>
    public class SignInDailyGainRewardResult
    {
        public int rewardState;
        public int isHigh;
        public int rewardIndex;
        public string rewardType;
        public string errmsg;
        public SignInDailyRewardItem reward;
        public SignInDaysInfo signinDays;
    }

    public class UINewSignInMgr
    {
        private const string cmdName = "dizhu";
        private const string AN_SIGN_IN_DAILY_INFO = "signin_daily_info";
        private const string AN_SIGN_IN_DAILY_SIGN_IN = "signin_daily_signin";
        private const string AN_SIGN_IN_DAILY_GAIN_REWARD = "signin_daily_gainReward";

        public const string AT_MULTI_BASE_REWARD = "adsForMultiBaseReward";
        public const string AT_EXTRA_REWARD = "adsForExtraReward";
        public const string AT_MULTI_EXTRA_REWARD = "adsForMultiExtraReward";

        private static UINewSignInMgr instance;

        public static UINewSignInMgr Instance
        {
            get
            {
                // Created on first access; the private constructor leaves this property as the
                // only way to get an instance.
                return instance ?? (instance = new UINewSignInMgr());
            }
        }

        private bool _inited;

        // 今天是否已签到
        public bool todayChecked = false;

        // 后端服务是否出错
        public bool errOccur = false;
        // rewardState 初始值
        public int rewardStateInit = 0;
        // 没有签到
        public int rewardStateBase_Check = 1;
        // 已签到
        public int rewardStateBase_Get = 2;
        // 已领取超额
        public int rewardStateExtra_Get = 3;
        // 超额是否已领取
        public int extraRewardStatus = 0;

        // 界面强制不拉取服务器数据
        public bool forceClose = false;

        /// <summary>
        /// When true, the info response raises the popup even after the base reward is taken.
        /// OpenWindow sets it.
        /// </summary>
        public bool forceOpen = false;

        // 签到信息
        public SignInDailyInfo signInDailyInfo;

        // 签到结果
        public SignInDailySignInInfo signInDailySignInResult;

        public SignInDailyGainRewardResult signInDailyGainRewardResult;

        public SignInDailyInfoData signInDailyInfoData;

        private UINewSignInMgr() { }

        public void Init()
        {
            // InitVars runs only on the first call, so later Init calls do not reset todayChecked
            // or errOccur.
            if (_inited)
            {
                return;
            }
            _inited = true;
            InitVars();
            RegisterMsgHandler();
        }

        private void InitVars()
        {
            this.todayChecked = false;
            this.errOccur = false;
        }

        private void RegisterMsgHandler()
        {
            // Unregistering first keeps a single subscription. The channel is shared with
            // UISignInForFreshMgr, whose actions fall to the default case below.
            QMsgService.Instance.UnregisterMsg(cmdName, SignInMsgHandler);
            QMsgService.Instance.RegisterMsg(cmdName, SignInMsgHandler);
        }

        private void SignInMsgHandler(TMsgBody netpackage)
        {
            var actionName = netpackage.ActionName;
            switch (actionName)
            {
                case AN_SIGN_IN_DAILY_INFO:
                    ParseSignInDailyInfo(netpackage);
                    break;
                case AN_SIGN_IN_DAILY_SIGN_IN:
                    ParseSignInDailySignIn(netpackage);
                    break;
                case AN_SIGN_IN_DAILY_GAIN_REWARD:
                    ParseSignInDailyGetReward(netpackage);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 发送新手签到信息请求
        /// </summary>
        public void SendMsgSignInDailyInfo()
        {
            BaseNetSendPackage netpackage = QMessageTools.GetBaseSendPackage(cmdName, AN_SIGN_IN_DAILY_INFO);
            QMsgService.Instance.SendMsg(netpackage);
        }

        /// <summary>
        /// 发送签到请求
        /// </summary>
        public void SendMsgSignInDailySignIn()
        {
            BaseNetSendPackage netpackage = QMessageTools.GetBaseSendPackage(cmdName, AN_SIGN_IN_DAILY_SIGN_IN);
            QMsgService.Instance.SendMsg(netpackage);
        }

        /// <summary>
        /// 发送领取签到奖励请求
        /// </summary>
        public void SendMsgSignInDailyGetReward(string rewardType, int isHigh, int rewardIndex)
        {
            // Any nonzero value becomes 1, so 5 and -1 are both sent as 1.
            if (isHigh != 0)
            {
                isHigh = 1;
            }
            // The generic overload builds params as SignindailygainRewardActionVo, which is then
            // cast back and filled before sending.
            BaseNetSendPackage netpackage = QMessageTools.GetBaseSendPackage<SignindailygainRewardActionVo>(cmdName, AN_SIGN_IN_DAILY_GAIN_REWARD);
            SignindailygainRewardActionVo actionVo = netpackage.@params as SignindailygainRewardActionVo;
            actionVo.isHigh = isHigh;
            actionVo.rewardIndex = rewardIndex;
            actionVo.rewardType = rewardType;
            QMsgService.Instance.SendMsg(netpackage);
        }

        private void ParseSignInDailyInfo(TMsgBody netpackage)
        {
            // Reset on every info response, so a successful parse clears an earlier error.
            this.errOccur = false;
            try
            {
                // 解析消息
                var parser = netpackage.registerObj as SignInDailyInfoPackage;
                // The red point receives the raw rewardState; on failure the catch passes -1
                // instead.
                this.signInDailyInfoData = parser.result;
                this.signInDailyInfo = this.signInDailyInfoData.signinDailyInfo;
                // 更新签到的红点
                MonoSingleton<RedPointMgr>.Instance.UpdateDailySigninRedPointData(this.signInDailyInfo.rewardState);

                // 界面强制不拉取服务器数据
                if (forceClose)
                {
                    // Status-only requests stop here after the red point update, so GetSignState
                    // never opens the window.
                    return;
                }

                // A rewardState below 2 (0 initial or 1 not signed) raises the popup. For example,
                // 1 opens it, while 2 or 3 open it only with forceOpen.
                if (this.forceOpen || this.rewardStateBase_Get > this.signInDailyInfo.rewardState)
                {
                    // 数数埋点
                    MonoSingleton<EvmeTia.GAManager>.Instance.track("newSignInWindowPopedUp");
                    // 弹窗
                    EventCenter.Instance.SendEvent(UIEventId.OPEN_NEW_SIGN_IN_WINDOW);
                }
            }
            catch (Exception ex)
            {
                // Clearing signInDailyInfo makes GetRewardIndex return -1 until a new info
                // response arrives.
                this.signInDailyInfo = null;
                this.errOccur = true;
                MonoSingleton<RedPointMgr>.Instance.UpdateDailySigninRedPointData(-1);
                QDebug.Log(CATEGORY.NONE, "error occur in ParseSignInDailyInfo: " + ex.Message);
                QDebug.LogError(ex.ToString());
            }
        }

        private void ParseSignInDailySignIn(TMsgBody netpackage)
        {
            try
            {
                // 解析消息
                var parser = netpackage.registerObj as SignInDailyPackage;
                this.signInDailySignInResult = parser.result;

                // A non-null errmsg is shown as the tip and ends the flow. Otherwise the reward
                // view opens and reads signInDailySignInResult.
                if (this.signInDailySignInResult.errmsg != null)
                {
                    GameCommon.ShowTips(this.signInDailySignInResult.errmsg);
                    CloseWindow();
                    return;
                }

                EventCenter.Instance.SendEvent(UIEventId.OPEN_NEW_SIGN_IN_WINDOW_REWARD_VIEW);
            }
            catch (Exception ex)
            {
                this.errOccur = true;
                this.signInDailySignInResult = null;
                GameCommon.ShowTips("领取奖励发生错误，请稍后重试");
                CloseWindow();
                QDebug.Log(CATEGORY.NONE, "error occur in ParseSignInDailySignIn: " + ex.Message);
            }
        }

        private void ParseSignInDailyGetReward(TMsgBody netpackage)
        {
            try
            {
                // 解析消息
                var parser = netpackage.registerObj as SignInDailyRewardPackage;
                this.signInDailyGainRewardResult = parser.result;
                // On a server error the reward popup and the window are both closed, and
                // rewardState is left unchanged.
                if (this.signInDailyGainRewardResult.errmsg != null)
                {
                    GameCommon.ShowTips(this.signInDailyGainRewardResult.errmsg);
                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                    CloseWindow();
                    return;
                }

                // 埋点奖励类型
                int reward = 0;
                // 领取的是基础奖励
                if ("base" == this.signInDailyGainRewardResult.rewardType)
                {
                    reward = 1;
                    this.signInDailyInfo.rewardState = this.rewardStateBase_Get;
                }
                // 领取的是超额奖励
                else
                {
                    reward = 0;
                    this.signInDailyInfo.rewardState = this.rewardStateExtra_Get;
                }
                
                // UpdateSignInInfo runs before ShowReward and the refresh event, so listeners see
                // the new totals and the merged reward entry.
                UpdateSignInInfo();
                ShowReward();

                // 刷新界面
                EventCenter.Instance.SendEvent(UIEventId.REFRESH_SIGNIN_GET_REWARD_VIEW, reward);
                // 更新签到的红点
                MonoSingleton<RedPointMgr>.Instance.UpdateDailySigninRedPointData(this.signInDailyInfo.rewardState);
            }
            catch (Exception ex)
            {
                this.errOccur = true;
                // This clears the sign-in result rather than the claim result, so the next
                // GetRewardIndex falls back to the info list.
                this.signInDailySignInResult = null;
                GameCommon.ShowTips("领取奖励发生错误，请稍后重试");
                UIRewardPopupsMgr.Instance.CloseWindowNormal();
                QDebug.Log(CATEGORY.NONE, "error occur in ParseSignInDailySignIn: " + ex.Message);
            }
        }

        private void ShowReward()
        {
            if (this.signInDailyGainRewardResult == null)
            {
                return;
            }

            // A single claim (isHigh 0) only shows a tip. A multiplied claim opens the popup using
            // showPic rather than pic.
            if (this.signInDailyGainRewardResult.isHigh == 0) {
                GameCommon.ShowTips("您已获得单倍奖励");
                return;
            }
            
            List<RewardItem> ls = new List<RewardItem>();
            string itemId = this.signInDailyGainRewardResult.reward.itemId;
            string pic = this.signInDailyGainRewardResult.reward.showPic;
            string desc = this.signInDailyGainRewardResult.reward.desc;
            int count = this.signInDailyGainRewardResult.reward.count;

            ls.Add(new RewardItem(itemId, pic, desc, count, 0));
            UIRewardPopupsMgr.Instance.OpenWindowNormal(ls, null, "确定"); // 还是为了用原来的代码，这样返回后无需调用界面刷新 （领取结果统一放在界面刷新中）
        }

        private void CloseRewardPopWindow()
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
        }

        private void UpdateSignInInfo()
        {
            // When signinDays is absent, the stored day counts stay unchanged.
            if (this.signInDailyGainRewardResult.signinDays != null)
            {
                this.signInDailyInfo.totalDays = this.signInDailyGainRewardResult.signinDays.totalDays;
                this.signInDailyInfo.luckyLeftDays = this.signInDailyGainRewardResult.signinDays.luckyLeftDays;
            }
            for (int i = 0; i < this.signInDailyInfo.rewards.Count; i++)
            {
                // Every entry whose index matches the returned reward is replaced by the returned
                // object; if none matches, the list is unchanged.
                if (this.signInDailyInfo.rewards[i].index == this.signInDailyGainRewardResult.reward.index)
                {
                    this.signInDailyInfo.rewards[i] = this.signInDailyGainRewardResult.reward;
                }
            }
        }

        public void GetNormalBaseReward()
        {
            string type = "base";
            // isHigh 0 requests the single base reward; GetMultiBaseReward sends 1 for the
            // multiplied one.
            int multi = 0;
            int index = GetRewardIndex();
            GetBaseReward(type, multi, index);
        }

        public void GetMultiBaseReward()
        {
            string type = "base";
            int multi = 1;
            int index = GetRewardIndex();
            GetBaseReward(type, multi, index);
        }

        private int GetRewardIndex()
        {
            // The index comes first from the sign-in response's item, then from the first "base"
            // entry in the info list. For example, with no sign-in result and entries [extra, base
            // with index 2], the index is 2. With no base entry, -1 is sent as it is.
            if (this.signInDailySignInResult != null && this.signInDailySignInResult.signinDailyInfo != null)
            {
                return this.signInDailySignInResult.signinDailyInfo.index;
            }
            else 
            {
                return GetRewardIndexForSignDailyInfoIndex();
            }
        }

        private int GetRewardIndexForSignDailyInfoIndex()
        {
            if (this.signInDailyInfo != null && null != this.signInDailyInfo.rewards)
            {
                for (int i = 0; i < this.signInDailyInfo.rewards.Count; i++)
                {
                    if ("base" == this.signInDailyInfo.rewards[i].type)
                    {
                        return this.signInDailyInfo.rewards[i].index;
                    }
                }
            }
            return -1;
        }

        private void GetBaseReward(string rewardType, int isHigh, int rewardIndex)
        {
            // The popup is closed right after sending, without waiting for the claim response.
            SendMsgSignInDailyGetReward(rewardType, isHigh, rewardIndex);
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
        }

        public void PlayMultiBaseRewardAds()
        {
            MonoSingleton<EvmeTia.GAManager>.Instance.track("NormalSignInToExtraMultipleReceived");
            PlayAds(AT_MULTI_BASE_REWARD);
        }

        public void GetExtraReward(int isHigh, int rewardIndex)
        {
            // Unlike the base claims, the caller supplies the multiplier and the index directly.
            string type = "extra";
            SendMsgSignInDailyGetReward(type, isHigh, rewardIndex);
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
        }

        public void PlayAds(string callerType)
        {
            MonoSingleton<GAHelper>.Instance.TrackAdboxClick(1, GAHelper.AdSource.Adbox, GAHelper.AdType.IncentiveVideo);
        }

        public void BaseRewardGet(int rewardState, out bool getBase, out bool getExtra)
        {
            // Both flags are thresholds on the state order: 2 gives base only, 3 gives both, and 0
            // or 1 gives neither.
            getBase = false;
            getExtra = false;
            if (rewardState >= rewardStateBase_Get)
            {
                getBase = true;
            }
            if (rewardState >= rewardStateExtra_Get)
            {
                getExtra = true;
            }
        }

        /// <summary>
        /// Sets the flags only; the popup depends on a later info response reaching
        /// ParseSignInDailyInfo.
        /// </summary>
        public void OpenWindow(bool forceOpen = false)
        {
            Init();
            this.forceOpen = forceOpen;
            this.forceClose = false;
        }

        public void GetSignState() {
            Init();
            // Status-only: the info response updates the red point and returns before any popup
            // check.
            this.forceClose = true;
            SendMsgSignInDailyInfo();
        }

        public void CloseWindow()
        {
        }
    }
}
