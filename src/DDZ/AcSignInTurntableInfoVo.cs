/*
 * Holds the list of turntable slots that arrives before the turntable window opens. Each entry
 * pairs a slot id with its rewards, and ActivityPuzzleMgr stores the whole result as
 * turntableInfo.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using DDZ.UI;

namespace DDZ
{
    //响应数据
    public class AcSignInTurntableInfoPackage : BaseNetReadPackage
    {
        private AcSignInTurntableInfo meta;
        [JsonProperty("content")]
        public AcSignInTurntableInfo result { get => meta; set => meta = value; }
    }

    public class AcSignInTurntableInfo
    {
        [JsonProperty("success")]
        public bool isOk { get; set; }
        [JsonProperty("message")]
        public string errMsg { get; set; }
        [JsonProperty("rewards")]
        public List<AcSignInTurntableRewardItem> rewards { get; set; }
    }

    /// <summary>
    /// The turntable reward reply reuses this entry type for its rewards list.
    /// </summary>
    public class AcSignInTurntableRewardItem
    {
        [JsonProperty("id")]
        public int id { get; set; }
        [JsonProperty("rewards")]
        public List<RewardItem> rewards { get; set; }
    }
}
