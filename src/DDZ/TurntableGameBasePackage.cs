/*
 * Wraps a result holding a base reward value, a super multiplier, the current level, three integer
 * lists and an optional buff item and product info.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class TurntableGameBasePackage : BaseNetReadPackage
    {
        public TurntableGameBasePackageResult result { get; set; }
    }

    public class TurntableGameBasePackageResult
    {
        public TurntableReward buffItem { get; set; }
        public long baseRewardValue { get; set; }
        public int superMulti { get; set; }
        public int currentLevel { get; set; }
        /// <summary>
        /// productInfo starts as null, so readers must check it before use.
        /// </summary>
        public StoreProductExchangeItem productInfo { get; set; } = null;
        public List<int> multiList { get; set; }
        public List<int> superMultiList { get; set; }
        public List<int> vipBonusList { get; set; }
    }

    public class TurntableReward
    {
        public string itemId { get; set; }
        public long count { get; set; }
    }
}
