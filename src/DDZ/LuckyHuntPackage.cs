/*
 * LuckyHuntPackage carries a LuckyHuntResult whose info holds a LuckyHuntInfo. That object has
 * account-wide values such as the countdown, VIP level and key counts, plus one LuckyHuntBoxInfo
 * for each of three boxes held in separate properties. Each box records its key item, opened
 * boxes, accumulated pool points, key count and the point thresholds in keyObtain. It also has
 * LuckyHuntBoxReward entries for rewards and LuckyHuntNextAdditional entries for next week's added
 * points.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class LuckyHuntPackage : BaseNetReadPackage
    {
        public LuckyHuntResult result { get; set; }
    }

    public class LuckyHuntResult
    {
        public int userId { get; set; }
        public int gameId { get; set; }
        public string action { get; set; }
        public LuckyHuntInfo info { get; set; }
    }

    public class LuckyHuntInfo
    {
        public int openWaitSeconds { get; set; } // 距离开启抽奖池的倒计时时间(秒)。为负数时表示已过截至时间。单位(秒)
        public int vipLevel { get; set; } // 用户的vip等级
        public int vipAdditionalPoint { get; set; } // vip等级带来的奖池积分增加额度
        public Dictionary<string, int> keyNumChanged { get; set; } // 新的钥匙数量
        public int canOpen { get; set; } // 当前会话是否可以参与开宝箱活动
        public Dictionary<string, int> vipAdditionalPointInfo { get; set; } // vip等级对应的奖池加成的数量
        /// <summary>
        /// The three boxes are separate properties, not a list, so code that reaches a box by name
        /// must branch on golden, silver or wood.
        /// </summary>
        public LuckyHuntBoxInfo box_golden { get; set; }
        public LuckyHuntBoxInfo box_silver { get; set; }
        public LuckyHuntBoxInfo box_wood { get; set; }
    }

    public class LuckyHuntBoxInfo
    {
        public string keyItemId { get; set; } // 钥匙代币的id
        public int rewarded { get; set; } // 当前周是否已领完宝箱,(1 是,0 不是)
        public List<int> openedBox { get; set; } // 已开启的宝箱列表
        public int additionalPoint { get; set; } // 当前累计奖池点数
        public int keyNum { get; set; } // 当前拥有的钥匙数量
        public List<int> keyObtain { get; set; } // 可解锁宝箱的奖池门槛如[360,520,900,1080,1280]
        public int todayStatus { get; set; } // 当天状态0(未开启,显示不同的提示),1(已开启),2(已完成开启)
        public string keyObtainWay { get; set; } // 如何获得钥匙
        public List<LuckyHuntNextAdditional> nextWeekAdditionalPoint { get; set; }
        public List<LuckyHuntBoxReward> boxReward { get; set; }
        public List<LuckyHuntBoxReward> optionalReward { get; set; }
        /// <summary>
        /// The only long in this class; every other count here is an int.
        /// </summary>
        public long recycleUsedkeyChipNum { get; set; }
    }

    public class LuckyHuntBoxReward
    {
        public string itemId { get; set; } // 代币物品的ID
        public int count { get; set; } // 宝箱道具数量，不是商品，服务端不会自动分发
        public int opt { get; set; } // 可选奖励，1是，0否
        public int add { get; set; }
        public int type { get; set; } // type == 3 表示该项是提示文字
    }

    /**
 * 关联的钥匙id
 */
    public class LuckyHuntNextAdditional
    {
        public string itemId { get; set; } // 代币物品的ID
        public int additional { get; set; } // 增加的奖池积分数量
    }
}
