/*
 * Result of a won fishing round. On top of action and userId, it reports remaining tickets, the
 * last fish caught, the current and next round with their chips and win rate, final-round and
 * auto-win markers, and reward items. FishChallengeOneFishInfo describes that one fish.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class FishChallengeWinPackage : BaseNetReadPackage
    {
        public FishChallengeWinResult result { get; set; }
    }

    public class FishChallengeWinResult : FishChallengeResultBase
    {
        public int mode { get; set; }
        public int fishTicket { get; set; }                     // 现在剩余门票
        public bool bookRedP { get; set; }                      // 图鉴红点
        public FishChallengeOneFishInfo lastFishInfo { get; set; }  // 最后一条钓到的鱼
        public int curRound { get; set; }                    // 当前轮数
        public long curRoundChips { get; set; }                       // 当前轮获得的筹码
        public int nextRound { get; set; }                      // 下一轮
        public long nextRoundChips { get; set; }                      // 下一轮筹码
        public int nextWinRate { get; set; }                    // 下一轮胜率
        public long expectTotalChips { get; set; }              // 预计获得筹码
        /// <summary>
        /// finallyWin is an int and nextRoundIsFinal is a short; neither is a bool, so each must be
        /// compared with a value.
        /// </summary>
        public int finallyWin { get; set; }                     // 之前放饵自动胜利
        public short nextRoundIsFinal { get; set; }             // 下一轮是最终轮，有额外奖励
        /// <summary>
        /// rewards is a separate list from the chip totals above, typed as DDZ.UI.Reward.
        /// </summary>
        public List<DDZ.UI.Reward> rewards { get; set;}
    }

    public class FishChallengeOneFishInfo
    {
        public int fishId { get; set; }     // 鱼的ID
        public int newTag { get; set; }     // 新鱼 为 1
        public int star { get; set; }               // 鱼的价值（几颗星）
        public int buff { get; set; }               // 鱼buff  不为0时，所有鱼必为这个值
    }
}
