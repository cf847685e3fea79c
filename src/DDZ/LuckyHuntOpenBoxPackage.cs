/*
 * LuckyHuntOpenBoxPackage carries a LuckyHuntOpenBoxResult that names a box by boxName and
 * boxIndex, with reward and optionalReward lists of LuckyHuntBoxReward.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class LuckyHuntOpenBoxPackage : BaseNetReadPackage
    {
        public LuckyHuntOpenBoxResult result { get; set; }
    }

    public class LuckyHuntOpenBoxResult
    {
        public int userId { get; set; }
        public int gameId { get; set; }
        public string action { get; set; }
        public string boxName { get; set; }
        public int boxIndex { get; set; }
        public int code { get; set; }
        public List<LuckyHuntBoxReward> reward { get; set; }
        /// <summary>
        /// Here additionalPoint is a list of strings, unlike the int additionalPoint on
        /// LuckyHuntBoxInfo.
        /// </summary>
        public List<string> additionalPoint { get; set; }
        public List<LuckyHuntBoxReward> optionalReward { get; set; }
    }
}
