/*
 * Response shape holding a message, a reward list, a MonsterCurrTaskInfo and the updated item
 * count.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class MonsterGetCurrTaskRewardPackage : BaseNetReadPackage
    {
        public MonsterGetCurrTaskRewardInfo result { get; set; }
    }

    public class MonsterGetCurrTaskRewardInfo
    {
        public string msg { get; set; }
        public List<MonsterRewardInfo> rewards { get; set; }
        public MonsterCurrTaskInfo task { get; set; }
        public int itemCount { get; set; }
    }
}
