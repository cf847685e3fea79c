/*
 * Sends the purchase that unlocks all pieces, with the price in AcSignInPriceItem form. It reads
 * back the granted rewards and the ids of the pieces that were unlocked.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using DDZ.UI;

namespace DDZ
{
    //请求数据
    public class AcSignInUnlockSendVo : BaseSendActionVo
    {
        [JsonProperty("price")]
        public AcSignInPriceItem price { get; set; }
    }
    
    //响应数据
    public class AcSignInUnlockPackage : BaseNetReadPackage
    {
        private AcSignInUnlock meta;
        [JsonProperty("content")]
        public AcSignInUnlock result { get => meta; set => meta = value; }
    }

    public class AcSignInUnlock
    {
        [JsonProperty("success")]
        public bool isOk { get; set; }
        [JsonProperty("message")]
        public string errMsg { get; set; }
        [JsonProperty("rewards")]
        public List<RewardItem> rewards { get; set; }
        /// <summary>
        /// ActivityPuzzleMgr uses these ids as indexes into puzzleInfo.pieces and sets each of
        /// those pieces to state 2.
        /// </summary>
        [JsonProperty("unlockPieces")]
        public List<int> unlockPieces { get; set; }
    }
}
