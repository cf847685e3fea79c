/*
 * Wraps the sprint reward claim response: result carries isOk, errMsg and the list of
 * DualDanPuzzleRewardItem granted.
 */
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 双蛋冲刺信息响应数据包
    /// </summary>
    public class DualDanSprintRewardPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Reference-type property, null unless assigned.
        /// </summary>
        public DualDanRewardResult result { get; set; }
    }
    
    /// <summary>
    /// 双蛋冲刺信息数据模型
    /// </summary>
    public class DualDanRewardResult
    {
        /// <summary>
        /// 请求是否成功
        /// </summary>
        public bool isOk { get; set; }

        public string errMsg { get; set; }
        
        // 获得的奖励
        public List<DualDanPuzzleRewardItem> rewards { get; set; }

    }
}
