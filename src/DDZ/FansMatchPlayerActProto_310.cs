/*
 * Defines the message shapes for the fan match feature. Classes deriving from BaseSendActionVo are
 * request bodies, and each class deriving from BaseNetReadPackage wraps one result object in its
 * result property. Some results carry errCode and errMsg beside their data. The prepare, start,
 * revive start, waiting, end and table show results carry no error fields and hold room, play
 * mode, anchor and table fields instead. FansMatchInfo310 is shared by the list, create and update
 * results, and FansMatchHistoryItem310 by both history results; every member is a plain get/set
 * property with no logic.
 */
using Spine;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// The title is the only field sent. FansMatchNameCheck310 holds nothing but errCode and
    /// errMsg, so the whole outcome of the check lies in those two values.
    /// </summary>
    public class FansMatchNameCheckVo310 : BaseSendActionVo
    {
        public string title { get; set; }
    }

    public class FansMatchNameCheckPackage310 : BaseNetReadPackage
    {
        public FansMatchNameCheck310 result { get; set; }
    }

    public class FansMatchNameCheck310
    {
        public int errCode { get; set; }
        public string errMsg { get; set; }
    }
    public class FansMatchSettingsPackage310 : BaseNetReadPackage
    {
        public FansMatchSettings310 result { get; set; }
    }

    /// <summary>
    /// settings lists the choices on offer, while lastSetting holds one set of single values whose
    /// field names match FansMatchCreateVo310.
    /// </summary>
    public class FansMatchSettings310
    {
        public int errCode { get; set; }
        public string errMsg { get; set; }
        public long timestamp { get; set; }
        public List<FansMatchSettingItem310> settings { get; set; }//赛事配置
        public FansMatchSettingInfo310 lastSetting { get; set; }//上次开赛的配置参数
    }

    /// <summary>
    /// Each list shares its stem with a single-valued field in FansMatchSettingInfo310 and
    /// FansMatchCreateVo310, such as poolChips with poolChip and startMinutes with startMinute;
    /// playMode ties the lists to one mode.
    /// </summary>
    public class FansMatchSettingItem310
    {
        public List<int> matchMinutes { get; set; }
        public List<int> matchModes { get; set; }
        public string playMode { get; set; }
        public List<long> poolChips { get; set; }
        public List<int> startModes { get; set; }
        public List<int> startMinutes { get; set; }
    }
    /// <summary>
    /// Has the same fields as FansMatchCreateVo310 plus roomId, so every field of a saved setting
    /// has a counterpart in a create request.
    /// </summary>
    public class FansMatchSettingInfo310
    {
        public string playMode { get; set; }//玩法
        public int roomId { get; set; }
        public int matchMinute { get; set; }//比赛时长 小于等于30的都按照预约比赛，大于30的都按照计时赛
        public long poolChip { get; set; }//奖池，底分配置
        public int matchMode { get; set; }//比赛定时： 0-不限时 1-定时
        public int anchorGame { get; set; }//主播参赛 0-禁止 1-允许
        public string title { get; set; }//赛事名称
        public string secret { get; set; }//赛事口令
        public string startTime { get; set; }//开赛时间
        public int startMode { get; set; }//报名截至时间:0-不限，比赛开始前X分钟，X=0l分钟，15分钟，30分钟，60分钟
        public int startMinute { get; set; }//开赛人数:0-不限, NumberX：报名人数满XX人开赛
    }

    public class FansMatchListPackage310 : BaseNetReadPackage
    {
        public FansMatchList310 result { get; set; }
    }
    /// <summary>
    /// isAnchor is a single flag for the whole reply, not one per entry in matchList.
    /// </summary>
    public class FansMatchList310
    {
        public int errCode { get; set; }
        public string errMsg { get; set; }
        public bool isAnchor { get; set; }
        public List<FansMatchInfo310> matchList { get; set; }
    }
    /// <summary>
    /// The list, create and update results all reuse this type, so any change to it affects all
    /// three.
    /// </summary>
    public class FansMatchInfo310
    {
        public int anchorId { get; set; }
        public string avatar { get; set; }
        public string name { get; set; }
        public bool isOnline { get; set; }
        public int playerState { get; set; }//赛事状态:0—未报名；1—已报名；2—已开赛；3—已结束；
        public int state { get; set; }//赛事状态:1-停用 2-启用",
        public string playMode { get; set; }
        public long poolChip { get; set; }
        /// <summary>
        /// playerCount and maxSigninCount are long, while most other counts in these types are int.
        /// </summary>
        public long playerCount { get; set; }
        public long maxSigninCount { get; set; }
        public int roomId { get; set; }

        public string secret { get; set; }//赛事口令
        public string title { get; set; }//赛事名称
        public int matchMode { get; set; }//比赛定时： 0-不限时 1-定时
        public int startMode { get; set; }//报名截至时间:0-不限，比赛开始前X分钟，X=0l分钟，15分钟，30分钟，60分钟
        /// <summary>
        /// leftSeconds, signinDeadlineSeconds and matchSeconds are whole-second ints, whereas
        /// startTime is kept as a string.
        /// </summary>
        public int leftSeconds { get; set; }
        public int signinDeadlineSeconds { get; set; }
        public int matchSeconds { get; set; }
        public string startTime { get; set; }//开赛时间
        /// <summary>
        /// Entries use RewardItem from the DDZ.UI namespace, unlike the revive fee list, which uses
        /// FansMatchRevivePay.
        /// </summary>
        public List<UI.RewardItem > fees { get; set; }//服务费
        /// <summary>
        /// matchId is a string id. The update, rank list, rules and reward requests send it, while
        /// the sign-in, sign-out, enter and leave requests send roomId and anchorId instead.
        /// </summary>
        public string matchId { get; set; }
        public int anchorGame { get; set; }//0=玩家1=主播
    }
    //创建赛事
    public class FansMatchCreateVo310 : BaseSendActionVo
    {
        public string title { get; set; }//赛事名称
        public string secret { get; set; }//赛事口令
        public string playMode { get; set; }//玩法
        public int matchMode { get; set; }//比赛定时： 0-不限时 1-定时
        public long poolChip { get; set; }//奖池，底分配置
        public int startMode { get; set; }//报名截至时间:0-不限，比赛开始前X分钟，X=0l分钟，15分钟，30分钟，60分钟
        public int startMinute { get; set; }//开赛人数:0-不限, NumberX：报名人数满XX人开赛
        public int matchMinute { get; set; }//比赛时长 小于等于30的都按照预约比赛，大于30的都按照计时赛
        public int anchorGame { get; set; }//主播参赛 0-禁止 1-允
        public string startTime { get; set; }//开赛时间

    }
    public class FansMatchCreatePackage310 : BaseNetReadPackage
    {
        public FansMatchCreate310 result { get; set; }
    }
    public class FansMatchCreate310
    {
        public int errCode { get; set; }
        public string errMsg { get; set; }
        public FansMatchInfo310 matchInfo { get; set; }//赛事信息
    }
    //报名
    public class FansMatchSigninVo310 : BaseSendActionVo
    {
        public string secret { get; set; }//赛事口令
        public int roomId { get; set; }
        public int anchorId { get; set; }
        public string playMode { get; set; }
    }
    public class FansMatchSigninPackage310 : BaseNetReadPackage
    {
        public FansMatchSignin310 result { get; set; }

    }
    /// <summary>
    /// Echoes roomId and anchorId along with the caller's new playerState, the match state and
    /// leftSeconds.
    /// </summary>
    public class FansMatchSignin310
    {
        public int errCode { get; set; }
        public string errMsg { get; set; }
        public int playerState { get; set; }
        public int state { get; set; }
        public int leftSeconds { get; set; }
        public int anchorId { get; set; }
        public int roomId { get; set; }
    }

    //退赛
    public class FansMatchSignoutVo310 : BaseSendActionVo
    {
        public int roomId { get; set; }
        public int anchorId { get; set; }
    }
    public class FansMatchSignoutPackage310 : BaseNetReadPackage
    {
        public FansMatchSignout310 result { get; set; }

    }
    /// <summary>
    /// Apart from the error fields, only playerState comes back, as in the leave result.
    /// </summary>
    public class FansMatchSignout310
    {
        public int errCode { get; set; }
        public string errMsg { get; set; }
        public int playerState { get; set; }
    }

    //进赛
    public class FansMatchEnterVo310 : BaseSendActionVo
    {
        public int roomId { get; set; }
        public int anchorId { get; set; }
    }
    public class FansMatchEnterPackage310 : BaseNetReadPackage
    {
        public FansMatchEnter310 result { get; set; }

    }
    /// <summary>
    /// Returns matchId next to roomId and anchorId, which is the id the update, rank list and rules
    /// requests send.
    /// </summary>
    public class FansMatchEnter310
    {
        public int errCode { get; set; }
        public string errMsg { get; set; }
        public int playerState { get; set; }
        public int roomId { get; set; }
        public int anchorId { get; set; }
        public string matchId { get; set; }
        public string fansMatchLoc { get; set; }//返回上一级
        public int state { get; set; }//赛事状态:0—未报名；1—已报名；2—已开赛；3—已结束；
    }
    //离开赛事
    public class FansMatchLeaveVo310 : BaseSendActionVo
    {
        public int roomId { get; set; }
        public int anchorId { get; set; }
    }
    public class FansMatchLeavePackage310 : BaseNetReadPackage
    {
        public FansMatchLeave310 result { get; set; }

    }
    public class FansMatchLeave310
    {
        public int errCode { get; set; }
        public string errMsg { get; set; }
        public int playerState { get; set; }
    }
    public class FansMatchUpdatePackage310 : BaseNetReadPackage
    {
        public FansMatchUpdateResult310 result { get; set; }

    }
    public class FansMatchUpdateResult310
    {
        public int errCode { get; set; }
        public string errMsg { get; set; }
        public FansMatchInfo310 matchInfo { get; set; }
    }
    //比赛预备
    public class FansMatchPreparePackage310 : BaseNetReadPackage
    {
        public FansMatchPrepareResult310 result { get; set; }

    }
    /// <summary>
    /// Like the start, revive start and waiting results, this carries no errCode or errMsg.
    /// </summary>
    public class FansMatchPrepareResult310
    {
        public int roomId { get; set; }
        public string playMode { get; set; }
        public int anchorId { get; set; }
        public string tips { get; set; }//提示
        public int leftSeconds { get; set; }//倒计时
        public string matchId { get; set; }

    }
    //比赛开始
    public class FansMatchStartPackage310 : BaseNetReadPackage
    {
        public FansMatchStartResult310 result { get; set; }

    }
    public class FansMatchStartResult310
    {
        public int roomId { get; set; }
        public string playMode { get; set; }
        public int anchorId { get; set; }
    }
    //复活开始
    public class FansMatchReviveStartPackage310 : BaseNetReadPackage
    {
        public FansMatchReviveStartResult310 result { get; set; }

    }
    /// <summary>
    /// reviveCount and totalReviveCount are separate ints. fee lists the cost as pairs of itemId
    /// and count.
    /// </summary>
    public class FansMatchReviveStartResult310
    {
        public int roomId { get; set; }
        public string playMode { get; set; }
        public int anchorId { get; set; }
        public int leftSeconds { get; set; }
        public int reviveCount { get; set; }
        public int totalReviveCount { get; set; }
        public List<FansMatchRevivePay> fee { get; set; }
    }

    public class FansMatchRevivePay
    {
        public int count { get; set; }
        public string itemId { get; set; }
    }
    //复活
    public class FansMatchRevivePackage310 : BaseNetReadPackage
    {
        public FansMatchReviveResult310 result { get; set; }

    }
    /// <summary>
    /// Unlike the revive start result, this one carries error fields and a score as a long.
    /// </summary>
    public class FansMatchReviveResult310
    {
        public int roomId { get; set; }
        public string playMode { get; set; }
        public int anchorId { get; set; }
        public int errCode { get; set; }
        public string errMsg { get; set; }
        public long score { get; set; }
    }
    public class FansMatchReviveCancelPackage310 : BaseNetReadPackage
    {
        public FansMatchReviveCancelResult310 result { get; set; }

    }
    public class FansMatchReviveCancelResult310
    {
        public int roomId { get; set; }
        public string playMode { get; set; }
        public int anchorId { get; set; }
        public int errCode { get; set; }
        public string errMsg { get; set; }
    }
    //等待
    public class FansMatchWaitingPackage310 : BaseNetReadPackage
    {
        public FansMatchWaitingResult310 result { get; set; }

    }
    /// <summary>
    /// remainPlayer and totalPlayer are separate counts, and rank is an int next to the short table
    /// and status fields.
    /// </summary>
    public class FansMatchWaitingResult310
    {
        public int roomId { get; set; }
        public string playMode { get; set; }
        public int anchorId { get; set; }
        public int remainPlayer { get; set; }
        public int totalPlayer { get; set; }
        public int lucky { get; set; }
        public string tips { get; set; }
        /// <summary>
        /// pt and wt recur in the end, table show and rank list types, where their comments give
        /// the same table ids, so a player's tables can be followed across messages.
        /// </summary>
        public int pt { get; set; }//比赛桌局 tableId
        public int wt { get; set; }//等待桌局 waitingTableId
        public int pst { get; set; }//下局淘汰选手0/1（0：不淘汰，1：稍后淘汰）playerStatus
        public int mst { get; set; }//淘汰状态:"playerStatus": 1玩家状态 0/1是3落差结束了已经总分淘汰
        public int rank { get; set; }
    }


    #region 比赛结束
    public class FansMatchEndPackage310 : BaseNetReadPackage
    {
        public FansMatchEndResult310 result { get; set; }

    }
    /// <summary>
    /// topPlayers lists the leading finishers. The top-level score, rank, nickname and table fields
    /// describe a single player, and reason is an int code.
    /// </summary>
    public class FansMatchEndResult310
    {
        public int roomId { get; set; }
        public string matchId { get; set; }
        public string playMode { get; set; }
        public int anchorId { get; set; }
        public string anchorName { get; set; }
        public string tips { get; set; }
        public List<FansMatchTopPlayerInfo310> topPlayers { get; set; }
        public long score { get; set; }
        public int pt { get; set; }
        public int wt { get; set; }
        public int pst { get; set; }
        public int mst { get; set; }
        public int reason { get; set; }
        public int rank { get; set; }
        public string nickname { get; set; }
    }
    /// <summary>
    /// userId is an int but roleId is a string, so the two ids do not share a type.
    /// </summary>
    public class FansMatchTopPlayerInfo310
    {
        public int userId { get; set; }
        public int rank { get; set; }
        public long rewardChip { get; set; }
        public long score { get; set; }
        public string nickname { get; set; }
        public string avatar { get; set; }
        public string roleId { get; set; }
        public int wt { get; set; }
        public int pt { get; set; }
    }
    #endregion
    #region 桌移
    public class FansMatchTableShowPackage310 : BaseNetReadPackage
    {
        public FansMatchTableShowResult310 result { get; set; }
    }
    /// <summary>
    /// leftTable and totalCount are counts that sit beside the caller's own rank, score, pt, wt and
    /// mst.
    /// </summary>
    public class FansMatchTableShowResult310
    {
        public int roomId { get; set; }
        public string playMode { get; set; }
        public int anchorId { get; set; }
        public int rank { get; set; }
        public int wt { get; set; }
        public int pt { get; set; }
        public int mst { get; set; }
        public int totalCount { get; set; }
        public int leftSeconds { get; set; }
        public string tips { get; set; }
        public int leftTable { get; set; }
        public long score { get; set; }
    }
    #endregion
    #region 赛事积分榜
    public class FansMatchRankListPackage310 : BaseNetReadPackage
    {
        public FansMatchRankListResult310 result { get; set; }
    }
    /// <summary>
    /// A paged reply: page and totalPage give the position, perPageCount the page size and ranklist
    /// the entries. The top-level rank, rewardChip, score, nickname and avatar hold one player's
    /// entry, kept apart from the list.
    /// </summary>
    public class FansMatchRankListResult310
    {
        public int errCode { get; set; }
        public string errMsg { get; set; }
        public int matchMode { get; set; }//"matchMode": 0,//0=计时赛1=预约赛
        public int roomId { get; set; }
        public int anchorId { get; set; }
        public int page { get; set; }
        public int totalPage { get; set; }
        public int perPageCount { get; set; }
        public int rank	{get;set;}
        public long rewardChip	{get;set;}
        public long score	{get;set;}
        public string nickname	{get;set;}
        public string avatar	{get;set;}
        public List<FansMatchRankInfo310> ranklist { get; set; }
        public int pt { get; set; }//pt":5922,//比赛桌局tableId
        public int wt { get; set; }//wt":5922,//比赛桌局waitingTableId

    }

    /// <summary>
    /// Has the same fields as the single-player fields of the reply, plus userId.
    /// </summary>
    public class FansMatchRankInfo310
    {
        public int userId	{get;set;}
        public int rank	{get;set;}
        public long rewardChip	{get;set;}
        public long score	{get;set;}
        public string nickname	{get;set;}
        public string avatar	{get;set;}
        public int pt { get; set; }//pt":5922,//比赛桌局tableId
        public int wt { get; set; }//wt":5922,//比赛桌局waitingTableId
    }
    #endregion
    #region 赛事更新
    /// <summary>
    /// Sends roomId, anchorId and matchId together, unlike the enter and leave requests, which send
    /// only the first two.
    /// </summary>
    public class FansMatchUpdate310Vo : BaseSendActionVo
    {
        public int roomId { get; set; }
        public int anchorId { get; set; }
        public string matchId { get; set; }

    }
    #endregion
    #region 赛事积分榜
    /// <summary>
    /// Adds page to the same three ids. The reply reports page and totalPage, so a caller can step
    /// from one page to the next.
    /// </summary>
    public class FansMatchRankList310Vo : BaseSendActionVo
    {
        public int roomId { get; set; }
        public int anchorId { get; set; }
        public string matchId { get; set; }
        public int page { get; set; }
    }
    #endregion
    #region 历史赛事
    /// <summary>
    /// Only a page number is sent, so the body names no user.
    /// </summary>
    public class FansMatchUserHistoryVo310 : BaseSendActionVo
    {
        public int page { get; set; }
    }
    public class FansMatchUserHistoryPackage310 : BaseNetReadPackage
    {
        public FansMatchUserHistoryResult310 result { get; set; }
    }
    /// <summary>
    /// One reply carries two lists: the past matches in history and, separately, anchor entries
    /// with id, avatar and name.
    /// </summary>
    public class FansMatchUserHistoryResult310
    {
        public int errCode { get; set; }
        public string errMsg { get; set; }
        public int page { get; set; }
        public int totalPage { get; set; }
        public List<FansMatchHistoryItem310> history { get; set; }//赛事列表
        public List<FansMatchUserHistoryAnchorItem310> anchors { get; set; }//平时比赛频繁的主播列表
    }
    public class FansMatchHistoryItem310
    {
        public string title { get; set; }//"四缺一",
        public long timestamp { get; set; }//"1610438294483",
        public string playMode { get; set; }//玩法
        public string anchorName { get; set; }
        public int rank { get; set; }//,//我的排名
        public string matchId { get; set; }//赛事ID
        public int anchorId { get; set; }//主播ID
        public int roomId { get; set; }//房间ID
    }
    public class FansMatchUserHistoryAnchorItem310
    {
        public int anchorId { get; set; }//主播ID
        public string avatar { get; set; }//主播头像地址
        public string name { get; set; }//主播名称
    }
    #endregion
    #region 饭团赛主播端历史赛事
    public class FansMatchAnchorHistoryVo310 : BaseSendActionVo
    {
        public int anchorId { get; set; }//主播ID
        public int page { get; set; }//页码 （10 条数据/页）
    }
    public class FansMatchaAnchorHistoryPackage310 : BaseNetReadPackage
    {
        public FansMatchAnchorHistoryResult310 result { get; set; }
    }
    /// <summary>
    /// Reuses FansMatchHistoryItem310, so both history replies give their entries in one shape, and
    /// adds anchorId next to the paging fields.
    /// </summary>
    public class FansMatchAnchorHistoryResult310
    {
        public int errCode { get; set; }
        public string errMsg { get; set; }
        public int page { get; set; }
        public int totalPage { get; set; }
        public int anchorId { get; set; }//主播ID
        public List<FansMatchHistoryItem310> history { get; set; }//赛事列表
    }
    #endregion
    #region 领取比赛奖励
    public class FansMatchReceiveRewardVo310 : BaseSendActionVo
    {
        public string matchId { get; set; }//饭团赛ID
    }
    public class FansMatchReceiveRewardPackage310 : BaseNetReadPackage
    {
        public FansMatchReceiveRewardResult310 result { get; set; }
    }
    /// <summary>
    /// chip is a long amount, returned together with the matchId it belongs to.
    /// </summary>
    public class FansMatchReceiveRewardResult310
    {
        public int errCode { get; set; }
        public string errMsg { get; set; }
        public string matchId { get; set; }//饭团赛ID
        public long chip { get; set; }//金币
    }
    #endregion
    #region 规则详情
    public class FansMatchRulesVo310 : BaseSendActionVo
    {
        public string matchId { get; set; }//"赛事ID"
    }
    public class FansMatchRulesPackage310 : BaseNetReadPackage
    {
        public FansMatchRulesResult310 result { get; set; }
    }
    /// <summary>
    /// Rules come as titled sections. Each section has its own reward list, and each reward pairs
    /// an itemId with display text and a rank string.
    /// </summary>
    public class FansMatchRulesResult310
    {
        public int errCode { get; set; }
        public string errMsg { get; set; }
        public List<FansMatchRuleItem> rules { get; set; }
    }
    public class FansMatchRuleItem
    {
        public string title { get; set; }//标题
        public string text { get; set; }//内容
        public List<FansMatchRuleRewardItem> rewards { get; set; }
    }
    public class FansMatchRuleRewardItem
    {
        public string itemId { get; set; }//物资ID=999金币
        public string desc { get; set; }//"xxx万金币"
        public string rank { get; set; }//名次（不一定会出现）
    }
    #endregion
    #region 
    //饭团赛将开始
    public class FansMatchStartTipsPackage310 : BaseNetReadPackage
    {
        public FansMatchStartTipsResult310 result { get; set; }

    }
    /// <summary>
    /// Holds only matchId and tips, with no room or error fields.
    /// </summary>
    public class FansMatchStartTipsResult310
    {
        public string matchId { get; set; }
        public string tips { get; set; }//提示
    }
    #endregion
    #region
    //饭团赛复活结束
    public class FansMatchNotReviveTipsPackage310 : BaseNetReadPackage
    {
        public FansMatchNotReviveTipsResult310 result { get; set; }

    }
    public class FansMatchNotReviveTipsResult310
    {
        public string tips { get; set; }
    }
    #endregion
    #region
    //淘汰下一局
    public class FansMatchOutVo310 : BaseSendActionVo
    {
    }
    /// <summary>
    /// Neither the request body above nor the result below has any fields, so the arrival of the
    /// package is all it carries.
    /// </summary>
    public class FansMatchOutPackage310 : BaseNetReadPackage
    {
        public FansMatchOutResult310 result { get; set; }

    }
    public class FansMatchOutResult310
    {

    }
    #endregion

    //饭团赛开了,跳转
    public class FansMatchOutPlayerPackage310 : BaseNetReadPackage
    {
        public FansMatchOutPlayerResult310 result { get; set; }
    }
    /// <summary>
    /// tips is the only field.
    /// </summary>
    public class FansMatchOutPlayerResult310
    {
        public string tips { get; set; }
    }

    #region
    public class FansMatchSimpleRulesPackage310 : BaseNetReadPackage
    {
        public FansMatchSimpleRulesResult310 result { get; set; }
    }
    /// <summary>
    /// Two plain lists of strings, one for rules and one for ranks, without the titles and reward
    /// items of the full rules result.
    /// </summary>
    public class FansMatchSimpleRulesResult310
    {
        public List<string> ruleDatas { get; set; }
        public List<string> rankDatas { get; set; }
    }
    #endregion
}
