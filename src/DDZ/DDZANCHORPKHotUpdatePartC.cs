using DDZ.UI;
using System.Collections.Generic;
namespace DDZ
{
    #region 数据接收
    /// <summary>
    /// 酒馆列表信息包
    /// </summary>
    public class PkListInfoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// The list result exposes only a code and the anchor list, with no error text as in the
        /// fans variant.
        /// </summary>
        public AnchorPkInfo result { get; set; }
    }
    /// <summary>
    /// 酒馆列表信息结果
    /// </summary>
    public class AnchorPkInfo
    {
        /// <summary>
        /// 状态码
        /// </summary>
        public int code { get; set; }

        /// <summary>
        /// anchorList may be null when the server omits it, so check it before binding a list view.
        /// </summary>
        public List<AnchorPkUserInfo> anchorList { get; set; }
    }

    /// <summary>
    /// 粉丝进入酒馆列表信息包
    /// </summary>
    public class PkListInfoFansPackage : BaseNetReadPackage
    {
        public AnchorPkInfoFans result { get; set; }
    }
    /// <summary>
    /// 粉丝进入酒馆列表结果
    /// </summary>
    public class AnchorPkInfoFans
    {
        /// <summary>
        /// 状态码
        /// </summary>
        public int code { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string errMsg { get; set; }

        /// <summary>
        /// Same element type as the plain list, so one item view can render both lists.
        /// </summary>
        public List<AnchorPkUserInfo> anchorList { get; set; }
    }

    /// <summary>
    /// 酒馆用户信息
    /// </summary>
    public class AnchorPkUserInfo
    {
        /// <summary>
        /// 玩家昵称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 头像路径
        /// </summary>
        public string avatar { get; set; }
        /// <summary>
        /// 在线状态 0离线 1在线
        /// </summary>
        public int state { get; set; }
        /// <summary>
        /// PK场次
        /// </summary>
        public int playCount { get; set; }
        /// <summary>
        /// 主播ID
        /// </summary>
        public int userId { get; set; }
        /// <summary>
        /// 胜率
        /// </summary>
        public int winrate { get; set; }
        /// <summary>
        /// 是否在pk中 -1  ：请求时未检查此字段  0 ：不在pk中 1：在pk中
        /// </summary>
        public int inPk { get; set; }
        /// <summary>
        /// 主播是否进入了直播间 -1  ：不在直播间 0 ：在直播间
        /// </summary>
        public int inLive { get; set; }
        /// <summary>
        /// 是否进入了pk页面 -1：请求时未检查此字段  0 ：未进入pk页面 1：进入pk页面，此时不能给TA助威
        /// </summary>
        public int inAssist { get; set; }
    }
    /// <summary>
    /// 挑战规则设置结果包
    /// </summary>
    public class PkChallengeSettingPackage : BaseNetReadPackage
    {
        /// <summary>
        /// The setting result carries both the choosable options and the default choices.
        /// </summary>
        public PkChallengeSettingInfo result { get; set; }
    }

    /// <summary>
    /// 挑战规则设置结果
    /// </summary>
    public class PkChallengeSettingInfo
    {
        /// <summary>
        /// opt lists every value the player may pick, and PkChallengeSettingInfoOptVo sends one
        /// value from each list back.
        /// </summary>
        public PkChallengeSettingInfoOpt opt { get; set; }
        /// <summary>
        /// defaultOpt is a bare list of ints, so its order is the only link to the option lists in
        /// opt.
        /// </summary>
        public List<int> defaultOpt { get; set; }

        /// <summary>
        /// 状态码
        /// </summary>
        public int code { get; set; }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string errMsg { get; set; }
    }
    /// <summary>
    /// 挑战规则选项
    /// </summary>
    public class PkChallengeSettingInfoOpt
    {
        /// <summary>
        /// 极速模式选项
        /// </summary>
        public List<int> speedModeOpt { get; set; }
        /// <summary>
        /// 旗帜模式选项（旗帜目标分值）
        /// </summary>
        public List<int> flagModeOpt { get; set; }
        /// <summary>
        /// 可选的看牌时间列表（单位：秒）
        /// </summary>
        public List<int> prepareTime { get; set; }
        /// <summary>
        /// 可选的玩法模式
        /// </summary>

        public List<string> playMode { get; set; }
    }

    #endregion


    #region 数据发送
    /// <summary>
    /// 挑战规则设置
    /// </summary>
    public class ChallengeSettingVo : BaseSendActionVo
    {
        /// <summary>
        /// toUserId is the anchor being challenged, and pkOpt carries the chosen rules.
        /// </summary>
        public int toUserId { get; set; }
        /// <summary>
        /// 设置所有自选
        /// </summary>
        public PkChallengeSettingInfoOptVo pkOpt { get; set; }
    }

    /// <summary>
    /// 主播助阵PK酒馆_ 查询
    /// </summary>
    public class PkOptVo : BaseSendActionVo
    {
        /// <summary>
        /// 主播ID
        /// </summary>
        public int toUserId { get; set; }
    }
    /// <summary>
    /// 酒馆协助查询
    /// </summary>
    public class PkHelpVo : BaseSendActionVo
    {
        /// <summary>
        /// 主播ID
        /// </summary>
        public int anchorUid { get; set; }
    }
    #endregion

    #region 直播pk

    /// <summary>
    /// 挑战规则选择
    /// </summary>
    public class PkChallengeSettingInfoOptVo
    {
        /// <summary>
        /// 模式类型索引 1-极速 2-旗帜
        /// </summary>
        public int mode { get; set; }
        /// <summary>
        /// 模式对应的值 对应PkChallengeSettingInfoOpt.speedModeOpt或flagModeOpt的某个值
        /// </summary>
        public int modeOptValue { get; set; }
        /// <summary>
        /// 看牌时间 对应PkChallengeSettingInfoOpt.prepareTime的某个值
        /// </summary>
        public int prepareTime { get; set; }
        /// <summary>
        /// 玩法模式
        /// </summary>

        public string playMode { get; set; }
    }
    #endregion

    #region 主播挑战
    /// <summary>
    /// 获取挑战规则
    /// </summary>
    public class ChallengeSettingGetPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Also reused as the result of ChallengeReplyPackage, so field changes here affect both
        /// messages.
        /// </summary>
        public ChallengeSettingGetInfo result { get; set; }
    }

    /// <summary>
    /// Shared result shape for fetching challenge rules and for the reply result.
    /// </summary>
    public class ChallengeSettingGetInfo
    {
        /// <summary>
        /// 结果状态码
        /// </summary>
        public int code { get; set; }
        /// <summary>
        /// 超时时间
        /// </summary>
        public int timeout { get; set; }
        /// <summary>
        /// 结果描述
        /// </summary>
        public string errMsg { get; set; }
    }
    //=============
    /// <summary>
    /// 挑战回复
    /// </summary>
    public class PkChallengeReplyPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Challenge request pushed to the receiver, with every rule already turned into display
        /// text.
        /// </summary>
        public PkChallengeReplyInfo result { get; set; }
    }

    /// <summary>
    /// The text fields are preformatted for display, so the client does not map mode numbers
    /// itself.
    /// </summary>
    public class PkChallengeReplyInfo
    {
        /// <summary>
        /// 逾期时间,单位：秒
        /// </summary>
        public int timeout { get; set; }
        /// <summary>
        /// 用户ID
        /// </summary>
        public int fromUserId { get; set; }
        /// <summary>
        /// Names of both sides, shown on the challenge popup.
        /// </summary>
        public string fromName { get; set; }
        public string toName { get; set; }
        /// <summary>
        /// 模式
        /// </summary>
        public string modeText { get; set; }
        /// <summary>
        /// 模式选项
        /// </summary>
        public string modeOptText { get; set; }
        /// <summary>
        /// 游戏规则
        /// </summary>
        public string playModeText { get; set; }
        /// <summary>
        /// 看牌时间
        /// </summary>
        public string prepareTimeText { get; set; }
    }
    #endregion
    #region 挑战回复
    /// <summary>
    /// 挑战回复
    /// </summary>
    public class ChallengeReplyVo : BaseSendActionVo
    {
        /// <summary>
        /// 主播ID
        /// </summary>
        public int fromUserId { get; set; }
        /// <summary>
        /// 回复内容 0拒绝 1同意
        /// </summary>
        public int reply { get; set; }
    }
    #endregion



    /// <summary>
    /// 挑战回复结果
    /// </summary>
    public class ChallengeReplyPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Reuses ChallengeSettingGetInfo, so a reply result has a code, a timeout and errMsg.
        /// </summary>
        public ChallengeSettingGetInfo result { get; set; }
    }
    

    #region pk挑战信息

    /// <summary>
    /// Outcome of a challenge, pushed once the other anchor replies.
    /// </summary>
    public class PkChallengeResponsePackage : BaseNetReadPackage
    {
        public PkChallengeResponseInfo result { get; set; }
    }
    public class PkChallengeResponseInfo
    {
        /// <summary>
        /// reply follows ChallengeReplyVo, so 0 is refused and 1 is agreed.
        /// </summary>
        public int reply { get; set; }
        public string fromName { get; set; }
        public string toName { get; set; }
        public int fromUserId { get; set; }
        public int toUserId { get; set; }
        /// <summary>
        /// mode uses the same index as elsewhere, 1 for speed and 2 for flag.
        /// </summary>
        public int mode { get; set; }
        public int prepareTime { get; set; }
    }
    #endregion

    #region pk回复请求
    /// <summary>
    /// 酒馆剩余时间推送
    /// </summary>
    public class PkWaitTimePackage : BaseNetReadPackage
    {
        /// <summary>
        /// Countdown push sent before the PK starts.
        /// </summary>
        public PkWaitTimeResponseInfo result { get; set; }
    }
    /// <summary>
    /// 酒馆剩余时间推送
    /// </summary>
    public class PkWaitTimeResponseInfo
    {
        /// <summary>
        /// leftTime is the time left before the PK starts.
        /// </summary>
        public int leftTime { get; set; }
        /// <summary>
        /// 模式索引 1-极速 2-旗帜
        /// </summary>
        public int mode { get; set; }
        /// <summary>
        /// Avatars of the anchors taking part in the PK.
        /// </summary>
        public List<AnchorInPkInfoAvatar> anchorInfos { get; set; }
    }
    public class AnchorInPkInfoAvatar
    {
        public int userId { get; set; }
        public string name { get; set; }
        public string pic { get; set; }
    }
    #endregion

    #region pk信息推播
    /// <summary>
    /// 酒馆内信息推送
    /// </summary>
    public class AnchorInPkInfoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Live state of a running PK, pushed while it is in progress.
        /// </summary>
        public AnchorInPkInfo result { get; set; }
    }

    public class AnchorInPkInfo
    {
        /// <summary>
        /// leftTime counts down the current PK.
        /// </summary>
        public int leftTime { get; set; }
        /// <summary>
        /// 模式索引 1-极速 2-旗帜
        /// </summary>
        public int mode { get; set; }
        /// <summary>
        /// Chip counts are long to keep large totals from overflowing an int.
        /// </summary>
        public long flagGoal { get; set; }
        public long anchorChipBefore { get; set; }
        /// <summary>
        ///助威筹码
        /// </summary>

        public long assistChip { get; set; }
        /// <summary>
        /// 玩法
        /// </summary>
        public string playMode { get; set; }
        /// <summary>
        /// anchorUid identifies the anchor this live room belongs to.
        /// </summary>
        public int anchorUid { get; set; }
        /// <summary>
        /// One entry per anchor in the PK, each with its own chip totals.
        /// </summary>
        public List<AnchorInPkUserInfo> anchorInfos { get; set; }
    }

    /// <summary>
    /// Per-anchor chip state, with chips, support and bubble chips kept apart.
    /// </summary>
    public class AnchorInPkUserInfo
    {
        public string name { get; set; }
        public string pic { get; set; }
        public long chips { get; set; }
        public long assistChips { get; set; }
        public long bubbleChips { get; set; }
        public int win { get; set; }
        public int userId { get; set; }
        /// <summary>
        /// records holds a list of long values kept for each anchor.
        /// </summary>
        public List<long> records { get; set; }
    }


    /// <summary>
    /// 酒馆PK结束信息推送
    /// </summary>
    public class AnchorPkOverInfoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Final PK summary sent when the PK ends.
        /// </summary>
        public AnchorPkOverInfo result { get; set; }
    }
    /// <summary>
    /// 酒馆PK结束信息
    /// </summary>
    public class AnchorPkOverInfo
    {
        /// <summary>
        /// mode follows the shared index, 1 for speed and 2 for flag.
        /// </summary>
        public int mode { get; set; }
        public long flagGoal { get; set; }
        public int prepareTime { get; set; }
        public int pkTime { get; set; }
        /// <summary>
        /// 玩法
        /// </summary>
        public string playMode { get; set; }
        /// <summary>
        /// roleId is a string, unlike the int user ids used elsewhere.
        /// </summary>
        public string roleId { get; set; }
        public List<AnchorInPkUserInfo> anchorInfos { get; set; }
        /// <summary>
        /// Support ranking uses the same snapshot type as AnchorProfileInfo.assistRank.
        /// </summary>
        public List<AnchorPkHelpRecordInfo> assistRank { get; set; }
    }

    #endregion
    #region 酒馆PK泡泡
    /// <summary>
    /// 酒馆PK泡泡
    /// </summary>
    public class AnchorPkBubbleInfoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Carries the bubble text and the chips it gave.
        /// </summary>
        public AnchorPkRenShuInfo result { get; set; }
    }
    /// <summary>
    /// 酒馆pk泡泡信息
    /// </summary>
    public class AnchorPkRenShuInfo
    {
        /// <summary>
        /// 状态0-正常 1-错误
        /// </summary>
        public int code { get; set; }
        /// <summary>
        /// 状态错误信息
        /// </summary>
        public string errMsg { get; set; }
        /// <summary>
        /// 泡泡文字信息
        /// </summary>
        public string bubbleText { get; set; }
        /// <summary>
        /// 获得筹码数
        /// </summary>
        public long chip { get; set; }
    }
    #endregion


    #region 酒馆助阵
    /// <summary>
    /// 酒馆助阵
    /// </summary>
    public class PkHelpListInfoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Support history of the current user.
        /// </summary>
        public AnchorPkHelpInfo result { get; set; }
    }
    /// <summary>
    /// 酒馆pk助阵信息
    /// </summary>
    public class AnchorPkHelpInfo
    {
        /// <summary>
        /// 状态0-正常 1-错误
        /// </summary>
        public int code { get; set; }
        /// <summary>
        /// 状态错误信息
        /// </summary>
        public string errMsg { get; set; }
        /// <summary>
        /// 操作记录列表
        /// </summary>
        public List<AnchorPkRecordHelpInfo> assistList { get; set; }
    }

    /// <summary>
    /// 酒馆pk助阵操作记录明细
    /// </summary>
    public class AnchorPkRecordHelpInfo
    {
        /// <summary>
        /// 时间
        /// </summary>
        public string time { get; set; }
        /// <summary>
        /// 主播昵称
        /// </summary>
        public string anchorName { get; set; }
        /// <summary>
        /// 主播头像
        /// </summary>
        public string avatar { get; set; }
        /// <summary>
        /// 助阵筹码
        /// </summary>
        public long chip { get; set; }
        /// <summary>
        /// 结果0-平局 1-主播赢 2-对手赢
        /// </summary>
        public int win { get; set; }
    }

    #endregion


    #region 主播信息
    /// <summary>
    /// 主播酒馆信息
    /// </summary>
    public class AnchorProfileVo : BaseSendActionVo
    {
        /// <summary>
        /// Both the viewer and the anchor ids are sent, together with the page to load.
        /// </summary>
        public int userId { get; set; }
        /// <summary>
        /// 主播ID
        /// </summary>
        public int anchorUid { get; set; }
        /// <summary>
        /// 页码
        /// </summary>
        public int page { get; set; }
    }
    /// <summary>
    /// 主播酒馆信息包
    /// </summary>
    public class PkAnchorProfileInfoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Profile page of one anchor, with paged PK records.
        /// </summary>
        public AnchorProfileInfo result { get; set; }
    }

    /// <summary>
    /// 主播酒馆信息
    /// </summary>
    public class AnchorProfileInfo
    {
        /// <summary>
        /// 状态0-正常 1-错误
        /// </summary>
        public int code { get; set; }
        /// <summary>
        /// 状态错误信息
        /// </summary>
        public string errMsg { get; set; }
        /// <summary>
        /// 当前页码
        /// </summary>
        public int page { get; set; }
        /// <summary>
        /// 最大页码
        /// </summary>
        public int maxPage { get; set; }
        /// <summary>
        /// 玩家基础信息
        /// </summary>
        public AnchorProfileBasicInfo basic { get; set; }

        /// <summary>
        /// pk 明细
        /// </summary>
        public List<AnchorPkRecordInfo> pkRecord { get; set; }
        /// <summary>
        /// 我的助阵排名
        /// </summary>
        public AnchorPkHelpRecordInfo myRank { get; set; }
        /// <summary>
        /// 助阵排行
        /// </summary>
        public List<AnchorPkHelpRecordInfo> assistRank { get; set; }
    }

    /// <summary>
    /// 主播pk记录信息
    /// </summary>
    public class AnchorPkRecordInfo
    {
        /// <summary>
        /// 时间
        /// </summary>
        public string time { get; set; }
        /// <summary>
        /// 游戏模式
        /// </summary>

        public string playMode { get; set; }
        /// <summary>
        /// 模式
        /// </summary>
        public int mode { get; set; }
        /// <summary>
        /// 对手主播昵称
        /// </summary>
        public string rivalName { get; set; }
        /// <summary>
        /// 结果 0-平局 1-胜利 2-失败
        /// </summary>
        public int win { get; set; }
    }
    /// <summary>
    /// 助阵快照
    /// </summary>
    public class AnchorPkHelpRecordInfo
    {
        /// <summary>
        /// 图片
        /// </summary>
        public string avatar { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 排名
        /// </summary>
        public int rank { get; set; }
        /// <summary>
        /// 助威
        /// </summary>
        public int count { get; set; }
        /// <summary>
        /// 获得的筹码
        /// </summary>
        public long chip { get; set; }
    }
    /// <summary>
    /// 主播基础信息
    /// </summary>
    public class AnchorProfileBasicInfo
    {
        /// <summary>
        /// 排名
        /// </summary>
        public int rank { get; set; }
        /// <summary>
        /// PK总场次
        /// </summary>
        public int playCount { get; set; }
        /// <summary>
        /// userId identifies the ranked anchor.
        /// </summary>
        public int userId { get; set; }
        /// <summary>
        /// winCount sits next to playCount and winrate.
        /// </summary>
        public int winCount { get; set; }
        /// <summary>
        /// 胜率
        /// </summary>
        public int winrate { get; set; }
        /// <summary>
        /// 当前排名
        /// </summary>
        public int curRank { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 头像
        /// </summary>
        public string avatar { get; set; }
        /// <summary>
        /// 用户roleId
        /// </summary>
        public string roleId { get; set; }
        /// <summary>
        /// pkKing is sent as a string.
        /// </summary>
        public string pkKing { get; set; }
    }


    /// <summary>
    /// 主播排行信息包
    /// </summary>
    public class PkAnchorRankingInfoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Ranking list of anchors, with the caller's own entry.
        /// </summary>
        public AnchorRankingInfo result { get; set; }
    }

    /// <summary>
    /// 主播排行信息
    /// </summary>
    public class AnchorRankingInfo
    {
        /// <summary>
        /// 状态0-正常 1-错误
        /// </summary>
        public int code { get; set; }
        /// <summary>
        /// 剩余时间
        /// </summary>
        public int leftTime { get; set; }
        /// <summary>
        /// 状态错误信息
        /// </summary>
        public string errMsg { get; set; }
        /// <summary>
        /// Entries reuse the profile basic info type, so rank and curRank are both present.
        /// </summary>
        public List<AnchorProfileBasicInfo> rankList { get; set; }
        /// <summary>
        /// myRank is a separate object, so the caller's row can be shown even when it falls outside
        /// rankList.
        /// </summary>
        public AnchorProfileBasicInfo myRank { get; set; }   
    }

    #endregion
}
