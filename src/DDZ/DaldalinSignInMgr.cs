/*
 * Runs the exclusive sign-in flow through "dizhu" server actions. SendBaseReq asks for the sign-in
 * state and SendReqTask claims today's reward. Replies come back through ReceiveMsg, which either
 * stores the state and opens the view, or patches the stored state after a claim so the view can
 * refresh from an event without another request. A failure shows a tip with either a generic
 * network message or the server's errMsg.
 */
using System.Collections.Generic;
using System.Linq;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
/// <summary>
/// Handles the exclusive sign-in: it fetches state, opens UIDaldalinSignInView and claims the daily
/// reward.
/// </summary>
public class DaldalinSignInMgr : MonoSingleton<DaldalinSignInMgr>
{
    /// <summary>
    /// 基本信息
    /// </summary>
    public DaldalinSignInBasePackageResult DaldalinSignInBasePackageResult { get; private set; }
    
    protected override void RegisterMsg()
    {
        QMsgService.Instance.RegisterMsg("dizhu", ReceiveMsg);
    }

    protected override void UnRegisterMsg()
    {
        QMsgService.Instance.UnregisterMsg("dizhu", ReceiveMsg);
    }

    private void ReceiveMsg(TMsgBody netpackage)
    {
        // Replies without a parsed body, or from another channel, are ignored.
        if (netpackage.registerObj == null || netpackage.Name != "dizhu")
        {
            return;
        }

        switch (netpackage.ActionName)
        {
            case "exclusiveSignInInfo":
                // A body of another package type becomes null through the as-cast, and the
                // callback reports it as a network error.
                DaldalinSignInBasePackageResult = (netpackage.registerObj as DaldalinSignInBasePackage)?.result;
                BaseInfoServerCallback();
                break;

            case "exclusiveSignInReward":
                var result = (netpackage.registerObj as DaldalinSignInTaskPackage)?.result;
                GetRewardsServerCallback(result);
                break;
        }
    }

    private void BaseInfoServerCallback()
    {
        if (DaldalinSignInBasePackageResult == null)
        {
            GameCommon.ShowTips("网络异常，请稍后再试~");
            return;
        }

        if (!DaldalinSignInBasePackageResult.isOk)
        {
            GameCommon.ShowTips(DaldalinSignInBasePackageResult.errMsg);
            return;
        }
        // Opens the view only when it is not already shown, so a repeated reply while it is open
        // just updates the stored state.
        if(!DDZUIMgr.Instance.GetWindowActive<UIDaldalinSignInView>())
        {
            DDZUIMgr.Instance.OpenWindow<UIDaldalinSignInView>();
        }       
    }

    private void GetRewardsServerCallback(DaldalinSignInTaskPackageResult result)
    {
        if (result == null)
        {
            GameCommon.ShowTips("网络异常，请稍后再试~");
            return;
        }

        if (!result.isOk)
        {
            GameCommon.ShowTips(result.errMsg);
            return;
        }

        // The stored state is patched locally instead of fetched again: one more signed day, today
        // marked as received, then listeners refresh and the rewards pop up. This needs an info
        // reply to have stored a state first.
        DaldalinSignInBasePackageResult.signInDays++;
        DaldalinSignInBasePackageResult.todayReceived = 1;
        EventCenter.Instance.SendEvent(ConstValue.DaldalinSignInEvt.UPDATE_EXCLUSIVESIGNIN_STATE);
        ShowRewards(result.rewards);
    }

    /// <summary>
    /// 获取任务基本信息
    /// </summary>
    public void SendBaseReq()
    {
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "exclusiveSignInInfo");
        QMsgService.Instance.SendMsg(package);
    }
    /// <summary>
    /// 领取任务奖励
    /// </summary>
    public void SendReqTask()
    {
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "exclusiveSignInReward");
        QMsgService.Instance.SendMsg(package);
    }

    private void ShowRewards(List<DaldalinSignInRewards> rewards)
    {
        if (rewards != null && rewards.Count > 0)
        {
            // Each reward becomes a RewardItem of its itemId and count; levelType is not carried
            // over. A null or empty list shows no popup.
            var showRewards = rewards
                .Select(data => new {data, data.itemId})
                .Select(a => new {a, a.data.count})
                .Select(a => new RewardItem(a.a.itemId, a.count)).ToList();
            UIRewardPopupsMgr.Instance.OpenWindowNormal(showRewards,null);
        }
    }

    public void ClearData()
    {
        // After clearing, the stored state stays null until the next info reply.
        DaldalinSignInBasePackageResult = null;
    }
}
         
    /// <summary>
    /// 服务器回包
    /// </summary>
    public class DaldalinSignInBasePackage : BaseNetReadPackage
    {
        public DaldalinSignInBasePackageResult result { get; set; }
    }

    public class DaldalinSignInBasePackageResult
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public int signInDays { get; set; }
        public int todayReceived  { get; set; }
        public int leftTime { get; set; }
        public List<List<DaldalinSignInRewards>> rewards { get; set; }
    }

    public class DaldalinSignInTaskPackage : BaseNetReadPackage
    {
        public DaldalinSignInTaskPackageResult result { get; set; }
    }
    public class DaldalinSignInTaskPackageResult
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public List<DaldalinSignInRewards> rewards { get; set; }
    }
    public class DaldalinSignInRewards
    {
        public string itemId { get; set; }
        public long count { get; set; }
        /// <summary>
        /// Keeps 1 unless the reply sets it.
        /// </summary>
        public int levelType { get; set; } = 1;
    }
}
