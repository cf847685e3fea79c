using System.Collections.Generic;

namespace DDZ.UI
{   
 /// <summary>
    /// 发奖励列表item
    /// </summary>
    public class TpRewardItem
    {
        
        /// <summary>
        /// 是否广告提现 true:是 false:否
        /// </summary>
        public bool isCashEnvelope;

        /// <summary>
        /// 数量
        /// </summary>
        public int count;

        /// <summary>
        /// 服务器同步的id
        /// </summary>
        public int rewardId;
        
        /// <summary>
        /// 描述
        /// </summary>
        public string desc;
        
        /// <summary>
        /// 道具ID
        /// </summary>
        public string itemId;
        
        /// <summary>
        /// 图片URL
        /// </summary>
        public string pic;
        
        /// <summary>
        /// Not documented; kept as sent by the server.
        /// </summary>
        public string picShow;
    }

    /// <summary>
    /// 剩余次数信息
    /// </summary>
    public class TpTimesResult
    {
        /// <summary>
        /// 总次数
        /// </summary>
        public int totalTimes;

        /// <summary>
        /// 剩余次数
        /// </summary>
        public int leftTimes;
    }

    /// <summary>
    /// 发奖励列表result
    /// </summary>
    public class TpRewardsListResult
    {
        /// <summary>
        /// 发奖励免费次数
        /// </summary>
        public int freeTimes;
        
        /// <summary>
        /// 剩余次数
        /// </summary>
        public int leftTimes;
        
        /// <summary>
        /// Not documented; kept as sent by the server.
        /// </summary>
        public int rewardIdToPoint;
        
        /// <summary>
        /// 发奖励倍数
        /// </summary>
        public int multiple;
        
        /// <summary>
        /// 列表数据
        /// </summary>
        public List<TpRewardItem> rewardsList;
    }

    /// <summary>
    /// 领取道具result
    /// </summary>
    public class TpRewardResult
    {
        /// <summary>
        /// 结果中的奖励item
        /// </summary>
        public TpRewardItem resultReward;
    }

    /// <summary>
    /// 领取发剩余次数result
    /// </summary>
    public class TpSendRewardResult
    {
        
        /// <summary>
        /// 倍数
        /// </summary>
        public int multiple;

        /// <summary>
        /// cd时间
        /// </summary>
        public int cdTime;
        
        /// <summary>
        /// 奖励item
        /// </summary>
        public TpRewardItem reward;
    }
}
