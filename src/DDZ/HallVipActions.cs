/*
 * Defines request bodies for a membership feature. The first three carry no fields of their own
 * and differ only by type. The rest carry one or two fields: a pack id, a reward level, a consume
 * id with count, or an id list.
 */
namespace DDZ
{
    /** 会员中心 */
    public class VipVo : BaseSendActionVo { }

    /** 每日查看会员奖励的action */
    public class VipDailyVo : BaseSendActionVo { }

    /** 会员特权打包信息列表 */
    public class VipPackListVo : BaseSendActionVo { }

    /**  兑换的vip特权的action体 */
    public class VipRightExchangeVo : BaseSendActionVo
    {
        public int packId { get; set; }
    }

    /**  领取会员特权奖励的action体 */
    public class VipRightRewardVo : BaseSendActionVo
    {
        public int rewardLevel { get; set; }
    }

    /**  消耗会员特权接口的action体 */
    public class VipRightConsumeVo : BaseSendActionVo
    {
        /**  道具id */
        public string consumeId { get; set; }
        /**  消耗数量 */
        public int count { get; set; }
    }

    /**   查询玩家uservipexchange特权的剩余兑换次数 */
    public class VipRightQueryCountVo : BaseSendActionVo
    {
        /// <summary>
        /// A list of string ids, so several items can be queried in one request.
        /// </summary>
        public System.Collections.Generic.List<string> itemIdList { get; set; }
    }

    
}
