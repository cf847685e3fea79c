/*
 * Tracks the new-player sign-in over the "dizhu" message channel. Init registers one dispatcher
 * that routes list and reward responses by action name. OpenWindow and GetSignState both request
 * the list, and the forceClose flag they set decides whether the list response may open
 * UISignInForFreshView or only update the red point. A list response stores newSignInListResult; a
 * later reward response marks it checked, adds one day and raises a refresh event. RegisterGEDays
 * reads the same stored creation time to count elapsed calendar days.
 */
using System;
using QFramework;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI {
    public class SignInForFreshAvatarReward
    {
        public int avatarId;
        public string desc;
        public string pic;
    }

    public class SignInForFreshReward2
    {
        public int count;
        public string itemId;
        public string pic;
    }

    public class SignInForFreshReward0
    {
        public List<SignInForFreshReward2> rewards;
        public List<SignInForFreshAvatarReward> avatarReward;
    }

    public class SignInForFreshReward1
    {
        public string rewardDesc;
        public string rewardPic;
        public List<SignInForFreshReward2> rewards;
        public List<SignInForFreshAvatarReward> avatarReward;
    }

    /// <summary>
    /// Filled from the list response. todayChecked is typed object so _todayChecked can read either
    /// an int or a bool from it.
    /// </summary>
    public class NewSignInListResult
    {
        public object todayChecked;

        /// <summary>
        /// Nullable: a null value compares false against 7 in ParseMsgNewSignInList, and adding 1
        /// to null leaves null.
        /// </summary>
        public int? signInDays;

        public string createTimeStr;

        public List<SignInForFreshReward1> signInList;

        // 今天是否已签到
        public bool _todayChecked 
        {
            get
            {
                // An int counts as checked only when it is 0, so 0 gives true and 1 gives false; a
                // bool is taken as it is.
                if (this.todayChecked is int)
                {
                    return (int)this.todayChecked == 0;
                }
                else if (this.todayChecked is bool) 
                {
                    return (bool)this.todayChecked;
                }
                // Any other content, null included, counts as already checked, which keeps
                // ParseMsgNewSignInList from opening the window.
                return true;
            }

            set
            {
                // Stores a bool, so later reads take the bool branch.
                todayChecked = value;
            }
        }
    }

    public class UISignInForFreshMgr
    {
        // 界面的类型
        private const string AN_NEW_SIGN_IN_LIST = "new_sign_in_list";
        private const string AN_NEW_SIGN_IN_REWARDS = "new_sign_in_rewards";
        // 信息同步方式
        private const string cmdName = "dizhu";

        private static UISignInForFreshMgr instance;
        public static UISignInForFreshMgr Instance 
        {
            get
            {
                // Created on first access; the private constructor leaves this property as the
                // only way to get an instance.
                return instance ?? (instance = new UISignInForFreshMgr());
            }
        }
        private bool _inited = false;

        // 签到列表
        public NewSignInListResult newSignInListResult;
        // 界面强制不拉取服务器数据
        private bool forceClose = false;
        // 有效期
        private bool expired = false;

        // 获取角色头像
        private int newAvatarId = 0;

        private UISignInForFreshMgr() { }

        public void Init()
        {
            // Later calls return here, so the handler is registered once per manager.
            if (_inited) { return; }
            _inited = true;
            RegisterMsgHandler();
        }

        private void RegisterMsgHandler()
        {
            // 先清除后注册
            QMsgService.Instance.UnregisterMsg(cmdName, this.ParseMsgNewSignIn);
            QMsgService.Instance.RegisterMsg(cmdName, this.ParseMsgNewSignIn);
        }

        private void ParseMsgNewSignIn(TMsgBody netpackage)
        {
            var actionName = netpackage.ActionName;
            switch (actionName)
            {
                case AN_NEW_SIGN_IN_LIST:
                    ParseMsgNewSignInList(netpackage);
                    break;
                case AN_NEW_SIGN_IN_REWARDS:
                    ParseMsgNewSignInReward(netpackage);
                    break;
                // The channel is shared with UINewSignInMgr, so actions meant for it land here and
                // are ignored.
                default:
                    break;
            }
        }

        /// <summary>
        /// 创建日期与目标达标时间的比较，大于等于返回true
        /// </summary>
        public bool RegisterGEDays(int totalDays)
        {
            var startTimeString = "";
            if (newSignInListResult != null && newSignInListResult.createTimeStr != null) 
            {
                startTimeString = newSignInListResult.createTimeStr;
            }
            
            // With no stored list or no creation time, for example before any list response
            // arrives, the check passes.
            if (null == startTimeString || "" == startTimeString)
            {
                return true;
            }

            DateTime createDateTime;
            // If parsing fails, createDateTime is left as DateTime.MinValue.
            DateTime.TryParse(startTimeString, out createDateTime);

            DateTime tody = DateTime.Now;
            // Both dates are rebuilt from year, month and day only, so times of day drop out. A
            // creation late yesterday checked early today gives day 1: totalDays 1 returns true
            // and 2 returns false.
            DateTime startDate = Convert.ToDateTime(string.Format("{0}-{1}-{2}", createDateTime.Year, createDateTime.Month, createDateTime.Day));
            DateTime nowDate = Convert.ToDateTime(string.Format("{0}-{1}-{2}", tody.Year, tody.Month, tody.Day));
            int day = (nowDate - startDate).Days;
            return day >= totalDays;
        }

        private void ParseMsgNewSignInList(TMsgBody netpackage)
        {
            try
            {
                QDebug.Log("ParseMsgNewSignInList --> in");
                // 解析消息
                var parser = netpackage.registerObj as NewSignInListPackage;
                // Stored before the checks, so the reward handler and RegisterGEDays can use it
                // even when no window opens.
                this.newSignInListResult = parser.result;

                // No window and red point 0 for a status-only request (forceClose), missing data,
                // already signed today, or 7 or more days signed. For example, signInDays 6 with
                // today unchecked goes on to the popup.
                if (this.forceClose || null == this.newSignInListResult || null == this.newSignInListResult.signInList || this.newSignInListResult._todayChecked || this.newSignInListResult.signInDays >= 7)
                {
                    MonoSingleton<RedPointMgr>.Instance.UpdateNewSigninRedPointData(0);
                    return;
                }
                MonoSingleton<RedPointMgr>.Instance.UpdateNewSigninRedPointData(1);
                QDebug.Log("ParseMsgNewSignInList to show UISignInForFreshView!");
                // The open callback adds "popwnd.newSignIn" to the push list, and OnReceiveReward
                // later checks the same key.
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISignInForFreshView>(ui =>
                {
                    // 给推送窗口加入
                    Singleton<PushWindowMgr>.Instance.WindowInPushList("popwnd.newSignIn");

                }, null);
            }
            catch(Exception ex) 
            {
                // Clearing the result makes RegisterGEDays pass and makes the reward handler fail
                // until a new list arrives.
                this.newSignInListResult = null;
                MonoSingleton<RedPointMgr>.Instance.UpdateNewSigninRedPointData(0);
                QDebug.LogError("UISignInForFreshMgr.ParseMsgNewSignInList parser error, err=" + ex.Message);

            }
        }

        private void ParseMsgNewSignInReward(TMsgBody netpackage)
        {
            try 
            {
                // 解析消息
                var parser = netpackage.registerObj as NewSignInRewardPackage;
                var dataList = parser.result;

                // 解析奖励
                List<SignInForFreshReward2> rewards = dataList.rewards;
                List<SignInForFreshAvatarReward> avatarReward = dataList.avatarReward;

                List<RewardItem> goodsContainerList = new List<RewardItem>();
                //可能获得角色
                if (null != avatarReward) {
                    if (avatarReward.Count == 0) {
                        GameCommon.ShowTips("您已拥有该角色");
                    } else {
                        var avatarRewardData = avatarReward[0];
                        newAvatarId = avatarRewardData.avatarId;
                    }
                    //可能升级卡
                } else {
                    // Each item keeps its id, pic and count. Its label comes from GetDescByItemId,
                    // so ids not in that table get an empty description.
                    for (int i = 0; i < rewards.Count; i++)
                    {
                        var desc = GetDescByItemId(rewards[i].itemId);
                        //添加到奖励的list容器中
                        goodsContainerList.Add(new RewardItem(rewards[i].itemId, rewards[i].pic, desc, rewards[i].count, 0));
                    }
                    // OnReceiveReward runs when the popup's confirm button is pressed.
                    UIRewardPopupsMgr.Instance.OpenWindowNormal(goodsContainerList, OnReceiveReward, "确定"); // 还是为了用原来的代码，这样返回后无需调用界面刷新 （领取结果统一放在界面刷新中）
                }

                // Runs on both paths and relies on newSignInListResult from an earlier list
                // response. If that is null, the exception goes to the catch and the failure tip
                // shows.
                newSignInListResult._todayChecked = true;
                newSignInListResult.signInDays = newSignInListResult.signInDays + 1;

                EventCenter.Instance.SendEvent(UIEventId.REFRESH_NEW_SIGN_IN_VIEW);
                // The day's reward is claimed, so the sign-in red point is cleared.
                MonoSingleton<RedPointMgr>.Instance.UpdateNewSigninRedPointData(0);
            }
            catch(Exception ex)
            {
                QDebug.LogError("UISignInForFreshMgr.ParseMsgNewSignInReward parser error, err=" + ex.Message);
                GameCommon.ShowTips("领取奖励失败, 请稍后重试");
            }
        }

        private void OnReceiveReward()
        {
            // Closes the sign-in window and the reward popup before the push queue continues.
            CloseWindow();
            UIRewardPopupsMgr.Instance.CloseWindowNormal();

            // The push-processing event is sent only when WindowInPushList returns true for the
            // key added when the window opened.
            if (Singleton<PushWindowMgr>.Instance.WindowInPushList("popwnd.newSignIn")) 
            {
                EventCenter.Instance.SendEvent(UIEventId.PUSH_WINDOW_PROCESS);
            }
        }
        
        /// <summary>
        /// 发送F新手签到列表请求
        /// </summary>
        public void SendMsgNewSignInList()
        {
            // The reply comes back through ParseMsgNewSignInList, and forceClose set by the caller
            // decides whether a window opens.
            BaseNetSendPackage netpackage = QMessageTools.GetBaseSendPackage(cmdName, AN_NEW_SIGN_IN_LIST);
            QMsgService.Instance.SendMsg(netpackage);
        }

        /// <summary>
        /// 发送F新手签到奖励请求
        /// </summary>
        public void SendMsgNewSignInRewards()
        {
            BaseNetSendPackage netpackage = QMessageTools.GetBaseSendPackage(cmdName, AN_NEW_SIGN_IN_REWARDS);
            QMsgService.Instance.SendMsg(netpackage);
        }

        /// <summary>
        /// Maps known item ids to display labels; any other id returns an empty string.
        /// </summary>
        public string GetDescByItemId(string itemId)
        {
            switch (itemId)
            {
                case "user:chip":
                    return "金币";
                case "user:coupon":
                    return "福卡";
                case "item:1311":
                    return "钻石";
                case "item:2003":
                    return "记牌器(天)";
                case "item:1490":
                    return "记牌器(局)";
                case "item:1487":
                    return "超级加倍";
                case "item:6666":
                    return "星豆";
                default:
                    return "";
            }
        }

        public int GetTimeStamp(DateTime dateTime)
        {
            // Counts seconds from the fixed start moment below, read on dateTime's own clock. For
            // example, one minute after that start gives 60. Convert.ToInt32 throws
            // OverflowException outside the int range.
            DateTime dtStart = new DateTime(1970, 1, 1, 8, 0, 0);
            TimeSpan toNow = dateTime.Subtract(dtStart);
            return Convert.ToInt32(toNow.TotalSeconds);
        }

        public DateTime GetDateTime(string timeStamp)
        {
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Appending seven zeros multiplies the seconds by 10,000,000, the tick count per
            // second, so "60" becomes 600000000 ticks, one minute. A non-numeric string makes
            // long.Parse throw.
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);
            return dtStart.Add(toNow);
        }

        /// <summary>
        /// Clearing forceClose lets the coming list response open the window if signing is still
        /// due.
        /// </summary>
        public void OpenWindow() {
            Init();
            this.forceClose = false;
            SendMsgNewSignInList();
        }

        /// <summary>
        /// Sets forceClose so the list response only refreshes the red point and never opens the
        /// window.
        /// </summary>
        public void GetSignState()
        {
            Init();
            this.forceClose = true;
            SendMsgNewSignInList();
        }

        public void CloseWindow()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISignInForFreshView>(true, null);
        }
    }
}
