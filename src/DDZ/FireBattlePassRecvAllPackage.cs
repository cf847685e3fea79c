/*
 * Holds a code, an error message and a list of FireBattlePassPopupsInfo rewards, the same shape as
 * the single-reward result without the indexes.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class FireBattlePassGetAllRewardPackage : BaseNetReadPackage
    {
        public FireBattlePassGetAllRewardPackageResult result { get; set; }
    }

    public class FireBattlePassGetAllRewardPackageResult
    {
        public int code { get; set; }
        public string errMsg { get; set; }
        public List<FireBattlePassPopupsInfo> rewards { get; set; }
    }
}
