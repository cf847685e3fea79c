using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 明细界面数据
    /// </summary>
    public class ChargeRebateDetailWindData
    {
        /// <summary>
        /// 礼包奖励状态
        /// </summary>
        public ChargeRebateGiftRewardsState giftRewardsState;

        /// <summary>
        /// 任务列表
        /// </summary>
        public List<ChargeRebateDetailTask> taskList;

        /// <summary>
        /// 标题
        /// </summary>
        public string title;

        /// <summary>
        /// 会员权益奖励
        /// </summary>
        public List<ChargeRebateDetailReward> totalRewards;

        /// <summary>
        /// 显示状态 0关闭 1显示
        /// </summary>
        public int showState;

        /// <summary>
        /// 描述
        /// </summary>
        public string desc;

        /// <summary>
        /// 有效期
        /// </summary>
        public string expire;
    }

    /// <summary>
    /// 礼包奖励状态
    /// </summary>
    public class ChargeRebateGiftRewardsState
    {
        public int buyState; //购买状态 0未购买 1已购买
        /// <summary>
        /// Same reward shape as totalRewards and the task rewards.
        /// </summary>
        public List<ChargeRebateDetailReward> giftRewards;
        /// <summary>
        /// An int flag here, 0 or 1, unlike the bool isCurrent in ChargeRebateDetailStatus.
        /// </summary>
        public int isCurrent; //是否可用 0无效，1可用
    }

    /// <summary>
    /// 任务信息
    /// </summary>
    public class ChargeRebateDetailTask
    {
        public int count;

        /// <summary>
        /// 描述
        /// </summary>
        public string desc;

        /// <summary>
        /// 检测条件
        /// </summary>
        public ChargeRebateDetailInspector inspector;

        /// <summary>
        /// Also appears in status, so the two copies can differ.
        /// </summary>
        public int kindId;

        public string name;

        public string pic;

        /// <summary>
        /// Despite the name, holds room objects, each a roomId with a mixId, not plain ids.
        /// </summary>
        public List<ChargeRebateDetailRoomData> quickStartRoomIds;

        /// <summary>
        /// Rewards exist both here, as items, and in the rewards list below.
        /// </summary>
        public ChargeRebateDetailRewardContent rewardContent;

        public List<ChargeRebateDetailReward> rewards;

        public string rewardMail;

        /// <summary>
        /// id
        /// </summary>
        public string typeId;

        /// <summary>
        /// An int state separate from status.state; the two are independent fields.
        /// </summary>
        public int state;

        /// <summary>
        /// 状态
        /// </summary>
        public ChargeRebateDetailStatus status;
    }

    /// <summary>
    /// 礼包奖励
    /// </summary>
    public class ChargeRebateDetailReward
    {
        /// <summary>
        /// 资产item id
        /// </summary>
        public string itemId;

        /// <summary>
        /// 奖励资产数量
        /// </summary>
        public int count;

        /// <summary>
        /// 奖励资产的头像
        /// </summary>
        public string pic;

        /// <summary>
        /// 资产描述
        /// </summary>
        public string desc;
    }

    /// <summary>
    /// 检测器
    /// </summary>
    public class ChargeRebateDetailInspector
    {
        /// <summary>
        /// The inspector and each condition carry their own typeId.
        /// </summary>
        public List<ChargeRebateDetailCondition> conditions;
        public string typeId;
    }

    /// <summary>
    /// 检测条件
    /// </summary>
    public class ChargeRebateDetailCondition
    {
        /// <summary>
        /// Plain int ids, unlike the room objects in quickStartRoomIds.
        /// </summary>
        public List<int> roomIds;
        public string typeId;
    }

    /// <summary>
    /// 房间数据
    /// </summary>
    public class ChargeRebateDetailRoomData
    {
        /// <summary>
        /// roomId is an int while mixId is a string.
        /// </summary>
        public int roomId;
        public string mixId;
    }

    /// <summary>
    /// 奖励内容
    /// </summary>
    public class ChargeRebateDetailRewardContent
    {
        public List<ChargeRebateDetailReward> items;
        public string typeId;
    }

    /// <summary>
    /// 任务明细状态数据
    /// </summary>
    public class ChargeRebateDetailStatus
    {
        /// <summary>
        /// 登记编号
        /// </summary>
        public int kindId;

        /// <summary>
        /// 达成状态 0未完成 1已完成
        /// </summary>
        public int state; 

        /// <summary>
        /// 进度
        /// </summary>
        public int progress;
        
        /// <summary>
        /// 总数
        /// </summary>
        public int total;

        /// <summary>
        /// 描述
        /// </summary>
        public string desc;

        /// <summary>
        /// 礼包奖励
        /// </summary>
        public ChargeRebateDetailReward reward;

        /// <summary>
        /// A bool here, while the gift state uses a 0/1 int; the incoming data must match each
        /// type.
        /// </summary>
        public bool isCurrent;
    }
}
