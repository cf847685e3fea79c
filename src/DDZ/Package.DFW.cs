/*
 * Declares the reply shapes for a dice map mode: map info, dice rolls, task details, collecting
 * all task rewards, red points and the dice product. Each package class derives from
 * BaseNetReadPackage and holds one typed `result`. DFWRewardItem is the shared reward entry used
 * by map, roll, task and finish-reward payloads, and DFWTaskInfo is shared by the map, roll and
 * reward-all results. The map is sent as a grid type list and a grid value list plus the player's
 * location. A roll then returns new copies of those lists, the landing point and any events.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DFWRewardItem
    {
        /// <summary>
        /// A long, so large reward counts fit without overflow in int.
        /// </summary>
        public long count { get; set; }//": 次数,
        public string itemId { get; set; }//": 道具id,
        public int id { get; set; }//": 道具数据库id，方便后期和配置表核对,
        /// <summary>
        /// An int flag rather than a bool; the existing note says it only affects how the reward is
        /// shown.
        /// </summary>
        public int isBigReward { get; set; }//": 和领取效果相关，也可不用管,
    }

    public class DFWMapInfoPackage : BaseNetReadPackage
    {
        public DFWMapInfoResult result { get; set; }
    }
    public class DFWMapInfoResult
    {
        public int userId { set; get; }
        public string action { set; get; }//": "common_mapInfo",
        /// <summary>
        /// isOk and errMsg report whether the call succeeded and why not; the same pair appears in
        /// the roll, red point and product results.
        /// </summary>
        public bool isOk { set; get; }//": true,
        public string errMsg { set; get; }//": "操作成功",
        public string targetMsg { set; get; }
        /// <summary>
        /// leftTime is an int with no unit stated in the payload.
        /// </summary>
        public int leftTime { set; get; }
        public List<int> vipRewardK { get; set; }
        public string mapType { set; get; }//": 地图类型
        public DFWTaskInfo task { set; get; }//": 任务信息

        public int turntableTimes { set; get; }//": 转盘次数,

        public List<DFWRewardItem> turntableRewards { set; get; }//": 转盘奖励列表

        /// <summary>
        /// A long here, while the roll result's diceCount is an int, so copying the roll value into
        /// this field widens it safely but the reverse can overflow.
        /// </summary>
        public long diceCount { set; get; }//": 骰子个数,

        /// <summary>
        /// Grid types are ints and their values come in the separate long list below, so reading
        /// one grid means reading both lists.
        /// </summary>
        public List<int> gridTypeList { set; get; }//": 格子类型列表

        public List<long> gridValueList { set; get; }//": 格子数值列表

        /// <summary>
        /// Read against the grid lists above to place the player on the map.
        /// </summary>
        public int location { set; get; }//": 玩家位置信息,

        public int ctrlDiceCount { set; get; }//": 控制骰子个数,

        public int magnet { set; get; }//": 磁力道具个数,

        public int pointDouble { set; get; }//": 双倍道具个数,
    }
    public class DFWTaskInfo
    {
        public bool show { set; get; }//": 是否可以领取的状态,

        public int needCount { set; get; }//": 满足领取任务的骰子个数,

        public List<DFWRewardItem> rewards { set; get; }
    }

    public class DFWUseDiceInfoPackage : BaseNetReadPackage
    {
        public DFWUseDiceInfoResult result { get; set; }
    }
    public class DFWUseDiceInfoResult
    {
        public int userId { set; get; }
        public string action { set; get; }//": "common_dicing",
        public bool isOk { set; get; }//": true,
        public string errMsg { set; get; }
        public string mapType { set; get; }//": 地图类型,
        public int dicePoint { set; get; }//": 骰子点数,
        public int location { set; get; }//": 玩家的最新位置信息,
        /// <summary>
        /// A roll sends replacement grid type and value lists rather than changes, so the roll
        /// result can overwrite the stored map lists.
        /// </summary>
        public List<int> newGridList { set; get; }//": 最新的格子类型列表,

        public List<long> newValueList { set; get; }//": 最新的格子值,

        public List<DFWRewardItem> rewards { set; get; }//": 拿到的奖励列表,

        /// <summary>
        /// Each event names a grid type, its value and a location, the same three pieces of data
        /// the map lists and location carry.
        /// </summary>
        public List<EventInfo> events { set; get; }//": 事件列表,
        public int diceCount { set; get; }//": 剩余的骰子数量,

        public string diceType { set; get; }//": 骰子类型,

        /// <summary>
        /// The task object returned with a roll uses the same DFWTaskInfo shape as the map info.
        /// </summary>
        public DFWTaskInfo task { set; get; }//": 完成的任务描述
    }
    public class EventInfo
    {
        public int gridType { set; get; }
        public long gridValue { set; get; }
        public int location { set; get; }
    }

    public class DFWTaskDetailInfoPackage : BaseNetReadPackage
    {
        public DFWTaskDetailInfoResult result { get; set; }
    }
    public class DFWTaskDetailInfoResult
    {
        public int userId { set; get; }//": 用户id,

        public string action { set; get; }//": common_taskDetail,

        public string msg { set; get; }//": 错误信息,

        public int round { set; get; }//": 当前轮次,

        public int totalRound { set; get; }//": 总轮次,

        public FinishRewardInfo finishRewards { set; get; }//": 第n轮任务有奖励未领取的情况下需要在第n + 1轮请求时候附带返回给前端进行「唯一的一个任务领取情况」的显示

        public List<CurrentRoundTaskItem> tasks { set; get; }//": 当前轮次的任务列表
    }
    public class FinishRewardInfo
    {
        public int taskId { set; get; }//": 关联任务id,
        public int subTaskId { set; get; }//": 关联子任务id,
        public int state { set; get; }//": 0未达成1已达成未领取2已领取,

        public List<DFWRewardItem> rewards { set; get; }//": [奖励列表]
    }
    public class CurrentRoundTaskItem
    {
        public int state { set; get; }//": 任务状态,

        public int progress { set; get; }//": 目前进度,

        /// <summary>
        /// Paired with progress: progress 3 and totalProgress 5 means the task is three fifths
        /// done.
        /// </summary>
        public int totalProgress { set; get; }
        /// <summary>
        /// desc is declared as a field, unlike the properties around it.
        /// </summary>
        public string desc;//": 任务描述,

        public List<DFWRewardItem> rewards { set; get; }//": 任务下的奖励列表
    }

    public class DFWTaskRewardAllPackage : BaseNetReadPackage
    {
        public DFWTaskRewardAllResult result { get; set; }
    }
    public class DFWTaskRewardAllResult
    {
        public int userId { set; get; }//": 用户id,

        public string action { set; get; }//": common_taskReward,

        public string msg { set; get; }//": 错误信息,

        /// <summary>
        /// The combined rewards from collecting all tasks at once, followed by the refreshed task
        /// info.
        /// </summary>
        public List<DFWRewardItem> rewards { set; get; }//": 总奖励

        public DFWTaskInfo task { set; get; }//": 任务信息
    }

    public class DFWRedPointInfoPackage : BaseNetReadPackage
    {
        public DFWRedPointInfoResult result { get; set; }
    }
    public class DFWRedPointInfoResult
    {
        public int userId { set; get; }//": userId,
        public string action { set; get; }//": commonRedpoint,

        public bool isOk { set; get; }//": true,
        public string errMsg { set; get; }//": 错误消息,
        /// <summary>
        /// enterMap is a string alongside the two red point counts below.
        /// </summary>
        public string enterMap { get; set; }
        public RedPointState redPointState { get; set; }
    }
    public class RedPointState
    {
        /// <summary>
        /// Separate ints for the normal and advanced maps, matched by the same split in
        /// redPointState.
        /// </summary>
        public int normal { get; set; }
        public int advanced { set; get; }
    }

    public class DFWDiceProductInfoPackage : BaseNetReadPackage
    {
        public DFWDiceProductInfoResult result { get; set; }
    }
    public class DFWDiceProductInfoResult
    {
        public int userId { set; get; }
        public string action { set; get; }
        public bool isOk { set; get; }
        public string errMsg { set; get; }
        public string mapType { set; get; }
        
        /// <summary>
        /// The dice product offered for the map type above, in the shared CommonProductInfo shape.
        /// </summary>
        public CommonProductInfo product { set; get; }
    }
}
