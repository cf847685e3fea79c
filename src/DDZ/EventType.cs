/*
 * Integer event ids shared across the game. Senders and listeners match on these numbers, so two
 * names with the same value stand for the same event. The named groups before the long list sit in
 * number bands: 1000s for connection and user data, 1300s for SDK and table connection, 2000s for
 * table logic, 2100s for table messages, 2200s for camera, 2300s for scene, 2900s for location,
 * 3900s for refresh pushes.
 */
namespace DDZ
{
    public static class EventType
    {
        /// <summary>
        /// 2000000000 is still below int.MaxValue (2147483647), so it fits in the int type used
        /// here.
        /// </summary>
        public const int FISH_PLUGIN_BEGIN_LOAD = 2000000000;//开始加载

        /// <summary>
        /// This value sits between the large plugin id and the regular bands.
        /// </summary>
        public const int SYSTEM_COM_REFRASH_TAG = 1000000000;

        /// <summary>
        /// 100 is the lowest id in the class.
        /// </summary>
        public const int EVENT_CONNECTSERVER = 100;                          // 发起服务器连接

        /// <summary>
        /// 服务器连接状态 Hall 大厅
        /// </summary>
        public const int CORE_CONNECTION_STATUS_UILOBBY = 1005;

        /// <summary>
        /// 收到游戏广播
        /// </summary>
        public const int CORE_GMNOTICE = 1028;

        // 用户数据更新
		public const int UPDATE_USER_DATA = 1100;                            // 用户数据更新

        // 支付SDK
        public const int EVENT_PAY_SDK_RESULT = 1303;                        // 支付sdk回调

        // 支付SDK
        public const int EVENT_REWARD_VIDEO_SDK_RESULT = 1307;               // 视频激励广告回调

        // 事件: 尝试连接到牌桌-游戏
        public const int EVENT_CONNECT_TO_GAME = 1308;                       // 尝试连接到牌桌-游戏

        // 事件: 尝试重连到牌桌-游戏
        public const int EVENT_RECONNECT_TO_TABLE = 1309;                    // 尝试重连到牌桌-游戏

        // 事件: 尝试重连到大厅-游戏
        public const int EVENT_RECONNECT_TO_LOBBY = 1310;                    // 尝试重连到大厅-游戏

        // 事件: 广东游打牌
        public const int EVENT_GDY_START_NEW_GAME = 1311;                    // 广东游打牌

        //收到快速开始消息
        public const int EVENT_RECV_QUICKSTART_RES = 1312;                   // 收到快速开始消息

        // 事件: 三级打牌
        public const int EVENT_TALVARIO_START_NEW_GAME = 1313;                    // 三级打牌

        // 更新主播数据
        public const int UPDATE_ROLE_DATA = 1314;                            // 更新主播数据

        /// <summary>
        /// 客户端数据处理状态 等待条件满足处理信息
        /// </summary>
        public const int DATA_PROCESS_TABLE_DATA_BUFFER = 2000;              // 客户端数据处理状态 等待条件满足处理信息

        /// <summary>
        /// 牌桌初始化与重置
        /// </summary>
        public const int LOGIC_TABLE_RESET = 2010;                           // 牌桌初始化与重置

        /// <summary>
        /// 玩家离开牌桌
        /// </summary>
        public const int LOGIC_PLAYER_LEAVE_TABLE = 2012;                    // 玩家离开牌桌

        /// <summary>
        /// 2013 comes right after the leave-table id 2012, in the 2000s table-logic band.
        /// </summary>
        public const int LOGIC_LOAD_PLAYER_ROLE_MODEL_DONE = 2013;

        /// <summary>
        /// 玩家的炸弹次数
        /// </summary>
        public const int LOGIC_COUNT_ZHA_NUM = 2023;                         // 玩家的炸弹次数

        /// <summary>
        /// 主播
        /// </summary>
        public const int LOGIC_PLAY_ANI_DEAL_CARD_FINISH = 2024;             // 主播发牌动画播放完毕

        /// <summary>
        /// 2031 sits just before the two table-state ids 2032 and 2033.
        /// </summary>
        public const int LOGIC_CONTINUE_PLAY_TABLE_BGM = 2031;

        /// <summary>
        /// 继续处理数据缓冲区域的数据
        /// </summary>
        public const int LOGIC_UPDATE_TABLE_STATE = 2032;                    // 主子消息刷新继续update数据缓冲区中的数据

        /// <summary>
        ///  背景音效播放 等消情况
        /// </summary>
        public const int LOGIC_UPDATE_TABLE_STATE_FROM_BACKGROUND = 2033;    // 背景音效播放 等消情况

        /// <summary>
        /// 发牌
        /// </summary>
        public const int LOGIC_MSG_TABLE_INFO = 2100;                        // 发牌

        /// <summary>
        /// 游戏准备
        /// </summary>
        public const int LOGIC_MSG_TABLE_CALL_GAME_READY = 2101;             // 游戏准备

        /// <summary>
        /// 一家叫分
        /// </summary>
        public const int LOGIC_MSG_TABLE_CALL_NEXT_ONLY_CALL = 2102;         // 一家叫分

        /// <summary>
        /// 继续叫分
        /// </summary>
        public const int LOGIC_MSG_TABLE_CALL_PLAYER_CALL = 2103;            // 继续叫分

        /// <summary>
        ///开始游戏的状态处理
        /// </summary>
        public const int LOGIC_MSG_TABLE_CALL_GAME_START = 2104;             // 游戏开始之处理按钮

        /// <summary>
        /// 开始加倍
        /// </summary>
        public const int LOGIC_MSG_TABLE_CALL_START_JIABEI = 2105;           // 开始加倍

        /// <summary>
        /// 开始加倍处理
        /// </summary>
        public const int LOGIC_MSG_TABLE_CALL_PLAYER_JIABEI = 2106;          // 开始加倍处理

        /// <summary>
        /// 结束加倍
        /// </summary>
        public const int LOGIC_MSG_TABLE_CALL_END_JIABEI = 2107;             // 结束加倍

        /// <summary>
        /// 打牌
        /// </summary>
        public const int LOGIC_MSG_TABLE_CALL_PLAY_CARD = 2108;              // 玩牌

        /// <summary>
        /// 牌局结束
        /// </summary>
        public const int LOGIC_MSG_TABLE_CALL_GAME_WIN = 2109;               // 牌局结束

        /// <summary>
        /// 2110 to 2112 continue the 2100s table-call message band after the game-over id 2109.
        /// </summary>
        public const int LOGIC_MSG_TABLE_CALL_WILDCARD = 2110;//癞子牌

        public const int LOGIC_MSG_TABLE_CALL_SMILIES = 2111;// 表情

        /// <summary>
        /// A new table-call message would take 2113.
        /// </summary>
        public const int LOGIC_MSG_TABLE_CALL_SHOW_HAND_CARD = 2112;// 明牌

        /// <summary>
        /// 移动到牌桌位置镜头移动结束
        /// </summary>
        public const int LOGIC_CAMERA_MOVE_ENTER_TABLE_DONE = 2201;          // 移动到牌桌位置镜头移动结束

        /// <summary>
        /// 2202 pairs with 2201 in the 2200s camera band.
        /// </summary>
        public const int LOGIC_CAMERA_MOVE_GAME_START_DONE = 2202;           // 游戏开始镜头移动结束

    

        /// <summary>
        /// 2301 and 2302 are an enable and disable pair; listeners usually handle both.
        /// </summary>
        public const int LOGIC_ENABLE_TABLE_SCENE = 2301;                    // 启用场景

        public const int LOGIC_DISABLE_TABLE_SCENE = 2302;                   // 禁用掉场景

        /// <summary>
        /// 2921 and 2922 report the success and failure of one GPS request.
        /// </summary>
        public const int EVENT_GOT_DEVICE_LOCATION_SUCCESS = 2921;           // 获取GPS成功

        public const int EVENT_GOT_DEVICE_LOCATION_FAILED = 2922;            // 获取GPS失败

        public const int EVENT_TRY_TO_GOT_LOCATION_AFTER_COMEBACK_FROM_BACKGROUND = 2923;// 退出后台后尝试重新获取GPS

        /// <summary>
        /// 2924 falls in the 2900s location band even though it is the quick-start event.
        /// </summary>
        public const int EVENT_SEND_QUICK_START_MSG = 2924;                  // 快速开始

      
        // 神装称号推送
        public const int EVENT_SEND_REFRESH_DESIGNATION_MSG = 3901;          // 神装称号推送

   

        // 弹窗广告视频
        public const int EVENT_SEND_REFRESH_UP_VIDEO = 3911;                 // 弹窗广告视频

        // 右侧广告
        public const int EVENT_SEND_REFRESH_RIGHT_VIDEO = 3912;              // 右侧广告

        // 右侧广告图
        public const int EVENT_REFRESH_VIDEOCOLLOCTION_REDPOINT_HEAD = 3913; // 右侧广告图

        // 头像框推送
        public const int EVENT_SEND_REFRESH_CHANGE_HEAD = 3920;              // 头像框推送

        /// <summary>
        /// 离开房间情况
        /// </summary>
        public const int EVENT_ROOMLEAVE = 4200;                             // 离开房间情况

        /// <summary>
        /// From here the constants are sorted by name in ordinal order, uppercase before lowercase,
        /// not by value. 400301 is also used by PDK_BANKRUPT_GO_LOBBY.
        /// </summary>
        public const int BANKRUPT_TO_LOBBY = 400301;
        /// <summary>
        /// Many ids in this list fall in the 800001507 to 800001568 run, with gaps. A new id there
        /// must avoid every number already used.
        /// </summary>
        public const int BuyProductSuccess = 800001507;
        /// <summary>
        /// 4206 is shared with UpdateMyDecoration, so a listener for one also receives the other.
        /// </summary>
        public const int CHANGE_MY_DECORATION = 4206;
        public const int CarnivalRequestRed = 800001508;
        public const int CarnivalRequestSignIn = 800001509;
        /// <summary>
        /// 800001016 lies outside the 8000015xx run that the other Carnival ids use.
        /// </summary>
        public const int CarnivalRequestTabRed = 800001016;
        public const int ClickBtnReportEvent = 800001511;
        public const int CloseCommonActivityMainPop = 800001512;
        /// <summary>
        /// 3090 and 3093 are the two DDZGuagEGai ids.
        /// </summary>
        public const int DDZGuagEGai_PlayerChat = 3090;
        public const int DDZGuagEGai_ShareTableTip = 3093;
        /// <summary>
        /// 1100 is shared by UPDATE_USER_DATA, DataUpChanged, HTTPGameData, SET_USER_DATA and
        /// UpdateUserDataInfo. These five names cannot be told apart by a listener.
        /// </summary>
        public const int DataUpChanged = 1100;
        public const int DiscountStoreTableGetInfoDone = 800001514;
        public const int EVENT_CHANGE_BI_STATE = 800001515;
        public const int EVENT_SELET_TABLE = 800001516;
        /// <summary>
        /// 30210 is the only id with this magnitude.
        /// </summary>
        public const int Event_BuySuccess = 30210;
        public const int GAME_EXIT = 800001517;
        public const int GUIDE_LEAVE_TABLE_TO_VIDEO = 800001518;
        public const int GUIDE_VIDEO_PLAY_FINISHED = 800001519;
        /// <summary>
        /// The daily treasure hunt ids fill 210303 to 210310, except that 210309 is not used.
        /// </summary>
        public const int GetClgTaskAllReward = 210308;
        public const int GetDailyTreasureHuntClgTaskInfo = 210304;
        public const int GetDailyTreasureShopInfo = 210306;
        public const int GetDayTaskAllReward = 210307;
        public const int GetRightsInfo = 800001524;
        public const int HTTPGameData = 1100;
        /// <summary>
        /// The peak match ids use 401150, 401151, 401157 and 401158.
        /// </summary>
        public const int HTTPPeakMatchFanRankList = 401150;
        public const int HTTPPeakMatchFanRankListNextPage = 401151;
        public const int HTTPPeakMatchMySendGift = 401158;
        public const int HideBannerAd = 800001528;
        public const int HuntSuccess = 210310;
        /// <summary>
        /// The JianJiangXQC ids use 402000, 402002 and 402003; 402001 is not used.
        /// </summary>
        public const int JianJiangXQC_BaseInfo = 402000;
        public const int JianJiangXQC_BossAttack = 402003;
        public const int JianJiangXQC_Task = 402002;
        /// <summary>
        /// 46000 is the only id with this magnitude.
        /// </summary>
        public const int MIANSHU_INFO_GET = 46000;
        public const int NEWCOMER_GUIDE_ACT_PROP_INFO_TIP_OPEN = 800001530;
        public const int NEWCOMER_GUIDE_ACT_TASK_FRESH = 800001531;
        /// <summary>
        /// 400412 sits apart from the other newcomer guide ids, which are in the 8000015xx run.
        /// </summary>
        public const int NEWCOMER_GUIDE_ACT_TASK_SINGLE_REWARD = 400412;
        public const int OPEN_POP_SHOP = 800001532;
        public const int OnDecorationChange = 800001533;
        public const int OnDiscountStoreTableRefresh = 800001534;
        public const int OnFakeProductVisibleChange = 800001535;
        public const int OnMatch_ChangeTable = 800001536;
        public const int OnMatch_ChangeTable_Finish = 800001537;
        public const int OnPaySuccess = 800001538;
        /// <summary>
        /// 180052 is the only id with this magnitude.
        /// </summary>
        public const int OnSupeiSettingRefresh = 180052;
        public const int OpenBlindBoxState = 800001539;
        public const int PAY_SUCCESS = 800001540;
        public const int PDK_BANKRUPT_GO_LOBBY = 400301;
        public const int PersonInfoCommon_RefreshSex = 800001541;
        public const int PlayerInfoData_OnUserHeadChange = 800001542;
        public const int PlayerInfoData_OnUserNickNameChange = 800001543;
        public const int READCARD_LEFTCOUNT_SHOW = 800001544;
        /// <summary>
        /// 3060 is in the 3000s, while its counterpart READCARD_LEFTCOUNT_SHOW is in the 8000015xx
        /// run.
        /// </summary>
        public const int READCARD_MARKER_SHOW = 3060;
        public const int RECONNCET_STATUAS = 800001546;
        /// <summary>
        /// 20002 is the only id with this magnitude.
        /// </summary>
        public const int REFRAGAME = 20002;
        public const int RETURNFAKETABLE = 800001547;
        public const int RefreshBlindBoxInfo = 800001548;
        public const int RefreshBlindBoxRedPoint = 800001549;
        public const int SET_USER_DATA = 1100;
        public const int SHOP_TABLE_OPEN_TAB = 800001551;
        public const int SHOW_BOMBS_SELECT = 800001552;
        public const int SafeAreaAdapter = 800001553;
        /// <summary>
        /// 1303 is the same value as EVENT_PAY_SDK_RESULT, so both names reach the same listeners.
        /// </summary>
        public const int SdkPayResult = 1303;
        public const int ShowPeakRaceMain = 800001554;
        public const int Sound3092 = 800001555;
        public const int TableEvent_OnUserHeadChange = 800001556;
        public const int UIFullScreenSystemMsg = 800001557;
        /// <summary>
        /// The unlimited gift ids use 403810 to 403812, and UI_UNLIMITED_GIFT_POP uses 800001560.
        /// </summary>
        public const int UI_UNLIMITED_GIFT_ERROR = 403812;
        public const int UI_UNLIMITED_GIFT_INFO = 403810;
        public const int UI_UNLIMITED_GIFT_POP = 800001560;
        public const int UI_UNLIMITED_GIFT_REWARD = 403811;
        public const int UPDATE_PAY_RESULT = 800001562;
        public const int UPDATE_VIP_TIP = 800001563;
        public const int UpdateDailyTreasureHuntBaseMsg = 800001564;
        public const int UpdateDailyTreasureHuntClgTask = 210305;
        public const int UpdateDailyTreasureHuntGachaMsg = 210303;
        public const int UpdateMyDecoration = 4206;
        public const int UpdatePeakRaceMain = 401157;
        public const int UpdateUserDataInfo = 1100;
        /// <summary>
        /// 4011 is the only id in the 4000s apart from the 4200s room and decoration ids.
        /// </summary>
        public const int WATCH_HIDE_CARD = 4011;
        public const int ZhouYiGiftUIUpdateViewInfo = 800001568;
    }
}
