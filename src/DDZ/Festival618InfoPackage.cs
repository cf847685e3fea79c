using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// 618活动信息响应包
    /// </summary>
    public class Festival618InfoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Null when the reply lacks a result key. This reply has no isOk, and the per-action 618
        /// replies report a numeric code instead.
        /// </summary>
        public Festival618Info result { get; set; }
    }

    // 618活动信息数据类
    public class Festival618Info
    {
        /// <summary>
        /// The server time, so remaining time can come from endTime minus curTime without reading
        /// the device clock. For example, 1000 - 400 leaves 600 in the server's unit.
        /// </summary>
        public long curTime { get; set; }

        public long startTime { get; set; }

        public long endTime { get; set; }

        public int freeChat { get; set; }

        /// <summary>
        /// A long, like the other time fields. The free-chat receive reply returns an updated value
        /// under the same name.
        /// </summary>
        public long freeChatExpire { get; set; }

        public int realBulletCount { get; set; }
        
        public int bulletCount { get; set; }

        /// <summary>
        /// Each list below is null, not empty, when its key is missing.
        /// </summary>
        public List<Festival618Task> taskInfo { get; set; }

        public List<Festival618ExchangeItem> exchangeInfo { get; set; }

        public List<Festival618Treasure> treasureInfo { get; set; }

        public List<Festival618Product> productInfo { get; set; }
    }

    /// <summary>
    /// 任务类型
    /// </summary>
    public class Festival618Task
    {
        /// <summary>
        /// 任务ID
        /// </summary>
        public int taskId { get; set; }

        /// <summary>
        /// 任务类型 newYear：每日必做； normal：常规任务 pass：满足条件自动完成
        /// </summary>
        public string taskType { get; set; }

        /// <summary>
        /// 任务状态：0 进行中； 1 已完成，未领取； 2 已完成，已领取
        /// </summary>
        public int state { get; set; }

        /// <summary>
        /// 当前任务进度
        /// </summary>
        public int progress { get; set; }

        /// <summary>
        /// 任务总进度
        /// </summary>
        public int total { get; set; }

        /// <summary>
        /// 任务奖励
        /// </summary>
        public List<Reward> reward { get; set; }
    }

    /// <summary>
    /// 卡牌兑换
    /// </summary>
    public class Festival618ExchangeItem
    {
        /// <summary>
        /// 兑换ID
        /// </summary>
        public int exchangeId { get; set; }

        /// <summary>
        /// 兑换需要的卡牌数量
        /// </summary>
        public int needCount { get; set; }

        /// <summary>
        /// 用户最大兑换次数
        /// </summary>
        public int limit { get; set; }

        /// <summary>
        /// 用户当前兑换次数
        /// </summary>
        public int curExchange { get; set; }
        /// <summary>
        /// 是否提示，0不提示，1提示
        /// </summary>
        public int notice { get; set; }
        
        /// <summary>
        /// 兑换获得的奖励
        /// </summary>
        public List<Reward> reward { get; set; }
    }

    /// <summary>
    /// 红包兑换
    /// </summary>
    public class Festival618Treasure
    {
        /// <summary>
        /// 红包ID
        /// </summary>
        public int treasureId { get; set; }

        /// <summary>
        /// 兑换需要的卡牌数量
        /// </summary>
        public int needCount { get; set; }

        /// <summary>
        /// 兑换状态 0：不可领取；1：可领取；2：已领取
        /// </summary>
        public int state { get; set; }

        /// <summary>
        /// 红包类型  1：大额，2：中额，3：小额
        /// </summary>
        public int treasureType { get; set; }

        /// <summary>
        /// 兑换获得的奖励 key：618jlsm 礼券
        /// </summary>
        public List<Reward> reward { get; set; }
    }

    /// <summary>
    /// 商品信息
    /// </summary>
    public class Festival618Product
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        public string productId { get; set; }

        /// <summary>
        /// 商品价格
        /// </summary>
        public long price { get; set; }

        /// <summary>
        /// 购买类型
        /// </summary>
        public string buyType { get; set; }

        /// <summary>
        /// 用户最大购买限制
        /// </summary>
        public int limit { get; set; }

        /// <summary>
        /// 当前购买次数
        /// </summary>
        public int curBuy { get; set; }

        /// <summary>
        /// 奖励，目前生效的是礼券
        /// </summary>
        public List<Reward> reward { get; set; }
    }
}
