/*
 * Request and reply shapes for the gem shop: two action objects carry send parameters (an
 * isPatFace flag, a purchase count), and two reply packages each wrap a result with a code and
 * error text.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class GemWorkshopInfoActionVo : BaseSendActionVo
    {
        public int isPatFace { get; set; }
    }

    public class GemShopCanBuyActionVo : BaseSendActionVo
    {
        public int count { get; set; }
    }
    
    public class GemShopPackage : BaseNetReadPackage
    {
        public GemShopInfo result { get; set; }
    }

    /// <summary>
    /// gemHasBuyCount and gemLimitPerWeek together give the amount already bought against the
    /// weekly cap, alongside the products in productList.
    /// </summary>
    public class GemShopInfo
    {
        public int code { get; set; }

        public string errMsg { get; set; }

        public List<CommonProductInfo> productList { get; set; }
        
        // 目前已经购买的代币数量
        public int gemHasBuyCount { get; set; }
        
        // 每周限量购买
        public int gemLimitPerWeek { get; set; }
    }
    
    public class GemShopCanBuyPackage : BaseNetReadPackage
    {
        public GemShopCanBuyInfo result { get; set; }
    }

    /// <summary>
    /// Holds only the status and error text, with no product data.
    /// </summary>
    public class GemShopCanBuyInfo
    {
        public int code { get; set; }

        public string errMsg { get; set; }
    }
}
