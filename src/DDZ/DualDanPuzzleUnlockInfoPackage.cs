using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 拼图解锁信息响应数据包
    /// </summary>
    public class DualDanPuzzleUnlockInfoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Null when the JSON has no result key, so check it before reading canUnlock or price.
        /// </summary>
        public DualDanPuzzleUnlockInfo result { get; set; }
    }
    
    /// <summary>
    /// 拼图解锁信息数据模型
    /// </summary>
    public class DualDanPuzzleUnlockInfo
    {
        /// <summary>
        /// 请求是否成功
        /// true: 成功
        /// false: 失败
        /// </summary>
        public bool isOk { get; set; }

        /// <summary>
        /// Null if absent. canUnlock falls back to false, the counts to 0 and price to null, so a
        /// partial reply reads as not unlockable.
        /// </summary>
        public string errMsg { get; set; }
        
        // 可解锁
        public bool canUnlock { get; set; }
        // 已解锁碎片数
        public int unlockPieceCount { get; set; }
        // 已解锁转盘数
        public int unlockTurntableCount { get; set; }
        // 转盘奖励
        public List<DualDanPuzzleRewardItem> rewards { get; set; }
        // 解锁碎片最后一个奖励
        public List<DualDanPuzzleRewardItem> otherRewards { get; set; }
        // 解锁价格
        public DualDanPuzzlePriceItem price { get; set; }
    }

    /// <summary>
    /// 拼图解锁价格数据模型
    /// </summary>
    public class DualDanPuzzlePriceItem
    {
        /// <summary>
        /// 数量
        /// </summary>
        public long count { get; set; }
        
        /// <summary>
        /// 物品ID
        /// </summary>
        public string itemId { get; set; }
    }
}
