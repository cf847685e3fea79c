using System.Collections.Generic;
using LitJson;
using UnityEngine;
namespace DDZ
{
    /// <summary>
    /// Accumulated recharge figures that arrive inside StoreBase.
    /// </summary>
    public class Storeach
    {
        //accumulativeRechargeBonusSum
        public int accumulativeRechargeBonusSum;
        //accumulativeRechargePrice
        public int accumulativeRechargePrice;
        //accumulativeRechargeStatus
        public int accumulativeRechargeStatus;
    }
    
    /// <summary>
    /// Common header fields of a store response; StoreNormalData adds its tab list to these.
    /// </summary>
    public class StoreBase
    {
        //request
        public string request;
        //result
        public string result;
        
        //gameId
        public int gameId;
        //userId
        public int userId;
        //currentTimeMills
        public long currentTimeMills;
        //dizhu_diamond_total
        public int dizhu_diamond_total;
        //dizhu_diamond_discount_total
        public int dizhu_diamond_discount_total;
        //accumulativeRecharge
        public Storeach accumulativeRecharge;
    }
    
    public class StoreDataBase
    {
        //showType
        /// <summary>
        /// 商品类型，金币钻石等
        /// </summary>
        public string showType;
        //buy_type
        public string buy_type;
        //id
        /// <summary>
        /// 商品id
        /// </summary>
        public string id;
        //name
        public string name;
        //desc
        public string desc;
        //pic
        /// <summary>
        /// 图片
        /// </summary>
        public string pic;
        //name_chip
        public string name_chip;
        //count_chip
        public string count_chip;
        //name_icon
        public string name_icon;
        //pic_icon
        public string pic_icon;
        //price
        public string price;
        //price_diamond
        /// <summary>
        /// 商品价格，可能是钻石价格，也有可能是游戏币价格
        /// </summary>
        public string price_diamond;
        //price_goldpoint
        public string price_goldpoint;
        //price_award
        public string price_award;
        //price_exploit
        public string price_exploit;
        //rate
        /// <summary>
        /// 商品购买比例，比如1元换取多少金币
        /// </summary>
        public string rate;
        //tag
        public string tag;
        //productId
        public string productId;
        //productDesc
        public string productDesc;
        //productCurrencyType
        public string productCurrencyType;
        //currencyAmount
        public string currencyAmount;
        //clientExchangeInfo
        /// <summary>
        /// 额外参数
        /// </summary>
        public string clientExchangeInfo;
        //firstDouble
        /// <summary>
        /// 首充翻倍标识
        /// </summary>
        public int firstDouble;
        //list
        public List<Listach> list;
        //ext
        public string ext;
        //advertiseInfo
        public StoreAdInfoData advertiseInfo;
    }
    
    public class Listach
    {
        //itemId
        public string itemId;
        //count
        public long count;
        //pic
        public string pic;
    }
    
    public class StoreAdInfoData
    {
        //skipTime
        public int skipTime;        
    }
    
    /// <summary>
    /// StoreMgr compares count against the player's diamond total before offering an exchange.
    /// </summary>
    public class StoreCostData
    {
        //type
        /// <summary>
        /// 消耗商品的钻石类型
        /// </summary>
        public string type;
        //tag
        public string tag;
        //count
        /// <summary>
        ///   消耗商品的钻石数量
        /// </summary>
        public long count;
    }
    
    public class StoreTab
    {
        //tab
        public string tab;
        //subStore
        public string subStore;
        //times
        public long times;
        //items
        /// <summary>
        /// 商品列表
        /// </summary>
        public List<StoreProductItem> items;
    }
    
    public class StoreProductItem : StoreDataBase
    {
        //cost
        /// <summary>
        /// 消耗商品的钻石数量
        /// </summary>
        public StoreCostData cost;
    }
    
    public class StoreNormalData : StoreBase
    {
        //tabs
        public List<StoreTab> tabs;
        /// <summary>
        /// Filled by StoreMgr from tabs in server order; TabsDictionary holds the same tabs keyed
        /// by subStore.
        /// </summary>
        public List<string> subStoreList;
        public Dictionary<string, StoreTab> TabsDictionary;
    }
}
