/*
 * Response shapes for the dragon palace activity's base info and task list. Each package nests
 * twice: the outer result is itself a BaseNetReadPackage whose own result holds the data, so
 * callers read package.result.result. DragonPalacePopupsInfo describes one reward item and is
 * reused by the hunt, ticket and task-reward responses.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DragonPalaceBaseInfoPackage : BaseNetReadPackage
    {
        public DragonPalaceBaseInfoPackageResult result { get; set; }
    }

    public class DragonPalaceBaseInfoPackageResult : BaseNetReadPackage
    {
        public DragonPalaceBaseInfoResult result { get; set; }
    }

    public class DragonPalaceBaseInfoResult
    {
        public int isOK { get; set; }
        public int leftSeconds { get; set; }
        /// <summary>
        /// The prize pool is listed in the shared DragonPalacePopupsInfo item shape.
        /// </summary>
        public List<DragonPalacePopupsInfo> poolRewards { get; set; }
        /// <summary>
        /// The hunt response carries the same mustHitCount and hitCount pair.
        /// </summary>
        public int mustHitCount { get; set; }
        public int hitCount { get; set; }
        public bool hasBigReward { get; set; }
        public int ticketCount { get; set; }
        public string openTimeDesc { get; set; }
        public string rule { get; set; }

    }

    public class DragonPalacePopupsInfo
    {
        public string itemId { get; set; }
        public long count { get; set; }
        public string desc { get; set; }
        public string detail { get; set; }
        public string pic { get; set; }
        public string pic_dynamic_v2 { get; set; }  //星宝抽奖奖池动态图
        public string effect { get; set; }
        /// <summary>
        /// bigReward, special and received are ints, not bools.
        /// </summary>
        public int bigReward { get; set; }
        public int special { get; set; }
        public int received { get; set; }
    }
}

namespace DDZ
{

    public class DragonPalaceTaskInfoPackage : BaseNetReadPackage
    {
        public DragonPalaceTaskInfoPackageResult result { get; set; }
    }

    public class DragonPalaceTaskInfoPackageResult : BaseNetReadPackage
    {
        public DragonPalaceTaskInfoResult result { get; set; }
    }

    public class DragonPalaceTaskInfoResult
    {
        public int isOK { get; set; }
        /// <summary>
        /// taskList is a public field, unlike the property members around it.
        /// </summary>
        public List<DragonPalaceTaskInfo> taskList;
    }

    public class DragonPalaceTaskInfo
    {
        public int taskId { get; set; }
        public int subTaskId { get; set; }
        public string taskType { get; set; }
        public string desc { get; set; }
        public int sortId { get; set; }
        public int state { get; set; }
        public List<DragonPalacePopupsInfo> rewards { get; set; }
        public int progress { get; set; }
        public int totalProgress { get; set; }
        public string todo { get; set; }
    }
}
