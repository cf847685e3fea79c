/*
 * The result, event and parameter classes here match the BajieTurnTable gacha ones field for field
 * under their own names. The result carries status, a raffle coin count, a reward index, stop
 * flags, rewards and collect state. The event has a type and parameters, and the parameters hold
 * index lists and nested long sequences.
 */
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 仙鹤转盘转盘领取积分奖励的返回
    /// </summary>
    public class XianHeTurnTableGachaGetPackage : BaseNetReadPackage
    {
        public XianHeTurnTableGachaGetPackageResult result { get; set; }
    }
    
    public class XianHeTurnTableGachaGetPackageResult
    {
        public string method { get; set; }
        public int code { get; set; }
        public string errMsg { get; set; }
        public int raffleCoinCount { get; set; }
        public int rewardIndex { get; set; }
        public int needStop { get; set; }
        public int stopReason { get; set; }
        public int newCollect { get; set; }
        public List<BajieTurnTableRewards> reward { get; set; }
        public XianHeTurnTableEventInfo collectEvent { get; set; }
        public List<int> collectState { get; set; }
    }

    public class XianHeTurnTableEventInfo
    {
        /// <summary>
        /// When no value is ever assigned, the type stays at -1.
        /// </summary>
        public int eventType { get; set; } = -1;
        public XianHeTurnTableEventParamInfo eventParam { get; set; }
    }
    
    public class XianHeTurnTableEventParamInfo
    {
        public List<int> bonusIndexes { get; set; }
        public List<int> newCollects { get; set; }
        public List<int> finalCollectState { get; set; }
        /// <summary>
        /// Both otherSequence and rewardSequence are lists of long rows.
        /// </summary>
        public List<List<long>> otherSequence { get; set; }
        public int guide { get; set; }
        public int rewardId { get; set; }
        public List<List<long>> rewardSequence { get; set; }
    }
}
