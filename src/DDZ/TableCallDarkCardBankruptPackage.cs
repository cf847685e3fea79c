/*
 * Read package whose result lists the bankrupt seats at one table with the bankrupt and charging
 * timeouts. It then gives revive data in three forms: a ResurgenceGiftData bundle, FansMatchRevive
 * paid-revive fee and counts, and ReviveBundleTips rows, along with golden-bell fields and role
 * effects.
 */
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;

namespace DDZ
{
    public class TableCallDarkCardBankruptPackage : BaseNetReadPackage
    {
        public DarkCardBankruptInfo result { get; set; }
    }

    public class DarkCardBankruptInfo
    {
        /// <summary>
        /// roomId and tableId are both long here.
        /// </summary>
        public long roomId { get; set; }

        public long tableId { get; set; }

        public List<int> bankruptSeatIds { get; set; }

        public int bankruptTimeout { get; set; }

        public int chargingTimeout { get; set; }

        public ResurgenceGiftData reviveBundle { get; set; }

        public string goldenBellTips { get; set; }

        public int goldenBell { get; set; }

        public RoleEffects roleEffects { get; set; }

        
        public FansMatchRevive fansMatchRevive { get; set; }
        //复活红包内容更新
        public List<ReviveBundleTips> reviveBundleTips { get; set; } 
        //复活新样式开关
        public bool reviveNewShow { get; set; }
    }

    /// <summary>
    /// Element of reviveBundleTips that pairs an int level with its tip text.
    /// </summary>
    public class ReviveBundleTips
    {
        public int level { get; set; }
        //提示语
        public string tip { get; set; } 
    }

    /// <summary>
    /// Type of fansMatchRevive: a list of reward-item fees, two revive counters and a long chip
    /// balance.
    /// </summary>
    public class FansMatchRevive
    {
        //比赛场起付费复活
        public List<RewardItem> reviveFee { get; set; }
        //付费复活次数
        public int reviveCount { get; set; }
        //付费复活总次数
        public int totalReviveCount { get; set; }
        //赠送余额
        public long reviveChip { get; set; }
    }
}
