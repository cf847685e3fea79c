/*
 * Holds the guided-play activity state that GameGuideReward reads, and turns the "dizhu" module's
 * server replies into that state and into windows. Init subscribes MsgRspHandler and Destroy
 * unsubscribes it; the Send and Get methods only post requests, and each result arrives later
 * through MsgRspHandler keyed by action name. A gameGuideInfo reply with autoJoin sets autoOpen
 * and shouldDelay and requests the activity, whose reply then queues the panel on the push list
 * after four seconds instead of opening it at once. Claim replies mark the entry as state 3 in the
 * shared data and raise an update event.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
    public class GameGuideRewardMgr : MonoSingleton<GameGuideRewardMgr>
    {
        public IconInfo guideIconInfo { get; set; }
        public GuideInfo guideInfo { get; set; }
        public ActivityInfo guideActivityInfo { get; set; }
        public bool needShowAcitivityWindow { get; set; }
        public bool autoOpen { get; set; }
        public bool shouldDelay { get; set; }


        /// <summary>
        /// Set by SendGetReward and read when the gameGuideReward reply arrives, to mark that
        /// target claimed.
        /// </summary>
        private int curSelectRewardIndex { get; set; }

        protected override void Init()
        {
            RegisterEvent();
            RegisterMsg();
            // Both flags start false; only a gameGuideInfo reply with autoJoin turns them on.
            autoOpen = false;
            shouldDelay = false;
        }

        public void Destroy()
        {
            UnRegisterMsg();
            UnRegisterEvent();
        }

        private void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", MsgRspHandler);
        }

        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", MsgRspHandler);
        }

        public void RegisterEvent()
        {

        }
        public void UnRegisterEvent()
        {

        }

        private void MsgRspHandler(TMsgBody netpackage)
        {
            // Replies without a deserialized body are ignored for every action.
            if (netpackage.registerObj == null)
            {
                return;
            }
            switch (netpackage.ActionName)
            {
                case "gameGuideActivity":
                    var activityPackage = (netpackage.registerObj as GameGuideActivityPackage);
                    var activityResult = activityPackage?.result;
                    if (activityResult != null)
                    {
                        GameCommon.ColorDebug("dev say gameGuideActivityInfo");
                        guideActivityInfo = activityResult.activityInfo;
                        // A null activity or a roomId of 0 or below counts as ended: a tip is
                        // shown, the icon data is cleared and the icon event is sent.
                        if (guideActivityInfo != null && guideActivityInfo.roomId > 0)
                        {

                            // The delayed push path is taken once, because shouldDelay is cleared,
                            // and a later activity reply opens the window directly.
                            if (guideInfo != null && guideInfo.autoJoin && shouldDelay)
                            {
                                GameCommon.DelayExecute(4f, (obj) =>
                                {
                                    Singleton<PushWindowMgr>.Instance.toPushWindowList.Add("popwnd.gameGuideReward");
                                    // StartPushWindow is called only when this entry is the only
                                    // one in the queue.
                                    if (Singleton<PushWindowMgr>.Instance.toPushWindowList.Count == 1)
                                    {
                                        Singleton<PushWindowMgr>.Instance.StartPushWindow();
                                    }
                                });

                                shouldDelay = false;
                                return;
                            }


                            DDZUIMgr.Instance.OpenWindow<GameGuideReward>();
                        }
                        else
                        {
                            GameCommon.ShowTips("活动已结束");
                            guideIconInfo = null;
                            EventCenter.Instance.SendEvent(EventIDs.GAME_GUIDE_SHOW_ICON);
                        }
                    }

                    break;
                case "gameGuideReward":
                    var rewardPackage = (netpackage.registerObj as GameGuideRewardPackage);
                    var rewardResult = rewardPackage?.result;
                    if (rewardResult != null && rewardResult.isOk)
                    {
                        GameCommon.ColorDebug("dev say gameGuideRewardInfo");
                        ShowRewardWindow(rewardResult.rewards);
                        // Uses the index saved by SendGetReward; the reply itself is not read for
                        // it here.
                        guideActivityInfo.targetInfo[curSelectRewardIndex].state = 3;
                        EventCenter.Instance.SendEvent(EventIDs.GAME_GUIDE_UPDATE_ITEMS);
                    }
                    break;
                case "gameGuideExtraReward":
                    var extraRewardPackage = (netpackage.registerObj as GameGuideRewardPackage);
                    var extraRewardResult = extraRewardPackage?.result;
                    if (extraRewardResult != null && extraRewardResult.isOk)
                    {
                        GameCommon.ColorDebug("dev say gameGuideExtraRewardInfo");
                        ShowRewardWindow(extraRewardResult.rewards);
                        // Marks the extra reward claimed locally, then raises the update event.
                        guideActivityInfo.extraRewards.state = 3;
                        EventCenter.Instance.SendEvent(EventIDs.GAME_GUIDE_UPDATE_EXTRA_REWARDS);
                    }
                    break;
                case "gameGuideIcon":
                    var iconPackage = (netpackage.registerObj as GameGuideIconPackage);
                    var iconResult = iconPackage?.result;
                    if (iconResult != null)
                    {
                        GameCommon.ColorDebug("dev say gameGuideIconInfo");
                        guideIconInfo = iconResult.iconInfo;
                        EventCenter.Instance.SendEvent(EventIDs.GAME_GUIDE_SHOW_ICON);
                    }
                    break;
                case "gameGuideInfo":
                    var infoPackage = (netpackage.registerObj as GameGuideInfoPackage);
                    var infoResult = infoPackage?.result;
                    if (infoResult != null)
                    {
                        GameCommon.ColorDebug("dev say gameGuideInfo");
                        guideInfo = infoResult.guideInfo;
                        // Without autoJoin no activity request is sent; a different popup id is
                        // queued after four seconds instead.
                        if (guideInfo.autoJoin) //自动弹窗
                        {
                            // Both flags are set before the request, so the activity reply that
                            // follows takes the delayed push path.
                            shouldDelay = autoOpen = true;
                            GetActivityInfo();
                        }
                        else
                        {
                            GameCommon.DelayExecute(4f, (obj) =>
                            {
                                Singleton<PushWindowMgr>.Instance.toPushWindowList.Add("popwnd.uijiesuanGuide");
                                if (Singleton<PushWindowMgr>.Instance.toPushWindowList.Count == 1)
                                {
                                    Singleton<PushWindowMgr>.Instance.StartPushWindow();
                                }
                            });
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        public void ShowRewardWindow(List<ActivityReward> getRewards)
        {
            // Each server reward becomes a RewardItem with 0 as its last argument, and the VIP
            // list is passed empty.
            if (getRewards == null) return;

            List<RewardItem> normalRewards = new List<RewardItem>();
            normalRewards.Clear();
            List<RewardItem> vipRewards = new List<RewardItem>();
            vipRewards.Clear();

            for (int i = 0; i < getRewards.Count; i++)
            {
                RewardItem item = new RewardItem(getRewards[i].itemId, getRewards[i].pic, getRewards[i].desc, getRewards[i].count, 0);
                normalRewards.Add(item);
            }

            UI.UIRewardPopupsMgr.Instance.OpenWindowNormal(normalRewards, null, "确定", null, "", vipRewards, null);
        }

        public void GetActivityInfo()
        {
            // The reply comes back to MsgRspHandler as "gameGuideActivity".
            BaseNetSendPackage basePackage = QMessageTools.GetBaseSendPackage("dizhu", "gameGuideActivity");
            QMsgService.Instance.SendMsg(basePackage);
        }

        public void SendGetReward(int index)
        {
            curSelectRewardIndex = index;
            BaseNetSendPackage basePackage = QMessageTools.GetBaseSendPackage<GameGuideRewardVo>("dizhu", "gameGuideReward");
            (basePackage.@params as GameGuideRewardVo).targetIndex = index;
            QMsgService.Instance.SendMsg(basePackage);
        }

        public void SendGetExtraReward()
        {
            // Uses the same parameter type as SendGetReward but leaves targetIndex unset.
            BaseNetSendPackage basePackage = QMessageTools.GetBaseSendPackage<GameGuideRewardVo>("dizhu", "gameGuideExtraReward");
            QMsgService.Instance.SendMsg(basePackage);
        }

        public void SendGetIconInfo()
        {
            BaseNetSendPackage basePackage = QMessageTools.GetBaseSendPackage("dizhu", "gameGuideIcon");
            QMsgService.Instance.SendMsg(basePackage);
        }
    }
}
