/*
 * Holds the per-hand state of the double-landlord classic table as a singleton and routes server
 * messages into it. RegisterMsg subscribes the handlers once, guarded by flags, and then opens
 * either the guide window or the table window. table_info and table_call packets are only queued
 * in actionList, while room, table and dizhu packets are handled at once, updating fields and
 * raising EventCenter events. StartGame normalises the room id, sends a quick_start request and
 * opens the table window. At game end, PlayGameWinGoldFly maps server seat ids to the screen
 * positions 1001 (self), 1002 (left) and 1003 (right) and passes win flags and chip changes to the
 * effect controller.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using QFramework;
using System.Collections;
using DDZ.UI;
using DDZ.Table;

namespace DDZ
{
    public class DLJingdianManager : MonoSingleton<DLJingdianManager>
    {
        #region 状态机相关// 服务器桌子状态
        public int curTopState;
        public const int TABLE_STATE_IDLE = 10; ///游戏未开始、房间不满员闲置状态
        public const int TABLE_STATE_USER_DIZHU = 15; //用户叫地主、抢地主
        public const int TABLE_STATE_USER_JIABEI = 18; //玩家加倍环节
        public const int TABLE_STATE_PLAYING = 20; //游戏开始
        public const int TABLE_STATE_WAITING_START = 99;//在该状态下桌子会开始发牌，需要进入动画.(从20状态进入99， 等待客户端发送准备START_READY)
        public const int TABLE_STATE_FINAL = 199; //结束（仅在表达服务器状态中用到，不代表工程流程中有此步骤）

        //客户端状态机ID
        public const int ST_NULL = -1;
        /// <summary>
        /// Client ids reuse the server values for call (15), jiabei (18) and final (199), but
        /// ST_READY is 20, the server's playing value, and ST_PLAYING is 30, so the two sets do not
        /// line up one to one.
        /// </summary>
        public const int ST_IDLE = 0;
        public const int ST_CALL = 15;

        public const int ST_JIABEI = 18;
        public const int ST_READY = 20;
        public const int ST_PLAYING = 30;
        public const int ST_FINAL = 199;
        #endregion

   
        #region 本局基础数据信息 本局内全局使用
        public bool callModeGrab; //抢地主规则
        public bool calledGrab; //是否已抢地主
        public int leftGender;  //左方性别
        public int rightGender; //右方性别
        public int myGender;    //我方玩家性别
        public int called;      //叫地主倍数

        /// <summary>
        ///  广播信息 
        /// </summary>
        public bool isMyOutTurn; // 我是否可打牌 用在判断是否可以出牌与准备
        public bool isNewRound; //出牌时是否此轮首出


        public bool canShowDesignationAni=false; // 控制是否展示/亮牌动画
        public int canCatchCardsServer = 0; // 控制是否能抓牌、亮牌 0不能按钮置灰 1可以按钮置亮
        public TableInfo tableInfo; //tableInfo数据
        public TableCallGameReady gameReady; //gameready数据
        public Dictionary<int, TableSeat> tableseatDict;
        public TableSeat showSeatInfo; //根据服务器不同阶段获取seat数据 --> TableInfo -> showSeatAni
        public List<int> topcards = new List<int>(); //上一轮出的牌列表
        /// <summary>
        /// Packets are added in arrival order by the table_info and table_call handlers and by
        /// ProcessMsg_Room; this class only enqueues and never dequeues.
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>(); //广播数据队列
        public JiabeiInfo myJiabeiInfo; //个人加倍数据

        public int jiabeiMulti = 1; //桌子初始倍数
        public int mySeatJiabei = 1; //玩家自己加倍系数
        public int leftSeatJiabei = 1; //左侧玩家加倍系数
        public int rightSeatJiabei = 1; //右侧玩家加倍系数

        public int showSpecialBgMusicThreshold = 2; //开启播放特殊背景音乐的倍数
        #endregion


        #region 清零的数据
        public TableCallGameWin gameWinData;
        public GameFinishGaSendInfo gameFinishGaInfo;
        public int topCardTypeId; //玩家出牌牌型
        public int topBombTypeId; //玩家出牌炸弹类型
        /// <summary>
        /// Guard flags that make RegisterMsg and RegisterRoomMsg run once; UNRegisterMsg clears
        /// both so a later call subscribes again.
        /// </summary>
        bool isregmsg;
        bool isRegistRoom;
        public bool inGame;
        public bool inTable;
        public bool inQuene; //狙击王与防卫队长
        public int innerTable;
        public bool hasSuperJiabei; //记录使用超级加倍状态
        #endregion

        #region 本地状态机数据，动态变化

        /// <summary>
        /// Server seat ids of this player and the two neighbours. SeatIdToIntSeatPosition and
        /// PlayGameWinGoldFly compare against them, and GetChangeChipBySeatId reads chips only for
        /// ids 1 to 4.
        /// </summary>
        public int mySeatId;
        public int leftSeatId;
        public int rightSeatId;
        public int dizhuSeatId; 
        public int doubleDizhuSeatId; //当前倍数最高的玩家
        public int ccrc;
        //动态计算出来的牌数据
        public List<List<int>> tips;
        public bool canJiabei;

        public int multi; //本局倍数
        public bool selfIsWin; //自己是否赢了
        #endregion

        public TableGetScoreboardTablePluginInfoResult tableGetScoreboardTablePluginInfo; //大小赛分数比详情
        public TableBuyCoin tableBuyCoinInfo; //购买筹码信息
        public VideoRankData videoRankData; //赛事排行榜数据
        public string GaPlayMode;
        public Sessions session;
        public int isDoubleDizhu; //0 为普通双地主 1为超级双地主
        public bool isTriggerDoubleDizhu; //是否触发了超级双地主
        public bool isGoLaiziPlayMode { get; set; }
        public bool isGameWin_Single=false;

        #region 所需的数据接口
        //注册获取数据所需的数据接口
        public void RegisterMsg(Action openCallback = null)
        {
            // The flag is set before the window logic, so a repeat call neither re-registers the
            // handlers nor reopens a window.
            if (isregmsg == true) return;
            isregmsg = true;

            QMsgService.Instance.RegisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.RegisterMsg("table_call", RecvMsg_TableCall_Handler);

            // RegisterRoomMsg keeps its own flag, so room may already be subscribed if it was
            // called directly earlier.
            RegisterRoomMsg();

            QMsgService.Instance.RegisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.RegisterMsg("dizhu", ProcessMsg_DiZhu);

            // While the guide runs, this opens the guide table window and returns, so openCallback
            // is never invoked. If the guide window is already active, control falls through to
            // the table window check.
            if (MonoSingleton<GuideManager>.Instance.isGuide && !DDZUIMgr.Instance.GetWindowActive<GuideUITableJD_DL>())
            {
                DDZUIMgr.Instance.OpenWindow<GuideUITableJD_DL>();
                return;
            }

            // openCallback fires only when the table window is newly opened here; if the window is
            // already active, the callback is dropped.
            if (DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>() == false)
                DDZUIMgr.Instance.OpenWindow<UITableJD_DoubleLandlord>((UIBaseView _) =>
                {
                    openCallback?.Invoke();
                });
        }

        public void RegisterRoomMsg()
        {
            if (isRegistRoom == true) return;
            isRegistRoom = true;
            QMsgService.Instance.RegisterMsg("room", ProcessMsg_Room);
        }

        //释放获取数据的接口
        public void UNRegisterMsg()
        {
            // Does nothing unless RegisterMsg ran. Clearing isRegistRoom here too lets
            // RegisterRoomMsg subscribe room again next time.
            if (isregmsg == false) return;
            isregmsg = false;
            isRegistRoom = false;
            QMsgService.Instance.UnregisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.UnregisterMsg("table_call", RecvMsg_TableCall_Handler);

            QMsgService.Instance.UnregisterMsg("room", ProcessMsg_Room);
            QMsgService.Instance.UnregisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.UnregisterMsg("dizhu", ProcessMsg_DiZhu);
        }

        protected void RecvMsg_TableInfo_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }

        void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }
        #endregion

        // ====================
        public void ProcessMsg_Room(TMsgBody netpackage)
        {
            // Ignores packets that have no payload or whose payload is not a RoomCmdPackage.
            if (netpackage == null || netpackage.registerObj == null) return;

            RoomCmdPackage roomAction = netpackage.registerObj as RoomCmdPackage;
            if (roomAction == null) return;

            RoomCmdResult result = roomAction.result;
            // The current room is recorded for every room action, not only for queue entry.
            RoomMgr.Instance.SetCurRoomInfo(roomAction.result.roomId, roomAction.result.mixId);

            // Only entering the queue of a double-landlord room is queued, marks inQuene, and is
            // shared with the sniper and defending managers. The UI event carries
            // enableBaseCardItem.
            if (result.action.Equals("enter_room_queue") && RoomMgr.Instance.isDLJDRoom(result.roomId))
            {
                actionList.Enqueue(netpackage);
                inQuene = true;
                SniperAnchorMgr.Instance.supeiResult = result;
                DefendingAnchorMgr.Instance._supeiResult = result;
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_IN_SUPEI, result.enableBaseCardItem);
            }
        }

        public void ProcessMsg_Table(TMsgBody netpackage)
        {
            // The payload is cast to TableCmdPackage; actions other than the two purchase replies
            // fall through the switch untouched.
            TableCmdResult result = (netpackage.registerObj as TableCmdPackage).result;

            string msg = null;
            switch (result.action)
            {
                case "buySuperJiabei":
                    // errCode 0 gives a fixed success text, otherwise the server's errMsg is used.
                    // The tip is shown only when msg is non-null, so a failure with a null errMsg
                    // shows nothing.
                    if (result.errCode == 0)
                    {
                        msg = "已自动使用超级加倍";
                    }
                    else
                    {
                        msg = result.errMsg;
                    }
                    if (msg != null)
                    {
                        GameCommon.ShowTips(msg);
                    }
                    break;
                case "buyBaseCardItem":
                    if (result.errCode == 0)
                    {
                        msg = "已自动使用看底牌";

                        // The base-card description and multiplier are forwarded to the UI only on
                        // success.
                        ShowBaseCardParam param = new ShowBaseCardParam();
                        param.bcdesc = result.bcdesc;
                        param.bcmulti = result.bcmulti;
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_COM_BASE_CARD_SHOW, (object)param);
                    }
                    else
                    {
                        msg = result.errMsg;
                    }
                    if (msg != null)
                    {
                        GameCommon.ShowTips(msg);
                    }

                    break;
            }
        }

        /// <summary>
        /// 接收DDZ广播信息
        /// </summary>
        public void ProcessMsg_DiZhu(TMsgBody netpackage)
        {
            // Dispatches on ActionName. Each case stores the typed result in a field and raises
            // the matching UI refresh event.
            switch (netpackage.ActionName)
            {
                case "getScoreboardTablePluginInfo":
                    tableGetScoreboardTablePluginInfo = (netpackage.registerObj as TableGetScoreboardTablePluginInfoPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_SCOREBOARD_PLUGIN_INFO);
                    break;
                case "table_pay_notify":
                    tableBuyCoinInfo = (netpackage.registerObj as TableGetScorePackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY); //打开降落伞按钮
                    break;
                case "bonusMatchRanks":
                    videoRankData = (netpackage.registerObj as VideoRankInfoPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_SYSTEM_REFRASH_TABLERANK);
                    break;
                case "systemCupMatchRanks":
                    // Cup ranks fill videoRankData only when it is still null, so once
                    // bonusMatchRanks or an earlier cup message has set it, later cup updates are
                    // ignored.
                    if (videoRankData == null)
                    {
                        videoRankData = (netpackage.registerObj as VideoRankInfoPackage).result;
                        EventCenter.Instance.SendEvent(UIEventType.UI_SYSTEM_REFRASH_TABLERANK);
                    }
                    break;
            }
        }

        #region 游戏流程
        public void StartGame(bool mingpai = false)
        {
            // Uses the room and mix ids already recorded by RoomMgr.
            StartGame(RoomMgr.Instance.curRoomId,RoomMgr.Instance.curMixId, mingpai);
        }

        public void StartGame(int roomId,string mixId, bool mingpai = false)
        {
            // Ids above 10000000 are reduced by integer division by 10000, so 12345678 becomes
            // 1234, before validation.
            if (roomId > 10000000)
            {
                roomId = roomId / 10000;
            }

            // A zero id or a room that is not double-landlord is logged and no request is sent.
            if (roomId ==0 || !RoomMgr.Instance.isDLJDRoom(roomId))
            {
                Debug.Log($"<color=red>双地主 房间信息不正确！roomId ： </color>{roomId}");
                return;
            }
            // The pre-conversion id is what gets recorded. The ToBigRoomId result is what the
            // session lookup and the request use.
            RoomMgr.Instance.SetCurRoomInfo(roomId,mixId);
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            session = RoomMgr.Instance.GetSessionsFromRoomId(roomId);

            // The laizi check takes priority over the session's play mode; the result is kept in
            // GaPlayMode.
            GaPlayMode = RoomMgr.Instance.isGoLaiziPlayMode(roomId) ? "combo_bomb_laizi" : session.playMode;

            var quickStart = (QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "").@params as QuickStartVo); //快速开始请求参数
            quickStart.playMode = GaPlayMode;
            // The request's segment is TABLE_STATE_IDLE, 10.
            quickStart.segment = TABLE_STATE_IDLE;
            quickStart.roomId = roomId;
            quickStart.mixId = mixId;
            quickStart.mingpaistart = mingpai;
            quickStart.innerTable = innerTable;

            // The built request is handed to RoomMgr to send; the user title request follows it.
            RoomMgr.Instance.SendReqCheckPOSAni(quickStart, "normal");

            //快开请求结束后，去请求该用户头衔信息
            Singleton<UserTitleMgr>.Instance.SendReqUserTitle();
            

            if (DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>() == false)
                DDZUIMgr.Instance.OpenWindow<UITableJD_DoubleLandlord>();
        }
        #endregion

        /// <summary>
        /// Checks left, then right, then self, so if two seat fields hold the same id the earlier
        /// match wins; an unmatched id gives -1.
        /// </summary>
        public int SeatIdToIntSeatPosition(int seatId)
        {
            if (seatId == leftSeatId)
            {
                return 1002;
            }
            else if (seatId == rightSeatId)
            {
                return 1003;
            }
            else if (seatId == mySeatId)
            {
                return 1001;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Needs gameWinData to be set. Builds a position-to-win map and a position-to-chip map,
        /// then hands both to the gold-fly effect.
        /// </summary>
        public void PlayGameWinGoldFly()
        {
            var isWinDict = new Dictionary<int, bool>(); //是否赢了
            // Super mode: the winSeat position is set true, then each id in loseSeatList is set
            // false. Positions in neither list stay absent from the map, and selfIsWin keeps its
            // old value if winSeat matches no local seat.
            if (isDoubleDizhu == 1) //超级双地主
            {
                int sbWinSeatId = gameWinData.winSeat;
                var sbLoseSeatIdList = gameWinData.loseSeatList;

                if (mySeatId == sbWinSeatId)
                {
                    isWinDict[1001] = true;
                    selfIsWin = true;
                }
                else if (leftSeatId == sbWinSeatId)
                {
                    isWinDict[1002] = true;
                    selfIsWin = false;
                }
                else if (rightSeatId == sbWinSeatId)
                {
                    isWinDict[1003] = true;
                    selfIsWin = false;
                }
                for (int i = 0; i < sbLoseSeatIdList.Count; i++)
                {
                    if (mySeatId == sbLoseSeatIdList[i])
                    {
                        isWinDict[1001] = false;
                    }
                    else if (leftSeatId == sbLoseSeatIdList[i])
                    {
                        isWinDict[1002] = false;
                    }
                    else if (rightSeatId == sbLoseSeatIdList[i])
                    {
                        isWinDict[1003] = false;
                    }
                }
            }
            else if (gameWinData.dizhuwin == 1) //普通双地主地主胜利
            {
                if (mySeatId == dizhuSeatId)
                {
                    isWinDict[1001] = true;
                    isWinDict[1002] = false;
                    isWinDict[1003] = false;
                    selfIsWin = true;
                }
                else if (leftSeatId == dizhuSeatId)
                {
                    isWinDict[1001] = false;
                    isWinDict[1002] = true;
                    isWinDict[1003] = false;
                    selfIsWin = false;
                }
                else if (rightSeatId == dizhuSeatId)
                {
                    isWinDict[1001] = false;
                    isWinDict[1002] = false;
                    isWinDict[1003] = true;
                    selfIsWin = false;
                }
            }
            else //普通双地主 农民胜利
            {
                if (mySeatId == dizhuSeatId) //地主持牌 农民赢
                {
                    isWinDict[1001] = false;
                    isWinDict[1002] = true;
                    isWinDict[1003] = true;
                    selfIsWin = false;
                }
                else if (leftSeatId == dizhuSeatId)//农民胜利
                {
                    isWinDict[1001] = true;
                    isWinDict[1002] = false;
                    isWinDict[1003] = true;
                    selfIsWin = true;
                }
                else if (rightSeatId == dizhuSeatId)
                {
                    isWinDict[1001] = true;
                    isWinDict[1002] = true;
                    isWinDict[1003] = false;
                    selfIsWin = true;
                }
            }

            // Every position gets an entry, even one missing from isWinDict.
            var changeVaule = new Dictionary<int, long>();
            changeVaule[1001] = GetChangeChipBySeatId(mySeatId);
            changeVaule[1002] = GetChangeChipBySeatId(leftSeatId);
            changeVaule[1003] = GetChangeChipBySeatId(rightSeatId);

            DLJDTableFxCtrl.Instance.PlayFxGoldFly(isWinDict, changeVaule);
        }

        /// <summary>
        /// Reads the first element of gameWinData.seat1 to seat4 for seat ids 1 to 4 and converts
        /// it with Convert.ToInt64; any other id returns 0.
        /// </summary>
        public long GetChangeChipBySeatId(int seatId)
        {
            long retChip = 0;
            switch (seatId)
            {
                case 1:
                    retChip = Convert.ToInt64(gameWinData.seat1[0]);
                    break;
                case 2:
                    retChip = Convert.ToInt64(gameWinData.seat2[0]);
                    break;
                case 3:
                    retChip = Convert.ToInt64(gameWinData.seat3[0]);
                    break;
                case 4:
                    retChip = Convert.ToInt64(gameWinData.seat4[0]);
                    break;
            }
            return retChip;
        }
    }
}
