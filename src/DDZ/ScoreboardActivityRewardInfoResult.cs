/*
 * Reply shape for the scoreboard reward list. MastersTournamentMgr caches result when errcode is
 * 0, and later changes entries in place when a claim succeeds.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class ScoreboardActivityRewardInfoResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public ScoreboardActivityRewardInfo result { get; set; }
    }
    public class ScoreboardActivityRewardInfo
    {
        public List<ScoreboardActivityReward> rewardInfo { get; set; }
    }

    public class ScoreboardActivityReward
    {
        /// <summary>
        /// The key used to match a claim reply; when two entries share a value, only the first is
        /// updated.
        /// </summary>
        public string issueNum { get; set; }
        public long score { get; set; }
        public int rank { get; set; }
        public string rewardName { get; set; }
        public string desc { get; set; }
        public string img { get; set; }
        /// <summary>
        /// MastersTournamentMgr writes 2 here when a claim reply carries this entry's issueNum.
        /// </summary>
        public int state { get; set; }
        public int rankType { get; set; }
        public string dateTime { get; set; }
        public string hourStartTime { get; set; }
        public string hourEndTime { get; set; }
    }
}
