/*
 * Idle-screen snapshot of the fishing challenge, carried by a BaseNetReadPackage. Besides mode,
 * hooks, tickets and round position, it keeps separate chip totals, round chips, titles and win
 * rates for the free and the competitive mode.
 */
namespace DDZ
{
    public class FishChallengeIdlePackage : BaseNetReadPackage
    {
        public FishChallengeIdleResult result { get; set; }
    }

    public class FishChallengeIdleResult : FishChallengeResultBase
    {
        public int mode { get; set; }                    // 钓鱼挑战模式    0 自由模式 1 挑战模式
        public int fishHook { get; set; }           // 钓钩 
        public int fishTicket { get; set; }         // 门票
        public int rustedFishHook { get; set; }     // 重锈的钓钩
        /// <summary>
        /// rustedEnable is a short, unlike the bool bookRedP beside it, so it must be compared with
        /// 0 or 1 rather than tested as a condition.
        /// </summary>
        public short rustedEnable { get; set; }     // 是否启用重锈的钓钩 0 禁用 1 启用
        public bool bookRedP { get; set; }          // 书本红点
        public int totalRound { get; set; }         // 总轮数
        public int curRound { get; set; }           // 当前轮数
        /// <summary>
        /// The free and normal fields below come in pairs of the same type: long chips, string
        /// titles and int rates.
        /// </summary>
        public long freeModeTotalChips { get; set; }            // 自由钓鱼总筹码
        public long normalModeTotalChips { get; set; }         // 竞技钓鱼总筹码
        public string freeModeDesignation { get; set; }         // 自由钓鱼称号
        public string normalModeDesignation { get; set; }       // 竞技钓鱼称号
        public long freeModeRoundChips { get; set; }            // 自由钓鱼轮筹码
        public long normalModeRoundChips { get; set; }          // 竞技钓鱼轮数筹码
        public int winRateFree { get; set; }                    // 自由模式概率
        public int winRateNormal { get; set; }                  // 竞技模式概率
    }
}
