/*
 * Holds a store result: a dailyFree record of the free-claim class, and a product list. Each
 * product has a buy type, an id, an int price, a name, reward entries, and client params with
 * original price and discount strings.
 */
using System.Collections.Generic;

namespace DDZ
{
    //福运商店
    public class LuckyIceFishStorePackage : BaseNetReadPackage
    {
        public LuckyIceFishStorePackageResult result { get; set; }
    }

    public class LuckyIceFishStorePackageResult
    {
        public LuckyIceFishFreeShopItemInfo dailyFree { get; set; }
        public List<LuckyIceFishShopInfo> productList { get; set; }
    }
    
    public class LuckyIceFishShopInfo
    {
        public string buyType { get; set; }
        public string productId { get; set; }
        public int price { get; set; }
        public string name { get; set; }
        public List<LuckyIceFishRewardsInfo> rewards { get; set; }
        public ClientParamsLuckyIceFishStore clientParams { get; set; }
    }

    public class ClientParamsLuckyIceFishStore
    {
        public string originalPrice { get; set; }
        public string discount { get; set; }
    }
}
