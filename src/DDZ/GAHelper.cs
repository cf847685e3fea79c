using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;
using DDZ.Table;

namespace DDZ
{
    /// <summary>
    /// Single shared instance reached through MonoSingleton. Its state is the "last" fields and
    /// SwitchDataMap: each Track* call overwrites them and performTrack reads them, so the order of
    /// calls decides which scene and product each event carries.
    /// </summary>
    public class GAHelper : MonoSingleton<GAHelper>
    {
        /// <summary>
        /// Category ids. Each is both the outer key of SwitchDataMap and the event id passed to the
        /// tracker, so the names must match the categories built in IntegrationInfoUpdateHandler.
        /// </summary>
        private const string EventIdAd = "AdIntegration";
        private const string EventIdPay = "IAPIntegration";
        private const string EventIdExchange = "TokenIntegration";
        private const string EventIdShare = "ShareIntegration";
        private const string EventIdClickIntegration = "ClickIntegration";

        /// <summary>
        /// Parameter keys in the flat key/value arrays the tracker receives. Param1 always carries
        /// the scene and Param2 the stage in performTrack, and the later keys hold ids, values or
        /// caller data.
        /// </summary>
        private const string Param1 = "param01";
        private const string Param2 = "param02";
        private const string Param3 = "param03";
        private const string Param4 = "param04";
        private const string Param5 = "param05";
        /// <summary>
        /// Stage names. performTrack looks each one up in the per-scene string list from the
        /// server, so an event is only sent if the server listed this exact stage text for the
        /// scene.
        /// </summary>
        private const string StageShow = "show";
        private const string StageClick = "click";
        private const string StageSuccess = "success";
        private const string StageFailure = "failure";

        /// <summary>
        /// Reported by name through ToString in the ad event's param04, so Adbox is sent as
        /// "Adbox", not as 1.
        /// </summary>
        public enum AdSource
        {
            Adbox = 1,
            Buyu = 2,
        }

        /// <summary>
        /// Reported by name as param05 of the ad event. The numeric values are not part of the sent
        /// data.
        /// </summary>
        public enum AdType
        {
            IncentiveVideo = 1, // 激励
            InsertVideo = 2, // 插屏
            BannerVideo = 3, // 招封
            Offerwall = 4, // 互动活动墙
        }

        /// <summary>
        /// Key looked up in the AdIntegration map. It starts empty, so ad events are dropped until
        /// TrackAdboxShow or ResetAdboScene sets a scene the server lists.
        /// </summary>
        private string lastAdboxScene = ""; // 最近点击广告的场景
        /// <summary>
        /// Sent as param03 of every ad event. TrackAdboxClick keeps the earlier value when passed
        /// -1, so a show with index 2 followed by a click with -1 still reports "2".
        /// </summary>
        private int lastAdId;
        private AdSource lastAdSource;
        private AdType lastAdType;
        /// <summary>
        /// Key into the IAPIntegration map. Show and the scene-taking overloads set it, and the
        /// overloads without a scene reuse whatever was stored last.
        /// </summary>
        private string lastBuyScene = ""; // 最近购买的场景
        /// <summary>
        /// Key into the TokenIntegration map, kept between show, click and result calls in the same
        /// way as the pay scene.
        /// </summary>
        private string lastExchangeScene = ""; // 最近兑换的场景
        /// <summary>
        /// Key into the ShareIntegration map. Only TrackShareShow sets it, so share click, success
        /// and failure events use the scene of the latest show.
        /// </summary>
        private string lastShareScene = ""; // 最近分享的场景
        /// <summary>
        /// Holds the GAEventName member name from the latest TrackClickIntegration* call. It is
        /// used directly as the key into the ClickIntegration map.
        /// </summary>
        private string lastClickIntegrationScene = ""; // 统一集成点击
        /// <summary>
        /// Shared by the pay and exchange paths: whichever category set it last supplies param03 to
        /// the other until it is overwritten.
        /// </summary>
        private string lastProductId;
        /// <summary>
        /// Also shared by pay and exchange. Pay adds it as param04 when it is not null, and
        /// exchange sends it as param03 when lastProductId is null.
        /// </summary>
        private string lastValue;

        /// <summary>
        /// Returns the scene used in charge, gift and exchange events. It holds "hall" until
        /// SetSceneForPayLog changes it.
        /// </summary>
        public string GetNewBuyScene()
        {
            return newBuyScene;
        }

        // 集成开关map
        private Dictionary<string, Dictionary<string, List<string>>> SwitchDataMap;

        #region 转局统计
        public bool roomErJiActive = false;

        // 金币不足 区分进入二级界面
        public bool roomErJiNoCoin = false;
        /// <summary>
        /// Read only by GAExchange, which sends it as card2 when roomErJiNoCoin is true. Otherwise
        /// card2 is an empty string.
        /// </summary>
        public string roomErJiSelectRoomId;
        #endregion


        /// <summary>
        /// Asks the server for the integration switch data over the "hall" channel. The reply
        /// reaches HallInfoMsgRspHandler, which must have been registered by Init for the switches
        /// to be stored.
        /// </summary>
        public void SendDataRequestMsg()
        {
            // 发送其他协议获取这个开关
            BaseNetSendPackage newbasepackage = QMessageTools.GetBaseSendPackage<IntegrationInfoVo>("hall", "integration_info");
            QMsgService.Instance.SendMsg(newbasepackage);
        }

       
        /// <summary>
        /// Registers the message and event handlers when the singleton initialises, so server
        /// replies and scene changes start updating this instance.
        /// </summary>
        protected override void Init()
        {
            RegisterMsg();
        }

        /// <summary>
        /// Undoes the three registrations made in RegisterMsg by passing the same delegates.
        /// Without it the handlers stay registered with QMsgService and EventCenter.
        /// </summary>
        public void Destroy()
        {
            UnRegisterMsg();
        }

        /// <summary>
        /// The hall handler receives server replies. SCENE_NAME_CHANGE feeds SetSceneForPayLog,
        /// which also picks up the events sent by ChangePayScene2CurView and ChangePayScene2Hall,
        /// and leaving the table resets the pay scene to "hall".
        /// </summary>
        private void RegisterMsg()
        {
            // 注册大厅消息
            QMsgService.Instance.RegisterMsg("hall", HallInfoMsgRspHandler);
            EventCenter.Instance.Register(UIEventType.SCENE_NAME_CHANGE, SetSceneForPayLog);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_LEAVE_SCENE, OnLevelTable);
        }

        /// <summary>
        /// Must mirror RegisterMsg channel for channel and event for event, or a handler stays
        /// attached after Destroy.
        /// </summary>
        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("hall", HallInfoMsgRspHandler);
            EventCenter.Instance.Unregister(UIEventType.SCENE_NAME_CHANGE, SetSceneForPayLog);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_LEAVE_SCENE, OnLevelTable);
        }

        /// <summary>
        /// Every hall-channel message reaches this handler. Only the "integration_info" action is
        /// acted on, and any other action name is ignored.
        /// </summary>
        private void HallInfoMsgRspHandler(TMsgBody netpackage)
        {
            string msgName = netpackage.ActionName;
            switch (msgName)
            {
                case "integration_info":
                    IntegrationInfoUpdateHandler(netpackage);
                    break;
            }
        }

        /// <summary>
        /// 后台下发消息
        /// </summary>
        /// <param name="netpackage"></param>
        private void IntegrationInfoUpdateHandler(TMsgBody netpackage)
        {
            // The registered object is cast to the package type and the integration block is read
            // from its result. The handler assumes the reply carries this structure.
            IntegrationInfoPackage package = netpackage.registerObj as IntegrationInfoPackage;
            IntegrationData integration = package.result.integration;

            // Builds a fresh map on each reply instead of merging. A category missing from the
            // latest reply is therefore switched off until the next reply includes it again.
            SwitchDataMap = new Dictionary<string, Dictionary<string, List<string>>>();
            // Each category is added only when its section is present. Each scene key maps to the
            // list of stage strings the server allows for that scene.
            if (integration.AdIntegration != null)
            {
                SwitchDataMap[EventIdAd] = new Dictionary<string, List<string>>();
                SwitchDataMap[EventIdAd]["adactivity"] = integration.AdIntegration.adactivity;
                SwitchDataMap[EventIdAd]["adfree"] = integration.AdIntegration.adfree;
                SwitchDataMap[EventIdAd]["doublewin"] = integration.AdIntegration.doublewin;
                SwitchDataMap[EventIdAd]["fishgift"] = integration.AdIntegration.fishgift;
                SwitchDataMap[EventIdAd]["fishgift3times"] = integration.AdIntegration.fishgift3times;
                SwitchDataMap[EventIdAd]["getdole"] = integration.AdIntegration.getdole;
                SwitchDataMap[EventIdAd]["helploss"] = integration.AdIntegration.helploss;
                SwitchDataMap[EventIdAd]["luckytt"] = integration.AdIntegration.luckytt;
                SwitchDataMap[EventIdAd]["luckytt3times"] = integration.AdIntegration.luckytt3times;
                SwitchDataMap[EventIdAd]["mallcoin"] = integration.AdIntegration.mallcoin;
                SwitchDataMap[EventIdAd]["malldiam"] = integration.AdIntegration.malldiam;
                SwitchDataMap[EventIdAd]["malltool"] = integration.AdIntegration.malltool;
                SwitchDataMap[EventIdAd]["newsignin"] = integration.AdIntegration.newsignin;
                SwitchDataMap[EventIdAd]["oldsignin"] = integration.AdIntegration.oldsignin;
                SwitchDataMap[EventIdAd]["oldsignin3times"] = integration.AdIntegration.oldsignin3times;
                SwitchDataMap[EventIdAd]["pushcoin"] = integration.AdIntegration.pushcoin;
                SwitchDataMap[EventIdAd]["tabletask"] = integration.AdIntegration.tabletask;
                SwitchDataMap[EventIdAd]["telpacket"] = integration.AdIntegration.telpacket;
                SwitchDataMap[EventIdAd]["treasurett"] = integration.AdIntegration.treasurett;
                SwitchDataMap[EventIdAd]["fishskillad"] = integration.AdIntegration.fishskillad;
                SwitchDataMap[EventIdAd]["fishcoinad"] = integration.AdIntegration.fishcoinad;
            }

            // Pay scene keys. They must equal the strings callers pass to TrackPayShow or
            // TrackPayClick, or the pay gate drops the event.
            if (integration.IAPIntegration != null)
            {
                SwitchDataMap[EventIdPay] = new Dictionary<string, List<string>>();
                SwitchDataMap[EventIdPay]["brupbox"] = integration.IAPIntegration.brupbox;
                SwitchDataMap[EventIdPay]["daily1activity"] = integration.IAPIntegration.daily1activity;
                SwitchDataMap[EventIdPay]["desgb"] = integration.IAPIntegration.desgb;
                SwitchDataMap[EventIdPay]["dwins"] = integration.IAPIntegration.dwins;
                SwitchDataMap[EventIdPay]["festivalgb"] = integration.IAPIntegration.festivalgb;
                SwitchDataMap[EventIdPay]["firstgb"] = integration.IAPIntegration.firstgb;
                SwitchDataMap[EventIdPay]["friend3disgb"] = integration.IAPIntegration.friend3disgb;
                SwitchDataMap[EventIdPay]["helploss"] = integration.IAPIntegration.helploss;
                SwitchDataMap[EventIdPay]["lackgb"] = integration.IAPIntegration.lackgb;
                SwitchDataMap[EventIdPay]["malldiam"] = integration.IAPIntegration.malldiam;
                SwitchDataMap[EventIdPay]["malloff"] = integration.IAPIntegration.malloff;
                SwitchDataMap[EventIdPay]["mysterygb"] = integration.IAPIntegration.mysterygb;
                SwitchDataMap[EventIdPay]["pushgb"] = integration.IAPIntegration.pushgb;
                SwitchDataMap[EventIdPay]["tableoffgb"] = integration.IAPIntegration.tableoffgb;
                SwitchDataMap[EventIdPay]["windia"] = integration.IAPIntegration.windia;
                SwitchDataMap[EventIdPay]["buyturntable"] = integration.IAPIntegration.buyturntable;
                SwitchDataMap[EventIdPay]["jsdoublecheck"] = integration.IAPIntegration.jsdoublecheck;
                SwitchDataMap[EventIdPay]["duanwugb"] = integration.IAPIntegration.duanwugb;
                SwitchDataMap[EventIdPay]["qqgb"] = integration.IAPIntegration.qqgb;
                SwitchDataMap[EventIdPay]["zylupgradebuy2"] = integration.IAPIntegration.zylupgradebuy2;
                SwitchDataMap[EventIdPay]["zylupgradebuy1"] = integration.IAPIntegration.zylupgradebuy1;
                SwitchDataMap[EventIdPay]["zylupgradebuy3"] = integration.IAPIntegration.zylupgradebuy3;
            }

            // Exchange scene keys, matched against lastExchangeScene in performTrack.
            if (integration.TokenIntegration != null)
            {
                SwitchDataMap[EventIdExchange] = new Dictionary<string, List<string>>();
                SwitchDataMap[EventIdExchange]["interemoji"] = integration.TokenIntegration.interemoji;
                SwitchDataMap[EventIdExchange]["mallcoin"] = integration.TokenIntegration.mallcoin;
                SwitchDataMap[EventIdExchange]["malldiam"] = integration.TokenIntegration.malldiam;
                SwitchDataMap[EventIdExchange]["malltool"] = integration.TokenIntegration.malltool;
                SwitchDataMap[EventIdExchange]["pokerrec"] = integration.TokenIntegration.pokerrec;
                SwitchDataMap[EventIdExchange]["privilege"] = integration.TokenIntegration.privilege;
                SwitchDataMap[EventIdExchange]["treasurett"] = integration.TokenIntegration.treasurett;
                SwitchDataMap[EventIdExchange]["windia"] = integration.TokenIntegration.windia;
                SwitchDataMap[EventIdExchange]["zbaccessorybuy"] = integration.TokenIntegration.zbaccessorybuy;
                SwitchDataMap[EventIdExchange]["zbclockbuy"] = integration.TokenIntegration.zbclockbuy;
                SwitchDataMap[EventIdExchange]["zbdialogboxbuy"] = integration.TokenIntegration.zbdialogboxbuy;
                SwitchDataMap[EventIdExchange]["zbframebuy"] = integration.TokenIntegration.zbframebuy;
                SwitchDataMap[EventIdExchange]["zbemojibuy"] = integration.TokenIntegration.zbemojibuy;
                SwitchDataMap[EventIdExchange]["zbscenebuy2"] = integration.TokenIntegration.zbscenebuy2;
                SwitchDataMap[EventIdExchange]["zbscenebuy3"] = integration.TokenIntegration.zbscenebuy3;
                SwitchDataMap[EventIdExchange]["zbtoolsbuy"] = integration.TokenIntegration.zbtoolsbuy;
                SwitchDataMap[EventIdExchange]["fishskillad"] = integration.TokenIntegration.fishskillad;
                SwitchDataMap[EventIdExchange]["zyllevelbuy"] = integration.TokenIntegration.zyllevelbuy;
            }

            // Share scene keys. Some fields may be absent from the reply and are replaced by empty
            // lists, which, like a null list, allow no stage.
            if (integration.ShareIntegration != null)
            {
                SwitchDataMap[EventIdShare] = new Dictionary<string, List<string>>();
                SwitchDataMap[EventIdShare]["mainfriendscall"] = integration.ShareIntegration.mainfriendscall;
                SwitchDataMap[EventIdShare]["share"] = integration.ShareIntegration.share;
                SwitchDataMap[EventIdShare]["tablefriendscall"] = integration.ShareIntegration.tablefriendscall;
                // 这个字段是老接口就已经去掉的了，这里保证接口格式的稳定性
                SwitchDataMap[EventIdShare]["cjendgameshare"] = integration.ShareIntegration.cjendgameshare != null ? integration.ShareIntegration.cjendgameshare : new List<string>();
            }

            // Click scene keys. These are the exact GAEventName member names that can pass the
            // gate, because TrackClickIntegration* uses sceneName.ToString() as the key.
            if (integration.ClickIntegration != null)
            {
                SwitchDataMap[EventIdClickIntegration] = new Dictionary<string, List<string>>();
                SwitchDataMap[EventIdClickIntegration]["taskturntable"] = integration.ClickIntegration.taskturntable;
                SwitchDataMap[EventIdClickIntegration]["lotteryturntable"] = integration.ClickIntegration.lotteryturntable;
                SwitchDataMap[EventIdClickIntegration]["getrewardturntable"] = integration.ClickIntegration.getrewardturntable;
                SwitchDataMap[EventIdClickIntegration]["exchangeturntable"] = integration.ClickIntegration.exchangeturntable;
                SwitchDataMap[EventIdClickIntegration]["dailytableactivity"] = integration.ClickIntegration.dailytableactivity;
                SwitchDataMap[EventIdClickIntegration]["specialwin"] = integration.ClickIntegration.specialwin;

                // 这个字段是老接口就已经去掉的了，这里保证接口格式的稳定性
                SwitchDataMap[EventIdClickIntegration]["cjendgameclick"] = integration.ClickIntegration.cjendgameclick != null ? integration.ClickIntegration.cjendgameclick : new List<string>();
                SwitchDataMap[EventIdClickIntegration]["zbdressupclick"] = integration.ClickIntegration.zbdressupclick;
                SwitchDataMap[EventIdClickIntegration]["zbsceneclick2"] = integration.ClickIntegration.zbsceneclick2;
                SwitchDataMap[EventIdClickIntegration]["zbsceneactivity"] = integration.ClickIntegration.zbsceneactivity;
                SwitchDataMap[EventIdClickIntegration]["zbaccessoryget"] = integration.ClickIntegration.zbaccessoryget;
                SwitchDataMap[EventIdClickIntegration]["zbsceneclick3"] = integration.ClickIntegration.zbsceneclick3;
                SwitchDataMap[EventIdClickIntegration]["zbscenediamond"] = integration.ClickIntegration.zbscenediamond;
                SwitchDataMap[EventIdClickIntegration]["zbframeget"] = integration.ClickIntegration.zbframeget;
                SwitchDataMap[EventIdClickIntegration]["zbclockget"] = integration.ClickIntegration.zbclockget;
                SwitchDataMap[EventIdClickIntegration]["zbdialogboxget"] = integration.ClickIntegration.zbdialogboxget;
                SwitchDataMap[EventIdClickIntegration]["zbemojiget"] = integration.ClickIntegration.zbemojiget;
                
                // 这个字段是老接口就已经去掉的了，这里保证接口格式的稳定性
                SwitchDataMap[EventIdClickIntegration]["starcardbuy"] = integration.ClickIntegration.starcardbuy != null ? integration.ClickIntegration.starcardbuy : new List<string>();
                SwitchDataMap[EventIdClickIntegration]["normalcardbuy"] = integration.ClickIntegration.normalcardbuy != null ? integration.ClickIntegration.normalcardbuy : new List<string>();
                SwitchDataMap[EventIdClickIntegration]["stampclick"] = integration.ClickIntegration.stampclick != null ? integration.ClickIntegration.stampclick : new List<string>();
                SwitchDataMap[EventIdClickIntegration]["finalstampclick"] = integration.ClickIntegration.finalstampclick != null ? integration.ClickIntegration.finalstampclick : new List<string>();
                SwitchDataMap[EventIdClickIntegration]["taskclickfromgame"] = integration.ClickIntegration.taskclickfromgame != null ? integration.ClickIntegration.taskclickfromgame : new List<string>();

                SwitchDataMap[EventIdClickIntegration]["fishiconclick"] = integration.ClickIntegration.fishiconclick;
                SwitchDataMap[EventIdClickIntegration]["qqpointclick"] = integration.ClickIntegration.qqpointclick;
                SwitchDataMap[EventIdClickIntegration]["qqtaskclick1"] = integration.ClickIntegration.qqtaskclick1;
                SwitchDataMap[EventIdClickIntegration]["qqtaskclick2"] = integration.ClickIntegration.qqtaskclick2;
                SwitchDataMap[EventIdClickIntegration]["qqpointstay"] = integration.ClickIntegration.qqpointstay;

                // 这个字段是老接口就已经去掉的了，这里保证接口格式的稳定性
                SwitchDataMap[EventIdClickIntegration]["cjtableshow"] = integration.ClickIntegration.cjtableshow != null ? integration.ClickIntegration.cjtableshow : new List<string>();
                SwitchDataMap[EventIdClickIntegration]["cjshow"] = integration.ClickIntegration.cjshow != null ? integration.ClickIntegration.cjshow : new List<string>();

                SwitchDataMap[EventIdClickIntegration]["infinitecointry"] = integration.ClickIntegration.infinitecointry;
                SwitchDataMap[EventIdClickIntegration]["infinitecoindou"] = integration.ClickIntegration.infinitecoindou;
                SwitchDataMap[EventIdClickIntegration]["infinitecoinmore"] = integration.ClickIntegration.infinitecoinmore;
                SwitchDataMap[EventIdClickIntegration]["storebanner"] = integration.ClickIntegration.storebanner;
                SwitchDataMap[EventIdClickIntegration]["infinitecoinhint"] = integration.ClickIntegration.infinitecoinhint;

                SwitchDataMap[EventIdClickIntegration]["zylclick"] = integration.ClickIntegration.zylclick;
                SwitchDataMap[EventIdClickIntegration]["zyljyget"] = integration.ClickIntegration.zyljyget;
                SwitchDataMap[EventIdClickIntegration]["zylgetreward"] = integration.ClickIntegration.zylgetreward;
                SwitchDataMap[EventIdClickIntegration]["zylupgradereward"] = integration.ClickIntegration.zylupgradereward;
            }
        }
        

        /// <summary>
        /// Names of click-integration scenes, used by their text rather than their number.
        /// cjendgameshare, zbRoleget, zbtreasureget and zbheadget are not among the keys written
        /// under ClickIntegration above, so performTrack drops events for them.
        /// </summary>
        public enum GAEventName
        {
            taskturntable = 0,
            lotteryturntable = 1,
            getrewardturntable = 2,
            exchangeturntable = 3,
            dailytableactivity = 4,
            specialwin = 5,
            cjendgameshare = 6,

            cjendgameclick = 7,
            zbdressupclick = 8,
            zbsceneclick2 = 9,
            zbsceneactivity = 10,
            zbaccessoryget = 11,
            zbsceneclick3 = 12,
            zbscenediamond = 13,
            zbframeget = 14,
            zbclockget = 15,
            zbRoleget = 16, // 角色版头
            zbtreasureget = 17, // 藏品版头
            zbdialogboxget = 18,
            zbemojiget = 19,
            zbheadget = 20, //头像

            starcardbuy = 21,
            normalcardbuy = 22,
            stampclick = 23,
            finalstampclick = 24,
            taskclickfromgame = 25,

            fishiconclick = 26,
            qqpointclick = 27,
            qqtaskclick1 = 28,
            qqtaskclick2 = 29,
            qqpointstay = 30,

            cjtableshow = 31,
            cjshow = 32,

            infinitecointry = 33,
            infinitecoindou = 34,
            infinitecoinmore = 35,
            storebanner = 36,
            infinitecoinhint = 37,

            zylclick = 38,
            zyljyget = 39,
            zylgetreward = 40,
            zylupgradereward = 41
        }

        // 统一入口统计
        public void TrackClickIntegrationShow(GAEventName sceneName, params object[] values)
        {
            // Stores the scene name before tracking because performTrack reads the scene from the
            // field, not from a parameter. The extra values become param03 onwards.
            lastClickIntegrationScene = sceneName.ToString();
            performTrack(EventIdClickIntegration, StageShow, values);
        }

        public void TrackClickIntegrationClick(GAEventName sceneName, params object[] values)
        {
            // Same flow as the show call, with the click stage. The server list for the scene must
            // contain "click" for the event to be sent.
            lastClickIntegrationScene = sceneName.ToString();
            performTrack(EventIdClickIntegration, StageClick, values);
        }

        public void TrackClickIntegrationSuccess(GAEventName sceneName, params object[] values)
        {
            // Reports the success stage for the given scene. The caller's values are appended
            // after the scene and stage.
            lastClickIntegrationScene = sceneName.ToString();
            performTrack(EventIdClickIntegration, StageSuccess, values);
        }

        public void TrackClickIntegrationFailure(GAEventName sceneName, params object[] values)
        {
            // Reports the failure stage. It works like the other three, so a scene is tracked per
            // stage exactly as far as the server's list allows.
            lastClickIntegrationScene = sceneName.ToString();
            performTrack(EventIdClickIntegration, StageFailure, values);
        }

        /// <summary>
        /// Changes the ad scene without sending anything, so later ad click, success or failure
        /// calls are gated and labelled with this scene.
        /// </summary>
        public void ResetAdboScene(string sceneName)
        {
            lastAdboxScene = sceneName;
        }

        #region 三方广告来源
        // 场景
        //submarine(购买战斗机) 
        //winbonus(血战双倍)
        //showPop(每日送钱)
        //bankruptcy(玩家破产)
        //bankruptcy02(玩家破产)
        //opcardfailed(比较牌型失败需要点击广告)
        //entercard(进房间)
        //catgold(摸金界面)
        public void TrackAdboxShow(string sceneName, int index = 1)
        {
            // Sets both the scene and the ad index, then sends the show stage. No extra values are
            // passed, so only the five fixed ad parameters are reported.
            lastAdboxScene = sceneName;
            lastAdId = index;
            performTrack(EventIdAd, StageShow);
        }

        // 角标1 广告位来源  
        // 1玩法界面广告位(如：血战游戏界面的领取对应的场景，和弹出的每日送钱，摸金)
        // 2大厅广告位(大厅的转盘)
        // 3体力广告位
        // 4金币商店广告位
        // 角标2 广告位类型 (给相应每个1.9激励视频，2.0插屏视频，3.0招封视频)
        // 角标3 广告对应游戏(1:斗地主，3:麻将，5:广东，7.血战到底)
        // 角标4 播放条件(1播放视频成功后发送播放成功事件 2点击就发送)
        public void TrackAdboxClick(int adId = 1, AdSource adSource = AdSource.Adbox, AdType adType = AdType.IncentiveVideo)
        {
            // -1 means keep the stored ad index, for example the one set by the preceding
            // TrackAdboxShow. Source and type are always overwritten, with defaults Adbox and
            // IncentiveVideo.
            if (adId != -1)
                lastAdId = adId;
            lastAdSource = adSource;
            lastAdType = adType;
            performTrack(EventIdAd, StageClick);
        }

        // isFish 是否在鱼界面播放
        public void TrackAdboxSuccess(bool isFish)
        {
            // The argument does not change the payload: the event uses the scene, index, source
            // and type stored by the earlier show and click calls.
            performTrack(EventIdAd, StageSuccess);
        }

        public void TrackAdboxSuccess(string sceneName)
        {
            // The sceneName argument is not stored, so the gate and param01 still use
            // lastAdboxScene.
            performTrack(EventIdAd, StageSuccess);
        }

        public void TrackAdboxFailure()
        {
            // Reports failure with the stored ad state. It is only sent if the scene's list
            // includes "failure".
            performTrack(EventIdAd, StageFailure);
        }
        #endregion

        #region 支付来源
        /// <summary>
        /// Sets the pay scene that the later click, success and failure calls reuse. The show event
        /// itself carries only the scene and stage.
        /// </summary>
        public void TrackPayShow(string sceneName)
        {
            lastBuyScene = sceneName;
            performTrack(EventIdPay, StageShow);
        }

        /// <summary>
        /// A one-argument call binds here rather than to the three-parameter overload. Clearing
        /// lastValue makes the event use the three-parameter form with no param04.
        /// </summary>
        public void TrackPayClick(string productId)
        {
            lastProductId = productId;
            lastValue = null;
            performTrack(EventIdPay, StageClick);
        }

        /// <summary>
        /// Updates scene, value and product together. With productId left null, a later event sends
        /// null as param03.
        /// </summary>
        public void TrackPayClick(string sceneName, string value, string productId = null)
        {
            lastBuyScene = sceneName;
            lastValue = value;
            lastProductId = productId;
            performTrack(EventIdPay, StageClick);
        }

        /// <summary>
        /// Reuses all stored pay state. After TrackPayClick("sku1"), for example, success reports
        /// the same scene and "sku1", and lastValue stays null.
        /// </summary>
        public void TrackPaySuccess()
        {
            performTrack(EventIdPay, StageSuccess);
        }

        /// <summary>
        /// Replaces only the product. Scene and value stay as the last click left them.
        /// </summary>
        public void TrackPaySuccess(string productId)
        {
            lastProductId = productId;
            performTrack(EventIdPay, StageSuccess);
        }

        /// <summary>
        /// Sets scene and value but keeps the product from the earlier click, so param03 still
        /// names that product.
        /// </summary>
        public void TrackPaySuccess(string sceneName, string value)
        {
            lastBuyScene = sceneName;
            lastValue = value;
            performTrack(EventIdPay, StageSuccess);
        }

        /// <summary>
        /// Sends failure with whatever scene, product and value were stored last.
        /// </summary>
        public void TrackPayFailure()
        {
            performTrack(EventIdPay, StageFailure);
        }

        /// <summary>
        /// Replaces the product before the failure event. Scene and value are left unchanged.
        /// </summary>
        public void TrackPayFailure(string productId)
        {
            lastProductId = productId;
            performTrack(EventIdPay, StageFailure);
        }
        #endregion


        #region 兑换来源
        /// <summary>
        /// Sets the exchange scene used by every later exchange event until another scene-taking
        /// call replaces it.
        /// </summary>
        public void TrackExchangeShow(string sceneName)
        {
            lastExchangeScene = sceneName;
            performTrack(EventIdExchange, StageShow);
        }

        /// <summary>
        /// A single string binds here as the product id, not as a scene. The exchange scene stays
        /// the one set earlier.
        /// </summary>
        public void TrackExchangeClick(string productId)
        {
            lastProductId = productId;
            performTrack(EventIdExchange, StageClick);
        }

        /// <summary>
        /// When productId is null, the event reports lastValue as param03.
        /// </summary>
        public void TrackExchangeClick(string sceneName, string productId = null)
        {
            lastExchangeScene = sceneName;
            lastProductId = productId;
            performTrack(EventIdExchange, StageClick);
        }

        /// <summary>
        /// A two-argument call binds to the (sceneName, productId) overload, because it needs no
        /// default. Only three arguments reach this one, which also stores a value.
        /// </summary>
        public void TrackExchangeClick(string sceneName, string value, string productId = null)
        {
            lastExchangeScene = sceneName;
            lastProductId = productId;
            lastValue = value;
            performTrack(EventIdExchange, StageClick);
        }

        // 金额兑换调用
        public void TrackExchangeSuccess()
        {
            // Reuses the stored exchange scene, product and value. If no product is stored,
            // lastValue is reported as param03.
            performTrack(EventIdExchange, StageSuccess);
        }

        public void TrackExchangeSuccess(string sceneName)
        {
            lastExchangeScene = sceneName;
            performTrack(EventIdExchange, StageSuccess);
        }

        /// <summary>
        /// A two-argument call lands here, so the second string is treated as a product id, not as
        /// a value.
        /// </summary>
        public void TrackExchangeSuccess(string sceneName, string productId)
        {
            lastProductId = productId;
            lastExchangeScene = sceneName;
            performTrack(EventIdExchange, StageSuccess);
        }

        /// <summary>
        /// With productId left null, the event falls back to sending value as param03.
        /// </summary>
        public void TrackExchangeSuccess(string sceneName, string value, string productId = null)
        {
            lastExchangeScene = sceneName;
            lastProductId = productId;
            lastValue = value;
            performTrack(EventIdExchange, StageSuccess);
        }

        /// <summary>
        /// Sends failure with the stored scene and product, or with the stored value when the
        /// product is null.
        /// </summary>
        public void TrackExchangeFailure()
        {
            performTrack(EventIdExchange, StageFailure);
        }

        /// <summary>
        /// Sets only the product before the failure event. The scene stays from the earlier calls.
        /// </summary>
        public void TrackExchangeFailure(string productId)
        {
            lastProductId = productId;
            performTrack(EventIdExchange, StageFailure);
        }
        #endregion

        #region 分享来源
        /// <summary>
        /// Only this method sets the share scene, so every later share click, success or failure is
        /// gated and labelled by it.
        /// </summary>
        public void TrackShareShow(string sceneName)
        {
            lastShareScene = sceneName;
            performTrack(EventIdShare, StageShow);
        }

        /// <summary>
        /// Caller values are appended as param03, param04 and so on, after the scene and stage.
        /// </summary>
        public void TrackShareClick(params object[] values)
        {
            performTrack(EventIdShare, StageClick, values);
        }

        public void TrackShareSuccess(params object[] values)
        {
            performTrack(EventIdShare, StageSuccess, values);
        }

        /// <summary>
        /// Failure carries only the scene and stage, because no values are passed.
        /// </summary>
        public void TrackShareFailure()
        {
            performTrack(EventIdShare, StageFailure);
        }
        #endregion

        /// <summary>
        /// Gates and sends one event. The category must exist in SwitchDataMap, the stored scene
        /// for that category must be a key with a non-null list, and that list must contain the
        /// stage. Any failed check returns without sending or logging.
        /// </summary>
        private void performTrack(string EventId, string stage, params object[] values)
        {
            // 等服务器配置赋值
            if (SwitchDataMap == null)
            {
                // SwitchDataMap is null until the first integration reply, so every Track* call
                // before then is silently dropped.
                return;
            }
            // A category the server omitted leaves the whole category off, for example all pay
            // events when IAPIntegration was null.
            if (!SwitchDataMap.ContainsKey(EventId)) // 大类不在开关集中
            {
                return;
            }
            // d maps each scene name to its allowed stages for this category. Each case checks its
            // own scene field against it.
            var d = SwitchDataMap[EventId];
            switch (EventId)
            {
                // Ad events always send five parameters. The index is sent as decimal text and the
                // source and type by their enum names.
                case EventIdAd:
                    {
                        // The three conditions are checked left to right, so a missing key or null
                        // list returns before IndexOf is reached.
                        if (!d.ContainsKey(lastAdboxScene) || d[lastAdboxScene] == null
                            || d[lastAdboxScene].IndexOf(stage) == -1)
                        {
                            return;
                        }

                        // The array is read in pairs by the tracker: key, value, key, value. The
                        // order must stay paired.
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, EventId, new string[] {
                            Param1, lastAdboxScene,
                            Param2, stage,
                            Param3, lastAdId.ToString(),
                            Param4, lastAdSource.ToString(),
                            Param5, lastAdType.ToString()
                        });
                        break;
                    }
                case EventIdPay:
                    {
                        if (!d.ContainsKey(lastBuyScene) || d[lastBuyScene] == null
                            || d[lastBuyScene].IndexOf(stage) == -1)
                        {
                            return;
                        }

                        // A show event sends only the scene and stage. Product and value are added
                        // only for click, success and failure.
                        if (stage == StageShow)
                        {
                            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, EventId, new string[] {
                                Param1, lastBuyScene,
                                Param2, stage
                            });
                        }
                        else
                        {
                            // A non-null lastValue adds param04. For example,
                            // TrackPayClick("mall", "6", "sku1") sends mall, click, sku1 and 6.
                            if (lastValue != null)
                            {
                                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, EventId, new string[] {
                                    Param1, lastBuyScene,
                                    Param2, stage,
                                    Param3, lastProductId,
                                    Param4, lastValue
                                });
                            }
                            else
                            {
                                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, EventId, new string[] {
                                    Param1, lastBuyScene,
                                    Param2, stage,
                                    Param3, lastProductId
                                });
                            }
                        }
                        break;
                    }
                case EventIdExchange:
                    {
                        if (!d.ContainsKey(lastExchangeScene) || d[lastExchangeScene] == null
                            || d[lastExchangeScene].IndexOf(stage) == -1)
                        {
                            return;
                        }

                        // Exchange shows likewise send only the scene and stage.
                        if (stage == StageShow)
                        {
                            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, EventId, new string[] {
                                Param1, lastExchangeScene,
                                Param2, stage
                            });
                        }
                        else
                        {
                            // param03 is the product when one is stored, otherwise lastValue. With
                            // both null, param03 is sent as null.
                            string productId = lastProductId;
                            if (productId == null)
                            {
                                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, EventId, new string[] {
                                    Param1,lastExchangeScene,
                                    Param2,stage,
                                    Param3, lastValue
                                });
                            }
                            else
                            {
                                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, EventId, new string[] {
                                    Param1,lastExchangeScene,
                                    Param2,stage,
                                    Param3, lastProductId
                                });
                            }
                        }
                        break;
                    }
                case EventIdShare:
                    {
                        if (!d.ContainsKey(lastShareScene) || d[lastShareScene] == null
                            || d[lastShareScene].IndexOf(stage) == -1)
                        {
                            return;
                        }

                        // Starts with scene and stage so that the caller values fill the slots
                        // from param03 on.
                        List<string> paramList = new List<string>
                        {
                            Param1, lastShareScene,
                            Param2, stage
                        };

                        // Keys are built by number: the first value becomes "param03" and the
                        // second "param04". Each value is sent as the text from its ToString.
                        for (int i = 0; i < values.Length; i++)
                        {
                            string key = "param0" + (i + 3);//因为组件原有前面两个参数，后面才是业务线参数
                            string value = values[i].ToString();
                            paramList.Add(key);
                            paramList.Add(value);
                        }
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, EventId, paramList.ToArray());
                        break;
                    }
                // Same gate and payload building as share, but keyed by the GAEventName text
                // stored in lastClickIntegrationScene.
                case EventIdClickIntegration:
                    {
                        if (!d.ContainsKey(lastClickIntegrationScene) || d[lastClickIntegrationScene] == null
                            || d[lastClickIntegrationScene].IndexOf(stage) == -1)
                        {
                            return;
                        }

                        List<string> paramList = new List<string>
                        {
                            Param1, lastClickIntegrationScene,
                            Param2, stage
                        };
                        // For example, values (5, "a") become param03 "5" and param04 "a".
                        for (int i = 0; i < values.Length; i++)
                        {
                            string key = "param0" + (i + 3);//因为组件原有前面两个参数，后面才是业务线参数
                            string value = values[i].ToString();
                            paramList.Add(key);
                            paramList.Add(value);
                        }
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, EventId, paramList.ToArray());
                        break;
                    }
            }
        }

        #region 腾讯分析
        // 默认场景是大厅，发生打开战局界面的情况，设置一次
        private string newBuyScene = "hall";
        /// <summary>
        /// Runs on UI_TABLE_LEAVE_SCENE and puts the pay scene back to "hall", so later charge
        /// events are not tagged with a table view.
        /// </summary>
        public void OnLevelTable()
        {
            SetSceneForPayLog("hall");
        }

        /// <summary>
        /// Also the SCENE_NAME_CHANGE handler, so both direct calls and events sent by
        /// ChangePayScene2CurView end up here. The new scene is logged.
        /// </summary>
        public void SetSceneForPayLog(string sceneName)
        {
            newBuyScene = sceneName;

            QDebug.Log("[sceneName] : " + sceneName);
        }
        
        /// <summary>
        /// Maps view names to the scene strings sent in charge logs. Several views can share one
        /// value, such as the two check-in views both mapping to "huodong_qiandao".
        /// </summary>
        private Dictionary<string, string> Scene2PayType = new Dictionary<string, string>()
        {
            { "UILuckyHuntView", "hall_xingyunjinku"},//幸运锦库界面
            { "UICumulativeRechargeView", "hall_huikuilihe"},//回馈礼盒
            { "ActivityLeiChong", "hall_leichonglingjiang"}, //累充有礼
            { "UIWXJBGift", "hall_wuyouchangwan" }, //无忧畅玩
            { "UIDragonPalaceView", "hall_duchengtanbao" },// 渡城探宝
            { "UIMoreFortuneView", "hall_haoyunlianlian" }, //好运连连
            { "UIStoreDecoration", "hall_zhuangbanshangcheng" }, //装扮商城
            { "UIOnePurchaseView", "hall_yifengou" }, //一分购
            { "UIZhouYiGift", "hall_zixuanlibao" }, //自选礼包
            { "MysteryShop", "hall_shenmishangdian" }, //神秘商店
            { "UIUserBackMain", "hall_huiguihaoli" }, //回归豪礼
            { "UICheckInView", "huodong_qiandao" }, //签到
            { "UIChargeCharacterGiftView", "huodong_chongzhisongjuese" }, // 充值送角色
            { "DualDanNewYearProgress", "huodong_zhouzhouzuanshili" }, // 巫峡探宝
            { "UILuckyIceFishView", "huodong_zhuguangbaochi" }, // 逐光宝池
            { "FestivalZPView", "huodong_fuxingzhuanpan" }, // 福兴转盘
            { "UISIXiangMain", "huodong_sixiangzhuangpan" }, // 斯芳转盘
            { "UIBajieTurnTableView", "huodong_bajiezhuanpan" }, // 八戒转盘
            { "DualDanPeachBattlePass", "huodong_tongxingzhen" }, // 通行证
            { "UIFirstChargeView", "hall_shouchong"}, // 首充
            { "UIActivityPuzzleView311", "huodong_qiandao"}, // 拼图签到
            { "UIDFWMainView", "huodong_dafuweng"}, // 大富翁
            { "SharkChargeViewCommon", "hall_yaoyiyao"}, // 摇一摇
        };
        
        /// <summary>
        /// Stores the product and money so that NewTrackPaySuccess and NewTrackPayFail can report
        /// them when called with empty arguments.
        /// </summary>
        public void NewTrackPayClick(string prodid, string money)
        {
            newMoney = money;
            newProdid = prodid;
            var paramList = new string[]
            {
                "status",  StageClick,
                "prodid",  newProdid,
                "money",  newMoney,
                "scene", newBuyScene
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "chargeLog", paramList);
        }

        /// <summary>
        /// Kept across calls. They only change when a New* pay method receives a non-empty value.
        /// </summary>
        private string newMoney = null;
        private string newProdid = null;

        // 充值成功 失败

        /// <summary>
        /// 充值成功
        /// </summary>
        /// <param name="prodid">非直充为真值 直充丢用户选择的价格传进来</param>
        /// <param name="money">传进来的直充即为价格类型，非直充为面值价格</param>
        /// <param name="status"></param>
        /// <param name="isfirst"></param>
        public void NewTrackPaySuccess(string prodid = "", string money = "", string status = "success", int isfirst = 0)
        {
            // Empty or null arguments keep the stored values. For example, NewTrackPayClick("p1",
            // "6") followed by NewTrackPaySuccess() reports p1 and 6.
            if (!string.IsNullOrEmpty(money))
            {
                newMoney = money;
            }
            if (!string.IsNullOrEmpty(prodid))
            {
                newProdid = prodid;
            }
            // isfirst is sent as card1 text, for example "0" by default. The status comes from the
            // caller, with default "success".
            var paramList = new string[]
            {
                "status",  status,
                "prodid",  newProdid,
                "money",  newMoney,
                "scene", newBuyScene ,
                "card1", isfirst.ToString()
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "chargeLog", paramList);
        }

        /// <summary>
        /// Uses the same keep-if-empty rule as success, then sends the failure status with the
        /// current pay scene.
        /// </summary>
        public void NewTrackPayFail(string prodid = "", string money = "")
        {
            if (!string.IsNullOrEmpty(money))
            {
                newMoney = money;
            }
            if (!string.IsNullOrEmpty(prodid))
            {
                newProdid = prodid;
            }
            var paramList = new string[]
            {
                "status",  StageFailure,
                "prodid",  newProdid,
                "money",  newMoney,
                "scene", newBuyScene
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "chargeLog", paramList);
        }

        /// <summary>
        /// Base pairs are name, productId, price and the current pay scene. Extra parameters are
        /// appended only when their count is even, so a three-item list adds nothing.
        /// </summary>
        public void GAGiftShow(string name, string productId, string price, List<string> otherParams = null)
        {
            List<string> paramList = new List<string>
            {
                "name", name,
                "productId", productId,
                "price", price,
                "scene", newBuyScene,
            };
            // The even-count check keeps the array in key/value pairs. An odd list is dropped
            // whole, not trimmed.
            if (otherParams != null && otherParams.Count % 2 == 0)
            {
                paramList.AddRange(otherParams);
            }
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "giftShow", paramList.ToArray());
        }

        /// <summary>
        /// Same payload rules as GAGiftShow, sent under the "giftChargeClick" event.
        /// </summary>
        public void GAGiftChargeClick(string name, string productId, string price, List<string> otherParams = null)
        {
            List<string> paramList = new List<string>
            {
                "name", name,
                "productId", productId,
                "price", price,
                "scene", newBuyScene,
            };
            if (otherParams != null && otherParams.Count % 2 == 0)
            {
                paramList.AddRange(otherParams);
            }
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "giftChargeClick", paramList.ToArray());
        }

        /// <summary>
        /// Same payload rules again, sent under the "giftChargeSuccess" event.
        /// </summary>
        public void GAGiftChargeSuccess(string name, string productId, string price, List<string> otherParams = null)
        {
            List<string> paramList = new List<string>
            {
                "name", name,
                "productId", productId,
                "price", price,
                "scene", newBuyScene,
            };
            if (otherParams != null && otherParams.Count % 2 == 0)
            {
                paramList.AddRange(otherParams);
            }
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "giftChargeSuccess", paramList.ToArray());
        }

        // 绑定手机
        public void GABindPhoneShow(string winName)
        {
            // Sends only the window name, under "bindPhoneShow".
            var paramList = new string[]
            {
                "winName", winName
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "bindPhoneShow", paramList);
        }

        public void GABindPhoneClick(string winName, string btnName)
        {
            var paramList = new string[]
            {
                "winName", winName,
                "btnName", btnName
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "bindPhoneClick", paramList);
        }
        // type   0-成功首次绑定,1-成功换绑,2-成功修改密码,3-成功重置密码,4-失败提示
        public void GABindPhoneSubmit(int type, string phone, string msg = "")
        {
            // type is sent as its decimal text under "state", together with the message. Neither
            // is changed before sending.
            var paramList = new string[] {
                "state",  type.ToString(),
                "msg",    msg
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "bindPhoneSubmit", paramList);
        }

        /// <summary>
        /// Only the state is sent.
        /// </summary>
        public void GABindPhoneLogin(string state, string phone)
        {
            var paramList = new string[]
            {
                "state", state,
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "bindPhoneLogin", paramList);
        }


        /// <summary>
        /// leftCount is turned into decimal text, and the three values go out in a fixed key order.
        /// </summary>
        public void GAShakeChargeBtnClick(string btnName, string scene, int leftCount)
        {
            var paramList = new string[]
            {
                "btnName", btnName,
                "scene", scene,
                "leftCount", leftCount.ToString()
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "shakeChargeBtnClick".ToString(), paramList);
        }
        public void GAShakeChargeWindowShow(string windowName, string scene, int leftCount, string discount, string price)
        {
            var paramList = new string[]
            {
                "windowName", windowName,
                "scene", scene,
                "leftCount", leftCount.ToString(),
                "card1", discount,
                "card2", price
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "shakeChargeWindowShow", paramList);
        }

        /// <param name="discount">折扣</param>
        /// <param name="price">省钱( 非折后价格,=全价-折后价格)</param>
        public void GAShakeCharge(string scene, string discount, string price)
        {
            // discount and price are sent as card1 and card2 exactly as given, with no parsing.
            var paramList = new string[]
            {
                "scene", scene,
                "card1", discount,
                "card2", price
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "shakeCharge", paramList);
        }

        /// <summary>
        /// btnName goes to card1 and tab to card2. GAUserBackBtn3Click below builds the same
        /// payload under a different event id.
        /// </summary>
        public void GAUserBackBtnClick(string btnName, string tab)
        {
            var paramList = new string[]
            {
                "card1", btnName,
                "card2", tab
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "back2_btn".ToString(), paramList);
        }
        public void GAUserBackBtn3Click(string btnName, string tab)
        {
            var paramList = new string[]
            {

                "card1", btnName,
                "card2", tab
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "back3_btn".ToString(), paramList);
        }
        /// <summary>
        /// The two count strings are sent unchanged as param02 and param03.
        /// </summary>
        public void GABlessingBagBtnClick(string btnName, string leftBuyCount, string LeftExtractCount)
        {
            var paramList = new string[]
            {
                "param01", btnName,
                "param02", leftBuyCount.ToString(),
                "param03", LeftExtractCount.ToString()
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "blessingBagBtnClick".ToString(), paramList);
        }
        /// <summary>
        /// The integer counts are sent as decimal text in param01 and param02.
        /// </summary>
        public void GABlessingBagWindowShow(int leftBuyCount, int LeftExtractCount)
        {
            var paramList = new string[]
            {
                "param01", leftBuyCount.ToString(),
                "param02", LeftExtractCount.ToString()
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "blessingBagWindowShow".ToString(), paramList);
        }
        


        // 新灿局相关的统计
        /// <summary>
        /// 新灿局窗口展示
        /// </summary>
        /// <param name="windowName">灿局窗口名</param>
        /// <param name="showReason">进入灿局时的原因(fish，newtable，table_help，level_help，game_help，center，enter_game等)，needshow为false时固定为空串""</param>
        public void GANewCanjuWindowShow(string windowName, string showReason = "")
        {
            // Reads the level state at call time from the canju manager. Param4 is "1" when the
            // selected level is below the current level id, for example 3 against 5, and "0"
            // otherwise.
            var levelId = MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel;
            var paramList = new string[]
            {
                "windowName", windowName,
                "param_0", MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId.ToString(),
                Param1, MonoSingleton<DDZCanjuMgr>.Instance.HeartCount.ToString(),
                Param2, levelId.ToString(),
                Param3,DDZCanjuTableTools.PlayCount.ToString(),
                Param4, MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel < MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId? "1":"0",
                Param5, showReason,
                "param07", "new"
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "newCanjuWindowShow", paramList);
        }
        /// <summary>
        /// 新灿局按钮点击
        /// </summary>
        /// <param name="windowName">灿局窗口名</param>
        /// <param name="btnName">点击按钮名</param>
        /// <param name="showReason">进入灿局时的原因(fish，newtable，table_help，level_help，game_help，center，enter_game等)，needshow为false时固定为空串""</param>
        public void GANewCanjuBtnClick(string windowName, string btnName, string showReason = "")
        {
            // Same payload as the window show plus btnName. It is recomputed from the manager on
            // each call, so it reflects the state at the moment of the click.
            var levelId = MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel;
            var paramList = new string[]
            {
                "windowName", windowName,
                "param_0", MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId.ToString(),
                Param1, MonoSingleton<DDZCanjuMgr>.Instance.HeartCount.ToString(),
                Param2, levelId.ToString(),
                Param3,DDZCanjuTableTools.PlayCount.ToString(),
                 Param4, MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel < MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId ? "1" : "0",
                Param5, showReason,
                 "btnName", btnName,
                 "param07", "new"
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "newCanjuBtnClick", paramList);
        }

        /// <summary>
        /// 灿局界面的关卡事件(进入、放弃、成功、失败)
        /// </summary>
        /// <param name="eventId">同打点的eventId</param>
        public void GANewCanjuLevelAction(string eventId)
        {
            // eventId becomes the event name itself. param_0 carries the selected level, and
            // Param3 the reward log text from the manager.
            var levelId = MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel;
            var paramList = new string[]
            {
                "param_0", MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel.ToString(),
                Param1,DDZCanjuTableTools.PlayCount.ToString(),
                Param2, MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel < MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId? "1":"0",
                Param3, MonoSingleton<DDZCanjuMgr>.Instance.GetRewardLogForGa(),
                "param07", "new"
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, eventId, paramList);
        }

        /// <summary>
        /// 灿局界面的心
        /// </summary>
        /// <param name="isGet"></param>
        /// <param name="style"></param>
        /// <param name="count"></param>
        /// <param name="lastCount">变更前心数</param>
        /// <param name="nowCount">变更后的心数</param>
        public void GANewCanjuHeartCountChange(bool isGet, string style, long count, long lastCount, long nowCount)
        {
            // isGet picks "get" or "lose" for param_0. The counts are sent as decimal text, so a
            // change from 5 to 3 sends 2, 5 and 3 as given.
            var levelId = MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel;
            var paramList = new string[]
            {
                "param_0",isGet?"get":"lose",
                Param1,style,
                Param2,count.ToString(),
                Param3,lastCount.ToString(),
                Param4,nowCount.ToString(),
                "param07", "new"
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "newCanjuHeartChange", paramList);
        }

        public void GANewCanjuOutCardList()
        {
            // Reports the selected level, play count, the replay flag (computed as in the other
            // canju events) and the manager's out-card list text.
            var levelId = MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel;
            var paramList = new string[]
            {
                "param_0",levelId.ToString(),
                Param1,DDZCanjuTableTools.PlayCount.ToString(),
                 Param2, MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel < MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId ? "1" : "0",
                 Param3, MonoSingleton<DDZCanjuMgr>.Instance.GetOutCardListForGa(),
                 "param07", "new"

            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "newCanjuOutCardList", paramList);
        }
        #endregion

        /// <summary>
        /// Before and after product ids and prices go in param01 to param04. The event name depends
        /// on the flags.
        /// </summary>
        public void GAResurgenceGift(ResurgenceGiftData data)
        {
            var upDownInfo = data.upDownInfo;
            var paramList = new string[]
            {
                Param1, upDownInfo.beforeProductId,
                Param2, upDownInfo.beforePrice.ToString(),
                Param3, upDownInfo.currentProductId,
                Param4, upDownInfo.currentPrice.ToString()
            };
            // upFlag is checked first, so when both flags are set only "resurgenceGiftUp" is sent,
            // and with neither set nothing is sent.
            if(data.upFlag)
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "resurgenceGiftUp", paramList);
            else if(data.downFlag)
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "resurgenceGiftDown", paramList);
        }

        /// <summary>
        /// 兑换
        /// </summary>
        public void GAExchange(string productId,string price, string count, string spendId)
        {
            // Both cards depend on roomErJiNoCoin. When it is false, card1 and card2 are empty
            // strings and the selected room id is left out.
            var card1 = roomErJiNoCoin? "hall_second_noCoin" : "";
            var card2 = roomErJiNoCoin ? roomErJiSelectRoomId : "";
            var paramList = new string[]
            {
                Param1, productId,
                Param2, price,
                Param3, count,
                Param4, spendId,
                "scene", newBuyScene,
                "card1", card1,
                "card2", card2
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "exchange", paramList);
        }

        #region UI改版后重新定义GA统计
        /// <summary>
        /// Sends the lobby click type with the config string from LobbyEnterMgr, as param01 and
        /// param04. param02 and param03 are not part of this event.
        /// </summary>
        public void GALobbyClick(LobbyEnterGaData data)
        {
            var paramList = new string[]
            {
                Param1, data.LobbyClickType,
                Param4,MonoSingleton<LobbyEnterMgr>.Instance.GetConfigGa()
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "mainInterfaceClick", paramList);
        }
        /// <summary>
        /// Turns a grid position into a button number. The layout is chosen by whether the lobby
        /// has three entries, and any position not listed leaves the number at 0.
        /// </summary>
        public void GALobbyEnterBtnClick(int idx1, int idx2, string playMode)
        {
            var len = MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterDataLength();
            var result = 0;
            // With three entries the number is idx1 + 1 + 3 * idx2. For example, idx1 2 and idx2 1
            // give 6.
            if (len == 3)
            {
                if (idx1 == 0) {
                    if(idx2 == 0) result = 1;
                    if (idx2 == 1) result = 4;
                }
                if (idx1 == 1)
                {
                    if (idx2 == 0) result = 2;
                    if (idx2 == 1) result = 5;
                }
                if (idx1 == 2)
                {
                    if (idx2 == 0) result = 3;
                    if (idx2 == 1) result = 6;
                }
            }
            else
            {
                // Other entry counts use a fixed table. For example, idx1 2 and idx2 0 give 8, and
                // idx1 3 and idx2 2 give 7.
                if (idx1 == 0)
                {
                    if (idx2 == 0) result = 1;
                    if (idx2 == 1) result = 3;
                }
                if (idx1 == 1)
                {
                    if (idx2 == 0) result = 2;
                    if (idx2 == 1) result = 4;
                }
                if (idx1 == 2)
                {
                    if (idx2 == 0) result = 8;
                    if (idx2 == 1) result = 9;
                }
                if (idx1 == 3)
                {
                    if (idx2 == 0) result = 5;
                    if (idx2 == 1) result = 6;
                    if (idx2 == 2) result = 7;
                }
            }
            // card1 is fixed to "game_btn", card2 is the computed number and card3 the play mode.
            var paramList = new string[]
            {
                "card1", "game_btn",
                "card2", result.ToString(),
                "card3" ,playMode
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "hall_btn", paramList);
        }

        /// <summary>
        /// A null ModeClickType is sent as an empty string. MixClickType is passed as it is.
        /// </summary>
        public void GAModeClick(LobbyEnterGaData data)
        {
            var paramList = new string[]
            {
                Param1, data.LobbyClickType,
                Param2, data.ModeClickType == null ? "" : data.ModeClickType,
                Param3, data.MixClickType,
                Param4, MonoSingleton<LobbyEnterMgr>.Instance.GetConfigGa()
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "secondInterfaceClick", paramList);
        }

        /// <summary>
        /// Both strings are passed through unchanged under "shutDownAction".
        /// </summary>
        public void GAShutDownAction(string actionDes,string info)
        {
            var paramList = new string[]
            {
                "param_0", actionDes,
                Param1, info
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "shutDownAction", paramList);
        }
        #endregion

        #region 嘉年华活动GA
        // 打开活动事件统计
        public void GACarnivalShow(string scene)
        {
            // Only the scene is sent, as param01.
            var paramList = new string[]
            {
                Param1, scene
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "carnivalShow", paramList);
        }
        // 点击电子请帖事件统计
        public void GACarnivalEnter(string scene)
        {
            var paramList = new string[]
            {
                Param1, scene
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "carnivalEnter", paramList);
        }
        // 活动tab点击事件
        public void GACarnivalTabClick(string name)
        {
            // param01 of the carnival events is read from CarnivalMgr.GaEnterType at call time, so
            // it follows whatever entry type the manager holds then.
            var paramList = new string[]
            {
                Param1, MonoSingleton<CarnivalMgr>.Instance.GaEnterType,
                Param2, name
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "carnivalTabClick", paramList);
        }
        // 活动规则按钮点击
        public void GACarnivalRuleClick(string name)
        {
            var paramList = new string[]
            {
                Param1, MonoSingleton<CarnivalMgr>.Instance.GaEnterType,
                Param2, name
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "carnivalRuleClick", paramList);
        }
        // 点击超值购
        public void GACarnivalSupremeBuyClick()
        {
            var paramList = new string[]
            {
                Param1, MonoSingleton<CarnivalMgr>.Instance.GaEnterType
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "carnivalSupremeBuyClick", paramList);
        }
        // 超值购成功
        public void GACarnivalSupremeBuySuccess()
        {
            var paramList = new string[]
            {
                Param1, MonoSingleton<CarnivalMgr>.Instance.GaEnterType
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "carnivalSupremeBuySuccess", paramList);
        }
        // 点击常规签到任务按钮
        public void GACarnivalSignClick(string index,int type)
        {
            // index is already a string, and type is sent as decimal text in param03.
            var paramList = new string[]
            {
                Param1, MonoSingleton<CarnivalMgr>.Instance.GaEnterType,
                Param2, index.ToString(),
                Param3, type.ToString()
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "carnivalSignNormalClick", paramList);
        }
        // 嘉年华礼包事件统计
        public void GACarnivalGiftClick(string id,string price)
        {
            var paramList = new string[]
            {
                Param1, MonoSingleton<CarnivalMgr>.Instance.GaEnterType,
                Param2, id,
                Param3, price
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "carnivalgiftClick", paramList);
        }
        // 嘉年华礼包购买
        public void GACarnivalGiftSuccess(string id, string price)
        {
            var paramList = new string[]
            {
                Param1, MonoSingleton<CarnivalMgr>.Instance.GaEnterType,
                Param2, id,
                Param3, price
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "carnivalGiftSuccess", paramList);
        }
        // 去完成任务点击
        public void GACarnivalChanllengeClick(string id)
        {
            var paramList = new string[]
            {
                Param1, MonoSingleton<CarnivalMgr>.Instance.GaEnterType,
                Param2, id
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "carnivalChanllengeClick", paramList);
        }
        #endregion

        #region vip特权GA
        // 按钮统计
        public void GAVipClick(string btnName)
        {
            // The button name goes out as param01 under "vipClickEvent".
            var paramList = new string[]
            {
                Param1, btnName
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "vipClickEvent", paramList);
        }

        // "card1": 特权ID
        // "card2": 奖励领取数量
        public void GAVipRewardClaim(string id,string count)
        {
            // The privilege id is sent as param01 and the count as param02.
            var paramList = new string[]
            {
                Param1, id,
                Param2, count
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "vipRewardReceive", paramList);
        }
        #endregion

        #region 免费拿统计

        public void GACareFree(string eventId,string card1, string card2)
        {
            // The caller chooses the event id, so several events can share this two-card payload.
            var paramList = new string[]
            {
                "card1", card1,
                "card2", card2
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, eventId, paramList);
        }
        #endregion

        /// <summary>
        /// 无限金币礼包相关gm
        /// </summary>
        /// <param name="card1">场景类型</param>
        /// <param name="card2">当前状态</param>
        /// <param name="card3">点击按钮</param>
        /// <param name="card4">账户领取剩余次数</param>
        /// <param name="card5">免广告到期天数</param>
        public void GAInfiniteCoinGiftPop(string card1, string card2 , string card3="", string card4 = "", string card5 = "")
        {
            // Unused cards default to empty strings, so the payload always holds all five keys.
            var paramList = new string[]
            {
                "card1", card1,
                "card2", card2,
                "card3", card3,
                "card4", card4,
                "card5", card5
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "infiniteCoinEvent", paramList);
        }

        /// <summary>
        /// The three cards are sent as given under "GoldenPigBtn". GAGoldPigPopByWin uses
        /// "GoldenPigBtnWin" instead.
        /// </summary>
        public void GAGoldPigBtnClick(string card1,string card2, string card3)
        {
            var paramList = new string[]
            {
                "card1", card1,
                "card2", card2,
                "card3", card3
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "GoldenPigBtn", paramList);
        }

        public void GAGoldPigPopByWin(string card1, string card2, string card3)
        {
            var paramList = new string[]
            {
                "card1", card1,
                "card2", card2,
                "card3", card3
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "GoldenPigBtnWin", paramList);
        }


        /// <summary>
        /// Both cards go out unchanged under "noCoins".
        /// </summary>
        public void GANoCoin(string card1, string card2 )
        {
            var paramList = new string[]
            {
                "card1", card1,
                "card2", card2,
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "noCoins", paramList);
        }

        // 统计每日金币礼相关
        public void GADailyStarCoin(string _scene) {
            // Room ids above 10000 are divided by 10000 before sending. For example, an integer id
            // of 30012 is sent as "3", and ids of 10000 or less are sent as they are.
            var id = MonoSingleton<RoomMgr>.Instance.curRoomId;
            if (id > 10000) id /= 10000;
            var paramList = new string[] {
                "scene",_scene,
                "card1",id.ToString()
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "dailystarClick", paramList);
        }

        #region 金猪GA统计
        /// <summary>
        /// Only view names found in Scene2PayType raise SCENE_NAME_CHANGE, with the mapped value.
        /// SetSceneForPayLog then stores it as the pay scene.
        /// </summary>
        public void ChangePayScene2CurView(string sceneName = "")
        {
            if (Scene2PayType.ContainsKey(sceneName))
            {
                Scene2PayType.TryGetValue(sceneName, out string curView);
                EventCenter.Instance.SendEvent<string>(UIEventType.SCENE_NAME_CHANGE, curView);
            }
        }

        /// <summary>
        /// Resets the pay scene to "hall" through the same event, but only for views in the map, so
        /// closing an unmapped view leaves the scene as it was.
        /// </summary>
        public void ChangePayScene2Hall(string sceneName = "")
        {
            if (Scene2PayType.ContainsKey(sceneName))
            {
                EventCenter.Instance.SendEvent<string>(UIEventType.SCENE_NAME_CHANGE, "hall");
            }
        }

        #endregion

        #region 年兽统一流程
        /// <summary>
        /// All three methods here send "ns_btn" and are told apart by card1: "daily_gift" or
        /// "task".
        /// </summary>
        public void GAYearMonsterDailyGiftClick()
        {
            var paramList = new string[]
            {
                "card1","daily_gift",
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "ns_btn", paramList);
        }

        public void GAYearMonsterTaskClick()
        {
            var paramList = new string[]
            {
                "card1","task",
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "ns_btn", paramList);
        }
        /// <summary>
        /// Adds the task, subtask and percent strings as card2 to card4 after the fixed card1
        /// "task".
        /// </summary>
        public void GAYearMonsterTaskCellInfo(string taskId, string subTaskId, string percent)
        {
            var paramList = new string[]
            {
                "card1","task",
                "card2", taskId,
                "card3", subTaskId,
                "card4", percent,

            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "ns_btn", paramList);
        }

        #endregion
    }
}
