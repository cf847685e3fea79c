/*
 * Exchange reply with action, userId and msg, plus a list of LegendWishRewardInfo item id and
 * count pairs.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class LegendWishExchangeOneResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string msg { get; set; }
        
        public List<LegendWishRewardInfo> rewards { get; set; }
    }
}
