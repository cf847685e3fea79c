/*
 * Message shapes for the year monster event. The read packages cover event info, rankings, daily
 * tasks with products, task and daily gift claims, history, and attack results, each wrapping a
 * result object. Three request types extend BaseSendActionVo for rank queries, attacks and task
 * claims. Reward items come in two forms: YearMonsterRewardItemInfo, which has a hasGot flag, and
 * YearMonsterRewardItem, which does not.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class YearMonsterInfoPackage : BaseNetReadPackage
    {
        public YearMonsterInfoResult result;
    }

    /// <summary>
    /// 5.1    返回值result
    /// </summary>

    public class YearMonsterInfoResult
    {
        /// <summary>
        /// issueNum and the issueHistory entries are longs, the same type YearMonsterRankVo sends
        /// as issueNum.
        /// </summary>
        public long issueNum;
        public List<long> issueHistory;
        public int state;//时间内1进行中，2公告阶段
        public int enabled;//是否开启活动按钮
        public string title;
        public string desc;
        /// <summary>
        /// Blood values are longs, so they can exceed the int range that other counters here use.
        /// </summary>
        public long totalBlood;
        public long attackBlood;
        public int killCount;
        /// <summary>
        /// hasDailyGift is an int flag, like enabled, not a bool.
        /// </summary>
        public int hasDailyGift;
        public long firecrackerCount;
        public List<YearMonsterRewardItemInfo> specialRewards;//特殊奖
        public List<YearMonsterRewardItemInfo> normalRewards;//击杀奖
        public int leftHitCount;//爆竹炸弹剩余次数
    }

    /// <summary>
    /// 获取总排行榜
    /// </summary>
    public class YearMonsterRankPackage : BaseNetReadPackage
    {
        public YearMonsterRankResult result;
    }

    public class YearMonsterRankResult
    {
        public int rankType;
        public long issueNum;
        public List<long> issueHistory;
        /// <summary>
        /// totalPage, pageCount and page describe paging; page has a counterpart in the page field
        /// of YearMonsterRankVo.
        /// </summary>
        public int totalPage;
        public int pageCount;
        public int page;
        /// <summary>
        /// userInfo uses the same row shape as the rankList entries.
        /// </summary>
        public YearMonsterRankItemInfo userInfo;
        public List<YearMonsterRankItemInfo> rankList;
    }

    public class YearMonsterRankItemInfo
    {
        public int rank;
        public string name;
        public string avatar;
        public long score;
        public List<YearMonsterRewardItemInfo> rewards;
    }

    public class YearMonsterRewardItemInfo
    {
        public string itemId;
        public long count;
        public string desc;
        public string pic;
        /// <summary>
        /// An int flag; YearMonsterRewardItem has no such field.
        /// </summary>
        public int hasGot;
    }

    /// <summary>
    /// 获取每日任务列表
    /// </summary>
    public class YearMonsterTaskPackage : BaseNetReadPackage
    {
        public YearMonsterTaskResult result;
    }

    public class YearMonsterTaskResult
    {
        public List<YearMonsterTaskItem> taskList;
        public List<YearMonsterProductItem> productList;
    }

    public class YearMonsterTaskItem
    {
        public int taskId;
        public int subTaskId;
        public string taskType;
        public string desc;
        public int sortId;
        public int state;//  0 可领取，1 进行中 2 已领取
        /// <summary>
        /// progress is counted against totalProgress, both as ints.
        /// </summary>
        public int progress;
        public int totalProgress;
        public List<YearMonsterRewardItem> rewards;
    }

    /// <summary>
    /// 领取完成任务 每日礼包
    /// </summary>
    public class YearMonsterRewardPackage : BaseNetReadPackage
    {
        public YearMonsterRewardResult result;
    }

    public class YearMonsterRewardResult
    {
        public int taskId;
        public int subTaskId;
        /// <summary>
        /// isOK is an int here, while ZhouyiGiftRewardVo uses a string isOK, so each reply type
        /// needs its own success check.
        /// </summary>
        public int isOK;
        public string retMsg;
        public List<YearMonsterRewardItem> rewards;
    }

    public class YearMonsterDailyGiftPackage : BaseNetReadPackage
    {
        public YearMonsterDailyGiftResult result;
    }

    public class YearMonsterDailyGiftResult
    {
        public int isOK;
        public string retMsg;
        public List<YearMonsterRewardItem> rewards;
    }

    public class YearMonsterRewardItem
    {
        public long count;
        public string desc;
        public string itemId;
        public string pic;
    }

    /// <summary>
    /// Scalar members are properties but content is a plain field, and both prices are strings, not
    /// numbers.
    /// </summary>
    public class YearMonsterProductItem
    {
        public string id { get; set; }
        public string name { get; set; }
        public string price { get; set; }
        public string price_diamond { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        public string buy_type { get; set; }
        public List<YearMonsterRewardItem> content;
    }

    /// <summary>
    /// 历史记录
    /// </summary>
    public class YearMonsterRecordPackage : BaseNetReadPackage
    {
        public YearMonsterRecordResult result;
    }

    public class YearMonsterRecordResult
    {
        public List<YearMonsterRecordItem> history;
    }

    public class YearMonsterRecordItem
    {
        public string time;//消息发送时间
        public string desc;//消息播报内容
        public int count;//奖励数量
    }

    /// <summary>
    /// 爆竹消息
    /// </summary>
    public class YearMonsterAttackPackage : BaseNetReadPackage
    {
        public YearMonsterAttackResult result;
    }

    public class YearMonsterAttackResult
    {
        public int isOK;//是否成功
        public string retMsg;//失败原因
        public string tip;//显示的文本
        public int bombHitCount;//炸弹每次伤害点数
        public long firecrackerCount;//爆竹总数
        public List<YearMonsterOneAttack> attackList;//这次飘字信息
        public long totalBlood;//总血量
        public long attackBlood;//攻击血量
        public YearMonsterReviveInfo reviveInfo;//复活血量信息
        public List<YearMonsterRewardItemInfo> killRewards;//击杀奖
        public List<YearMonsterRewardItemInfo> normalRewards;//怪物每日奖
        /// <summary>
        /// The three revive lists mirror the normal, special and falling lists above.
        /// </summary>
        public List<YearMonsterRewardItemInfo> specialRewards;
        public List<YearMonsterRewardItemInfo> fallingRewards;
        public List<YearMonsterRewardItemInfo> reviveNormalRewards;//复活后怪物每日奖励
        public List<YearMonsterRewardItemInfo> reviveSpecialRewards;
        public List<YearMonsterRewardItemInfo> reviveFallingRewards;
        public int leftHitCount;//爆竹炸弹剩余次数
    }

    /// <summary>
    /// 一次多少伤血
    /// </summary>
    public class YearMonsterOneAttack
    {
        /// <summary>
        /// damage is a long, while bombHit is an int point count and isDie an int flag.
        /// </summary>
        public long damage;//伤害值
        public int bombHit;//炸弹点数
        public int isDie;
    }

    public class YearMonsterReviveInfo
    {
        public long totalBlood;//总血量
        public long attackBlood;//攻击血量
        public int killCount;//剩余复活次数
    }
    /// <summary>
    /// 协议类型
    /// 请求格式
    /// </summary>
    public class YearMonsterRankVo : BaseSendActionVo
    {
        public int rankType;//0. 总榜 1. 好友榜
        public int page;
        public long issueNum;
    }

    public class YearMonsterAttackVo : BaseSendActionVo
    {
        public int multiHit;//多少爆竹已经乘以对应数量,0. 炸弹
        
    }

    /// <summary>
    /// taskId and subTaskId correspond to the fields in YearMonsterTaskItem and
    /// YearMonsterRewardResult.
    /// </summary>
    public class YearMonsterTaskRewardVo : BaseSendActionVo
    {
        public int taskId;
        public int subTaskId;
    }
}
