/*
 * Data classes for a pass state result. It carries timing and exp fields, a purchase price and
 * paid flag, per-level rewards, an exceeded reward count, a product record and two red-point
 * flags. Each level holds free and pay lists of FireBattlePassPopupsInfo plus a recvStat list. The
 * product record nests ClientParamsFireBattlePass, which holds an original price string.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class FireBattlePassRewardPackage : BaseNetReadPackage
    {
        public FireBattlePassRewardPackageResult result { get; set; }
    }

    public class FireBattlePassRewardPackageResult
    {
        public bool firstOpen { get; set; }
        public long leftTime { get; set; }
        public int exp { get; set; }
        public int code { get; set; }
        public int lastExp { get; set; }
        public int buyExpPrice { get; set; }
        public bool paid { get; set; }
        public string errMsg { get; set; }
        public string periodId { get; set; }
        /// <summary>
        /// The private setter means code outside this class can read the list but cannot replace
        /// it.
        /// </summary>
        public List<int> vipRewardK { get; private set; }
        public List<FireBattlePassLevelRewardInfo> rewards { get; set; }
        public FireBattlePassExceededReward exceededReward { get; set; }
        public FireBattlePassProductInfo passProduct { get; set; }
        public FireBattlePassRedPointState tabRedPointState { get; set; }
    }

    public class ClientParamsFireBattlePass
    {
        public string originalPrice { get; set; }
    }
    public class FireBattlePassLevelRewardInfo
    {
        public int exp { get; set; }
        public int deltaExp { get; set; }
        /// <summary>
        /// free and pay are separate lists for the same level, with recvStat kept alongside them.
        /// </summary>
        public List<FireBattlePassPopupsInfo> free { get; set; }
        public List<FireBattlePassPopupsInfo> pay { get; set; }
        public List<int> recvStat { get; set; }
    }

    public class FireBattlePassPopupsInfo
    {
        public string itemId { get; set; }
        public long count { get; set; }
        public bool canShow { get; set; }
        /// <summary>
        /// forever is an int flag, unlike canShow, which is a bool.
        /// </summary>
        public int forever { get; set; }
        public string emojiName { get; set; }
    }

    public class FireBattlePassExceededReward
    {
        public long count { get; set; }
    }

    public class FireBattlePassProductInfo
    {
        public string buyType { get; set; }
        public string productId { get; set; }
        /// <summary>
        /// price is a string here, whereas LuckyIceFishShopInfo stores price as an int.
        /// </summary>
        public string price { get; set; }
        public string name { get; set; }
        public ClientParamsFireBattlePass clientParams { get; set; }
    }

    public class FireBattlePassRedPointState
    {
        public int battlePass { get; set; }
        public int tasks { get; set; }
    }
}
