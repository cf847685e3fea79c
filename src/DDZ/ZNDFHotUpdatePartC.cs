using UnityEngine;
using DDZ;
using QFramework;
using DDZ.UI;
using System.Collections.Generic;
using QFramework;
using UnityEngine.UI;
using TMPro;

namespace DDZ
{
    /// <summary>
    /// 当前轮次内的任务信息
    /// </summary>
    public class ZNDFWCurrentRoundTaskItem
    {
        /// <summary>
        /// desc is a public field, not a property, so serializers that only map properties will
        /// leave it unset.
        /// </summary>
        public string desc;           // 任务描述，如"获得8颗龙珠"
        public int state { get; set; } = 0;            // 任务完成态 已完成=1
        public int progress { get; set; } = 0;         // 任务完成进度
        public int totalProgress { get; set; } = 0;    // 任务完成总进度
        /// <summary>
        /// rewards has no initializer and stays null when the server omits it, so check it before
        /// iterating.
        /// </summary>
        public List<ZNDFWRewardItem> rewards { get; set; } // 任务完成奖励道具
    }


    /// <summary>
    /// 接收收集任务奖励包
    /// </summary>
    public class ZNDFWTaskRewardAllPackage : BaseNetReadPackage
    {
        /// <summary>
        /// result is null if the message carries no result object, so handlers should check it
        /// before reading fields.
        /// </summary>
        public ZNDFWTaskRewardAllResult result { get; set; }
    }

    /// <summary>
    /// 接收收集任务奖励信息
    /// </summary>
    public class ZNDFWTaskRewardAllResult
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public int userId { get; set; }

        /// <summary>
        /// 动作类型
        /// </summary>
        public string action { get; set; }
        /// <summary>
        /// 提示信息
        /// </summary>
        public string msg { get; set; }
        /// <summary>
        /// 任务奖励获得道具
        /// </summary>
        public List<ZNDFWRewardItem> rewards { get; set; }
        /// <summary>
        /// 本轮次内的任务
        /// </summary>
        public ZNDFWTaskInfo task { get; set; }
    }


    /// <summary>
    /// Red point state for the two map modes; only the errMsg of the result is meant to be read
    /// when isOk is false.
    /// </summary>
    public class ZNDFWRedPointInfoPackage : BaseNetReadPackage
    {
        public ZNDFWRedPointInfoResult result { get; set; }
    }

    public class ZNDFWRedPointInfoResult
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public int userId { get; set; }
        /// <summary>
        /// 请求的Action
        /// </summary>
        public string action { get; set; }
        /// <summary>
        /// 状态（True ：成功；False：失败）
        /// </summary>
        public bool isOk { get; set; }
        /// <summary>
        /// 当 isOk 为 false 时这个字段有值
        /// </summary>
        public string errMsg { get; set; }
        /// <summary>
        /// 进入地图Type：normal/advanced
        /// </summary>
        public string enterMap { get; set; }
        /// <summary>
        /// 紅点状态
        /// </summary>
        public ZNDFWRedPointState redPointState { get; set; }
    }
    /// <summary>
    /// Each mode has its own int flag, so normal and advanced maps can show red points
    /// independently.
    /// </summary>
    public class ZNDFWRedPointState
    {
        /// <summary>
        /// 标准模式红点显示状态
        /// </summary>
        public int normal { get; set; }
        /// <summary>
        /// 进阶模式红点显示状态
        /// </summary>
        public int advanced { get; set; }
    }


    /// <summary>
    /// Reply with the spin item offer and the progress bar data for one map type.
    /// </summary>
    public class ZNDFWDiceProductInfoPackage : BaseNetReadPackage
    {
        public ZNDFWDiceProductInfoResult result { get; set; }
    }
    public class ZNDFWDiceProductInfoResult
    {
        public int userId { get; set; }
        /// <summary>
        /// 请求的Action
        /// </summary>
        public string action { get; set; }
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        /// <summary>
        /// 进入地图Type：normal/advanced
        /// </summary>
        public string mapType { get; set; }
        /// <summary>
        /// 滚轮道具
        /// </summary>
        public ZNDFWDiceProductInfo product { get; set; }
        /// <summary>
        /// 进度条道具信息
        /// </summary>
        public ZNDFWTargetInfo target { get; set; }
    }
    /// <summary>
    /// remain of -1 means the spin item is not used, so a count check must treat -1 apart from
    /// zero.
    /// </summary>
    public class ZNDFWDiceProductInfo
    {
        /// <summary>
        /// 滚轮道具名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 滚轮道具ID
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 剩余次数: -1 代表不使用滚轮道具
        /// </summary>
        public int remain { get; set; }
        /// <summary>
        /// 可购买限制-1=不限制
        /// </summary>
        public int buyLimit { get; set; }
        /// <summary>
        /// 购买限制描述：permanent ：永久购买（剩余X次）；day 当日购买（剩余X次）
        /// </summary>
        public string buyType { get; set; }
        /// <summary>
        /// 奖励物品信息
        /// </summary>
        public List<DDZ.UI.RewardItem> items { get; set; }
        /// <summary>
        /// 成本
        /// </summary>
        public StoreCost cost { get; set; }
    }

    /// <summary>
    /// now is the current progress value, and info lists the currencies with their share of that
    /// progress.
    /// </summary>
    public class ZNDFWTargetInfo
    {
        public int now { get; set; }
        public List<ZNDFWTargetGetDesc> info { get; set; }
    }

    public class ZNDFWTargetGetDesc
    {
        /// <summary>
        /// 货币描述
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 占比
        /// </summary>
        public int percent { get; set; }
    }

    /// <summary>
    /// Result of using the turntable on a map type, with its rewards and multiplier.
    /// </summary>
    public class ZNDFWUseTurnTableInfoPackage : BaseNetReadPackage
    {
        public ZNDFWUseTurnTableInfoResult result { get; set; }
    }
    public class ZNDFWUseTurnTableInfoResult
    {
        /// <summary>
        /// reward is a field while the other members are properties, so it maps differently under
        /// property-only serializers.
        /// </summary>
        public ZNDFWRewardItem reward;

        public int userId { get; set; }
        /// <summary>
        /// 请求的Action
        /// </summary>
        public string action { get; set; }
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        /// <summary>
        /// 进入地图Type：normal/advanced
        /// </summary>
        public string mapType { get; set; }

        /// <summary>
        /// 进度条转动次数
        /// </summary>
        public int turntableTimes { get; set; }
        /// <summary>
        /// 进度条转动奖励
        /// </summary>
        public List<ZNDFWRewardItem> turntableRewards { get; set; }
        /// <summary>
        /// 奖励倍数
        /// </summary>
        public int turntableMulti { get; set; }


    }
}
