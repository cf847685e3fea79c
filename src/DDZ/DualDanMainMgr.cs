/*
 * Holds the activity-wide state of the DualDan event. SendDualDanInfoVo asks the server for dates,
 * remaining time, VIP reward values, sprint flags, firework count and red-dot state. OnReceiveMsg
 * caches these, then routes by entryType to the hall view or to the sprint, task or turntable
 * manager. entryType is reset to HALL after any non-hall entry, so it steers just one reply. Each
 * successful reply also rearms a single end timer that shows a tip, raises the end event and
 * returns to the lobby. The remaining members are shared UI helpers: a reward popup paired with a
 * firework view, a config-driven rule window, hall scaling and a countdown coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class DualDanMainMgr : Singleton<DualDanMainMgr>
    {
        /// <summary>
        /// Set by callers before SendDualDanInfoVo to choose where the next successful dualDanInfo
        /// reply leads.
        /// </summary>
        public DualDanEntryType entryType = DualDanEntryType.HALL;
        public bool inSubgame = false;

        public string startTime { get; private set; }
        public string endTime { get; private set; }
        public long leftTime { get; private set; }
        public long endTimestamp { get; private set; }
        public List<int> vipRewardK { get; private set; }
        public bool showSprint { get; private set; }
        public string sprintStartTime { get; set; }
        public string sprintEndTime { get; set; }
        public long sprintEndTimestamp { get; set; }
        public long fireworkCount { get; private set; }
        public DualDanRedPointState redPointState { get; private set; }

        /// <summary>
        /// Handle of the pending end-of-activity callback, kept so a later reply can cancel it
        /// before arming a new one.
        /// </summary>
        private TimeEvent timeEvent1;
        private TimeEvent timeEvent2;

        protected override void Init()
        {
            base.Init();
            RegisterMsg();
        }

        private void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", OnReceiveMsg);
        }

        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", OnReceiveMsg);
        }

        private void OnReceiveMsg(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "dualDanInfo":
                    var dualDanInfo = (netpackage.registerObj as DualDanInfoPackage).result;
                    // A failed reply caches nothing; it sends the player to the lobby with an
                    // activity-ended tip.
                    if (dualDanInfo.isOk)
                    {
                        startTime = dualDanInfo.startTime;
                        endTime = dualDanInfo.endTime;
                        leftTime = dualDanInfo.leftTime;
                        vipRewardK = dualDanInfo.vipRewardK;
                        showSprint = dualDanInfo.showSprint;
                        sprintStartTime = dualDanInfo.sprintStartTime;
                        sprintEndTime = dualDanInfo.sprintEndTime;
                        fireworkCount = dualDanInfo.fireworkCount;
                        redPointState = dualDanInfo.redPointState;
                        endTimestamp = dualDanInfo.endTimestamp;
                        sprintEndTimestamp = dualDanInfo.sprintEndTimestamp;

                        // HALL opens or refreshes the hall. The other entry types hand off to
                        // their own manager's request, and the reset makes any later reply land in
                        // the hall.
                        if (entryType == DualDanEntryType.HALL)
                        {
                            OpenDualDanHall();
                        }
                        else if (entryType == DualDanEntryType.SPRINT)
                        {
                            // 只有开启了冲刺，点入口才走进入冲刺逻辑
                            DualDanSprintMgr.Instance.SendDualDanSprintInfoVo();

                            // 重置入口类型，后续所有入口都是进入大厅
                            entryType = DualDanEntryType.HALL;
                        }
                        else if (entryType == DualDanEntryType.TASK)
                        {
                            DualDanTaskMgr.Instance.SendDualDanTaskInfoVo();

                            // 重置入口类型，后续所有入口都是进入大厅
                            entryType = DualDanEntryType.HALL;
                        }
                        else if (entryType == DualDanEntryType.TURNTABLE)
                        {
                            DualDanTurntableMgr.Instance.ReqDualDanTurntableInfo(1);

                            // 重置入口类型，后续所有入口都是进入大厅
                            entryType = DualDanEntryType.HALL;
                        }
                        // Rearmed on every successful reply, so leftTime from the newest reply
                        // decides when OnDualDanEnd fires.
                        CheckEndTime();
                        inSubgame = false;
                    }
                    else
                    {
                        DDZ.UI.LobbyMgr.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
                        GameCommon.ShowTips("龙年庆典活动已结束");
                    }
                    break;
            }
        }

        /// <summary>
        /// 活动总数据请求
        /// </summary>
        public void SendDualDanInfoVo()
        {
            var sendPackage = QMessageTools.GetBaseSendPackage<DualDanInfoSendVo>("dizhu", "dualDanInfo");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void OpenRewardPopup(List<RewardItem> rewardItems, Action onClose = null, float autoClose = 3f)
        {
            // Records that the player closed the popup, so the auto-close timer does nothing
            // afterwards.
            var manualClose = false;
            DDZ.UI.UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItems, () =>
            {
                manualClose = true;
                OnCloseRewardView(onClose);
            });

            // With autoClose of 0 or less, no timer is set and the popup stays until closed by
            // hand. With the default of 3, it closes after 3 unless already closed.
            if (autoClose > 0f)
            {
                DDZ.UI.Timer.DelayCallBack(autoClose, param =>
                {
                    if (!manualClose)
                    {
                        OnCloseRewardView(onClose);
                    }
                });
            }

            // The firework view opens with every popup and is closed together with it in
            // OnCloseRewardView.
            DDZUIMgr.Instance.OpenWindow<DualDanRewardFireworkView>();
        }

        private void OnCloseRewardView(Action onClose = null)
        {
            DDZ.UI.UIRewardPopupsMgr.Instance.CloseWindowNormal();
            DDZUIMgr.Instance.CloseWindow<DualDanRewardFireworkView>();
                
            // Runs after both the popup and the firework view are closed, so windows opened from
            // onClose appear without them.
            onClose?.Invoke();
        }

        public void OpenRuleView(string rule)
        {
            // Looks up the "rule" config entry keyed by the given name. When none exists, no
            // window opens. A missing title or content leaves that field at its default.
            if (ConfigFormMgr.Instance.TryGetConfigItem("rule", out var config, rule))
            {
                var viewData = new CommonRuleViewData();

                if (config.TryGetString(out var title, "title"))
                {
                    viewData.title = title;
                }

                if (config.TryGetString(out var content, "content"))
                {
                    viewData.content = content;
                }

                DDZUIMgr.Instance.OpenWindow<UICommonRule>(null, viewData);
            }
        }

        private void OpenDualDanHall()
        {
            // When the hall is not open, it is opened and sub views are closed in its open
            // callback. When it is already open, sub views close right away and the reconnect
            // event asks the open hall to refresh.
            if (!DDZUIMgr.Instance.GetWindowActive<DualDanMainView>())
            {
                NormalMainView();
                DDZUIMgr.Instance.OpenWindow<DualDanMainView>(view =>
                {
                    CloseSubViews();
                });
            }
            else
            {
                NormalMainView();
                CloseSubViews();
                EventCenter.Instance.SendEvent(EventID.DualDanActivity_Reconnect);
            }
        }

        private void CloseSubViews()
        {
            if (DDZUIMgr.Instance.GetWindowActive<DualDanNewYearProgress>())
            {
                DDZUIMgr.Instance.CloseWindow<DualDanNewYearProgress>();
            }
        }

        private void CheckEndTime()
        {
            // Destroys the previous timer first, so at most one end callback is pending.
            if (timeEvent1 != null) Timer.DestroyTimer(timeEvent1);
            timeEvent1 = DDZ.UI.Timer.DelayCallBack(leftTime, OnDualDanEnd);
        }

        private void OnDualDanEnd(params object[] param)
        {
            GameCommon.ShowTips("新年庆典活动已结束");
            EventCenter.Instance.SendEvent(EventID.DualDanActivity_OnActivityEnd);
            DDZ.UI.LobbyMgr.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
        }

        public void ClearTimeEvent()
        {
            if (timeEvent1 != null) Timer.DestroyTimer(timeEvent1);
            if (timeEvent2 != null) Timer.DestroyTimer(timeEvent2);
        }

        public void NormalMainView()
        {
            // Restores the hall and background to full scale. HideMainView shrinks them, so views
            // are hidden without being closed.
            DualDanMainView mainView = DDZUIMgr.Instance.GetWindowView<DualDanMainView>();
            if (mainView != null)
            {
                mainView.ScaleNormal();
            }

            UIBackgroundView background = DDZUIMgr.Instance.GetWindowView<UIBackgroundView>();
            if (background != null)
            {
                background.gameObject.transform.localScale = Vector3.one;
            }
        }

        public void HideMainView(bool hidebg = false)
        {
            DualDanMainView mainView = DDZUIMgr.Instance.GetWindowView<DualDanMainView>();
            if (mainView != null)
            {
                mainView.ScaleHide();
            }

            // The background is scaled to zero only on request; by default only the hall is
            // hidden.
            if (hidebg)
            {
                UIBackgroundView background = DDZUIMgr.Instance.GetWindowView<UIBackgroundView>();
                if (background != null)
                {
                    background.gameObject.transform.localScale = Vector3.zero;
                }
            }
        }

        public IEnumerator IELeftTimeCountdown(Text label, long second)
        {
            int daySecond = 24 * 60 * 60;
            int hourSecond = 60 * 60;
            int minSecond = 60;
            // Each step shows the count in the largest unit that fits, plus one, then waits a
            // whole unit. For 90000 seconds: 90000/86400 = 1, so it shows 2 days and waits 86400.
            // That leaves 3600, and 3600/3600 = 1 shows 2 hours and waits 3600. second is then 0
            // and the loop ends.
            while (second > 0)
            {
                if (second >= daySecond)
                {
                    label.text = string.Format("剩余时间：{0}天", (second / daySecond) + 1);
                    yield return new WaitForSeconds(daySecond);
                    second -= daySecond;
                }
                else if (second >= hourSecond)
                {
                    label.text = string.Format("剩余时间：{0}小时", (second / hourSecond) + 1);
                    yield return new WaitForSeconds(hourSecond);
                    second -= hourSecond;
                }
                else if (second >= minSecond)
                {
                    label.text = string.Format("剩余时间：{0}分钟", (second / minSecond) + 1);
                    yield return new WaitForSeconds(minSecond);
                    second -= minSecond;
                }
                else
                {
                    // Under a minute, it shows 1 minute and sets second to -1, leaving the loop
                    // without waiting.
                    label.text = string.Format("剩余时间：1分钟");
                    second = -1;
                }
            }
        }
    }
}
