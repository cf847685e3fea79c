/*
 * Wraps a result that holds only a reward list, using the BajieTurnTableRewards type from the
 * turntable classes.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class CaishenZengliGetPackage : BaseNetReadPackage
    {
        public CaishenZengliGetPackageResult result { get; set; }
    }

    public class CaishenZengliGetPackageResult
    {
        public List<BajieTurnTableRewards> reward { get; set; }
    }
}
