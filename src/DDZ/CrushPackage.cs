/*
 * Reply shapes for the four crush actions that UICrushMgr handles on the dizhu channel: board
 * info, a click, a collect list and an item offer. Each result carries a msg string, and
 * UICrushMgr treats any non-empty msg as a failure to show as a tip. After a successful click, the
 * click result's itemCount, playInfo and rewards are copied into the held CrushResultInfo, so
 * UICrushBlock keeps reading one object for the board.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class CrushPackage : BaseNetReadPackage
    {
        public CrushResultInfo result { get; set; }
    }

    public class CrushResultInfo
    {
        public string msg { get; set; }
        /// <summary>
        /// UICrushBlock.onClick asks for item info instead of clicking when this is below 1, except
        /// on value 6 cells.
        /// </summary>
        public int itemCount { get; set; }
        public string productId { get; set; }
        public int leftTime { get; set; }
        public int collectType { get; set; }
        /// <summary>
        /// Board grid read by row then column; UICrushBlock shows values 1 to 5 as icons, 6 as a
        /// reward and hides any other value.
        /// </summary>
        public List<List<int>> playInfo { get; set; }
        /// <summary>
        /// Keyed by row and column written back to back, so row 2 column 3 is "23".
        /// </summary>
        public Dictionary<string, RewardInfo> rewards { get; set; }
    }

    public class CrushClickPackage : BaseNetReadPackage
    {
        public CrushClickResultInfo result { get; set; }
    }

    public class CrushClickResultInfo
    {
        public string msg { get; set; }
        public int itemCount { get; set; }
        public List<List<List<int>>> playInfoUpdate { get; set; }
        public List<List<int>> playInfo { get; set; }
        public Dictionary<string, RewardInfo> rewards { get; set; }
        public List<RewardInfo> smallRewards { get; set; }
        public List<RewardInfo> bigRewards { get; set; }
    }

    public class CrushCollectPackage : BaseNetReadPackage
    {
        public CrushCollectInfo result { get; set; }
    }

    public class CrushCollectInfo
    {
        public string msg { get; set; }
        public List<CrushCollectItemInfo> collect { get; set; }
    }

    public class CrushCollectItemInfo
    {
        public string msg { get; set; }
        public string type { get; set; }
        public string name { get; set; }
        public bool have { get; set; }
        public bool isBig { get; set; }
        public List<RewardInfo> rewards { get; set; }
    }

    public class CrushItemPackage : BaseNetReadPackage
    {
        public CrushItemInfo result { get; set; }
    }

    public class CrushItemInfo
    {
        public string msg { get; set; }
        /// <summary>
        /// A null product makes UICrushMgr reject the reply even when msg is empty.
        /// </summary>
        public CrushProductInfo product { get; set; }
        public CrushTargetInfo target { get; set; }
    }

    public class CrushProductInfo
    {
        public string name { get; set; }
        public string productId { get; set; }
        public int remain { get; set; }
        public int buyLimit { get; set; }
        public string buyType { get; set; }
        public List<UI.RewardItem> items { get; set; }
        public StoreCost cost { get; set; }
    }

    public class CrushTargetInfo
    {
        public int now { get; set; }
        public List<CrushTargetGetDesc> info { get; set; }
    }

    public class CrushTargetGetDesc
    {
        public string name { get; set; }
        public int percent { get; set; }
    }
}
