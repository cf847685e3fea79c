/*
 * Draw reply with action, msg, numeric code, a count and a Rewards list; it matches
 * JiJiaChouJiangTanBaoResult except for the reward type.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class JiJiaChouJiangJinDuResult
    {
        public string action { get; set; }
        public string msg { get; set; }
        public int code { get; set; }
        public int count { get; set; } // 用独立的count做已抽取次数
        public List<Rewards> rewards { get; set; } // 结果列表
    }
}
