/*
 * Reward result of the fishing challenge, adding a list of DDZ.UI.Reward to the base action and
 * userId.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class FishChallengeRwdPackage : BaseNetReadPackage
    {
        public FishChallengeRwdResult result { get; set; }
    }

    public class FishChallengeRwdResult : FishChallengeResultBase
    {
        public List<DDZ.UI.Reward> reward { get; set; }                 // 奖励物品 
    }
}
