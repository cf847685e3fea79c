using System.Collections.Generic;

namespace DDZ
{
    public class ConfigPackage : BaseNetReadPackage
    {
        public ConfigResp result { get; set; }
    }

    /// <summary>
    /// Config reply; each activity's settings come under its own key.
    /// </summary>
    public class ConfigResp
    {
        public string action { get; set; }
        public CandyCollectionConfig cardActInfo { get; set; }
        public AchievementInfo achiConfInfo { get; set; }
    }
    
    /// <summary>
    /// 糖果收集活动配置
    /// </summary>
    public class CandyCollectionConfig
    {
        /// <summary>
        /// 活动开始时间，格式：yyyy-MM-dd HH:mm:ss
        /// </summary>
        public string start_time { get; set; }
    
        /// <summary>
        /// 活动结束时间，格式：yyyy-MM-dd HH:mm:ss
        /// </summary>
        public string end_time { get; set; }
    
        /// <summary>
        /// 气泡图标URL（大厅显示）
        /// </summary>
        public string bubble { get; set; }
    
        /// <summary>
        /// 节目单图标URL
        /// </summary>
        public string table_icon { get; set; }
    
        /// <summary>
        /// 节目单说明图标URL
        /// </summary>
        public string table_desc_icon { get; set; }
    
        /// <summary>
        /// 任务标题图片URL
        /// </summary>
        public string task_title_pic { get; set; }
    
        /// <summary>
        /// 任务描述文案
        /// </summary>
        public string task_desc { get; set; }
    
        /// <summary>
        /// 任务图标URL
        /// </summary>
        public string task_icon { get; set; }
    
        /// <summary>
        /// 跳转说明文案
        /// </summary>
        public string jump_desc { get; set; }
    
        /// <summary>
        /// 主界面弹窗图片URL
        /// </summary>
        public string pop_win { get; set; }

        /// <summary>
        /// Image URL with no description; the mixed naming style must stay as-is for the JSON keys
        /// to bind.
        /// </summary>
        public string pic { get; set; }

        /// <summary>
        /// 活动到期时间戳（-1表示无限期）
        /// </summary>
        public long expireTime { get; set; }

        /// <summary>
        /// 糖果信息列表
        /// </summary>
        public List<CandyInfo> cards { get; set; }
    
        /// <summary>
        /// 转盘奖励配置列表
        /// </summary>
        public List<CandyTurntableReward> turnplate_info { get; set; }
    }
    
    /// <summary>
    /// 糖果信息
    /// </summary>
    public class CandyInfo
    {
        /// <summary>
        /// 卡牌索引
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 糖果唯一标识ID
        /// </summary>
        public string kindId { get; set; }

        /// <summary>
        /// 糖果名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 单位（包/份等）
        /// </summary>
        public string units { get; set; }

        /// <summary>
        /// 糖果描述
        /// </summary>
        public string desc { get; set; }

        /// <summary>
        /// 糖果图片URL（彩色，带标题）
        /// </summary>
        public string pic { get; set; }

        /// <summary>
        /// 糖果图片URL（灰色，不带标题）
        /// </summary>
        public string gray_pic { get; set; }

        /// <summary>
        /// 糖果小图URL（兑换界面用）
        /// </summary>
        public string tiny_pic { get; set; }

        /// <summary>
        /// 商品ID
        /// </summary>
        public string productId { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public long price { get; set; }

        /// <summary>
        /// 购买类型
        /// </summary>
        public string buytype { get; set; }

        /// <summary>
        /// 限购数量（0表示不限购）
        /// </summary>
        public int buy_count_max { get; set; }
    }
    
    /// <summary>
    /// 转盘奖励配置
    /// </summary>
    public class CandyTurntableReward
    {
        /// <summary>
        /// 转盘对应ID（3-8）
        /// </summary>
        public int index { get; set; }

        /// <summary>
        /// 奖励描述
        /// </summary>
        public string desc { get; set; }

        /// <summary>
        /// 奖励图片URL
        /// </summary>
        public string pic { get; set; }

        /// <summary>
        /// 奖励物品ID
        /// </summary>
        public string itemId { get; set; }

        /// <summary>
        /// 奖励数量
        /// </summary>
        public long count { get; set; }
    }
}
