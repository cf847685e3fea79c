/*
 * Read package whose result holds an errMsg string and a list of reward items.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class TreasureBowlRewardPackage : BaseNetReadPackage
    {
        public TreasureBowlRewardResult result { get; set; }
    }

    public class TreasureBowlRewardResult
    {
        public string errMsg { get; set; }

        public List<TreasureRewardItem> rewards { get; set; }
    }

    /// <summary>
    /// Reward item: an id, a long count, a desc, and two picture strings, pic and pic_yuan.
    /// </summary>
    public class TreasureRewardItem
    {
        public string itemId { get; set; }

        public long count { get; set; }

        public string desc { get; set; }

        public string pic { get; set; }

        public string pic_yuan { get; set; }
    }
}
