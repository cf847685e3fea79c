/*
 * Same fields as LegendWishExchangeOneResult: action, userId, msg and a LegendWishRewardInfo list.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class LegendWishFirstRewardResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string msg { get; set; }
        
        public List<LegendWishRewardInfo> rewards { get; set; }
    }
}
