/*
 * Response shape listing tasks, each with a description, a state, current progress against a total
 * progress, and its MonsterRewardInfo rewards.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class MonsterTaskInfoPackage : BaseNetReadPackage
    {
        public MonsterTaskInfo result { get; set; }
    }

    public class MonsterTaskInfo
    {
        public string msg { get; set; }
        public List<MonsterTaskItemInfo> task { get; set; }
    }

    public class MonsterTaskItemInfo
    {
        public string desc { get; set; }
        public int state { get; set; }
        public int progress { get; set; }
        //总进度
        public int totalProgress { get; set; }
        public List<MonsterRewardInfo> rewards { get; set; }
    }
}
