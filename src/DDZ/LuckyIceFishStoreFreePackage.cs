/*
 * The result is a remaining count plus reward entries; the store result uses this same class for
 * dailyFree.
 */
using System.Collections.Generic;

namespace DDZ
{
    //福运商店免费领取的返回
    public class LuckyIceFishStoreFreePackage : BaseNetReadPackage
    {
        public LuckyIceFishFreeShopItemInfo result { get; set; }
    }

    public class LuckyIceFishFreeShopItemInfo
    {
        public int remain { get; set; }
        public List<LuckyIceFishRewardsInfo> rewards { get; set; }
    }
}
