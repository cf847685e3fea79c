/*
 * Response shapes for DualDan daily tasks. DualDanTaskInfoPackage returns the task list together
 * with a gift-pack count and the time left. The single-claim and claim-all packages return the
 * rewards granted, and the claim-all result also reports whether everything is now claimed. All
 * three reward lists reuse DualDanDailyTaskReward.
 */
using System.Collections.Generic;

namespace DDZ
{
    // 任务信息响应包
    public class DualDanTaskInfoPackage : BaseNetReadPackage
    {
        public DualDanTaskInfo result { get; set; }
    }
    
    // 任务信息数据类
    public class DualDanTaskInfo
    {
        /// <summary>
        /// Each entry's state is 0, 1 or 2 as documented on DualDanDailyTask; no order is imposed
        /// here, and sortId is carried separately for ordering.
        /// </summary>
        public List<DualDanDailyTask> dailyTasks { get; set; }
        
        public bool isOk { get; set; }
        
        public string errMsg { get; set; }
        
        // 任务完整领取礼包数量
        public int fireworkCount { get; set; }
        
        // 任务完整领取礼包剩余时间
        public int leftTime { get; set; }
    }
    
    // 每日任务数据类
    public class DualDanDailyTask
    {
        // 任务ID
        public int taskId { get; set; }
        // 子任务ID
        public int subTaskId { get; set; }
        // 任务类型
        public string taskType { get; set; }
        // 任务描述
        public string desc { get; set; }
        // 排序ID
        public int sortId { get; set; }
        // 当前状态：0 进行中 1 已完成未领取 2 已完成已领取
        public int state { get; set; }
        // 奖励列表
        public List<DualDanDailyTaskReward> rewards { get; set; }
        /// <summary>
        /// Counts toward totalProgress; for example, progress 3 with totalProgress 5 means three of
        /// five done, and neither value is clamped here.
        /// </summary>
        public int progress { get; set; }
        public string todo { get; set; }
        public int totalProgress { get; set; }
    }
    
    // 领取任务单个奖励响应包
    public class DualDanTaskSingleRewardPackage : BaseNetReadPackage
    {
        public DualDanTaskSingleReward result { get; set; }
    }
    
    // 领取任务单个奖励数据类
    public class DualDanTaskSingleReward
    {
        public bool isOk { get; set; }
        
        public string errMsg { get; set; }
        
        // 本次获得的奖励
        public List<DualDanDailyTaskReward> rewards { get; set; }
    }
    
    // 单个奖励数据类（通用）
    public class DualDanDailyTaskReward
    {   
        /// <summary>
        /// A long, wider than the int counters elsewhere in this file.
        /// </summary>
        public long count { get; set; }
        
        public string desc { get; set; }
        
        public string itemId { get; set; }
    }
    
    // 领取任务全部奖励响应包
    public class DualDanTaskAllRewardPackage : BaseNetReadPackage
    {
        public DualDanTaskAllReward result { get; set; }
    }
    
    // 领取任务全部奖励数据类
    public class DualDanTaskAllReward
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        
        // 本次获得的奖励
        public List<DualDanDailyTaskReward> rewards { get; set; }
        
        // 领取后是否领完
        public bool isAllCompleted { get; set; }
    }
}
