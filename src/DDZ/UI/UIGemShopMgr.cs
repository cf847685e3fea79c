/*
 * Keeps the gem workshop data and drives its purchase flow through three "dizhu" messages.
 * SendBaseInfo requests the workshop info. The reply is stored in GemShopInfo, and the reply
 * either opens UIGemShopView or tells an already open one to refresh through an event.
 * SendMsgCanBuyInfo remembers one pending product and asks the server whether it may be bought. A
 * positive answer hands that product to StoreMgr. A delivery message then updates the user's gem
 * count and may show rewards.
 */
namespace DDZ.UI
{
    /// <summary>
    /// 紫宝石工坊
    /// </summary>
    public class UIGemShopMgr: MonoSingleton<UIGemShopMgr>
    {
        /// <summary>
        /// Last workshop data with code 0. It is cleared in OnDestroy.
        /// </summary>
        public GemShopInfo GemShopInfo;
        
        //记录当前要购买的商品（只能进行一个）
        private CommonProductInfo currBuyProductInfo;
        /// <summary>
        /// Registers for "dizhu" messages as soon as the singleton initialises, so replies are
        /// handled even before any gem shop window exists.
        /// </summary>
        protected override void Init()
        {
            RegisterMsgHandler();
        }

        protected override void OnDestroy()
        {
            UnRegisterMsgHandler();
            GemShopInfo = null;
        }
        
        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", MsgHandle);
        }

        private void UnRegisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", MsgHandle);
        }
        
        /// <summary>
        /// Dispatches by action name; any other action name on the channel is ignored.
        /// </summary>
        private void MsgHandle(TMsgBody netPackage)
        {
            switch (netPackage.ActionName)
            {
                case "gemWorkshopInfo":
                    GemShopInfo gemShopInfo = (netPackage.registerObj as GemShopPackage)?.result;
                    // A code of 0 stores the data. Any other code only shows errMsg and keeps the
                    // previous GemShopInfo.
                    if (gemShopInfo.code==0)
                    {
                        GemShopInfo = gemShopInfo;
                        //界面打开了，刷新数据
                        if (DDZUIMgr.Instance.GetWindowActive<UIGemShopView>())
                        {
                            EventCenter.Instance.SendEvent(EventID.UIGemShopInfoChange);
                            return;
                        }
                        // Reached only when the view is not open yet, so the first successful
                        // reply opens the window and later ones refresh it.
                        DDZUIMgr.Instance.OpenWindow<UIGemShopView>();
                    }
                    else
                    {
                        GameCommon.ShowTips(gemShopInfo.errMsg);
                    }
                    break;
                case "checkCanBuyGem"://购买达标
                    GemShopCanBuyInfo canBuyInfo = (netPackage.registerObj as GemShopCanBuyPackage)?.result;
                    if (canBuyInfo.code==0)
                    {
                        // A positive answer that arrives after the pending product was cleared, by
                        // the delay or by ClearBuyProductInfo, buys nothing.
                        if (currBuyProductInfo!=null)
                        {
                            //去购买
                            MonoSingleton<StoreMgr>.Instance.BuyProduct(currBuyProductInfo.buy_type, currBuyProductInfo.id, currBuyProductInfo.price, currBuyProductInfo.name);
                        }
                    }
                    else
                    {
                        GameCommon.ShowTips(canBuyInfo.errMsg);
                    }
                    break;
                case "gemDelivery"://发货
                    GemDeliveryInfo deliveryInfo = (netPackage.registerObj as GemDeliveryPackage)?.result;
                    // The gem count and the change event are applied whatever the code is. The
                    // reward popup additionally needs code 0 and a non-empty reward list.
                    UserData.Instance.gem = deliveryInfo.gemCount;
                    EventCenter.Instance.SendEvent(EventID.UserGemChange);
                    if (deliveryInfo.code == 0&&deliveryInfo.reward!=null&&deliveryInfo.reward.Count>0)//物品发放
                    {
                        UIRewardPopupsMgr.Instance.OpenWindowNormalTip(deliveryInfo.reward,"预订紫宝石发放", null);
                    }
                    break;
            }
        }

        /// <summary>
        /// 请求基础信息
        /// </summary>
        public void SendBaseInfo(int isPatFace=0)
        {
            // isPatFace defaults to 0 and is passed through to the request unchanged.
            var package = QMessageTools.GetBaseSendPackage<GemWorkshopInfoActionVo>("dizhu", "gemWorkshopInfo");
            (package.@params as GemWorkshopInfoActionVo).isPatFace = isPatFace;
            QMsgService.Instance.SendMsg(package);
        }
        
        /// <summary>
        /// 消息：消息–是否达到购买条件
        /// desc：记录当前要购买的道具信息（目前只能进行一个）
        /// </summary>
        public void SendMsgCanBuyInfo(CommonProductInfo buyProductInfo)
        {
            // Only one purchase check may be pending. A second call while currBuyProductInfo is
            // set just shows a tip and sends nothing.
            if (currBuyProductInfo==null)
            {
                currBuyProductInfo = buyProductInfo; 
                var package = QMessageTools.GetBaseSendPackage<GemShopCanBuyActionVo>("dizhu", "checkCanBuyGem");
                (package.@params as GemShopCanBuyActionVo).count = buyProductInfo.clientParams.gemCount;
                QMsgService.Instance.SendMsg(package);
                
                // Releases the pending product after the delay of 5 given to DelayCallBack, so a
                // check that never gets an answer does not block later purchases.
                GameCommon.DelayCallBack(5,()=>{
                    currBuyProductInfo=null;
                });
            }
            else
            {
                GameCommon.ShowTips("有订单进行中，请稍后...");
            }
        }

        /// <summary>
        /// 清除购买商品信息
        /// </summary>
        public void ClearBuyProductInfo()
        {
            // Lets callers end the pending purchase early instead of waiting for the delayed
            // reset.
            currBuyProductInfo = null;
        }
    }
}
