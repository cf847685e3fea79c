/*
 * Runs one game mode's table for a single player. It registers handlers on QMsgService and sends
 * the quick-start request, and it handles each incoming packet in one of two ways. Packets of type
 * table_info and table_call, and queue-entry packets for long-wang-dou rooms, are only put in
 * actionList. Purchase, scoreboard and rank replies are handled at once with tips and EventCenter
 * events. The public fields hold the table state, such as seat ids, the landlord seat and the
 * end-of-game data. The seat mapping and the gold-fly logic read these fields, so they must be set
 * before those methods are called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using QFramework;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Table = DDZ.Table;
using DDZ;


namespace DDZ
{
    /// <summary>
    /// One instance through MonoSingleton, so every caller reads and writes the same seat ids,
    /// flags and queued packets.
    /// </summary>
    public class LWDManager : MonoSingleton<LWDManager>
    {
        [HideInInspector]
        public int jiabeiMulti = 1;

        public int mySeatJiabei = 1;

        public int leftSeatJiabei = 1;

        public int rightSeatJiabei = 1;

        public int curTopState;

        /// <summary>
        /// Of these table states, only TABLE_STATE_IDLE is read in this class, as the segment sent
        /// with the quick-start request.
        /// </summary>
        public const int TABLE_STATE_IDLE = 10;//集结等待约牌
        public const int TABLE_STATE_USER_DIZHU = 15;//用户抢地输的状态
        public const int TABLE_STATE_USER_JIABEI = 18;//用户加倍状态
        public const int TABLE_STATE_PLAYING = 20;//游戏状态
        public const int TABLE_STATE_WAITING_START = 99;//约牌不足倒计时,切换房间界面
        public const int TABLE_STATE_FINAL = 199;//牌局结束状态

        public const int ST_NULL = -1;
        public const int ST_IDLE = 0;
        public const int ST_CALL = 15;
        public const int ST_JIABEI = 18;
        public const int ST_READY = 20;
        public const int ST_PLAYING = 30;
        public const int ST_FINAL = 199;


        public List<int> topcards = new List<int>();

        [HideInInspector]
        public bool canShowDesignationAni = true;//允许显示指派动画


        public bool callModeGrab;//是否是抢地主模式
        public bool calledGrab;//当前叫的地主是否抢地主

        public int leftGender;
        public int rightGender;
        public int showSpecialBgMusicThreshold = 2;//判断小于等于2倍。

        public int myGender;
        public int called;
        public bool isMyOutTurn;
        public bool isNewRound;
        //仅在倍数为0时更新，是否可以点抓牌
        public int canCatchCardsServer;

        public Table.TableInfo tableInfo;
        public Table.TableCallGameReady gameReady;
        public Table.TableSeat showSeatInfo;
        public Dictionary<int, Table.TableSeat> tableseatDict;
        /// <summary>
        /// FIFO queue of raw packets added by the table_info, table_call and room-queue handlers;
        /// no method in this class takes packets out of it.
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();

        public Table.JiabeiInfo myJiabeiInfo;
        public Table.TableCallGameWin gameWinData;
        public GameFinishGaSendInfo gameFinishGaInfo;

        public int topCardTypeId;
        public int topBombTypeId; //炸弹类型(用于GA统计)
        public int topSeatId;
        /// <summary>
        /// Guard flags so that repeated register calls do not add the same handler to QMsgService
        /// twice.
        /// </summary>
        bool isregmsg = false;
        bool isRegistRoom = false;

        public bool inGame = false;
        public bool inTable = false;
        public bool inQuene = false;
        public int innerTable = 0;

        public bool hasSuperJiabei;

        public int mySeatId;
        public int leftSeatId;
        public int rightSeatId;

        public int dizhuSeatId;

        public int ccrc;
        public List<List<int>> tips;
        public bool canJiabei;
        public int multi;

        public bool selfIsWin;

        public TableGetScoreboardTablePluginInfoResult tableGetScoreboardTablePluginInfo;
        public TableBuyCoin tableBuyCoinInfo;

        public VideoRankData videoRankData;

        public string GaPlayMode;

        public bool isAntiCheating; //是否开启验牌

        public UI.Sessions session = null;

        public bool isGoLaiziPlayMode
        {
            get;
            set;
        }

        public void RegisterMsg()
        {
            // Makes the call idempotent: the five handlers and the window check run only on the
            // first call after construction or after UNRegisterMsg.
            if (isregmsg) return;
            isregmsg = true;

            QMsgService.Instance.RegisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.RegisterMsg("table_call", RecvMsg_TableCall_Handler);
            // RegisterRoomMsg has its own flag, so the room handler is still added only once even
            // if RegisterRoomMsg was called on its own before this.
            RegisterRoomMsg();
            QMsgService.Instance.RegisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.RegisterMsg("dizhu", ProcessMsg_DiZhu);

            // Opens the table window only when it is not already active, so a repeated
            // registration does not open a second window.
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableLongWangDou>())
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableLongWangDou>();
        }

        public void RegisterRoomMsg()
        {
            if (isRegistRoom) return;
            isRegistRoom = true;

            QMsgService.Instance.RegisterMsg("room", ProcessMsg_Room);
        }

        public void UNRegisterMsg()
        {
            // Does nothing unless RegisterMsg has run; it clears both flags so that the next
            // RegisterMsg adds all five handlers again.
            if (!isregmsg) return;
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
            // Stores the packet without handling it, so table info keeps its arrival order with
            // the other queued packets.
            actionList.Enqueue(netpackage);
        }

        private void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }

        public void ProcessMsg_Room(TMsgBody netpackage)
        {
            // Each guard returns quietly, so a packet without a RoomCmdPackage payload has no
            // effect.
            if (netpackage == null) return;
            if (netpackage.registerObj == null) return;
            RoomCmdPackage cmd = netpackage.registerObj as RoomCmdPackage;
            if (cmd == null) return;
            RoomCmdResult result = cmd.result;
            // The current room is updated for every room result, before the action is checked,
            // even for actions that are ignored below.
            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(result.roomId, result.mixId);

            // Only a queue-entry reply for a long-wang-dou room is acted on; every other room
            // action stops after the room info update.
            if (result.action.Equals("enter_room_queue"))
            {
                if (MonoSingleton<RoomMgr>.Instance.isLongWangDouRoom(result.roomId))//龙王斗
                {
                    actionList.Enqueue(netpackage);
                    inQuene = true;

                    // The same result object goes to both anchor managers, so both see the reply
                    // for this match.
                    SniperAnchorMgr.Instance.supeiResult = result;

                    //网络卡顿情况下，匹配界面消失并未请求玩家上锚点，这时快速匹配并进入游戏，导致匹配界面消失、不请求上锚点且不显示锚点
                    DefendingAnchorMgr.Instance._supeiResult = result;
                    // Passes enableBaseCardItem with the event, so listeners can tell whether the
                    // base-card item applies.
                    EventCenter.Instance.SendEvent(EventEnum.SHOW_AIRCRAFT_ANCHOR, result.enableBaseCardItem);
                }
            }
        }

        public void ProcessMsg_Table(TMsgBody netpackage)
        {
            // Reads only two purchase actions; every other table action falls to the empty default
            // case.
            TableCmdPackage cmd = netpackage.registerObj as TableCmdPackage;
            TableCmdResult cmd_sc = cmd.result;
            string errMsg = null;

            switch (cmd_sc.action)
            {
                case "buySuperJiabei":
                 {
                        // A zero errCode means success and shows a fixed tip; any other value
                        // shows the server's errMsg.
                        if (cmd_sc.errCode == 0)
                        {
                            errMsg = "已自动使用超级加倍";
                        }
                        else
                        {
                            errMsg = cmd_sc.errMsg;
                        }
                        // When the server sends a failure with a null errMsg, no tip is shown.
                        if (errMsg != null)
                        {
                            GameCommon.ShowTips(errMsg);
                        }
                    }

                    break;
                case "buyBaseCardItem":
                    {
                        if (cmd_sc.errCode == 0)
                        {
                            errMsg = "已自动使用看底牌";
                            //显示牌型 - 倍数 - 看底牌Tip
                            ShowBaseCardParam showBaseCardParam = new ShowBaseCardParam();
                            // The base-card description and multiplier are sent on with the event
                            // for the operation buttons to use.
                            showBaseCardParam.bcdesc = cmd_sc.bcdesc;
                            showBaseCardParam.bcmulti = cmd_sc.bcmulti;

                            EventCenter.Instance.SendEvent(EventEnum.UPDATE_OP_BASE_BTN_STAUTS, showBaseCardParam);
                        }
                        else
                        {
                            errMsg = cmd_sc.errMsg;
                        }
                        if (errMsg != null)
                        {
                            GameCommon.ShowTips(errMsg);
                        }
                    }
                    break;


                default:
                    break;
            }
        }

        /// <summary>
        /// 处理非长房间内的消息
        /// </summary>
        /// <param name="netpackage"></param>
        public void ProcessMsg_DiZhu(TMsgBody netpackage)
        {
            // Dispatches on ActionName; actions not listed here are ignored.
            switch (netpackage.ActionName)
            {
                case "getScoreboardTablePluginInfo":
                case "table_pay_notify":
                    {
                        // The two grouped cases share one block, so this inner check picks which
                        // payload type to cast to.
                        if(netpackage.ActionName == "getScoreboardTablePluginInfo")
                        {
                            TableGetScoreboardTablePluginInfoPackage qp = netpackage.registerObj as TableGetScoreboardTablePluginInfoPackage;
                            tableGetScoreboardTablePluginInfo = qp.result;
                            EventCenter.Instance.SendEvent(EventEnum.SHOW_SCOREBOARD_TABLE_PLUGIN_INFO);
                        }
                        else if(netpackage.ActionName == "table_pay_notify")
                        {
                            TableGetScorePackage qp = netpackage.registerObj as TableGetScorePackage;
                            tableBuyCoinInfo = qp.result;
                            EventCenter.Instance.SendEvent(EventEnum.UPDATE_SCORE_ITEM);
                        }
                    }
                    break;
                case "bonusMatchRanks":
                case "systemCupMatchRanks":
                    {
                        // The cast happens before the branch because both rank actions carry the
                        // same package type.
                        VideoRankInfoPackage qp = netpackage.registerObj as VideoRankInfoPackage;
                        if(netpackage.ActionName == "bonusMatchRanks")
                        {
                            videoRankData = qp.result;
                            EventCenter.Instance.SendEvent(EventEnum.ON_GET_BONUS_RANK_FLIP);
                        }
                        else if(netpackage.ActionName == "systemCupMatchRanks")
                        {
                            // Bonus ranks always replace videoRankData, but cup ranks fill it only
                            // when it is null. For example, if bonus data arrives first, a later
                            // systemCupMatchRanks reply is dropped and no event is sent.
                            if (videoRankData == null)
                            {
                                videoRankData = qp.result;
                                EventCenter.Instance.SendEvent(EventEnum.ON_GET_BONUS_RANK_FLIP);
                            }
                        }
                    }
                    break;
            }
        }

        public void StartGame(bool mingpai = false)
        {
            // Starts with whatever room RoomMgr currently holds as the current room.
            StartGame(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<RoomMgr>.Instance.curMixId, mingpai);
        }

        public void StartGame(int roomId, string mixId, bool mingpai = false)
        {
            // Large ids are cut down by integer division; for example 12340001 becomes 1234 before
            // the room check.
            if (roomId > 10000000)
            {
                roomId = roomId / 10000;
            }
            
            // Room 0 and rooms that are not long-wang-dou rooms are logged and rejected, so no
            // request is sent and no state changes.
            if (roomId == 0 || !MonoSingleton<RoomMgr>.Instance.isLongWangDouRoom(roomId))
            {
                Debug.Log("<color=red>经典/不洗牌/疯狂炸弹 房间信息不正确！roomId ： </color>" + roomId.ToString());
                return;
            }

            // The reduced id is stored as the current room first; only after that is it turned
            // into the big room id used for the session lookup and the request.
            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(roomId, mixId);
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            session = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(roomId);

            // session.playMode is read only when the room is not in the laizi mode; the chosen
            // value is kept in GaPlayMode and sent as the request's playMode.
            GaPlayMode = MonoSingleton<RoomMgr>.Instance.isGoLaiziPlayMode(roomId) ? "combo_bomb_laizi" : session.playMode;

            QuickStartVo cmd = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "").@params as QuickStartVo;
            cmd.playMode = GaPlayMode;
            // The idle table state is sent as the segment of a fresh quick start.
            cmd.segment = TABLE_STATE_IDLE;
            cmd.roomId = roomId;
            cmd.mixId = mixId;
            cmd.mingpaistart = mingpai;
            // Sends whatever innerTable value another caller has set on this manager; it defaults
            // to 0.
            cmd.innerTable = this.innerTable;

            // RoomMgr sends the request, with the "normal" tag for its position-check animation.
            MonoSingleton<RoomMgr>.Instance.SendReqCheckPOSAni(cmd, "normal");

            //发送请求获取玩家称号_切场景游戏内称号文字消失修复
           UserTitleMgr.Instance.SendReqUserTitle();


            // Same window check as in RegisterMsg, so starting a game makes sure the table window
            // is open.
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableLongWangDou>())
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableLongWangDou>();
        }

        /// <summary>
        /// 获取服务端发送的SeatId转换为客户端智能设计的SeatId
        /// </summary>
        /// <param name="seatId">服务端发送的座位id</param>
        /// <returns>客户端智能设计的座位id</returns>
        public int SeatIdToIntSeatPosition(int seatId)
        {
            // Left is checked first, then right, then mine. If two stored ids are equal, as when
            // they are all still 0, left wins. An id that matches none of them returns -1.
            if (seatId == leftSeatId)
            {
                return TableSeatID.eLeft;
            }
            else if (seatId == rightSeatId)
            {
                return TableSeatID.eRight;
            }
            else if (seatId == mySeatId)
            {
                return TableSeatID.eMine;
            }

            return -1;
        }

        /// <summary>
        /// 游戏结束玩家金币飞动逻辑
        /// </summary>
        public void PlayGameWinGoldFly()
        {
            //计算胜负结果
            Dictionary<int, bool> winIndexDic = new Dictionary<int, bool>();
            // When dizhuwin is 1 only the landlord's position wins; otherwise both other positions
            // win. For example, with the left seat as landlord and dizhuwin 0, mine and right are
            // true, left is false, and selfIsWin is true.
            if (gameWinData.dizhuwin == 1)
            {
                if (mySeatId == dizhuSeatId)
                {
                    winIndexDic[TableSeatID.eMine] = true;
                    winIndexDic[TableSeatID.eLeft] = false;
                    winIndexDic[TableSeatID.eRight] = false;
                    selfIsWin = true;
                }
                else if (leftSeatId == dizhuSeatId)
                {
                    winIndexDic[TableSeatID.eMine] = false;
                    winIndexDic[TableSeatID.eLeft] = true;
                    winIndexDic[TableSeatID.eRight] = false;
                    selfIsWin = false;
                }
                else if (rightSeatId == dizhuSeatId)
                {
                    winIndexDic[TableSeatID.eMine] = false;
                    winIndexDic[TableSeatID.eLeft] = false;
                    winIndexDic[TableSeatID.eRight] = true;
                    selfIsWin = false;
                }
            }
            else
            {
                // If dizhuSeatId matches none of the three seat ids, the dictionary stays empty
                // and selfIsWin keeps its old value.
                if (mySeatId == dizhuSeatId)
                {
                    winIndexDic[TableSeatID.eMine] = false;
                    winIndexDic[TableSeatID.eLeft] = true;
                    winIndexDic[TableSeatID.eRight] = true;
                    selfIsWin = false;
                }
                else if (leftSeatId == dizhuSeatId)
                {
                    winIndexDic[TableSeatID.eMine] = true;
                    winIndexDic[TableSeatID.eLeft] = false;
                    winIndexDic[TableSeatID.eRight] = true;
                    selfIsWin = true;
                }
                else if (rightSeatId == dizhuSeatId)
                {
                    winIndexDic[TableSeatID.eMine] = true;
                    winIndexDic[TableSeatID.eLeft] = true;
                    winIndexDic[TableSeatID.eRight] = false;
                    selfIsWin = true;
                }
            }
            
            // Each client position gets the chip change of the server seat it holds, found through
            // GetChangeChipBySeatId.
            Dictionary<int, long> changeChips = new Dictionary<int, long>();
            changeChips[TableSeatID.eMine] = GetChangeChipBySeatId(mySeatId);
            changeChips[TableSeatID.eLeft] = GetChangeChipBySeatId(leftSeatId);
            changeChips[TableSeatID.eRight] = GetChangeChipBySeatId(rightSeatId);

            // The effect receives the win flags and chip amounts keyed by client position, not by
            // server seat id.
            LWDTableFxCtrl.Instance.PlayFxGoldFly(winIndexDic, changeChips);
        }
        /// <summary>
        /// 通过服务端发送的座位id获取金币的变化值
        /// </summary>
        public long GetChangeChipBySeatId(int seatId)
        {
            // Server seats 1 to 4 read the first element of seat1 to seat4 in gameWinData; any
            // other seat id returns 0.
            long changeChip = 0;
            switch (seatId)
            {
                case 1:
                    // Convert.ToInt64 turns the stored element into a long, so the chip change
                    // comes back as a long whatever type the element holds.
                    changeChip = System.Convert.ToInt64(gameWinData.seat1[0]);
                    break;
                case 2:
                    changeChip = System.Convert.ToInt64(gameWinData.seat2[0]);
                    break;
                case 3:
                    changeChip = System.Convert.ToInt64(gameWinData.seat3[0]);
                    break;
                case 4:
                    changeChip = System.Convert.ToInt64(gameWinData.seat4[0]);
                    break;
            }
            return changeChip;
        }
    }
}
