/*
 * Drives a dark-card table session from the client side. RegisterMsg adds the network handlers and
 * opens the table or guide window. Incoming table_info and table_call messages are only buffered
 * into two paired queues, while table and room messages are acted on directly. Outgoing start,
 * play, auto-play and round-flow requests are built from the stored table info and seat ids.
 * ResetInfo and ResetInfoByRoundEnd clear per-game and per-round state, and UNRegisterMsg removes
 * the handlers and empties the queues.
 */
using DDZ.Bridge;
using DG.Tweening;
using LitJson;
using QFramework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace DDZ.UI
{
    public partial class DarkCardManager : MonoSingleton<DarkCardManager>
    {
        #region 牌桌状态
        public const int TABLE_STATE_IDLE = 0x0A; //空闲


        public const int TABLE_STATE_PLAYING = 0x14;//出牌中


        public const int TABLE_STATE_ROUND_END = 0x1E;//回合结束


        public const int TABLE_STATE_BANKRUPT = 0x1F;//破产


        public const int TABLE_STATE_GAME_END = 0x28;//完成游戏

        public bool hasBombInRound;//轮次结束位置是否有炸弹

        /// <summary>
        /// 角色状态
        /// </summary>
        public const int ST_IDLE = 0x00; // 空闲
        public const int ST_ROUND_START = 9;

        public const int ST_START_OUT_CARD = 0x0A; // 开始出牌
        public const int ST_SELECT_CARD = 11; // 可以出牌，选牌中......

        public const int ST_OUT_CARD = 0x14; // 已出牌
        public const int ST_SHOW_CARD = 21;
        public const int ST_BATTLE = 30;
        public const int ST_CHARGING = 40; // 充值中

        public const int ST_BANKRUPT = 50; // 破产
        /// <summary>
        /// Set back to ST_IDLE by ResetInfoByRoundEnd, and so by ResetInfo too.
        /// </summary>
        public int MyCurState = ST_IDLE;  // 自己的状态

        public int ccrc = 0; // 牌桌状态改变次数

        #endregion

        #region 进局需要处理的事情
        public bool inGame;//在进入牌局之后需要处理的一些信息，在牌桌信息服务端返回时候做检查
        public bool inTable;//是否刚从房间进入牌桌UI

        #endregion

        public const float otherHandCardWidth = 45f;

        public const float otherHandCardHeight = 61f;

        public VideoRankData videoRankData;
        public const string DARK_CARD_GUIDE = "DARK_CARD_GUIDE";

        /// <summary>
        /// Guards RegisterMsg and UNRegisterMsg so handlers are added at most once and removed only
        /// after being added.
        /// </summary>
        bool isregmsg = false;

        public TableCallCardsRateResult cardsRateResult;
        public TableCallRoundStartResult roundStartResult;
        public TableCallDarkCardLiangPaiResult liangPaiResult;
        public Dictionary<int, DarkCardSeatInfo> roundStartCardsDic;

        public DarkCardStarTip darkCardStarTip;

        public DarkCardTopTipsResult darkCardTopTipsResult;
        public DarkCardGameOverInfo gameOverInfo;

        public bool showBankruptWindow = true;

        /// <summary>
        /// When true, RegisterMsg skips adding the room handler; UNRegisterMsg clears it.
        /// </summary>
        bool isRegisterRoom;

        /// <summary>
        /// Copied into each quick_start request by SendStartGame.
        /// </summary>
        public int innerTable = 0;

        #region 托管
        /// <summary>
        /// Both flags are cleared by ResetInfo; SendTuoGuan sends a request but changes neither.
        /// </summary>
        public bool isTuoGuan;
        public bool canTuoGuan;
        #endregion

        //是否能显示结算弹窗
        public bool canShowJiesuan = true;
        /// <summary>
        /// Set true when an enter_room_queue result arrives while the dark-card table window is
        /// open.
        /// </summary>
        public bool inQuene;


        /// <summary>
        /// The guide branch returns early, so it neither sets isDarkCardStarRoom nor runs
        /// openCallback. openCallback also does not run when UITableDarkCard is already open.
        /// </summary>
        public void RegisterMsg(System.Action openCallback = null)
        {
            if (isregmsg)
            {
                Debug.Log("直接返回");
                return;
            }
            isregmsg = true;

            QMsgService.Instance.RegisterMsg("table_info", RecvMsg);
            QMsgService.Instance.RegisterMsg("table_call", RecvMsg);
            QMsgService.Instance.RegisterMsg("table", ProcessMsg_Table);

            if (!isRegisterRoom)
            {
                QMsgService.Instance.RegisterMsg("room", ProcessMsg_Room);
            }

            #region 暗牌教学局逻辑
            // Guide mode takes over only while its window is closed; a call with it already open
            // falls through to the normal table path.
            if (MonoSingleton<GuideManager>.Instance.isGuide && !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableDarkCard>())
            {
                GameCommon.ColorDebug("fenrovia say 开始暗牌教学局");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<GuideUITableDarkCard>();
                return;
            }
            #endregion

            // Checked against RoomMgr.curRoomId, so the current room must be set before this call.
            isDarkCardStarRoom = MonoSingleton<RoomMgr>.Instance.isDarkCardStarRoom(MonoSingleton<RoomMgr>.Instance.curRoomId);//判断是否是暗牌傲视探星房间

            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableDarkCard>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableDarkCard>((_) =>
                {
                    openCallback?.Invoke();
                });
            }
        }

        /// <summary>
        /// Only check_user_online is handled: it has RoomMgr send a revive check for the current
        /// table, so tableInfo must already be set. Other actions are ignored.
        /// </summary>
        public void ProcessMsg_Table(TMsgBody netpackage)
        {
            TableCmdPackage registerObj = netpackage.registerObj as TableCmdPackage;
            TableCmdResult tableResult = registerObj.result;
            string action = tableResult.action;
            switch (action)
            {
                case "check_user_online":
                    {
                        MonoSingleton<RoomMgr>.Instance.SendReviveCheckMsg(tableInfo.roomId, tableInfo.tableId);
                        break;
                    }
            }
        }

        /// <summary>
        /// Removes all four handlers and clears both queues together so they stay paired. A second
        /// call returns at once.
        /// </summary>
        public void UNRegisterMsg()
        {
            if (!isregmsg) return;
            isregmsg = false; 
            isRegisterRoom = false;
            QMsgService.Instance.UnregisterMsg("table_info", RecvMsg);
            QMsgService.Instance.UnregisterMsg("table_call", RecvMsg);
            QMsgService.Instance.UnregisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.UnregisterMsg("room", ProcessMsg_Room);

            Debug.Log("清理网络记录");
            actionList.Clear();
            actionListState.Clear();
        }

        /// <summary>
        /// Every room result records its room and mix ids. The queue state, the copies given to the
        /// two anchor managers and the event are only for enter_room_queue, matched by ordinal
        /// comparison, while the table window is open.
        /// </summary>
        public void ProcessMsg_Room(TMsgBody netpackage)
        {
            if (netpackage == null || netpackage.registerObj == null) return;
            RoomCmdPackage msg = netpackage.registerObj as RoomCmdPackage;
            if (msg == null) return;

            RoomCmdResult result = msg.result;
            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(result.roomId, result.mixId);
            if (result.action.Equals("enter_room_queue", System.StringComparison.Ordinal) && MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableDarkCard>())
            {
                inQuene = true;
                Singleton<SniperAnchorMgr>.Instance.supeiResult = result;
                Singleton<DefendingAnchorMgr>.Instance._supeiResult = result;
                EventCenter.Instance.SendEvent(UIEventType.DarkCard_Enter_Quene);
            }
        }
        /// <summary>
        /// Wraps _isDarkCardStarRoom and logs every read and write.
        /// </summary>
        public bool isDarkCardStarRoom//判断是否是暗牌傲视探星房间
        {
            get
            {
                GameCommon.ColorDebug("fenrovia say _isDarkCardStarRoom get :" + _isDarkCardStarRoom);
                return _isDarkCardStarRoom;
            }
            set
            {
                GameCommon.ColorDebug("fenrovia say _isDarkCardStarRoom set :" + value);
                _isDarkCardStarRoom = value;
            }
        }

        /// <summary>
        /// Full reset for a new game: runs the round-end reset first, then clears auto-play flags,
        /// score rows, chip total, designation flag and health points.
        /// </summary>
        public void ResetInfo()
        {
            ResetInfoByRoundEnd();
            canTuoGuan = false;
            isTuoGuan = false;
            scoreString = new List<List<string>>();
            totalDeltaChip = 0;
            canShowDesignationAni = true;
            preHealthPoints = new List<int>() { 0, 0, 0, 0 };
        }

        /// <summary>
        /// Round-level reset only; ResetInfo calls it as its first step.
        /// </summary>
        public void ResetInfoByRoundEnd()
        {
            hasBombInRound = false;
            MyCurState = ST_IDLE;
            showBankruptWindow = true;
        }

        public int scoreRecordsLength { get { return scoreString == null ? 0 : scoreString.Count; } }

        //客户端摆放位置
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
            else if (seatId == oppositeSeatId)
            {
                return 1004;
            }
            Debug.Log("<color=red>没找到座位</color>");
            return -1;
        }

        #region 网络消息 
        /// <summary>
        /// actionList holds raw messages. actionListState holds, at the same position, 1 if the
        /// game was in the background when the message arrived and 0 otherwise. Both are always
        /// enqueued together, so dequeuing them in step yields matching pairs.
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();
        public Queue<int> actionListState = new Queue<int>();

        /// <summary>
        /// Does not process the message; it only records it with its background flag.
        /// </summary>
        protected void RecvMsg(TMsgBody netpackage)
        {
            // 存储接收到的消息
            actionList.Enqueue(netpackage);
            actionListState.Enqueue(MonoSingleton<GameMgr>.Instance.IsInBackground() ? 1 : 0);
        }

        /// <summary> 提供模拟消息 </summary>
		public IEnumerator LoadConfig(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                GameCommon.ColorDebug($"fenrovia say path is null");
                yield break;
            }
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(path, typeof(TextAsset), (txt) =>
            {
                string msg = (txt as TextAsset).text;
                string[] lines = msg.Split(new char[] { '\n' });
                TMsgBody tmpbody = new TMsgBody();
                JsonData jsonObject = JsonMapper.ToObject(lines[0]);
                QDebug.Log(CATEGORY.GUIDE, $"引导消息派发: {lines[0]}");
                string name = jsonObject["cmd"].ToString();
                tmpbody.Name = name;
                tmpbody.ActionName = LitJsonEX.GetString(jsonObject, "result", "action");
                var typeRegister = QMessageTools.GetTypeRegisterType(tmpbody.Name, tmpbody.ActionName);
                // The same line is parsed a second time, now into the registered type; the as cast
                // gives null if that type is not a BaseNetReadPackage.
                tmpbody.registerObj = JsonMapper.ToObject(lines[0], typeRegister) as BaseNetReadPackage;
                actionList.Enqueue(tmpbody);
                actionListState.Enqueue(MonoSingleton<GameMgr>.Instance.IsInBackground() ? 1 : 0);
            });
        }
        #endregion

        #region 暗牌独有逻辑

        /// <summary>
        /// Each seat defaults to 1; the left operator reads leftGender through GetMySex.
        /// </summary>
        public int myGender = 1;
        public int leftGender = 1;
        public int rightGender = 1;
        public int oppositeGender = 1;

        /// <summary>
        /// Uses the room and mix ids currently held by RoomMgr.
        /// </summary>
        public void SendStartGame()
        {
            SendStartGame(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<RoomMgr>.Instance.curMixId);
        }

        /// <summary>
        /// Sends a quick_start request with the session's play mode, segment 10 and innerTable,
        /// then requests user titles, refreshes the star-room flag and opens the table window if it
        /// is closed. An id that is zero or not a dark-card room only logs.
        /// </summary>
        public void SendStartGame(int roomId, string mixId)
        {
            // Ids above 10000000 are shortened by integer division, so 12340005 becomes 1234.
            if (roomId > 10000000)
            {
                roomId /= 10000;
            }

            if (roomId == 0 || !MonoSingleton<RoomMgr>.Instance.isDarkCardRoom(roomId))
            {
                Debug.Log("<color=red>房间信息不正确！roomId ： </color>" + roomId);
                return;
            }

            // SetCurRoomInfo receives the short id, while the request, session lookup and
            // star-room check use the id after ToBigRoomId.
            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(roomId, mixId);
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            Sessions session = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(roomId);
            QuickStartVo vo = (QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "").@params as QuickStartVo);
            vo.playMode = session.playMode;
            vo.segment = 10;
            vo.roomId = roomId;
            vo.mixId = mixId;
            vo.innerTable = innerTable;
            MonoSingleton<RoomMgr>.Instance.SendReqCheckPOSAni(vo);
            Singleton<UserTitleMgr>.Instance.SendReqUserTitle();

            // 是否是暗牌傲视探星房间
            isDarkCardStarRoom = MonoSingleton<RoomMgr>.Instance.isDarkCardStarRoom(roomId);

            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableDarkCard>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableDarkCard>();
            }
        }

        /// <summary>
        /// Sends the chosen cards for mySeatId. roomId comes from RoomMgr.curRoomId here, while the
        /// other table senders take it from tableInfo.
        /// </summary>
        public void SendChuPai(List<int> cards)
        {
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<DarkCardOutCardVo>("table_call", "dc_out_card");

            DarkCardOutCardVo vo = pkg.@params as DarkCardOutCardVo;
            vo.cards = cards;
            vo.tableId = tableInfo.tableId;
            vo.roomId = MonoSingleton<RoomMgr>.Instance.curRoomId;

            vo.seatId = mySeatId;
            QMsgService.Instance.SendMsg(pkg);
        }

        /// <summary>
        /// The parameter shadows the isTuoGuan field; only the request is sent, and the field is
        /// left unchanged.
        /// </summary>
        public void SendTuoGuan(bool isTuoGuan)
        {
            Debug.Log($"发送托管{isTuoGuan}");
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<DarkCardRobotVo>("table_call", "dc_robot");

            DarkCardRobotVo vo = pkg.@params as DarkCardRobotVo;
            vo.tableId = tableInfo.tableId;
            vo.roomId = tableInfo.roomId;
            vo.seatId = mySeatId;
            vo.tuoGuan = isTuoGuan;
            QMsgService.Instance.SendMsg(pkg);
        }

        /// <summary>
        /// Asks the server to advance the round, identified only by table and room.
        /// </summary>
        public void SendRoundFlow()
        {
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<DarkCardRoundFlowVo>("table_call", "dc_round_flow");
            DarkCardRoundFlowVo vo = pkg.@params as DarkCardRoundFlowVo;
            vo.tableId = tableInfo.tableId;
            vo.roomId = tableInfo.roomId;
            QMsgService.Instance.SendMsg(pkg);
        }

        #endregion

        #region 牌桌人员管理逻辑

        /// <summary>
        /// Server seat ids for the four table positions; SeatIdToIntSeatPosition and the send
        /// methods rely on them.
        /// </summary>
        public int mySeatId;
        public int rightSeatId;
        public int oppositeSeatId;
        public int leftSeatId;

        #endregion
    }
}
