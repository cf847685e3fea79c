/*
 * Defines the data shapes for cumulative-recharge gift box messages. Each incoming package derives
 * from BaseNetReadPackage and carries its payload in a typed result property. Each result type
 * derives from BaseNetReadPackageResult. The result types hold gift box lists, free, pool and big
 * reward items, and a jump target. The three action classes derive from BaseSendActionVo and are
 * the parameter objects for outgoing requests, all keyed by a gift box id string or a show query
 * string.
 */
using System;
using System.Collections.Generic;

namespace DDZ
{
/// <summary>
/// 累充礼包实体类
/// </summary>
public class CumulativeRechargeBasePackage : BaseNetReadPackage
{
    /// <summary>
    /// Typed payload of the gift box list message; handlers read the boxes from here rather than
    /// from the base package.
    /// </summary>
    public CumulativeRechargeBasePackageResult result { get; set; }
}

public class CumulativeRechargeBasePackageResult : BaseNetReadPackageResult
{
    /// <summary>
    /// One entry per gift box, with its id, description text and a per-box red-point flag.
    /// </summary>
    public List<CumulativeRechargeGiftBoxPackage> giftBoxes { get; set; }
    public String showGiftBox { get; set; }
}

public class CumulativeRechargeGiftBoxPackage
{
    public String id { get; set; }
    public String desc { get; set; }
    public Boolean redPoint { get; set; }
}

/// <summary>
/// Package for the free-gift info message; its result pairs a gift box id with the list of free
/// reward items.
/// </summary>
public class CumulativeRechargeFreeGiftInfoPackage : BaseNetReadPackage
{
    public CumulativeRechargeFreeGiftInfoResult result { get; set; }
}

public class CumulativeRechargeFreeGiftInfoResult : BaseNetReadPackageResult
{
    public String giftBoxId { get; set; }
    public List<CumulativeRechargeFreeGiftRewardItem> freeRewards { get; set; }
}
#region Action请求

    /// <summary>
    /// Request parameters asking which gift box to show; the query value is sent as a string.
    /// </summary>
    public class CumulativeRechargeQueryShowActionVo : BaseSendActionVo
    {
        public String queryShowGiftBox { get; set; }
    }

    public class CumulativeRechargeActionVo : BaseSendActionVo
    {
        public String giftBoxId { get; set; }
    }

    public class CumulativeRechargeExchangeActionVo : BaseSendActionVo
    {
        /// <summary>
        /// The exchange id is an Int32, while gift box ids are strings throughout these types.
        /// </summary>
        public Int32 exchangeId { get; set; }
        public String giftBoxId { get; set; }
    }

#endregion

public class CumulativeRechargeFreeGiftRewardItem
{
    public String itemId { get; set; }
    /// <summary>
    /// Counts are Int64 in every reward item type here.
    /// </summary>
    public Int64 count { get; set; }
}

#region 礼包信息

public class CumulativeRechargeGiftBoxInfoPackage : BaseNetReadPackage
{
    public CumulativeRechargeBoxInfoResult result { get; set; }
}

public class CumulativeRechargeBoxInfoResult : BaseNetReadPackageResult
{
    public String giftBoxId { get; set; }
    /// <summary>
    /// Each pool reward carries its own Int32 bigReward value, separate from the single bigReward
    /// object on this result.
    /// </summary>
    public List<CumulativeRechargeGiftBoxRewardItem> poolRewards { get; set; }
    public CumulativeRechargeBigRewardItem bigReward { get; set; }
    /// <summary>
    /// 玩家卡片抽数
    /// </summary>
    public Int32 drawCount { get; set; }
    /// <summary>
    /// 是否有尊享抽奖次数
    /// </summary>
    public Boolean drawChanceCanGet { get; set; }

    public String tipText { get; set; }
    public int resetState { get; set; }
    /// <summary>
    /// 商店是否有红点
    /// </summary>
    public Boolean exchangeShopRedPoint { get; set; }
    /// <summary>
    /// 每日公益是否有红点
    /// </summary>
    public Boolean freeRewardsRedPoint { get; set; }

    /// <summary>
    /// Uses the same item type as the free-gift info result, so both messages share one reward
    /// shape.
    /// </summary>
    public List<CumulativeRechargeFreeGiftRewardItem> freeRewards { get; set; }
    public CumulativeRechargeTodoTask jumpTo { get; set; }
}

public class CumulativeRechargeGiftBoxRewardItem
{
    public String itemId { get; set; }
    public Int64 count { get; set; }
    /// <summary>
    /// bigReward and exist are Int32 values here, while CumulativeRechargeBigRewardItem uses a
    /// Boolean for owned.
    /// </summary>
    public Int32 bigReward { get; set; }
    public String desc { get; set; }
    public String name { get; set; }
    public Int32 exist { get; set; }
}

public class CumulativeRechargeBigRewardItem
{
    public String itemId { get; set; }
    public Int64 count { get; set; }
    public String name { get; set; }
    public String desc { get; set; }
    /// <summary>
    /// 是否已拥有
    /// </summary>
    public Boolean owned { get; set; }
    public Int32 previewType { get; set; }
}

#endregion

#region 跳转挂件

public class CumulativeRechargeTodoTask
{
    public String jumpType { get; set; }
    /// <summary>
    /// The @ prefix lets the C# keyword params be used as the property name.
    /// </summary>
    public CumulativeRechargeParams @params { get; set; }
}

public class CumulativeRechargeParams
{
    public String tab { get; set; }
}

#endregion

public class CumulativeRechargeGachaInfoPackage : BaseNetReadPackage
{
    public CumulativeRechargeGachaResult result { get; set; }
}
}
