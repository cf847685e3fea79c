/*
 * Models the achievement overview reply as nested plain data: the package's result holds a status
 * code and text, the unlocked count, a super-task list whose entries each hold their own task
 * list, and a treasure-box list. Tasks and boxes each carry a state number and a list of Reward
 * items, and the classes hold no logic, so every rule about those values lives in the code that
 * reads them.
 */
using DDZ;
using DDZ.UI;
using System.Collections.Generic;


    public class  AchievementInfoPackage : BaseNetReadPackage
    {
        public AchievementInfo result { get; set; }
    }

    public class AchievementInfo
    {
        public int code { get; set; }
        public string info { get; set; }
        public int achieveCount { get; set; } //已解锁成就个数(基础成就和超级任务均获得递增1)
        public List<AchievementSuperTask> achieveTaskInfo { get; set; }//超级任务(成就)列表,
        public List<AchievementTreasure> achieveTreasureInfo { get; set; } //万宝箱列表,
    }

    public class AchievementSuperTask
    {
        public int supertaskId { get; set; } //超级任务Id,
        public List<AchievementTask> taskInfoList { get; set; }
    }

    public class AchievementTask
    {
        public int taskId { get; set; }
        public string taskType { get; set; }
        public string taskDesc { get; set; } //任务描述
        public string taskName { get; set; } //任务名称
        public string taskJump { get; set; } //任务跳转,
        public string roomType { get; set; } //任务跳转对应的roomType,
        public int state { get; set; } //任务领取奖励状态(-1未解锁, 0未领取奖励, 1已领取奖励)
        public long completeTime { get; set; } //任务完成时间,
        /// <summary>
        /// progress and taskParam are both long, so large counts do not overflow an int.
        /// </summary>
        public long progress { get; set; } //任务完成进度,
        public long taskParam { get; set; } //任务完成指标,
        public List<Reward> reward { get; set; }
    }

    public class AchievementTreasure
    {
        public int treasureId { get; set; } //万宝箱Id
        public int needCount { get; set; } //激活需领取成就数量
        public int state { get; set; } //宝箱状态(-1不可领取， 0可领取，1已领取),
        public List<Reward> reward { get; set; }
    }
