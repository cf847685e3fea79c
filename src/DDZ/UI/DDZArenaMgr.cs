/*
 * Central arena controller. At singleton setup it registers handlers on the "dizhu" and "room"
 * message channels. It builds outgoing requests and turns server replies into stored info objects,
 * window changes and events. The usual flow starts with OpenLobbyView, which records returnView
 * and requests the arena list. The list reply either opens the lobby window or goes straight to a
 * detail request for the only room. The detail reply stores the room, updates curRoomId and
 * curMixId, then opens or refreshes the detail view, or opens the store when entry is refused.
 * Revival and charge prompts come in on the room channel and open views. Those views read the
 * stored info from this manager and answer through SendRevivalMsg or SendChargeMsg.
 */
using System.Collections.Generic;
using UnityEngine;
using QFramework;
using System;
using EvmeTia;

namespace DDZ.UI
{
    public class DDZArenaMgr : MonoSingleton<DDZArenaMgr>
    {
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();
        /// <summary>
        /// Set by each arena_list reply. ArenaRoomNum reads it, so it must be non-null with at
        /// least one group before that call.
        /// </summary>
        public DDZArenaLobbyInfo arenaLobbyInfo { get; set; }
        public DDZArenaLobbyDetailInfo arenaLobbyDetailInfo { get; set; }
        public DDZArenaRevivalInfo arenaRevivalInfo { get; set; }
        public DDZArenaChargeInfo arenaChargeInfo { get; set; }
        public DDZArenaSaveResultInfo arenaSaveResultInfo { get; set; }
        public DDZArenaWXJBInfo wxjbInfo { get; set; }

        public enum ArenaLobbyReturnView
        {
            Lobby = 0,
            ArenaLobby,
            Match,
            Room,
        }

        /// <summary>
        /// Records which screen the arena flow started from. OpenLobbyView sets it, defaulting to
        /// Lobby, and a lobby entry click sets ArenaLobby.
        /// </summary>
        public ArenaLobbyReturnView returnView;

        /// <summary>
        /// Written by a lobby entry click, by the single-room path of arena_list, and finally by
        /// each arena_room reply from the server's value.
        /// </summary>
        public int curRoomId;
        public string curMixId;

        /// <summary>
        /// Cleared on every arena_list reply. Nothing in this class sets it to true.
        /// </summary>
        public bool isAutoStart;

        protected override void Init()
        {
            RegisterMsgHandler();
        }

        public void RegisterMsgHandler()
        {
            // DDZArenaOBMgr registers on these same two channels. Each handler switches on
            // ActionName, and an action it does not list does nothing.
            QMsgService.Instance.RegisterMsg("dizhu", HandleMsg);
            QMsgService.Instance.RegisterMsg("room", MatchRevivalHandler);
        }

        /// <summary>
        /// Unregistering works with fresh method-group delegates because delegates with the same
        /// target and method compare equal.
        /// </summary>
        public void UNRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", HandleMsg);
            QMsgService.Instance.UnregisterMsg("room", MatchRevivalHandler);
        }

        #region request
        public void SendLobbyMsg()
        {
            var sendPackage = QMessageTools.GetBaseSendPackage<DDZArenaLobbyVo>("dizhu", "arena_list");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendLobbyDetailMsg(int roomId)
        {
            var sendPackage = QMessageTools.GetBaseSendPackage<DDZArenaLobbyDetailVo>("dizhu", "arena_room");
            var pkg = sendPackage.@params as DDZArenaLobbyDetailVo;
            // The detail request carries only the room id. The server's reply supplies the mix id
            // and other details.
            pkg.roomId = roomId;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// isOk is 1 to accept revival and 0 to decline. DDZArenaRevivre's revive button sends 1
        /// and its close button sends 0.
        /// </summary>
        public void SendRevivalMsg(int roomId, int isOk)
        {
            var sendPackage = QMessageTools.GetBaseSendPackage<DDZArenaRevivalVo>("room", "revive");
            var pkg = sendPackage.@params as DDZArenaRevivalVo;
            pkg.roomId = roomId;
            pkg.isOk = isOk;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendChargeMsg(int roomId, int isOk)
        {
            // Uses the same 1 or 0 accept flag as SendRevivalMsg, on the room channel.
            var sendPackage = QMessageTools.GetBaseSendPackage<DDZArenaChargeVo>("room", "charge");
            var pkg = sendPackage.@params as DDZArenaChargeVo;
            pkg.roomId = roomId;
            pkg.isOk = isOk;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendSaveMsg()
        {
            var sendPackage = QMessageTools.GetBaseSendPackage<DDZArenaSaveVo>("room", "arena_save");
            var pkg = sendPackage.@params as DDZArenaSaveVo;
            pkg.userId = UserData.Instance.userId;
            // Uses RoomMgr's current room, the room being played, rather than this manager's
            // curRoomId.
            pkg.roomId = MonoSingleton<RoomMgr>.Instance.curRoomId;
            QMsgService.Instance.SendMsg(sendPackage);
        }
        #endregion

        public void HandleMsg(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "arena_list":
                    isAutoStart = false;
                    arenaLobbyInfo = (netpackage.registerObj as DDZArenaLobbyPackage).result;
                    if (arenaLobbyInfo != null)
                    {
                        // Only the first group of roomList is counted. For example, three rooms
                        // open the lobby window and stop here, and one room skips the lobby and
                        // requests that room's details. With zero rooms nothing opens.
                        if (ArenaRoomNum() > 1)
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZArenaLobby>();
                            return;
                        }
                        else if (ArenaRoomNum() == 1)
                        {
                            // Only reached when the first group holds exactly one room.
                            curRoomId = arenaLobbyInfo.roomList[0].room[0].roomId;
                            SendLobbyDetailMsg(curRoomId);
                        }
                    }
                    break;
                case "arena_room":
                    arenaLobbyDetailInfo = (netpackage.registerObj as DDZArenaLobbyDetailPackage).result;
                    if (arenaLobbyDetailInfo != null)
                    {
                        // The server's room id is cast to int and overrides whatever the click
                        // set, so later requests use the id the server confirmed.
                        MonoSingleton<DDZArenaMgr>.Instance.curRoomId = (int)arenaLobbyDetailInfo.roomId;
                        MonoSingleton<DDZArenaMgr>.Instance.curMixId = arenaLobbyDetailInfo.mixId;
                        GameCommon.ShowTips(arenaLobbyDetailInfo.tip);
                        // The loading event is tagged with the room id, so room 12 gives
                        // "arena_room_12". It is sent before the isOk branch and fires for both
                        // outcomes.
                        EventCenter.Instance.SendEvent(EventEnum.APPEVENT_SHOW_LOADING, $"arena_room_{curRoomId}");
                        if (arenaLobbyDetailInfo.isOk == 1)
                        {
                            // The detail window may already be shown, for example when details are
                            // requested again from inside it. In that case it is refreshed through
                            // an event instead of being opened a second time.
                            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowView<DDZArenaLobbyDetail>())
                            {
                                EventCenter.Instance.SendEvent(EventEnum.ARENA_LOBBY_DETAIL_UPDATE);
                            }
                            else
                            {
                                OpenLobbyDetailView();
                            }
                        }
                        else
                        {
                            // When entry is refused (isOk not 1), the in-game store opens. Its
                            // callback raises the toast event and then starts the store on the
                            // "coin" category.
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>(
                                (view) =>
                                {
                                    EventCenter.Instance.SendEvent(EventEnum.TOAST_SHOWTYPE);
                                    EventCenter.Instance.SendEvent<string>(EventEnum.STORE_INIT_GAME, "coin");
                                });
                        }
                        
                        // Analytics parameters alternate key and value. They are sent whether
                        // entry was allowed or refused.
                        string[] gaDatas =
                        {
                            "param01", arenaLobbyDetailInfo.roomId.ToString(),
                            "param02", arenaLobbyDetailInfo.isOk.ToString()
                        };
                        GAManager.Instance.track(GAManager.EventType.game, "arena_enter_room", gaDatas);
                    }
                    break;
                case "infinite_coin_send":
                    wxjbInfo = (netpackage.registerObj as DDZArenaWXJBPackage).result;
                    if (wxjbInfo != null)
                    {
                        // The pending pop-up list is cleared before the gift pop-up data is stored
                        // on UIWXJBGiftMgr and this pop-up is queued.
                        MonoSingleton<PopWindMgr>.Instance.ClearPopWindShowList();
                        Singleton<UIWXJBGiftMgr>.Instance.wxjbTipType = 1;
                        Singleton<UIWXJBGiftMgr>.Instance.wxjbUse = wxjbInfo.userInfiniteCoinInfo;
                        PopWindData data = new PopWindData();
                        data.type = "wuxianjinbi";
                        MonoSingleton<PopWindMgr>.Instance.AddPopWindToShowList(data);
                    }
                    break;
                case "arena_save_timeout":
                    // A save timeout stores nothing and only raises ARENA_OVERTIME for listeners.
                    EventCenter.Instance.SendEvent(EventEnum.ARENA_OVERTIME);
                    break;
            }
        }

        public void MatchRevivalHandler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "revive":
                    arenaRevivalInfo = (netpackage.registerObj as DDZArenaRevivalPackage).result;
                    if (arenaRevivalInfo != null)
                    {
                        OpenRevivalView();
                    }
                    break;
                case "revive_result":
                    // The loading event uses RoomMgr's current room and is sent before the null
                    // check, so it fires even when the reply has no result.
                    EventCenter.Instance.SendEvent(EventEnum.APPEVENT_SHOW_LOADING, $"arena_revive_{MonoSingleton<RoomMgr>.Instance.curRoomId}");
                    var arenaRevivalResult = (netpackage.registerObj as DDZArenaRevivalResultPackage).result;
                    if (arenaRevivalResult != null)
                    {
                        GameCommon.ShowTips(arenaRevivalResult.tip);
                        // Only success closes the revival window and asks the lobby to refresh. On
                        // failure the tip is shown and the window stays open with its revive
                        // button.
                        if (arenaRevivalResult.isOk == 1)
                        {
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZArenaRevivre>();
                            EventCenter.Instance.SendEvent(EventEnum.ARENA_LOBBY_UPDATE);
                        }
                    }
                    break;
                case "charge":
                    // Same ordering as revive_result: the loading event comes first, keyed by
                    // RoomMgr's room, then the result is stored and the charge path opens.
                    EventCenter.Instance.SendEvent(EventEnum.APPEVENT_SHOW_LOADING, $"arena_charge_{MonoSingleton<RoomMgr>.Instance.curRoomId}");
                    arenaChargeInfo = (netpackage.registerObj as DDZArenaChargePackage).result;
                    if (arenaChargeInfo != null)
                    {
                        OpenChargeView();
                    }
                    break;
                case "charge_result":
                    var arenaChargeResult = (netpackage.registerObj as DDZArenaChargeResultPackage).result;
                    if (arenaChargeResult != null)
                    {
                        GameCommon.ShowTips(arenaChargeResult.tip);
                        // All three revival gift variants are closed whichever one is open, and
                        // before isOk is checked, so a failed charge also closes them.
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIResurgenceGiftView>();
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIResurgenceGiftBView>();
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIResurgenceGiftCView>();

                        if (arenaChargeResult.isOk == 1)
                        {
                            EventCenter.Instance.SendEvent(EventEnum.ARENA_LOBBY_UPDATE);
                        }
                    }
                    break;
                case "save_result":
                    arenaSaveResultInfo = (netpackage.registerObj as DDZArenaSaveResultPackage).result;
                    if (arenaSaveResultInfo != null)
                    {
                        GameCommon.ShowTips(arenaSaveResultInfo.tip);
                        if (arenaSaveResultInfo.isOk == 1)
                        {
                            // The save window opens before ARENA_OPEN_SAVE_VIEW is raised, so the
                            // window exists when that event is sent.
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZArenaSave>();
                            EventCenter.Instance.SendEvent(EventEnum.ARENA_OPEN_SAVE_VIEW);

                            string[] gaDatas =
                            {
                                "param01", arenaSaveResultInfo.saveStage.ToString(),
                                "param02", arenaSaveResultInfo.rank.ToString(),
                                "param03", arenaSaveResultInfo.score.ToString()
                            };
                            GAManager.Instance.track(GAManager.EventType.game, "arena_save", gaDatas);
                        }
                    }
                    break;
            }
        }

        public int ArenaRoomNum()
        {
            // Counts only the first group's rooms. It needs a non-null arenaLobbyInfo whose
            // roomList has at least one entry.
            return arenaLobbyInfo.roomList[0].room.Count;
        }

        public void OpenLobbyView(ArenaLobbyReturnView returnView = ArenaLobbyReturnView.Lobby)
        {
            this.returnView = returnView;
            SendLobbyMsg();
        }

        public void OpenLobbyDetailView()
        {
            // The reward window is closed first so the detail window is not left open alongside
            // it.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZArenaReward>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZArenaLobbyDetail>();
        }

        public void OpenRevivalView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanArena>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZArenaRevivre>();
        }

        public void OpenChargeView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanArena>();
            // Both the last match's win data and the charge info are needed. The revive bundle is
            // copied onto the win data held by GameFinishGiftMgr before the gift check runs. If
            // either is missing, only an error is logged and no view opens.
            if (MonoSingleton<MatchTableManager>.Instance.gameWinData != null && arenaChargeInfo != null)
            {
                MonoSingleton<GameFinishGiftMgr>.Instance._gameWinData = MonoSingleton<MatchTableManager>.Instance.gameWinData;
                MonoSingleton<GameFinishGiftMgr>.Instance._gameWinData.reviveBundle = arenaChargeInfo.reviveBundle;
                MonoSingleton<GameFinishGiftMgr>.Instance.CheckPoChanGift_Match(arenaChargeInfo.reviveBundle, 5);
                GameCommon.ShowTips("金币不足");
            }
            else
            {
                Debug.LogError("OpenChargeView Fail, gameWinData null or arenaChargeInfo null");
            }
        }
    }
}
