/*
 * Result of a dragon palace draw, read at package.result.result. It holds the rewards, the
 * remaining tickets, special reward ids as a string array, hitCount with its paired mustHitCount,
 * and whether this draw hit.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DragonPalaceHuntPackage : BaseNetReadPackage
    {
        public DragonPalaceHuntPackageResult result { get; set; }
    }

    public class DragonPalaceHuntPackageResult : BaseNetReadPackage
    {
        public DragonPalaceHuntResult result { get; set; }
    }

    public class DragonPalaceHuntResult
    {
        public int isOK { get; set; }
        public List<DragonPalacePopupsInfo> rewards { get; set; }
        public int ticketCount { get; set; }
        public string[] specialRewards { get; set; }
        public int hitCount { get; set; }
        public int mustHitCount { get; set; }
        public bool isHit { get; set; }
    }
}
