/*
 * Carries one puzzle-piece claim. The request sends the chosen pieceId. The reply reports which
 * piece was granted, its rewards, and two flags that ActivityPuzzleMgr uses to decide whether the
 * turntable window or the unlock window comes next.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using DDZ.UI;

namespace DDZ
{
    //请求数据
    public class AcSignInPieceRewardSendVo : BaseSendActionVo
    {
        [JsonProperty("pieceId")]
        public int pieceId { get; set; }
    }

    //响应数据
    public class AcSignInPieceRewardPackage : BaseNetReadPackage
    {
        private AcSignInPieceReward meta;
        [JsonProperty("content")]
        public AcSignInPieceReward result { get => meta; set => meta = value; }
    }

    public class AcSignInPieceReward
    {
        [JsonProperty("success")]
        public bool isOk { get; set; }
        [JsonProperty("message")]
        public string errMsg { get; set; }
        [JsonProperty("pieceId")]
        public int pieceId { get; set; }
        [JsonProperty("rewards")]
        public List<RewardItem> rewards { get; set; }
        /// <summary>
        /// This flag is checked before unlockWindowCanPoppedUp. When both are true, only the
        /// turntable request is sent.
        /// </summary>
        [JsonProperty("isTurnTable")]
        public bool isTurnTable { get; set; }
        [JsonProperty("unlockWindowCanPoppedUp")]
        public bool unlockWindowCanPoppedUp { get; set; }
    }
}
