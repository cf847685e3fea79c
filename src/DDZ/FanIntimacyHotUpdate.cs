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
    /// Base state of the fan closeness event.
    /// </summary>
    public class FanIntimacyBasePackage : BaseNetReadPackage
    {
        public FanIntimacyBaseResult result { get; set; }
    }

    /// <summary>
    /// isOk is an int here, 1 for success, unlike the bool used in other results.
    /// </summary>
    public class FanIntimacyBaseResult
    {
        /// <summary>
        /// 状态 0：失败 1：成功
        /// </summary>
        public int isOk { get; set; }
        /// <summary>
        /// 提示
        /// </summary>
        public string tip { get; set; }
        /// <summary>
        /// 结束时间 2023-10-08 06:55:08
        /// </summary>
        public string endTime { get; set; }
        /// <summary>
        /// 活动帮助文本
        /// </summary>
        public string helpText { get; set; }
        /// <summary>
        /// 已有亲密度
        /// </summary>
        public int affinity { get; set; }
        /// <summary>
        /// 应援棒个数（道具特殊处理）
        /// </summary>
        public int glowStickCount { get; set; }
        /// <summary>
        /// 每根应援棒的亲密度值
        /// </summary>
        public int affinityPerStick { get; set; }
        /// <summary>
        /// 剩余免费鲜花数
        /// </summary>
        public int flowerRemain { get; set; }
        /// <summary>
        /// 免费鲜花总数
        /// </summary>
        public int flowerTotal { get; set; }
        /// <summary>
        /// 每个鲜花的亲密度值
        /// </summary>
        public int affinityPerFlower { get; set; }
        /// <summary>
        /// 任务红点 true：有 false：无
        /// </summary>
        public bool taskRedPoint { get; set; }
        /// <summary>
        /// 榜单红点 0：无 1：有
        /// </summary>
        public int rankRewardPop { get; set; }
    }


    /// <summary>
    /// Ranking page of the closeness event.
    /// </summary>
    public class FanIntimacyRankPackage : BaseNetReadPackage
    {
        public FanIntimacyRank result { get; set; }
    }

    /// <summary>
    /// Inherits BaseNetReadPackage although it is the nested result, so it also carries the base
    /// package members.
    /// </summary>
    public class FanIntimacyRank : BaseNetReadPackage
    {
        /// <summary>
        /// 状态 0：失败 1：成功
        /// </summary>
        public int isOk { get; set; }
        /// <summary>
        /// 提示
        /// </summary>
        public string tip { get; set; }
        /// <summary>
        /// 总进度
        /// </summary>
        public int totalProgress { get; set; } = 0;
        /// <summary>
        /// 排行总奖励进度条列表
        /// </summary>
        public List<FanIntimacyRankReward> totalRewards { get; set; }
        /// <summary>
        /// 是否第一天 0：否 1：是
        /// </summary>
        public int isFirstDay { get; set; }
        /// <summary>
        /// 主播排名前三天榜奖励（第二天第三天10名外的主播只显示王座文本和默认庆典王座商品）
        /// </summary>
        public List<FanIntimacyReward> topRewards { get; set; }
        /// <summary>
        /// 如果是业务方端获取榜单列表时有值
        /// </summary>
        public List<FanIntimacyRankInfo> rankInfo { get; set; }
        /// <summary>
        /// 我的排名
        /// </summary>
        public FanIntimacyRankInfo myRankInfo { get; set; }
        /// <summary>
        /// 当前页数
        /// </summary>
        public int page { get; set; }
        /// <summary>
        /// 前10榜单列表长度
        /// </summary>
        public int rankLength { get; set; } = 0;
    }

    /// <summary>
    /// One step on the total progress bar, with its claim state.
    /// </summary>
    public class FanIntimacyRankReward
    {
        /// <summary>
        /// 进度
        /// </summary>
        public int progress { get; set; }
        /// <summary>
        /// 领取状态 0：不能领取 1：可以领取 2：已领取
        /// </summary>
        public int state { get; set; }
        /// <summary>
        /// 奖励
        /// </summary>
        public FanIntimacyReward reward { get; set; }
    }

    /// <summary>
    /// count is long, so a reward amount can exceed the int range.
    /// </summary>
    public class FanIntimacyReward
    {
        /// <summary>
        /// 数量
        /// </summary>
        public long count { get; set; }
        /// <summary>
        /// 道具id
        /// </summary>
        public string itemId { get; set; }
        /// <summary>
        /// 道具描述
        /// </summary>
        public string desc { get; set; }
        /// <summary>
        /// 道具切图，小图路径
        /// </summary>
        public string pic { get; set; }
        /// <summary>
        /// 道具切图，大图路径
        /// </summary>
        public string pic_yuan { get; set; }
        /// <summary>
        /// 小气泡提示
        /// </summary>
        public string tip { get; set; }
    }

    /// <summary>
    /// One row of the closeness ranking.
    /// </summary>
    public class FanIntimacyRankInfo
    {
        /// <summary>
        /// 排名
        /// </summary>
        public int rank { get; set; } = 0;
        /// <summary>
        /// 昵称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 头像地址
        /// </summary>
        public string purl { get; set; }
        /// <summary>
        /// 头像框
        /// </summary>
        public string avatarFrame { get; set; }
        /// <summary>
        /// 挂件
        /// </summary>
        public string pendant { get; set; }
        /// <summary>
        /// 头衔等级
        /// </summary>
        public int titleLevel { get; set; }
        /// <summary>
        /// 亲密度
        /// </summary>
        public int affinity { get; set; }
        /// <summary>
        /// 奖励列表
        /// </summary>
        public List<FanIntimacyReward> rewards { get; set; }
    }

    /// <summary>
    /// 粉丝亲密度
    /// 接收领取亲密度任务排名奖励包
    /// </summary>
    public class FanIntimacyReceivePackage : BaseNetReadPackage
    {
        /// <summary>
        /// The result gives index into FanIntimacyRank.totalRewards, so that list must be kept in
        /// the same order to match.
        /// </summary>
        public FanIntimacyReceiveResult result { get; set; }
    }

    /// <summary>
    /// 接收领取亲密度任务排名奖励结果
    /// 只返回是否领取成功及成功领取到的index
    /// </summary>
    public class FanIntimacyReceiveResult
    {
        /// <summary>
        /// 状态 0：失败 1：成功
        /// </summary>
        public int isOk { get; set; }
        /// <summary>
        /// 提示
        /// </summary>
        public string tip { get; set; }
        /// <summary>
        /// 领取的总进度条奖励的索引 对应FanIntimacyRank.totalRewards[索引]进度条领取奖励
        /// </summary>
        public int index { get; set; }
        /// <summary>
        /// 领取到的奖励列表
        /// </summary>
        public List<FanIntimacyReward> rewards { get; set; }
    }

    /// <summary>
    /// 粉丝亲密度
    /// 接收投递应援棒包
    /// </summary>
    public class FanIntimacyDeliverStickPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Returns what was delivered and the note shown after delivery.
        /// </summary>
        public FanIntimacyDeliverStickResult result { get; set; }
    }

    /// <summary>
    /// 接收投递应援棒结果
    /// </summary>
    public class FanIntimacyDeliverStickResult
    {
        /// <summary>
        /// 状态 0：失败 1：成功
        /// </summary>
        public int isOk { get; set; }
        /// <summary>
        /// 提示
        /// </summary>
        public string tip { get; set; }
        /// <summary>
        /// 投递应援棒返回类型 1：鲜花 2：应援棒
        /// </summary>
        public int rewardType { get; set; }
        /// <summary>
        /// 投递的应援棒数量，根据数量配置的亲密度值计算
        /// </summary>
        public int count { get; set; }
        /// <summary>
        /// 投递后展示的提示
        /// </summary>
        public string chaoyueTip { get; set; }
    }

    /// <summary>
    /// 粉丝亲密度
    /// 接收任务信息包
    /// </summary>
    public class FanIntimacyTaskPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Daily tasks and event-wide tasks come as two separate lists.
        /// </summary>
        public FanIntimacyTaskResult result { get; set; }
    }

    /// <summary>
    /// 接收任务信息结果
    /// </summary>
    public class FanIntimacyTaskResult
    {
        /// <summary>
        /// 状态 0：失败 1：成功
        /// </summary>
        public int isOk { get; set; }
        /// <summary>
        /// 提示
        /// </summary>
        public string tip { get; set; }
        /// <summary>
        /// 每日任务
        /// </summary>
        public List<FanIntimacyTaskItem> dailyTasks { get; set; }
        /// <summary>
        /// 所有周期任务
        /// </summary>
        public List<FanIntimacyTaskItem> allPeriodTasks { get; set; }
    }

    /// <summary>
    /// progress and totalProgress are long, unlike the int counts in ZNDFWCurrentRoundTaskItem.
    /// </summary>
    public class FanIntimacyTaskItem
    {
        /// <summary>
        /// 任务id
        /// </summary>
        public int taskId { get; set; } = 0;
        /// <summary>
        /// 子任务id
        /// </summary>
        public int subTaskId { get; set; } = 0;
        /// <summary>
        /// 描述
        /// </summary>
        public string desc { get; set; }
        /// <summary>
        /// 完成状态 0：未完成 1：已完成
        /// </summary>
        public int state { get; set; }
        /// <summary>
        /// 奖励类型
        /// </summary>
        public int rewardType { get; set; } = 0;
        /// <summary>
        /// 数量
        /// </summary>
        public int count { get; set; } = 0;
        /// <summary>
        /// 任务进度
        /// </summary>
        public long progress { get; set; } = 0;
        /// <summary>
        /// 任务总进度
        /// </summary>
        public long totalProgress { get; set; } = 0;
        /// <summary>
        /// 前往任务按钮文案，隐藏时为任务已完成
        /// </summary>
        public string todo { get; set; }
        /// <summary>
        /// 前往任务后业务方所需的参数
        /// </summary>
        public int todoParam { get; set; } = 0;
    }

    /// <summary>
    /// 粉丝亲密度
    /// 接收领取任务奖励包
    /// </summary>
    public class FanIntimacyReceiveTaskPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Echoes taskId and subTaskId so the client can find the claimed task.
        /// </summary>
        public FanIntimacyReceiveTaskResult result { get; set; }
    }

    /// <summary>
    /// taskId with subTaskId together identify which FanIntimacyTaskItem was claimed.
    /// </summary>
    public class FanIntimacyReceiveTaskResult
    {
        /// <summary>
        /// 状态 0：失败 1：成功
        /// </summary>
        public int isOk { get; set; }
        /// <summary>
        /// 提示
        /// </summary>
        public string tip { get; set; }
        /// <summary>
        /// 任务id
        /// </summary>
        public int taskId { get; set; } = 0;
        /// <summary>
        /// 子任务id
        /// </summary>
        public int subTaskId { get; set; } = 0;
        /// <summary>
        /// 奖励类型
        /// </summary>
        public int rewardType { get; set; } = 0;
        /// <summary>
        /// 数量
        /// </summary>
        public int count { get; set; } = 0;
    }
}
