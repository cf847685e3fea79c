/*
 * Response shape describing a product and a target table. MonsterProductInfo holds name, id,
 * remaining stock, buy limit and type, plus a RewardItem list and a StoreCost taken from DDZ.UI.
 * MonsterTargetInfo holds a current value and a list of named percentages.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class MonsterItemPackage : BaseNetReadPackage
    {
        public MonsterItemInfo result { get; set; }
    }

    public class MonsterItemInfo
    {
        public string msg { get; set; }
        public MonsterProductInfo product { get; set; }
        public MonsterTargetInfo target { get; set; }
    }

    public class MonsterProductInfo
    {
        public string name { get; set; }
        public string productId { get; set; }
        public int remain { get; set; }
        public int buyLimit { get; set; }
        public string buyType { get; set; }
        public List<RewardItem> items { get; set; }
        public StoreCost cost { get; set; }
    }

    public class MonsterTargetInfo
    {
        public int now { get; set; }
        public List<MonsterTargetGetDesc> info { get; set; }
    }

    public class MonsterTargetGetDesc
    {
        public string name { get; set; }
        public int percent { get; set; }
    }
}
