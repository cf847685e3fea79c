/*
 * Reply shape for entering the scoreboard activity, filled by deserializing nested properties.
 * ParseMsgScoreboardActivityEnter keeps result when errcode is 0 and also caches
 * winMainConf.ruleParams on its own.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class ScoreboardActivityEnterResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int errcode { get; set; }
        public string errmsg { get; set; }
        /// <summary>
        /// Null or stale unless errcode is 0, which is the only case the manager reads it.
        /// </summary>
        public ScoreboardActivityInfo result { get; set; }
    }
    public class ScoreboardActivityInfo
    {
        public WinMainConf winMainConf { get; set; }
        public RankShowFirst rankShowFirst { get; set; }
        public List<Rank> ranks { get; set; }
        public bool hasReward { get; set; }
        public string ruleDetail { get; set; }
    }
    public class WinMainConf
    {
        public string title { get; set; }
        public string activityTimeDesc { get; set; }
        /// <summary>
        /// Cached separately by the manager and returned by GetScoreboardActivityRule.
        /// </summary>
        public RuleParams ruleParams { get; set; }
    }
    public class RuleParams
    {
        public string activityTime { get; set; }
        public List<DailyReward> dailyReward { get; set; }
        public List<TotalReward> totalReward { get; set; }
    }

    /// <summary>
    /// DailyReward and TotalReward have the same shape: a rank stored as a string and a reward with
    /// description lines and an image.
    /// </summary>
    public class DailyReward
    {
        public string rank { get; set; }
        public RuleRewardInfo reward { get; set; }
    }

    public class TotalReward
    {
        public string rank { get; set; }
        public RuleRewardInfo reward { get; set; }
    }

    public class RuleRewardInfo
    {
        public List<string> desc { get; set; }
        public string img { get; set; }
    }

    public class RankShowFirst
    {
        public string issueNum { get; set; }
        public int rankTimeState { get; set; }
        public int rankType { get; set; }
    }
    /// <summary>
    /// Each rank tab lists both total and per-date issues; every issue carries an issueNum string
    /// together with its state and type numbers.
    /// </summary>
    public class Rank
    {
        public string subTitle { get; set; }
        public string subDesc { get; set; }
        public List<TotalIssue> totalIssues { get; set; }
        public List<Issue> issues { get; set; }
    }
    public class TotalIssue
    {
        public string issueNum { get; set; }
        public int rankTimeState { get; set; }
        public int rankType { get; set; }
    }
    public class Issue
    {
        public string issueNum { get; set; }
        public string date { get; set; }
        public int rankTimeState { get; set; }
        public int rankType { get; set; }
    }
}
