/*
 * Defines the request parameters and reply shapes for the three guide activities. Each reply
 * action has its own package class with a result property, but the newcomer, advanced and
 * excellent packages share one result type per action. This lets the manager store any of them in
 * the same actInfo and taskInfo fields. Classes ending in Vo derive from BaseSendActionVo and
 * carry the fields the Req* methods set before sending.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    #region 基本信息
    public class NewcomerGuideActInfoPackage : BaseNetReadPackage
    {
        public NewcomerGuideActInfo result { get; set; }
    }

    public class NewPlayerAdvancedGuideActInfoPackage : BaseNetReadPackage
    {
        public NewcomerGuideActInfo result { get; set; }
    }

    public class NewPlayerExcellentGuideActInfoPackage : BaseNetReadPackage
    {
        public NewcomerGuideActInfo result { get; set; }
    }

    /// <summary>
    /// isOk decides whether the manager stores the reply or only shows errMsg.
    /// </summary>
    public class NewcomerGuideActInfo
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        /// <summary>
        /// The manager adds to this the summed counts of items whose itemId contains "exp" each
        /// time a task reward is claimed.
        /// </summary>
        public long points { get; set; }
        /// <summary>
        /// The manager indexes this list by the position the server sends back as rewardId, and
        /// sets that entry's state to 1 once it is claimed.
        /// </summary>
        public List<NewcomerGuideActReward> rewards { get; set; }
        public int leftTime { get; set; }
        public int unlockedDay { get; set; }
        public List<int> redPointDays { get; set; }
        // 类型：skypiea 卡普约
        public string showType { get; set; }
    }

    /// <summary>
    /// state is the field the manager changes locally. It writes 1 after a successful point-reward
    /// reply for this entry's list position.
    /// </summary>
    public class NewcomerGuideActReward
    {
        public string display { get; set; }
        public int id { get; set; }
        public NewcomerGuideActRewardItem reward { get; set; }
        public long target { get; set; }
        public int state { get; set; }
    }

    public class NewcomerGuideActRewardItem
    {
        public string itemId { get; set; }
        public long count { get; set; }
        public int kindId { get; set; }
        public int tabId { get; set; }
        public string pic { get; set; }
        public string displayName { get; set; }
        public string desc { get; set; }
        public string textColor { get; set; }
    }
    #endregion


    #region 积分奖励
    public class NewcomerGuideActPointRewardVo : BaseSendActionVo
    {
        public int rewardId { get; set; }
    }

    public class NewcomerGuideActPointRewardPackage : BaseNetReadPackage
    {
        public NewcomerGuideActPointReward result { get; set; }
    }

    public class NewPlayerAdvancedGuideActPointRewardPackage : BaseNetReadPackage
    {
        public NewcomerGuideActPointReward result { get; set; }
    }

    public class NewPlayerExcellentGuideActPointRewardPackage : BaseNetReadPackage
    {
        public NewcomerGuideActPointReward result { get; set; }
    }

    /// <summary>
    /// rewardId echoes the request and is used as a list index into NewcomerGuideActInfo.rewards.
    /// The rewards are the items shown in the popup.
    /// </summary>
    public class NewcomerGuideActPointReward
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public int rewardId { get; set; }
        public List<RewardItem> rewards { get; set; }
    }
    #endregion


    #region 任务列表
    /// <summary>
    /// day is the only request parameter for all three task-info actions.
    /// </summary>
    public class NewcomerGuideActTaskInfoVo : BaseSendActionVo
    {
        public int day { get; set; }
    }

    public class NewcomerGuideActTaskInfoPackage : BaseNetReadPackage
    {
        public NewcomerGuideActTaskInfo result { get; set; }
    }

    public class NewPlayerAdvancedGuideActTaskInfoPackage : BaseNetReadPackage
    {
        public NewcomerGuideActTaskInfo result { get; set; }
    }

    public class NewPlayerExcellentGuideActTaskInfoPackage : BaseNetReadPackage
    {
        public NewcomerGuideActTaskInfo result { get; set; }
    }

    /// <summary>
    /// Each task-info reply from any of the three activities replaces this object as a whole.
    /// </summary>
    public class NewcomerGuideActTaskInfo
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public List<NewcomerGuideActTask> tasks { get; set; }
        // 有未完成任务的dayId
        public List<int> redPointDays { get; set; }
    }

    /// <summary>
    /// taskId and subTaskId together identify a task. The manager finds a task by both and sets
    /// state to 2 after a successful reward reply.
    /// </summary>
    public class NewcomerGuideActTask
    {
        public int taskId { get; set; }
        public int subTaskId { get; set; }
        public string taskType { get; set; }
        public string desc { get; set; }
        public int sortId { get; set; }
        // state 字段含义（0: 未完成, 1: 可领取, 2: 已领取）
        public int state { get; set; }
        public List<RewardItem> rewards { get; set; }
        public int progress { get; set; }
        public string todo { get; set; }
        public int totalProgress { get; set; }
        public int pinned { get; set; }
    }
    #endregion


    #region 任务奖励
    /// <summary>
    /// The pair sent here must match a task in the current task list for the reply to mark that
    /// task claimed.
    /// </summary>
    public class NewcomerGuideActTaskSingleRewardVo : BaseSendActionVo
    {
        public int taskId { get; set; }
        public int subTaskId { get; set; }
    }

    public class NewcomerGuideActTaskSingleRewardPackage : BaseNetReadPackage
    {
        public NewcomerGuideActTaskSingleReward result { get; set; }
    }

    public class NewPlayerAdvancedGuideActTaskSingleRewardPackage : BaseNetReadPackage
    {
        public NewcomerGuideActTaskSingleReward result { get; set; }
    }

    public class NewPlayerExcellentGuideActTaskSingleRewardPackage : BaseNetReadPackage
    {
        public NewcomerGuideActTaskSingleReward result { get; set; }
    }

    /// <summary>
    /// taskId and subTaskId are matched against NewcomerGuideActTask to mark it claimed. Items in
    /// rewards whose itemId contains "exp" add their count to points.
    /// </summary>
    public class NewcomerGuideActTaskSingleReward
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public int taskId { get; set; }
        public int subTaskId { get; set; }
        public List<RewardItem> rewards { get; set; }
    }
    #endregion
}
