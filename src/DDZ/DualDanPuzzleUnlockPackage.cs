using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 拼图解锁响应数据包
    /// </summary>
    public class DualDanPuzzleUnlockPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Null when the reply has no result key.
        /// </summary>
        public DualDanPuzzleUnlock result { get; set; }
    }
    
    /// <summary>
    /// 拼图解锁数据模型
    /// </summary>
    public class DualDanPuzzleUnlock
    {
        /// <summary>
        /// 请求是否成功
        /// true: 成功
        /// false: 失败
        /// </summary>
        public bool isOk { get; set; }

        /// <summary>
        /// Null if absent. rewards and unlockPieces can also come back null rather than empty.
        /// </summary>
        public string errMsg { get; set; }
        
        // 解锁奖励
        public List<DualDanPuzzleRewardItem> rewards { get; set; }
        // 解锁的碎片序号
        public List<int> unlockPieces { get; set; }
    }
}
