/*
 * Runs the client side of fan matches: it sends "dizhu" fan-match requests through the message
 * service and handles their replies in one dispatcher. Each reply is routed by action name to a
 * handler that casts registerObj to its package type, then stores the result in a public field,
 * raises an EventCenter event or opens a window. Most handlers show errMsg as a tip when errCode
 * is non-zero. Where a result is kept, it is stored before its window opens or its event is sent.
 * MatchStart puts the client into match mode and registers the room's game-mode manager. Init
 * registers the reply handler and Destroy removes it.
 */
using System;
using System.Collections.Generic;

namespace DDZ.UI
{
    public class FansMatchManager310 : MonoSingleton<FansMatchManager310>
    {
        /// <summary>
        /// Last match list reply; it is replaced on every fans_match_list reply, even when errCode
        /// is non-zero.
        /// </summary>
        public FansMatchList310 anchorLsitResult = null;
        /// <summary>
        /// Last create reply; FansMatchCreateHandler reads matchInfo from it to decide whether the
        /// creator enters the match at once.
        /// </summary>
        public FansMatchCreate310 createResult = null;
        public FansMatchRankResult rankResult = null;
        public FansMatchSignResult signResult = null;
        public FansMatchStartResult startResult = null;
        public FansMatchStartResult waitResult = null;

        /// <summary>
        /// Settings reply, stored before UIFansMatchSettingView310 is opened.
        /// </summary>
        public FansMatchSettings310 matchSettingResult = null;

        /// <summary>
        /// Table-show reply, stored before the FansMatch_TableShow event is raised; it may be null
        /// if the package carried no result.
        /// </summary>
        public FansMatchTableShowResult310 fansMatchTableShow = null;

        /// <summary>
        /// Rank list reply; on success it is also passed as the event argument.
        /// </summary>
        public FansMatchRankListResult310 fansMatchRankListData = null;
        /// <summary>
        /// Waiting reply, stored before the settlement view opens with openType 0.
        /// </summary>
        public FansMatchWaitingResult310 waitingResult = null;
        /// <summary>
        /// End reply, kept for the settlement view; it is set back to null for reason 1, which
        /// opens no settlement view.
        /// </summary>
        public FansMatchEndResult310 endResult = null;

        /// <summary>
        /// Pending revive offer: set when a revive starts, cleared when the revive is confirmed or
        /// cancelled.
        /// </summary>
        public FansMatchReviveStartResult310 reviveStartResult = null;

        public FansMatchReviveResult310 reviveResult = null;

        /// <summary>
        /// Rules reply, stored only on success and before UIFansMatchRuleView310 opens.
        /// </summary>
        public FansMatchRulesResult310 rulesResult = null;

        /// <summary>
        /// Prepare reply, kept only while the player is at a table and the tips view is shown
        /// instead of a dialog; otherwise it is set to null.
        /// </summary>
        public FansMatchPrepareResult310 prepareResult = null;

        /// <summary>
        /// Set by OpenReadyView just before the FansMatchReady window opens.
        /// </summary>
        public FansMatchReadyState310 readyState;

        public FansMatchPlayState310 playState;

        public FansMatchTableState310 tableState;

        public bool isReconnectToFaketable = false;

        /// <summary>
        /// Set to true by MatchStart once the client enters a fan-match room.
        /// </summary>
        public bool isFansMatchMode = false;

        public int leftSeconds;

        /// <summary>
        /// Maps match mode codes to their Chinese display labels; only code 1 is defined.
        /// </summary>
        public Dictionary<int, string> matchModeDic = new Dictionary<int, string>()
        {
            {1,"限时赛" }
        };

        /// <summary>
        /// Maps play mode keys, as sent in create and sign-in requests, to Chinese display labels.
        /// </summary>
        public Dictionary<string, string> playModeDic = new Dictionary<string, string>()
        {
            {"fans_match_combo_bomb", "连炸斗地主" },
            { "dark_cards", "暗牌斗地主" }
        };

        /// <summary>
        /// Maps start mode codes to labels: 1 for a countdown start and 2 for a start at a set
        /// time.
        /// </summary>
        public Dictionary<int, string> startModeDic = new Dictionary<int, string>()
        {
            { 1, "倒计时开"},
            { 2, "定时开"}
        };

        protected override void Init()
        {
            // Events are registered before messages; Destroy removes them in the reverse order.
            RegisterEvent();
            RegisterMsg();
        }

        /// <summary>
        /// Removes the reply handler so this manager no longer receives "dizhu" replies.
        /// </summary>
        public void Destroy()
        {
            UnRegisterMsg();
            UnRegisterEvent();
        }

        private void RegisterMsg()
        {
            // Every "dizhu" reply reaches FansMatchMsgRspHandler, so that method filters by action
            // name.
            QMsgService.Instance.RegisterMsg("dizhu", FansMatchMsgRspHandler);
        }

        private void UnRegisterMsg()
        {
            // The same handler method must be passed as in RegisterMsg so that the service can
            // find and remove it.
            QMsgService.Instance.UnregisterMsg("dizhu", FansMatchMsgRspHandler);
        }

        public void RegisterEvent()
        {

        }

        public void UnRegisterEvent()
        {

        }

        /// <summary>
        /// Receives every "dizhu" reply and dispatches fan-match actions by name. Action names not
        /// listed fall through the switch and are ignored. Each handler casts registerObj to one
        /// package type, so an action name must always arrive with its matching package type.
        /// </summary>
        private void FansMatchMsgRspHandler(TMsgBody netpackage)
        {
            // A reply with no registerObj has no payload to cast, so it is dropped before
            // dispatch.
            if (netpackage.registerObj == null) return;
            switch (netpackage.ActionName)
            {
                case "fans_match_list":
                    FansMatchListHandler(netpackage);
                    break;
                case "fans_match_create":
                    FansMatchCreateHandler(netpackage);
                    break;
                case "fans_match_settings":
                    FansMatchSettingsHandler(netpackage);
                    break;
                case "fans_match_rank_list":
                    FansMatchRankListHandler(netpackage);
                    break;
                case "fans_match_name_check":
                    FansMatchNameCheckHandler(netpackage);
                    break;
                case "fans_match_signin":
                    FansMatchSigninHandler(netpackage);
                    break;
                case "fans_match_signout":
                    FansMatchSignoutHandler(netpackage);
                    break;
                case "fans_match_enter":
                    FansMatchEnterHandler(netpackage);
                    break;
                case "fans_match_leave":
                    FansMatchLeaveHandler(netpackage);
                    break;
                case "fans_match_update":
                    FansMatchUpdateHandler(netpackage);
                    break;
                case "fans_match_prepare":
                    FansMatchPrepareHandler(netpackage);
                    break;
                case "fans_match_start":
                    FansMatchStartHandler(netpackage);
                    break;
                case "fans_match_table_show":
                    FansMatchTableShowHandler(netpackage);
                    break;
                case "fans_match_end":
                    FansMatchEndHandler(netpackage);
                    break;
                case "fans_match_waiting":
                    FansMatchWaitingHandler(netpackage);
                    break;
                case "fans_match_revive_cancel":
                    // The package is cast and its result read before the cancel handler runs; the
                    // handler itself only clears the pending revive offer.
                    _ = ((FansMatchReviveCancelPackage310)netpackage.registerObj).result;
                    FansMatchReviveCancelHandler(netpackage);
                    break;
                case "fans_match_revive":
                    // Same cast-and-read step as for cancel; FansMatchReviveHandler casts the
                    // package again to store the result.
                    _ = ((FansMatchRevivePackage310)netpackage.registerObj).result;
                    FansMatchReviveHandler(netpackage);
                    break;
                case "fans_match_revive_start":
                    FansMatchReviveStartHandler(netpackage);
                    break;
                case "fans_match_user_history":
                    FansMatchUserHistoryHandler(netpackage);
                    break;
                case "fans_match_anchor_history":
                    FansMatchAnchorHistoryHandler(netpackage);
                    break;
                case "fans_match_receive_reward":
                    FansMatchReceiveRewardHandler(netpackage);
                    break;
                case "fans_match_rules":
                    FansMatchRulesHandler(netpackage);
                    break;
                case "fans_match_start_tips":
                    FansMatchStartTipsHandler(netpackage);
                    break;
                case "fans_match_not_revive_tips":
                    FansMatchNotReviveTipsHandler(netpackage);
                    break;
                case "fans_match_out":
                    FansMatchOutHandler(netpackage);
                    break;
                case "fans_match_out_player":
                    FansMatchOutPlayerHandler(netpackage);
                    break;
                case "fans_match_simple_rules":
                    FansMatchSimpleRulesHandler(netpackage);
                    break;
            }
        }

        /// <summary>
        /// Stores the match list and, on success, raises FansMatch_MatchListBack with no argument,
        /// so listeners must read anchorLsitResult.
        /// </summary>
        private void FansMatchListHandler(TMsgBody netpackage)
        {
            anchorLsitResult = ((FansMatchListPackage310)netpackage.registerObj).result;
            if (anchorLsitResult.errCode == 0)
            {
                EventCenter.Instance.SendEvent(EventType310.FansMatch_MatchListBack);
            }
            else
            {
                GameCommon.ShowTips(anchorLsitResult.errMsg);
            }

        }

        /// <summary>
        /// Opens the settings window only when the server accepts the request; the window opens
        /// after matchSettingResult has been set.
        /// </summary>
        private void FansMatchSettingsHandler(TMsgBody netpackage)
        {
            matchSettingResult = ((FansMatchSettingsPackage310)netpackage.registerObj).result;
            if (matchSettingResult.errCode == 0)
            {
                DDZUIMgr.Instance.OpenWindow<UIFansMatchSettingView310>();
            }
            else
            {
                GameCommon.ShowTips(matchSettingResult.errMsg);
            }
        }

        /// <summary>
        /// On success the rank data is sent both as the event argument and in
        /// fansMatchRankListData.
        /// </summary>
        private void FansMatchRankListHandler(TMsgBody netpackage)
        {
            fansMatchRankListData = ((FansMatchRankListPackage310)netpackage.registerObj).result;
            if (fansMatchRankListData.errCode == 0)
            {
                EventCenter.Instance.SendEvent(EventType310.FansMatch_MatchRankListBack, fansMatchRankListData);
            }
            else
            {
                GameCommon.ShowTips(fansMatchRankListData.errMsg);
            }
        }

        /// <summary>
        /// A name check that passes raises FansMatch_MatchCreateBack; the reply is not stored.
        /// </summary>
        private void FansMatchNameCheckHandler(TMsgBody netpackage)
        {
            FansMatchNameCheck310 result = ((FansMatchNameCheckPackage310)netpackage.registerObj).result;
            if (result.errCode == 0)
            {
                EventCenter.Instance.SendEvent(EventType310.FansMatch_MatchCreateBack);
            }
            else
            {
                GameCommon.ShowTips(result.errMsg);
            }
        }

        /// <summary>
        /// On success the match list is requested again so it shows the new match. If the current
        /// user is the anchor of the new match and anchorGame is 1, the client also requests to
        /// enter that match at once. For example, anchorId equal to userId with anchorGame 0 only
        /// refreshes the list.
        /// </summary>
        private void FansMatchCreateHandler(TMsgBody netpackage)
        {
            createResult = ((FansMatchCreatePackage310)netpackage.registerObj).result;
            if (createResult.errCode == 0)
            {
                SendMsgFansMatchList();
                if (createResult.matchInfo.anchorId == UserData.Instance.userId && createResult.matchInfo.anchorGame == 1)
                {
                    SendMsgFansMatchEnter(createResult.matchInfo.roomId, createResult.matchInfo.anchorId);
                }
            }
            else
            {
                GameCommon.ShowTips(createResult.errMsg);
            }
        }

        /// <summary>
        /// Sign-in replies are passed on with no errCode check; listeners of FansMatch_Signup
        /// receive the whole result and must check it themselves.
        /// </summary>
        private void FansMatchSigninHandler(TMsgBody netpackage)
        {
            FansMatchSignin310 result = ((FansMatchSigninPackage310)netpackage.registerObj).result;
            EventCenter.Instance.SendEvent(EventType310.FansMatch_Signup, result);
        }

        /// <summary>
        /// On success the ready view is closed and the list is requested again, so the list shows
        /// the change after signing out.
        /// </summary>
        private void FansMatchSignoutHandler(TMsgBody netpackage)
        {
            FansMatchSignout310 result = ((FansMatchSignoutPackage310)netpackage.registerObj).result;
            if (result.errCode == 0)
            {
                DDZUIMgr.Instance.CloseWindow<UIFansMatchReadyView310>();
                SendMsgFansMatchList();
            }
            else
            {
                GameCommon.ShowTips(result.errMsg);
            }
        }

        /// <summary>
        /// After a successful enter, the match state picks the screen. State 0 or 1 opens the ready
        /// view with the room, anchor and match ids. State 2 or above skips the ready view and
        /// starts the match in the room id converted by ToBigRoomId.
        /// </summary>
        private void FansMatchEnterHandler(TMsgBody netpackage)
        {
            FansMatchEnter310 result = ((FansMatchEnterPackage310)netpackage.registerObj).result;
            if (result.errCode == 0)
            {
                if (result.state < 2)
                {
                    UIFansMatchReadyView310.ViewData viewData = new UIFansMatchReadyView310.ViewData()
                    {
                        roomId = result.roomId,
                        anchorId = result.anchorId,
                        matchId = result.matchId,
                    };
                    DDZUIMgr.Instance.OpenWindow<UIFansMatchReadyView310>(null, viewData);
                }
                else
                {
                    MatchStart(GlobalFunc.Instance.ToBigRoomId(result.roomId));
                }
            }
            else
            {
                GameCommon.ShowTips(result.errMsg);
            }
        }

        /// <summary>
        /// Runs its cleanup whether or not leaving succeeded: any error is shown first, then the
        /// list is requested again and the ready view closed.
        /// </summary>
        private void FansMatchLeaveHandler(TMsgBody netpackage)
        {
            FansMatchLeave310 result = ((FansMatchLeavePackage310)netpackage.registerObj).result;
            if (result.errCode != 0)
            {
                GameCommon.ShowTips(result.errMsg);
            }
            SendMsgFansMatchList();
            DDZUIMgr.Instance.CloseWindow<UIFansMatchReadyView310>();
        }

        /// <summary>
        /// On success only matchInfo, not the whole result, is passed with FansMatch_Update.
        /// </summary>
        private void FansMatchUpdateHandler(TMsgBody netpackage)
        {
            FansMatchUpdateResult310 result = ((FansMatchUpdatePackage310)netpackage.registerObj).result;
            if (result.errCode == 0)
            {
                EventCenter.Instance.SendEvent(EventType310.FansMatch_Update, result.matchInfo);
            }
            else
            {
                GameCommon.ShowTips(result.errMsg);
            }
        }

        /// <summary>
        /// Handles the notice that a match is about to start. Nothing is done while the ready view
        /// is open. At a table the reply is kept in prepareResult and the tips view opened.
        /// Elsewhere a one-button dialog is shown whose button sends an enter request for the
        /// reply's room and anchor.
        /// </summary>
        private void FansMatchPrepareHandler(TMsgBody netpackage)
        {
            FansMatchPrepareResult310 result = ((FansMatchPreparePackage310)netpackage.registerObj).result;

            if (!DDZUIMgr.Instance.GetWindowActive<UIFansMatchReadyView310>())
            {
                if (MonoSingleton<TableManager>.Instance.IsInTableGame())
                {
                    prepareResult = result;
                    DDZUIMgr.Instance.OpenWindow<UIFansMatchTipsView310>();
                }
                else
                {
                    UINoticeTip.Instance.ShowOneButtonTip("提示", result.tips, "前往参赛", () =>
                    {
                        SendMsgFansMatchEnter(result.roomId, result.anchorId);
                    }, null, true);
                    // Outside a table game the dialog keeps its own copy of result, so the cached
                    // reply is dropped.
                    prepareResult = null;
                }
            }
        }

        /// <summary>
        /// A start reply has no errCode check: the match is started in the room id converted by
        /// ToBigRoomId.
        /// </summary>
        private void FansMatchStartHandler(TMsgBody netpackage)
        {
            FansMatchStartResult310 result = ((FansMatchStartPackage310)netpackage.registerObj).result;
            MatchStart(GlobalFunc.Instance.ToBigRoomId(result.roomId));
        }

        /// <summary>
        /// Raises FansMatch_InTableTips only when tips holds text, then always raises
        /// FansMatch_TableShow; a null result raises neither.
        /// </summary>
        private void FansMatchTableShowHandler(TMsgBody netpackage)
        {
            fansMatchTableShow = ((FansMatchTableShowPackage310)netpackage.registerObj).result;
            if (fansMatchTableShow != null)
            {
                if (!string.IsNullOrEmpty(fansMatchTableShow.tips))
                {
                    EventCenter.Instance.SendEvent(EventType310.FansMatch_InTableTips);
                }
                EventCenter.Instance.SendEvent(EventType310.FansMatch_TableShow);
            }
        }

        /// <summary>
        /// Handles the end of a match by reason. While the lobby is shown and the ready view is
        /// not, the reply is ignored and endResult keeps its old value. Reason 0 closes an open
        /// settlement view, or opens one with openType 1. Reason 1 closes the settlement view,
        /// shows the tips and clears endResult. Reason 2 opens the settlement view with openType 3.
        /// Other reasons are only stored.
        /// </summary>
        private void FansMatchEndHandler(TMsgBody netpackage)
        {
            if (DDZUIMgr.Instance.GetWindowActive<UILobbyView>() && !DDZUIMgr.Instance.GetWindowActive<UIFansMatchReadyView310>())
            {
                return;
            }
            endResult = ((FansMatchEndPackage310)netpackage.registerObj).result;
            if (endResult.reason == 0)
            {
                if (DDZUIMgr.Instance.GetWindowActive<UIFansMatchSettlementView310>())
                {
                    EventCenter.Instance.SendEvent(EventType310.FansMatch_CloseSettlementView);
                }
                else
                {
                    UIFansMatchSettlementView310.ViewData viewData = new UIFansMatchSettlementView310.ViewData()
                    {
                        openType = 1
                    };
                    DDZUIMgr.Instance.OpenWindow<UIFansMatchSettlementView310>(null, viewData);
                }
            }
            else if (endResult.reason == 1)
            {
                EventCenter.Instance.SendEvent(EventType310.FansMatch_CloseSettlementView);
                GameCommon.ShowTips(endResult.tips);
                endResult = null;
            }
            else if (endResult.reason == 2)
            {
                UIFansMatchSettlementView310.ViewData viewData = new UIFansMatchSettlementView310.ViewData()
                {
                    openType = 3
                };
                DDZUIMgr.Instance.OpenWindow<UIFansMatchSettlementView310>(null, viewData);
            }
        }

        /// <summary>
        /// Ignored while the lobby is shown; otherwise the waiting result is stored and the
        /// settlement view opened with openType 0.
        /// </summary>
        private void FansMatchWaitingHandler(TMsgBody netpackage)
        {
            if (DDZUIMgr.Instance.GetWindowActive<UILobbyView>())
            {
                return;
            }
            waitingResult = ((FansMatchWaitingPackage310)netpackage.registerObj).result;
            UIFansMatchSettlementView310.ViewData viewData = new UIFansMatchSettlementView310.ViewData()
            {
                openType = 0
            };
            DDZUIMgr.Instance.OpenWindow<UIFansMatchSettlementView310>(null, viewData);
        }

        /// <summary>
        /// The offer is stored before FansMatch_ReviveStart is raised and the revive window opens,
        /// so both can read reviveStartResult.
        /// </summary>
        private void FansMatchReviveStartHandler(TMsgBody netpackage)
        {
            reviveStartResult = ((FansMatchReviveStartPackage310)netpackage.registerObj).result;
            EventCenter.Instance.SendEvent(EventType310.FansMatch_ReviveStart);
            DDZUIMgr.Instance.OpenWindow<UIFansMatchReviveView310>();
        }

        /// <summary>
        /// Stores the revive result, raises FansMatch_ReviveConfirm and then clears the pending
        /// offer; listeners run while reviveStartResult still holds the offer.
        /// </summary>
        private void FansMatchReviveHandler(TMsgBody netpackage)
        {
            reviveResult = ((FansMatchRevivePackage310)netpackage.registerObj).result;
            EventCenter.Instance.SendEvent(EventType310.FansMatch_ReviveConfirm);
            reviveStartResult = null;
        }

        private void FansMatchReviveCancelHandler(TMsgBody netpackage)
        {
            reviveStartResult = null;
        }

        /// <summary>
        /// On success the user's history is passed as the FansMatch_RankUserHistoryBack argument;
        /// it is not stored.
        /// </summary>
        private void FansMatchUserHistoryHandler(TMsgBody netpackage)
        {
            FansMatchUserHistoryResult310 result = ((FansMatchUserHistoryPackage310)netpackage.registerObj).result;

            if (result.errCode == 0)
            {
                EventCenter.Instance.SendEvent(EventType310.FansMatch_RankUserHistoryBack, result);
            }
            else
            {
                GameCommon.ShowTips(result.errMsg);
            }
        }

        /// <summary>
        /// Same flow as the user history handler, for an anchor's history; the result goes out only
        /// as the event argument.
        /// </summary>
        private void FansMatchAnchorHistoryHandler(TMsgBody netpackage)
        {
            FansMatchAnchorHistoryResult310 result = ((FansMatchaAnchorHistoryPackage310)netpackage.registerObj).result;

            if (result.errCode == 0)
            {
                EventCenter.Instance.SendEvent(EventType310.FansMatch_RankAnchorHistoryBack, result);
            }
            else
            {
                GameCommon.ShowTips(result.errMsg);
            }
        }

        /// <summary>
        /// Unlike most handlers, a failure also raises FansMatch_ReceiveRewardFail after the tip,
        /// so the waiting reward UI can react.
        /// </summary>
        private void FansMatchReceiveRewardHandler(TMsgBody netpackage)
        {
            FansMatchReceiveRewardResult310 result = ((FansMatchReceiveRewardPackage310)netpackage.registerObj).result;

            if (result.errCode == 0)
            {
                EventCenter.Instance.SendEvent(EventType310.FansMatch_ReceiveRewardBack, result);
            }
            else
            {
                GameCommon.ShowTips(result.errMsg);
                EventCenter.Instance.SendEvent(EventType310.FansMatch_ReceiveRewardFail);
            }
        }

        /// <summary>
        /// rulesResult is only replaced on success, so a failed request leaves the earlier rules in
        /// place.
        /// </summary>
        private void FansMatchRulesHandler(TMsgBody netpackage)
        {
            FansMatchRulesResult310 result = ((FansMatchRulesPackage310)netpackage.registerObj).result;

            if (result.errCode == 0)
            {
                rulesResult = result;
                DDZUIMgr.Instance.OpenWindow<UIFansMatchRuleView310>();
            }
            else
            {
                GameCommon.ShowTips(result.errMsg);
            }
        }

        /// <summary>
        /// Shows a start notice whose button sends an enter request. The ids come from matchId,
        /// which must hold the anchor id and room id joined by '_'. For example "120_35" gives
        /// anchorId 120 and roomId 35. A matchId with no '_' or non-numeric parts makes the index
        /// or int.Parse throw.
        /// </summary>
        private void FansMatchStartTipsHandler(TMsgBody netpackage)
        {
            FansMatchStartTipsResult310 result = ((FansMatchStartTipsPackage310)netpackage.registerObj).result;
            string[] str = result.matchId.Split('_');
            int roomId = int.Parse(str[1]);
            int anchorId = int.Parse(str[0]);
            UINoticeTip.Instance.ShowOneButtonTip("提示", result.tips, "前往参赛", () =>
            {
                SendMsgFansMatchEnter(roomId, anchorId);
            }, null, true);
        }

        /// <summary>
        /// Only shows the server's tips text; nothing is stored.
        /// </summary>
        private void FansMatchNotReviveTipsHandler(TMsgBody netpackage)
        {
            FansMatchNotReviveTipsResult310 result = ((FansMatchNotReviveTipsPackage310)netpackage.registerObj).result;
            GameCommon.ShowTips(result.tips);
        }

        private void FansMatchOutHandler(TMsgBody netpackage)
        {
            FansMatchOutResult310 result = ((FansMatchOutPackage310)netpackage.registerObj).result;
        }

        private void FansMatchOutPlayerHandler(TMsgBody netpackage)
        {
            FansMatchOutPlayerResult310 result = ((FansMatchOutPlayerPackage310)netpackage.registerObj).result;
        }

        /// <summary>
        /// No errCode check; the result is sent as the FansMatch_SimpleRulesBack argument.
        /// </summary>
        private void FansMatchSimpleRulesHandler(TMsgBody netpackage)
        {
            FansMatchSimpleRulesResult310 result = ((FansMatchSimpleRulesPackage310)netpackage.registerObj).result;
            EventCenter.Instance.SendEvent(EventType310.FansMatch_SimpleRulesBack, result);
        }

        /// <summary>
        /// Opens the match list window and runs the optional callback from the window's open
        /// callback, passing no view.
        /// </summary>
        public void OpenMatchList(Action callback = null)
        {
            DDZUIMgr.Instance.OpenWindow<UIFansMatchListView310>((UIBaseView view) =>
            {
                callback?.Invoke();
            });
        }

        /// <summary>
        /// Does nothing while the player is in a table game; otherwise readyState is set before the
        /// FansMatchReady window opens.
        /// </summary>
        public void OpenReadyView(FansMatchReadyState310 state)
        {
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                return;
            }
            readyState = state;
            DDZUIMgr.Instance.OpenWindow<FansMatchReady>();
        }

        /// <summary>
        /// Builds a "fans_match_name_check" request with a typed params object and sets the title
        /// to check.
        /// </summary>
        public void SendMsgFansMatchNameCheck(string title)
        {
            BaseNetSendPackage netPackage = QMessageTools.GetBaseSendPackage<FansMatchNameCheckVo310>("dizhu", "fans_match_name_check");
            ((FansMatchNameCheckVo310)netPackage.@params).title = title;
            QMsgService.Instance.SendMsg(netPackage);
        }

        /// <summary>
        /// Sends a list request with no parameters; the reply goes to FansMatchListHandler.
        /// </summary>
        public void SendMsgFansMatchList()
        {
            BaseNetSendPackage netPackage = QMessageTools.GetBaseSendPackage("dizhu", "fans_match_list");
            QMsgService.Instance.SendMsg(netPackage);
        }

        /// <summary>
        /// Requests the settings; a successful reply opens the settings window.
        /// </summary>
        public void SendMsgFansMatchSettings()
        {
            BaseNetSendPackage netPackage = QMessageTools.GetBaseSendPackage("dizhu", "fans_match_settings");
            QMsgService.Instance.SendMsg(netPackage);
        }

        /// <summary>
        /// Copies each field of settingInfo into the create params; the reply goes to
        /// FansMatchCreateHandler, which may enter the match.
        /// </summary>
        public void SendMsgFansMatchCreate(FansMatchSettingInfo310 settingInfo)
        {
            BaseNetSendPackage netPackage = QMessageTools.GetBaseSendPackage<FansMatchCreateVo310>("dizhu", "fans_match_create");
            FansMatchCreateVo310 settingVo = (FansMatchCreateVo310)netPackage.@params;
            settingVo.title = settingInfo.title;
            settingVo.secret = settingInfo.secret;
            settingVo.playMode = settingInfo.playMode;
            settingVo.matchMode = settingInfo.matchMode;
            settingVo.poolChip = settingInfo.poolChip;
            settingVo.startMode = settingInfo.startMode;
            settingVo.startMinute = settingInfo.startMinute;
            settingVo.startTime = settingInfo.startTime;
            settingVo.matchMinute = settingInfo.matchMinute;
            settingVo.anchorGame = settingInfo.anchorGame;
            QMsgService.Instance.SendMsg(netPackage);
        }

        /// <summary>
        /// Signs in to a match; secret and playMode are sent as given.
        /// </summary>
        public void SendMsgFansMatchSignin(string secret, int roomId, int anchorId, string playMode)
        {
            BaseNetSendPackage netPackage = QMessageTools.GetBaseSendPackage<FansMatchSigninVo310>("dizhu", "fans_match_signin");
            FansMatchSigninVo310 signinVo = (FansMatchSigninVo310)netPackage.@params;
            signinVo.secret = secret;
            signinVo.roomId = roomId;
            signinVo.anchorId = anchorId;
            signinVo.playMode = playMode;
            QMsgService.Instance.SendMsg(netPackage);
        }

        /// <summary>
        /// Signs out; a successful reply closes the ready view and requests the list again.
        /// </summary>
        public void SendMsgFansMatchSignout(int roomId, int anchorId)
        {
            BaseNetSendPackage netPackage = QMessageTools.GetBaseSendPackage<FansMatchSignoutVo310>("dizhu", "fans_match_signout");
            FansMatchSignoutVo310 signoutVo = (FansMatchSignoutVo310)netPackage.@params;
            signoutVo.roomId = roomId;
            signoutVo.anchorId = anchorId;
            QMsgService.Instance.SendMsg(netPackage);
        }

        /// <summary>
        /// Requests to enter a match; the reply's state decides between the ready view and starting
        /// the match.
        /// </summary>
        public void SendMsgFansMatchEnter(int roomId, int anchorId)
        {
            BaseNetSendPackage netPackage = QMessageTools.GetBaseSendPackage<FansMatchEnterVo310>("dizhu", "fans_match_enter");
            FansMatchEnterVo310 enterVo = (FansMatchEnterVo310)netPackage.@params;
            enterVo.roomId = roomId;
            enterVo.anchorId = anchorId;
            QMsgService.Instance.SendMsg(netPackage);
        }

        /// <summary>
        /// Leaves a match; the reply handler closes the ready view and refreshes the list even when
        /// leaving fails.
        /// </summary>
        public void SendMsgFansMatchLeave(int roomId, int anchorId)
        {
            BaseNetSendPackage netPackage = QMessageTools.GetBaseSendPackage<FansMatchLeaveVo310>("dizhu", "fans_match_leave");
            FansMatchLeaveVo310 leaveVo = (FansMatchLeaveVo310)netPackage.@params;
            leaveVo.roomId = roomId;
            leaveVo.anchorId = anchorId;
            QMsgService.Instance.SendMsg(netPackage);
        }

        /// <summary>
        /// Asks for fresh match info; a successful reply raises FansMatch_Update.
        /// </summary>
        public void SendMsgFansMatchUpdate(int roomId, int anchorId, string matchId)
        {
            BaseNetSendPackage netPackage = QMessageTools.GetBaseSendPackage<FansMatchUpdate310Vo>("dizhu", "fans_match_update");
            FansMatchUpdate310Vo updateVo = (FansMatchUpdate310Vo)netPackage.@params;
            updateVo.roomId = roomId;
            updateVo.anchorId = anchorId;
            updateVo.matchId = matchId;
            QMsgService.Instance.SendMsg(netPackage);
        }

        /// <summary>
        /// Accepts a revive using the update params type; only the room and anchor ids are set,
        /// matchId is not.
        /// </summary>
        public void SendMsgFansMatchRevive(int matchRoomId, int anchorId)
        {
            BaseNetSendPackage netPackage = QMessageTools.GetBaseSendPackage<FansMatchUpdate310Vo>("dizhu", "fans_match_revive");
            FansMatchUpdate310Vo updateVo = (FansMatchUpdate310Vo)netPackage.@params;
            updateVo.roomId = matchRoomId;
            updateVo.anchorId = anchorId;
            QMsgService.Instance.SendMsg(netPackage);
        }

        /// <summary>
        /// Declines a revive with the same params type; the reply clears the pending offer.
        /// </summary>
        public void SendMsgFansMatchReviveCancel(int matchRoomId, int anchorId)
        {
            BaseNetSendPackage netPackage = QMessageTools.GetBaseSendPackage<FansMatchUpdate310Vo>("dizhu", "fans_match_revive_cancel");
            FansMatchUpdate310Vo updateVo = (FansMatchUpdate310Vo)netPackage.@params;
            updateVo.roomId = matchRoomId;
            updateVo.anchorId = anchorId;
            QMsgService.Instance.SendMsg(netPackage);
        }

        /// <summary>
        /// Requests one page of the match's rank list.
        /// </summary>
        public void SendMsgFansMatchRankList(int matchRoomId, int anchorId, string matchId, int page)
        {
            BaseNetSendPackage netPackage = QMessageTools.GetBaseSendPackage<FansMatchRankList310Vo>("dizhu", "fans_match_rank_list");
            FansMatchRankList310Vo updateVo = (FansMatchRankList310Vo)netPackage.@params;
            updateVo.roomId = matchRoomId;
            updateVo.anchorId = anchorId;
            updateVo.matchId = matchId;
            updateVo.page = page;
            QMsgService.Instance.SendMsg(netPackage);
        }

        /// <summary>
        /// Requests one page of the current user's match history.
        /// </summary>
        public void SendMsgFansMatchUserHistory(int page)
        {
            BaseNetSendPackage netPackage = QMessageTools.GetBaseSendPackage<FansMatchUserHistoryVo310>("dizhu", "fans_match_user_history");
            FansMatchUserHistoryVo310 updateVo = (FansMatchUserHistoryVo310)netPackage.@params;
            updateVo.page = page;
            QMsgService.Instance.SendMsg(netPackage);
        }

        /// <summary>
        /// Requests one page of the given anchor's match history.
        /// </summary>
        public void SendMsgFansMatchAnchorHistory(int anchorId, int page)
        {
            BaseNetSendPackage netPackage = QMessageTools.GetBaseSendPackage<FansMatchAnchorHistoryVo310>("dizhu", "fans_match_anchor_history");
            FansMatchAnchorHistoryVo310 updateVo = (FansMatchAnchorHistoryVo310)netPackage.@params;
            updateVo.anchorId = anchorId;
            updateVo.page = page;
            QMsgService.Instance.SendMsg(netPackage);
        }

        /// <summary>
        /// Claims the reward of the given match; success and failure each raise their own event.
        /// </summary>
        public void SendMsgFansMatchReceiveReward(string matchId)
        {
            BaseNetSendPackage netPackage = QMessageTools.GetBaseSendPackage<FansMatchReceiveRewardVo310>("dizhu", "fans_match_receive_reward");
            FansMatchReceiveRewardVo310 updateVo = (FansMatchReceiveRewardVo310)netPackage.@params;
            updateVo.matchId = matchId;
            QMsgService.Instance.SendMsg(netPackage);
        }

        /// <summary>
        /// Requests the rules of the given match; a successful reply opens the rules window.
        /// </summary>
        public void SendMsgFansMatchRules(string matchId)
        {
            BaseNetSendPackage netPackage = QMessageTools.GetBaseSendPackage<FansMatchRulesVo310>("dizhu", "fans_match_rules");
            FansMatchRulesVo310 updateVo = (FansMatchRulesVo310)netPackage.@params;
            updateVo.matchId = matchId;
            QMsgService.Instance.SendMsg(netPackage);
        }

        /// <summary>
        /// Sends a fans_match_out request whose params object is created but not filled.
        /// </summary>
        public void SendMsgFansMatchOut()
        {
            BaseNetSendPackage netPackage = QMessageTools.GetBaseSendPackage<FansMatchOutVo310>("dizhu", "fans_match_out");
            QMsgService.Instance.SendMsg(netPackage);
        }

        /// <summary>
        /// Requests the short rules; the reply is passed on as the FansMatch_SimpleRulesBack
        /// argument.
        /// </summary>
        public void SendMsgFansMatchSimpleRules()
        {
            BaseNetSendPackage netPackage = QMessageTools.GetBaseSendPackage("dizhu", "fans_match_simple_rules");
            QMsgService.Instance.SendMsg(netPackage);
        }

        /// <summary>
        /// Opens the in-table tips view, which prepareResult may feed when set by the prepare
        /// handler.
        /// </summary>
        public void ShowInTableTips()
        {
            DDZUIMgr.Instance.OpenWindow<UIFansMatchTipsView310>();
        }

        /// <summary>
        /// Enters a match room: sets match mode, makes roomId the current room, then registers the
        /// manager for that room's play mode. A dark-card room registers DarkCardManager. A bomb
        /// room registers FansMatchJDManager310 after setting isMatch_Score, which is true only
        /// when the room type is 1. Any other room gets only the mode flag and room info.
        /// </summary>
        public void MatchStart(int roomId)
        {
            isFansMatchMode = true;
            // The room is set as current before the room checks below query RoomMgr by room id.
            RoomMgr.Instance.SetCurRoomInfo(roomId, "");
            if (RoomMgr.Instance.isDarkCardRoom(roomId))
            {
                DarkCardManager.Instance.RegisterMsg(null);
            }
            else if (RoomMgr.Instance.isFansMatch_BombGoGoGoRoom310(roomId))
            {
                var result = RoomMgr.Instance.GetFansMatch_BombGoGoGo_Type310(roomId);
                // isMatch_Score is set before RegisterMsg so the manager knows its scoring mode
                // when its handlers are registered.
                FansMatchJDManager310.Instance.isMatch_Score = result == 1;
                FansMatchJDManager310.Instance.RegisterMsg();
            }
        }
    }
}
