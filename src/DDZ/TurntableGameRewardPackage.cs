/*
 * Wraps a result with a turntableIndex, an integer code, the useBuff flag, the reward and buff
 * item as item id plus long count, and long base and VIP reward amounts.
 */
namespace DDZ
{
    public class TurntableGameRewardPackage : BaseNetReadPackage
    {
        public TurntableGameRewardPackageResult result { get; set; }
    }

    public class TurntableGameRewardPackageResult
    {
        public int turntableIndex { get; set; }
        public int code { get; set; }
        public bool useBuff { get; set; }
        public TurntableReward reward { get; set; }
        public TurntableReward buffItem { get; set; }
        public long rewardBase { get; set; }
        public long rewardVip { get; set; }
    }
}
