/*
 * Data holders for the lobby state that LoginInfoVo carries as hall_info, with no behavior of
 * their own. HallInfoVo is the root. It carries the session and room lists, the SwitchConf
 * switches, the play-count pair, unlock thresholds, timeouts and entry flags, plus a newer layout
 * block. That block describes the lobby in three ways. subHallLayout maps a string key to each
 * LobbyEnterData entry. iconLayout splits side entrances into a top-right list and left-side
 * drawers, each holding IconLayoutSingleInfo items. hallLayoutAll nests LobbyEnterData in a list
 * of lists. Posters, the bottom button bar and pay-failure tips hang off the same root.
 */
using System.Collections.Generic;
using UnityEngine.Scripting;

namespace DDZ.UI
{
public class HallInfoVo
{
    public bool isPokerUnionAnchor { get; set; }
    //sessions场次
    public List<Sessions> sessions { get; set; }
    public SwitchConf switchConf { get; set; }
    public GamePlayCountCtrl gamePlayCountCtrl { get; set; }
    //达天的活动的天数限制
    public int registerDays { get; set; }
    //大厅解锁
    public int ptUnlockRank { get; set; }
    public int ptUnlockMatch { get; set; }
    public int loginDays { get; set; }
    public List<string> keepPopwndList { get; set; }
    public bool signInIcon { get; set; }
    //主播视频 主播二缺一的视频号
    public bool anchorVideosIcon { get; set; }
    /// <summary>
    /// hallTimeout and gameWinTimeout are bare integers, and this class fixes no unit for them.
    /// </summary>
    public int hallTimeout { get; set; }
    public int gameWinTimeout { get; set; }
    //主播匹配
    public AnchorMatchIconInfo anchorMatchIconInfo { get; set; }
    //竞技场入口icon
    public bool arenaIcon { get; set; }
    public PlayGuide playGuide { get; set; }
    /// <summary>
    /// 充值总额
    /// </summary>
    public int chargeTotal { get; set; }
    public bool mondayGift { get; set; }
    public bool pokerUnion { get; set; }
    //筹码挑战赛 入口是否开启
    public bool chipChallenge { get; set; }
    /// <summary>
    /// Paired with affinityChaoyueLeft below, which records whether this value has been claimed.
    /// </summary>
    public int affinityChaoyue { get; set; }

    /// <summary>
    /// 超越值领取次数， 0已领取，-1未领取
    /// </summary>
    public int affinityChaoyueLeft { get; set; }

    /// <summary>
    /// 绿色直播间
    /// </summary>
    public bool showLiveInfo { get; set; }

    /// <summary>
    /// 大厅广场新埋点
    /// </summary>
    public int isEnterHall { get; set; }
    
    #region 新大厅布局(5月份用的)
    
    public int defendingAnchor { get; set; }
    
    /// <summary>
    /// 新大厅结构
    /// 全部玩法列表
    /// </summary>
    public Dictionary<string, LobbyEnterData> subHallLayout { get; set; }
    
    /// <summary>
    /// 新大厅结构
    /// 左侧/顶部 玩法入口布局
    /// </summary>
    public IconLayoutInfo iconLayout { get; set; }
    
    /// <summary>
    /// 新大厅结构
    /// 活动海报
    /// </summary>
    public List<HallPosterInfo> posterLayout { get; set; }
    
    /// <summary>
    /// 新大厅结构
    /// 当前游戏内可显示的玩法icon, 玩法ID
    /// </summary>
    public HallShowLayoutData hallLayoutAll { get; set; }
    
    /// <summary>
    /// 支付失败弹窗配置
    /// </summary>
    public PayFailedConf payFailedConf { get; set; }

    /// <summary>
    /// 大厅底部按钮导航栏
    /// </summary>
    public List<DownBtnData> downButton { get; set; }

    #endregion 新大厅布局(5月份用的)
}

/// <summary>
/// 大厅底部按钮导航栏
/// </summary>
public class DownBtnData
{
    /// <summary>
    /// 大厅按钮
    /// </summary>
    public string button { get; set; }

    /// <summary>
    /// 按钮状态（0：默认不显示红点，1：显示红点）
    /// </summary>
    public int showType { get; set; }

    public string text { get; set; }
}

/// <summary>
/// The Preserve attribute on layout stops Unity's managed code stripping from removing the
/// property, so code that reaches it only through reflection still finds it.
/// </summary>
public class HallShowLayoutData
{
    //大厅装饰
    [Preserve]
    public List<List<LobbyEnterData>> layout { get; set; }

    //点击更多按钮，会以模态对话框显示热门筹码场
    public int hasMoreButton { get; set; }
}

/// <summary>
/// Has the same two members as LobbyIconInfo further down, but the classes share no base type, so
/// one cannot be passed where the other is expected.
/// </summary>
public class IconLayoutInfo
{
    //大厅右侧入口
    public List<LobbyIconLayoutData> topRight { get; set; }
    //大厅左侧入口
    public List<IconLayoutDrawer> left { get; set; }
}



/// <summary>
/// One side entrance. Its time members mix types: timestamp, endTime and taskEndTime are int while
/// leftTime is double. Its showType is a string, unlike the int showType on drawers and icon
/// groups.
/// </summary>
public class IconLayoutSingleInfo
{
    public string icon { get; set; }
    public int timestamp { get; set; }
    public int endTime { get; set; }
    public string desc { get; set; }
    public string iconUrl { get; set; }
    public string iconDescUrl { get; set; }
    public string iconName { get; set; }
    public bool show { get; set; }
    public int state { get; set; }
    public int taskEndTime { get; set; }
    public double leftTime { get; set; }
    public int sessionIndex { get; set; }
    public string clientPic { get; set; }
    
    public int defaultChildTabId { get; set; }
    public int isLocked { get; set; }
    public string showType { get; set; }
    public string tips { get; set; }
    public string bundlePlayMode { get; set; }
}



/// <summary>
/// 大厅自定义icon锁定状态
/// </summary>
public class LobbyIconLockCheckInfo
{
    /// <summary>
    /// Same names and types as the matching members of IconLayoutSingleInfo, so values copy across
    /// directly.
    /// </summary>
    public string icon { get; set; }
    public int isLocked { get; set; }
    public string tips { get; set; }
}

public class IconLayoutDrawer
{
    public int showType { get; set; }
    public string drawerIcon { get; set; }
    public string drawerName { get; set; }
    public string drawerId { get; set; }
    public List<IconLayoutSingleInfo> iconList { get; set; }
}

/// <summary>
/// A group of top-right icons that share one showType, the display state whose codes are listed on
/// the field below.
/// </summary>
public class LobbyIconLayoutData
{
    //0 默认隐藏 1 自动展开 2 到期 3 消失 5 一直展开 6 领取按钮带红点  9一直展开禁用resetTimestamp => 本地记录箭头状态 主要作用还是服务器可以有个广播
    public int showType { get; set; }
    public List<IconLayoutSingleInfo> iconList { get; set; }
}
//海报下发
public class HallPosterInfo
{
    public string posterUrl { get; set; }
    public int posterType { get; set; }//控制滚动显示样式
    public string jumpTo { get; set; }
    public List<string> tips { get; set; }
}

    public class DefendingAnchorInfo
    {
        public int location { get; set; }

        public int roomId { get; set; }

        public string playModeDesc { get; set; }
    }

public class IconList
{
    //图标id
    public int iconId { get; set; }
    //图标优先级排序，值越大越靠前
    public int sortId { get; set; }
    //普通状态下的图标地址
    public string iconUrl { get; set; }
    //图标名字的地址
    public string nameUrl { get; set; }
}

/// <summary>
/// Uses public fields rather than properties, unlike most classes here, so tools that read only
/// properties will not see them.
/// </summary>
public class AnchorMatchIconInfo
{
    public string name;
    public int code;
    public int state;			//0-未报名 1-已报名 2-报名已截止
    public bool show;
}



#region 大厅新结构

public class LobbyIconInfo
{
    //大厅右侧入口
    public List<LobbyIconLayoutData> topRight { get; set; }
    //大厅左侧入口
    public List<IconLayoutDrawer> left { get; set; }
}

public class LobbyPartnerInterActionInfo
{
    public List<Reward> rewards { get; set; }
}

public class LobbyNewPlayerPointerGuideInfo
{
    public PlayerPointerGuideInfo guideInfo { get; set; }
}

public class PlayerPointerGuideInfo
{
    public int guideTimes { get; set; }
    public List<string> guidePlayMode { get; set; }
}

public class RuChangKaInfo
{
    public string action { get; set; }
    public int userId { get; set; }
    public int gameId { get; set; }
    public List<EntryTicket> entryTickets { get; set; }
}

public class EntryTicket
{
    public string ticketName { get; set; }
    public string ticketType { get; set; }
    public string itemId { get; set; }
    public long chip { get; set; }
    public int leftCount { get; set; }
}

/// <summary>
/// Holds a list of Rewards, a different type from the Reward class used elsewhere in this
/// namespace.
/// </summary>
public class EntryTicketRewards
{
    public List<Rewards> rewards { get; set; }
}

/// <summary>
/// Adds clientParams to everything QuickStartGift carries; GetRoomBaseConfVo.entryTicketBundle is a
/// list of these.
/// </summary>
public class RuChangKaGift : QuickStartGift
{
    public clientParamsClass clientParams { get; set; }
}

/// <summary>
/// Display parameters for one entry bundle; originPrice is text while entryBundleCount is a long.
/// </summary>
public class clientParamsClass
{
    public string entryBundleType { get; set; }
    public string entryBundleTitle { get; set; }
    public string originPrice { get; set; }
    public string vipRange { get; set; }
    public string entryBundlePicName { get; set; }
    public long entryBundleCount { get; set; }
}


#endregion

public class PlayGuide
{
    public string msg { get; set; }
    public int guideCount { get; set; }
    public List<string> playModeList { get; set; }
}

/// <summary>
/// Holds a count plus separate tip texts for iOS and Android.
/// </summary>
public class PayFailedConf
{
    public int count { get; set; }
    public string tips_ios { get; set; }
    public string tips_android { get; set; }
}
}
