/*
 * Keeps the lobby's red-dot badge state. It sends hall query_red_point_state requests that name
 * module keys. When the reply comes back through the hall message handler, it walks each returned
 * state, records the count and end value in two per-key dictionaries, copies module-specific
 * values into properties, and fires an EventCenter event so each badge can redraw. Per-day read
 * flags for activities and reward tabs live in three locally saved records; each is reset in
 * memory when its date string is not today and written back whenever a flag changes. Each reply
 * restarts a coroutine that waits until just after local midnight, reloads those records and sends
 * the full query again, so the refresh repeats daily while replies keep arriving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QFramework;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// Single instance reached through MonoSingleton. Properties are refreshed either from server
    /// replies or from the Update methods below, and each of those writes is followed by an
    /// EventCenter event.
    /// </summary>
    public class RedPointMgr : MonoSingleton<RedPointMgr>
    {

        // 大厅，红点数据获取
        private static readonly string[] models = {
            "activity", "turnplate", "newSignin", "signinDaily", "decoration", "onlineRewards", "exmall", "infiniteCoin",
            "dizhuPrivilege", "activityCarnival", "signIn", "sniping", "builtInVideos", "goBackBundle",
            "defendingAnchor", "worldCupFestival", "pokerUnion", "chargeGift", "doushen", "newUserBattlePass", "welfare",
            "treasure", "grandFestival", "chipChallenge","dailyTreasureHunt","affinityChaoyue", "partner", "treasureBox",
            "cumulativeRecharge","luckyHunt", "hyll","activityCollection","peakMatch","firstChargeV2","decorationStore", 
            "accumulatePay","newcomerGuideAct","zeroDiamondBundle","topOnceMore", "collection", "playModeChallenge", "exclusiveSignIn",
            "infiniteSurpriseBundle", "bhdfGift", "goBackBundleV3", "yearCollect","advancedGuideAct","excellentGuideAct", "amusementParkEntrance","fishChallenge",
            "marblesGame", "rolePieceInfo", "gameManual","legendWish", "gemWorkshop"
        };
        /// <summary>
        /// 响应大厅红点数据记录的模块
        /// </summary>
        private List<string> redPoints = new List<string>(models);


        /// <summary>
        /// chargerebateSwitch and chargerebateCount are set only through
        /// UpdateChargeRebateRedpointData; the reply handler has no case that writes them.
        /// </summary>
        public int chargerebateSwitch { get; protected set; }    // 充值返利-返利开关；0：关闭  1：开启
        public int chargerebateCount { get; protected set; }     // 充值返利-可领取金额；0：无红点  1：有红点

        public int turnplateCount { get; protected set; }	// 免费转盘次数--为0时提示可领取(包括商城次数)
        public int turnplateTotalFreeTimes { get; protected set; }	// 总的免费转盘次数
        public int turnplateTotalTimes { get; protected set; }  // 总的转盘次数

        /// <summary>
        /// InitRedPointCount sets -1, a value outside the three listed states, so it differs from
        /// every reported state until a reply containing signinDaily arrives.
        /// </summary>
        public int dailySigninRewardState { get; protected set; } // 每日签到—未签到 = 0, 已签到未领取 = 1, 已签到已领取 = 2。
        /// <summary>
        /// Taken from the signinDaily state's createTimeStr. After each reply it is passed to
        /// GlobalFunc.RegisterGEDays with 7, but only to build a log line.
        /// </summary>
        public string dailySigninCreateTime { get; protected set; } 

        public int newSigninCount { get; protected set; } // 新人签到 0无可领取，1 有可领取 
        public int newSignRedCount { get; protected set; }//新签到活动的红点
        public string newSigninCreateTime { get; protected set; } // 新人签到创建时间

        public int wabaoSwitch { get; protected set; }    // 挖宝—开关，0：关闭  1：开启
        public int wabaoCount { get; protected set; }     // 挖宝—可领取金额；0：无红点  1：有红点

        public int decorationCount { get; protected set; }     // 装饰--有则代表有可领取的，无则代表无可领取的
        /// <summary>
        /// Replaced wholesale by each decoration state. It is null before the first one arrives,
        /// which GetDecorationRedInfo treats as having no entry.
        /// </summary>
        public List<DecorationRedInfo> decorationRedInfo { get; protected set; }     // 装饰--有则代表有可领取的，无则代表无可领取的
        /// <summary>
        /// Returns the first entry whose tabId equals the enum's integer value, so later entries
        /// with the same tabId are never reached. A missing list or a missing tab both give null,
        /// so callers must check for null.
        /// </summary>
        public DecorationRedInfo GetDecorationRedInfo(DecorationType type)
        {
            if (decorationRedInfo == null)
            {
                return null;
            }
            foreach (var item in decorationRedInfo)
            {
                if (item.tabId == (int)type)
                {
                    return item;
                }
            }

            return null;
        }
        /// <summary>
        /// Starts empty with room for four. Each reply with non-null states replaces it with the
        /// reply's drawerRedPoint list, whatever its length, instead of merging into it.
        /// </summary>
        public List<string> lobbyDrawerRedPointIDList = new List<string>(4);	// 抽屉列表红点计数ID
        /// <summary>
        /// Keyed by state key. The handler stores the raw end value for any state whose end is
        /// above zero. infiniteCoin, zeroDiamondBundle and topOnceMore then overwrite that entry
        /// with end minus the current GameUtils.GetUniversalTimeSec value, so those three hold
        /// remaining seconds while all other keys hold end as sent. The 64 is only the starting
        /// capacity.
        /// </summary>
        public Dictionary<string, int> LobbyActivityIconCountDown = new Dictionary<string, int>(64);
        /// <summary>
        /// Holds the latest count for every state key in a reply, including keys the switch
        /// ignores. Entries are overwritten but never removed, so a key absent from later replies
        /// keeps its last count.
        /// </summary>
        public Dictionary<string, int> LobbyActivityIconRedPoint = new Dictionary<string, int>(64);
        public int onlineRewardCount { get; protected set; }			 // 在线奖励--有则代表有可领取的，无则代表无可领取的
        public int onlineRewardCountDown { get; protected set; }         // 在线奖励--有则代表有可领取的，无则代表无可领取的
        /// <summary>
        /// Set only by UpdateActivityRedpointData, which also fires UPDATE_ACTIVITYCENTER_RED_DOT.
        /// </summary>
        public int activityRedPointCount { get; protected set; }		// 活动红点计数 0无可领取
        public int benefitRedPointCount { get; protected set; }		// 活动红点计数 0无可领取
        public int tomorrowGitLobbyTipState { get; protected set; }		// 新手引导红点
        public int sniperAnchorRedCount { get; protected set; }             //狙击手
        public int defendingAnchorRedCount { get; protected set; }          //保卫战
        public int videoCollectionRedCount { get; protected set; }            //视频合集的红点总数
        public int goBackBundleRedCount { get; protected set; }            //老友礼包
        public List<int>  goBackBundleRedTab  { get; protected set; }            //老友礼包各tab页的红点
        public int daldalinSignInRedCount { get; protected set; }            //宸泽红包签到
        public int footballRedCount { get; protected set; }            //足球
        public int villageRedCount { get; protected set; }            //村庄
        public int totalRecharge { get; protected set; }            //累充活动
        public int welfareRedCount { get; protected set; }            //福利领取
        public int dragonPalaceRedCount { get; protected set; }				//龙宫寻宝活动领取
        public int richManRedCount { get; protected set; }				//大富翁活动领取
        public int coinGoRedCount { get; protected set; }				//金币冲呀活动
        public int dailyTreasureHuntRedCount { get; protected set; }
        public int cumulativeRechargeRedCount { get; protected set; }

        public int adTimeSwitch { get; set; }    // 看视频得金币领取次数--开关−1: 关闭 1: 开启
        public int adTimeCount { get; protected set; }     // 看视频得金币领取次数
        public int adTimeTotalCount { get; protected set; }     // 看视频得金币总的领取次数

        public int f618Switch { get; protected set; }    // 618活动—开关，0：关闭  1：开启
        public int f618IconRedPointCnt { get; protected set; }     // 大厅活动“图标红点”
        public int f618ChatRedPointCnt { get; protected set; }     // 聊天中心活动的“聊天栏红点”
        public int f618ExchangeRedPointCnt { get; protected set; }   // 每日兑换中的红点
        public int f618TaskRedPointCnt { get; protected set; }   //任务进行中需要领取的任务红点
        public int f618TreasureRedPointCnt { get; protected set; }   //掘金寻宝活动进行中礼包红宝箱红点
        public int f618GiftRedPointCnt { get; protected set; }     // 整点礼包的每日限购商城购买红点

        public int bpSwitch { get;  protected set; }
        public int bpCount { get;  protected set; }

        /// <summary>
        /// Loaded in Init and again after midnight. It maps actId to a flag where 0, or no entry at
        /// all, means the badge shows; see GetActivityLocalRedPointToday.
        /// </summary>
        public ActivityRedPointLocalData activityLocalData { get; protected set; }// 本地活动红点已读未读数据
        /// <summary>
        /// Same shape and daily reset as activityLocalData but stored separately. Its update method
        /// defaults to writing 0, which is the show-badge value.
        /// </summary>
        public ActivityRedPointZFBLocalData activityZFBLocalData { get; protected set; }// 本地活动红点已读未读数据


        /// <summary>
        /// Keys are moduleName_category strings. It follows the same daily reset and the same rule
        /// that 0 means show.
        /// </summary>
        public RewardIntegrateRedPointLocalData rewardIntegrateLocalData { get; protected set; }// 本地活动红点已读未读数据

        public int wxjbSwitch { get; protected set; }
        public int wxjbRedpoint { get; set; }
        /// <summary>
        /// Holds the end value as sent. The remaining time derived from it goes into
        /// LobbyActivityIconCountDown under infiniteCoin.
        /// </summary>
        public int wxjbEndTime { get; set; }
        // 零钻购
        public int lingZuanGouSwitch { get; protected set; }
        public int lingZuanGouRedpoint { get; set; }
        public int lingZuanGouEndTime { get; set; }
        //充回电风
        public int chongHuiDianFengSwitch { get; protected set; }
        public int chongHuiDianFengRedpoint { get; set; }
        public int chongHuiDianFengEndTime { get; set; }

        public int doushenRedpoint { get; set; }                         // 豆神协议红点
        public int firstChargeRedpoint { get; set; }                         // 首充红点
        public int playModeChallengeRedpoint { get; set; }                         // 玩法挑战红点
        public int gameManualRedpoint { get; set; }                         // 玩法手册红点
        public int luckyHuntRedpoint { get; set; }                         // 幸运探宝红点
        /// <summary>
        /// True only when the luckyHunt state's isNew equals 1; any other value gives false.
        /// </summary>
        public bool luckyHuntIsNew { get; set; }                           // 幸运探宝是否是新手期
        public int unlimiteGiftRedpoint { get; set; }                         //无限惊喜礼包
        public int unlimiteGiftRedEndTime { get; set; }                       //无限惊喜礼包时间
        public int legendWishRedpoint { get; set; }                         //传说愿望
        public int legendWishRedEndTime { get; set; }                       //传说愿望时间
        public int bhdfGiftRedpoint { get; set; }                         //变化的风格礼包
        public int bhdfGiftEndTime { get; set; }                           //变化的风格礼包时间
        public int fishChallengeRedpoint { get; set; }                         //捕鱼红点
        public int fishChallengeEndTime { get; set; }                           //捕鱼时间

        public int decorationStoreRedPoint { get; set; }                      //装扮商店的红点
      

        public int supermeRedpint { get; set; }
        public int legendRedpint { get; set; }


        public int PrivilegeCount { get; set; }		// 会员特权红点数量
        public int PrivilegeLevel { get; set; }		// 会员等级

        /// <summary>
        /// Set to true on the first dizhuPrivilege state and never set back to false by this class.
        /// It therefore records whether that state has arrived at least once since start.
        /// </summary>
        public bool PrivilegeSwitch { get; set; }					// 会员特权开关的状态：true:有开启过;false:未开启过

        public int CarnivalCount { get; set; }                    // 狂欢盛典红点数量
        public int CarnivalDyCount { get; set; }


        public int AffinityChaoyue { get; set; }                        // 姻缘超越红点数量

        public int partnerCount { get; set; }

        public int treasureBoxCount { get; set; }
        /// <summary>
        /// hallPop, showSeconds and hideSeconds are zeroed whenever treasureBoxCount is 0, so they
        /// carry server values only while that count is nonzero.
        /// </summary>
        public int hallPop { get; set; }
        public int showSeconds { get; set; }
        public int hideSeconds { get; set; }

        public int moreFortuneCount { get; set; }
        /// <summary>
        /// InitRedPointCount starts this at 999; after that it takes the hyll state's countDown.
        /// </summary>
        public int moreFortuneTimeDown { get; set; }

        public int activityCollectionCount { get; set; }//活动集合红点

        public int peakMatchCount { get; set; }

        public int accumulatePayCount { get; set; }//累充有礼红点

        public int newcomerGuideActCount { get; set; }//新手引导 入门指引
        public int advancedGuideActCount { get; set; }//新手引导 进阶指引
        public int excellentGuideActCount { get; set; }//新手引导 高手指引
        
        public int collectCount { get; set; }
        /// <summary>
        /// Kept as the raw int from the collection state, unlike luckyHuntIsNew, which is turned
        /// into a bool.
        /// </summary>
        public int doushenCollectIsNew { get; set; }
        public int puzzleRedpoint { get; set; }//集福红点

        public int gemWorkshopRedpoint { get; set; }//宝石工坊红点
        
        public int amusementParkEntranceCount { get; set; }// 游乐场红点

        public int marblesGameCount {get;set;}
        public int rolePieceInfoCount {get;set;} // 角色卡包红点
        /// <summary>
        /// The three local read-flag records are loaded before anything can query them, because the
        /// getters dereference their localData. The counter reset that follows covers only some
        /// properties; the rest keep their default of 0, null or false until a reply sets them.
        /// RegisterEvent is empty, so no listeners are added here.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            RegisterEvent();
            LoadActivityLocalData();
            LoadActivityZFBLocalData();
            LoadRewardIntegrateLocalData();
            InitRedPointCount();
            this.bpSwitch = -1;
        }

     

        /// <summary>
        /// Routes every hall message to RedPointMgrHallHandler, which acts only on
        /// query_red_point_state.
        /// </summary>
        protected override void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("hall", RedPointMgrHallHandler);
        }

        /// <summary>
        /// Removes the same delegate that RegisterMsg added; both must name the same method for the
        /// removal to match.
        /// </summary>
        protected override void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("hall", RedPointMgrHallHandler);
        }

        /// <summary>
        /// UnRegisterEvent has an empty body, so only the base teardown does work here.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterEvent();
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        private void RegisterEvent()
        {
        }

        /// <summary>
        /// 注销事件
        /// </summary>
        private void UnRegisterEvent()
        {
        }

        /// <summary>
        /// 红点计数初始化
        /// </summary>
        private void InitRedPointCount()
        {
            // Resets only the counters listed here. dailySigninRewardState goes to -1 and
            // moreFortuneTimeDown to 999; the others go to 0 or an empty string.
            newSignRedCount = 0;
            chargerebateSwitch = 0;
            chargerebateCount = 0;

            turnplateCount = 0;
            turnplateTotalFreeTimes = 0;
            turnplateTotalTimes = 0;

            newSigninCount = 0;
            newSigninCreateTime = "";

            dailySigninRewardState = -1;
            dailySigninCreateTime = "";

            wabaoSwitch = 0;
            wabaoCount = 0;

            decorationCount = 0;

            onlineRewardCount = 0;
            onlineRewardCountDown = 0;

            PrivilegeCount = 0;
            PrivilegeLevel = 0;

            CarnivalCount = 0;
            CarnivalDyCount = 0;

            AffinityChaoyue = 0;

            moreFortuneCount = 0;
            moreFortuneTimeDown = 999;
            videoCollectionRedCount = 0;
        }

        /// <summary>
        /// 消息解析
        /// </summary>
        /// <param name="netpackage"></param>
        private void RedPointMgrHallHandler(TMsgBody netpackage)
        {        
            // Only query_red_point_state is handled; any other hall action passes through with no
            // effect.
            switch (netpackage.ActionName)
            {
                case "query_red_point_state":   // 檢索 - 有红点-notice - 自身不是请求发送的-鏡象服務器狀態
                    QueryRedPointStateHadnler(netpackage);
                    break;

            }
        }

        /// <summary>
        /// 检索 - 有红点-notice - 自身不是请求发送的-鏡象服務器狀態
        /// </summary>
        /// <param name="netpackage"></param>
        private void QueryRedPointStateHadnler(TMsgBody netpackage)
        {
            // Expects registerObj to be a RedPointQueryRedPointStatePackage. Any other type makes
            // the as-cast yield null, and the result read then throws.
            QueryRedPointStateResult queryRedPointStateResult = (netpackage.registerObj as RedPointQueryRedPointStatePackage).result;
            // With null states nothing is recorded and the drawer list is left as it is. The
            // broadcast events below and the midnight timer restart still run.
            if (queryRedPointStateResult.states != null)
            {
                int p;
                QDebug.Log("QueryRedPointStateHadnler");
                for (p = 0; p < queryRedPointStateResult.states.Count; p++)
                {
                    // Generic pass run for every state before its key-specific case. The count is
                    // stored under the key, and end only when it is positive, so an end of 0 or
                    // less leaves any earlier countdown for that key untouched.
                    UpdateLobbyIconRedPoint(queryRedPointStateResult.states[p].key, queryRedPointStateResult.states[p].count);
                    if (queryRedPointStateResult.states[p].end > 0)
                    {
                        UpdateLobbyIconCountDown(queryRedPointStateResult.states[p].key, queryRedPointStateResult.states[p].end);
                    }

                    // Keys without a case get only the generic pass above. Within one reply, a
                    // later state with the same key overwrites the fields written by an earlier
                    // one.
                    switch (queryRedPointStateResult.states[p].key)
                    {
                        // When LobbyMgr.adclosed is true, spins left become count minus totalTimes
                        // plus totalFreeTimes, floored at 0, and the total becomes the free total.
                        // For example, count 5, totalTimes 6 and totalFreeTimes 3 give 2 left of
                        // 3, while count 5, totalTimes 9 and totalFreeTimes 3 give 0 instead of
                        // -1. Otherwise count and totalTimes are used as sent.
                        case "turnplate"://的转盘
                                         //防止前端判断错误
                            turnplateCount = MonoSingleton<LobbyMgr>.Instance.adclosed ? Math.Max( queryRedPointStateResult.states[p].count - queryRedPointStateResult.states[p].totalTimes +
                            queryRedPointStateResult.states[p].totalFreeTimes,0):queryRedPointStateResult.states[p].count;
                            turnplateTotalFreeTimes = queryRedPointStateResult.states[p].totalFreeTimes;
                            turnplateTotalTimes = MonoSingleton<LobbyMgr>.Instance.adclosed ?
                            queryRedPointStateResult.states[p].totalFreeTimes: queryRedPointStateResult.states[p].totalTimes;

                            // Copies the same three values into UITurnplateMgr, so its fields
                            // already match when UPDATE_TURNPLATE_RED_DOT fires after the loop.
                            Singleton<UITurnplateMgr>.Instance.timesTotal = turnplateTotalTimes;
                            Singleton<UITurnplateMgr>.Instance.timesLeft = turnplateCount;
                            Singleton<UITurnplateMgr>.Instance.timesTotalFreeLeft = turnplateTotalFreeTimes;
                            break;
                        case "newSignin":
                            newSigninCount = queryRedPointStateResult.states[p].count;
                            newSigninCreateTime = queryRedPointStateResult.states[p].createTimeStr;
                            break;
                        case "signinDaily":											//每日签到的
                            dailySigninRewardState = queryRedPointStateResult.states[p].count;
                            dailySigninCreateTime = queryRedPointStateResult.states[p].createTimeStr;
                            break;
                        case "mineDigging": // "挖矿"
                            // mineDigging is not in models, so this case runs only when a reply
                            // carries it unasked, or when SendOneRedPoint or SendMoreRedPoint
                            // names it.
                            wabaoSwitch = queryRedPointStateResult.states[p].@switch;
                            wabaoCount = queryRedPointStateResult.states[p].count;
                           break;
                        case "decoration": //装饰
                            // decorationRedInfo is replaced with the server list as sent. If info
                            // is null, the foreach below throws, and GetDecorationRedInfo returns
                            // null until a non-null list comes in.
                            decorationRedInfo = queryRedPointStateResult.states[p].info;
                            // The total is the number of kind ids across all tabs; for example,
                            // tabs with 2 and 3 kindIds give 5. It is rebuilt from zero on each
                            // reply, so it never accumulates.
                            decorationCount = 0;
                            foreach (var item in decorationRedInfo)
                            {
                                decorationCount += item.kindIds.Length;
                            }
                            // Sent after decorationCount is rebuilt, so listeners read the new
                            // total.
                            EventCenter.Instance.SendEvent(EventConst.Hall_UpdateDecorationTipCount);
                            break;
                        case "infiniteCoin": //无限回血
                            wxjbSwitch = queryRedPointStateResult.states[p].@switch;
                            wxjbRedpoint = queryRedPointStateResult.states[p].count;
                            wxjbEndTime = queryRedPointStateResult.states[p].end;
                            // Stores remaining seconds: end minus the current
                            // GameUtils.GetUniversalTimeSec value, converted to int by parsing its
                            // text form. For example, end 1000 at time 400 gives 600, which
                            // replaces the raw end written by the generic pass. The value goes
                            // negative once end has passed.
                            UpdateLobbyIconCountDown("infiniteCoin", wxjbEndTime - int.Parse(GameUtils.GetUniversalTimeSec().ToString()));
                            // Writes the same count the generic pass already stored under this
                            // key, so the entry does not change.
                            UpdateLobbyIconRedPoint("infiniteCoin", wxjbRedpoint);
                            break;
                        case "doushen":
                            doushenRedpoint = queryRedPointStateResult.states[p].count;
                            break;
                        case "firstChargeV2":
                            firstChargeRedpoint = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.Hall_FirstPurchaseChangeTip);
                            break;
                        case "playModeChallenge":
                            playModeChallengeRedpoint = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.Hall_playModeChallengeTip);
                            break;
                        case "gameManual":
                            gameManualRedpoint = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.Hall_UpdateGameManualRedPoint);
                            break;
                        case "luckyHunt":
                            luckyHuntRedpoint = queryRedPointStateResult.states[p].count;
                            luckyHuntIsNew = queryRedPointStateResult.states[p].isNew == 1;
                            EventCenter.Instance.SendEvent(EventConst.Hall_LuckyHuntPlayUIRedData);
                            break;
                        case "decorationStore"://装扮商店
                           var data = queryRedPointStateResult.states[p];
                            // A null state skips both the field updates and the navbar event.
                            if (data == null)
                            {
                                break;
                            }
                            decorationStoreRedPoint = data.count;
                            var info = data.info;
                            if (info != null)
                            {
                                for (int j = 0; j < info.Count; j++)
                                {
                                    var item = info[j];
                                    // Entries are scanned in order, so with repeated tabIds the
                                    // last one wins. If tab 15 or 16 is absent, or info is null,
                                    // supermeRedpint and legendRedpint keep their previous values.
                                    if(item.tabId == 15)
                                    {
                                        supermeRedpint = item.count;
                                    }
                                    else if(item.tabId == 16)
                                    {
                                        legendRedpint = item.count;
                                    }
                                }
                            }
                            
                            // Fired after the tab scan, so both per-tab values are current when
                            // listeners read them.
                            EventCenter.Instance.SendEvent(EventConst.Hall_UpdateDecorationNavBarRedData);
                            break;    
                        case "dizhuPrivilege"://地主特权
                            PrivilegeCount = queryRedPointStateResult.states[p].count;
                            PrivilegeLevel = queryRedPointStateResult.states[p].level;
                            PrivilegeSwitch = true;
                            MonoSingleton<SharkChargeMgr>.Instance.SendMsgForHallIconInfo();
                            break;
                        case "activityCarnival":
                            // CarnivalCount is set without firing an event, and no case assigns
                            // CarnivalDyCount.
                            CarnivalCount = queryRedPointStateResult.states[p].count;
                            break; 
                        case "signIn":
                            newSignRedCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(UIEventType.UI_SIGNIN_IN_RedPoint_Refresh);
                            break;
                        case "sniping":
                            sniperAnchorRedCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.SniperAnchor_RefreshUI);
                            break;
                        case "builtInVideos":
                            videoCollectionRedCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.UPDATE_VIDEOCOLLECTION_RED_DOT);
                            break;
                        case "goBackBundle":
                            goBackBundleRedCount = queryRedPointStateResult.states[p].count;
                            // goBackBundle and goBackBundleV3 write the same two fields and fire
                            // the same event, so when a reply carries both, the one later in the
                            // list decides.
                            goBackBundleRedTab = queryRedPointStateResult.states[p].tabRedPoint;
                            EventCenter.Instance.SendEvent(EventConst.UPDATE_GOBACKBUNDLE_RED_DOT);
                            break;
                        case "goBackBundleV3":
                            goBackBundleRedCount = queryRedPointStateResult.states[p].count;
                            goBackBundleRedTab = queryRedPointStateResult.states[p].tabRedPoint;
                            EventCenter.Instance.SendEvent(EventConst.UPDATE_GOBACKBUNDLE_RED_DOT);
                            break;
                        case "exclusiveSignIn":
                            daldalinSignInRedCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.UPDATE_CHENZERED_RED_DOT);
                            break;
                        case "defendingAnchor":
                            defendingAnchorRedCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.DefendingAnchor_RefreshUI);
                            break;
                        case "worldCupFestival":
                            footballRedCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.UPDATE_300152);
                            break;
                        case "pokerUnion":
                            villageRedCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.UPDATE_350020);
                            break;
                        case "chargeGift":
                            totalRecharge = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.HALL_RECHARGE_RED_POINT);
                            break;
                        case "welfare":
                            welfareRedCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.UPDATE_WELFARE_RED_DOT);
                            break;
                        case "treasure":
                            dragonPalaceRedCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.UPDATE_TREASURE_RED_DOT);
                            break;
                        case "grandFestival":
                            richManRedCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.UPDATE_JACKPOT_RED_DOT);
                            break;
                        case "chipChallenge":
                            coinGoRedCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.UPDATE_COIN_GO_RED_DOT);
                            break;
                        case "dailyTreasureHunt":
                            dailyTreasureHuntRedCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.Hall_UpdateDailyTreasureHuntEntanceRedData);
                            break;
                        case "affinityChaoyue":
                            AffinityChaoyue = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.Hall_UpdateAffinityChaoyueEntanceRedData);
                            break;
                        case "hyll":
                            moreFortuneCount = queryRedPointStateResult.states[p].count;
                            moreFortuneTimeDown = queryRedPointStateResult.states[p].countDown;
                            EventCenter.Instance.SendEvent(EventConst.Hall_UpdateMoreFortuneEntanceRedData);
                            break;
                        case "partner":
                            partnerCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.Hall_UpdatePartner);
                            break;
                        case "treasureBox":
                            treasureBoxCount = queryRedPointStateResult.states[p].count;
                            // Popup timing is taken from the state only while the count is
                            // nonzero.
                            if (treasureBoxCount == 0)
                            {
                                hallPop = 0;
                                showSeconds = 0;
                                hideSeconds = 0;
                            }
                            else
                            {
                                hallPop = queryRedPointStateResult.states[p].hallPop;
                                showSeconds = queryRedPointStateResult.states[p].showSeconds;
                                hideSeconds = queryRedPointStateResult.states[p].hideSeconds;
                            }
                            EventCenter.Instance.SendEvent(EventConst.Hall_UpdateTreasureBoxRed);
                            break;
                        case "cumulativeRecharge":
                            cumulativeRechargeRedCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.Haii_UpdateCumulativeRechargeRed);
                            break;
                        case "activityCollection":
                            activityCollectionCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.Haii_updateActivityCollectionRed);
                            break;
                        case "peakMatch":
                            peakMatchCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.DaougeLimitMatch_Update_Red);
                            break;
                        case "accumulatePay":
                            accumulatePayCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.Hall_UpdateAccumulatePayEntanceRedData);
                            break;
                        case "newcomerGuideAct":
                            newcomerGuideActCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.Hall_updateNewcomerGuideEntanceRedData);
                            break;
                        case "advancedGuideAct":
                            advancedGuideActCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.Hall_UpdateAdvanceSkillEntanceRedData);
                            break;
                        case "excellentGuideAct":
                            excellentGuideActCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.Hall_UpdateSkillMasterEntanceRedData);
                            break;
                        case "zeroDiamondBundle":
                            lingZuanGouSwitch = queryRedPointStateResult.states[p].@switch;
                            lingZuanGouRedpoint = queryRedPointStateResult.states[p].count;
                            lingZuanGouEndTime = queryRedPointStateResult.states[p].end;
                            // Uses the same remaining-seconds conversion as infiniteCoin. Unlike
                            // that case, this one fires no event and makes no extra redpoint
                            // write.
                            UpdateLobbyIconCountDown("zeroDiamondBundle", lingZuanGouEndTime - int.Parse(GameUtils.GetUniversalTimeSec().ToString()));
                            break;
                        case "topOnceMore":
                            chongHuiDianFengSwitch = queryRedPointStateResult.states[p].@switch;
                            chongHuiDianFengRedpoint = queryRedPointStateResult.states[p].count;
                            chongHuiDianFengEndTime = queryRedPointStateResult.states[p].end;
                            // Same conversion as zeroDiamondBundle, also without an event.
                            UpdateLobbyIconCountDown("topOnceMore", chongHuiDianFengEndTime - int.Parse(GameUtils.GetUniversalTimeSec().ToString()));
                            break;
                        case "collection":
                            collectCount = queryRedPointStateResult.states[p].count;
                            // isNew is stored as received, with no conversion.
                            doushenCollectIsNew = queryRedPointStateResult.states[p].isNew;
                            EventCenter.Instance.SendEvent(EventConst.Open_DouShen_Collect);
                            break;
                        case "infiniteSurpriseBundle":
                            unlimiteGiftRedpoint = queryRedPointStateResult.states[p].count;
                            // end is stored as sent and is not turned into remaining seconds the
                            // way infiniteCoin's is.
                            unlimiteGiftRedEndTime = queryRedPointStateResult.states[p].end;
                            EventCenter.Instance.SendEvent(EventConst.Hall_UnlimiteGiftRed);
                            break;
                        case "legendWish":
                            legendWishRedpoint = queryRedPointStateResult.states[p].count;
                            legendWishRedEndTime = queryRedPointStateResult.states[p].end;
                            EventCenter.Instance.SendEvent(EventConst.Hall_LegendWishRed);
                            break;
                        case "bhdfGift":
                             bhdfGiftRedpoint = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.Hall_BhdfGiftRed);
                            break;
                        case "fishChallenge":
                            fishChallengeRedpoint = queryRedPointStateResult.states[p].count;
                            // The end-time property is filled from countDown, not from end.
                            fishChallengeEndTime = queryRedPointStateResult.states[p].countDown;
                            EventCenter.Instance.SendEvent(EventConst.Hall_FishGameRed);
                            break;
                        case "yearCollect":
                            puzzleRedpoint = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.Open_Puzzle_Collect);
                            break;
                        case "amusementParkEntrance":
                            amusementParkEntranceCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.Hall_UpdateAmusementParkEntanceRedData);
                            break;
                        case "marblesGame":
                            marblesGameCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.Hall_UpdateMarblesGameEntanceRedData);
                            break;
                        case "rolePieceInfo":
                            rolePieceInfoCount = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.Hall_UpdateRolePieceInfoEntanceRedData);
                            break;
                        case "gemWorkshop":
                            gemWorkshopRedpoint = queryRedPointStateResult.states[p].count;
                            EventCenter.Instance.SendEvent(EventConst.Hall_UpdateGemWorkShopEntanceRedData);
                            break;
                    }
                }

                // Replaces the whole drawer list with the reply's and then announces it. This
                // happens only when states is non-null.
                lobbyDrawerRedPointIDList = queryRedPointStateResult.drawerRedPoint;
                EventCenter.Instance.SendEvent(EventConst.UpdateLobbyDrawerReddot);
                
            }

            // These logs and the events after them run on every reply, even one that changed none
            // of their fields, so their listeners must tolerate repeats.
            QDebug.Log("发送转盘更新红点通知 :adclosed:" + MonoSingleton<LobbyMgr>.Instance.adclosed);
            QDebug.Log("发送转盘更新红点通知 :times:" + MonoSingleton<RedPointMgr>.Instance.turnplateCount);
            //转盘
            EventCenter.Instance.SendEvent(EventConst.UPDATE_TURNPLATE_RED_DOT);
            EventCenter.Instance.SendEvent(EventConst.UPDATE_CHARGEREBATE_RED_DOT);
            EventCenter.Instance.SendEvent(EventConst.UPDATE_SIGNIN_RED_DOT);
            // 签到活动
            QDebug.Log("发送日常签到更新红点通知 :大于7天:" + GlobalFunc.Instance.RegisterGEDays(7, MonoSingleton<RedPointMgr>.Instance.dailySigninCreateTime));
            // Fired together with Hall_UpdateDauSign on every reply.
            EventCenter.Instance.SendEvent(EventConst.UPDATE_DAILSIGNIN_RED_DOT);
            EventCenter.Instance.SendEvent(EventConst.Hall_UpdateDauSign);
            EventCenter.Instance.SendEvent(EventConst.Wabao_Update_Ui);
            EventCenter.Instance.SendEvent(EventConst.UPDATE_SUPERME_RED_DOT);
            EventCenter.Instance.SendEvent(EventConst.UPDATE_UNLIMITED_RED_DOT);
            EventCenter.Instance.SendEvent(EventConst.UPDATE_AD_NEWYEAR_RED_DOT);
            EventCenter.Instance.SendEvent(EventConst.EventConst_UpdateDizhuCollect);
            EventCenter.Instance.SendEvent(EventConst.EventConst_UpdateDizhuManual);
            // Stopping by name before starting keeps a single midnight timer, and each reply
            // restarts the countdown from the current time. In Unity, StopCoroutine with a string
            // stops only coroutines started through the string overload, which is why both calls
            // use the name.
            StopCoroutine("NextToUpdateAllRedPoint");
            StartCoroutine("NextToUpdateAllRedPoint");
        }

        // 发送消息模块
        public void SendRedPointHallQueryRedPointStateReqMsg()
        {
            // Asks for every key in redPoints. The answer arrives later through the hall handler
            // as query_red_point_state; until then, every property keeps its old value.
            BaseNetSendPackage p = QMessageTools.GetBaseSendPackage<HallQueryRedPointStateActionVo>("hall", "query_red_point_state");
            (p.@params as HallQueryRedPointStateActionVo).redPoints = redPoints;
            QMsgService.Instance.SendMsg(p);
        }

        public void SendOneRedPoint(string desc)
        {
            // Same request limited to one key. Keys missing from the reply keep their last values,
            // so this refreshes one badge without touching the rest.
            BaseNetSendPackage p = QMessageTools.GetBaseSendPackage<HallQueryRedPointStateActionVo>("hall", "query_red_point_state");
            (p.@params as HallQueryRedPointStateActionVo).redPoints = new List<string>() { desc };
            QMsgService.Instance.SendMsg(p);
        }

        public void SendMoreRedPoint(List<string> redpoint)
        {
            // Sends the caller's own list object as the key list.
            BaseNetSendPackage p = QMessageTools.GetBaseSendPackage<HallQueryRedPointStateActionVo>("hall", "query_red_point_state");
            (p.@params as HallQueryRedPointStateActionVo).redPoints = redpoint;
            QMsgService.Instance.SendMsg(p);

        }
        /// <summary>
        /// Sets the spin count and total directly, without the adclosed adjustment the reply
        /// handler applies. It also leaves UITurnplateMgr and turnplateTotalFreeTimes unchanged.
        /// </summary>
        public void UpdateTurnplateRedPointData(int count, int totalTimes)
        {

            turnplateCount = count;
            turnplateTotalTimes = totalTimes;
            //转盘
            EventCenter.Instance.SendEvent(EventConst.UPDATE_TURNPLATE_RED_DOT);
        }

        public void UpdateNewSigninRedPointData(int count)
        {
            // Like the other Update...Data methods, this changes only the property and fires its
            // event. LobbyActivityIconRedPoint keeps the server's last count for the key.
            newSigninCount = count;

            EventCenter.Instance.SendEvent(EventConst.UPDATE_SIGNIN_RED_DOT);
        }

        public void UpdateDailySigninRedPointData(int state)
        {
            // Expects one of the three states in the field comment. Passing -1 would restore the
            // value InitRedPointCount uses.
            dailySigninRewardState = state;

            EventCenter.Instance.SendEvent(EventConst.UPDATE_DAILSIGNIN_RED_DOT);
        }

        public void UpdateWabaoRedPointData(int switchValue, int count)
        {
            // Both values are replaced together before Wabao_Update_Ui fires, so listeners never
            // see one updated without the other.
            wabaoSwitch = switchValue;
            wabaoCount = count;

            EventCenter.Instance.SendEvent(EventConst.Wabao_Update_Ui);
        }

        public void UpdateChargeRebateRedpointData(int switchValue, int count)
        {
            this.chargerebateSwitch = switchValue;
            this.chargerebateCount = count;

            EventCenter.Instance.SendEvent(EventConst.UPDATE_CHARGEREBATE_RED_DOT);

        }

        public void UpdateActivityRedpointData(int count)
        {
            this.activityRedPointCount = count;
            EventCenter.Instance.SendEvent(EventConst.UPDATE_ACTIVITYCENTER_RED_DOT);

        }

        #region 次日凌晨刷新操作逻辑

        /// <summary>
        /// Waits until local midnight plus 0 to 2 extra seconds. It then reloads the read-flag
        /// records, whose date check now resets them, and sends the full query. The reply restarts
        /// this coroutine, giving one refresh per day.
        /// </summary>
        IEnumerator NextToUpdateAllRedPoint()
        {
            System.DateTime n = System.DateTime.Now;
            System.DateTime t1 = new System.DateTime(n.Year, n.Month, n.Day, 0, 0, 0);
            System.DateTime t2 = t1.AddDays(1);
            // Seconds to midnight are rounded with Math.Round's round-half-to-even rule, then
            // Random.Range(0, 3) adds 0, 1 or 2. For example, at 23:59:30.4 the gap is 29.6, which
            // rounds to 30, so the wait is 30 to 32 ticks.
            double seconds = Math.Round((t2 - n).TotalSeconds) + UnityEngine.Random.Range(0, 3);
            while (seconds > 0)
            {
                // Counts down one-second waits instead of one long wait. Each tick lasts at least
                // a second, so the total can run somewhat past the computed time.
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1);
                seconds--;
            }

            // Since the date string has moved on, these loads yield empty flag maps, and every
            // activity without a forced rule reads as unread again.
            LoadActivityLocalData();
            LoadActivityZFBLocalData();
            // UIBulletinActivityMgr refreshes its reward info after the two activity records
            // reload and before the reward-tab record reloads and the new query goes out.
            Singleton<UIBulletinActivityMgr>.Instance.UpdateHasRewardInfo();
            LoadRewardIntegrateLocalData();
            SendRedPointHallQueryRedPointStateReqMsg();
        }
        #endregion


        #region 活动红点显示管理

        /// <summary>
        /// 加载活动红点数据
        /// </summary>
        void LoadActivityLocalData()
        {
            // When the stored timeStr equals today's yyyy-MM-dd string, the saved flags are kept.
            // The reset happens only in memory: the saved copy keeps the old date and flags until
            // an Update method saves this object again.
            this.activityLocalData = SaveLocalDataMgr.GetActivityLocalDataForRedPoint();
            System.DateTime n = System.DateTime.Now;
            string todayStr = n.ToString("yyyy-MM-dd");
            if (todayStr != this.activityLocalData.timeStr)
            {
                this.activityLocalData.timeStr = todayStr;
                this.activityLocalData.localData = new Dictionary<string, int>();
            }
        }

        void LoadActivityZFBLocalData()
        {
            // Same daily reset as LoadActivityLocalData, applied to the separate ZFB record.
            activityZFBLocalData = SaveLocalDataMgr.GetActivityLocalDataForZFBRedPoint();
            System.DateTime n = System.DateTime.Now;
            string todayStr = n.ToString("yyyy-MM-dd");
            if (todayStr != activityZFBLocalData.timeStr)
            {
                activityZFBLocalData.timeStr = todayStr;
                activityZFBLocalData.localData = new Dictionary<string, int>();
            }
        }

        /// <summary>
        /// 判断活动红点今天是否是已读了
        /// 
        /// </summary>
        /// <param name="actId"></param>
        /// <returns></returns>
        public bool GetActivityLocalRedPointToday(string actId)
        {
            int state;
            // Returns true when the badge should show. Activities whose actId maps to a typeId
            // through ActIdToTypeId get type rules first: a fixed set always shows, carnival and
            // voting show when their own checks pass, iOS subscribe uses a flag from
            // UIBulletinActivityMgr, and push message depends on the push setting. actIds with no
            // mapping go straight to the local flag.
            if(Singleton<UIBulletinActivityMgr>.Instance.ActIdToTypeId.ContainsKey(actId))
            {
                string typeId = Singleton<UIBulletinActivityMgr>.Instance.ActIdToTypeId[actId];
                // Every typeId in this list returns true whatever the local flag holds, so marking
                // such an activity read does not hide its badge through this method.
                if (typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_BUYU_REWARD||typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_VIDEO_REWARD
                    || typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_SCOREBOARD|| typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_DAILYGAME
                    || typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_DAILYGAME_BOMB || typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_DAILYGAME_BIGBANG
                    || typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_DAILYGAME_QIXING || typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_DAILYGAME_QIXING3D
                    || typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_DAILYGAME_CLASSIC || typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_BINDE_PHONE
                    || typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_CARVINAL_DY || typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_SIGNIN_BOX
                    || typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_IOS_ZFB_REWARD || typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_TOMORROWGIFT
                    || typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_BONUSMATCHRULES || typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_CHIPCHALLENGE
                    || typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_RICHMAN || typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_LUCKY_HUNT
                    || typeId == "ddz.act.dualDan" || typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_JINBIPENGZHANG
                    || typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_DUALDANSPRINT|| typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_COMMON_ONE_BUTTON
                    || typeId == "ddz.act.wishSavingsBook"|| typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_SEVEN_CHARGE
                    || typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_MYSTERYSTORE)
                {
                    return true;
                }
                // When HasRed is false, the carnival activity falls through to the local read flag
                // instead of returning false; voting behaves the same way just below.
                if(typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_CARVINAL && MonoSingleton<CarnivalMgr>.Instance.HasRed())
                {
                    return true;
                }
                if (typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_VOTING && Singleton<UIBulletinActivityMgr>.Instance.VotingIsShowRedPoint())
                {
                    return true;
                }
                if(typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_IOS_SUBSCRIBE)
                {
                    return Singleton<UIBulletinActivityMgr>.Instance.showIosSubscribeRedPoint;
                }

                if(typeId == UIBulletinActivityMgr.ACTIVITY_TYPEID_PUSH_MESSAGE)
                {
                    if(MonoSingleton<UISettingMgr>.Instance.isOpenedPushMessage)
                    {
                        // With push messages opened, the badge follows the activity's
                        // hasRewardBool and ignores the local flag.
                        return Singleton<UIBulletinActivityMgr>.Instance.GetPreActivityData(UIBulletinActivityMgr.ACTIVITY_TYPEID_PUSH_MESSAGE).hasRewardBool;
                    }
                    else
                    {
                        activityLocalData.localData.TryGetValue(actId, out state);
                        // state等于0时才可以显示红点
                        return state == 0 ? true : false;
                    }
                }
            }

            // A missing actId leaves state at 0, so an activity with no recorded click shows its
            // badge. After the daily reset, every such activity shows again until
            // UpdateActivityLocalData stores a non-zero flag.
            activityLocalData.localData.TryGetValue(actId, out state);
            // state等于0时才可以显示红点
            return state == 0 ? true : false;
        }

        /// <summary>
        /// 记录活动记录
        /// </summary>
        /// <param name="actId"></param>
        public void UpdateActivityLocalData(string actId, int isClick = 1)
        {
            // Upserts the flag and saves the whole record at once. The default of 1 hides the
            // badge for the rest of the day, while passing 0 makes it show again. No event is sent
            // from here.
            if (activityLocalData.localData.ContainsKey(actId))
            {
                activityLocalData.localData[actId] = isClick;
            }
            else
            {
                activityLocalData.localData.Add(actId, isClick);
            }
            SaveLocalDataMgr.SaveActivityLocalDataForRedPoint(activityLocalData);
        }

        public void UpdateActivityZFBLocalData(string actId, int isClick = 0)
        {
            // Unlike UpdateActivityLocalData, the default here is 0, which is the value that shows
            // the badge. Callers must pass a non-zero value to mark the activity read.
            if (activityZFBLocalData.localData.ContainsKey(actId))
            {
                activityZFBLocalData.localData[actId] = isClick;
            }
            else
            {
                activityZFBLocalData.localData.Add(actId, isClick);
            }
            SaveLocalDataMgr.SaveActivityLocalDataForZFBRedPoint(activityZFBLocalData);
        }

        public bool GetActivityZFBLocalRedPointToday(string actId)
        {
            // Checking ContainsKey before TryGetValue gives the same result as TryGetValue alone:
            // a missing key leaves state at 0, and the badge shows.
            int state = 0;
            if (activityZFBLocalData.localData.ContainsKey(actId))
            {
                activityZFBLocalData.localData.TryGetValue(actId, out state);
            }
            // state等于0时才可以显示红点
            return state == 0 ? true : false;
        }

        #endregion


        #region 达标领奖type类显示管理

        /// <summary>
        /// 更新大厅活动图标倒数时间
        /// </summary>
        /// <param name="countDown"></param>
        public void UpdateLobbyIconCountDown(string activityName, int countDown)
        {
            // Public upsert that also replaces entries written by the reply handler, so the last
            // write for a name wins. Callers may store end values or remaining seconds, and the
            // dictionary does not record which kind an entry holds.
            if (LobbyActivityIconCountDown.ContainsKey(activityName))
            {
                LobbyActivityIconCountDown[activityName] = countDown;
            }
            else
            {
                LobbyActivityIconCountDown.Add(activityName, countDown);
            }
        }

        /// <summary>
        /// 大厅红点信息（可领取奖励个数）
        /// </summary>
        /// <param name="activityName"></param>
        /// <param name="redPoint"></param>
        private void UpdateLobbyIconRedPoint(string activityName, int redPoint)
        {
            // Private upsert used by the handler. The value stored is the raw count from the
            // reply.
            if (LobbyActivityIconRedPoint.ContainsKey(activityName))
            {
                LobbyActivityIconRedPoint[activityName] = redPoint;
            }
            else
            {
                LobbyActivityIconRedPoint.Add(activityName, redPoint);
            }
        }
        #endregion


        #region 达标领奖type类型分页显示数据加载

        /// <summary>
        /// 加载活动红点数据
        /// </summary>
        void LoadRewardIntegrateLocalData()
        {
            // Same load-and-reset pattern as LoadActivityLocalData, applied to the reward-tab
            // flags.
            rewardIntegrateLocalData = SaveLocalDataMgr.GetRewardIntegrateLocalDataForRedPoint();
            System.DateTime n = System.DateTime.Now;
            string todayStr = n.ToString("yyyy-MM-dd");
            if (todayStr != rewardIntegrateLocalData.timeStr)
            {
                rewardIntegrateLocalData.timeStr = todayStr;
                rewardIntegrateLocalData.localData = new Dictionary<string, int>();
            }
        }

        /// <summary>
        /// 判断活动红点今天是否是已读了
        /// 
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        public bool GetRewardIntegrateLocalRedPointToday(string moduleName, int category)
        {
            int state;
            // Keys join module and category with an underscore; for example, turnplate and 2 give
            // turnplate_2, the same key UpdateRewardIntegrateLocalData writes. A missing key
            // leaves state at 0, so the tab shows.
            string key = moduleName + "_" + category;
            rewardIntegrateLocalData.localData.TryGetValue(key, out state);
            // state等于0时才可以显示红点
            return state == 0 ? true : false;
        }

        /// <summary>
        /// 记录活动记录
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="category"></param>
        public void UpdateRewardIntegrateLocalData(string moduleName, int category, int isClick = 1)
        {
            // The key is built exactly as in the getter, so reads and writes agree.
            string key = moduleName + "_" + category;
            if (rewardIntegrateLocalData.localData.ContainsKey(key))
            {
                rewardIntegrateLocalData.localData[key] = isClick;
            }
            else
            {
                rewardIntegrateLocalData.localData.Add(key, isClick);
            }
            // The in-memory flag is already updated before the events below, so a listener calling
            // GetRewardIntegrateLocalRedPointToday sees the new value.
            SaveLocalDataMgr.SaveRewardIntegrateLocalDataForRedPoint(rewardIntegrateLocalData);
            // Only turnplate, sign and chargeRebeat announce the change; onlineReward and every
            // other module are saved without an event. These module names are separate strings
            // from the server keys in models; for example, sign here versus signinDaily there.
            switch (moduleName)
            {
                case "turnplate":
                    EventCenter.Instance.SendEvent(EventConst.UPDATE_TURNPLATE_RED_DOT);
                    break;
                case "sign":
                    EventCenter.Instance.SendEvent(EventConst.UPDATE_SIGNIN_RED_DOT);
                    EventCenter.Instance.SendEvent(EventConst.UPDATE_DAILSIGNIN_RED_DOT);
                    break;
                case "chargeRebeat":
                    EventCenter.Instance.SendEvent(EventConst.UPDATE_CHARGEREBATE_RED_DOT);
                    break;
                case "onlineReward":
                    break;
                default:
                    break;
            }
        }

        #endregion
    }

}
