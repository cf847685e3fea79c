/*
 * Plain data types for one reply. DoushenRewardPackage extends BaseNetReadPackage and carries a
 * DoushenRewardPackageResult, which gathers level and exp counters, box counters, cost strings and
 * several reward lists. Every reward entry in those lists, whether in level rows, box entries or
 * unlock showcases, is a DoushenPopupsInfo, the same item type the other package files reuse. No
 * member here has logic; only a few fields start with initial values.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class DoushenRewardPackage : BaseNetReadPackage
    {
        public DoushenRewardPackageResult result { get; set; }
    }

    public class DoushenRewardPackageResult
    {
        public int enabled { get; set; }
        public int perLevelCost { get; set; }
        public string title { get; set; }
        public string subject { get; set; }
        public string subjectId { get; set; }
        public string resourceId { get; set; }
        public string advancedName { get; set; }
        public string desc { get; set; }
        public string baseUrl { get; set; }
        public string openTimeDesc { get; set; }
        public int level { get; set; }
        public int exp { get; set; }
        public int levelExp { get; set; }
        public int unlockState { get; set; }
        public int isLastDay { get; set; }
        public int boxExp { get; set; }
        public int boxLevelExp { get; set; }
        public int leftDays { get; set; }
        public int animation { get; set; }
        public int doushenCollectPopwnd { get; set; }
        /// <summary>
        /// Both factors start at 1f, so an instance on which they are never assigned holds 1 rather
        /// than the float default of 0.
        /// </summary>
        public float unlockExpPlus = 1f;
        public float advanceExpPlus = 1f;

        public UnlockRewardsShow unlockRewardsShow;

        public List<BoxRewardInfo> boxRewards;

        /// <summary>
        /// The three lists share DoushenLevelRewardInfo rows, each pairing a level and a state with
        /// its own reward items.
        /// </summary>
        public List<DoushenLevelRewardInfo> freeRewards;
        public List<DoushenLevelRewardInfo> normalCostRewards;
        public List<DoushenLevelRewardInfo> advancedCostRewards;

        /// <summary>
        /// 关卡页面外的物品展示列表
        /// </summary>
        public List<ShowRewardInfo> showRewards;
        
        public string unlockCost;
        public string upgradeCost;
        public string advancedUnlockCost;
    }

    /// <summary>
    /// 关卡页面外的物品展示信息
    /// </summary>
    public class ShowRewardInfo
    {
        public string itemId;
        public int tabId;
    }

    public class BoxRewardInfo
    {
        public int weight { get; set; }
        public List<DoushenPopupsInfo> item;
    }
    
    public class SubjectImages
    {
        public List<string> buy;
        public List<string> congratulations;
        public List<string> icon;
        public List<string> mainAndButton;
        public List<string> patFace;
        public List<string> rule;
        public List<string> task;
        public List<string> upgrade;
    }
    
    public class UnlockRewardsShow
    {
        /// <summary>
        /// 普通版解锁展示奖励
        /// </summary>
        public List<DoushenPopupsInfo> normal;
        /// <summary>
        /// 高级版解锁展示奖励
        /// </summary>
        public List<DoushenPopupsInfo> advance;
    }

    /// <summary>
    /// One row per level; state is an int code that nothing here interprets, and rewards lists the
    /// items for that level.
    /// </summary>
    public class DoushenLevelRewardInfo
    {
        public int level { get; set; }

        public int state { get; set; }

        public List<DoushenPopupsInfo> rewards;
    }

    /// <summary>
    /// Item entry used by every reward list in these packages; isBig, type and pos start at 0, 0
    /// and Vector3.zero, so entries never given them read as those values.
    /// </summary>
    public class DoushenPopupsInfo
    {
        public string itemId { get; set; }
        /// <summary>
        /// count is a long, so item amounts beyond the int range are held without truncation.
        /// </summary>
        public long count { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        public string pic_dynamic_v2 { get; set; }
        /// <summary>
        /// 是否为大物品，大物品需单独展示
        /// </summary>
        public int isBig { get; set; } = 0;
        public string effect { get; set; }
        public int levelPlus { get; set; }

        /// <summary>
        /// 物品类型 普通0/碎片1/神器2 目前只发换了装弹窗的碎片类型
        /// </summary>
        public int type { get; set; } = 0;
        
        /// <summary>
        /// 物品位置 左 上 右 组成的数组 [x,y,z] 目前只发换了装弹窗的碎片类型
        /// </summary>
        public Vector3 pos { get; set; } = Vector3.zero;
    }
}
