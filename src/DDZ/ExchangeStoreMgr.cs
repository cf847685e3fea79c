/*
 * Loads and runs the exchange store. It requests the shelf overview and per-shelf product lists,
 * caches them in public fields, and sends exchange requests whose replies refresh the store, bag
 * and avatar data. Every reply arrives through the single store_exchange handler, which switches
 * on the action name. A get_product reply replaces that tab's list, marks its flag and counts
 * toward closing the loading view. A successful exchange requests the shelves again, and the
 * get_shelves reply clears toUpdateExchangeStore.
 */
using System.Collections.Generic;
using DDZ.UI;
using EvmeTia;

namespace DDZ
{
    public class ExchangeStoreMgr : MonoSingleton<ExchangeStoreMgr>
    {
        /// <summary>
        /// Set from each get_shelves reply; it is null until the first one arrives.
        /// </summary>
        public ExchangeStoreGetAllProductData exchangeAllData;
        public ExchangeStoreGetExshopRecordData exshopRecordData;
        /// <summary>
        /// Keyed by tab name; ResetAllOverFlagAndProductDataDict seeds each tab with a null list,
        /// so an entry stays null until that tab's get_product reply arrives.
        /// </summary>
        public Dictionary<string, List<ExchangeItemVo>> productDataDict;
        public bool toUpdateExchangeStoreView;
        /// <summary>
        /// Starts true, is cleared by each get_shelves reply, and is set again after an exchange
        /// that shows a record.
        /// </summary>
        public bool toUpdateExchangeStore;
        /// <summary>
        /// One flag per tab; each starts true and get_product sets it true again, and nothing here
        /// sets a flag false.
        /// </summary>
        public Dictionary<string,bool> updateExchangeStoreDataOverFlag;
        public ExchangeItemVo exchangeItemData;
        public ExchangeStoreReturnView returnView;

        /// <summary>
        /// Counts get_product replies for the current load. The loading view closes when it reaches
        /// 2, one reply per tab, and is then reset for the next load.
        /// </summary>
        private int getProductReceiveCount;

        /// <summary>
        /// Builds a new two-element array on every read, so callers cannot change the tab list; the
        /// order is tools, then cards.
        /// </summary>
        public string[] exchangeStoreTabs
        {
            get
            {
                return new [] {"tools", "cards"};
            }
        }

        protected override void Init()
        {
            RegisterEvent();
            RegisterMsg();
            
            productDataDict = new Dictionary<string, List<ExchangeItemVo>>();
            toUpdateExchangeStoreView = true;
            toUpdateExchangeStore = true;
            updateExchangeStoreDataOverFlag = new Dictionary<string, bool>();
            exchangeItemData = null;
            // Must run after the two dictionaries are created above, since it clears and fills
            // them.
            ResetAllOverFlagAndProductDataDict();
        }

        /// <summary>
        /// productDataDict和updateExchangeStoreDataOverFlag初始化
        /// </summary>
        private void ResetAllOverFlagAndProductDataDict()
        {
            updateExchangeStoreDataOverFlag.Clear();
            productDataDict.Clear();
            // Add cannot hit a duplicate here, because both dictionaries were cleared just above
            // and the tab names are distinct.
            foreach (var tab in exchangeStoreTabs)
            {
                bool overFlag = true;
                List<ExchangeItemVo> emptyListdata = null;
                updateExchangeStoreDataOverFlag.Add(tab, overFlag);
                productDataDict.Add(tab, emptyListdata);
            }
        }

        public void Destroy()
        {
            UnRegisterMsg();
            UnRegisterEvent();
        }

       
        private void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("store_exchange", ExchangeStoreMgrStoreExchangeMsgHandler);
        }

        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("store_exchange", ExchangeStoreMgrStoreExchangeMsgHandler);
        }

        public void RegisterEvent()
        {
            
        }

        public void UnRegisterEvent()
        {
            
        }
        

        //get cards or tools
        public void SendReqStoreExchangeGetProduct(string shelvesName)
        {
            // Any shelf name can be sent, but the handler stores only the cards and tools replies;
            // a reply for another shelf only counts toward closing the loading view.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ExchangeGetproductActionVo>("store_exchange", "get_product");
            var actionVo = package.@params as ExchangeGetproductActionVo;
            actionVo.shelvesName = shelvesName;
            actionVo.gameId = AppInfoManager.HallId;
            QMsgService.Instance.SendMsg(package);
        }

        //get shown tools and cards list
        public void SendReqStoreExchangeGetAllProduct(int personalClick = 0)
        {
            // personalClick defaults to 0 and is passed through unchanged; the reply sets
            // exchangeAllData and clears toUpdateExchangeStore.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<StoreExchangeGetShelvesVo>("store_exchange", "get_shelves");
            var actionVo = package.@params as StoreExchangeGetShelvesVo;
            actionVo.gameId = AppInfoManager.HallId;
            actionVo.personalClick = personalClick;
            QMsgService.Instance.SendMsg(package);
        }
        
        protected void ExchangeStoreMgrStoreExchangeMsgHandler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "get_product":
                    ExchangeStoreGetProductData getProductResult = (netpackage.registerObj as ExchangeStoreGetProductPackage).result;
                    // Both stored tabs raise the same UI_EXCHANGE_STORE_TAB_DATA_READY event
                    // without the tab name, so the event alone does not tell which tab changed.
                    switch (getProductResult.shelvesName)
                    {
                        case "cards":
                            productDataDict["cards"] = getProductResult.list;
                            updateExchangeStoreDataOverFlag["cards"] = true;
                            EventCenter.Instance.SendEvent(UIEventType.UI_EXCHANGE_STORE_TAB_DATA_READY);
                            break;
                        case "tools":
                            productDataDict["tools"] = getProductResult.list;
                            updateExchangeStoreDataOverFlag["tools"] = true;
                            EventCenter.Instance.SendEvent(UIEventType.UI_EXCHANGE_STORE_TAB_DATA_READY);
                            break;
                    }
                    // Counted after the switch, so a reply for an unknown shelf also counts.
                    // Example: a tools reply and then a cards reply take the count from 0 to 1 to
                    // 2, which closes the loading view and resets it to 0. If only one reply
                    // arrives, the count stays at 1 and the first reply of the next load completes
                    // it.
                    getProductReceiveCount++;
                    if (getProductReceiveCount == 2)
                    {
                        getProductReceiveCount = 0;
                        UILoadingView.Instance.CloseLoading();
                    }
                    break;
                case "get_shelves":
                    exchangeAllData = (netpackage.registerObj as ExchangeStoreGetAllProductPackage).result;
                    StoreMgr.Instance.SetUpdateExchangeDataOver(true);
                    toUpdateExchangeStore = false;
                    RedPointMgr.Instance.SendRedPointHallQueryRedPointStateReqMsg();
                    EventCenter.Instance.SendEvent(UIEventType.UI_STORE_DECORATION_DATAPUSH);
                    break;
                case "exchange":
                    ExchangeStoreExchangeResult exChangeResult = (netpackage.registerObj as ExchangeStoreExchangePackage).result;
                    // Any non-zero code is a failure: the form closes, the server's info is shown
                    // and failure is tracked, and the method returns before the shelf reload, the
                    // refresh events and the success tracking below.
                    if(exChangeResult.code!=0)
                    {
                        DDZUIMgr.Instance.CloseWindow<UIExchangeInfoView>(true);
                        UINoticeTip.Instance.ShowOneButtonTip("提示", exChangeResult.info, "确定");
                        GAHelper.Instance.TrackExchangeFailure();
                        return;
                    }
                    
                    // A value of 1 shows a short tip, fetches the exchange record (its reply opens
                    // UIExshopRecordView) and closes the info, quick-exchange and product-info
                    // windows. Otherwise only the info window closes, and a one-button notice
                    // confirms the exchange.
                    if (exChangeResult.showExchangeRecord == 1)
                    {
                        GameCommon.ShowTips("兑换成功");
                        SendReqToGetExshopRecord();
                        // Set true here, but cleared again when the get_shelves reply from the
                        // reload below arrives.
                        toUpdateExchangeStore = true;
                        EventCenter.Instance.SendEvent(UIEventType.UI_STORE_TAB_REFRESH_EXCHANGE,"exchange");
                        DDZUIMgr.Instance.CloseWindow<UIExchangeInfoView>(true);
                        DDZUIMgr.Instance.CloseWindow<UIQuickExchangeView>(true);
                        DDZUIMgr.Instance.CloseWindow<UIExshopProductInfoView>(true);
                    }
                    else
                    {
                        DDZUIMgr.Instance.CloseWindow<UIExchangeInfoView>(true);
                        UINoticeTip.Instance.ShowOneButtonTip("提示","兑换成功" , "确定");
                    }
                        // Runs on both success paths, so every successful exchange reloads the
                        // shelves, refreshes bag and avatar data and is tracked as a success.
                        SendReqStoreExchangeGetAllProduct();
                        EventCenter.Instance.SendEvent(UIEventType.UI_BAG_SERVER_DATA_UPDATE);   // 这里会更新兑换进度,必须要刷新 
                        EventCenter.Instance.SendEvent(UIEventType.UI_AVATAR_INFO_GOODS_IN_REFRESH);
                        GAHelper.Instance.TrackExchangeSuccess();
                    break;
                case "exshop_record":
                    // Stored before the window opens, so the record data is already on this
                    // manager when UIExshopRecordView appears.
                    exshopRecordData = (netpackage.registerObj as ExchangeStoreGetExshopRecordPackage).result;
                    DDZUIMgr.Instance.OpenWindow<UIExshopRecordView>();
                    break;
            }
        }

        /// <summary>
        /// Sends only a phone number with the exchange; the reply goes to the exchange case of the
        /// store handler.
        /// </summary>
        public void SendReqToExchangeItems(string exchangeId, string phoneNumber = "", int count = 1)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ExchangeExchangeActionVo>("store_exchange", "exchange");
            ExchangeExchangeActionVo actionVo = package.@params as ExchangeExchangeActionVo;
            actionVo.exchangeId = exchangeId;
            actionVo.exchangeCount = count;
            actionVo.exchangeParams = new Dictionary<string, string>();
            actionVo.exchangeParams.Add("phoneNumber", phoneNumber);
            actionVo.gameId = AppInfoManager.HallId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Delivery variant: every value goes as a string, with region ids passed through ToString,
        /// and the package is marked apiVersion 6.1. The dictionary is new and its keys are fixed
        /// and distinct, so Add cannot hit a duplicate, and a null uName is stored as null. Unlike
        /// SendReqToExchangeItems, it plays no click sound.
        /// </summary>
        public void SendReqToExchangeRealItems(string itemId, string phoneNumber = "", string uName = null,int provinceId = 0,int cityId = 0,int countyId = 0,int townId = 0,
            string provinceName = "",string cityName = "",string countyName = "",string townName = "",string uAddress = "",int count = 1)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ExchangeExchangeActionVo>("store_exchange", "exchange");
            ExchangeExchangeActionVo actionVo = package.@params as ExchangeExchangeActionVo;
            package.apiVersion = 6.1;
            actionVo.exchangeId = itemId;
            actionVo.exchangeCount = count;
            actionVo.gameId = AppInfoManager.HallId;
            actionVo.exchangeParams = new Dictionary<string, string>();
            actionVo.exchangeParams.Add("bindPhone", "");
            actionVo.exchangeParams.Add("phoneNumber", phoneNumber);
            actionVo.exchangeParams.Add("uName", uName);
            actionVo.exchangeParams.Add("uAddres", uAddress);
            actionVo.exchangeParams.Add("uProvince", provinceId.ToString());
            actionVo.exchangeParams.Add("uCity", cityId.ToString());
            actionVo.exchangeParams.Add("uDistrict", countyId.ToString());
            actionVo.exchangeParams.Add("uTown", townId.ToString());
            QMsgService.Instance.SendMsg(package);
        }
        
        /// <summary>
        /// Uses the non-generic package and sets only gameId; the reply stores exshopRecordData and
        /// opens the record window.
        /// </summary>
        public void SendReqToGetExshopRecord()
        {
            var package = QMessageTools.GetBaseSendPackage("store_exchange", "exshop_record");
            package.@params.gameId = AppInfoManager.HallId;
            QMsgService.Instance.SendMsg(package);
        }
    }
    
    
}
