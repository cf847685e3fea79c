/*
 * Holds only a list of CommonReward entries granted by the guide.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class NewPlayerGuideRewardsResult
    {
        public List<CommonReward> rewards { get; set; }
    }
}
