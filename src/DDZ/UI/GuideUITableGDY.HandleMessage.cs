/*
 * Drives the guide table's scripted game by draining one queued message per call from the
 * GDYManager action queue, gated by the shared canNext flag. A "table_info" message builds the
 * seat map, the player's relative seat ids, per-seat data and the head widgets. Each "table_call"
 * action is dispatched by its ActionName and copies server fields into shared GDYManager and
 * CardPlayerMgr state. It then drives the four seat operation components, the player heads and the
 * chip-bag component, and starts coroutines or delayed callbacks. Each branch clears canNext while
 * it works and sets it back either before returning, after a fixed delay, or never within this
 * method. The seat ids from "table_info" must be in place before any later action, because most
 * actions map server seat ids to left, right, opposite or own widgets through them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using QFramework;
using Spine.Unity;
using UnityEngine.UI;
using System;
using TMPro;
using DDZ.Table;
using UnityEngine.Rendering;
using EvmeTia;
using System.Security.Cryptography;

namespace DDZ.UI
{
    public partial class GuideUITableGDY : UITableBaseView
    {

        /// <summary>
        /// Each call dequeues at most one message, so the queue needs one call per message to
        /// drain. Nothing here loops over the queue.
        /// </summary>
        public void HandleMessage()
        {
            // With an empty queue the call does nothing and canNext is left as it is.
            if (MonoSingleton<GDYManager>.Instance.actionList.Count > 0)
            {
                // The gate is checked before Dequeue, so while an earlier action's coroutine or
                // delay is still pending, the next message stays queued rather than being lost.
                if (!canNext) return;
                TMsgBody netpackage = MonoSingleton<GDYManager>.Instance.actionList.Dequeue();
                QDebug.Log("==netpackage.ActionName==" + netpackage.ActionName);
                // The as-cast yields null for any package that is not a TableInfoPackage. It is
                // only dereferenced inside the "table_info" branch, so other messages do not touch
                // it.
                var registerPackage = netpackage.registerObj as TableInfoPackage;
                // The name comparison is exact and case-sensitive. A message whose Name is neither
                // string is dequeued and dropped with no state change, and canNext stays true.
                if (netpackage.Name.Equals("table_info"))
                {
                    GameObjectEx.SetActiveEx(guideUIComment.gameObject, true);
                    // Nothing in this branch sets canNext back to true, so the queue stays paused
                    // after table info until other code re-enables it.
                    canNext = false;
                    MonoSingleton<GDYManager>.Instance.inQuene = false;
                    TableInfo result = registerPackage.result;
                    MonoSingleton<GDYManager>.Instance.tableInfo = result;
                    // Grab mode is on only when config.grab is exactly 1. Any other value,
                    // including 0, turns it off.
                    MonoSingleton<GDYManager>.Instance.callModeGrab = result.config.grab == 1;
                    // Reads the multiplier from the tableInfo just stored, which is the same
                    // object as result.
                    MonoSingleton<GDYManager>.Instance.multi = MonoSingleton<GDYManager>.Instance.tableInfo.stat.tableMultiTotal;
                    // Takes the first jiabei entry whose userId matches the viewed player. If none
                    // matches, myJiabeiInfo keeps whatever value it held before.
                    for (int i = 0; i < result.jiabeiInfo.Count; i++)
                    {
                        if (result.jiabeiInfo[i].userId == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                        {
                            MonoSingleton<GDYManager>.Instance.myJiabeiInfo = result.jiabeiInfo[i];
                            break;
                        }
                    }
                    // The dictionary is rebuilt on every table info, so the four Add calls never
                    // meet keys left from an earlier table. Its keys 1 to 4 are the server seat
                    // ids used by every later lookup.
                    MonoSingleton<GDYManager>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
                    MonoSingleton<GDYManager>.Instance.tableseatDict.Add(1, MonoSingleton<GDYManager>.Instance.tableInfo.seat1);
                    MonoSingleton<GDYManager>.Instance.tableseatDict.Add(2, MonoSingleton<GDYManager>.Instance.tableInfo.seat2);
                    MonoSingleton<GDYManager>.Instance.tableseatDict.Add(3, MonoSingleton<GDYManager>.Instance.tableInfo.seat3);
                    MonoSingleton<GDYManager>.Instance.tableseatDict.Add(4, MonoSingleton<GDYManager>.Instance.tableInfo.seat4);

                    // Relative seats rotate from the viewer's seat: right is the next seat,
                    // opposite the one after, and left the one after that, wrapping from 4 to 1.
                    // For example, mySeatId 2 gives right 3, opposite 4 and left 1. If the viewer
                    // is in no seat, all four ids keep their previous values.
                    if (result.seat1.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        MonoSingleton<GDYManager>.Instance.mySeatId = 1;
                        MonoSingleton<GDYManager>.Instance.rightSeatId = 2;
                        MonoSingleton<GDYManager>.Instance.oppositeSeatId = 3;
                        MonoSingleton<GDYManager>.Instance.leftSeatId = 4;
                    }
                    else if (result.seat2.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        MonoSingleton<GDYManager>.Instance.mySeatId = 2;
                        MonoSingleton<GDYManager>.Instance.rightSeatId = 3;
                        MonoSingleton<GDYManager>.Instance.leftSeatId = 1;
                        MonoSingleton<GDYManager>.Instance.oppositeSeatId = 4;
                    }
                    else if (result.seat3.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        MonoSingleton<GDYManager>.Instance.mySeatId = 3;
                        MonoSingleton<GDYManager>.Instance.rightSeatId = 4;
                        MonoSingleton<GDYManager>.Instance.leftSeatId = 2;
                        MonoSingleton<GDYManager>.Instance.oppositeSeatId = 1;
                    }
                    else if (result.seat4.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        MonoSingleton<GDYManager>.Instance.mySeatId = 4;
                        MonoSingleton<GDYManager>.Instance.rightSeatId = 1;
                        MonoSingleton<GDYManager>.Instance.leftSeatId = 3;
                        MonoSingleton<GDYManager>.Instance.oppositeSeatId = 2;
                    }

                    // The seat data is registered under keys 1001 to 1004 in the order own, left,
                    // right, opposite. The clock decorations below use the same keys in the same
                    // order, so the two lists must stay aligned.
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001, MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.mySeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002, MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.leftSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003, MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.rightSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1004, MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.oppositeSeatId]);
                    myoperaCom.tableClock.SetDecoration(1001);
                    leftoperaCom.tableClock.SetDecoration(1002);
                    rightoperaCom.tableClock.SetDecoration(1003);
                    oppositeoperaCom.tableClock.SetDecoration(1004);
                    // Genders are stored per relative position rather than per server seat, so
                    // later code can use them without going through the seat map again.
                    MonoSingleton<GDYManager>.Instance.myGender = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.mySeatId].sex;
                    MonoSingleton<GDYManager>.Instance.leftGender = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.leftSeatId].sex;
                    MonoSingleton<GDYManager>.Instance.rightGender = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.rightSeatId].sex;
                    MonoSingleton<GDYManager>.Instance.oppositeGender = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.oppositeSeatId].sex;

                    // The three card-recorder counters come only from the viewer's own seat entry.
                    CardPlayerMgr.Instance.MyDayCardRecorderCount = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.mySeatId].cardNote;
                    CardPlayerMgr.Instance.MyTimeCardRecorderCount = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.mySeatId].cardNoteByTimes;
                    CardPlayerMgr.Instance.MyInfiniteCardRecorderCount = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.mySeatId].cardNoteInfinite;

                    // Runs only after the seat ids and seat data above are set, since the own head
                    // reads them.
                    myPlayerHead.SetMySeatInfo();
                    // The rest of the table-info handling runs in a coroutine with the same result
                    // object. This call runs synchronously up to that coroutine's first yield.
                    StartCoroutine(TableinfoHandler(result));
                }
                else if (netpackage.Name.Equals("table_call"))
                {
                    // An ActionName that no case lists falls to default, which re-enables the
                    // queue so unknown actions never stall it.
                    switch (netpackage.ActionName)
                    {
                        case "game_ready":
                            // Marks the table as in a game before the widgets are switched to
                            // their waiting state.
                            MonoSingleton<GDYManager>.Instance.innerTable = 1;
                            MonoSingleton<GDYManager>.Instance.inGame = true;
                            // The three table-level components get the same Operation state, and
                            // the four seat operation components each get state 20.
                            topCom.UpdateState(Operation.EAE_WAITATLEFTBET);
                            bottomCom.UpdateState(Operation.EAE_WAITATLEFTBET);
                            tipCom.UpdateState(Operation.EAE_WAITATLEFTBET);
                            myoperaCom.UpdateState(20);
                            leftoperaCom.UpdateState(20);
                            rightoperaCom.UpdateState(20);
                            oppositeoperaCom.UpdateState(20);
                            canNext = false;
                            // Each case casts registerObj directly to its own package type, so the
                            // ActionName and the package type must agree.
                            TableCallGameReady registerPackage2 = ((TableCallGameReadyPackage)netpackage.registerObj).result;
                            MonoSingleton<GDYManager>.Instance.gameReady = registerPackage2;
                            // tchip is indexed by server seat id minus one, so it is ordered seat
                            // 1 to 4. For example, a viewer in seat 3 reads tchip[2]. Only the own
                            // head is reset without the trailing false argument.
                            myPlayerHead.ResetPlayerTCoin(registerPackage2.tchip[MonoSingleton<GDYManager>.Instance.mySeatId - 1]);
                            leftPlayerHead.ResetPlayerTCoin(registerPackage2.tchip[MonoSingleton<GDYManager>.Instance.leftSeatId - 1], false);
                            rightPlayerHead.ResetPlayerTCoin(registerPackage2.tchip[MonoSingleton<GDYManager>.Instance.rightSeatId - 1], false);
                            oppositePlayerHead.ResetPlayerTCoin(registerPackage2.tchip[MonoSingleton<GDYManager>.Instance.oppositeSeatId - 1], false);
                            topCom.HideBaseCardShow();
                            // Resets the shown remaining-card count to 54 before the ready handler
                            // runs.
                            ShowCardNum(54);
                            TuoguanStateSet(false);
                            // The ready handling continues in a coroutine, and this case leaves
                            // canNext false.
                            StartCoroutine(GameReadyHandler(registerPackage2));
                            MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
                            SniperAnchorMgr.Instance.isTableToTable = false;
                            break;
                        case "bankrupt":
                            canNext = false;
                            var registerPackage3 = ((TableCallBankruptPackage)netpackage.registerObj).result;
                            MonoSingleton<GDYManager>.Instance.bankruptInfo = registerPackage3;
                            // The timeout is reduced by one before display. Because the same
                            // object was just stored in bankruptInfo, that stored copy also holds
                            // the reduced value, for example 15 becomes 14.
                            registerPackage3.bankruptTimeOut--;
                            // Every listed seat gets the charging state with the same timeout. An
                            // empty list changes nothing.
                            foreach (int bankruptSeatId in registerPackage3.bankruptSeatIds)
                            {
                                SetPlayerChongzhizhong(bankruptSeatId, registerPackage3.bankruptTimeOut);
                            }
                            // canNext is restored within the same call with nothing yielding
                            // between, so this action never pauses the queue.
                            canNext = true;
                            break;
                        case "bankrupt_process":
                            canNext = false;
                            var registerPackage4 = ((TableCallBankruptProcessPackage)netpackage.registerObj).result.player;
                            // Only states 0 and 3 have handling. State 0 restores the seat with
                            // its chips and bell count, and state 3 marks it with the renshu state
                            // and then the bankrupt state. Any other state value leaves the seat
                            // unchanged.
                            switch (registerPackage4.bankruptState)
                            {
                                case 0:
                                    SetPlayerNormal(registerPackage4.seatId, registerPackage4.userChips, registerPackage4.goldenBellCount);
                                    break;
                                case 3:
                                    SetPlayerRenshu(registerPackage4.seatId);
                                    // The single seat id is wrapped in a list because
                                    // SetPlayerBankrupt takes a list of seats.
                                    List<int> renshuSeatIds = new List<int>();
                                    renshuSeatIds.Add(registerPackage4.seatId);
                                    SetPlayerBankrupt(renshuSeatIds);
                                    break;
                            }
                            canNext = true;
                            break;
                        case "bankrupt_reset_time":
                            canNext = false;
                            var registerPackage5 = ((TableCallBankruptResetTimePackage)netpackage.registerObj).result;
                            // Switches the seat to the paying state with the server's new timeout.
                            // The queue is not paused.
                            SetPlayerZhifuzhong(registerPackage5.seatId, registerPackage5.chargingTimeOut);
                            canNext = true;
                            break;
                        case "next":
                            canNext = false;
                            // Stops the charging and paying countdown texts on the three other
                            // heads. The own head has no such texts touched here.
                            leftPlayerHead.chongZhiZhongText.Stop();
                            leftPlayerHead.zhifuZhongText.Stop();
                            rightPlayerHead.chongZhiZhongText.Stop();
                            rightPlayerHead.zhifuZhongText.Stop();
                            oppositePlayerHead.chongZhiZhongText.Stop();
                            oppositePlayerHead.zhifuZhongText.Stop();
                            TableCallNext registerPackage7 = ((TableCallNextPackage)netpackage.registerObj).result;
                            // ccrc is taken only when the next turn is the viewer's. Otherwise the
                            // previous value stays.
                            if (registerPackage7.seatId == MonoSingleton<GDYManager>.Instance.mySeatId)
                            {
                                MonoSingleton<GDYManager>.Instance.ccrc = registerPackage7.stat.ccrc;
                            }
                            // These turn fields are copied on every next message, whoever's turn
                            // it is, so the turn coroutine and other readers see the current
                            // trick.
                            MonoSingleton<GDYManager>.Instance.called = registerPackage7.stat.call;
                            MonoSingleton<GDYManager>.Instance.canCatchCardsServer = registerPackage7.canCatchCards;
                            MonoSingleton<GDYManager>.Instance.autoPass = registerPackage7.autoPass;
                            MonoSingleton<GDYManager>.Instance.isNewRound = registerPackage7.stat.isNewTrick;
                            MonoSingleton<GDYManager>.Instance.topcards = registerPackage7.stat.topcard;
                            MonoSingleton<GDYManager>.Instance.topCardPoint = registerPackage7.stat.topCardPoint;

                            // At the start of a new trick, the hide event is sent before
                            // NextHandler starts, so the table clears before the turn is shown.
                            if (registerPackage7.stat.isNewTrick)
                            {
                                EventCenter.Instance.SendEvent(GDYEvent.GDY_TABLE_HIDE);
                            }
                            // This case leaves canNext false. The turn coroutine runs with the
                            // received data.
                            StartCoroutine(NextHandler(registerPackage7));
                            break;
                        case "central_card":
                            canNext = false;
                            TableCallCentralCard registerPackage8 = ((TableCallCentralCardPackage)netpackage.registerObj).result;
                            // Each draw resets the bomb settlement. An existing object is reused
                            // with a fresh BombInfo and a bombNumber of 0, and a missing one is
                            // created, so later bomb code always finds a non-null object.
                            if (MonoSingleton<GDYManager>.Instance.tableBombSettle != null)
                            {
                                MonoSingleton<GDYManager>.Instance.tableBombSettle.bombInfo = new BombInfo();
                                MonoSingleton<GDYManager>.Instance.tableBombSettle.bombNumber = 0;
                            }
                            else
                            {
                                MonoSingleton<GDYManager>.Instance.tableBombSettle = new TableCallBombSettle();
                            }
                            int card = registerPackage8.card;
                            bool lastSend = registerPackage8.lastSend;
                            bool isPeekCard = registerPackage8.isPeekCard;
                            bool noPlayTip = registerPackage8.noPlayTip;
                            bool isCenterCard = false;
                            int indexCenter = 0;
                            bool peekSuccess = registerPackage8.peekSuccess;
                            List<int> sequences = registerPackage8.drawSequence;
                            List<int> curHandCards = registerPackage8.handCards;

                            // Each drawn card is staggered by its position times this interval.
                            // For example, the third entry starts after 0.4 seconds.
                            float intevalTime = 0.2f;
                            // Cards played by all four seats are cleared before the draw animation
                            // starts.
                            rightoperaCom.ClearOutCards();
                            leftoperaCom.ClearOutCards();
                            oppositeoperaCom.ClearOutCards();
                            myoperaCom.ClearOutCards();
                            // Shows the server's remaining count instead of decrementing a local
                            // counter.
                            ShowCardNum(registerPackage8.tileRemainingCount);
                            // The loop is 1-based so that i minus one gives the delay slot while
                            // indexCenter records the 1-based position of a center draw.
                            for (int i = 1; i <= sequences.Count; i++)
                            {
                                int sendPerson = sequences[i - 1];
                                // Entries above 10 mark a center draw: 10 is subtracted to get the
                                // seat id. For example, 13 becomes seat 3 with isCenterCard set.
                                // If several entries are marked, the last one sets indexCenter.
                                if (sendPerson > 10)
                                {
                                    sendPerson = sendPerson - 10;
                                    isCenterCard = true;
                                    indexCenter = i;
                                }
                                if (sendPerson == MonoSingleton<GDYManager>.Instance.mySeatId)
                                {
                                    // For the viewer's seat, a peek draw plays ShowCuoPai with the
                                    // peek result. A normal draw gets the full new hand together
                                    // with the drawn card.
                                    if (isPeekCard)
                                    {
                                        StartCoroutine(ShowCuoPai(card, peekSuccess, (i - 1) * intevalTime));
                                    }
                                    else
                                    {
                                        StartCoroutine(DealCentralCard(curHandCards, card, (i - 1) * intevalTime));
                                    }
                                }
                                else if (sendPerson == MonoSingleton<GDYManager>.Instance.leftSeatId)
                                {
                                    // The other-seat counter is raised before the fly coroutine
                                    // starts, so the coroutine receives the count that already
                                    // includes this card. The last argument differs per seat: 3
                                    // for left, 1 for right, 2 for opposite.
                                    tipCom.leftSeatCard += 1;
                                    StartCoroutine(SendOtherCard(leftFlyObj, leftoperaCom.displayTrans, leftoperaCom.cardCountTrans, (i - 1) * intevalTime, tipCom.leftSeatCard, 3));
                                }
                                else if (sendPerson == MonoSingleton<GDYManager>.Instance.rightSeatId)
                                {
                                    tipCom.rightSeatCard += 1;
                                    StartCoroutine(SendOtherCard(rightFlyObj, rightoperaCom.displayTrans, rightoperaCom.cardCountTrans, (i - 1) * intevalTime, tipCom.rightSeatCard, 1));
                                }
                                else if (sendPerson == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
                                {
                                    tipCom.oppositeSeatCard += 1;
                                    StartCoroutine(SendOtherCard(oppFlyObj, oppositeoperaCom.displayTrans, oppositeoperaCom.cardCountTrans, (i - 1) * intevalTime, tipCom.oppositeSeatCard, 2));
                                }
                                // With lastSend set, only the first sequence entry is animated and
                                // the rest are skipped.
                                if (i == 1 && lastSend) break;
                            }
                            // An empty pile, including a negative count, switches the background
                            // track.
                            if (registerPackage8.tileRemainingCount <= 0)
                            {
                                SoundMgr.Instance.PlayBGAudio("bgm_table_left2", false);
                            }
                            // A plain draw waits 0.9 seconds. A center draw waits 2.5 seconds plus
                            // its slot delay, for example 2.5 + 2 × 0.2 = 2.9 seconds for position
                            // 3.
                            float waitTime = 0.9f;
                            if (isCenterCard)
                            {
                                waitTime = 2.5f + (indexCenter - 1) * intevalTime;
                            }
                            // The no-play tip and the re-enabling of the queue both wait for the
                            // draw animations, so the next message cannot start mid-deal.
                            GameCommon.DelayExecute(waitTime, (object[] obj) =>
                            {
                                if (noPlayTip)
                                {
                                    bottomCom.ShowNoPlayTip();
                                }
                                canNext = true;

                            });

                            break;
                        case "bomb_settle":
                            // playingEffectCount rises here and falls in the delayed callback, so
                            // it counts bomb settlements whose effects are still running.
                            playingEffectCount++;
                            canNext = false;
                            TableCallBombSettle bombSettle = ((TableCallBombSettlePackage)netpackage.registerObj).result;
                            // The stored settlement stays until the next central card resets it or
                            // another settle replaces it.
                            MonoSingleton<GDYManager>.Instance.tableBombSettle = bombSettle;
                            var chips_BombSettle = bombSettle.loseChips;
                            int bombNumber = bombSettle.bombNumber;
                            long chipHeapChipTotal = bombSettle.chipHeapChipTotal;
                            int winSeatId = bombSettle.winSeatId;
                            Vector3 chipHeapPos = GetChipBagPosition(winSeatId);

                            List<long> loseChips = new List<long>();
                            List<int> loseSeatID = new List<int>();
                            // The string-keyed dictionary is split into two parallel lists by
                            // enumeration order. Each entry gives the first value in its list as
                            // the chip amount and its key parsed as a seat id, so index k of both
                            // lists describes the same seat.
                            for (int loseIndex = 0; loseIndex < chips_BombSettle.Count; loseIndex++)
                            {
                                loseChips.Add(chips_BombSettle.ElementAt(loseIndex).Value[0]);
                                loseSeatID.Add(int.Parse(chips_BombSettle.ElementAt(loseIndex).Key));
                            }
                            StartCoroutine(_chipBagCom.StartChipHeap(bombNumber, chipHeapChipTotal, winSeatId, loseChips, chipHeapPos, loseSeatID, chips_BombSettle, 1.3f, 0.4f, false));
                            // Bomb info listeners are notified only when the settlement carries
                            // bomb info.
                            if (bombSettle.bombInfo != null)
                            {
                                EventCenter.Instance.SendEvent(GDYEvent.GDY_BombInfoRefresh);
                            }

                            // The queue waits a fixed 2.2 seconds for the chip-heap animation
                            // before moving on.
                            GameCommon.DelayExecute(2.2f, (object[] obj) =>
                            {
                                canNext = true;
                                playingEffectCount--;
                            });
                            break;
                        case "bomb_final_settle":
                            canNext = false;
                            TableCallBombFinalSettle registerPackage9 = ((TableCallBombFinalSettlePackage)netpackage.registerObj).result;
                            int win = registerPackage9.winSeatId;
                            long winChip = registerPackage9.winChip;
                            long finalChip = registerPackage9.finalChip;
                            int bombCount = registerPackage9.bombCount;

                            // Only the winner's head gets the end-of-bomb effect and the new final
                            // chip total. If the winning seat matches no relative seat, nothing
                            // animates but the delayed re-enable still runs.
                            if (win == MonoSingleton<GDYManager>.Instance.mySeatId)
                            {
                                StartCoroutine(_chipBagCom.EndBomb(bombCount, myPlayerHead.GoldFlyFxParent, win, winChip));
                                myPlayerHead.ResetPlayerTCoin(finalChip);
                            }
                            else if (win == MonoSingleton<GDYManager>.Instance.leftSeatId)
                            {
                                StartCoroutine(_chipBagCom.EndBomb(bombCount, leftPlayerHead.GoldFlyFxParent, win, winChip));
                                leftPlayerHead.ResetPlayerTCoin(finalChip, false);
                            }
                            else if (win == MonoSingleton<GDYManager>.Instance.rightSeatId)
                            {
                                StartCoroutine(_chipBagCom.EndBomb(bombCount, rightPlayerHead.GoldFlyFxParent, win, winChip));
                                rightPlayerHead.ResetPlayerTCoin(finalChip, false);
                            }
                            else if (win == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
                            {
                                StartCoroutine(_chipBagCom.EndBomb(bombCount, oppositePlayerHead.GoldFlyFxParent, win, winChip));
                                oppositePlayerHead.ResetPlayerTCoin(finalChip, false);
                            }

                            GameCommon.DelayExecute(1.5f, (object[] obj) =>
                            {
                                canNext = true;
                            });
                            break;
                        case "card":
                            canNext = false;
                            // Any played card ends the viewer's out turn, including a card played
                            // by the viewer.
                            MonoSingleton<GDYManager>.Instance.isMyOutTurn = false;
                            TableCallCard registerPackage10 = ((TableCallCardPackage)netpackage.registerObj).result;
                            int type = registerPackage10.playCardTypeId;
                            int bombType = registerPackage10.playBombTypeId;
                            int upStairsMulti = registerPackage10.upStairsMulti;
                            int bombPassCount = registerPackage10.bombPassCount;
                            int bombNumber2 = registerPackage10.bombNumber;
                            bool isTrickEnd = registerPackage10.isTrickEnd;
                            // The play is marked juesha when the player's remaining hand is empty.
                            // Card type ids 13 and 14 take the dengyan path.
                            bool isJuesha = registerPackage10.handCards.Count == 0;
                            bool isDengyan = type == 14 || type == 13;

                            MonoSingleton<GDYManager>.Instance.isNewRound = registerPackage10.stat.isNewTrick;
                            MonoSingleton<GDYManager>.Instance.multi = registerPackage10.tableMultiTotal;

                            // Both values are reset on every card so a previous dengyan seat
                            // cannot carry into a later play.
                            lastCardTrans = null;
                            dengyanSeatIndex = 0;

                            // The dengyan seat index follows a different order from the seat data
                            // keys: own 1, right 2, opposite 3, left 4. The top seat is matched
                            // against the relative seat ids.
                            if (isDengyan)
                            {
                                if (registerPackage10.stat.topseat == MonoSingleton<GDYManager>.Instance.mySeatId)
                                {
                                    lastCardTrans = myoperaCom.transform;
                                    dengyanSeatIndex = 1;
                                }
                                else if (registerPackage10.stat.topseat == MonoSingleton<GDYManager>.Instance.leftSeatId)
                                {
                                    lastCardTrans = leftoperaCom.transform;
                                    dengyanSeatIndex = 4;
                                }
                                else if (registerPackage10.stat.topseat == MonoSingleton<GDYManager>.Instance.rightSeatId)
                                {
                                    lastCardTrans = rightoperaCom.transform;
                                    dengyanSeatIndex = 2;
                                }
                                else if (registerPackage10.stat.topseat == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
                                {
                                    lastCardTrans = oppositeoperaCom.transform;
                                    dengyanSeatIndex = 3;
                                }
                            }
                            // With fewer than two bombs the dengyan index is cleared, but
                            // lastCardTrans keeps the top seat's transform.
                            if (isDengyan && bombNumber2 < 2)
                            {
                                dengyanSeatIndex = 0;
                            }

                            // A dengyan play by another seat updates the chip bag's bomb count and
                            // restarts the standby effect.
                            if (isDengyan && registerPackage10.seatId != MonoSingleton<GDYManager>.Instance.mySeatId)
                            {
                                _chipBagCom.BombNum = bombNumber2;
                                StartCoroutine(ResetBombStandbyFx());
                            }

                            // Limits the bomb count to an index from 0 to 3. Counts of 0 or below
                            // give 0, and 5 gives 3.
                            int bombIndex = 0;
                            if (bombNumber2 == 1)
                            {
                                bombIndex = 1;
                            }
                            else if (bombNumber2 == 2)
                            {
                                bombIndex = 2;
                            }
                            else if (bombNumber2 >= 3)
                            {
                                bombIndex = 3;
                            }


                            // For the viewer's own play, the local hand is replaced by the
                            // server's hand before the outgoing cards are drawn. The fire and
                            // standby effects are hidden first.
                            if (registerPackage10.seatId == MonoSingleton<GDYManager>.Instance.mySeatId)
                            {
                                mycards = registerPackage10.handCards;

                                int remainCardCount = mycards.Count;

                                string playSnd = GetBombSound(true, bombIndex, bombType);
                                myoperaCom.ClearOutCards();
                                MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                                GDYTableFxCtrl.Instance.PlayGDYBombStandbyFx(false);
                                // The own-seat overload also takes the list of hand card objects
                                // and two extra arguments that the other seats do not pass.
                                myoperaCom.OutCardsHandler(registerPackage10.cards, mycards, mycardslist, _cardPrefab_M, type, bombType, playSnd, bombIndex, bombNumber2, false, 1, registerPackage10.sortCards);
                                UpdateMyHandCards(registerPackage10.handCards);
                                selectDiverseOutCard.gameObject.SetActive(false);
                                bottomCom.SetImgCantAffordState(false);

                                EventCenter.Instance.SendEvent(TableEvent.tableMyselfMsgParamInBomb);

                            }
                            else if (registerPackage10.seatId == MonoSingleton<GDYManager>.Instance.leftSeatId)
                            {
                                // For another seat, its card counter is set from the size of the
                                // server hand rather than adjusted locally.
                                string playAnim = GetBombSound(false, bombIndex, bombType);
                                leftoperaCom.ClearOutCards();
                                leftoperaCom.OutCardsHandler(registerPackage10.cards, mycards, _cardPrefab_M, type, bombType, playAnim, bombIndex, bombNumber2, false, registerPackage10.sortCards);
                                tipCom.leftSeatCard = registerPackage10.handCards.Count;
                                int localcount = tipCom.leftSeatCard;
                                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                                
                                // The played-card history for this seat is cleared and rebuilt
                                // from the server's outCards, each converted to CardInfo. Left
                                // fills outCardsLastPerson, right fills outCardsNextPerson, and
                                // opposite fills outCardsOppositePerson.
                                CardPlayerMgr.Instance.outCardsLastPerson.Clear();
                                for (int i = 0; i < registerPackage10.outCards.Count; i++)
                                {
                                    List<CardInfo> cardInfos = CardCommon.ConvertServerNumList2CardInfoList(registerPackage10.outCards[i]);
                                    CardPlayerMgr.Instance.outCardsLastPerson.Add(cardInfos);
                                }
                                
                            }
                            else if (registerPackage10.seatId == MonoSingleton<GDYManager>.Instance.rightSeatId)
                            {

                                string playAnim = GetBombSound(false, bombIndex, bombType);
                                rightoperaCom.ClearOutCards();
                                rightoperaCom.OutCardsHandler(registerPackage10.cards, mycards, _cardPrefab_M, type, bombType, playAnim, bombIndex, bombNumber2, false, registerPackage10.sortCards);
                                tipCom.rightSeatCard = registerPackage10.handCards.Count;
                                int localcount = tipCom.rightSeatCard;
                                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                                CardPlayerMgr.Instance.outCardsNextPerson.Clear();
                                for (int i = 0; i < registerPackage10.outCards.Count; i++)
                                {
                                    List<CardInfo> cardInfos = CardCommon.ConvertServerNumList2CardInfoList(registerPackage10.outCards[i]);
                                    CardPlayerMgr.Instance.outCardsNextPerson.Add(cardInfos);
                                }
                            }
                            else if (registerPackage10.seatId == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
                            {

                                string playAnim = GetBombSound(false, bombIndex, bombType);
                                oppositeoperaCom.ClearOutCards();
                                oppositeoperaCom.OutCardsHandler(registerPackage10.cards, mycards, _cardPrefab_M, type, bombType, playAnim, bombIndex, bombNumber2, false, registerPackage10.sortCards);
                                tipCom.oppositeSeatCard = registerPackage10.handCards.Count;
                                int localcount = tipCom.oppositeSeatCard;
                                oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
                                CardPlayerMgr.Instance.outCardsOppositePerson.Clear();
                                for (int i = 0; i < registerPackage10.outCards.Count; i++)
                                {
                                    List<CardInfo> cardInfos = CardCommon.ConvertServerNumList2CardInfoList(registerPackage10.outCards[i]);
                                    CardPlayerMgr.Instance.outCardsOppositePerson.Add(cardInfos);
                                }
                            }
                            // A multiplier above 1 plays the effect at once and shows the
                            // multiplier 1.5 seconds later. The lambda reads GDYManager.multi when
                            // it fires, so it shows the value current at that moment, while
                            // upStairsMulti is captured from this message.
                            if (upStairsMulti > 1)
                            {
                                GDYTableFxCtrl.Instance.PlayFx_PlayShangLou(transform.Find("BottomParent/FxPai"), 0f);
                                GameCommon.DelayExecute(1.5f, (object[] obj) =>
                                {
                                    bottomCom.SetBrightMultipleAni(upStairsMulti.ToString(), MonoSingleton<GDYManager>.Instance.multi);
                                });
                            }
                            if (isJuesha)
                            {
                                // The juesha effect starts later on a dengyan play (1.8 seconds
                                // versus 1.1) so it does not overlap the dengyan effects.
                                GDYTableFxCtrl.Instance.PlayFx_PlayJueSha(transform.Find("BottomParent/FxPai"), isDengyan ? 1.8f : 1.1f);
                            }

                            // The card record list is replaced, not merged, and the refresh event
                            // tells the recorder UI to redraw.
                            CardPlayerMgr.Instance.cardPlayRecordList = registerPackage10.myCardNote;

                            EventCenter.Instance.SendEvent(GDYEvent.GDY_PlayerCardRecoderRefresh);

                            // The queue delay starts at 0.2 seconds. It adds 1 second for a trick
                            // end and 1.02 seconds for juesha, but only when there was no bomb.
                            // Both together give 2.22 seconds, and any bomb keeps it at 0.2.
                            float time = 0.2f;
                            if (isTrickEnd && bombNumber2 < 1)
                            {
                                time = time + 1f;
                            }
                            if (isJuesha && bombNumber2 < 1)
                            {
                                time = time + 1.02f;
                            }
                            GameCommon.DelayExecute(time, (object[] obj) =>
                            {
                                canNext = true;
                            });
                            break;
                        // This case never touches canNext, so it is handled entirely within this
                        // call.
                        case "round_flow":
                            Table.XLRoundFlowInfo registerPackage11 = ((TableCallRoundFlowPackage)netpackage.registerObj).result;
                            MonoSingleton<GDYManager>.Instance.scoreString = registerPackage11.roundFlow;
                            // The total delta is stored as a display string, not as a number.
                            MonoSingleton<GDYManager>.Instance.currentCoin = GameCommon.ConvertLongNum2DisplayStrStore(registerPackage11.totalDeltaChip);

                            EventCenter.Instance.SendEvent(GDYEvent.GDY_ChipFlowCheck);

                            // Sensor ： 筹码流向追踪
                            if (MonoSingleton<GDYManager>.Instance.scoreString.Count > 0)
                            {
                                // Only the newest flow entry is tracked, and only when it has
                                // exactly four fields. Fields 0 and 1 are used.
                                int lastFlow = MonoSingleton<GDYManager>.Instance.scoreString.Count - 1;
                                string[] lastFlowD = MonoSingleton<GDYManager>.Instance.scoreString[lastFlow];
                                if (lastFlowD.Length == 4)
                                {
                                    string flowType = lastFlowD[0];
                                    string flowChip = lastFlowD[1];
                                    string reason = "data_is_null";
                                    string eventType = "data_is_null";
                                    // The out parameters must be assigned by the callee, so the
                                    // "data_is_null" initial values are always overwritten.
                                    GetFlowReasonAndType(flowType, out reason, out eventType);

                                    // Any empty value falls back to the whole entry joined with
                                    // commas, for example fields a, b, c, d become "a,b,c,d".
                                    if (string.IsNullOrEmpty(flowChip)) flowChip = string.Join(",", lastFlowD);
                                    if (string.IsNullOrEmpty(reason)) reason = string.Join(",", lastFlowD);
                                    if (string.IsNullOrEmpty(eventType)) eventType = string.Join(",", lastFlowD);

                                    // The parameters alternate key and value, and the current room
                                    // id is the last pair.
                                    string[] ga_param = new string[]
                                       {
                                       "card1",flowChip,
                                       "card2",reason,
                                       "card3",eventType,
                                       "card11",MonoSingleton<RoomMgr>.Instance.curRoomId.ToString()
                                       };
                                    GAManager.Instance.track(GAManager.EventType.game, "GDYMatchCoin", ga_param);
                                }
                            }
                            break;
                        case "game_win":

                            Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                            MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                            // The win case stops the chip bag, the sniper state and the standby
                            // effect before it reads the results.
                            canNext = false;
                            _chipBagCom.StopAll();
                            SniperEnd();
                            GDYTableFxCtrl.Instance.PlayGDYBombStandbyFx(false);

                            GDYJiesuanMgr.Instance.isKeepWin = false;
                            // Clears the reconnect flag so the finished game is no longer treated
                            // as reconnectable.
                            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                            TableCallGameWin registerPackage12 = ((TableCallGameWinPackage)netpackage.registerObj).result;
                            MonoSingleton<GDYManager>.Instance.gameWinData = registerPackage12;
                            HideTargetTask();
                            MonoSingleton<GDYManager>.Instance.multi = registerPackage12.publicmulti;
                            // The seat lists are collected in server seat order, so
                            // finalWinLoseChip[i] belongs to seat i + 1, taken from index 3 of
                            // each list. Index 1 is used below for the chips shown on the heads.
                            List<List<object>> seatList = new List<List<object>>();
                            MonoSingleton<GDYManager>.Instance.finalWinLoseChip = new List<long>();
                            seatList.Add(registerPackage12.seat1);
                            seatList.Add(registerPackage12.seat2);
                            seatList.Add(registerPackage12.seat3);
                            seatList.Add(registerPackage12.seat4);
                            for (int i = 0; i < seatList.Count; i++)
                            {
                                MonoSingleton<GDYManager>.Instance.finalWinLoseChip.Add(Convert.ToInt64(seatList[i][3]));
                            }
                            myPlayerHead.JiesuanUpdateTitle(registerPackage12.userTitleInfo.title, UserData.Instance.userName);
                            EventCenter.Instance.SendEvent(TableEvent.updataMyPlayerHeadTitle);
                            // AI markers are cleared on all four heads, and the countdown texts
                            // are stopped on the three other heads.
                            myPlayerHead.ChangeAiHeadShow(false);
                            leftPlayerHead.ChangeAiHeadShow(false);
                            rightPlayerHead.ChangeAiHeadShow(false);
                            oppositePlayerHead.ChangeAiHeadShow(false);
                            leftPlayerHead.chongZhiZhongText.Stop();
                            leftPlayerHead.zhifuZhongText.Stop();
                            rightPlayerHead.chongZhiZhongText.Stop();
                            rightPlayerHead.zhifuZhongText.Stop();
                            oppositePlayerHead.chongZhiZhongText.Stop();
                            oppositePlayerHead.zhifuZhongText.Stop();
                            // Each relative head takes its chip total from the seat list matching
                            // its server seat id. The own head's chips are not reset in this case.
                            switch (MonoSingleton<GDYManager>.Instance.leftSeatId)
                            {
                                case 1:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(registerPackage12.seat1[1]), false);
                                    break;
                                case 2:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(registerPackage12.seat2[1]), false);
                                    break;
                                case 3:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(registerPackage12.seat3[1]), false);
                                    break;
                                case 4:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(registerPackage12.seat4[1]), false);
                                    break;
                            }

                            switch (MonoSingleton<GDYManager>.Instance.rightSeatId)
                            {
                                case 1:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(registerPackage12.seat1[1]), false);
                                    break;
                                case 2:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(registerPackage12.seat2[1]), false);
                                    break;
                                case 3:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(registerPackage12.seat3[1]), false);
                                    break;
                                case 4:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(registerPackage12.seat4[1]), false);
                                    break;
                            }

                            switch (MonoSingleton<GDYManager>.Instance.oppositeSeatId)
                            {
                                case 1:
                                    oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(registerPackage12.seat1[1]), false);
                                    break;
                                case 2:
                                    oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(registerPackage12.seat2[1]), false);
                                    break;
                                case 3:
                                    oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(registerPackage12.seat3[1]), false);
                                    break;
                                case 4:
                                    oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(registerPackage12.seat4[1]), false);
                                    break;
                            }

                            // gameWinData was just set to this package, so the first and third
                            // arguments carry the same publicmulti value.
                            long publicMultiEnd = registerPackage12.publicmulti;
                            bottomCom.multiCom.RefreshMultiWin(MonoSingleton<GDYManager>.Instance.gameWinData.publicmulti, MonoSingleton<GDYManager>.Instance.gameWinData.basemulti, publicMultiEnd);
                            // StartCoroutine runs GameWinHandler synchronously up to its first
                            // yield, so code in it before that yield still sees the jiabei values
                            // from before the resets below.
                            StartCoroutine(GameWinHandler());
                            MonoSingleton<GDYManager>.Instance.jiabeiMulti = 1;
                            MonoSingleton<GDYManager>.Instance.mySeatJiabei = 1;
                            MonoSingleton<GDYManager>.Instance.leftSeatJiabei = 1;
                            MonoSingleton<GDYManager>.Instance.rightSeatJiabei = 1;
                            MonoSingleton<GDYManager>.Instance.oppositeSeatJiabei = 1;
                            break;
                        case "rb":
                            canNext = false;
                            TableCallRobot registerPackage13 = ((TableCallRbPackage)netpackage.registerObj).result;
                            int seatId2 = registerPackage13.seatId;
                            bool tuoGuan = registerPackage13.tuoGuan;

                            // The viewer's own seat switches robot mode through SetRobot, while
                            // other seats only change their head's AI display.
                            if (MonoSingleton<GDYManager>.Instance.mySeatId == seatId2)
                            {
                                SetRobot(tuoGuan);
                            }
                            else if (MonoSingleton<GDYManager>.Instance.leftSeatId == seatId2)
                            {
                                leftPlayerHead.ChangeAiHeadShow(tuoGuan);
                            }
                            else if (MonoSingleton<GDYManager>.Instance.rightSeatId == seatId2)
                            {
                                rightPlayerHead.ChangeAiHeadShow(tuoGuan);
                            }
                            else if (MonoSingleton<GDYManager>.Instance.oppositeSeatId == seatId2)
                            {
                                oppositePlayerHead.ChangeAiHeadShow(tuoGuan);
                            }
                            canNext = true;
                            break;
                        case "emoji":
                            canNext = false;
                            TableCallEmoji registerPackage1 = ((TableCallEmojiPackage)netpackage.registerObj).result;
                            int seatId = registerPackage1.seatId;
                            string name = registerPackage1.emojiName;

                            // The emoji coroutine is started on the sender's head, and the queue
                            // is re-enabled at once, so the emoji plays alongside later messages.
                            if (MonoSingleton<GDYManager>.Instance.mySeatId == seatId)
                            {
                                StartCoroutine(myPlayerHead.PlayEmoji(name));
                            }
                            else if (MonoSingleton<GDYManager>.Instance.leftSeatId == seatId)
                            {
                                StartCoroutine(leftPlayerHead.PlayEmoji(name));
                            }
                            else if (MonoSingleton<GDYManager>.Instance.rightSeatId == seatId)
                            {
                                StartCoroutine(rightPlayerHead.PlayEmoji(name));
                            }
                            else if (MonoSingleton<GDYManager>.Instance.oppositeSeatId == seatId)
                            {
                                StartCoroutine(oppositePlayerHead.PlayEmoji(name));
                            }
                            canNext = true;
                            break;

                        default:
                            canNext = true;
                            break;
                    }
                }
            }
        }

    }
}
