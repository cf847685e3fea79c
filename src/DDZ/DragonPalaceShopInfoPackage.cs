/*
 * Shop listing for the dragon palace activity, nested so the data sits at package.result.result:
 * an isOK flag, whether a free item exists, and the product list. Each product carries display
 * text, image urls, a buy type and its remaining purchase count.
 */
using System.Collections.Generic;
using DDZ;
namespace DDZ
{
    public class DragonPalaceShopInfoPackage : BaseNetReadPackage
    {
        public DragonPalaceShopInfoPackageResult result { get; set; }
    }

    public class DragonPalaceShopInfoPackageResult : BaseNetReadPackage
    {
        public DragonPalaceShopInfoResult result { get; set; }
    }

    public class DragonPalaceShopInfoResult
    {
        public int isOK { get; set; }
        public bool hasFree { get; set; }
        public List<DragonPalaceProductInfo> storeList { get; set; }
    }

    public class DragonPalaceProductInfo
    {
        public string id { get; set; }
        public string name { get; set; }
        public string nameurl { get; set; }
        /// <summary>
        /// Both price and price_diamond are strings, so numeric use needs parsing.
        /// </summary>
        public string price { get; set; }
        public string priceurl { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        public string tag { get; set; }
        public string buy_type { get; set; }
        public string price_diamond { get; set; }
        public int remainBuyCount { get; set; }
    }
}
