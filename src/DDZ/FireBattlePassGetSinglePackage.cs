/*
 * Holds a single-reward result: the same index and colIndex pair as
 * FireBattlePassGetSingleRewardActionVo, a code, an error message and a list of
 * FireBattlePassPopupsInfo rewards.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class FireBattlePassGetSingleRewardPackage : BaseNetReadPackage
    {
        public FireBattlePassGetSingleRewardPackageResult result { get; set; }
    }

    public class FireBattlePassGetSingleRewardPackageResult
    {
        public int index { get; set; }
        public int code { get; set; }
        public string errMsg { get; set; }
        public int colIndex { get; set; }
        public List<FireBattlePassPopupsInfo> rewards { get; set; }
    }
}
