/*
 * Describes the whole puzzle activity state sent by the server. The content object becomes an
 * AcSignInInfo whose pieces list holds AcSignInPieceItem entries. ActivityPuzzleMgr keeps this
 * object as puzzleInfo and changes its piece states, reward states and flags in place as later
 * replies arrive, rather than fetching it again.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using DDZ.UI;

namespace DDZ
{
    //响应数据
    public class AcSignInInfoPackage : BaseNetReadPackage
    {
        private AcSignInInfo meta;
        [JsonProperty("content")]
        public AcSignInInfo result { get => meta; set => meta = value; }
    }

    public class AcSignInInfo
    {
        [JsonProperty("success")]
        public bool isOk { get; set; }
        [JsonProperty("message")]
        public string errMsg { get; set; }
        /// <summary>
        /// ActivityPuzzleMgr compares this against fixed strings to choose which set of windows to
        /// open. A value that matches none of them opens nothing.
        /// </summary>
        [JsonProperty("periodId")]
        public string periodId { get; set; }
        [JsonProperty("todayCanReceive")]
        public bool todayCanReceive { get; set; } //是否还能收集碎片今日已领取
        [JsonProperty("tomorrowCountdown")]
        public int tomorrowCountdown { get; set; }  //明天开始倒计时
        /// <summary>
        /// ActivityPuzzleMgr sets this to 2 after a successful bonus claim. smallRewardState is
        /// updated the same way after a guaranteed-reward claim.
        /// </summary>
        [JsonProperty("bigRewardState")]
        public int bigRewardState { get; set; }  //加赠奖励状态
        [JsonProperty("bigReward")]
        public List<RewardItem> bigReward { get; set; }
        [JsonProperty("smallRewardState")]
        public int smallRewardState { get; set; }  //保底奖励状态
        [JsonProperty("smallReward")]
        public List<RewardItem> smallReward { get; set; }
        [JsonProperty("smallRewardTarget")]
        public int smallRewardTarget { get; set; }  //保底奖励目标
        [JsonProperty("canPayToUnlockAll")]
        public bool canPayToUnlockAll { get; set; }  //是否可以买解锁全部
        /// <summary>
        /// ActivityPuzzleMgr reads this list by position using neighbor ids and unlocked ids, so
        /// the order of entries matters.
        /// </summary>
        [JsonProperty("pieces")]
        public List<AcSignInPieceItem> pieces { get; set; }
        [JsonProperty("leftTime")]
        public long leftTime { get; set; }
        [JsonProperty("vipRewardK")]
        public List<int> vipRewardK { get; set; }
    }

    public class AcSignInPieceItem
    {
        [JsonProperty("id")]
        public int id { get; set; }
        [JsonProperty("rewards")]
        public List<RewardItem> rewards { get; set; }
        [JsonProperty("neighbors")]
        public List<int> neighbors { get; set; }
        /// <summary>
        /// A claimed piece is set to 2. At the same time, each neighbor that is still at 0 moves to
        /// 1.
        /// </summary>
        [JsonProperty("state")]
        public int state { get; set; }
        [JsonProperty("isTurnTable")]
        public bool isTurnTable { get; set; }  //是否转盘槽位
        [JsonProperty("turnTableAvailable")]
        public bool turnTableAvailable { get; set; }  //是否可以获取转盘机会
    }
}
