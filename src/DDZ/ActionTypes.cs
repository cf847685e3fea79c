/*
 * Declares request parameter classes, each deriving from BaseSendActionVo and adding only the
 * auto-properties its request carries, so no class here holds logic, validation or state shared
 * between instances. A caller creates one instance, fills the properties that request needs and
 * passes it on; the classes impose no call order and check no values. An unset int stays 0 and an
 * unset string, list, array or dictionary stays null, so a reader cannot tell those apart from an
 * explicit 0 or null. FtcreateConf and ACTCDKEYExchangeCode do not derive from the base; in this
 * file they appear only as property values. DDZCanjuMatchVo is also the base of two other request
 * types, which inherit its tableId and roomId.
 */
using System.Collections.Generic;

namespace DDZ{


/// <summary>
/// Carries only the map type; the string is stored as given, with no check against any known set of
/// map types, and stays null if never assigned.
/// </summary>
public class DFWMapInfoActionVo : BaseSendActionVo
{
    public string mapType { set; get; }
}



/// <summary>
/// round is an int, so leaving it unset yields 0, which a reader cannot tell from a deliberate 0;
/// assign it explicitly whenever 0 has a meaning.
/// </summary>
public class DFWTaskInfoActionVo : BaseSendActionVo
{
    /// <summary>
    /// 地图类型
    /// </summary>
    public string mapType { set; get; }
    
    /// <summary>
    /// 任务类型
    /// </summary>
    public int round { set; get; }
}



/// <summary>
/// Has the same single mapType member as DFWMapInfoActionVo but is a separate type, so one cannot
/// stand in for the other where a specific type is expected.
/// </summary>
public class DFWTTaskRewardAllActionVo : BaseSendActionVo
{
    /// <summary>
    /// 地图类型
    /// </summary>
    public string mapType { set; get; }
    
}

public class DFWTSmallTargetActionVo : BaseSendActionVo
{
    /// <summary>
    /// Holds two independent identifiers, a numeric roomId and a text mixId; nothing requires
    /// either one, so a caller that sets only one leaves the other at 0 or null.
    /// </summary>
    public int roomId { set; get; }
    public string mixId { set; get; }
}

/// <summary>
/// diceType and dicePoint are independent; dicePoint accepts any int, including 0 and negatives,
/// because no range is enforced here.
/// </summary>
public class DFWUseDiceActionVo : BaseSendActionVo
{
    /// <summary>
    /// 地图类型
    /// </summary>
    public string mapType { set; get; }
    
    /// <summary>
    /// 骰子类型
    /// </summary>
    public string diceType { set; get; }
    
    /// <summary>
    /// 骰子点数
    /// </summary>
    public int dicePoint { set; get; }
}


/// <summary>
/// Like DFWUseTurnTableActionVo below, this type carries only mapType, and the two requests differ
/// from each other only by type.
/// </summary>
public class DFWDiceProductActionVo : BaseSendActionVo
{
    public string mapType { set; get; }
}


public class DFWUseTurnTableActionVo : BaseSendActionVo
{
    public string mapType { set; get; }
}


public class DecorationBuyProductActionVo : BaseSendActionVo
{
    /// <summary>
    /// productId is kept as a string, so identifiers with leading zeros or letters survive
    /// unchanged.
    /// </summary>
    public string productId { set; get; }
}

/// <summary>
/// 一键应用装饰品
/// </summary>
public class DecorationSpecWearActionVo : BaseSendActionVo
{
    /// <summary>
    /// 标签索引
    /// </summary>
    public int tabId { set; get; }
}

/// <summary>
/// 已读装饰品新标记
/// </summary>
public class DecorationViewNewActionVo : BaseSendActionVo
{
    /// <summary>
    /// 标签索引
    /// </summary>
    public int tabId { set; get; }
    /// <summary>
    /// 种类Id
    /// </summary>
    public int kindId { set; get; }
}

/// <summary>
/// 获取标签页列表
/// </summary>
public class DecorationTabVo : BaseSendActionVo
{
    /// <summary>
    /// 标签索引
    /// </summary>
    public int tabId { set; get; }
}

/// <summary>
/// 佩戴单个装饰品
/// </summary>
public class DecorationWearItemActionVo : BaseSendActionVo
{
    /// <summary>
    /// itemId is a long while kindId and roomId are ints: an int can be stored into itemId
    /// implicitly, but a long going into kindId or roomId needs an explicit cast.
    /// </summary>
    public long itemId { set; get; }
    public int kindId { set; get; }
    public int roomId { set; get; }
}

/// <summary>
/// 佩戴所有装饰品
/// </summary>
public class DecorationWearItemsActionVo : BaseSendActionVo
{
    /// <summary>
    /// itemIds and kindIds are separate arrays; nothing here ties their lengths or order together,
    /// so any pairing by index is up to the caller, and either one may be null or empty.
    /// </summary>
    public long[] itemIds { set; get; }
    public int[] kindIds { set; get; }
    public int roomId { set; get; }
}
/// <summary>
/// Adds no members, so an instance differs from a plain BaseSendActionVo only by its type;
/// DDZArenaVo below is built the same way.
/// </summary>
public class DDZArenaOBVo : BaseSendActionVo
{ }

public class DDZArenaWaitVo : BaseSendActionVo
{
    public int userId { set; get; }
}

public class DDZArenaVo : BaseSendActionVo
{
    
}


public class DDZArenaLobbyVo : BaseSendActionVo
{
    /// <summary>
    /// tableId is a long and roomId an int, the same pairing DDZCanjuMatchVo uses.
    /// </summary>
    public long tableId { set; get; }
    public int roomId { set; get; }
}



public class DDZArenaLobbyDetailVo : BaseSendActionVo
{
    public int roomId { set; get; }
}

public class DDZArenaRevivalVo : BaseSendActionVo
{
    public int roomId { set; get; }
    /// <summary>
    /// isOk is an int, not a bool, so values other than 0 and 1 can be set; DDZArenaChargeVo below
    /// has the same two members with the same range.
    /// </summary>
    public int isOk { set; get; }
}


public class DDZArenaChargeVo : BaseSendActionVo
{
    public int roomId { set; get; }
    public int isOk { set; get; }
}

public class DDZArenaSaveVo : BaseSendActionVo
{
    public int roomId { set; get; }
    /// <summary>
    /// Both ids are ints and both default to 0 when unset.
    /// </summary>
    public int userId  { set; get; }
}

public class DDZArenaOBSignInVo : BaseSendActionVo
{
    public int roomId{ set; get; }
    /// <summary>
    /// matchType accepts any int; no set of valid modes is enforced.
    /// </summary>
    public int matchType{ set; get; }
}


public class DDZArenaOBUnSignInVo : BaseSendActionVo
{ 
    /// <summary>
    /// Carries only the roomId, with no matchType, unlike the sign-in request above.
    /// </summary>
    public int roomId{ set; get; }
}

public class DDZCanjuGameStartVo : BaseSendActionVo
{
    public int levelId { set; get; }
}

public class DDZCanjuJiesuanVo : BaseSendActionVo
{
    public int levelId { set; get; }
    /// <summary>
    /// status and time are plain ints with no range or unit fixed by this code; DDZCanjuOutCardVo
    /// stores time as a long instead.
    /// </summary>
    public int status { set; get; }
    public int time { set; get; }
}

public class DDZCanjuLevelStartVo : BaseSendActionVo
{
    public int levelId { set; get; }
}

/// <summary>
/// Inherits tableId and roomId from DDZCanjuMatchVo, so an instance carries three values, and code
/// typed as DDZCanjuMatchVo can hold it; the base being declared later in the file does not matter
/// in C#.
/// </summary>
public class DDZCanjuMatchEnterTableVo : DDZCanjuMatchVo
{
    public string cardId { set; get; }
    
}

public class DDZCanjuMatchTableWatchVo : DDZCanjuMatchVo
{
    /// <summary>
    /// watch is an int with no enforced range; unset it reads 0.
    /// </summary>
    public int watch { set; get; }
    
}



/// <summary>
/// Base of DDZCanjuMatchEnterTableVo and DDZCanjuMatchTableWatchVo; adding or renaming a property
/// here changes both derived requests.
/// </summary>
public class DDZCanjuMatchVo : BaseSendActionVo
{
    public long tableId { set; get; }
    public int roomId { set; get; }
}

public class DDZCanjuMatchTableCardVo : BaseSendActionVo
{
    public int roomId { set; get; }
    public long tableId { set; get; }
    /// <summary>
    /// cards is null until a list is assigned; an empty list and a null list are different values
    /// for any reader.
    /// </summary>
    public List<int> cards { set; get; }
}

public class DDZCanjuOutCardVo : BaseSendActionVo
{
    public int userId { set; get; }
    /// <summary>
    /// tableId is an int here while DDZCanjuMatchVo uses long; copying from there needs an explicit
    /// cast, which in an unchecked context keeps only the low 32 bits, so 4294967297 becomes 1.
    /// </summary>
    public int tableId { set; get; }
    public int levelId { set; get; }
    public long time { set; get; }
    public List<int> cards { set; get; }
}



/// <summary>
/// 斗地主开窗活动
/// </summary>
public class DDZPushWindowActionVo : BaseSendActionVo
{
    /// <summary>
    /// playMode is free text; any string is accepted.
    /// </summary>
    public string playMode { set; get; }
}

public class DizhUserFeedbackActionVo : BaseSendActionVo
{
    /// <summary>
    /// content is stored as given, with no length limit or trimming applied here.
    /// </summary>
    public string content { set; get; }
}

public class DizhuAchievementVo : BaseSendActionVo
{
    /// <summary>
    /// The empty public constructor behaves like the implicit parameterless one, so an instance
    /// carries only base members.
    /// </summary>
    public DizhuAchievementVo()
    {
    }
}

public class DizhuAchTaskReceiveVo : BaseSendActionVo
{
    /// <summary>
    /// Claims one task by the pair superTaskId and taskId; DizhuAchTaskReceiveAllVo below carries
    /// only superTaskId.
    /// </summary>
    public int superTaskId { get; set; }
    public int taskId { get; set; }
}

public class DizhuAchTaskReceiveAllVo : BaseSendActionVo
{
    public int superTaskId { get; set; }
}

public class DizhuAchTreasureReceiveVo : BaseSendActionVo
{
    /// <summary>
    /// treasureId is a single int with no range check.
    /// </summary>
    public int treasureId { get; set; }
}

public class DizhuApplyActionVo : BaseSendActionVo
{
    public int targetUserId { set; get; }
    /// <summary>
    /// type has no listed values and no range enforced; tab's values appear only in the comment.
    /// </summary>
    public int type{ set; get; }
    //1,2,3
    public int tab{set;get;}
}



public class DizhuAvatarIncrSkillLevelVo : BaseSendActionVo{
    /// <summary>
    /// Both ids are ints; skillId names the skill within the avatar given by avatarId.
    /// </summary>
    public int avatarId {set;get;}
    public int skillId {set;get;}
}


public class DizhuAvatarSkinBuyVo : BaseSendActionVo
{
    /// <summary>
    /// Same avatarId and skinId shape as DizhuAvatarSkinUseVo; the two requests differ only by
    /// type.
    /// </summary>
    public int avatarId { set; get; }
    public int skinId { set; get; }
}


public class DizhuAvatarSkinUseVo : BaseSendActionVo
{
    public int avatarId { set; get; }
    public int skinId { set; get; }
}

public class DizhuSendCodeVo : BaseSendActionVo
{
    /// <summary>
    /// mobile is a string, so leading zeros and a plus sign are preserved, which an int or long
    /// would lose.
    /// </summary>
    public string mobile { set; get; }
}

public class DizhuBindVo : BaseSendActionVo
{
    public string mobile { set; get; }
    /// <summary>
    /// code is also kept as text, so a code such as 0123 keeps its leading zero.
    /// </summary>
    public string code { set; get; }
}


public class DizhuBuycardmarkerActionVo : BaseSendActionVo
{ 
    /// <summary>
    /// Same single productId shape as DecorationBuyProductActionVo.
    /// </summary>
    public string productId { set; get; }
}

public class DizhuCanjuEnterTableVo : BaseSendActionVo
{
    /// <summary>
    /// roundNum is an int with no range; DizhuCanjuGameStartVo below carries the same single
    /// member.
    /// </summary>
    public int roundNum { set; get; }
}

public class DizhuCanjuGameStartVo : BaseSendActionVo
{
    public int roundNum { set; get; }
}




public class DizhuCanjuEditorVo : BaseSendActionVo
{
    public int levelId { set; get; }
    /// <summary>
    /// landlordHand and farmerHand are separate lists; nothing here checks their sizes or whether
    /// they share values, and each is null until assigned.
    /// </summary>
    public List<int> landlordHand { set; get; }
    public List<int> farmerHand { set; get; }
}


public class DizhuCanjuEditorLevelVo : BaseSendActionVo
{
    /// <summary>
    /// Carries only levelId, without the hands of DizhuCanjuEditorVo.
    /// </summary>
    public int levelId { set; get; }
}



public class DizhuCanjuLevelsInfoVo : BaseSendActionVo
{
    /// <summary>
    /// Empty constructor; the request carries only base members.
    /// </summary>
    public DizhuCanjuLevelsInfoVo()
    {
    }
}

public class DizhuCarnivalSignInClaimVo : BaseSendActionVo
{
    /// <summary>
    /// 任务类型[SIGNIN, CHALLENGE, OTHER]
    /// </summary>
    public string taskType { set; get; }
    
    /// <summary>
    /// 签到任务tag值
    /// </summary>
    public string taskId { set; get; }
    
    /// <summary>
    /// taskType and taskId are both strings, so the listed task types are not enforced and any text
    /// is accepted; the constructor adds nothing.
    /// </summary>
    public DizhuCarnivalSignInClaimVo()
    {
    }
}

public class DizhuCarnivalChallengeClaimVo : BaseSendActionVo
{
    /// <summary>
    /// 任务类型[SIGNIN, CHALLENGE, OTHER]
    /// </summary>
    public string taskType { set; get; }
    
    /// <summary>
    /// 任务索引
    /// </summary>
    public string taskId { set; get; }

    /// <summary>
    /// Same two members as DizhuCarnivalSignInClaimVo, kept as a separate type.
    /// </summary>
    public DizhuCarnivalChallengeClaimVo()
    {
    }
}

public class DizhuCarnivalDailyBoxOpenVo : BaseSendActionVo
{
    /// <summary>
    /// 开箱数量
    /// </summary>
    public int openCount { set; get; }

    /// <summary>
    /// openCount has no lower bound, so 0 or a negative count can be set.
    /// </summary>
    public DizhuCarnivalDailyBoxOpenVo()
    {
    }
}

public class DizhuCarnivalExchangeRewardVo : BaseSendActionVo
{
    /// <summary>
    /// exchangeId is a string here, while Festival618ExchangeVo uses an int for the same-named
    /// member.
    /// </summary>
    public string exchangeId { set; get; }

    public DizhuCarnivalExchangeRewardVo()
    {
    }
}

public class DizhuChargerebategainrewardActionVo : BaseSendActionVo
{
    /// <summary>
    /// taskKindId is an int, as in DizhuNewbiePhoneBillGainRewardVo.
    /// </summary>
    public int taskKindId { set; get; }
}

public class DizhuChargerebatelistActionVo : BaseSendActionVo
{
    public string productId { set; get; }
}

public class DizhuExchangecardmarkerActionVo : BaseSendActionVo
{
    /// <summary>
    /// 兑换的id
    /// </summary>
    public string exchangeId { set; get; }
    
    /// <summary>
    /// 兑换数量
    /// </summary>
    public int exchangeCount { set; get; }
    
    
    /// <summary>
    /// exchangeParams is null until assigned; as a Dictionary, each key appears once, so calling
    /// Add with an existing key throws, while assigning through the indexer overwrites.
    /// </summary>
    public Dictionary<string, int> exchangeParams { set; get; }
}


//618活动相关协议
/// <summary>
/// 618 活动信息
/// </summary>
public class Festival618InfoVo : BaseSendActionVo
{
    /// <summary>
    /// Empty constructor; the request has no members of its own, like Festival618FreeChatRecVo
    /// below.
    /// </summary>
    public Festival618InfoVo()
    {
    }
}

/// <summary>
/// 618 活动信息
/// </summary>
public class Festival618FreeChatRecVo : BaseSendActionVo
{
    public Festival618FreeChatRecVo()
    {
    }
}

/// <summary>
/// 618 活动任务领取
/// </summary>
public class Festival618TaskRecVo : BaseSendActionVo
{
    /// <summary>
    /// taskId is an int with no range check.
    /// </summary>
    public int taskId { set; get; }

    public Festival618TaskRecVo()
    {
    }
}

/// <summary>
/// 618 兑换
/// </summary>
public class Festival618ExchangeVo : BaseSendActionVo
{
    /// <summary>
    /// exchangeId is an int here, unlike the string id of the carnival exchange request.
    /// </summary>
    public int exchangeId { set; get; }

    public Festival618ExchangeVo()
    {
    }
}

/// <summary>
/// 618 兑换推送
/// </summary>
public class Festival618ExchangeNoticeVo : BaseSendActionVo
{
    public int exchangeId { set; get; }
    /// <summary>
    /// notice is an int alongside exchangeId; any value is accepted.
    /// </summary>
    public int notice { set; get; }

    public Festival618ExchangeNoticeVo()
    {
    }
}

/// <summary>
/// 618 宝箱领取
/// </summary>
public class Festival618TreasureRecVo : BaseSendActionVo
{
    /// <summary>
    /// treasureId is an int; the constructor adds nothing.
    /// </summary>
    public int treasureId { set; get; }

    public Festival618TreasureRecVo()
    {
    }
}






public class DizhuFtcreateActionVo : BaseSendActionVo
{
    public int byVedio { set; get; }
    /// <summary>
    /// conf is null until a FtcreateConf is created and assigned separately; setting its fields
    /// alone does nothing without that assignment.
    /// </summary>
    public FtcreateConf conf { set; get; }
    
}

/// <summary>
/// Does not derive from BaseSendActionVo; it is only a settings holder used as the conf property of
/// DizhuFtcreateActionVo.
/// </summary>
public class FtcreateConf
{
    public int nRound { set; get; }
    /// <summary>
    /// The @ prefix lets the keyword double serve as a property name; nameof and reflection report
    /// it as "double", without the @.
    /// </summary>
    public int @double { set; get; } //0默认 ，1加倍
    public string playMode { set; get; }
    public int goodCard { set; get; } //0开启 1关闭
    public string roomType { set; get; }
    /// <summary>
    /// voice, chat, opTime, grab and pokerMode are plain ints with no ranges enforced, each reading
    /// 0 when unset.
    /// </summary>
    public int voice { set; get; }
    public int chat { set; get; }
    public int opTime { set; get; }
    
    public int grab { set; get; }
    
    public int pokerMode { set; get; }
}





public class DizhuGetAdLotteryInfoActionVo : BaseSendActionVo
{ 
}

/// <summary>
/// 领取激励视频的扭蛋奖励
/// </summary>
public class DizhuGetAdLotteryRewardsActionVo : BaseSendActionVo
{   
}




/// <summary>
/// Carries only roomId.
/// </summary>
public class DizhuGetDoubleWinChipVo : BaseSendActionVo
{
    public int roomId { set; get; }
}



public class DizhuGetScoreboardTablePluginInfo : BaseSendActionVo
{
    /// <summary>
    /// actId is a string and stays null if not set.
    /// </summary>
    public string actId { set; get; }
}

/// <summary>
/// 获取牌桌附加道具列表
/// </summary>
public class DizhuGetTableBuyItemsInfoActionVo : BaseSendActionVo
{
    /// <summary>
    /// 牌桌附加道具类型列表
    /// </summary>
    public List<string> tableBuyItemTypes { set; get; }

    /// <summary>
    /// 是否需要请求价格表（主打牌桌附加道具特惠礼包展示在充值界面的第一项）
    /// </summary>
    public int needProduct { set; get; }
}

/// <summary>
/// No members; it differs from the base only by type.
/// </summary>
public class DizhuGetWinnerDoubleRewardsVo : BaseSendActionVo
{ 
}


/// <summary>
/// chip is a long, so amounts above the int maximum of 2147483647 fit.
/// </summary>
public class DizhuGetbaopeirewardActionVo : BaseSendActionVo
{
    /// <summary>
    /// 赔付金币数量
    /// </summary>
    public long chip { set; get; }
}

/// <summary>
/// The explicit = null initializers give the same starting values as the defaults; urlParams maps
/// string keys to string values, one value per key.
/// </summary>
public class DizhuGetburialshareActionVo : BaseSendActionVo
{
    // 瞎埋的ID
    public string burialId { set; get; } = null;
    // url拼接参数
    public Dictionary<string, string> urlParams { set; get; } = null;
}

/// <summary>
/// rewardId is a string id.
/// </summary>
public class DizhuGetdelayrewardActionVo : BaseSendActionVo
{
    /// <summary>
    /// 奖励id
    /// </summary>
    public string rewardId { set; get; }
}

/// <summary>
/// whereToShare is text and pointId a number; the two are set independently.
/// </summary>
public class DizhuGetsharerewardActionVo : BaseSendActionVo
{
    /// <summary>
    /// share_point
    /// </summary>
    public string whereToShare { set; get; }
    /// <summary>
    /// 自定义分享点id
    /// </summary>
    public int pointId { set; get; }
}

/// <summary>
/// No members; the type alone identifies the request.
/// </summary>
public class DizhuShareSuccessVo : BaseSendActionVo
{
}

/// <summary>
/// toUserId is an int while ftId is a string; tab's values appear only in the comment.
/// </summary>
public class DizhuInviteActionVo : BaseSendActionVo
{
    /// <summary>
    /// 发送方的 userId
    /// </summary>
    public int toUserId { set; get; }
    
    /// <summary>
    /// 好友对战的房间 Id
    /// </summary>
    public string ftId { set; get; }
    
    /// <summary>
    /// 文字描述
    /// </summary>
    public string desc { set; get; }
    
    /// <summary>
    /// 发送小耳朵 类型： 对局房为1  观战房4  牌谱为 5
    /// </summary>
    public int tab { set; get; }
    
    
}

/// <summary>
/// inviteId and ftId are both strings and both stay null unless set.
/// </summary>
public class DizhuInviteAgreeActionVo : BaseSendActionVo
{
    
    /// <summary>
    /// 好友对战的房间 Id
    /// </summary>
    public string inviteId { set; get; }
    
    /// <summary>
    /// 对方房间的 Id
    /// </summary>
    public string ftId { set; get; }
    
}

/// <summary>
/// code carries the values listed in its comment, but any int can be assigned.
/// </summary>
public class DizhuInviteReplyActionVo : BaseSendActionVo
{
    
    /// <summary>
    /// 发送方的 userId
    /// </summary>
    public int toUserId { set; get; }
    
    /// <summary>
    /// 对方的房间 ID
    /// </summary>
    public string ftId { set; get; }
    
    
    /// 自己的房间号
    public string replyFtId { set; get; }
    
    
    /// 接受 0
    ///邀请人不在或者房间不存在	2
    /// 房间内有其他人 , 自己已经入场 3
    ///对方屏蔽 4
    ///对方不存在 5
    public int code { set; get; }
    
    /// <summary>
    /// replyType has no documented values and is not checked here.
    /// </summary>
    public int replyType{ set; get; }
    /// <summary>
    /// 0拒绝 1同意邀请 2 拒绝所有人
    /// </summary>
    public int rejectHim { set; get; }
}

/// <summary>
/// 登陆
/// </summary>
public class DizhuLoginActionVo : BaseSendActionVo
{
    /// <summary>
    /// 授权码
    /// </summary>
    public string authorCode { get; set; }

    /// <summary>
    /// channelFlag is text and width an int; both are independent of authorCode.
    /// </summary>
    public string channelFlag{ get; set; }
    public int width{ get; set; }
}

/// <summary>
/// 领取联赛福利
/// </summary>
public class DizhuNewbiePhoneBillGainRewardVo : BaseSendActionVo
{
    /// <summary>
    /// Single taskKindId, as in DizhuChargerebategainrewardActionVo.
    /// </summary>
    public int taskKindId { set; get; }
}

public class DizhuNewbiePhoneBillInfoVo : BaseSendActionVo
{ 
    /// <summary>
    /// roomId is a long here, while most requests in this file use an int roomId; an int converts
    /// to it implicitly.
    /// </summary>
    public long roomId { set; get; }
    
    public string mixId { set; get; }
    
    /// <summary>
    /// fromHall is an int flag with no range check.
    /// </summary>
    public int fromHall { set; get; }
    
    public string playMode { set; get; }
}


public class DizhuPrivilegeVo : BaseSendActionVo
{ 
    /// <summary>
    /// level is an int; unset it reads 0.
    /// </summary>
    public int level { set; get; }
}

/// <summary>
/// Both members are ints whose listed values are not enforced here.
/// </summary>
public class DizhuSendalmsActionVo : BaseSendActionVo
{
    /// <summary>
    /// 捐献类型 1. 小额捐献 2. 大额捐献
    /// </summary>
    public int typeId { set; get; }
    
    /// <summary>
    /// 房间类型 1,2,3
    /// </summary>
    public int roomTypeId { set; get; }
}

/// <summary>
/// 请求特惠充值信息
/// </summary>
public class DizhuSharkChargeUIInfoActionVo : BaseSendActionVo
{
    /// <summary>
    /// scene is an int with no range.
    /// </summary>
    public int scene { set; get; }
}

public class DizhuShowalmsActionVo : BaseSendActionVo
{
    /// <summary>
    /// Same mixId and roomId pairing as DFWTSmallTargetActionVo, plus playMode.
    /// </summary>
    public string mixId { set; get; }
    public int roomId { set; get; }
    public string playMode { set; get; }   
}


public class DizhuShowcardmarkerActionVo : BaseSendActionVo
{
    /// <summary>
    /// Carries only roomId.
    /// </summary>
    public int roomId { set; get; }
}




public class DizhuSvatarsetCurrAvatarActionVo : BaseSendActionVo
{
    /// <summary>
    /// avatarId alone selects the avatar; no skin is given.
    /// </summary>
    public int avatarId { set; get; }
}

public class DizhuSwitchActionVo : BaseSendActionVo
{
    /// <summary>
    /// The @ prefix lets the keyword switch be used as the property name, which reflection reports
    /// as "switch".
    /// </summary>
    public int @switch { set; get; }
}



public class DizhuTablerewardtaskinfoActionVo : BaseSendActionVo
{
    
    /// <summary>
    /// queryRoomId and mixId are independent and may each be left unset.
    /// </summary>
    public int queryRoomId { set; get; }
    public string mixId { set; get; }
}

public class DizhuTargetUserIdActionVo : BaseSendActionVo
{
    /// <summary>
    /// targetUserId is an int, as in DizhuApplyActionVo.
    /// </summary>
    public int targetUserId { set; get; }
}

public class ADTimesActionVo : BaseSendActionVo
{
    /// <summary>
    /// videoType accepts any int.
    /// </summary>
    public int videoType { set; get; }
}





public class DizhuTeHuiInfoActionVo : BaseSendActionVo
{
    /// <summary>
    /// firstShow is a string, not a bool or int, so its values are free text.
    /// </summary>
    public string firstShow { set; get; }
}

/// <summary>
/// tableUserId is an int; unset it reads 0.
/// </summary>
public class DizhuUserProfileActionVo : BaseSendActionVo
{
    /// <summary>
    /// 目标UserId
    /// </summary>
    public int tableUserId { set; get; }
}

public class DizhuUserSexVo : BaseSendActionVo
{
    /// <summary>
    /// sex is an int with no enforced set of values.
    /// </summary>
    public int sex { set; get; }
}

// 河道挖宝

public class DizhumMneDigging_buyShovelsActionVo : BaseSendActionVo
{
    /// <summary>
    /// count has no lower bound, so 0 or a negative count can be set.
    /// </summary>
    public int count { set; get; }
}

public class DizhumMneDigging_costNodeRewardsActionVo : BaseSendActionVo
{
    /// <summary>
    /// costNodeNo is an int index with no range check.
    /// </summary>
    public int costNodeNo { set; get; }
}

public class DizhumMneDigging_digRewardsActionVo : BaseSendActionVo
{
    /// <summary>
    /// digTimes is an int with no range check.
    /// </summary>
    public int digTimes { set; get; }
}


    /// <summary>
    /// playMode is a string; the values in its comment are not enforced.
    /// </summary>
    public class GameRuleVo : BaseSendActionVo
    {
        /// <summary>
        ///  ft_scoreboard，ft_gold_scoreboard
        /// </summary>
        public string playMode { get; set; }
    }

/// <summary>
/// No members; it differs from the base only by type.
/// </summary>
public class GameRuleViewVo : BaseSendActionVo
{
}

public class GameRuleUpDateVo : BaseSendActionVo
{
    
    /// <summary>
    /// modeId is an int, as in GameTeachingVo.
    /// </summary>
    public int modeId { set; get; }
}

public class GameTeachingVo : BaseSendActionVo
{
    public int modeId { set; get; }
}

public class GameTeachingChoseVo : BaseSendActionVo
{
    public int modeId { set; get; }
    /// <summary>
    /// actionType is paired with modeId; neither is range-checked.
    /// </summary>
    public int actionType { set; get; }
}

/// <summary>
/// playMode is free text here as in GameRuleVo.
/// </summary>
public class GameRuleV4Vo : BaseSendActionVo
{
    
    /// <summary>
    /// fatuan_24_score  ft_scoreboard，ft_gold_scoreboard
    /// </summary>
    public string playMode { get; set; }
}




    
    /// <summary>
    /// 铁粉亲密度兑换奖励操作
    /// </summary>
    public class FanIntimacyReceiveActionVo : BaseSendActionVo
{   
    /// <summary>
    /// rewardIndex is an int with no range check.
    /// </summary>
    public int rewardIndex { set; get; }
}

/// <summary>
/// VIP前置领取奖励操作
/// </summary>
public class FanIntimacyReceivePreTaskActionVo : BaseSendActionVo
{   
    /// <summary>
    /// taskId and subTaskId together identify the task, as in ACTUserBackTaskRewardVo.
    /// </summary>
    public int taskId { set; get; }
    public int subTaskId { set; get; }
}

/// <summary>
/// 2024铁粉亲密度排行榜操作
/// </summary>
public class FanIntimacyRankVo : BaseSendActionVo
{   
    /// <summary>
    /// rankType and page are plain ints; a page of 0 or below is not rejected here.
    /// </summary>
    public int rankType { set; get; }
    public int page { set; get; }
}

/// <summary>
/// 领取任务
/// </summary>
public class FuhaoduobaoTaskVo : BaseSendActionVo
{
    /// <summary>
    /// taskId is an int with no range check.
    /// </summary>
    public int taskId { set; get; }
}

/// <summary>
/// 刷新任务
/// </summary>
public class FuhaoduobaoRefreshTaskVo : BaseSendActionVo
{
    /// <summary>
    /// isFree is an int rather than a bool, so values beyond 0 and 1 are possible.
    /// </summary>
    public int isFree { set; get; }
}

/// <summary>
/// 使用转盘次数
/// </summary>
public class FuhaoduobaoTurntableRewardVo : BaseSendActionVo
{
    /// <summary>
    /// count has no lower bound.
    /// </summary>
    public int count { set; get; }
}

/// <summary>
/// taskId is the only member.
/// </summary>
public class FuhaoduobaoVideoTaskRewardVo : BaseSendActionVo
{
    /// <summary>
    /// 每个任务对应一个id, 对应的观看次数
    /// </summary>
    public int taskId { set; get; }
}

public class FuhaoduobaoTicketRewardVo : BaseSendActionVo
{
    /// <summary>
    /// getRewardIndex is an int with no range check.
    /// </summary>
    public int getRewardIndex { set; get; }
}


public class ACTCDKEYExchangeVo : BaseSendActionVo
{
    public string activityId { set; get; }
    
    /// <summary>
    /// actionParams is null until an ACTCDKEYExchangeCode is assigned; the code and location travel
    /// inside that nested object, not on this type.
    /// </summary>
    public ACTCDKEYExchangeCode actionParams { set; get; }
}

/// <summary>
/// Does not derive from BaseSendActionVo; it is only used as the actionParams value above.
/// </summary>
public class ACTCDKEYExchangeCode
{
    public string exchangeCode { set; get; }
    
    public string location { set; get; }
}

/// <summary>
/// Both ids are strings, so numeric-looking ids keep their exact text.
/// </summary>
public class ActCandyCollectionCandyBright : BaseSendActionVo
{
    // 活动Id
    public string actId { set; get; }
    // 明糖编号
    public string cardId { set; get; }
}

/// <summary>
/// actId and cardClassId are strings and stay null unless set.
/// </summary>
public class ActCandyCollectionRewardExchange : BaseSendActionVo
{

    // 活动Id
    public string actId { set; get; }
    // 类型id
    public string cardClassId { set; get; }
}



//实名认证
/// <summary>
/// 实名认证
/// </summary>
public class ACTCertificationVo : BaseSendActionVo
{
    /// <summary>
    /// Empty constructor; the request carries only base members.
    /// </summary>
    public ACTCertificationVo()
    {
    }
}   




public class ACTFunswelfareReceieveVo :BaseSendActionVo   //17.3
{
    /// <summary>
    /// activityId is a string, as in ACTCdkVo.
    /// </summary>
    public string activityId { set; get; }
}

//渠道分析-推送广告播放情况
/// <summary>
/// 渠道分析
/// </summary>
public class ACTSourceVo : BaseSendActionVo
{
    
    /// <summary>
    /// Empty constructor; no members of its own.
    /// </summary>
    public ACTSourceVo()
    {
    }
}

/// <summary>
/// 用户回归登录奖励
/// </summary>
public class ACTUserBackLoginRewardVo : BaseSendActionVo
{
    /// <summary>
    /// index is an int with no range check.
    /// </summary>
    public int index { set; get; }
}

/// <summary>
/// 用户回归更新奖励
/// </summary>
public class ACTUserBackUpdateRewardVo : BaseSendActionVo
{
    /// <summary>
    /// updateId is a string id.
    /// </summary>
    public string updateId { set; get; }
}

/// <summary>
/// 用户回归签到奖励
/// </summary>
public class ACTUserBackSignInRewardVo : BaseSendActionVo
{
    /// <summary>
    /// day is an int; rewardType's values appear only in its comment and are not enforced.
    /// </summary>
    public int day { set; get; }
    public int rewardType { set; get; } // 0，看广告领取额外奖励；1，直接领取
}

/// <summary>
/// 用户回归任务奖励
/// </summary>
public class ACTUserBackTaskRewardVo : BaseSendActionVo
{
    /// <summary>
    /// taskId and subTaskId together name the task.
    /// </summary>
    public int taskId { set; get; }
    public int subTaskId { set; get; }
}

/// <summary>
/// cuopaiSwitch is an int; any value can be set despite the two listed.
/// </summary>
public class ACTNianPaiSettingVo : BaseSendActionVo
{
    // 主动查牌的开关：0关闭，1是打开
    public int cuopaiSwitch { set; get; }
}


public class ACTNianPaiProductInfoVo : BaseSendActionVo
{
    /// <summary>
    /// roomId is an int here, while ACTNianPaiStartVo and ACTNianPaiEndVo use long; moving a value
    /// from those needs an explicit cast.
    /// </summary>
    public int roomId { set; get; }
}


public class ACTNianPaiStartVo : BaseSendActionVo
{
    /// <summary>
    /// Both ids are longs; the end request below uses the same pair.
    /// </summary>
    public long roomId { set; get; }
    public long tableId { set; get; }
}


public class ACTNianPaiEndVo : BaseSendActionVo
{
    public long roomId { set; get; }
    public long tableId { set; get; }
}

public class ACTNianPaiSettingInfoVo : BaseSendActionVo
{
    /// <summary>
    /// roomId is an int, like ACTNianPaiProductInfoVo.
    /// </summary>
    public int roomId { set; get; }
}




/// <summary>
/// 节日活动3.3 领取视频奖励
/// </summary>
public class ACTWXActIdGetVideoRewardVo : BaseSendActionVo
{
    /// <summary>
    /// 节日活动3.3
    /// </summary>
    public string actId { set; get; }
    
    /// <summary>
    /// 是否高倍观看视频
    /// </summary>
    public int isHighMulti { set; get; }
    
}  
/// <summary>
/// 节日活动3.3  签到宝箱领取
/// </summary>
public class ACTWXActIdGetSigninBoxRewardVo : BaseSendActionVo
{
    /// <summary>
    /// 节日活动3.3
    /// </summary>
    public string actId { set; get; }
    
    /// <summary>
    /// 第几个宝箱
    /// </summary>
    public int rewardIndex { set; get; }
    
}

/// <summary>
/// 挑战赛排行榜
/// </summary>
public class ACTWXActIdDefend_RankVo : BaseSendActionVo
{
    /// <summary>
    /// rankType is an int paired with the string actId.
    /// </summary>
    public string actId { get; set; }
    public int rankType { get; set; }
}
/// <summary>
/// 用户投票
/// </summary>
public class ActivityVotingVo : BaseSendActionVo
{
    /// <summary>
    /// vote is a string, so its content is free text.
    /// </summary>
    public string actId { get; set; }
    
    public string vote { get; set; }
}

// ACTWXActIdScoreboradVo 记分牌总览
public class ACTWXActIdScoreboradVo : BaseSendActionVo
{
    /// <summary>
    /// issueNum and type are strings, so numeric-looking issue numbers keep their exact text.
    /// </summary>
    public string actId { get; set; }
    public string issueNum { get; set; }
    public string type { get; set; }
}


public class ACTWXActIdScoreboradGainRewardVo : BaseSendActionVo
{
    /// <summary>
    /// Same actId and issueNum pair as ACTWXActIdScoreboradVo, without type.
    /// </summary>
    public string actId { get; set; }
    public string issueNum { get; set; }
    // ACTWXActIdScoreboradChangeAdditionItemVo 改变博彩图鉴选择的道具加成信息
}


public class     ACTWXActIdScoreboradChangeAdditionItemVo: BaseSendActionVo
{
    /// <summary>
    /// toItemId is a string id.
    /// </summary>
    public string actId { get; set; }
    public string toItemId { get; set; }
}


/// <summary>
/// 本地数据接口
/// </summary>
public class ACTWXActIdVo : BaseSendActionVo
{
    /// <summary>
    /// 节日活动
    /// </summary>
    public string actId { get; set; }
}

///接口：WeixinhallScenes\ActMgr两个类
///调用cdk兑换
public class ACTCdkVo : BaseSendActionVo
{
    /// <summary>
    /// 节日活动
    /// </summary>
    public string activityId { get; set; }
}

///接口：WeixinhallScenes\ActMgr两个类
///调用福利领取
public class ACTunsWelfarekVo : BaseSendActionVo
{
    /// <summary>
    /// activityId is the only member.
    /// </summary>
    public string activityId { get; set; }
}

/// <summary>
/// 五周年 - 欧洲杯活动
/// </summary>
public class ACTWXGetBuyuRewardsVo : BaseSendActionVo
{
    /// <summary>
    /// 福利Id
    /// </summary>
    public string rewardId { set; get; }
    
    /// <summary>
    /// 是否领取加倍奖励
    /// </summary>
    public int isHigh { set; get; }
    
    /// <summary>
    /// 节日活动
    /// </summary>
    public string actId { get; set; }
}

/// <summary>
/// 五周年，小游戏充值1-6期
/// </summary>
public class ACTWXGetCandyTaskRewardsVo : BaseSendActionVo
{
    /// <summary>
    /// taskId is a string here, unlike the int taskId used by most other requests.
    /// </summary>
    public string taskId { set; get; }
    public string actId { get; set; }
}

/// <summary>
/// 天天小游戏6周年-欧洲杯活动
/// </summary>
public class ACTWXGetDailyGameRewardsVo : BaseSendActionVo
{
    /// <summary>
    /// 牌局次数
    /// </summary>
    public int node { set; get; }
    
    /// <summary>
    /// 节日活动
    /// </summary>
    public string actId { get; set; }
}

/// <summary>
/// 天天小游戏6周年-麻将大会
/// </summary>
public class ACTWXGetMajiangRewardsVo : BaseSendActionVo
{
    /// <summary>
    /// 福利Id
    /// </summary>
    public string rewardId { set; get; }
    
    /// <summary>
    /// 是否领取加倍奖励
    /// </summary>
    public int isHigh { set; get; }
    
    /// <summary>
    /// 节日活动
    /// </summary>
    public string actId { get; set; }
}

/// <summary>
/// 气球射击
/// </summary>
public class BalloonShotVo : BaseSendActionVo
{
    /// <summary>
    /// Unlike the other members in this file, multi is a public field, not a property, so code that
    /// reads only properties through reflection will not list it.
    /// </summary>
    public int multi;
}




/// <summary>
/// Both members are ints; the ranges in their comments are not enforced, so any pairing of type and
/// index can be set.
/// </summary>
public class CheckInRewardVo : BaseSendActionVo
{
    
    /// <summary>
    /// 签到类型
    /// 1-每日签到，2-连续签到，3-VIP签到
    /// </summary>
    public int signInType { set; get; }
    
    /// <summary>
    /// 签到子索引
    /// 1-10/1-7/1-3
    /// </summary>
    public int signInIndex { set; get; }
}  
/// <summary>
/// 邮件：通过id查询某封邮件
/// </summary>
public class EmailMsgidVo : BaseSendActionVo
{
    /// <summary>
    /// msgid is an int id.
    /// </summary>
    public int msgid { get; set; }
}
    
/// <summary>
/// 邮件：领取邮件附件
/// </summary>
public class EmailReceiveVo : BaseSendActionVo
{
    /// <summary>
    /// msgid is an int while typeid is a string.
    /// </summary>
    public int msgid { get; set; }
    public string typeid { get; set; }
}

/// <summary>
/// 热点活动EG游戏 - 欧洲杯活动数据
/// </summary>
public class FootballActivityVo : BaseSendActionVo
{
    /// <summary>
    /// Empty constructor; no members of its own.
    /// </summary>
    public FootballActivityVo()
    {
    }
}

/// <summary>
/// 热点活动EG游戏 - 欧洲杯：谁是冠军 - 支持
/// </summary>
public class FootballSupportVo : BaseSendActionVo
{
    /// <summary>
    /// supportType and supportCount are ints and matchId is text; supportCount has no lower bound.
    /// </summary>
    public int supportType { set; get; }
    public int supportCount { set; get; }
    public string matchId { set; get; }

    public FootballSupportVo() {}
}

/// <summary>
/// 热点活动EG游戏 - 欧洲杯：领取奖励
/// </summary>
public class FootballGetItemVo : BaseSendActionVo
{
    /// <summary>
    /// rewardIndex is an int with no range check.
    /// </summary>
    public int rewardIndex { set; get; }

    public FootballGetItemVo() {}
}

/// <summary>
/// 大厅位置信息请求
/// </summary>
public class GameUpdateuserlocationVo : BaseSendActionVo
{
    /// <summary>
    /// latitude and longitude are doubles with no range check; left unset, both read 0, which is a
    /// valid coordinate.
    /// </summary>
    public double latitude { set; get; }
		
    public double longitude { set; get; }	
}

/// <summary>
/// 请求登录大厅的信息
/// </summary>
public class HallInfoActionVo : BaseSendActionVo
{
    /// <summary>
    /// 自己的userId
    /// </summary>
    public int tableUserId { set; get; }
    
    /// <summary>
    /// 0,1
    /// </summary>
    public int isEnterHall { set; get; }
}

/// <summary>
/// 请求大厅的小图标信息
/// </summary>
public class HallIconActionVo : BaseSendActionVo
{
    /// <summary>
    /// 自己所在区域
    /// </summary>
    public string area { set; get; }
}



/// <summary>
/// 增加大厅交互
/// </summary>
public class LobbyPartnerInterActionVo : BaseSendActionVo
{
    /// <summary>
    /// partnerId is a string id.
    /// </summary>
    public string partnerId { set; get; }
}

/// <summary>
/// 请求解锁大厅的小图标信息
/// </summary>
public class HallIconActionLockVo : BaseSendActionVo
{
    /// <summary>
    /// 要解锁的小图标
    /// </summary>
    public string icon { set; get; }
}

/// <summary>
/// 请求查询红点状态的信息
/// </summary>
public class HallQueryRedPointStateActionVo : BaseSendActionVo
{
    /// <summary>
    /// 红点的key
    /// </summary>
    public List<string> redPoints { set; get; }
}

/// <summary>
/// Empty constructor; the type adds no members.
/// </summary>
public class IntegrationInfoVo : BaseSendActionVo
{
    public IntegrationInfoVo()
    {
    }
}

public class NewerSigninInfoRewardVo : BaseSendActionVo
{
    /// <summary>
    /// watchAd is an int rather than a bool.
    /// </summary>
    public int watchAd { get; set; }
}
/// <summary>
/// 签到
/// </summary>
public class NewerSigninInfoVo : BaseSendActionVo
{
    /// <summary>
    /// isPopWin is an int rather than a bool; unset it reads 0.
    /// </summary>
    public int isPopWin { get; set; }
}
}
