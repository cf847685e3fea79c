/*
 * Carries an error message, the reward items granted and a day number.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class FirstChargeRewardResult
    {
        public string errMsg { get; set; }
        public List<FirstChargeReward> rewards { get; set; }
        public int day { get; set; }
    }
}
