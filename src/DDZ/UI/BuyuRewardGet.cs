/*
 * Carries a reward identifier and an integer flag as public fields.
 */
using Newtonsoft.Json;

namespace DDZ.UI
{
    public class BuyuRewardGet
    {
        public string rewardId;
        /// <summary>
        /// Stays 0 unless assigned.
        /// </summary>
        public int isHigh = 0;
    }
}
