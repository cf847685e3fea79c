/*
 * Response shapes read from the network for the battle pass feature. There is the full listing
 * with period, remaining time, level and each pass's product and level rewards, plus replies to
 * single and bulk reward claims and a settlement notice that carries an icon and a red-point
 * value. Each package wraps its payload in a result property. The single-claim reply carries the
 * same index and colIndex names as the single-claim request.
 */
using DDZ;
using System.Collections.Generic;
using System.Numerics;
using DDZ.UI;

/// <summary>
/// The outer package only adds the result payload to the base network package; the battle pass data
/// lives in AnPaiBattlePassPackageResult.
/// </summary>
public class AnPaiBattlePassPackage : BaseNetReadPackage
{
    public AnPaiBattlePassPackageResult result { get; set; }
}

public class AnPaiBattlePassPackageResult
{
    public int isOk { get; set; }
    public string periodId { get; set; }
    public long leftTime { get; set; }
    public int level { get; set; }
    /// <summary>
    /// Each entry is one pass, with its own paid flag, product offer, per-level rewards and
    /// red-point value.
    /// </summary>
    public List<AnPaiBattlePassInfo> battlePassList { get; set; }
    public string showBattlePassId; // 关闭页面（点X）之后自动跳转到显示的battlePass签
}

public class AnPaiBattlePassInfo
{
    public string name { get; set; }
    public string battlePassId { get; set; }
    public bool paid { get; set; }
    public AnPaiBattlePassProductInfo product { get; set; }

    public List<AnPaiBattlePassLevelRewardInfo> rewards { get; set; }

    public int redPoint { get; set; }
}

public class AnPaiBattlePassProductInfo
{
    public string id { get; set; }
    public string name { get; set; }
    public string nameurl { get; set; }
    /// <summary>
    /// Prices arrive as strings, as do price_diamond and clientParams.originalPrice, so any
    /// arithmetic on them needs parsing first.
    /// </summary>
    public string price { get; set; }
    public string priceurl { get; set; }
    public string desc { get; set; }
    public List<string> discount { get; set; }
    public string pic { get; set; }
    public string tag { get; set; }
    public List<RewardItem> items { get; set; }
    public string buy_type { get; set; }
    public string price_diamond { get; set; }

    public ClientParamsAnPaiBattlePass clientParams { get; set; }
}

public class ClientParamsAnPaiBattlePass
{
    public string originalPrice { get; set; }
}

/// <summary>
/// One level row of a pass: free and pay hold the two reward lists for this level, and recvStat is
/// a list of ints kept alongside them.
/// </summary>
public class AnPaiBattlePassLevelRewardInfo
{
    public List<RewardItem> free { get; set; }
    public int level { get; set; }
    public List<RewardItem> pay { get; set; }
    public List<int> recvStat { get; set; }
}

public class AnPaiBattlePassGetSingleRewardPackage : BaseNetReadPackage
{
    public AnPaiBattlePassGetSingleRewardPackageResult result { get; set; }
}

public class AnPaiBattlePassGetSingleRewardPackageResult
{
    /// <summary>
    /// These two values have the same names as the fields of the single-claim request.
    /// </summary>
    public int index { get; set; }
    public int colIndex { get; set; }
    public List<RewardItem> rewards { get; set; }
    public int isOk { get; set; }
}

public class AnPaiBattlePassGetAllRewardPackage : BaseNetReadPackage
{
    public AnPaiBattlePassGetAllRewardPackageResult result { get; set; }
}

public class AnPaiBattlePassGetAllRewardPackageResult
{
    public int isOk { get; set; }
    public List<RewardItem> rewards { get; set; }
}

public class AnPaiBattlePassJieSuanPackage : BaseNetReadPackage
{
    public AnPaiBattlePassJieSuanPackageResult result { get; set; }
}

public class AnPaiBattlePassJieSuanPackageResult
{
    public int isOk { get; set; }
    public int icon { get; set; }
    public int redPoint { get; set; }
}
