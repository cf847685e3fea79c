/*
 * Client side of the stove activity over the "dizhu" channel. GetFKLianDanMsg requests the main
 * data ("acStoveInfo"), and SendFKLianDanMsg sends a work request with a count ("acStoveWork").
 * FKLDMsgHandler stores each result in MainData or ResData and shows its msg as a tip when there
 * is one. Otherwise it opens or refreshes the main window, or raises the rewards event.
 * PopPosition and PopItemId are plain shared fields.
 */
using UnityEngine;
using DDZ;
using DDZ.UI;
using QFramework;

namespace DDZ
{
    public class FKLianDanMgr : Singleton<FKLianDanMgr>
    {
        public FKLianDanMainResult MainData;

        public FKLianDanResResult ResData;

        public Vector3 PopPosition;

        public string PopItemId;

        /// <summary>
        /// Only registers the handler; Destroy must be called to remove it.
        /// </summary>
        protected override void Init()
        {
            RegisterMsg();
        }

        public void Destroy()
        {
            UnRegisterMsg();
        }
            
        /// <summary>
        /// 注册消息监听
        /// </summary>
        public void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", FKLDMsgHandler);
        }

        /// <summary>
        ///  取消消息监听
        /// </summary>
        public void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", FKLDMsgHandler);
        }

        public void GetFKLianDanMsg()
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<BaseSendActionVoImpl>("dizhu", "acStoveInfo");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// 发送炼蛋请求
        /// </summary>
        /// <param name="num"></param>
        public void SendFKLianDanMsg(int num)
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<FKLianDanSendPackage>("dizhu", "acStoveWork");
            FKLianDanSendPackage sendActionVo = sendPackage.@params as FKLianDanSendPackage;
            // num is passed through unchecked as the request count.
            sendActionVo.count = num;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        protected void FKLDMsgHandler(TMsgBody netpackage)
        {
            // Responses without a parsed package are ignored before any cast.
            if(netpackage.registerObj == null)
            {
                return;
            }
            switch(netpackage.ActionName)
            {
                //主活动界面
                case "acStoveInfo":
                    // A non-empty msg is treated as an error: it is shown as a tip, and the window
                    // is neither opened nor refreshed, although MainData already holds the new
                    // result.
                    MainData = (netpackage.registerObj as FKLianDanMainPackage).result;
                    if(!string.IsNullOrEmpty(MainData.msg))
                    {
                        GameCommon.ShowTips(MainData.msg);
                        return;
                    }
                    // If the main window is already shown, it is refreshed through
                    // UpdateFKLianDanView instead of being opened again.
                    if (!DDZUIMgr.Instance.GetWindowActive<UIFKLianDanMain>())
                    {
                        OpenFKLianDanMainView(MainData.periodId);
                    }
                    else
                    {
                        EventCenter.Instance.SendEvent(EventDefine.UpdateFKLianDanView);
                    }
                    break;
                //炼蛋返回
                case "acStoveWork":
                    ResData = (netpackage.registerObj as FKLianDanResPackage).result;
                    if (!string.IsNullOrEmpty(ResData.msg))
                    {
                        GameCommon.ShowTips(ResData.msg);
                        return;
                    }
                    // The rewards view is reached only through the ShowFKLianDanRewardsView event.
                    EventCenter.Instance.SendEvent(EventDefine.ShowFKLianDanRewardsView);
                    break;
            }
        }

        #region 打开界面

        public void OpenShopView(int initialVal)
        {
            // Does nothing until a main-data response has arrived. initialVal goes to the buy
            // window together with the stored product info.
            if(MainData != null)
            {
                var viewData = new DDZ.UI.UIFestivalZPBuyViewData()
                {
                    initialVal = initialVal,
                    product = MainData.productInfo,
                };

                DDZ.UI.DDZUIMgr.Instance.OpenWindow<UIFestivalZPBuy>(null, viewData);
            }
        }

        public void OpenFKLianDanMainView(string periodId)
        {
            // The choice uses MainData.periodId. One fixed period id opens UINiuDanJiMain; any
            // other opens UIFKLianDanMain when its assets are present, and otherwise hands off to
            // ActivityCollectionMgr.OpenView.
            if (MainData.periodId == "20240715")
            {
                DDZUIMgr.Instance.OpenWindow<UINiuDanJiMain>();
            }
            else
            {
                if (Singleton<ActivityCollectionMgr>.Instance.CheckAssets(ActivityType.FKLianDan))
                {
                    DDZUIMgr.Instance.OpenWindow<UIFKLianDanMain>();
                }
                else
                {
                    Singleton<ActivityCollectionMgr>.Instance.OpenView(ActivityType.FKLianDan);
                }
            } 
        }
        #endregion
    }
}
