/*
 * Result of a lost fishing round: remaining tickets, the round and its chips, the revive cost and
 * the win rate after a revive, carried by a BaseNetReadPackage.
 */
namespace DDZ
{
    public class FishChallengeLosePackage : BaseNetReadPackage
    {
        public FishChallengeLoseResult result { get; set; }
    }

    public class FishChallengeLoseResult : FishChallengeResultBase
    {
        public int mode { get; set; }                    // 钓鱼挑战模式    0 自由模式 1 挑战模式
        public int fishTicket { get; set; }                     // 现在剩余门票
        public int curRound { get; set; }                       // 当前轮
        public long curRoundChips { get; set; }                 // 当前轮的筹码
        /// <summary>
        /// reviveNeedTicket and fishTicket are both int ticket counts, so they can be compared
        /// directly.
        /// </summary>
        public int reviveNeedTicket { get; set; }               // 复活所需门票
        public int winRateAfterRevive { get; set; }             // 复活后的本轮胜率
        public int winRate { get; set; }                      //本轮胜率
        public long participateChips { get; set; }              // 比赛参与资格筹码
        public int goldFishTicket { get; set; }                     // 变动的金币鱼资格
    }
}
