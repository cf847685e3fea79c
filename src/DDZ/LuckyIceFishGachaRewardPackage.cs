/*
 * Pairs a request carrying a pond type and a times count with a result class. The result holds
 * times, single and multi fishing results, a summary, rewards, net and shellfish counts, a
 * red-point flag and word states.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class LuckyIceFishGachaActionVo : BaseSendActionVo
    {
        public int fishPondType { get; set; }

        public int times { get; set; }
    }

    public class LuckyIceFishGachaRewardPackage : BaseNetReadPackage
    {
        public LuckyIceFishGachaRewardPackageResult result { get; set; }
    }

    public class LuckyIceFishGachaRewardPackageResult
    {
        public int times { get; set; }
        public List<LuckyIceFishRewardsInfo> singleFishingRes { get; set; }
        /// <summary>
        /// Each inner list is one group of reward entries, so the outer list holds one group per
        /// entry.
        /// </summary>
        public List<List<LuckyIceFishRewardsInfo>> multiFishingRes { get; set; }
        public List<LuckyIceFishRewardsInfo> fishingSummary { get; set; }
        public List<LuckyIceFishRewardsInfo> rewards { get; set; }
        public int fishingNetCount { get; set; }
        public int shellfishCount { get; set; }
        public int shellfishRedPoint { get; set; }
        public List<int> wordStat { get; set; }
    }
}
