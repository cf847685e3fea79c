/*
 * Response shape for the monster event's base state. MonsterBaseInfo carries the item count,
 * resource and product ids, remaining time, the current task, the boss and a reward pool list.
 * MonsterCurrTaskInfo and MonsterBossInfo defined here are reused by the attack and task-reward
 * responses, so changing their fields changes those payloads too.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class MonsterBaseInfoPackage : BaseNetReadPackage
    {
        public MonsterBaseInfo result { get; set; }
    }

    public class MonsterBaseInfo
    {
        public string msg { get; set; }
        public string resourceId { get; set; }
        public int itemCount { get; set; }
        public string productId { get; set; }
        public long leftTime { get; set; }
        public MonsterCurrTaskInfo task { get; set; }
        public MonsterBossInfo boss { get; set; }
        public List<MonsterRewardsPoolInfo> rewardsPool { get; set; }
    }

    public class MonsterCurrTaskInfo
    {
        public int needCount { get; set; }
        public List<MonsterRewardInfo> rewards { get; set; }
    }

    public class MonsterBossInfo
    {
        public int round { get; set; }
        public long hp { get; set; }
        public long hpTotal { get; set; }
        public long damage { get; set; }
        public int minAttack { get; set; }
        public int maxAttack { get; set; }
    }

    public class MonsterRewardsPoolInfo
    {
        /// <summary>
        /// Each pool entry pairs a hit-point percentage with a box index, a state and its rewards;
        /// BoxRewardsInfo in the attack result also carries a boxIndex.
        /// </summary>
        public int hpPercent { get; set; }
        public int boxIndex { get; set; }
        public int state { get; set; }
        public List<MonsterRewardInfo> rewards { get; set; }
    }
}
