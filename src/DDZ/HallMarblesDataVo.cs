/*
 * Data objects for a marbles activity, grouped by server action into regions: hit block, draw,
 * turn, battle rewards info, receive rewards and rank info. Request bodies derive from
 * BaseSendActionVo. Each reply package derives from BaseNetReadPackage and carries its payload in
 * a result property. Newtonsoft.Json fills these objects, using JsonProperty names where they are
 * given and otherwise matching JSON keys to property names, which it does case-insensitively by
 * default.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


namespace DDZ
{
    #region StarTurn
    /// <summary>
    /// One entry of a turn reward table: an id, a reward list and an integer weight.
    /// </summary>
    public class MarblesTurnReward
    {
        [JsonProperty("id")]
        public int id { get; set; }
        [JsonProperty("rewards")]
        public List<UI.RewardItem> rewards { get; set; }

        [JsonProperty("weight")]
        public int weight { get; set; }
    }

    /// <summary>
    /// Three pay slots named left, right and mid, all of the same item type. There are no
    /// JsonProperty attributes, so binding relies on property names.
    /// </summary>
    public class MarblesPay
    {
        public MarblesPayItem left { get; set; }
        public MarblesPayItem right { get; set; }
        public MarblesPayItem mid { get; set; }
    }

    /// <summary>
    /// One slot's state: a reward list plus the integer fields max_p and process.
    /// </summary>
    public class MarblesPayItem
    {
        public List<UI.RewardItem> rewards { get; set; }
        public int max_p { get; set; }
        public int process { get; set; }
    }
    #endregion

    #region SSHitBlock
    /// <summary>
    /// Request body for the hit-block action, with one hit count per slot and a level.
    /// </summary>
    public class MarblesHitBlockVo : BaseSendActionVo
    {
        public int leftHit { get; set; }
        public int midHit { get; set; }
        public int rightHit { get; set; }

        public int level { get; set; }
    }

    /// <summary>
    /// A handler gets this object from a message's registerObj and reads result, the same way
    /// BaopeiMgr reads GetBaoPeiRewardVoPackage.
    /// </summary>
    public class MarblesHitBlockPackage : BaseNetReadPackage
    {
        public MarblesHitBlockResult result { get; set; }
    }

    /// <summary>
    /// Hit-block reply: two reward lists (rewards and refresh), the updated left, mid and right
    /// slots, and a turn count.
    /// </summary>
    public class MarblesHitBlockResult
    {
        [JsonProperty("rewards")]
        public List<UI.RewardItem> rewards { get; set; }
        [JsonProperty("refresh")]
        public List<UI.RewardItem> refresh { get; set; }

        [JsonProperty("left")]
        public MarblesPayItem left { get; set; }
        [JsonProperty("mid")]
        public MarblesPayItem mid { get; set; }
        [JsonProperty("right")]
        public MarblesPayItem right { get; set; }

        [JsonProperty("turn")]
        public int turn { get; set; }

    }
    #endregion

    #region SSDraw

    /// <summary>
    /// Request body for a draw, which carries only drawIndex.
    /// </summary>
    public class MarblesDrawVo : BaseSendActionVo
    {
        public int drawIndex { get; set; }
    }

    public class MarblesDrawPackage : BaseNetReadPackage
    {
        public MarblesDrawResult result { get; set; }
    }

    /// <summary>
    /// Draw reply. drawRet is a string, while every other field is an int or a reward list.
    /// </summary>
    public class MarblesDrawResult
    {
        [JsonProperty("battleState")]
        public int battleState { get; set; }
        [JsonProperty("colorfulBallCount")]
        public int colorfulBallCount { get; set; }
        [JsonProperty("rewards")]
        public List<UI.RewardItem> rewards { get; set; }
        [JsonProperty("drawRet")]
        public string drawRet { get; set; }
        [JsonProperty("ballCount")]
        public int ballCount { get; set; }
     
    }
    #endregion


    #region SSTurn

    public class MarblesTurnPackage : BaseNetReadPackage
    {
        public MarblesTurnResult result { get; set; }
    }

    /// <summary>
    /// Turn reply: rewards, the turn value and an integer list turn_reward_list.
    /// </summary>
    public class MarblesTurnResult
    {
        [JsonProperty("rewards")]
        public List<UI.RewardItem> rewards { get; set; }
        [JsonProperty("turn")]
        public int turn { get; set; }
        [JsonProperty("turn_reward_list")]
        public List<int> turn_reward_list { get; set; }

    }
    #endregion

    #region SSBattleRwsInfo
    public class MarblesBattleRwsInfoPackage : BaseNetReadPackage
    {
        public MarblesBattleRwsInfoResult result { get; set; }
    }

    /// <summary>
    /// Battle-reward overview. state and isPay are ints, not bools. payRewards and normalRewards
    /// are two lists of the same reward type.
    /// </summary>
    public class MarblesBattleRwsInfoResult
    {
        [JsonProperty("product")]
        public MarblesProductInfo product { get; set; }
        [JsonProperty("state")]
        public int state { get; set; }
        [JsonProperty("payRewards")]
        public List<MarblesBattleRwsReward> payRewards { get; set; }
        [JsonProperty("normalRewards")]
        public List<MarblesBattleRwsReward> normalRewards { get; set; }
        [JsonProperty("isPay")]
        public int isPay { get; set; }
        [JsonProperty("level")]
        public int level { get; set; }
        [JsonProperty("marblesNum")]
        public int marblesNum { get; set; }
        [JsonProperty("remaining")]
        public int remaining { get; set; }
    }

    /// <summary>
    /// One reward tier entry, holding its rewards, state, grade and num.
    /// </summary>
    public class MarblesBattleRwsReward
    {
        [JsonProperty("rewards")]
        public List<UI.RewardItem> rewards { get; set; }
        [JsonProperty("state")]
        public int state { get; set; }
        [JsonProperty("grade")]
        public int grade { get; set; }
        [JsonProperty("num")]
        public int num { get; set; }
    }

    #endregion

    #region SSReceiveRewards

    /// <summary>
    /// Reply to claiming battle rewards, which carries the rewards granted and an int state.
    /// </summary>
    public class ReceiveMarblesBattleRwsPackage : BaseNetReadPackage
    {
        public ReceiveMarblesBattleRwsResult result { get; set; }
    }


    public class ReceiveMarblesBattleRwsResult
    {
        [JsonProperty("rewards")]
        public List<UI.RewardItem> rewards { get; set; }
        [JsonProperty("state")]
        public int state { get; set; }
    }
    #endregion

    #region SSGetRankInfo
    public class MarblesRankInfoPackage : BaseNetReadPackage
    {
        public MarblesRankInfoResult result { get; set; }
    }

    /// <summary>
    /// Neither property has a JsonProperty attribute, so the JSON keys must match "rankinfo" and
    /// "rewardsinfo" by name.
    /// </summary>
    public class MarblesRankInfoResult
    {
        /// <summary>
        /// 排行榜信息
        /// </summary>
        public MarblesRankInfo rankinfo { get; set; }

        /// <summary>
        /// 奖励信息
        /// </summary>
        public List<MarblesRankRewardInfo> rewardsinfo { get; set; }
    }

    public class MarblesRankInfo
    {
        public List<MarblesRankItem> ranks { get; set; }
        /// <summary>
        /// The player's own entry is nested one level deeper, so its position is read as
        /// myRank.rank.rank.
        /// </summary>
        public MarblesRankMyItem myRank { get; set; }
    }

    public class MarblesRankMyItem
    {
        public MarblesRankItem rank { get; set; }
    }

    /// <summary>
    /// One leaderboard row. userId is an int and purl is a string.
    /// </summary>
    public class MarblesRankItem
    {
        public int userId { get; set; }
        public int rank { get; set; }
        public int luckyScore { get; set; }
        public string name { get; set; }
        public string purl { get; set; }
    }

    /// <summary>
    /// The rewards granted for one rank value.
    /// </summary>
    public class MarblesRankRewardInfo
    {
        public int rank { get; set; }
        public List<UI.RewardItem> rewards { get; set; }
    }
    #endregion
}
