/*
 * Holds the newbie phone bill activity info. GetNewbiePhoneBillInfoVo is the root: it carries the
 * title, description, remaining time and the open and closed flags, plus one ExchangeFee, one
 * CurrentTask and a list of RankData rows. CurrentTask points to a NewbieGuideRoom for joining a
 * room. Each RankData row holds a list of AvatarFrame, and each AvatarFrame a list of
 * AvatarAction. AvatarFrame is also used directly by FtApplyResult and FtInviteResult, so the Ft
 * messages depend on this file's definition.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class GetNewbiePhoneBillInfoPackage :BaseNetReadPackage
    {
        public GetNewbiePhoneBillInfoVo result { get; set; }
    }

    public class GetNewbiePhoneBillInfoVo
    {
        public string title { get; set; } //活动主标题
        public string desc { get; set; }
        /// <summary>
        /// A float, unlike the int countdown fields elsewhere; round or floor it before showing
        /// whole seconds.
        /// </summary>
        public float leftSeconds { get; set; }
        public int isProcessing { get; set; }   //正在进行中返回1：没在进行中返回0，不包含兑换奖励
        public int closed { get; set; } //0 未关闭，1 已关闭，不包含兑换奖励
        public ExchangeFee exchangeFee { get; set; }   // “兑换”按钮，兑换奖励和话费
        /// <summary>
        /// Appears both here and in ExchangeFee as a long; nothing in this code says whether the
        /// two values match.
        /// </summary>
        public long billCount { get; set; }
        public CurrentTask currentTask { get; set; }
        public List<RankData> rankList { get; set; }
    }

    public class ExchangeFee
    {
        public int count { get; set; }
        /// <summary>
        /// A single DDZ.UI.Reward despite the plural name, unlike the List&lt;Reward&gt; used
        /// elsewhere.
        /// </summary>
        public DDZ.UI.Reward rewards { get; set; }
        public long billCount { get; set; }
    }

    public class CurrentTask
    {
        public int kindId { get; set; }
        public string name { get; set; } //任务名称
        public long count { get; set; }
        public string desc { get; set; } //任务描述
        /// <summary>
        /// Ints only, with no meaning defined in this code.
        /// </summary>
        public List<int> rollRewards { get; set; }
        /// <summary>
        /// Plain int; compare it with count only after noting that count is a long.
        /// </summary>
        public int progress { get; set; } 
        public int state { get; set; }
        public int videoSwitch { get; set; }  // 是否开启视频按钮 1开启
        public NewbieGuideRoom guideRoom { get; set; }  //跳转房间
    }

    public class NewbieGuideRoom
    {
        public int roomId { get; set; }
        public string mixId { get; set; }
        public int mixRoomId { get; set; }
    }

    public class RankData   //排行榜玩家数据
    {
        public string name { get; set; }
        public string picUrl { get; set; }
        /// <summary>
        /// A list here, while FtApplyResult and FtInviteResult carry a single AvatarFrame.
        /// </summary>
        public List<AvatarFrame> avatarFrame { get; set; }
        public int title { get; set; }
        public string createTime { get; set; }  //活动结束时间
        public int userId { get; set; }
    }

    /// <summary>
    /// Shared by FtApplyResult, FtInviteResult and RankData, so adding, renaming or retyping a
    /// member affects all three messages.
    /// </summary>
    public class AvatarFrame
    {
        public int id { get; set; }
        public int kindId { get; set; }
        public string displayName { get; set; }
        public string units { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        /// <summary>
        /// Several picture variants sit side by side, and any of them may be empty; nothing here
        /// picks a fallback.
        /// </summary>
        public string pic_3d { get; set; }
        public string pic_yuan { get; set; }
        public string pic_dynamic_v2 { get; set; }
        public int count { get; set; }
        public List<AvatarAction> actions { get; set; }
        /// <summary>
        /// An int flag, not a bool.
        /// </summary>
        public int isWore { get; set; }
        public int decorationTabId { get; set; }
        public string decorationTabDesc { get; set; }
        public int isSystemDefault { get; set; }
        /// <summary>
        /// Plain int; no unit or epoch is fixed in this code.
        /// </summary>
        public int expires { get; set; }
    }

    /// <summary>
    /// One entry of AvatarFrame.actions, made of three strings.
    /// </summary>
    public class AvatarAction
    {
        public string action { get; set; }
        public string type { get; set; }
        public string name { get; set; }
    }
}
