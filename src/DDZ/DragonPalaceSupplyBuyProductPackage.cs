/*
 * Response to buying a supply pass product. Unlike the dragon palace packages it nests only once,
 * so the data is at package.result. Its status field is spelled isOk and sits beside errMsg.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DragonPalaceSupplyBuyProductPackage : BaseNetReadPackage
    {
        public DragonPalaceSupplyBuyProductPackageResult result { get; set; }
    }

    public class DragonPalaceSupplyBuyProductPackageResult
    {
        public string battle_pass_type { get; set; }
        public List<DragonPalaceSupplyPopupsInfo> rewards;

        public int unlockState { get; set; }
        public string productId { get; set; }
        public string price { get; set; }

        public string errMsg { get; set; }
        public int isOk { get; set; }
    }
}
