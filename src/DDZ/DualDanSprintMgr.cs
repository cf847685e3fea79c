/*
 * Keeps the latest sprint-progress result from the "dizhu" message channel and turns server
 * replies into UI actions. Init registers OnReceiveMsg once, and each Send method posts a request
 * whose reply returns through OnReceiveMsg under the same action name. Info replies are stored in
 * sprintResult, and then either the progress window is opened or an event tells the open window to
 * refresh. A successful reward reply shows a popup and then requests fresh info, so sprintResult
 * is reloaded after every claim; a failed one only shows the server's error text.
 */
using System.Collections.Generic;
using DDZ.UI;
using EvmeTia;
using UnityEngine;

namespace DDZ
{
    public class DualDanSprintMgr : Singleton<DualDanSprintMgr>
    {
        /// <summary>
        /// Holds the last successful info result. It is replaced only when isOk is true, so a
        /// failed reply leaves the earlier value for the window to read.
        /// </summary>
        public DualDanSprintResult sprintResult;

        protected override void Init()
        {
            base.Init();
            // Registration happens once, here. The handler receives every "dizhu" message and
            // ignores action names that it does not match.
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
                case "dualDanSprintInfo":
                    DualDanSprintHandler(netpackage);
                    break;
                case "dualDanSprintPersonalReward":
                    // The personal and total reward actions share one payload type and the same
                    // flow: show the popup, then re-request info so that claimed state comes back
                    // from the server.
                    var preward = (netpackage.registerObj as DualDanSprintRewardPackage).result;
                    if (preward.isOk)
                    {
                        ShowRewardView(preward.rewards);
                        SendDualDanSprintInfoVo();
                    }
                    else
                    {
                        GameCommon.ShowTips(preward.errMsg);
                    }
                    break;
                case "dualDanSprintTotalReward":
                    var treward = (netpackage.registerObj as DualDanSprintRewardPackage).result;
                    if (treward.isOk)
                    {
                        ShowRewardView(treward.rewards);
                        SendDualDanSprintInfoVo();
                    }
                    else
                    {
                        GameCommon.ShowTips(treward.errMsg);
                    }
                    break;
            }
        }

        public void DualDanSprintHandler(TMsgBody netpackage)
        {
            var result = (netpackage.registerObj as DualDanSprintPackage).result;
            if (result.isOk)
            {
                sprintResult = result;
                // A closed window is simply opened, because it can read sprintResult itself. If
                // the window is already open, the event asks it to redraw from the new
                // sprintResult.
                if (!DDZUIMgr.Instance.GetWindowActive<DualDanNewYearProgress>())
                {
                    DDZUIMgr.Instance.OpenWindow<DualDanNewYearProgress>(view =>
                    {
                        DualDanMainMgr.Instance.HideMainView(false);
                    });
                }
                else
                {
                    EventCenter.Instance.SendEvent(EventID.EVENT_DUAL_DAN_SPRINT_INFO);
                }
            }
        }

        public void ShowRewardView(List<DualDanPuzzleRewardItem> rewards)
        {
            // A null list shows no popup; an empty list still opens one with no items.
            if (rewards == null) return;
            List<RewardItem> rewardItems = new List<RewardItem>();
            foreach (var i in rewards)
            {
                var itemId = i.itemId;
                var name = "";
                var icon = "";
                int count = (int)i.count;
                // Only the item id and count come from the server. Name and icon are passed as
                // empty strings, and the last argument is 0.
                rewardItems.Add(new RewardItem(itemId, name, icon, count, 0));
            }
            Singleton<DualDanMainMgr>.Instance.OpenRewardPopup(rewardItems,null,3f);
        }
        
        #region 请求相关
        /// <summary>
        /// No request fields are set. The reply comes back as "dualDanSprintInfo" and is handled by
        /// DualDanSprintHandler.
        /// </summary>
        public void SendDualDanSprintInfoVo()
        {
            var sendVo = QMessageTools.GetBaseSendPackage<DualDanPuzzleInfoSendVo>("dizhu", "dualDanSprintInfo");
            var param = sendVo.@params as DualDanPuzzleInfoSendVo;
            QMsgService.Instance.SendMsg(sendVo);
        }

        /// <summary>
        /// The reply comes back as "dualDanSprintPersonalReward". On success it triggers another
        /// info request.
        /// </summary>
        public void SendDualDanSprintPersonalReward()
        {
            var sendVo = QMessageTools.GetBaseSendPackage<DualDanPuzzleInfoSendVo>("dizhu", "dualDanSprintPersonalReward");
            var param = sendVo.@params as DualDanPuzzleInfoSendVo;
            QMsgService.Instance.SendMsg(sendVo);
        }

        /// <summary>
        /// The reply comes back as "dualDanSprintTotalReward" and follows the same flow as the
        /// personal claim.
        /// </summary>
        public void SendDualDanSprintTotalReward()
        {
            var sendVo = QMessageTools.GetBaseSendPackage<DualDanPuzzleInfoSendVo>("dizhu", "dualDanSprintTotalReward");
            var param = sendVo.@params as DualDanPuzzleInfoSendVo;
            QMsgService.Instance.SendMsg(sendVo);
        }
        #endregion
    }
}
