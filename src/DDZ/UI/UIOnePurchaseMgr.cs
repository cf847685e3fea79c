/*
 * Holds the latest one-purchase offer for the UI. At Init the singleton subscribes to the "dizhu"
 * message channel. SendMsgOnePurchaseInfo sends a request with action AN_ONEPURCHASE_INFO. When a
 * reply with that action arrives, MsgHandler stores its result, sets showOnePurchaseIcon from
 * whether an offer is present, and raises EVENT_ONEPURCHASE_INIT. The plain classes describe the
 * shape of the reply.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ.UI
{
    public class OnePurchaseInfoResult
    {
        public OnePurchaseInfo info { get; set; }
    }

    public class OnePurchaseInfo
    {
        public string startTime { get; set; }
        public string endTime { get; set; }
        public OnePurchaseProductInfo productInfo { get; set; }
        public string desc { get; set; }
        public List<OnePurchaseReward> rewards { get; set; }
        public string title { get; set; }
        public string icon { get; set; }
    }

    public class OnePurchaseProductInfo
    {
        public string id { get; set; }
        public string name { get; set; }
        public string nameurl { get; set; }
        public string price { get; set; }
        public string buy_type { get; set; }
    }

    public class OnePurchaseReward
    {
        public int count { get; set; }
        public string desc { get; set; }
        public string itemId { get; set; }
        public string pic { get; set; }
    }

    public class UIOnePurchaseMgr : MonoSingleton<UIOnePurchaseMgr>
    {
        /// <summary>
        /// Used both as the request's action and to pick the matching reply out of every dizhu
        /// message.
        /// </summary>
        public const string AN_ONEPURCHASE_INFO = "alipay_1fengou";

        public OnePurchaseInfoResult onePurchaseInfo;
        public bool showOnePurchaseIcon;

        protected override void Init()
        {
            RegisterMsgHandler();
        }

        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", MsgHandler);
        }

        private void MsgHandler(TMsgBody netpackage)
        {
            var actionName = netpackage.ActionName;
            if (actionName == AN_ONEPURCHASE_INFO)
            {
                onePurchaseInfo = (netpackage.registerObj as OnePurchaseInfoPackage).result;
                // A null info means there is no offer, so the icon flag is cleared; the stored
                // result is still replaced.
                if (onePurchaseInfo.info != null)
                {
                    showOnePurchaseIcon = true;
                }
                else
                {
                    showOnePurchaseIcon = false;
                }

                // Raised in both branches so listeners can re-read showOnePurchaseIcon after every
                // reply.
                EventCenter.Instance.SendEvent(EventIDEnum.EVENT_ONEPURCHASE_INIT);
            }
        }

        public void SendMsgOnePurchaseInfo()
        {
            var netPackage = QMessageTools.GetBaseSendPackage("dizhu", AN_ONEPURCHASE_INFO);
            QMsgService.Instance.SendMsg(netPackage);
        }
    }
}
