/*
 * LuckyHuntGuideRewardPackage carries a LuckyHuntGuideRewardResult. It has the same identifying
 * fields and code as the guide result, plus a reward list of LuckyHuntBoxReward entries.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class LuckyHuntGuideRewardPackage : BaseNetReadPackage
    {
        public LuckyHuntGuideRewardResult result { get; set; }
    }

    public class LuckyHuntGuideRewardResult
    {
        public int userId { get; set; }
        public int gameId { get; set; }
        public string action { get; set; }
        public int code { get; set; }
        public List<LuckyHuntBoxReward> reward { get; set; }
    }
}
