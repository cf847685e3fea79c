/*
 * Data shapes for the DualDan sprint response. DualDanSprintPackage carries a DualDanSprintResult
 * in result. That result holds the activity window, the shared total progress with its per-phase
 * thresholds, and the personal progress and target with their rewards and claim flags. It also
 * lists DualDanSprintProduct offers, each with optional extra fields in SprintProductClientParams.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// 双蛋冲刺信息响应数据包
    /// </summary>
    public class DualDanSprintPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Reference-type auto-property with no initializer, so it stays null unless assigned; the
        /// other fields are only meaningful alongside isOk.
        /// </summary>
        public DualDanSprintResult result { get; set; }
    }
    
    /// <summary>
    /// 双蛋冲刺信息数据模型
    /// </summary>
    public class DualDanSprintResult
    {
        /// <summary>
        /// 请求是否成功
        /// </summary>
        public bool isOk { get; set; }

        /// <summary>
        /// Error text paired with isOk; this class neither sets nor checks it.
        /// </summary>
        public string errMsg { get; set; }
        
        // 活动开始时间
        public string startTime { get; set; }
        // 活动结束时间
        public string endTime { get; set; }
        
        /// <summary>
        /// Numeric end time kept beside the string endTime; this class defines no unit or
        /// conversion between them, so whoever fills them must keep the two in step.
        /// </summary>
        public long endTimestamp { get; set; }
        
        // 活动总进度
        public int totalProgress { get; set; }
        
        // 总阶段数
        public int phaseNum { get; set; }
        
        // 阶段要求进度，长度为total
        public List<int> phaseProgressList { get; set; }
        
        // 商品列表
        public List<DualDanSprintProduct> productList { get; set; }
        
        // 个人进度
        public int personalProgress { get; set; }
        
        // 个人目标
        public int personalTarget { get; set; }

        // 个人奖励
        public List<DualDanPuzzleRewardItem> personalRewards { get; set; }
        
        // 个人奖励有没有领取
        public bool personalRewardReceived { get; set; }
        
        // 总进度奖励有没有领取
        public bool totalRewardReceived { get; set; }
    }

    /// <summary>
    /// 双蛋冲刺商品信息数据模型
    /// </summary>
    public class DualDanSprintProduct
    {
        // 商品ID
        public string productId { get; set; }
        // 商品名称
        public string name { get; set; }
        // 商品原价
        public int originPrice { get; set; }
        // 商品价格
        public int price { get; set; }
        // 图片(对应当前语言文件名)
        public string pic { get; set; }
        // 购买类型 today, 今日可购买(默认值), any, 设置为天数时0-8, 代表当前与当天开始日的相对天数
        public string buyType { get; set; }
        // 购买限制次数
        public int buyLimit { get; set; }
        // 剩余可购买数量
        public int remain { get; set; }
        // 商品售卖项目(物品id, 物品数量)
        public List<Reward> items { get; set; }
        // 客户端字段
        public SprintProductClientParams clientParams { get; set; }
    }

    /// <summary>
    /// 客户端字段
    /// </summary>
    public class SprintProductClientParams
    {
        // 原商品ID
        public string originalPrice { get; set; }
        // 额外倍数
        public int more { get; set; }
    }
}
