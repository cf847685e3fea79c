/*
 * Keeps the client-side state of the returning-player activity and routes its network traffic.
 * Each Send method builds a base package for the dizhu module with one action name, sometimes
 * fills a typed params object, and sends it. Replies for that module reach MsgUserBackHandler,
 * which stores the result in the matching field and then either raises USER_BACK_SINGIN_DATA with
 * a view key or, after a successful claim, requests the affected data again so the UI redraws from
 * the new reply. Reward popups and reward item rows are both built from UserBackRewardInfo lists;
 * the rows use a prefab that is loaded once and cached.
 */
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UIUserBackActivityMgr : MonoSingleton<UIUserBackActivityMgr>
    {
        /// <summary>
        /// Latest reply payloads, one per request type; each is overwritten as soon as its reply
        /// arrives, before any isOk check, and views read them after the USER_BACK_SINGIN_DATA
        /// event.
        /// </summary>
        public UserBackIconResult iconResult;
        public UserBackHomepageResult homepageResult;
        public UserBackSignInResult signInResult;
        public UserBackTaskInfo taskResult;
        public UserBackPrivilegeResult privilegeResult;
        public UserBackTaskRewardResult task_reward;
        public int curSignInCanGetRewardNum;

        //埋点
        public string Homepage = "homepage";
        /// <summary>
        /// Together with Homepage, these four keys are both the view types that SendViewType
        /// accepts and the argument sent with USER_BACK_SINGIN_DATA, which tells listeners which
        /// result field was just refreshed.
        /// </summary>
        public string LoginReward = "loginReward";
        public string DailyTask = "dailyTask";
        public string Privilege = "privilege";

        public int needRefreshSigninRewardIdx = -1;
        public string needRefreshTaskRewardIdx = "";
        
        public int initTag = 0;

        /// <summary>
        /// Registering here, in the singleton's Init override, routes replies for the dizhu module
        /// to MsgUserBackHandler.
        /// </summary>
        protected override void Init()
        {
            RegisterMsgHandler();
        }

        /// <summary>
        /// Drops the cached replies so views see null until the next fetch; privilegeResult and the
        /// index and tag fields keep their values.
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
            QMsgService.Instance.RegisterMsg(ModuleConst.ZjModuleName.dizhu, MsgUserBackHandler);
        }

        /// <summary>
        /// 老玩家回归活动 入口图标数据拉取
        /// </summary>
        public void SendMsgUserBackIconInfo()
        {
            var loMsg = QMessageTools.GetBaseSendPackage(ModuleConst.ZjModuleName.dizhu, ModuleConst.ZjMethod.go_back_bundle_v2_info);
            QMsgService.Instance.SendMsg(loMsg);
        }

        /// <summary>
        /// 老玩家回归活动 首页数据拉取
        /// </summary>
        public void SendMsgUserBackHomepageInfo()
        {
            var loMsg = QMessageTools.GetBaseSendPackage(ModuleConst.ZjModuleName.dizhu, ModuleConst.ZjMethod.go_back_bundle_v2_homepage);
            QMsgService.Instance.SendMsg(loMsg);
        }

        /// <summary>
        /// 老玩家回归活动 首页登录奖励领取
        /// </summary>
        public void SendMsgUserBackLoginReward()
        {
            var loMsg = QMessageTools.GetBaseSendPackage(ModuleConst.ZjModuleName.dizhu, ModuleConst.ZjMethod.go_back_bundle_v2_homepage_reward_get);
            QMsgService.Instance.SendMsg(loMsg);
        }

        /// <summary>
        /// 老玩家回归活动 首页经验奖励领取
        /// </summary>
        public void SendMsgUserBackTaskExpReward(int idx)
        {
            // Uses the same action as SendMsgUserBackLoginReward and differs only in carrying a
            // typed params object with the index, so its reply is handled by the
            // homepage_reward_get case.
            var loMsg = QMessageTools.GetBaseSendPackage<ACTUserBackLoginRewardVo>(ModuleConst.ZjModuleName.dizhu, ModuleConst.ZjMethod.go_back_bundle_v2_homepage_reward_get);
            (loMsg.@params as ACTUserBackLoginRewardVo).index = idx;
            QMsgService.Instance.SendMsg(loMsg);
        }

        /// <summary>
        /// 老玩家回归活动 签到数据拉取
        /// </summary>
        public void SendMsgUserBackSignInInfo()
        {
            var loMsg = QMessageTools.GetBaseSendPackage(ModuleConst.ZjModuleName.dizhu, ModuleConst.ZjMethod.go_back_bundle_v2_login_reward);
            QMsgService.Instance.SendMsg(loMsg);
        }

        /// <summary>
        /// 老玩家回归活动 签到奖励领取
        /// </summary>
        public void SendMsgUserBackSignInGetReward(int day, int rewardType)
        {
            // The day and rewardType pick one sign-in slot; the reply is handled by the
            // login_reward_get case, which on success refetches icon and sign-in data.
            var loMsg = QMessageTools.GetBaseSendPackage<ACTUserBackSignInRewardVo>(ModuleConst.ZjModuleName.dizhu, ModuleConst.ZjMethod.go_back_bundle_v2_login_reward_get);
            var loParam = loMsg.@params as ACTUserBackSignInRewardVo;
            loParam.day = day;
            loParam.rewardType = rewardType;
            QMsgService.Instance.SendMsg(loMsg);
        }

        /// <summary>
        /// 老玩家回归活动 签到一键领取
        /// </summary>
        public void SendMsgUserBackSignInRewardAllInfo()
        {
            var loMsg = QMessageTools.GetBaseSendPackage(ModuleConst.ZjModuleName.dizhu, ModuleConst.ZjMethod.go_back_bundle_v2_login_reward_get_all);
            QMsgService.Instance.SendMsg(loMsg);
        }

        /// <summary>
        /// 老玩家回归活动 任务数据拉取
        /// </summary>
        public void SendMsgUserBackTaskInfo()
        {
            var loMsg = QMessageTools.GetBaseSendPackage(ModuleConst.ZjModuleName.dizhu, ModuleConst.ZjMethod.go_back_bundle_v2_task_info);
            QMsgService.Instance.SendMsg(loMsg);
        }

        /// <summary>
        /// 老玩家回归活动 任务数据奖励
        /// </summary>
        public void SendMsgUserBackTaskReward(int _taskId, int _subTaskId)
        {
            // Both ids go into the params object; on success the reply handler stores task_reward
            // and requests task and icon info again, with no popup.
            var loMsg = QMessageTools.GetBaseSendPackage<ACTUserBackTaskRewardVo>(ModuleConst.ZjModuleName.dizhu, ModuleConst.ZjMethod.go_back_bundle_v2_task_get);
            var loParam = loMsg.@params as ACTUserBackTaskRewardVo;
            loParam.taskId = _taskId;
            loParam.subTaskId = _subTaskId;
            QMsgService.Instance.SendMsg(loMsg);
        }

        /// <summary>
        /// 老玩家回归活动 畅玩卡数据拉取
        /// </summary>
        public void SendMsgUserBackChangwankaInfo()
        {
            var loMsg = QMessageTools.GetBaseSendPackage(ModuleConst.ZjModuleName.dizhu, ModuleConst.ZjMethod.go_back_bundle_play_card);
            QMsgService.Instance.SendMsg(loMsg);
        }
        
         /// <summary>
        /// 老玩家回归活动 礼包领取
        /// </summary>
        public void SendMsgUserBackGift(int index)
        {
            // Sends the index under the get_exp_reward action; the reply case requests task info
            // again only when the returned index is 0 or more.
            var loMsg = QMessageTools.GetBaseSendPackage<ACTUserBackLoginRewardVo>(ModuleConst.ZjModuleName.dizhu, ModuleConst.ZjMethod.go_back_bundle_v2_get_exp_reward);
            (loMsg.@params as ACTUserBackLoginRewardVo).index = index;
            QMsgService.Instance.SendMsg(loMsg);
        }

        /// <summary>
        /// 老玩家回归活动 增值礼包数据拉取
        /// </summary>
        public void SendMsgUserBackPrivilegeInfo()
        {
            var loMsg = QMessageTools.GetBaseSendPackage(ModuleConst.ZjModuleName.dizhu,
                ModuleConst.ZjMethod.go_back_bundle_v2_privilege_info);
            QMsgService.Instance.SendMsg(loMsg);
        }
        
        /// <summary>
        /// 老玩家回归活动 增值礼包领取累充奖励数据拉取
        /// </summary>
        public void SendMsgUserBackPrivilegeGetCumulativeInfo()
        {
            var loMsg = QMessageTools.GetBaseSendPackage(ModuleConst.ZjModuleName.dizhu,
                ModuleConst.ZjMethod.go_back_bundle_v2_privilege_get_cumulative);
            QMsgService.Instance.SendMsg(loMsg);
        }

        /// <summary>
        /// Dispatches each reply by ActionName, and actions without a case are ignored. Each case
        /// casts registerObj to the package type for its action, and most cases treat isOk 0 as
        /// failure and show the server's tip.
        /// </summary>
        private void MsgUserBackHandler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case ModuleConst.ZjMethod.go_back_bundle_v2_info:
                    // A successful icon reply only raises the red-dot event when the main window
                    // is active, and opens the window otherwise; the claim cases below also
                    // request icon info, so their follow-up reply opens the window whenever it is
                    // not active.
                    iconResult = (netpackage.registerObj as UserBackIconPackage).result;
                    if (iconResult.isOk == 0)
                    {
                        GameCommon.ShowTips(iconResult.tip);
                    }
                    else
                    {
                        if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIUserBackMain>())
                        {
                            EventCenter.Instance.SendEvent(UIEventType.USER_BACK_UPDATE_REDPOINT);
                        }
                        else
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIUserBackMain>();
                        }
                    }
                    break;
                case ModuleConst.ZjMethod.go_back_bundle_v2_homepage:
                    homepageResult = (netpackage.registerObj as UserBackHomepagePackage).result;
                    if (homepageResult.isOk == 0)
                    {
                        GameCommon.ShowTips(homepageResult.tip);
                    }
                    else
                    {
                        EventCenter.Instance.SendEvent(UIEventType.USER_BACK_SINGIN_DATA, Homepage);
                    }
                    break;
                case ModuleConst.ZjMethod.go_back_bundle_v2_homepage_reward_get:
                    // On success the homepage is refetched before the popup opens, red dots for
                    // GoBackBundle and Decoration are requested in one call, and icon info is
                    // refetched last.
                    var homepageRewardGetRsult = (netpackage.registerObj as UserBackLoginRewardPackage).result;
                    if (homepageRewardGetRsult.isOk == 0)
                    {
                        GameCommon.ShowTips(homepageRewardGetRsult.tip);
                    }
                    else
                    {
                        SendMsgUserBackHomepageInfo();
                        ShowReward(homepageRewardGetRsult.rewards);
                        MonoSingleton<RedPointMgr>.Instance.SendMoreRedPoint(new List<string>()
                        {
                            RedConst.GoBackBundle,
                            RedConst.Decoration
                        });
                        SendMsgUserBackIconInfo();
                    }
                    break;
                case ModuleConst.ZjMethod.go_back_bundle_v2_get_exp_reward:
                    var missionIndex = (netpackage.registerObj as UserBackLoginRewardPackage).result;
                    if (missionIndex.isOk == 0)
                    {
                        GameCommon.ShowTips(missionIndex.tip);
                    }
                    else
                    {
                        SendMsgUserBackHomepageInfo();
                        // A negative index skips the task refresh; for example index 2 refetches
                        // homepage, tasks and icon info, while -1 refetches only homepage and icon
                        // info.
                        if (missionIndex.index>= 0)
                        {
                            SendMsgUserBackTaskInfo();
                        }
                        SendMsgUserBackIconInfo();
                        ShowReward(missionIndex.rewards);
                    }
                    break;
                case ModuleConst.ZjMethod.go_back_bundle_v2_task_get:
                    // Unlike the other claims, the task-claim result is kept in a field and no
                    // reward popup is opened here.
                    task_reward = (netpackage.registerObj as UserBackTaskRewardPackage).result;
                    if (task_reward.isOk == 0)
                    {
                        GameCommon.ShowTips(task_reward.tip);
                    }
                    else
                    {
                        SendMsgUserBackTaskInfo();
                        SendMsgUserBackIconInfo();
                    }
                    break;
                case ModuleConst.ZjMethod.go_back_bundle_v2_login_reward:
                    // The sign-in, task and privilege info replies are stored without an isOk
                    // check and announced immediately with their view key.
                    signInResult = (netpackage.registerObj as UserBackSignInPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.USER_BACK_SINGIN_DATA, LoginReward);
                    break;
                case ModuleConst.ZjMethod.go_back_bundle_v2_login_reward_get:
                    // The single-claim and claim-all replies are handled the same way: a failed
                    // reply shows its tip; otherwise treasure-box red dot, popup, icon info, then
                    // fresh sign-in data.
                    var loginGetReward = (netpackage.registerObj as UserBackSignInGetRewardPackage).result;
                    if (loginGetReward.isOk == 0)
                    {
                        GameCommon.ShowTips(loginGetReward.tip);
                        break;
                    }
                    MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint(RedConst.TreasureBox);
                    ShowReward(loginGetReward.rewards);
                    SendMsgUserBackIconInfo();
                    SendMsgUserBackSignInInfo();
                    break;
                case ModuleConst.ZjMethod.go_back_bundle_v2_login_reward_get_all:
                    var loginGetRewardAll = (netpackage.registerObj as UserBackSignInGetRewardPackage).result;
                    if (loginGetRewardAll.isOk == 0)
                    {
                        GameCommon.ShowTips(loginGetRewardAll.tip);
                        break;
                    }
                    MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint(RedConst.TreasureBox);
                    ShowReward(loginGetRewardAll.rewards);
                    SendMsgUserBackIconInfo();
                    SendMsgUserBackSignInInfo();
                    break;
                case ModuleConst.ZjMethod.go_back_bundle_v2_buy_product:
                    // The buy reply shows its tip whether it succeeded or not, and always
                    // refetches sign-in data.
                    var buyResult = (netpackage.registerObj as UserBackSignInBuyProductPackage).result;
                    GameCommon.ShowTips(buyResult.tip);
                    SendMsgUserBackSignInInfo();
                    break;
                case ModuleConst.ZjMethod.go_back_bundle_v2_task_info:
                    taskResult = (netpackage.registerObj as UserBackTaskInfoPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.USER_BACK_SINGIN_DATA, DailyTask);
                    break;
                case ModuleConst.ZjMethod.go_back_bundle_v2_privilege_info:
                    privilegeResult = (netpackage.registerObj as UserBackPrivilegePackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.USER_BACK_SINGIN_DATA, Privilege);
                    break;
                case ModuleConst.ZjMethod.go_back_bundle_v2_privilege_get_cumulative:
                    var getCumulativeReuslt =
                        (netpackage.registerObj as UserBackPrivilegeGetCumulativePackage).result;
                    // Here success means isOk equals 1, so any other value shows the failure tip;
                    // on success the handler also refetches privilege and icon info and asks the
                    // cumulative recharge manager for fresh data.
                    if (getCumulativeReuslt.isOk == 1)
                    {
                        GameCommon.ShowTips("领取成功");
                        SendMsgUserBackPrivilegeInfo();
                        SendMsgUserBackIconInfo();
                        //刷新充值活动
                        MonoSingleton<CumulativeRechargeMgr>.Instance.SendBaseReq();
                    }
                    else
                    {
                        GameCommon.ShowTips("领取失败");
                    }

                    break;
            }
        }

        /// <summary>
        /// 更新界面数据 发协议
        /// </summary>
        public void SendViewType(string type = "")
        {
            // Maps a view key to its data request; an empty or unknown key sends nothing. The
            // comparison is case-sensitive, so "DailyTask" matches nothing while "dailyTask"
            // fetches task info.
            if (Homepage.Equals(type))
            {
                SendMsgUserBackHomepageInfo();
            }else if (LoginReward.Equals(type))
            {
                SendMsgUserBackSignInInfo();
            }else if (DailyTask.Equals(type))
            {
                SendMsgUserBackTaskInfo();
            }else if (Privilege.Equals(type))
            {
                SendMsgUserBackPrivilegeInfo();
            }
        }

        /// <summary>
        /// 获取简单道具奖励显示
        /// </summary>
        /// <param name="rewardList"></param>
        private void ShowReward(List<UserBackRewardInfo> rewardList)
        {
            var rewards = new List<RewardItem>();
            for (var i = 0; i < rewardList.Count; i++)
            {
                var reward = rewardList[i];
                // Uses pic_yuan when it is set and falls back to pic when pic_yuan is null or
                // empty; all items from one reply open together in a single normal popup.
                if (string.IsNullOrEmpty(reward.pic_yuan))
                {
                    rewards.Add(new RewardItem(reward.itemId, reward.pic,
                        reward.desc, reward.count));
                }
                else
                {
                    rewards.Add(new RewardItem(reward.itemId, reward.pic_yuan,
                        reward.desc, reward.count));
                }
            }
            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewards);
        }
        
        /// <summary>
        /// 活动界面关掉
        /// </summary>
        public void CloseWindow()
        {
            // The red-dot request, the window close and the activity update run inside the sound
            // callback, so they happen only when PlayVoiceWithCallback invokes it.
            SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
            {
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint(RedConst.GoBackBundle);
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIUserBackMain>(
                    true, null);
                EventCenter.Instance.SendEvent(UIEventType.UI_GAMEGUIDEREWARD_UPDATE_ACTIVITY);
            });
        }

        public void WinClickGA(string btnName, string tab = "")
        {
            MonoSingleton<GAHelper>.Instance.GAUserBackBtnClick(btnName, tab);
        }

        /// <summary>
        /// Cached reward prefab; it stays null until a LoadReward callback sets it, and after that
        /// every call instantiates from it directly.
        /// </summary>
        private GameObject UserBackReward { get; set; }

        /// <summary>
        /// While the prefab is not cached, each call starts its own async load and builds its items
        /// in that load's callback, so items appear only after the load completes; once the prefab
        /// is cached, items are built immediately.
        /// </summary>
        public void CreateRewardItem(List<UserBackRewardInfo> rewards, Transform parent, Color? color = null)
        {
            if (UserBackReward == null)
            {
                LoadReward((obj) =>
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
            // A null parent returns before anything is destroyed or created; because of Unity's
            // null check, this also covers a parent that was destroyed while the prefab was
            // loading.
            if (parent == null)
            {
                return;
            }
            
            if (parent.childCount != 0)
            {
                // Object.Destroy is deferred to the end of the frame, so childCount stays fixed
                // during this loop and every old child is removed; until then the old children
                // remain next to the new items.
                for (var i = 0; i < parent.childCount; i++)
                {
                    Object.Destroy(parent.GetChild(i).gameObject);
                }
            }

            // Creates one prefab instance per reward and gives each a UIUserBackReward component,
            // which fills in the picture and count and applies the optional text color.
            for (var i = 0; i < rewards.Count; i++)
            {
                var item = Object.Instantiate(UserBackReward, parent);
                item.AddComponent<UIUserBackReward>().Init(rewards[i], color);
            }
        }

        private void LoadReward(System.Action<GameObject> callBack)
        {
            // The loaded asset is cast with as, so a result that is not a GameObject reaches the
            // caller as null.
            const string path = "UI/Prefabs/View/activity/userBackReward.prefab";
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof (GameObject), (obj) => { callBack(obj as GameObject); }, true, false);
        }
    }
}
