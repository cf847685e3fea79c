/*
 * Keeps the table state for one card-game mode as a singleton: seat ids and their screen
 * positions, identities, multipliers, the current top cards, and the settlement and scoreboard
 * data received from the server. RegisterMsg hooks five network message names and opens the table
 * window (or the guide window in guide mode), and UNRegisterMsg removes the same handlers; the
 * isregmsg flag keeps the two calls paired. Table-info and table-call packets, and the room packet
 * for entering a queue, are only appended to actionList and are not processed here. Room, table
 * and dizhu packets are handled directly, and they update fields or fire EventCenter events.
 * StartGame checks the room id, builds a quick_start request and sends it. After a game, the
 * settlement helpers turn gameWinData into win flags and gold changes for each on-screen position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using QFramework;
using System;
using Newtonsoft.Json;
using Spine.Unity;

namespace DDZ
{
    public class GDYManager : MonoSingleton<GDYManager>
    {
        public int curTopState;

        /// <summary>
        /// Table state codes. Several of them have the same value as an ST_ code below (10, 12, 15,
        /// 18, 20, 199), but RENSHU differs: 198 here against 21 for ST_RENSHU.
        /// </summary>
        public const int TABLE_STATE_IDLE = 10;
        public const int TABLE_STATE_WAITING_START = 11;
        public const int TABLE_STATE_READY = 12;
        public const int TABLE_STATE_USER_SELECT_CARDS = 13;
        public const int TABLE_STATE_USER_DISCARD_CARDS = 14;
        public const int TABLE_STATE_USER_DIZHU = 15;
        public const int TABLE_STATE_USER_JIABEI = 18;
        public const int TABLE_STATE_PLAYING = 20;
        public const int TABLE_STATE_RENSHU = 198;
        public const int TABLE_STATE_FINAL = 199;

        public Vector3 OUT_CARD_SCALE = new Vector3(0.9f, 0.9f, 0.9f);
        public float OUT_CARD_WIDTH = 166;
        public float OUT_CARD_HIGHT = 228;
        public float BAG_POSITION_ADD = 1;

        /// <summary>
        /// Per-player state codes. ST_NULL (-1) lies outside every table state value.
        /// </summary>
        public const int ST_NULL = -1;
        public const int ST_IDLE = 10;
        public const int ST_CALL = 15; //叫地主
        public const int ST_JIABEI = 18;
        public const int ST_READY = 12;
        public const int ST_PLAYING = 20; //模拟自己状态，不是桌子状态
        public const int ST_RENSHU = 21;
        public const int ST_FINAL = 199;

        public bool callModeGrab = false;
        public bool calledGrab = false;
        public int leftGender;
        public int rightGender;
        public int oppositeGender;
        public int myGender;
        public int called;

        public bool isMyOutTurn;

        public List<int> topcards = new List<int>();
        public bool isNewRound;

        public int myIdentity;
        /// <summary>
        /// Index 0 holds an empty string, so the three labels are at indices 1 to 3.
        /// </summary>
        public List<string> identityList = new List<string>()
        {
            "",
            "明地主",
            "暗地主",
            "农民"
        };

        public int brightIdentutyTime;

        //手上选择的牌,弹起来的牌
        public List<int> selectCards = new List<int>();//因为可以直接选牌再出，所以这个值应该等于手牌的值。
        //点击翻牌之后选择的牌
        public List<int> selectGetCards = new List<int>();
        //我手上的牌位置编号，叫牌后需重新排序后得到的牌
        public TableCallGameReady gameReady;

        //打出去的牌id
        public List<List<int>> discardCard = new List<List<int>>();

        public string upStairsTip;
        public int canCatchCardsServer;
        public int autoPass;

        public bool canShowDesignationAni = true;

        public TableCallBombSettle tableBombSettle;

        //桌子信息
        public TableInfo tableInfo;//暴露给其他类，数据格式不同，需要做解析

        public TableSeat showSeatInfo;

        public Dictionary<int, TableSeat> tableseatDict;

        #region - 新协议块
        /// <summary>
        /// FIFO queue of raw packets, kept in arrival order. It is filled by
        /// RecvMsg_TableInfo_Handler, RecvMsg_TableCall_Handler and ProcessMsg_Room, and nothing in
        /// this class dequeues from it.
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();
        public JiabeiInfo myJiabeiInfo;
        public TableCallGameWin gameWinData;

        // 记录当前房间顶牌牌型、比大小数值
        public int topCardTypeId;
        public int topCardPoint;
        public int topBombTypeId;
        public XLBankruptInfo bankruptInfo;
        #endregion


        /// <summary>
        /// Set by RegisterMsg and cleared by UNRegisterMsg, so repeated calls neither add handlers
        /// twice nor remove handlers that were never added.
        /// </summary>
        bool isregmsg = false;
        public bool inGame = false;
        public bool inTable = false;
        public bool inQuene = false;
        public int innerTable = 0;
        public bool hasSuperJiabei = false;

        public int mySeatId;  //当前位置 
        public int leftSeatId;//下家座位
        public int rightSeatId;//上家座位

        public int oppositeSeatId;  //对面的座位
        public int dizhuSeatId;
        public int anDizhuSeatId;
        public int dizhuCardNum;

        public int ccrc;      //确认秘钥？
        public List<List<int>> tips;//手牌提示（炸弹）

        //动态加倍
        public bool canJiabei;
        //癞子牌
        public int wildCard = -1;

        public HashSet<int> allWildSet = new HashSet<int>();
        
        /// <summary>
        /// The first entry is ST_RENSHU's value, 21, followed by 22 and 23.
        /// </summary>
        public List<int> duobaoCards = new() { ST_RENSHU, 22, 23 };

        // 跑得快结算
        public List<long> finalWinLoseChip = new List<long>();
        /// <summary>
        /// The multiplier fields start at 1, a neutral factor, and nothing in this class changes
        /// them.
        /// </summary>
        public long multi = 1;
        public int jiabeiMulti = 1;
        public int mySeatJiabei = 1;
        public int leftSeatJiabei = 1;
        public int rightSeatJiabei = 1;
        public int oppositeSeatJiabei = 1;

        public bool selfIsWin = false;

        //新版小局积分
        public TableGetScoreboardTablePluginInfoResult tableGetScoreboardTablePluginInfo;
        //买金币 礼包信息
        public TableBuyCoin tableBuyCoinInfo;
        //是否破产
        public bool isBankrupt = false;
        //是否新一轮
        public bool isBankruptNewRound = false;

        public int curRoomId = 0;
        public string curMixId = "";

        public List<string[]> scoreString;

        public string currentCoin = "0";

        /// <summary>
        /// Replaces the score records with an empty list, not null, and resets the coin text before
        /// sending the event, so listeners read the cleared values.
        /// </summary>
        public void ResetInfo()
        {
            scoreString = new List<string[]>();
            currentCoin = "0";
            EventCenter.Instance.SendEvent(DDZEvent.DDZ_ResetInfo);
        }

        public void ClearSniperResult()
        {
            SniperAnchorMgr.Instance.matchResult = null;
            SniperAnchorMgr.Instance.sniperTableResult = null;
        }

        /// <summary>
        /// When messages are already registered, the method returns at once and opens no window. In
        /// guide mode the guide table window opens and openCallback is never invoked. Otherwise
        /// openCallback runs only if UITableGDY was not already active and had to be opened by this
        /// call.
        /// </summary>
        public void RegisterMsg(Action openCallback = null)
        {
            if (isregmsg)
            {
                return;
            }
            isregmsg = true;
            QMsgService.Instance.RegisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.RegisterMsg("table_call", RecvMsg_TableCall_Handler);

            QMsgService.Instance.RegisterMsg("room", ProcessMsg_Room);
            QMsgService.Instance.RegisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.RegisterMsg("dizhu", ProcessMsg_DiZhu);

            if (GuideManager.Instance.isGuide)
            {
                if (!DDZUIMgr.Instance.GetWindowActive<GuideUITableGDY>())
                {
                    DDZUIMgr.Instance.OpenWindow<GuideUITableGDY>();
                }
                return;
            }

            if (!DDZUIMgr.Instance.GetWindowActive<UITableGDY>())
            {
                DDZUIMgr.Instance.OpenWindow<UITableGDY>(_ =>
                {
                    openCallback?.Invoke();
                });
            }
        }

        /// <summary>
        /// Removes the same five handlers that RegisterMsg added. Windows opened there stay open.
        /// </summary>
        public void UNRegisterMsg()
        {
            if (!isregmsg)
            {
                return;
            }
            isregmsg = false;
            QMsgService.Instance.UnregisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.UnregisterMsg("table_call", RecvMsg_TableCall_Handler);

            QMsgService.Instance.UnregisterMsg("room", ProcessMsg_Room);
            QMsgService.Instance.UnregisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.UnregisterMsg("dizhu", ProcessMsg_DiZhu);
        }

        #region - 协议处理
        /// <summary>
        /// Only queues the packet, so table-info and table-call messages are handled in arrival
        /// order together with the queued room packets.
        /// </summary>
        protected void RecvMsg_TableInfo_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }

        private void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }

        /// <summary>
        /// Returns 0 while scoreString is still null, before the first ResetInfo.
        /// </summary>
        public int scoreRecordsLength
        {
            get
            {
                return scoreString == null ? 0 : scoreString.Count;
            }
        }

        /// <summary>
        /// Every room message updates curRoomId, curMixId and RoomMgr's current room, whatever its
        /// action. Only "enter_room_queue" for a GanDengYan room also clears the sniper results,
        /// queues the packet, marks the queue as entered, and shares the result with both anchor
        /// managers.
        /// </summary>
        public void ProcessMsg_Room(TMsgBody netpackage)
        {
            RoomCmdResult resultData = (netpackage.registerObj as RoomCmdPackage).result;
            curRoomId = resultData.roomId;
            curMixId = resultData.mixId;
            RoomMgr.Instance.SetCurRoomInfo(resultData.roomId, resultData.mixId);
            if (resultData.action.Equals("enter_room_queue") && RoomMgr.Instance.isGanDengYanRoom(resultData.roomId))
            {
                ClearSniperResult();
                actionList.Enqueue(netpackage);
                inQuene = true;
                DefendingAnchorMgr.Instance._supeiResult = resultData;
                SniperAnchorMgr.Instance.supeiResult = resultData;
                EventCenter.Instance.SendEvent(DDZUIEvent.EnterRoom_Start, resultData.enableBaseCardItem);
            }
        }

        /// <summary>
        /// For buySuperJiabei, errCode 0 shows a fixed tip and any other code shows the server's
        /// errMsg; a null errMsg shows no tip. check_user_online reads roomId and tableId from
        /// tableInfo, so tableInfo must already be set.
        /// </summary>
        public void ProcessMsg_Table(TMsgBody netpackage)
        {
            TableCmdResult resultData = (netpackage.registerObj as TableCmdPackage).result;
            string SystemMessageText = null;
            switch (resultData.action)
            {
                case "buySuperJiabei":
                    {
                        if (resultData.errCode == 0)
                        {
                            SystemMessageText = "已自动使用超级加倍";
                        }
                        else
                        {
                            SystemMessageText = resultData.errMsg;
                        }
                        if (SystemMessageText != null)
                        {
                            GameCommon.ShowTips(SystemMessageText);
                        }
                    }
                    break;
                case "check_user_online":
                    RoomMgr.Instance.SendReviveCheckMsg(tableInfo.roomId, tableInfo.tableId);
                    break;
            }
        }

        /// <summary>
        /// Each action stores its parsed result first and then fires its UI event, so listeners
        /// read the new data. Other actions are ignored.
        /// </summary>
        public void ProcessMsg_DiZhu(TMsgBody netpackage)
        {
            var e = netpackage.ActionName;
            switch (e)
            {
                case "getScoreboardTablePluginInfo":
                    {
                        tableGetScoreboardTablePluginInfo = (netpackage.registerObj as TableGetScoreboardTablePluginInfoPackage).result;
                        EventCenter.Instance.SendEvent(DDZUIEvent.UpdateScoreRecords);
                        break;
                    }
                case "table_pay_notify":
                    {
                        tableBuyCoinInfo = (netpackage.registerObj as TableGetScorePackage).result;
                        EventCenter.Instance.SendEvent(DDZUIEvent.OpenBuyCoinPackage);
                        break;
                    }
            }
        }
        #endregion

        #region - 广播
        /// <summary>
        /// Code 1 maps to "female" and every other value, including 0, maps to "male".
        /// </summary>
        private static string GenderToString(int playerGender)
        {
            return playerGender == 1 ? "female" : "male";
        }

        /// <summary>
        /// Builds a voice asset name from the star count and the gender. For example, nXing 7 with
        /// gender 1 gives "table_voice_female_dbz_6". Values outside 5–10 return an empty string.
        /// </summary>
        public string GetXingZhaVoiceName(int nXing, int playerGender)
        {
            switch (nXing)
            {
                case 5:// 四带X；实则为5星炸弹
                    return "table_voice_" + GenderToString(playerGender) + "_dbz_3";
                case 6://5星炸弹
                    return "table_voice_" + GenderToString(playerGender) + "_dbz_5";
                case 7://6星炸弹
                    return "table_voice_" + GenderToString(playerGender) + "_dbz_6";
                case 8://10星炸弹
                    return "table_voice_" + GenderToString(playerGender) + "_dbz_10";
                case 9://9星炸弹
                    return "table_voice_" + GenderToString(playerGender) + "_gd_bomb9";
                case 10://10星炸弹
                    return "table_voice_" + GenderToString(playerGender) + "_gd_bomb10";
            }
            return "";
        }
        #endregion


        //发送请求的入口
        public void StartNewGame()
        {
            EventCenter.Instance.SendEvent(DDZEvent.UI_StartNewGame); //再开一局
        }

        /// <summary>
        /// Uses the room that RoomMgr currently holds, not curRoomId.
        /// </summary>
        public void StartGame(bool mingpai = false)
        {
            StartGame(RoomMgr.Instance.curRoomId, RoomMgr.Instance.curMixId, mingpai);
        }

        /// <summary>
        /// Ids above 10,000,000 are reduced by integer division by 10,000, so 12340001 becomes
        /// 1234. If the result is 0 or not a GanDengYan room, the method falls back to curRoomId
        /// and curMixId from the last room message, reduced the same way. If the id is still
        /// invalid, it logs an error and sends nothing.
        /// </summary>
        public void StartGame(int roomId, string mixId, bool mingpai = false)
        {
            if (roomId > 10000000)
            {
                roomId = roomId / 10000;
            }
            if (roomId == 0 || !RoomMgr.Instance.isGanDengYanRoom(roomId))
            {
                roomId = curRoomId;
                mixId = curMixId;
                if (roomId > 10000000)
                {
                    roomId /= 10000;
                }
            }

            if (roomId == 0 || !RoomMgr.Instance.isGanDengYanRoom(roomId))
            {
                QDebug.LogError("炸瞪眼 房间信息不正确！roomId ： " + roomId.ToString());
                return;
            }
            // The reduced id is stored as the current room before ToBigRoomId converts it for the
            // session lookup and the packet.
            RoomMgr.Instance.SetCurRoomInfo(roomId, mixId);
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sessions = RoomMgr.Instance.GetSessionsFromRoomId(roomId);

            
            // Takes the base quick_start package and fills its parameter object, which is cast to
            // QuickStartVo.
            var pack = QMessageTools
                .GetBaseSendPackage<QuickStartVo>("quick_start")
                .@params as QuickStartVo;
            pack.playMode = sessions.playMode;
            pack.segment = 10; //10代表炸瞪眼的段位
            pack.roomId = roomId;//这个值在发送协议层再去做处理
            pack.mixId = mixId;
            pack.mingpaistart = mingpai;
            pack.innerTable = innerTable;//内部桌号

            // The request is sent through RoomMgr with the "normal" tag, and the title request
            // follows it.
            RoomMgr.Instance.SendReqCheckPOSAni(pack, "normal");

            #region - 称号
            UserTitleMgr.Instance.SendReqUserTitle();
            #endregion

            // Opens the table window only when it is not already active, so a repeated start does
            // not open a second one.
            if (!DDZUIMgr.Instance.GetWindowActive<UITableGDY>())
            {
                DDZUIMgr.Instance.OpenWindow<UITableGDY>();
            }
        }

        /// <summary>
        /// Compares against left, right, opposite and then the player's own seat, so the first
        /// match wins if two stored ids are equal. An id that matches none returns -1.
        /// </summary>
        public int SeatIdToIntSeatPosition(int seatId)
        {
            if(seatId == leftSeatId)
            {
                return (int)PosType.LEFT;
            }
            else if(seatId == rightSeatId)
            {
                return (int)PosType.RIGHT;
            }
            else if(seatId == oppositeSeatId)
            {
                return (int)PosType.OPPOSITE;
            }
            else if(seatId == mySeatId)
            {
                return (int)PosType.MYSELF;
            }

            return -1;
        }

        /// <summary>
        /// Seat ids are one-based. A seat has won when its identity entry is 1.
        /// </summary>
        public bool CheckIsWin(int seatId)
        {
            return gameWinData.identity[seatId - 1] == 1;
        }

        /// <summary>
        /// Reads element 3 of the seat's settlement row. A seat counts as winning when that value,
        /// converted to long, is greater than 0.
        /// </summary>
        public bool CheckSettleIsWin(int seatId, List<List<object>> listSeat)
        {
            return Convert.ToInt64(listSeat[seatId - 1][3]) > 0;
        }

        /// <summary>
        /// The rows are listed in seat order, so row seatId-1 belongs to that seat. The win flags
        /// come from settlement element 3 and the gold from element 0, both keyed by screen
        /// position. selfIsWin uses the identity check instead.
        /// </summary>
        public void PlayGameWinGoldFly()
        {
            List<List<object>> listSeat = new List<List<object>>()
            {
                gameWinData.seat1,gameWinData.seat2,gameWinData.seat3,gameWinData.seat4
            };
            Dictionary<int, bool> isWinDict = new Dictionary<int, bool>()
            {
                [(int)PosType.MYSELF] = CheckSettleIsWin(mySeatId, listSeat),
                [(int)PosType.LEFT] = CheckSettleIsWin(leftSeatId, listSeat),
                [(int)PosType.RIGHT] = CheckSettleIsWin(rightSeatId, listSeat),
                [(int)PosType.OPPOSITE] = CheckSettleIsWin(oppositeSeatId, listSeat)
            };
            selfIsWin = CheckIsWin(mySeatId);

            Dictionary<int, long> seatIdToWinGold = new Dictionary<int, long>()
            {
                [(int)PosType.MYSELF] = GetChangeChipBySeatId(mySeatId),
                [(int)PosType.LEFT] = GetChangeChipBySeatId(leftSeatId),
                [(int)PosType.RIGHT] = GetChangeChipBySeatId(rightSeatId),
                [(int)PosType.OPPOSITE] = GetChangeChipBySeatId(oppositeSeatId)
            };

            GDYTableFxCtrl.Instance.PlayFxGoldFly(isWinDict, seatIdToWinGold);
        }

        /// <summary>
        /// Returns element 0 of the matching seat row. Seat ids other than 1–4 give 0.
        /// </summary>
        public long GetChangeChipBySeatId(int seatId)
        {
            long goldChange = 0;
            switch (seatId)
            {
                case 1:
                    goldChange = Convert.ToInt64(gameWinData.seat1[0]);
                    break;
                case 2:
                    goldChange = Convert.ToInt64(gameWinData.seat2[0]);
                    break;
                case 3:
                    goldChange = Convert.ToInt64(gameWinData.seat3[0]);
                    break;
                case 4:
                    goldChange = Convert.ToInt64(gameWinData.seat4[0]);
                    break;
            }
            return goldChange;
        }
    }
}
