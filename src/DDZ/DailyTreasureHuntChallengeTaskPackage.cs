/*
 * Challenge task data: DailyTreasureHuntChallengeTaskActionVo sends the stage to challenge, and
 * the package's result returns per-stage lists, a state for each stage plus, for each stage, a
 * nested list of tasks and a nested list of rewards.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DailyTreasureHuntChallengeTaskPackage : BaseNetReadPackage
    {
        public DailyTreasureHuntChallengeTaskPackageResult result { get; set; }
    }

    public class DailyTreasureHuntChallengeTaskActionVo : BaseSendActionVo
    {
        /// <summary>
        /// 挑战的阶段
        /// </summary>
        public int stage { get; set; }
    }

    public class DailyTreasureHuntChallengeTaskPackageResult : BaseNetReadPackageResult
    {
        /// <summary>
        /// 5阶段完成状态
        /// </summary>
        public List<int> stagesState { get; set; }

        /// <summary>
        /// 5阶段任务
        /// </summary>
        public List<List<DailyTreasureHuntTaskInfo>> stageTasks { get; set; }

        /// <summary>
        /// 每个阶段的奖品
        /// </summary>
        public List<List<DailyTreasureHuntRewards>> stageRewards { get; set; }
    }
}
