/*
 * Describes the Doushen reward collection. Shelves each list their reward items with an owned
 * state and the way and period they were obtained. targets maps string keys to lists of goal
 * entries, and each entry pairs a reward list with ownedCount against targetNum plus received and
 * redPoint flags. Here errCode is a string, unlike the integer errCode of the single-reward
 * result.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class DoushenRewardCollectionPackage : BaseNetReadPackage
    {
        public DoushenRewardCollectionResult result { get; set; }
    }
    public class DoushenRewardCollectionResult
    {
        public bool isOk { get; set; }
        public string errCode { get; set; }
        /// <summary>
        /// Each item also repeats its own shelfId, so an item can be traced back to its shelf
        /// without this list.
        /// </summary>
        public List<DoushenRewardCollectionSubInfo> shelves { get; set; }
        public Dictionary<string, List<DoushenRewardCollectionSubTarget>> targets { get; set; }
    }

    public class DoushenRewardCollectionSubInfo
    {
        public string shelfId { get; set; }
        public string shelfName { get; set; }
        public List<DoushenRewardCollectionItemInfo> rewards { get; set; }
    }

    public class DoushenRewardCollectionItemInfo
    {
        public string itemId;
        public string subjectId;
        public int owned; //0 未获得 1已获得未领取 2已领取
        public int obtainWay;
        public int obtainPeriodId;
        public string shelfId;
    }

    public class DoushenRewardCollectionSubTarget
    {
        public string shelfId;
        public int rewardId;
        public List<RewardItem> rewards;
        public int ownedCount; //已完成数量
        public int targetNum; // 目标数量
        public int received; // 0 未领取 1 已领取
        public int redPoint;
    }
}
