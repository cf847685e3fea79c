/*
 * Main state for the JiJiaChouJiang feature: currency item id and count, a piece count, a role
 * item id, two bools, a reward list, draw counters in LotteryResult, a list of progress steps and
 * an unlock product. Counts of currency and pieces are long, while the draw counters in
 * LotteryResult are int.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class JiJiaChouJiangMainResult
    {
        public string action { get; set; }
        public string msg { get; set; }
        public string coinItemId { get; set; }
        public long coinItemCount { get; set; }
        public long pieceCount { get; set; }
        public string roleItemId { get; set; }
        public bool cg { get; set; }
        public bool detailRedPoint { get; set; }
        public List<Rewards> rewards { get; set; }
        public LotteryResult lottery { get; set; }
        public List<ProcessDataResult> process { get; set; } // 进度条
        public DualDanTurntableProduct product { get; set; } // 解锁礼包
    }

    public class LotteryResult
    {
        public int low { get; set; } // 低抽次数
        public int middle { get; set; } // 中抽次数
        public int high { get; set; } // 高抽次数
        public int lotteryCount { get; set; } // 已抽取次数
        /// <summary>
        /// Countdown in seconds; a caller showing a timer can count it down locally and treat zero
        /// as the end state.
        /// </summary>
        public int lowFreeCountdown { get; set; } // 低抽剩余限时免费时间(秒) - 0表示不能领取了
        public string highTips { get; set; } // 高抽解锁文案 
    }

    public class ProcessDataResult
    {
        /// <summary>
        /// Each progress step carries its own needCount threshold, a state number and the rewards
        /// for that step; the process list holds them in order.
        /// </summary>
        public int needCount { get; set; }
        public int state { get; set; }
        public List<Rewards> rewards { get; set; }
    }
}
