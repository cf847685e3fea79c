/*
 * Package and result for claiming all challenge-task rewards: the result reports a stage number,
 * its state and the list of rewards returned.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DailyTreasureHuntChallengeTaskGetAllRewardPackage : BaseNetReadPackage
    {
        public DailyTreasureHuntChallengeTaskGetAllRewardPackageResult result { get; set; }
    }

    public class DailyTreasureHuntChallengeTaskGetAllRewardPackageResult : BaseNetReadPackageResult
    {
        public int stage { get; set; }
        public int state { get; set; }
        public List<DailyTreasureHuntRewards> rewards { get; set; }
    }
}
