/*
 * Response to claiming the 618 free chat perk. result carries a status code and its text, the
 * current timestamp, the perk's remaining validity and the task rewards. The codes are listed on
 * the field itself.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    // 618领取兔费棋牌响应
    public class Festival618FreeChatRecPackage : BaseNetReadPackage
    {
        public Festival618FreeChatRecResp result { get; set; }
    }

    // 618领取兔费棋牌数据类
    public class Festival618FreeChatRecResp
    {
        //         正常：200  
        // 任务ID不存在：1000 
        // 任务进度未完成：1001 
        // 任务已领取：1003
        public int code { get; set; }
        
        // 返回码描述
        public string info { get; set; }

        //当前时间戳
        public long curTime { get; set; }

        // 兔费棋牌剩余有效时间
        public long freeChatExpire { get; set; }

        // 任务奖励
        public List<Reward> reward { get; set; }
    }
}
