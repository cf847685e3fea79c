/*
 * Takes at most one queued server message per call from GuideXLManager's action queue and applies
 * it to this table view and to shared singleton state. Messages named "table" carry table-level
 * events: the full table info, a player sitting, chip changes, game start and game end. Messages
 * named "table_call" carry in-game actions such as drawing, discarding, bombing, winning, mirror
 * and treasure-card events, bankruptcy and trustee changes, with the payload cast from registerObj
 * to a package type chosen per action. Until a table info message has set tableInfo, every other
 * message is dequeued and dropped. The seat fields that table info sets decide which head and
 * operator most later messages update, so table info must come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DDZ;
using DDZ.Table;
using DG.Tweening;
using Spine.Unity;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DDZ.UI
{
    public partial class GuideUITableXL : UITableBaseView
    {
        /// <summary>
        /// Returns at once when the queue is empty or isInsertOneCard is true, so one call handles
        /// zero or one message and the caller has to call again to drain the rest. Handlers mostly
        /// turn server seat ids into view positions with GetRealSeatId, where 0 is the local player
        /// and 1, 2 and 3 are treated as right, up and left, as the sit and chips handlers show.
        /// </summary>
        public void HandleMessage()
        {
            // isInsertOneCard is raised by the mo_pai handler when the local player draws, and
            // while it stays true this gate leaves every later message waiting in the queue.
            if (MonoSingleton<GuideXLManager>.Instance.actionList.Count > 0 && !isInsertOneCard)
            {
                // The message is removed before any check, so each early return below drops it for
                // good rather than leaving it queued. This applies to the tableInfo guard and to
                // the isReadyToNextGame and decisive battle returns.
                TMsgBody tMsgBody = MonoSingleton<GuideXLManager>.Instance.actionList.Dequeue();
                string name = tMsgBody.Name;
                string actionName = tMsgBody.ActionName;
                // Only a table/info message may pass while tableInfo is still null, because that
                // message is what sets it. Example: a chu_pai that arrives before the first table
                // info is dequeued here and thrown away.
                if (!name.Equals("table") || !actionName.Equals("info")) {
                    if (MonoSingleton<GuideXLManager>.Instance.tableInfo == null) {
                        return;
                    }
                }
                
                // In trustee mode all seven button state arguments are cleared before any handler
                // runs, whatever the message is.
                if (MonoSingleton<GuideXLManager>.Instance.isTuoGuan) {
                    myOperator.SetButtonState(false, false, false, false, 0, 0, false);
                }
                if (name.Equals("table"))
                {
                    if (actionName == null)
                    {
                        return;
                    }
                    // Table info resets per-table state first and only then reads the new
                    // TableInfo. This keeps hasWinned, isAutoPass, the zhulu formation and the
                    // flow records of a previous table out of the new one.
                    if (actionName == "info")
                    {
                        //此处的table info是指连接上table后返回的所有数据
                        GameObjectEx.SetActiveEx(guideUIComment.gameObject, true);
                        shouldShowTargetTask = true;
                        // Clearing isReadyToNextGame re-enables the mo_pai, chu_pai, zha_pai,
                        // hu_pai and completed lingji handlers, which all return early while it is
                        // true.
                        isReadyToNextGame = false;
                        xlTopComponent.ShowSharkChargeIcon();
                        CloseCostPanel();
                        DealSupeiForNormal(false);
                        DealSupeiLoadingForOb(false);
                        MonoSingleton<GuideXLManager>.Instance.XLZhuLuFormationReset();
                        myPlayerHead.SetZhuLuZhenFaString();
                        leftPlayerHead.SetZhuLuZhenFaString();
                        rightPlayerHead.SetZhuLuZhenFaString();
                        upPlayerHead.SetZhuLuZhenFaString();
                        MonoSingleton<GuideXLManager>.Instance.zhuLuFlowDataDic.Clear();
                        MonoSingleton<GuideXLManager>.Instance.hasWinned = false;
                        MonoSingleton<GuideXLManager>.Instance.isSwitchTable = false;
                        MonoSingleton<GuideXLManager>.Instance.inQuene = false;
                        MonoSingleton<GuideXLManager>.Instance.innerTable = 1;
                        MonoSingleton<GuideXLManager>.Instance.isAutoPass = false;
                        MonoSingleton<GuideXLManager>.Instance.zhuluMaxFormMulti = 0;
                        // The cast assumes registerObj is a TableInfoPackage for this action.
                        // Storing the result as tableInfo is what unlocks every other message type
                        // at the top of this method.
                        TableInfo tableInfo = ((TableInfoPackage)tMsgBody.registerObj).result;
                        MonoSingleton<GuideXLManager>.Instance.videoRankData = null;
                        MonoSingleton<GuideXLManager>.Instance.tableInfo = tableInfo;
                        MonoSingleton<GuideXLManager>.Instance.zhuluMaxFormMulti = tableInfo.maxFormMulti;
                        // A missing card list is replaced by an empty one, so the duobaoCards the
                        // manager receives from this path is never null.
                        if (tableInfo.duobaoCards == null)
                        {
                            tableInfo.duobaoCards = new List<int>();
                        }
                        MonoSingleton<GuideXLManager>.Instance.duobaoCards = tableInfo.duobaoCards;
                        // The three lingji lists are copied only in that play mode; in other modes
                        // the manager keeps whatever lists it already held.
                        if (MonoSingleton<GuideXLManager>.Instance.isDuoBaoLingjiPlayMode)
                        {
                            MonoSingleton<GuideXLManager>.Instance.lingjiWordIdList = tableInfo.wordIdList;
                            MonoSingleton<GuideXLManager>.Instance.lingjiCardInfoList = tableInfo.cardInfoList;
                            MonoSingleton<GuideXLManager>.Instance.lingjiManaList = tableInfo.manaList;
                        }
                        Singleton<AnchorCompetitionMgr>.Instance.curRoomId = tableInfo.roomId;
                        Singleton<NewYearCompetitionMgr>.Instance.curRoomId = tableInfo.roomId;
                        xLBottomComponent.SetChatButton(true);
                        // Defence info is optional. When it is present, the room name text, the
                        // anchor room and anchor ids and the background change; the background
                        // view may be absent, which the null-conditional call tolerates.
                        if (tableInfo.defenceInfo != null)
                        {
                            RefreshRoomInfoNameText(tableInfo.defenceInfo);
                            Singleton<DefendingAnchorMgr>.Instance.roomId = tableInfo.defenceInfo.roomId;
                            Singleton<DefendingAnchorMgr>.Instance.anchorId = tableInfo.defenceInfo.anchorId;
                            MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIBackgroundView>()?.ChangeBgToDefendingAnchorTable();
                        }

                        // A table with no players array skips the seat and gender setup and
                        // ShowSitInfo, leaving the seat fields from any earlier table info in
                        // place.
                        if (tableInfo.players != null)
                        {
                            XLReconnectPlayerInfo[] playerInfos = tableInfo.players;
                            var showPlayerInfo = tableInfo.playerInfos;

                            int playerCount = playerInfos.Length;
                            // The first pass finds the local player by matching userId against
                            // viewPlayerId and stops at the first match. If nobody matches, the
                            // seat fields keep their earlier values and the gender pass below
                            // works from those.
                            for (int i = 0; i < playerCount; i++)
                            {
                                XLReconnectPlayerInfo xLReconnectPlayerInfo = playerInfos[i];
                                if (xLReconnectPlayerInfo.userId ==
                                    MonoSingleton<GuideManager>.Instance.viewPlayerId) {
                                    MonoSingleton<GuideXLManager>.Instance.mySeatId = xLReconnectPlayerInfo.seatId;
                                    // Seats run 0 to 3 and wrap around: right is one seat after
                                    // mine, up is two and left is three. Example: seatId 2 gives
                                    // right (2+1)%4 = 3, up (2+2)%4 = 0 and left (2+3)%4 = 1.
                                    MonoSingleton<GuideXLManager>.Instance.rightSeatId = (xLReconnectPlayerInfo.seatId + 1) % 4;
                                    MonoSingleton<GuideXLManager>.Instance.upSeatId = (xLReconnectPlayerInfo.seatId + 2) % 4;
                                    MonoSingleton<GuideXLManager>.Instance.leftSeatId = (xLReconnectPlayerInfo.seatId + 3) % 4;
                                    MonoSingleton<GuideXLManager>.Instance.myTurnSeatID = xLReconnectPlayerInfo.seatId;
                                    MonoSingleton<GuideXLManager>.Instance.myGender = xLReconnectPlayerInfo.sex;
                                    Debug.LogError(string.Format("我的座位号：{0}", MonoSingleton<GuideXLManager>.Instance.myTurnSeatID));
                                    break;
                                }
                            }
                           
                            // This is a separate pass because it needs the right, up and left seat
                            // ids that the first pass computes. A player listed before the local
                            // player would otherwise be compared against stale ids.
                            for (int j = 0; j < playerCount; j++)
                            {
                                var xLReconnectPlayerInfo = playerInfos[j];
                                if (xLReconnectPlayerInfo.seatId == MonoSingleton<GuideXLManager>.Instance.rightSeatId)
                                {
                                    MonoSingleton<GuideXLManager>.Instance.rightGender = xLReconnectPlayerInfo.sex;
                                }
                                if (xLReconnectPlayerInfo.seatId == MonoSingleton<GuideXLManager>.Instance.leftSeatId)
                                {
                                    MonoSingleton<GuideXLManager>.Instance.leftGender = xLReconnectPlayerInfo.sex;
                                }
                                if (xLReconnectPlayerInfo.seatId == MonoSingleton<GuideXLManager>.Instance.upSeatId)
                                {
                                    MonoSingleton<GuideXLManager>.Instance.upGender = xLReconnectPlayerInfo.sex;
                                }
                            }
                            // The heads are filled from playerInfos, not from the players array
                            // used above, but the call sits inside the players null check.
                            ShowSitInfo(tableInfo.playerInfos.ToList());
                        }
                        // A visible start button means the view was still in its pre-game state.
                        // This step turns it over with DealSupeiForNormal(true) after the false
                        // call at the top of this branch, and hides the start, tablecloth and
                        // shuffle buttons.
                        if (startBtn.gameObject.activeSelf)
                        {
                            UnityEngine.Debug.LogError("收到tableinfo");
                            DealSupeiForNormal(true);
                            startBtn.gameObject.SetActive(false);
                            btnChangeTablecloth.gameObject.SetActive(false);
                            btnShuffleCards.gameObject.SetActive(false);
                        }
                        // The decisive battle controller is created only in this mode. The mo_pai
                        // handler checks the field for null before asking it to intercept a draw.
                        if (MonoSingleton<GuideManager>.Instance.curModeStr == "xueliubabao_zhulu")
                        {
                            _decisiveBattleControler = new UIDecisiveBattleControler();
                        }
                        EventCenter.Instance.SendEvent(EventID.TIP_HIDE, 0);

                        // Both a reconnect and an observer table rebuild the running game through
                        // ChongLian. They then set the trustee, settlement and in-game flags that
                        // kai_pai would otherwise set.
                        if (tableInfo.isReconnect || MonoSingleton<GuideXLManager>.Instance.isOBTable)
                        {
                            ChongLian(tableInfo);
                            MonoSingleton<GuideXLManager>.Instance.canTuoGuan = true;
                            MonoSingleton<GuideXLManager>.Instance.canShowJiesuan = true;
                            MonoSingleton<GuideXLManager>.Instance.inGame = true;
                        }

                        MonoSingleton<TableManager>.Instance.CurPlayMode = "xueliubabao";
                       
                        MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;//设置为false防止用户回到大厅又自动进桌
                        xLBottomComponent.SetAutoPassStatus(true, false);
                        string curModeStr = tableInfo.playMode;
                        // For this mode the list index comes from the room's session play mode
                        // looked up by roomId, not from the playMode sent in the table info.
                        if (MonoSingleton<GuideManager>.Instance.curModeStr == "xueliubabao_baihua")
                        {
                            curModeStr = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(tableInfo.roomId).playMode;
                        }
                        HallInfo.Instance.roomList.selectModeInit = MonoSingleton<RoomMgr>.Instance.GetListIndex(curModeStr);
                    }
                    else if (actionName == "sit")
                    {
                        // A sit message hides the pre-game buttons and then shows the new player's
                        // head at the view position derived from the server seat.
                        DealSupeiForNormal(false);
                        btnChangeTablecloth.gameObject.SetActive(false);
                        btnShuffleCards.gameObject.SetActive(false);
                        startBtn.gameObject.SetActive(false);
                        XLSitInfo tableSitInfo = ((TableSitPackage)tMsgBody.registerObj).result;
                        int realSeatId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(tableSitInfo.seatId);
                        // While a sniper match result exists, the seat-to-user mapping is
                        // recorded. Dictionary.Add throws on a repeated key; the exception is
                        // logged and swallowed, so a second sit for the same view seat keeps the
                        // first userId.
                        if (Singleton<SniperAnchorMgr>.Instance.matchResult != null)
                        {
                            try
                            {
                                MonoSingleton<GuideXLManager>.Instance.seatIdUserIdDict.Add(realSeatId, tableSitInfo.userId);
                            }
                            catch (Exception e)
                            {
                                QDebug.Log(e.ToString());
                            }
                        }
                        string purl = tableSitInfo.purl;
                        long userChips = tableSitInfo.userChips;
                        // Decoration, uid and chip are copied into playerInfo before it is stored
                        // and shown, so the seat data and the head read the values from the sit
                        // message.
                        tableSitInfo.playerInfo.decoration = tableSitInfo.decoration;
                        tableSitInfo.playerInfo.uid = tableSitInfo.userId;
                        tableSitInfo.playerInfo.chip = tableSitInfo.userChips;
                        // View 1 is the right head, 2 the up head and 3 the left head. View 0, the
                        // local player, and any other value update nothing here.
                        switch (realSeatId)
                        {
                            case 1:
                                MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(tableSitInfo.seatId, tableSitInfo.playerInfo);
                                rightPlayerHead.SetPlayerNormalInfo(tableSitInfo.playerInfo, tableSitInfo.seatId, rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition, false);
                                rightPlayerHead.SetActive(true);
                                MonoSingleton<GuideXLManager>.Instance.rightGender = tableSitInfo.sex;
                                break;
                            case 2:
                                MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(tableSitInfo.seatId, tableSitInfo.playerInfo);
                                upPlayerHead.SetPlayerNormalInfo(tableSitInfo.playerInfo, tableSitInfo.seatId, upPlayerHead.transform.parent, upPlayerHead.transform.localPosition, false);
                                upPlayerHead.SetActive(true);
                                MonoSingleton<GuideXLManager>.Instance.upGender = tableSitInfo.sex;
                                break;
                            case 3:
                                MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(tableSitInfo.seatId, tableSitInfo.playerInfo);
                                leftPlayerHead.SetPlayerNormalInfo(tableSitInfo.playerInfo, tableSitInfo.seatId, leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition, false);
                                leftPlayerHead.SetActive(true);
                                MonoSingleton<GuideXLManager>.Instance.leftGender = tableSitInfo.sex;
                                break;
                        }
                    }
                    else if (actionName == "chips")
                    {
                        // A chips message flies each seat's score change and then updates all four
                        // gold displays from the final totals in userChips.
                        Table.XLChipsInfo guideXLChipsInfo = ((TableChipsPackage)tMsgBody.registerObj).result;
                        int[] deltaChipsMode = guideXLChipsInfo.deltaChipsMode;
                        long[] deltaChips = guideXLChipsInfo.deltaChips;
                        long[] userChips = guideXLChipsInfo.userChips;
                        var qualeTraDeltaChips = guideXLChipsInfo.qualeTraDeltaChips;

                        // The lambda only forwards to the manager. GetArraySeatId(0) to
                        // GetArraySeatId(3) pick the array slot for me, right, up and left, so all
                        // four arrays must use the same seat order.
                        Func<int, int> GetArraySeatId = (int seatId) =>
                        {
                            return MonoSingleton<GuideXLManager>.Instance.GetArraySeatId(seatId);
                        };
                        // 计算倍率
                        int myBaollNum = GetAllBurstCount(MonoSingleton<GuideXLManager>.Instance.myMirrorHistory);
                        int rightBaollNum = GetAllBurstCount(MonoSingleton<GuideXLManager>.Instance.rightMirrorHistory);
                        int upBaollNum = GetAllBurstCount(MonoSingleton<GuideXLManager>.Instance.upMirrorHistory);
                        int leftBaollNum = GetAllBurstCount(MonoSingleton<GuideXLManager>.Instance.leftMirrorHistory);
                        // When the change was caused by a bomb, every burst count is forced to 0
                        // before the scores fly.
                        if (string.Equals(guideXLChipsInfo.preActionName, "zha_pai"))
                        {
                            myBaollNum = 0;
                            rightBaollNum = 0;
                            upBaollNum = 0;
                            leftBaollNum = 0;
                        }
                        // The extra qualeTra values are passed only when that list is non-empty, and
                        // it is indexed the same way as deltaChips.
                        if (qualeTraDeltaChips != null && qualeTraDeltaChips.Count > 0)
                        {
                            myOperator.FlyScore(deltaChips[GetArraySeatId(0)], deltaChipsMode[GetArraySeatId(0)], myBaollNum, qualeTraDeltaChips[GetArraySeatId(0)]);
                            rightOperator.FlyScore(deltaChips[GetArraySeatId(1)], deltaChipsMode[GetArraySeatId(1)], rightBaollNum, qualeTraDeltaChips[GetArraySeatId(1)]);
                            upOperator.FlyScore(deltaChips[GetArraySeatId(2)],
                                deltaChipsMode[GetArraySeatId(2)], upBaollNum, qualeTraDeltaChips[GetArraySeatId(2)]);
                            leftOperator.FlyScore(deltaChips[GetArraySeatId(3)],
                                deltaChipsMode[GetArraySeatId(3)], leftBaollNum, qualeTraDeltaChips[GetArraySeatId(3)]);
                        }
                        else
                        {
                            myOperator.FlyScore(deltaChips[GetArraySeatId(0)], deltaChipsMode[GetArraySeatId(0)], myBaollNum);
                            rightOperator.FlyScore(deltaChips[GetArraySeatId(1)],
                                deltaChipsMode[GetArraySeatId(1)], rightBaollNum);
                            upOperator.FlyScore(deltaChips[GetArraySeatId(2)],
                                deltaChipsMode[GetArraySeatId(2)], upBaollNum);
                            leftOperator.FlyScore(deltaChips[GetArraySeatId(3)],
                                deltaChipsMode[GetArraySeatId(3)], leftBaollNum);
                        }
                        // Only the local player's head gets true as the second argument; the other
                        // three get false.
                        myPlayerHead.NewUpdatePlayerNormalGold(userChips[GetArraySeatId(0)], true);
                        rightPlayerHead.NewUpdatePlayerNormalGold(userChips[GetArraySeatId(1)], false);
                        upPlayerHead.NewUpdatePlayerNormalGold(userChips[GetArraySeatId(2)], false);
                        leftPlayerHead.NewUpdatePlayerNormalGold(userChips[GetArraySeatId(3)], false);
                    }
                    else if (actionName == "play_over")
                    {
                        // Game end hides the target task, turns off reconnect and trustee, records
                        // a finishGame analytics event and calls EndGame before it reads the
                        // result package.
                        HideTargetTask();
                        shouldShowTargetTask = false;

                        MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;

                        MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                        MonoSingleton<GuideXLManager>.Instance.canTuoGuan = false;

                        MonoSingleton<TableManager>.Instance.CurPlayMode = "xueliubabao";
                        // The track call takes a flat string array; these four values describe the
                        // product, the stage, the play type and the mode.
                        string[] event_properties = new string[]
                        {
                            "product",
                            "battling",
                            "coreplay",
                            "xueliubabao"
                        };
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "finishGame", event_properties);
                        
                        EndGame();
                        DDZ.Table.XLPlayOverInfo xLPlayOverInfo = ((TablePlayOverPackage)tMsgBody.registerObj).result;
                        MonoSingleton<GuideXLManager>.Instance.playOverInfo = xLPlayOverInfo;
                        // Hands are revealed for the right, up and left seats only. The local
                        // player's seat matches none of the three branches, so it is skipped.
                        foreach (XLPlayOverPlayerInfo xLPlayOverPlayerInfo in xLPlayOverInfo.players)
                        {
                            if (xLPlayOverPlayerInfo.seatId == MonoSingleton<GuideXLManager>.Instance.rightSeatId)
                            {
                                rightOperator.GameOverLiangPai(xLPlayOverPlayerInfo.tiles.handPile);
                            }
                            else if (xLPlayOverPlayerInfo.seatId == MonoSingleton<GuideXLManager>.Instance.upSeatId)
                            {
                                upOperator.GameOverLiangPai(xLPlayOverPlayerInfo.tiles.handPile);
                            }
                            else if (xLPlayOverPlayerInfo.seatId == MonoSingleton<GuideXLManager>.Instance.leftSeatId)
                            {
                                leftOperator.GameOverLiangPai(xLPlayOverPlayerInfo.tiles.handPile);
                            }
                        }
                        myPlayerHead.ShowJinZhongAni(0);
                        rightPlayerHead.ShowJinZhongAni(0);
                        upPlayerHead.ShowJinZhongAni(0);
                        leftPlayerHead.ShowJinZhongAni(0);

                        
                        // The play-over window is handed the same info that was just saved as
                        // playOverInfo, after the hands of the other seats have been revealed.
                        MonoSingleton<GuideXLManager>.Instance.HandlePlayOverWindow(xLPlayOverInfo);
                        

                        xLBottomComponent.CloseRecommendPanel();
                        ClearWind();
                        HideActivityIcon();

                        EventCenter.Instance.SendEvent(EventID.Xuezhan_Game_Over);
                    }
                    else if (actionName == "play_start")
                    {
                        // Game start sets innerTable back to 1 and inGame to true, hides the start
                        // button and tells both competition managers that a game began.
                        EventCenter.Instance.SendEvent(EventID.Show_Startgame_Ani);
                        MonoSingleton<GuideXLManager>.Instance.innerTable = 1;
                        Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
                        MonoSingleton<GuideXLManager>.Instance.inGame = true;
                        startBtn.gameObject.SetActive(false);
                        EventCenter.Instance.SendEvent(EventID.TIP_HIDE, 0);
                        Singleton<AnchorCompetitionMgr>.Instance.DealGameStart();
                        Singleton<NewYearCompetitionMgr>.Instance.DealGameStart();
                        EventCenter.Instance.SendEvent(EventID.NEW_USER_TIP_SHOW);
                        EventCenter.Instance.SendEvent(EventID.ShowTableCoin);
                    }
                }
                else if (name.Equals("table_call"))
                {
                    // table_call actions are grouped in one switch. A null actionName skips the
                    // whole group, but the message has already been dequeued.
                    var actionType = tMsgBody.registerObj.cmd;
                    if (actionName != null)
                    {
                        // These locals are declared once above the switch because its cases share
                        // one scope. Several cases assign them; for example, totalItemCount
                        // receives the discarding seat's gender in chu_pai.
                        DDZ.Table.XLRoundFlowInfo tableCallRoundFlowInfo;
                        DDZ.Table.XLRoundFlowDetailInfo tableCallRoundFlowDetailInfo;
                        DDZ.Table.XLRoundFlowAllDetailInfo tableCallRoundFlowAllDetailInfo;
                        XLDuoBaoInfo tableCallDuoBaoInfo;
                        XLMirrorTransInfo tableCallMirrorTransInfo;
                        XLHundresFlowerInfo tableCallHundresFlowerInfo;
                        DDZ.Table.XLKaiPaiInfo tableCallKaiPaiInfo;
                        DDZ.Table.XLMoPaiInfo tableCallMoPaiInfo;
                        DDZ.Table.XLChuPaiInfo tableCallChuPaiInfo;
                        int totalItemCount;
                        string itemName;
                        DDZ.Table.XLZhaPaiInfo tableCallZhaPaiInfo;
                        int fromSeatId;
                        int effectId;
                        bool isZiMo;
                        DDZ.Table.XLLingjiMana tableCallLingjiManaInfo;
                        DDZ.Table.XLLingjiAutoInfo tableCallLingjiAutoInfo;
                        DDZ.Table.XLTuoGuanInfo tableCallTuoGuanInfo;
                        DDZ.Table.XLGuoPaiInfo tableCallGuoPaiInfo;
                        switch (actionName)
                        {
                            // The round flow replaces the whole score list and the displayed coin
                            // total before raising UpdataScoreWin, so the score window refreshes
                            // even when the analytics steps below bail out.
                            case "round_flow":
                                tableCallRoundFlowInfo = ((TableCallRoundFlowPackage)tMsgBody.registerObj).result;
                                MonoSingleton<GuideXLManager>.Instance.scoreString = tableCallRoundFlowInfo.roundFlow;
                                MonoSingleton<GuideXLManager>.Instance.currentCoin = GameCommon.ConvertLongNum2DisplayStrStore(tableCallRoundFlowInfo.totalDeltaChip);
                                EventCenter.Instance.SendEvent(EventID.UpdataScoreWin);

                                // Analytics are sent only for a non-empty list whose last entry
                                // has exactly four strings; anything else just stops after the
                                // score update.
                                if (MonoSingleton<GuideXLManager>.Instance.scoreString.Count <= 0) 
                                {
                                    break;
                                }

                                var lastResult = MonoSingleton<GuideXLManager>.Instance.scoreString[MonoSingleton<GuideXLManager>.Instance.scoreString.Count - 1];
                                if (lastResult.Length != 4) 
                                {
                                    break;
                                }

                                // Only elements 0, 1 and 2 of the last entry are read. Element 0
                                // is also passed to GetFlowReasonAndType, which writes the reason
                                // and voice type values.
                                string cardChuPaiShade = lastResult[0];
                                string cardChuPaiKaihua = lastResult[1];
                                string cardZhuanpai = lastResult[2];

                                string reasonType = "data_is_null";
                                string castVoiceType = "data_is_null";
                                GetFlowReasonAndType(cardChuPaiShade, out reasonType, out castVoiceType);

                                // Each empty field falls back to the whole entry joined by commas.
                                // Example: an entry of "a", "", "c", "d" sends "a,,c,d" as card4.
                                if (string.IsNullOrEmpty(cardZhuanpai))  
                                {
                                    cardZhuanpai = string.Join(",", lastResult);
                                }

                                if (string.IsNullOrEmpty(reasonType))  
                                {
                                    reasonType = string.Join(",", lastResult);
                                }

                                if (string.IsNullOrEmpty(castVoiceType))  
                                {
                                    castVoiceType = string.Join(",", lastResult);
                                }

                                if (string.IsNullOrEmpty(cardChuPaiKaihua))  
                                {
                                    cardChuPaiKaihua = string.Join(",", lastResult);
                                }

                                // The property array holds alternating names and values: five
                                // pairs, the last being the current room id.
                                string[] props = new string[10] {    
                                    "card1", cardZhuanpai,    
                                    "card2", reasonType,
                                    "card3", castVoiceType, 
                                    "card4", cardChuPaiKaihua,
                                    "card11", MonoSingleton<RoomMgr>.Instance.curRoomId.ToString()
                                };
                                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchCoin", props);
                                break;
                            // This case matches round_flow step for step and differs only in the
                            // package type it casts to.
                            case "round_flow_zhulu":
                                tableCallRoundFlowInfo = ((TableCallRoundFlowZhuLuPackage)tMsgBody.registerObj).result;
                                MonoSingleton<GuideXLManager>.Instance.scoreString = tableCallRoundFlowInfo.roundFlow;
                                MonoSingleton<GuideXLManager>.Instance.currentCoin = GameCommon.ConvertLongNum2DisplayStrStore(tableCallRoundFlowInfo.totalDeltaChip);
                                EventCenter.Instance.SendEvent(EventID.UpdataScoreWin);

                                if (MonoSingleton<GuideXLManager>.Instance.scoreString.Count <= 0) 
                                {
                                    break;
                                }

                                var zhuluLastResult = MonoSingleton<GuideXLManager>.Instance.scoreString[MonoSingleton<GuideXLManager>.Instance.scoreString.Count - 1];
                                if (zhuluLastResult.Length != 4) 
                                {
                                    break;
                                }

                                string chupaiShade = zhuluLastResult[0];
                                string chupaiKaihua = zhuluLastResult[1];
                                string zhanpai = zhuluLastResult[2];

                                string reasonTypeZhulu = "data_is_null";
                                string castVoiceTypeZhulu = "data_is_null";
                                GetFlowReasonAndType(chupaiShade, out reasonTypeZhulu, out castVoiceTypeZhulu);
                                
                                if (string.IsNullOrEmpty(zhanpai))  
                                {
                                    zhanpai = string.Join(",", zhuluLastResult);
                                }

                                if (string.IsNullOrEmpty(reasonTypeZhulu))  
                                {
                                    reasonTypeZhulu = string.Join(",", zhuluLastResult);
                                }

                                if (string.IsNullOrEmpty(castVoiceTypeZhulu))  
                                {
                                    castVoiceTypeZhulu = string.Join(",", zhuluLastResult);
                                }

                                if (string.IsNullOrEmpty(chupaiKaihua))  
                                {
                                    chupaiKaihua = string.Join(",", zhuluLastResult);
                                }

                                string[] props2 = new string[10] {    
                                    "card1", zhanpai,    
                                    "card2", reasonTypeZhulu,
                                    "card3", castVoiceTypeZhulu, 
                                    "card4", chupaiKaihua,
                                    "card11", MonoSingleton<RoomMgr>.Instance.curRoomId.ToString()
                                };
                                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchCoin", props2);
                                break;
                            case "round_flow_detail":
                                tableCallRoundFlowDetailInfo = ((TableCallRoundFlowDetailPackage)tMsgBody.registerObj).result;
                                // The indexer overwrites any record already stored under the same
                                // flowId, then the zhulu score record window is opened.
                                MonoSingleton<GuideXLManager>.Instance.zhuLuFlowDataDic[tableCallRoundFlowDetailInfo.flowId] = tableCallRoundFlowDetailInfo.flowDetail;
                                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIScoreRecordZhuluView>(null, null);
                                break;
                            case "round_flow_all_details":
                                tableCallRoundFlowAllDetailInfo = ((TableCallRoundFlowAllDetailPackage)tMsgBody.registerObj).result;
                                // The dictionary is cleared first so it ends up holding exactly
                                // the received details. If two details share a flowId, the later
                                // one wins.
                                MonoSingleton<GuideXLManager>.Instance.zhuLuFlowDataDic.Clear();
                                for (int tmpIndex = 0; tmpIndex < tableCallRoundFlowAllDetailInfo.details.Count; tmpIndex++)
                                {
                                    MonoSingleton<GuideXLManager>.Instance.zhuLuFlowDataDic[tableCallRoundFlowAllDetailInfo.details[tmpIndex].flowId] = tableCallRoundFlowAllDetailInfo.details[tmpIndex].flowDetail;
                                }
                                break;
                            case "duobao_res":
                                tableCallDuoBaoInfo = ((TableCallDuoBaoPackage)tMsgBody.registerObj).result;
                                // A null result or card list leaves the earlier treasure cards
                                // untouched and shows no window.
                                if(tableCallDuoBaoInfo == null || tableCallDuoBaoInfo.duobaoCards == null)
                                {
                                    break;
                                }
                                MonoSingleton<GuideXLManager>.Instance.duobaoCards = tableCallDuoBaoInfo.duobaoCards;
                                ShowDuoBaoWindow();
                                // The cards are joined for the showBaopai event; for example, a
                                // list of 3 and 5 becomes "3,5".
                                string cards = string.Join(",", tableCallDuoBaoInfo.duobaoCards);
                                string[] eventProperties = new string[]
                                {
                                    "param01",cards
                                };
                                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "showBaopai", eventProperties);
                                GameCommon.ColorDebug("devtester say duobaoCards:" + cards);
                                break;
                            case "mirror_transform":
                                tableCallMirrorTransInfo = ((TableCallMirrorTransPackage)tMsgBody.registerObj).result;
                                if (tableCallMirrorTransInfo == null)
                                {
                                    break;
                                }
                                // huInfo is replaced only by a non-empty list, so an empty one
                                // keeps the earlier hints shown.
                                if (tableCallMirrorTransInfo.huInfo != null && tableCallMirrorTransInfo.huInfo.Count > 0)
                                {
                                    MonoSingleton<GuideXLManager>.Instance.huInfo = tableCallMirrorTransInfo.huInfo;
                                    EventCenter.Instance.SendEvent<bool>(EventID.UpdateCardsType, true);
                                }
                                xLBottomComponent.SaveCardsType(tableCallMirrorTransInfo.recommendation);
                                MonoSingleton<GuideXLManager>.Instance.mirrorInfo = tableCallMirrorTransInfo;
                                // With burst effects on, the mirror window is opened. Otherwise
                                // the mirror card node is shown directly, using the transform
                                // target.
                                if (MonoSingleton<GuideXLManager>.Instance.isShowBurstEff)
                                {
                                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<GuideUIXLMirrorView>(null, null);
                                }
                                else
                                {
                                    SetMirrorCardNodeState(true, tableCallMirrorTransInfo.to);
                                }
                                break;
                            case "mirror_group_notify":
                                tableCallHundresFlowerInfo = ((TableCallHundresFlowerPackage)tMsgBody.registerObj).result;
                                if (tableCallHundresFlowerInfo == null)
                                {
                                    break;
                                }
                                MonoSingleton<GuideXLManager>.Instance.hundredFlowerInfo = tableCallHundresFlowerInfo;
                                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<GuideUIHundredFlowerExchangeNode>(null, null);
                                break;
                            case "choose_mirror_notify":
                                var hundresFlowerChooseNotifyInfo = ((HundresFlowerChooseNotifyPackage)tMsgBody.registerObj).result;
                                if (hundresFlowerChooseNotifyInfo == null)
                                {
                                    break;
                                }
                                EventCenter.Instance.SendEvent(EventID.MIRROR_GAME_END);
                                break;
                            case "mirror_res_notify":
                                // The result goes into a class field rather than a local and is
                                // set before the coroutine starts.
                                hundredFlowerResultInfo = ((HundresFlowerResultNotifyPackage)tMsgBody.registerObj).result;
                                if (hundredFlowerResultInfo == null)
                                {
                                    break;
                                }
                                StartCoroutine(ShowAllFlowerCards());
                                break;
                            case "bao_pai":
                                DDZ.Table.XLBurstInfo burstInfo = ((TableCallBurstPackage)tMsgBody.registerObj).result;
                                if (burstInfo == null)
                                {
                                    break;
                                }
                                // The local player's hint list changes only for their own burst
                                // with a non-empty huInfo.
                                if (burstInfo.seatId == MonoSingleton<GuideXLManager>.Instance.mySeatId && burstInfo.huInfo != null && burstInfo.huInfo.Count > 0) 
                                {
                                    MonoSingleton<GuideXLManager>.Instance.huInfo = burstInfo.huInfo;
                                    EventCenter.Instance.SendEvent<bool>(EventID.UpdateCardsType, true);
                                }
                                // For another seat, the burst tile is first put down as a discard
                                // for that seat, passing false, and only then does BurstCards run.
                                if (burstInfo.seatId != MonoSingleton<GuideXLManager>.Instance.mySeatId)
                                {
                                    int realSeatId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(burstInfo.seatId);
                                    DisCardOneCard(realSeatId, burstInfo.tile, false);
                                }

                                BurstCards(burstInfo);
                                // The history saved here per seat is what the chips handler counts
                                // with GetAllBurstCount. The local player's burst also clears card
                                // locks and closes their buttons.
                                if (burstInfo.seatId == MonoSingleton<GuideXLManager>.Instance.mySeatId)
                                {
                                    RestAllCardLock();
                                    myOperator.CloseAllButton();
                                    MonoSingleton<GuideXLManager>.Instance.myMirrorHistory = burstInfo.history;
                                }
                                else if (burstInfo.seatId == MonoSingleton<GuideXLManager>.Instance.rightSeatId)
                                {
                                    MonoSingleton<GuideXLManager>.Instance.rightMirrorHistory = burstInfo.history;
                                }
                                else if (burstInfo.seatId == MonoSingleton<GuideXLManager>.Instance.upSeatId)
                                {
                                    MonoSingleton<GuideXLManager>.Instance.upMirrorHistory = burstInfo.history;
                                }
                                else if (burstInfo.seatId == MonoSingleton<GuideXLManager>.Instance.leftSeatId)
                                {
                                    MonoSingleton<GuideXLManager>.Instance.leftMirrorHistory = burstInfo.history;
                                }
                                break;
                            case "kai_pai":
                                
                                // Dealing clears lingjiInfo and resets the draw, trustee,
                                // settlement, title-animation and deal-finished flags before any
                                // cards are handled.
                                MonoSingleton<GuideXLManager>.Instance.lingjiInfo = null;
                                

                                MonoSingleton<GuideXLManager>.Instance.isMoPai = false;
                                MonoSingleton<GuideXLManager>.Instance.canTuoGuan = true;
                                MonoSingleton<GuideXLManager>.Instance.canShowJiesuan = true;
                                MonoSingleton<GuideXLManager>.Instance.canShowDesignationAni = false;
                                MonoSingleton<GuideXLManager>.Instance.faPaiFinish = false;
                                //开牌的时候自动关闭选色界面
                                HideFlowerCardsAni();

                                tableCallKaiPaiInfo = ((TableCallKaiPaiPackage)tMsgBody.registerObj).result;
                                xLBottomComponent.SaveCardsType(tableCallKaiPaiInfo.recommendation);
                                // If start cards already exist, for example after joining midway,
                                // the tiles are stored, sorted and counted. The case then breaks
                                // early, skipping the formation, Receive_MatchSuccess, the S_START
                                // state and the hint update.
                                if (MonoSingleton<GuideXLManager>.Instance.MyStartCards != null && MonoSingleton<GuideXLManager>.Instance.MyStartCards.Count > 0)  
                                {
                                    
                                    //中途进入时已经有牌
                                    MonoSingleton<GuideXLManager>.Instance.StoreAllCardsInTable(tableCallKaiPaiInfo.tiles);
                                    // MyStartCards now refers to the package's tiles list itself,
                                    // so the Sort below reorders that list in place.
                                    MonoSingleton<GuideXLManager>.Instance.MyStartCards = tableCallKaiPaiInfo.tiles;
                                    MonoSingleton<GuideXLManager>.Instance.MyStartCards.Sort(GuideXLBaseOperator.CompareFunc);
                                    ShowCardNum(tableCallKaiPaiInfo.tileRemainingCount);
                                    break;
                                }
                                MonoSingleton<GuideXLManager>.Instance.StoreAllCardsInTable(tableCallKaiPaiInfo.tiles);
                                MonoSingleton<GuideXLManager>.Instance.MyStartCards = tableCallKaiPaiInfo.tiles;
                                MonoSingleton<GuideXLManager>.Instance.MyStartCards.Sort(GuideXLBaseOperator.CompareFunc);

                                // Formation index 0 is the local player; the same call is used in
                                // mo_qualetra.
                                if (MonoSingleton<GuideManager>.Instance.curModeStr == "xueliubabao_zhulu") 
                                {
                                    MonoSingleton<GuideXLManager>.Instance.SetZhuLuFormation(0, tableCallKaiPaiInfo.myFormation);
                                }
                                ShowCardNum(tableCallKaiPaiInfo.tileRemainingCount);
                                // The match success step and the S_START state are set only on a
                                // fresh deal, never on the midway path above.
                                Receive_MatchSuccess();
                                
                                MonoSingleton<GuideXLManager>.Instance.myState = XLTableState.S_START;

                                int kaiPaiSeatId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(tableCallKaiPaiInfo.seatId);
                                if (kaiPaiSeatId == 0 && tableCallKaiPaiInfo.huInfo != null && tableCallKaiPaiInfo.huInfo.Count > 0) 
                                {
                                    MonoSingleton<GuideXLManager>.Instance.huInfo = tableCallKaiPaiInfo.huInfo;
                                    EventCenter.Instance.SendEvent<bool>(EventID.UpdateCardsType, true);
                                }
                                break;
                            case "mo_pai":
                                
                                //牌摸完后如果还有魔术师请求摸牌，则直接忽略
                                if (isReadyToNextGame)
                                {
                                    return;
                                }
                                MonoSingleton<GuideXLManager>.Instance.lingjiInfo = null;
                                

                                myOperator.CloseWinHint();
                                MonoSingleton<GuideXLManager>.Instance.canShowJiesuan = true;
                                GameObjectEx.SetActiveEx(zhuLuFlyCardObj, false);

                                tableCallMoPaiInfo = ((TableCallMoPaiPackage)tMsgBody.registerObj).result;
                                ShowCardNum(tableCallMoPaiInfo.tileRemainingCount);
                                int moPaiSeatId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(tableCallMoPaiInfo.seatId);
                                // isNianPai is reset for every draw and set again only when the
                                // local player draws.
                                MonoSingleton<GuideXLManager>.Instance.isNianPai = 0;
                                if (moPaiSeatId == 0)
                                {
                                    // Raising this flag pauses the queue at the top of
                                    // HandleMessage for as long as it stays true.
                                    isInsertOneCard = true;
                                    MonoSingleton<GuideXLManager>.Instance.isNianPai = tableCallMoPaiInfo.isNianpai;
                                    MonoSingleton<GuideXLManager>.Instance.cuopaiItemCount = tableCallMoPaiInfo.cuopaiItemCount;
                                    MonoSingleton<GuideXLManager>.Instance.isNianpaiMax = tableCallMoPaiInfo.isNianpaiMax;
                                    // The deadline is the sent cuopaiTime added to the current
                                    // stamp. Example: cuopaiTime 10 with GetTimeStamp(true) at
                                    // 1000 stores 1010.
                                    MonoSingleton<GuideXLManager>.Instance.cuopaiTimestamp = tableCallMoPaiInfo.cuopaiTime + GlobalFunc.GetTimeStamp(true);
                                    xLBottomComponent.SaveCardsType(tableCallMoPaiInfo.recommendation);
                                    // When the decisive battle controller takes over the draw, the
                                    // method returns before DealMoPai starts, and isInsertOneCard
                                    // stays true.
                                    if (_decisiveBattleControler != null && _decisiveBattleControler.CheckIsGeneral(tableCallMoPaiInfo))
                                    {
                                        return;
                                    }
                                } else
                                {
                                    // For another seat's draw, only the share flag and share tile
                                    // are stored.
                                    MonoSingleton<GuideXLManager>.Instance.cuopaiShareFlag = tableCallMoPaiInfo.shareFlag;
                                    MonoSingleton<GuideXLManager>.Instance.cuopaiShareTile = tableCallMoPaiInfo.shareTile;
                                }

                                // The draw animation runs as a coroutine. The dengdaizhong node on
                                // the local operator is hidden right after the coroutine starts.
                                StartCoroutine(DealMoPai(tableCallMoPaiInfo));
                                myOperator.SelfTrans.Find("dengdaizhong").GetComponent<SkeletonGraphic>().gameObject.SetActive(false);

                                break;
                            case "chu_pai":
                                //牌摸完后如果还有魔术师请求出牌，则直接忽略
                                if (isReadyToNextGame)
                                {
                                    return;
                                }
                                MonoSingleton<GuideXLManager>.Instance.lingjiInfo = null;
                                

                                myOperator.CloseWinHint();
                                MonoSingleton<GuideXLManager>.Instance.canShowJiesuan = true;
                                tableCallChuPaiInfo = ((TableCallChuPaiPackage)tMsgBody.registerObj).result;
                                // The discard is shown for the view seat and that seat's countdown
                                // starts with the sent timeout.
                                int chuPaiSeatId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(tableCallChuPaiInfo.seatId);
                                DisCardOneCard(chuPaiSeatId, tableCallChuPaiInfo.tile, true);
                                StartTimer(chuPaiSeatId, tableCallChuPaiInfo.timeout);

                                // totalItemCount holds the discarding seat's gender. Any view
                                // index outside 0 to 3 falls back to the local player's gender,
                                // which then picks the discard voice.
                                switch (chuPaiSeatId)
                                {
                                    case 0:
                                        totalItemCount = MonoSingleton<GuideXLManager>.Instance.myGender;
                                        break;
                                    case 1:
                                        totalItemCount = MonoSingleton<GuideXLManager>.Instance.rightGender;
                                        break;
                                    case 2:
                                        totalItemCount = MonoSingleton<GuideXLManager>.Instance.upGender;
                                        break;
                                    case 3:
                                        totalItemCount = MonoSingleton<GuideXLManager>.Instance.leftGender;
                                        break;
                                    default:
                                        totalItemCount = MonoSingleton<GuideXLManager>.Instance.myGender;
                                        break;
                                }
                                itemName = TableVoiceHelper.ChuPai(totalItemCount, tableCallChuPaiInfo.tile);
                                SoundMgr.Instance.PlayVoice(itemName);
                                DealActions(tableCallChuPaiInfo.actions);
                                myOperator.StartTimerInLingjiBtn(tableCallChuPaiInfo.timeout);
                                // On the local player's own discard, locks, the NianPai panel and
                                // the hint panel are cleared first.
                                if (chuPaiSeatId == 0) 
                                {
                                    RestAllCardLock();
                                    NianpaiPanel.GetComponent<NianPai>().OnCancel();
                                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideXLHintPanel>())
                                    {
                                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideXLHintPanel>(true, null);
                                    }
                                    EventCenter.Instance.SendEvent(EventID.RefreshXueliuHui);

                                    
                                    EventCenter.Instance.SendEvent(EventID.GuideCardRefresh);
                                    // tingInfo is read here before it is cleared further down, so
                                    // the discarded tile can pick its hint list. The key is the
                                    // tile's string form; for example, tile 23 looks up "23". A
                                    // tile with no key raises UpdateCardsType with false.
                                    if (!MonoSingleton<GuideXLManager>.Instance.hasWinned)
                                    {
                                        var chuPaiTingInfo = MonoSingleton<GuideXLManager>.Instance.tingInfo;
                                        if (chuPaiTingInfo != null && chuPaiTingInfo.Count > 0)
                                        {
                                            string chuPaiKeyTile = tableCallChuPaiInfo.tile.ToString();
                                            if (chuPaiTingInfo.ContainsKey(chuPaiKeyTile))
                                            {
                                                MonoSingleton<GuideXLManager>.Instance.huInfo = chuPaiTingInfo[chuPaiKeyTile];
                                                EventCenter.Instance.SendEvent<bool>(EventID.UpdateCardsType, true);
                                            }
                                            else
                                            {
                                                EventCenter.Instance.SendEvent<bool>(EventID.UpdateCardsType, false);
                                            }
                                        }
                                    }
                                    xLBottomComponent.SaveCardsType(tableCallChuPaiInfo.recommendation);
                                }
                                else
                                {
                                    
                                    // For another seat's discard, the tile is stored as seen on
                                    // the table.
                                    int tempStoreCardNum = tableCallChuPaiInfo.tile;
                                    MonoSingleton<GuideXLManager>.Instance.StoreAllCardsInTable(tempStoreCardNum);
                                    if (!MonoSingleton<GuideXLManager>.Instance.hasWinned)
                                    {
                                        string bombTip = "星牌7不可以明炸";
                                        // A tip is shown when the real number is a bao card, the
                                        // local player holds at least 3 of it and no bomb is in
                                        // place. The second text replaces the default only in
                                        // duobao mode when the number is in duobaoCardNums.
                                        int realCardNum = MonoSingleton<GuideXLManager>.Instance.GetCardRealNum(tempStoreCardNum);
                                        if (MonoSingleton<GuideXLManager>.Instance.isBaoCard(realCardNum))
                                        {
                                            if (MonoSingleton<GuideXLManager>.Instance.isDuoBaoPlayMode && MonoSingleton<GuideXLManager>.Instance.duobaoCardNums.IndexOf(realCardNum) >= 0)
                                            {
                                                bombTip = "宝牌不可以明炸";
                                            }
                                            var myHandCards = myOperator.GetMyHandCards();
                                            if (myHandCards.ContainsKey(realCardNum) && myHandCards[realCardNum].Count >= 3)
                                            {
                                                if (myOperator.bombCards == null || !myOperator.bombCards.isBombed)
                                                {
                                                    GameCommon.ShowTips(bombTip);
                                                }
                                            }
                                        }
                                    }
                                }
                                
                                // These lines run for every seat. huInfo is taken from the
                                // package, tingInfo is dropped, and the state is set to S_SELECT.
                                MonoSingleton<GuideXLManager>.Instance.huInfo = tableCallChuPaiInfo.huInfo;
                                MonoSingleton<GuideXLManager>.Instance.tingInfo = null;
                                MonoSingleton<GuideXLManager>.Instance.myState = XLTableState.S_SELECT;
                                if (MonoSingleton<GuideXLManager>.Instance.myState == XLTableState.S_SELECT)
                                {
                                    // The dengdaizhong node is shown only when goToNextCard is 0
                                    // and all four op buttons are hidden.
                                    if (tableCallChuPaiInfo.goToNextCard == 0 && !myOperator.ops[0].gameObject.activeSelf && !myOperator.ops[1].gameObject.activeSelf && !myOperator.ops[2].gameObject.activeSelf && !myOperator.ops[3].gameObject.activeSelf)
                                    {
                                        
                                        (myOperator.SelfTrans.Find("dengdaizhong").GetComponent<SkeletonGraphic>()).gameObject.SetActive(true);
                                    }
                                }
                                break;
                            case "zha_pai":
                                
                                //牌摸完后如果还有魔术师请求炸牌，则直接忽略
                                if (isReadyToNextGame)
                                {
                                    return;
                                }
                                MonoSingleton<GuideXLManager>.Instance.lingjiInfo = null;
                                
                                tableCallZhaPaiInfo = ((TableCallZhaPaiPackage)tMsgBody.registerObj).result;
                                int zhaPaiSeatId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(tableCallZhaPaiInfo.seatId);
                                int zhaPaiFromSeatId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(tableCallZhaPaiInfo.fromSeatIndex);
                                // The bomb is drawn as concealed when the type is "anzha"; the
                                // from seat is converted like the bombing seat.
                                BombCards(zhaPaiSeatId, tableCallZhaPaiInfo.patterns, tableCallZhaPaiInfo.type.Equals("anzha"), zhaPaiFromSeatId);

                                // Unlike chu_pai, this timer uses a fixed 16 rather than a server
                                // timeout.
                                StartTimer(zhaPaiSeatId, 16);

                                // The local player's bomb moves the state to S_SEND and closes
                                // their buttons. Another seat's bomb sets S_SELECT and hides every
                                // button.
                                if (zhaPaiSeatId == 0)
                                {
                                    xLBottomComponent.SaveCardsType(tableCallZhaPaiInfo.recommendation);
                                    MonoSingleton<GuideXLManager>.Instance.myState = XLTableState.S_SEND;
                                    myOperator.CloseAllButton();
                                }
                                else
                                {
                                    MonoSingleton<GuideXLManager>.Instance.myState = XLTableState.S_SELECT;
                                    myOperator.SetButtonState(false, false, false, false, 0, 0, false);
                                    // For a concealed bomb, every pattern tile is stored as seen.
                                    // For an open bomb, tiles equal to lastDiscard.serverNum are
                                    // left out.
                                    if (tableCallZhaPaiInfo.type.Equals("anzha"))
                                    {
                                        MonoSingleton<GuideXLManager>.Instance.StoreAllCardsInTable(tableCallZhaPaiInfo.patterns);
                                    }
                                    else
                                    {
                                        List<int> retList = new List<int>();
                                        // Example: patterns 41, 42, 43 and 44 with
                                        // lastDiscard.serverNum 44 store 41, 42 and 43.
                                        for(int tmpIndex = 0; tmpIndex < tableCallZhaPaiInfo.patterns.Count; tmpIndex++)
                                        {
                                            int tmpCardNumber = tableCallZhaPaiInfo.patterns[tmpIndex];
                                            if(tmpCardNumber != lastDiscard.serverNum)
                                            {
                                                retList.Add(tmpCardNumber);
                                            }
                                        }
                                        MonoSingleton<GuideXLManager>.Instance.StoreAllCardsInTable(retList);
                                    }
                                }
                                // The tingInfo saved here is what a later chu_pai or hu_pai of the
                                // local player looks up by tile.
                                MonoSingleton<GuideXLManager>.Instance.tingInfo = tableCallZhaPaiInfo.tingInfo;
                                DealActions(tableCallZhaPaiInfo.actions);
                                break;
                            case "hu_pai":
                                //牌摸完后如果还有魔术师请求胡牌，则直接忽略
                                if (isReadyToNextGame)
                                {
                                    return;
                                }
                                MonoSingleton<GuideXLManager>.Instance.lingjiInfo = null;
                               myOperator.CloseWinHint();
                                DDZ.Table.XLHuPaiInfo tableCallHuPaiInfo = ((TableCallHuPaiPackage)tMsgBody.registerObj).result;
                                int huSeatId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(tableCallHuPaiInfo.seatId);
                                
                                // The local player's first win, while hasWinned is still false,
                                // updates huInfo from tingInfo when the tile has a key. hasWinned
                                // is then set, so later wins skip this lookup.
                                if (huSeatId == 0)
                                {
                                    //收到自己的第一张自摸牌，之前又tinginfo，根据tinginfo更新
                                    if (!MonoSingleton<GuideXLManager>.Instance.hasWinned)
                                    {
                                        var tempTingInfo = MonoSingleton<GuideXLManager>.Instance.tingInfo;
                                        
                                        if (tempTingInfo != null && tempTingInfo.Count > 0)
                                        {
                                            string keyTile = tableCallHuPaiInfo.tile.ToString();
                                            if (tempTingInfo.ContainsKey(keyTile))
                                            {
                                                MonoSingleton<GuideXLManager>.Instance.huInfo = tempTingInfo[keyTile];
                                                EventCenter.Instance.SendEvent<bool>(EventID.UpdateCardsType, true);
                                                Debug.LogError("我的第一张自摸，根据tinginfo更新");
                                            }
                                            else
                                            {
                                                Debug.LogError("我的第一张自摸，有tinginfo,没有key");
                                            }
                                        }
                                        else
                                        {
                                            Debug.LogError("我的第一张自摸，但是前面没有tinginfo");
                                        }
                                    }
                                    MonoSingleton<GuideXLManager>.Instance.hasWinned = true;

                                    RestAllCardLock();
                                    MonoSingleton<GuideXLManager>.Instance.tingInfo = null;
                                    myOperator.CloseAllButton();
                                    EventCenter.Instance.SendEvent(EventID.RefreshXueliuHui);
                                    xLBottomComponent.SetAutoPassStatus(true, false);
                                }
                                else
                                {
                                    myOperator.SetButtonState(false, false, false, false, 0, 0, false);
                                }
                                
                                // The effect id defaults to 1. A null fanCode is replaced by
                                // "temp" before the lookup, and a missing key logs and keeps 1.
                                effectId = 1;
                                if (tableCallHuPaiInfo.fanCode == null)
                                {
                                    tableCallHuPaiInfo.fanCode = "temp";
                                }
                                if (FxName.serverEffectNames.ContainsKey(tableCallHuPaiInfo.fanCode))
                                {
                                    effectId = FxName.serverEffectNames[tableCallHuPaiInfo.fanCode];
                                }
                                else
                                {
                                    UnityEngine.Debug.LogError("不存在特效:" + tableCallHuPaiInfo.fanCode);
                                }
                                // The win counts as self-drawn only when type is exactly "zimo";
                                // the source seat is converted to a view index before WinCard.
                                isZiMo = tableCallHuPaiInfo.type.Equals("zimo");
                                //谁胡牌了，这里要做一下转换
                                fromSeatId = tableCallHuPaiInfo.fromSeatIndex;
                                fromSeatId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(fromSeatId);
                                WinCard(huSeatId, tableCallHuPaiInfo.tile, effectId, isZiMo, fromSeatId, tableCallHuPaiInfo.kaihuEffect);

                                MonoSingleton<GuideXLManager>.Instance.huInfo = tableCallHuPaiInfo.huInfo;
                                MonoSingleton<GuideXLManager>.Instance.myState = XLTableState.S_SELECT;
                                // Only another seat's self-drawn tile is stored as seen; a discard
                                // win uses a tile already on the table.
                                if (huSeatId != 0 && isZiMo)
                                {
                                    MonoSingleton<GuideXLManager>.Instance.StoreAllCardsInTable(tableCallHuPaiInfo.tile);
                                }
                                break;
                            case "lingji":
                                DDZ.Table.XLLingjiInfo lingjiInfo = ((TableCallLingjiPackage)tMsgBody.registerObj).result;
                                // lingjiInfo is stored before anything else, and the
                                // auto_lingji_setting case depends on it.
                                MonoSingleton<GuideXLManager>.Instance.lingjiInfo = lingjiInfo;
                                bool completed = lingjiInfo.completed;
                                int lingjiSeatId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(lingjiInfo.seatId);
                                
                                if (lingjiSeatId == 0)
                                {
                                    myOperator.CloseAllButton();
                                }
                                else
                                {
                                    myOperator.SetButtonState(false, false, false, false, 0, 0, false);
                                }
                                // An unfinished lingji shows the in-progress marker and timer for
                                // that seat and hides the local dengdaizhong node.
                                if (!completed)
                                {
                                    SetPlayerLingjizhong(lingjiSeatId, lingjiInfo.timeout);
                                    StartTimer(lingjiSeatId, lingjiInfo.timeout);
                                    myOperator.SelfTrans.Find("dengdaizhong").GetComponent<SkeletonGraphic>().gameObject.SetActive(false);
                                }
                                else
                                {
                                    //牌摸完后如果还有魔术师请求胡牌，则直接忽略
                                    if (isReadyToNextGame)
                                    {
                                        return;
                                    }
                                    myOperator.CloseWinHint();
                                    if (lingjiSeatId == 0)
                                    {
                                        //收到自己的第一张自摸牌，之前又tinginfo，根据tinginfo更新
                                        if (!MonoSingleton<GuideXLManager>.Instance.hasWinned)
                                        {
                                            var tempTingInfo = MonoSingleton<GuideXLManager>.Instance.tingInfo;

                                            if (tempTingInfo != null && tempTingInfo.Count > 0)
                                            {
                                                string keyTile = lingjiInfo.tile.ToString();
                                                if (tempTingInfo.ContainsKey(keyTile))
                                                {
                                                    MonoSingleton<GuideXLManager>.Instance.huInfo = tempTingInfo[keyTile];
                                                    EventCenter.Instance.SendEvent<bool>(EventID.UpdateCardsType, true);
                                                    Debug.LogError("我的第一张自摸，根据tinginfo更新");
                                                }
                                                else
                                                {
                                                    Debug.LogError("我的第一张自摸，有tinginfo,没有key");
                                                }
                                            }
                                            else
                                            {
                                                Debug.LogError("我的第一张自摸，但是前面没有tinginfo");
                                            }
                                        }
                                        MonoSingleton<GuideXLManager>.Instance.hasWinned = true;

                                        MonoSingleton<GuideXLManager>.Instance.tingInfo = null;
                                        xLBottomComponent.SetAutoPassStatus(true, false);
                                    }
                                    // The effect id defaults to -1 here, not 1 as in hu_pai. The
                                    // lookup uses cardId instead of fanCode.
                                    int effectIdForLingji = -1;
                                    if (FxName.serverEffectNames.ContainsKey(lingjiInfo.cardId))
                                    {
                                        effectIdForLingji = FxName.serverEffectNames[lingjiInfo.cardId];
                                    }
                                    else
                                    {
                                        UnityEngine.Debug.LogError("不存在特效:" + lingjiInfo.cardId);
                                    }
                                    bool isZiMoLingji = lingjiInfo.type.Equals("zimo");
                                    //谁胡牌了，这里要做一下转换
                                    fromSeatId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(lingjiInfo.fromSeatIndex);

                                    // WinCard and the chip display run after a 2-unit delay
                                    // through DelayExecute. The delegate captures lingjiSeatId,
                                    // effectIdForLingji, isZiMoLingji and fromSeatId from this
                                    // call, and passes 0 as the last WinCard argument.
                                    GameCommon.DelayExecute(2f, delegate (object[] obj)
                                    {
                                        rightOperator.lingjiZhongText.Stop();
                                        upOperator.lingjiZhongText.Stop();
                                        leftOperator.lingjiZhongText.Stop();
                                        WinCard(lingjiSeatId, lingjiInfo.tile, effectIdForLingji, isZiMoLingji, fromSeatId, 0);
                                        ShowChipChangeForLingji(lingjiInfo.chips);
                                    }, null);
                                    
                                    // huInfo, the state and the stored tile are updated now,
                                    // before the delayed WinCard runs.
                                    MonoSingleton<GuideXLManager>.Instance.huInfo = lingjiInfo.huInfo;
                                    MonoSingleton<GuideXLManager>.Instance.myState = XLTableState.S_SELECT;
                                    if (lingjiSeatId != 0 && isZiMoLingji)
                                    {
                                        MonoSingleton<GuideXLManager>.Instance.StoreAllCardsInTable(lingjiInfo.tile);
                                    }
                                }
                                break;
                            case "mana_list":
                                tableCallLingjiManaInfo = ((TableCallLingjiManaPackage)tMsgBody.registerObj).result;
                                // A null result leaves the old mana list in place and raises no
                                // update event.
                                if (tableCallLingjiManaInfo == null)
                                {
                                    break;
                                }
                                MonoSingleton<GuideXLManager>.Instance.lingjiManaList = tableCallLingjiManaInfo.manaList;
                                EventCenter.Instance.SendEvent(DDZ.EventID.LingjiManaUpdate);
                                break;
                            case "auto_lingji_setting":
                                tableCallLingjiAutoInfo = ((TableCallLingjiAutoPackage)tMsgBody.registerObj).result;
                                // The auto setting is applied only when lingjiInfo exists. The
                                // mo_pai, chu_pai, zha_pai, hu_pai, kai_pai and guo_pai cases set
                                // it to null, so after those the setting is ignored.
                                if (tableCallLingjiAutoInfo == null || MonoSingleton<GuideXLManager>.Instance.lingjiInfo == null)
                                {
                                    break;
                                }
                                MonoSingleton<GuideXLManager>.Instance.lingjiInfo.auto = tableCallLingjiAutoInfo.auto;
                                break;
                            case "trustee":
                                tableCallTuoGuanInfo = ((TableCallTuoGuanPackage)tMsgBody.registerObj).result;
                                int tuoGuanSeatId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(tableCallTuoGuanInfo.seatId);
                                Debug.LogError(string.Format("收到托管消息 {0}", tuoGuanSeatId));
                                // When the local Op node is hidden, it and the Hint node are
                                // turned on before the trustee status is applied to the view seat.
                                if (!myOperator.SelfTrans.Find("Op").gameObject.activeSelf)
                                {
                                    myOperator.SelfTrans.Find("Op").gameObject.SetActive(true);
                                    myOperator.SelfTrans.Find("Hint").gameObject.SetActive(true);
                                }
                                SetTuoGuan(tableCallTuoGuanInfo.status, tuoGuanSeatId);
                                break;
                            case "guo_pai":
                                tableCallGuoPaiInfo = ((TableCallGuoPaiPackage)tMsgBody.registerObj).result;
                                MonoSingleton<GuideXLManager>.Instance.lingjiInfo = null;
                                
                                int guoPaiSeatId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(tableCallGuoPaiInfo.seatId);
                                // Only the local player's pass closes their buttons and win hint;
                                // every pass replaces huInfo.
                                if (guoPaiSeatId == 0)
                                {
                                    myOperator.CloseAllButton();
                                    myOperator.CloseWinHint();
                                }
                                MonoSingleton<GuideXLManager>.Instance.huInfo = tableCallGuoPaiInfo.huInfo;
                                break;
                            case "bankrupt":
                                DDZ.Table.XLBankruptInfo tableCallBankruptInfo = ((TableCallBankruptPackage)tMsgBody.registerObj).result;
                                // The sent timeout is lowered by one before it is stored and
                                // shown. For example, 30 becomes 29 for every bankrupt seat.
                                tableCallBankruptInfo.bankruptTimeOut--;
                                MonoSingleton<GuideXLManager>.Instance.bankruptInfo = tableCallBankruptInfo;
                                // These seat ids are passed on as received, without GetRealSeatId.
                                foreach (int tempBankruptSeatId in tableCallBankruptInfo.bankruptSeatIds)
                                {
                                    SetPlayerChongzhizhong(tempBankruptSeatId, tableCallBankruptInfo.bankruptTimeOut);
                                }
                                break;
                            case "bankrupt_process":
                                DDZ.Table.XLBankruptProcessPlayerInfo player = ((TableCallBankruptProcessPackage)tMsgBody.registerObj).result.player;
                                // Only state 0 (restored with chips and bell count) and state 3
                                // (gave up, then CheckWXJBCoin) are handled; other states do
                                // nothing. player.seatId is passed unconverted.
                                switch (player.bankruptState)
                                {
                                    case 0:
                                        SetPlayerNormal(player.seatId, player.userChips, player.goldenBellCount);
                                        break;
                                    case 3:
                                        SetPlayerRenshu(player.seatId);
                                        //准神领取破产补助
                                        CheckWXJBCoin(player);
                                        break;
                                }
                                break;
                            case "bankrupt_reset_time":
                                UnityEngine.Debug.LogError("bankrupt_reset_time");
                                DDZ.Table.XLBankruptResetTimeInfo tableCallBankruptResetTimeInfo = ((TableCallBankruptResetTimePackage)tMsgBody.registerObj).result;
                                // The seat id and charging timeout are passed as received.
                                SetPlayerZhifuzhong(tableCallBankruptResetTimeInfo.seatId, tableCallBankruptResetTimeInfo.chargingTimeOut);
                                break;
                            case "use_golden_bell":
                                DDZ.Table.XLUseGoldBellInfo tableCallGoldBellInfo = ((TableCallGoldBellPackage)tMsgBody.registerObj).result;
                                StartCoroutine(PlayGoldBellFullScreenAni(tableCallGoldBellInfo));
                                break;
                            case "auto_cuopai":
                                DDZ.Table.AutoNianpaiInfo tableCallAutoNianpaiInfo = ((TableCallAutoNianpaiPackage)tMsgBody.registerObj).result;
                                // If the NianPai panel is open, it runs its automatic action
                                // regardless of which seat the message names.
                                if (NianpaiPanel.gameObject.activeSelf)
                                {
                                    NianpaiPanel.gameObject.GetComponent<NianPai>().AutoNianPai();
                                }
                                //自己就不走了，摸牌那里会检测
                                int seatIdTemp = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(tableCallAutoNianpaiInfo.seatId);
                                // View seats 1, 2 and 3 hide their own NianPai root; view 0 is
                                // handled by the draw path.
                                if (seatIdTemp == 1)
                                {
                                    rightOperator.HideNianPaiRoot();
                                }
                                else if (seatIdTemp == 2)
                                {
                                    upOperator.HideNianPaiRoot();
                                }
                                else if (seatIdTemp == 3)
                                {
                                    leftOperator.HideNianPaiRoot();
                                }
                                break;
                            case "mo_qualetra":
                                DDZ.Table.XLMoQualeTraInfo tableCallMoQualeTraInfo = ((TableCallMoQualeTraPackage)tMsgBody.registerObj).result;
                                // A quale-tra draw replaces huInfo and the remaining count. The
                                // treasure cards are replaced only when cardType is 0.
                                MonoSingleton<GuideXLManager>.Instance.huInfo = tableCallMoQualeTraInfo.huInfo;
                                ShowCardNum(tableCallMoQualeTraInfo.tileRemainingCount);
                                if (tableCallMoQualeTraInfo.cardType == 0)
                                {
                                    MonoSingleton<GuideXLManager>.Instance.duobaoCards = tableCallMoQualeTraInfo.duobaoCards;
                                }
                                ShowZhuLuWujiang(tableCallMoQualeTraInfo);
                                int qualeTraSeatId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(tableCallMoQualeTraInfo.seatId);
                                // The timer uses a fixed 15. The local formation at index 0 is
                                // always updated, and the drawing seat's formation is also updated
                                // when that seat is not the local player.
                                StartTimer(qualeTraSeatId, 15);
                                MonoSingleton<GuideXLManager>.Instance.SetZhuLuFormation(0, tableCallMoQualeTraInfo.myFormation);
                                if (qualeTraSeatId != 0)
                                {
                                    MonoSingleton<GuideXLManager>.Instance.SetZhuLuFormation(qualeTraSeatId, tableCallMoQualeTraInfo.curSeatFormation);
                                }
                                break;
                        }
                    }
                } 
            }
        }
    }
}
