/*
 * Task list reply: the result holds daily and weekly DoushenTaskInfo lists plus one shared
 * tasksExpPlus factor. Each task carries progress out of totalProgress as raw counts, a sortId, a
 * state code and the DoushenPopupsInfo items it grants.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DoushenTaskPackage : BaseNetReadPackage
    {
        public DoushenTaskPackageResult result { get; set; }
    }

    public class DoushenTaskPackageResult
    {
        public double tasksExpPlus { get; set; } //持有斗神装备，任务奖励额外经验增益系数

        public List<DoushenTaskInfo> dailyTasks;
        public List<DoushenTaskInfo> weeklyTasks;
    }

    public class DoushenTaskInfo
    {
        public int taskId { get; set; }
        public int subTaskId { get; set; }
        public string taskType { get; set; }
        public string desc { get; set; }
        public int sortId { get; set; }
        public int state { get; set; } //0-未完成 1-完成未领取 2-已领取
        public int progress { get; set; }
        public int totalProgress { get; set; }
        public string todo { get; set; }

        public List<DoushenPopupsInfo> rewards;
    }
}
