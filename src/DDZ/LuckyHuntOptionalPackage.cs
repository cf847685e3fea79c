/*
 * LuckyHuntOptionalPackage carries a LuckyHuntOptionalResult with identifying fields, a boxName,
 * an int code and a reward list. It lacks the box index and optional list that
 * LuckyHuntOpenBoxResult has.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class LuckyHuntOptionalPackage : BaseNetReadPackage
    {
        public LuckyHuntOptionalResult result { get; set; }
    }

    public class LuckyHuntOptionalResult
    {
        public int userId { get; set; }
        public int gameId { get; set; }
        public string action { get; set; }
        public string boxName { get; set; }
        public int code { get; set; }
        public List<LuckyHuntBoxReward> reward { get; set; }
    }
}
