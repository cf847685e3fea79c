/*
 * Works through a queue of table messages for a four-seat card table in guided play, taking one
 * message per call and turning it into shared state and UI updates. Each call checks
 * GDYManager_XL.actionList, stops if canNext is false, and otherwise dequeues one message and
 * branches on its Name and then its ActionName. The "table_info" message fills the seat ids that
 * every later branch uses to route a server seat number to the my, left, right or opposite
 * widgets, so it has to be handled before the others. canNext acts as a lock on the queue: most
 * branches clear it, then set it again at once, after a GameCommon.DelayExecute timer, or not at
 * all, in which case the queue stays paused until canNext is set again. Results are written to the
 * GDYManager_XL, CardPlayerMgr and TableManager singletons, and later branches and other code read
 * them from there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using DDZ.Table;
using FMODUnity;
using Spine.Unity;
using TMPro;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

namespace DDZ.UI
{
    public partial class GuideUITableGDY_XL : UITableBaseView
    {
        /// <summary>
        /// Handles at most one queued message per call and is meant to be called again and again,
        /// so a paused queue resumes on a later call after canNext goes back to true. It returns
        /// nothing and reports its work only through singleton fields, component calls, coroutines,
        /// events and timers.
        /// </summary>
        public void HandleMessage()
        {
            // An empty queue makes the call a no-op, and canNext is left as it is.
            if (MonoSingleton<GDYManager_XL>.Instance.actionList.Count > 0)
            {
                // While a previous message is still animating or waiting, the next message is left
                // in the queue rather than dequeued, so messages are never skipped or reordered.
                // They only wait.
                if (!this.canNext)
                {
                    return;
                }
                // Dequeue removes the message before any branch runs. A message whose Name matches
                // neither branch below is therefore dropped, and canNext stays true.
                TMsgBody tmsgBody = MonoSingleton<GDYManager_XL>.Instance.actionList.Dequeue();
                QDebug.Log("==netpackage.ActionName==" + tmsgBody.ActionName);
                // string.Equals is called on Name, so a null Name throws NullReferenceException
                // here rather than falling through to the table_call check.
                if (tmsgBody.Name.Equals("table_info"))
                {
                    this.guideUIComment.gameObject.SetActiveEx(true);
                    // The lock is not released in this branch. It stays false until canNext is set
                    // again, which holds back later messages until the table data below is in
                    // place.
                    this.canNext = false;
                    MonoSingleton<GDYManager_XL>.Instance.inQuene = false;
                    this.shouldShowTargetTask = true;
                    // Win and auto-play flags from an earlier table are cleared, because the
                    // singleton keeps them across tables.
                    MonoSingleton<GDYManager_XL>.Instance.isPlayrGameWin = false;
                    MonoSingleton<GDYManager_XL>.Instance.isTuoGuan = false;
                    TableInfo result = ((TableInfoPackage)tmsgBody.registerObj).result;
                    MonoSingleton<GDYManager_XL>.Instance.tableInfo = result;
                    // Only a grab value of exactly 1 turns on callModeGrab. Any other value,
                    // including 0 or 2, leaves it false.
                    MonoSingleton<GDYManager_XL>.Instance.callModeGrab = (result.config.grab == 1);
                    MonoSingleton<GDYManager_XL>.Instance.multi = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.tableMultiTotal;
                    // Takes the first jiabeiInfo entry whose userId is the viewed player. If no
                    // entry matches, myJiabeiInfo keeps whatever value it held before.
                    for (int i = 0; i < result.jiabeiInfo.Count; i++)
                    {
                        if (result.jiabeiInfo[i].userId == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                        {
                            MonoSingleton<GDYManager_XL>.Instance.myJiabeiInfo = result.jiabeiInfo[i];
                            break;
                        }
                    }

                    // The dictionary is built again for each table_info, so the Add calls cannot
                    // hit duplicate keys left from an earlier table. It maps server seat numbers 1
                    // to 4 to their TableSeat records.
                    MonoSingleton<GDYManager_XL>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
                    MonoSingleton<GDYManager_XL>.Instance.tableseatDict.Add(1, MonoSingleton<GDYManager_XL>.Instance.tableInfo.seat1);
                    MonoSingleton<GDYManager_XL>.Instance.tableseatDict.Add(2, MonoSingleton<GDYManager_XL>.Instance.tableInfo.seat2);
                    MonoSingleton<GDYManager_XL>.Instance.tableseatDict.Add(3, MonoSingleton<GDYManager_XL>.Instance.tableInfo.seat3);
                    MonoSingleton<GDYManager_XL>.Instance.tableseatDict.Add(4, MonoSingleton<GDYManager_XL>.Instance.tableInfo.seat4);
                    // The other three seats are derived from the viewed player's seat by rotating
                    // through 1 to 4. For example, when the player sits in seat 2, right is 3,
                    // opposite is 4 and left is 1. If no seat uid matches, the four ids keep their
                    // earlier values, and an id outside 1 to 4 makes the dictionary lookups below
                    // throw KeyNotFoundException.
                    if (result.seat1.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        MonoSingleton<GDYManager_XL>.Instance.mySeatId = 1;
                        MonoSingleton<GDYManager_XL>.Instance.rightSeatId = 2;
                        MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId = 3;
                        MonoSingleton<GDYManager_XL>.Instance.leftSeatId = 4;
                    }
                    else if (result.seat2.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        MonoSingleton<GDYManager_XL>.Instance.mySeatId = 2;
                        MonoSingleton<GDYManager_XL>.Instance.rightSeatId = 3;
                        MonoSingleton<GDYManager_XL>.Instance.leftSeatId = 1;
                        MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId = 4;
                    }
                    else if (result.seat3.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        MonoSingleton<GDYManager_XL>.Instance.mySeatId = 3;
                        MonoSingleton<GDYManager_XL>.Instance.rightSeatId = 4;
                        MonoSingleton<GDYManager_XL>.Instance.leftSeatId = 2;
                        MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId = 1;
                    }
                    else if (result.seat4.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        MonoSingleton<GDYManager_XL>.Instance.mySeatId = 4;
                        MonoSingleton<GDYManager_XL>.Instance.rightSeatId = 1;
                        MonoSingleton<GDYManager_XL>.Instance.leftSeatId = 3;
                        MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId = 2;
                    }
                    // Binds TableSeat data to the fixed codes 1001 to 1004. In this code 1001 goes
                    // with my seat, 1002 with left, 1003 with right and 1004 with opposite, which
                    // is the same pairing the clocks and the trick_settle effect dictionaries use.
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001, MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.mySeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002, MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.leftSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003, MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.rightSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1004, MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId]);
                    // The clock decorations use the same code-to-position pairing as the seat data
                    // above, so each clock matches the seat data bound just before.
                    this.myoperaCom.tableClock.SetDecoration(1001);
                    this.leftoperaCom.tableClock.SetDecoration(1002);
                    this.rightoperaCom.tableClock.SetDecoration(1003);
                    this.oppositeoperaCom.tableClock.SetDecoration(1004);
                    // Genders are read through the seat ids that were just resolved, so they
                    // follow screen position rather than server seat order.
                    MonoSingleton<GDYManager_XL>.Instance.myGender = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.mySeatId].sex;
                    MonoSingleton<GDYManager_XL>.Instance.leftGender = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.leftSeatId].sex;
                    MonoSingleton<GDYManager_XL>.Instance.rightGender = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.rightSeatId].sex;
                    MonoSingleton<GDYManager_XL>.Instance.oppositeGender = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId].sex;
                    // The three card-recorder counters on CardPlayerMgr are set to zero for the
                    // new table.
                    Singleton<CardPlayerMgr>.Instance.MyDayCardRecorderCount = 0;
                    Singleton<CardPlayerMgr>.Instance.MyTimeCardRecorderCount = 0;
                    Singleton<CardPlayerMgr>.Instance.MyInfiniteCardRecorderCount = 0;
                    // Room description and my seat info are refreshed only after the seat ids and
                    // seat data above are set.
                    this.tipCom.ShowRoomDesc();
                    this.myPlayerHead.SetMySeatInfo();
                    
                    // TableinfoHandler gets the parsed result. The method returns without setting
                    // canNext back, so the queue stays paused until it is set again.
                    base.StartCoroutine(this.TableinfoHandler(result));
                    return;
                }
                // Every table_call message is parsed by its ActionName, and each case casts
                // registerObj to the matching package type. A mismatched registerObj throws
                // InvalidCastException.
                if (tmsgBody.Name == "table_call")
                {
                    string actionName = tmsgBody.ActionName;
                    // A null ActionName skips the switch and reaches the final assignment, which
                    // sets canNext to true.
                    if (actionName != null)
                    {
                        switch (actionName)
                        {
                            case "game_ready":
                            {
                                // Closes the match view and marks the player as in a game before
                                // the components are put into their start state.
                                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);
                                MonoSingleton<GDYManager_XL>.Instance.innerTable = 1;
                                MonoSingleton<GDYManager_XL>.Instance.inGame = true;
                                
                                // The top, bottom and tip components get state 12 and the four
                                // operation components get state 20. The numbers are passed
                                // through as they are.
                                this.topCom.UpdateState(12);
                                this.bottomCom.UpdateState(12);
                                this.tipCom.UpdateState(12);
                                this.topCom.SetCardMake(true);
                                this.myoperaCom.UpdateState(20);
                                this.leftoperaCom.UpdateState(20);
                                this.rightoperaCom.UpdateState(20);
                                this.oppositeoperaCom.UpdateState(20);
                                this._chipBagCom.InitView();
                                // Clears the three per-opponent out-card histories, so the card
                                // recorder starts the new game with no plays.
                                Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Clear();
                                Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Clear();
                                Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Clear();
                                // canNext is cleared and not restored in this case, so the queue
                                // pauses while the game-ready sequence runs.
                                this.canNext = false;
                                TableCallGameReady result2 = ((TableCallGameReadyPackage)tmsgBody.registerObj).result;
                                MonoSingleton<GDYManager_XL>.Instance.gameReady = result2;
                                // tchip is indexed by server seat number minus one. For example,
                                // with mySeatId 3, my chips come from tchip[2]. The true flag is
                                // passed only for my own head.
                                this.myPlayerHead.ResetPlayerTCoin(result2.tchip[MonoSingleton<GDYManager_XL>.Instance.mySeatId - 1], true);
                                this.leftPlayerHead.ResetPlayerTCoin(result2.tchip[MonoSingleton<GDYManager_XL>.Instance.leftSeatId - 1], false);
                                this.rightPlayerHead.ResetPlayerTCoin(result2.tchip[MonoSingleton<GDYManager_XL>.Instance.rightSeatId - 1], false);
                                this.oppositePlayerHead.ResetPlayerTCoin(result2.tchip[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId - 1], false);
                                this.topCom.HideBaseCardShow();
                                // The card count display is set to 98 before the game-ready
                                // coroutine starts.
                                this.ShowCardNum(98);
                                this.TuoguanStateSet(false);
                                // Automatic play is switched off before GameReadyHandler runs.
                                base.StartCoroutine(this.GameReadyHandler(result2));
                                // These two flags are cleared at the start of each game.
                                MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
                                Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
                                return;
                            }

                            case "bankrupt":
                            {
                                this.canNext = false;
                                // Keeps the bankrupt info on the singleton so other code can read
                                // it after this message.
                                XLBankruptInfo result4 = ((TableCallBankruptPackage)tmsgBody.registerObj).result;
                                MonoSingleton<GDYManager_XL>.Instance.bankruptInfo = result4;
                                // The timeout is reduced by one before it is shown, so a server
                                // value of 30 gives 29 on the seat labels.
                                result4.bankruptTimeOut--;
                                // Each seat id in bankruptSeatIds gets the same shortened timeout.
                                // An empty list changes no seat but still releases the lock.
                                foreach (int bankruptSeatId in result4.bankruptSeatIds)
                                {
                                    this.SetPlayerChongzhizhong(bankruptSeatId, result4.bankruptTimeOut);
                                }
                                // The bankrupt case finishes at once, so the next message can be
                                // handled on the next call.
                                this.canNext = true;
                                return;
                            }

                            case "bankrupt_process":
                            {
                                this.canNext = false;
                                XLBankruptProcessPlayerInfo player = ((TableCallBankruptProcessPackage)tmsgBody.registerObj).result.player;
                                // Only two states act here. State 0 restores the seat's chips and
                                // bell count, and state 3 marks the seat as conceded and bankrupt
                                // and also sets the partner-voice flag. Any other state changes
                                // nothing and only releases the lock.
                                int bankruptState = player.bankruptState;
                                if (bankruptState != 0)
                                {
                                    if (bankruptState == 3)
                                    {
                                        this.SetPlayerRenshu(player.seatId);
                                        // SetPlayerBankrupt takes a list, so the single seat is
                                        // wrapped in a one-item list.
                                        this.SetPlayerBankrupt(new List<int>
                                        {
                                        player.seatId
                                        });
                                        MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                                    }
                                }
                                else
                                {
                                    this.SetPlayerNormal(player.seatId, player.userChips, player.goldenBellCount);
                                }
                                this.canNext = true;
                                return;
                            }

                            case "bankrupt_reset_time":
                            {
                                this.canNext = false;
                                XLBankruptResetTimeInfo result6 = ((TableCallBankruptResetTimePackage)tmsgBody.registerObj).result;
                                // Passes the server's chargingTimeOut to SetPlayerZhifuzhong as
                                // given, with no adjustment like the one in the bankrupt case.
                                this.SetPlayerZhifuzhong(result6.seatId, result6.chargingTimeOut);
                                this.canNext = true;
                                return;
                            }

                            case "next":
                            {
                                this.canNext = false;
                                // Stops the countdown labels on the three opponent heads, because
                                // a new turn ends any charging or payment wait they were showing.
                                this.leftPlayerHead.chongZhiZhongText.Stop();
                                this.leftPlayerHead.zhifuZhongText.Stop();
                                this.rightPlayerHead.chongZhiZhongText.Stop();
                                this.rightPlayerHead.zhifuZhongText.Stop();
                                this.oppositePlayerHead.chongZhiZhongText.Stop();
                                this.oppositePlayerHead.zhifuZhongText.Stop();
                                TableCallNext result9 = ((TableCallNextPackage)tmsgBody.registerObj).result;
                                // ccrc is recorded only when the turn belongs to my seat. Turns
                                // for other seats leave the last stored value in place.
                                if (result9.seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                {
                                    MonoSingleton<GDYManager_XL>.Instance.ccrc = result9.stat.ccrc;
                                }
                                // These turn values are stored on the singleton before NextHandler
                                // starts, so the coroutine and other code read the current turn's
                                // data.
                                MonoSingleton<GDYManager_XL>.Instance.called = result9.stat.call;
                                MonoSingleton<GDYManager_XL>.Instance.canCatchCardsServer = result9.canCatchCards;
                                MonoSingleton<GDYManager_XL>.Instance.autoPass = result9.autoPass;
                                MonoSingleton<GDYManager_XL>.Instance.isNewRound = result9.stat.isNewTrick;
                                MonoSingleton<GDYManager_XL>.Instance.topcards = result9.stat.topcard;
                                MonoSingleton<GDYManager_XL>.Instance.topCardPoint = result9.stat.topCardPoint;
                                // GDY_XL_TABLE_NEW_ROUND is sent only when the stat marks a new
                                // trick, and before the turn coroutine starts.
                                if (result9.stat.isNewTrick)
                                {
                                    EventCenter.Instance.SendEvent(UIEventType.GDY_XL_TABLE_NEW_ROUND);
                                }
                                // canNext stays false after this return until it is set again, so
                                // the turn display finishes before the next message.
                                base.StartCoroutine(this.NextHandler(result9));
                                return;
                            }

                            case "jiefeng":
                            {
                                this.canNext = false;
                                int jiefengSeatId = ((TableCallJieFengPackage)tmsgBody.registerObj).result.jiefengSeatId;
                                // Plays the jiefeng animation on whichever widget matches the
                                // seat. A seat id that matches none of the four plays nothing, but
                                // the timer below still releases the lock.
                                if (jiefengSeatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                {
                                    this.myoperaCom.ShowJiefengAni(this._jiefengEffectPrefab);
                                }
                                else if (jiefengSeatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                                {
                                    this.leftoperaCom.ShowJiefengAni(this._jiefengEffectPrefab);
                                }
                                else if (jiefengSeatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                {
                                    this.rightoperaCom.ShowJiefengAni(this._jiefengEffectPrefab);
                                }
                                else if (jiefengSeatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                {
                                    this.oppositeoperaCom.ShowJiefengAni(this._jiefengEffectPrefab);
                                }
                                // The lock is released a fixed 2 seconds later, whether or not the
                                // animation is still running.
                                GameCommon.DelayExecute(2f,new QSequence.SequenceCallback((obj) => { canNext = true; }));
                                return;
                            }

                            case "central_card":
                            {
                                this.canNext = false;
                                this.centralCardMsgResult = ((TableCallCentralCardPackage)tmsgBody.registerObj).result;
                                // Resets the stored bomb settlement for the new deal: an existing
                                // object gets empty bomb info and a zero bomb count, and if there
                                // is none a new one is created. Later bomb code can then read
                                // tableBombSettle without it being null.
                                if (MonoSingleton<GDYManager_XL>.Instance.tableBombSettle != null)
                                {
                                    MonoSingleton<GDYManager_XL>.Instance.tableBombSettle.bombInfo = new BombInfo();
                                    MonoSingleton<GDYManager_XL>.Instance.tableBombSettle.bombNumber = 0;
                                }
                                else
                                {
                                    MonoSingleton<GDYManager_XL>.Instance.tableBombSettle = new TableCallBombSettle();
                                }
                                // Copies the deal data into view fields so that DrawNewCard and
                                // PeekCardFinish can read it later without the message.
                                this.newCard = this.centralCardMsgResult.card;
                                this.cardList = this.centralCardMsgResult.cardList;
                                this.isPeekCard = this.centralCardMsgResult.isPeekCard;
                                this.noPlayTip = this.centralCardMsgResult.noPlayTip;
                                // The peek markers are reset before drawing starts. DrawNewCard
                                // can set them again, and they are checked a few lines below.
                                this.isTablePeekCard = false;
                                this.lastPeek = 0;
                                this.peekSuccess = this.centralCardMsgResult.peekSuccess;
                                this.drawSequence = this.centralCardMsgResult.drawSequence;
                                this.handCards = this.centralCardMsgResult.handCards;
                                int sendNum = this.centralCardMsgResult.sendNum;
                                // Works out how many rounds of dealing are needed to hand out
                                // sendNum cards across the draw order. For example, 10 cards over
                                // a 4-seat drawSequence gives ceil(2.5) = 3 rounds.
                                this.trunCount = (int)Math.Ceiling(sendNum / (double)this.drawSequence.Count);
                                this.remainCard = sendNum;
                                // All four out-card areas are cleared before new cards are drawn.
                                this.rightoperaCom.ClearOutCards();
                                this.leftoperaCom.ClearOutCards();
                                this.oppositeoperaCom.ClearOutCards();
                                this.myoperaCom.ClearOutCards();
                                // The counter shows the remaining tiles reported by the server for
                                // this deal.
                                this.ShowCardNum(this.centralCardMsgResult.tileRemainingCount);
                                this.waitSecs = 0.1f;
                                this.trunIndex = 0;
                                // StartCoroutine runs DrawNewCard up to its first yield before
                                // returning. Anything it sets before that yield, such as
                                // isTablePeekCard and lastPeek, is already in place for the delay
                                // calculation below.
                                base.StartCoroutine(this.DrawNewCard(this.waitSecs, 0f));
                                // When no tiles remain, the background music is switched to a
                                // different track.
                                if (this.centralCardMsgResult.tileRemainingCount <= 0)
                                {
                                    SoundMgr.Instance.PlayBGAudio("bgm_table_left2", false, true);
                                }
                                // The default wait before PeekCardFinish is 1.8 seconds. In a peek
                                // deal it grows with the last peek index: for example, lastPeek 5
                                // with waitSecs 0.1 gives 2.5 + 4 × 0.1 = 2.9 seconds.
                                float delay = 1.8f;
                                if (this.isTablePeekCard)
                                {
                                    delay = 2.5f + (lastPeek - 1f) * this.waitSecs;
                                }
                                // The lock stays false here. PeekCardFinish runs after the delay.
                                GameCommon.DelayExecute(delay, new QSequence.SequenceCallback(this.PeekCardFinish),null);
                                return;
                            }

                            case "bomb_settle":
                            {
                                // playingEffectCount goes up here and back down in the 2.2 second
                                // callback, so while a chip heap effect is playing the counter is
                                // above zero.
                                playingEffectCount++;
                                this.canNext = false;
                                TableCallBombSettle result10 = ((TableCallBombSettlePackage)tmsgBody.registerObj).result;
                                MonoSingleton<GDYManager_XL>.Instance.tableBombSettle = result10;
                                Dictionary<string, List<long>> loseChips = result10.loseChips;
                                int bombNumber = result10.bombNumber;
                                long chipHeapChipTotal = result10.chipHeapChipTotal;
                                int winSeatId = result10.winSeatId;
                                // The chip bag animation is aimed at the winning seat's position.
                                Vector3 chipBagPosition = this.GetChipBagPosition(winSeatId);
                                List<long> loseChipList = new List<long>();
                                List<int> seatIdList = new List<int>();
                                int i = 0;
                                // Flattens loseChips into two lists in the same order: the first
                                // value of each entry and its key parsed as a seat id. For
                                // example, {"2":[300],"4":[150]} gives losses [300,150] and seats
                                // [2,4]. A key that is not an integer throws FormatException, and
                                // an empty value list throws ArgumentOutOfRangeException.
                                while (i < loseChips.Count)
                                {
                                    KeyValuePair<string, List<long>> keyValuePair = loseChips.ElementAt(i);
                                    long item = keyValuePair.Value[0];
                                    loseChipList.Add(item);
                                    int item2 = int.Parse(keyValuePair.Key);
                                    seatIdList.Add(item2);
                                    i++;
                                }
                                // The handle is kept in chipHeap, so the heap coroutine can be
                                // referred to or stopped after this method returns.
                                this.chipHeap = base.StartCoroutine(this._chipBagCom.StartChipHeap(bombNumber, chipHeapChipTotal, winSeatId,loseChipList, chipBagPosition, seatIdList, loseChips, 1.3f, 0.4f, false));

                                // The bomb settle event is sent only when the message carries bomb
                                // info.
                                if (result10.bombInfo != null)
                                {
                                    EventCenter.Instance.SendEvent(UIEventType.GDY_XL_TABLE_BOMB_SETTLE);
                                }

                                // The lock release and the effect-count decrement happen together
                                // 2.2 seconds later, no matter how long the heap coroutine takes.
                                GameCommon.DelayExecute(2.2f, new QSequence.SequenceCallback((obj) =>
                                {
                                    this.canNext = true;
                                    playingEffectCount--;
                                }));

                                return;
                            }

                            case "trick_settle":
                            {
                                this.canNext = false;
                                TableCallTrickSettle result11 = ((TableCallTrickSettlePackage)tmsgBody.registerObj).result;
                                MonoSingleton<GDYManager_XL>.Instance.tableTrickSettle = result11;
                                // winLoseChips maps a server seat id, as a string, to a list whose
                                // first element is that seat's win or loss for the trick.
                                Dictionary<string, List<long>> winLoseChips = result11.winLoseChips;
                                base.StartCoroutine(this.TrickSettleScoreFly(winLoseChips));
                                // The trick settle event is sent only when the settlement names a
                                // pattern.
                                if (result11.patternName != null && !string.IsNullOrEmpty(result11.patternName))
                                {
                                    EventCenter.Instance.SendEvent(UIEventType.GDY_XL_TABLE_TRICK_SETTLE);
                                }
                                // Builds two maps keyed by the 1001 to 1004 codes, using the same
                                // seat pairing as table_info: one holds whether the seat gained
                                // and one holds the amount. For example, with left seat 3 and
                                // entry "3":[-200], key 1002 maps to false and -200. A value of 0
                                // counts as not gained.
                                Dictionary<int, bool> dictionary = new Dictionary<int, bool>();
                                Dictionary<int, long> dictionary2 = new Dictionary<int, long>();
                                int j = 0;
                                while (j < winLoseChips.Count)
                                {
                                    KeyValuePair<string, List<long>> keyValuePair2 = winLoseChips.ElementAt(j);
                                    int chipSeatId = int.Parse(keyValuePair2.Key);
                                    long winLoseChip = keyValuePair2.Value[0];
                                    if (chipSeatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                    {
                                        dictionary[1001] = (winLoseChip > 0L);
                                        dictionary2[1001] = winLoseChip;
                                    }
                                    else if (chipSeatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                                    {
                                        dictionary[1002] = (winLoseChip > 0L);
                                        dictionary2[1002] = winLoseChip;
                                    }
                                    else if (chipSeatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                    {
                                        dictionary[1003] = (winLoseChip > 0L);
                                        dictionary2[1003] = winLoseChip;
                                    }
                                    else if (chipSeatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                    {
                                        dictionary[1004] = (winLoseChip > 0L);
                                        dictionary2[1004] = winLoseChip;
                                    }
                                    j++;
                                }

                                // The gold-fly effect gets the two maps built above. Seats with no
                                // entry in winLoseChips do not appear in them.
                                GDYTableFxCtrl_XL.Instance.PlayFxGoldFly(dictionary, dictionary2);
                                // When upStairsMulti is above 1, the steps run in a chain: the
                                // effect at 1.5 seconds, the multiple animation at 2.0 seconds,
                                // and the lock release at about 3.167 seconds. Otherwise the lock
                                // is released at 1.5 seconds.
                                GameCommon.DelayExecute(1.5f, new QSequence.SequenceCallback((obj) =>
                                {
                                    // The check reads upStairsMulti when the timer fires, not when
                                    // the message arrived. A card message handled in between
                                    // cannot change it, though, because the lock is held.
                                    if (MonoSingleton<GDYManager_XL>.Instance.upStairsMulti > 1)
                                    {
                                        GDYTableFxCtrl_XL.Instance.PlayFx_PlayShangLou(base.transform.Find("BottomParent/FxPai"), 0f);
                                        GameCommon.DelayExecute(0.5f, new QSequence.SequenceCallback((obj1) =>
                                        {
                                            // The bottom multiple shows upStairsMulti as text next
                                            // to the current total multiple, and the eye state
                                            // follows that same total.
                                            this.bottomCom.SetBrightMultipleAni(MonoSingleton<GDYManager_XL>.Instance.upStairsMulti.ToString(), MonoSingleton<GDYManager_XL>.Instance.multi);
                                            SetEyeState(MonoSingleton<GDYManager_XL>.Instance.multi, false);
                                            GameCommon.DelayExecute(1.167f, new QSequence.SequenceCallback((obj2) =>
                                            {
                                                this.canNext = true;
                                            }));
                                        }));
                                    }
                                    else
                                    {
                                        this.canNext = true;
                                    }
                                }));
                                return;
                            }

                            case "bomb_final_settle":
                            {
                                this.canNext = false;
                                TableCallBombFinalSettle result12 = ((TableCallBombFinalSettlePackage)tmsgBody.registerObj).result;
                                // Resets the stored bomb settlement the same way central_card
                                // does, so no bomb data carries past the final bomb settlement.
                                if (MonoSingleton<GDYManager_XL>.Instance.tableBombSettle != null)
                                {
                                    MonoSingleton<GDYManager_XL>.Instance.tableBombSettle.bombInfo = new BombInfo();
                                    MonoSingleton<GDYManager_XL>.Instance.tableBombSettle.bombNumber = 0;
                                }
                                else
                                {
                                    MonoSingleton<GDYManager_XL>.Instance.tableBombSettle = new TableCallBombSettle();
                                }
                                int winSeatId2 = result12.winSeatId;
                                long winChip = result12.winChip;
                                long finalChip = result12.finalChip;
                                int bombCount = result12.bombCount;
                                // Only the winning seat's widgets are updated: EndBomb flies the
                                // chips to that head, and the head's coin total is set to
                                // finalChip. A seat id that matches none of the four updates
                                // nothing.
                                if (winSeatId2 == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                {
                                    base.StartCoroutine(this._chipBagCom.EndBomb(bombCount, this.myPlayerHead.GoldFlyFxParent, winSeatId2, winChip));
                                    this.myPlayerHead.ResetPlayerTCoin(finalChip, true);
                                }
                                else if (winSeatId2 == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                                {
                                    base.StartCoroutine(this._chipBagCom.EndBomb(bombCount, this.leftPlayerHead.GoldFlyFxParent, winSeatId2, winChip));
                                    this.leftPlayerHead.ResetPlayerTCoin(finalChip, false);
                                }
                                else if (winSeatId2 == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                {
                                    base.StartCoroutine(this._chipBagCom.EndBomb(bombCount, this.rightPlayerHead.GoldFlyFxParent, winSeatId2, winChip));
                                    this.rightPlayerHead.ResetPlayerTCoin(finalChip, false);
                                }
                                else if (winSeatId2 == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                {
                                    base.StartCoroutine(this._chipBagCom.EndBomb(bombCount, this.oppositePlayerHead.GoldFlyFxParent, winSeatId2, winChip));
                                    this.oppositePlayerHead.ResetPlayerTCoin(finalChip, false);
                                }
                                // Unlike trick_settle, the 0.5 and 1.167 second timers both start
                                // at the 1.5 second mark. The multiple animation therefore runs at
                                // 2.0 seconds and the lock is released at about 2.667 seconds, and
                                // SetEyeState runs before the multiple animation.
                                GameCommon.DelayExecute(1.5f, new QSequence.SequenceCallback((obj) =>
                                {
                                    if (MonoSingleton<GDYManager_XL>.Instance.upStairsMulti > 1)
                                    {
                                        GDYTableFxCtrl_XL.Instance.PlayFx_PlayShangLou(base.transform.Find("BottomParent/FxPai"), 0f);
                                        SetEyeState(MonoSingleton<GDYManager_XL>.Instance.multi, false);
                                        GameCommon.DelayExecute(0.5f, new QSequence.SequenceCallback((obj1) =>
                                        {
                                            this.bottomCom.SetBrightMultipleAni(MonoSingleton<GDYManager_XL>.Instance.upStairsMulti.ToString(), MonoSingleton<GDYManager_XL>.Instance.multi);
                                        }));
                                        GameCommon.DelayExecute(1.167f, new QSequence.SequenceCallback((obj2) =>
                                        {
                                            this.canNext = true;
                                        }));
                                    }
                                    else
                                    {
                                        this.canNext = true;
                                    }
                                }));
                                return;
                            }

                            case "card":
                            {
                                this.canNext = false;
                                // isMyOutTurn is cleared first, since any card play ends the local
                                // turn state.
                                MonoSingleton<GDYManager_XL>.Instance.isMyOutTurn = false;
                                TableCallCard result13 = ((TableCallCardPackage)tmsgBody.registerObj).result;
                                int playCardTypeId = result13.playCardTypeId;
                                int playBombTypeId = result13.playBombTypeId;
                                int bombNumber2 = result13.bombNumber;
                                // Card types 13 and 14 are handled as bombs. Every other type
                                // takes the non-bomb path.
                                bool isBomb = playCardTypeId == 14 || playCardTypeId == 13;
                                // These round and multiple values are written to the singleton
                                // before the widgets show the play, so anything those widgets read
                                // from there matches this play.
                                MonoSingleton<GDYManager_XL>.Instance.isNewRound = result13.stat.isNewTrick;
                                MonoSingleton<GDYManager_XL>.Instance.multi = result13.tableMultiTotal;
                                MonoSingleton<GDYManager_XL>.Instance.upStairsMulti = result13.upStairsMulti;
                                // The bomb highlight target is cleared on every play and set again
                                // only for bombs.
                                this.lastCardTrans = null;
                                this.dengyanSeatIndex = 0;
                                // For a bomb, the top seat's widget becomes lastCardTrans, and
                                // dengyanSeatIndex is set to 1, 4, 2 or 3 for my, left, right or
                                // opposite.
                                if (isBomb)
                                {
                                    if (result13.stat.topseat == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                    {
                                        this.lastCardTrans = this.myoperaCom.transform;
                                        this.dengyanSeatIndex = 1;
                                    }
                                    else if (result13.stat.topseat == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                                    {
                                        this.lastCardTrans = this.leftoperaCom.transform;
                                        this.dengyanSeatIndex = 4;
                                    }
                                    else if (result13.stat.topseat == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                    {
                                        this.lastCardTrans = this.rightoperaCom.transform;
                                        this.dengyanSeatIndex = 2;
                                    }
                                    else if (result13.stat.topseat == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                    {
                                        this.lastCardTrans = this.oppositeoperaCom.transform;
                                        this.dengyanSeatIndex = 3;
                                    }
                                }
                                // The seat index is kept only for a bomb whose bombNumber is at
                                // least 2. A first bomb or a non-bomb play sets it back to 0,
                                // while lastCardTrans stays set for any bomb.
                                if (!isBomb || bombNumber2 < 2)
                                {
                                    this.dengyanSeatIndex = 0;
                                }
                                if (isBomb && result13.seatId != MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                {
                                    this._chipBagCom.BombNum = bombNumber2;
                                    base.StartCoroutine(this.ResetBombStandbyFx());
                                }
                                // Turns bombNumber into a sound tier capped at 4. For example, 1,
                                // 2 and 3 map to themselves, 5 maps to 4, and 0 or a negative
                                // number gives 0.
                                int index = 0;
                                if (bombNumber2 == 1)
                                {
                                    index = 1;
                                }
                                else if (bombNumber2 == 2)
                                {
                                    index = 2;
                                }
                                else if (bombNumber2 == 3)
                                {
                                    index = 3;
                                }
                                else if (bombNumber2 >= 4)
                                {
                                    index = 4;
                                }
                                if (result13.seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                {
                                    this.mycards = result13.handCards;
                                    string bombSound = this.GetBombSound(true, index, playBombTypeId);
                                    this.myoperaCom.ClearOutCards();
                                    DDZTableCardEff.Instance.HideFireEff();
                                    GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(false, 0);
                                    // My out-card handler also gets the card list, the prefab and
                                    // the sort order. Its extra arguments differ from the opponent
                                    // calls below.
                                    this.myoperaCom.OutCardsHandler(result13.cards, this.mycards, this.mycardslist, this._cardPrefab_M, playCardTypeId, playBombTypeId, bombSound, index, bombNumber2, false, 1, result13.sortCards, 0L);
                                    // My hand is redrawn from the server's handCards after the
                                    // played cards are shown.
                                    this.UpdateMyHandCards(result13.handCards);
                                    // After my play, the pattern chooser is hidden, the
                                    // can't-afford state is cleared and the pass-button event is
                                    // sent, which leaves no leftover play controls.
                                    this.selectDiverseOutCard.gameObject.SetActive(false);
                                    this.bottomCom.SetImgCantAffordState(false);
                                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLICK_PASS_BTN);
                                }
                                else if (result13.seatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                                {
                                    // An opponent's bomb sound is chosen with false, while my own
                                    // play uses true.
                                    string bombSound2 = this.GetBombSound(false, index, playBombTypeId);
                                    this.leftoperaCom.ClearOutCards();
                                    this.leftoperaCom.OutCardsHandler(result13.cards, this.mycards, this._cardPrefab_M, playCardTypeId, playBombTypeId, bombSound2, index, bombNumber2, false, result13.sortCards, 0L);
                                    // For opponents only handCards.Count is used, which keeps the
                                    // tip component's card count for that seat in step with the
                                    // server.
                                    this.tipCom.leftSeatCard = result13.handCards.Count;
                                    this.leftoperaCom.UpdateCardsNum(this.tipCom.leftSeatCard);
                                    // This opponent's out-card history is replaced with the
                                    // server's full outCards, each list converted from server
                                    // numbers to CardInfo. An empty outCards leaves the history
                                    // empty.
                                    Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Clear();
                                    for (int n = 0; n < result13.outCards.Count; n++)
                                    {
                                        List<CardInfo> item3 = CardCommon.ConvertServerNumList2CardInfoList(result13.outCards[n]);
                                        Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Add(item3);
                                    }
                                }
                                else if (result13.seatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                {
                                    string bombSound3 = this.GetBombSound(false, index, playBombTypeId);
                                    this.rightoperaCom.ClearOutCards();
                                    this.rightoperaCom.OutCardsHandler(result13.cards, this.mycards, this._cardPrefab_M, playCardTypeId, playBombTypeId, bombSound3, index, bombNumber2, false, result13.sortCards, 0L);
                                    this.tipCom.rightSeatCard = result13.handCards.Count;
                                    this.rightoperaCom.UpdateCardsNum(this.tipCom.rightSeatCard);
                                    Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Clear();
                                    for (int outCardsIndex = 0; outCardsIndex < result13.outCards.Count; outCardsIndex++)
                                    {
                                        List<CardInfo> item4 = CardCommon.ConvertServerNumList2CardInfoList(result13.outCards[outCardsIndex]);
                                        Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Add(item4);
                                    }
                                }
                                else if (result13.seatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                {
                                    string bombSound4 = this.GetBombSound(false, index, playBombTypeId);
                                    this.oppositeoperaCom.ClearOutCards();
                                    this.oppositeoperaCom.OutCardsHandler(result13.cards, this.mycards, this._cardPrefab_M, playCardTypeId, playBombTypeId, bombSound4, index, bombNumber2, false, result13.sortCards, 0L);
                                    this.tipCom.oppositeSeatCard = result13.handCards.Count;
                                    this.oppositeoperaCom.UpdateCardsNum(this.tipCom.oppositeSeatCard);
                                    Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Clear();
                                    for (int outCardsIndex = 0; outCardsIndex < result13.outCards.Count; outCardsIndex++)
                                    {
                                        List<CardInfo> item5 = CardCommon.ConvertServerNumList2CardInfoList(result13.outCards[outCardsIndex]);
                                        Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Add(item5);
                                    }
                                }
                                // The server's card note replaces the recorder list, and the
                                // update event is sent so the recorder redraws from it.
                                Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = result13.myCardNote;
                                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
                                float t = 0f;
                                // The null-conditional makes a null mycards compare as false, so
                                // automatic play is switched off only when the stored hand exists
                                // and is empty.
                                if (this.mycards?.Count<=0)
                                {
                                    this.TuoguanStateSet(false);
                                }

                                // t is 0, so the lock is released through DelayExecute with no
                                // added delay rather than by setting canNext directly.
                                GameCommon.DelayExecute(t, new QSequence.SequenceCallback((obj) =>
                                {
                                    this.canNext = true;
                                }));
                                return;
                            }

                            case "round_flow":
                            {
                                // round_flow never touches canNext. It stays true, and the next
                                // message can be handled on the following call.
                                Table.XLRoundFlowInfo result14 = ((TableCallRoundFlowPackage)tmsgBody.registerObj).result;
                                MonoSingleton<GDYManager_XL>.Instance.scoreString = result14.roundFlow;
                                // currentCoin holds the display string made from totalDeltaChip
                                // rather than the number itself.
                                MonoSingleton<GDYManager_XL>.Instance.currentCoin = GameCommon.ConvertLongNum2DisplayStrStore(result14.totalDeltaChip);
                                EventCenter.Instance.SendEvent(UIEventType.GDY_UPDATE_RECORD);

                                // 小局流水埋点
                                if (MonoSingleton<GDYManager_XL>.Instance.scoreString.Count > 0)
                                {
                                    // Only the most recent flow row is tracked. An empty
                                    // scoreString skips tracking entirely.
                                    int lastFlowIndex = MonoSingleton<GDYManager_XL>.Instance.scoreString.Count - 1;
                                    string[] array = MonoSingleton<GDYManager_XL>.Instance.scoreString[lastFlowIndex];
                                    // Rows that do not have exactly 4 fields are not tracked.
                                    // Fields 0 and 1 are read as the flow entry and its value.
                                    if (array.Length == 4)
                                    {
                                        string flowEntry = array[0];
                                        string flowValue = array[1];
                                        string gameType = "data_is_null";
                                        string eventType = "data_is_null";
                                        // GetFlowReasonAndType fills gameType and eventType from
                                        // the row's first field.
                                        this.GetFlowReasonAndType(flowEntry, out gameType, out eventType);
                                        // Any empty value is replaced with the whole row joined by
                                        // commas. For example, ["a","","b","c"] turns an empty
                                        // flowValue into "a,,b,c".
                                        if (string.IsNullOrEmpty(flowValue))
                                        {
                                            flowValue = string.Join(",", array);
                                        }
                                        if (string.IsNullOrEmpty(gameType))
                                        {
                                            gameType = string.Join(",", array);
                                        }
                                        if (string.IsNullOrEmpty(eventType))
                                        {
                                            eventType = string.Join(",", array);
                                        }
                                        // The track call takes alternating key and value strings,
                                        // so the four pairs are laid out as key, value, key,
                                        // value, with the room id last.
                                        var fields = new string[8];
                                        fields[0] = "card1";
                                        fields[1] = flowValue;
                                        fields[2] = "card2";
                                        fields[3] = gameType;
                                        fields[4] = "card3";
                                        fields[5] = eventType;
                                        fields[6] = "card11";
                                        fields[7] = MonoSingleton<RoomMgr>.Instance.curRoomId.ToString();

                                        // One analytics event is sent per round_flow message, and
                                        // only when the last row has exactly 4 fields.
                                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "GDYMatchCoin", fields);
                                    }
                                }
                                return;
                            }

                            case "player_game_win":
                            {
                                // Target tasks are turned off as soon as any player finishes,
                                // whether or not that player is me.
                                this.shouldShowTargetTask = false;
                                var gameWin_player = ((TableCallGameWinPackage)tmsgBody.registerObj).result;
                                this.gameWin_player = gameWin_player;
                                if (this.gameWin_player.winSeatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                {
                                    MonoSingleton<GDYManager_XL>.Instance.gameWinData = this.gameWin_player;
                                    MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                                }
                                MonoSingleton<GDYManager_XL>.Instance.isPlayrGameWin = true;
                                if (this.gameWin_player.winSeatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                {
                                    Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                                    this.canNext = false;
                                    this._chipBagCom.StopAll();
                                    this.SniperEnd();
                                    GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(false, 0);
                                    GDYJiesuanMgr_XL.Instance.isKeepWin = false;
                                    MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                                    this.HideTargetTask();
                                    MonoSingleton<GDYManager_XL>.Instance.multi = this.gameWin_player.publicmulti;
                                    // Each seatN row is a list of objects. Index 3 is converted to
                                    // the final win or loss kept in finalWinLoseChip, in seat
                                    // order 1 to 4, and index 1 is the coin total set on the heads
                                    // below. Convert.ToInt64 throws if an element cannot be
                                    // converted.
                                    List<List<object>> seatRows = new List<List<object>>();
                                    MonoSingleton<GDYManager_XL>.Instance.finalWinLoseChip = new List<long>();
                                    seatRows.Add(this.gameWin_player.seat1);
                                    seatRows.Add(this.gameWin_player.seat2);
                                    seatRows.Add(this.gameWin_player.seat3);
                                    seatRows.Add(this.gameWin_player.seat4);
                                    for (int rowIndex = 0; rowIndex < seatRows.Count; rowIndex++)
                                    {
                                        MonoSingleton<GDYManager_XL>.Instance.finalWinLoseChip.Add(Convert.ToInt64(seatRows[rowIndex][3]));
                                    }
                                    this.myPlayerHead.JiesuanUpdateTitle(this.gameWin_player.userTitleInfo.title, UserData.Instance.userName);
                                    this.myPlayerHead.ChangeAiHeadShow(false);
                                    this.leftPlayerHead.chongZhiZhongText.Stop();
                                    this.leftPlayerHead.zhifuZhongText.Stop();
                                    this.rightPlayerHead.chongZhiZhongText.Stop();
                                    this.rightPlayerHead.zhifuZhongText.Stop();
                                    this.oppositePlayerHead.chongZhiZhongText.Stop();
                                    this.oppositePlayerHead.zhifuZhongText.Stop();
                                    // Picks the seat row that matches the left seat id. For
                                    // example, left seat 4 reads seat4[1]. An id outside 1 to 4
                                    // leaves the left head unchanged.
                                    switch (MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                                    {
                                        case 1:
                                            this.leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(this.gameWin_player.seat1[1]), false);
                                            break;
                                        case 2:
                                            this.leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(this.gameWin_player.seat2[1]), false);
                                            break;
                                        case 3:
                                            this.leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(this.gameWin_player.seat3[1]), false);
                                            break;
                                        case 4:
                                            this.leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(this.gameWin_player.seat4[1]), false);
                                            break;
                                    }
                                    switch (MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                    {
                                        case 1:
                                            this.rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(this.gameWin_player.seat1[1]), false);
                                            break;
                                        case 2:
                                            this.rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(this.gameWin_player.seat2[1]), false);
                                            break;
                                        case 3:
                                            this.rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(this.gameWin_player.seat3[1]), false);
                                            break;
                                        case 4:
                                            this.rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(this.gameWin_player.seat4[1]), false);
                                            break;
                                    }
                                    switch (MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                    {
                                        case 1:
                                            this.oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(this.gameWin_player.seat1[1]), false);
                                            break;
                                        case 2:
                                            this.oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(this.gameWin_player.seat2[1]), false);
                                            break;
                                        case 3:
                                            this.oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(this.gameWin_player.seat3[1]), false);
                                            break;
                                        case 4:
                                            this.oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(this.gameWin_player.seat4[1]), false);
                                            break;
                                    }
                                    long publicmulti3 = this.gameWin_player.publicmulti;
                                    // publicmulti is cast to int for the first argument. In C#'s
                                    // default unchecked context, a value beyond int range keeps
                                    // only its low 32 bits.
                                    this.bottomCom.multiCom.RefreshMultiWin((int)this.gameWin_player.publicmulti, this.gameWin_player.basemulti, publicmulti3);
                                    // The doubling multiples for the table and all four seats go
                                    // back to 1 once the game is settled.
                                    MonoSingleton<GDYManager_XL>.Instance.jiabeiMulti = 1;
                                    MonoSingleton<GDYManager_XL>.Instance.mySeatJiabei = 1;
                                    MonoSingleton<GDYManager_XL>.Instance.leftSeatJiabei = 1;
                                    MonoSingleton<GDYManager_XL>.Instance.rightSeatJiabei = 1;
                                    MonoSingleton<GDYManager_XL>.Instance.oppositeSeatJiabei = 1;
                                    // The lock stays false until PlayerGameWinDelayFinish runs 6.5
                                    // seconds later.
                                    GameCommon.DelayExecute(6.5f, new QSequence.SequenceCallback(this.PlayerGameWinDelayFinish));
                                }
                                else
                                {
                                    // When someone else finishes, each seat's winLoseChips entry
                                    // supplies the coin total at index 1 and the win or loss at
                                    // index 0. All four seat keys must be present, since a missing
                                    // key leaves the list null and the indexing throws
                                    // NullReferenceException.
                                    List<long> leftWinLoseChips;
                                    this.gameWin_player.winLoseChips.TryGetValue(MonoSingleton<GDYManager_XL>.Instance.leftSeatId.ToString(), out leftWinLoseChips);
                                    this.leftPlayerHead.ResetPlayerTCoin(leftWinLoseChips[1], false);
                                    List<long> rightWinLoseChips;
                                    this.gameWin_player.winLoseChips.TryGetValue(MonoSingleton<GDYManager_XL>.Instance.rightSeatId.ToString(), out rightWinLoseChips);
                                    this.rightPlayerHead.ResetPlayerTCoin(rightWinLoseChips[1], false);
                                    List<long> oppositeWinLoseChips;
                                    this.gameWin_player.winLoseChips.TryGetValue(MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId.ToString(), out oppositeWinLoseChips);
                                    this.oppositePlayerHead.ResetPlayerTCoin(oppositeWinLoseChips[1], false);
                                    List<long> myWinLoseChips;
                                    this.gameWin_player.winLoseChips.TryGetValue(MonoSingleton<GDYManager_XL>.Instance.mySeatId.ToString(), out myWinLoseChips);
                                    long oppositeWinLose = oppositeWinLoseChips[0];
                                    long leftWinLose = leftWinLoseChips[0];
                                    long rightWinLose = rightWinLoseChips[0];
                                    long myWinLose = myWinLoseChips[0];
                                    // All four win-loss coroutines start on the same call, so the
                                    // amounts appear together. canNext is not changed in this
                                    // branch.
                                    base.StartCoroutine(this.myoperaCom.ShowFinalWinLose(myWinLose));
                                    base.StartCoroutine(this.rightoperaCom.ShowFinalWinLose(rightWinLose));
                                    base.StartCoroutine(this.oppositeoperaCom.ShowFinalWinLose(oppositeWinLose));
                                    base.StartCoroutine(this.leftoperaCom.ShowFinalWinLose(leftWinLose));
                                    // Only the winning opponent's AI marker is turned off. The
                                    // other heads keep their current marker.
                                    if (this.gameWin_player.winSeatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                                    {
                                        this.leftPlayerHead.ChangeAiHeadShow(false);
                                    }
                                    else if (this.gameWin_player.winSeatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                    {
                                        this.rightPlayerHead.ChangeAiHeadShow(false);
                                    }
                                    else if (this.gameWin_player.winSeatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                    {
                                        this.oppositePlayerHead.ChangeAiHeadShow(false);
                                    }
                                }
                                // The guide-next event is sent for every winner, after the win or
                                // loss has been applied.
                                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_NEXT);
                                // Each branch reads the winner's winSeq, which stays 0 if the key
                                // is missing, plays the finish animation with the dance flag
                                // false, and returns.
                                if (this.gameWin_player.winSeatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                {
                                    int myWinSeq = 0;
                                    this.gameWin_player.winSeqDict.TryGetValue(MonoSingleton<GDYManager_XL>.Instance.mySeatId.ToString(), out myWinSeq);
                                    this.myoperaCom.ShowTouYouAni(this._touyouEffectPrefab, this._touyouDabaichuiEffectPrefab, this._touYouAniNode, myWinSeq, false);
                                    return;
                                }
                                if (this.gameWin_player.winSeatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                                {
                                    int leftWinSeq = 0;
                                    this.gameWin_player.winSeqDict.TryGetValue(MonoSingleton<GDYManager_XL>.Instance.leftSeatId.ToString(), out leftWinSeq);
                                    this.leftoperaCom.ShowTouYouAni(this._touyouEffectPrefab, this._touyouDabaichuiEffectPrefab, this._touYouAniNode, leftWinSeq, false);
                                    return;
                                }
                                if (this.gameWin_player.winSeatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                {
                                    int rightWinSeq = 0;
                                    this.gameWin_player.winSeqDict.TryGetValue(MonoSingleton<GDYManager_XL>.Instance.rightSeatId.ToString(), out rightWinSeq);
                                    this.rightoperaCom.ShowTouYouAni(this._touyouEffectPrefab, this._touyouDabaichuiEffectPrefab, this._touYouAniNode, rightWinSeq, false);
                                    return;
                                }
                                if (this.gameWin_player.winSeatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                {
                                    int oppositeWinSeq = 0;
                                    this.gameWin_player.winSeqDict.TryGetValue(MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId.ToString(), out oppositeWinSeq);
                                    this.oppositeoperaCom.ShowTouYouAni(this._touyouEffectPrefab, this._touyouDabaichuiEffectPrefab, this._touYouAniNode, oppositeWinSeq, false);
                                    return;
                                }
                                return;
                            }

                            case "game_win":
                            {
                                this.shouldShowTargetTask = false;
                                // A full game win clears the partial-win flag that player_game_win
                                // set.
                                MonoSingleton<GDYManager_XL>.Instance.isPlayrGameWin = false;
                                Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);

                                // The lock is taken, and running chip, sniper and bomb standby
                                // effects are stopped before the settlement data is applied.
                                this.canNext = false;
                                _chipBagCom.StopAll();
                                this.SniperEnd();
                                GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(false, 0);
                                GDYJiesuanMgr_XL.Instance.isKeepWin = false;
                                MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                                var tableCallGameWin = ((TableCallGameWinPackage)tmsgBody.registerObj).result;
                                // Unlike player_game_win, this stores the win data whoever the
                                // winner is.
                                MonoSingleton<GDYManager_XL>.Instance.gameWinData = tableCallGameWin;
                                this.HideTargetTask();
                                // The table multiple becomes the settlement's public multiple.
                                MonoSingleton<GDYManager_XL>.Instance.multi = tableCallGameWin.publicmulti;
                                List<List<object>> seatRows = new List<List<object>>();
                                MonoSingleton<GDYManager_XL>.Instance.finalWinLoseChip = new List<long>();
                                seatRows.Add(tableCallGameWin.seat1);
                                seatRows.Add(tableCallGameWin.seat2);
                                seatRows.Add(tableCallGameWin.seat3);
                                seatRows.Add(tableCallGameWin.seat4);
                                for (int rowIndex = 0; rowIndex < seatRows.Count; rowIndex++)
                                {
                                    MonoSingleton<GDYManager_XL>.Instance.finalWinLoseChip.Add(Convert.ToInt64(seatRows[rowIndex][3]));
                                }
                                this.myPlayerHead.JiesuanUpdateTitle(tableCallGameWin.userTitleInfo.title, UserData.Instance.userName);
                                // A numeric event id 2109 is sent after the title update. It is
                                // passed as it stands.
                                EventCenter.Instance.SendEvent(2109);
                                // AI markers are removed from all four heads, not only the
                                // winner's.
                                this.myPlayerHead.ChangeAiHeadShow(false);
                                this.leftPlayerHead.ChangeAiHeadShow(false);
                                this.rightPlayerHead.ChangeAiHeadShow(false);
                                this.oppositePlayerHead.ChangeAiHeadShow(false);
                                this.leftPlayerHead.chongZhiZhongText.Stop();
                                this.leftPlayerHead.zhifuZhongText.Stop();
                                this.rightPlayerHead.chongZhiZhongText.Stop();
                                this.rightPlayerHead.zhifuZhongText.Stop();
                                this.oppositePlayerHead.chongZhiZhongText.Stop();
                                this.oppositePlayerHead.zhifuZhongText.Stop();
                                switch (MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                                {
                                    case 1:
                                        this.leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(tableCallGameWin.seat1[1]), false);
                                        break;
                                    case 2:
                                        this.leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(tableCallGameWin.seat2[1]), false);
                                        break;
                                    case 3:
                                        this.leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(tableCallGameWin.seat3[1]), false);
                                        break;
                                    case 4:
                                        this.leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(tableCallGameWin.seat4[1]), false);
                                        break;
                                }
                                switch (MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                {
                                    case 1:
                                        this.rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(tableCallGameWin.seat1[1]), false);
                                        break;
                                    case 2:
                                        this.rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(tableCallGameWin.seat2[1]), false);
                                        break;
                                    case 3:
                                        this.rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(tableCallGameWin.seat3[1]), false);
                                        break;
                                    case 4:
                                        this.rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(tableCallGameWin.seat4[1]), false);
                                        break;
                                }
                                switch (MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                {
                                    case 1:
                                        this.oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(tableCallGameWin.seat1[1]), false);
                                        break;
                                    case 2:
                                        this.oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(tableCallGameWin.seat2[1]), false);
                                        break;
                                    case 3:
                                        this.oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(tableCallGameWin.seat3[1]), false);
                                        break;
                                    case 4:
                                        this.oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(tableCallGameWin.seat4[1]), false);
                                        break;
                                }
                                long publicmulti = tableCallGameWin.publicmulti;
                                // Reads the multiples back from the stored gameWinData, which is
                                // the same object stored just above. The first argument is cast to
                                // int with the same truncation as in player_game_win.
                                this.bottomCom.multiCom.RefreshMultiWin((int)MonoSingleton<GDYManager_XL>.Instance.gameWinData.publicmulti, MonoSingleton<GDYManager_XL>.Instance.gameWinData.basemulti, publicmulti);
                                // GameWinHandler runs with true. My chip info is refreshed 3
                                // seconds later, separately from that coroutine.
                                base.StartCoroutine(this.GameWinHandler(tableCallGameWin, true));
                                GameCommon.DelayExecute(3f, new QSequence.SequenceCallback((obj) =>
                                {
                                    this.UpdateMyChipInfo();
                                }));
                                // Each winner branch checks ContainsKey first, so the finish
                                // animation plays only when winSeqDict has the winner's seat. The
                                // dance flag is true only when the table's winDance is exactly 1.
                                if (tableCallGameWin.winSeatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId &&
                                    tableCallGameWin.winSeqDict.ContainsKey(MonoSingleton<GDYManager_XL>.Instance.mySeatId.ToString()))
                                {
                                    int myWinSeq = 0;
                                    tableCallGameWin.winSeqDict.TryGetValue(MonoSingleton<GDYManager_XL>.Instance.mySeatId.ToString(), out myWinSeq);
                                    this.myoperaCom.ShowTouYouAni(this._touyouEffectPrefab, this._touyouDabaichuiEffectPrefab, this._touYouAniNode, myWinSeq, MonoSingleton<GDYManager_XL>.Instance.tableInfo.winDance == 1);
                                }
                                else if (tableCallGameWin.winSeatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId &&
                                         tableCallGameWin.winSeqDict.ContainsKey(MonoSingleton<GDYManager_XL>.Instance.leftSeatId.ToString()))
                                {
                                    int leftWinSeq = 0;
                                    tableCallGameWin.winSeqDict.TryGetValue(MonoSingleton<GDYManager_XL>.Instance.leftSeatId.ToString(), out leftWinSeq);
                                    this.leftoperaCom.ShowTouYouAni(this._touyouEffectPrefab, this._touyouDabaichuiEffectPrefab, this._touYouAniNode, leftWinSeq, MonoSingleton<GDYManager_XL>.Instance.tableInfo.winDance == 1);
                                }
                                else if (tableCallGameWin.winSeatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId &&
                                         tableCallGameWin.winSeqDict.ContainsKey(MonoSingleton<GDYManager_XL>.Instance.rightSeatId.ToString()))
                                {
                                    int rightWinSeq = 0;
                                    tableCallGameWin.winSeqDict.TryGetValue(MonoSingleton<GDYManager_XL>.Instance.rightSeatId.ToString(), out rightWinSeq);
                                    this.rightoperaCom.ShowTouYouAni(this._touyouEffectPrefab, this._touyouDabaichuiEffectPrefab, this._touYouAniNode, rightWinSeq, MonoSingleton<GDYManager_XL>.Instance.tableInfo.winDance == 1);
                                }
                                else if (tableCallGameWin.winSeatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId &&
                                         tableCallGameWin.winSeqDict.ContainsKey(MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId.ToString()))
                                {
                                    int oppositeWinSeq = 0;
                                    tableCallGameWin.winSeqDict.TryGetValue(MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId.ToString(), out oppositeWinSeq);
                                    this.oppositeoperaCom.ShowTouYouAni(this._touyouEffectPrefab, this._touyouDabaichuiEffectPrefab, this._touYouAniNode, oppositeWinSeq, MonoSingleton<GDYManager_XL>.Instance.tableInfo.winDance == 1);
                                }
                                MonoSingleton<GDYManager_XL>.Instance.jiabeiMulti = 1;
                                MonoSingleton<GDYManager_XL>.Instance.mySeatJiabei = 1;
                                MonoSingleton<GDYManager_XL>.Instance.leftSeatJiabei = 1;
                                MonoSingleton<GDYManager_XL>.Instance.rightSeatJiabei = 1;
                                MonoSingleton<GDYManager_XL>.Instance.oppositeSeatJiabei = 1;

                                // If my seat is not among the settled seats, the queue carries on
                                // at once. If it is, the lock stays false, so my settlement holds
                                // back later messages, and the partner-voice flag is set.
                                if (!tableCallGameWin.settleSeatIds.Contains(MonoSingleton<GDYManager_XL>.Instance.mySeatId))
                                {
                                    this.canNext = true;
                                }
                                else
                                {
                                    MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                                }
                                return;
                            }

                            case "rb":
                            {
                                this.canNext = false;
                                TableCallRobot result15 = ((TableCallRbPackage)tmsgBody.registerObj).result;
                                int seatId = result15.seatId;
                                bool tuoGuan = result15.tuoGuan;
                                // For my seat, the auto-play flag is stored on the singleton and
                                // the robot UI is switched. For other seats, only the head's AI
                                // marker changes.
                                if (MonoSingleton<GDYManager_XL>.Instance.mySeatId == seatId)
                                {
                                    MonoSingleton<GDYManager_XL>.Instance.isTuoGuan = tuoGuan;
                                    this.SetRobot(tuoGuan);
                                }
                                else if (MonoSingleton<GDYManager_XL>.Instance.leftSeatId == seatId)
                                {
                                    this.leftPlayerHead.ChangeAiHeadShow(tuoGuan);
                                }
                                else if (MonoSingleton<GDYManager_XL>.Instance.rightSeatId == seatId)
                                {
                                    this.rightPlayerHead.ChangeAiHeadShow(tuoGuan);
                                }
                                else if (MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId == seatId)
                                {
                                    this.oppositePlayerHead.ChangeAiHeadShow(tuoGuan);
                                }
                                this.canNext = true;
                                return;
                            }

                            case "emoji":
                            {
                                this.canNext = false;
                                TableCallEmoji result16 = ((TableCallEmojiPackage)tmsgBody.registerObj).result;
                                int seatId2 = result16.seatId;
                                string emojiName = result16.emojiName;
                                // Plays the emoji on the head that matches the seat. The coroutine
                                // is started and the lock released right away, so later messages
                                // do not wait for the emoji to finish.
                                if (MonoSingleton<GDYManager_XL>.Instance.mySeatId == seatId2)
                                {
                                    base.StartCoroutine(this.myPlayerHead.PlayEmoji(emojiName));
                                }
                                else if (MonoSingleton<GDYManager_XL>.Instance.leftSeatId == seatId2)
                                {
                                    base.StartCoroutine(this.leftPlayerHead.PlayEmoji(emojiName));
                                }
                                else if (MonoSingleton<GDYManager_XL>.Instance.rightSeatId == seatId2)
                                {
                                    base.StartCoroutine(this.rightPlayerHead.PlayEmoji(emojiName));
                                }
                                else if (MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId == seatId2)
                                {
                                    base.StartCoroutine(this.oppositePlayerHead.PlayEmoji(emojiName));
                                }
                                this.canNext = true;
                                return;
                            }
                        }
                    }

                    // Reached only for a null or unrecognised ActionName, since every case
                    // returns. canNext was already true to get here, so the queue simply keeps
                    // moving.
                    this.canNext = true;
                }
            }
        }
    }
}
