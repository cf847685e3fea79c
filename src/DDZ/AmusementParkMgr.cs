/*
 * Handles the amusement park entrance on the client. It hooks into the dizhu channel through the
 * base singleton's register and unregister overrides and stores the info and reward replies in
 * public fields. It notifies views through EventCenter. OpenView records which activity to show
 * before it opens the park window.
 */
using QFramework;
using UnityEngine;
using DDZ.UI;

namespace DDZ
{
    public class AmusementParkMgr : Singleton<AmusementParkMgr>
    {
        public AmusementParkEntranceInfoResult entranceInfo;
        public AmusementParkEntranceRewardResult entranceReward;

        /// <summary>
        /// Set by OpenView before the window opens. It is None when OpenView is called with no
        /// argument.
        /// </summary>
        public APActType openType;

        /// <summary>
        /// Calls the base method first, then adds this manager's own channel handler.
        /// </summary>
        protected override void RegisterMsg()
        {
            base.RegisterMsg();
            QMsgService.Instance.RegisterMsg("dizhu", OnReceiveMsg);
        }

        protected override void UnRegisterMsg()
        {
            base.UnRegisterMsg();
            QMsgService.Instance.UnregisterMsg("dizhu", OnReceiveMsg);
        }

        private void OnReceiveMsg(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "amusementParkEntranceInfo":
                    AmusementParkEntranceInfoHandler(netpackage);
                    break;
                case "amusementParkEntranceReward":
                    AmusementParkEntranceRewardHandler(netpackage);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A failure only shows the message; entranceInfo keeps the last successful value.
        /// </summary>
        private void AmusementParkEntranceInfoHandler(TMsgBody netpackage)
        {
            AmusementParkEntranceInfoResult result = (netpackage.registerObj as AmusementParkEntranceInfoPackage).result;
            if (result.isOk)
            {
                entranceInfo = result;
                EventCenter.Instance.SendEvent(UIEventType.UI_AMUSEMENTPARK_ONUPDATE);
            }
            else
            {
                GameCommon.ShowTips(result.errMsg);
            }
            
        }

        /// <summary>
        /// On success the event carries no data, so the reward is available only through
        /// entranceReward.
        /// </summary>
        private void AmusementParkEntranceRewardHandler(TMsgBody netpackage)
        {
            AmusementParkEntranceRewardResult result = (netpackage.registerObj as AmusementParkEntranceRewardPackage).result;
            if (result.isOk)
            {
                entranceReward = result;
                EventCenter.Instance.SendEvent(UIEventType.UI_AMUSEMENTPARK_ONREWARD);
            }
            else
            {
                GameCommon.ShowTips(result.errMsg);
            }
        }

        /// <summary>
        /// openType is stored before OpenWindow is called, so the value is already in place while
        /// the window opens.
        /// </summary>
        public void OpenView(APActType type = APActType.None)
        {
            openType = type;
            DDZUIMgr.Instance.OpenWindow<UIAmusementParkView>();
        }

        /// <summary>
        /// 请求游乐园数据
        /// </summary>
        public void ReqAmusementParkEntranceInfo()
        {
            //发送消息
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "amusementParkEntranceInfo");
            // The reply arrives through OnReceiveMsg under the action name
            // amusementParkEntranceInfo.
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 请求游乐园奖励（rewardType=2,是免费大转盘奖励）
        /// </summary>
        /// <param name="rewardType"></param>
        public void ReqAmusementParkEntranceReward(int rewardType)
        {
            //发送消息
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<AmusementParkEntranceRewardVo>("dizhu", "amusementParkEntranceReward");
            (package.@params as AmusementParkEntranceRewardVo).rewardType = rewardType;
            // The reply comes back as amusementParkEntranceReward and is stored in entranceReward
            // on success.
            QMsgService.Instance.SendMsg(package);
        }
    }
}
