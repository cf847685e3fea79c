/*
 * Handles the table screen's lifecycle around a round: teardown when the view is disabled, a reset
 * before a new game, rebuilding the whole table from a server snapshot, and the draw animations
 * during play. StartNewGameCoroutine and TableinfoHandler share the canNext flag, so a new game
 * only starts once a snapshot restore has settled. Hand cards live as children of myCardsTran, and
 * mycardslist holds the active ones in sorted order. Cards are hidden and reused through
 * GetOneUnActiveCard rather than destroyed, except in OnDisable. Most game state is read from and
 * written to the TALVARIOManager singleton, which every method here touches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UniFramework.Event;


namespace DDZ.UI
{
    public partial class UITableTALVARIO : UITableBaseView
    {
        /// <summary>
        /// Tears down the table when the view is disabled. It resets the manager flags, switches
        /// the music back to the hall track and unregisters the manager's messages. It also
        /// destroys every hand-card object, so a later reopen has to create new ones through
        /// CreateHandCard.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            MonoSingleton<TALVARIOManager>.Instance.inTable = true;
            SoundMgr.Instance.PlayBGAudio("bgm_hall", false, true);
            MonoSingleton<TALVARIOManager>.Instance.UNRegisterMsg();
            // The leave-scene event is skipped when moving straight from one table to another, so
            // listeners only react to a real exit from tables.
            if (!Singleton<SniperAnchorMgr>.Instance.isTableToTable)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LEAVE_SCENE);
            }

            _cardPrefab = null;
            _cardPrefab_M = null;
            // Unity's Destroy is deferred to the end of the frame, so childCount does not shrink
            // during this loop and indexing by i reaches every child.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                UnityEngine.Object.Destroy(myCardsTran.GetChild(i).gameObject);
            }

            // The list is emptied to match the destroyed children; otherwise it would hold
            // references to destroyed components.
            mycardslist.Clear();
            MonoSingleton<TALVARIOManager>.Instance.inQuene = false;
            MonoSingleton<TALVARIOManager>.Instance.inTable = false;
            // multi goes back to 1, the same base value ClearDatas uses.
            MonoSingleton<TALVARIOManager>.Instance.multi = 1;
            QSequenceMgr.Instance.OnDestroy();
        }

        /// <summary>
        /// Closes every popup that can be open over the table, including the loading view and
        /// reward popups. A new game then starts with nothing covering the table. Each CloseWindow
        /// call passes true and null unchanged.
        /// </summary>
        private void ClearWinds()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>(true, null);
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISJTResurgenceGiftBView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISJTResurgenceGiftCView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGameRuleView>(true, null);
        }

        /// <summary>
        /// Resets per-round seat and game data on the manager. The seat ids return to 0, while both
        /// dizhu ids use -1 so that they never equal any of the reset seat ids. Selections are
        /// emptied and the multiplier returns to 1 before ResetInfo clears the rest.
        /// </summary>
        private void ClearDatas()
        {
            MonoSingleton<TALVARIOManager>.Instance.mySeatId = 0;
            MonoSingleton<TALVARIOManager>.Instance.leftSeatId = 0;
            MonoSingleton<TALVARIOManager>.Instance.rightSeatId = 0;
            MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId = 0;
            MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId = -1;
            MonoSingleton<TALVARIOManager>.Instance.anDizhuSeatId = -1;
            MonoSingleton<TALVARIOManager>.Instance.calledGrab = false;
            MonoSingleton<TALVARIOManager>.Instance.called = 0;
            MonoSingleton<TALVARIOManager>.Instance.dizhuCardNum = 0;
            MonoSingleton<TALVARIOManager>.Instance.selectCards.Clear();
            MonoSingleton<TALVARIOManager>.Instance.selectGetCards.Clear();
            MonoSingleton<TALVARIOManager>.Instance.canShowDesignationAni = true;
            MonoSingleton<TALVARIOManager>.Instance.isBankrupt = false;
            MonoSingleton<TALVARIOManager>.Instance.multi = 1;
            MonoSingleton<TALVARIOManager>.Instance.ResetInfo();
        }

        /// <summary>
        /// Runs the reset-and-start sequence as a coroutine, because it has to wait on canNext and
        /// on HideTieSpine.
        /// </summary>
        private void StartNewGame()
        {
            StartCoroutine(StartNewGameCoroutine());
        }

        /// <summary>
        /// Leaves the tip component alone when it is in state 199. In any other state, it clears
        /// the lobby's quick-start flag and puts the tip back in state 10.
        /// </summary>
        private void QuickStartError()
        {
            if (tipCom.statSelf != 199)
            {
                MonoSingleton<LobbyMgr>.Instance.isQuickStart = false;
                tipCom.UpdateState(10);
            }
        }

        /// <summary>
        /// Waits until canNext is true, for example after TableinfoHandler's delayed release. It
        /// then resets every table widget and asks the manager to start a game. canNext is held
        /// false during the reset, so a second call waits instead of interleaving with this one.
        /// </summary>
        private IEnumerator StartNewGameCoroutine()
        {
            MonoSingleton<TALVARIOManager>.Instance.actionList.Clear();
            while (!canNext)
            {
                yield return null;
            }

            canNext = false;
            // The action list is cleared again after the wait, dropping anything queued while this
            // coroutine was polling canNext.
            MonoSingleton<TALVARIOManager>.Instance.actionList.Clear();
            MonoSingleton<TALVARIOManager>.Instance.isBankruptNewRound = false;
            MonoSingleton<TALVARIOManager>.Instance.isBankrupt = false;
            _chipBagCom.StopAll();
            SniperEnd();
            TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(false);
            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
            HideTargetTask();
            ClearWinds();
            // Each widget goes to state 10, the same state QuickStartError puts tipCom in.
            bottomCom.UpdateState(10);
            topCom.UpdateState(10);
            tipCom.UpdateState(10);
            this.ShowRoomDesc();
            this.myPlayerHead.ChangeAiHeadShow(false);
            this.leftPlayerHead.ChangeAiHeadShow(false);
            this.rightPlayerHead.ChangeAiHeadShow(false);
            this.oppositePlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            oppositePlayerHead.Reset();
            rightPlayerHead.chongZhiZhongText.Stop();
            rightPlayerHead.zhifuZhongText.Stop();
            oppositePlayerHead.chongZhiZhongText.Stop();
            oppositePlayerHead.zhifuZhongText.Stop();
            leftPlayerHead.chongZhiZhongText.Stop();
            leftPlayerHead.zhifuZhongText.Stop();
            myPlayerHead.SetScore(0);
            leftPlayerHead.SetScore(0);
            oppositePlayerHead.SetScore(0);
            rightPlayerHead.SetScore(0);
            // Cards are only deactivated, not destroyed, so GetOneUnActiveCard can reuse these
            // objects when cards are dealt again.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }

            mycardslist.Clear();
            myoperaCom.UpdateState(10);
            leftoperaCom.UpdateState(10);
            oppositeoperaCom.UpdateState(10);
            rightoperaCom.UpdateState(10);
            this.CloseCardNum();
            MonoSingleton<TALVARIOManager>.Instance.actionList.Clear();
            // canNext is released before HideTieSpine is awaited, so another waiter can proceed
            // while that step is still running.
            canNext = true;
            yield return this.HideTieSpine();
            MonoSingleton<TALVARIOManager>.Instance.StartGame(false);
            yield break;
        }

        /// <summary>
        /// Keeps the tuoguan state and my head's AI display in step; both take the same flag.
        /// </summary>
        private void SetRobot(bool state)
        {
            TuoguanStateSet(state);
            myPlayerHead.ChangeAiHeadShow(state);
        }

        /// <summary>
        /// Opens the lobby only when the manager holds table info; without it the handler does
        /// nothing.
        /// </summary>
        private void Reconnect2Lobby_Handler()
        {
            if (MonoSingleton<TALVARIOManager>.Instance.tableInfo == null)
            {
                return;
            }

            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
        }

        /// <summary>
        /// Restores the whole table from a snapshot. It shows the match view, fills player heads
        /// and scores, and sets the sniper effects and wild data. For states 12, 13, 14 and 20 it
        /// also rebuilds my hand and every seat's operation area. It ends by releasing canNext 0.2
        /// seconds later, which lets a waiting StartNewGameCoroutine run.
        /// </summary>
        private IEnumerator TableinfoHandler(TableInfo _tableInfo)
        {
            // Seats are added in order from seat1 to seat4 and null seats are skipped. With seat2
            // empty, for example, the array holds three entries: seat1, seat3 and seat4.
            List<XLSitInfo> list = new List<XLSitInfo>();
            if (_tableInfo.seat1 != null)
            {
                XLSitInfo xlsitInfo = new XLSitInfo();
                xlsitInfo.playerInfo = _tableInfo.seat1;
                list.Add(xlsitInfo);
            }

            if (_tableInfo.seat2 != null)
            {
                XLSitInfo xlsitInfo2 = new XLSitInfo();
                xlsitInfo2.playerInfo = _tableInfo.seat2;
                list.Add(xlsitInfo2);
            }

            if (_tableInfo.seat3 != null)
            {
                XLSitInfo xlsitInfo3 = new XLSitInfo();
                xlsitInfo3.playerInfo = _tableInfo.seat3;
                list.Add(xlsitInfo3);
            }

            if (_tableInfo.seat4 != null)
            {
                XLSitInfo xlsitInfo4 = new XLSitInfo();
                xlsitInfo4.playerInfo = _tableInfo.seat4;
                list.Add(xlsitInfo4);
            }

            yield return Singleton<UIMatchMgr>.Instance.ShowMatchView(list.ToArray());
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                myPlayerHead.gameObject.SetActiveEx(true);
            }

            // My head is always filled, so tableseatDict must contain mySeatId. The other three
            // heads are filled only when their seat's uid is above 0.
            myPlayerHead.SetPlayerNormalInfo(
                MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.mySeatId],
                myPlayerHead.transform.parent, myPlayerHead.transform.localPosition, true);
            if (MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.rightSeatId].uid >
                0U)
            {
                rightPlayerHead.SetPlayerNormalInfo(
                    MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.rightSeatId],
                    rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition);
            }
            
            if (MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.leftSeatId].uid >
                0U)
            {
                leftPlayerHead.SetPlayerNormalInfo(
                    MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.leftSeatId],
                    leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition);
            }

            if (MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId]
                    .uid > 0U)
            {
                oppositePlayerHead.SetPlayerNormalInfo(
                    MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId],
                    oppositePlayerHead.transform.parent, oppositePlayerHead.transform.localPosition);
            }

            int sniperId = 0;
            // Hunters are shown here only when the match result is 1 or 2. The radar-over event is
            // sent in every case.
            if (Singleton<SniperAnchorMgr>.Instance.matchResult != null)
            {
                if (Singleton<SniperAnchorMgr>.Instance.matchResult.result == 1 ||
                    Singleton<SniperAnchorMgr>.Instance.matchResult.result == 2)
                {
                    sniperId = ((Singleton<SniperAnchorMgr>.Instance.matchResult != null)
                        ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId
                        : 0);
                    this.ShowSniperHunters(sniperId);
                }
            }

            EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_MATCHRADAROVER);
            // A missing sniperTableResult counts as not sniping with streamer id 0, so no hunter
            // or stream effect is shown.
            bool isSniping = (Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null)
                ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.isSniping
                : false;
            sniperId = ((Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null)
                ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.streamerId
                : 0);
            if (isSniping)
            {
                this.ShowSniperHunters(sniperId);
                this.ShowSniperStreamEffect(sniperId);
            }

            // The wild set is copied into a new HashSet, so any duplicate entries in the snapshot
            // collapse to one.
            MonoSingleton<TALVARIOManager>.Instance.allWildSet = new HashSet<int>(_tableInfo.stat.allWildSet);
            var curTrickBombNumber = MonoSingleton<TALVARIOManager>.Instance.tableInfo.curTrickBombNumber;
            // From state 12 up, the wild card and remaining tile count are applied. Below 12, the
            // count display is closed. These two branches cover every state.
            if (_tableInfo.stat.state >= 12)
            {
                MonoSingleton<TALVARIOManager>.Instance.wildCard = _tableInfo.stat.wildcard;
                this.ShowCardNum(_tableInfo.tileRemainingCount);
            }

            if (_tableInfo.stat.state < 12)
            {
                this.CloseCardNum();
            }

            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
            this.OnDealRefund(_tableInfo);
            this.SetTableScore(_tableInfo.stat.tableMultiTotal);
            // Entry i of seatMultiList belongs to seat id i + 1. For example, index 0 sets the
            // score of whichever head holds seat 1. Entries whose seat id matches no head are
            // ignored.
            for (int i = 0; i < _tableInfo.stat.seatMultiList.Count; i++)
            {
                if (i + 1 == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
                {
                    myPlayerHead.SetScore(_tableInfo.stat.seatMultiList[i]);
                }

                if (i + 1 == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
                {
                    leftPlayerHead.SetScore(_tableInfo.stat.seatMultiList[i]);
                }

                if (i + 1 == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
                {
                    oppositePlayerHead.SetScore(_tableInfo.stat.seatMultiList[i]);
                }

                if (i + 1 == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
                {
                    rightPlayerHead.SetScore(_tableInfo.stat.seatMultiList[i]);
                }
            }

            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
            // Hand objects are hidden and the list is emptied before states 12 to 20 rebuild the
            // hand. In other states the hand stays empty.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }

            mycardslist.Clear();
            myoperaCom.preOutResponse = false;
            MonoSingleton<TALVARIOManager>.Instance.dizhuCardNum = MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.dizhuCard;
            yield return null;
            // State 11 only refreshes the top, bottom and tip widgets. Any state not listed gets
            // just the reset above.
            switch (MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state)
            {
                case 11:
                    topCom.UpdateState(MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state);
                    break;
                case 12:
                case 13:
                case 14:
                case 20:
                {
                    // Turn data is copied from the snapshot onto the manager, and the four
                    // operation areas go to state 20, before any seat is rebuilt.
                    MonoSingleton<TALVARIOManager>.Instance.inGame = true;
                    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList =
                        MonoSingleton<TALVARIOManager>.Instance.tableInfo.myCardNote;
                    MonoSingleton<TALVARIOManager>.Instance.topCardTypeId =
                        MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.topCardTypeId;
                    MonoSingleton<TALVARIOManager>.Instance.topBombTypeId =
                        MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.topBombTypeId;
                    MonoSingleton<TALVARIOManager>.Instance.topcards = _tableInfo.stat.topcard;
                    MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId =
                        MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.dizhu;
                    MonoSingleton<TALVARIOManager>.Instance.isNewRound =
                        MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.isNewTrick;
                    myoperaCom.UpdateState(20);
                    leftoperaCom.UpdateState(20);
                    rightoperaCom.UpdateState(20);
                    oppositeoperaCom.UpdateState(20);
                    topCom.UpdateState(MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state);

                    // My cards are wrapped as CardInfo in server order and handed to SetCardList,
                    // which fills myCardsTran and mycardslist.
                    mycards = MonoSingleton<TALVARIOManager>.Instance
                        .tableseatDict[MonoSingleton<TALVARIOManager>.Instance.mySeatId].card;
                    List<CardInfo> cardInfos = new List<CardInfo>();
                    for (int j = 0; j < mycards.Count; j++)
                    {
                        cardInfos.Add(new CardInfo(mycards[j]));
                    }

                    SetCardList(cardInfos, myCardsTran, mycardslist, false, null);
                    yield return null;
                    yield return null;
                    yield return null;
                    TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(false);
                    MonoSingleton<TALVARIOManager>.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;
                    // Each seat's operation area is rebuilt from its table seat using the
                    // _cardPrefab_M prefab, so tableseatDict must hold all four seat ids.
                    myoperaCom.UpdateByTableSeat(
                        MonoSingleton<TALVARIOManager>.Instance
                            .tableseatDict[MonoSingleton<TALVARIOManager>.Instance.mySeatId],
                        MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    leftoperaCom.UpdateByTableSeat(
                        MonoSingleton<TALVARIOManager>.Instance
                            .tableseatDict[MonoSingleton<TALVARIOManager>.Instance.leftSeatId],
                        MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    rightoperaCom.UpdateByTableSeat(
                        MonoSingleton<TALVARIOManager>.Instance
                            .tableseatDict[MonoSingleton<TALVARIOManager>.Instance.rightSeatId],
                        MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    oppositeoperaCom.UpdateByTableSeat(
                        MonoSingleton<TALVARIOManager>.Instance.tableseatDict[
                            MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId],
                        MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    yield return null;
                    // A robot value of 1 means tuoguan is on; any other value turns it off.
                    bool robot = MonoSingleton<TALVARIOManager>.Instance
                        .tableseatDict[MonoSingleton<TALVARIOManager>.Instance.mySeatId].robot == 1;
                    TuoguanStateSet(robot);
                    // The other seats' card counts are stored on tipCom first. CentralCard later
                    // increments the same counters as cards are drawn.
                    tipCom.leftSeatCard = MonoSingleton<TALVARIOManager>.Instance
                        .tableseatDict[MonoSingleton<TALVARIOManager>.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard = MonoSingleton<TALVARIOManager>.Instance
                        .tableseatDict[MonoSingleton<TALVARIOManager>.Instance.rightSeatId].card.Count;
                    tipCom.oppositeSeatCard = MonoSingleton<TALVARIOManager>.Instance
                        .tableseatDict[MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId].card.Count;
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                    oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
                    yield return null;
                    
                    // The hint cards are taken only when it is my turn and not a new round, and
                    // tipIndex restarts at the first hint. ccrc below is taken whenever it is my
                    // turn.
                    if (MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.nowop ==
                        MonoSingleton<TALVARIOManager>.Instance.mySeatId &&
                        !MonoSingleton<TALVARIOManager>.Instance.isNewRound)
                    {
                        tipCard = MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.qwwesTipCard;
                        tipIndex = 0;
                    }

                    if (MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.nowop ==
                        MonoSingleton<TALVARIOManager>.Instance.mySeatId)
                    {
                        MonoSingleton<TALVARIOManager>.Instance.ccrc = MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.ccrc;
                    }

                    tipCom.ShowIdentityMsg(false, 0);
                    // The hat is shown on the head whose seat matches dizhuSeatId. A value such as
                    // -1 matches no seat, so no hat is shown.
                    if (MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId ==
                        MonoSingleton<TALVARIOManager>.Instance.mySeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(myPlayerHead._dizhuMao);
                    }
                    else if (MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId ==
                             MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(leftPlayerHead._dizhuMao);
                    }
                    else if (MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId ==
                             MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(rightPlayerHead._dizhuMao);
                    }
                    else if (MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId ==
                             MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(oppositePlayerHead._dizhuMao);
                    }

                    // The bankrupt seats come from the snapshot, and the reviving list is read by
                    // position.
                    List<int> bankruptSeatIds = MonoSingleton<TALVARIOManager>.Instance.tableInfo.bankruptSeatIds;
                    this.SetPlayerBankrupt(bankruptSeatIds);
                    List<int> revivingSeat = MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.revivingSeat;
                    // revivingSeat is read at indexes 0 to 3, so it must hold at least four
                    // entries. Index j stands for seat j + 1, and only positive times start the
                    // countdown display.
                    for (int j = 0; j < 4; j++)
                    {
                        int revivingTime = revivingSeat[j];
                        if (revivingTime > 0)
                        {
                            this.SetPlayerZhifuzhong(j + 1, revivingTime);
                        }
                    }

                    break;
                }
            }

            // canNext is released 0.2 seconds after the restore rather than at once.
            // StartNewGameCoroutine polls this flag.
            GameCommon.DelayExecute(0.2f, delegate(object[] obj)
            {
                canNext = true;
            }, null);
            yield break;
        }

        /// <summary>
        /// Finds where a new card belongs in the sorted hand. It scans mycardslist until
        /// CmpHandCardPoint, given the current wild card, returns 0 or less. If the first two cards
        /// compare above 0 and the third does not, the result is 2. An empty hand, or a card that
        /// sorts after every card, gives Count.
        /// </summary>
        public int GetCardPosition(int serverNum)
        {
            int insertIndex = 0;
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (TALVARIOCardAnalyser.CmpHandCardPoint(mycardslist[i].cardnum, serverNum,
                        MonoSingleton<TALVARIOManager>.Instance.wildCard) <= 0)
                {
                    break;
                }

                insertIndex++;
            }

            return insertIndex;
        }

        /// <summary>
        /// Returns the first inactive hand-card child, or creates one when all are active. The card
        /// is then cleared of selection and gray, so reused objects do not carry over the look of
        /// their last use.
        /// </summary>
        public TALVARIOCardEndgameClickable GetOneUnActiveCard()
        {
            TALVARIOCardEndgameClickable sjtcardEndgameClickable = null;
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                var card = myCardsTran.GetChild(i).GetComponent<TALVARIOCardEndgameClickable>();
                if (!card.transform.gameObject.activeSelf)
                {
                    sjtcardEndgameClickable = card;
                    break;
                }
            }

            if (sjtcardEndgameClickable == null)
            {
                sjtcardEndgameClickable = CreateHandCard(myCardsTran);
            }

            sjtcardEndgameClickable.SetSelected(false, false);
            sjtcardEndgameClickable.SetCardGray(false);
            return sjtcardEndgameClickable;
        }

        /// <summary>
        /// Converts an index among active cards into a child index under myCardsTran, counting
        /// inactive children too. With children [inactive, active, active] and index 1, the count
        /// reaches 2 at child 2, so the result is 2. When fewer than index + 1 children are active,
        /// the loop ends and childCount is returned.
        /// </summary>
        public int GetRealIndex(int index)
        {
            int activeCount = 0;
            int childIndex = 0;
            for (; childIndex < myCardsTran.childCount; childIndex++)
            {
                if (myCardsTran.GetChild(childIndex).gameObject.activeSelf)
                {
                    activeCount++;
                }

                if (activeCount > index)
                {
                    break;
                }
            }

            return childIndex;
        }


        /// <summary>
        /// Only cards whose point equals WILD_3_POINT show the wild tag; all others have it hidden.
        /// </summary>
        private void SetWildTag(TALVARIOCardEndgameClickable cardComponent, bool isInitShow = false)
        {
            if (cardComponent.cardPoint == TALVARIOCardAnalyser.WILD_3_POINT)
            {
                cardComponent.SetWildTagShow(true);
                return;
            }

            cardComponent.SetWildTagShow(false);
        }

        /// <summary>
        /// Plays the draw sequence one seat per step, waiting 0.2 seconds between steps. My draws
        /// consume cardList in order through selfIdx, so cardList needs one entry per occurrence of
        /// mySeatId in drawSequence. After every step, the hand is refreshed from handCards.
        /// </summary>
        private IEnumerator CentralCard(List<int> cardList, List<int> drawSequence, List<int> handCards)
        {
            float waitSecs = 0.2f;
            int selfIdx = 0;
            int i = 1;
            while (i <= drawSequence.Count)
            {
                int seatId = drawSequence[i - 1];
                if (seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
                {
                    // The card is inserted and laid out first; one frame later the fly animation
                    // runs on it.
                    DealCentralCard(cardList[selfIdx]);
                    yield return null;
                    DealCentralCardFly(cardList[selfIdx]);
                    selfIdx++;
                }
                else if (seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
                {
                    // Each other seat's counter is bumped before its fly starts, so the count
                    // shown when the card lands already includes it. The last argument picks which
                    // seat's UpdateJingshideng runs: 1 is right, 2 is opposite and 3 is left.
                    tipCom.leftSeatCard++;
                    SendOtherCard(leftFlyObj, leftoperaCom.displayTrans, leftoperaCom.cardCountTrans,
                        tipCom.leftSeatCard, 3);
                }
                else if (seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
                {
                    tipCom.rightSeatCard++;
                    SendOtherCard(rightFlyObj, rightoperaCom.displayTrans, rightoperaCom.cardCountTrans,
                        tipCom.rightSeatCard, 1);
                }
                else if (seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
                {
                    tipCom.oppositeSeatCard++;
                    SendOtherCard(oppFlyObj, oppositeoperaCom.displayTrans, oppositeoperaCom.cardCountTrans,
                        tipCom.oppositeSeatCard, 2);
                }

                yield return new WaitForSeconds(waitSecs);
                i++;
            }

            UpdateMyHandCards(handCards);
            yield break;
        }

        /// <summary>
        /// Flies one card back from sendCardPosition to a seat's card counter over flyInsertTime.
        /// It then parks the object off screen and inactive under sendCardTrans, and writes
        /// nowCardNum into the counter's "Text" child. The position code selects the seat, and any
        /// other value only updates the text.
        /// </summary>
        private void SendOtherCard(GameObject flyObjOther, Transform displayTrans, Transform cardCountTrans,
            int nowCardNum, int position)
        {
            Transform parent = displayTrans;
            Vector3 position2 = cardCountTrans.position;
            Transform transform = flyObjOther.transform;
            transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            transform.position = sendCardPosition;
            transform.localRotation = Quaternion.identity;
            // Reparenting with worldPositionStays true keeps the card at sendCardPosition under
            // its new parent, so the flight starts from there.
            transform.SetParent(parent, true);
            transform.DOMove(position2, flyInsertTime, false).OnComplete(delegate
            {
                transform.SetParent(sendCardTrans, false);
                transform.DOKill(false);
                transform.position = new Vector3(10000f, 10000f, 0f);
                transform.gameObject.SetActiveEx(false);
                cardCountTrans.Find("Text").gameObject.GetComponent<Text>().text = nowCardNum.ToString();
                if (position == 1)
                {
                    rightoperaCom.UpdateJingshideng(nowCardNum);
                    return;
                }

                if (position == 2)
                {
                    oppositeoperaCom.UpdateJingshideng(nowCardNum);
                    return;
                }

                if (position == 3)
                {
                    leftoperaCom.UpdateJingshideng(nowCardNum);
                }
            });
            // The rotation runs alongside the move. The scale splits the same time into two
            // halves: from 0.3 up to 0.5, then to (0.31, 0.29, 0.5). With a flyInsertTime of 0.4,
            // each half lasts 0.2.
            transform.DORotate(new Vector3(0f, 0f, 180f), flyInsertTime, RotateMode.Fast);
            RectTransform rect = transform.GetComponent<RectTransform>();
            rect.DOScale(new Vector3(0.5f, 0.5f, 0.5f), flyInsertTime / 2f).onComplete = delegate()
            {
                rect.DOScale(new Vector3(0.31f, 0.29f, 0.5f), flyInsertTime / 2f);
            };
        }

        /// <summary>
        /// After waitSecs, flies cardNum cards one by one to a seat's counter, reusing a single fly
        /// object. Each loop waits flyTime, the length of the move, before reusing the object for
        /// the next card. The captured cardCount makes the counter read 1, 2, up to cardNum as each
        /// card lands.
        /// </summary>
        private IEnumerator SendOtherCardStart(GameObject flyObjOther, Transform displayTrans, Transform cardCountTrans,
            float waitSecs, int cardNum)
        {
            yield return new WaitForSeconds(waitSecs);
            int i = 0;
            while (i < cardNum)
            {
                int cardCount = i + 1;
                Transform parent = displayTrans;
                Vector3 position2 = cardCountTrans.position;
                Transform transform = flyObjOther.transform;
                transform.gameObject.SetActiveEx(true);
                transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                transform.position = sendCardPosition;
                transform.localRotation = Quaternion.identity;
                transform.SetParent(parent, true);
                transform.DOMove(position2, flyTime, false).OnComplete(delegate
                {
                    transform.SetParent(sendCardTrans, false);
                    transform.DOKill(false);
                    transform.position = new Vector3(10000f, 10000f, 0f);
                    transform.gameObject.SetActiveEx(false);
                    cardCountTrans.Find("Text").gameObject.GetComponent<Text>().text = cardCount.ToString();
                });
                transform.DORotate(new Vector3(0f, 0f, 180f), flyTime, RotateMode.Fast);
                RectTransform rect = transform.GetComponent<RectTransform>();
                rect.DOScale(new Vector3(0.5f, 0.5f, 0.5f), flyTime / 2f).onComplete = delegate()
                {
                    rect.DOScale(new Vector3(0.31f, 0.29f, 0.5f), flyTime / 2f);
                };
                yield return new WaitForSeconds(flyTime);
                i++;
            }

            yield break;
        }

        /// <summary>
        /// Inserts a drawn card into my hand at its sorted position. It clears all selections,
        /// computes the index with GetCardPosition, and takes a reusable card object. That object
        /// is placed at the same index both among the children and in mycardslist, face up with its
        /// Panel hidden. myCardTempPos keeps the index for later steps.
        /// </summary>
        private void DealCentralCard(int cardServerNum)
        {

            foreach (TALVARIOCardEndgameClickable sjtcardEndgameClickable in mycardslist)
            {
                sjtcardEndgameClickable.SetSelected(false, true);
            }

            TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(false);
            this.myCardTempPos = GetCardPosition(cardServerNum);
            TALVARIOCardEndgameClickable oneUnActiveCard = GetOneUnActiveCard();
            
            oneUnActiveCard.transform.Find("Panel").SetTransActive(false);
            oneUnActiveCard.gameObject.SetActive(true);
            oneUnActiveCard.transform.SetSiblingIndex(this.myCardTempPos);
            oneUnActiveCard.SetBackShow(false);
            mycardslist.Insert(this.myCardTempPos, oneUnActiveCard);
            // The layout is rebuilt at once so the inserted card has its final position this
            // frame, before the fly step that CentralCard runs a frame later.
            LayoutRebuilder.ForceRebuildLayoutImmediate(myCardsTran.GetComponent<RectTransform>());
        }
    }
}
