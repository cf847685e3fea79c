/*
 * Plain data classes for a turntable reward result. The result class holds status fields, a reward
 * list and a collect event, and the event class nests a parameter class of index lists and nested
 * long sequences. Every member is an auto-property, and no other logic lives here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace DDZ
{
/// <summary>
/// 八爷盘转盘领取积分奖励的返回
/// </summary>
public class BajieTurnTableGachaGetPackageResult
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
    public BajieTurnTableEventInfo collectEvent { get; set; }
    public List<int> collectState { get; set; }
}

public class BajieTurnTableEventInfo
{
    /// <summary>
    /// When no value is ever assigned, the type stays at -1.
    /// </summary>
    public int eventType { get; set; } = -1;
    public BajieTurnTableEventParamInfo eventParam { get; set; }
}

public class BajieTurnTableEventParamInfo
{
    public List<int> bonusIndexes { get; set; }
    public List<int> newCollects { get; set; }
    public List<int> finalCollectState { get; set; }
    /// <summary>
    /// Each inner list is one row of long values.
    /// </summary>
    public List<List<long>> otherSequence { get; set; }
    public int guide { get; set; }
    public int rewardId { get; set; }
    public List<List<long>> rewardSequence { get; set; }
}
}
