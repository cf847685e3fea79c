/*
 * Declares the shapes of the DDZ messages received for tables and rooms. Each class ending in
 * Package derives from BaseNetReadPackage and exposes a member named result, typed to the payload
 * for one kind of notification; RoomCmdPackage also adds an error member. The payload classes hold
 * public fields or auto-properties and have no methods, so any checking, defaulting or dispatch
 * happens in the code that reads them. Some payloads are types on Table or UI, used here by name
 * only, while the ones declared here nest further holders, such as XLRuleRatio → XLRatio →
 * XLRatioItem → XLRationTypeItem, and per-seat blocks named seat1 to seat4.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using FMODUnity;

namespace DDZ
{
    /// <summary>
    /// 换牌信号
    /// </summary>
    public class TableCallExchangeTiles : BaseNetReadPackage
    {
        /// <summary>
        /// Declared as a field, while most packages further down use auto-properties; either way
        /// the member is named result, so C# code reads it as package.result in both cases.
        /// </summary>
        public Table.XLExchangeTilesInfo result;
    }

    /// <summary>
    /// 摸牌信号
    /// </summary>
    public class TableCallMoPaiPackage : BaseNetReadPackage
    {
        /// <summary>
        /// The payload type is declared on Table; this wrapper adds nothing beyond result and what
        /// BaseNetReadPackage supplies.
        /// </summary>
        public Table.XLMoPaiInfo result;
    }

    /// <summary>
    /// 出牌信号
    /// </summary>
    public class TableCallChuPaiPackage : BaseNetReadPackage
    {
        /// <summary>
        /// The payload is Table.XLChuPaiInfo, kept as a public field like the other Table.XL*
        /// packages above TableCallRbPackage.
        /// </summary>
        public Table.XLChuPaiInfo result;
    }

    /// <summary>
    /// 炸牌信号
    /// </summary>
    public class TableCallZhaPaiPackage : BaseNetReadPackage
    {
        public Table.XLZhaPaiInfo result;
    }

    /// <summary>
    /// 胡牌信号
    /// </summary>
    public class TableCallHuPaiPackage : BaseNetReadPackage
    {
        /// <summary>
        /// A public field with no initializer, so it holds its type's default until assigned.
        /// </summary>
        public Table.XLHuPaiInfo result;
    }

    /// <summary>
    /// 托管信号
    /// </summary>
    public class TableCallTuoGuanPackage : BaseNetReadPackage
    {
        public Table.XLTuoGuanInfo result;
    }

    /// <summary>
    /// 灵寂代打信号
    /// </summary>
    public class TableCallLingjiAutoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Same single-field pattern as the other Table.XL* wrappers, with Table.XLLingjiAutoInfo
        /// as the payload.
        /// </summary>
        public Table.XLLingjiAutoInfo result;
    }

    /// <summary>
    /// 过牌信号
    /// </summary>
    public class TableCallGuoPaiPackage : BaseNetReadPackage
    {
        public Table.XLGuoPaiInfo result;
    }

    /// <summary>
    /// CallRb信号 (轮播)
    /// </summary>
    public class TableCallRbPackage : BaseNetReadPackage
    {
        /// <summary>
        /// From here on, most packages expose result as a get/set auto-property, so it can be
        /// assigned after construction as well as read.
        /// </summary>
        public Table.TableCallRobot result { get; set; }
    }

    //isSuperGuanewdCard的出牌权消息
    public class TableCallSuperGuanEggLockCardInfoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallSuperGuanEggLockCardInfoResult result { get; set; }
    }

    /// <summary>
    /// 表情信号
    /// </summary>
    public class TableCallEmojiPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallEmoji result { get; set; }
    }


    /// <summary>
    /// 准备信号
    /// </summary>
    public class TableCallGameReadyPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallGameReady result { get; set; }
    }


    /// <summary>
    /// NEXT信号
    /// </summary>
    public class TableCallNextPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallNext result { get; set; }
    }



    /// <summary>
    /// BrightId信号
    /// </summary>
    public class TableCallBrightIdPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallBRIGHTID result { get; set; }
    }


    /// <summary>
    /// Wraps Table.TableCallCAll with this exact casing; C# identifiers are case-sensitive, so
    /// TableCallCall would name a different type.
    /// </summary>
    public class TableCallCAllPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallCAll result { get; set; }
    }

    /// <summary>
    /// TableCallBawangCallStart信号
    /// </summary>
    public class TableCallBawangCallStartPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallBawangCallStart result { get; set; }
    }

    /// <summary>
    /// ctrlb信号
    /// </summary>
    public class TableCallBawangCallPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallBawangCall result { get; set; }
    }

    /// <summary>
    /// 开始信号
    /// </summary>
    public class TableCallGameStartPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallGameStart result { get; set; }
    }

    /// <summary>
    /// 发牌器信号
    /// </summary>
    public class TableCallCardPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallCard result { get; set; }
    }

    /// <summary>
    /// 中心牌信号
    /// </summary>
    public class TableCallCentralCardPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallCentralCard result { get; set; }
    }

    /// <summary>
    /// 解封信号
    /// </summary>
    public class TableCallJieFengPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallJieFeng result { get; set; }
    }

    /// <summary>
    /// 炸弹结算信号
    /// </summary>
    public class TableCallBombSettlePackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallBombSettle result { get; set; }
    }

    /// <summary>
    /// 终局炸弹结算信号
    /// </summary>
    public class TableCallBombFinalSettlePackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallBombFinalSettle result { get; set; }
    }

    /// <summary>
    /// trick结算信号
    /// </summary>
    public class TableCallTrickSettlePackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallTrickSettle result { get; set; }
    }

    /// <summary>
    /// 欺王trick结算信号
    /// </summary>
    public class TableCallQiWangTrickSettlePackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallQiWangTrickSettle result { get; set; }
    }

    /// <summary>
    /// 加倍信号
    /// </summary>
    public class TableCallStartJiabeiPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallStartJiabei result { get; set; }
    }

    /// <summary>
    /// 用户加倍信号
    /// </summary>
    public class TableUserJiaBeiPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableUserJiaBei result { get; set; }
    }

    /// <summary>
    /// 癞子牌信号
    /// </summary>
    public class TableCallWildCardPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallWildCard result { get; set; }
    }

    /// <summary>
    /// 明牌信号
    /// </summary>
    public class TableCallShowPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallShow result { get; set; }
    }

    /// <summary>
    /// 开始维护信号
    /// </summary>
    public class TableCallStartSwitchCardPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallStartSwitchCard result { get; set; }
    }

    /// <summary>
    /// 维护信号
    /// </summary>
    public class TableCallSwitchCardPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallSwitchCard result { get; set; }
    }

    /// <summary>
    /// 结束维护信号
    /// </summary>
    public class TableCallEndSwitchCardPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallEndSwitchCard result { get; set; }
    }

    /// <summary>
    /// 进贡信号
    /// </summary>
    public class TableCallGameWinPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallGameWin result { get; set; }
    }

    /// <summary>
    /// 跳过进贡信号
    /// </summary>
    public class TableCallSmilePackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallSmile result { get; set; }
    }

    /// <summary>
    /// 通知客户端更新玩家笑的次数
    /// </summary>
    public class TableCallSmileUpDatePackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallSmileUpDate result { get; set; }
    }


    /// <summary>
    /// 断线后重连回来，计算角色技能奖励的结果
    /// </summary>
    public class TableCallAppRankSkillRewardPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallAppRankSkillReward result { get; set; }
    }

    /// <summary>
    /// 很久没打牌之后 弹出来的兑换时间
    /// </summary>
    public class TableCallBaihuaHightimePackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableCallBaihuaHightime result { get; set; }
    }

    /// <summary>
    /// 开始展示基本牌
    /// </summary>
    public class TableCallShowBaseCardPackage : BaseNetReadPackage
    {
        /// <summary>
        /// The payload type is declared in this namespace rather than on Table, so its members
        /// appear just below.
        /// </summary>
        public TableCallShowBaseResult result { get; set; }
    }

    /// <summary>
    /// The payload for the base-card display notification: roomId and a long tableId identify the
    /// table, showBaseCardState and baseCardItem carry the state, and bcdesc with bcmulti form the
    /// same pair that also appears on TableCmdResult and ShowBaseCardParam.
    /// </summary>
    public class TableCallShowBaseResult
    {
        /// <summary>
        /// A plain int with no initializer, so it reads 0 if nothing assigns it.
        /// </summary>
        public int code;
        public int roomId;
        /// <summary>
        /// tableId is a long across these payloads, while roomId is an int in most and a long only
        /// in XLHundresFlowerInfo and the HundresFlower notify types; moving a long into an int
        /// needs an explicit cast.
        /// </summary>
        public long tableId;
        public bool showBaseCardState;
        public int baseCardItem;
        /// <summary>
        /// A string with no initializer, so it starts as null, unlike mixId in several payloads
        /// below, which starts as an empty string.
        /// </summary>
        public string info;
        //以下参数点击确认按钮之后飞
        public string bcdesc;  //描述
        /// <summary>
        /// An int, so a quantity above int.MaxValue (2147483647) cannot be held here.
        /// </summary>
        public int bcmulti; //补偿的羽毛数量

    }
    /// <summary>
    /// 快速开始信号
    /// </summary>
    public class TableQuickStartPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public QuickStartReadVo result { get; set; }
    }

    /// <summary>
    /// Wraps CheackPOSAniReadVo, which nests a QuickStartVo next to the showAnimation flag; the
    /// type names are used as spelled.
    /// </summary>
    public class CheackPOSAniPackage : BaseNetReadPackage
    {
        public CheackPOSAniReadVo result { get; set; }
    }
    public class CheackPOSAniReadVo
    {
        /// <summary>
        /// A bool auto-property, so a payload that never sets it reads as false.
        /// </summary>
        public bool showAnimation { get; set; }
        public int roomId { get; set; }
        /// <summary>
        /// This is the only place the file refers to QuickStartVo; its members are declared
        /// elsewhere.
        /// </summary>
        public QuickStartVo quickStartParams { get; set; }
    }

    /// <summary>
    /// 快速开始信号
    /// </summary>
    public class TableQuickStartResPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public QuickStartResReadVo result { get; set; }
    }

    /// <summary>
    /// 金豆房退出接收信息
    /// </summary>
    public class RoomLeaveCmdPackage : BaseNetReadPackage
    {
        /// <summary>
        /// RoomLeaveCmdResult starts roomId and reason at -1, so an unfilled result can be told
        /// apart from a real roomId of 0.
        /// </summary>
        public RoomLeaveCmdResult result { get; set; }
    }

    /// <summary>
    /// The only package here that pairs result with a second member, error; the two are
    /// independent, and nothing in the class sets either one.
    /// </summary>
    public class RoomCmdPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public RoomCmdResult result { get; set; }
        /// <summary>
        /// 错误码
        /// </summary>
        public RoomCmdError error { get; set; }

    }


    //消息的格式
    public class TableCmdPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Typed to TableCmdResult, whose defaults and members are declared further down.
        /// </summary>
        public TableCmdResult result { get; set; }
    }

    //消息的格式
    public class TableChatPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Typed to TableChatResult, which mixes one public field with auto-properties.
        /// </summary>
        public TableChatResult result { get; set; }
    }

    /// <summary>
    /// 获取对话框消息
    /// </summary>
    public class TableBFGetBulletPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Typed to TableBFGetBulletResult, whose single member is a list of CommonReward.
        /// </summary>
        public TableBFGetBulletResult result { get; set; }
    }


    /// <summary>
    /// 得到宝培奖励返回信息
    /// </summary>
    public class GetBaopeiRewardPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Typed to GetBaopeiRewardResult, declared directly below.
        /// </summary>
        public GetBaopeiRewardResult result { get; set; }
    }

    /// <summary>
    /// 得到宝培领取信息
    /// </summary>
    public class GetBaopeiRewardResult
    {
        /// <summary>
        /// A List with no initializer, so it is null until assigned; a reader iterating
        /// baopeiRewards has to treat null and an empty list as separate cases.
        /// </summary>
        public List<CommonReward> baopeiRewards { get; set; }
    }


    /// <summary>
    /// Same shape as GetBaopeiRewardResult: one CommonReward list under a different member name.
    /// </summary>
    public class TableBFGetBulletResult
    {
        /// <summary>
        /// Null until assigned, like baopeiRewards above.
        /// </summary>
        public List<CommonReward> rewards { get; set; }
    }

    /// <summary>
    /// 下轮炸弹倍数增加的比例
    /// </summary>
    public class XLRatioPackage : BaseNetReadPackage
    {
        /// <summary>
        /// The root of the ratio configuration tree whose nested types follow.
        /// </summary>
        public XLRuleRatio result { get; set; }
    }

    /// <summary>
    /// Holds four XLRatio blocks of identical shape side by side, so one routine that accepts an
    /// XLRatio can handle any of them.
    /// </summary>
    public class XLRuleRatio
    {
        /// <summary>
        /// A string tag; many result types below also carry an action member.
        /// </summary>
        public string action { get; set; }
        public XLRatio origin_config { get; set; }
        public XLRatio duobao_config { get; set; }
        public XLRatio mirror_config { get; set; }
        public XLRatio baihua_config { get; set; }
    }

    public class XLRatio
    {
        public string url { get; set; }
        /// <summary>
        /// Keyed by string, so numeric keys arrive as text such as "1", and a lookup with an int
        /// needs converting, for example type[1.ToString()].
        /// </summary>
        public Dictionary<string, XLRatioItem> type { get; set; }
    }

    /// <summary>
    /// The leaf of the ratio tree, reached through XLRatioItem.base_type or special. Every numeric
    /// member is an int, so ratios here are whole numbers.
    /// </summary>
    public class XLRationTypeItem
    {
        public string name { get; set; } //教学用的用名称
        public int ratio { get; set; } //该牌型对应的出现概率
        public int skip { get; set; } //本地是否跳过的开关
        public int total_ratio { get; set; } //狙神模式开启之后的概率
        public string desc { get; set; } //规则
        /// <summary>
        /// Here type is a List&lt;int&gt;, while XLRatio.type is a Dictionary, so the same member
        /// name has different types at different depths of the tree.
        /// </summary>
        public List<int> type { get; set; } //本地用来分类比例的参数
        public int duobao_ratio { get; set; } //夺宝自增的概率
    }
    
    public class XLRatioItem
    {
        public string name { get; set; }//hu,bomb,origin狙神模式使用的名称
        /// <summary>
        /// The existing comment says keys start at "1". Looking up an absent key through the
        /// Dictionary indexer throws KeyNotFoundException, while TryGetValue returns false instead.
        /// </summary>
        public Dictionary<string, XLRationTypeItem> base_type { get; set; } //基础牌型 1炸弹，2王炸，3同花顺。从键值1开始。主页比例
        /// <summary>
        /// Same value type as base_type, so one routine can walk either dictionary.
        /// </summary>
        public Dictionary<string, XLRationTypeItem> special { get; set; } //特殊牌型环境的额比例
    }

    /// <summary>
    /// Chat and emoji message payload. userId is the one public field, and everything else is an
    /// auto-property.
    /// </summary>
    public class TableChatResult
    {
        public string text { get; set; }
        /// <summary>
        /// A field rather than a property, unlike the rest of this class; C# reads both with the
        /// same syntax.
        /// </summary>
        public int userId;//对话框信息发出人
        public int seatId { get; set; }
        public int voiceIdx { get; set; }
        /// <summary>
        /// A separate seat value from seatId, both plain ints that start at 0.
        /// </summary>
        public int toseat { get; set; }//表情的发出座位位置
        public int kindId { get; set; }
        public string msg { get; set; }

        /// <summary>
        /// Starts false when not set.
        /// </summary>
        public bool ignoreGender { get; set; }
        /// <summary>
        /// 是否是伙伴，伙伴选牌消息写死
        /// </summary>
        public bool isPartner { get; set; }
        /// <summary>
        /// A string, while voiceIdx above is an int; both exist, so a reader has to pick the one
        /// the message filled.
        /// </summary>
        public string voiceId { get; set; }
    }


    /// <summary>
    /// 快速开始-前端
    /// </summary>
    public class QuickStartReadVo
    {
        /// <summary>
        /// Every field in this class has an initializer, so an unfilled instance reads roomId 0,
        /// empty mixId, resMsg, tableType and playMode, isOK false, seatId 0, isInvitational false
        /// and tableId 0.
        /// </summary>
        public int roomId = 0;
        public string mixId = "";
        public int resCode = 0;
        public string resMsg = "";
        /// <summary>
        /// A separate flag from resCode; both start at their zero value (false and 0).
        /// </summary>
        public bool isOK = false;
        public string tableType = "";
        public string playMode = "";
        /// <summary>
        /// The default 0 is also a valid seat in the 0...3 range, so an unfilled instance looks
        /// like seat 0; only -1 marks having no seat.
        /// </summary>
        public int seatId = 0;//-1没有坐位 我的座位号 0...3
        public bool isInvitational = false;//新增字段，解决快速开始显示间谍飞入问题
        /// <summary>
        /// A long, unlike roomId and seatId above.
        /// </summary>
        public long tableId = 0;
    }

    /// <summary>
    /// 快速开始接口返回vo
    /// </summary>
    public class QuickStartResReadVo
    {
        /// <summary>
        /// The @ prefix is needed because params is a C# keyword; the member name is still params.
        /// </summary>
        public UI.RoomParams @params { get; set; }
        public int window { get; set; }
        //新手，初级，中级，高级，大师（准神金豆场，神金豆场）输赢满足此值换桌、准神金豆场没有投壶
        //当输赢分数满足当前场次的投壶上限时则自动投壶
        //炸弹查租之后，使用玩家输家的两倍破产补偿 
        public long partitionChip { get; set; }

        /// <summary>
        /// The same four initialised fields as QuickStartReadVo (roomId, mixId, resCode, resMsg),
        /// but without isOK, seatId or tableId.
        /// </summary>
        public int roomId = 0;
        public string mixId = "";
        public int resCode = 0;
        public string resMsg = "";
    }

    /// <summary>
    /// 玩家
    /// </summary>
    public class RoomCmdResult
    {
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public string mixId = "";
        public int roomId;
        /// <summary>
        /// An int, not a bool, so a reader compares it with numbers rather than testing it as a
        /// flag.
        /// </summary>
        public int enableBaseCardItem;//替金查牌器
        public bool isStreamer;
        public string streamerAvatar;
        public int streamerId;
        /// <summary>
        /// 鹅格接入使用的主播ID，没有这个ID传0
        /// </summary>
        public int anchorId;
        /// <summary>
        /// 是否显示鹅定提示 >0显示
        /// </summary>
        public int isDefending;
        ///当可以四人时隐藏快速开始
        public int maxSeatN;
        /// <summary>
        /// Starts as an empty string, like mixId.
        /// </summary>
        public string action = "";
    }

    /// <summary>
    /// 房间连接错误
    /// </summary>
    public class RoomCmdError
    {
        /// <summary>
        /// An error code as an int, paired with the info text below.
        /// </summary>
        public int code { get; set; }

        /// <summary>
        /// A string that is null until assigned.
        /// </summary>
        public string info { get; set; }
    }

    /// <summary>
    /// 玩家退出服务器
    /// </summary>
    public class TableCmdResult
    {
        /// <summary>
        /// mixId and action start as empty strings, while roomId and errCode start at 0.
        /// </summary>
        public string mixId = "";
        public int roomId;
        public string action = "";
        /// <summary>
        /// A field with default 0, while errMsg just below is a property that starts null.
        /// </summary>
        public int errCode;
        /// <summary>
        /// 栗子随机的根据cardType对应的定制描述 如果找不到就用自己的
        /// </summary>
        public string errMsg { get; set; }
        /// <summary>
        /// The same bcdesc/bcmulti pair as in TableCallShowBaseResult and ShowBaseCardParam, with
        /// matching types, so values can be copied field by field.
        /// </summary>
        public string bcdesc;  //描述
        public int bcmulti; //补偿的羽毛数量

        /// <summary>
        /// A UI type, declared in the UI namespace rather than here.
        /// </summary>
        public UI.ChatBoxData chatBoxData { get; set; }
    }
    /// <summary>
    /// 展示基佬牌的补偿信息
    /// </summary>
    public class ShowBaseCardParam
    {
        /// <summary>
        /// A string field that is null until assigned.
        /// </summary>
        public string bcdesc;  //描述
        public int bcmulti; //补偿的羽毛数量

    }

    /// <summary>
    /// The existing comment lists the reason codes. The default -1 matches none of them, so an
    /// unset reason is never mistaken for a listed one.
    /// </summary>
    public class RoomLeaveCmdResult
    {//离开服务器的coe 1用户离开房间 2充值中 4其他服务器正在维护 5控制 6房间满了 7游戏开始 8当前用户实名认证未通过
        /// <summary>
        /// An auto-property with an initializer, so the -1 default holds even though it is a
        /// property.
        /// </summary>
        public int roomId { get; set; } = -1;
        /// <summary>
        /// A field, unlike roomId, but with the same -1 starting value.
        /// </summary>
        public int reason = -1;
        /// <summary>
        /// No initializer, so it is null until assigned, unlike the mixId fields elsewhere that
        /// start as "".
        /// </summary>
        public string mixId { get; set; }
            //小目标信息
        public PerTargetTaskData smallTarget;
            //引导步骤信息
        public GuideInfo guideInfo;
    }

    /// <summary>
    /// 炸弹补偿
    /// </summary>
    public class TableRunBombChargePackage : BaseNetReadPackage
    {
        /// <summary>
        /// 引爆清明牙补偿
        /// </summary>
        public TableRunBombChargeCmdResult result { get; set; }
    }

    /// <summary>
    /// The bomb-charge payload. bombSeatId names the seat, bombChargeInfo holds the per-entry
    /// figures, and the alms, product, diamond, revive and role-effect members sit alongside in the
    /// same message.
    /// </summary>
    public class TableRunBombChargeCmdResult
    {
        public int roomId { get; set; }
        public long tableId { get; set; }

        /// <summary>
        /// An int count paired with the almsReward list and the almsType code below.
        /// </summary>
        public int almsTimesLeft { get; set; }
        public List<UI.AlmsReward> almsReward { get; set; }
        public int almsType { get; set; }
        public int bombSeatId { get; set; }
        /// <summary>
        /// A table-level bankrupt flag; each BombChargeInfo entry also carries its own bankrupt.
        /// </summary>
        public bool bankrupt { get; set; }
        /// <summary>
        /// Null until assigned; the class does not fix how many entries it holds.
        /// </summary>
        public List<BombChargeInfo> bombChargeInfo { get; set; }
        /// <summary>
        /// A plain int with no unit stated here.
        /// </summary>
        public int optime { get; set; }
        /// <summary>
        /// A bool that starts false.
        /// </summary>
        public bool gameOver { get; set; }
        public UI.ProductInfo productInfo { get; set; }
        public UI.DiamondProduct diamondProduct { get; set; }
        public GoFastReviveInfo reviveBundle { get; set; }
        /// <summary>
        /// A Table type, also used by TableCallDarkCardLiangPaiResult.
        /// </summary>
        public Table.RoleEffects roleEffects { get; set; }

    }

    /// <summary>
    /// Per-entry charge figures, all amounts long so large chip values fit. Following the rule on
    /// trueDelta, a base score of 100 at multiple 8 gives +800 for a win or -800 for a loss.
    /// </summary>
    public class BombChargeInfo
    {
        /// <summary>
        /// A long, like trueDelta and final.
        /// </summary>
        public long bombFee { get; set; }
        /// <summary>
        /// 真实输赢结算 底分*倍数 正数则赢 负数则输
        /// </summary>
        public long trueDelta { get; set; }
        /// <summary>
        /// 补偿前+补偿后的总差额 
        /// </summary>
        public long final { get; set; }
        /// <summary>
        /// The per-entry flag, separate from the table-level bankrupt above.
        /// </summary>
        public bool bankrupt { get; set; }
        /// <summary>
        /// Two separate int armour values, with no relation between them set here.
        /// </summary>
        public int armourCount { get; set; }
        public int userArmour { get; set; }

    }

    /// <summary>
    /// 炸弹补偿结果
    /// </summary>
    public class TableRunBombChargeResultPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Its payload also has a member named result, so the inner int is reached as
        /// package.result.result.
        /// </summary>
        public TableRunBombChargeResultCmdResult result { get; set; }
    }

    /// <summary>
    /// A small result block: the seat that was charged, an int outcome and the current score.
    /// </summary>
    public class TableRunBombChargeResultCmdResult
    {
        public int chargeSeatId { get; set; }
        public int result { get; set; }
        /// <summary>
        /// A long, matching the long chip values in BombChargeInfo.
        /// </summary>
        public long currScore { get; set; }
    }



    /// <summary>
    /// Wraps the scoreboard plugin result declared just below.
    /// </summary>
    public class TableGetScoreboardTablePluginInfoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public TableGetScoreboardTablePluginInfoResult result { get; set; }
    }

    /// <summary>
    /// Carries three independent nested objects; any of them may be absent, since none has an
    /// initializer.
    /// </summary>
    public class TableGetScoreboardTablePluginInfoResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int userId { get; set; }
        /// <summary>
        /// The member names match their type names except scoreAddition, whose type is
        /// TableScoreAddition.
        /// </summary>
        public TablePluginInfo tablePluginInfo { get; set; }
        public TableScoreAddition scoreAddition { get; set; }
        public ScoreUp scoreUp { get; set; }

    }
    /// <summary>
    /// 结算上方的对局视野提升插件参数
    /// </summary>
    public class TablePluginInfo
    {
        /// <summary>
        /// actId is a string, not a number.
        /// </summary>
        public string actId { get; set; }
        public string title { get; set; }
        public string nextRewardImg { get; set; }
        /// <summary>
        /// score and rank are plain ints that start at 0.
        /// </summary>
        public int score { get; set; }
        public int rank { get; set; }
    }
    /// <summary>
    /// 多功能活动结算加成参数
    /// </summary>
    public class TableScoreAddition
    {
        public string scoreAdditionDesc { get; set; }
        /// <summary>
        /// A list that is null until assigned.
        /// </summary>
        public List<ScoreAdditionItem> scoreAdditionItems { get; set; }

    }
    /// <summary>
    /// 多功能活动结算加成参数
    /// </summary>
    public class ScoreAdditionItem
    {
        public string scoreAdditionType { get; set; }
        public string unit { get; set; }
        /// <summary>
        /// A double, the only floating-point member in these payloads, so fractions such as 1.5 are
        /// kept; exact equality tests on it are subject to rounding.
        /// </summary>
        public double rate { get; set; }
        public string itemId { get; set; }
        public string pic { get; set; }
        public int count { get; set; }
        /// <summary>
        /// A bool that starts false.
        /// </summary>
        public bool active { get; set; }

    }

    public class ScoreUp
    {
        /// <summary>
        /// The names must be matched as written, olsScore included.
        /// </summary>
        public int olsScore { get; set; }
        public int scoreDelta { get; set; }
        public int tableCardType { get; set; }
        /// <summary>
        /// A string image or label value.
        /// </summary>
        public string badge { get; set; }

    }

    /// <summary>
    /// Wraps the achievement task list declared below.
    /// </summary>
    public class TableGetAchievePackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public TableGetAchieveResult result { get; set; }
    }

    public class TableGetAchieveResult
    {
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<TableGetAchieveTask> tasks { get; set; }
    }

    public class TableGetAchieveTask
    {
        public string taskName { get; set; }
        public int superTaskId { get; set; }
        public int taskConf { get; set; }
        /// <summary>
        /// Each task carries its own CommonReward list.
        /// </summary>
        public List<CommonReward> reward { get; set; }
    }

    /// <summary>
    /// 开始身份亮明
    /// </summary>
    public class TableBrightIdentityStartResult : BaseNetReadPackage
    {
        /// <summary>
        /// Despite the Result suffix, this class is a package: it derives from BaseNetReadPackage
        /// and carries its payload in result.
        /// </summary>
        public Table.TableBrightIdentityStart result { get; set; }
    }

    /// <summary>
    /// 广播用户身份确立
    /// </summary>
    public class TableBrightIdentityUserPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableBrightIdentityUser result { get; set; }
    }

    /// <summary>
    /// 广播身份亮明结束
    /// </summary>
    public class TableBrightIdentityEndPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableBrightIdentityEnd result { get; set; }
    }

    /// <summary>
    /// 开始挑选卡牌
    /// </summary>
    public class TableSelectCardsStartPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableSelectCardsStart result { get; set; }
    }

    /// <summary>
    /// 广播挑选卡牌完成
    /// </summary>
    public class TableSelectCardsUserPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableSelectCardsUser result { get; set; }
    }

    /// <summary>
    /// 挑选卡牌结束
    /// </summary>
    public class TableSelectCardsEndPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableSelectCardsEnd result { get; set; }
    }

    /// <summary>
    /// 开始扔牌
    /// </summary>
    public class TableDiscardCardsStartPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableDiscardCardsStart result { get; set; }
    }

    /// <summary>
    /// 广播谁已经扔牌
    /// </summary>
    public class TableDiscardCardsUserPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableDiscardCardsUser result { get; set; }
    }

    /// <summary>
    /// 扔牌阶段结束
    /// </summary>
    public class TableDiscardCardsEndPackage : BaseNetReadPackage
    {
        /// <summary>
        /// 通知
        /// </summary>
        public Table.TableDiscardCardsEnd result { get; set; }
    }


    /// <summary>
    /// 购买金币通知
    /// </summary>
    public class TableGetScorePackage : BaseNetReadPackage
    {
        /// <summary>
        /// The payload type is TableBuyCoin, which does not match the package name.
        /// </summary>
        public TableBuyCoin result { get; set; }
    }

    public class TableBuyCoin
    {
        /// <summary>
        /// A long, so chip totals above int.MaxValue fit.
        /// </summary>
        public long finalChip { get; set; }

        /// <summary>
        /// paySeatIndex and payUserId are both ints.
        /// </summary>
        public int paySeatIndex { get; set; }

        public int payUserId { get; set; }
    }

    /// <summary>
    /// 收到夺宝信息
    /// </summary>
    public class TableCallDuoBaoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Wraps XLDuoBaoInfo, declared just below.
        /// </summary>
        public XLDuoBaoInfo result { get; set; }
    }

    public class XLDuoBaoInfo
    {
        public int gameId { get; set; }
        public int roomId { get; set; }
        public long tableId { get; set; }
        /// <summary>
        /// Card values are ints; the list is null until assigned.
        /// </summary>
        public List<int> duobaoCards { get; set; }
        /// <summary>
        /// A string tip that is null until assigned.
        /// </summary>
        public string globalTip { get; set; }
    }

    /// <summary>
    /// 收到镜影变牌信息
    /// </summary>
    public class TableCallMirrorTransPackage : BaseNetReadPackage
    {
        public XLMirrorTransInfo result { get; set; }
    }

    /// <summary>
    /// from, to and cardsAfterTrans are separate List&lt;int&gt; members, and the class does not
    /// tie their lengths together.
    /// </summary>
    public class XLMirrorTransInfo
    {
        public List<int> from { get; set; }
        public List<int> to { get; set; }
        public List<int> cardsAfterTrans { get; set; }
        /// <summary>
        /// Public fields, unlike the auto-properties above, but read with the same syntax.
        /// </summary>
        public List<UI.XLHintCardData> huInfo;//变牌之后玩家去可以炸的牌
        public List<Table.RecommendationInfo> recommendation;//本次变牌导致摸牌伙伴触发直接出牌信息
    }

    /// <summary>
    /// 收到百花选牌信息
    /// </summary>
    public class TableCallHundresFlowerPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Wraps XLHundresFlowerInfo.
        /// </summary>
        public XLHundresFlowerInfo result { get; set; }
    }

    public class XLHundresFlowerInfo
    {
        /// <summary>
        /// roomId is a long here, while it is an int in most other payloads.
        /// </summary>
        public long roomId { get; set; }
        public long tableId { get; set; }
        public List<int> mirrorGroup { get; set; }
        /// <summary>
        /// An int timeout with no unit stated.
        /// </summary>
        public int timeout { get; set; }
    }

    /// <summary>
    /// 收到百花变牌选择信号
    /// </summary>
    public class HundresFlowerChooseNotifyPackage : BaseNetReadPackage
    {
        public HundresFlowerChooseNotifyInfo result { get; set; }
    }

    /// <summary>
    /// Carries only the two identifiers and no choice data.
    /// </summary>
    public class HundresFlowerChooseNotifyInfo
    {
        public long roomId { get; set; }
        public long tableId { get; set; }

    }

    /// <summary>
    /// 收到百花变牌结果信息
    /// </summary>
    public class HundresFlowerResultNotifyPackage : BaseNetReadPackage
    {
        public HundresFlowerResultNotifyInfo result { get; set; }
    }

    /// <summary>
    /// Holds the outcome with long identifiers like the other HundresFlower types.
    /// </summary>
    public class HundresFlowerResultNotifyInfo
    {
        public long roomId { get; set; }
        public long tableId { get; set; }
        /// <summary>
        /// A nested list, so both the outer list and each inner list can be null or empty and need
        /// separate checks.
        /// </summary>
        public List<List<int>> mirrorGroups { get; set; }
        public List<int> mirrorChoices { get; set; }
        /// <summary>
        /// A flat int list, separate from mirrorChoices.
        /// </summary>
        public List<int> existTiles { get; set; }
    }

    /// <summary>
    /// 收到暴走返回牌信息
    /// </summary>
    public class TableCallBurstPackage : BaseNetReadPackage
    {
        /// <summary>
        /// The payload type is declared on Table.
        /// </summary>
        public Table.XLBurstInfo result { get; set; }
    }

    /// <summary>
    /// Has the same to and cardsAfterTrans pair as XLMirrorTransInfo, but a single int tile in
    /// place of a from list.
    /// </summary>
    public class XLCanBurstInfo
    {
        public int tile { get; set; }
        public List<int> to { get; set; }
        public List<int> cardsAfterTrans { get; set; }
    }

    /// <summary>
    /// 收到灵寂主动推荐返回信息
    /// </summary>
    public class TableCallLingjiPackage : BaseNetReadPackage
    {
        /// <summary>
        /// A Table payload, distinct from the Lingji auto and mana packages.
        /// </summary>
        public Table.XLLingjiInfo result { get; set; }
    }

    /// <summary>
    /// 收到灵寂法力更新返回信息
    /// </summary>
    public class TableCallLingjiManaPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Also a Table payload.
        /// </summary>
        public Table.XLLingjiMana result { get; set; }
    }

    /// <summary>
    /// 进入牌桌自动播特效
    /// </summary>
    public class TableAtmosphereConfigPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Wraps the atmosphere config declared below.
        /// </summary>
        public TableAtmosphereConfigResult result { get; set; }
    }
    public class TableAtmosphereConfigResult
    {
        public string action { get; set; }
        public int userId { get; set; }

        public AtomosphereConfig config { get; set; }
    }

    /// <summary>
    /// Decoration ids are an int list, while levelMap maps strings to strings.
    /// </summary>
    public class AtomosphereConfig
    {
        public List<int> abstractDecorations { get; set; }
        /// <summary>
        /// Both keys and values are strings, so numeric levels have to be parsed before any
        /// arithmetic.
        /// </summary>
        public Dictionary<string, string> levelMap { get; set; }

    }

    /// <summary>
    /// 收到分享打牌消息
    /// </summary>
    public class TableShareWndPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Wraps the share-window result declared below.
        /// </summary>
        public TableShareWndResult result { get; set; }
    }

    /// <summary>
    /// Identifies the target table with roomId, a long tableId and tableKindId, plus the sharing
    /// user's id and name.
    /// </summary>
    public class TableShareWndResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int userId { get; set; }
        public int roomId { get; set; }
        public long tableId { get; set; }
        public int fromUserId { get; set; }
        public string fromUserName { get; set; }
        public int tableKindId { get; set; }
        /// <summary>
        /// An int with no unit stated.
        /// </summary>
        public int timeout { get; set; }

    }

    /// <summary>
    /// 收到分享的TA用他的皮肤和kunpai打牌消息
    /// </summary>
    public class UseOtherShareBgPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Wraps UseOtherShareBgResult.
        /// </summary>
        public UseOtherShareBgResult result { get; set; }
    }

    public class UseOtherShareBgResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        /// <summary>
        /// An int here, while QuickStartReadVo.isOK is a bool, so this one is compared with
        /// numbers.
        /// </summary>
        public int isOK { get; set; }
        public int tableKindId { get; set; }
        public int fromUserId { get; set; }
        public string fromUserName { get; set; }
        /// <summary>
        /// A third user id, separate from userId and fromUserId.
        /// </summary>
        public int tryUserId { get; set; }
    }

    /// <summary>
    /// 不同层级，入场表现
    /// </summary>
    public class EnterTableEffectPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Wraps EnterTableEffectResult.
        /// </summary>
        public EnterTableEffectResult result { get; set; }
    }
    public class EnterTableEffectResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int kindId { get; set; }
        /// <summary>
        /// A list of strings that is null until assigned.
        /// </summary>
        public List<string> names { get; set; }
    }

    /// <summary>
    /// Wraps TableCallCardsRateResult.
    /// </summary>
    public class TableCallCardsRatePackage : BaseNetReadPackage
    {
        public TableCallCardsRateResult result { get; set; }
    }

    /// <summary>
    /// This payload itself also derives from BaseNetReadPackage, so it carries that base's members
    /// next to its own.
    /// </summary>
    public class TableCallCardsRateResult : BaseNetReadPackage
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        /// <summary>
        /// Two string-to-int maps; numeric keys are stored as text.
        /// </summary>
        public Dictionary<string, int> cardRate { get; set; }
        public Dictionary<string, int> cardTypeRate { get; set; }

    }

    /// <summary>
    /// Wraps the round-start payload.
    /// </summary>
    public class TableCallRoundStartPackage : BaseNetReadPackage
    {
        public TableCallRoundStartResult result { get; set; }
    }

    /// <summary>
    /// Also derives from BaseNetReadPackage, like the other dark-card results below.
    /// </summary>
    public class TableCallRoundStartResult : BaseNetReadPackage
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        /// <summary>
        /// round and totalRound are independent ints, and nothing here checks that round stays
        /// within totalRound.
        /// </summary>
        public int round { get; set; }
        public int totalRound { get; set; }
        public int baseScoreRate { get; set; } // 底分倍数
        /// <summary>
        /// A long, while baseScoreRate is an int.
        /// </summary>
        public long roommulti { get; set; } // 房间倍数
        /// <summary>
        /// Exactly four named seat members instead of a list; there is no indexer, so choosing a
        /// seat by number needs an explicit switch.
        /// </summary>
        public DarkCardSeatInfo seat1 { get; set; }
        public DarkCardSeatInfo seat2 { get; set; }
        public DarkCardSeatInfo seat3 { get; set; }
        public DarkCardSeatInfo seat4 { get; set; }
        /// <summary>
        /// An int count, as the existing comment notes.
        /// </summary>
        public int mingPaiCount { get; set; } // 明牌剩余数量
        /// <summary>
        /// A list that is null until assigned.
        /// </summary>
        public List<int> healthPoints { get; set; }
    }

    /// <summary>
    /// Per-seat block shared by the four seat members. bankrupt is an int here rather than a bool.
    /// </summary>
    public class DarkCardSeatInfo
    {
        public int bankrupt { get; set; } // 0
        public long chip { get; set; } // 0
        /// <summary>
        /// Both card lists are List&lt;int&gt; and null until assigned.
        /// </summary>
        public List<int> lastRoundCards { get; set; } // 上一局的扣牌
        public List<int> fillCards { get; set; } // 补充的牌
    }

    /// <summary>
    /// Wraps the dark-card start payload.
    /// </summary>
    public class TableCallDarkCardStartOutCardPackage : BaseNetReadPackage
    {
        public TableCallDarkCardStartOutCardResult result { get; set; }
    }

    public class TableCallDarkCardStartOutCardResult : BaseNetReadPackage
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        /// <summary>
        /// An int with no unit stated.
        /// </summary>
        public int optime { get; set; }
    }

    /// <summary>
    /// Wraps the dark-card play payload.
    /// </summary>
    public class TableCallDarkCardChuPaiPackage : BaseNetReadPackage
    {
        public TableCallDarkCardChuPaiResult result { get; set; }
    }

    public class TableCallDarkCardChuPaiResult : BaseNetReadPackage
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        public int seatId { get; set; }
        /// <summary>
        /// outCards and handCards are separate lists, and the class does not relate their sizes.
        /// </summary>
        public List<int> outCards { get; set; }
        public List<int> handCards { get; set; }
        /// <summary>
        /// A bool that starts false, so a message that omits it reads as not last.
        /// </summary>
        public bool isLast { get; set; } // 我的暗牌是否出完 需要客户端清除dark_card_star动效

    }

    /// <summary>
    /// Wraps the card-reveal payload.
    /// </summary>
    public class TableCallDarkCardLiangPaiPackage : BaseNetReadPackage
    {
        public TableCallDarkCardLiangPaiResult result { get; set; }
    }

    public class TableCallDarkCardLiangPaiResult : BaseNetReadPackage
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        /// <summary>
        /// The list of seat ids sits next to four fixed seat members; nothing here ties the ids to
        /// seat1..seat4.
        /// </summary>
        public List<int> showSeatIds { get; set; }
        public LiangPaiInfo seat1 { get; set; }
        public LiangPaiInfo seat2 { get; set; }
        public LiangPaiInfo seat3 { get; set; }
        public LiangPaiInfo seat4 { get; set; }
        /// <summary>
        /// The same Table.RoleEffects type used by the bomb-charge result.
        /// </summary>
        public Table.RoleEffects roleEffects { get; set; }
    }

    /// <summary>
    /// The per-seat reveal block, with two card lists that are null until assigned.
    /// </summary>
    public class LiangPaiInfo
    {
        public List<int> handCards { get; set; }
        /// <summary>
        /// outCards is a List&lt;int&gt; like handCards above.
        /// </summary>
        public List<int> outCards { get; set; }
    }
}
