/*
 * Holds the winner double rewards reply: one Vo with a list of DDZ.UI.Reward.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class GetWinnerDoubleRewardsPackage :BaseNetReadPackage
    {
        public GetWinnerDoubleRewardsVo result { get; set; }
    }

    public class GetWinnerDoubleRewardsVo
    {
        /// <summary>
        /// May be null when nothing is granted; nothing initialises it.
        /// </summary>
        public List<DDZ.UI.Reward> rewards { get; set; }
    }
}
