using System.Collections.Generic;
namespace DDZ
{
    public class DragonPalaceSupplyTaskPackage : BaseNetReadPackage
    {
        public DragonPalaceSupplyTaskPackageResult result { get; set; }
    }

    public class DragonPalaceSupplyTaskPackageResult
    {
        public string battle_pass_type;
        public List<DragonPalaceSupplyTaskInfo> dailyTasks;
    }
    public class DragonPalaceSupplyTaskInfo
    {
        public int taskId { get; set; }
        public int subTaskId { get; set; }
        public string desc { get; set; }
        public int state { get; set; }
        public List<DragonPalaceSupplyPopupsInfo> rewards;
        /// <summary>
        /// progress is a long while totalProgress is an int, so comparing them widens totalProgress
        /// to long.
        /// </summary>
        public long progress { get; set; }
        public int totalProgress { get; set; }
        public string todo { get; set; }
    }
    public class DragonPalaceSupplyPopupsInfo
    {
        public string itemId { get; set; }
        public long count { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        public string pic_dynamic { get; set; }
        /// <summary>
        /// isBig and type are plain ints, set per item.
        /// </summary>
        public int isBig { get; set; }
        public string effect { get; set; }
        public int type { get; set; }
    }
}
