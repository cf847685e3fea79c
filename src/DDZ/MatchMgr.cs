/*
 * Keeps client-side match state and sends match requests. RegisterMsgHandler binds the handlers,
 * and each one stores the latest result in a public field. From these, the class tracks sign-up
 * state, ticket fees, waiting players and rank, raising UI events as they change. The flow runs: a
 * description result starts periodic update requests when signed up, a sign-up result sends an
 * enter request, a sign-out sends a leave request, and a start stops the periodic updates. Callers
 * set signOutType and desGetType before a request; the matching handler reads them and resets them
 * to Default.
 */
using System.Collections.Generic;
using DDZ;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    public class MatchMgr : MonoSingleton<MatchMgr>
    {
        public MatchSignUpDesRes matchSignUpDesRes;
        public MatchSignUpRes matchSignUpRes;
        public MatchSignOutRes matchSignOutRes;
        public MatchUpdateRes matchUpdateRes;
        public MatchStartRes matchStartRes;
        public MatchHFsInfoRes matchHFsesInfoRes;
        public MatchRankRes matchRankRes;

        /// <summary>
        /// Set from signState &gt; 0 by the description and sign-up handlers, and cleared on
        /// sign-out.
        /// </summary>
        public bool isSignUp;
        public bool gameStart;
        /// <summary>
        /// MatchUpdateHandler replaces the whole list whenever curPlayerList is non-null.
        /// </summary>
        public List<CurPlayer> matchWaitingInfos = new List<CurPlayer>();

        /// <summary>
        /// One-shot choice of what follows a sign-out: an event or the match room view.
        /// MatchSignOutHandler resets it.
        /// </summary>
        public SignOutType signOutType = SignOutType.Default;
        /// <summary>
        /// One-shot choice of what follows a description result. MatchSignUpDesHandler resets it.
        /// </summary>
        public MatchDesGetType desGetType = MatchDesGetType.Default;

        /// <summary>
        /// MatchJiesuanManager also overwrites this list from wait and over results.
        /// </summary>
        public List<MatchFee> currTickets;
        /// <summary>
        /// Players still missing, computed as minPlayer - curPlayer. For example, 6 - 4 gives 2;
        /// the value goes negative when more players than the minimum are present.
        /// </summary>
        public int currAfterSigninInfoTitle;
        public MatchEnterRes matchEnterRes;

        public const string MatchTypeRMJK = "USER_COUNT"; //普通混赛模式
        public bool isInvitational;//是否为荣耀赛

        protected override void Init()
        {
            RegisterMsgHandler();
        }

        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("m_signs", MatchSignUpHandler);
            QMsgService.Instance.RegisterMsg("m_signin", MatchSignInHandler);
            QMsgService.Instance.RegisterMsg("m_enter", MatchEnterHandler);
            QMsgService.Instance.RegisterMsg("m_signout", MatchSignOutHandler);

            QMsgService.Instance.RegisterMsg("m_des", MatchSignUpDesHandler);
            QMsgService.Instance.RegisterMsg("m_update", MatchUpdateHandler);
            QMsgService.Instance.RegisterMsg("m_start", MatchStartHandler);

            QMsgService.Instance.RegisterMsg("m_rank", MatchRankHandler);
            // "dizhu" is a shared channel; HFHandler dispatches on ActionName.
            QMsgService.Instance.RegisterMsg("dizhu", HFHandler);
        }

        protected void MatchSignUpDesHandler(TMsgBody netpackage)
        {
            matchSignUpDesRes = (netpackage.registerObj as MatchSignUpDesPackage).result;
            isSignUp = matchSignUpDesRes.signState > 0;
            if (isSignUp)
            {
                // An update is sent at once, then the timer is rebuilt with arguments 1 and -1.
                // Removing it first avoids stacking timers.
                GetDesSuccessToGetUpdateInfo();
                EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_ARENA_REGULAR_UPDATE);
                EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_ARENA_REGULAR_UPDATE, () =>
                {
                    GetDesSuccessToGetUpdateInfo();
                }, 1, -1);
            }
            currTickets = matchSignUpDesRes.feeList;
            // Only the first room whose id equals the big-room form of the returned id gets the
            // new fee list.
            foreach (var item in MonoSingleton<RoomMgr>.Instance.sessionMatch.rooms)
            {
                if (item.id == GlobalFunc.Instance.ToBigRoomId(matchSignUpDesRes.info.roomId))
                {
                    item.feeList = matchSignUpDesRes.feeList;
                    break;
                }
            }
            switch (desGetType)
            {
                case MatchDesGetType.Default:
                    // With the default mode an update is sent here as well. A signed-up player
                    // therefore triggers two immediate update requests.
                    GetDesSuccessToGetUpdateInfo();
                    break;
                case MatchDesGetType.GoSignUpRoomView:
                    MonoSingleton<UILoadingView>.Instance.CloseAllLoading();
                    ToShowMatchSignRoomView();
                    break;
            }
            // Reset so the next description result goes back to default handling unless a caller
            // sets it again.
            desGetType = MatchDesGetType.Default;

        }
        protected void MatchSignUpHandler(TMsgBody netpackage)
        {
            matchSignUpRes = (netpackage.registerObj as MatchSignUpPackage).result;
            // Any positive signState sends an enter request for the returned room. A state of 2
            // also shows a recovery tip.
            isSignUp = matchSignUpRes.signState > 0;
            if (isSignUp)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_MATCH_SIGN_UP);
                SendReqEnterMsg(matchSignUpRes.roomId);
                if (matchSignUpRes.signState == 2)
                {
                    GameCommon.ShowTips("比赛恢复成功");
                }
            }
            else
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_MATCH_SIGN_UP_FAIL);
            }
        }
        public void GetDesSuccessToGetUpdateInfo()
        {
            // Nothing is sent until a description result exists, because its room id and mixId
            // fill the request.
            if (matchSignUpDesRes == null) return;
            MatchUpdateVo pag = new MatchUpdateVo();
            pag.roomId = matchSignUpDesRes.info.roomId;
            pag.signinParams = new SigninParams();
            pag.signinParams.mixId = matchSignUpDesRes.info.mixId;
            SendUpdateMsg(pag);
        }
        protected void MatchSignInHandler(TMsgBody netpackage)
        {
            var m = (netpackage.registerObj as MatchSignInPackage);
            var matchSignInErrorRes = m.error;
            //如果是wxjb发送的
            if (MonoSingleton<DDZ.UI.DDZArenaMgr>.Instance.wxjbInfo != null)
            {
                MonoSingleton<DDZ.UI.DDZArenaMgr>.Instance.wxjbInfo = null;
                return;
            }

            // Only error code 0 is handled. A null error makes the comparison false, so nothing
            // happens.
            if (matchSignInErrorRes?.code == 0)
            {
                GameCommon.ShowTips(matchSignInErrorRes?.info);
                // Both managers receive the bundle even when it is null, replacing any earlier
                // one. The gift window opens only for a non-null bundle.
                MonoSingleton<DDZ.UI.UIQuickStartGiftMgr>.Instance.quickStartBundle = matchSignInErrorRes.quickstartBundle;
                Singleton<PochanMgr>.Instance.quickStartBundle = matchSignInErrorRes.quickstartBundle;
                if (matchSignInErrorRes.quickstartBundle != null)
                {
                    MonoSingleton<DDZ.UI.UIQuickStartGiftMgr>.Instance.OpenWindow(delegate (DDZ.UI.UIBaseView view)
                    {
                        EventCenter.Instance.SendEvent(SOLLARELNoticeEvent.GameEnterShowQSG);
                        EventCenter.Instance.SendEvent(UIEventType.UI_STORE_IN_GAME_TAB_FIRST_SHOW, "coin");
                    });

                }
                EventCenter.Instance.SendEvent(UIEventType.UI_MATCH_SIGN_UP_FAIL);
                return;

            }
        }
        protected void MatchEnterHandler(TMsgBody netpackage)
        {
            matchEnterRes = (netpackage.registerObj as MatchEnterPackage).result;
        }
        protected void MatchSignOutHandler(TMsgBody netpackage)
        {
            matchSignOutRes = (netpackage.registerObj as MatchSignOutPackage).result;
            // Signing out stops the periodic update requests started after sign-up.
            EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_ARENA_REGULAR_UPDATE);
            isSignUp = false;
            currTickets = matchSignOutRes.feeList;
            switch (signOutType)
            {
                case SignOutType.Default:
                    EventCenter.Instance.SendEvent(UIEventType.UI_MATCH_SIGN_OUT);
                    break;
                case SignOutType.BackMatchRoom:
                    ToShowMatchRoomView();
                    break;
            }
            // After the UI step, a leave request is sent for the room just signed out of.
            SendReqLeaveMsg(matchSignOutRes.roomId);
            foreach (var item in MonoSingleton<RoomMgr>.Instance.sessionMatch.rooms)
            {
                if (item.id == GlobalFunc.Instance.ToBigRoomId(matchSignOutRes.roomId))
                {
                    item.feeList = matchSignOutRes.feeList;
                    break;
                }
            }
            // The tip is built from the returned signoutInfo count and desc.
            GameCommon.ShowTips($"获得{matchSignOutRes.signoutInfo.count}张{matchSignOutRes.signoutInfo.desc}");
            signOutType = SignOutType.Default;
        }

        protected void MatchUpdateHandler(TMsgBody netpackage)
        {
            matchUpdateRes = (netpackage.registerObj as MatchUpdatePackage).result;
            currAfterSigninInfoTitle = matchUpdateRes.minPlayer - matchUpdateRes.curPlayer;
            if (matchUpdateRes.curPlayerList != null)
            {
                matchWaitingInfos = matchUpdateRes.curPlayerList;
                EventCenter.Instance.SendEvent(UIEventType.UI_MATCH_SIGNWAIT_REFRESH);
            }
            if (matchUpdateRes.waitInfo != null)
            {
                // runk must contain a '/': "5/60" gives a colored 5 followed by "/60". Without
                // one, temp[1] does not exist.
                var temp = matchUpdateRes.waitInfo.runk.Split('/');
                MonoSingleton<MatchTableManager>.Instance.myRank = $"<color=#FFE63C>{temp[0]}</color>/{temp[1]}";
                MonoSingleton<MatchTableManager>.Instance.myChip = matchUpdateRes.waitInfo.chip;
                EventCenter.Instance.SendEvent(UIEventType.UI_MATCH_RANK_REFRESH);
            }
        }
        
        protected void MatchStartHandler(TMsgBody netpackage)
        {
            matchStartRes = (netpackage.registerObj as MatchStartPackage).result;

            MonoSingleton<DDZ.UI.UINoticeTip>.Instance.HideTip();

            // The match has started, so the waiting-room update timer is removed.
            EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_ARENA_REGULAR_UPDATE);

            gameStart = true;    
        }
        protected void MatchRankHandler(TMsgBody netpackage)
        {
            matchRankRes = (netpackage.registerObj as MatchRankPackage).result;
            // The rank defaults to totalCount when the user is missing from mranks. For example,
            // with 200 entries and no match the text is "200/200", and myChip is left unchanged.
            var rank = matchRankRes.totalCount;
            foreach (var userInfo in matchRankRes.mranks)
            {
                if (userInfo.userId == UserData.Instance.userId)
                {
                    rank = userInfo.rank;
                    MonoSingleton<MatchTableManager>.Instance.myChip = userInfo.score;
                    break;
                }
            }
            MonoSingleton<MatchJiesuanManager>.Instance.myRankInfo = $"{rank}/{matchRankRes.totalCount}";
            MonoSingleton<MatchTableManager>.Instance.myRank = $"<color=#FFE63C>{rank}</color>/{matchRankRes.totalCount}";
            EventCenter.Instance.SendEvent(UIEventType.UI_MATCH_RANK_REFRESH);
        }
        protected void HFHandler(TMsgBody netpackage)
        {
            // Null payloads are ignored, and only the "hfInfo" action is handled.
            if (netpackage.registerObj == null) return;
            switch (netpackage.ActionName)
            {
                case "hfInfo":
                    matchHFsesInfoRes = (netpackage.registerObj as MatchHFsInfoPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_MATCH_ROOM_HFEXCHANGES_REFRESH);
                    break;
            }
        }

        // 向服务器拉取房间人数信息
        public void SendReqRoomHfsInfoMsg()
        {
            // The reply comes back on the "dizhu" channel and is handled by HFHandler.
            BaseNetSendPackage pag = QMessageTools.GetBaseSendPackage("dizhu", "hfInfo");
            QMsgService.Instance.SendMsg(pag);
        }

        public void SendReqSignUpDesMsg(MatchSignUpDesInfoVo signDesInfo)
        {
            BaseNetSendPackage pag = QMessageTools.GetBaseSendPackage<MatchSignUpDesInfoVo>("room", "des");

            var m = pag.@params as MatchSignUpDesInfoVo;
            m.roomId = signDesInfo.roomId;
            m.signinParams = signDesInfo.signinParams;
            QMsgService.Instance.SendMsg(pag);

        }

        public void SendReqSignUpMsg(MatchSignUpVo info)
        {
            // Sent on "m_signin", the same name MatchSignInHandler listens on for errors.
            BaseNetSendPackage pag = QMessageTools.GetBaseSendPackage<MatchSignUpVo>("m_signin", "");
            var m = pag.@params as MatchSignUpVo;
            m.roomId = info.roomId;
            m.feeIndex = info.feeIndex;
            m.signinParams = info.signinParams;
            QMsgService.Instance.SendMsg(pag);
        }

        public void SendReqEnterMsg(int enterRoomId)
        {
            BaseNetSendPackage pag = QMessageTools.GetBaseSendPackage<MatchEnterOrLeaveVo>("m_enter", "");
            (pag.@params as MatchEnterOrLeaveVo).roomId = enterRoomId;
            QMsgService.Instance.SendMsg(pag);
        }

        public void SendReqSignOutMsg(int signOutRoomid)
        {
            // Set signOutType before calling this to choose what MatchSignOutHandler does with the
            // reply.
            BaseNetSendPackage pag = QMessageTools.GetBaseSendPackage<MatchSignOutVo>("room", "signout");
            (pag.@params as MatchSignOutVo).roomId = signOutRoomid;
            QMsgService.Instance.SendMsg(pag);
        }

        public void SendReqLeaveMsg(int leaveRoomId)
        {
            BaseNetSendPackage pag = QMessageTools.GetBaseSendPackage<MatchEnterOrLeaveVo>("m_leave", "");
            (pag.@params as MatchEnterOrLeaveVo).roomId = leaveRoomId;
            QMsgService.Instance.SendMsg(pag);
        }

        public void SendReqGiveUpMsg(int leaveRoomId)
        {
            BaseNetSendPackage pag = QMessageTools.GetBaseSendPackage<MatchEnterOrLeaveVo>("room", "giveup");
            (pag.@params as MatchEnterOrLeaveVo).roomId = leaveRoomId;
            QMsgService.Instance.SendMsg(pag);
        }

        public void SendUpdateMsg(MatchUpdateVo updateVo)
        {
            BaseNetSendPackage pag = QMessageTools.GetBaseSendPackage<MatchUpdateVo>("m_update", "");
            MatchUpdateVo vo = pag.@params as MatchUpdateVo;
            vo.roomId = updateVo.roomId;
            vo.signinParams = updateVo.signinParams;
            QMsgService.Instance.SendMsg(pag);
        }
        public void ToShowMatchRoomView()
        {
            // The hf info request is sent every time. The room view opens only when sessionMatch
            // exists and the view is not already active.
            SendReqRoomHfsInfoMsg();
            if (MonoSingleton<RoomMgr>.Instance.sessionMatch != null && !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIMatchRoomView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMatchRoomView>();
            }
        }    
        public void ToShowMatchSignRoomView()
        {
        }

        public bool IsMatchRoom(int roomId)
        {
            // The id is normalized to its big-room form before lookup. An unknown session returns
            // false; otherwise the playMode must equal "match".
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var session = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(roomId);
            if (session == null)
            {
                return false;
            }
            return session.playMode == "match";
        }
    }
}
