/*
 * Declares an empty balloon party view and the plain data classes for a balloon party score
 * payload. BalloonPartyScoreInfo carries the action, game, client and user fields, a code and info
 * pair and two int time values. It nests a BalloonInfo for shots and stage progress and a
 * BalloonRankInfo for ranking. Reward lists throughout use BalloonReward entries, and ranking
 * nests BalloonRankList rows and BalloonrankReward tiers. The view, the EnhancedScroller cell
 * BalloonRankItem and BalloonRankListData declare no members here.
 */
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIBalloonPartyView : UIBaseView
    {

    }

    public class BalloonPartyScoreInfo
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int userId { get; set; }
        public int code { get; set; }
        public string info { get; set; }
        public int curTime { get; set; }
        public int expireTime { get; set; }

        public BalloonInfo balloonInfo { get; set; }
        public BalloonRankInfo rankInfo { get; set; }
    }

    public class BalloonInfo
    {
        public int shotCount { get; set; }
        public int freeShot { get; set; }
        public int freeShotTime { get; set; }
        /// <summary>
        /// Three separate BalloonReward lists live here (finalReward, reward, limitReward), and the
        /// last two each have a picture string beside them.
        /// </summary>
        public List<BalloonReward> finalReward { get; set; }
        public int stage { get; set; }
        public int totalStage { get; set; }
        public int progress { get; set; }
        public int total { get; set; }
        public List<BalloonReward> reward { get; set; }
        public string rewardPic { get; set; }

        /// <summary>
        /// The limit fields form a group of their own (total, threshold, expiry, reward and
        /// picture), apart from the stage and progress fields above.
        /// </summary>
        public int limit { get; set; }
        public int limitThreshold { get; set; }
        public int limitExpire { get; set; }
        public List<BalloonReward> limitReward { get; set; }
        public string limitRewardPic { get; set; }
    }

    public class BalloonReward
    {
        public string itemId { get; set; }
        public int count { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
    }

    public class BalloonRankInfo
    {
        public int myRank { get; set; }
        public int score { get; set; }
        /// <summary>
        /// rankList holds the displayed rows and rankReward the reward tiers. Each tier pairs a
        /// reward list with a list of int rank values.
        /// </summary>
        public List<BalloonRankList> rankList { get; set; }
        public List<BalloonrankReward> rankReward { get; set; }
    }

    public class BalloonRankList
    {
        public string name { get; set; }
        public int userId { get; set; }
        public string purl { get; set; }
        public int score { get; set; }
        /// <summary>头像框</summary>
        public string avatarFramePic {get;set;}
        /// <summary>头像装扮</summary>
        public string avatarPendantPic {get;set;}
    }

    public class BalloonrankReward
    {
        public List<BalloonReward> reward { get; set; }
        public List<int> rank { get; set; }
    }

    public class BalloonRankItem : EnhancedScrollerCellView
    {
    }

    public class BalloonRankListData : MonoBehaviour
    {
    }
}
