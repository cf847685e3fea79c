/*
 * Drives the exchange form for items that need a phone number or a delivery address. It keeps the
 * state that the form works from, fetches the region lists one level at a time, and sends the
 * exchange request for a bag item. The Show methods record where the exchange started
 * (exchangeType) and which form is used (exchangeInfoShowType). The phone paths open
 * UIExchangeInfoView at once. The address paths first request the province list and open the
 * window only when that reply arrives. Replies come in through the "item" and "dizhu" handlers,
 * which refill the lists and raise UI events; Init registers those handlers and Destroy removes
 * them.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class ExchangeInfoMgr : Singleton<ExchangeInfoMgr>
    {
        public string exchangeName;
        /// <summary>
        /// Set by both detail-address Show methods; the store path widens its int id to long.
        /// </summary>
        public long realExchangeId;

        /// <summary>
        /// Each list holds name/id pairs from an address reply and is cleared before it is
        /// refilled, so it only ever holds the latest reply for its level. Init replaces all four
        /// with empty lists, so they are not null after Init.
        /// </summary>
        public List<AddressData> proviceList = null;
        public List<AddressData> cityList = null;
        public List<AddressData> countyList = null;
        public List<AddressData> townList = null;
        /// <summary>
        /// 1 on both FromBag paths and 0 on the store address path; ShowPhoneExchangeWindow takes
        /// it from its argument, which defaults to 0.
        /// </summary>
        public int exchangeType { get; protected set; }

        /// <summary>
        /// 0 on the phone paths, 1 on the detail-address paths.
        /// </summary>
        public int exchangeInfoShowType { get; protected set; }
        public string phoneExchangeName { get; protected set; }
        /// <summary>
        /// Typed object so it can hold whatever id ShowPhoneExchangeWindow receives, or the boxed
        /// long item id from the bag path.
        /// </summary>
        public object phoneExchangeId { get; protected set; }

        protected override void Init()
        {
            
            RegisterEvent();
            RegisterMsg();
            // Resets the exchange state to neutral values; phoneExchangeId becomes a boxed int 0,
            // not a long.
            exchangeInfoShowType = 0;
            exchangeType = 0;
            phoneExchangeName = "";
            phoneExchangeId = 0;
            realExchangeId = 0;
            
            proviceList = new List<AddressData>();
            cityList = new List<AddressData>();
            countyList = new List<AddressData>();
            townList = new List<AddressData>();
        }

        public void Destroy()
        {
            // Removes the two handlers that RegisterMsg added during Init.
            UnRegisterEvent();
            UnRegisterMsg();
        }

        public void RegisterEvent()
        {
        }

        public void UnRegisterEvent()
        {
        }

        public void RegisterMsg()
        {
            // Each handler switches on ActionName, so any other action on these channels is
            // ignored.
            QMsgService.Instance.RegisterMsg("item", ExchangeInfoMgrItemExchangeMsgHandler);
            QMsgService.Instance.RegisterMsg("dizhu",ExchangeInfoMgrlUserInfoMsgHandler);
        }

        public void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("item", ExchangeInfoMgrItemExchangeMsgHandler);
            QMsgService.Instance.UnregisterMsg("dizhu",ExchangeInfoMgrlUserInfoMsgHandler);
        }

        /// <summary>
        /// Sends an item/exchange request for a bag item, with the delivery details in a loosely
        /// typed dictionary. Region ids go as boxed ints and names go as strings, unlike the store
        /// variant, which sends every value as a string. uName defaults to null, so a caller that
        /// omits it sends a null value. Item5ExchangeHandler handles the reply.
        /// </summary>
        public void SendReqToExchangeItemsFromBag(long itemId, string phoneNumber = "", string uName = null,int provinceId = 0,int cityId = 0,int countyId = 0,int townId = 0,
            string provinceName = "",string cityName = "",string countyName = "",string townName = "",string uAddress = "")
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // The as-cast below assumes params is an Item5ExchangeActionVo; if it is not, actionVo
            // is null and the next assignment throws.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<Item5ExchangeActionVo>("item", "exchange");
            Item5ExchangeActionVo actionVo = package.@params as Item5ExchangeActionVo;
            actionVo.itemId = itemId;
            // A new dictionary on each call, so no entries carry over from an earlier request.
            actionVo.@params = new Dictionary<string, object>();
            actionVo.@params["phoneNumber"] = phoneNumber;
            actionVo.@params["uName"] = uName;
            actionVo.@params["uProvince"] = provinceId;
            actionVo.@params["uCity"] = cityId;
            actionVo.@params["uDistrict"] = countyId;
            actionVo.@params["uTown"] = townId;
            actionVo.@params["provinceName"] = provinceName;
            actionVo.@params["cityName"] = cityName;
            actionVo.@params["countyName"] = countyName;
            actionVo.@params["townName"] = townName;
            // The key uAddres keeps the same spelling used in ShippingAddressRecord and in the
            // store request.
            actionVo.@params["uAddres"] = uAddress;
            actionVo.@params["wxappid"] = "";
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Stores the id and name before the window opens, so the state is in place when
        /// UIExchangeInfoView appears; exchangeInfoShowType is forced to 0 whatever the previous
        /// flow left.
        /// </summary>
        public void ShowPhoneExchangeWindow(object exchangeId, string name,int exchangeType = 0)
        {
            this.exchangeType = exchangeType;
            exchangeInfoShowType = 0;

            this.phoneExchangeName = name;
            this.phoneExchangeId = exchangeId;
            
            DDZUIMgr.Instance.OpenWindow<UIExchangeInfoView>();
        }

        /// <summary>
        /// Bag variant: exchangeType is fixed at 1 and the long item id is boxed into
        /// phoneExchangeId.
        /// </summary>
        public void ShowPhoneExchangeWindowFromBag(long itemId, string name)
        {
            exchangeType = 1;
            exchangeInfoShowType = 0;
            this.phoneExchangeName = name;
            this.phoneExchangeId = itemId;
            DDZUIMgr.Instance.OpenWindow<UIExchangeInfoView>();
        }

        /// <summary>
        /// Does not open the window itself; it only sends an address request with no ids set. The
        /// window opens in DeliveryAddressDictGetHandler, once a reply with no positive id fills
        /// the province list.
        /// </summary>
        public void ShowDetailAddressExchangeWindowFromBag(long itemId, string name)
        {
            exchangeType = 1;
            exchangeInfoShowType = 1;
            realExchangeId = itemId;
            SendReqToGetAddressDict();
        }
        
        /// <summary>
        /// Same as the bag variant except that exchangeType is 0 and the int id is widened to long.
        /// </summary>
        public void ShowDetailAddressExchangeWindowFromStore(int itemId, string name)
        {
            exchangeType = 0;
            exchangeInfoShowType = 1;
            realExchangeId = itemId;
            SendReqToGetAddressDict();
        }

        #region ExchangeItem5 address exchange

        /// <summary>
        /// Only the exchange action is handled; any other action on the item channel falls through
        /// the switch.
        /// </summary>
        protected void ExchangeInfoMgrItemExchangeMsgHandler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "exchange":
                    Item5ExchangeHandler(netpackage);
                    break;
            }
        }

        /// <summary>
        /// Both the error path and the success path close UIExchangeInfoView before showing a
        /// one-button notice, so the form never stays open behind the notice.
        /// </summary>
        protected void Item5ExchangeHandler(TMsgBody netpackage)
        {
            // Assumes registerObj is an Item5ExchangePackage; any other type makes the as-cast
            // null, and this member access throws.
            Item5ExchangeResult result = (netpackage.registerObj as Item5ExchangePackage).result;
            CommonError error = (netpackage.registerObj as Item5ExchangePackage).error;
            
            // A non-null error takes priority: the notice shows error.info, and none of the
            // refresh events or the room info request below run.
            if(error!=null)
            {
                DDZUIMgr.Instance.CloseWindow<UIExchangeInfoView>(true);
                UINoticeTip.Instance.ShowOneButtonTip("提示", error.info, "确定");
                return;
            }
            
            DDZUIMgr.Instance.CloseWindow<UIExchangeInfoView>(true);
            UINoticeTip.Instance.ShowOneButtonTip("提示", "兑换成功", "确定");
                
            EventCenter.Instance.SendEvent(UIEventType.UI_BAG_SERVER_DATA_UPDATE);   // 这里会更新兑换进度,必须要刷新
            EventCenter.Instance.SendEvent(UIEventType.UI_AVATAR_INFO_GOODS_IN_REFRESH);
            // After a success the room info is requested again, as well as the bag and avatar
            // refresh events being raised.
            MatchMgr.Instance.SendReqRoomHfsInfoMsg();
            
        }
        
        #endregion

        #region User address
        /// <summary>
        /// Only getJDAddress replies are handled on the dizhu channel.
        /// </summary>
        protected void ExchangeInfoMgrlUserInfoMsgHandler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "getJDAddress":
                    DeliveryAddressDictGetHandler(netpackage);
                    break;
            }
        }

        /// <summary>
        /// Picks the list a reply fills from the first positive id, checked in the order
        /// provinceId, cityId, townId, and fills the province list if none is positive. For
        /// example, a reply with provinceId 11 and cityId 0 refills cityList and raises
        /// UI_EXCHANGE_INFO_UPDATE_CITY, while a reply with all three ids at 0 refills proviceList.
        /// Each dictionary key becomes a name and its value the id, so list order follows the
        /// dictionary's enumeration order.
        /// </summary>
        protected void DeliveryAddressDictGetHandler(TMsgBody netpackage)
        {
            DeliveryAddressDictGetResult result = (netpackage.registerObj as Hall5lUserInfoDeliveryAddressDictGetPackage).result;
            // Checked first, so a reply with both provinceId and cityId positive is filled into
            // cityList.
            if(result.provinceId>0)
            {
                cityList.Clear();
                foreach (var key in result.address.Keys)
                {
                    AddressData addressData = new AddressData();
                    addressData.name = key;
                    addressData.id = result.address[key];
                    cityList.Add(addressData);
                }
                EventCenter.Instance.SendEvent(UIEventType.UI_EXCHANGE_INFO_UPDATE_CITY);
                return;
            }
            if(result.cityId>0)
            {
                countyList.Clear();
                foreach (var key in result.address.Keys)
                {
                    AddressData addressData = new AddressData();
                    addressData.name = key;
                    addressData.id = result.address[key];
                    countyList.Add(addressData);
                }
                EventCenter.Instance.SendEvent(UIEventType.UI_EXCHANGE_INFO_UPDATE_COUNTY);
                return;
            }
            // Reached when the request carried a county id, which SendReqToGetAddressDict puts in
            // the townId field.
            if(result.townId>0)
            {
                townList.Clear();
                // An empty reply leaves townList empty and logs an error, but the town update
                // event below still fires.
                if (result.address.Count > 0)
                {
                    foreach (var key in result.address.Keys)
                    {
                        AddressData addressData = new AddressData();
                        addressData.name = key;
                        addressData.id = result.address[key];
                        townList.Add(addressData);
                    }
                }
                else
                {
                    QDebug.LogError("townList--->Count" + townList.Count);
                }
               
                EventCenter.Instance.SendEvent(UIEventType.UI_EXCHANGE_INFO_UPDATE_TOWN);
                return;
            }
            
            // Only this province branch opens the window, which is how the detail-address Show
            // methods reach UIExchangeInfoView. City, county and town replies only raise update
            // events.
            proviceList.Clear();
            foreach (var key in result.address.Keys)
            {
                AddressData addressData = new AddressData();
                addressData.name = key;
                addressData.id = result.address[key];
                proviceList.Add(addressData);
            }
            
            
            DDZUIMgr.Instance.OpenWindow<UIExchangeInfoView>();
            
           
        }
        
        /// <summary>
        /// Zero or negative arguments leave the matching field unset, so a call with no arguments
        /// asks for provinces. countyId is sent in the townId field, and a reply with townId set
        /// fills townList.
        /// </summary>
        public void SendReqToGetAddressDict(int provinced = 0,int cityId = 0 ,int countyId = 0)
        {
            BaseNetSendPackage package =
                QMessageTools.GetBaseSendPackage<DeliveryaddressActionVo>("dizhu", "getJDAddress");
            var actionVo = package.@params as DeliveryaddressActionVo;
            if (provinced > 0)
            {
                actionVo.provinceId = provinced;
            }
            if(cityId>0)
            {
                actionVo.cityId = cityId;
            }
            if(countyId>0)
            {
                actionVo.townId = countyId;
            }
            QMsgService.Instance.SendMsg(package);
        }
        #endregion

    }

    /// <summary>
    /// One selectable entry in an address list: name is the key from the reply's address dictionary
    /// and id is its value.
    /// </summary>
    public class AddressData
    {
        public int id;
        public string name;
    }
}
