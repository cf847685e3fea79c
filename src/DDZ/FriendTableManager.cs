/*
 * Client side of the friend-room feature: sends create, enter, invite, apply, ready, disband,
 * continue and round-detail requests and handles the server's replies. Replies on "dizhu" and
 * "table" are handled from Init for the singleton's lifetime. "table_call" replies arrive only
 * between DYRegisterMsg and UNDYRegisterMsg. Each handler stores the latest result in a public
 * field that windows read, then opens a window or raises an EventCenter event. Incoming invites
 * and applies are queued in lists, and the Show and close methods reopen the matching window while
 * its queue still has entries.
 */
using System.Collections.Generic;
using UnityEngine;
using DDZ.UI;

namespace DDZ
{
    public class FriendTableManager : Singleton<FriendTableManager>
    {
        public enum InviteType
        {
            InviteNone,
            InviteWx,
            InviteGamePlayer
        }
        public InviteType invite = InviteType.InviteNone;
        public int inviteUid = 0;
        /// <summary>
        /// Set when an accepted apply reply arrives while at the friend table, just before the
        /// current room's disband is requested. Nothing in this class clears it.
        /// </summary>
        public bool waitingAddFt = false;
        /// <summary>
        /// Guards DYRegisterMsg and UNDYRegisterMsg so the table_call handler is subscribed at most
        /// once and unsubscribed only when subscribed.
        /// </summary>
        bool isregmsg = false;

        public FtGetConfResult ftGetConfResult;
        public FtCreateResult ftCreateResult;
        public FtReqDisbindResult ftReqDisbindResult;
        public FtReqDisbindAnswerResult ftReqDisbindAnswerResult;
        public FtGetRoundsInfoResult ftGetRoundsInfoResult;
        public FtInviteResult ftInviteResult;
        public FtApplyResult ftApplyResult;
        public FtReplyResult ftReplyResult;
        public FtFriendListResult ftFriendListResult;
        public FriendList friendList;
        /// <summary>
        /// When true, the next non-null ft_get_conf reply opens UIJipaiqiGiftView instead of the
        /// room window and resets this flag.
        /// </summary>
        public bool getJPQGift = false;

        /// <summary>
        /// Queued invites. Every accepted ft_invite is appended, and nothing in this class removes
        /// entries.
        /// </summary>
        public List<FtInviteResult> ftInviteResultList = new List<FtInviteResult>();
        public List<FtApplyResult> ftApplyResultList = new List<FtApplyResult>();

        public bool isFriendTable = false;

        protected override void Init()
        {
            // Unlike table_call, these two subscriptions are never removed by this class.
            QMsgService.Instance.RegisterMsg("dizhu", FTDiZhu);
            QMsgService.Instance.RegisterMsg("table", FTTable);
        }

        public void DYRegisterMsg()
        {
            // A repeated call is a no-op, so the handler is never added twice.
            if (isregmsg) return;
            isregmsg = true;
            QMsgService.Instance.RegisterMsg("table_call", FTTableCall);
        }

        public void UNDYRegisterMsg()
        {
            if (!isregmsg) return;
            isregmsg = false;
            QMsgService.Instance.UnregisterMsg("table_call", FTTableCall);
        }

        public void FTTable(TMsgBody netpackage)
        {
            string action = netpackage.ActionName;
            switch (action)
            {
                case "get_rounds_info":
                    {
                        // Only get_rounds_info is handled on this channel. The round view opens on
                        // every such reply, including the one FriendTableJiesuanManager requests
                        // after a hand.
                        ftGetRoundsInfoResult = (netpackage.registerObj as FtGetRoundsInfoPackage).result;
                        DDZUIMgr.Instance.OpenWindow<UI.UIFriendJiesuanRoundView>();
                    }
                    break;
            }
        }

        public void FTTableCall(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "ft_req_disbind":
                    {
                        ftReqDisbindResult = (netpackage.registerObj as FtReqDisbindPackage).result;
                        // The seat that asked for the disband gets the send view, and every other
                        // seat gets the read view for answering.
                        if (ftReqDisbindResult.seatId == FriendJingdianManager.Instance.mySeatId)
                        {
                            DDZUIMgr.Instance.OpenWindow<UI.UIDissolveSendView>();
                        }
                        else
                        {
                            DDZUIMgr.Instance.OpenWindow<UI.UIDissolveReadView>();
                        }
                    }
                    break;
                case "ft_req_disbind_answer":
                    {
                        ftReqDisbindAnswerResult = (netpackage.registerObj as FtReqDisbindAnswerPackage).result;
                        // The answer is only stored and announced; reacting to it is up to the
                        // event's listeners.
                        EventCenter.Instance.SendEvent(GameEvent.table_friend_game_jiesan_answer);
                    }
                    break;
                // Accepted and ignored here.
                case "ft_disbind":
                    break;
                case "ft_continue":
                    {
                        FtContinueResult rlt = (netpackage.registerObj as FtContinuePackage).result;
                        // Only code 0 restarts and closes the settlement window; any other code
                        // leaves it open.
                        if (rlt.code == 0)
                        {
                            EventCenter.Instance.SendEvent(GameEvent.table_friend_game_restart);
                            DDZUIMgr.Instance.CloseWindow<UI.UIFriendJiesuanView>();
                        }
                    }
                    break;
            }
        }

        public void FTDiZhu(TMsgBody netpackage)
        {
            string action = netpackage.ActionName;
            switch (action)
            {
                case "ft_get_conf":
                    {
                        ftGetConfResult = (netpackage.registerObj as FtGetConfPackage).result;
                        // A null result does nothing: no window, no event and no friend-list
                        // request.
                        if (ftGetConfResult != null)
                        {
                            if (getJPQGift)
                            {
                                DDZUIMgr.Instance.OpenWindow<UI.UIJipaiqiGiftView>();
                                getJPQGift = false;
                                // This break leaves the whole switch, so the gift path skips the
                                // room event, room window, PlayerPrefs flag and friend-list
                                // request.
                                break;
                            }

                            EventCenter.Instance.SendEvent(GameEvent.table_friend_create_ui_open);
                            DDZUIMgr.Instance.OpenWindow<UI.UIFriendRoomView>();
                            // The only value ever written to this key here is 1.
                            PlayerPrefs.SetInt("firstshow_FriendRoom", 1);

                            // Friend list type 1 is requested each time the room window opens, and
                            // its reply raises table_friend_list.
                            SendMsg_GetFriendList(1);
                        }
                    }
                    break;
                case "ft_create":
                    {
                        ftCreateResult = (netpackage.registerObj as FtCreatePackage).result;
                        // Only code -1 counts as failure, and that failure is silent. Every other
                        // code raises the created event.
                        if (ftCreateResult.code != -1)
                        {
                            EventCenter.Instance.SendEvent(GameEvent.table_friend_create_ok);
                        }
                    }
                    break;
                case "ft_enter":
                    {
                        FtEnterResult rlt = (netpackage.registerObj as FtEnterPackage).result;
                        //需要显示错误信息
                        if (rlt.code == -1)
                        {
                            GameCommon.ShowTips(rlt.info);
                        }
                    }
                    break;

                case "ft_invite":
                    {
                        // Invites are dropped without being stored while in a table game or while
                        // any of the four DefendingAnchor windows is open. Return here has the
                        // same effect as break.
                        if (TableManager.Instance.IsInTableGame() ||
                            DDZUIMgr.Instance.GetWindowActive<DDZ.UI.UIDefendingAnchorMainView>() ||
                            DDZUIMgr.Instance.GetWindowActive<DDZ.UI.UIDefendingAnchorMatchingRadarView>() ||
                            DDZUIMgr.Instance.GetWindowActive<DDZ.UI.UIDefendingAnchorSelectView>() ||
                            DDZUIMgr.Instance.GetWindowActive<DDZ.UI.UIDefendingAnchorResultView>())
                        {
                            return;
                        }

                        // ftInviteResult always holds the newest invite, while the list keeps
                        // every queued one.
                        ftInviteResult = (netpackage.registerObj as FtInvitePackage).result;
                        ftInviteResultList.Add(ftInviteResult);
                        ShowInvitationView();
                    }
                    break;

                case "ft_reply":
                    {
                        ftReplyResult = (netpackage.registerObj as FtReplyPackage).result;
                        // replyType 0 is what SendMsg_ReplyApply sends, so only code 1 with
                        // replyType 0 triggers a join. Other replies are stored and nothing more.
                        if (ftReplyResult.code == 1 && ftReplyResult.replyType == 0)
                        {
                            // At a friend table, the current room is first asked to disband and
                            // waitingAddFt records the pending join; otherwise replyFtId is
                            // entered at once.
                            if (DDZUIMgr.Instance.GetWindowActive<DDZ.UI.UIFriendTableJD>())
                            {
                                waitingAddFt = true;
                                SendMsg_ReqDisbandFriendRoom(
                                    FriendJingdianManager.Instance.tableInfo.roomId,
                                    FriendJingdianManager.Instance.tableInfo.tableId,
                                    FriendJingdianManager.Instance.mySeatId);
                            }
                            else
                            {
                                SendMsg_EnterFriendRoom(ftReplyResult.replyFtId);
                            }
                        }
                    }
                    break;

                case "ft_get_friendList":
                    {
                        ftFriendListResult = (netpackage.registerObj as FtFriendListPackage).result;
                        EventCenter.Instance.SendEvent(GameEvent.table_friend_list);
                    }
                    break;
                case "friendUpdate":
                    {
                        friendList = (netpackage.registerObj as FtUpdateFriendInfoPackage).result;
                    
                        // Updates are merged only after a non-empty friend list has loaded;
                        // friendList keeps the latest update either way.
                        if (ftFriendListResult != null && ftFriendListResult.friendList.Count > 0)
                        {
                            for (int i = 0; i < ftFriendListResult.friendList.Count; i++)
                            {
                                FriendList friend = ftFriendListResult.friendList[i];
                                if (friend.userId == friendList.userId)
                                {
                                    // Remove followed by Insert at i keeps the updated friend in
                                    // the same position. The break stops at the first matching
                                    // userId. If nothing matches, the list is unchanged but
                                    // table_friend_list_update is still sent.
                                    ftFriendListResult.friendList.Remove(friend);
                                    ftFriendListResult.friendList.Insert(i, friendList);
                                    break;
                                }
                            }
                            EventCenter.Instance.SendEvent(GameEvent.table_friend_list_update);
                        }
                    }
                    break;

                case "ft_apply":
                    {
                        ftApplyResult = (netpackage.registerObj as FtApplyPackage).result;
                        // Type 1 is queued and shown in the apply window, and type 2 shows only a
                        // tip with the sender's name. Any other type is just stored in
                        // ftApplyResult.
                        if (ftApplyResult.type == 1)
                        {
                            ftApplyResultList.Add(ftApplyResult);
                            ShowApplyGameView();
                        }
                        else if (ftApplyResult.type == 2)
                        {
                            GameCommon.ShowTips(string.Format("您的好友{0}想和您一起约局斗地主", ftApplyResult.name));
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 获取好友房配置
        /// </summary>
        public void SendMsg_GetFtConfig()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "ft_get_conf");
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 创建好友房
        /// </summary>
        /// <param name="nround"></param>
        /// <param name="goodcard"></param>
        public void SendMsg_CreateFriendRoom(int nround, int goodcard, int grad, int pokermode)
        {
            // Only the round count, goodCard, grab and pokerMode come from the caller; every other
            // conf field is fixed below.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DizhuFtcreateActionVo>("dizhu", "ft_create");
            DizhuFtcreateActionVo vo = package.@params as DizhuFtcreateActionVo;
            //是否看视屏开房间 0开房间
            vo.byVedio = 0;
            //好友房配置
            vo.conf = new FtcreateConf();
            //轮数
            vo.conf.nRound = nround;
            //双炸规则(废弃项)
            vo.conf.@double = 0;
            //玩法类型，1无双规则 2双倍规则
            vo.conf.playMode = "123";
            //赖子规则开关
            vo.conf.goodCard = goodcard;
            //房间类型classic or matching
            vo.conf.roomType = "classic";
            //开启语音
            vo.conf.voice = 1;
            //开启文字语言
            vo.conf.chat = 1;
            //开启出牌倒计时
            vo.conf.opTime = 15;
            //是否枪庄模式
            vo.conf.grab = grad;
            //是否霸王模式
            vo.conf.pokerMode = pokermode;

            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 请求断开下盘记录
        /// </summary>
        public void SendMsg_GameReCordClose()
        {
            // No vo fields are set, so the request carries only its channel and action name.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<BaseSendActionVoImpl>("dizhu", "ft_gameRecord_close");
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 进入好友房
        /// </summary>
        /// <param name="ftId"></param>
        public void SendMsg_EnterFriendRoom(string ftId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<TableFtenterActionVo>("dizhu", "ft_enter");
            TableFtenterActionVo vo = package.@params as TableFtenterActionVo;
            // The same id goes into both ftId and inviteId.
            vo.ftId = ftId;
            vo.inviteId = ftId;

            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 准备好
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="tableId"></param>
        /// <param name="seatId"></param>
        public void SendMsg_TableCallReady(int roomId, long tableId, int seatId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<TableCallReadyActionVo>("table_call", "ready");
            TableCallReadyActionVo vo = package.@params as TableCallReadyActionVo;
            vo.roomId = roomId;
            vo.tableId = tableId;
            vo.seatId = seatId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 申请解散好友
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="tableId"></param>
        /// <param name="seatId"></param>
        public void SendMsg_ReqDisbandFriendRoom(int roomId, long tableId, int seatId)
        {
            // The ft_req_disbind reply reaches FTTableCall only after DYRegisterMsg, and that
            // reply is what opens the send or read disband view.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<TableCallFtDisbandActionVo>("table_call", "ft_req_disbind");
            TableCallFtDisbandActionVo vo = package.@params as TableCallFtDisbandActionVo;
            vo.roomId = roomId;
            vo.tableId = tableId;
            vo.seatId = seatId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 回复解散好友房 1 同意 0不同意
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="tableId"></param>
        /// <param name="seatId"></param>
        public void SendMsg_AnswerDisbandFriendRoom(int roomId, long tableId, int seatId, int answer)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<TableAFAnswerActionVo>("table_call", "ft_req_disbind_answer");
            TableAFAnswerActionVo vo = package.@params as TableAFAnswerActionVo;
            vo.roomId = roomId;
            vo.tableId = tableId;
            vo.seatId = seatId;
            vo.answer = answer;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 继续好友房
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="tableId"></param>
        /// <param name="seatId"></param>
        public void SendMsg_ContinueFriendRoom(int roomId, long tableId, int seatId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<TableCallFtcontinueActionVo>("table_call", "ft_continue");
            TableCallFtcontinueActionVo vo = package.@params as TableCallFtcontinueActionVo;
            vo.roomId = roomId;
            vo.tableId = tableId;
            vo.seatId = seatId;
            // byVedio is fixed at 0 here, as in room creation.
            vo.byVedio = 0;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 获取每一局详情
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="tableId"></param>
        /// <param name="seatId"></param>
        public void SendMsg_GetRoundsInfo(int roomId, long tableId, int seatId)
        {
            // Sent on "table", whose handler is registered in Init, so the reply opens the round
            // view even without DYRegisterMsg.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<TableFtRoundsInfoActionVo>("table", "get_rounds_info");
            TableFtRoundsInfoActionVo vo = package.@params as TableFtRoundsInfoActionVo;
            vo.roomId = roomId;
            vo.tableId = tableId;
            vo.seatId = seatId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 请求好友列表
        /// </summary>
        /// <param name="friendType"></param>
        public void SendMsg_GetFriendList(int friendType)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<FriendListVo>("dizhu", "ft_get_friendList");
            (package.@params as FriendListVo).friendType = friendType;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 邀请好友加入房间
        /// </summary>
        /// <param name="toUid"></param>
        /// <param name="ftId"></param>
        /// <param name="desc"></param>
        public void SendMsg_Invite(int toUid, string ftId, string desc)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DizhuInviteActionVo>("dizhu", "ft_invite");
            DizhuInviteActionVo vo = package.@params as DizhuInviteActionVo;
            vo.toUserId = toUid;
            vo.ftId = ftId;
            // tab is fixed at 1 for both invites and applies.
            vo.tab = 1;
            vo.desc = desc;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 回复邀请 1同意 0拒绝
        /// </summary>
        /// <param name="toUid"></param>
        /// <param name="ftId"></param>
        /// <param name="rejectHim"></param>
        /// <param name="code"></param>
        public void SendMsg_ReplyInvite(int toUid, string ftId, int rejectHim, int code)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DizhuInviteReplyActionVo>("dizhu", "ft_reply");
            DizhuInviteReplyActionVo vo = package.@params as DizhuInviteReplyActionVo;
            vo.toUserId = toUid;
            vo.ftId = ftId;
            vo.code = code;
            // replyType 1 marks an invite reply that carries the room in ftId, and FTDiZhu does
            // nothing further when such a reply comes back.
            vo.replyType = 1;
            vo.rejectHim = rejectHim;
            QMsgService.Instance.SendMsg(package);
        }
        public void SendMsg_ReplyApply(int toUid, string ftId, int rejectHim, int code)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DizhuInviteReplyActionVo>("dizhu", "ft_reply");
            DizhuInviteReplyActionVo vo = package.@params as DizhuInviteReplyActionVo;
            vo.toUserId = toUid;
            vo.replyFtId = ftId;
            vo.code = code;
            // replyType 0 with replyFtId is the combination FTDiZhu acts on when it comes back
            // with code 1.
            vo.replyType = 0;
            vo.rejectHim = rejectHim;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 好友邀请回复同意后，回复5s号无收到进入房间回包后，再次继续进入房间
        /// </summary>
        public void SendMsg_AgreeInvite(string ftId)
        {
            // Same "ft_enter" action as SendMsg_EnterFriendRoom, built from
            // DizhuInviteAgreeActionVo with the same id in ftId and inviteId. Its reply goes
            // through the ft_enter case.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DizhuInviteAgreeActionVo>("dizhu", "ft_enter");
            DizhuInviteAgreeActionVo vo = package.@params as DizhuInviteAgreeActionVo;
            vo.ftId = ftId;
            vo.inviteId = ftId;
            QMsgService.Instance.SendMsg(package);
        }
        

        /// <summary>
        /// 申请好友一起玩斗地主
        /// </summary>
        /// <param name="targetUid"></param>
        /// <param name="type"></param>
        public void SendMsg_Apply(int targetUid, int type)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DizhuApplyActionVo>("dizhu", "ft_apply");
            DizhuApplyActionVo vo = package.@params as DizhuApplyActionVo;
            vo.targetUserId = targetUid;
            vo.type = type;
            vo.tab = 1;
            QMsgService.Instance.SendMsg(package);

        }

        /// <summary>
        /// 获取当前房间名字
        /// </summary>
        /// <returns></returns>
        public string GetCurrRoomName()
        {
            string roomName = "";
            // Returns an empty string when there is no table info or goodCard is not 0, 1 or 4.
            // For example, goodCard 4 gives "经典疯狂炸弹" and goodCard 2 gives "".
            if (FriendJingdianManager.Instance.tableInfo != null)
            {
                switch (FriendJingdianManager.Instance.tableInfo.ftInfo.goodCard)
                {
                    case 0:
                        roomName = "经典标准";
                        break;
                    case 1:
                        roomName = "经典不洗牌";
                        break;
                    case 4:
                        roomName = "经典疯狂炸弹";
                        break;
                    default:
                        break;
                }
            }

            return roomName;
        }


        public void ShowInvitationView()
        {
            // Opens the invitation window whenever at least one invite is queued.
            if (ftInviteResultList.Count > 0)
            {
                DDZUIMgr.Instance.OpenWindow<DDZ.UI.UIInvitationView>();
            }
            else
            {
                if (FriendJingdianManager.Instance.inGame)
                {
                    ftInviteResultList.Clear();
                }
            }
        }

        public void ShowApplyGameView()
        {
            if (ftApplyResultList.Count > 0)
            {
                DDZUIMgr.Instance.OpenWindow<DDZ.UI.UIApplyGameView>();
            }
            else
            {
                if (FriendJingdianManager.Instance.inGame)
                {
                    ftApplyResultList.Clear();
                }
            }
        }

        public void closeInvitationView()
        {
            // Closing and then re-checking reopens the window whenever ftInviteResultList still
            // has entries, whether the next queued invite or the one just shown if it was not
            // removed.
            DDZUIMgr.Instance.CloseWindow<DDZ.UI.UIInvitationView>();
            ShowInvitationView();
        }

        public void closeApplyGameView()
        {
            // Same close-then-recheck pattern for the apply queue: the apply window reopens while
            // ftApplyResultList still has entries.
            DDZUIMgr.Instance.CloseWindow<DDZ.UI.UIApplyGameView>();
            ShowApplyGameView();
        }
    }
}
