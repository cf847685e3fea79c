/*
 * Draw reply shaped like JiJiaChouJiangJinDuResult, except each reward is a JiJiaRewards: a
 * Rewards subclass that adds only a critical flag, so it fits wherever a Rewards is expected.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class JiJiaChouJiangTanBaoResult
    {
        public string action { get; set; }
        public string msg { get; set; }
        public int code { get; set; }
        public int count { get; set; } // 用独立的count做已抽取次数
        public List<JiJiaRewards> rewards { get; set; } // 结果列表
    }

    public class JiJiaRewards : Rewards
    {
        public bool critical { get; set; } // 是否出现情绪值
    }
}
