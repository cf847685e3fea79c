/*
 * Same shape as the other reward class: an identifier plus an integer flag.
 */
using Newtonsoft.Json;



namespace DDZ.UI
{
    public class MajiangRewardGet
    {
        public string rewardId;
        /// <summary>
        /// Stays 0 unless assigned.
        /// </summary>
        public int isHigh = 0;
        
    }
}
