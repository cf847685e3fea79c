/*
 * Response shape for an attack. MonsterAttackPackage wraps a MonsterAttackResult, which nests
 * per-attack details (planned and actual counts, long damage, rewards), box reward indices, the
 * item count, a death flag, and the task and boss state that the base-info response also uses.
 * These types only hold values.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class MonsterAttackPackage : BaseNetReadPackage
    {
        public MonsterAttackResult result { get; set; }
    }

    public class MonsterAttackResult
    {
        public string msg { get; set; }
        public int itemCount { get; set; }
        public bool isDie { get; set; }
        public MonsterAttackInfo attackInfo { get; set; }
        public List<BoxRewardsInfo> boxRewards {get; set; }
        public MonsterCurrTaskInfo task { get; set; }
        public MonsterBossInfo boss { get; set; }
    }

    public class MonsterAttackInfo
    {
        public int planAttackCount { get; set; }
        public int attackCount { get; set; }
        public long damage { get; set; }
        public List<MonsterRewardInfo> rewards { get; set; }
    }

    public class BoxRewardsInfo
    {
        public int boxIndex { get; set; }
        public int index { get; set; }
    }
}
