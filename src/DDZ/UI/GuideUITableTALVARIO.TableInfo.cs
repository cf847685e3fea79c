/*
 * Runs the table view's round lifecycle: it resets seats and shared TALVARIOManager state between
 * games, rebuilds the whole table from a server TableInfo snapshot, and animates dealt cards into
 * the local hand or onto the other seats' counters. StartNewGameCoroutine and TableinfoHandler
 * coordinate through the canNext flag. The new-game coroutine waits until the flag is true, then
 * clears it while tearing down. It sets the flag back before starting the game, and
 * TableinfoHandler also sets it 0.2 seconds after applying a snapshot. The local hand is a pool of
 * children under myCardsTran, with mycardslist holding the active ones in sorted order.
 * GetCardPosition, GetOneUnActiveCard and DealCentralCard reuse inactive children and insert each
 * new card at its sorted slot. Seats are numbered from 1, and TALVARIOManager's four seat ids map
 * them to the on-screen positions.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public partial class GuideUITableTALVARIO : UITableBaseView 
    {
        /// <summary>
        /// Marks each listed seat as bankrupt on screen by matching it against the four seat ids in
        /// TALVARIOManager. The local seat also closes popups, turns TuoguanStateSet off, sets
        /// isBankrupt and moves the bottom and top bars to their own states. Other seats only
        /// switch their operation component. An id that matches no seat is ignored, and an empty
        /// list changes nothing.
        /// </summary>
        private void SetPlayerBankrupt(List<int> bankruptSeatIds)
        {
            foreach (var seatid in bankruptSeatIds)
            {
                // The else-if chain checks the local seat first, so an id drives at most one seat
                // even if two seat ids are equal, such as all being 0 after ClearDatas.
                if (MonoSingleton<TALVARIOManager>.Instance.mySeatId == seatid)
                { 
                    // Popups are closed before the bankrupt states are shown so none stays open
                    // over them.
                    ClearWinds();
                    TuoguanStateSet(false);
                    MonoSingleton<TALVARIOManager>.Instance.isBankrupt = true;
                    myoperaCom.UpdateState(21);
                    bottomCom.UpdateState(198);
                    topCom.UpdateState(10);
                }
                else if (MonoSingleton<TALVARIOManager>.Instance.leftSeatId == seatid)
                {
                    leftoperaCom.UpdateState(21);
                }
                else if (MonoSingleton<TALVARIOManager>.Instance.rightSeatId == seatid)
                {
                    rightoperaCom.UpdateState(21);
                }
                else if (MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId == seatid)
                {
                    oppositeoperaCom.UpdateState(21);
                }
            }
        }
 
        /// <summary>
        /// Resets the shared TALVARIOManager flags and the hand when the table view is disabled, so the
        /// next table starts from clean values.
        /// </summary>
        protected override void OnDisable()
        {
            // The base teardown runs first; the rest only resets this view and the shared
            // managers.
            base.OnDisable();
            MonoSingleton<TALVARIOManager>.Instance.inTable = true;
            SoundMgr.Instance.PlayBGAudio("bgm_hall", false, true);
            // The leave-scene event is sent only when isTableToTable is false.
            if (!Singleton<SniperAnchorMgr>.Instance.isTableToTable)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LEAVE_SCENE);
            }
            // Dropping the prefab references means they must be assigned again before any card is
            // created on the next table.
            _cardPrefab = null;
            _cardPrefab_M = null;
            // Unity delays Object.Destroy until the end of the frame, so childCount stays the same
            // during this loop and each child is visited once.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                GameObject.Destroy(myCardsTran.GetChild(i).gameObject);
            }
            // The list held components of the children just destroyed, so it is emptied to keep no
            // references to them.
            mycardslist.Clear();
            MonoSingleton<TALVARIOManager>.Instance.inQuene = false;
            MonoSingleton<TALVARIOManager>.Instance.inTable = false;
            MonoSingleton<TALVARIOManager>.Instance.multi = 1;
            QSequenceMgr.Instance.OnDestroy(); 
            
            // The text effects on all four heads are stopped and the four clocks hidden so none
            // keeps running on a disabled view.
            myPlayerHead.chongZhiZhongText.Stop();
            oppositePlayerHead.chongZhiZhongText.Stop();
            leftPlayerHead.chongZhiZhongText.Stop();
            rightPlayerHead.chongZhiZhongText.Stop();
            myoperaCom.tableClock.gameObject.SetActiveEx(false);
            oppositeoperaCom.tableClock.gameObject.SetActiveEx(false);
            leftoperaCom.tableClock.gameObject.SetActiveEx(false);
            rightoperaCom.tableClock.gameObject.SetActiveEx(false);
        }
         
        /// <summary>
        /// Closes each popup that may be open over the table. It also closes the reward popup and
        /// loading screen through their own managers. Bankruptcy and the new-game teardown both
        /// call it.
        /// </summary>
        private void ClearWinds()
        {
            // 关闭可能的窗口
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>();
             MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>();//关闭聊天
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISJTResurgenceGiftBView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISJTResurgenceGiftCView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGameRuleView>();
        }
        

        /// <summary>
        /// Puts the per-table fields of TALVARIOManager back to their starting values and then
        /// calls ResetInfo.
        /// </summary>
        private void ClearDatas()
        {
            MonoSingleton<TALVARIOManager>.Instance.mySeatId = 0;
            MonoSingleton<TALVARIOManager>.Instance.leftSeatId = 0;
            MonoSingleton<TALVARIOManager>.Instance.rightSeatId = 0;
            MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId = 0;
            // Seat ids are reset to 0 and the dizhu ids to -1, so no seat comparison matches a
            // dizhu until new data arrives.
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
        /// Runs as a coroutine because the teardown has to wait for canNext.
        /// </summary>
        private void StartNewGame()
        {
            StartCoroutine(StartNewGameCoroutine());
        }

        /// <summary>
        /// The tip and quick-start flag are left alone when the tip shows EAE_SELFGAMEQUITED; in
        /// any other state the quick start is cancelled and the tip cleared.
        /// </summary>
        private void QuickStartError()
        {
            if (tipCom.statSelf != Operation.EAE_SELFGAMEQUITED)
            {
                MonoSingleton<LobbyMgr>.Instance.isQuickStart = false;
                tipCom.UpdateState(Operation.EAE_NULL);
            }
        }

        /// <summary>
        /// Tears the table down to an empty round and then calls StartGame. The order matters: wait
        /// for canNext, reset flags and popups, reset bars, heads and hand, release canNext, wait
        /// for HideTieSpine, then start.
        /// </summary>
        private IEnumerator StartNewGameCoroutine()
        {
            // actionList is cleared here, again after the wait and again at the end, so actions
            // queued during the wait or the teardown are dropped.
            MonoSingleton<TALVARIOManager>.Instance.actionList.Clear(); 
            // Waits one frame at a time until canNext is released by TableinfoHandler's delayed
            // callback or by an earlier teardown.
            while (!canNext)
            {
                yield return null;
            }

            // Clearing the flag makes a second StartNewGameCoroutine started meanwhile wait until
            // this teardown sets it back.
            canNext = false;
            
            MonoSingleton<TALVARIOManager>.Instance.actionList.Clear();
            MonoSingleton<TALVARIOManager>.Instance.isBankruptNewRound = false;
            MonoSingleton<TALVARIOManager>.Instance.isBankrupt = false;
            _chipBagCom.StopAll();
            
            SniperEnd(); // 清理有关狙击的UI
            TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(false);
            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
            HideTargetTask();
            ClearWinds();
            
            // The bars and tip go to EAE_NULL, the same empty state used for the operation
            // components below.
            bottomCom.UpdateState(Operation.EAE_NULL);
            topCom.UpdateState(Operation.EAE_NULL);
            tipCom.UpdateState(Operation.EAE_NULL);
            ShowRoomDesc();
            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);
            oppositePlayerHead.ChangeAiHeadShow(false);
            // Only the three other heads get Reset; the local head only has its AI icon and score
            // cleared.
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
            // Hand cards are deactivated, not destroyed, so GetOneUnActiveCard can reuse them as a
            // pool when cards are dealt.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }

            mycardslist.Clear();
            myoperaCom.UpdateState(Operation.EAE_NULL);
            leftoperaCom.UpdateState(Operation.EAE_NULL);
            oppositeoperaCom.UpdateState(Operation.EAE_NULL);
            rightoperaCom.UpdateState(Operation.EAE_NULL);
            CloseCardNum();
            MonoSingleton<TALVARIOManager>.Instance.actionList.Clear(); 
            // canNext is released before HideTieSpine is awaited, so a following start does not
            // wait for it.
            canNext = true; 
            
            // StartGame is called only after HideTieSpine has been waited on.
            yield return HideTieSpine();
            
            MonoSingleton<TALVARIOManager>.Instance.StartGame();
        }

        /// <summary>
        /// Keeps the tuoguan state and the local head's AI icon in step.
        /// </summary>
        private void SetRobot(bool state)
        {
            TuoguanStateSet(state);
            myPlayerHead.ChangeAiHeadShow(state);
        }

        /// <summary>
        /// Does nothing while there is no tableInfo; otherwise it opens the lobby view.
        /// </summary>
        private void Reconnect2Lobby_Handler()
        {
            if (MonoSingleton<TALVARIOManager>.Instance.tableInfo == null)
                return;
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView();
        }
        
        /// <summary>
        /// Rebuilds the table from a server snapshot. It fills the other seats' heads, sniper
        /// state, wild cards, the card-count display, refund, scores and the hand, then waits a
        /// frame and restores per-state UI. It ends by releasing canNext 0.2 seconds later.
        /// </summary>
        private IEnumerator TableinfoHandler(TableInfo _tableInfo)
        {
            // A seat whose uid is not above 0 counts as empty, and its head is left as it was.
            if (MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.rightSeatId].uid > 0)
            {
                rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<TALVARIOManager>.Instance.tableseatDict[
                        MonoSingleton<TALVARIOManager>.Instance.rightSeatId], rightPlayerHead.transform.parent,
                    rightPlayerHead.transform.localPosition, false);
            }

            if (MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.leftSeatId].uid > 0)
            {
                leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<TALVARIOManager>.Instance.tableseatDict[
                        MonoSingleton<TALVARIOManager>.Instance.leftSeatId], leftPlayerHead.transform.parent,
                    leftPlayerHead.transform.localPosition, false);
            }

            if (MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId]
                    .uid > 0)
            {
                oppositePlayerHead.SetPlayerNormalInfo(MonoSingleton<TALVARIOManager>.Instance.tableseatDict[
                        MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId], oppositePlayerHead.transform.parent,
                    oppositePlayerHead.transform.localPosition, false);
            }
            
            // 狙击高手状态
            var hunterStreamerId = 0;
            // The hunters are shown only when matchResult.result is 1 or 2; any other result
            // leaves hunterStreamerId at 0.
            if (Singleton<SniperAnchorMgr>.Instance.matchResult != null) {
                if (Singleton<SniperAnchorMgr>.Instance.matchResult.result == 1 ||
                    Singleton<SniperAnchorMgr>.Instance.matchResult.result == 2)
                {
                    hunterStreamerId = Singleton<SniperAnchorMgr>.Instance.matchResult?.streamerId ?? 0;
                    ShowSniperHunters(hunterStreamerId);
                }
            }
            // The radar-over event is sent whether or not a match result exists.
            EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_MATCHRADAROVER);
            // 狙击状态
            var isSniping = Singleton<SniperAnchorMgr>.Instance.sniperTableResult?.isSniping ?? false;
            var sniperStreamerId = Singleton<SniperAnchorMgr>.Instance.sniperTableResult?.streamerId ?? 0;
            // When there is no sniperTableResult, isSniping falls back to false and nothing is
            // shown.
            if (isSniping)
            {
                ShowSniperHunters(sniperStreamerId);
                ShowSniperStreamEffect(sniperStreamerId);
            }

            // The HashSet constructor copies the snapshot's wild list, so later changes to that
            // list do not reach allWildSet.
            MonoSingleton<TALVARIOManager>.Instance.allWildSet = new HashSet<int>(_tableInfo.stat.allWildSet);
            var currentTrickBombNum = MonoSingleton<TALVARIOManager>.Instance.tableInfo.curTrickBombNumber;
            // These two checks cover every state between them. States from EAE_WAITATLEFTBET on
            // store the wild card and show the remaining count, and earlier states hide the count.
            // This relies on the numeric order of Operation.
            if (_tableInfo.stat.state >= Operation.EAE_WAITATLEFTBET)
            {
                MonoSingleton<TALVARIOManager>.Instance.wildCard = _tableInfo.stat.wildcard;
                ShowCardNum(_tableInfo.tileRemainingCount);
            }
            if (_tableInfo.stat.state < Operation.EAE_WAITATLEFTBET)
            {
                CloseCardNum();
            }

            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();

            OnDealRefund(_tableInfo);

            SetTableScore(_tableInfo.stat.tableMultiTotal);
            // Entry i of seatMultiList belongs to seat i + 1. For example, with mySeatId 3, entry
            // [2] goes to the local head. An entry whose seat is none of the four ids is skipped.
            for (var i = 0; i < _tableInfo.stat.seatMultiList.Count; i++)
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

            // 整理手上卡牌
            for (var i1 = 0; i1 < myCardsTran.childCount; i1++)
            {
                myCardsTran.GetChild(i1).gameObject.SetActive(false);
            }

            mycardslist.Clear();
            MonoSingleton<TALVARIOManager>.Instance.dizhuCardNum = MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.dizhuCard;
            
            // One frame passes between the reset above and the per-state restore.
            yield return null;
            switch (MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state)
            {
                // In the waiting state only the top and bottom bars and the tip take the state;
                // the hand stays empty.
                case Operation.EAE_WAITATLEFT: //空闲状态
                    topCom.UpdateState(MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state);
                    break;
                // All in-play states fall through to the same restore.
                case Operation.EAE_WAITATLEFTBET:
                case Operation.EAE_WAITATRIGHT:
                case Operation.EAE_WAITATRIGHTBET:
                case Operation.EAE_ASCERTAINDIZHU:
                    MonoSingleton<TALVARIOManager>.Instance.inGame = true; //刷新状态量  

                    //同步牌局记录面板信息 
                    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = MonoSingleton<TALVARIOManager>.Instance.tableInfo.myCardNote;

                    //出过牌的第一个人时，堆上一手牌
                    {
                        // The last played hand is restored so the next play can be checked against
                        // it.
                        MonoSingleton<TALVARIOManager>.Instance.topCardTypeId = MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.topCardTypeId;
                        MonoSingleton<TALVARIOManager>.Instance.topBombTypeId = MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.topBombTypeId;
                        MonoSingleton<TALVARIOManager>.Instance.topcards = _tableInfo.stat.topcard;
                    }

                    //是谁地主客户端自己检查数据
                    MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId = MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.dizhu;
                    MonoSingleton<TALVARIOManager>.Instance.isNewRound = MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.isNewTrick;
                    // The four operation components get EAE_ASCERTAINDIZHU whatever the actual
                    // in-play state is, while the bars and tip below get the real state.
                    myoperaCom.UpdateState(Operation.EAE_ASCERTAINDIZHU);
                    leftoperaCom.UpdateState(Operation.EAE_ASCERTAINDIZHU);
                    rightoperaCom.UpdateState(Operation.EAE_ASCERTAINDIZHU);
                    oppositeoperaCom.UpdateState(Operation.EAE_ASCERTAINDIZHU);
                    
                    topCom.UpdateState(MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state);
                    //显示手牌
                    mycards = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.mySeatId].card;
                    List<CardInfo> dest_ = new List<CardInfo>();
                    for (int k = 0; k < mycards.Count; k++)
                    {
                        dest_.Add(new CardInfo(mycards[k]));
                    }
                    SetCardList(dest_, myCardsTran, mycardslist);
                    // Three frames pass after SetCardList before the effect and per-seat updates
                    // run.
                    yield return null;
                    yield return null;
                    yield return null;

                    TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(false);

                    // 决定抄底倍数显示
                    MonoSingleton<TALVARIOManager>.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;
                    
                    // Each operation component is rebuilt from its own seat record, the snapshot
                    // state and _cardPrefab_M.
                    myoperaCom.UpdateByTableSeat(MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.mySeatId], MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    leftoperaCom.UpdateByTableSeat(MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.leftSeatId], MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    rightoperaCom.UpdateByTableSeat(MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.rightSeatId], MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    oppositeoperaCom.UpdateByTableSeat(MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId], MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    yield return null;
                     
                    // A robot value of 1 on the local seat turns TuoguanStateSet on, and any other
                    // value turns it off.
                    var selfAi = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.mySeatId].robot ==
                                 1;
                    TuoguanStateSet(selfAi);
                     
                    //其他三个玩家的牌数显示
                    tipCom.leftSeatCard = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.rightSeatId].card.Count;
                    tipCom.oppositeSeatCard = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId].card.Count;
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                    oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
                    
                    yield return null;
                     
                    // Tip cards are loaded only when it is the local seat's turn and not a new
                    // trick, with tipIndex reset to 0.
                    if (MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.nowop == MonoSingleton<TALVARIOManager>.Instance.mySeatId && !MonoSingleton<TALVARIOManager>.Instance.isNewRound)
                    {
                        tipCard = MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.qwwesTipCard;
                        tipIndex = 0;
                    }

                    // ccrc is taken on the local seat's turn whether or not a new trick starts.
                    if (MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.nowop == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
                    {
                        MonoSingleton<TALVARIOManager>.Instance.ccrc =  MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.ccrc;
                    }
                    
                     
                    tipCom.ShowIdentityMsg(false, 0);
                    // The dizhu hat goes to the head whose seat equals dizhuSeatId. When that id
                    // is -1 or matches no seat, no hat is shown.
                    if (MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(myPlayerHead._dizhuMao);
                    }
                    else if (MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(leftPlayerHead._dizhuMao);
                    }
                    else if (MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(rightPlayerHead._dizhuMao);
                    }
                    else if (MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(oppositePlayerHead._dizhuMao);
                    }
                    var bankruptSeatIds = MonoSingleton<TALVARIOManager>.Instance.tableInfo.bankruptSeatIds;
                    SetPlayerBankrupt(bankruptSeatIds);
                    var reviving = MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.revivingSeat;
                    // revivingSeat is read as four entries, with entry i for seat i + 1. For
                    // example, [0, 5, 0, 0] calls SetPlayerZhifuzhong(2, 5). Entries of 0 or less
                    // are skipped.
                    for (var i = 0; i < 4; i++)
                    {
                        var revivingSeat = reviving[i];
                        if (revivingSeat > 0)
                        {
                            var localSeatId = i + 1;
                            SetPlayerZhifuzhong(localSeatId, revivingSeat);
                        }
                    }

                    break;
                case Operation.EAE_NULL://出现在异常退出房间，有时候在这个空隙期间会收到服务器的牌，客户端如果不执行这一步会解析失败，执行该空步骤 
                    break;
            }

             
            // canNext is released 0.2 seconds after the snapshot is applied, which lets a waiting
            // StartNewGameCoroutine go on.
            GameCommon.DelayExecute(0.2f, delegate { canNext = true; });
        }

        /// <summary>
        /// Finds the sorted slot for a new card. It walks mycardslist from the start and stops at
        /// the first card for which CmpHandCardPoint, given the current wildCard, returns 0 or
        /// less. For example, if the first two cards compare above 0 and the third does not, the
        /// result is 2. An empty list gives 0, and if every card compares above 0 the result is
        /// Count, so the card is appended.
        /// </summary>
        public int GetCardPosition(int serverNum)
        {
            var position = 0;
            for (var i = 0; i < mycardslist.Count; i++)
            {
                var card = mycardslist[i];
                if (TALVARIOCardAnalyser.CmpHandCardPoint(
                        card.cardnum, serverNum,
                        MonoSingleton<TALVARIOManager>.Instance.wildCard) <= 0)
                {
                    break;
                }

                position++;
            }

            return position;
        }

        /// <summary>
        /// Returns the first inactive child under myCardsTran for reuse, or creates a new one
        /// through CreateHandCard when all are active. In both cases the card comes back unselected
        /// and not gray.
        /// </summary>
        public TALVARIOCardEndgameClickable GetOneUnActiveCard()
        {
            TALVARIOCardEndgameClickable newCardComponent = null;
            for (var i = 0; i < myCardsTran.childCount; i++)
            {
                var card = myCardsTran.GetChild(i).GetComponent<TALVARIOCardEndgameClickable>();
                var cardTrans = card.transform;
                if (cardTrans.gameObject.activeSelf) continue;
                newCardComponent = card;
                break;
            }

            if (newCardComponent == null)
            {
                newCardComponent = CreateHandCard(myCardsTran);
            }
            newCardComponent.SetSelected(false);
            newCardComponent.SetCardGray(false);
            return newCardComponent;
        }

        /// <summary>
        /// Turns an index among active cards into a child index under myCardsTran. For example,
        /// with children active, inactive, active, active and index 1, the count reaches 2 at child
        /// 2, so the result is 2. If index is not below the number of active cards, the loop runs
        /// out and returns childCount.
        /// </summary>
        public int GetRealIndex(int index)
        {
            var count = 0;
            var i = 0;
            for (; i < myCardsTran.childCount; i++)
            {
                var card = myCardsTran.GetChild(i).gameObject;
                if (card.activeSelf)
                {
                    count++;
                }

                if (count > index)
                {
                    break;
                }
            }

            return i;
        }
        
        /// <summary>
        /// Only cards whose point equals WILD_3_POINT show the wild tag; every other card has it
        /// hidden.
        /// </summary>
        private void SetWildTag(TALVARIOCardEndgameClickable cardComponent, bool isInitShow = false)
        {
            if (cardComponent.cardPoint == TALVARIOCardAnalyser.WILD_3_POINT)
            {
                cardComponent.SetWildTagShow(true);
            }
            else
            {
                cardComponent.SetWildTagShow(false);
            }
        }
        
        /// <summary>
        /// Animates a draw sequence. Each entry of drawSequence is the seat that gets the next
        /// card, with 0.2 seconds between entries. The local seat takes cardList entries in order
        /// through selfIdx. For example, drawSequence [2, 3, 2] with mySeatId 2 uses cardList[0],
        /// then a card to seat 3, then cardList[1]. After the loop, UpdateMyHandCards gets the full
        /// handCards.
        /// </summary>
        private IEnumerator CentralCard(List<int> cardList, List<int> drawSequence, List<int> handCards)
        {
            var waitSecs = 0.2f;
            var selfIdx = 0;
            for (var seqIdx = 1; seqIdx <= drawSequence.Count; seqIdx++)
            {
                var pos = drawSequence[seqIdx - 1];
                if (pos == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
                {
                    DealCentralCard(cardList[selfIdx]);
                    // One frame passes between inserting the card and starting its fly animation.
                    yield return null;
                    DealCentralCardFly(cardList[selfIdx]);
                    selfIdx++;
                }
                else if (pos == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
                {
                    // 左边玩家发牌
                    tipCom.leftSeatCard++;
                    // The last argument tells SendOtherCard which seat's UpdateJingshideng to
                    // call: 3 for left, 1 for right and 2 for opposite.
                    SendOtherCard(leftFlyObj,
                        leftoperaCom.displayTrans,
                        leftoperaCom.cardCountTrans,
                        tipCom.leftSeatCard, 3);
                }
                else if (pos == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
                {
                    tipCom.rightSeatCard++;
                    // 右边玩家发牌
                    SendOtherCard(rightFlyObj,
                        rightoperaCom.displayTrans,
                        rightoperaCom.cardCountTrans,
                        tipCom.rightSeatCard, 1);
                }
                else if (pos == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
                {
                    tipCom.oppositeSeatCard++;
                    // 对家玩家发牌
                    
                    SendOtherCard(oppFlyObj,
                        oppositeoperaCom.displayTrans,
                        oppositeoperaCom.cardCountTrans,
                        tipCom.oppositeSeatCard, 2);
                }

                yield return new WaitForSeconds(waitSecs);
            }

            UpdateMyHandCards(handCards);
        }
        /// <summary>
        /// Flies the seat's one shared back-card object from sendCardPosition to that seat's
        /// counter over flyInsertTime. When it lands, the object is parked under sendCardTrans far
        /// off screen, the counter text is set to nowCardNum, and UpdateJingshideng is called for
        /// the seat given by position. Because each seat has a single fly object, a new call moves
        /// the same object again.
        /// </summary>
        private void SendOtherCard(GameObject flyObjOther, Transform displayTrans, Transform cardCountTrans, int nowCardNum, int position)
        {
            {
                var endPos = displayTrans;
                var endV3 = cardCountTrans.position;
                var flyTrans = flyObjOther.transform;
                flyTrans.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                flyTrans.position = sendCardPosition;
                flyTrans.localRotation = Quaternion.identity;
                //飞行背牌1.回原位  2.牌背加1
                flyTrans.SetParent(endPos, true);

                flyTrans.DOMove(endV3, flyInsertTime).OnComplete(
                    () =>
                    {
                        //飞行牌回收状态
                        flyTrans.SetParent(sendCardTrans, false);
                        flyTrans.DOKill();
                        // The used object is moved far off screen, where it waits until the next
                        // call places it back at sendCardPosition.
                        flyTrans.position = new Vector3(10000, 10000, 0);
                        cardCountTrans.Find("Text").gameObject.GetComponent<Text>().text = nowCardNum.ToString();
                        if (position == 1)
                        {
                            rightoperaCom.UpdateJingshideng(nowCardNum);
                        }
                        else if (position == 2)
                        {
                            oppositeoperaCom.UpdateJingshideng(nowCardNum);
                        }
                        else if (position == 3)
                        {
                            leftoperaCom.UpdateJingshideng(nowCardNum);
                        }
                    });

                flyTrans.DORotate(new Vector3(0, 0, 180), flyInsertTime);

                var rect = flyTrans.GetComponent<RectTransform>();
                // The scale grows to 0.5 in the first half of the flight and shrinks to 0.31 by
                // 0.29 in the second half, so the whole change lasts flyInsertTime.
                rect.DOScale(new Vector3(0.5f, 0.5f, 0.5f), flyInsertTime / 2).onComplete = () =>
                {
                    rect.DOScale(new Vector3(0.31f, 0.29f, 0.5f), flyInsertTime / 2);
                };
            }

        }

        /// <summary>
        /// Runs the opening deal for one other seat. After waitSecs it sends cardNum cards one at a
        /// time, flyTime apart, through the same shared fly object. Unlike SendOtherCard, it does
        /// not call UpdateJingshideng.
        /// </summary>
        private IEnumerator SendOtherCardStart(GameObject flyObjOther, Transform displayTrans, Transform cardCountTrans,
            float waitSecs, int cardNum)
        {
            {
                yield return new WaitForSeconds(waitSecs);
                for (var j = 0; j < cardNum; j++)
                {
                    // currentCardCount is declared inside the loop, so each callback keeps its own
                    // value. For example, cardNum 3 sets the counter to 1, then 2, then 3.
                    var currentCardCount = j + 1;

                    var endPos = displayTrans;
                    var endV3 = cardCountTrans.position;
                    var flyTrans = flyObjOther.transform;
                    flyTrans.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    flyTrans.position = sendCardPosition;
                    flyTrans.localRotation = Quaternion.identity;
                    flyTrans.SetParent(endPos, true);
                    flyTrans.DOMove(endV3, flyTime).OnComplete(
                        () =>
                        {
                            flyTrans.SetParent(sendCardTrans, false);
                            flyTrans.DOKill();
                            flyTrans.position = new Vector3(10000, 10000, 0);
                            cardCountTrans.Find("Text").gameObject.GetComponent<Text>().text =
                                currentCardCount.ToString();
                        });
                    flyTrans.DORotate(new Vector3(0, 0, 180), flyTime);
                    var rect = flyTrans.GetComponent<RectTransform>();
                    rect.DOScale(new Vector3(0.5f, 0.5f, 0.5f), flyTime / 2).onComplete = () =>
                    {
                        rect.DOScale(new Vector3(0.31f, 0.29f, 0.5f), flyTime / 2);
                    };
                    // Waiting the full flyTime lets the shared object land before the next card
                    // reuses it.
                    yield return new WaitForSeconds(flyTime);
                }
            }
        }
        
        /// <summary>
        /// Puts one drawn card into the local hand. It deselects every card, stops the bomb standby
        /// effect, finds the sorted slot, takes a pooled card and inserts it into both the child
        /// order and mycardslist at that slot. myCardTempPos keeps the slot in a field.
        /// </summary>
        private void DealCentralCard(int cardServerNum)
        {
            foreach (var card in mycardslist)
            {
                card.SetSelected(false, true);
            }
            

            TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(false); 

            myCardTempPos = GetCardPosition(cardServerNum);
            var newCardComponent = GetOneUnActiveCard();
            // The card's Panel child is hidden and the card shows its face, not its back.
            newCardComponent.transform.Find("Panel").SetTransActive(false);
            newCardComponent.gameObject.SetActive(true);
            newCardComponent.transform.SetSiblingIndex(myCardTempPos);
            newCardComponent.SetBackShow(false);
            mycardslist.Insert(myCardTempPos, newCardComponent);
            // The layout is rebuilt at once so card positions are up to date in the same frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(myCardsTran.GetComponent<RectTransform>());
        }
        
    }
}
