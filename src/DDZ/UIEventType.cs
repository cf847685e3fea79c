/*
 * Defines the integer ids that tag UI events across the game client. The ids are grouped by
 * feature into numeric bands: the 3000s and 4000s for the card table, 5100s for the store, 5300s
 * for activities, 5600s for the lobby, 6000s for mail and sign-in, and six-digit bands for later
 * activity features. Every member is a public const int, so the class holds no state and needs no
 * setup or call order. Each use site compiles to the literal number, and any of these constants
 * can serve as a switch case label. Declaration order carries no meaning: several constants are
 * declared out of numeric order, and values within a band are often not contiguous.
 */
namespace DDZ
{
    /// <summary>
    ///  <para>
    ///   CONST_VAL
    ///   const evId eventType      增加事件时必须从这里添加eventType  
    ///   const evId eventType.     禁止上面增加了下面还没增加
    ///  </para>
    /// </summary>
    public static class UIEventType
    {
        /// <summary>
        /// At 2999 this sits one below the table band that starts with UI_LOGIN_WINDOW_JUMPTOGAME
        /// at 3000, so a range test such as id &gt;= 3000 would leave it out.
        /// </summary>
        public const int UI_CLICK_TABLE_BG = 2999;         // 点击牌桌非UI区域事件
        /// <summary>
        /// These three take 151001 to 151003, a band of their own just above the table guide ids
        /// 150001 to 150007 declared near the end; sitting at the top of the class does not place
        /// them in the 3000s.
        /// </summary>
        public const int UI_RICHMAN_INFO_UPDATE = 151001;           // 大富豪信息更新
        public const int UI_RICHMAN_USE_DICE = 151002;              // 大富豪扔骰子结果
        public const int UI_RICHMAN_TINYGAME_RESULT = 151003;
        /// <summary>
        /// 3902 and 3903 are a consecutive pair well above the rest of the table values, which stop
        /// at 3100; apart from the 3500 to 3505 match ids, no constant here lies between 3101 and
        /// 3901.
        /// </summary>
        public const int UI_REFRESHDESIGNATION = 3902;
        public const int UI_REFRESHDESIGNATION_TIPS = 3903;

        /// <summary>
        /// The login ids open the table band at 3000 and 3001, and the two entry-card tip ids
        /// follow at 3002 and 3003, so a reset id and an update id sit next to each other.
        /// </summary>
        public const int UI_LOGIN_WINDOW_JUMPTOGAME = 3000;         // 登陆窗口跳转到游戏
        public const int UI_LOGIN_ANIMATION_DONE_EVENT = 3001;      // 登陆动画播放完毕
        public const int UI_RESET_RU_CHANG_KA_TIP = 3002;           // 重置入场卡提示
        public const int UI_UPDATE_RU_CHANG_KA_TIP = 3003;          // 更新入场卡提示
        /// <summary>
        /// 3004 to 3007 continue the run without a gap; no constant in this class uses 3008 or
        /// 3009, and the next value is 3010.
        /// </summary>
        public const int UI_TABLE_CLOSEMACTHVIEW = 3004;            // 关闭牌桌赛事详情
        public const int UI_TABLE_ENTER_LOBBY = 3005;               // 返回大厅
        public const int UI_TABLE_WINDOW_MAGIC_SMILE_RECORD = 3006;   // 使用魔法之后的表情记录10s以内进入魔法不会再次使用   
        public const int UI_TABLE_UPDATE_DISPLAY_INFO = 3007;   // 更新牌桌界面显示的信息
        /// <summary>
        /// 3010 to 3019 form an unbroken run of ten, one for each table call message from
        /// game-ready through ready; the numbers right after it, 3020 to 3024, are already taken by
        /// scene and background ids declared further down.
        /// </summary>
        public const int UI_TABLE_MSG_TABLE_CALL_GAME_READY = 3010;     // 牌桌消息命令
        public const int UI_TABLE_MSG_TABLE_CALL_PLAYER_CALL = 3011;
        public const int UI_TABLE_MSG_TABLE_CALL_NEXT_ONLY_CALL = 3012;
        public const int UI_TABLE_MSG_TABLE_CALL_STARTJIABEI = 3013;
        public const int UI_TABLE_MSG_TABLE_CALL_PLAYER_JIABEI = 3014;
        public const int UI_TABLE_MSG_TABLE_CALL_END_JIABEI = 3015;
        public const int UI_TABLE_MSG_TABLE_CALL_PLAY_CARD = 3016;
        public const int UI_TABLE_MSG_TABLE_CALL_GAME_START = 3017;
        public const int UI_TABLE_MSG_TABLE_CALL_GAME_WIN = 3018;
        public const int UI_TABLE_MSG_TABLE_CALL_READY = 3019;          // 隐藏牌桌上的准备提示框
        /// <summary>
        /// Declared first, but the card-display run continues at 3030 to 3034; no constant in this
        /// class uses 3025 through 3028 or 3035.
        /// </summary>
        public const int UI_TABLE_CLEAR_TABLE = 3029;      // 牌桌清除所有牌显示
        public const int UI_TABLE_UPDATE_PLAYER_CARD_COUNT = 3030;  // 更新玩家牌的数量
        public const int UI_TABLE_NEXT_PLAYER_TO_PLAY_CARD = 3031;  // 玩家出牌
        public const int UI_TABLE_TRIGGER_PLAYER_SKILL = 3032;      // 触发玩家技能
        public const int UI_TABLE_SHOW_PLAYER_GAME_WIN_CARDS = 3033; // 显示玩家出局的牌
        public const int UI_TABLE_CLICK_RESULT_UI_BTN_RETURN = 3034; // 点击结算界面上返回牌桌按钮
        /// <summary>
        /// Holds 3038 though declared ahead of 3036 and 3037; a C# const takes its value only from
        /// its initializer, so the order of these three lines has no effect on their values.
        /// </summary>
        public const int UI_TABLE_SHOW_RESULT_UI_BTN_ONLY_RETURN = 3038; // 显示结算界面上返回牌桌按钮,且只显示此按钮
        public const int UI_TABLE_UPDATE_ROBOT_STATE = 3036;
        public const int UI_TABLE_UPDATE_PLAYER_JIABEI_INFO = 3037; // 更新加倍次数
        /// <summary>
        /// 3040 to 3049 run without a gap through UI_TABLE_ENTER_3D_SCENE; 3039 is not used by any
        /// constant here.
        /// </summary>
        public const int UI_TABLE_CLICK_TABLE_VIEW_BLANK_AREA = 3040;   // 点击牌桌棋盘上的空白区域
        public const int UI_TABLE_UPDATE_TABLE_HEAD_PLAYER_GOLD = 3041;   //  更新玩家头像上的金币信息
        public const int UI_TABLE_UPDATE_CARD_RECORDER = 3042;      // 更新记牌器信息
        public const int UI_TABLE_AUTO_SHOW_CARD_RECORDER = 3043;   // 打开二鬥或者遊戲幣模式自动打开记牌器
        public const int UI_TABLE_OPERATE_CLOCK_COUNTDOWN = 3044;   // 启动停止操作倒计时
        public const int UI_TABLE_REFRESH_MY_HANDCARDS = 3045;   // 刷新自己的手牌
        public const int UI_TABLE_ENTER_SCENE = 3046;   // 进入新场景
        public const int UI_TABLE_LEAVE_SCENE = 3047;   // 离开老场景
        public const int UI_TABLE_REFRESH_TABLE_BG = 3048;   // 刷新牌桌背景
        public const int UI_TABLE_ENTER_3D_SCENE = 3049;   // 进入3D背景
        /// <summary>
        /// This holds 3020, not 3050, so the enter and leave 3D scene ids cannot be derived from
        /// each other by adding or subtracting one; code has to name each constant.
        /// </summary>
        public const int UI_TABLE_LEAVE_3D_SCENE = 3020;   // 离开3D背景
        /// <summary>
        /// 3021 to 3024 fill the numbers just above 3020 and are declared after the 3040s run;
        /// three of them carry the same existing comment, so only their names and values tell them
        /// apart.
        /// </summary>
        public const int UI_TABLE_TO_TABLE = 3021; // 回到牌桌
        public const int UI_TABLE_SHOW = 3022; // 牌桌背景显示
        public const int UI_TABLE_LOCAL_BG_SHOW = 3023; // 牌桌背景显示
        public const int UI_CHANGE_TABLE_BG_TEMP = 3024; // 牌桌背景显示
        /// <summary>
        /// 3050 to 3056 run without a gap and cover the top multiple display and the card recorder
        /// purchase flow; 3057 is skipped and the next id is 3058.
        /// </summary>
        public const int UI_TABLE_SET_TOP_MULTIPLE_INFO = 3050; // 设置顶部显示倍数信息
        public const int UI_TABLE_PLAY_ANI_CHANGE_MULTIPLE = 3051; // 倍数变化动画
        public const int UI_TABLE_UPDATE_MULTI_DETAILS = 3052; // 点击倍数显示按钮
        public const int UI_TABLE_SHOW_BUY_ITEM_PANEL = 3053; // 显示购买记牌器界面
        public const int UI_TABLE_HIDE_BUY_ITEM_PANEL = 3054; // 隐藏购买记牌器界面
        public const int UI_TABLE_BUY_CARD_RECORDER_SUCCESS = 3055; // 购买记牌器成功
        public const int UI_TABLE_UPDATE_CARD_RECORDER_COUNT = 3056; // 刷新记牌器使用次数
        /// <summary>
        /// 3058 to 3061 continue after the skipped 3057.
        /// </summary>
        public const int UI_TABLE_OUTER_CARD_BURST_FLYING_BY_ROCKET = 3058; // 打开vip后对战/包厢平台火箭飞行特效
        public const int UI_TABLE_CLEAR_READY_INFO = 3059; // 游戏匹配后清除记牌器等信息
        public const int UI_TABLE_UPDADTE_CARD_MAEKER_SHOW = 3060; // 裂变模式和万能牌模式中更改牌力标记的显示
        public const int UI_TABLE_WILDCARD_CONFIRM_ANI_DONE = 3061; // 右上角万能牌确认动画播放完毕
        /// <summary>
        /// 3064 to 3067 continue the table band; no constant uses 3062 or 3063.
        /// </summary>
        public const int UI_TABLE_MY_PLAYER_CLICK_TO_PLAY_CARD = 3064; // 4人牌桌本家点击出牌
        public const int UI_TABLE_SHOW_TIANDI_WILDCARD_BOMB_TIPS = 3065; // 关卡模式展示地炮
        public const int UI_TABLE_SHOW_TIANDI_WILDCARD_WILDCARD_TIPS = 3066; // 关卡模式展示天王
        public const int UI_TABLE_RESHOW_PLAYER_OPERATION_BUTTONS = 3067; // 重新显示玩家操作按钮
        /// <summary>
        /// 3071 to 3074 group the MINGPAI ids with the update of other players' hand cards; 3068 to
        /// 3070 are unused here.
        /// </summary>
        public const int UI_TABLE_UPDATE_BTN_MINGPAI_START_STATE = 3071; // 更新明牌操作按钮状态
        public const int UI_TABLE_UPDATE_MINGPAI_MULTI = 3072; // 更新明牌倍数
        public const int UI_TABLE_CHANGE_OTHER_PLAYER_MINGPAI_STYLE = 3073; // 切换其他玩家明牌样式
        public const int UI_TABLE_UPDATE_OTHER_PLAYER_HANDCARD = 3074;

        /// <summary>
        /// The friend-table ids use 3081 and 3083 to 3085; 3082 is not used by any constant in this
        /// class.
        /// </summary>
        public const int UI_TABLE_FRIEND_CLOSE_RESULT_UI = 3081; // 关闭结算详情
        public const int UI_TABLE_FRIEND_UPDATE_ROUND_INFO = 3083; // 刷新牌桌当前局数
        public const int UI_TABLE_FRIEND_UPDATE_SCORE = 3084; // 刷新牌桌玩家积分
        public const int UI_TABLE_FRIEND_UPDATE_ROOMID = 3085; // 刷新房间号

        /// <summary>
        /// 3090 to 3093 group table chat, the DIZHU tag, the chat button and the share background
        /// tip in one unbroken run.
        /// </summary>
        public const int UI_TABLE_PLAYER_CHAT = 3090; // 牌桌上玩家聊天
        public const int UI_TABLE_SHOW_PLAYER_DIZHU_TAG = 3091; // 显示玩家地主标
        public const int UI_TABLE_CHAT_BTN_SHOW = 3092; // 显示聊天按钮
        public const int UI_TABLE_SHARE_BG_TIP = 3093;

        /// <summary>
        /// 3100 is the highest value in the table band; the next constant, START_MATCH, jumps to
        /// 3500.
        /// </summary>
        public const int UI_TABLE_INSERT_BASE_CARDS = 3100; // 两幅牌模式插入底牌至手牌

        /// <summary>
        /// 3500 to 3505 are consecutive: the match ids come first, then 3503 to 3505 for role
        /// effects in the order show, clear and stop-all.
        /// </summary>
        public const int START_MATCH = 3500;      // 比赛开始消息
        public const int SHOW_MATCH_PLAYERS = 3501;
        public const int END_MATCH = 3502;     // 比赛淘汰消息  
        public const int UI_SHOW_ROLE_EFFECT = 3503;     // 角色特效展示请求
        public const int UI_CLEAR_ROLE_EFFECT = 3504;     // 角色特效展示清除
        public const int UI_STOPALL_ROLE_EFFECT = 3505;     // 停止播放角色点击动效

        /// <summary>
        /// 4000 opens the 4000s band and is the only id here named for a generic button press; 4001
        /// onward return to table-specific names.
        /// </summary>
        public const int UI_OnButtonClick = 4000;   // 通用 buttondown消息

        /// <summary>
        /// 4001 follows the generic button id directly and is the only teammate hand-card id in the
        /// band.
        /// </summary>
        public const int UI_TABLE_UPDATE_TEAMMATE_HANDCARD = 4001; // 更新队友手牌

        /// <summary>
        /// 4002 to 4007 trace one card exchange in numeric order: start, teammate switch, opponent
        /// switch, end, then success at 4006 and cancel at 4007.
        /// </summary>
        public const int UI_TABLE_START_SWITCH_CARD = 4002; // 开始交换牌
        public const int UI_TABLE_TEAMMATE_SWITCH_CARD = 4003; // 交换牌（队友）
        public const int UI_TABLE_OPPONENT_SWITCH_CARD = 4004; // 交换牌（对手）
        public const int UI_TABLE_END_SWITCH_CARD = 4005; // 交换结束
        public const int UI_TABLE_END_SWITCH_CARD_SUCCESS = 4006; // 交换成功
        public const int UI_TABLE_END_SWITCH_CARD_CANCEL = 4007; // 取消交换

        /// <summary>
        /// Holds 4010 though declared before UI_TABLE_UPDATE_QUICK_BUY_PANEL at 4009; the two
        /// quick-buy ids and the item-count id at 4011 together form the run 4009 to 4011.
        /// </summary>
        public const int UI_TABLE_UPDATE_QUICK_BUY_PRODUCT = 4010; // 快捷购买道具列表
        public const int UI_TABLE_UPDATE_QUICK_BUY_PANEL = 4009; // 快捷购买道具状态更改

        public const int UI_TABLE_UPDATE_ITEM_COUNT = 4011; // 更新道具数量

        // 和牌桌无关
        public const int UI_CANCEL_EXIT_TABLE_TO_START_GAME = 4100; // 取消离开牌桌并开始游戏 通常都是退出牌桌按钮上

        /// <summary>
        /// 4201 to 4206 form a table run apart from the 4100 id above it; 4101 to 4200 are not used
        /// by any constant here.
        /// </summary>
        public const int UI_TABLE_CANT_AFFORD = 4201; // 不能支付牌规定的牌值
        public const int UI_TABLE_SELECT_CARDS = 4202; // 选牌，可以选中隐藏的手牌

        public const int UI_TABLE_STOP_GUIDE = 4203; // 停止引导
        public const int UI_TABLE_CLICK_PASS_BTN = 4204;

        public const int UI_TABLE_YBQ_BTN_SHOW_CHANGE = 4205; // 裸包桌游币模式状态改变

        public const int UI_TABLE_UPDATE_MY_DECORATION = 4206; // 更新自己使用的装饰
        ///////// 商店　5100+ //////////////
        public const int UI_STORE_VIEW_PRODUCT_LEFT_TIME = 5101;       // 限时商品 剩余时间更新
        /// <summary>
        /// The store band uses 5101 to 5105 and 5107, leaving 5106 unused; the left-time ids at
        /// 5101 and 5107 are distinct even though their existing comments read the same.
        /// </summary>
        public const int UI_STORE_WAIT_UPDATE = 5102;
        public const int UI_STORE_PAY_SUCCESS = 5103;           // 支付成功
        public const int UI_STORE_PAY_FAIL = 5104;      // 支付失败
        public const int UI_EXCHANGE_STORE_WAIT_UPDATE = 5105;   // 兑换商城 待更新
        public const int UI_STORE_VIEW_UPDATE_PRODUCT_LEFT_TIME = 5107;       // 限时商品 剩余时间更新
        /// <summary>
        /// The store data-ready and refresh ids are sparse at 5111, 5112, 5115 and 5117; 5113, 5114
        /// and 5116 are unused here.
        /// </summary>
        public const int UI_STORE_TAB_DATA_READY = 5111;        // 商城数据准备完成
        public const int UI_EXCHANGE_STORE_TAB_DATA_READY = 5112;        // 兑换商城数据准备完成
        public const int UI_STORE_TAB_REFRESH_EXCHANGE = 5115;       // 商城页面刷新兑换
        public const int UI_STORE_REFRESH_REWARD_INFOS = 5117;   // 刷新商城兑换奖励信息
        /// <summary>
        /// 5118 to 5122 run without a gap; the user-cancel and user-confirm ids at 5121 and 5122
        /// share the store band with the 5103 and 5104 pay success and fail ids but are not
        /// adjacent to them.
        /// </summary>
        public const int UI_FESTIVAL618_INFO_UPDATE = 5118;   // 618活动信息更新
        public const int UI_PAY_SUCCESS_IN_ACTIVITY_VIEW = 5119;   // 在活动界面中支付成功
        public const int UI_STORE_IN_GAME_TAB_FIRST_SHOW = 5120;   // 商城界面中游戏内购买页第一次打开
        public const int UI_PAY_CANCEL_BY_USER = 5121;   // 支付被玩家主动取消
        public const int UI_PAY_CONFIRM_BY_USER = 5122;   // 支付结果被玩家主动确认
        /// <summary>
        /// Decoration ids take 5130 to 5135 and then jump to 5150 to 5155; the 5136 to 5138 ids are
        /// declared after that jump, so it is the values, not the line order, that decide which
        /// numbers are taken.
        /// </summary>
        public const int UI_STORE_DECORATION_DETAIL_SHOW = 5130;   // 显示装饰详情界面
        public const int UI_STORE_DECORATION_DETAIL_HIDE = 5131;   // 隐藏装饰详情界面
        public const int UI_STORE_DECORATION_REFRESH = 5132;   // 刷新装饰统一界面
        public const int UI_STORE_DECORATION_DATAPUSH = 5133;   // 装饰数据推送
        public const int UI_STORE_TREASURE_DATAPUSH = 5134;   // 寻宝数据推送
        public const int UI_DECORATION_DATAPUSH = 5135;   // 装扮数据推送
        public const int UI_DECORATION_ONE_DATAPUSH = 5150;   // 装饰单条数据推送
        public const int UI_STORE_DECORATION_UPDATEDATA = 5151;   // 装饰数据更新
        public const int UI_STORE_DECORATION_TOGGLE_TYPE = 5152;   // 装饰界面点击左侧tab
        public const int UI_STORE_DECORATION_GOTO = 5153;   // 跳转到装饰界面
        public const int UI_STORE_DECORATION_GETDATA = 5154;   // 返回装饰界面,获取数据
        public const int UI_STORE_DECORATION_RESET_SELECTSTATE = 5155;   // 选中状态错乱返回装饰界面,重置选中状态
        /// <summary>
        /// 5136 to 5138 fill the gap left after 5135, though they are declared after 5155.
        /// </summary>
        public const int UI_STORE_SUBSCRIBE_UPDATE = 5136;   // 特权订阅信息更新
        public const int UI_IOS_QIXING_REVIVE = 5137;   // 续命订阅信息更新
        public const int UI_STORE_UPDATE_SELECTED = 5138;      // 更新礼包界面选中状态
        /// <summary>
        /// 5140 to 5142 close the store band; 5139 is not used by any constant here.
        /// </summary>
        public const int UI_STORE_TAB_SELECT_TYPE = 5140;      // 商品左侧选中的tab值
        public const int UI_STORE_ITEM_CLICK = 5141;           // 商城界面点击道具
        public const int UI_STORE_DECORATION_UPDATE_LEFTTAB = 5142;           // 商城界面装饰tab中添加左侧数据

        /////////桌游结算界面 5200
        public const int UI_TABLE_PLAY_RESULT_FX = 5202; // 牌桌无UI时 结算游戏的一些特殊效果
        /// <summary>
        /// The settlement band starts at 5202, leaving 5201 unused; 5204 and 5205 name the start
        /// and the end of one long press.
        /// </summary>
        public const int UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG = 5203;
        public const int UI_JIESUAN_ONLONGPRESS = 5204;
        public const int UI_JIESUAN_LONGPRESSEND = 5205;

        /// <summary>
        /// ///// 福卡1元购/////////// v3.5 give test link : 卡充值活动  5301 - 5399
        /// </summary>
        public const int UI_CHARGE_REBATE_WINDOW_LEFT_TIME = 5301;           // 月卡返利界面 剩余时间更新
        /// <summary>
        /// 5301 to 5304 continue the card-rebate range; the bulletin id at 5304 sits in the same
        /// range though its name is unrelated.
        /// </summary>
        public const int UI_CHARGE_REBATE_DETAIL_UPDATE = 5302;              // 月卡返利档位信息更新
        public const int UI_CHARGE_REBATE_DETAIL_OPEN = 5303;                // 打开月卡礼包返利
        public const int UI_BULLETIN_RECEIVED = 5304;                        // 收到新的游戏公告

        /////// 活动
        public const int UI_CHARGE_REBATE_WINDOW_LEFT_TIME_SHOW = 5305;           // 月卡返利底图 剩余时间更新
        /// <summary>
        /// The activity run starts right after 5305 and climbs mostly by one up to 5347.
        /// </summary>
        public const int UI_ACTIVITY_RMB_PRODUCT_RECEIVED = 5306;           // 元宝获取提示
        public const int UI_ACTIVITY_FIRST_CHARGE_RECEIVED = 5307;           // 首冲
        public const int UI_ACTIVITY_SEASON_CHARGE_BOX_INFO_RECEIVED = 5308;           // 季度宝箱充值信息
        public const int UI_ACTIVITY_VIDEO_REWARD_INFO_RECEIVED = 5309;           // 看视频领保险评星 
        public const int UI_ACTIVITY_VIDEO_REWARD_SELECT_RECEIVED = 5310;           // 视频领保险界面
        public const int UI_ACTIVITY_VIDEO_REWARD_GET_RECEIVED = 5311;
        public const int UI_ACTIVITY_CDKEY_REWARD_ITEM = 5312;           // 礼包码奖品数据更新
        public const int UI_ACTIVITY_BUYU_REWARDS_INFO_RECEIVED = 5313;
        public const int UI_ACTIVITY_BUYU_REWARDS_GET_RECEIVED = 5314;
        public const int UI_BUYU_LOGIN_SUCCESS = 5315;                           // 捕鱼登录成功
        public const int UI_BAOXIANG_UPDATE = 5316;                              // 更新宝箱信息
        public const int UI_DUIHUAN_UPDATE = 5317;              // 现金拼兑换
        public const int UI_ACTID_UPDATE = 5318;
        public const int UI_ACT_DAILYGAME_UPDATE = 5319;              // 日常活动信息
        /// <summary>
        /// Declared between 5319 and 5321 but holds 5332, the only daily-game id above 5322;
        /// UI_ACTIVITY_PUBLICIZE just below holds 5320, so this stretch is out of numeric order.
        /// </summary>
        public const int UI_ACT_DAILYGAME_STARCOIN_UPDATE = 5332;       //星币更新
        public const int UI_ACT_DAILYGAME_REWARD_GET = 5321;            // 日常活动奖励获取
        public const int UI_ACTIVITY_PUBLICIZE = 5320;                  // 活动宣传界面
        public const int UI_ACT_DAILYGAME_REDPOINT_REFRESH = 5322;            // 日常活动 页签红点更新
        public const int UI_ACTIVITY_CANDY_COLLECTION = 5323;           // 换糖果
        public const int UI_ACTIVITY_MAJIANG_REWARDS_INFO_RECEIVED = 5324;
        public const int UI_ACTIVITY_MAJIANG_REWARDS_GET_RECEIVED = 5325;
        public const int UI_MAJIANG_LOGIN_SUCCESS = 5326;                           // 麻将登录成功
        public const int UI_ACTIVITY_CDK_UPDATE = 5327;           // cdk多次验证
        /// <summary>
        /// 5328 and 5329 are unused; values resume at 5330 and, counting 5332 above, run unbroken
        /// to 5347.
        /// </summary>
        public const int UI_ACTIVITY_FUNSWELFARE_REWARD_ITEM = 5330;           // gh20801-欢娱福利领取奖励
        public const int UI_ACTIVITY_FUNSWELFARE_UPDATE = 5331;           // 会员克星限时领福利，更新timer
        public const int UI_ACTIVITY_SIGNINBOX_UPDATE = 5333;           // 累计签到领宝箱，更新timer
        public const int UI_ACTIVITY_SIGNINBOX_GETREWARD = 5334;           // 累计签到领宝箱，更新累签天数
        public const int UI_ACTIVITY_DEFENDING_ANCHOR_DESC = 5335;           //守擂主播详情
        public const int UI_ACTIVITY_DEFENDING_ANCHOR_RANKLIST = 5336;           //守擂主播榜单
        public const int UI_ACTIVITY_BONUSMATCHRULES = 5337;           // 赛事玩法界面
        public const int UI_ACTIVITY_TOMORROW_GIFT_INFO = 5338;           // 明日有礼信息
        public const int UI_ACTIVITY_TOMORROW_GIFT_RULE = 5339;           // 明日有礼规则
        public const int UI_ACTIVITY_TOMORROW_GIFT_REWARD = 5340;           // 明日有礼领取奖励
        public const int UI_ACTIVITY_TOMORROW_GIFT_TIP = 5341;           // 明日有礼奖励tip
        public const int UI_ACTIVITY_VOTING = 5342;           //人气投票 云时代
        public const int UI_ACTIVITY_LUCKY_HUNT = 5343;             //幸运发掘活动 
        public const int UI_ACTIVITY_JINBIPENGZHANG = 5344;           //1.72金币玩法活动c38-2322失传财宝-分享投诉
        public const int UI_ACTIVITY_STARTURLIMG = 5345;           //1.76网络图片jump启动接口更改逻辑
        public const int UI_ACTIVITY_ENDURLIMG = 5346;           //1.76活动图片jump循环播放网络图片
        public const int UI_ACTIVITY_SEVEN_CHARGE = 5347;           //七日一元购活动
        ///////// 比赛场相关 5400 - 5500 ////////
        public const int UI_ARENA_REGULAR_UPDATE = 5401;    // 竞技场界面信息更新
        /// <summary>
        /// The arena ids run 5401 to 5406 without a gap; the early-exit id at 5406 is set apart
        /// only by a blank line.
        /// </summary>
        public const int UI_ARENA_UPDATE_WAITING_PEOPLE = 5402;
        public const int UI_ARENA_UPDATE_RANK_TEXT = 5403;  //更新顶部的当前名次
        public const int UI_ARENA_SETTLEMENT_PLAY_AGAIN = 5404;    // 继续战斗
        public const int UI_ARENA_SETTLEMENT_RETURN_FEE = 5405;    // 结算界面显示赛事费的返还提示

        public const int UI_ARENA_CLICKCONTROL_CANCLE = 5406;  // 提前退出比赛

        //////// 提示　5500 ////////
        public const int UI_TIPS_SHOW_STRING_NORMAL = 5501;                // 提示普通　位置在ui shopPanel上
        /// <summary>
        /// The tip ids run 5501 to 5507; the push window pair then skips to 5510 and 5511, leaving
        /// 5508 and 5509 unused here.
        /// </summary>
        public const int UI_TIPS_SHOW_STRING_ADVANCED = 5502;                // 提示高级　位置在sceneParent上
        public const int UI_TIPS_SHOW_STRING_BOTTOM = 5503;                // 底部的提示
        public const int UI_TIPS_SHOW_STRING_TARGETTASK = 5504;                // 目标任务的提示
        public const int UI_TIPS_SHOW_STRING_DEFENDINGANCHOR = 5505;                // 守擂相关提示
        public const int UI_COINEFFECT_SHOW = 5506;                // 全屏特效， 飞金币、包银子
        public const int UI_COINEFFECT_CLEAR = 5507;                // 清除全屏特效
        /// <summary>
        /// 5510 and 5511 pair the closing of a single push window with the end of the push
        /// sequence.
        /// </summary>
        public const int UI_PUSH_WINDOW_CLOSED = 5510;             // 首页打开需要关闭的推送界面
        public const int UI_PUSH_WINDOW_OVER = 5511;               // 首页推送窗口播放完毕


        ///////// lobby 5600////////
        public const int LOBBY_MODE_UI_UPDATE = 5601;               // 切换模式
        /// <summary>
        /// The lobby ids use 5601 to 5603 and 5607 to 5612, leaving 5604 to 5606 unused;
        /// LOBBY_MODE_UI_UPDATE at 5601 and LOBBY_MODE_UI_UPDATE_GUIDE at 5611 share an existing
        /// comment but are separate ids.
        /// </summary>
        public const int LOBBY_LEFT_UI_UPDATE = 5602;               // 大厅左侧UI刷新
        public const int LOBBY_QUICK_START_UPDATE = 5603;
        public const int LOBBY_WELCOME_NEW_RED_BAG_SHOW = 5607;               // 首页弹出新手红包窗口
        public const int LOBBY_ENTER_MATCH = 5608;               // 进入比赛场
        public const int LOBBY_ENTER_NOT_MATCH = 5609;               // 离开比赛场
        public const int UI_LOBBY_ENTER_SUBHALL = 5610;               // 进入子大厅房间
        public const int LOBBY_MODE_UI_UPDATE_GUIDE = 5611;               // 切换模式

        /// <summary>
        /// 5612 closes the lobby band; only its name ties it to a one-second cadence, and nothing
        /// in this class schedules it.
        /// </summary>
        public const int LOBBY_UI_UPDATE_ONE_SECOND = 5612;                         // 大厅一秒更新

        //////// room 5700 ////////
        public const int ROOM_UPDATE_TABLE_ITEM_INFO = 5703;                // 更新房间列表信息

        /// <summary>
        /// The room band uses only 5703 and 5704; 5701 and 5702 are unused here.
        /// </summary>
        public const int ROOM_UPDATE_HALL_INFO = 5704;                      // 更新大厅人数信息

        //////// user back welcom back 5800 ////////
        public const int USER_BACK_SINGIN_DATA = 5801;                // 更新回归签到信息
        /// <summary>
        /// Nine returning-user ids run 5801 to 5809 without a gap.
        /// </summary>
        public const int USER_BACK_UPDATE_REDPOINT = 5802;                // 红点更新
        public const int USER_BACK_TASK_DATA_UPDATE = 5803;                // 任务红点信息
        public const int USER_BACK_CHANG_WAN_KA_DATA = 5804;                // 畅玩卡信息 
        public const int USER_BACK_ICON_DATA = 5805;                // 大厅的数据更新
        public const int USER_BACK_SINGIN_REWARD = 5806;            // 签到奖励界面
        public const int USER_BACK_TASK_REWARD = 5807;                // 更新奖励
        public const int USER_BACK_RED_POINT = 5808;                // 全局展示红点
        public const int USER_BACK_SHOW_REWARDTIPS = 5809;            // tip

        //////// user 5850 ////////
        public const int DARK_CARDS_KING_REFRESH = 5851;
        /// <summary>
        /// 5851 and 5852 form a pair inside the 5850 range.
        /// </summary>
        public const int DARK_CARDS_KING_DATA_UPDATE = 5852;                            // 夜晚怪象消息背包

        //////// 背包 5900 ////////
        public const int UI_BAG_UPDATE = 5901; // 背包信息更新
        /// <summary>
        /// Both bag ids, 5901 and 5902, carry the same existing comment; the SERVER_DATA part of
        /// the second name is what sets it apart.
        /// </summary>
        public const int UI_BAG_SERVER_DATA_UPDATE = 5902; // 背包信息更新

        /// 邮箱 6000
        public const int UI_EMAIL_LIST_UPDATE = 6001; // 邮箱列表更新
        /// <summary>
        /// The mail ids run 6001 to 6006 and end with the get-all and get-one pair at 6005 and
        /// 6006.
        /// </summary>
        public const int UI_EMAIL_NEW_UPDATE = 6002; // 收到新邮件
        public const int UI_EMAIL_UNREAD_UPDATE = 6003; // 邮件阅读状态更新
        public const int UI_EMAIL_DELETED = 6004; // 邮件已删除
        public const int UI_EMAIL_GETALL = 6005; // 领取所有
        public const int UI_EMAIL_GETONE = 6006;

        /// <summary>
        /// Values carry on past mail from 6007 to 6027 in the same band, with 6019 and 6025 unused;
        /// the turnplate selected and selected-end ids sit at 6008 and 6010, with the sign-in id
        /// between them.
        /// </summary>
        public const int UI_ZHUANPAN_NUM_UPDATE = 6007; // 转盘次数
        public const int UI_ZHUANPAN_SELECTED = 6008; // 转盘选中
        public const int UI_SIGN_IN_UPDATE = 6009; // 签到信息更新
        public const int UI_ZHUANPAN_SELECTED_END = 6010; // 转盘选中结束
        public const int UI_TURNPLATE_GET_REWARD_ID = 6011; // 转盘领取奖励信息
        public const int UI_NEW_SIGN_STATE_CHANGE = 6012;
        public const int UI_NEW_SIGN_GET_RESULT_REWARD = 6013; // 领取奖励
        public const int UI_SIGN_IN_FOR_FRESH_SIGNED = 6014; // 签到数据变更刷新
        public const int UI_SIGN_IN_FOR_FRESH_UPDATE = 6015; // 签到数据变更更新
        public const int UI_ACTIVITY_HAS_REWARD_UPDATE = 6016; // 活动界面领取可领奖状态
        public const int UI_TURNPLATE_GET_REWARD = 6017; // 转盘领取奖励
        public const int UI_XUNBAO_FREE_STATE_UPDATE = 6018; // 寻宝免费刷新
        public const int UI_WO_YAO_JIANG_LI_UPDATE = 6020; // 我要奖励刷新
        public const int UI_LOCAL_RANKLIST_UPDATE = 6021; // 本地排行榜刷新
        public const int UI_LOCAL_RANKLIST_LOADING_STATE = 6022; // 本地排行榜加载状态
        public const int UI_LOBBY_BAG_RED_POINT_UPDATE = 6023; // 大厅主背包红点刷新
        public const int UI_BENEFIT_HAS_REWARD_UPDATE = 6024; // 五福临门免费刷新领取
        public const int UI_ACTIVITY_RED_REFRESH = 6026; // 活动红点刷新
        public const int UI_REWARD_POP_VIEW_CLOSED = 6027; // 奖励弹窗关闭




        //// 省市联动
        public const int UI_EXCHANGE_INFO_UPDATE_CITY = 7001; // 根据省更新市 
        /// <summary>
        /// No other constant uses the 7000s; these three address ids make up the whole band, from
        /// 7001 to 7003.
        /// </summary>
        public const int UI_EXCHANGE_INFO_UPDATE_COUNTY = 7002; // 根据市更新 区
        public const int UI_EXCHANGE_INFO_UPDATE_TOWN = 7003; // 根据区更新 镇 街道

        /// 头像 8000

        public const int UI_AVATAR_INFO_CHANGE_AVATAR_SHOW = 8001;
        /// <summary>
        /// The avatar ids are sparse across 8001 to 8080: 8001 to 8003, then 8005, 8011, 8019,
        /// 8030, 8031, 8050, 8060, 8061 and 8080, twelve in all.
        /// </summary>
        public const int UI_AVATAR_INFO_CHANGE_AVATAR_PLAY = 8002;
        public const int UI_AVATAR_INFO_CHANGE_AVATAR_BUY = 8003;
        public const int UI_AVATAR_INFO_CHANGE_AVATAR_UP_LEVEL = 8005;
        public const int UI_AVATAR_INFO_GET_AVATAR_GOOD_OWN_SHOW = 8011;
        public const int UI_AVATAR_INFO_GOODS_IN_REFRESH = 8019;
        public const int UI_AVATAR_XUNBAO_CHANGE_VIDEO_TIME = 8030;
        public const int UI_AVATAR_XUNBAO_GET_REWARD = 8031;
        public const int UI_AVATAR_VFX_CLEAR = 8050;
        public const int UI_AVATAR_SKILL_REFRESH = 8060;
        public const int UI_AVATAR_SKIN_REFRESH = 8061;
        public const int UI_AVATAR_CHANGE = 8080;

        /// 排位赛 9000
        public const int UI_RANK_MATCH_UPDATE_POWER_RECOVER_LEFT_TIME_SHOW = 9001;    // 排位赛界面更新
        /// <summary>
        /// The ranked-match ids run 9001 to 9009 and resume at 9012 to 9019; 9010 and 9011 are
        /// unused here.
        /// </summary>
        public const int UI_RANK_MATCH_POWER_RECOVER_LEFT_TIME = 9002;    // 更新体力恢复时间
        public const int UI_RANK_MATCH_SECOND_NOTIFY_START = 9003;    // 第二局提示
        public const int UI_RANK_MATCH_TABLE_SHOW_UPDATE_TABLE_SCORE = 9004;    // 更新牌桌积分
        public const int UI_RANK_MATCH_TABLE_SCORE_SHOW = 9005;
        public const int UI_RANK_MATCH_RESULT_VICTORY_ANIMATOR_END = 9006;    // 胜利结算动画播放完毕
        public const int UI_RANK_MATCH_RESULT_VICTORY_SHOW_THIS_COUNCIL_SCORE = 9007;    // 本局积分
        public const int UI_RANK_MATCH_RESULT_VICTORY_SHOW_TOTAL_SCORE = 9008;    // 显示积分
        public const int UI_RANK_MATCH_RESULT_VICTORY_SHOW_PROGRESS = 9009;
        /// <summary>
        /// The failure pair at 9012 and 9013 follows the victory ids at 9006 to 9009.
        /// </summary>
        public const int UI_RANK_MATCH_RESULT_FAILURE_ANIMATOR_END = 9012; // 失败结算动画播放完毕
        public const int UI_RANK_MATCH_RESULT_FAILURE_POWER_CHANGE = 9013; // 体力有变化
        public const int UI_RANK_MATCH_TABLE_NOTIFY_START_NEXT = 9014;
        public const int UI_RANK_MATCH_POWER_FUHUO = 9015;
        /// <summary>
        /// The end id 9016 comes before the two show ids 9017 and 9018 in numeric order.
        /// </summary>
        public const int UI_RANK_MATCH_INHERIT_ANIMATOR_END = 9016;    // 传承动画播放完毕
        public const int UI_RANK_MATCH_INHERIT_ANIMATOR_SHOW_LAST = 9017;    // 传承动画展示上赛季
        public const int UI_RANK_MATCH_INHERIT_ANIMATOR_SHOW_NOW = 9018;    // 传承动画展示本赛季
        public const int UI_RANK_MATCH_TABLE_UPDATE_MY_INFO = 9019;    // 牌桌更新个人展示信息


        // 称号 10000
        public const int UI_TITLE_REWARD_AND_REFRESH = 10001; // 领取奖励并展示
        /// <summary>
        /// The title ids run 10001 to 10007; 10003 pairs with the keep-win-streak id at 10002, and
        /// 10004 and 10005 are the success and failure of one medal return.
        /// </summary>
        public const int UI_TITLE_KEEP_WIN_STREAK = 10002; // 神勇连胜界面
        public const int UI_TITLE_PAY_SUCCESS_FOR_KEEP_WIN_STREAK = 10003;  // 神勇连胜支付成功
        public const int UI_TITLE_RETURN_LOSE_MEDALS_SUCCESS = 10004;  // 返还金牌成功
        public const int UI_TITLE_RETURN_LOSE_MEDALS_FAIL = 10005;  // 返还金牌失败
        public const int UI_TITLE_REFRESH_SEASON_DATA = 10006;  // 切换赛季数据
        public const int UI_TITLE_REFRESH_SEASON_TITLE = 10007;  // 切换赛季称号
        /// <summary>
        /// At 11002 this lies outside the title band it is declared in; 11001 is unused here.
        /// </summary>
        public const int UI_WABAO_REFRESH_LOBBY_VIEW = 11002;  // 刷新挖宝界面

        // 装饰
        public const int UI_DECORATION_REFRESH_CURRENT_TAB_BUY_END = 12005;//装饰新界面，刷新当前选中页签购买装扮 装饰item发送给Main
        /// <summary>
        /// The decoration ids are 12005 to 12009, 12011, 12012, 12021 and 12022;
        /// UI_TABLE_SENCE_SWITCH at 12009 carries a table name but sits in this band.
        /// </summary>
        public const int UI_DECORATION_REFRESH_CURRENT_TAB_WEAR_END = 12006;//装饰新界面，刷新当前选中页签佩戴装扮 装饰item发送给Main
        public const int UI_DECORATION_REFRESH_SCENE_TAB = 12007;   //刷新牌桌背景装饰
        public const int UI_DECORATION_REFRESH_SCENE_SWITCH = 12008;//刷新牌桌背景ui，牌桌背景item发送给全屏背景item
        public const int UI_TABLE_SENCE_SWITCH = 12009;
        public const int UI_DECORATION_REFRESH_TABLE_MAGIC = 12011;                            // 刷新试玩牌桌的动作相同
        public const int UI_DECORATION_REFRESH_CHANGE_HEAD = 12012;                            // 刷新试玩做成item点击换头像
        public const int UI_DECORATION_REFRESH_VIEW_NEW_DESTROY = 12021;
        public const int UI_DECORATION_NORMAL_VIEW_NEW_DESTROY = 12022;                        // 刷新普通装扮界面非试玩的装扮关闭
        /// <summary>
        /// The personal info ids run 14001 to 14008 without a gap; 14007 and 14008 differ only in
        /// whether the record belongs to the player or to someone else.
        /// </summary>
        public const int UI_PERSONAL_INFO_REFRESH_SEND = 14001;                                // 发送有礼礼物成功
        public const int UI_PERSONAL_INFO_REFRESH_REQ = 14002;                                 // 刷新请求有礼礼物返回记录
        public const int UI_PERSONAL_INFO_REFRESH_SEX = 14003;                                 // 刷新男女性别成功
        public const int UI_PERSONAL_INFO_USEAVATAR  = 14004;                                  // 刷新通用道具头像
        public const int UI_PERSONAL_INFO_UPLOADCUSTOMAVATAR = 14005;                             // 刷新自定义头像
        public const int UI_PERSONAL_INFO_CANUPLOAD = 14006;                                   // 刷新需要重新申请上传权限
        public const int UI_PERSONAL_INFO_ZHANJI_UPDATE = 14007;                               // 刷新战绩
        public const int UI_PERSONAL_INFO_ZHANJI_UPDATE_OTHER = 14008;                         // 刷新战绩(他人)

        /// <summary>
        /// The 15000s use 15000 to 15002, 15004 and 15005; 15003 is unused here.
        /// </summary>
        public const int UI_MODEL_LOADED = 15000;                                              // 3d模型加载完毕
        public const int UI_LAYER_REORDER = 15001;                                             // 移除某个层级界面
        public const int UI_SETTING_QUALITY = 15002;                                           // 设置界面修改画质
        public const int UI_CHANGE_TABLE_THEME = 15004;                                        // 修改牌桌背景
        public const int UI_SETTING_UPDATE_SHARE = 15005;
                                                                                               ///data back

        public const int UI_DATA_GET_PERSONAL = 16000;                                         // 数据返回
        /// <summary>
        /// 16000 to 16004 all carry the same existing comment, so only their names tell the data
        /// sources apart; 16005 to 16009 continue the band with update ids.
        /// </summary>
        public const int UI_DATA_GET_BAG = 16001;                                              // 数据返回
        public const int UI_DATA_GET_TURNPLATE = 16002;                                        // 数据返回
        public const int UI_DATA_GET_NEWSIGNIN = 16003;                                        // 数据返回
        public const int UI_DATA_GET_WABAO = 16004;                                        // 数据返回
        public const int UI_UPDATE_FANJIANG = 16005;                                        // 翻奖提示的更新
        public const int UI_UPDATE_JINZHU_MAIN = 16006;                                        // 金猪主界面的更新
        public const int UI_UPDATE_FANJIANG_FOR_FAKE_TABLE = 16007;                                        // 翻奖提示的更新
        public const int UI_UPDATE_JINZHU_ICON = 16008;                                        // 金猪大厅icon更新
        public const int UI_UPDATE_BUYU_STATE = 16009;
        /// <summary>
        /// 16501 and 16502 sit apart from the 16000 to 16009 run.
        /// </summary>
        public const int UI_DATA_GET_DECORATION_SCENE = 16501;                                 // 装扮新界面返回
        public const int UI_DATA_GET_AVATAR_SCENE     = 16502;                                 // 头像系统返回

        /// <summary>
        /// 16999 is the top of the 16000s band, well above the 16501 and 16502 ids.
        /// </summary>
        public const int UI_WAIT_FOR_DATA = 16999;                                             // 等待数据接收 ，返回成为响应事件，开始做操作
                                                                                               ///// 系统30

        public const int UI_SERVER_SHUT_DOWN = 17000;                                          // 服务器维护 正式断开并提示
        /// <summary>
        /// The system ids run 17000 to 17005 without a gap; 17005 is the time update for the
        /// shutdown notice at 17000.
        /// </summary>
        public const int UI_TO_CHECK_SERVER_SHUT_DOWN = 17001;                                 // 检查服务器通知及维护
        public const int UI_NET_RECONNECT = 17002;                                             // 开始重连
        public const int UI_NET_NOT_REACHABLE = 17003;
        public const int UI_NET_DISCONNET = 17004;                                             // 网络断开啦
        public const int UI_SERVER_SHUT_DOWN_TIME_UPDATE = 17005;

        /// <summary>
        /// 18001 and 18002 are an on/off pair, with the on value one below the off value.
        /// </summary>
        public const int UI_BLUR_ON = 18001; // 高斯模糊开
        public const int UI_BLUR_OFF = 18002; // 高斯模糊关

        /// <summary>
        /// The JINZHU ids run 19001 to 19007; the NEW_GUIDE_STEP ids at 19001 to 19003 and the
        /// lobby end at 19006 are not contiguous, because withdraw and extra coins sit at 19004 and
        /// 19005 between them.
        /// </summary>
        public const int UI_JINZHU_NEW_GUIDE_STEP_TWO = 19001;                                             // 下一步
        public const int UI_JINZHU_NEW_GUIDE_STEP_END = 19002;                                             // 结束当前
        public const int UI_JINZHU_NEW_GUIDE_STEP_CONTINUE = 19003;                                             // 钥匙 再金一次
        public const int UI_JINZHU_WITH_DRAW = 19004;
        public const int UI_JINZHU_GET_EXTRA_COINS = 19005;
        public const int UI_JINZHU_NEW_GUIDE_STEP_END_LOBBY = 19006;
        public const int UI_JINZHU_LOBBY_TIMEDOWN = 19007;


        /// <summary>
        /// The RUN settlement set takes 20000 to 20004; unlike the JD, TDLZ and ERDOU sets below,
        /// here JIESUAN_RETURN_TABLE is 20003 and IN_SUPEI is 20004.
        /// </summary>
        public const int UI_TABLE_RUN_BOMB_JIESUAN = 20000;                                             // 炸弹结算
        public const int UI_TABLE_RUN_BOMB_CHONG_ZHI = 20001;                                             // 炸弹结算 充值界面关闭
        public const int UI_TABLE_RUN_RESTART_GAME = 20002;                                             // 返回大厅重试游戏
        public const int UI_TABLE_RUN_JIESUAN_RETURN_TABLE = 20003;                                             // 结算界面返回牌桌
        public const int UI_TABLE_RUN_IN_SUPEI = 20004;                                             // 结算界面开始倒计时
        /// <summary>
        /// JD, TDLZ and ERDOU share one layout within their hundred: IN_SUPEI at 00,
        /// JIESUAN_RETURN_TABLE at 01 and JIESUAN_SHOW_BTNS at 02, giving 20100 to 20102, 20200 to
        /// 20202 and 20400 to 20402; for example, the ERDOU return id is 20400 + 1 = 20401.
        /// </summary>
        public const int UI_TABLE_JD_IN_SUPEI = 20100;                                             // 结算界面D开始倒计时
        public const int UI_TABLE_JD_JIESUAN_RETURN_TABLE = 20101;                                             // 结算界面返回牌桌
        public const int UI_TABLE_JD_JIESUAN_SHOW_BTNS = 20102;                                             // 结算界面显示倒计时文本
        /// <summary>
        /// 20130 and 20131 are table display ids inside the JD hundred, after its three settlement
        /// ids.
        /// </summary>
        public const int UI_TABLE_COM_CARD_MAKER_SHOW = 20130;                                             // 牌局相关
        public const int UI_TABLE_COM_BASE_CARD_SHOW = 20131;                                             // 牌局中基础牌展示
        public const int UI_TABLE_TDLZ_IN_SUPEI = 20200;                                             // 结算界面开始倒计时
        public const int UI_TABLE_TDLZ_JIESUAN_RETURN_TABLE = 20201;                                             // 结算界面返回牌桌
        public const int UI_TABLE_TDLZ_JIESUAN_SHOW_BTNS = 20202;                                             // 结算界面显示倒计时文本
        /// <summary>
        /// 20203 follows the TDLZ settlement set in the same hundred.
        /// </summary>
        public const int UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT = 20203;                                             // 选择不同出法结果

        /// <summary>
        /// The scoreboard pair takes 20301 and 20302, between the TDLZ and ERDOU hundreds.
        /// </summary>
        public const int UI_TABLE_UPDATE_SCOREBOARD_PLUGIN_INFO = 20301;                                             // 计分板相关 更新记分牌玩法的服务器数据
        public const int UI_TABLE_UPDATE_SCORE_COIN_BUY = 20302;                                             // 计分板相关 计分牌游戏币购牌

        public const int UI_TABLE_ERDOU_IN_SUPEI = 20400;                                             // 结算界面开始倒计时
        public const int UI_TABLE_ERDOU_JIESUAN_RETURN_TABLE = 20401;                                             // 结算界面返回牌桌
        public const int UI_TABLE_ERDOU_JIESUAN_SHOW_BTNS = 20402;                                             // 结算界面显示倒计时文本

        /// <summary>
        /// 20500 to 20502 cover the settlement reward: 20500 and 20502 are success and failure,
        /// with the pay success at 20501 between them.
        /// </summary>
        public const int UI_SPECIAL_JIESUAN_GET_SETTLEMENT_REWARD_SUCCESS = 20500;                                             // 购买升级礼包成功
        public const int UI_SPECIAL_JIESUAN_PAY_SUCCESS_FOR_SETTLEMENT_REWARD = 20501;                                             // 结算界面支付成功
        public const int UI_SPECIAL_JIESUAN_GET_SETTLEMENT_REWARD_FAILED = 20502;


        /// <summary>
        /// 30001 to 30004 are four-player table ids; the 30005 to 30022 values in this band belong
        /// to constants declared further down.
        /// </summary>
        public const int UI_TABLE_PLAYER_BEISHU_POS = 30001;                                             // 更新玩家倍率photoPos
        public const int UI_TABLE_CLICK_TABLE_TOTAL_FOUR_SHOW_CHAT = 30002;                                             // 点击4人牌桌中聊天按钮显示系统表情，本家表情，表情包表情
        public const int UI_TABLE_CLICK_TABLE_TOTAL_FOUR_SHOW_TASKBTN = 30003;                                             // 点击4人牌桌中任务按钮
        public const int UI_TABLE_CLICK_TABLE_TOTAL_FOUR_SHOW_TASKUI = 30004;                                             // 点击4人牌桌中任务界面

        /// <summary>
        /// 30030 sits alone between the four-player table ids and the match ids at 30100.
        /// </summary>
        public const int UI_TABLE_NORMAL4_JIESUAN_RETURN_TABLE = 30030;                                             // 4人标准结算界面返回牌桌
        /// <summary>
        /// The match ids use 30100, 30110 to 30113 and 30120 to 30121, so sign-up at 30110 and its
        /// failure at 30121 are not adjacent.
        /// </summary>
        public const int UI_MATCH_ROOM_HFEXCHANGES_REFRESH = 30100;                                             // 比赛房间 花费兑换券
        public const int UI_MATCH_SIGN_UP = 30110;                                             // 比赛报名请求
        public const int UI_MATCH_SIGN_OUT = 30111;                                             // 比赛退赛请求
        public const int UI_MATCH_SIGNWAIT_REFRESH = 30112;                                             // 排位赛房间信息刷新
        public const int UI_MATCH_RANK_REFRESH = 30113;
        public const int UI_MATCH_JIESUAN_RETURN_TABLE = 30120;
        public const int UI_MATCH_SIGN_UP_FAIL = 30121;                                             // 用户不满足报名条件，报名失败  

        /// <summary>
        /// 30005 is declared here, apart from 30001 to 30004, which it follows in numeric order.
        /// </summary>
        public const int UI_REFRESH_WELCOM_NEW_PLAYER = 30005;                                      // 打开欢迎以身试法刷新

        /// <summary>
        /// 31000 stands alone, apart from the chat ids at 31100 to 31102 and the 31200 id declared
        /// elsewhere.
        /// </summary>
        public const int PAY_WIN_CLOSE = 31000;                                             // 关闭支付成功界面

/// <summary>
/// 11111 lies between the 11002 and 12005 values; no other 11000s id is declared near it.
/// </summary>
public const int UI_LOGINGTIPS_TEST = 11111;             // 模拟登录并显示分享游戏提示界面

        /// <summary>
        /// The newbie phone ids run 40001 to 40005; 40005 is set apart by a blank line but
        /// continues the run.
        /// </summary>
        public const int UI_NEWBIE_PHONE_BILL_INFO_REFRESH = 40001;                                             // 新手手机号
        public const int UI_NEWBIE_PHONE_GET_REWARD = 40002;
        public const int UI_NEWBIE_PHONE_SWITCH_FLY = 40003;                                                    // 飞入动画特效
        public const int UI_NEWBIE_PHONE_SWITCH_SHOW = 40004;                                                   // 更新开关

        public const int UI_NEWBIE_PHONE_BILL_INFO_LED_SHOW = 40005;                                                   // 刷新并显示三个滚动LED字幕

        /// <summary>
        /// These eight-digit values are far above the six-digit bands; the largest of them,
        /// 20011206, is still well below int.MaxValue of 2147483647, so all of them fit the int
        /// type.
        /// </summary>
        public const int UI_BUYU_UPDATE_NOTICY = 20011008;
        public const int UI_BUYU_PROSS = 20011009;
        public const int UI_BUYU_ONBG_FISH = 20011010;
        public const int UI_BUYU_PROSSEX = 20011011;
        public const int UI_MJ_PROGRESS = 20011100;
        public const int UI_MJ_PROSSEX = 20011101;
        public const int UI_MJ_OPENTIPVIEW = 20011102;
        public const int UI_MJ_FINISH = 20011013;
        /// <summary>
        /// The DDZ progress ids run 20011200 to 20011206 without a gap, one hundred above the MJ
        /// ids at 20011100 to 20011102.
        /// </summary>
        public const int UI_DDZ_PROSS = 20011200;
        public const int UI_DDZ_ONBG_FISH = 20011201;
        public const int UI_DDZ_PROSSEX = 20011202;
        public const int UI_DDZ_ENTER = 20011203;
        public const int UI_DDZ_TAGRDOWNLOAD_PROSS = 20011204;
        public const int UI_DDZ_TAGRDOWNLOAD_PROSSEX = 20011205;
        public const int UI_DDZ_TAGDOWNLOAD_FINISH = 20011206;

          /// <summary>
          /// The first-charge ids use 30006 to 30008 and 30099, with the agreement click at 30007
          /// between the charge reward and its red point.
          /// </summary>
          public const int FIRST_CHARGE = 30006;  // 首冲获取奖励
        public const int EVENT_CLICK_AGREEMENT = 30007;                             // 点击了充值同口协议

        public const int FIRST_CHARGE_REDPOINT = 30008;  // 首冲红点
        public const int FIRST_CHARGE_CLICKTIPS = 30099; // 点击首冲红点提示

        /// <summary>
        /// The four shop and gift ids take 41003, 41006, 41007 and 41008 but are declared in the
        /// order 41003, 41007, 41008, 41006.
        /// </summary>
        public const int UI_MYSTERY_SHOP_UPDATE = 41003; // 神秘商人
        public const int UI_Zhouyi_Gift_UPDATE = 41007; // 周一好礼
        public const int UI_MYSTERYSTORE_ACTIVITY = 41008; // 神秘商店升级活动8天活动
        public const int UI_FPF_UPDATE = 41006; // 首充福
        // UIFUHAODUOBAO

        public const int UI_FUHAODUOBAO_TABLE_INFO = 30009; // 富豪夺宝牌桌信息
        public const int UI_FUHAODUOBAO_FOR_FAKE_TABLE = 30010; // 富豪夺宝假牌桌
        public const int UI_FUHAODUOBAO_UPDATE_TASK = 30011; // 富豪夺宝更新任务
        public const int UI_FUHAODUOBAO_REFRESH_TASK = 30012; // 富豪夺宝刷新任务
        public const int UI_FUHAODUOBAO_TABLE_REWARD = 30013; // 富豪夺宝牌桌内奖励
        public const int UI_FUHAODUOBAO_SUPAI_START = 30014; // 富豪夺宝速拍
        public const int UI_FUHAODUOBAO_VIDEO_TASK_REWARD = 30015; // 富豪夺宝观看视频领取奖励
        public const int UI_FUHAODUOBAO_EXCHANGE_TAB = 30016; // 富豪夺宝兑换
        public const int UI_FUHAODUOBAO_EXCHANGE_CLOSE = 30017; // 富豪夺宝兑换
        /// <summary>
        /// STATE_0 and STATE_1 at 30018 and 30019 differ only in the last digit of their name and
        /// of their value.
        /// </summary>
        public const int UI_FUHAODUOBAO_STATE_0 = 30018; // 富豪夺宝状态
        public const int UI_FUHAODUOBAO_STATE_1 = 30019; // 富豪夺宝状态
        public const int UI_FUHAODUOBAO_TICKET_REWARD = 30020; // 富豪夺宝兑换券奖励
        public const int UI_FUHAODUOBAO_CHANGE_BTNICON_SHOW = 30021; // 富豪夺宝改变btn
        public const int UI_FUHAODUOBAO_OVER = 30022; // 富豪夺宝活动结束

        /// <summary>
        /// 30101 sits just above the 30100 match id.
        /// </summary>
        public const int UI_ONEGIFT_INFO = 30101; // 9块礼包

        /// <summary>
        /// The friend, gift and shark ids together fill 30201 to 30214 without a gap, each set
        /// apart by a blank line.
        /// </summary>
        public const int UI_FRIENDROOM_CREATEROOM = 30201; // 创建好友房

        public const int UI_FRIEND_TABLE_JIESUAN_RETURN_TABLE = 30202;

        public const int UI_FRIEND_ACHIEVEMENT_REDPOINT_UPDATE = 30203; // 刷新好友房成就红点

        public const int UI_FRIEND_DISBIND_ANSWER = 30204; // 解散请求应答 

        public const int UI_FRIEND_ONLINESTAE_UPDATE = 30205; // 更新在线状态

        public const int UI_FRIEND_INVITATION1_DOUBLECHECK_FORSETTING = 30206; //二次确认邀请框

        public const int UI_FRIENDLIST = 30207;  //好友列表切页

        public const int UI_FRIENDUPDATE = 30208;   //更新好友列表

        public const int UI_CLOSE_FRIENDLISTINTABLE = 30209;  //关闭牌桌界面显示

        /// <summary>
        /// 30210 is a gift payment id placed inside the friend run.
        /// </summary>
        public const int UI_GIFT_PAY_SUCCESS = 30210;  //支付成功跳到第五页签

        public const int UI_FRIEND_INVITATION1_CHANGE = 30211;  //好友邀请框改变

        /// <summary>
        /// 30212 to 30214 are the shark charge ids; hide circle at 30213 comes before show circle
        /// at 30214.
        /// </summary>
        public const int UI_SHARK_CHARGE_TIP_BUY = 30212;  //鲨鱼充值提示更新

        public const int UI_SHARK_CHARGE_HIDE_CIRCLE = 30213;

        public const int UI_SHARK_CHARGE_SHOW_CIRCLE = 30214;

        /// <summary>
        /// 31200 stands alone, a hundred above the table chat ids at 31100 to 31102.
        /// </summary>
        public const int UI_DAILY_REWARD_SHARE = 31200;  //每日举报牌局奖励分享成功

        /// <summary>
        /// The VIP ids run 30301 to 30310 without a gap.
        /// </summary>
        public const int UI_VIP_RIGHT_INFO = 30301;  // vip特权信息

        public const int UI_VIP_DAILY_INFO = 30302;  // vip每日领取信息

        public const int UI_VIP_LEVEL_UP_INFO = 30303;  // vip升级礼包信息

        public const int UI_VIP_COSUME_RESP = 30304;  // vip扣除钻石资源返回

        public const int UI_VIP_EXCHANGE_RESP = 30305;  // vip兑换成功返回

        public const int UI_VIP_REWARD_RESP = 30306;  // vip领取成功返回

        public const int UI_VIP_RED_POINT_UPDATE = 30307;  // vip面板红点刷新

        public const int UI_VIP_GUAN_YING_QUAN_UPDATE = 30308;  // vip备用：优惠券

        /// <summary>
        /// 30309 is an ad-time red point id placed inside the VIP run.
        /// </summary>
        public const int UI_ADTIME_RED_POINT_UPDATE = 30309;  // 激励视频红点刷新（相对特权界面）

        public const int UI_VIP_PICK_LIST_INFO = 30310; // 优选好礼红点信息 

        /// <summary>
        /// The scoreboard ids run 40100 to 40107, and the recruitment ids continue the same run at
        /// 40108 and 40109.
        /// </summary>
        public const int UI_SCOREBOARD_ACTIVITY_RANK_INFO = 40100;  // 计分板活动排行榜界面参数

        public const int UI_SCOREBOARD_ACTIVITY_SHOW_RANK_REWARD_TIPS = 40101;  // 计分板活动排行榜点击奖励槽

        public const int UI_SCOREBOARD_SHOW_LED = 40102;

        public const int UI_SCOREBOARD_ACTIVITY_TABLE_CHANGE_ITEM = 40103;  // 计分板活动牌桌内改变item状态

        public const int UI_SCOREBOARD_ACTIVITY_UPDATE_REWARD_INFO = 40104;  // 计分板活动更新奖励数据

        public const int UI_SCOREBOARD_ACTIVITY_UPDATE_SINGLE_REWARD_INFO = 40105;  // 计分板活动更新单条奖励数据

        public const int UI_SCOREBOARD_ACTIVITY_UPDATE_SCORE_UP_STORE = 40106;  // 计分板活动更新火箭商店数据

        public const int UI_SCOREBOARD_ACTIVITY_REWARD_REDPOINT = 40107;  // 计分板活动奖励红点

        public const int UI_RECRUITMENT_ACTIVITY = 40108;  // 招募令活动

        public const int UI_RECRUITMENT_ACTIVITY_APPLY = 40109;  // 招募令活动申请奖励

        /// <summary>
        /// 40200 to 40202 hold the in-store decoration left tab, then the item click and the item
        /// buy for scene items.
        /// </summary>
        public const int UI_DECORATION_INGAME_LEFTTAB = 40200;  // 商城界面装饰的装饰内左侧
        public const int UI_SCENCE_ITEM_CLICK = 40201;  // 装饰背景选择item
        public const int UI_SCENCE_ITEM_BUY  = 40202;  // 装饰背景购买item

        /// <summary>
        /// The CANJU ids run 40300 to 40323 without a gap, twenty-four constants split only by
        /// blank lines.
        /// </summary>
        public const int UI_CANJU_ENTER_TABLE = 40300; // 残局进入一局--
        public const int UI_CANJU_BACK_TABLE = 40301; // 回到残局牌桌--
        public const int UI_CANJU_LIVE_CDK_UPDATE = 40302; //残局直播间CDK游戏回调
        public const int UI_CANJU_LEVEL_INFO_BACK = 40303;//残局阶段任务消息回调
        public const int UI_CANJU_HALL_INFO_BACK = 40304;//残局大厅信息回调
        public const int UI_CANJU_MATCH_ROOM_INFO_BACK = 40305;//残局赛事信息回调
        public const int UI_CANJU_MATCH_SWITCH_INFO_BACK = 40306;//残局赛事今日/往期切换信息回调
        public const int UI_CANJU_MATCH_ENTER_INFO_BACK = 40307;//残局报名信息回调
        public const int UI_CANJU_MATCH_STATUS_INFO_BACK = 40308;//残局赛事状态信息回调
        /// <summary>
        /// 40309 to 40312 follow a match in numeric order: ready countdown, start, finish, leave.
        /// </summary>
        public const int  UI_CANJU_MATCH_READY = 40309;//残局赛事开始。倒计时 
         public const int  UI_CANJU_MATCH_START = 40310;//残局赛事开始。
        public const int  UI_CANJU_MATCH_FINISH = 40311;//残局赛事结束。
        public const int  UI_CANJU_MATCH_LEAVE = 40312;//残局赛事离场。
        public const int  UI_CANJU_MATCH_STAGE_INFO_BACK = 40313;//残局赛事阶段信息回调。

        public const int  UI_CANJU_MATCH_RANK_CHANGE = 40314;//残局赛事排名信息回调。

        /// <summary>
        /// 40315 to 40317 cover the finish animation end, the delayed start of the next stage and
        /// the stage-start settlement.
        /// </summary>
        public const int UI_CANJU_MATCH_FINISH_ANI_END = 40315;//残局赛事本關結束的動畫播放完畢或跳過
        public const int UI_CANJU_MATCH_START_DELAY = 40316;//结算界面倒计时完成之后开始启动下一关
        public const int UI_CANJU_MATCH_START_JIESUAN = 40317;//残局赛事开始阶段结算界面
        
        public const int UI_CANJU_MATCH_ENTER_NEXT = 40318;//残过关进入下一局
        public const int UI_CANJU_MATCH_UPDATE_HANDLE   = 40319;//残局随机改变通关人数
        public const int UI_CANJU_MATCH_PAUSE_REFRESH_TIME   = 40320;//暂停计时
        public const int UI_CANJU_MATCH_Detail   = 40321;//赛事细分界面关闭
        public const int UI_CANJU_JIESUAN_RESTARTBTN_RESET = 40322; // 残赛事结算界面中重置按钮状态
        public const int UI_CANJU_LIVE_EDITOR_UPDATE = 40323;  //残局直播间编辑设置

        // 气球派对
        public const int UI_BALLOONPARTY_BTNSTARE_LONGPRESS = 40500;  // 练习模式充能按钮长按更新
        /// <summary>
        /// 40500 and 40501 pair the update while the charge button is held with the handling when
        /// it is released.
        /// </summary>
        public const int UI_BALLOONPARTY_BTNSTARE_UP = 40501;  // 练习模式充能按钮抬起处理
        public const int UI_BALLOONPARY_TASKUPDATE_INJIESUAN = 45402;
        public const int UI_BALLOONPARTY_TASKREWARD_CLOSE = 40503;

        /// <summary>
        /// 40504 to 40509 are consecutive balloon party ids.
        /// </summary>
        public const int UI_BALLOONPARTY_SHOT = 40504;  // 枪口炮筒变化特效
        public const int UI_BALLOONPARTY_SCOREINFO = 40505;  // 得分信息
        public const int UI_BALLOONPARTY_TASKINFO = 40506;
        public const int UI_BALLOONPARTY_SCOR_EREWARD = 40507;
        public const int UI_BALLOONPARTY_REDPOINT = 40508;  //任务红点刷新
        public const int UI_BALLOONPARTY_RANK_CHANGE = 40509; // 牌桌内排位改变

        /// <summary>
        /// 40600 to 40602 group the reward display with the forever and try-out grants.
        /// </summary>
        public const int UI_TABLE_SHOW_BF_REWARDS = 40600; // 显示活动变成内获得的奖励界面
        public const int UI_TABLE_BF_GET_FOREVER = 40601; // 领取永久
        public const int UI_TABLE_BF_GET_TRY_OUT = 40602; // 显示活动变成内获得的试用

        /// <summary>
        /// 40700 stands alone in its hundred.
        /// </summary>
        public const int UI_QUICK_START_QUERY = 40700; // 快速开始查询

        /// <summary>
        /// 40800 to 40806 run without a gap across several unrelated names.
        /// </summary>
        public const int UI_WXJBICON_REDPOINT = 40800; // 刷新微信积并大厅Icon
        public const int UI_BAGEXPIRESTIME = 40801; // 刷新背包物品有效期
        public const int UI_WXJBICON_OPEN = 40802;  // 微信积宝改变回调
        public const int UI_SHARKICON_UPDATE = 40803;  // 鲨鱼大厅
        public const int UI_SHARK_UI_MSG_BACK = 40804;
        public const int UI_BLESSING_BAG_UI_UPDATE = 40805;
        public const int UI_BLESSING_BAG_MSG_BACK = 40806;

        /// <summary>
        /// 40900 stands alone; 40901 is unused, and the XL block starts at 40902.
        /// </summary>
        public const int  UI_DOUSHEN_REDPOINT = 40900; // 登录刷新斗神殿红点


        //斗地主新斗史炫龙
        public const int SCENE_NAME_CHANGE = 40902; // 切换斗地主牌桌玩法
        public const int XL_UPDATE_RECORD = 40903;  // 斗地主炫龙更新牌桌战绩
        public const int XL_ZHULU_UPDATE_RECORD_DETAIL = 40905;  // 斗地主炫龙珠璐更新牌桌战绩详单
        /// <summary>
        /// Holds 40904 though declared after 40905.
        /// </summary>
        public const int XL_UPDATE_TUOGUAN = 40904;  // 斗地主炫龙更新是否开启托管
        public const int XL_ONCLICKLOSE  = 40906;  // 斗地主炫龙关闭马帮赔辅助
        public const int XL_ShowHePaiHint  = 40907;  // 斗地主炫龙显示合牌提示
        public const int XL_ShowArrowHint  = 40908;  // 斗地主炫龙出牌提示
        public const int XL_RefreshHint  = 40909;  // 刷新斗地主炫龙提示
        public const int XL_OnClickBack  = 40910;   // 十六番再来一局界面中按关闭按钮
        public const int XL_FirstWin  = 40911;   // 工具栏上再来一局按钮是否显示
        public const int XL_AnotherGame  = 40912;   // 再来一局
        public const int XL_ShowLockHint  = 40913;   // 按钮更新
        public const int XL_CancelCardSelect  = 40914;   // 点击不要清空牌选择
        public const int XL_CloseJieSuan  = 40915;   // 关闭结算自动托管
        public const int XL_RefreshCardHint  = 40916;   // 刷新牌型提示
        public const int XL_CloseCardHint  = 40917;   // 关闭牌型提示
        public const int SS_ShowBeiLvTip  = 40918;   // 大神伴侣显示倍率提示
        public const int XL_UpdateTopBtns  = 40919;
        public const int SS_ShowHuTip  = 40920;   // 大神伴侣显示报胡提示
        public const int SS_RefreshHuTip  = 40921;   // 大神伴侣刷新报胡提示
        public const int XL_ClearTable  = 40922;
        public const int XL_UpdateOBInfo  = 40923;
        /// <summary>
        /// 40924 and 40925 pair entering and leaving OB.
        /// </summary>
        public const int XL_EnterObClearTable  = 40924;   //进入ob重连。
        public const int XL_LeaveObResetTable  = 40925;   //离开ob重连。
        public const int XL_UpdateBackState  = 40926;   // 刷新后台托管切换状态

        /// <summary>
        /// 41920 is far from the other 41000s values, which lie between 41003 and 41008.
        /// </summary>
        public const int UI_TABLE_TASK_REFRESH = 41920; // 刷新牌桌任务刷新


        /// <summary>
        /// 42000 and 42001 pair the bind-phone red point with its restriction error.
        /// </summary>
        public const int UI_BIND_PHONE_RED = 42000;  // 绑定手机红点消息
        public const int UI_BIND_PHONE_ERROR = 42001;  // 被异己限制部分功能则发送

        /// <summary>
        /// 42010 and 42011 pair the critical coin claim refresh with the buy refresh.
        /// </summary>
        public const int UI_CRITICAL_COIN_REFRESH = 42010;  // 点我临界币领取刷新
        public const int UI_CRITICAL_COIN_BUY = 42011;  // 点我临界币购买刷新

        //线上赛925
        public const int UI_ACTIVITY_END_GAME_MATCH = 42020; // 活动结束显示二维码
        
        //狂欢之夜
        public const int UI_ACTIVITY_CARVINAL = 42021; // 狂欢之夜-点击签到
        /// <summary>
        /// 42022 follows the 42021 sign-in id of the same activity.
        /// </summary>
        public const int UI_ACTIVITY_CARVINAL_DY = 42022;  // 狂欢之夜-点击抽独一宝箱


        /// <summary>
        /// 42023 continues the 42020s run.
        /// </summary>
        public const int UI_ACTIVITY_ArenaOB = 42023;  // 线上赛OB

        /// <summary>
        /// 42024 and 42025 pair the iOS subscribe entry with its VIP reward.
        /// </summary>
        public const int UI_ACTIVITY_IOS_SUBSCRIBE = 42024;  // iOS订阅特权
        public const int UI_ACTIVITY_IOS_SUBSCRIBE_RERWARD = 42025; // 订阅领取VIP


        /// <summary>
        /// 42026 closes the 42020s run.
        /// </summary>
        public const int UI_ACT_PUSH_MESSAGE_REWARDS = 42026;



        /// <summary>
        /// 42030 is followed in numeric order by 42031 to 42033, which are declared further down
        /// after the 60000s ids.
        /// </summary>
        public const int UI_NEW_VIP_REFRESH = 42030; // 新vip刷新主界面


        // xl规则内显示特殊牌提示小功能
        public const int UI_SELECT_CARD_TYPE_EFF = 60001;

        // 牌桌相关 60002
        public const int UI_REFRESH_TABLE_COIN = 60002; // 购买鉴定券完成，刷新鉴定券
        /// <summary>
        /// 60003 and 60004 follow UI_REFRESH_TABLE_COIN at 60002.
        /// </summary>
        public const int UI_JINBIBUZU_CLOSE = 60003; // 购买完成关闭玩法入口
        public const int UI_ShengChang_CLOSE = 60004;


        /// <summary>
        /// 42031 to 42033 are declared among the 60000s values but belong in numeric order right
        /// after 42030.
        /// </summary>
        public const int UI_XL_PLAY_RULE_REFRESH = 42031;  // 斗地主炫龙玩法设置刷新
        public const int UI_XL_TABLE_INFO_REFRESH = 42032;  // 斗地主炫龙牌桌显示设置刷新
        public const int UI_XL_GUIDE_VIEW_REFRESH = 42033;  // 斗地主炫龙引导显示刷新
        /// <summary>
        /// The BIGBANG ids use the hundreds of the 60000s: 60101 and 60102 for settlement, 60201
        /// for identity, and 60301 and 60302 for selection and discard.
        /// </summary>
        public const int UI_TABLE_BIGBANG_JIESUAN_RETURN_TABLE = 60101; // 大结算界面返回牌桌
        public const int UI_TABLE_BIGBANG_JIESUAN_SHOW_BTNS = 60102; // 页面关闭按钮显示控制

        public const int UI_TABLE_BIGBANG_BRIGHT_IDENTITY_SHOW = 60201;    //显示玩家的明牌身份

        public const int UI_TABLE_BIGBANG_SELECT_TIPS = 60301;     //牌桌提示对局中选牌
        public const int UI_TABLE_BIGBANG_DISCARD_END = 60302;   //牌桌提示弃牌 首为方弃完牌时

        /// <summary>
        /// GDY uses 61001 and 61002 for settlement, then 61010 to 61015 for the table.
        /// </summary>
        public const int UI_TABLE_GDY_JIESUAN_RETURN_TABLE = 61001;   //贵定游结算界面返回牌桌
        public const int UI_TABLE_GDY_JIESUAN_SHOW_BTNS = 61002;
        public const int GDY_UPDATE_RECORD = 61010;          //贵定游更新牌桌战绩
        public const int GDY_XL_TABLE_LEAVE = 61011;          //贵定游退出
        public const int GDY_XL_TABLE_TRICK_SETTLE = 61012;          //贵定游跑分
        public const int GDY_XL_TABLE_BOMB_SETTLE = 61013;          //贵定游的炸弹
        /// <summary>
        /// 61013 and 61014 are distinct bomb settle ids even though their existing comments read
        /// the same; the FINAL in the name sets the second apart.
        /// </summary>
        public const int GDY_XL_TABLE_BOMB_FINAL_SETTLE = 61014;          //贵定游的炸弹
        public const int GDY_XL_TABLE_NEW_ROUND = 61015;          //贵定游的新牌局



        
        public const int UI_SELECT_CARD_JUST_TEST = 60309;     // 测一下 不知道啥意思


        /// <summary>
        /// TALVARIO repeats the GDY layout a thousand higher: 62001 for the settlement return,
        /// 62002 for the buttons and 62010 for the record, matching 61001, 61002 and 61010.
        /// </summary>
        public const int UI_TABLE_TALVARIO_JIESUAN_RETURN_TABLE = 62001;
        public const int UI_TABLE_TALVARIO_JIESUAN_SHOW_BTNS = 62002;
        public const int TALVARIO_UPDATE_RECORD = 62010;          //水晶塔结算界面中显示不同颜色

        /// <summary>
        /// The WENJUAN ids run 43000 to 43003, and the coin refresh pair continues at 43004 and
        /// 43005.
        /// </summary>
        public const int UI_WENJUAN_INFO_REFRESH= 43000;  // 问卷刷新
        public const int UI_WENJUAN_BUTTON_ACTIVE= 43001;  // 问卷按钮显示
        public const int UI_WENJUAN_BUTTON_DEACTIVE= 43002;  // 问卷按钮隐藏
        public const int UI_WENJUAN_SURVEY_GET= 43003;  // 问卷返回结果
        public const int UI_REFRESH_COIN = 43004; // 刷新桌游币
        public const int UI_REFRESH_SELF_COIN = 43005; // 刷新桌游币  点击自己icon

        /// <summary>
        /// The table chat ids take 31100 to 31102: the chat message first, then voice and emoji
        /// playback.
        /// </summary>
        public const int UI_Table_CHAT_GET = 31100;  // 牌桌聊天
        public const int UI_Table_CHAT_VOICE_PLAY = 31101;  // 牌桌语音聊天
        public const int UI_Table_CHAT_EMOJI_PLAY = 31102;  // 牌桌表情聊天

        /// <summary>
        /// The CARNIVAL ids take 44000 to 44002 here, with the daily box and exchange ids at 44100
        /// to 44102 and the DY red point at 44201 declared below.
        /// </summary>
        public const int UI_CARNIVAL_REFRESH= 44000;  // 盛宴之夜刷新
        public const int UI_CARNIVAL_REFRESH_RED = 44001; // 盛宴之夜  红点
        public const int UI_CARNIVAL_REFRESH_ICON = 44002;  // 盛宴之夜  红点图标

        /// <summary>
        /// 43100 and 43101 sit a hundred above the WENJUAN ids.
        /// </summary>
        public const int UI_REFRESH_PRIVILEGE= 43100;  // 大厅临时设置VIP特权界面
        public const int UI_REFRESH_PRIVILEGE_LEVEL_UP= 43101;  //  临时特权界面升级界面


        /// <summary>
        /// 44100 and 44101 carry the same existing comment; the OPEN in the name sets 44101 apart.
        /// </summary>
        public const int UI_CARNIVAL_DAILYBOX_REFRESH = 44100;  // 盛宴之夜每日宝箱奖励刷新界面
        public const int UI_CARNIVAL_DAILYBOX_OPEN = 44101;  // 盛宴之夜每日宝箱奖励刷新界面
        public const int UI_CARNIVAL_EXCHANGE_REFRESH = 44102;  // 盛宴之夜兑换刷新界面

        /// <summary>
        /// 44201 is the DY variant of the 44001 red point, two hundred higher.
        /// </summary>
        public const int UI_CARNIVAL_DY_REFRESH_RED = 44201; // 盛宴之夜  红点 DY



        /// <summary>
        /// 45000, 46000 and 47000 each stand alone at the start of their thousand.
        /// </summary>
        public const int UI_REFRESH_STARTUP_FUND = 45000; // VIP界面刷新启动资金 

        public const int UI_MIANSHU_UPDATE = 46000;
        public const int UI_AIHelpRedPoint = 47000; // 显示AIHelp未读红点


        // 超神赛

        public const int UI_GLORY_ROAD_CONFIG_UPDATE = 48000;//打开超神赛的界面
        /// <summary>
        /// 48001 and 48002 follow the 48000 glory-road id; 48001 carries a RICHROAD name though it
        /// sits in this band.
        /// </summary>
        public const int UI_RICHROAD_TRIGGER_UPDATE = 48001;//小目标的点击触发
        public const int UI_GLORY_ROAD_RANK_UPDATE = 48002;//超神赛的个人排名信息更新



        /// <summary>
        /// The sniper ids run 49000 to 49008 and 49010 to 49020; 49009 is unused here.
        /// </summary>
        public const int UI_SNIPERANCHOR_ENTRANCE_UPDATE = 49000;//显示新增狙击手详情界面的入口
        public const int UI_SNIPERANCHOR_LIST_UPDATE = 49001;//跟新主播狙击榜
        public const int UI_SNIPERANCHOR_DAILYLIST_UPDATE = 49002;//跟新个人狙击榜
        public const int UI_SNIPERANCHOR_MATCHRESULT_UPDATE = 49003;//更新圆环的分数/名字，匹配结果ui点开始动画
        public const int UI_SNIPERANCHOR_SNIPERRESULT_UPDATE = 49004;//更新狙击成功/失败的特效情况
        public const int UI_SNIPERANCHOR_MatchViewClosed = 49005;//关闭匹配界面(主动跳转到详情界面)
        public const int UI_SniperAnchor_RedPoint_Refresh = 49006;//更新大厅狙击手红点
        public const int UI_SNIPERANCHOR_RECORDLIST_UPDATE = 49007;//更新对抗记录界面信息
        public const int UI_SNIPERANCHOR_PLAYSNIPEREFFECT = 49008;//播放狙击成功特效
        public const int UI_SNIPERANCHOR_HOTLIST_UPDATE = 49010;//打开热度榜
        public const int UI_SNIPERANCHOR_TIMESETTING = 49011;//及时跟新玩家参加的主播
        public const int UI_SNIPERANCHOR_HOTINFO_UPDATE = 49012;//更新奖励结算信息
        public const int UI_SNIPERANCHOR_LUCKDRAWINFO_UPDATE = 49013;//抽签界面数据更新封装
        public const int UI_SNIPERANCHOR_LUCKDRAWRESULT_UPDATE = 49014;//抽签成功的数据更新
        public const int UI_SNIPERANCHOR_SETTIMERESULT_UPDATE = 49015;//抽签成功后的提醒
        public const int UI_SNIPERANCHOR_WEEKRANKLIST_UPDATE = 49016;//获取本周第N周记录排行榜
        public const int UI_SNIPERANCHOR_SNIPERSTATUS_UPDATE = 49017;//设置时间界面改变成已设置
        public const int UI_SNIPERANCHOR_MATCHRADARUPDATE = 49018;//雷达动画的匹配玩法
        public const int UI_SNIPERANCHOR_MATCHRADAROVER = 49019;//匹配成功展示结果
        public const int UI_SNIPERANCHOR_MATCHRADARMISS_UPDATE = 49020;//匹配失败请食用胜率增幅卡


        /// <summary>
        /// The ZHUBOPK ids run 49030 to 49035 without a gap.
        /// </summary>
        public const int UI_ZHUBOPKLIST_UPDATE = 49030;//打开主播PK榜界面信息刷新
        public const int UI_ZHUBOPKCONTROL_UPDATE = 49031;//PK主播界面改变
        public const int UI_ZHUBOPKCONTROL_SARTPK = 49032;//PK界面启动打开PK
        public const int UI_ZHUBOPKCONTROL_SHOWTIP = 49033;//打开PK榜或规则界面,展现Tip
        public const int UI_ZHUBOPKCONTROL_UPDATE_PARTIAL = 49034;//更新可滚动榜单的进度条
        public const int UI_ZHUBOPK_UPDATE_HELPRECORD = 49035;//更新助力记录的信息

              
        /// <summary>
        /// 50000 and 50001 are the only 50000s ids.
        /// </summary>
        public const int UI_LINGJI_SHOW_LINGQI = 50000;                                             // 灵机刷新灵气界面
        public const int UI_LINGJI_UPDATE_LINGQI = 50001;   




        /// <summary>
        /// 64000 to 64004 run without a gap.
        /// </summary>
        public const int UI_UIMOREFORTUNE_REFRESHINFO   = 64000;   //过年了3.0 增运召财信息刷新    
        public const int UI_UIMOREFORTUNE_REFRESHITEMINFO = 64001;
        public const int UI_UIMOREFORTUNE_SHOWTIPINFO = 64002;
        public const int UI_MOREFORTUNE_REDPOINT = 64003;   //过年了3.0 增运召财红点        
        public const int UI_MOREFORTUNE_SPEEDUP = 64004;   //过年了3.0 加速歌增运召财中得分       







        /// <summary>
        /// The timed sign-in ids run 70000 to 70004; the red point at 70004 is declared after a few
        /// blank lines.
        /// </summary>
        public const int UI_SIGNIN_IN_SHOW_INFOS = 70000;  // 限时签到信息刷新
        public const int UI_SIGNIN_IN_GET_LOTTERY = 70001;  // 限时签到抽奖
        public const int UI_SIGNIN_IN_GET_REWARDS = 70002;  // 限时签到领奖
        public const int UI_SIGNIN_IN_Start_Lottery = 70003;  // 限时签到开始抽奖


        public const int UI_SIGNIN_IN_RedPoint_Refresh = 70004;


        /// <summary>
        /// The ANCHOR ids take 71000 to 71002, then 71010 and 71011.
        /// </summary>
        public const int UI_ANCHOR_REFRASH_TABLE_INFOS = 71000;  // 刷新主播牌桌对应的信息
        public const int UI_ANCHOR_REFRASH_COMPETITIOM_INFOS = 71001;  // 刷新主播竞赛详情
        public const int UI_ANCHOR_REFRASH_COMPETITIOM_CREATE_STATE = 71002;  // 刷新创建竞赛成功与失败
        public const int UI_ANCHOR_REFRASH_COMPETITIOM_ADD_SUCCESS = 71010;  // 提示主播你创建的竞赛参加人数增加
        public const int UI_ANCHOR_REFRASH_COMPETITIOM_REFRASH_HALL = 71011;

        /// <summary>
        /// This group uses 71100 and 71102 to 71104; 71101 is unused here.
        /// </summary>
        public const int UI_SYSTEM_REFRASH_SELECT_BTN = 71100;  // 刷新定制竞赛界面选中怀念
        public const int UI_ANCHOR_REFRASH_SINGLE_SYSTEMCOM = 71102;  // 刷新单个竞赛
        public const int UI_SYSTEM_REFRASH_TABLERANK = 71103;  // 刷新我在牌桌中的排名界面参数
        public const int UI_SYSTEM_COMPETITION_CLICK = 71104;  // 确认定制竞赛的时间后
        
        /// <summary>
        /// 71200 stands alone in its hundred.
        /// </summary>
        public const int UI_LiMIT_ROOM_GOCLICK = 71200;  //点击限时范围刷新界面 


        public const int UI_CHENGHAO_ADD_BLOOM = 71300;  // 称号二期活动 优小偶像
        /// <summary>
        /// The target task ids take 71400 to 71402, and the voice id continues the same hundred at
        /// 71405.
        /// </summary>
        public const int UI_TARGET_TASK_RECEIVE = 71400; // 目标任务 任务领取成功
        public const int UI_TARGET_TASK_UPDATE_BTNSTATE = 71401; // 有任务完成了，刷新可领取状态
        public const int UI_SMALL_TARGET_RECEIVE = 71402; // 小目标领取成功

        public const int UI_PARTNER_VOICE_RECEIVE = 71405; // 检测游戏过程中的语音相关

        /// <summary>
        /// 71501 stands alone in its hundred.
        /// </summary>
        public const int UI_MIRROR_DOWN_UPDATE_HAND_CARDS = 71501; // 更新视角手牌数量

        /// <summary>
        /// The lobby icon ids run 71601 to 71603.
        /// </summary>
        public const int UI_LOBBY_REFRESH_TOP_RIGHT_ICON = 71601; // 刷新大厅右上角icon
        public const int UI_LOBBY_REFRESH_LEFT_ICON = 71602; // 刷新大厅左侧marco icon
        public const int UI_LOBBY_ICON_CHECK_LOCK = 71603; // 检查icon的锁状态

        /// <summary>
        /// 72000 and 72001 pair the report data refresh with the refresh after a report is
        /// submitted.
        /// </summary>
        public const int UI_REPORT_TABLEREPORTINFO = 72000; // 刷新牌桌举报数据界面
        public const int UI_REPORT_TABLEROVEREPORTINFO = 72001; // 提交牌桌举报后刷新界面

        /// <summary>
        /// The arena ids run 81000 to 81007 without a gap.
        /// </summary>
        public const int UI_ARENA_LOBBY_INFOS = 81000; // 刷新竞技场大厅信息
        public const int UI_ARENA_REVIVAL_SUCCEED = 81001; // 刷新竞技场可复活
        public const int UI_ARENA_REFRESH_LOBBYDETAIL = 81002; // 刷新竞技场大厅排行信息
        public const int UI_ARENA_SHARE = 81003; // 竞技场入口牌桌信息刷新
        public const int UI_ARENA_SAVE_SUCCEED = 81004; // 竞技场成功保存信息
        public const int UI_ARENA_SAVE_HIDE = 81005; // 竞技场隐藏保存按钮
        public const int UI_ARENA_OB_INFOS = 81006; // 竞技场OB刷新
        public const int UI_ARENA_REFRESH_READY = 81007; // 比赛过程中刷新界面准备信息

        /// <summary>
        /// 91000 and 91001 are the only 91000s ids, separated by blank lines.
        /// </summary>
        public const int UI_VIDEOLOBBY_INFOS = 91000;  // 刷新直播列表信息


        public const int UI_VIDEOGAMEWIN_INFOS = 91001;  // 视频直播胜利赛事


          /// <summary>
          /// 101001 and 101002 carry the same existing comment; the OVER suffix sets the second
          /// apart.
          /// </summary>
          public const int UI_CHANGETABLECLOTH = 101001; //牌桌刷新界面 
          public const int UI_CHANGETABLECLOTHOVER = 101002; //牌桌刷新界面 


        /// <summary>
        /// 102000 stands alone.
        /// </summary>
        public const int UI_ONEPURCHASEINFO = 102000; //旗舰的一元购信息 



        /// <summary>
        /// 103000 to 103004 run without a gap; 103004 carries a BATTLEROOT name inside the NIANPAI
        /// run.
        /// </summary>
        public const int UI_NIANPAI_ITEM_COUNT = 103000; //年派物品数量 
        public const int UI_NIANPAI_SETTING_UPDATE = 103001; //年派设置更新 
        public const int UI_NIANPAI_SHOW_MAX = 103002;  //年派最大年派值
        public const int UI_NIANPAI_PLAY_END = 103003;  //年派服务器的试玩结束
        public const int UI_BATTLEROOT_RELEASE = 103004;  //竞赛全屏释放广告

        // 守擂赛

        public const int UI_DEFENDINGANCHOR_LISTUPDATE = 104001;    //守擂今日主播刷新
        /// <summary>
        /// 104002 to 104007 follow UI_DEFENDINGANCHOR_LISTUPDATE at 104001.
        /// </summary>
        public const int UI_DEFENDINGANCHOR_INFOUPDATE = 104002;    //每日推荐主播的主讲信息刷新
        public const int UI_DEFENDINGANCHOR_SETTIMERESULT_UPDATE = 104003;    //可预约人数的刷新
        public const int UI_DEFENDINGANCHOR_TIMESETTING = 104004;    //预约成功的标记
        public const int UI_DEFENDINGANCHOR_SIGNINRESULT = 104005;    //报名成功的刷新
        public const int UI_DEFENDINGANCHOR_SIGNOUTRESULT = 104006;
        public const int UI_DEFENDINGANCHOR_CHALLENGETRESULT = 104007;    //挑战发送结果
        public const int UI_DEFENDINGANCHOR_REVIVERESULT = 10408;         //续命发送结果
        public const int UI_DEFENDINGANCHOR_ROUNDSTARTRESULT = 10409;         //  轮次是否开始
        public const int UI_DEFENDINGANCHOR_MATCHRADARUPDATE = 10410;         //  雷达界面的刷新
        public const int UI_DEFENDINGANCHOR_MATCHRADAROVER = 10411;         //  雷达界面的成功跳转
        public const int UI_DEFENDINGANCHOR_MATCHRESULT_UPDATE = 10412;         //匹配结果界面的更新
        public const int UI_DEFENDINGANCHOR_MATCHVIEWCLOSED = 10413;         //关闭匹配界面(主动跳转到详情)
        public const int UI_DEFENDINGANCHOR_ATTACKRESULT_UPDATE = 10414;         //挑战成功的更新
        public const int UI_DEFENDINGANCHOR_REDPOINT_REFRESH = 10415;         //擂台详情界面的刷新
        public const int UI_DEFENDINGANCHOR_MATCHDESTROY = 10416;
        public const int UI_DEFENDINGANCHOR_PLAYMODESELECT = 104017;    //玩法的选中状态
        public const int UI_DEFENDINGANCHOR_LISTUPDATE2 = 104018;    //今日主播重连的统一刷新
        public const int UI_DEFENDINGANCHOR_SEVENSTAR_REVIVERESULT = 104019;    //守擂赛入口的七星续命双倍
        
        /// <summary>
        /// 104200 and 104201 pair searching for a defender with selecting one.
        /// </summary>
        public const int UI_DEFENDINGANCHOR_UPDATE_SEARCH_DEFENDER = 104200;         //搜索昵称后的刷新
        public const int UI_DEFENDINGANCHOR_UPDATE_SELECT_DEFENDER = 104201;         //选择了昵称后的刷新

        /// <summary>
        /// 104100 to 104105 run without a gap, though they are declared after the 104200 pair.
        /// </summary>
        public const int UI_DEFENDINGANCHOR_RANKUPDATE = 104100;    //擂台排行界面的刷新
        public const int UI_DEFENDINGANCHOR_DONATE_SHOW = 104101;    //打开捐赠
        public const int UI_DEFENDINGANCHOR_DONATE_DONATEINFO = 104102;    //捐赠信息刷新
        public const int UI_DEFENDINGANCHOR_DONATE_DONATE = 104103;    //捐赠发送成功的刷新
        public const int UI_DEFENDINGANCHOR_SELF_SHENIU = 104104;    //自己送神牛的刷新
        public const int UI_DEFENDINGANCHOR_RANDOM_SELECT = 104105;    // 随机选中主播


        /// <summary>
        /// The football activity ids run 105001 to 105005 without a gap.
        /// </summary>
        public const int UI_FOOTBALLACTIVITY_UPDATE = 105001;      //欧洲杯活动进度刷新
        public const int UI_FOOTBALLACTIVITY_HISTROY = 105002;      //欧洲杯活动竞猜历史界面打开
        public const int UI_FOOTBALLACTIVITY_RANK = 105003;      //欧洲杯活动排行榜界面打开
        public const int UI_FOOTBALLACTIVITY_REDPOINT = 105004;      //欧洲杯活动礼品红点刷新
        public const int UI_FOOTBALLACTIVITY_SUPPORT_FAIL = 105005;      //欧洲杯活动老会员助力失败

        

        //2.55 卡牌收集
        public const int UI_CARDTYPECOLLECT_UPDATE_ICON = 111100;
        /// <summary>
        /// The card collect ids run 111101 to 111106, after the 111100 icon id.
        /// </summary>
        public const int UI_CARDTYPECOLLECT_UPDATE_UI = 111101;
        public const int UI_CARDTYPECOLLECT_ZHENDONG = 111102;
        public const int UI_CARDTYPECOLLECT_BIANJIN  = 111103;
        public const int UI_CARDTYPECOLLECT_DIANLIANG = 111104;
        public const int UI_CARDTYPECOLLECT_DIANLIANG_SUIPIAN = 111105;
        public const int UI_CARDTYPECOLLECT_SHOW_SELECT  = 111106;

        // 2.55 村村有主播

        public const int UI_VILLAGEOFANCHOR_UPDATE_BASE = 121000;      //刷新村村村长相关信息
        /// <summary>
        /// The village ids run 121001 to 121012 after the 121000 base id; 121004 to 121006 carry
        /// the same existing comment.
        /// </summary>
        public const int UI_VILLAGEOFANCHOR_UPDATE_NEWS = 121001;      //刷新进入主播村的红点，以及新消息
        public const int UI_VILLAGEOFANCHOR_UPDATE_SELECTSTATE = 121002;      //村村详情页面切换
        public const int UI_VILLAGEOFANCHOR_UPDATE_SHEEPS_WORTH = 121003;      //刷新羊身价
        public const int UI_VILLAGEOFANCHOR_UPDATE_SHEEPS = 121004;      // 刷新羊
        public const int UI_VILLAGEOFANCHOR_UPDATE_SALE_SUCCESS = 121005;      // 刷新羊
        public const int UI_VILLAGEOFANCHOR_UPDATE_ADD_SHEEP = 121006;      // 刷新羊

        public const int UI_VILLAGEOFANCHOR_UPDATE_FEED_TIMES = 121007;      // 刷新喂食信息
        public const int UI_VILLAGEOFANCHOR_UPDATE_COLLECT_TIMES = 121008;      // 刷新采摘信息
        public const int UI_VILLAGEOFANCHOR_COLLECT_NOTICE_ANCHOR = 121009;      // 采摘时候提醒主播
        public const int UI_VILLAGEOFANCHOR_SHOWANI_COLLECT = 121010;      // 展现采摘动画
        public const int UI_VILLAGEOFANCHOR_SHOWANI_FEED = 121011;
        public const int UI_VILLAGEOFANCHOR_CHECK_HALL_TIPS = 121012;  // 大厅进入tips检查
        
        //2级入口
        public const int UI_VILLAGEOFANCHOR_UPDATE_LIST = 120000;      // 刷新村村列表
        /// <summary>
        /// The second-level entry ids run 120001 to 120009 after 120000; they lie below the 121000s
        /// though they are declared after them.
        /// </summary>
        public const int UI_VILLAGEOFANCHOR_UPDATE_ATTENTION = 120001;      // 关注刷新
        public const int UI_VILLAGEOFANCHOR_UPDATE_RANK = 120002;      // 刷新榜单
        public const int UI_VILLAGEOFANCHOR_UPDATE_EXPERIENCE = 120003;      // 刷新体验页面
        public const int UI_VILLAGEOFANCHOR_UPDATE_SHOP = 120004;      // 刷新皮肤商店
        public const int UI_VILLAGEOFANCHOR_REFRESH_SHOP = 120005;      // 刷新是否拥有
        public const int UI_VILLAGEOFANCHOR_HIDETIP_SHOP = 120006;
        public const int UI_VILLAGEOFANCHOR_REDPOINT = 120007;      // 刷新是否红点
        public const int UI_VILLAGELUCKYBAGLIST_REFRESH = 120008;   //  刷新幸运领取界面
        public const int UI_VILLAGEHONOR_REFRESH = 120009;   //  刷新称号相关界面

        /// <summary>
        /// 130001 to 130005 run without a gap; 130004 and 130005 pair showing and hiding the guide
        /// mask.
        /// </summary>
        public const int UI_TOTALRECHARGE_INFO = 130001;       // 刷新累冲活动上方的详细界面
        public const int UI_TOTALRECHARGE_RECEIVED = 130002;       // 一元购商品数据到达
        public const int UI_TOTALRECHARGE_REDPOINT = 130003;       // 刷新红点显示
        public const int UI_TOTALRECHARGE_SHOWMASK = 130004;       // 展示累冲玩法的新手引导
        public const int UI_TOTALRECHARGE_HIDEMASK = 130005;       // 隐藏累冲玩法的新手引导
        
        /// <summary>
        /// The YEAR_MONSTER ids run 140001 to 140011 without a gap; 140005 and 140006 pair attack
        /// failure and attack success.
        /// </summary>
        public const int UI_YEAR_MONSTER_RANK1_UPDATE = 140001;      //  刷新进度榜
        public const int UI_YEAR_MONSTER_RANK2_UPDATE = 140002;      //  刷新贡献榜
        public const int UI_YEAR_MONSTER_TASK_UPDATE = 140003;
        public const int UI_YEAR_MONSTER_MAIN_CHANGETAB = 140004;      //  主界面切换页签
        public const int UI_YEAR_MONSTER_ATTACK_FAIL = 140005;      //  攻击失败返回
        public const int UI_YEAR_MONSTER_ATTACK_SUCCESS = 140006;      //  攻击成功
        public const int UI_YEAR_MONSTER_UPDATE_DAILYGIFT = 140007;      //  更新领取红点数里
        public const int UI_YEAR_MONSTER_UPDATE_TASK_RED_POINT = 140008;      //  更新每日一元购红点
        public const int UI_YEAR_MONSTER_UPDATE_INFO = 140009;      //  更新每日一元购信息
        public const int UI_YEAR_MONSTER_UPDATE_LOBBY_RED_POINT = 140010;      //  刷新大厅红点
        public const int UI_YEAR_MONSTER_RANK_TIP = 140011;      //  点击排名图标显示相应排名奖励

        /// <summary>
        /// The table guide ids run 150001 to 150007; 150005 and 150006 mark the start and end of a
        /// card selection.
        /// </summary>
        public const int UI_TABLEXL_GUIDE_NEXT = 150001;// 牌桌新手引导 下一步
        public const int UI_TABLEXL_GUIDE_MSGCONTINUE = 150002;// 牌桌新手引导 消息继续
        public const int UI_TABLEXL_GUIDE_DISTRIBUTEMSG = 150003;// 牌桌新手引导 分发消息
        public const int UI_TABLEXL_GUIDE_FINISH = 150004;// 牌桌新手引导 结束新手引导
        public const int UI_TABLEXL_GUIDE_SELECTCARD = 150005;// 牌桌新手引导 选牌
        public const int UI_TABLEXL_GUIDE_SELECTCARD_END = 150006;// 牌桌新手引导 选牌结束
        public const int UI_TABLEXL_GUIDE_HINTCONTENT = 150007;// 牌桌新手引导 通知提示

        /// <summary>
        /// The DOUSHEN ids take 160001 to 160013 and the TASK ids 160021 to 160024; 160014 to
        /// 160020 are unused here.
        /// </summary>
        public const int UI_DOUSHEN_INFO = 160001;      //  闯关活动界面数据刷新
        public const int UI_DOUSHEN_GETSINGLEREWARD = 160002;      //  闯关活动界面领取单个单个等级
        public const int UI_DOUSHEN_GETALLREWARD = 160003;      //  闯关活动界面领取所有可领取等级
        public const int UI_DOUSHEN_LEVELUPDATE = 160004;      //  闯关活动界面更新等级
        public const int UI_DOUSHEN_BUYPRODUCT = 160005;
        public const int UI_DOUSHEN_GETPRODUCTINFO = 160006;      //  闯关活动界面刷新商品信息
        public const int UI_DOUSHEN_ONCLICKREWAED = 160007;
        public const int UI_DOUSHEN_GETBOXREWARD = 160008;      //  闯关活动界面领取宝箱奖励
        public const int UI_DOUSHEN_BOXEXPUPDATE = 160009;      //  闯关活动界面宝箱升级
        public const int UI_DOUSHEN_GOGETREWARD = 160010;      //  闯关活动界面跳转
        public const int UI_DOUSHEN_BUYLEVELCHARGESUCCESS = 160011;      //  购买预览界面等级充值成功
        public const int UI_DOUSHEN_CLOSEPREVIEW = 160012;      //  关闭预览宝箱界面
        public const int UI_DOUSHEN_DOUSHENRETURNSWITCH = 160013;      // Vip界面切换
        public const int UI_DOUSHEN_TASK_INFO = 160021;      //  战令任务活动界面数据刷新
        public const int UI_DOUSHEN_TASK_GETSINGLEREWARD = 160022;      //  战令任务界面领取单个任务
        public const int UI_DOUSHEN_TASK_GETALLREWARD = 160023;      //  战令任务界面领取所有可领取任务
        public const int UI_DOUSHEN_TASK_REFRESH = 160024;      //  战令任务刷新界面

        /// <summary>
        /// 170000 to 170002 run without a gap.
        /// </summary>
        public const int UI_WELFARE_LIST_INFO = 170000;     //vip 福利中心Looby界面数据刷新
        public const int UI_WELFARE_TASK_INFO = 170001;     //vip 福利中心TABLE界面数据刷新
        public const int UI_WELFARE_REDPOINT_UPDATER = 170002;     //vip 福利中心红点刷新

        /// <summary>
        /// The DRAGONPALACE ids take 180000 to 180007, then 180030 to 180032 for tasks.
        /// </summary>
        public const int UI_DRAGONPALACE_INFO = 180000;  // 龙宫夺宝界面数据刷新
        public const int UI_DRAGONPALACE_SHOP_INFO = 180001;  // 龙宫夺宝商城界面数据刷新
        public const int UI_DRAGONPALACE_SHOP_BUYPRODUCT = 180002;  // 龙宫夺宝商城界面购买商品
        public const int UI_DRAGONPALACE_UPDATE_LOBBY_RED_POINT    = 180003;  // 龙宫夺宝刷新大厅红点
        public const int UI_DRAGONPALACE_GET_FREE_TICKET    = 180004;  // 龙宫夺宝领取免费门票
        public const int UI_DRAGONPALACE_HUNT    = 180005;  // 龙宫夺宝出击操作

        public const int UI_DRAGONPALACE_TIGER_UPDATE    = 180006;     // 龙宫夺宝，老虎机操作刷新主界面
        public const int UI_DRAGONPALACE_LASTREWARDS_SHOW    = 180007;  // 龙宫夺宝弹出上轮所获宝石弹窗


        public const int UI_DRAGONPALACE_TASK_INFO = 180030;  // 龙宫夺宝任务界面数据刷新
        public const int UI_DRAGONPALACE_TASK_GETSINGLEREWARD = 180031;  // 龙宫夺宝任务界面领取单个任务奖励
        public const int UI_DRAGONPALACE_TASK_GETALLREWARD = 180032;  // 龙宫夺宝任务界面领取所有可领奖励

        /// <summary>
        /// 180050 to 180053 mix the game-guide reward ids with the close-activity id at 180052.
        /// </summary>
        public const int UI_GAMEGUIDEREWARD_UPDATE_ICON = 180050;      //更新跳转入口是否存在
        public const int UI_GAMEGUIDEREWARD_UPDATE_ACTIVITY= 180051;      //更新活动信息

        public const int UI_CLOSE_ACTIVITY_UPDATE_SUIPEI = 180052;   // 关闭活动更新随配

        public const int UI_EXTRA_GAMEGUIDEREWARD_UPDATE_ACTIVITY = 180053;      //更新活动信息

        /// <summary>
        /// 190000 to 190002 cover the resize updates and the lobby role position.
        /// </summary>
        public const int UI_VIEWRESIZE_UPDATE = 190000;  // 适配ui更新
        public const int UI_VIEWRESIZE_UPDATE_LOBBY = 190001;  // 适配ui更新大厅

        public const int LOBBY_ROLE_POS_UPDATE = 190002;    // 大厅角色位置根据全面屏变化

        /// <summary>
        /// The RICHMAIN ids run 200000 to 200007 without a gap.
        /// </summary>
        public const int UI_RICHMAIN_COINCOUNTER_REFRESH  = 200000;     // 钻石柜台界面刷新
        public const int UI_RICHMAIN_EXCHANGEHOUSE_REFRESH   = 200001;  // 兑换界面数据刷新
        public const int UI_RICHMAIN_EXCHANGEHOUSE_ITEM_REFRESH   = 200002;  // 钻石柜台的单条数据发生变化
        public const int UI_RICHMAIN_COINCOUNTER_CLICK  = 200003;        // 单条钻石柜台数据被点击
        public const int UI_RICHMAIN_COINCOUNTER_CHARGESUCCESS  = 200004;  // 钻石充值成功
        public const int UI_RICHMAIN_PLAYCOIN_UPDATE  = 200005;  // 钻石数量变化
        public const int UI_RICHMAIN_EXCHANGECOIN_UPDATE  = 200006;  // 转动积分数量变化
        public const int UI_RICHMAIN_LOBBY_RED_POINT  = 200007;  // 主界面红点刷各种红点刷新

        /// <summary>
        /// 210004 stands alone in its hundred.
        /// </summary>
        public const int UI_DRAGONPALACESUPPLY_LEVELUPDATE = 210004;  // 龙宫夺宝补给界面等级更新

        /// <summary>
        /// 210101 stands alone in its hundred.
        /// </summary>
        public const int UI_LIVESTREAMING_REFRESH = 210101;  // 龙宫赛事直播刷新

        /// <summary>
        /// The COINGO ids run 210201 to 210205 without a gap.
        /// </summary>
        public const int UI_COINGO_READY_REFRESH = 210201;  // 竞速赛准备界面刷新
        public const int UI_COINGO_STORE_REFRESH = 210202;  // 竞速赛商店数据刷新
        public const int UI_COINGO_RANK_UPDATE = 210203;  // 竞速赛排行榜数据刷新
        public const int UI_COINGO_RANK_REDPOINT = 210204;  // 竞速赛排行榜红点
        public const int UI_COINGO_SIGNIN_SUCCEED = 210205;  // 竞速赛排行榜签到成功

        /// <summary>
        /// The DAILYTREASUREHUNT ids run 210302 to 210310, then the red point at 210318; 210301 and
        /// 210311 to 210317 are unused here.
        /// </summary>
        public const int UI_DAILYTREASUREHUNT_BASE_INFO = 210302;    // 日常夺宝界面数据刷新
        public const int UI_DAILYTREASUREHUNT_GACHA_INFO = 210303;    // 日常夺宝界面抽奖信息刷新
        public const int UI_DAILYTREASUREHUNT_DAILY_TASK_INFO = 210304;    // 日常夺宝界面数据刷新
        public const int UI_DAILYTREASUREHUNT_CHALLENGE_TASK_INFO = 210305;    // 日常夺宝界面数据刷新
        public const int UI_DAILYTREASUREHUNT_PRODUCT_INFO = 210306;    // 日常夺宝购买礼包界面信息刷新

        public const int UI_DAILYTREASUREHUNT_DAILY_TASK_GETALLREWARD = 210307;    // 领取所有日常任务可领奖励
        public const int UI_DAILYTREASUREHUNT_CHALLENGE_TASK_GETALLREWARD = 210308;    // 领取所有挑战任务可领取奖励

        public const int UI_DAILYTREASUREHUNT_BUYPRODUCT = 210309;    // 日常夺宝购买等级、礼包充值成功

        public const int UI_DAILYTREASUREHUNT_GACHA_SUCCESS_INFO = 210310;   //抽奖之后服务器返回信息

        public const int UI_DAILYTREASUREHUNT_REDPOINT = 210318; // 日常夺宝红点刷新

        // 桌游房

        public const int UI_ROOMLAYOUT_REFRESH = 210501;     //桌游房布局信息刷新

        /// <summary>
        /// 210601 stands alone in its hundred.
        /// </summary>
        public const int UI_ACTIVITY_SPOKEMAN = 210601;     //活动现场主持界面信息刷新

        /// <summary>
        /// The TYZB ids run 210701 to 210703.
        /// </summary>
        public const int UI_TYZB_INFO = 210701;    //天乔杯活动信息刷新（包括进度和排行榜）
        public const int UI_TYZB_RESETINFO = 210702;    // 十六番天乔杯再来一局时，刷新牌桌显示相关
        public const int UI_TYZB_CLOSESUPEI = 210703;    //天乔杯活动结算刷新
        /// <summary>
        /// The FANINTIMACY ids run 220000 to 220008 without a gap; 220004 and 220005 are two
        /// separate red point ids.
        /// </summary>
        public const int UI_FANINTIMACY_UPDATE_TASK = 220000;    //欢唱会任务刷新
        public const int UI_FANINTIMACY_UPDATE_BASE_INFO = 220001;    // 欢唱会基本信息界面信息刷新
        public const int UI_FANINTIMACY_UPDATE_RANK_INFO = 220002;    // 欢唱会排行榜信息刷新
        public const int UI_FANINTIMACY_SHOW_CALLBACK_INFO = 220003;   // 欢唱会展示回礼信息
        public const int UI_FANINTIMACY_UPDATA_REDPOINT = 220004;   // 欢唱会更新子界面的红点
        public const int UI_FANINTIMACY_REDPOINT = 220005;   // 欢唱会更新锁定界面上的红点
        public const int UI_FANINTIMACY_UPDATE_RECEIVE_TIPS = 220006;   // 欢唱会更新接受消息提示
        public const int UI_FANINTIMACY_UPDATE_REWARDS_TIPS = 220007;   // 欢唱会更新奖励tips
        public const int UI_FANINTIMACY_SEND_FLOWER_ANI = 220008;   // 欢唱会送花动画

        /// <summary>
        /// 230001 stands alone.
        /// </summary>
        public const int UI_HUNDRED_FLOWER_NOTIFY_COLLECT = 230001;//百花齐放返回集字卡


        /// <summary>
        /// 220101 to 220103 are declared after 230001 but sit just above the 220000s run; 220101
        /// and 220102 carry the same existing comment.
        /// </summary>
        public const int UI_TREASUREBOXSTORE_INFO = 220101;      //宝箱商城刷新信息
        public const int UI_REFRESH_TREASUREBOXSTORE_INFO = 220102;      //宝箱商城刷新信息
        public const int UI_SHOW_TREASUREBOXGET_EFF = 220103;      //宝箱商城领取动画

        /// <summary>
        /// The PARTNER ids run 300000 to 300015 without a gap; 300011 and 300012 pair showing and
        /// hiding voice content.
        /// </summary>
        public const int UI_PARTNERLIST_UPDATE = 300000; // 超级伙伴图鉴界面数据刷新
        public const int UI_PARTNERLISTDETAIL_JUMP = 300001; // 跳转超级伙伴图鉴角色信息界面
        public const int UI_PARTNERLISTDETAIL_UPDATE = 300002; // 更新超级伙伴图鉴角色信息界面
        public const int UI_PARTNERLIST_RETURN = 300003; // 人物详情界面返回皮肤图鉴界面
        public const int UI_PARTNERFAVOR_UP = 300004; // 人物皮肤升级
        public const int UI_PARTNER_USE = 300005; // 伙伴选择使用
        public const int UI_PARTNERCLOTHES_WEAR = 300006; // 皮肤穿戴
        public const int UI_PARTNERREDPOINT_HIDE = 300007; // 红点消失
        public const int UI_PARTNERRED_LOBBY = 300008; // 大厅红点
        public const int UI_PARTNERREWARD_CLOSE = 300009; // 奖励界面关闭
        public const int UI_PARTNERR_CHANGECLOTHES = 300010; // 换装界面
        public const int UI_PARTNERRVOICECONTENT_SHOW = 300011;
        public const int UI_PARTNERRVOICECONTENT_HIDE = 300012;
        public const int UI_PARTNERRPIECE_UPDATE = 300013; // 列表的数据刷新
        public const int UI_PARTNERRDETAILVOICE_UPDATE = 300014; // 详情界面语音的展示
        public const int UI_PARTNERRDETAILPIECE_UPDATE = 300015; // 详情界面碎片的展示

        /// <summary>
        /// 300090 stands alone.
        /// </summary>
        public const int UI_DRAWER_RED_POINT_LOBBY = 300090; // 大厅红点


        /// <summary>
        /// 300100 to 300107 run without a gap.
        /// </summary>
        public const int UI_UITREASUREBOXVIEW_INFO = 300100; // 福星宝箱数据刷新
        public const int UI_UITREASUREBOXVIEW_SHOPINFO = 300101; // 更新福星宝箱商城数据
        public const int UI_UITREASUREBOXVIEW_TOOPENBOX = 300102; // 开启宝箱
        public const int UI_UITREASUREBOXVIEW_RED_POINT_LOBBY = 300103; // 大厅红点
        public const int UI_UITREASUREBOXVIEW_GET_INTEGRAL_REWARD = 300104; // 奖励领取更新
        public const int UI_UITREASUREBOXVIEW_REFRESH_SCORE = 300105; // 刷新积分
        public const int UI_UITREASUREBOXVIEW_GET_YESTERDAY_REWARD = 300106; // 领取昨日排行奖励
        public const int UI_UITREASUREBOXVIEW_OPENBOXOVER        = 300107; // 刷新开启后台buttongObj

        // 300300
        public const int UI_ACTIVITY_CHUNJIEZHUTI = 300300;

        /// <summary>
        /// The CUMULAITIVERECHARGE ids take 300500 to 300502, 300504 and 300506 to 300511; 300503
        /// and 300505 are unused here.
        /// </summary>
        public const int UI_CUMULAITIVERECHARGE_REDPOINT = 300500; // 累充优礼红点
        public const int UI_CUMULAITIVERECHARGE_GETFREEGIFT = 300501; // 领取免费送
        public const int UI_CUMULAITIVERECHARGE_GETBOXINFO = 300502; // 宝箱领取
        public const int UI_CUMULAITIVERECHARGE_SHOWREWARDTIPS = 300504; // 点击展示免费送
        public const int UI_CUMULAITIVERECHARGE_REFRESHSHOP = 300506; // 刷新商店
        public const int UI_CUMULAITIVERECHARGE_REFRESHREDPOINT = 300507; // 切换BQ刷新红点
        public const int UI_CUMULAITIVERECHARGE_OPENSHOP = 300508; // 打开商店但不切换BQ
        public const int UI_CUMULAITIVERECHARGE_GACHAANIMATION = 300509; // 抽卡

        public const int UI_CUMULAITIVERECHARGE_RECHARGESUCCESS = 300510; // 充值成功去更新显示
        public const int UI_CUMULAITIVERECHARGE_CLOSEBIGREWARD = 300511; // 关闭大奖展示

        /// <summary>
        /// The LUCKY_HUNT ids take 300400 to 300402 and 300404 to 300413, declared after the
        /// 300500s; 300403 is unused here.
        /// </summary>
        public const int UI_LUCKY_HUNT_UPDATE_MAIN = 300400;  // 幸运狩猎活动过关数据刷新
        public const int UI_LUCKY_HUNT_CLICK_BOX_TIP = 300401;  // 幸运狩猎活动过关数据刷新
        public const int UI_LUCKY_HUNT_OPEN_BOX_RESULE = 300402;  // 幸运狩猎活动返回开宝箱结果

        public const int UI_LUCKY_HUNT_GUIDE_SHOW = 300404;  // 第一次进入幸运狩猎活动，展示引导界面
        public const int UI_LUCKY_HUNT_GUIDE_REWARD = 300405;  // 点击奖励槽的引导
        public const int UI_LUCKY_HUNT_GUIDE_PROCESS = 300406;  // 点击进度条的引导
        public const int UI_LUCKY_HUNT_GUIDE_END = 300407;  // 引导结束，关闭遮罩

		/// <summary>
		/// These two lines are tab-indented but belong to the same run, at 300408 and 300409.
		/// </summary>
		public const int UI_LUCKY_HUNT_TASK_FINISH = 300408;  // 脱离大厅的任务完成
		public const int UI_LOBBY_LUCKY_HUNT_POINT_UPDATE = 300409;  // 大厅主button的红点

        public const int UI_LUCKY_HUNT_REWARD_TIP_GUIDE_END = 300410;  // 奖励槽的引导结束 

        public const int UI_LUCKY_HUNT_CHANGE_BTN_CLICK_STATE = 300411;     // 过渡动画结束
        public const int UI_LUCKY_HUNT_GUIDE_TO_REWARD_BOX = 300412;
        public const int UI_LUCKY_HUNT_FIRST_GUIDE_END = 300413;        // 引导第一次进来的引导结束,刷新红点


        /// <summary>
        /// The TURNTABLE_GAME ids run 300600 to 300604 without a gap.
        /// </summary>
        public const int UI_TURNTABLE_GAME_GET = 300600;  // 转盘游戏数据返回
        public const int UI_TURNTABLE_GAME_GETREWARD = 300601;  // 获取奖励
        public const int UI_TURNTABLE_GAME_GETITEM = 300602;  // 领取具体奖励
        public const int UI_TURNTABLE_GAME_EXIT = 300603;  // 返回
        public const int UI_TURNTABLE_GAME_GET_FAIL = 300604;  // 获取不到消息
        /// <summary>
        /// The DICE_GAME ids run 301000 to 301003, and the buy-product id at 302000 follows them.
        /// </summary>
        public const int UI_DICE_GAME_INFO = 301000;  // 骰子游戏数据返回
        public const int UI_DICE_GAME_GET = 301001;  // 购买额外骰子
        public const int UI_DICE_GAME_CLOSE = 301002;
        public const int UI_DICE_GAME_GETITEM = 301003;  // 领取具体奖励
        public const int UI_BUYPRODUCT_CLOSE = 302000;  // 购买商品返回

        /// <summary>
        /// The FIREPASS ids take 303001 to 303003, and the LUCKYICEFISH ids 303010 to 303013.
        /// </summary>
        public const int UI_FIREPASS_GETSINGLEREWARD = 303001;      //  战令任务界面领取单个任务
        public const int UI_FIREPASS_GETALLREWARD = 303002;      //  战令任务界面领取所有可领取任务
        public const int UI_FIREPASS_CLICKITEM = 303003;//点击礼包有积分状态的跳转
        public const int UI_LUCKYICEFISH_INFO = 303010;  // 幸运冰鱼数据返回
        public const int UI_REFRESH_LUCKYICEFISHSTORE_INFO = 303011;  // 更新幸运冰鱼商店数据
        public const int UI_REFRESH_LUCKYICEFISHPROGRESS_INFO = 303012;  // 更新幸运冰鱼宝箱进度数据
        public const int UI_REFRESH_LUCKYICEFISHGACHA_INFO = 303013;  // 更新幸运冰鱼抽奖数据

        /// <summary>
        /// 303100 stands alone.
        /// </summary>
        public const int UI_PREVIEW_CLOSE_INFO = 303100;  // 限定皮肤展示界面通知关闭其他界面


        /// <summary>
        /// The CHENZE ids take 303200 to 303202, and the reward popup id at 303210 follows them.
        /// </summary>
        public const int UI_CHENZESIGNIN_HALL_RED_POINT = 303200;  // 辰泽签到红点
        public const int UI_CHENZESIGNIN_GET = 303201;  // 辰泽签到领取
        public const int UI_WISHCHENZE_ACTIVITY = 303202;  // 年年有辰泽活动
        public const int UI_REWARDPOPUPS_CLOSE = 303210;  // 奖券弹出界面关闭
        /// <summary>
        /// 400000 opens the 400000s band.
        /// </summary>
        public const int UI_REPLAY_TABLEPROGRESS_UPDATE = 400000;  // 牌局回放进度
        public const int UI_ANCHORGAMERECORD_REFRESH = 400010;  // 主播牌局记录刷新
        public const int UI_ANCHORHOMEPAGE_SAVESCROLLPOS = 400011;  // 保存主播主页滚动位置
        public const int UI_ANCHORGAMERECORD_SAVESCROLLPOS = 400012;  // 保存主播牌局记录滚动位置

        /// <summary>
        /// The GUANEGGTEAMUP ids run 400014 to 400019; 400013 is unused here.
        /// </summary>
        public const int UI_GUANEGGTEAMUP_BACKTOTEAM = 400014;
        public const int UI_GUANEGGTEAMUP_UPDATETEAMINFO = 400015;
        public const int UI_GUANEGGTEAMUP_TEAMLEAVE = 400016;
        public const int UI_GUANEGGTEAMUP_TEAMSINGLEMATCH = 400017;
        public const int UI_GUANEGGTEAMUP_TEAMJOIN = 400018;
        public const int UI_GUANEGGTEAMUP_TEAMCHAT = 400019;
        /// <summary>
        /// 400020 follows the team-up run directly.
        /// </summary>
        public const int UI_EXIT_BUYU =  400020;   // 跳转捕鱼干部鞭炮U3D

        /// <summary>
        /// The DUALDANPUZZLE ids run 400030 to 400038; the guide ids are 400033 to 400036, and the
        /// show/hide pair is 400037 and 400038.
        /// </summary>
        public const int UI_DUALDANPUZZLE_UPDATEINFO = 400030;//双段位挑战打开回调
        public const int UI_DUALDANPUZZLE_UNLOCKALL = 400031;//全部解锁
        public const int UI_DUALDANPUZZLE_TURNTABLEPLAY = 400032;//拼图转盘旋转
        public const int UI_DUALDANPUZZLE_GUIDEPROGRESS = 400033;//引导进度
        public const int UI_DUALDANPUZZLE_GUIDEACTION2 = 400034;//引导目标2
        public const int UI_DUALDANPUZZLE_GUIDEACTION3 = 400035;//引导目标3
        public const int UI_DUALDANPUZZLE_GUIDEEND = 400036;//引导结束
        public const int UI_DUALDANPUZZLE_TURNTABLESHOW = 400037;//索引转盘界面显示
        public const int UI_DUALDANPUZZLE_TURNTABLEHIDE = 400038;//索引转盘界面隐藏

        /// <summary>
        /// The DUALDAN ids are sparse: 400040, 400043, 400045 to 400048, 400050, 400051, 400053 and
        /// 400060 to 400062.
        /// </summary>
        public const int UI_DUALDANTASK_UPDATEINFO = 400040;//双段位任务更新


        public const int UI_ACTIVITY_DUALDAN = 400043;//双段位赛事活动开启

        public const int UI_DUALDANHALL_UPDATEINFO = 400045; //双段位大厅进度刷新
        public const int UI_DUALDANHALL_UPDATELOBBYREDPOINT = 400046; //双段位大厅红点刷新

        public const int UI_DUALDAN_END = 400047;
        public const int UI_DUALDAN_SPRINTEND = 400048; //双段位赛事冲刺赛活动开启

        /// <summary>
        /// 400052 is unused, between 400051 and 400053.
        /// </summary>
        public const int UI_DUALDANTURNTABLE_RECEIVEREWARD = 400050;//双段位拼图转盘领取单个奖励
        public const int UI_DUALDANTURNTABLE_BACKTOTURNTABLE = 400051;//双段位拼图转盘查看界面回转
        public const int UI_DUALDANTURNTABLE_UPDATEINFO = 400053;//双段位拼图转盘刷新数据

        public const int UI_DUALDANPEACH_OPENBATTLEPASS = 400060;//双段位献桃界面打开战令
        public const int UI_DUALDANPEACH_OPENTASK = 400061;//双段位献桃界面打开任务
        public const int UI_DUALDANPEACH_BUYEXP = 400062;//双段位献桃界面购买经验成功返回

        /// <summary>
        /// 400100 stands alone.
        /// </summary>
        public const int UI_TREASUREBOWL_VIEW_UPDATE = 400100;//百宝碗主界面刷新

        /// <summary>
        /// The FANSMATCH ids run 400200 to 400210 without a gap.
        /// </summary>
        public const int UI_FANSMATCH_ANCHORLIST_REFRESH = 400200;//粉丝赛择主界面刷新
        public const int UI_FANSMATCH_RANK_REFRESH = 400201;//粉丝赛择排行榜界面刷新
        public const int UI_FANSMATCH_READY_REFRESH = 400202;//粉丝赛择排行榜进入界面刷新
        public const int UI_FANSMATCH_SIGNSUCCEED = 400203;//粉丝赛败报名成功
        public const int UI_FANSMATCH_WATI_REFRESH = 400204;//粉丝赛败等待界面刷新
        public const int UI_FANSMATCH_TABLESHOW_REFRESH = 400205;//比赛区域刷新
        public const int UI_FANSMATCH_REFRESH_SETTING = 400206;//比赛区域刷新
        public const int UI_FANSMATCH_TABLE_NEWGAME = 400207;//牌桌上再来一局
        public const int UI_FANSMATCH_NAMECHECK_ERROR = 400208;//昵称不合法
        public const int UI_FANSMATCH_TABLESHOW_TIPS = 400209;//比赛区域tips
        public const int UI_FANSMATCH_SIGNCANCEL = 400210;//退赛成功

        /// <summary>
        /// The FANSMATCH310 ids run 400220 to 400241 without a gap, twenty-two constants.
        /// </summary>
        public const int UI_FANSMATCH310_NAMECHECKSUCCESS = 400220;//大赛昵称合法性校验成功
        public const int UI_FANSMATCH310_SIGNIN = 400221;//大赛报名
        public const int UI_FANSMATCH310_UPDATE = 400222;//大赛界面刷新
        public const int UI_FANSMATCH310_UPDATEMATCHLIST = 400223;//更新赛程
        public const int UI_FANSMATCH310_MATCHSTART = 400224;//赛程开始
        public const int UI_FANSMATCH310_UPDATEUSERHISTORY = 400225;//更新个人赛程记录
        public const int UI_FANSMATCH310_RANKLISTNEXTPAGE = 400226;//进入排名下一页
        public const int UI_FANSMATCH310_UPDATEANCHORHISTORY = 400227;//更新主播赛程记录
        public const int UI_FANSMATCH310_UPDATERANKOFANCHOR = 400228;//玩家关注主播一定会触发此消息
        public const int UI_FANSMATCH310_MATCHEND = 400229;//赛事结束
        public const int UI_FANSMATCH310_RECEIVEREWARD = 400230;//收到领取奖励结果
        public const int UI_FANSMATCH310_TIMEEND = 400231;//倒计时结束
        public const int UI_FANSMATCH310_BACKTOMATCHLIST = 400232;//从下级界面回到上层界面
        public const int UI_FANSMATCH310_SIMPLERULES = 400233;
        public const int UI_FANSMATCH310_ONANCHORMATCHEDCLOSE = 400234;//关闭匹配成功界面
        public const int UI_FANSMATCH310_ONREVIVE = 400235;//复活操作
        public const int UI_FANSMATCH310_ONMATCHPREPARE = 400236;//比赛开始前状态更新
        public const int UI_FANSMATCH310_ONRECONNECT = 400237;//重连后状态更新
        public const int UI_FANSMATCH310_ONLEAVETABLE = 400238;//离开牌局
        public const int UI_FANSMATCH310_RECONNECT_TO_LOBBY = 400239;//重连到大厅
        public const int UI_FANSMATCH310_REVIVESTART = 400240;      //比赛开始倒计时开始
        public const int UI_FANSMATCH310_REWARDHASRECEIVED = 400241;//比赛后关闭界面
        /// <summary>
        /// 400300 and 400301 form a pair.
        /// </summary>
        public const int UI_BANKRUPT_WINDOW = 400300;               // 破产测试框 
        public const int UI_BANKRUPT_TO_LOBBY = 400301;               // 破产测试
         

        /// <summary>
        /// This group uses 400400, 400401, 400405 and 400406.
        /// </summary>
        public const int UI_DUALDANSPRINT_REFRESH = 400400; //双段位赛事冲刺赛界面刷新
        public const int UI_DUALDANCHARGECHARACYER_REFRESH = 400401; //双段位赛事定个目标界面刷新
        public const int UI_ACTIVITY_LEICHONG_REWARD = 400405;      //累充送礼领取联动通知
        public const int UI_ACTIVITY_LEICHONG_UPDATELOBBYREDPOINT = 400406;      //累充红点刷新
        //新手成就
        public const int UI_NEWCOMERGUIDEACT_UPDATETASK = 400410;  //更新任务
        /// <summary>
        /// 400411 to 400417 follow 400410; 400416 and 400417 are the advanced and excellent red
        /// points.
        /// </summary>
        public const int UI_NEWCOMERGUIDEACT_ONPOINTREWARD = 400411;  //领取积分奖励
        public const int UI_NEWCOMERGUIDEACT_ONTASKREWARD = 400412;  //领取奖励
        public const int UI_NEWCOMERGUIDEACT_UPDATELOBBYREDPOINT = 400413;  //红点更新
        public const int UI_NEWCOMERGUIDEACT_ONFLYSCOREEND = 400414;  //飘积分结束
        public const int UI_NEWCOMERGUIDEACT_ONREWARDCLICKED = 400415;  //点奖励
        public const int UI_ADVANCEDGUIDEACT_UPDATELOBBYREDPOINT = 400416;  //高手成就的红点
        public const int UI_EXCELLENTGUIDEACT_UPDATELOBBYREDPOINT = 400417;  //新手成就的红点

        //试炼场
        public const int UI_GOLDENTOWER_WIPE = 400420;  //扫荡成功返回

        //兑起
        public const int UI_AMUSEMENTPARK_ONREWARD = 400425;  //领取积分奖励
        /// <summary>
        /// 400426 and 400427 follow the 400425 reward id.
        /// </summary>
        public const int UI_AMUSEMENTPARK_ONUPDATE = 400426;  //界面刷新
        public const int UI_AMUSEMENTPARK_UPDATELOBBYREDPOINT = 400427;
        //幸运巧妙珠
        public const int UI_BALINKO_ONMARBLESDRAW = 400430; // 抽珠球返回
        /// <summary>
        /// The BALINKO ids run 400430 to 400439 without a gap.
        /// </summary>
        public const int UI_BALINKO_BACKFROMSHOWREWARDS = 400431;//返回转盘啦
        public const int UI_BALINKO_ONMARBLESTURN = 400432; // 转盘返回
        public const int UI_BALINKO_BACKFROMTURNTABLE = 400433;  // 从转盘返回
        public const int UI_BALINKO_REFRESHBATTLERWS = 400434;  // 刷新战令的奖励领取
        public const int UI_BALINKO_ONCLICKZHANLINGCELL = 400435;
        public const int UI_BALINKO_ONHITBLOCK = 400436;
        public const int UI_BALINKO_ONREFRESH = 400437;
        public const int UI_BALINKO_UPDATELOBBYREDPOINT = 400438;
        public const int UI_BALINKO_ONCLICKRANKCELL = 400439;

        /// <summary>
        /// 400500 stands alone.
        /// </summary>
        public const int UI_VIPSTATE_REFRESH = 400500; // vip状态更新

        /// <summary>
        /// 400600 stands alone.
        /// </summary>
        public const int UI_JUMP_UNLOCKPLAYMODE            = 400600; //赛事页面跳转玩腕掉操作  

        /// <summary>
        /// The LUCKY_EGG ids run 400700 to 400702.
        /// </summary>
        public const int UI_LUCKY_EGG_BREAK_RESULT         = 400700;    // 破蛋返回结果
        public const int UI_LUCKY_EGG_CHANGE_TO_BREAK      = 400701;    // 刷新选择按钮状态
        public const int UI_LUCKY_EGG_REFRESH_INFO         = 400702;    // 刷新幸运破蛋信息


        //token关宝
        public const int UI_GOFAST_UPDATE_SELECT_COIN = 401100;        // 刷新关宝选中金币数量
        /// <summary>
        /// The GOFAST ids run 401100 to 401109 without a gap.
        /// </summary>
        public const int UI_GOFAST_MATCH_START = 401101;             // 关宝开始匹配
        public const int UI_GOFAST_UPDATE_MAINDATA = 401102;             // 关宝刷新主界面信息
        public const int UI_GOFAST_ROUND_END = 401103;             // 关宝回合结束自动开始下一回合
        public const int UI_GOFAST_ROUND_START = 401104;             // 关宝回合开始，退出结算界面
        public const int UI_GOFAST_MATCH_END = 401105;             // 关宝总比赛结束
        public const int UI_GOFAST_IN_MATCH_QUEUE = 401106;             // 进入匹配排队界面
        public const int UI_GOFAST_SHOW_COLLECT_HEART = 401107;             // 接收到巡航爱心
        public const int UI_GOFAST_REFRESH_CHARGE_COUNT_DOWN = 401108;             // 接收到重置倒计时的刷新
        public const int UI_GOFAST_XL_UPDATE_RECORD = 401109;       // 比赛中炫龙记牌器更新

        /// <summary>
        /// The PEAKRACE ids run 401150 to 401163 without a gap, fourteen constants.
        /// </summary>
        public const int UI_PEAKRACE_UPDATERANKLIST = 401150;        // 巅峰赛更新排名界面
        public const int UI_PEAKRACE_RANKLISTNEXTPAGE = 401151;      // 巅峰赛点击跳转下一页
        public const int UI_PEAK_RACE_UPDATE_SIUATION = 401152;      // 巅峰赛战局列表
        public const int UI_PEAK_RACE_UPDATE_SIUATION_NEXTPAGE = 401153;
        public const int UI_PEAK_RACE_UPDATE_ANCHOR = 401154;        // 巅峰赛主播列表
        public const int UI_PEAK_RACE_UPDATE_ANCHOR_NEXTPAGE = 401155;
        public const int UI_PEAK_RACE_UPDATE_TASK = 401156;          // 巅峰赛任务
        public const int UI_PEAK_RACE_UPDATE_SHOP = 401157;          // 巅峰赛商店
        public const int UI_PEAKRACE_UPDATEANCHORINFO = 401158;      // 巅峰赛信息刷新
        public const int  UI_PEAK_RACE_CHANGE_MAIN_TOGGLE = 401159;    // 巅峰赛主界面切换toggle
        public const int  UI_ACTIVITY_PEAK_RACE = 401160;    // 巅峰赛大厅入口按钮状态
        public const int  UI_PEAKRACE_JIESUAN = 401161;    // 巅峰赛动画结束
        public const int UI_PEAK_RACE_UPDATE_MAIN = 401162;    // 巅峰赛
        public const int UI_PEANRACE_UPDATELOBBYREDPOINT = 401163;  // 巅峰赛红点刷新

        /// <summary>
        /// The bag tab ids take 401301 and 401302, and the content id 401311.
        /// </summary>
        public const int UI_BAG_UPDATE_TABS_Left = 401301;  // 背包中更新左侧物品tabs
        public const int UI_BAG_UPDATE_TABS_RIGHR = 401302;
        public const int UI_BAGORSTORE_UPDATE_CONTENT = 401311; // 背包中更新内容页面

        // 盲盒
        public const int UI_BLINDBOX_SELECT_VIEW = 401200; // 刷新款选择
        /// <summary>
        /// The BLINDBOX ids run 401200 to 401207.
        /// </summary>
        public const int UI_BLINDBOX_REFRESH_BOX = 401201; // 刷新盒子按钮
        public const int UI_BLINDBOX_OPEN_BOX = 401202; // 打开盲盒
        public const int UI_BLINDBOX_UPDATE_PRODUCT = 401203;  // 盲盒购买Prouct
        public const int UI_BLINDBOX_REFRESH_TICKET = 401204; // 盲盒刷新Ticket
        public const int UI_BLINDBOX_CLOSE_BUY = 401205; // 盲盒关闭购买界面
        public const int UI_BLINDBOX_POINT_UPDATE = 401206; // 盲盒刷新积分
        public const int UI_BLINDBOX_REFRESH_BG = 401207; // 盲盒刷新背景
        /// <summary>
        /// 401300 sits just below the bag tab ids.
        /// </summary>
        public const int UI_ROLESHOW_CLOSE = 401300; // 角色展示界面可能来自浮标可能来自头部动效选择

        /// <summary>
        /// 401400 stands alone.
        /// </summary>
        public const int UI_CLEAR_BG_KINDID = 401400;

        /// <summary>
        /// The SIXIANG ids run 401501 to 401506.
        /// </summary>
        public const int UI_SIXIANG_MAIN_UPDATE = 401501; // 信息刷新
        public const int UI_SIXIANG_DRAW_RESULT = 401502; // 抽奖结果返回
        public const int UI_SIXIANG_ANI_CLOSE = 401503; // 四象播放动画结束
        public const int UI_SIXIANG_CLOSE_REWARDWIND = 401504; // 四象界面关闭
        public const int UI_SIXIANG_RESET_BTNSTATE = 401505; // 重置按钮状态
        public const int UI_SIXIANG_ACTIVE_OVER_REWARD = 401506; // 活动结束领取奖励
        /// <summary>
        /// The BAJIE ids take 401600, 401601, 401605 and 401606, with the CAISHEN ids at 401602 to
        /// 401604 between them.
        /// </summary>
        public const int UI_BAJIETURNTABLE_INFO = 401600; // 八结转盘

        public const int UI_BAJIE_GACHA_SUCCESS_INFO = 401601; //抽奖之后服务器返回信息

        public const int UI_CAISHEN_GUIDEPROGRESS = 401602; // 神手财神新手引导
        public const int UI_CAISHEN_GUIDEEND = 401603; // 神手财神新手引导结束
        public const int UI_CAISHEN_OPEN = 401604; // 神手财神开启标记

        public const int UI_BAJIE_GACHA_FAIL_INFO = 401605; //抽奖之后服务器返回信息 活动结束

        public const int UI_BAJIE_GACHA_REFRESH_CHIP = 401606; //八结转盘刷新碎片特效


        /// <summary>
        /// The DFW ids run 401701 to 401713 and the ZNDFW ids 401714 to 401725, but the offset
        /// between a pair is not fixed: UPDATE_UI through UPDATE_MAP_TASK differ by 13 (401701 to
        /// 401714), and UPDATE_TURNTABLE onward differ by 12 (401708 to 401720), since DFW skips
        /// 401707 and ZNDFW skips 401722 and has no red point id.
        /// </summary>
        public const int UI_DFW_UPDATE_UI = 401701; //点点翻翻玩信息界面刷新   
        public const int UI_DFW_USE_DICE = 401702;   //点点翻翻玩扔骰子结果
        public const int UI_DFW_UPDATE_PRODUCT = 401703;  // 点点翻翻玩刷新商品
        public const int UI_DFW_UPDATE_DICE_COUNT = 401704;  // 点点翻翻玩刷新骰子数量
        public const int UI_DFW_UPDATE_TASK_INFO = 401705;  // 点点翻翻玩刷新任务数据
        public const int UI_DFW_UPDATE_MAP_TASK = 401706;//  点点翻翻玩刷新地图任务
        public const int UI_DFW_UPDATE_TURNTABLE = 401708;  // 点点翻翻玩刷新转盘数据
        public const int UI_DFW_UPDATE_MAP_TURNTABLE = 401709;//  点点翻翻玩刷新地图转盘
        public const int UI_DFW_UPDATE_REDPOINT  = 401710;//  点点翻翻玩刷新红点
        public const int UI_DFW_UPDATE_USER_OPERATE  = 401711;//  点点翻翻玩刷新用户操作
        public const int UI_DFW_UPDATE_SMALL_TARGET  = 401712;//  点点翻翻玩刷新小目标展示
        public const int UI_DFW_UPDATE_TURNTABLE_USER_OPERATE  = 401713;//   点点翻翻玩刷新转盘用户操作
        public const int UI_ZNDFW_UPDATE_UI = 401714; //点点翻翻玩信息界面刷新   
        public const int UI_ZNDFW_USE_DICE = 401715;   //点点翻翻玩扔骰子结果
        public const int UI_ZNDFW_UPDATE_PRODUCT = 401716;  // 点点翻翻玩刷新商品
        public const int UI_ZNDFW_UPDATE_DICE_COUNT = 401717;  // 点点翻翻玩刷新骰子数量
        public const int UI_ZNDFW_UPDATE_TASK_INFO = 401718;  // 点点翻翻玩刷新任务数据
        public const int UI_ZNDFW_UPDATE_MAP_TASK = 401719;//  点点翻翻玩刷新地图任务
        public const int UI_ZNDFW_UPDATE_TURNTABLE = 401720;  // 点点翻翻玩刷新转盘数据
        public const int UI_ZNDFW_UPDATE_MAP_TURNTABLE = 401721;//  点点翻翻玩刷新地图转盘
        public const int UI_ZNDFW_UPDATE_USER_OPERATE  = 401723;//  点点翻翻玩刷新用户操作
        public const int UI_ZNDFW_UPDATE_SMALL_TARGET  = 401724;//  点点翻翻玩刷新小目标展示
        public const int UI_ZNDFW_UPDATE_TURNTABLE_USER_OPERATE  = 401725;//   点点翻翻玩刷新转盘用户操作

        /// <summary>
        /// The FKLD ids run 401750 to 401752.
        /// </summary>
        public const int UI_FKLD_RESULT  = 401750;             // 敢翻翻领奖结果
        public const int UI_FKLD_MAIN_UPDATE  = 401751;        // 敢翻翻更新数据
        public const int UI_FKLD_MAIN_ITEMDETAIL  = 401752;        // 敢翻翻展示物品详情


        /// <summary>
        /// 401800 stands alone.
        /// </summary>
        public const int UI_OPEN_LOGINVIEW = 401800; // 4月新手活动的登录跳转

        /// <summary>
        /// 401900 stands alone.
        /// </summary>
        public const int UI_CLOSE_UIDoushenAnimation = 401900; // 斗神殿动画关闭后的广告跳转

  // 怪兽赛 402000
        public const int UI_MonsterBaseInfo = 402000; // 怪兽信息更新
        /// <summary>
        /// The Monster ids run 402000 to 402005.
        /// </summary>
        public const int UI_MonsterTaskInfo = 402001; // 怪兽任务刷新
        public const int UI_MonsterGetCurrTaskInfo = 402002; // 获取当前位置所属关卡
        public const int UI_MonsterAttackResult = 402003; // 攻击结果
        public const int UI_MonsterItemInfo = 402004;//道具会影响的信息更新
        public const int UI_MonsterRankInfo = 402005; // 怪兽排名信息


        //喂猴子 40300
        public const int UI_FEEDMONKEY_INFO = 403000; // 喂食界面
        /// <summary>
        /// 403000 to 403003 run without a gap.
        /// </summary>
        public const int UI_MONKEY_GACHA_FAIL_INFO = 403001; // 抽奖不成功删除开奖按钮
        public const int UI_MONKEY_GACHA_SUCCESS_INFO = 403002; //抽奖之后服务器返回信息
        public const int UI_MONKEY_SHELL_RECV = 403003; // 购买领取贝壳

        /// <summary>
        /// 403101 and 403102 form a pair.
        /// </summary>
        public const int UI_YUEKA_STATE_UPDATE = 403101; // 更新月卡状态
        public const int UI_YUEKA_DATA_UPDATE = 403102;


        /// <summary>
        /// 403201 stands alone.
        /// </summary>
        public const int UI_GUIDE_RECORD_UPDATE = 403201; // 各个新手引导记录


        //斗神殿返场 40330
        public const int UI_DOUSHENRETURN_INFO = 403300; // 斗神殿返场信息刷新
        /// <summary>
        /// The DOUSHENRETURN ids run 403300 to 403303.
        /// </summary>
        public const int UI_DOUSHENRETURN_GETSINGLEREWARD = 403301; // 斗神殿返场领取单个奖励
        public const int UI_DOUSHENRETURN_GETALLREWARD = 403302; // 斗神殿返场领取所有奖励
        public const int UI_DOUSHENRETURN_CLOSE = 403303; // 斗神殿返场关闭界面

        /// <summary>
        /// 403400 to 403405 run without a gap.
        /// </summary>
        public const int UI_COLLECT_REDPOINT = 403400; // 图鉴刷新红点
        public const int UI_COLLECTION_INFO = 403401; // 图鉴返回
        public const int UI_COLLECTION_SPECIFIC = 403402; // 图鉴查询 关闭详情 去旧详情
        public const int UI_COLLECTION_VIEW_OPEN = 403403; // 图鉴 打开图鉴 切界面
        public const int UI_DOUSHEN_VIEW_OPEN = 403404; // 图鉴 打开斗神殿 切界面
        
        public const int UI_ON_CLICK_LOBBY_ACTIVITY_ICON = 403405; // 图鉴关闭日常活动图标下方红点

        /// <summary>
        /// The PLAYMODECHALLENGE ids take 403500 to 403508, and GAMEMANUAL takes 403510; 403509 is
        /// unused here.
        /// </summary>
        public const int UI_PLAYMODECHALLENGE_MAIN_INFO = 403500; // 玩法大乱斗主界面信息刷新
        public const int UI_PLAYMODECHALLENGE_QUESTION_INFO = 403501; // 玩法挑战弹出问题界面
        public const int UI_PLAYMODECHALLENGE_TASK_INFO = 403502; // 玩法挑战弹出任务界面     
        public const int UI_PLAYMODECHALLENGE_GETFREEGIFT_INFO = 403503; // 玩法挑战领取免费赠送
        public const int UI_PLAYMODECHALLENGE_DAILYPLAYGET_INFO = 403504; // 玩法挑战领取每日对局   
        public const int UI_PLAYMODECHALLENGE_QUIZTASKGET_INFO = 403505; // 玩法挑战领取问答关卡       
        public const int UI_PLAYMODECHALLENGE_QUESTION_CHOICE_INFO = 403506; // 玩法挑战选择问题后       
        public const int UI_PLAYMODECHALLENGE_TASK_GET_INFO = 403507; // 玩法挑战任务界面放款奖励后
        public const int UI_PLAYMODECHALLENGE_REDPOINT = 403508; // 玩法挑战红点统一刷新
        public const int UI_GAMEMANUAL_REDPOINT = 403510; // 玩法手册红点统一刷新

        /// <summary>
        /// The CRUSH ids run 403600 to 403605.
        /// </summary>
        public const int UI_CRUSH_INFO = 403600; // 消消乐相关
        public const int UI_CRUSHCLICKINFO = 403601;
        public const int UI_CRUSHCLICKCANCEL = 403602; // 第二次
        public const int UI_CRUSHCOLLECTINFO = 403603;
        public const int UI_CRUSHITEMINFO = 403604;
        public const int UI_CRUSHFIRSTCLICK = 403605;
        /// <summary>
        /// The DarkCard ids run 403700 to 403708; their names echo XL ids in the 40900s but their
        /// values are unrelated, for example DarkCard_AnotherGame is 403704 while XL_AnotherGame is
        /// 40912.
        /// </summary>
        public const int DarkCard_UPDATE_RECORD = 403700; // 卡牌更新牌桌战绩
        public const int DarkCard_UPDATE_TUOGUAN = 403701;
        public const int DarkCard_ONCLICKLOSE = 403702; // 卡牌关闭
        public const int DarkCard_OnClickBack = 403703; // 十六番再来一局界面中按关闭按钮
        public const int DarkCard_AnotherGame = 403704; // 再来一局
        public const int DarkCard_CancelCardSelect = 403705; // 点击不要清空牌选择
        public const int DarkCard_CloseJieSuan = 403706; // 关闭结算
        public const int DarkCard_Enter_Quene = 403707; // 进入匹配队列    
        public const int DarkCard_UpdateBackState    = 403708;   // 刷新后台托管

        /// <summary>
        /// The BHDF ids run 403800 to 403802.
        /// </summary>
        public const int UI_BHDF_GIFT_UPDATE = 403800; // 宝箱大丰收 刷新宝箱积分
        public const int UI_BHDF_GIFT_RECVRD = 403801; // 宝箱大丰收 领取成功
        public const int UI_BHDF_GIFT_REDPOINT = 403802; // 宝箱大丰收 刷新红点
        
        /// <summary>
        /// The UNLIMITEE ids run 403810 to 403814; 403811 and 403812 carry the same existing
        /// comment, and the ERROR suffix sets the second apart.
        /// </summary>
        public const int UI_UNLIMITEE_GIFT_UPDATE = 403810; // 限时特惠 刷新
        public const int UI_UNLIMITEE_GIFT_RECVRD = 403811; // 限时特惠 领取
        public const int UI_UNLIMITEE_GIFT_RECVRD_ERROR = 403812; // 限时特惠 领取
        public const int UI_UNLIMITEE_GIFT_REDPOINT = 403813; // 限时特惠 红点
        public const int UI_UNLIMITEE_GIFT_RDDETAIL = 403814; // 限时特惠 日常详情点击红点

        /// <summary>
        /// The PUZZLE ids run 403900 to 403902.
        /// </summary>
        public const int UI_PUZZLE_INFO = 403900; // ui拼图更新进度
        public const int UI_PUZZLE_GETPROGRESSREWARD = 403901; // ui拼图领取奖励
        public const int UI_PUZZLE_REDPOINT = 403902; // ui拼图红点

        /// <summary>
        /// 403910 stands alone.
        /// </summary>
        public const int UI_FISH_CHALLENGE_REDPOINT = 403910; // 海底巨兽红点

        /// <summary>
        /// The ROLEDETAIL ids run 404000 to 404002.
        /// </summary>
        public const int UI_ROLEDETAIL_INFO = 404000; // 角色详细信息刷新界面
        public const int UI_ROLEDETAIL_LEVELUP = 404001;
        public const int UI_ROLEDETAIL_CLOSEVIEW = 404002;

        /// <summary>
        /// The JIJIACHOUJIANG ids run 405001 to 405008, with a store decoration id placed at 405006
        /// inside the run.
        /// </summary>
        public const int UI_JIJIACHOUJIANG_MAIN_OPEN = 405001; // 集集抽奖主界面打开了
        public const int UI_JIJIACHOUJIANG_MAIN_UPDATE = 405002; // 主界面更新
        public const int UI_JIJIACHOUJIANG_CHOUJIANGBI_UPDATE = 405003; // 抽奖币数量变化
        public const int UI_JIJIACHOUJIANG_BAG_BTN_UPDATE = 405004; // 背包按钮跳过

        public const int UI_JIJIACHOUJIANG_UPDATELOBBYREDPOINT = 405005; ///////////   轮换主界面红点显示

        public const int UI_UISTOREDECORATION_UPDATE_TITTLE = 405006; ///////////   头像框物品使用成功，刷新标题界面

        public const int UI_JIJIACHOUJIANG_HIDE_COMMONGOBJ = 405007; ///////////  轮换主界面进入详情界面隐藏 持久化通用物体
        public const int UI_JIJIACHOUJIANG_HUODONGBI_UPDATE = 405008; ///////////  待领取活动数量变化


        /// <summary>
        /// The LEGENDWISH ids take 406001 to 406009 and 406011 to 406014; 406010 is unused here.
        /// </summary>
        public const int UI_LEGENDWISH_REFRESH_TICKET  = 406001;     // 传说祈愿抽奖行为过后刷新按钮次数
        public const int UI_LEGENDWISH_POINT_UPDATE  = 406002;       // 传说祈愿祥瑞数量变化
        public const int UI_LEGENDWISH_UPDATE_MAIN  = 406003;       // 传说祈愿刷新主面板
        public const int UI_LEGENDWISH_UPDATE_ROLE  = 406004;       // 传说祈愿切换展示角色刷新
        public const int UI_LEGENDWISH_SELECT_ROLE_ITEMID  = 406005;       // 传说祈愿选择角色奖励
        public const int UI_LEGENDWISH_UPDATE_WISH_LIST  = 406006;
        public const int UI_LEGENDWISH_UPDATE_EXCHANGE_SHOP  = 406007;       // 传说祈愿兑换商店刷新
        public const int UI_LEGENDWISH_UPDATE_GIFT_PACK  = 406008;       // 传说祈愿礼包购买刷新
        public const int UI_LEGENDWISH_UPDATE_FIRST_REWARD  = 406009;

        public const int UI_LEGENDWISH_UPDATE_MAIN_LUCKY  = 406011;       // 祈愿界面主界面祥瑞更新
        public const int UI_LEGENDWISH_REDPOINT  = 406012;       // 祈愿界面主界面input红点
        public const int UI_LEGENDWISH_SHOW_REWARD_ANI  = 406013;       // 传说祈愿独一奖励展示
        public const int UI_LEGENDWISH_UPDATE_WISH_BTN_STATE  = 406014;       // 传说祈愿开始结束倒计时设置抽奖按钮不可点击

        
        /// <summary>
        /// 405101 stands alone.
        /// </summary>
        public const int UI_TABLE_BG_SET_TABLESTATE  = 405101;       // 牌桌棋盘背景主界面入口锁定刷新

        
        /// <summary>
        /// 407000 to 407002 run without a gap.
        /// </summary>
        public const int UI_TASKINTABLE_INFO  = 407000;       // 牌桌任务信息刷新
        public const int IS_JOIN_TASKINTABLE  = 407001;       // 牌桌中是否开启了参与任务  没开启的话一直点击任务按钮时提示，开启的话引导
        public const int TASKINTABLE_REDPOINT  = 407002;       // 牌桌中任务是否有红点

        /// <summary>
        /// 408000 to 408002 run without a gap.
        /// </summary>
        public const int UI_GEMSHOP_INFO  = 408000;       // 钻石商城信息刷新
        public const int UI_GEMSHOP_BUY_SUCCESS  = 408001;       // 钻石商城购买成功
        public const int UI_GEMSHOP_REDPOINT  = 408002;       // 钻石商城红点def
        
        /// <summary>
        /// 409000 to 409003 run without a gap.
        /// </summary>
        public const int UI_ANPAI_BATTLEPASS_GETSINGLEREWARD = 409000;      //  战令任务界面领取单个任务
        public const int UI_ANPAI_BATTLEPASS_JIESUANCIN = 409001;
        public const int UI_ANPAI_BATTLEPASS_GETALLREWARD = 409002;      //  战令任务界面领取所有可领取任务
        public const int UI_ANPAI_REFRESHBATTLEPASS = 409003;

        /// <summary>
        /// 800001569 and 800001570 are the largest values here, far above every band, yet still
        /// below int.MaxValue of 2147483647.
        /// </summary>
        public const int ShowDoushenAchievement = 800001569;
        public const int ShowUIDoushenAchievement = 800001570;
        public const int UIEVT_FEEDBACK_SEND_MEG = 4206;
    }
}
