/*
 * Holds the event keys that the client reports, as public const strings grouped by feature with
 * #region blocks. The class has no methods, fields or state. Callers pass a member such as
 * GAEventId.ClickLobbyJujiButton wherever an event name is expected, and only the string value
 * travels; the member name is just a compile-time handle. Because the members are const, each
 * value is copied into every call site at compile time, so changing a value means rebuilding all
 * code that refers to it. Many member names differ from their values, and a few members share a
 * value with another member.
 */
using UnityEngine;


namespace DDZ
{
    /// <summary>
    /// Declared as a public non-static class with only const members, which C# treats as static.
    /// Access is always GAEventId.Name, and creating an instance gives nothing usable. Since the
    /// values are compile-time constants, they can serve as switch case labels and attribute
    /// arguments. Two members with the same value cannot both be case labels in one switch, because
    /// the compiler rejects the duplicate label.
    /// </summary>
    public class GAEventId
    {

        // 客户端上报时间
        public const string ErrorSend = "errorSend";


        #region 大厅

        /// <summary>
        /// 【进入房间】成功进入场次启动场的次数
        /// </summary>
        public const string ClickLobbyJujiButton = "ClickLobbyJujiButton";
        /// <summary>
        /// 【进入房间】点击聚集模式按钮打开聚集模式弹窗
        /// </summary>
        public const string OpenJujiWindow = "OpenJujiWindow";
        /// <summary>
        /// 【聚集模式】点击搜索主播按钮
        /// </summary>
        public const string ClickSearchButton = "ClickSearchButton";
        /// <summary>
        /// 【聚集模式】搜索主播成功打开主播选择列表
        /// </summary>
        public const string OpenZhuboList = "OpenZhuboList";
        /// <summary>
        /// 【聚集模式】点击取消聚集按钮
        /// </summary>
        public const string ClickQujujiButoon = "ClickQujujiButoon";
        /// <summary>
        /// 【聚集模式】匹配到主播的局数
        /// </summary>
        public const string MatchingZhubo = "MatchingZhubo";
        /// <summary>
        /// 【聚集模式】胜利次数单个主播（金币）
        /// </summary>
        public const string WinZhuboCoin = "WinZhuboCoin";
        /// <summary>
        /// 【聚集模式】单次支付失败
        /// </summary>
        public const string PayForMatchingZhuboFail = "PayForMatchingZhuboFail";
        /// <summary>
        ///【聚集模式】挑战次数
        /// </summary>
        public const string Battle = "Battle";
        /// <summary>
        ///【聚集模式】付费次数
        /// </summary>
        public const string TotalRecharge = "TotalRecharge";

        #endregion


        #region 竞技场

        /// <summary>
        /// The other keys in this region use upper snake case names with lower snake case values,
        /// such as arena_enter_room. This key is PascalCase and its value equals its name. Searches
        /// of reported data must use the value exactly as written.
        /// </summary>
        public const string ArenaWindowShow = "ArenaWindowShow";

        /// <summary>
        /// 用户点击竞技场大厅中“巅峰赛”或者“三国神将”的入口按钮，进入各项竞技场玩法的房间界面（跳转到牌桌界面）
        /// </summary>
        public const string ARENA_ENTER_ROOM = "arena_enter_room";

        /// <summary>
        /// 用户点击竞技场大厅中“巅峰赛”或者“三国神将”的入口按钮，进入各项竞技场玩法的房间界面（跳转到牌桌界面）
        /// </summary>
        public const string ARENA_HALL_CLICK = "arena_hall_click";

        /// <summary>
        /// 每局扣除门票积分次数（进入游戏成功）。每局消耗扣除门票对应积分次数。
        /// </summary>
        public const string ARENA_COST_SUCCEED = "arena_cost_succeed";

        /// <summary>
        /// 用户点击3.类型弹窗的“分享”icon按钮次数
        /// </summary>
        public const string ARENA_SHARE = "arena_share";

        /// <summary>
        /// 用户点击3.类型弹窗的“保存”按钮次数
        /// </summary>
        public const string ARENA_SAVE = "arena_save";

        /// <summary>
        /// 用户点击3.类型弹窗的“继续”按钮次数
        /// </summary>
        public const string ARENA_CONTINUE = "arena_continue";

        #endregion


        #region 登录页

        /// <summary>
        /// 登录页点击“微信登录”的次数
        /// </summary>
        public const string CL_SIGNIN = "CL_SIGNIN";

        /// <summary>
        /// 游戏启动流程统计
        /// </summary>
        public const string EnterGame = "EnterGame";

        /// <summary>
        /// 登录页面完成加载的次数
        /// </summary>
        public const string SceneLoginLoaded = "SceneLoginLoaded";

        /// <summary>
        /// 新三件套在登录页的弹窗数
        /// </summary>
        public const string NEW_SIGNIN = "NEW_SIGNIN";

        /// <summary>
        /// 点击登录按钮
        /// </summary>
        public const string SceneLoginBtnNum = "SceneLoginBtnNum";

        /// <summary>
        /// 加载登录3.5的点数
        /// </summary>
        public const string AwakeSdkLogin = "AwakeSdkLogin";


        /// <summary>
        /// ws重连超过5次
        /// </summary>
        public const string SDKLoginFail5 = "SDKLoginFail5";

        /// <summary>
        /// 收到有username 字段的systeminfo的次数
        /// </summary>
        public const string TCPOpened = "TCPOpened";

        /// <summary>
        /// ws绑定user 接口成功的次数。
        /// </summary>
        public const string BindUser = "BindUser";

        #endregion

        #region 打点

        /// <summary>
        /// The region title 打点 appears twice in a row. Region names need not be unique and affect
        /// only folding in the editor, not the compiled constants.
        /// </summary>
        public const string SceneHallLoaded = "SceneHallLoaded";

        #endregion

        #region 打点

        /// <summary>
        ///  点击退出二次确认框的确认按钮次数
        /// </summary>
        public const string LogOutGame = "LogOutGame";

        #endregion

        #region 日志调查

        /// <summary>
        /// The value is the lower snake case form of the member name. It is the text that gets
        /// reported, not the upper case identifier.
        /// </summary>
        public const string IOS_DOUYIN_SOURCE = "ios_douyin_source";

        #endregion
        #region 新大厅

        /// <summary>
        ///  退出二次确认框点击-确认按钮的次数
        /// </summary>
        public const string HallClickExitButton = "HallClickExitButton";

        /// <summary>
        ///  一级大厅点击“快速开始”的按钮的次数
        /// </summary>
        public const string ClickStartQuicklyInHall = "ClickStartQuicklyInHall";

        /// <summary>
        /// 一级大厅页面，点击顶部金币区域打开商城金币页的次数
        /// </summary>
        public const string ClickTopCoinButtonFromHall = "ClickTopCoinButtonFromHall";

        /// <summary>
        ///  一级大厅页面，点击顶部钻石区域打开商城钻石页的次数
        /// </summary>
        public const string ClickTopDiamondButtonFromHall = "ClickTopDiamondButtonFromHall";


        /// <summary>
        /// This key and ClickStartQuicklyInHall and ClickStartQuicklyInSubHall differ only in the
        /// text after In. Each is reported under its own value, so counts for the three entry
        /// points stay separate.
        /// </summary>
        public const string ClickStartQuicklyInThrHall = "ClickStartQuicklyInThrHall";
        
        #endregion

        #region 二级、三级大厅

        /// <summary>
        /// 新三级大厅页面，点击顶部金币区域打开商城金币页的次数
        /// </summary>
        public const string ClickTopCoinButtonFromSubHall = "ClickTopCoinButtonFromSubHall";

        /// <summary>
        /// 新三级大厅页面，点击顶部钻石区域打开商城钻石页的次数
        /// </summary>
        public const string ClickTopDiamondButtonFromSubHall = "ClickTopDiamondButtonFromSubHall";

        /// <summary>
        /// 房间(包括场次启动页面以及进入牌桌页面)中，点击顶部钻石区域打开商城钻石页的次数
        /// </summary>
        public const string ClickTopDiamondButtonFromRoom = "ClickTopDiamondButtonFromRoom";

        /// <summary>
        /// 进入游戏场次启动,下面应该是一样的
        /// </summary>
        public const string ClickStartQuicklyInSubHall = "ClickStartQuicklyInSubHall";

        /// <summary>
        /// 非会员级别加倍按钮点击
        /// </summary>
        public const string ClickJDButtonInSubHall = "ClickJDButtonInSubHall";


        #region 主界面玩法入口

        /// <summary>
        /// The region 二级、三级大厅 opened above is not closed until the second to last #endregion of the
        /// class. Every region from here down to 桌面任务引导 is nested inside it, which matters only for
        /// editor folding. These seven keys follow one ClickXInSubHall pattern, with values equal
        /// to their names.
        /// </summary>
        public const string ClickHejiInSubHall = "ClickHejiInSubHall";
        public const string ClickYuejuInSubHall = "ClickYuejuInSubHall";
        public const string ClickCanjuInSubHall = "ClickCanjuInSubHall";
        public const string ClickBaBaoInSubHall = "ClickBaBaoInSubHall";
        public const string ClickBigBangInSubHall = "ClickBigBangInSubHall";
        public const string ClickGanDengYanInSubHall = "ClickGanDengYanInSubHall";
        public const string ClickDarkCardButtonInSubHall = "ClickDarkCardButtonInSubHall";
        #endregion

        #region  背包界面

        /// <summary>
        /// The bag view uses a plain Open and Close pair, and each value equals its member name.
        /// </summary>
        public const string UIBagViewOpen = "UIBagViewOpen";
        public const string UIBagViewClose = "UIBagViewClose";

        #endregion

        #region 个人中心
        public const string UIPersonalInfoViewOpen = "UIPersonalInfoViewOpen";
        /// <summary>
        /// The closing key for this view ends in OpenClose, not Close as UIBagViewClose does. The
        /// same OpenClose suffix is used for the email, turntable, online reward, store, decoration
        /// and my-decoration views. Code that builds or matches these keys by suffix must accept
        /// both forms.
        /// </summary>
        public const string UIPersonalInfoViewOpenClose = "UIPersonalInfoViewOpenClose";
        #endregion

        #region 邮件物品
        /// <summary>
        /// Same Open/OpenClose pairing as the personal info view, with values equal to names.
        /// </summary>
        public const string UIEmailViewOpen = "UIEmailViewOpen";
        public const string UIEmailViewOpenClose = "UIEmailViewOpenClose";
        #endregion

        #region 幸运大转盘
        /// <summary>
        /// The turntable view keys follow the UIXViewOpen and UIXViewOpenClose pattern, which is
        /// separate from the OpenScreenPushTurntable keys in the next region.
        /// </summary>
        public const string UITurnPlateViewOpen = "UITurnPlateViewOpen";
        public const string UITurnPlateViewOpenClose = "UITurnPlateViewOpenClose";
        #endregion

        #region 开屏推送幸运大转盘
        /// <summary>
        /// Five keys here share the OpenScreenPushTurntable prefix. The two TurntableWatchVideoOver
        /// keys below drop that prefix, so a prefix search on OpenScreenPushTurntable will not
        /// return them.
        /// </summary>
        public const string OpenScreenPushTurntableShow = "OpenScreenPushTurntableShow";
        public const string OpenScreenPushTurntableClose = "OpenScreenPushTurntableClose";
        public const string OpenScreenPushTurntableStart = "OpenScreenPushTurntableStart";
        public const string OpenScreenPushTurntableSingleReward = "OpenScreenPushTurntableSingleReward";
        public const string OpenScreenPushTurntableThreeTimesReward = "OpenScreenPushTurntableThreeTimesReward";
        /// <summary>
        /// The WatchVideoOverFor keys pair with the actions declared above. ForStart goes with
        /// OpenScreenPushTurntableStart, and ForThreeTimesReward goes with
        /// OpenScreenPushTurntableThreeTimesReward.
        /// </summary>
        public const string TurntableWatchVideoOverForStart = "TurntableWatchVideoOverForStart";
        public const string TurntableWatchVideoOverForThreeTimesReward = "TurntableWatchVideoOverForThreeTimesReward";

        #endregion

        #region  公告界面

        /// <summary>
        /// The bulletin view uses Open and Close, not OpenClose.
        /// </summary>
        public const string UIBulletinActivityViewOpen = "UIBulletinActivityViewOpen";
        public const string UIBulletinActivityViewClose = "UIBulletinActivityViewClose";
        /// <summary>
        /// A click key that shares the UIBulletinActivity prefix but is not part of the open/close
        /// pair.
        /// </summary>
        public const string UIBulletinActivityZFBClick = "UIBulletinActivityZFBClick";

        #endregion

        #region 新手引导
        /// <summary>
        /// The reward key for the same newbie video, ClickNewbieVideoGetReward, is declared in a
        /// separate region further down.
        /// </summary>
        public const string ClickNewbieVideoClose = "ClickNewbieVideoClose";//关闭
        public const string ClickNewbieLobbyGuideTable = "ClickNewbieLobbyGuideTable";//点击大厅引导牌桌
        #endregion

        #region 公告-观看视频奖励
        public const string ActivityVideoRewardVideoOverForToReceived = "ActivityVideoRewardVideoOverForToReceived"; // 可领取状态-看完视频领取次数
        public const string ActivityVideoRewardGetReward = "ActivityVideoRewardGetReward"; // 领取红包
        public const string ActivityVideoRewardTabClick = "ActivityVideoRewardTabClick"; // 点击view_video活动页面tab点击
        #endregion


        #region 公告-诸葛捕鱼

        /// <summary>
        /// Distinct from ClickBigFishingIcon in the 捕鱼活动 region, so the two report separately.
        /// ClickBigDDZIcon, however, shares its value with ClickBigFishingIcon.
        /// </summary>
        public const string ClickActivityFishingIcon = "ClickActivityFishingIcon";

        #endregion

        #region 公告-1元首充

        /// <summary>
        /// The only key in its region. Its value spells the amount as the digit 1 inside a
        /// PascalCase name.
        /// </summary>
        public const string ActivityWindowToBuy1YuanShouChong = "ActivityWindowToBuy1YuanShouChong";

        #endregion

        #region 公告-捕鱼狂欢奖励
        /// <summary>
        /// 捕鱼奖励弹窗- 登录弹出次数
        /// </summary>
        public const string BuyuRewardLoginPopwnd = "BuyuRewardLoginPopwnd";

        /// <summary>
        /// 捕鱼活动入口显示
        /// </summary>
        public const string ClickActivityBuyuShow = "ClickActivityBuyuShow";

        /// <summary>
        /// The Buyu keys here and the Majiang keys in the next region follow one four-key pattern:
        /// LoginPopwnd, ClickActivityXShow, ClickXRewardBuling and ClickXRewardGoY.
        /// </summary>
        public const string ClickBuyuRewardBuling = "ClickBuyuRewardBuling"; // 捕鱼可补领-点击

        /// <summary>
        /// 捕鱼狂欢奖励-已获得前往捕鱼活动
        /// </summary>
        public const string ClickBuyuRewardGoFish = "ClickBuyuRewardGoFish";
        #endregion

        #region 公告-有球必应奖励
        /// <summary>
        /// 足球奖励弹窗- 登录弹出次数
        /// </summary>
        public const string MajiangRewardLoginPopwnd = "MajiangRewardLoginPopwnd";

        /// <summary>
        /// 足球人气值入口显示
        /// </summary>
        public const string ClickActivityMajiangShow = "ClickActivityMajiangShow";

        /// <summary>
        /// Mirrors ClickBuyuRewardBuling, with Majiang in place of Buyu. Its go-to key ends in
        /// GoMJ, where the Buyu one ends in GoFish.
        /// </summary>
        public const string ClickMajiangRewardBuling = "ClickMajiangRewardBuling";

        /// <summary>
        /// 足球狂欢奖励-已获得前往足球活动
        /// </summary>
        public const string ClickMajiangRewardGoMJ = "ClickMajiangRewardGoMJ";
        #endregion

        #region  在线奖励界面

        /// <summary>
        /// The online reward view has the Open/OpenClose pair plus two action keys,
        /// OnlineRewardClick and OnlineRewardGetReward.
        /// </summary>
        public const string UIOnlineRewardViewOpen = "UIOnlineRewardViewOpen";
        public const string UIOnlineRewardViewOpenClose = "UIOnlineRewardViewOpenClose";
        public const string OnlineRewardClick = "OnlineRewardClick";
        public const string OnlineRewardGetReward = "OnlineRewardGetReward";
        #endregion

        #region  版本更新界面
        /// <summary>
        /// The only key in its region.
        /// </summary>
        public const string ClickVersionUpdateNormalTipView = "ClickVersionUpdateNormalTipView";//关闭更新界面
        #endregion

        #region 商城业务

        /// <summary>
        /// 点击提示额度不足的立即购买按钮次数
        /// </summary>
        public const string ClickDiamondGoBuy = "ClickDiamondGoBuy";

        /// <summary>
        /// The store view also closes with the OpenClose suffix. ClickDiamondGoBuy above is
        /// reported separately from these view keys.
        /// </summary>
        public const string UIStoreViewOpen = "UIStoreViewOpen";
        public const string UIStoreViewOpenClose = "UIStoreViewOpenClose";

        #endregion


        #region 免费商城
        /// <summary>
        /// The diamond keys put the currency before Click (FreeStoreDiamondClickGetButton), while
        /// the coin keys put Click first (FreeStoreClickCoinGetButton). Both use the Vedio spelling
        /// in their WatchVedioOver keys, and reported data carries that exact text.
        /// </summary>
        public const string FreeStoreDiamondClickGetButton = "FreeStoreDiamondClickGetButton";
        public const string FreeStoreDiamondWatchVedioOver = "FreeStoreDiamondWatchVedioOver";
        public const string FreeStoreClickCoinGetButton = "FreeStoreClickCoinGetButton";
        public const string FreeStoreCoinWatchVedioOver = "FreeStoreCoinWatchVedioOver";
        #endregion


        #region 福卡商品
        /// <summary>
        /// The special keys include one Vedio key and two button keys that differ only in their
        /// Base or Multi ending.
        /// </summary>
        public const string FreeStoreSpecialWatchVedioOver = "FreeStoreSpecialWatchVedioOver";
        public const string FreeStoreSpecialClickButtonBase = "FreeStoreSpecialClickButtonBase";
        public const string FreeStoreSpecialClickButtonMulti = "FreeStoreSpecialClickButtonMulti";
        #endregion

        #region 福卡钱包
        /// <summary>
        /// The value keeps the capital GO of the member name, so a case-sensitive match must use
        /// GOToFukaByHallTop as written.
        /// </summary>
        public const string GOToFukaByHallTop = "GOToFukaByHallTop";
        #endregion

        #region 福卡兑换
        /// <summary>
        /// A second region with the same 福卡兑换 title appears further down and holds DuihuanTabClick.
        /// The four keys here report under their own values, not that one.
        /// </summary>
        public const string ClickExchangeTab = "ClickExchangeTab";
        public const string ClickExchangeRecordButton = "ClickExchangeRecordButton";
        public const string ClickExchangeRecordGetPieceButton = "ClickExchangeRecordGetPieceButton";
        public const string ClickExchangeTipGetPieceButton = "ClickExchangeTipGetPieceButton";
        #endregion

        #region 装扮界面

        /// <summary>
        /// Another view that closes with OpenClose.
        /// </summary>
        public const string UIDecorationViewOpen = "UIDecorationViewOpen";
        public const string UIDecorationViewOpenClose = "UIDecorationViewOpenClose";

        /// <summary>
        /// Show keys exist here for four tabs (Clock, AvatarBox, Bubble, Magic). The Buy keys below
        /// cover eleven tabs.
        /// </summary>
        public const string DecorationClockTabShow = "DecorationClockTabShow";
        public const string DecorationAvatarBoxTabShow = "DecorationAvatarBoxTabShow";
        public const string DecorationBubbleTabShow = "DecorationBubbleTabShow";
        public const string DecorationMagicTabShow = "DecorationMagicTabShow";
        
        /// <summary>
        /// Each Buy key follows DecorationXTabBuy, with the tab name in place of X. The values
        /// equal the names.
        /// </summary>
        public const string DecorationSceneTabBuy = "DecorationSceneTabBuy";
        public const string DecorationClockTabBuy = "DecorationClockTabBuy";
        public const string DecorationRoleTabBuy = "DecorationRoleTabBuy";
        public const string DecorationAvatarBoxTabBuy = "DecorationAvatarBoxTabBuy";
        public const string DecorationBubbleTabBuy = "DecorationBubbleTabBuy";
        public const string DecorationMagicTabBuy = "DecorationMagicTabBuy";
        public const string DecorationHeadTabBuy = "DecorationHeadTabBuy";
        public const string DecorationToolsTabBuy = "DecorationToolsTabBuy";
        public const string DecorationEffectTabBuy = "DecorationEffectTabBuy";
        public const string DecorationVoiceTabBuy = "DecorationVoiceTabBuy";
        public const string DecorationTreasureTabBuy = "DecorationTreasureTabBuy";
        /// <summary>
        /// A single key for tab clicks, whichever tab is chosen. The key itself does not name the
        /// tab.
        /// </summary>
        public const string DecorationClickTab = "DecorationClickTab";

        /// <summary>
        /// The value use_role is lower snake case and looks nothing like the member name. Searching
        /// reported data for RoleShowView will not find it.
        /// </summary>
        public const string RoleShowView_useRole = "use_role";
        #endregion

        #region 我的装扮界面

        /// <summary>
        /// The my-decoration view also closes with OpenClose.
        /// </summary>
        public const string UIMyDecorationViewOpen = "UIMyDecorationViewOpen";

        public const string UIMyDecorationViewOpenClose = "UIMyDecorationViewOpenClose";

        /// <summary>
        /// The value use_decoration parallels use_role in the previous region rather than the
        /// DecorationX naming around it.
        /// </summary>
        public const string DecorationClickUse = "use_decoration";

        #endregion



        #region 捕鱼活动

        /// <summary>
        /// The popup fish window has Open, Close and Click keys, with values equal to names.
        /// </summary>
        public const string OpenPopupFishWindow = "OpenPopupFishWindow";

        public const string ClosePopupFishWindow = "ClosePopupFishWindow";

        public const string ClickPopupFishWindow = "ClickPopupFishWindow";

        /// <summary>
        /// ClickBigDDZIcon further down has this exact value. Both members therefore report as
        /// ClickBigFishingIcon, and the reported data cannot tell which one was used.
        /// </summary>
        public const string ClickBigFishingIcon = "ClickBigFishingIcon";

        /// <summary>
        ///  非每日渔场活动弹窗
        /// </summary>
        public const string EnterFishingSuccess = "EnterFishingSuccess";

        /// <summary>
        /// 每日奖励、每日宝箱、渔场BOSS奖励弹窗-中的二级入口
        /// </summary>
        public const string EnterFishingFail = "EnterFishingFail";

        /// <summary>
        /// DNFishStart, DNFishRetry and DNFishSuccess have DDZ counterparts near the end of the
        /// class. Unlike the Fishing keys above, those counterparts carry distinct values of their
        /// own.
        /// </summary>
        public const string DNFishStart = "DNFishStart";

        public const string DNFishRetry = "DNFishRetry";

        public const string DNFishSuccess = "DNFishSuccess";

        #endregion


        #region 有鱼必应

        /// <summary>
        /// The Mahjong icon key. The other keys in this region abbreviate Mahjong as MJ in their
        /// names but spell it out in their values.
        /// </summary>
        public const string ClickBigMahjongIcon = "ClickBigMahjongIcon";

        /// <summary>
        /// 点击主界面buff鱼按钮&  点击诸葛拼图&  点击常捕鱼&  顶部新增鱼&  底部大保箱&  触发关卡	五个入口点击统一
        /// </summary>
        public const string EnterMJ = "enterMahjong";

        /// <summary>
        /// 填写bonusHero为1
        /// </summary>
        public const string WatchMJAd = "adMahjong";

        /// <summary>
        /// As with EnterMJ and WatchMJAd, the name says MJ while the reported value says Mahjong,
        /// here stateInMahjong.
        /// </summary>
        public const string StateInMJ = "stateInMahjong";

        #endregion


        #region 新手红包

        /// <summary>
        /// Two new-user red envelope keys, one for the hall button and one for the game entry, with
        /// values equal to names.
        /// </summary>
        public const string ClickRedEnvelopeInHall = "ClickRedEnvelopeInHall";

        public const string ClickGameInRedEnvelope = "ClickGameInRedEnvelope";


        #endregion

        #region 欢迎新人

        /// <summary>
        /// Open and Close keys for the welcome window, with values equal to names.
        /// </summary>
        public const string OpenWelcomeNewWindow = "OpenWelcomeNewWindow";

        public const string CloseWelcomeNewWindow = "CloseWelcomeNewWindow";


        #endregion



        #region 新手挽留

        /// <summary>
        /// The retention window has Open and Close keys. Four ClickXInRetention keys follow, one
        /// for each option in the window.
        /// </summary>
        public const string OpenRetentionWindow = "OpenRetentionWindow";

        public const string CloseRetentionWindow = "CloseRetentionWindow";

        public const string ClickFishInRetention = "ClickFishInRetention";

        public const string ClickRedEnvelopeInRetention = "ClickRedEnvelopeInRetention";

        public const string ClickRestInRetention = "ClickRestInRetention";

        public const string ClickDeskTaskInRetention = "ClickDeskTaskInRetention";



        #endregion


        #region 大厅反馈

        /// <summary>
        /// One hall click key, an Open/Close pair for the feedback window, and SubmitFeedback.
        /// </summary>
        public const string ClickFeedbackInHall = "ClickFeedbackInHall";

        public const string OpenFeedbackWindow = "OpenFeedbackWindow";

        public const string CloseFeedbackWindow = "CloseFeedbackWindow";

        public const string SubmitFeedback = "SubmitFeedback";

        #endregion


        #region 新手红包任务

        /// <summary>
        /// 大厅按钮点击(需要前端K日志)
        /// </summary>
        public const string ClickRedEnvelopeTaskIcon = "ClickRedEnvelopeTaskIcon";

        /// <summary>
        /// 打开极速红包任务窗口(需要前端K日志)
        /// </summary>
        public const string OpenRedEnvelopeTaskWindow = "OpenRedEnvelopeTaskWindow";

        /// <summary>
        /// 关闭极速红包任务窗口(需要前端K日志)
        /// </summary>
        public const string CloseRedEnvelopeTaskWindow = "CloseRedEnvelopeTaskWindow";


        #endregion



        #region 新手引导视频

        /// <summary>
        /// This reward key pairs with ClickNewbieVideoClose in the earlier 新手引导 region.
        /// </summary>
        public const string ClickNewbieVideoGetReward = "ClickNewbieVideoGetReward";

        #endregion


        #region 捕鱼RV引导弹窗

        /// <summary>
        /// Precedes the two documented keys in this region. Its value extends ClickFishRVBtn with
        /// GoToFish, so it reports separately from that key.
        /// </summary>
        public const string ClickFishRVBtnGoToFish = "ClickFishRVBtnGoToFish";

        /// <summary>
        /// 鱼多多按钮点击 每次点击鱼多多图标
        /// 该事件检测大厅看广告前端入口
        /// </summary>
        public const string ClickFishRVBtn = "ClickFishRVBtn";

        /// <summary>
        /// 鱼多多按钮点击 每次看完捕鱼广告后
        /// 该事件检测大厅看广告后端发奖
        /// </summary>
        public const string LookFishRVADS = "LookFishRVADS";

        #endregion
        #region 新七日签到
        /// <summary>
        /// 新七日弹窗,登录弹出次数
        /// </summary>
        public const string LoginOnPopSevenDaySignIn = "LoginOnPopSevenDaySignIn";

        public const string ClickLobbySevenDayButton = "ClickLobbySevenDayButton"; // 大厅按钮点击

        public const string ClickSevenDayExchangeButton = "ClickSevenDayExchangeButton"; // 界面去福卡兑换(按钮点击)     --页面改动点

        public const string ClickSevenDayStartGameButton = "ClickSevenDayStartGameButton"; // 界面开始游戏(点击)          --页面改动点

        /// <summary>
        /// 弹窗领取奖励(点击)
        /// </summary>
        public const string ClickSevenDayGetRewardOnPopwnd = "ClickSevenDayGetRewardOnPopwnd";

        /// <summary>
        /// 弹窗关闭窗口(点击)
        /// </summary>
        public const string ClickSevenDayCloseWindOnPopwnd = "ClickSevenDayCloseWindOnPopwnd";


        #endregion



        #region 神米商城
        /// <summary>
        /// The value shenmi_btn follows the lower snake case _btn suffix used by many later keys,
        /// not the member name. The matching window key uses the _win suffix.
        /// </summary>
        public const string ClickMysteryShopIcon = "shenmi_btn";

        /// <summary>
        /// The coin key declared right after this line is the counterpart of
        /// ClickTopDiamondButtonFromRoom, which sits in the 二级、三级大厅 region. The region a key sits
        /// in does not affect its value.
        /// </summary>
        public const string MysteryShopShow = "shenmistore_win";

        /// <summary>
        /// 房间(包括场次启动页面以及进入牌桌页面)中，点击顶部金币区域打开商城金币页的次数
        /// </summary>
        public const string ClickTopCoinButtonFromRoom = "ClickTopCoinButtonFromRoom";

        #endregion

        #region 新三件套
        /// <summary>
        /// These three keys use lower camel case names and values, unlike the PascalCase keys
        /// around them.
        /// </summary>
        public const string newSignInWindowPopedUp = "newSignInWindowPopedUp";
        public const string newSignInWindowSignIn = "newSignInWindowSignIn";
        public const string newSignInWindowGetOneMore = "newSignInWindowGetOneMore";

        #endregion

        #region 常规签到
        /// <summary>
        /// The seven normal sign-in keys combine ToReceived, Multiple and Extra. Each
        /// WatchVideoOverFor key names the reward step it completes, such as
        /// NormalSignInWatchVideoOverForExtraMultipleReceived for
        /// NormalSignInToExtraMultipleReceived.
        /// </summary>
        public const string NormalSignInToReceived = "NormalSignInToReceived";
        public const string NormalSignInToMultipleReceived = "NormalSignInToMultipleReceived";
        public const string NormalSignInWatchVideoOverForMultipleReceived = "NormalSignInWatchVideoOverForMultipleReceived";
        public const string NormalSignInExtraReceived = "NormalSignInExtraReceived";
        public const string NormalSignInWatchVideoOverForExtraReceived = "NormalSignInWatchVideoOverForExtraReceived";
        public const string NormalSignInToExtraMultipleReceived = "NormalSignInToExtraMultipleReceived";
        public const string NormalSignInWatchVideoOverForExtraMultipleReceived = "NormalSignInWatchVideoOverForExtraMultipleReceived";
        #endregion

        #region 天天翻翻乐

        /// <summary>
        /// The video key ends ForOpenHongbao and pairs with TableFanjiangOpenHongbao.
        /// ClickGoldbaoCloseBtn does not share the TableFanjiang prefix.
        /// </summary>
        public const string TableFanjiangWatchVideoOverForOpenHongbao = "TableFanjiangWatchVideoOverForOpenHongbao";
        public const string TableFanjiangOpenHongbao = "TableFanjiangOpenHongbao";
        public const string ClickGoldbaoCloseBtn = "ClickGoldbaoCloseBtn";
        #endregion

        #region 破产礼包 + 补偿礼包

        /// <summary>
        /// The Pochan and Baopei keys follow one shape: ToReceived, plus
        /// WatchVideoOverForToReceived for the video path.
        /// </summary>
        public const string PochanToReceived = "PochanToReceived";
        public const string PochanWatchVideoOverForToReceived = "PochanWatchVideoOverForToReceived";
        public const string BaopeiToReceived = "BaopeiToReceived";
        public const string BaopeiWatchVideoOverForToReceived = "BaopeiWatchVideoOverForToReceived";
        #endregion

        #region 桌面引导

        /// <summary>
        /// Three guide keys. The QuickLogin variant reports separately from ClickGuideGoBuyu.
        /// </summary>
        public const string ClickGuideGoRank = "ClickGuideGoRank";
        public const string ClickGuideGoBuyu = "ClickGuideGoBuyu";
        public const string ClickGuideGoBuyuQuickLogin = "ClickGuideGoBuyuQuickLogin";
        #endregion

        #region 渔场鱼币活动弹窗窗口

        /// <summary>
        /// Opens the set of three keys for this window. The close and go-to-fish keys already carry
        /// their own notes.
        /// </summary>
        public const string OpenFishCoinWindow = "OpenFishCoinWindow";

        public const string CloseFishCoinWindow = "CloseFishCoinWindow"; //关闭渔场鱼币活动窗口

        public const string GoFishInCoinWindow = "GoFishInCoinWindow";// 去捕鱼
        #endregion

        #region 加倍羽拍

        /// <summary>
        /// Open, Close and Click keys for the double reward window, with values equal to names.
        /// </summary>
        public const string OpenDoubleRewardWindow = "OpenDoubleRewardWindow";

        public const string CloseDoubleRewardWindow = "CloseDoubleRewardWindow";

        public const string ClickDoubleRewardWindow = "ClickDoubleRewardWindow";

        #endregion

        #region 弹窗反馈

        /// <summary>
        /// A good and a bad feedback key that differ only in the middle word.
        /// </summary>
        public const string ClickFeedbackGoodBack = "ClickFeedbackGoodBack";

        public const string ClickFeedbackBadBack = "ClickFeedbackBadBack";

        #endregion

        #region 1元购系列

        public const string ClickOneGiftClose = "ClickOneGiftClose";//关闭

        public const string ClickOneGiftLeft = "ClickOneGiftLeft";//点击左边

        public const string ClickOneGiftRight = "ClickOneGiftRight";//点击右边

        /// <summary>
        /// The value spells Jipaoqi while the member name spells Jipaiqi. Reported data holds
        /// OneGiftShowJipaoqi, so searches must use that text.
        /// </summary>
        public const string OneGiftShowJipaiqi = "OneGiftShowJipaoqi";//出现记牌器的1元购弹窗数/箭头点击箭头依次轮换

        public const string OneGiftShowKandipai = "OneGiftShowKandipai";//出现看底牌的1元购弹窗数/箭头点击箭头依次轮换

        public const string OneGiftShowChaojijiabei = "OneGiftShowChaojijiabei";//出现超级加倍的1元购弹窗数/箭头点击箭头依次轮换

        public const string OneGiftShowDiamond = "OneGiftShowDiamond";//出现钻石领取记牌器道具(2w鱼蛋道具)的1元购弹窗数
         

        #endregion

        #region 福卡兑换

        /// <summary>
        /// 顶部页签点击,不区分tab1; tab2; tab38
        /// </summary>
        public const string DuihuanTabClick = "DuihuanTabClick";
        #endregion

        #region 宝箱

        public const string BaoXiangTabClick = "BaoXiangTabClick";// 页签点击,不区分 buyWin , payWin, chargeActWin

        public const string BaoXiangBuyClick = "BaoXiangBuyClick";// 点击购买,包含消耗2种值(福卡,钻石值),区分不同宝箱

        public const string BaoXiangQueRenClick = "BaoXiangQueRenClick";//点击确认购买,包含消耗1种值(钻石值),区分不同宝箱

        public const string BaoXiangBuyAgainClick = "BaoXiangBuyAgainClick";// 购买打开成功后再次购买,包含消耗2种值(福卡,钻石值),区分不同宝箱
        #endregion

        #region VIP会员系统

        public const string VipLobbyEntrance = "VipLobbyEntrance"; // VIP大厅入口	点击大厅VIP入口

        public const string VipPersonalEntrance = "VipPersonalEntrance"; // VIP个人界面入口	通过个人信息界面进入VIP界面
        public const string VipMainToShop = "VipMainToShop"; // 主界面到商城	主界面点击按钮跳转商城

        public const string VipDailyToDetail = "VipDailyToDetail"; // 天次月度详情	点击查看详情

        public const string VipLevelUpToDetail = "VipLevelUpToDetail"; // 里程碑奖励获取	搭档礼包打开

        #endregion

        #region 定时福卡红包广告界面

        /// <summary>
        /// Entrance, WatchVedio and Close keys share the AdTimeLobby prefix. The Vedio spelling is
        /// part of the reported value.
        /// </summary>
        public const string AdTimeLobbyEntrance = "AdTimeLobbyEntrance";
        public const string AdTimeLobbyWatchVedio = "AdTimeLobbyWatchVedio";
        public const string AdTimeLobbyClose = "AdTimeLobbyClose";

        #endregion


        #region 牌局结束弹窗

        public const string GameWinPopMianShu = "GameWinPopMianShu"; //弹窗免输卡

        public const string GameWinPopBaoPei = "GameWinPopBaoPei"; //补偿礼包

        public const string GameWinPopFanBeiGift = "GameWinPopFanBeiGift"; //翻倍次数礼包

        /// <summary>
        /// Three keys in this region spell Vidoe in both name and value (GameWinPopFanBeiVidoe,
        /// GameWinClickFanBeiVidoe, GameWinReceiveFanBeiVidoe), and reported data carries that
        /// spelling.
        /// </summary>
        public const string GameWinPopFanBeiVidoe = "GameWinPopFanBeiVidoe"; //翻倍次数广告

        public const string GameWinClickFanBeiVidoe = "GameWinClickFanBeiVidoe"; //翻倍次数广告点击领取

        public const string GameWinReceiveFanBeiVidoe = "GameWinReceiveFanBeiVidoe"; //翻倍次数广告领取成功

        public const string GameWinPopPoChanGift = "GameWinPopPoChanGift"; //破产礼包

        public const string GameWinPopJiuJiJin = "GameWinPopJiuJiJin"; //救济金领取（获取完成可领取）
        public const string GameWinClickJiuJiJin = "GameWinClickJiuJiJin"; //救济金点击打开广告

        public const string GameWinPopZhuanYun = "GameWinPopZhuanYun"; //转运次数（弹窗）

        public const string GameWinPopUpgrade = "GameWinPopUpgrade"; //升级提示（获取完成可领取）
        public const string GameWinClickContinue = "GameWinClickContinue";//点击继续
        public const string GameWinClickUpgrade = "GameWinClickUpgrade";//点击升级
        #endregion

        #region 存钱罐

        public const string showPiggyBank = "showPiggyBank"; //1.首页存钱罐弹出提示的次数

        public const string clickPiggyBankRules = "clickPiggyBankRules"; //2.点击规则提示的的次数

        public const string clickPiggyBankBuyButton = "clickPiggyBankBuyButton"; //3.点击首页弹出的三个购买按钮的次数

        /// <summary>
        /// Most piggy bank keys start with a lowercase letter. This one starts with an uppercase B,
        /// so a case-sensitive match needs BuyPiggyBankSuccess as written.
        /// </summary>
        public const string BuyPiggyBankSuccess = "BuyPiggyBankSuccess"; //4.购买成功的次数

        #endregion

        #region 游戏流程与浏览

        /// <summary>
        /// Game flow keys with values equal to names, mostly in lower camel case.
        /// </summary>
        public const string enterGameSuccess = "enterGameSuccess";
        public const string finishGame = "finishGame";
        public const string oneMinuteLog = "oneMinuteLog";
        public const string viewClick = "viewClick";
        public const string viewingTime = "viewingTime";
        public const string ClickVideo = "ClickVideo";
        /// <summary>
        /// The value viedotoRoom is reported exactly as spelled.
        /// </summary>
        public const string viedotoRoom = "viedotoRoom";
        public const string LobbyOrGameWinViewClick = "LobbyOrGameWinViewClick";
        public const string LobbyOrGameWinViewingTime = "LobbyOrGameWinViewingTime";

        #endregion

        #region 充值与礼包

        /// <summary>
        /// Four keys for charge logging and gift display, click and success, with values equal to
        /// names.
        /// </summary>
        public const string chargeLog = "chargeLog";
        public const string giftShow = "giftShow";
        public const string giftChargeClick = "giftChargeClick";
        public const string giftChargeSuccess = "giftChargeSuccess";

        #endregion

        #region 绑定手机

        /// <summary>
        /// The bind phone keys cover show, click, submit and login, with values equal to names.
        /// </summary>
        public const string bindPhoneShow = "bindPhoneShow";
        public const string bindPhoneClick = "bindPhoneClick";
        public const string bindPhoneSubmit = "bindPhoneSubmit";
        public const string bindPhoneLogin = "bindPhoneLogin";

        #endregion

        #region 摇一摇充值

        /// <summary>
        /// Two shake charge keys end in BtnClick and WindowShow. The third, shakeCharge, has no
        /// suffix.
        /// </summary>
        public const string shakeChargeBtnClick = "shakeChargeBtnClick";
        public const string shakeChargeWindowShow = "shakeChargeWindowShow";
        public const string shakeCharge = "shakeCharge";

        #endregion

        #region 自选礼包

        /// <summary>
        /// Both values start with zixuan, not the zhouyi of the member names: zixuanlibao and
        /// zixuan_button.
        /// </summary>
        public const string zhouyiGiftShow = "zixuanlibao";
        public const string zhouyiGiftBtnClick = "zixuan_button";

        #endregion

        #region 回归

        /// <summary>
        /// comeBack reports back2_btn and comeBack3 reports back3_btn, while comeBackWin reports
        /// its own name.
        /// </summary>
        public const string comeBack = "back2_btn";
        public const string comeBackWin = "comeBackWin";
        public const string comeBack3 = "back3_btn";

        #endregion

        #region 福袋

        /// <summary>
        /// Button click and window show keys for the blessing bag, with values equal to names.
        /// </summary>
        public const string blessingBagBtnClick = "blessingBagBtnClick";
        public const string blessingBagWindowShow = "blessingBagWindowShow";

        #endregion

        #region 新残局

        /// <summary>
        /// Nine keys share the newCanju prefix and follow the level flow: window, button, enter,
        /// success or fail, replay, back to hall, heart change and out card list.
        /// </summary>
        public const string newCanjuWindowShow = "newCanjuWindowShow";
        public const string newCanjuBtnClick = "newCanjuBtnClick";
        public const string newCanjuEnterLevel = "newCanjuEnterLevel";
        public const string newCanjuLevelSuccess = "newCanjuLevelSuccess";
        public const string newCanjuLevelFail = "newCanjuLevelFail";
        public const string newCanjuReplayLevel = "newCanjuReplayLevel";
        public const string newCanjuBackHall = "newCanjuBackHall";
        public const string newCanjuHeartChange = "newCanjuHeartChange";
        public const string newCanjuOutCardList = "newCanjuOutCardList";

        #endregion

        #region 复活礼包

        /// <summary>
        /// An up and a down key for the resurgence gift, with values equal to names.
        /// </summary>
        public const string resurgenceGiftUp = "resurgenceGiftUp";
        public const string resurgenceGiftDown = "resurgenceGiftDown";

        #endregion

        #region 玩法破产与碎片

        /// <summary>
        /// Several keys here differ from their member names. For example talvarioBankrupt sends
        /// "qwBankrupt" and GDYTableCoins sends "GDYMatchCoin". Only the value is reported.
        /// </summary>
        public const string gdyBankrupt = "gdyBankrupt";
        public const string talvarioBankrupt = "qwBankrupt";
        public const string exchange = "exchange";
        public const string GDYTableCoins = "GDYMatchCoin";
        public const string TALVARIOTableCoins = "QWMatchCoin";
        /// <summary>
        /// The babao keys report under match-prefixed values: matchClick, matchCoin, matchBroken
        /// and matchSettlement. babaoBaoCards reports showBaopai. None of these contain babao.
        /// </summary>
        public const string babaoTableClick = "matchClick";
        public const string babaoTableCoins = "matchCoin";
        public const string baobaoBankrupt = "matchBroken";
        public const string babaoPlayOver = "matchSettlement";
        public const string babaoBaoCards = "showBaopai";
        /// <summary>
        /// The value equals the member name, chaoyue_btn. SpokemanConstActivity_Btn further down
        /// reports chaoyuehuodong, which is a separate key.
        /// </summary>
        public const string chaoyue_btn = "chaoyue_btn";

        #endregion

        #region 问卷

        /// <summary>
        /// Result, open-window and click keys for the questionnaire, with values equal to names.
        /// </summary>
        public const string wenjuanResult = "wenjuanResult";
        public const string wenjuanOpenWindow = "wenjuanOpenWindow";
        public const string wenjuanClick = "wenjuanClick";

        #endregion

        #region 界面点击与聊天

        /// <summary>
        /// The values describe screen levels, not the member names: LobbyClick reports
        /// mainInterfaceClick and ModeClick reports secondInterfaceClick.
        /// </summary>
        public const string LobbyClick = "mainInterfaceClick";
        public const string ModeClick = "secondInterfaceClick";
        public const string PlayModeGuide = "playModeGuide";
        /// <summary>
        /// The chat keys report short lowercase values, tapmsgbtn and sendmsg.
        /// </summary>
        public const string chatButtonClick = "tapmsgbtn";
        public const string sendChatMsg = "sendmsg";
        public const string shutDownAction = "shutDownAction";
        public const string roomIdChangeInTable = "roomIdChangeInTable";

        #endregion

        #region 狂欢活动

        /// <summary>
        /// Ten keys share the carnival prefix, and most values equal their names.
        /// </summary>
        public const string carnivalShow = "carnivalShow";
        public const string carnivalEnter = "carnivalEnter";
        public const string carnivalTabClick = "carnivalTabClick";
        public const string carnivalRuleClick = "carnivalRuleClick";
        public const string carnivalSupremeBuyClick = "carnivalSupremeBuyClick";
        public const string carnivalSupremeBuySuccess = "carnivalSupremeBuySuccess";
        /// <summary>
        /// Two values differ from their names. carnivalSignClick reports carnivalSignNormalClick,
        /// and carnivalGiftClick reports carnivalgiftClick with a lowercase g.
        /// </summary>
        public const string carnivalSignClick = "carnivalSignNormalClick";
        public const string carnivalGiftClick = "carnivalgiftClick";
        public const string carnivalGiftSuccess = "carnivalGiftSuccess";
        public const string carnivalChanllengeClick = "carnivalChanllengeClick";

        #endregion

        #region VIP点击与领奖

        /// <summary>
        /// Click and reward receive keys for VIP, separate from the VipX keys in the VIP会员系统
        /// region.
        /// </summary>
        public const string vipClickEvent = "vipClickEvent";
        public const string vipRewardReceive = "vipRewardReceive";

        #endregion

        #region 五星好评

        /// <summary>
        /// Five-star keys with values equal to names. GoodComments drops the fiveStar prefix.
        /// </summary>
        public const string fiveStarShow = "fiveStarShow";
        public const string fiveStarClickAIHelp = "fiveStarClickAIHelp";
        public const string fiveStarClickGoodComment = "fiveStarClickGoodComment";
        public const string fiveStarReward = "fiveStarReward";
        public const string GoodComments = "GoodComments";

        #endregion

        #region 举报与其他活动入口

        /// <summary>
        /// This region mixes unrelated entry keys. Values range from names copied as-is to short
        /// lower snake case forms such as enter_jubao and jubao_button.
        /// </summary>
        public const string CL_EGM = "CL_EGM";
        public const string Enter_Report = "enter_jubao";
        public const string Report_Button = "jubao_button";
        public const string EndReport_Button = "end_jubao_button";
        public const string GoldenPigBtn = "GoldenPigBtn";
        public const string GoldenPigBtnWin = "GoldenPigBtnWin";
        /// <summary>
        /// NO_COIN reports noCoins and DAILY_STARCOIN_CLICK reports dailystarClick, so the upper
        /// case names are not the reported text.
        /// </summary>
        public const string NO_COIN = "noCoins";
        public const string DAILY_STARCOIN_CLICK = "dailystarClick";
        public const string HandCuoPai = "handCuopai";
        public const string UnionEvent = "unionEvent";
        /// <summary>
        /// The value ns_btn shares nothing with the member name YearMonsterEvent.
        /// </summary>
        public const string YearMonsterEvent = "ns_btn";
        public const string FriendEvent = "friendEvent";
        public const string XueLiuCardRotateEvent = "xueliuCardRotateEvent";
        public const string TomorrowGift = "tomorrow_gift";
        public const string NewUserBtnEvent = "new_user_btn";
        public const string NewUserGuideEvent = "new_user_guide";
        public const string ThemeSetEvent = "themeSet";
        /// <summary>
        /// The Doushen and DragonPalace keys continue the ClickTopXButtonFromY pattern used for
        /// Hall, SubHall and Room, one coin and one diamond key per place.
        /// </summary>
        public const string ClickTopCoinButtonFromDoushen = "ClickTopCoinButtonFromDoushen";
        public const string ClickTopDiamondButtonFromDoushen = "ClickTopDiamondButtonFromDoushen";
        /// <summary>
        /// doushen_btn and doushen_window use the _btn and _window suffixes. Other keys here use
        /// _win for windows instead.
        /// </summary>
        public const string ClickDoushenBtn = "doushen_btn";
        public const string DoushenWindow = "doushen_window";
        public const string SendBag = "sendBag";
        public const string VIDEOCLICK = "videoclick";
        public const string ClickTopCoinButtonFromDragonPalace = "ClickTopCoinButtonFromDragonPalace";
        public const string ClickTopDiamondButtonFromDragonPalace = "ClickTopDiamondButtonFromDragonPalace";
        public const string DragonPalaceDraw = "DragonPalaceDraw";
        public const string DragonPalaceMission = "DragonPalaceMission";
        /// <summary>
        /// ClickBigDDZIcon, EnterDDZSuccess and EnterDDZFail carry the same values as
        /// ClickBigFishingIcon, EnterFishingSuccess and EnterFishingFail. Each pair reports as one
        /// event, and a switch cannot list both members of a pair as cases.
        /// </summary>
        public const string ClickBigDDZIcon = "ClickBigFishingIcon";
        public const string EnterDDZSuccess = "EnterFishingSuccess";
        public const string EnterDDZFail = "EnterFishingFail";
        /// <summary>
        /// Unlike the three keys above, the DNDDZ keys have their own values, so they stay apart
        /// from DNFishStart, DNFishRetry and DNFishSuccess.
        /// </summary>
        public const string DNDDZStart = "DNDDZStart";
        public const string DNDDZRetry = "DNDDZRetry";
        public const string DNDDZSuccess = "DNDDZSuccess";
        /// <summary>
        /// GameGuideRewardClick and GameGuideWindow report playGuide_btn and playGuide_window,
        /// keeping a capital G inside the value.
        /// </summary>
        public const string GameGuideRewardClick = "playGuide_btn";
        public const string GameGuideWindow = "playGuide_window";
        public const string CommonActivity = "common_activity";
        /// <summary>
        /// RichManClick reports dice_roll_btn and RichManRandomTrigger reports random_trigger.
        /// </summary>
        public const string RichManClick = "dice_roll_btn";
        public const string RichManRandomTrigger = "random_trigger";
        public const string Coinrush_Btn = "coinrush_btn";
        public const string Broadcast_Btn = "broadcast_btn";
        public const string LuckyHunt_Btn = "luckyHunt_btn";
        /// <summary>
        /// Three spellings of lucky hunt appear among these values: luckyHunt_btn, lucky_roll_btn
        /// for DailyTreasureHunt_Btn, and lucky_hunt_enter and its siblings. They report as
        /// separate events.
        /// </summary>
        public const string DailyTreasureHunt_Btn = "lucky_roll_btn";
        public const string SpokemanConstActivity_Btn = "chaoyuehuodong";
        public const string Partner_Btn = "companion_btn";
        public const string Treasure_box_btn = "treasure_box_btn";
        public const string ShopBox_Btn = "shopBox_btn";
        public const string CommonPatFace_Btn = "commonPatFace_btn";
        public const string CommonPatFace_Window = "commonPatFace_window";
        /// <summary>
        /// The three ChunJieZhuTi keys report xinchun_btn, xinchun_window and seeourtongban_btn.
        /// </summary>
        public const string ChunJieZhuTi_Btn = "xinchun_btn";
        public const string ChunJieZhuTi_View = "xinchun_window";
        public const string ChunJieZhuTi_Click_UserInfo = "seeourtongban_btn";
        /// <summary>
        /// FanIntimacy reports affinity_click.
        /// </summary>
        public const string FanIntimacy = "affinity_click";
        public const string Drawer_Click = "drawer_click";
        /// <summary>
        /// CumulativeRecharge reports cumul_recharge_btn. SumPay further down reports sum_pay,
        /// which is a separate key.
        /// </summary>
        public const string CumulativeRecharge = "cumul_recharge_btn";
        public const string GuanZhan_Btn = "guanzhan_btn";
        /// <summary>
        /// The luckyHunt set covers enter, main and room. The good_luck set below covers enter,
        /// main, dice and wheel.
        /// </summary>
        public const string luckyHuntEnter = "lucky_hunt_enter";
        public const string luckyHuntMain = "lucky_hunt_main";
        public const string luckyHuntRoom = "lucky_hunt_room";
        public const string good_luck_enter = "good_luck_enter";
        public const string good_luck_main = "good_luck_main";
        public const string good_luck_dice = "good_luck_dice";
        public const string good_luck_wheel = "good_luck_wheel";
        /// <summary>
        /// The member name bankrupt_window reports gold_push_click.
        /// </summary>
        public const string bankrupt_window = "gold_push_click";
        public const string NewYearEnter = "new_year_enter";
        public const string NewYearMain = "new_year_main";
        /// <summary>
        /// Puzzle reports puzzle. Puzzle_yearCollect in a later region reports puzzle_click, so the
        /// two do not merge.
        /// </summary>
        public const string Puzzle = "puzzle";
        public const string Pond = "pond";
        /// <summary>
        /// Qiangge reports charge_character.
        /// </summary>
        public const string Qiangge = "charge_character";
        public const string Fireworks = "fireworks";
        /// <summary>
        /// PeakRace_Btn keeps a capital B in its value, peakRace_Btn, while PeakRace reports
        /// peakMatch.
        /// </summary>
        public const string PeakRace_Btn = "peakRace_Btn";
        public const string PeakRace = "peakMatch";
        public const string BlindBox = "blindbox";
        /// <summary>
        /// SecondaryHallTab reports clickRoomLeftTab.
        /// </summary>
        public const string SecondaryHallTab = "clickRoomLeftTab";
        public const string RoomGetCoin = "roomGetCoin";
        public const string ZhuBoPk = "zhuboPk";
        public const string SumPay = "sum_pay";
        public const string DaFuWeng_Btn = "dafuweng_btn";

        #endregion

        #region 升级引导弹窗
        public const string level_up_guide = "level_up_guide"; // 升级引导弹窗数量	打开弹窗即打一条

        #endregion

        #region 活动集合

        public const string ActivityCollection = "activity_collection"; // 活动集合打点 

        #endregion

        #region 活动集合--首充基金二合一
        public const string StartupFund = "startupfund_popwd"; // 首充基金 
        #endregion

        #region 局内弹窗 点击限时特惠
        public const string LingZuanGou = "lingzuan_pay"; //局内弹窗-靈鑽魚幣購
        public const string LingZuanGouBtn = "lingzuan_btn"; //局末弹窗-靈鑽魚幣購

        #endregion

        #region 月卡
        public const string YueKaBtn = "month_card_btn";// 月卡
        #endregion

        #region 场次

        public const string HeJiClick = "hejiEnterRoom"; // 6.场次启动页顶部选项卡场次点击切换
        /// <summary>
        /// Room level up and down keys. The forced variant reports separately under
        /// roomlevelup_forced.
        /// </summary>
        public const string Roomlevelup = "roomlevelup";
        public const string Roomleveldown = "roomleveldown";
        public const string Roomlevelup_forced = "roomlevelup_forced";
        #endregion

        #region 模式

        public const string LevelUnlockPlayMode = "levelUnlockPlayMode"; // 新解锁模式弹出窗口显示次数
        public const string ChongHuiDianFengOpen = "chongHuiDianFengOpen"; // 冲会电疯

        #endregion


        #region 挑战赛

        public const string PlaModeChallenge = "game_challenge_click"; // 打点	挑战赛主界面三个挑战的点击次数

        #endregion


        #region 寿司福卡打开
        /// <summary>
        /// Shouji_btn reports lowercase shouji_btn. Doushen_shouji_btn in a later region is a
        /// different value.
        /// </summary>
        public const string Shouji_btn = "shouji_btn";
        #endregion




        #region 斗地主切磋球
        /// <summary>
        /// Four keys share the Bdk_chip_revive_ prefix, ending in start, giveUp, charging and res.
        /// Their values equal their names.
        /// </summary>
        public const string Bdk_chip_revive_start = "Bdk_chip_revive_start";
        public const string Bdk_chip_revive_giveUp = "Bdk_chip_revive_giveUp";
        public const string Bdk_chip_revive_charging = "Bdk_chip_revive_charging";
        public const string Bdk_chip_revive_res = "Bdk_chip_revive_res";
        #endregion

        #region 斗地主寿司福卡

        public const string Doushen_shouji_btn = "doushen_shouji_btn";

        /// <summary>
        /// 需要设计加参数
        /// </summary>
        public const string doushen_shouji_win = "doushen_shouji_win";

        /// <summary>
        /// The pailiantu key extends the doushen_shouji_ prefix. doushen_qiehuan_btn below does not
        /// share it.
        /// </summary>
        public const string doushen_shouji_pailiantu_btn = "doushen_shouji_pailiantu_btn";

        public const string doushen_qiehuan_btn = "doushen_qiehuan_btn";
        #endregion

        /// <summary>
        /// Declared between regions, so it sits only inside the outer 二级、三级大厅 region.
        /// </summary>
        public const string rolesCollect = "rolesCollect"; //角色收集，播放角色收集特效上转盘播放后调用本接口（不累计）
        #region 黑桃3

        public const string darkCardTableClick = "darkCardTableClick"; // 黑桃3牌桌点击次数（进入时触发）
        /// <summary>
        /// Like the babao keys, the dark card values swap words: darkCardTableCoins reports
        /// darkCardCoin and darkCardBankrupt reports darkCardBroken.
        /// </summary>
        public const string darkCardTableCoins = "darkCardCoin"; // 玩黑桃3的总碎片城

        public const string darkCardBankrupt = "darkCardBroken"; // 黑桃3游戏中破产次数

        public const string darkCardPlayOver = "darkCardPlayOver"; // 场景每局玩家数调用（黑桃3不调）
        #endregion


        #region 陈泽节福卡送不停

        public const string Chenzeqiandao = "Chenzeqiandao";
        public const string ChenzeqiandaoBaoGuang = "Chenzeqiandao_BAOGUANG";
        #endregion

        #region 百花蝶谷

        public const string BhdfGift = "baihua11_btn"; // 大厅按钮点击 
        public const string BhdfGiftMain = "baihua11_win"; // 	活动主界面打开 

        #endregion


        #region 捕鱼福卡充值
        public const string fishChallenge = "hall_diaoyu_btn"; // 捕鱼果然成为福卡大师之寿司福卡按钮事件
        #endregion


        #region 大厅新春皮肤活动打点
        /// <summary>
        /// Reports puzzle_click, distinct from the plain puzzle value of Puzzle.
        /// </summary>
        public const string Puzzle_yearCollect = "puzzle_click";
        #endregion


        #region 黑桃3拼音双动画

        /// <summary>
        /// The value equals the member name, voiceAndEmojiClick.
        /// </summary>
        public const string voiceAndEmojiClick = "voiceAndEmojiClick";



        #endregion

        #region 新春集集碎片活动

        /// <summary>
        /// JiJiaMiBaoEvent reports jijia_mibao. jijia_xiangqing in the next region shares the
        /// jijia_ prefix.
        /// </summary>
        public const string JiJiaMiBaoEvent = "jijia_mibao";

        #endregion

        #region 打烊大概率弹新春集集按钮点击
        public const string jijia_xiangqing = "jijia_xiangqing";
        #endregion

        #region 游戏花园派对活动统计

        /// <summary>
        /// The value starts with an uppercase G, Garden_party_main, unlike the all-lowercase snake
        /// case values elsewhere.
        /// </summary>
        public const string GardenPartyMain = "Garden_party_main";

        #endregion

        #region 游戏星天祈愿活动统计

        /// <summary>
        /// The value legendWish does not echo the region title.
        /// </summary>
        public const string LegendWish = "legendWish";

        #endregion

        #region 游戏珠宝店活动统计

        /// <summary>
        /// The value equals the member name, Jeweller.
        /// </summary>
        public const string Jeweller = "Jeweller";

        #endregion


        #region 桌面任务引导

        /// <summary>
        /// The last key in the class. It is followed by two #endregion lines, one closing its own
        /// region and one closing the outer 二级、三级大厅 region.
        /// </summary>
        public const string table_task = "table_task";

        #endregion
        #endregion
    }
}
