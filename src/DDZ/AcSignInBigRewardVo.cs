/*
 * Holds the server's reply to a bonus-reward claim. The content object becomes a result with a
 * success flag, an error message and the granted rewards, and ActivityPuzzleMgr reads that result.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using DDZ.UI;

namespace DDZ
{
    //响应数据
    public class AcSignInBigRewardPackage : BaseNetReadPackage
    {
        private AcSignInBigReward meta;
        [JsonProperty("content")]
        public AcSignInBigReward result { get => meta; set => meta = value; }
    }

    public class AcSignInBigReward
    {
        [JsonProperty("success")]
        public bool isOk { get; set; }
        [JsonProperty("message")]
        public string errMsg { get; set; }
        [JsonProperty("rewards")]
        public List<RewardItem> rewards { get; set; }
    }
}
