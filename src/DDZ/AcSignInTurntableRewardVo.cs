/*
 * Requests one turntable spin for a piece id and receives the outcome. ActivityPuzzleMgr fills
 * pieceId from the first entry of its turntablePieces list, stores the reply as turntableReward,
 * and passes rewardId along with the play event.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using DDZ.UI;

namespace DDZ
{
    //请求数据
    public class AcSignInTurntableRewardSendVo : BaseSendActionVo
    {
        [JsonProperty("pieceId")]
        public int pieceId { get; set; }
    }

    //响应数据
    public class AcSignInTurntableRewardPackage : BaseNetReadPackage
    {
        private AcSignInTurntableReward meta;
        [JsonProperty("content")]
        public AcSignInTurntableReward result { get => meta; set => meta = value; }
    }

    public class AcSignInTurntableReward
    {
        [JsonProperty("success")]
        public bool isOk { get; set; }
        [JsonProperty("message")]
        public string errMsg { get; set; }
        [JsonProperty("pieceId")]
        public int pieceId { get; set; }
        /// <summary>
        /// Only this value travels with the UI_DUALDANPUZZLE_TURNTABLEPLAY event. The rest of the
        /// reply stays in ActivityPuzzleMgr.turntableReward.
        /// </summary>
        [JsonProperty("rewardId")]
        public int rewardId { get; set; }
        [JsonProperty("rewards")]
        public List<AcSignInTurntableRewardItem> rewards { get; set; }
        [JsonProperty("unlockWindowCanPoppedUp")]
        public bool unlockWindowCanPoppedUp { get; set; }
    }
}
