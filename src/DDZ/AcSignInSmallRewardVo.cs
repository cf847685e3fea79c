/*
 * Holds the server's reply to a guaranteed-reward claim. On success, ActivityPuzzleMgr sets
 * smallRewardState to 2 and shows these rewards in a popup.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using DDZ.UI;

namespace DDZ
{
    //响应数据
    public class AcSignInSmallRewardPackage : BaseNetReadPackage
    {
        private AcSignInSmallReward meta;
        [JsonProperty("content")]
        public AcSignInSmallReward result { get => meta; set => meta = value; }
    }

    public class AcSignInSmallReward
    {
        [JsonProperty("success")]
        public bool isOk { get; set; }
        [JsonProperty("message")]
        public string errMsg { get; set; }
        [JsonProperty("rewards")]
        public List<RewardItem> rewards { get; set; }
    }
}
