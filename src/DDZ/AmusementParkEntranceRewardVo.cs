/*
 * Asks the amusement park entrance for a reward of a given rewardType. The reply returns the type
 * and the rewards, and AmusementParkMgr stores it as entranceReward.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using DDZ.UI;

namespace DDZ
{
    //请求数据
    public class AmusementParkEntranceRewardVo : BaseSendActionVo
    {
        [JsonProperty("rewardType")]
        public int rewardType { get; set; }  //领取类型 1:消耗券 2:免费大转盘
    }

    //响应数据
    public class AmusementParkEntranceRewardPackage : BaseNetReadPackage
    {
        private AmusementParkEntranceRewardResult meta;
        [JsonProperty("content")]
        public AmusementParkEntranceRewardResult result { get => meta; set => meta = value; }
    }

    public class AmusementParkEntranceRewardResult
    {
        [JsonProperty("success")]
        public bool isOk { get; set; }
        [JsonProperty("message")]
        public string errMsg { get; set; }
        /// <summary>
        /// Returns the type that was requested, so the stored reply also records which kind of
        /// claim it answers.
        /// </summary>
        [JsonProperty("rewardType")]
        public int rewardType { get; set; }  //领取类型 1:消耗券 2:免费大转盘
        [JsonProperty("rewards")]
        public List<RewardItem> rewards { get; set; }
    }
}
