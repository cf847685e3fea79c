/*
 * Response shape for a leaderboard: a board list of MonsterRankItemInfo plus a separate mine
 * entry, each with rank, name, avatar, head kind id, long score and rewards. MonsterRewardInfo,
 * defined here, is the reward entry used by the other monster responses.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class MonsterRankPackage : BaseNetReadPackage
    {
        public MonsterRankInfo result { get; set; }
    }

    public class MonsterRankInfo
    {
        public string msg { get; set; }
        public List<MonsterRankItemInfo> board { get; set; }
        public MonsterRankItemInfo mine { get; set; }
    }

    public class MonsterRankItemInfo
    {
        public int rank { get; set; }
        public string name { get; set; }
        public string avatar { get; set; }
        public int headKindId { get; set; }
        public long score { get; set; }
        public List<MonsterRewardInfo> rewards { get; set; }
    }

    public class MonsterRewardInfo
    {
        public long count { get; set; }
        public string desc { get; set; }
        public string itemId { get; set; }
        public int state { get; set; }
        public string pic { get; set; }
    }
}
