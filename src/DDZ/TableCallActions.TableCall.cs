/*
 * Defines request bodies for in-table actions: calling, doubling, playing, swapping and switching
 * cards, locking and unlocking card groups, and chat and emotes. They also cover readiness and
 * leaving or continuing a room. Every request body except WXJBGiftInfoActionVo and GetChatVo
 * repeats the same table address of int roomId, long tableId and int seatId, then adds the fields
 * its action needs. WXJBGiftInfoActionVo carries only a win flag, and GetChatVo has no seatId.
 * Card lists are List<int> throughout. SuperGuanEggLockCardsGroup is the one type here that is not
 * a request body.
 */
using System.Collections.Generic;

namespace DDZ
{
    /** 请求地主牌进度的action包体 */
    public class TableFtRoundsInfoActionVo : BaseSendActionVo
    {
        /** 房间Id */
        public int roomId { get; set; }
        /** 桌子id */
        public long tableId { get; set; }
        /** 本人id */
        public int seatId { get; set; }
    }

    /** 请求微心疾跑礼包 action */
    public class WXJBGiftInfoActionVo : BaseSendActionVo
    {
        /** 是否已经炸金花胜利 1：是 0：否 */
        public int gameWin { get; set; }
    }
    /** 答题的action体 */
    public class TableAFAnswerActionVo : BaseSendActionVo
    {
        /** 房间的id */
        public int roomId { get; set; }
        /** 桌子的id */
        public long tableId { get; set; }
        /** 座位id */
        public int seatId { get; set; }
        /** 答题结果 1:正确 0:错误 */
        public int answer { get; set; }
    }
    /**  购买基础牌的action体 */
    public class TableBuyBaseCardItemActionVo : BaseSendActionVo
    {
        /** 房间的id */
        public int roomId { get; set; }
        /** 桌子的id */
        public long tableId { get; set; }
        /** 座位id */
        public int seatId { get; set; }
    }
    /** 超级加倍卡奖励请求action体 */
    public class TableBuySuperJiabeiActionVo : BaseSendActionVo
    {
        /** 房间的id */
        public int roomId { get; set; }
        /** 桌子的id */
        public long tableId { get; set; }
        /** 座位id */
        public int seatId { get; set; }
    }
    /** 叫地主时，加注叫地主的action包体 */
    public class TableCallCallActionVo : BaseSendActionVo
    {
        /** 当前GAME的房间的Id */
        public int roomId { get; set; }
        /** 桌子的Id */
        public long tableId { get; set; }
        /** 当前玩家的Id */
        public int seatId { get; set; }
        /** 1叫，0不叫 */
        public int call { get; set; }
    }
    /** 叫地主时，调用霸王call协议开启霸王call阶段的action */
    public class TableCallBawangCallActionVo : BaseSendActionVo
    {
        /** 当前GAME的房间的Id */
        public int roomId { get; set; }
        /** 桌子的Id */
        public long tableId { get; set; }
        /** 当前玩家的Id */
        public int seatId { get; set; }
    }
    /** 出牌请求型action体 */
    public class TableCallCardActionVo : BaseSendActionVo
    {
        /** 本GAME的房间Id */
        public int roomId { get; set; }
        /** 桌子的Id */
        public long tableId { get; set; }
        /** 本人的Id */
        public int seatId { get; set; }

        /** 本人打出的牌 */
        public List<int> cards { get; set; }
        /** 携带牌型校验码，防篡改 */
        public int ccrc { get; set; }
        /** 客户端牌型（飞机带翅膀？还是飞机？还是AAA4444？） */
        public int cardTypeId { get; set; }
        /** 待锁定的牌的id */
        public List<int> lockIds { get; set; }
    }
    /** 游动房游戏结算后，发起游动房解散请求action体 */
    public class TableCallFtDisbandActionVo : BaseSendActionVo
    {
        /** 本GAME的房间Id */
        public int roomId { get; set; }
        /** 桌子的Id */
        public long tableId { get; set; }
        /** 本人的Id */
        public int seatId { get; set; }
    }
    /** 游动房游戏结算后的继续游戏action体 */
    public class TableCallFtcontinueActionVo : BaseSendActionVo
    {
        /** 当前GAME的房间的Id */
        public int roomId { get; set; }
        /** 桌子的Id */
        public long tableId { get; set; }
        /** 当前玩家的Id */
        public int seatId { get; set; }
        /** 为适应客户端刷新视频继续游戏，发送此参数。1为true */
        public int byVedio { get; set; }
    }
    /** 斗地主升级一桩潭换牌action体 */
    public class TableCallHuanpaiActionVo : BaseSendActionVo
    {
        /** 房间Id */
        public int roomId { get; set; }
        /** 桌子Id */
        public long tableId { get; set; }
        /** 座位Id */
        public int seatId { get; set; }
        /** 要换的牌 */
        public List<int> cards { get; set; }
    }

    /** 加倍时，加注加倍的action包体 */
    public class TableCallJiabeiActionVo : BaseSendActionVo
    {
        /** 当前GAME的房间的Id */
        public int roomId { get; set; }
        /** 桌子的Id */
        public long tableId { get; set; }
        /** 当前玩家的Id */
        public int seatId { get; set; }
        /** 1加倍 0不加倍 */
        public int jiabei { get; set; }
    }
    /** 请求准备牌局的action包体 */
    public class TableCallReadyActionVo : BaseSendActionVo
    {
        /** 本GAME的房间Id */
        public int roomId { get; set; }
        /** 桌子的Id */
        public long tableId { get; set; }
        /** 本人的Id */
        public int seatId { get; set; }
    }
    /** 倍数请求型action体 */
    public class TableCallRobotActionVo : BaseSendActionVo
    {
        /** 房间Id */
        public int roomId { get; set; }
        /** 桌子Id */
        public long tableId { get; set; }
        /** 座位Id */
        public int seatId { get; set; }
    }
    /** 显示基础牌 */
    public class TableCallShowBaseCardActionVo : BaseSendActionVo
    {
        /** 房间Id */
        public int roomId { get; set; }
        /** 桌子Id */
        public long tableId { get; set; }
        /** 座位Id */
        public int seatId { get; set; }
    }

    /** 明牌时，调用明牌的action包体 */
    public class TableCallShowVo : BaseSendActionVo
    {
        
        /** 当前GAME的房间Id */
        public int roomId { get; set; }
        /** 桌子Id */
        public long tableId { get; set; }
        /** 当前玩家Id */
        public int seatId { get; set; }
        /** 明牌采用1倍，还是2倍 */
        public int multi { get; set; }
    }
    /** 表情请求型action体 */
    public class TableCallSmiliesActionVo : BaseSendActionVo
    {
        /** 本GAME的房间Id */
        public int roomId { get; set; }
        /** 桌子的Id */
        public long tableId { get; set; }
        /** 本人的Id */
        public int seatId { get; set; }
        /** 表情 */
        public string smilies { get; set; }
        /** 道具砸的人 座位Id */
        public int toseat { get; set; }
        /** 道具个数 小于1默认1个 */
        public int number { get; set; }
        /** 要砸的玩家kindId ，如果要砸的是玩家，就传玩家的kindID ，如果传的是0 就是随机砸*/
        public int kindId { get; set; }
        /** 直接使用 2：直接使用无回调 其他（0 ，null）： 购买使用  */
        public int directCost { get; set; }
    }

    /** 超级滚蛋锁牌action体 */
    public class TableCallSuperGuanEggLockActionVo : BaseSendActionVo
    {
        /** 超级滚蛋房间ID */
        public int roomId { get; set; }
        /** 超级滚蛋桌子ID */
        public long tableId { get; set; }
        /** 超级滚蛋玩家座位Id */
        public int seatId { get; set; }
        /** 超级滚蛋锁牌列表 */
        public List<SuperGuanEggLockCardsGroup> lockCardsGroups { get; set; }
        /** 锁牌请求模式下，锁牌Id，该值存在的时候，忽略前俩个参数*/
        public List<int> lockIds { get; set; }
    }

    /// <summary>
    /// Plain holder that does not derive from BaseSendActionVo and is used only inside
    /// lockCardsGroups of the lock request. Each group has one int lockId and its card ints. For
    /// example, two groups with three and two cards give lockCardsGroups.Count 2 and lockCards
    /// counts of 3 and 2.
    /// </summary>
    public class SuperGuanEggLockCardsGroup
    {
        /** 超级滚蛋锁牌Id*/
        public int lockId { get; set; }
        /** 超级滚蛋锁牌牌列表 */
        public List<int> lockCards { get; set; }
    }

    /** 超级滚蛋解锁牌action体 */
    public class TableCallSuperGuanEggUnLockActionVo : BaseSendActionVo
    {
        /** 超级滚蛋房间ID */
        public int roomId { get; set; }
        /** 超级滚蛋桌子ID */
        public long tableId { get; set; }
        /** 超级滚蛋玩家座位Id */
        public int seatId { get; set; }
        /** 超级滚蛋解锁牌Id列表 */
        public List<int> lockIds { get; set; }
    }

    /** 变牌的action体 */
    public class TableCallSwitchCardVo : BaseSendActionVo
    {
        /** 房间的Id */
        public int roomId { get; set; }
        /** 桌子的id */
        public long tableId { get; set; }
        /** 座位id */
        public int seatId { get; set; }
        /** 待变的牌 */
        public List<int> cards { get; set; }
    }

    /** 游戏中发送聊天信息的action体 */
    public class TableChatActionVo : BaseSendActionVo
    {
        /** 本GAME的房间Id */
        public int roomId { get; set; }
        /** 桌子的Id */
        public long tableId { get; set; }
        /** 本人的Id */
        public int seatId { get; set; }
        /** 聊天的信息 */
        public string msg { get; set; }
        /** 是否是表情 0：文本 1：大表情 2：小表情 */
        public int isFace { get; set; }
        /** 语音索引 */
        public int voiceIdx { get; set; }
        /** 发送表情互动特效时携带的目标用户Id */
        public int kindId { get; set; }
        /** 是否发给全桌 ignoreGender为false不发送给对家 */
        public bool ignoreGender { get; set; }
        /** 是否发给搭子 */
        public bool isPartner { get; set; }
        /** 语音ID，语音文件的文件名(不带扩展名) */
        public string voiceId { get; set; }
    }

    /// <summary>
    /// Unlike the chat bodies around it, this addresses a table with roomId and tableId only and
    /// has no seatId or message fields.
    /// </summary>
    public class GetChatVo : BaseSendActionVo
    {
        /** 本GAME的房间Id */
        public int roomId { get; set; }
        /** 桌子的Id */
        public long tableId { get; set; }
    }
    

    /**  4人2对的聊天 */
    public class TableChat2V2ActionVo : BaseSendActionVo
    {
        /** 本GAME的房间Id */
        public int roomId { get; set; }
        /** 桌子的Id */
        public long tableId { get; set; }
        /** 本人的Id */
        public int seatId { get; set; }
        /** 聊天的信息 */
        public string msg { get; set; }
        /** 是否是表情 0：文本 1：大表情 2：小表情 */
        public int isFace { get; set; }
        /** 语音索引 */
        public int voiceIdx { get; set; }
        /** 发送时自动根据table获取 座次id */
        public int toseat { get; set; }
    }
}
