/*
 * Response to claiming a 618 task reward: result carries the status code, its text, the taskId
 * claimed and the rewards granted.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    // 618任务响应包
    public class Festival618TaskRecPackage : BaseNetReadPackage
    {
        public Festival618TaskRecResp result { get; set; }
    }
    
    // 618任务领取数据类
    public class Festival618TaskRecResp
    {
//         正常：200 
// 任务ID不存在：1000 
// 任务进度未完成：1001 
// 任务已领取：1003
        public int code { get; set; }
        
        public string info { get; set; }
        
        public int taskId { get; set; }
        
        public List<Reward> reward { get; set; }
        
    }
}
