/*
 * Lottery reply with a count and a list of LegendWishLotteryReward. Each reward has its own item
 * id and long count plus a transform, a LegendWishRewardInfo holding a second item id and count
 * pair.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class LegendWishLotteryResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string msg { get; set; }
        
        public int count { get; set; } 
        public List<LegendWishLotteryReward> rewards { get; set; } 
    }

    public class LegendWishLotteryReward
    {
        public string itemId { get; set; }
        public long count { get; set; }
        public LegendWishRewardInfo transform { get; set; }
    }
}
