/*
 * Describes the role collection. Shelves each list role items with an owned state, and targets
 * maps string keys to goal entries that carry a reward list, ownedCount against targetNum, and
 * received and redPoint flags. Errors come back as an errMsg string.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class RoleCollectionPackage : BaseNetReadPackage
    {
        public RoleCollectionResult result { get; set; }
    }
    public class RoleCollectionResult
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public List<RoleCollectionSubInfo> shelves { get; set; }
        /// <summary>
        /// Each target entry also carries its own shelfId and rewardId.
        /// </summary>
        public Dictionary<string, List<RoleCollectionSubTarget>> targets { get; set; }
    }

    public class RoleCollectionSubInfo
    {
        public string shelfId { get; set; }
        public string shelfName { get; set; }
        public List<RoleCollectionItemInfo> roles { get; set; }
    }

    public class RoleCollectionItemInfo
    {
        public string itemId;
        public int owned; //0 未获得 1已获得未领取 2已领取
    }

    public class RoleCollectionSubTarget
    {
        public string shelfId;
        public int rewardId;
        public List<RewardItem> rewards;
        public int ownedCount; //已获得数量
        public int targetNum; // 目标数量
        public int received; // 0 未领取 1 已领取
        public int redPoint;
    }
}
