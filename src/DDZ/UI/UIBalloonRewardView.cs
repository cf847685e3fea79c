/*
 * Declares an empty reward popup view and the data classes for three balloon results: a shot
 * result, a score-stage reward claim and a rank reward claim. Each repeats the action, game,
 * client and user fields. All three list their rewards as BalloonReward entries, shared with the
 * party view's data classes.
 */
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace DDZ.UI
{
    /// <summary>
    /// 领奖弹窗
    /// </summary>
    public class UIBalloonRewardView : UIBaseView
    {

    }

    /// <summary>
    /// 开启宝箱奖励
    /// </summary>
    public class BalloonPartyShot
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int userId { get; set; }
        public int code { get; set; }
        public string info { get; set; }
        public int multi { get; set; }
        /// <summary>
        /// One ShotRet per shot, given next to an int multi and the combined reward list.
        /// </summary>
        public List<ShotRet> shotRet { get; set; }
        public List<BalloonReward> rewards { get; set; }

    }

    /// <summary>
    /// Pairs an index with a type string for one entry of shotRet.
    /// </summary>
    public class ShotRet
    {
        public int idx { get; set; }
        public string type { get; set; }
    }

    /// <summary>
    /// 分数奖励领取
    /// </summary>
    public class BalloonPartyScoreReward
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int userId { get; set; }
        public int curStage { get; set; }
        public int total { get; set; }
        public int progress { get; set; }
        public string rewardPic { get; set; }
        public int limit { get; set; }
        public int limitThreshold { get; set; }
        public string limitRewardPic { get; set; }
        /// <summary>
        /// giftInfo gives a stage, total, threshold, limit and picture for each gift, matching the
        /// top-level progress and limit fields.
        /// </summary>
        public List<GiftInfo> giftInfo { get; set; }
        public List<BalloonReward> rewards { get; set; }
    }

    public class GiftInfo
    {
        public int stage { get; set; }
        public int total { get; set; }
        public int limitThreshold { get; set; }
        public int limit { get; set; }
        public string pic { get; set; }
    }

    public class BalloonPartyRankReward
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int userId { get; set; }
        public int code { get; set; }
        public string info { get; set; }
        public int score { get; set; }
        public int myRank { get; set; }
        public List<BalloonReward> reward { get; set; }

    }
}
