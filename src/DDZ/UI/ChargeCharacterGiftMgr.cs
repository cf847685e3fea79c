/*
 * Requests the charge-character gift info on the dizhu message channel and turns the two server
 * replies into UI. The info reply is stored in infoResult and opens the window matching its
 * periodId, or tells an already open one to refresh; the reward reply opens a reward popup.
 * ParseMsgInfo is the single handler registered for the channel and dispatches on ActionName.
 * Replies with a null result are dropped, and replies with isOk false only show errMsg.
 * SendBaseReqInfo starts the flow, and its reply comes back through ParseMsgInfo.
 */
using System.Linq;
using DDZ.UI;
using UnityEngine;

namespace DDZ.UI {
    public class ChargeCharacterGiftMgr : MonoSingleton<ChargeCharacterGiftMgr> {
        /// <summary>
        /// Registration and unregistration use the same channel and the same method so the handler
        /// can be removed again.
        /// </summary>
        protected override void RegisterMsg() {
            QMsgService.Instance.RegisterMsg("dizhu", ParseMsgInfo);
        }

        protected override void UnRegisterMsg() {
            QMsgService.Instance.UnregisterMsg("dizhu", ParseMsgInfo);
        }

        public void SendBaseReqInfo() {
            // Builds a request with no extra parameters; the reply is matched in ParseMsgInfo by
            // this same action name.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "acChargeCharacterInfo");
            QMsgService.Instance.SendMsg(package);
        }

        //解析消息
        void ParseMsgInfo(TMsgBody netpackage) {
         
            switch (netpackage.ActionName) {
                case "acChargeCharacterInfo": {
                    // The as cast yields null for any other package type, and ?. turns that into a
                    // null result, so such replies are ignored without error.
                    var result = (netpackage.registerObj as DualDanChargeCharacterInfoPackage)?.result;

                    if (result != null) {
                        if (result.isOk) {
                            // Stored before a window is chosen, so whatever reads infoResult when
                            // the window opens or the refresh event arrives sees this reply. A
                            // periodId with no case still replaces infoResult but shows nothing.
                            infoResult = result;
                            switch (infoResult.periodId) {
                                case "20240415": {
                                    // If this period's window is not open it is opened; otherwise
                                    // only the refresh event is sent.
                                    if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIChargeCharacterGiftView312>()) {
                                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIChargeCharacterGiftView312>();
                                    } else {
                                        EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANCHARGECHARACYER_REFRESH);
                                    }

                                    break;
                                }
                                case "20240515": {
                                    if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIChargeCharacterGiftView315>()) {
                                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIChargeCharacterGiftView315>();
                                    } else {
                                        EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANCHARGECHARACYER_REFRESH);
                                    }

                                    break;
                                }
                                case "20240615": {
                                    if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIChargeCharacterGiftView316>()) {
                                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIChargeCharacterGiftView316>();
                                    } else {
                                        EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANCHARGECHARACYER_REFRESH);
                                    }

                                    break;
                                }
                                case "20240715": {
                                    if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIChargeCharacterGiftView319>()) {
                                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIChargeCharacterGiftView319>();
                                    } else {
                                        EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANCHARGECHARACYER_REFRESH);
                                    }

                                    break;
                                }
                            }
                        } else {
                            GameCommon.ShowTips(result.errMsg);
                        }
                    }

                    break;
                }
                case "acChargeCharacterReward": {
                    var result = (netpackage.registerObj as DualDanChargeCharacterRewardPackage)?.result;

                    if (result != null) {
                        if (result.isOk) {
                            // Null or empty rewards open no popup.
                            if (result.rewards != null && result.rewards.Count > 0) {
                                // Each reward becomes a RewardItem built from its itemId and
                                // count; the anonymous objects only carry those two values along,
                                // e.g. an entry with itemId "a" and count 3 becomes
                                // RewardItem("a", 3).
                                var rewards = result.rewards
                                                    .Select(item => new { item, item.itemId })
                                                    .Select(a => new { a, a.item.count })
                                                    .Select(a => new RewardItem(a.a.itemId, a.count))
                                                    .ToList();
                                UIRewardPopupsMgr.Instance.OpenWindowNormal(rewards, okBtnDesc: "确定");
                            }
                        } else {
                            GameCommon.ShowTips(result.errMsg);
                        }
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Latest successful info reply; a failed reply leaves the previous value in place.
        /// </summary>
        public DualDanChargeCharacterInfoResult infoResult { get; set; }

        /// <summary>
        /// tipsPos and TipsItemIdInfo are plain storage on the singleton; nothing in this class
        /// reads or writes them.
        /// </summary>
        public Vector3 tipsPos { get; set; }

        public ChargeCharacterRewardItem TipsItemIdInfo { get; set; }
    }
}
