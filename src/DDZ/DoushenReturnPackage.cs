/*
 * Reply shapes for the Doushen return base info, single reward and all reward requests, each tied
 * to a subjectId. Every result reports isOk with an errMsg beside its data. The base info lists
 * per-level reward entries with a state, plus show items and an unlock product; reward claims
 * return DoushenReturnRewardInfo entries with count, itemId and removed.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DoushenReturnPackage : BaseNetReadPackage
    {
        public DoushenReturnInfo result { get; set; }
    }

    public class DoushenReturnInfo
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public string subjectId { get; set; }
        public string subject { get; set; }
        public int level { get; set; }
        public int maxLevel { get; set; }
        public int exp { get; set; }
        public int levelExp { get; set; }
        public List<DoushenReturnShowRewardInfo> showRewards { get; set; }
        public int unlockState { get; set; }
        public List<DoushenReturnLevelRewardInfo> rewards { get; set; }
        /// <summary>
        /// A public field rather than a property, as are the fields of DoushenReturnShowRewardInfo
        /// and the rewards list of DoushenReturnLevelRewardInfo.
        /// </summary>
        public CommonProductInfo unlockProduct;
    }
    public class DoushenReturnShowRewardInfo
    {
        public string itemId;
        public int tabId;
        public string clockTextColor;
    }
    public class DoushenReturnLevelRewardInfo
    {
        public int level { get; set; }
        public int state { get; set; }
        public List<DoushenReturnRewardInfo> rewards;
    }
    public class DoushenReturnGetSingleRewardPackage : BaseNetReadPackage
    {
        public DoushenReturnGetSingleRewardResult result { get; set; }
    }

    public class DoushenReturnGetSingleRewardResult
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public string subjectId { get; set; }
        /// <summary>
        /// Identifies, together with subjectId, which level's rewards this reply is for.
        /// </summary>
        public int queryLevel { get; set; }
        public List<DoushenReturnRewardInfo> rewards { get; set; }
    }

    public class DoushenReturnGetAllRewardPackage : BaseNetReadPackage
    {
        public DoushenReturnGetAllRewardResult result { get; set; }
    }

    public class DoushenReturnGetAllRewardResult
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public string subjectId { get; set; }
        public List<DoushenReturnRewardInfo> rewards { get; set; }
    }

    public class DoushenReturnRewardInfo
    {
        public int count { get; set; }
        public string itemId { get; set; }
        public int removed { get; set; }
    }
}
