using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using QFramework;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;
using EvmeTia;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

namespace DDZ.UI
{
    /// <summary>
    /// Derives from QFramework's MonoSingleton, so the room state below lives on one component
    /// instance that is reached through its Instance property.
    /// </summary>
    public class RoomMgr : MonoSingleton<RoomMgr>
    {
        //显示的牌桌目录
        public Sessions session1; //经典
        /// <summary>
        /// Like session1 above, every session field except sessionMatch is set by GetSessions from
        /// HallInfo.Instance.sessionsDictionary. TryGetValue writes null when a key is missing, so
        /// after a refresh a field is null for any play mode the server did not send.
        /// GetSessionFromStr then returns null for that key.
        /// </summary>
        public Sessions session2; //癞子
        public Sessions session3; //欢乐
        public Sessions session4; //不洗牌
        public Sessions session5; //天地癞子
        public Sessions session6; //四人
        public Sessions session7; //跑得快
        public Sessions session8; //疯狂炸弹
        public Sessions session9; //二人斗地主
        public Sessions session10; //血流八宝牌
        public Sessions session11; //炸弹大乱斗
        public Sessions session12; //炸弹冲冲冲
        public Sessions session13; //残局比赛
        public Sessions sessionGanDengYan; //干瞪眼
        public Sessions sessionGanDengYan_XL; //炸红眼
        public Sessions sessionGoLaizi; //癞子炸弹冲冲冲
        public Sessions sessionGuanEgg; //掼蛋
        public Sessions sessionSuperGuanEgg; //超掼蛋
        /// <summary>
        /// Nothing in this class assigns sessionMatch. It is public, and GetSessionsFromRoomId
        /// scans its rooms as a fallback when a room id is not in RoomToSessionStr.
        /// </summary>
        public Sessions sessionMatch; //循环赛
        public Sessions sessionBabaoDuobao; //血流八宝牌
        public Sessions sessionBabaoMirror; //血流八宝牌
        public Sessions sessionBabaoZhuLu; //血流八宝牌逐鹿
        public Sessions sessionShuangDiZhu; //双地主
        public Sessions sessionWuWangZha; //五王炸
        public Sessions sessionQiwangwuersan; //贴贴贴
        public Sessions sessionHundredFlower; //百花七星
        public Sessions sessionFriendlyMatch_GanDengYan_XL; //友谊赛炸红眼
        public Sessions sessionFriendlyMatch_BombGoGoGo; //炸弹冲冲冲 - 友谊赛
        public Sessions sessionFansMatch_BombGoGoGo310; //炸弹冲冲冲 - 积分赛 310铜豆比赛
        public Sessions sessionGoFast; //飙得快
        public Sessions sessionGoFastChip; //飙得快金币模式
        public Sessions sessionDarkCard; //暗牌斗地主
        public Sessions sessionLongWangDou; //龙王斗
        public Sessions sessionBxpGuanDan;//血流八宝掼蛋

        public string[] playModeName = {
                "不洗牌",                                                       
            "经典",
            "欢乐",
            "癞子",
            "天地癞子",                                                          
            "四人",
            "跑得快",
            "疯狂炸弹",
            "二人",
            "福禄八宝牌",
            "炸弹大乱斗",
            "炸弹冲冲冲",
            "掼蛋",
            "",
            "癞子炸弹冲冲冲",                                            
            "超掼蛋",
            "",
            "",
            "七王贴贴贴",
            "",
            "逐鹿七星",
            "百花七星",
            "暗牌斗地主",
            "龙王斗"
        };

        /// <summary>
        /// Maps a room id to the play-mode key of the session that lists it, and is filled by
        /// GetSessions. This class only adds entries and never overwrites or removes them. When two
        /// sessions list the same id, the key processed first in GetSessions wins, and an id
        /// dropped by a later refresh keeps its old key. GetSessionsFromRoomId looks ids up here
        /// after reducing them with ToBigRoomId.
        /// </summary>
        public Dictionary<int, string> RoomToSessionStr = new Dictionary<int, string>();

        private string[] playModes = {"bomb","123", "happy", "quick_laizi","tiandi_laizi","pdk",
            "fkzd", "erdou", "normal4","xueliubabao", "BigBang", "combo_bomb", "guandan",
            "gandengyan", "combo_bomb_laizi", "super_guandan", "bomb_shuangdizhu", "combo_bomb_joker",
            "qiwangwuersan", "zhahongyan", "xueliubabao_zhulu", "xueliubabao_baihua", "bdk", "chip_bdk", "dark_cards", "dragon_king",
            "bxp_guandan", "friendly_match_zhahongyan", "friendly_match_combo_bomb"
        };

        /// <summary>
        /// Data for the special-room guide window. OpenGameGuide fills its image list, tab number
        /// and name, and CheckShowExplain builds its PlayerPrefs key from its Id.
        /// </summary>
        public SpecialRoomData spcData = new SpecialRoomData();
        /// <summary>
        /// Prefix of the PlayerPrefs key. Adding spcData.Id gives each special room its own
        /// show-once flag.
        /// </summary>
        public string specialKey = "is_show_special_room";

        //房间id以及对应的筹码等级
        public Dictionary<string, List<RoomChipShowCfgItem>> RoomToChipConfig = new Dictionary<string, List<RoomChipShowCfgItem>>();

        //是否保持高级场选中状态
        public bool keepHighLevel;

        //进入牌桌之后传过来的roomid
        public int curRoomId;

        //进入牌桌之后传过来的混倍id
        public string curMixId;
        /// <summary>
        /// Room entry for curRoomId and curMixId. SetCurRoomInfo resolves it through
        /// GetCurRoomInfo, and SendQuickStartFunc resolves it again. It is null when the id is in
        /// no loaded session. The qiwangwuersan branch of the room reply writes
        /// maxLoseEqualWinnerChip into it, so that branch needs the room to resolve.
        /// </summary>
        public RoomInfo curRoomInfo;

        /// <summary>
        /// Entry ticket kind for the room being entered. The room reply copies it from the server,
        /// SendQuickStartFunc copies it from curRoomInfo, and it is passed as kaType to the entry
        /// animation window.
        /// </summary>
        public string entryTicketType = "";

        //查询的房间数
        public int curQueryRoomId;

        /// <summary>
        /// Session whose rooms the room list works with. SetCurRoomInfo,
        /// IniteSelectedSessionByPlayMode, UpdateSelectedSession, SelectedRoomNew and the room
        /// reply all replace it. The room reply and SelectedRoomNew read its playMode before
        /// replacing it, so it must already be set when they run.
        /// </summary>
        public Sessions selectedSession { get; set; }
        /// <summary>
        /// Parameters of the last SendReqCheckPOSAni call. SendQuickStartFunc keeps them so it can
        /// rebuild the quick_start request if handling the server's reply throws.
        /// </summary>
        public QuickStartVo quickStartparams;
        /// <summary>
        /// Seconds between opening the entry ticket animation window and sending the delayed
        /// quick_start. With the default of 2.2, the request goes out 2.2 seconds after the window
        /// is asked to open.
        /// </summary>
        public float clearTime = 2.2f;

        /// <summary>
        /// Registers the "dizhu" handler as soon as the component wakes, so replies to the requests
        /// sent from this class reach DiZhuMsgRspHandler.
        /// </summary>
        protected void Awake()
        {
            Init();
        }

        private void Init()
        {
            RegisterMsg();
        }

        /// <summary>
        /// A plain public method, not a Unity lifecycle callback. The handler stays registered
        /// until something calls it.
        /// </summary>
        public void Destroy()
        {
            UnRegisterMsg();
            
        }

        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", DiZhuMsgRspHandler);
        }

        private void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", DiZhuMsgRspHandler);
        }

        /// <summary>
        /// Dispatches every "dizhu" reply by ActionName, and actions with no case are ignored. Each
        /// case casts registerObj to the package type of its action. get_room_baseConf, table_tips
        /// and entry_ticket_animation dereference that cast directly, so they rely on the service
        /// pairing the action with that package type. choose_room and chip_show use ?. and skip a
        /// missing result.
        /// </summary>
        private void DiZhuMsgRspHandler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                // Reply to SendReqGetRoomConf, sent directly or through SelectedRoomNew. It
                // carries the room's ids, fees and limits, plus a status that decides whether the
                // player is taken to a table or shown a popup.
                case "get_room_baseConf":
                    GetRoomBaseConfVo roomBaseConfVo = (netpackage.registerObj as GetRoomBaseConfPackage).result;
                    // Stored on both branches, before status is looked at.
                    curQueryRoomId = roomBaseConfVo.queryRoomId;
                    // Status 0 is the branch that opens no table. It closes the loading view, then
                    // tries popups in a fixed order: the QuickStartLogicCtrl recommendation, the
                    // DDZArenaExchange window when tickets are offered, PopWindMgr's
                    // CheckAndToPopPochanAndJinbiBuzu, and last the server's errorInfo text. The
                    // first one that applies ends handling.
                    if (roomBaseConfVo.status == 0)
                    {
                        MonoSingleton<UILoadingView>.Instance.CloseLoading();
                        var newRoomId = roomBaseConfVo.roomId;
                        var newMixId = roomBaseConfVo.mixId;
                        // The room is recorded on this branch too. curRoomInfo and selectedSession
                        // already point at it when the recommendation, exchange or popup code
                        // runs.
                        SetCurRoomInfo(newRoomId, newMixId);
                        if (QuickStartLogicCtrl.Instance.CheckAndToPopRecommend(roomBaseConfVo))
                            break;                                
                            
                        // A non-empty ticket list opens the exchange window with the tickets and
                        // the whole reply. The return here has the same effect as break, since
                        // nothing follows the switch.
                        if (roomBaseConfVo.enterRoomTickets != null && roomBaseConfVo.enterRoomTickets.Count > 0)
                        {
                            var data = new ArenaExchangeViewData
                            {
                                enterRoomTickets = roomBaseConfVo.enterRoomTickets,
                                roomBaseConfVo = roomBaseConfVo,
                                quickStartResReadVo = null,
                            };
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZArenaExchange>(null, data);

                            return;
                        }

                        // A result of 1 means that popup manager handled the case, so the error
                        // tips are not shown on top of it.
                        if (MonoSingleton<PopWindMgr>.Instance.CheckAndToPopPochanAndJinbiBuzu(roomBaseConfVo) == 1)
                            break;

                        // Reached only when none of the popups applied. errorInfo is shown as the
                        // server sent it.
                        GameCommon.ShowTips(roomBaseConfVo.errorInfo);
                    }
                    else
                    {
                        // Any other status enters a table. fakeTableInfo on HallInfo's room list
                        // is filled before any window opens, so it already holds this room's
                        // products, name, fees, win limit, room id, mix id and multiplier when a
                        // window is created.
                        HallInfo.Instance.roomList.fakeTableInfo.productList = roomBaseConfVo.productList;
                        HallInfo.Instance.roomList.fakeTableInfo.roomName = roomBaseConfVo.roomName;
                        HallInfo.Instance.roomList.fakeTableInfo.roomFee = roomBaseConfVo.roomFee;
                        HallInfo.Instance.roomList.fakeTableInfo.bigWinFee = roomBaseConfVo.bigWinFee;
                        // roomMode defaults to the second hall's play mode. At this point
                        // selectedSession is still the session chosen before this reply, because
                        // SetCurRoomInfo below replaces it. A normal4 selection overrides roomMode
                        // with "normal4". A null selectedSession here throws.
                        HallInfo.Instance.roomList.fakeTableInfo.roomMode = HallInfo.Instance.quickStart.secondHallPlayMode;
                        if (selectedSession.playMode == "normal4")
                        {
                            HallInfo.Instance.roomList.fakeTableInfo.roomMode = selectedSession.playMode;
                        }

                        HallInfo.Instance.roomList.fakeTableInfo.winCoinLimit = roomBaseConfVo.winCoinLimit;
                        HallInfo.Instance.roomList.fakeTableInfo.selectedRoomId = roomBaseConfVo.roomId;
                        HallInfo.Instance.roomList.fakeTableInfo.selectedRoomMixId = roomBaseConfVo.mixId;
                        HallInfo.Instance.roomList.fakeTableInfo.selectedRoomScore = roomBaseConfVo.roomMutil;
                        int roomId = roomBaseConfVo.roomId;
                        var mixId = roomBaseConfVo.mixId;
                        // Updates curRoomId, curMixId, curRoomInfo and selectedSession, and sends
                        // the SAChange event. This happens before a table window is chosen, so the
                        // checks below and the window see the new room.
                        SetCurRoomInfo(roomId, mixId);
                        
                        entryTicketType = roomBaseConfVo.entryTicketType;
                        
                        // The room becomes the last quick-start target only when
                        // CheckJoinQuickStart allows quick start for it and IsFansMatchRoom says
                        // it is not a score table. IsFansMatchRoom also returns true for a room it
                        // cannot resolve, which keeps such rooms out.
                        if (CheckJoinQuickStart(roomId) && !IsFansMatchRoom(roomId)) 
                        {
                            QuickStartLogicCtrl.Instance.UpdateLastQuickStartData(roomId, mixId);
                        }

                        // The first predicate that matches picks the table window. The PDK, DLJD,
                        // JD and WWZ branches return at once, so for them selectedSession is not
                        // reassigned and the tab views and charge rebate window are left as they
                        // are. Every later branch, and a room that matches none, falls through to
                        // the common steps after the chain.
                        if (MonoSingleton<PaodekuaiManager>.Instance.isPDKRoom(roomId))
                        {
                            // Every branch of this chain sends PlayNoviceBGM, after any flags it
                            // sets for that table.
                            EventCenter.Instance.SendEvent(EventIDEnum.PlayNoviceBGM);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableRun>();
                            return;
                        }
                        else if (isDLJDRoom(roomId))
                        {
                            GameCommon.ColorDebug("Enter ——————————> >>>>> 不洗牌双地主牌桌 <<<<< <—————————— ");
                            EventCenter.Instance.SendEvent(EventIDEnum.PlayNoviceBGM);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableJD_DoubleLandlord>();
                            return;
                        }
                        else if (isJDRoom(roomId))
                        {
                            GameCommon.ColorDebug("Enter ——————————> >>>>> 经典新牌桌 <<<<< <—————————— ");
                            // Sets the laizi flag before UITableJD opens. isGoLaiziPlayMode is
                            // true for a room in the combo_bomb_laizi session or a room whose
                            // subPlayMode is combo_bomb_laizi. isJDRoom also accepts that
                            // session's rooms.
                            MonoSingleton<JingdianManager>.Instance.isGoLaiziPlayMode = isGoLaiziPlayMode(roomId);
                            EventCenter.Instance.SendEvent(EventIDEnum.PlayNoviceBGM);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableJD>();
                            return;
                        }
                        else if (isWWZRoom(roomId))
                        {
                            GameCommon.ColorDebug("Enter ——————————> >>>>> 五王炸牌桌 <<<<< <—————————— ");
                            // The same flag on WuWangZhaManager, set before UITableWuWangZha
                            // opens.
                            MonoSingleton<WuWangZhaManager>.Instance.isGoLaiziPlayMode = isGoLaiziPlayMode(roomId);
                            EventCenter.Instance.SendEvent(EventIDEnum.PlayNoviceBGM);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableWuWangZha>();
                            return;
                        }
                        else if (isTDLZRoom(roomId))
                        {
                            GameCommon.ColorDebug("Enter ——————————> >>>>> 天地癞子新牌桌 <<<<< <—————————— ");
                            EventCenter.Instance.SendEvent(EventIDEnum.PlayNoviceBGM);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableTDLZ>();
                        }
                        else if (isERDOURoom(roomId))
                        {
                            GameCommon.ColorDebug("Enter ——————————> >>>>> 二人斗地主新牌桌 <<<<< <—————————— ");
                            EventCenter.Instance.SendEvent(EventIDEnum.PlayNoviceBGM);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableErdou>();
                        }
                        else if (isNormal4Room(roomId))
                        {
                            GameCommon.ColorDebug("Enter ——————————> >>>>> 四人斗地主新牌桌 <<<<< <—————————— ");
                            EventCenter.Instance.SendEvent(EventIDEnum.PlayNoviceBGM);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableNormal4>();
                        }
                        else if (isXueLiuRoom(roomId))
                        {
                            GameCommon.ColorDebug("Enter ——————————> >>>>> 血流八宝牌新牌桌 <<<<< <—————————— ");
                            // Sets XLManager's duobao and lingji flags from the room's subPlayMode
                            // before UITableXL opens. This branch is reached for all five
                            // xueliubabao session keys, baihua included.
                            DealDuoBaoModeFlag(roomId);
                            EventCenter.Instance.SendEvent(EventIDEnum.PlayNoviceBGM);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableXL>();
                        }
                        else if (isBigBangRoom(roomId))
                        {
                            GameCommon.ColorDebug("Enter ——————————> >>>>> 炸弹大乱斗新牌桌 <<<<< <—————————— ");
                            EventCenter.Instance.SendEvent(EventIDEnum.PlayNoviceBGM);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableBigBang>();
                        }
                        else if (isGanDengYanRoom(roomId))
                        {
                            GameCommon.ColorDebug("Enter ——————————> >>>>> 干瞪眼牌桌 <<<<< <—————————— ");
                            EventCenter.Instance.SendEvent(EventIDEnum.PlayNoviceBGM);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableGDY>();
                        }
                        else if (isGanDengYan_XLRoom(roomId))
                        {
                            GameCommon.ColorDebug("Enter ——————————> >>>>> 炸红眼牌桌 <<<<< <—————————— ");
                            EventCenter.Instance.SendEvent(EventIDEnum.PlayNoviceBGM);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableGDY_XL>(); 
                        }
                        else if (isGuanEggRoom(roomId))
                        {
                            EventCenter.Instance.SendEvent(EventIDEnum.PlayNoviceBGM);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableGuanEgg>();
                        }
                        else if (isSuperGuanEggRoom(roomId))
                        {
                            EventCenter.Instance.SendEvent(EventIDEnum.PlayNoviceBGM);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableSuperGuanEgg>();
                        }
                        else if (isQiwangwuersanRoom(roomId))
                        {
                            // curRoomInfo was filled by SetCurRoomInfo above, and this copies the
                            // reply's maxLoseEqualWinnerChip into it. The room must resolve in a
                            // loaded session, or this assignment throws.
                            curRoomInfo.maxLoseEqualWinnerChip = roomBaseConfVo.maxLoseEqualWinnerChip;
                            GameCommon.ColorDebug("Enter ——————————> >>>>> 七王贴贴贴牌桌 <<<<< <—————————— ");
                            EventCenter.Instance.SendEvent(EventIDEnum.PlayNoviceBGM);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableTALVARIO>();
                        }
                        else if (isGoFastRoom(roomId))
                        {
                            GameCommon.ColorDebug("Enter ——————————> >>>>> 飙得快牌桌 <<<<< <—————————— ");
                            EventCenter.Instance.SendEvent(EventIDEnum.PlayNoviceBGM);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableGoFast>();
                        }
                        else if (isGoFastChipRoom(roomId))
                        {
                            GameCommon.ColorDebug("Enter ——————————> >>>>> 飙得快金币模式牌桌 <<<<< <—————————— ");
                            EventCenter.Instance.SendEvent(EventIDEnum.PlayNoviceBGM);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableGoFastChip>();
                        }
                        else if (isDarkCardRoom(roomId))
                        {
                            GameCommon.ColorDebug("Enter ——————————> >>>>> 暗牌斗地主牌桌 <<<<< <—————————— ");
                            EventCenter.Instance.SendEvent(EventIDEnum.PlayNoviceBGM);
                        }
                        else if (isLongWangDouRoom(roomId))
                        {
                            GameCommon.ColorDebug("Enter ——————————> >>>>> 龙王斗地主 <<<<< <—————————— ");
                            EventCenter.Instance.SendEvent(EventIDEnum.PlayNoviceBGM);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableLongWangDou>();
                        }

                        // Common tail for the branches that did not return. The session is looked
                        // up again from the room id, CloseAllWindowTabView asks the tab views to
                        // close, and the charge rebate window is closed.
                        selectedSession = GetSessionsFromRoomId(roomId);
                        EventCenter.Instance.SendEvent(EventIDEnum.CloseAllWindowTabView);
                        //关闭充返界面
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIChargeRebateView>();
                    }

                    break;
                // Only a debug line is written, and only when the reply is OK. A quick_start reply
                // causes nothing else in this handler.
                case "quick_start":
                    var quickStartPackage = netpackage.registerObj as TableQuickStartPackage;
                    if (quickStartPackage.result.isOK)
                    {
                        GameCommon.ColorDebug("todo 老逻辑，一直未触发，触发发现请联系李明");
                    }

                    break;
                case "table_tips":
                    GameCommon.ShowTips((netpackage.registerObj as GetTableTipsPackage).result.tips);
                    break;
                case "entry_ticket_animation":
                    // Second step of SendReqCheckPOSAni. The server echoes the quick-start
                    // parameters and says whether to play the ticket animation, and
                    // SendQuickStartFunc sends the actual quick_start.
                    var checkPOSResVo = (netpackage.registerObj as CheackPOSAniPackage).result;
                    SendQuickStartFunc(checkPOSResVo);
                    break;
                case "choose_room":
                    // Reply to SendReqChooseRoom. The server picks the room, and the client at
                    // once asks to quick start into it with the returned room id, mix id, play
                    // mode and innerTable. The ?. skips the request when there is no result.
                    var chooseRoomData = (netpackage.registerObj as ChooseRoomDataPackage)?.result;
                    if (chooseRoomData != null)
                    {
                        TableMsgSender.Instance.SendMsg_QuickStart(chooseRoomData.roomId, chooseRoomData.mixId,
                            chooseRoomData.playMode, false,
                            chooseRoomData.innerTable, "", "");
                    }

                    break;
                case "chip_show":
                    // Builds RoomToChipConfig, keyed by the room id string, from the first reply
                    // that arrives. While the dictionary has entries, later replies change
                    // nothing.
                    var chipShowData = (netpackage.registerObj as RoomChipShowConfigPackage)?.result;
                    if (chipShowData != null)
                    {
                        if (RoomToChipConfig.Count <= 0)
                        {
                            for (int i = 0; i < chipShowData.chipShowList.Count; i++)
                            {
                                var chipShowCfgItem = new List<RoomChipShowCfgItem>();
                                for (int j = 0; j < chipShowData.chipShowList[i].showChip.Count; j++)
                                {
                                    // Each showChip row needs at least three strings, read as min,
                                    // max and level, and shorter rows are skipped. For a row ["0",
                                    // "5000", "x"] the item gets Min 0, Max 5000 and Level "x". A
                                    // value that does not parse as a long becomes 0, because
                                    // TryParse writes 0 on failure.
                                    if (chipShowData.chipShowList[i].showChip[j].Count >= 3)
                                    {
                                        var cfgItem = new RoomChipShowCfgItem();
                                        long.TryParse(chipShowData.chipShowList[i].showChip[j][0], out cfgItem.Min);
                                        long.TryParse(chipShowData.chipShowList[i].showChip[j][1], out cfgItem.Max);
                                        cfgItem.Level = chipShowData.chipShowList[i].showChip[j][2];
                                        chipShowCfgItem.Add(cfgItem);
                                    }
                                }

                                // Add throws when the key is already present, so room ids must be
                                // unique within one reply. If it throws, the rooms before it stay
                                // stored and the dictionary is non-empty, and that stops later
                                // replies from rebuilding it.
                                RoomToChipConfig.Add(chipShowData.chipShowList[i].roomId, chipShowCfgItem);
                            }
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Refreshes the session fields and RoomToSessionStr from
        /// HallInfo.Instance.sessionsDictionary, one play-mode key after another. For most keys it
        /// also stores the room count in a field of HallInfo's room list. Ids are added only when
        /// absent, so when two sessions list the same id, the order of these blocks decides its
        /// key. Running this again never removes ids. session.rooms is read without a null check,
        /// so every session present needs a rooms list.
        /// </summary>
        public void GetSessions()
        {
            /**config
             * 经典
             * 欢乐
             * 癞子
             * 不洗牌
             * 天地癞子
             * 四人
             * 跑得快
             * 疯狂炸弹
             * 二人斗地主
             * 血流八宝牌
             * 炸弹大乱斗
             * 炸弹冲冲冲
             * 掼蛋
             * 比赛场
             * */
            HallInfo.Instance.sessionsDictionary.TryGetValue("123", out session1);
            // This 1-based loop reads rooms[i - 1] and visits the same rooms as the 0-based loops
            // further down. With three rooms it reads indices 0, 1 and 2.
            if (session1 != null)
            {
                HallInfo.Instance.roomList.jingDianRoomNum = session1.rooms.Count;
                for (int i = 1; i <= session1.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(session1.rooms[i - 1].id))
                    {
                        RoomToSessionStr.Add(session1.rooms[i - 1].id, "123");
                    }
                }
            }

            HallInfo.Instance.sessionsDictionary.TryGetValue("quick_laizi", out session2);
            if (session2 != null)
            {
                HallInfo.Instance.roomList.LaiZiRoomNum = session2.rooms.Count;
                for (int i = 1; i <= session2.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(session2.rooms[i-1].id))
                    {
                        RoomToSessionStr.Add(session2.rooms[i-1].id,"quick_laizi");
                    }
                }
            }

            HallInfo.Instance.sessionsDictionary.TryGetValue("happy", out session3);
            if (session3 != null)
            {
                HallInfo.Instance.roomList.HuanLeRoomNum = session3.rooms.Count;
                for (int i = 1; i <=session3.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(session3.rooms[i-1].id))
                    {
                        RoomToSessionStr.Add(session3.rooms[i-1].id,"happy");
                    }
                }
            }

            HallInfo.Instance.sessionsDictionary.TryGetValue("bomb", out session4);
            if (session4 != null)
            {
                HallInfo.Instance.roomList.BuXiPaiRoomNum = session4.rooms.Count;
                for (int i = 1; i <=session4.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(session4.rooms[i-1].id))
                    {
                        RoomToSessionStr.Add(session4.rooms[i-1].id,"bomb");
                    }
                }
            }

            // tiandi_laizi, normal4 and fkzd get no room count, only the id mapping.
            HallInfo.Instance.sessionsDictionary.TryGetValue("tiandi_laizi", out session5);
            if (session5 != null)
            {
                for (int i = 1; i <= session5.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(session5.rooms[i - 1].id))
                    {
                        RoomToSessionStr.Add(session5.rooms[i - 1].id, "tiandi_laizi");
                    }
                }
            }

            HallInfo.Instance.sessionsDictionary.TryGetValue("normal4", out session6);
            if (session6 != null)
            {
                for (int i = 1; i <= session6.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(session6.rooms[i - 1].id))
                    {
                        RoomToSessionStr.Add(session6.rooms[i - 1].id, "normal4");
                    }
                }
            }

            HallInfo.Instance.sessionsDictionary.TryGetValue("fkzd", out session8);
            if (session8 != null)
            {
                for (int i = 1; i <= session8.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(session8.rooms[i - 1].id))
                    {
                        RoomToSessionStr.Add(session8.rooms[i - 1].id, "fkzd");
                    }
                }
            }

            HallInfo.Instance.sessionsDictionary.TryGetValue("pdk", out session7);
            if (session7 != null)
            {
                HallInfo.Instance.roomList.PDKRoomNum = session7.rooms.Count;
                for (int i = 1; i <=session7.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(session7.rooms[i-1].id))
                    {
                        RoomToSessionStr.Add(session7.rooms[i-1].id,"pdk");
                    }
                }
            }

            HallInfo.Instance.sessionsDictionary.TryGetValue("erdou", out session9);
            if (session9 != null)
            {
                HallInfo.Instance.roomList.ERDOURoomNum = session9.rooms.Count;
                for (int i = 1; i <=session9.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(session9.rooms[i-1].id))
                    {
                        RoomToSessionStr.Add(session9.rooms[i-1].id,"erdou");
                    }
                }
            }

            // The xueliubabao variants are registered under their own keys, so
            // GetSessionsFromRoomId returns the variant's session for their ids.
            HallInfo.Instance.sessionsDictionary.TryGetValue("xueliubabao", out session10);
            if (session10 != null) //list
            {
                HallInfo.Instance.roomList.BaBaoRoomNum = session10.rooms.Count;
                for (int i = 0; i < session10.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(session10.rooms[i].id))
                    {
                        RoomToSessionStr.Add(session10.rooms[i].id,"xueliubabao");
                    }
                }
            }

            // No room count is kept for the duobao and mirror variants.
            HallInfo.Instance.sessionsDictionary.TryGetValue("xueliubabao_duobao", out sessionBabaoDuobao);
            if (sessionBabaoDuobao != null) //list
            {
                for (int i = 0; i < sessionBabaoDuobao.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(sessionBabaoDuobao.rooms[i].id))
                    {
                        RoomToSessionStr.Add(sessionBabaoDuobao.rooms[i].id,"xueliubabao_duobao");
                    }
                }
            }
            HallInfo.Instance.sessionsDictionary.TryGetValue("xueliubabao_mirror", out sessionBabaoMirror);
            if (sessionBabaoMirror != null) //list
            {
                for (int i = 0; i < sessionBabaoMirror.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(sessionBabaoMirror.rooms[i].id))
                    {
                        RoomToSessionStr.Add(sessionBabaoMirror.rooms[i].id,"xueliubabao_mirror");
                    }
                }
            }
            HallInfo.Instance.sessionsDictionary.TryGetValue("xueliubabao_zhulu", out sessionBabaoZhuLu);
            if (sessionBabaoZhuLu != null) //list
            {
                HallInfo.Instance.roomList.ZhuLuRoomNum = sessionBabaoZhuLu.rooms.Count;
                for (int i = 0; i < sessionBabaoZhuLu.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(sessionBabaoZhuLu.rooms[i].id))
                    {
                        RoomToSessionStr.Add(sessionBabaoZhuLu.rooms[i].id,"xueliubabao_zhulu");
                    }
                }
            }

            HallInfo.Instance.sessionsDictionary.TryGetValue("BigBang", out session11);
            if (session11 != null)
            {
                HallInfo.Instance.roomList.BigBangRoomNum = session11.rooms.Count;
                for (int i = 0; i < session11.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(session11.rooms[i].id))
                    {
                        RoomToSessionStr.Add(session11.rooms[i].id,"BigBang");
                    }
                }
            }
            HallInfo.Instance.sessionsDictionary.TryGetValue("combo_bomb", out session12);
            if (session12 != null)
            {
                HallInfo.Instance.roomList.GoGoGoRoomNum = session12.rooms.Count;
                
                for (int i = 0; i < session12.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(session12.rooms[i].id))
                    {
                        RoomToSessionStr.Add(session12.rooms[i].id,"combo_bomb");
                    }
                }
            }

            // end_game_match is registered for id lookup and has a case in GetSessionFromStr. It
            // has no case in IniteSelectedSessionByPlayMode or the list-index methods.
            HallInfo.Instance.sessionsDictionary.TryGetValue("end_game_match", out session13);
            if (session13 != null)
            {
                HallInfo.Instance.roomList.CanJuMatchRoomNum = session13.rooms.Count;
                for (int i = 0; i < session13.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(session13.rooms[i].id))
                    {
                        RoomToSessionStr.Add(session13.rooms[i].id,"end_game_match");
                    }
                }
            }

            HallInfo.Instance.sessionsDictionary.TryGetValue("gandengyan", out sessionGanDengYan);
            if (sessionGanDengYan != null)
            {
                HallInfo.Instance.roomList.GanDengYanRoomNum = sessionGanDengYan.rooms.Count;
                for (int i = 0; i < sessionGanDengYan.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(sessionGanDengYan.rooms[i].id))
                    {
                        RoomToSessionStr.Add(sessionGanDengYan.rooms[i].id,"gandengyan");
                    }
                }
            }
            HallInfo.Instance.sessionsDictionary.TryGetValue("zhahongyan", out sessionGanDengYan_XL);
            if (sessionGanDengYan_XL != null)
            {
                HallInfo.Instance.roomList.GanDengYan_XLRoomNum = sessionGanDengYan_XL.rooms.Count;
                for ( int i = 0; i < sessionGanDengYan_XL.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(sessionGanDengYan_XL.rooms[i].id))
                    {
                        RoomToSessionStr.Add(sessionGanDengYan_XL.rooms[i].id,"zhahongyan");
                    }
                }
            }
            
            HallInfo.Instance.sessionsDictionary.TryGetValue("combo_bomb_laizi", out sessionGoLaizi);
            if (sessionGoLaizi != null)
            {
                HallInfo.Instance.roomList.GoGoGoRoomLaiziNum = sessionGoLaizi.rooms.Count;
                for (int i = 1; i <=sessionGoLaizi.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(sessionGoLaizi.rooms[i-1].id))
                    {
                        RoomToSessionStr.Add(sessionGoLaizi.rooms[i-1].id,"combo_bomb_laizi");
                    }
                }
            }

            HallInfo.Instance.sessionsDictionary.TryGetValue("guandan", out sessionGuanEgg);
            if (sessionGuanEgg != null)
            {
                HallInfo.Instance.roomList.GuanEggRoomNum = sessionGuanEgg.rooms.Count;
                for (int i = 0; i < sessionGuanEgg.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(sessionGuanEgg.rooms[i].id))
                    {
                        RoomToSessionStr.Add(sessionGuanEgg.rooms[i].id,"guandan");
                    }
                }
            }

            HallInfo.Instance.sessionsDictionary.TryGetValue("super_guandan", out sessionSuperGuanEgg);
            if (sessionSuperGuanEgg != null)
            {
                HallInfo.Instance.roomList.SuperGuanEggRoomNum = sessionSuperGuanEgg.rooms.Count;
                for (int i = 0; i < sessionSuperGuanEgg.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(sessionSuperGuanEgg.rooms[i].id))
                    {
                        RoomToSessionStr.Add(sessionSuperGuanEgg.rooms[i].id,"super_guandan");
                    }
                }
            }

            HallInfo.Instance.sessionsDictionary.TryGetValue("bomb_shuangdizhu", out sessionShuangDiZhu);
            if (sessionShuangDiZhu != null)
            {
                HallInfo.Instance.roomList.ShuangDiZhuNum = sessionShuangDiZhu.rooms.Count;
              
                for (int i = 0; i < sessionShuangDiZhu.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(sessionShuangDiZhu.rooms[i].id))
                    {
                        RoomToSessionStr.Add(sessionShuangDiZhu.rooms[i].id,"bomb_shuangdizhu");
                    }
                }
            }

            HallInfo.Instance.sessionsDictionary.TryGetValue("combo_bomb_joker", out sessionWuWangZha);
            if (sessionWuWangZha != null)
            {
                HallInfo.Instance.roomList.WuWangZhaNum = sessionWuWangZha.rooms.Count;
                for (int i = 0; i < sessionWuWangZha.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(sessionWuWangZha.rooms[i].id))
                    {
                        RoomToSessionStr.Add(sessionWuWangZha.rooms[i].id,"combo_bomb_joker");
                    }
                }
            }
            
            HallInfo.Instance.sessionsDictionary.TryGetValue("qiwangwuersan", out sessionQiwangwuersan);
            if (sessionQiwangwuersan != null)
            {
                HallInfo.Instance.roomList.QiwangwuersanRoomNum = sessionQiwangwuersan.rooms.Count;
                for (int i = 0; i < sessionQiwangwuersan.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(sessionQiwangwuersan.rooms[i].id))
                    {
                        RoomToSessionStr.Add(sessionQiwangwuersan.rooms[i].id,"qiwangwuersan");
                    }
                }
            }
            HallInfo.Instance.sessionsDictionary.TryGetValue("bdk", out sessionGoFast);
            if (sessionGoFast != null)
            {
                HallInfo.Instance.roomList.GoFastRoomNum = sessionGoFast.rooms.Count;
                for (int i = 0; i < sessionGoFast.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(sessionGoFast.rooms[i].id))
                    {
                        RoomToSessionStr.Add(sessionGoFast.rooms[i].id,"bdk");
                    }
                }
            }
            HallInfo.Instance.sessionsDictionary.TryGetValue("chip_bdk", out sessionGoFastChip);
            if (sessionGoFastChip != null)
            {
                HallInfo.Instance.roomList.GoFastChipRoomNum = sessionGoFastChip.rooms.Count;
                for (int i = 0; i < sessionGoFastChip.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(sessionGoFastChip.rooms[i].id))
                    {
                        RoomToSessionStr.Add(sessionGoFastChip.rooms[i].id,"chip_bdk");
                    }
                }
            }
            HallInfo.Instance.sessionsDictionary.TryGetValue("xueliubabao_baihua", out sessionHundredFlower);
            if (sessionHundredFlower != null)
            {
                HallInfo.Instance.roomList.HundredFlowerRoomNum = sessionHundredFlower.rooms.Count;
                for (int i = 0; i < sessionHundredFlower.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(sessionHundredFlower.rooms[i].id))
                    {
                        RoomToSessionStr.Add(sessionHundredFlower.rooms[i].id,"xueliubabao_baihua");
                    }
                }
            }
            HallInfo.Instance.sessionsDictionary.TryGetValue("friendly_match_zhahongyan", out sessionFriendlyMatch_GanDengYan_XL);
            if (sessionFriendlyMatch_GanDengYan_XL != null)
            {
                HallInfo.Instance.roomList.GanDengYan_XLRoomNum = sessionFriendlyMatch_GanDengYan_XL.rooms.Count;
                for ( int i = 0; i < sessionFriendlyMatch_GanDengYan_XL.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(sessionFriendlyMatch_GanDengYan_XL.rooms[i].id))
                    {
                        RoomToSessionStr.Add(sessionFriendlyMatch_GanDengYan_XL.rooms[i].id,"friendly_match_zhahongyan");
                    }
                }
            }
            HallInfo.Instance.sessionsDictionary.TryGetValue("friendly_match_combo_bomb", out sessionFriendlyMatch_BombGoGoGo);
            if (sessionFriendlyMatch_BombGoGoGo != null)
            {
                HallInfo.Instance.roomList.GoGoGoRoomNum = sessionFriendlyMatch_BombGoGoGo.rooms.Count;
                for (int i = 0; i < sessionFriendlyMatch_BombGoGoGo.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(sessionFriendlyMatch_BombGoGoGo.rooms[i].id))
                    {
                        RoomToSessionStr.Add(sessionFriendlyMatch_BombGoGoGo.rooms[i].id,"friendly_match_combo_bomb");
                    }
                }
            }
            
            // Rooms under fans_match_combo_bomb are registered for lookup, with no room count.
            HallInfo.Instance.sessionsDictionary.TryGetValue("fans_match_combo_bomb", out sessionFansMatch_BombGoGoGo310);
            if (sessionFansMatch_BombGoGoGo310 != null)
            {
                for (int i = 0; i < sessionFansMatch_BombGoGoGo310.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(sessionFansMatch_BombGoGoGo310.rooms[i].id))
                    {
                        RoomToSessionStr.Add(sessionFansMatch_BombGoGoGo310.rooms[i].id,"fans_match_combo_bomb");
                    }
                }
            }
            
            HallInfo.Instance.sessionsDictionary.TryGetValue("dark_cards", out sessionDarkCard);
            if (sessionDarkCard != null)
            {
                HallInfo.Instance.roomList.DarkCardRoomNum = sessionDarkCard.rooms.Count;
                for (int i = 0; i < sessionDarkCard.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(sessionDarkCard.rooms[i].id))
                    {
                        RoomToSessionStr.Add(sessionDarkCard.rooms[i].id,"dark_cards");
                    }
                }
            }
            // dragon_king and bxp_guandan are registered for lookup without a room count as well.
            HallInfo.Instance.sessionsDictionary.TryGetValue("dragon_king", out sessionLongWangDou);
            if (sessionLongWangDou != null)
            {
                for (int i = 0; i < sessionLongWangDou.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(sessionLongWangDou.rooms[i].id))
                    {
                        RoomToSessionStr.Add(sessionLongWangDou.rooms[i].id, "dragon_king");
                    }
                }
            }
            HallInfo.Instance.sessionsDictionary.TryGetValue("bxp_guandan", out sessionBxpGuanDan);
            if (sessionBxpGuanDan != null)
            {
                for (int i = 0; i < sessionBxpGuanDan.rooms.Count; i++)
                {
                    if (!RoomToSessionStr.ContainsKey(sessionBxpGuanDan.rooms[i].id))
                    {
                        RoomToSessionStr.Add(sessionBxpGuanDan.rooms[i].id, "bxp_guandan");
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the play mode has no loaded session. Otherwise QuickStartLogicCtrl
        /// picks the room, and its result is returned unchanged, which may be null.
        /// </summary>
        public RoomInfo GetSuitableRoomInfo(string playMode)
        {
            Sessions session;
            HallInfo.Instance.sessionsDictionary.TryGetValue(playMode, out session);
            if (session == null) return null;
            var room = QuickStartLogicCtrl.Instance.SelectSuitableRoomFormSessions(session);
            return room;
        }
        /// <summary>
        /// Like GetSuitableRoomInfo, but it sends quick_start at once. When QuickStartLogicCtrl
        /// finds no suitable room, it falls back to the session's first room, so the session needs
        /// at least one room or rooms[0] throws. A play mode with no session sends nothing.
        /// </summary>
        public void GetSultTableAndQuickStart(string playMode)
        {
            Sessions session;
            HallInfo.Instance.sessionsDictionary.TryGetValue(playMode, out session);
            if (session == null) return;
            var room = QuickStartLogicCtrl.Instance.SelectSuitableRoomFormSessions(session);
            if (room != null)
                TableMsgSender.Instance.SendMsg_QuickStart(room.id, room.mixId,false,false);
            else
            {
                var room2 = session.rooms[0];
                TableMsgSender.Instance.SendMsg_QuickStart(room2.id, room2.mixId,false,false);
            }
        }

        /// <summary>
        /// Ids above 9999 are cut down by integer division by 10000, so 1230045 becomes 123 and
        /// 9999 stays 9999. With a null or empty mixId, the first room with that id is returned.
        /// Otherwise the room must also match mixId: with two rooms of id 123 and mix ids "a" and
        /// "b", passing "b" skips the first. Null comes back when no session or room matches.
        /// </summary>
        public RoomInfo GetCurRoomInfo(int roomId, string mixId = "")
        {
            if (roomId > 9999)
                roomId /= 10000;
            var session = GetSessionsFromRoomId(roomId);
            if (session == null) return null;
            for (int j = 0; j < session.rooms.Count; j++)
            {
                if (session.rooms[j].id == roomId)
                {
                    if (string.IsNullOrEmpty(mixId))
                    {
                        return session.rooms[j];
                    }

                    if (session.rooms[j].mixId == mixId)
                    {
                        return session.rooms[j];
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Returns the last three characters of the room name at roomNum, so a seven-character name
        /// yields its 5th to 7th characters. A name shorter than three characters makes Substring
        /// throw, and roomNum must be a valid index into rooms.
        /// </summary>
        public string GetRoomSubName(Sessions session, int roomNum)
        {
            var fullName = session.rooms[roomNum].name;
            return fullName.Substring(fullName.Length - 3, 3);
        }
        public string GetSpecialRoomSubName(Sessions session, int roomNum)
        {
            var fullName = session.rooms[roomNum].name;
            return fullName;
        }
        /// <summary>
        /// Like GetRoomMulti below, a direct read at roomNum, so the index must lie inside rooms.
        /// </summary>
        public string GetRoomCondition(Sessions session, int roomNum)
        {
            return session.rooms[roomNum].condition;
        }
        public int GetRoomMulti(Sessions session, int roomNum)
        {
            return session.rooms[roomNum].roomMutil;
        }

        /// <summary>
        /// Records the room the player is in and updates what depends on it. The room-change event
        /// is tracked only while a table game is running, and before curRoomId is overwritten,
        /// because it sends the old id under "param_0" and the new id under "param01".
        /// selectedSession comes from the reduced id. When it resolves, SecondaryHallMgr's
        /// CurrentPlayMode is set and SAChange is sent.
        /// </summary>
        public void SetCurRoomInfo(int roomId, string mixId)
        {
            if (curRoomId != roomId && MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                string[] counterInfo = new string[4];
                counterInfo[0] = "param_0";
                counterInfo[1] = curRoomId.ToString();
                counterInfo[2] = "param01";
                counterInfo[3] = roomId.ToString();
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "roomIdChangeInTable", counterInfo);
            }
            curRoomId = roomId;
            curMixId = mixId;
            curRoomInfo = GetCurRoomInfo(roomId, mixId);
            selectedSession = GetSessionsFromRoomId(GlobalFunc.Instance.ToBigRoomId(roomId));
            if (selectedSession != null)
            {
                MonoSingleton<SecondaryHallMgr>.Instance.CurrentPlayMode = selectedSession.playMode;
                string _playmode = "";
                var tempRoomId = roomId;
                // Ids of 10000 and above are reduced here. For roomId 1230045 in a combo_bomb
                // session with mixId "m1", the payload is "combo_bomb_123_m1". A laizi room turns
                // it into "combo_bomb_laizi_123_m1", and an empty mixId leaves off the "_m1" part.
                if (roomId >= 10000)
                {
                    tempRoomId = roomId / 10000;
                }
                _playmode = selectedSession.playMode + "_" + tempRoomId.ToString();
                if (isGoLaiziPlayMode(roomId))
                {
                    _playmode = "combo_bomb_laizi" + "_" + tempRoomId.ToString();
                }

                if (!string.IsNullOrEmpty(mixId))
                {
                    _playmode = _playmode + "_" + mixId;
                }

                EventCenter.Instance.SendEvent(EventIDEnum.SAChange, _playmode);
            }
            // Checked after the event, whether or not the session resolved. GetRoomConfigInfo is
            // raised only while UITableXL is open.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableXL>())
            {
                EventCenter.Instance.SendEvent(EventIDEnum.GetRoomConfigInfo);
            }
        }
        //根据筹码输赢来显示显示上方筹码
        public string GetRoomChipLevel(int roomId, long winNumber)
        {
            // Ids greater than 10000 are reduced by integer division, so 1230045 looks up the key
            // "123" in RoomToChipConfig.
            if (roomId > 10000)
            {
                roomId = roomId / 10000;
            }

            String level = "";
            // Without chip_show data for the room, the result is the empty string.
            if (RoomToChipConfig.TryGetValue(roomId.ToString(), out var value))
            {
                for (int i = 0; i < value.Count; i++)
                {
                    // Items are tried in list order, and the first with Min < winNumber <= Max
                    // gives the level. A negative Max means no upper limit. With items (0, 1000,
                    // "a") and (1000, -1, "b"), 500 gives "a", 1500 gives "b", and 0 or a loss
                    // gives "" because no Min is below it.
                    if (winNumber > value[i].Min)
                    {
                        if (winNumber <= value[i].Max || value[i].Max < 0)
                        {
                            level = value[i].Level;
                            break;
                        }
                    }
                }
            }

            return level;
        }
        /// <summary>
        /// Maps a room-list tab index to its session field and asks QuickStartLogicCtrl to
        /// recompute the quick-start room for it. Most tabs follow the same numbering as
        /// GetListIndex.
        /// </summary>
        private void UpdateSelectedSession(int listIndex)
        {
            Sessions sessions = null;
            switch (listIndex)
            {
                case 0:
                    sessions = session4;
                    break;
                case 1:
                    sessions = session1;
                    break;
                case 2:
                    sessions = session3;
                    break;
                case 3:
                    sessions = session2;
                    break;
                case 4:
                    sessions = session5;
                    break;
                case 5:
                    sessions = session7;
                    break;
                case 6:
                    sessions = session8;
                    break;
                case 7:
                    sessions = session9;
                    break;
                case 8:
                    sessions = session6;
                    break;
                case 9:
                    sessions = session10;
                    break;
                case 10:
                    sessions = session11;
                    break;
                case 11:
                    sessions = session12;
                    break;
                case 12:
                    sessions = sessionGuanEgg;
                    break;
                case 13:
                    sessions = sessionGanDengYan;
                    break;
                case 14:
                    sessions = sessionGoLaizi;
                    break;
                case 15:
                    sessions = sessionSuperGuanEgg;
                    break;
                case 16:
                    sessions = sessionShuangDiZhu;
                    break;
                case 17:
                    sessions = session12;
                    break;
                case 18:
                    sessions = sessionGanDengYan_XL;
                    break;
                case 19:
                    sessions = sessionQiwangwuersan;
                    break;
                case 20:
                    sessions = sessionBabaoZhuLu;
                    break;
                case 21:
                    sessions = sessionHundredFlower;
                    break;
                case 22:
                    sessions = sessionGoFast;
                    break;
                case 23:
                    sessions = sessionGoFastChip;
                    break;
                case 24:
                    sessions = sessionDarkCard;
                    break;
                case 25:
                    sessions = sessionLongWangDou;
                    break;
                default:
                    // An index with no case, such as 26 or a negative one, keeps the current
                    // session.
                    sessions = selectedSession;
                    break;
            }

            selectedSession = sessions;
            // The recomputation runs even when the index fell to default and selectedSession did
            // not change.
            QuickStartLogicCtrl.Instance.CalculateQuickStartRoomAndShowForRoomView(selectedSession);
        }

        /// <summary>
        /// For a play mode, sets both the tab HallInfo's room list starts on (selectModeInit) and
        /// selectedSession. Some modes share a tab: xueliubabao, xueliubabao_duobao,
        /// xueliubabao_mirror and xueliubabao_zhulu all use 9, while xueliubabao_baihua uses 21.
        /// </summary>
        public void IniteSelectedSessionByPlayMode(string playMode)
        {
            switch (playMode)
            {
                case "123":
                    HallInfo.Instance.roomList.selectModeInit = 1;
                    selectedSession = session1;
                    break;
                case "quick_laizi":
                    HallInfo.Instance.roomList.selectModeInit = 3;
                    selectedSession = session2;
                    break;
                case "happy":
                    HallInfo.Instance.roomList.selectModeInit = 2;
                    selectedSession = session3;
                    break;
                case "bomb":
                    HallInfo.Instance.roomList.selectModeInit = 0;
                    selectedSession = session4;
                    break;
                case "tiandi_laizi":
                    HallInfo.Instance.roomList.selectModeInit = 4;
                    selectedSession = session5;
                    break;
                case "normal4":
                    HallInfo.Instance.roomList.selectModeInit = 8;
                    selectedSession = session6;
                    break;
                case "pdk":
                    HallInfo.Instance.roomList.selectModeInit = 5;
                    selectedSession = session7;
                    break;
                case "fkzd":
                    HallInfo.Instance.roomList.selectModeInit = 6;
                    selectedSession = session8;
                    break;
                case "erdou":
                    HallInfo.Instance.roomList.selectModeInit = 7;
                    selectedSession = session9;
                    break;
                case "xueliubabao":
                    HallInfo.Instance.roomList.selectModeInit = 9;
                    selectedSession = session10;
                    break;
                case "xueliubabao_duobao":
                    HallInfo.Instance.roomList.selectModeInit = 9;
                    selectedSession = sessionBabaoDuobao;
                    break;
                case "xueliubabao_mirror":
                    HallInfo.Instance.roomList.selectModeInit = 9;
                    selectedSession = sessionBabaoMirror;
                    break;
                case "xueliubabao_zhulu":
                    HallInfo.Instance.roomList.selectModeInit = 9;
                    selectedSession = sessionBabaoZhuLu;
                    break;
                case "xueliubabao_baihua":
                    HallInfo.Instance.roomList.selectModeInit = 21;
                    selectedSession = sessionHundredFlower;
                    break;
                case "BigBang":
                    HallInfo.Instance.roomList.selectModeInit = 10;
                    selectedSession = session11;
                    break;
                case "combo_bomb":
                    HallInfo.Instance.roomList.selectModeInit = 11;
                    selectedSession = session12;
                    break;
                case "guandan":
                    HallInfo.Instance.roomList.selectModeInit = 12;
                    selectedSession = sessionGuanEgg;
                    break;
                case "super_guandan":
                    HallInfo.Instance.roomList.selectModeInit = 15;
                    selectedSession = sessionSuperGuanEgg;
                    break;
                case "gandengyan":
                    HallInfo.Instance.roomList.selectModeInit = 13;
                    selectedSession = sessionGanDengYan;
                    break;
                case "combo_bomb_laizi":
                    HallInfo.Instance.roomList.selectModeInit = 14;
                    selectedSession = sessionGoLaizi;
                    break;
                case "bomb_shuangdizhu":
                    HallInfo.Instance.roomList.selectModeInit = 16;
                    selectedSession = sessionShuangDiZhu;
                    break;
                case "combo_bomb_joker":
                    HallInfo.Instance.roomList.selectModeInit = 11;
                    selectedSession = sessionWuWangZha;
                    break;
                case "qiwangwuersan":
                    HallInfo.Instance.roomList.selectModeInit = 19;
                    selectedSession = sessionQiwangwuersan;
                    break;
                case "zhahongyan":
                    HallInfo.Instance.roomList.selectModeInit = 13;
                    selectedSession = sessionGanDengYan_XL;
                    break;
                case "bdk":
                    HallInfo.Instance.roomList.selectModeInit = 22;
                    selectedSession = sessionGoFast;
                    break;
                case "chip_bdk":
                    HallInfo.Instance.roomList.selectModeInit = 23;
                    selectedSession = sessionGoFastChip;
                    break;
                case "dark_cards":
                    HallInfo.Instance.roomList.selectModeInit = 24;
                    selectedSession = sessionDarkCard;
                    break;
                case "dragon_king":
                    HallInfo.Instance.roomList.selectModeInit = 25;
                    selectedSession = sessionLongWangDou;
                    break;
                case "bxp_guandan":
                    HallInfo.Instance.roomList.selectModeInit = 26;
                    selectedSession = sessionBxpGuanDan;
                    break;
                // An unknown non-empty play mode, or any call while nothing is selected yet, falls
                // back to "bomb" with tab 0 and session4. A null or empty play mode with a session
                // already selected leaves both values unchanged.
                default:
                    if (!string.IsNullOrEmpty(playMode) || selectedSession == null)
                    {
                        HallInfo.Instance.roomList.selectModeInit = 0;
                        selectedSession = session4;
                    }

                    break;
            }
        }

        /// <summary>
        /// Tab index for a play mode. The four xueliubabao variants other than baihua all give 9,
        /// and nothing gives 20, so a round trip through GetPlayModeByListIndex turns those
        /// variants into "xueliubabao". Unknown modes give 0, the same as "bomb".
        /// </summary>
        public int GetListIndex(string playMode)
        {
            switch (playMode)
            {
                case "bomb":
                    return 0;
                case "123":
                    return 1;
                case "happy":
                    return 2;
                case "quick_laizi":
                    return 3;
                case "tiandi_laizi":
                    return 4;
                case "pdk":
                    return 5;
                case "fkzd":
                    return 6;
                case "erdou":
                    return 7;
                case "normal4":
                    return 8;
                case "xueliubabao":
                case "xueliubabao_duobao":
                case "xueliubabao_mirror":
                case "xueliubabao_zhulu":
                    return 9;
                case "BigBang":
                    return 10;
                case "combo_bomb":
                    return 11;
                case "guandan":
                    return 12;
                case "gandengyan":
                    return 13;
                case "combo_bomb_laizi":
                    return 14;
                case "super_guandan":
                    return 15;
                case "bomb_shuangdizhu":
                    return 16;
                case "combo_bomb_joker":
                    return 17;
                case "qiwangwuersan":
                    return 19;
                case "zhahongyan":
                    return 18;
                case "xueliubabao_baihua":
                    return 21;
                case "bdk":
                    return 22;
                case "chip_bdk":
                    return 23;
                case "dark_cards":
                    return 24;
                case "dragon_king":
                    return 25;
                case "bxp_guandan":
                    return 26;
            }

            return 0;
        }
        /// <summary>
        /// Maps tabs 0 to 26 back to a play-mode key. Index 20 gives "xueliubabao_zhulu" even
        /// though GetListIndex never produces 20, and any other index gives the empty string.
        /// </summary>
        public string GetPlayModeByListIndex(int listIndex)
        {
            switch (listIndex)
            {
                case 0:
                    return "bomb";
                case 1:
                    return "123";
                case 2:
                    return "happy";
                case 3:
                    return "quick_laizi";
                case 4:
                    return "tiandi_laizi";
                case 5:
                    return "pdk";
                case 6:
                    return "fkzd";
                case 7:
                    return "erdou";
                case 8:
                    return "normal4";
                case 9:
                    return "xueliubabao";
                case 10:
                    return "BigBang";
                case 11:
                    return "combo_bomb";
                case 12:
                    return "guandan";
                case 13:
                    return "gandengyan";
                case 14:
                    return "combo_bomb_laizi";
                case 15:
                    return "super_guandan";
                case 16:
                    return "bomb_shuangdizhu";
                case 17:
                    return "combo_bomb_joker";
                case 19:
                    return "qiwangwuersan";
                case 18:
                    return "zhahongyan";
                case 20:
                    return "xueliubabao_zhulu";
                case 21:
                    return "xueliubabao_baihua";
                case 22:
                    return "bdk";
                case 23:
                    return "chip_bdk";
                case 24:
                    return "dark_cards";
                case 25:
                    return "dragon_king";
                case 26:
                    return "bxp_guandan";
            }

            return "";
        }

        //开启新选场房间
        public void SelectedRoomNew(Sessions session, int roomIndex = -1)
        {
            // The previous session's play mode is saved as the second hall mode before
            // selectedSession is replaced, so selectedSession must not be null here. The room
            // reply later copies that saved mode into fakeTableInfo.roomMode. With roomIndex -1,
            // only the selection and the quick-start display change.
            HallInfo.Instance.quickStart.secondHallPlayMode = selectedSession.playMode;
            selectedSession = session;
            QuickStartLogicCtrl.Instance.CalculateQuickStartRoomAndShowForRoomView(selectedSession);
            if (roomIndex != -1)
            {
                // roomIndex is a position in the new session's rooms list, not a room id. The
                // configuration request it triggers is answered in DiZhuMsgRspHandler.
                int roomId = selectedSession.rooms[roomIndex].id;
                var mixId = selectedSession.rooms[roomIndex].mixId;
                SendReqGetRoomConf(mixId, roomId);
            }
        }
        public Sessions GetSessionsFromRoomId(int roomId)
        {
            // The id is reduced first, so suffixed ids find their room. A missing id leaves key
            // null, which matches no case in GetSessionFromStr and gives null. Then sessionMatch's
            // rooms, if it is set, are scanned, and sessionMatch is returned on a match. Null
            // means the id belongs to no loaded session.
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            RoomToSessionStr.TryGetValue(roomId, out var key);
            if (GetSessionFromStr(key) != null)
            {
                return GetSessionFromStr(key);
            }
            else
            {
                if (sessionMatch != null)
                {
                    foreach (var room in sessionMatch.rooms)
                    {
                        if (roomId == room.id)
                        {
                            return sessionMatch;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Maps a play-mode key to its session field. An unknown or null key gives null, and so
        /// does a known key whose field GetSessions left null. Every key GetSessions registers has
        /// a case here.
        /// </summary>
        public Sessions GetSessionFromStr(string sessionStr)
        {
            switch (sessionStr)
            {
                case "123":
                    return session1;
                case "quick_laizi":
                    return session2;
                case "happy":
                    return session3;
                case "bomb":
                    return session4;
                case "tiandi_laizi":
                    return session5;
                case "normal4":
                    return session6;
                case "pdk":
                    return session7;
                case "fkzd":
                    return session8;
                case "erdou":
                    return session9;
                case "xueliubabao":
                    return session10;
                case "BigBang":
                    return session11;
                case "combo_bomb":
                    return session12;
                case "end_game_match":
                    return session13;
                case "gandengyan":
                    return sessionGanDengYan;
                case "zhahongyan":
                    return sessionGanDengYan_XL;
                case "combo_bomb_laizi":
                    return sessionGoLaizi;
                case "guandan":
                    return sessionGuanEgg;
                case "xueliubabao_duobao":
                    return sessionBabaoDuobao;
                case "xueliubabao_mirror":
                    return sessionBabaoMirror;
                case "xueliubabao_zhulu":
                    return sessionBabaoZhuLu;
                case "super_guandan":
                    return sessionSuperGuanEgg;
                case "bomb_shuangdizhu":
                    return sessionShuangDiZhu;
                case "combo_bomb_joker":
                    return sessionWuWangZha;
                case "qiwangwuersan":
                    return sessionQiwangwuersan;
                case "xueliubabao_baihua":
                    return sessionHundredFlower;
                case "friendly_match_zhahongyan":
                    return sessionFriendlyMatch_GanDengYan_XL;
                case "friendly_match_combo_bomb":
                    return sessionFriendlyMatch_BombGoGoGo;
                case "fans_match_combo_bomb":
                    return sessionFansMatch_BombGoGoGo310;
                case "bdk":
                    return sessionGoFast;
                case "chip_bdk":
                    return sessionGoFastChip;
                case "dark_cards":
                    return sessionDarkCard;
                case "dragon_king":
                    return sessionLongWangDou;
                case "bxp_guandan":
                    return sessionBxpGuanDan;
            }

            return null;
        }

        /// <summary>
        /// Asks the server to pick a room for the play mode, and the choose_room reply sends
        /// quick_start straight away. If the params object is not a ChooseRoomVo, the request is
        /// still sent with its fields unset.
        /// </summary>
        public void SendReqChooseRoom(string playMode,int innerTable = 0, int descend = 0)
        {
            BaseNetSendPackage nsp = QMessageTools.GetBaseSendPackage<ChooseRoomVo>("dizhu", "choose_room");
            var vo = nsp.@params as ChooseRoomVo;
            if (vo != null)
            {
                vo.playMode = playMode;
                vo.descend = descend;
                vo.innerTable = innerTable;
            }
            QMsgService.Instance.SendMsg(nsp);

        }

        /// <summary>
        /// The room id goes to AnchorCompetitionMgr and NewYearCompetitionMgr before the request is
        /// built. The play mode comes from the room's session, so the id must resolve through
        /// GetSessionsFromRoomId, or this throws before anything is sent.
        /// </summary>
        public void SendReqGetRoomConf(string mixId, int roomId)
        {
            Singleton<AnchorCompetitionMgr>.Instance.curRoomId = roomId;
            Singleton<NewYearCompetitionMgr>.Instance.curRoomId = roomId;
            BaseNetSendPackage nsp = QMessageTools.GetBaseSendPackage<DizhuShowalmsActionVo>("dizhu", "get_room_baseConf");
            var vo = (DizhuShowalmsActionVo)nsp.@params;
            vo.mixId = mixId;
            vo.roomId = roomId;
            vo.playMode = GetSessionsFromRoomId(roomId).playMode;
            QMsgService.Instance.SendMsg(nsp);

        }
        /// <summary>
        /// Sends quick_start directly, without the entry_ticket_animation step that
        /// SendReqCheckPOSAni goes through. Only room id, mix id, play mode and the mingpai flag
        /// are filled.
        /// </summary>
        public void SendQuickReqRoom(string mixId, int roomId, string playMode,  bool mingpaiStart = false )
        {
            BaseNetSendPackage nsp = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "");
            var vo = (QuickStartVo)nsp.@params;
            vo.mixId = mixId;
            vo.roomId = roomId;
            vo.playMode = playMode;
            vo.mingpaistart = mingpaiStart;
            QMsgService.Instance.SendMsg(nsp);
        }

        /// <summary>
        /// The room predicates from here on share one pattern: reduce the id with ToBigRoomId, find
        /// its session, and compare the session's playMode. The ?. chain makes an unknown room give
        /// false instead of throwing.
        /// </summary>
        public bool isLongWangDouRoom(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            var roomInfo = sessions?.rooms?.Find(data => data.id == roomId);
            if (sessions?.playMode == "dragon_king")
                return true;
            return false;
        }
        public bool isBxpGuanDanRoom(int roomId)
        {
            // The same check for bxp_guandan, written as one expression.
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            return sessions?.playMode == "bxp_guandan";
        }

        //是不是经典或者炸弹牌桌
        public bool isJDRoom(int roomId)
        {
            // Five play modes count here: 123, bomb, fkzd, combo_bomb and combo_bomb_laizi. So
            // this is also true wherever isGoGoGoRoom is true, and for every room of the
            // combo_bomb_laizi session.
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            var roomInfo = sessions?.rooms?.Find(data => data.id == roomId);
            if (sessions?.playMode == "123" || sessions?.playMode == "bomb" || sessions?.playMode == "fkzd" ||
                sessions?.playMode == "combo_bomb" || sessions?.playMode == "combo_bomb_laizi")
                return true;
            return false;
        }

        //是不是双地主牌桌
        public bool isDLJDRoom(int roomId)
        {
            // Only bomb_shuangdizhu. In the room reply this check runs before isJDRoom.
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            var roomInfo = sessions?.rooms?.Find(data => data.id == roomId);
            if (sessions?.playMode == "bomb_shuangdizhu")
                return true;
            return false;
        }

        public bool isWWZRoom(int roomId)
        {
            // combo_bomb_joker rooms. The room reply pairs this with WuWangZhaManager's laizi
            // flag.
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            var roomInfo = sessions?.rooms?.Find(data => data.id == roomId);
            if (sessions?.playMode == "combo_bomb_joker")
                return true;
            return false;
        }

        //是不是炸弹冲冲冲牌桌
        public bool isGoGoGoRoom(int roomId)
        {
            // Only the combo_bomb session counts, so combo_bomb_laizi rooms give false here.
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions?.playMode == "combo_bomb")
                return true;
            return false;
        }

        //是不是天地癞子牌桌
        public bool isTDLZRoom(int roomId)
        {
            // True only for tiandi_laizi, the key GetSessions stores as session5.
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions?.playMode == "tiandi_laizi")
                return true;
            return false;
        }

        //是不是二人斗地主牌桌
        public bool isERDOURoom(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions?.playMode == "erdou")
                return true;
            return false;
        }

        //是不是癞子牌桌
        public bool isLZRoom(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions?.playMode == "quick_laizi")
                return true;
            return false;
        }

        //是不是 四人斗地主牌桌
        public bool isNormal4Room(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions?.playMode == "normal4")
                return true;
            return false;
        }

        //是不是 比赛场牌桌
        public bool isMatchRoom(int roomId)
        {
            // True when the resolved session's playMode is "match". That session may come from the
            // sessionMatch fallback in GetSessionsFromRoomId.
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions?.playMode == "match")
                return true;
            return false;
        }

        //是不是福禄八宝牌牌桌
        public bool isXueLiuRoom(int roomId)
        {
            // Covers all five xueliubabao session keys, baihua included. The string overload below
            // leaves baihua out, and isBaiHuaRoom tests it on its own.
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions?.playMode == "xueliubabao" || sessions?.playMode == "xueliubabao_duobao" ||
                sessions?.playMode == "xueliubabao_mirror" || sessions?.playMode == "xueliubabao_baihua" ||
                sessions?.playMode == "xueliubabao_zhulu")
                return true;
            return false;
        }

        public bool isXueLiuRoom(string playMode)
        {
            // Works on a play-mode string with no room lookup, so it also works before GetSessions
            // has run.
            return playMode == "xueliubabao" || playMode == "xueliubabao_duobao" ||
                   playMode == "xueliubabao_mirror"
                   || playMode == "xueliubabao_zhulu";
        }

        public bool isBaiHuaRoom(string playMode)
        {
            return playMode == "xueliubabao_baihua";
        }

        /// <summary>
        /// Sets XLManager's isDuoBaoPlayMode and isDuoBaoLingjiPlayMode for the room before its
        /// table opens. The first room with this id and a duobao or zhulu subPlayMode decides.
        /// Duobao sets the first flag and takes lingji from ruleModule.lingji == 1, with a missing
        /// ruleModule meaning false; zhulu sets both. sessions is used without a check, so the id
        /// must resolve.
        /// </summary>
        public void DealDuoBaoModeFlag(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            var roomInfos = sessions.rooms;
            foreach (var room in roomInfos)
            {
                if (room.id == roomId)
                {
                    if (room.subPlayMode == "xueliubabao_duobao")
                    {
                        MonoSingleton<XLManager>.Instance.isDuoBaoPlayMode = true;
                        if (room.ruleModule != null)
                            MonoSingleton<XLManager>.Instance.isDuoBaoLingjiPlayMode = room.ruleModule.lingji == 1;
                        else
                            MonoSingleton<XLManager>.Instance.isDuoBaoLingjiPlayMode = false;
                        return;
                    }
                    else if (room.subPlayMode == "xueliubabao_zhulu")
                    {
                        MonoSingleton<XLManager>.Instance.isDuoBaoPlayMode = true;
                        MonoSingleton<XLManager>.Instance.isDuoBaoLingjiPlayMode = true;
                        return;
                    }
                }
            }
            
            // Reached when no room with this id has a duobao or zhulu subPlayMode, including when
            // rooms is empty. Both flags are cleared.
            MonoSingleton<XLManager>.Instance.isDuoBaoPlayMode = false;
            MonoSingleton<XLManager>.Instance.isDuoBaoLingjiPlayMode = false;
        }

        /// <summary>
        /// Read-only test for the duobao branch above. It is true when any room with the id has
        /// subPlayMode xueliubabao_duobao, and false for an id with no session.
        /// </summary>
        public bool isDuoBaoPlayMode(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions != null)
            {
                var roomInfos = sessions.rooms;
                foreach (var room in roomInfos)
                {
                    if (room.id == roomId)
                    {
                        if (room.subPlayMode == "xueliubabao_duobao")
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Besides answering, this sets XLManager.isDuoBaoPlayMode to true when it finds a duobao
        /// room, whatever that room's lingji is. It returns true only for a duobao room whose
        /// ruleModule has lingji 1. sessions is used without a null check, so the id must resolve.
        /// </summary>
        public bool isDuoBaoLingjiMode(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            var roomInfos = sessions.rooms;
            foreach (var room in roomInfos)
            {
                if (room.id == roomId)
                {
                    if (room.subPlayMode == "xueliubabao_duobao")
                    {
                        MonoSingleton<XLManager>.Instance.isDuoBaoPlayMode = true;
                        var ruleModule = room.ruleModule;
                        if (ruleModule != null)
                        {
                            if (ruleModule.lingji == 1)
                                return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Unlike isDuoBaoPlayMode, this method and the next two return at the first room with the
        /// id. When several rooms share an id, only that first room's subPlayMode counts.
        /// </summary>
        public bool isMirrorPlayMode(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions != null)
            {
                var roomInfos = sessions.rooms;
                foreach (var room in roomInfos)
                {
                    if (room.id == roomId)
                    {
                        if (room.subPlayMode == "xueliubabao_mirror")
                            return true;
                        return false;
                    }
                }
            }

            return false;
        }
        
        /// <summary>
        /// Checks the first room with the id for subPlayMode xueliubabao_baihua, and gives false
        /// for unknown ids.
        /// </summary>
        public bool isHundredFlowersPlayMode(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions != null)
            {
                var roomInfos = sessions.rooms;
                foreach (var room in roomInfos)
                {
                    if (room.id == roomId)
                    {
                        if (room.subPlayMode == "xueliubabao_baihua")
                            return true;
                        return false;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The same first-match check for subPlayMode xueliubabao_zhulu.
        /// </summary>
        public bool isZhuLuPlayMode(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions != null)
            {
                var roomInfos = sessions.rooms;
                foreach (var room in roomInfos)
                {
                    if (room.id == roomId)
                    {
                        if (room.subPlayMode == "xueliubabao_zhulu")
                            return true;
                        return false;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True for any room in the combo_bomb_laizi session, and for a room in another session
        /// whose own subPlayMode is combo_bomb_laizi. For other sessions, only the first room with
        /// the id is examined. SetCurRoomInfo and the JD and WWZ branches of the room reply use
        /// this to choose the laizi variant.
        /// </summary>
        public bool isGoLaiziPlayMode(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions?.playMode == "combo_bomb_laizi")
            {
                return true;
            }
            else
            {
                if (sessions != null)
                {
                    var roomInfos = sessions.rooms;
                    foreach (var room in roomInfos)
                    {
                        if (room.id == roomId)
                        {
                            if (room.subPlayMode == "combo_bomb_laizi")
                                return true;

                            return false;
                        }
                    }
                }
            }

            return false;
        }

        public bool isBigBangRoom(int roomId)
        {
            // Matches the BigBang session only.
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions?.playMode == "BigBang")
                return true;
            return false;
        }

        //是不是干瞪眼牌桌
        public bool isGanDengYanRoom(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions?.playMode == "gandengyan")
                return true;
            return false;
        }

        public bool isGanDengYan_XLRoom(int roomId)
        {
            // zhahongyan only. Rooms under friendly_match_zhahongyan give false here.
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions?.playMode == "zhahongyan")
                return true;
            return false;
        }

        public bool isCanJuMatchRoom(int roomId)
        {
            // end_game_match rooms. This is the session GetSessions stores as session13.
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions?.playMode == "end_game_match")
                return true;
            return false;
        }

        //是不是掼蛋牌桌
        public bool isGuanEggRoom(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions?.playMode == "guandan")
                return true;
            return false;
        }

        //是不是超掼蛋牌桌
        public bool isSuperGuanEggRoom(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions?.playMode == "super_guandan")
                return true;
            return false;
        }

        //是不是七王贴贴贴牌桌
        public bool isQiwangwuersanRoom(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions?.playMode == "qiwangwuersan")
                return true;
            return false;
        }

        //友谊赛中心包厢
        public bool isFriendlyMatch_BombGoGoRoom(int roomId)
        {
            // friendly_match_combo_bomb only. combo_bomb rooms give false here.
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions?.playMode == "friendly_match_combo_bomb")
                return true;
            return false;
        }

        /// <summary>
        /// Returns the room's is_score_table value, or 1 when the id has no session. If a session
        /// resolves but has no room with this id, Find returns null and reading the property
        /// throws.
        /// </summary>
        public int GetFriendlyMatch_BombGoGo_Type(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions != null)
            {
                var roomInfo = sessions.rooms.Find(data => data.id == roomId);
                return roomInfo.is_score_table;
            }

            return 1;
        }
        //积分场最新中心包厢
        public bool isFansMatch_BombGoGoGoRoom310(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions?.playMode == "fans_match_combo_bomb")
                return true;
            return false;
        }
        /// <summary>
        /// The same lookup as GetFriendlyMatch_BombGoGo_Type, with the same default of 1 and the
        /// same need for the room to be in its session.
        /// </summary>
        public int GetFansMatch_BombGoGoGo_Type310(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions != null)
            {
                var roomInfo = sessions.rooms.Find(data => data.id == roomId);
                return roomInfo.is_score_table;
            }
            return 1;
        }

        public bool isGoFastRoom(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions?.playMode == "bdk")
                return true;
            return false;
        }

        public bool isGoFastChipRoom(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions?.playMode == "chip_bdk")
                return true;
            return false;
        }
        
        public bool isDarkCardRoom(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions?.playMode == "dark_cards")
                return true;
            return false;
        }
        
        /// <summary>
        /// True only for a dark_cards room whose isMingXing is 1. Once the session resolves, the
        /// room must be in it, or reading isMingXing throws.
        /// </summary>
        public bool isDarkCardStarRoom(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions != null && sessions.playMode == "dark_cards")
            {
                var roomInfo = sessions.rooms.Find(data => data.id == roomId);
                if (roomInfo.isMingXing == 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Treats a room as a score table when its is_score_table is 1. An id with no session gives
        /// true, which keeps it out of the last quick-start data in the room reply.
        /// </summary>
        public bool IsFansMatchRoom(int roomId)
        {
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = GetSessionsFromRoomId(roomId);
            if (sessions != null)
            {
                var roomInfo = sessions.rooms.Find(data => data.id == roomId);
                return roomInfo.is_score_table == 1;
            }

            return true;
        }



        /// <summary>
        /// The first room in the session with this exact id decides. Quick start is allowed when
        /// notSupportQuickstart is 0, and also when no room matches. GetSessionsFromRoomId must not
        /// return null here, or reading rooms throws.
        /// </summary>
        public bool CheckJoinQuickStart(int roomId)
        {
            var roomConfigList = GetSessionsFromRoomId(roomId).rooms.Where(room => room.id == roomId);

            foreach (var roomInfo in roomConfigList)
            {
                return roomInfo.notSupportQuickstart == 0;
            }

            return true;
        }

        //检查是否显示特殊牌桌说明
        public bool CheckShowExplain()
        {
            // Show-once flag per special room, stored in PlayerPrefs under specialKey plus
            // spcData.Id, for example "is_show_special_room7" for Id 7. An unset key reads as 1,
            // so the first call returns true and writes 0. Later calls for that Id return false
            // while the stored value stays 0.
            int isShow = PlayerPrefs.GetInt(specialKey + spcData.Id.ToString(), 1);
            if (isShow == 1)
            {
                PlayerPrefs.SetInt(specialKey + spcData.Id.ToString(), 0);
                return true;
            }

            return false;
        }

        //获取当前roomId
        public int GetRealRoomId(int roomId)
        {
            // The same reduction as GetCurRoomInfo: 1230045 gives 123, 10000 gives 1, and 9999 or
            // below is returned unchanged.
            if (roomId > 9999)
            {
                roomId = roomId / 10000;
            }

            return roomId;
        }
        
        
        /// <summary>
        /// First step of a ticket quick start. The parameters are kept in quickStartparams and sent
        /// with the scene name, "normal" by default. The entry_ticket_animation reply comes back
        /// through DiZhuMsgRspHandler to SendQuickStartFunc.
        /// </summary>
        public void SendReqCheckPOSAni(QuickStartVo _params,string _scene = "normal")
        {
            quickStartparams = _params;
            BaseNetSendPackage nsp = QMessageTools.GetBaseSendPackage<CheckPOSAniVo>("dizhu", "entry_ticket_animation");
            var vo = (CheckPOSAniVo)nsp.@params;
            vo.quickStartParams = _params;
            vo.scene = _scene;

            QMsgService.Instance.SendMsg(nsp);
        }
        /// <summary>
        /// Builds the quick_start request from the parameters the server echoed back. With
        /// showAnimation, it opens UIGiftRuChangKaPOSAni with the ticket type and lets a DOTween
        /// sequence send the request after clearTime seconds. Otherwise it sends at once.
        /// </summary>
        public void SendQuickStartFunc(CheackPOSAniReadVo data)
        {
            try
            {
                BaseNetSendPackage nsp = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "");
                var vo = (QuickStartVo)nsp.@params;
                vo.playMode = data.quickStartParams.playMode;
                vo.clickLoc = data.quickStartParams.clickLoc;
                vo.segment = data.quickStartParams.segment;
                vo.roomId = data.quickStartParams.roomId;
                vo.mixId = data.quickStartParams.mixId;
                vo.innerTable = data.quickStartParams.innerTable;
                vo.mingpaistart = data.quickStartParams.mingpaistart;
                vo.streamerId = data.quickStartParams.streamerId;
                vo.enterRoomTicket = data.quickStartParams.enterRoomTicket;
                // curRoomInfo is looked up from the reply's roomId and the echoed mix id. When no
                // room matches, it is null and the next line throws, which lands in the catch
                // block before anything is sent.
                curRoomInfo = GetCurRoomInfo(data.roomId, data.quickStartParams.mixId);
                entryTicketType = curRoomInfo.entryTicketType;
                if (data.showAnimation)
                {
                    RuChangKaType _data = new RuChangKaType();
                    _data.kaType = entryTicketType;
                    
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGiftRuChangKaPOSAni>(null, _data);
                    Sequence positionSequence = DOTween.Sequence();
                    positionSequence.AppendInterval(clearTime); // 添加等待间隔
                    // This callback runs after the method has returned, so an exception inside it
                    // is not caught by this try. The sequence is not tied to the window, so the
                    // send happens even if the window closes earlier.
                    positionSequence.AppendCallback(() =>
                    {
                        QMsgService.Instance.SendMsg(nsp);
                    });
                }
                else
                {
                    QMsgService.Instance.SendMsg(nsp);
                }
            }
            catch (Exception e)
            {
                // Fallback when building from the reply threw. The request is rebuilt from the
                // quickStartparams saved by SendReqCheckPOSAni and sent without the animation.
                // Nothing is sent when no parameters were saved.
                if(quickStartparams == null) return;
                curRoomInfo = GetCurRoomInfo((int)quickStartparams.roomId, quickStartparams.mixId);
                entryTicketType = curRoomInfo.entryTicketType;

                {                    
                    // The same fields as the normal path, copied from the saved parameters instead
                    // of the server's echo.
                    BaseNetSendPackage nsp = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "");
                    var vo = (QuickStartVo)nsp.@params;
                    vo.playMode = quickStartparams.playMode;
                    vo.clickLoc = quickStartparams.clickLoc;
                    vo.segment = quickStartparams.segment;
                    vo.roomId = quickStartparams.roomId;
                    vo.mixId = quickStartparams.mixId;
                    vo.innerTable = quickStartparams.innerTable;
                    vo.mingpaistart = quickStartparams.mingpaistart;
                    vo.streamerId = quickStartparams.streamerId;
                    vo.enterRoomTicket = quickStartparams.enterRoomTicket;
                    QMsgService.Instance.SendMsg(nsp);
                }
                
                // The exception is written to Console after the fallback request has gone out.
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Sends check_user_online on the "table" channel for the given room and table. The message
        /// goes out even if the params object is not a ReviveGiveUpVo, with those fields unset.
        /// </summary>
        public void SendReviveCheckMsg(long roomId, long tableId)
        {
            BaseNetSendPackage nsp = QMessageTools.GetBaseSendPackage<ReviveGiveUpVo>("table", "check_user_online");
            var vo = nsp.@params as ReviveGiveUpVo;
            if (vo != null)
            {
                vo.roomId = roomId;
                vo.tableId = tableId;
            }

            QMsgService.Instance.SendMsg(nsp);
        }

        /// <summary>
        /// Fills spcData before the window opens with the image URLs, the play mode's tab index
        /// from GetListIndex, and the room name. The callback given to OpenWindow sets PlayMode and
        /// ShowCloseBtn on the view and then runs the caller's callback, so that callback runs
        /// after the view is configured. Nothing runs when the view is not a UITableGameGuidelView.
        /// </summary>
        public void OpenGameGuide(List<string> imgUrlList, string playMode, string roomName, bool showCloseBtn = true, Action callback = null)
        {
            spcData.imgUrlList = imgUrlList;
            spcData.number = GetListIndex(playMode);
            spcData.name = roomName;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableGameGuidelView>(view =>
            {
                if (view is UITableGameGuidelView gameGuidelView)
                {
                    gameGuidelView.PlayMode = playMode;
                    gameGuidelView.ShowCloseBtn = showCloseBtn;
                    callback?.Invoke();
                }
            });
        }
    }
}
