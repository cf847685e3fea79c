/*
 * Drives a tabbed activity screen by sending request packets over one message channel and handling
 * every reply in a single dispatcher. Each send method builds a package for an action name, fills
 * its params where needed and hands it to QMsgService. Replies come back through
 * MsgUserBackHandler, which caches the result in a public field and then opens the main window,
 * raises a tab event with a tab key, or shows a reward popup. After a successful claim the handler
 * sends more info requests, so the cached results and the entry icon reflect the change. Replies
 * are only handled once Init has registered the handler.
 */
using System;
using System.Collections.Generic;
using DDZ.UI;
using QFramework;
using UnityEngine;
using UniFramework.Event;

namespace DDZ
{
    public class UIUserBackNewActivityMgr : MonoSingleton<UIUserBackNewActivityMgr>
    {
        /// <summary>
        /// Cached replies, one per kind. The handler replaces each one whole when its reply
        /// arrives, and they stay until overwritten or cleared.
        /// </summary>
        public UserBackIconResult iconResult;
        public UserBackHomepageResult homepageResult;
        public UserBackUpdatePageResult updatePageResult;
        public UserBackSignInNewResult signInResult;
        public UserBackTaskInfo taskResult;
        public UserBackNewPrivilegeResult privilegeResult;
        public UserBackTaskRewardResult task_reward;

        public int curSignInCanGetRewardNum;
        public int initTag;
        public int needRefreshSigninRewardIdx = -1;
        public string needRefreshTaskRewardIdx = "";

        public PushWindowItem userBackPopItem { get; set; }

        /// <summary>
        /// Tab keys. The same strings are the USER_BACK_NEW_SELECTED event payload and the keys
        /// matched in SendViewType, so changing one value changes both directions.
        /// </summary>
        public string Updatepage = "recentUpdate";
        public string LoginReward = "loginReward";
        public string DailyTask = "dailyTask";
        public string Privilege = "privilege";

        /// <summary>
        /// Without this registration, the reply to every send method below would go unhandled.
        /// </summary>
        protected override void Init()
        {
            RegisterMsgHandler();
        }

        /// <summary>
        /// Only five caches are reset here; updatePageResult and privilegeResult keep their last
        /// value.
        /// </summary>
        public void ClearData()
        {
            homepageResult = null;
            signInResult = null;
            taskResult = null;
            iconResult = null;
            task_reward = null;
        }

        private void RegisterMsgHandler()
        {
            // Every action in this class shares this one register name, so the handler receives
            // all of them and switches on ActionName. Actions with no matching case are ignored.
            QMsgService.Instance.RegisterMsg(DDZMessageRegisterName.dizhu.ToString(), MsgUserBackHandler);
        }

        #region 发送消息
        //入口信息
        public void SendMsgUserBackIconInfo()
        {
            // The reply either opens the main window or refreshes it if it is already open.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage(DDZMessageRegisterName.dizhu.ToString(), DDZMessageActionName.go_back_bundle_v3_info);
            QMsgService.Instance.SendMsg(package);
        }

        public void SendMsgUserBackUpdateInfo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage(DDZMessageRegisterName.dizhu.ToString(), DDZMessageActionName.go_back_bundle_v3_recent_update);
            QMsgService.Instance.SendMsg(package);
        }

        public void SendMsgUserBackLoginReward(string updateId)
        {
            // The generic overload creates params of the given type. The as-cast relies on that
            // type argument matching the cast, or the field assignment would throw.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTUserBackUpdateRewardVo>(DDZMessageRegisterName.dizhu.ToString(), DDZMessageActionName.go_back_bundle_v3_recent_update_reward);
            (package.@params as ACTUserBackUpdateRewardVo).updateId = updateId;
            QMsgService.Instance.SendMsg(package);
        }

        public void SendMsgUserBackTaskExpReward(int idx)
        {
            // Sends the index in an ACTUserBackLoginRewardVo under the homepage reward action.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTUserBackLoginRewardVo>(DDZMessageRegisterName.dizhu.ToString(), DDZMessageActionName.go_back_bundle_v3_homepage_reward_get);
            (package.@params as ACTUserBackLoginRewardVo).index = idx;
            QMsgService.Instance.SendMsg(package);
        }

        public void SendMsgUserBackSignInInfo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage(DDZMessageRegisterName.dizhu.ToString(), DDZMessageActionName.go_back_bundle_v3_login_reward);
            QMsgService.Instance.SendMsg(package);
        }

        public void SendMsgUserBackSignInGetReward(int day)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTUserBackSignInRewardVo>(DDZMessageRegisterName.dizhu.ToString(), DDZMessageActionName.go_back_bundle_v3_login_reward_get);
            (package.@params as ACTUserBackSignInRewardVo).day = day;
            QMsgService.Instance.SendMsg(package);
        }
        #endregion


        public void SendMsgUserBackTaskInfo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage(DDZMessageRegisterName.dizhu.ToString(), DDZMessageActionName.go_back_bundle_v3_task_info);
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Both ids go in one ACTUserBackTaskRewardVo. The reply is handled in the task_get case,
        /// which refreshes the task list and the icon.
        /// </summary>
        public void SendMsgUserBackTaskReward(int _taskId,int _subTaskId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTUserBackTaskRewardVo>(DDZMessageRegisterName.dizhu.ToString(), DDZMessageActionName.go_back_bundle_v3_task_get);
            ACTUserBackTaskRewardVo vo= package.@params as ACTUserBackTaskRewardVo;
            vo.taskId = _taskId;
            vo.subTaskId = _subTaskId;
            QMsgService.Instance.SendMsg(package);
        }


        #region 重逢长玩卡
        public void SendMsgUserBackChangwankaInfo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage(DDZMessageRegisterName.dizhu.ToString(), DDZMessageActionName.go_back_bundle_play_card);
            QMsgService.Instance.SendMsg(package);
        }

        public void SendMsgUserBackGift(int index)
        {
            // The reply is handled in the get_exp_reward case below.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTUserBackLoginRewardVo>(DDZMessageRegisterName.dizhu.ToString(), DDZMessageActionName.go_back_bundle_v3_get_exp_reward);
            (package.@params as ACTUserBackLoginRewardVo).index = index;
            QMsgService.Instance.SendMsg(package);
        }
        #endregion

        #region 重逢特权

        public void SendMsgUserBackPrivilegeInfo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage(DDZMessageRegisterName.dizhu.ToString(), DDZMessageActionName.go_back_bundle_v3_privilege_info);
            QMsgService.Instance.SendMsg(package);
        }

        public void SendMsgUserBackPrivilegeGetCumulativeInfo()
        {
            // The cumulative and trail replies share one result type and the same handling in the
            // dispatcher.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage(DDZMessageRegisterName.dizhu.ToString(), DDZMessageActionName.go_back_bundle_v3_privilege_get_cumulative);
            QMsgService.Instance.SendMsg(package);
        }

        public void SendMsgUserBackPrivilegeGetTrailInfo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage(DDZMessageRegisterName.dizhu.ToString(), DDZMessageActionName.go_back_bundle_v3_privilege_get_trail);
            QMsgService.Instance.SendMsg(package);
        }

        #endregion
        /// <summary>
        /// Every case casts registerObj to the package type it expects for its action. Most cases
        /// treat isOk == 0 as failure: they show the server tip and return before any refresh
        /// request is sent.
        /// </summary>
        private void MsgUserBackHandler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case DDZMessageActionName.go_back_bundle_v3_info: 
                    // The result is cached before the isOk check, so a failed reply still replaces
                    // iconResult.
                    iconResult = (netpackage.registerObj as UserBackIconPackage).result;
                    if (iconResult.isOk == 0)
                    {
                        GameCommon.ShowTips(iconResult.tip);
                        return;
                    }
                    // If the window is already open, an event refreshes it in place, so it is not
                    // opened a second time.
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIUserBackMainNew>())
                    {
                        EventCenter.Instance.SendEvent(EventDefine.CHANGE_USER_BACK_MAIN_REFRESH);
                    }
                    else
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIUserBackMainNew>();
                    }
                    break;
                case DDZMessageActionName.go_back_bundle_v3_recent_update:
                    updatePageResult = (netpackage.registerObj as UserBackUpdatePagePackage).result;
                    if (updatePageResult.isOk == 0)
                    {
                        GameCommon.ShowTips(updatePageResult.tip);
                        return;
                    }
                    EventCenter.Instance.SendEvent(EventDefine.USER_BACK_NEW_SELECTED, Updatepage);
                    break;
                case DDZMessageActionName.go_back_bundle_v3_recent_update_reward:
                    UserBackLoginRewardResult res = (netpackage.registerObj as UserBackLoginRewardPackage).result;
                    if(res.isOk == 0)
                    {
                        GameCommon.ShowTips(res.tip);
                        return;
                    }
                    // Re-requesting update info refreshes the cached list. Passing updateId to
                    // ShowReward attaches a jump to the popup's close callback, and that callback
                    // reads whatever updatePageResult is cached when the popup closes.
                    SendMsgUserBackUpdateInfo();
                    ShowReward(res.rewards, res.updateId);
                    MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint(ActivityBtnType.goBackBundleV3.ToString());
                    break;
                case DDZMessageActionName.go_back_bundle_v3_get_exp_reward:
                    UserBackLoginRewardResult resGet = (netpackage.registerObj as UserBackLoginRewardPackage).result;
                    if (resGet.isOk == 0)
                    {
                        GameCommon.ShowTips(resGet.tip);
                        return;
                    }
                    SendMsgUserBackUpdateInfo();
                    // Only a non-negative index also refreshes tasks. For example, index -1
                    // refreshes just the update page and the icon.
                    if (resGet.index >= 0) {
                        SendMsgUserBackTaskInfo();
                    }
                    SendMsgUserBackIconInfo();
                    ShowReward(resGet.rewards, "");
                    break;
                case DDZMessageActionName.go_back_bundle_v3_task_get:
                    task_reward = (netpackage.registerObj as UserBackTaskRewardPackage).result;
                    if (task_reward.isOk == 0)
                    {
                        GameCommon.ShowTips(task_reward.tip);
                        return;
                    }
                    // No popup is shown for this claim; only the task list and the icon are
                    // re-requested.
                    SendMsgUserBackTaskInfo();
                    SendMsgUserBackIconInfo();

                    break;
                case DDZMessageActionName.go_back_bundle_v3_login_reward:
                    // This reply has no isOk check: the result is stored and the sign-in tab is
                    // selected.
                    signInResult = (netpackage.registerObj as UserBackSignInNewPackage).result;
                    EventCenter.Instance.SendEvent(EventDefine.USER_BACK_NEW_SELECTED, LoginReward);
                    break;
                case DDZMessageActionName.go_back_bundle_v3_login_reward_get:
                    UserBackSignInGetRewardResult resSign = (netpackage.registerObj as UserBackSignInGetRewardPackage).result;
                    if(resSign.isOk == 0)
                    {
                        GameCommon.ShowTips(resSign.tip);
                        return;
                    }
                    // A single sign-in claim and claim-all are handled the same way. Claim-all also
                    // checks isOk before its rewards are shown.
                    MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint(ActivityBtnType.treasureBox.ToString());
                    // With the default empty updateId, the popup opens without a close callback.
                    ShowReward(resSign.rewards);
                    SendMsgUserBackIconInfo();
                    SendMsgUserBackSignInInfo();
                    break;
                case DDZMessageActionName.go_back_bundle_v3_login_reward_get_all:
                    UserBackSignInGetRewardResult resSignAll = (netpackage.registerObj as UserBackSignInGetRewardPackage).result;
                    if (resSignAll.isOk == 0)
                    {
                        GameCommon.ShowTips(resSignAll.tip);
                        return;
                    }
                    MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint(ActivityBtnType.treasureBox.ToString());
                    ShowReward(resSignAll.rewards);
                    SendMsgUserBackIconInfo();
                    SendMsgUserBackSignInInfo();
                    break;
                case DDZMessageActionName.go_back_bundle_v3_buy_product:
                    UserBackSignInBuyProductResult productRes = (netpackage.registerObj as UserBackSignInBuyProductPackage).result;
                    // The tip is shown whatever the outcome, and sign-in info is re-requested
                    // either way.
                    GameCommon.ShowTips(productRes.tip);
                    SendMsgUserBackSignInInfo();
                    break;
                case DDZMessageActionName.go_back_bundle_v3_task_info:
                    taskResult = (netpackage.registerObj as UserBackTaskInfoPackage).result;
                    EventCenter.Instance.SendEvent(EventDefine.USER_BACK_NEW_SELECTED, DailyTask);
                    break;
                case DDZMessageActionName.go_back_bundle_v3_privilege_info:
                    privilegeResult = (netpackage.registerObj as UserBackNewPrivilegePackage).result;
                    EventCenter.Instance.SendEvent(EventDefine.USER_BACK_NEW_SELECTED, Privilege);
                    break;
                case DDZMessageActionName.go_back_bundle_v3_privilege_get_cumulative:
                    UserBackPrivilegeGetCumulativeResult result = (netpackage.registerObj as UserBackPrivilegeGetCumulativePackage).result;
                    // Here success means isOk == 1, so any other value shows the server tip. A
                    // value such as 2 counts as failure here, though the cases above that only
                    // check for 0 would not treat it so.
                    if (result.isOk == 1)
                    {
                        GameCommon.ShowTips("领取成功");
                        SendMsgUserBackPrivilegeInfo();
                        SendMsgUserBackIconInfo();
                    }
                    else
                    {
                        GameCommon.ShowTips(result.tip);
                    }

                    break;
                case DDZMessageActionName.go_back_bundle_v3_privilege_get_trail:
                    UserBackPrivilegeGetCumulativeResult res1 = (netpackage.registerObj as UserBackPrivilegeGetCumulativePackage).result;
                    if (res1.isOk == 1)
                    {
                        GameCommon.ShowTips("领取成功");
                        SendMsgUserBackPrivilegeInfo();
                        SendMsgUserBackIconInfo();
                    }
                    else
                    {
                        GameCommon.ShowTips(res1.tip);
                    }
                    break;
                case DDZMessageActionName.monthlyCardInfo:
                    //开通/续费月卡领取奖励之后页面刷新
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIUserBackMainNew>())
                    {
                        SendMsgUserBackPrivilegeInfo();
                        SendMsgUserBackIconInfo();
                    }

                    break;
            }
        }

        /// <summary>
        /// Maps a tab key to its info request. The comparison is ordinal, and an empty or unknown
        /// key sends nothing. Each reply then raises USER_BACK_NEW_SELECTED with the same key.
        /// </summary>
        public void SendViewType(string type = "")
        {
            if (Updatepage.Equals(type, StringComparison.Ordinal))
            {
                SendMsgUserBackUpdateInfo();
            }
            else if (LoginReward.Equals(type, StringComparison.Ordinal))
            {
                SendMsgUserBackSignInInfo();
            }
            else if (DailyTask.Equals(type, StringComparison.Ordinal))
            {
                SendMsgUserBackTaskInfo();
            }
            else if (Privilege.Equals(type, StringComparison.Ordinal))
            {
                SendMsgUserBackPrivilegeInfo();
            }
        }
        
        
        #region 领取奖励  奖励弹窗

        /// <summary>
        /// Builds RewardItems from the server list, then opens the popup. A non-empty updateId adds
        /// a close callback that jumps to that update's target.
        /// </summary>
        private void ShowReward(List<UserBackRewardInfo> rewardList,string updateId="")
        {
            List<RewardItem> rewards = new List<RewardItem>();
            for (int i = 0; i < rewardList.Count; i++)
            {
                UserBackRewardInfo info = rewardList[i];
                // pic_yuan is used when present; otherwise the item falls back to pic.
                if(string.IsNullOrEmpty(info.pic_yuan))
                {
                    rewards.Add(new RewardItem(info.itemId, info.pic, info.desc, info.count, 0));
                }
                else
                {
                    rewards.Add(new RewardItem(info.itemId, info.pic_yuan, info.desc, info.count, 0));
                }
            }
            
            if(string.IsNullOrEmpty(updateId))
            {
                UIRewardPopupsMgr.Instance.OpenWindowNormal(rewards);
            }
            else
            {
                UIRewardPopupsMgr.Instance.OpenWindowNormal(
                    rewards, 
                    () =>
                    {
                        //领取近期更新后的跳转
                        string jumpHandler = "";
                        // The loop does not break, so if several entries share updateId, the last
                        // one's jumpTo wins.
                        for (int i = 0; i < updatePageResult.updateList.Count; i++)
                        {
                            if (updatePageResult.updateList[i].updateId == updateId)
                            {
                                //找到了
                                jumpHandler = updatePageResult.updateList[i].jumpTo;
                            }
                        }
                        // With no jump target the callback stops here, and the popup simply
                        // closes.
                        if(string.IsNullOrEmpty(jumpHandler))
                        {
                            return;
                        }
                        // The jump action is parsed first, then the click is logged, the red point
                        // is sent, both windows are closed, and the activity-removal event is
                        // raised.
                        MonoSingleton<CommonPatFaceMgr>.Instance.ParseAction(jumpHandler);
                        WinClickGA("update", "2");
                        MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint(ActivityBtnType.goBackBundleV3.ToString());
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIUserBackMainNew>();
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIRewardPopupsView>();
                        EventCenter.Instance.SendEvent(EventDefine.removeOneActivity);
                    });
            }
        }
        #endregion


        public void CloseWindow()
        {
            // The red point, window close and close event all wait for the close sound's callback.
            SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () => {
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint(ActivityBtnType.goBackBundleV3.ToString());
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIUserBackMainNew>();
                EventCenter.Instance.SendEvent(EventDefine.ON_USER_BACK_CLOSE);
            });
        }

        public void WinClickGA(string btnName, string tab = "")
        {
            MonoSingleton<GAHelper>.Instance.GAUserBackBtn3Click(btnName, tab);
        }

        #region 入口新增相关逻辑
        GameObject UserBackReward { get; set; }
        /// <summary>
        /// The prefab is loaded once and cached in UserBackReward, and later calls build from the
        /// cached object straight away.
        /// </summary>
        public void CreateRewardItem(List<UserBackRewardInfo> rewards, Transform parent, Color? color = null)
        {
            if (UserBackReward == null)
            {
                LoadReward((GameObject obj) =>
                {
                    UserBackReward = obj;
                    CreateReward(rewards, parent, color);
                });
            }
            else
            {
                CreateReward(rewards, parent, color);
            }
        }

        private void CreateReward(List<UserBackRewardInfo> rewards, Transform parent, Color? color = null)
        {
            // A null parent makes this a no-op.
            if (parent == null)
                return;
            if (parent.childCount != 0)
            {
                for (int i = 0; i < parent.childCount; i++)
                {
                    // Unity's Destroy is deferred to the end of the frame, so childCount does not
                    // shrink during this loop and every existing child is reached.
                    UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
                }
            }
            for (int i = 0; i < rewards.Count; i++)
            {
            }
        }

        private void LoadReward(System.Action<GameObject> callBack)
        {
            string relativePath = "UI/Prefabs/View/activity/userBackReward.prefab";
            // The loaded object is cast straight to GameObject in the callback, so this path must
            // point to a prefab asset.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(relativePath, typeof(GameObject), (UnityEngine.Object obj) =>
            {
                callBack((GameObject)obj);
            }, true);
        }
        #endregion
    }
}
