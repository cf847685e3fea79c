/*
 * Fetches the data for the pay-to-unlock-all window. The request says whether the window is being
 * shown as a popup. The reply, stored as puzzleUnlockInfo, gives counts, two reward lists and a
 * price in AcSignInPriceItem form, the same type the unlock request sends.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using DDZ.UI;

namespace DDZ
{
    //请求数据
    public class AcSignInUnlockInfoSendVo : BaseSendActionVo
    {
        /// <summary>
        /// ActivityPuzzleMgr sends true when it asks for this data by itself after a piece claim.
        /// </summary>
        [JsonProperty("isPopUp")]
        public bool isPopUp { get; set; }
    }

    //响应数据
    public class AcSignInUnlockInfoPackage : BaseNetReadPackage
    {
        private AcSignInUnlockInfo meta;
        [JsonProperty("content")]
        public AcSignInUnlockInfo result { get => meta; set => meta = value; }
    }

    public class AcSignInUnlockInfo
    {
        [JsonProperty("success")]
        public bool isOk { get; set; }
        [JsonProperty("message")]
        public string errMsg { get; set; }
        [JsonProperty("canUnlock")]
        public bool canUnlock { get; set; }  //是否可以购买
        [JsonProperty("unlockPieceCount")]
        public int unlockPieceCount { get; set; }  //解锁碎片数
        [JsonProperty("unlockTurntableCount")]
        public int unlockTurntableCount { get; set; }  //解锁转盘数
        [JsonProperty("rewards")]
        public List<RewardItem> rewards { get; set; }
        [JsonProperty("otherRewards")]
        public List<RewardItem> otherRewards { get; set; }
        [JsonProperty("price")]
        public AcSignInPriceItem price { get; set; }
    }

    /// <summary>
    /// AcSignInUnlockSendVo also uses this type, so its request sends a price in this same shape.
    /// </summary>
    public class AcSignInPriceItem
    {
        [JsonProperty("itemId")]
        public string itemId { get; set; }
        [JsonProperty("count")]
        public long count   { get; set; }
    }
}
