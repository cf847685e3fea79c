/*
 * Ticket store reply of the fishing challenge. Its result does not derive from
 * FishChallengeResultBase; it declares userId and action itself, plus an isOk flag and errMsg. The
 * reply pairs a general product description with a target made of a current value and a list of
 * named extra sources.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class FishChallengeTicketStorePackage : BaseNetReadPackage
    {
        public FishChallengeTicketStoreResult result { get; set; }
    }

    public class FishChallengeTicketStoreResult
    {
        public int userId { get; set; }
        public string action { get; set; }
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public CommonBuyProductInfo product { get; set; }
        public CommonBuyTargetInfo target { get; set; }
    }

    // 产品通用结构
    public class CommonBuyProductInfo
    {
        public string name { get; set; }                // 产品名称
        public string productId { get; set; }           // 产品ID
        public int remain { get; set; }                 // 剩余数量
        public int buyLimit { get; set; }               // 购买上限
        
        public string buyType { get; set; }             // 购买方式
        /// <summary>
        /// items uses DDZ.UI.RewardItem, a different type from the DDZ.UI.Reward lists in the other
        /// fishing results.
        /// </summary>
        public List<DDZ.UI.RewardItem> items { get; set; }        // 材料
        /// <summary>
        /// cost is typed StoreCost, while the other price fields in these files are strings or
        /// ints.
        /// </summary>
        public StoreCost cost { get; set; }              // 价格
    }

    // 目标额外获得渠道通用结构
    public class CommonBuyTargetInfo
    {
        public int now { get; set; }                    // 当前值
        public List<CommonTargetGetDesc> info { get; set; }
    }

    public class CommonTargetGetDesc
    {
        public string name { get; set; }
        /// <summary>
        /// percent is an int, so a fractional percentage cannot be held.
        /// </summary>
        public int percent { get; set; }
    }
}
