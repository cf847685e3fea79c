/*
 * Handles the gift's network messages on the "dizhu" channel, registering MsgHandle in Init and
 * removing it in OnDestroy. Info replies go to infoResult; an error message shows a tip, otherwise
 * the view window opens if closed, or an update event is raised if it is open. Reward replies go
 * to rewardResult and raise an error or a success event. The two send methods build and send the
 * matching requests. PopPosition and PopItemId carry popup data that items write before raising
 * their detail event.
 */
using UnityEngine;

namespace DDZ.UI
{
    public class UIUnLimitedGiftMgr : MonoSingleton<UIUnLimitedGiftMgr>
    {
        public const string UNLIMITED_GIFT_INFO = "infiniteSurpriseBundleInfo";
        public const string UNLIMITED_GIFT_REWARD = "infiniteSurpriseBundleReward";
        public UnlimitedGiftInfoResult infoResult;
        public UnlimitedGiftRecvResult rewardResult;
        
        public Vector3 PopPosition;
        public string PopItemId;

        protected override void Init()
        {
            RegisterMsgHandler();
        }

        protected override void OnDestroy()
        {
            UnRegisterMsgHandler();
        }

        #region 网络请求业务

        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", MsgHandle);
        }

        private void UnRegisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", MsgHandle);
        }

        private void MsgHandle(TMsgBody netPackage)
        {
            switch (netPackage.ActionName)
            {
                case UNLIMITED_GIFT_INFO:
                    // If registerObj is not this package type, the result is null: the stored
                    // result is cleared and nothing else happens.
                    infoResult = (netPackage.registerObj as UnlimitedGiftInfoPackage)?.result;
                    if (infoResult != null)
                    {
                        if (!string.IsNullOrEmpty(infoResult.errMsg))
                        {
                            GameCommon.ShowTips(infoResult.errMsg);
                            return;
                        }
                        
                        // Opening the window is the only action when it is closed; the update
                        // event goes out only to a window that is already open.
                        if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIUnLimitedGiftView>())
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIUnLimitedGiftView>();
                            return;
                        }
                        
                        EventCenter.Instance.SendEvent(UIEventType.UI_UNLIMITEE_GIFT_UPDATE);
                    }
                    break;
                case UNLIMITED_GIFT_REWARD:
                    rewardResult = (netPackage.registerObj as UnlimitedGiftRecvPackage)?.result;
                    if (rewardResult != null)
                    {
                        if (!string.IsNullOrEmpty(rewardResult.errMsg))
                        {
                            GameCommon.ShowTips(rewardResult.errMsg);
                            // The error event is raised along with the tip, so listeners learn the
                            // claim failed.
                            EventCenter.Instance.SendEvent(UIEventType.UI_UNLIMITEE_GIFT_RECVRD_ERROR);
                            return;
                        }
                        EventCenter.Instance.SendEvent(UIEventType.UI_UNLIMITEE_GIFT_RECVRD);
                    }
                    break;
            }
        }

        public void SendMsgUnlimitedGiftInfo()
        {
            BaseNetSendPackage pack = QMessageTools.GetBaseSendPackage("dizhu", UNLIMITED_GIFT_INFO);
            QMsgService.Instance.SendMsg(pack);
        }

        public void SendMsgUnlimitedGiftReward()
        {
            BaseNetSendPackage pack = QMessageTools.GetBaseSendPackage<FirstChargeRewardVo>("dizhu", UNLIMITED_GIFT_REWARD);
            QMsgService.Instance.SendMsg(pack);
        }

        #endregion
    }
}
