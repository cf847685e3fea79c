/*
 * Runs the wheel-draw activity. SendSiXiangZhuanPanMsg fetches its main data ("acSiXiangZP"), and
 * SendSiXiangZhuanPanActiveMsg sends a draw whose method is single, continuous or stop
 * ("acPlaySiXiangZP"). Replies arrive on the "dizhu" channel and update MainData or DrawData, then
 * raise EventCenter events that the activity view reacts to. In a draw reply, code 2 opens the
 * shop, code 3 handles the draw limit, any other non-zero code shows errMsg, and 0 stores the
 * result.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;


namespace DDZ
{
    /// <summary>
    /// 四象转盘活动新版转盘
    /// </summary>
    public class SiXiangZhuanPanMgr : Singleton<SiXiangZhuanPanMgr>
    {
        /// <summary>
        /// Replaced by every acSiXiangZP reply; OpenShopView reads its productInfo, so it must be
        /// loaded before a code-2 draw reply.
        /// </summary>
        public SiXiangZhuanPanMainResult MainData;
        /// <summary>
        /// Result of the last non-stop draw that succeeded; stop replies only update its method and
        /// reward.
        /// </summary>
        public SiXiangZhuanPanDrawResult DrawData;
        /// <summary>
        /// Method values sent with a draw request and echoed back in drawResult.method.
        /// </summary>
        public static string sendTypeSingle = "single";
        public static string sendTypeContinuous = "continuous";
        public static string sendTypeStop = "stop";


        protected override void Init()
        {
            RegisterMsg();
        }

        public void Destroy()
        {
            UnRegisterMsg();
        }


        #region 请求

        public void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", BagMgrItemDatahandler);
        }
        public void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", BagMgrItemDatahandler);
        }

        public void SendSiXiangZhuanPanMsg()
        {
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage<BaseSendActionVoImpl>("dizhu", "acSiXiangZP");
            QMsgService.Instance.SendMsg(baseSendPackage);
        }

        public void SendSiXiangZhuanPanActiveMsg(string _method)
        {
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage<siXiangZhuanPanSend>("dizhu", "acPlaySiXiangZP");
            (baseSendPackage.@params as siXiangZhuanPanSend).method = _method;
            QMsgService.Instance.SendMsg(baseSendPackage);
        }

        #endregion

        /// <summary>
        /// Registered on the shared "dizhu" channel, so it acts only on the two activity actions
        /// and ignores replies with no body.
        /// </summary>
        protected void BagMgrItemDatahandler(TMsgBody netpackage)
        {
            if (netpackage.registerObj == null)
            {
                return;
            }

            if ("acSiXiangZP".Equals(netpackage.ActionName))
            {
                SiXiangZhuanPanMainPackage body = netpackage.registerObj as SiXiangZhuanPanMainPackage;
                MainData = body.result;
                // On an error code, MainData is still replaced but no view is opened or refreshed.
                if (MainData.code != 0)
                {
                    GameCommon.ShowTips(MainData.errMsg);
                    return;
                }

                // An open main view is refreshed by event; otherwise the view is opened.
                if (DDZUIMgr.Instance.GetWindowActive<UISIXiangMain>())
                {
                    EventCenter.Instance.SendEvent(EventID.EVENT_SISIANG_ZHUANPAN_DATA);
                }
                else
                {
                    OpenZhuanPanMainView();
                }
            }
            else if ("acPlaySiXiangZP".Equals(netpackage.ActionName))
            {
                SiXiangZhuanPanDrawPackage body = netpackage.registerObj as SiXiangZhuanPanDrawPackage;
                SiXiangZhuanPanDrawResult drawResult = body.result;
                if (drawResult.code == 2)                           //抽奖券不足
                {
                    // With too few tickets, the shop opens preset to 1 for a single draw and to 10
                    // for any other method, and the turn is ended.
                    if (drawResult.method == sendTypeSingle)
                    {
                        OpenShopView(1);
                    }
                    else
                    {
                        OpenShopView(10);
                    }
                    EventCenter.Instance.SendEvent(EventID.EVENT_SISIANG_ZHUANPAN_ENDTURN);
                    return;
                }


                if (drawResult.code == 3)                          //上限
                {
                    // When a continuous run hits the limit, it sends a stop request; that reply
                    // comes back here with method "stop".
                    if (drawResult.method == sendTypeContinuous)
                    {
                        SendSiXiangZhuanPanActiveMsg(sendTypeStop);
                    }
                    else if(drawResult.method == sendTypeStop)   //抽奖上限
                    {
                        // Falls back to this reply when no successful draw has set DrawData yet.
                        if (DrawData == null)
                        {
                            DrawData = drawResult;
                        }
                        DrawData.method = drawResult.method;
                        DrawData.reward = drawResult.reward;
                        EventCenter.Instance.SendEvent(EventID.EVENT_SISIANG_ZHUANPAN_RESET_DRAWNUM);
                        EventCenter.Instance.SendEvent(EventID.EVENT_SISIANG_ZHUANPAN_SINGLE_END);
                        return;                        
                    }
                    GameCommon.ShowTips(drawResult.errMsg);
                    EventCenter.Instance.SendEvent(EventID.EVENT_SISIANG_ZHUANPAN_ENDTURN);
                    return;
                }


                if (drawResult.code != 0)
                {

                    GameCommon.ShowTips(drawResult.errMsg);
                    EventCenter.Instance.SendEvent(EventID.EVENT_SISIANG_ZHUANPAN_ENDTURN);
                    return;
                }


                // A successful non-stop draw updates raffleCoin and replaces DrawData. A stop
                // keeps the earlier DrawData and takes the reply's reward only when it is
                // non-empty.
                if (drawResult.method != sendTypeStop)
                {
                    UserData.Instance.raffleCoin = drawResult.raffleCoinCount;
                    DrawData = drawResult;
                }
                else
                {
                    DrawData.method = drawResult.method;
                    if (drawResult.reward.Count > 0)
                    {
                        DrawData.reward = drawResult.reward;
                    }
                }

                EventCenter.Instance.SendEvent(EventID.EVENT_SISIANG_ZHUANPAN_RESET_DRAWNUM);
            }
        }

        #region 转盘活动操作

        /// <summary>
        /// Opens the purchase window preset to initialVal, using the product from MainData.
        /// </summary>
        public void OpenShopView(int initialVal)
        {
            UIFestivalZPBuyViewData uIFestivalZPBuyViewData = new UIFestivalZPBuyViewData();
            uIFestivalZPBuyViewData.initialVal = initialVal;
            uIFestivalZPBuyViewData.product = MainData.productInfo;
            DDZUIMgr.Instance.OpenWindow<UIFestivalZPBuy>(null, uIFestivalZPBuyViewData);
        }

        #endregion

        public void OpenZhuanPanMainView()
        {
            // Opens the main view only when ActivityCollectionMgr reports the activity's assets
            // present; otherwise that manager's OpenView takes over.
            if(Singleton<ActivityCollectionMgr>.Instance.CheckAssets(ActivityType.SiXiangZP))
            {
                DDZUIMgr.Instance.OpenWindow<UISIXiangMain>(null);
            }
            else
            {
                Singleton<ActivityCollectionMgr>.Instance.OpenView(ActivityType.SiXiangZP);
            }
        }
    }
}
