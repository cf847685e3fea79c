using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 转盘信息数据模型
    /// </summary>
    public class DualDanPuzzleTurntableInfo
    {
        /// <summary>
        /// 请求是否成功
        /// true: 成功
        /// false: 失败
        /// </summary>
        public bool isOk { get; set; }

        /// <summary>
        /// A reply without isOk deserializes it as false and so reads as a failure. errMsg itself
        /// stays null when its key is absent.
        /// </summary>
        public string errMsg { get; set; }
        
        // 转盘的9次奖励
        public List<DualDanPuzzleTurntableRewardItem> rewards { get; set; }
    }

    /// <summary>
    /// 转盘奖励项数据模型
    /// </summary>
    public class DualDanPuzzleTurntableRewardItem
    {
        /// <summary>
        /// 顺序头标
        /// </summary>
        public int id { get; set; }
        
        /// <summary>
        /// 奖励列表
        /// </summary>
        public List<DualDanPuzzleRewardItem> rewards { get; set; }
    }

    /// <summary>
    /// 转盘信息数据包
    /// </summary>
    public class DualDanPuzzleTurntableRewardPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Holds the reply body. The name must match the JSON key, and a missing key leaves this
        /// null.
        /// </summary>
        public DualDanPuzzleTurntableReward result { get; set; }
    }

    /// <summary>
    /// 转盘第一次、第二次、第三次、第四次、第七次奖励
    /// </summary>
    public class DualDanPuzzleTurntableReward
    {
        /// <summary>
        /// 请求是否成功
        /// true: 成功
        /// false: 失败
        /// </summary>
        public bool isOk { get; set; }

        /// <summary>
        /// Null when absent. pieceId and rewardId then read 0, and rewards reads null.
        /// </summary>
        public string errMsg { get; set; }
        
        // 转盘id
        public int pieceId { get; set; }
        // 转盘奖励序号
        public int rewardId { get; set; }
        // 奖励列表
        public List<DualDanPuzzleTurntableRewardItem> rewards { get; set; }
        // 解锁弹框是否可以弹出
        public bool unlockWindowCanPoppedUp { get; set; }
    }
}
