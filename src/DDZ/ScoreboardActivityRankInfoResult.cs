/*
 * Reply shape for scoreboard rank info. MastersTournamentMgr caches result when errcode is 0 and
 * hands it out through GetScoreboardActivityRankInfo after raising
 * UI_SCOREBOARD_ACTIVITY_RANK_INFO.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class ScoreboardActivityRankInfoResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public ScoreboardActivityRankInfo result { get; set; }
    }
    public class ScoreboardActivityRankInfo
    {
        /// <summary>
        /// The current user's daily and total standings; scores are long and ranks are int.
        /// </summary>
        public MastersUserInfo userInfo { get; set; }
        /// <summary>
        /// The user's entry on the list being shown, including how many points they still need to
        /// reach the next reward.
        /// </summary>
        public CurentRankUserInfo curentRankUserInfo { get; set; }
        /// <summary>
        /// The ranked entries, each with display name, avatar URL, head kind, score, reward text
        /// and image.
        /// </summary>
        public List<RankInfo> rankInfo { get; set; }
        public string type { get; set; }
        // 0 出榜期 1 进行中 2 延时
        public int activityState { get; set; }

        public int delayDays { get; set; }

    }
    public class MastersUserInfo
    {
        public long todayScore { get; set; }
        public int todayRank { get; set; }
        public long totalScore { get; set; }
        public int totalRank { get; set; }
        public long yesterdayScore { get; set; }//昨日战绩
        public int yesterdayRank { get; set; }
        public string nextRewardDesc { get; set; }
        public long nextRewardScore { get; set; }
        public int dailyRewardState { get; set; }
    }

    public class CurentRankUserInfo
    {
        public string name { get; set; }
        public string purl { get; set; }
        public int inRank { get; set; }
        public int rank { get; set; }
        public long score { get; set; }
        public long scoreDeltaToNextReward { get; set; }
    }

    public class RankInfo
    {
        public string name { get; set; }
        public string purl { get; set; }
        public int headKindId { get; set; }
        public long score { get; set; }
        public string rewardName { get; set; }
        public string desc { get; set; }
        public string img { get; set; }
        /// <summary>
        /// A list of frames, each with several picture variants keyed by kindId.
        /// </summary>
        public List<RankInfoAvatarFrame> avatarFrame { get; set; }
    }

    public class RankInfoAvatarFrame
    {
        public int kindId { get; set; }
        public string pic { get; set; }
        public string pic_3d { get; set; }
        public string pic_yuan { get; set; }
        public string pic_dynamic_v2 { get; set; }
    }
    public class LocalRes
    {
        public string resName { get; set; }
    }

    public class RemoteRes
    {
        public string imgUrl { get; set; }
        public string type { get; set; }
    }
}
