/*
 * Reply shapes for gem delivery: one result with a status code, error text, the granted token
 * count and a list of voucher reward items.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class GemDeliveryPackage : BaseNetReadPackage
    {
        public GemDeliveryInfo result { get; set; }
    }

    public class GemDeliveryInfo
    {
        public int code { get; set; }

        public string errMsg { get; set; }

        // 代币发放数量
        public int gemCount { get; set; }
        
        // 代金券发放列表
        public List<RewardItem> reward;
    }
}
