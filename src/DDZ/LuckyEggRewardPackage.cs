/*
 * LuckyEggRewardPackage carries a LuckyEggRewardResult that pairs an eggIndex with a list of
 * Reward items, alongside action, msg and an int isOk.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class LuckyEggRewardPackage : BaseNetReadPackage
    {
        public LuckyEggRewardResult result { get; set; }
    }

    public class LuckyEggRewardResult
    {
        public string action { get; set; }
        public string msg { get; set; }
        public int isOk { get; set; }
        public int eggIndex { get; set; }
        public List<Reward> rewards { get; set; }
    }
}
