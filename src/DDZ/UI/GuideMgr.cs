/*
 * Holds the new-player guide data returned by the server and sends the guide requests. Init
 * registers ParseMsgSigninInfo for "dizhu" messages. That handler stores the newPlayerGuide,
 * finishNewPlayerGuide and newPlayerGuideRewards results in the three fields, which GuideMain,
 * GuideNewUserReward and the query helpers read later. The three send methods build "dizhu"
 * packages for those same actions, so each response comes back through the same handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ.UI
{
    public class GuideMgr : MonoSingleton<GuideMgr>
    {
        public NewPlayerGuideResult guideResult;

        public FinishNewPlayerGuideResult finishResult;

        public NewPlayerGuideRewardsResult rewardsResult;

        /// <summary>
        /// Registers the message handler once, when the singleton initializes.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            RegisterMsgHandler();
        }

        #region 网络请求相关
        /// <summary>
        /// 新手引导消息 - 注册监听
        /// </summary>
        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", ParseMsgSigninInfo);
        }

        /// <summary>
        /// Sends playMode and type with the finish request; the type field of the response selects
        /// the branch in ParseMsgSigninInfo.
        /// </summary>
        public void SendFinishGuide(string playMode, int type)
        {
            BaseNetSendPackage sendPackage =
                QMessageTools.GetBaseSendPackage<FinishGuideVo>("dizhu", "finishNewPlayerGuide");
            FinishGuideVo finishGuideVo = sendPackage.@params as FinishGuideVo;
            finishGuideVo.playMode = playMode;
            finishGuideVo.type = type;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// Reuses FinishGuideVo as the parameter object but sets only playMode.
        /// </summary>
        public void SendMsgGetReward(string playMode)
        {
            BaseNetSendPackage sendPackage =
                QMessageTools.GetBaseSendPackage<FinishGuideVo>("dizhu",
                    "newPlayerGuideRewards");
            FinishGuideVo finishGuideVo = sendPackage.@params as FinishGuideVo;
            finishGuideVo.playMode = playMode;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendMsgForNewPlayerGuide()
        {
            BaseNetSendPackage sendPackage =
                QMessageTools.GetBaseSendPackage("dizhu", "newPlayerGuide");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// 解析 新手引导消息
        /// </summary>
        /// <param name="netpackage"></param>
        private void ParseMsgSigninInfo(TMsgBody netpackage)
        {
            // Actions other than the three cases below fall through the switch and are ignored.
            string Action = netpackage.ActionName;
            switch (Action)
            {
                case "newPlayerGuide":
                    // Each newPlayerGuide response replaces guideResult. GuideMain opens only when
                    // the lobby view exists with an x scale above 0.5 (for example 1, not 0) and
                    // stepOne has at least one entry.
                    guideResult = (netpackage.registerObj as NewPlayerGuidePackage).result;
                    var lobbyUI = DDZUIMgr.Instance.GetWindowView<UILobbyView>();
                    if (lobbyUI != null && lobbyUI.transform.localScale.x > 0.5f)
                    {
                        if(isShowGuideMainView())
                        DDZUIMgr.Instance.OpenWindow<GuideMain>();
                    }
                    break;
                case "finishNewPlayerGuide":
                    finishResult = (netpackage.registerObj as FinishNewPlayerGuidePackage).result;
                    // Type 1 shows only the first reward. The room request goes out after that
                    // popup is confirmed, or immediately when there are no rewards.
                    // UI_TABLEXL_GUIDE_FINISH is sent in both cases.
                    if (finishResult.type == 1)
                    {
                        if (finishResult?.rewards.Count > 0)
                        {
                            List<RewardItem> rewardItems = new List<RewardItem>();
                            RewardItem rewardItem = new RewardItem(finishResult.rewards[0].itemId,
                                finishResult.rewards[0].count, "");
                            rewardItems.Add(rewardItem);
                            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItems, () =>
                            {
                                UIRewardPopupsMgr.Instance.CloseWindowNormal();
                                RoomMgr.Instance.SendReqChooseRoom(finishResult.playMode, 1);
                            }, "确定");
                        }
                        else
                        {
                            RoomMgr.Instance.SendReqChooseRoom(finishResult.playMode, 1);
                        }
                        
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_FINISH);
                    }
                    else if (finishResult.type == 2)
                    {
                        // Type 2 opens the reward popup only when rewards are present; any type
                        // other than 1 or 2 does nothing here.
                        if (finishResult?.rewards.Count >0)
                        {
                            DDZUIMgr.Instance.OpenWindow<UIGuideRewardPopupView>();
                        }
                    }
                    break;
                case "newPlayerGuideRewards":
                    // The reward list is shown only when it has entries, but GuideReward is closed
                    // and curModeStr cleared on every response.
                    rewardsResult = (netpackage.registerObj as NewPlayerGuideRewardsPackage).result;
                    if (rewardsResult?.rewards.Count > 0)
                    {
                        ShowRewards();
                    }
                    DDZUIMgr.Instance.CloseWindow<GuideReward>();
                    MonoSingleton<GuideManager>.Instance.curModeStr = null;
                    break;
            }
        }

        /// <summary>
        /// Converts each reward into a RewardItem; count is cast to int before it is passed on.
        /// </summary>
        private void ShowRewards()
        {
            List<RewardItem> rewardItems = new List<RewardItem>();
            foreach (var VARIABLE in rewardsResult.rewards)
            {
                string itemId = VARIABLE.itemId;
                string icon = VARIABLE.pic;
                string content = VARIABLE.desc;
                int count = (int)VARIABLE.count;
                rewardItems.Add(new RewardItem(itemId, icon, content, count));
            }

            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItems, null, "确定");
        }

        #endregion

        /// <summary>
        /// Opens GuideNewUserReward after a 0.5 second delay.
        /// </summary>
        public void ShowGuideNewPlayerWindow()
        {
            GameCommon.DelayExecute(0.5f * 1, (objs) =>
            {
                
                DDZUIMgr.Instance.OpenWindow<GuideNewUserReward>();
                
            }, null);
        }

        /// <summary>
        /// Polls every frame until the lobby view is active, then opens GuideMain.
        /// </summary>
        public IEnumerator LoadGuideWindow()
        {
            yield return new WaitWhile(() => { return !DDZUIMgr.Instance.GetWindowActive<UILobbyView>(); });
            DDZUIMgr.Instance.OpenWindow<GuideMain>();
        }

        /// <summary>
        /// True when stepTwo has no entry for playMode, and also when guideResult is null, because
        /// the null-conditional result then equals null.
        /// </summary>
        public bool TableGuideIsFinish(string playMode)
        {
            return guideResult?.stepTwo.Find(data => data.playMode == (playMode)) == null;
        }

        /// <summary>
        /// True only for the listed modes, compared case-insensitively, whose table guide is also
        /// finished. For example, "GanDengYan" with no stepTwo entry gives true; any unlisted mode
        /// gives false.
        /// </summary>
        public bool TableGuideIsFinishAll(string playMode)
        {
            return (playMode.Equals("xueliubabao", StringComparison.OrdinalIgnoreCase) ||
                    playMode.Equals("xueliubabao_duobao", StringComparison.OrdinalIgnoreCase)||
                    playMode.Equals("xueliubabao_mirror", StringComparison.OrdinalIgnoreCase)||
                    playMode.Equals("xueliubabao_baihua", StringComparison.OrdinalIgnoreCase)||
                    playMode.Equals("gandengyan", StringComparison.OrdinalIgnoreCase)||
                    playMode.Equals("super_guandan", StringComparison.OrdinalIgnoreCase)||
                    playMode.Equals("qiwangwuersan", StringComparison.OrdinalIgnoreCase)||
                    playMode.Equals("zhahongyan", StringComparison.OrdinalIgnoreCase)||
                    playMode.Equals("dark_cards", StringComparison.OrdinalIgnoreCase))
                   && TableGuideIsFinish(playMode);
        }

        public bool isShowGuideMainView()
        {
            // False when guideResult is null, because the lifted comparison null > 0 is false, and
            // false when stepOne is empty.
            return guideResult?.stepOne.Count > 0;
        }
    }
}
