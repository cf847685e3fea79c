/*
 * Plain data shapes for exchange store replies: shelves with tabs of items, single-shelf product
 * lists, exchange results, exchange records with logistics, and region dictionaries.
 * ExchangeStoreMgr and ExchangeInfoMgr read these from reply packages. The classes hold no logic,
 * so their property names have to match the reply fields exactly. ExchangeItemVo is the item shape
 * shared by the shelf tabs and the single-shelf list.
 */
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// Result of get_shelves, kept as exchangeAllData; it carries the tab list and the saved
    /// shipping address record.
    /// </summary>
    public class ExchangeStoreGetAllProductData
    {
        public List<ExchangeStoreGetAllProductDataTab> list { get; set; }
        public ShippingAddressRecord shippingAddressRecord { get; set; }
    }

    /// <summary>
    /// Every field is a string here, including the region ids, while the outgoing address requests
    /// send ids as ints or int strings; uAddres keeps the spelling used by the request keys.
    /// </summary>
    public class ShippingAddressRecord 
    {
        public string bindPhone { get; set; }
        public string phoneNumber { get; set; }
        public string uName { get; set; }
        public string uAddres { get; set; }
        public string uProvince { get; set; }
        public string uCity { get; set; }
        public string uDistrict { get; set; }
        public string uTown { get; set; }
        public string uProvinceName { get; set; }
        public string uCityName { get; set; }
        public string uDistrictName { get; set; }
        public string uTownName { get; set; }
        
    }
    
    /// <summary>
    /// sort is an int ordering value; nothing shown here sorts the tabs by it.
    /// </summary>
    public class ExchangeStoreGetAllProductDataTab
    {
        public string name { get; set; }
        public string displayName { get; set; }
        public int sort { get; set; }
        
        public List<ExchangeItemVo> list { get; set; }
    }
    
    /// <summary>
    /// Result of exshop_record, stored as exshopRecordData before the record window opens.
    /// </summary>
    public class ExchangeStoreGetExshopRecordData
    {
        public List<ExshopRList> exshopRList { get; set; }
    }
    
    public class ExshopRList
    {
        public string exchangeId { get; set; }
        public string displayName { get; set; }
        public string pic { get; set; }
        public List<Logistic> logistics { get; set; }
        public string jdOrderId { get; set; }
        public ShippingAddressRecord shippingAddress { get; set; }
    }

    public class Logistic
    {
        public string content { get; set; }
        
        public int showState { get; set; }
        
        public string msgTime { get; set; }
    }

    /// <summary>
    /// Result of get_product; shelvesName picks which productDataDict entry the list replaces, and
    /// only the cards and tools shelves are stored.
    /// </summary>
    public class ExchangeStoreGetProductData
    {
        public string shelvesName { get; set; }
        public List<ExchangeItemVo> list { get; set; }
    }

    /// <summary>
    /// Any code other than 0 is a failure, with info as the message shown; a showExchangeRecord of
    /// 1 selects the path that requests the exchange record.
    /// </summary>
    public class ExchangeStoreExchangeResult
    {
        public int code { get; set; }
        public string info { get; set; }
        public int showExchangeRecord { get; set; }
    }

    /// <summary>
    /// DeliveryAddressDictGetHandler checks provinceId, then cityId, then townId, and the first
    /// positive one decides which list is filled; address maps each region name to its id.
    /// </summary>
    public class DeliveryAddressDictGetResult
    {
        public int provinceId { get; set; }
        public int cityId { get; set; }
        public int townId { get; set; }
        public Dictionary<string, int> address { get; set; }
    }

    /// <summary>
    /// Result of the bag item exchange; the handler reads the package's error, not these fields, to
    /// decide between failure and success.
    /// </summary>
    public class Item5ExchangeResult
    {
        public int code { get; set; }
        public int itemId { get; set; }
        public List<DDZ.UI.TaskItem> todotasks { get; set; }
    }

    public class ExchangeItemVo
    {
        public string exchangeId { get; set; }
        public string displayName { get; set; }
        public ExchangeItemCost cost { get; set; }
        public string pic { get; set; }
        public string desc { get; set; }
        public int isNew { get; set; }
        public ExchangeClientParams clientParams { get; set; }
        
        public Stock stock { get; set; }
        
        public ExchangeCountLimitInfo exchangeCountLimitInfo { get; set; }
    }

    public class ExchangeClientParams
    {
        public int bindPhone { get; set; }
        public int confirm { get; set; }
        public string deliveryDesc { get; set; }
        public string desc { get; set; }
        public int needAddress { get; set; }
        public string type { get; set; }
        public int showLabel { get; set; }
    }

    public class Stock
    {
        public int stockNum { get; set; }
        public int isVisible { get; set; }
    }

    public class ExchangeCountLimitInfo
    {
        public int limitCount { get; set; }
        public int count { get; set; }
        public int leftCount { get; set; }
        public int visibleInStore { get; set; }
        public string timeCycleType { get; set; }
    }

    /// <summary>
    /// hasCount is a long while count is an int; isEnough comes from the reply and is not computed
    /// here.
    /// </summary>
    public class ExchangeItemCost
    {
        public int count { get; set; }
        public string itemId { get; set; }
        public long hasCount { get; set; }
        public bool isEnough { get; set; }
        public string name { get; set; }
    }
}
