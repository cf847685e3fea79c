/*
 * Controller for invitational matches. It registers handlers on the same "dizhu" and "room"
 * channels as DDZArenaMgr and sends list, detail, sign-up and withdraw requests. It maps the
 * replies onto windows, which read the stored info objects from here. Sign-up and withdraw replies
 * are routed by matchType: 0 goes to the pre-ready window and 1 to the ready window. A sign-up
 * reply refreshes an already active window through an event or opens it otherwise. A successful
 * withdraw reply closes the matching window.
 */
using System.Collections.Generic;
using UnityEngine;
using QFramework;

namespace DDZ.UI
{
    public class DDZArenaOBMgr : MonoSingleton<DDZArenaOBMgr>
    {
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();

        public DDZArenaOBLobbyyDetailInfo arenaOBLobbyDetailInfo { get; set; }
        public DDZArenaOBReadyInfo arenaOBReadyInfo { get; set; }
        /// <summary>
        /// Set by each invitational_result reply for the finish window to read.
        /// </summary>
        public DDZArenaOBRankInfo rankInfo;

        protected override void Init()
        {
            RegisterMsgHandler();
        }

        public void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", DiZhuHandleMsg);
            QMsgService.Instance.RegisterMsg("room", RoomHandleMsg);
        }

        public void UNRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", DiZhuHandleMsg);
            QMsgService.Instance.UnregisterMsg("room", RoomHandleMsg);
        }

        #region request
        public void SendOBLobbyMsg()
        {
            // Reuses the arena list parameter type and differs from the arena request only in its
            // action name.
            var sendPackage = QMessageTools.GetBaseSendPackage<DDZArenaLobbyVo>("dizhu", "invitational_list");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendOBLobbyDetailMsg(int roomId)
        {
            var sendPackage = QMessageTools.GetBaseSendPackage<DDZArenaLobbyDetailVo>("dizhu", "invitational_room");
            var pkg = sendPackage.@params as DDZArenaLobbyDetailVo;
            pkg.roomId = roomId;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// matchType is sent with the sign-up request and read back from the reply's matchType to
        /// pick which ready window to show.
        /// </summary>
        public void SendSignInMsg(int roomId, int matchType)
        {
            var sendPackage = QMessageTools.GetBaseSendPackage<DDZArenaOBSignInVo>("room", "invitational_ready");
            var pkg = sendPackage.@params as DDZArenaOBSignInVo;
            pkg.roomId = roomId;
            pkg.matchType = matchType;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendUnSignInMsg(int roomId)
        {
            var sendPackage = QMessageTools.GetBaseSendPackage<DDZArenaOBUnSignInVo>("room", "invitational_unready");
            var pkg = sendPackage.@params as DDZArenaOBUnSignInVo;
            pkg.roomId = roomId;
            QMsgService.Instance.SendMsg(sendPackage);
        }
        #endregion

        public void DiZhuHandleMsg(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "invitational_room":
                    arenaOBLobbyDetailInfo = (netpackage.registerObj as DDZArenaOBLobbyDetailPackage).result;
                    if (arenaOBLobbyDetailInfo != null)
                    {
                        // Only isOk 1 opens the detail window. Otherwise the server's tip is shown
                        // and nothing opens.
                        if (arenaOBLobbyDetailInfo.isOk == 1)
                        {
                            OpenOBLobbyDetailView();
                        }
                        else
                        {
                            GameCommon.ShowTips(arenaOBLobbyDetailInfo.tip);
                        }
                    }
                    break;
                case "invitational_result":
                    rankInfo = (netpackage.registerObj as DDZArenaOBRankPackage).result;
                    if (rankInfo != null)
                    {
                        // The match is marked as not in game before the settlement window is
                        // replaced by the finish window.
                        MonoSingleton<MatchTableManager>.Instance.inGame = false;
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanArenaOB>();
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZArenaOBFinish>();
                    }
                    break;
            }
        }

        public void RoomHandleMsg(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "invitational_ready":
                    arenaOBReadyInfo = (netpackage.registerObj as DDZArenaOBReadyPackage).result;
                    if (arenaOBReadyInfo != null)
                    {
                        if (arenaOBReadyInfo.isOk == 1)
                        {
                            // For matchType 0, an active pre-ready window gets a refresh event
                            // with no payload. For matchType 1, an active ready window gets the
                            // reply itself as payload. Any other matchType does nothing.
                            if(arenaOBReadyInfo.matchType == 0)
                            {
                                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZArenaOBPreReady>())
                                {
                                    EventCenter.Instance.SendEvent(EventEnum.ARENAOB_READY_PREREADY_UPDATE);
                                }
                                else
                                {
                                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZArenaOBPreReady>();
                                }
                            }
                            else if (arenaOBReadyInfo.matchType == 1)
                            {
                                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZArenaOBReady>())
                                {
                                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZArenaOBReady>();
                                }
                                else
                                {
                                    EventCenter.Instance.SendEvent(EventEnum.ARENAOB_READY_UPDATE, arenaOBReadyInfo);
                                }
                            }
                        }
                        else
                        {
                            // The tip is shown only on a failed sign-up. A successful one relies
                            // on the window for feedback.
                            GameCommon.ShowTips(arenaOBReadyInfo.tip);
                        }
                        break;
                    }
                    break;
                case "invitational_unready":
                    // The withdraw reply is parsed with the ready package type and overwrites
                    // arenaOBReadyInfo.
                    arenaOBReadyInfo = (netpackage.registerObj as DDZArenaOBReadyPackage).result;
                    if (arenaOBReadyInfo != null)
                    {
                        // Unlike sign-up, the tip here is shown for both outcomes whenever it is
                        // non-empty.
                        if (!string.IsNullOrEmpty(arenaOBReadyInfo.tip))
                        {
                            GameCommon.ShowTips(arenaOBReadyInfo.tip);
                        }
                        
                        if (arenaOBReadyInfo.isOk == 1)
                        {
                            // Withdrawing from matchType 0 closes the pre-ready window and from
                            // matchType 1 closes the ready window. Any other value closes nothing.
                            if (arenaOBReadyInfo.matchType == 0)
                            {
                                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZArenaOBPreReady>();
                            }
                            else if (arenaOBReadyInfo.matchType == 1)
                            {
                                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZArenaOBReady>();
                            }
                        }
                        break;
                    }
                    break;
            }
        }

        public void OpenOBLobbyView()
        {
            // Opens the lobby window at once without a request, unlike DDZArenaMgr.OpenLobbyView,
            // which waits for the list reply.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZArenaOBLobby>();
        }

        public void OpenOBLobbyDetailView()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZArenaOBLobbyDetail>();
        }
    }
}
