/*
 * Result types for two reward replies, each wrapped in a result property of a BaseNetReadPackage
 * subclass. The single variant adds the level number beside its flag, while the all variant holds
 * only a flag and the combined DoushenPopupsInfo items.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DoushenGetSingleRewardPackage : BaseNetReadPackage
    {
        public DoushenGetSingleRewardPackageResult result { get; set; }
    }

    public class DoushenGetSingleRewardPackageResult
    {
        public string flag { get; set; }
        public int level { get; set; }
        public List<DoushenPopupsInfo> rewards;
    }

    public class DoushenGetAllRewardPackage : BaseNetReadPackage
    {
        public DoushenGetAllRewardPackageResult result { get; set; }
    }

    public class DoushenGetAllRewardPackageResult
    {
        public string flag { get; set; }
        public List<DoushenPopupsInfo> rewards;
    }
}
