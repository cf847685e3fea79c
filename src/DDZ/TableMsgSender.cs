/*
 * Builds and sends room and table requests for the card games. Each method takes a package from
 * QMessageTools.GetBaseSendPackage with a command and action, fills the typed params object and
 * hands it to QMsgService or, for quick starts, to RoomMgr.SendReqCheckPOSAni. The quick-start
 * overloads also update shared singletons around the send: StartupFundMgr's current room and mix,
 * RoomMgr's current room info, a play-mode event on EventCenter and, for one channel, a
 * live-streaming start message. The playMode overload first clears handlers on the game managers
 * through unRegisterMsg, then registers only the manager matching the mode. In-table actions all
 * use the table_call command and identify the table by room id, table id and seat id.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using QFramework;
using EvmeTia;
using UnityEngine;
using DDZ.UI;

namespace DDZ
{

    public class TableMsgSender
    {

        private static TableMsgSender _instance;
        /// <summary>
        /// The constructor is private, so Instance is the only way to get an object; it is built on
        /// first access.
        /// </summary>
        public static TableMsgSender Instance { get { return _instance ?? (_instance = new TableMsgSender()); } }
        private TableMsgSender()
        {
        }



        /// <summary>
        /// 再来一局的快开请求
        /// </summary>
        public void SendReqContinueStart(bool mingPaiStart = false)
        {
            // Resolves to the overload that takes playMode, because the third argument is a
            // string. Room and mix come from RoomMgr and the mode from HallInfo's saved quick
            // start, so that overload's innerTable stays 0 and its click location and ticket stay
            // empty.
            SendMsg_QuickStart(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<RoomMgr>.Instance.curMixId, HallInfo.Instance.quickStart.secondHallPlayMode, mingPaiStart);
        }

        /// <summary>
        /// Asks the server to refresh one table; only roomId and tableId are filled, under the game
        /// command with the refresh_table action.
        /// </summary>
        public void SendMsg_RefrashTable(int roomId, long tableId)
        {
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<RefrashTableQueryVo>("game", "refresh_table");
            // The params object is read back as the VO type requested from GetBaseSendPackage, so
            // its fields can be set in place before the package is sent.
            RefrashTableQueryVo refrashTableQueryVo = baseNetSendPackage.@params as RefrashTableQueryVo;
            refrashTableQueryVo.tableId = tableId;
            refrashTableQueryVo.roomId = roomId;
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        /// <summary>
        /// 登录完成后，进入快速开始
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="mixId"></param>
        /// <param name="mingpaiStart"> 是否明牌开局或者直接开始</param>
		public void SendMsg_QuickStart(int roomId, string mixId = "", bool mingpaiStart = false, bool isReconnect = false)
        {
            // StartupFundMgr is told the target room and mix before the request is built,
            // whichever send path is taken below.
            MonoSingleton<StartupFundMgr>.Instance.CurRoomId = roomId;
            MonoSingleton<StartupFundMgr>.Instance.CurMixId = mixId;
            var req = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "");
            QuickStartVo queryParams = req.@params as QuickStartVo;
            queryParams.mixId = mixId;
            queryParams.roomId = roomId;
            queryParams.mingpaistart = mingpaiStart;
            // On reconnect the request goes straight to QMsgService; otherwise it is passed to
            // RoomMgr.SendReqCheckPOSAni with the normal tag. This overload sets neither playMode
            // nor segment on the request.
            if (isReconnect)
            {
                QMsgService.Instance.SendMsg(req);
            }
            else
            {
                MonoSingleton<RoomMgr>.Instance.SendReqCheckPOSAni(queryParams, "normal");
            }   
            // RoomMgr's current room is set after the request is handed off. The play mode is then
            // looked up from RoomMgr's sessions, and the null-conditional leaves playMode null
            // when no session is found for the room.
            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(roomId, mixId);       
            var playMode = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(roomId)?.playMode;
            // For a room RoomMgr reports through isJDRoom, JingdianManager gets the looked-up
            // mode, which may be null.
            if (MonoSingleton<RoomMgr>.Instance.isJDRoom(roomId))
            {
                MonoSingleton<JingdianManager>.Instance.GaPlayMode = playMode;
            }
            // GoFast rooms register both GoFast handlers here; these two managers are not among
            // those unRegisterMsg clears.
            if (MonoSingleton<RoomMgr>.Instance.isGoFastRoom(roomId))
            {

                Singleton<GoFastContrlMgr>.Instance.RegisterMsg();
                MonoSingleton<GoFastManager>.Instance.RegisterMsg();
            }
            // Event 2924 is raised only when a mode was found, unlike the playMode overloads
            // below, which always raise it.
            if (playMode != null)
            {
                EventCenter.Instance.SendEvent(2924, playMode);
            }
            // Only for the channel name matched here, a live-streaming start is sent with 1 when
            // that channel's control flag is on and 2 when it is off.
            if (Singleton<AppInfoManager>.Instance.GetChannelName().Equals("TUYOOZB"))
            {
                int isControlled = MonoSingleton<TalnotiaZBControlMgr>.Instance.IsZBControlOn ? 1 : 2;
                MonoSingleton<LiveStreamingMgr>.Instance.SendMsgStartLiveo(isControlled, true);
            }

        }
        /// <summary>
        /// Calls UNRegisterMsg on seventeen game-mode managers. The playMode quick start calls this
        /// before registering a single manager. XLManager and the GoFast managers are not in this
        /// list.
        /// </summary>
        public void unRegisterMsg()
        {
            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
            MonoSingleton<Normal4Manager>.Instance.UNRegisterMsg();
            MonoSingleton<MatchTableManager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
            MonoSingleton<TALVARIOManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager_XL>.Instance.UNRegisterMsg();
            MonoSingleton<DDZGuanEggManager>.Instance.UNRegisterMsg();
            MonoSingleton<DLJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZSuperGuanEggManager>.Instance.UNRegisterMsg();
            MonoSingleton<WuWangZhaManager>.Instance.UNRegisterMsg();
            MonoSingleton<LWDManager>.Instance.UNRegisterMsg();
            MonoSingleton<DarkCardManager>.Instance.UNRegisterMsg();
        }
        /// <summary>
        /// 登录完成后，进入快速开始
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="mixId"></param>
        /// <param name="playMode"></param>
        /// <param name="mingpaiStart"> 是否明牌开局或者直接开始</param>
		public void SendMsg_QuickStart(int roomId, string mixId, string playMode, bool mingpaiStart = false, int innerTable = 0, string quickStartT = "", string ticketId = "")
        {
            // Unlike the overload above, this one has no reconnect path and always goes through
            // SendReqCheckPOSAni. It also fills playMode, the click location from quickStartT,
            // innerTable, the entry ticket from ticketId and a fixed segment of 10.
            MonoSingleton<StartupFundMgr>.Instance.CurRoomId = roomId;
            MonoSingleton<StartupFundMgr>.Instance.CurMixId = mixId;
            var req = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "");
            QuickStartVo queryParams = req.@params as QuickStartVo;
            queryParams.mixId = mixId;
            queryParams.roomId = roomId;
            queryParams.playMode = playMode;
            queryParams.clickLoc = quickStartT;
            queryParams.innerTable = innerTable;
            queryParams.segment = 10;
            queryParams.mingpaistart = mingpaiStart;
            queryParams.enterRoomTicket = ticketId;
            MonoSingleton<RoomMgr>.Instance.SendReqCheckPOSAni(queryParams, "normal");

            // Here the live-streaming start is sent before RoomMgr's current room is set, the
            // reverse of the order in the overload above.
            if (Singleton<AppInfoManager>.Instance.GetChannelName().Equals("TUYOOZB"))
            {
                int isControlled = MonoSingleton<TalnotiaZBControlMgr>.Instance.IsZBControlOn ? 1 : 2;
                MonoSingleton<LiveStreamingMgr>.Instance.SendMsgStartLiveo(isControlled, true);
            }
            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(roomId, mixId);
            // Raised unconditionally, so listeners receive playMode even when it is null or empty.
            EventCenter.Instance.SendEvent(2924, playMode);

        }

        /// <summary>
        /// 登录成功后 依赖playMode进入快速开始
        /// </summary>
        /// <param name="playMode"></param>
        public void SendMsg_QuickStart(string playMode)
        {
            // This overload sets no room or mix id, so StartupFundMgr and RoomMgr's current room
            // are left unchanged; only playMode and segment 10 go into the request.
            var req = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "");
            QuickStartVo queryParams = req.@params as QuickStartVo;
            queryParams.playMode = playMode;
            queryParams.segment = 10;
            // The mode event is raised before any handler switch or send.
            EventCenter.Instance.SendEvent(2924, playMode);

            // Every manager in unRegisterMsg is cleared first, so only the manager picked below
            // gets registered by this call. For example, "bomb" clears all seventeen, sets
            // JingdianManager.GaPlayMode to "bomb" and registers JingdianManager alone.
            unRegisterMsg();
            if (playMode == "pdk")
            {
                MonoSingleton<PaodekuaiManager>.Instance.RegisterMsg();
            }
            else if (playMode == "123" || playMode == "bomb" || playMode == "fkzd")
            {
                // Three modes share JingdianManager, which is told which of them is active before
                // its handlers register.
                MonoSingleton<JingdianManager>.Instance.GaPlayMode = playMode;
                MonoSingleton<JingdianManager>.Instance.RegisterMsg();
            }
            else if (playMode == "tiandi_laizi")
            {
                MonoSingleton<TiandilaiziManager>.Instance.RegisterMsg();
            }
            else if (playMode == "erdou")
            {
                MonoSingleton<ErDouManager>.Instance.RegisterMsg();
            }
            else if (playMode == "normal4")
            {
                MonoSingleton<Normal4Manager>.Instance.RegisterMsg();
            }
            else if (playMode == "xueliubabao")
            {
                MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
                MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
                MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();
                MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
                MonoSingleton<TALVARIOManager>.Instance.UNRegisterMsg();
                MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
                MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
                MonoSingleton<Normal4Manager>.Instance.UNRegisterMsg();
                MonoSingleton<DarkCardManager>.Instance.UNRegisterMsg();
                // This branch ends by registering XLManager with a null argument; XLManager is not
                // among the managers unRegisterMsg clears.
                MonoSingleton<XLManager>.Instance.RegisterMsg(null);
            }
            else if (playMode == "BigBang")
            {
                MonoSingleton<DDZBigBangManager>.Instance.RegisterMsg();
            }
            // Reached for every playMode, including one that matches no branch; in that case the
            // request goes out with none of the branch managers registered by this call. Sending
            // comes last, after the chosen manager's handlers are in place.
            MonoSingleton<RoomMgr>.Instance.SendReqCheckPOSAni(queryParams, "normal");

        }


        /// <summary>
        /// Leaves the room RoomMgr currently records, reading curRoomId and curMixId at call time;
        /// the request is sent directly, not through SendReqCheckPOSAni.
        /// </summary>
        public void SendMsg_RoomLeave()
        {
            var req = QMessageTools.GetBaseSendPackage<RoomLeaveVo>("room_leave", "");
            (req.@params as RoomLeaveVo).roomId = MonoSingleton<RoomMgr>.Instance.curRoomId;
            (req.@params as RoomLeaveVo).mixId = MonoSingleton<RoomMgr>.Instance.curMixId;
            QMsgService.Instance.SendMsg(req);

        }

        /// <summary>
        /// 操作 叫/不叫
        /// </summary>
        /// <param name="num"></param>
        /// <param name="RoomId"></param>
        /// <param name="TableId"></param>
        /// <param name="MySeatId"></param>
        public void SendMsg_CardCall(int num, int RoomId, long TableId, int MySeatId)
        {
            // num is sent as the call value of the call action and is not range-checked here.
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<TableCallCallActionVo>("table_call", "call");
            TableCallCallActionVo tableCallCallActionVo = baseNetSendPackage.@params as TableCallCallActionVo;
            tableCallCallActionVo.roomId = RoomId;
            tableCallCallActionVo.tableId = TableId;
            tableCallCallActionVo.seatId = MySeatId;
            tableCallCallActionVo.call = num;
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        public void SendMsg_BawangCall(int roomId, long tableId, int seatId)
        {
            // The bawang call carries only the table and seat, with no value field.
            BaseNetSendPackage req = QMessageTools.GetBaseSendPackage<TableCallBawangCallActionVo>("table_call", "bawang_call");
            TableCallBawangCallActionVo body = req.@params as TableCallBawangCallActionVo;
            body.roomId = roomId;
            body.tableId = tableId;
            body.seatId = seatId;
            QMsgService.Instance.SendMsg(req);
        }
        /// <summary>
        /// 操作 出牌
        /// </summary>
        /// <param name="cards"></param>
        /// <param name="RoomId"></param>
        /// <param name="TableId"></param>
        /// <param name="MySeatId"></param>
        public void SendMsg_PlayCard(List<int> cards, int RoomId, long TableId, int MySeatId, int ccrc)
        {
            // This overload leaves cardTypeId and lockIds unset; the cards list reference is
            // stored as passed, not copied.
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<TableCallCardActionVo>("table_call", "card");
            TableCallCardActionVo tableCallCardActionVo = baseNetSendPackage.@params as TableCallCardActionVo;
            tableCallCardActionVo.roomId = RoomId;
            tableCallCardActionVo.tableId = TableId;
            tableCallCardActionVo.seatId = MySeatId;
            tableCallCardActionVo.cards = cards;
            tableCallCardActionVo.ccrc = ccrc;
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        /// <summary>
        /// 操作 出牌
        /// </summary>
        /// <param name="cards"></param>
        /// <param name="RoomId"></param>
        /// <param name="TableId"></param>
        /// <param name="MySeatId"></param>
        public void SendMsg_PlayCard(List<int> cards, int RoomId, long TableId, int MySeatId, int ccrc, int cardType, List<int> lockIds = null)
        {
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<TableCallCardActionVo>("table_call", "card");
            TableCallCardActionVo tableCallCardActionVo = baseNetSendPackage.@params as TableCallCardActionVo;
            tableCallCardActionVo.roomId = RoomId;
            tableCallCardActionVo.tableId = TableId;
            tableCallCardActionVo.seatId = MySeatId;
            tableCallCardActionVo.cards = cards;
            tableCallCardActionVo.ccrc = ccrc;
            // Card type and lockIds are added here, and lockIds is assigned even when null or
            // empty; SendMsg_PlayCardSuperGuan instead omits an empty list.
            tableCallCardActionVo.cardTypeId = cardType;
            tableCallCardActionVo.lockIds = lockIds;

            QMsgService.Instance.SendMsg(baseNetSendPackage);

        }

        public void SendBankrupt(string actionName, int roomId, long tableId, int seatId)
        {
            // The caller supplies the action name, which is logged first. The card action VO is
            // reused with only room, table and seat filled, so its cards fields stay unset.
            QDebug.Log("SendBankrupt:" + actionName);
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<TableCallCardActionVo>("table_call", actionName);
            TableCallCardActionVo tableCallCardActionVo = baseNetSendPackage.@params as TableCallCardActionVo;
            tableCallCardActionVo.roomId = roomId;
            tableCallCardActionVo.tableId = tableId;
            tableCallCardActionVo.seatId = seatId;
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }


        public void SendMsg_PlayCardSuperGuan(List<int> cards, int RoomId, long TableId, int MySeatId, int ccrc, int cardType, List<int> lockId)
        {
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<TableCallCardActionVo>("table_call", "card");
            TableCallCardActionVo tableCallCardActionVo = baseNetSendPackage.@params as TableCallCardActionVo;
            tableCallCardActionVo.roomId = RoomId;
            tableCallCardActionVo.tableId = TableId;
            tableCallCardActionVo.seatId = MySeatId;
            tableCallCardActionVo.cards = cards;
            tableCallCardActionVo.ccrc = ccrc;
            tableCallCardActionVo.cardTypeId = cardType;
            // lockId must be non-null because Count is read on it; an empty list leaves lockIds at
            // its default instead of sending an empty list.
            if (lockId.Count > 0) tableCallCardActionVo.lockIds = lockId;


            QMsgService.Instance.SendMsg(baseNetSendPackage);

        }

        /// <summary>
        /// 加倍
        /// </summary>
        /// <param name="multi"></param>
        /// <param name="RoomId"></param>
        /// <param name="TableId"></param>
        /// <param name="MySeatId"></param>
        public void SendMsg_JiaBei(int multi, int RoomId, long TableId, int MySeatId)
        {

            // multi is sent as the jiabei value without checks.
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<TableCallJiabeiActionVo>("table_call", "jiabei");
            TableCallJiabeiActionVo tableCallJiabeiActionVo = baseNetSendPackage.@params as TableCallJiabeiActionVo;
            tableCallJiabeiActionVo.roomId = RoomId;
            tableCallJiabeiActionVo.tableId = TableId;
            tableCallJiabeiActionVo.seatId = MySeatId;
            tableCallJiabeiActionVo.jiabei = multi;
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }




        /// <summary>
        /// 取消自动出牌
        /// </summary>
        /// <param name="RoomId"></param>
        /// <param name="TableId"></param>
        /// <param name="MySeatId"></param>
        public void SendMsg_CancelRobot(int RoomId, long TableId, int MySeatId)
        {
            // The robot action carries no on/off value, only the table and seat.
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<TableCallRobotActionVo>("table_call", "robot");
            TableCallRobotActionVo tableCallRobotActionVo = baseNetSendPackage.@params as TableCallRobotActionVo;
            tableCallRobotActionVo.roomId = RoomId;
            tableCallRobotActionVo.tableId = TableId;
            tableCallRobotActionVo.seatId = MySeatId;
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }



        /// <summary>
        /// 明牌
        /// </summary>
        /// <param name="num"></param>
        /// <param name="RoomId"></param>
        /// <param name="TableId"></param>
        /// <param name="MySeatId"></param>
        public void SendMsg_BrightIdentity(int num, int RoomId, long TableId, int MySeatId)
        {
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<TableBrightActionVo>("table_call", "reveal");
            TableBrightActionVo tableBrightActionVo = baseNetSendPackage.@params as TableBrightActionVo;
            tableBrightActionVo.roomId = RoomId;
            tableBrightActionVo.tableId = TableId;
            tableBrightActionVo.seatId = MySeatId;
            // num goes into isReveal as an int, under the reveal action.
            tableBrightActionVo.isReveal = num;
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }






        /// <summary>
        /// 三人斗地主换牌
        /// </summary>
        /// <param name="cardsList">牌</param>
        /// <param name="RoomId"></param>
        /// <param name="TableId"></param>
        /// <param name="MySeatId"></param>
        public void SendMsg_SelectCards(List<int> cardsList, int RoomId, long TableId, int MySeatId)
        {
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<TableSelectCardsActionVo>("table_call", "exchange_cards");
            TableSelectCardsActionVo tableSelectCardsActionVo = baseNetSendPackage.@params as TableSelectCardsActionVo;
            tableSelectCardsActionVo.roomId = RoomId;
            tableSelectCardsActionVo.tableId = TableId;
            tableSelectCardsActionVo.seatId = MySeatId;
            // The chosen cards go out under exchange_cards; the list is neither copied nor checked
            // for size here.
            tableSelectCardsActionVo.cards = cardsList;
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }



        /// <summary>
        /// 三人斗地主丢牌
        /// </summary>
        /// <param name="cardsList">牌</param>
        /// <param name="RoomId"></param>
        /// <param name="TableId"></param>
        /// <param name="MySeatId"></param>
        public void SendMsg_DiscardCards(List<int> cardsList, int RoomId, long TableId, int MySeatId)
        {
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<TableDiscardCardsActionVo>("table_call", "discard_cards");
            // The discard request uses its own VO type despite the local variable's name, sent
            // with the discard_cards action.
            TableDiscardCardsActionVo tableSelectCardsActionVo = baseNetSendPackage.@params as TableDiscardCardsActionVo;
            tableSelectCardsActionVo.roomId = RoomId;
            tableSelectCardsActionVo.tableId = TableId;
            tableSelectCardsActionVo.seatId = MySeatId;
            tableSelectCardsActionVo.cards = cardsList;
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }
    }
}
