using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 拼图解锁响应数据包
    /// </summary>
    public class DualDanPuzzleBigRewardPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Null when the reply has no result key.
        /// </summary>
        public DualDanPuzzleBigReward result { get; set; }
    }
    
    /// <summary>
    /// 拼图大奖数据模型
    /// </summary>
    public class DualDanPuzzleBigReward
    {
        /// <summary>
        /// 请求是否成功
        /// true: 成功
        /// false: 失败
        /// </summary>
        public bool isOk { get; set; }

        /// <summary>
        /// Null if absent. rewards can also be null rather than empty.
        /// </summary>
        public string errMsg { get; set; }
        
        // 解锁奖励
        public List<DualDanPuzzleRewardItem> rewards { get; set; }
    }
}
