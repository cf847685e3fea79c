/*
 * Reports one fishing round in a BaseNetReadPackage: the mode, hook counts, round position, chips,
 * win rate, fish jar counts and a title string.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class FishChallengeFishingPackage : BaseNetReadPackage
    {
        public FishChallengeFishingResult result { get; set; }
    }

    public class FishChallengeFishingResult : FishChallengeResultBase
    {
        public int mode { get; set; }                    // 钓鱼挑战模式    0 自由模式 1 挑战模式
        public int fishHook { get; set; }           // 钓钩 
        public int rustedFishHook { get; set; }     // 重锈的钓钩
        public int totalRound { get; set; }         // 总轮数
        public int curRound { get; set; }           // 当前轮数
        /// <summary>
        /// The chip fields are long, while the counts and the win rate are int.
        /// </summary>
        public long curRoundChips { get; set; }             // 当前轮筹码
        public int winRate { get; set; }                    // 本轮胜率
        /// <summary>
        /// fishJarCounts is a list of ints whose length this type does not fix.
        /// </summary>
        public List<int> fishJarCounts { get; set; }            // 鱼缸数量
        public long expectTotalChips { get; set; }              // 预计获得的筹码
        public string designation { get; set; }                 // 当前钓鱼称号
    }
}
