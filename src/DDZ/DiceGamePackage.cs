/*
 * Reply shapes for the dice game's enter and play actions, which DiceGameMgr stores as
 * DiceGameResult and DiceGamePlayResult. The enter result gives base data such as the buff item,
 * base reward value, product and VIP bonus list; the play result gives the dice values and the
 * reward, with rewardBase and rewardVip beside it.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DiceGameBasePackage : BaseNetReadPackage
    {
        public DiceGameBaseResult result { get; set; }
    }

    public class DiceGameBaseResult
    {
        public DiceReward buffItem { get; set; }
        public long baseRewardValue { get; set; }
        public StoreProductExchangeItem productInfo { get; set; }
        public List<int> vipBonusList { get; set; }
        public int currentLevel { get; set; }
    }

    public class DiceReward
    {
        public string itemId { get; set; }
        public long count { get; set; }
        public string desc { get; set; }
    }
    
    public class DiceGamePlayPackage : BaseNetReadPackage
    {
        public DiceGamePlayResult result { get; set; }
    }

    public class DiceGamePlayResult
    {
        public int[] diceRes { get; set; }
        public int vipLevel { get; set; }
        public DiceReward reward { get; set; }
        public long rewardBase { get; set; }
        public long rewardVip { get; set; }
        public DiceReward buffItem { get; set; }
    }
}
