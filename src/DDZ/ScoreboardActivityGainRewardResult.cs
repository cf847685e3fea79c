/*
 * Reply shape for claiming a scoreboard reward. The manager reads only issueNum: when it is
 * non-empty, the manager marks the cached reward with the same issueNum as state 2.
 */
using UnityEngine;

namespace DDZ
{
    public class ShowRankRewardTips
    {
        public Transform tips { get; set; }
    }
    public class ScoreboardActivityGainRewardResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public ScoreboardActivityGainReward result { get; set; }
    }
    public class ScoreboardActivityGainReward
    {
        /// <summary>
        /// Private, so no code outside this class can read it.
        /// </summary>
        private System.Collections.Generic.List<GainReward> gainReward { get; set; }
        public string issueNum { get; set; }
        public int state { get; set; }
    }

    public class GainReward
    {
    }
}
