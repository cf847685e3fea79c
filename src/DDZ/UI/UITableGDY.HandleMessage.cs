/*
 * Drains the GDYManager action queue one message per call and turns each message into shared state
 * and visuals. Dispatch is on the message Name, and for table_call messages also on ActionName;
 * handlers write GDYManager and CardPlayerMgr fields, then start coroutines or delayed callbacks
 * on the seat heads, operation areas, chip bag and tip components. Every seat-based branch maps
 * server seat ids to screen positions through mySeatId, leftSeatId, rightSeatId and
 * oppositeSeatId, and only table_info assigns those ids. The canNext flag is the gate shared
 * between calls: handlers clear it, then set it again at once, in a DelayExecute callback, or
 * leave it to a started coroutine, while game_win leaves it cleared.
 */
namespace DDZ.UI {
    using DDZ.Table;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// Table view for the four-seat game: consumes queued server messages one at a time and drives
    /// the seat heads, play areas, chip bag and tips from them.
    /// </summary>
    public partial class UITableGDY : UITableBaseView {
        /// <summary>
        /// Processes at most one message per call. The canNext flag serialises messages: each
        /// handler clears it and only sets it again once its animation or delay has finished, so
        /// later messages wait in the queue instead of overlapping visuals.
        /// </summary>
        public void HandleMessage() {
            // The queue lives on the GDYManager singleton and is filled elsewhere. With nothing
            // queued, the call returns before the gate is checked and leaves canNext exactly as it
            // was.
            if (MonoSingleton<GDYManager>.Instance.actionList.Count <= 0)
            {
                return;
            }

            // While a previous message is still animating, the queue is left untouched and the
            // message is picked up on a later call.
            if (!this.canNext)
            {
                return;
            }
            // The message is removed only after both checks pass, so it is dequeued exactly when
            // it is about to be handled. A message whose Name matches neither table_info nor
            // table_call is consumed here and dropped, and canNext stays true, so the next call
            // moves straight on.
            TMsgBody tMsgBody = MonoSingleton<GDYManager>.Instance.actionList.Dequeue();
            // ActionName is logged for every message, including table_info, where it plays no part
            // in dispatch.
            QDebug.Log("==netpackage.ActionName==" + tMsgBody.ActionName);
            // Full table snapshot. canNext stays false here and is left to the TableinfoHandler
            // coroutine, so nothing else is handled until the table is rebuilt.
            if (tMsgBody.Name.Equals("table_info")) {
                // innerTable is also set to 1 on game_ready, so either message marks the client as
                // inside a table.
                MonoSingleton<GDYManager>.Instance.innerTable = 1;
                this.canNext = false;
                MonoSingleton<GDYManager>.Instance.inQuene = false;
                // shouldShowTargetTask is raised on every snapshot and lowered again on game_win,
                // which also calls HideTargetTask.
                shouldShowTargetTask = true;
                // registerObj is cast with as, so a payload of any other type yields null and the
                // .result access throws a NullReferenceException before any seat state below is
                // written.
                TableInfo result = (tMsgBody.registerObj as TableInfoPackage).result;
                // The background event uses the snapshot's tableKindId before the snapshot itself
                // is stored on GDYManager.
                EventCenter.Instance.SendEvent(UIEventType.UI_CHANGE_TABLE_BG_TEMP, result.tableKindId);
                MonoSingleton<GDYManager>.Instance.tableInfo = result;
                // callModeGrab is true only when config.grab is exactly 1; zero, negative or any
                // other value gives false.
                MonoSingleton<GDYManager>.Instance.callModeGrab = result.config.grab == 1;
                // tableInfo was assigned result on the previous step, so this reads
                // result.stat.tableMultiTotal.
                MonoSingleton<GDYManager>.Instance.multi = MonoSingleton<GDYManager>.Instance.tableInfo.stat.tableMultiTotal;
                // Only the first entry whose userId matches the local user is kept; if none
                // matches, myJiabeiInfo keeps its previous value.
                for (int i = 0; i < result.jiabeiInfo.Count; i++) {
                    if (result.jiabeiInfo[i].userId == GetRealMyUserId()) {
                        MonoSingleton<GDYManager>.Instance.myJiabeiInfo = result.jiabeiInfo[i];
                        break;
                    }
                }

                // Rebuilt on every snapshot so seat ids 1 to 4 always map to the latest seat data.
                MonoSingleton<GDYManager>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
                // Add on a freshly created dictionary cannot hit a duplicate key. These four
                // entries are the only keys that every later tableseatDict lookup in this method
                // can find.
                MonoSingleton<GDYManager>.Instance.tableseatDict.Add(1, MonoSingleton<GDYManager>.Instance.tableInfo.seat1);
                MonoSingleton<GDYManager>.Instance.tableseatDict.Add(2, MonoSingleton<GDYManager>.Instance.tableInfo.seat2);
                MonoSingleton<GDYManager>.Instance.tableseatDict.Add(3, MonoSingleton<GDYManager>.Instance.tableInfo.seat3);
                MonoSingleton<GDYManager>.Instance.tableseatDict.Add(4, MonoSingleton<GDYManager>.Instance.tableInfo.seat4);
                // Seats run clockwise 1,2,3,4: right is the next seat, opposite is two on and left
                // is three on, wrapping past 4. For example, seat 3 gives right 4, opposite 1 and
                // left 2. If no seat holds the local user, the previous seat ids are kept.
                if (result.seat1.uid == GetRealMyUserId()) {
                    MonoSingleton<GDYManager>.Instance.mySeatId = 1;
                    MonoSingleton<GDYManager>.Instance.rightSeatId = 2;
                    MonoSingleton<GDYManager>.Instance.oppositeSeatId = 3;
                    MonoSingleton<GDYManager>.Instance.leftSeatId = 4;
                }
                else if (result.seat2.uid == GetRealMyUserId()) {
                    MonoSingleton<GDYManager>.Instance.mySeatId = 2;
                    MonoSingleton<GDYManager>.Instance.rightSeatId = 3;
                    MonoSingleton<GDYManager>.Instance.leftSeatId = 1;
                    MonoSingleton<GDYManager>.Instance.oppositeSeatId = 4;
                }
                else if (result.seat3.uid == GetRealMyUserId()) {
                    MonoSingleton<GDYManager>.Instance.mySeatId = 3;
                    MonoSingleton<GDYManager>.Instance.rightSeatId = 4;
                    MonoSingleton<GDYManager>.Instance.leftSeatId = 2;
                    MonoSingleton<GDYManager>.Instance.oppositeSeatId = 1;
                }
                else if (result.seat4.uid == GetRealMyUserId()) {
                    MonoSingleton<GDYManager>.Instance.mySeatId = 4;
                    MonoSingleton<GDYManager>.Instance.rightSeatId = 1;
                    MonoSingleton<GDYManager>.Instance.leftSeatId = 3;
                    MonoSingleton<GDYManager>.Instance.oppositeSeatId = 2;
                }

                // Screen positions are fixed as 1001 self, 1002 left, 1003 right and 1004
                // opposite; the seat dictionary maps them to server seats. This must run after the
                // seat ids above are assigned.
                MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001, MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.mySeatId]);
                // Each of these lookups indexes tableseatDict by one of the four seat ids, so any
                // id outside 1 to 4 throws a KeyNotFoundException here and the rest of the
                // snapshot is not applied.
                MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002, MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.leftSeatId]);
                MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003, MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.rightSeatId]);
                MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1004, MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.oppositeSeatId]);
                // The event is sent only after all four screen positions have received their seat
                // data.
                EventCenter.Instance.SendEvent(4206);
                // Each clock gets the same position code that its seat received in
                // SetPlayerTableSeatData just above.
                this.myoperaCom.tableClock.SetDecoration(1001);
                this.leftoperaCom.tableClock.SetDecoration(1002);
                this.rightoperaCom.tableClock.SetDecoration(1003);
                this.oppositeoperaCom.tableClock.SetDecoration(1004);
                // Genders are copied per screen position through the same seat-id mapping, so a
                // later reseat only takes effect after a new snapshot rebuilds it.
                MonoSingleton<GDYManager>.Instance.myGender = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.mySeatId].sex;
                MonoSingleton<GDYManager>.Instance.leftGender = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.leftSeatId].sex;
                MonoSingleton<GDYManager>.Instance.rightGender = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.rightSeatId].sex;
                MonoSingleton<GDYManager>.Instance.oppositeGender = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.oppositeSeatId].sex;
                // All three card recorder counts are taken from the local seat's data only. The
                // other seats' note fields are not read here.
                Singleton<CardPlayerMgr>.Instance.MyDayCardRecorderCount = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.mySeatId].cardNote;
                Singleton<CardPlayerMgr>.Instance.MyTimeCardRecorderCount = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.mySeatId].cardNoteByTimes;
                Singleton<CardPlayerMgr>.Instance.MyInfiniteCardRecorderCount = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.mySeatId].cardNoteInfinite;
                tipCom.ShowRoomDesc();
                // The local head is set up with SetMySeatInfo before it gets the same uid and
                // server seat id call that all four heads receive below.
                myPlayerHead.SetMySeatInfo();
                // Each head is given the uid from its mapped seat together with that server seat
                // id, so head and seat stay paired for later lookups.
                myPlayerHead.SetPlayerDataInfo(MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.mySeatId].uid, MonoSingleton<GDYManager>.Instance.mySeatId);
                leftPlayerHead.SetPlayerDataInfo(MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.leftSeatId].uid, MonoSingleton<GDYManager>.Instance.leftSeatId);
                rightPlayerHead.SetPlayerDataInfo(MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.rightSeatId].uid, MonoSingleton<GDYManager>.Instance.rightSeatId);
                oppositePlayerHead.SetPlayerDataInfo(MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.oppositeSeatId].uid, MonoSingleton<GDYManager>.Instance.oppositeSeatId);
                // Unity's StartCoroutine runs TableinfoHandler up to its first yield before this
                // call returns. Every shared field above is therefore already written when the
                // coroutine starts, and canNext stays cleared on this path.
                base.StartCoroutine(TableinfoHandler(result));
            }
            else if (tMsgBody.Name.Equals("table_call")) {
                // An ActionName with no matching case falls to default, which only reopens the
                // gate. The message is then consumed with no other effect.
                switch (tMsgBody.ActionName) {
                    case "game_ready":
                        // The match view is closed first, then the game flags are set before any
                        // component state changes.
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);
                        MonoSingleton<GDYManager>.Instance.innerTable = 1;
                        MonoSingleton<GDYManager>.Instance.inGame = true;
                        // The top, bottom and tip components all receive one shared state code,
                        // and the four operation areas receive another.
                        this.topCom.UpdateState(12);
                        this.bottomCom.UpdateState(12);
                        this.tipCom.UpdateState(12);
                        this.myoperaCom.UpdateState(20);
                        this.leftoperaCom.UpdateState(20);
                        this.rightoperaCom.UpdateState(20);
                        this.oppositeoperaCom.UpdateState(20);
                        // Nothing else in this case sets canNext back to true. The gate stays
                        // closed past the end of this case, after GameReadyHandler has been
                        // started below.
                        this.canNext = false;
                        // tchip is indexed by server seat id minus one, so seat 1 is tchip[0].
                        TableCallGameReady result3 = (tMsgBody.registerObj as TableCallGameReadyPackage).result;
                        MonoSingleton<GDYManager>.Instance.gameReady = result3;
                        // Only the local head passes true as the second argument.
                        // bomb_final_settle follows the same pattern and flags only the local
                        // seat's coin refresh.
                        this.myPlayerHead.ResetPlayerTCoin(result3.tchip[MonoSingleton<GDYManager>.Instance.mySeatId - 1], true);
                        this.leftPlayerHead.ResetPlayerTCoin(result3.tchip[MonoSingleton<GDYManager>.Instance.leftSeatId - 1], false);
                        this.rightPlayerHead.ResetPlayerTCoin(result3.tchip[MonoSingleton<GDYManager>.Instance.rightSeatId - 1], false);
                        this.oppositePlayerHead.ResetPlayerTCoin(result3.tchip[MonoSingleton<GDYManager>.Instance.oppositeSeatId - 1], false);
                        this.topCom.HideBaseCardShow();
                        // The card counter is reset to a full 54-card pack before the deal.
                        this.ShowCardNum(54);
                        // The new game starts with the TuoguanStateSet state switched off. The rb
                        // message later toggles it per seat through SetRobot.
                        this.TuoguanStateSet(false);
                        base.StartCoroutine(GameReadyHandler(result3));
                        // StartCoroutine has already run GameReadyHandler up to its first yield.
                        // These two flags are cleared afterwards, so that first segment still sees
                        // their earlier values.
                        MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
                        Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
                        break;
                    case "bankrupt":
                        this.canNext = false;
                        XLBankruptInfo result25 = (tMsgBody.registerObj as TableCallBankruptPackage).result;
                        // The payload is stored on GDYManager before the timeout is adjusted
                        // below.
                        MonoSingleton<GDYManager>.Instance.bankruptInfo = result25;
                        // The timeout is reduced by one before being shown, so the countdown
                        // displays one second less than the server sent.
                        result25.bankruptTimeOut--;
                        // Every listed seat gets the same reduced timeout, for example 10 from the
                        // server shows as 9. An empty list does nothing and the gate simply
                        // reopens.
                        foreach (int item in result25.bankruptSeatIds) {
                            this.SetPlayerChongzhizhong(item, result25.bankruptTimeOut);
                        }

                        // The gate is reopened synchronously, so bankrupt messages never hold the
                        // queue, even while the countdowns they started are still running.
                        this.canNext = true;
                        break;
                    case "bankrupt_process":
                        this.canNext = false;
                        XLBankruptProcessPlayerInfo xLBankruptProcessPlayerInfo = (tMsgBody.registerObj as TableCallBankruptProcessPackage).result.player;
                        // Only states 0 and 3 change the display; any other state is ignored.
                        // State 0 restores the player with chips and bell count, and state 3 marks
                        // the seat as conceded and bankrupt.
                        switch (xLBankruptProcessPlayerInfo.bankruptState) {
                            case 0:
                                this.SetPlayerNormal(xLBankruptProcessPlayerInfo.seatId, xLBankruptProcessPlayerInfo.userChips, xLBankruptProcessPlayerInfo.goldenBellCount);
                                break;
                            case 3: {
                                    this.SetPlayerRenshu(xLBankruptProcessPlayerInfo.seatId);
                                    // SetPlayerBankrupt takes a list, so the single seat is
                                    // wrapped in a one-element list.
                                    List<int> bankruptSeats = new List<int>();
                                    bankruptSeats.Add(xLBankruptProcessPlayerInfo.seatId);
                                    this.SetPlayerBankrupt(bankruptSeats);
                                    break;
                                }
                        }

                        this.canNext = true;
                        break;
                    case "bankrupt_reset_time":
                        this.canNext = false;
                        XLBankruptResetTimeInfo result24 = (tMsgBody.registerObj as TableCallBankruptResetTimePackage).result;
                        // chargingTimeOut is passed through unchanged, unlike bankrupt, where one
                        // second is subtracted first.
                        this.SetPlayerZhifuzhong(result24.seatId, result24.chargingTimeOut);
                        this.canNext = true;
                        break;
                    case "next":
                        // Any recharge or payment countdowns on the other seats are stopped when a
                        // new turn starts.
                        this.canNext = false;
                        this.leftPlayerHead.chongZhiZhongText.Stop();
                        this.leftPlayerHead.zhifuZhongText.Stop();
                        this.rightPlayerHead.chongZhiZhongText.Stop();
                        this.rightPlayerHead.zhifuZhongText.Stop();
                        this.oppositePlayerHead.chongZhiZhongText.Stop();
                        this.oppositePlayerHead.zhifuZhongText.Stop();
                        // The local head's countdown texts are not stopped here, only those of the
                        // three other seats.
                        TableCallNext result6 = (tMsgBody.registerObj as TableCallNextPackage).result;
                        // ccrc is stored only when the turn belongs to the local user.
                        if (result6.seatId == MonoSingleton<GDYManager>.Instance.mySeatId) {
                            // On other seats' turns the previous ccrc value is kept, so it always
                            // reflects the local user's most recent turn.
                            MonoSingleton<GDYManager>.Instance.ccrc = result6.stat.ccrc;
                        }

                        // These fields are overwritten on every turn, whichever seat it belongs
                        // to, so they describe the current trick state as last sent by the server.
                        MonoSingleton<GDYManager>.Instance.called = result6.stat.call;
                        MonoSingleton<GDYManager>.Instance.canCatchCardsServer = result6.canCatchCards;
                        MonoSingleton<GDYManager>.Instance.autoPass = result6.autoPass;
                        MonoSingleton<GDYManager>.Instance.isNewRound = result6.stat.isNewTrick;
                        MonoSingleton<GDYManager>.Instance.topcards = result6.stat.topcard;
                        MonoSingleton<GDYManager>.Instance.topCardPoint = result6.stat.topCardPoint;
                        // A new trick clears the bomb count and bomb info for the trick, or
                        // creates the settle object on first use, so bomb effects don't carry over
                        // between tricks.
                        if (result6.stat.isNewTrick) {
                            if (MonoSingleton<GDYManager>.Instance.tableBombSettle != null) {
                                MonoSingleton<GDYManager>.Instance.tableBombSettle.bombInfo = new BombInfo();
                                MonoSingleton<GDYManager>.Instance.tableBombSettle.bombNumber = 0;
                            }
                            else {
                                // When no settle object exists yet, a new one is created in its
                                // place. The reset path above only clears bombInfo and bombNumber,
                                // and leaves the object's other fields as they were.
                                MonoSingleton<GDYManager>.Instance.tableBombSettle = new TableCallBombSettle();
                            }
                            // The new-round event is sent after the bomb state is reset, so
                            // listeners read the cleared values.
                            EventCenter.Instance.SendEvent(UIEventType.GDY_XL_TABLE_NEW_ROUND);
                        }

                        // canNext was cleared at the top of this case and is not set again here.
                        // The gate stays closed after NextHandler has been started.
                        base.StartCoroutine(NextHandler(result6));
                        break;
                    case "central_card":
                        this.canNext = false;
                        TableCallCentralCard result2 = (tMsgBody.registerObj as TableCallCentralCardPackage).result;
                        int card = result2.card;
                        bool isPeekCard = result2.isPeekCard;
                        bool noPlayTip = result2.noPlayTip;
                        // hasMarkedDraw and index only change when a draw entry is above 10.
                        // Without one they stay false and 0, and the short release delay is used.
                        bool hasMarkedDraw = false;
                        int index = 0;
                        bool peekSuccess = result2.peekSuccess;
                        List<int> drawSequence = result2.drawSequence;
                        List<int> handCards = result2.handCards;
                        // All four out-card areas are cleared before any draw animation starts, so
                        // a draw never shows on top of the previous plays.
                        this.rightoperaCom.ClearOutCards();
                        this.leftoperaCom.ClearOutCards();
                        this.oppositeoperaCom.ClearOutCards();
                        this.myoperaCom.ClearOutCards();
                        // The counter is set from the server's remaining count. game_ready resets
                        // it to 54 instead.
                        this.ShowCardNum(result2.tileRemainingCount);
                        // Each draw in the sequence starts 0.2 s after the previous one, so the
                        // nth entry is delayed by (n - 1) * 0.2 s.
                        float drawInterval = 0.2f;
                        int drawNumber = 1;
                        while (drawNumber <= drawSequence.Count) {
                            // drawNumber is 1-based, so entry n is read from drawSequence[n - 1]
                            // and staggered by (n - 1) * 0.2 s.
                            int drawSeatId = drawSequence[drawNumber - 1];
                            // A seat entry above 10 marks a special draw: 10 is subtracted to get
                            // the seat, and its 1-based position is remembered for timing. For
                            // example, 13 means seat 3. If several entries are marked, the last
                            // one wins.
                            if (drawSeatId > 10) {
                                drawSeatId -= 10;
                                hasMarkedDraw = true;
                                index = drawNumber;
                            }

                            // A seat id matching none of the four positions starts no animation
                            // but still uses up its stagger slot. Later draws therefore keep their
                            // original timing.
                            if (drawSeatId == MonoSingleton<GDYManager>.Instance.mySeatId) {
                                // A peek draw plays the card-rubbing reveal for the local user,
                                // and a normal draw deals straight into the hand.
                                if (isPeekCard)
                                    base.StartCoroutine(ShowCuoPai(card, peekSuccess, (drawNumber - 1) * drawInterval));
                                else {
                                    base.StartCoroutine(DealCentralCard(handCards, card, (drawNumber - 1) * drawInterval));
                                }
                            }
                            else if (drawSeatId == MonoSingleton<GDYManager>.Instance.leftSeatId) {
                                // The other seats' card counts are raised before the fly-in, so
                                // the animation shows the new total.
                                this.tipCom.leftSeatCard++;
                                base.StartCoroutine(SendOtherCard(this.leftFlyObj, this.leftoperaCom.displayTrans, this.leftoperaCom.cardCountTrans, (drawNumber - 1) * drawInterval, this.tipCom.leftSeatCard, 3));
                            }
                            else if (drawSeatId == MonoSingleton<GDYManager>.Instance.rightSeatId) {
                                this.tipCom.rightSeatCard++;
                                base.StartCoroutine(SendOtherCard(this.rightFlyObj, this.rightoperaCom.displayTrans, this.rightoperaCom.cardCountTrans, (drawNumber - 1) * drawInterval, this.tipCom.rightSeatCard, 1));
                            }
                            else if (drawSeatId == MonoSingleton<GDYManager>.Instance.oppositeSeatId) {
                                this.tipCom.oppositeSeatCard++;
                                base.StartCoroutine(SendOtherCard(this.oppFlyObj, this.oppositeoperaCom.displayTrans, this.oppositeoperaCom.cardCountTrans, (drawNumber - 1) * drawInterval, this.tipCom.oppositeSeatCard, 2));
                            }
                            drawNumber++;
                        }

                        // A remaining count of zero or below switches the background track to a
                        // different clip.
                        if (result2.tileRemainingCount <= 0) {
                            SoundMgr.Instance.PlayBGAudio("bgm_table_left2", false);
                        }

                        // The queue normally resumes after 0.9 s. With a marked draw it waits 2.5
                        // s plus that draw's stagger, so the longer effect finishes first. For
                        // example, a marked draw at position 3 gives 2.5 + 2 * 0.2 = 2.9 s.
                        float delayTime = 0.9f;
                        if (hasMarkedDraw) {
                            delayTime = 2.5f + (index - 1) * drawInterval;
                        }

                        // The no-play tip, the gate and the card record are all applied inside one
                        // callback after the delay. No other message can be handled between them.
                        // result2 and noPlayTip are captured by the closure.
                        GameCommon.DelayExecute(delayTime, delegate {
                            if (noPlayTip) {
                                this.bottomCom.ShowNoPlayTip();
                            }

                            this.canNext = true;
                            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = result2.myCardNote;
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
                        });
                        break;
                    case "bomb_settle":
                        // playingEffectCount is raised for the chip-heap effect and lowered in the
                        // same callback that releases the queue, 2.2 s later.
                        playingEffectCount++;
                        this.canNext = false;
                        TableCallBombSettle result7 = (tMsgBody.registerObj as TableCallBombSettlePackage).result;
                        MonoSingleton<GDYManager>.Instance.tableBombSettle = result7;
                        // loseChips is keyed by seat id as a string, and each value is a list of
                        // chip amounts for that seat.
                        Dictionary<string, List<long>> loseChips = result7.loseChips;
                        int bombNumber = result7.bombNumber;
                        long tatalEachBoomChip = result7.chipHeapChipTotal;
                        int winSeatId = result7.winSeatId;
                        // The chip bag position is taken from the winning seat before the heap
                        // animation starts.
                        Vector3 chipBagPosition = GetChipBagPosition(winSeatId);
                        List<long> loseChipList = new List<long>();
                        List<int> loseSeatIds = new List<int>();
                        int loseIndex = 0;
                        // Each loser's first chip amount and its seat id, taken from the string
                        // key, are collected in matching order for the chip heap. int.Parse throws
                        // if a key is not numeric.
                        while (loseIndex < loseChips.Count) {
                            // ElementAt follows the dictionary's enumeration order. loseChipList
                            // and loseSeatIds are filled from the same pair on each pass, so they
                            // stay index-aligned with each other.
                            KeyValuePair<string, List<long>> keyValuePair = loseChips.ElementAt(loseIndex);
                            // Only the first amount of each list is used for the heap. An empty
                            // list for a seat throws ArgumentOutOfRangeException here.
                            long item2 = keyValuePair.Value[0];
                            loseChipList.Add(item2);
                            int item3 = int.Parse(keyValuePair.Key);
                            loseSeatIds.Add(item3);
                            loseIndex++;
                        }

                        // The heap coroutine receives the two aligned lists and also the raw
                        // loseChips dictionary.
                        base.StartCoroutine(this._chipBagCom.StartChipHeap(bombNumber, tatalEachBoomChip, winSeatId, loseChipList, chipBagPosition, loseSeatIds, loseChips));
                        // Role effects play only when roleEffects exists and has a non-empty
                        // roleId. The two effect keys are checked independently, so both can fire,
                        // with last arguments 1 and 0.
                        if (result7.roleEffects != null && !string.IsNullOrEmpty(result7.roleEffects.roleId)) {
                            if (result7.roleEffects.effects.Contains("effects_defaultAll"))
                                MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(result7.roleEffects.roleId, "killAct", 1);
                            if (result7.roleEffects.effects.Contains("effects_default"))
                                MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(result7.roleEffects.roleId, "killAct", 0);
                        }
                        // tableBombSettle was set to result7 above, so listeners of this event
                        // read the new settle data. The event is skipped when bombInfo is null.
                        if (result7.bombInfo != null)
                            EventCenter.Instance.SendEvent(UIEventType.GDY_XL_TABLE_BOMB_SETTLE);
                        // The release delay is a fixed 2.2 s, whatever the bomb count or the
                        // number of losing seats.
                        GameCommon.DelayExecute(2.2f, delegate {
                            this.canNext = true;
                            playingEffectCount--;
                        });
                        break;
                    case "bomb_final_settle":
                        this.canNext = false;
                        TableCallBombFinalSettle result18 = (tMsgBody.registerObj as TableCallBombFinalSettlePackage).result;
                        int winSeatId2 = result18.winSeatId;
                        long winChip = result18.winChip;
                        long finalChip = result18.finalChip;
                        int bombCount = result18.bombCount;
                        // The local seat's coin refresh is flagged true, and the other seats use
                        // the default.
                        if (winSeatId2 == MonoSingleton<GDYManager>.Instance.mySeatId) {
                            // For whichever screen position holds the winner, three steps run: the
                            // EndBomb coroutine toward that head's gold effect parent, the head's
                            // chips set to finalChip, and winChip flown as score. A winner
                            // matching no position skips all three, but the gate still reopens
                            // after 1.5 s.
                            base.StartCoroutine(this._chipBagCom.EndBomb(bombCount, this.myPlayerHead.GoldFlyFxParent, winSeatId2, winChip));
                            this.myPlayerHead.ResetPlayerTCoin(finalChip, true);
                            this.myoperaCom.FlyScore(result18.winChip, 0);
                        }
                        else if (winSeatId2 == MonoSingleton<GDYManager>.Instance.leftSeatId) {
                            base.StartCoroutine(this._chipBagCom.EndBomb(bombCount, this.leftPlayerHead.GoldFlyFxParent, winSeatId2, winChip));
                            this.leftPlayerHead.ResetPlayerTCoin(finalChip);
                            this.leftoperaCom.FlyScore(result18.winChip, 0);
                        }
                        else if (winSeatId2 == MonoSingleton<GDYManager>.Instance.rightSeatId) {
                            base.StartCoroutine(this._chipBagCom.EndBomb(bombCount, this.rightPlayerHead.GoldFlyFxParent, winSeatId2, winChip));
                            this.rightPlayerHead.ResetPlayerTCoin(finalChip);
                            this.rightoperaCom.FlyScore(result18.winChip, 0);
                        }
                        else if (winSeatId2 == MonoSingleton<GDYManager>.Instance.oppositeSeatId) {
                            base.StartCoroutine(this._chipBagCom.EndBomb(bombCount, this.oppositePlayerHead.GoldFlyFxParent, winSeatId2, winChip));
                            this.oppositePlayerHead.ResetPlayerTCoin(finalChip);
                            this.oppositeoperaCom.FlyScore(result18.winChip, 0);
                        }

                        // The gate reopens after a fixed 1.5 s, independent of how long EndBomb
                        // runs.
                        GameCommon.DelayExecute(1.5f, delegate {
                            this.canNext = true;
                        });
                        break;
                    case "card":
                        this.canNext = false;
                        // isMyOutTurn is cleared for a play by any seat, not only the local one.
                        MonoSingleton<GDYManager>.Instance.isMyOutTurn = false;
                        TableCallCard result15 = (tMsgBody.registerObj as TableCallCardPackage).result;
                        int playCardTypeId = result15.playCardTypeId;
                        int playBombTypeId = result15.playBombTypeId;
                        int upStairsMulti = result15.upStairsMulti;
                        int bombNumber2 = result15.bombNumber;
                        bool isTrickEnd = result15.isTrickEnd;
                        // handCards is the playing seat's remaining hand. Its count is also used
                        // below to set an opponent's card total directly.
                        bool handPlayedOut = result15.handCards.Count == 0;
                        // Card type ids 13 and 14 are treated as bombs for the standby effect, the
                        // last-card position and the jue sha timing.
                        bool isBomb = playCardTypeId == 14 || playCardTypeId == 13;
                        MonoSingleton<GDYManager>.Instance.isNewRound = result15.stat.isNewTrick;
                        MonoSingleton<GDYManager>.Instance.multi = result15.tableMultiTotal;
                        MonoSingleton<GDYManager>.Instance.upStairsTip = result15.upStairsTip;
                        // lastCardTrans and dengyanSeatIndex are reset on every play. They are
                        // chosen from stat.topseat, not from the playing seatId.
                        this.lastCardTrans = null;
                        this.dengyanSeatIndex = 0;
                        // dengyanSeatIndex uses 1 for self, 2 for right, 3 for opposite and 4 for
                        // left, which differs from the 1001 to 1004 order used for seat data.
                        if (isBomb) {
                            if (result15.stat.topseat == MonoSingleton<GDYManager>.Instance.mySeatId) {
                                this.lastCardTrans = this.myoperaCom.transform;
                                this.dengyanSeatIndex = 1;
                            }
                            else if (result15.stat.topseat == MonoSingleton<GDYManager>.Instance.leftSeatId) {
                                this.lastCardTrans = this.leftoperaCom.transform;
                                this.dengyanSeatIndex = 4;
                            }
                            else if (result15.stat.topseat == MonoSingleton<GDYManager>.Instance.rightSeatId) {
                                this.lastCardTrans = this.rightoperaCom.transform;
                                this.dengyanSeatIndex = 2;
                            }
                            else if (result15.stat.topseat == MonoSingleton<GDYManager>.Instance.oppositeSeatId) {
                                this.lastCardTrans = this.oppositeoperaCom.transform;
                                this.dengyanSeatIndex = 3;
                            }
                        }

                        // The index stays set only for a bomb play with a bomb count of at least
                        // 2.
                        if (!isBomb || bombNumber2 < 2) {
                            this.dengyanSeatIndex = 0;
                        }

                        // The bomb standby effect is armed only when another seat plays a bomb;
                        // when the local user plays, it is hidden below instead.
                        if (isBomb && result15.seatId != MonoSingleton<GDYManager>.Instance.mySeatId) {
                            // BombNum is set before ResetBombStandbyFx starts, so the coroutine
                            // sees the new count when it begins.
                            this._chipBagCom.BombNum = bombNumber2;
                            base.StartCoroutine(this.ResetBombStandbyFx());
                        }

                        // The bomb count is capped at three sound tiers: 1, 2, or 3 for three or
                        // more. A count of 0 or below gives tier 0.
                        int bombLun = 0;
                        if (bombNumber2 == 1) {
                            bombLun = 1;
                        }
                        else if (bombNumber2 == 2) {
                            bombLun = 2;
                        }
                        else if (bombNumber2 >= 3) {
                            bombLun = 3;
                        }

                        // mycards is replaced with the server's remaining hand before
                        // OutCardsHandler runs. Only this branch passes mycardslist, isMine true
                        // and the extra 1 argument.
                        if (result15.seatId == MonoSingleton<GDYManager>.Instance.mySeatId) {
                            this.mycards = result15.handCards;
                            string bombSound = GetBombSound(isMine: true, bombLun, playBombTypeId);
                            // A local play hides the fire effect and the bomb standby effect,
                            // which the opponent branch armed for other seats' bombs.
                            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                            GDYTableFxCtrl.Instance.PlayGDYBombStandbyFx(isShow: false);
                            this.myoperaCom.OutCardsHandler(result15.cards, this.mycards, this.mycardslist, this._cardPrefab_M, playCardTypeId, playBombTypeId, bombSound, bombLun, bombNumber2, islast: false, 1, result15.sortCards);
                            this.UpdateMyHandCards(result15.handCards);
                            // After a local play, the diverse out-card selector and the
                            // cant-afford state are both switched off before the pass-button event
                            // is sent.
                            this.selectDiverseOutCard.gameObject.SetActive(false);
                            this.bottomCom.SetImgCantAffordState(false);
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLICK_PASS_BTN);
                        }
                        else if (result15.seatId == MonoSingleton<GDYManager>.Instance.leftSeatId) {
                            string bombSound2 = GetBombSound(isMine: false, bombLun, playBombTypeId);
                            // Each opponent's out area is cleared before the new play is drawn.
                            // Their card count is then set from the server's handCards count, not
                            // decremented, unlike central_card, which increments it.
                            this.leftoperaCom.ClearOutCards();
                            this.leftoperaCom.OutCardsHandler(result15.cards, this.mycards, this._cardPrefab_M, playCardTypeId, playBombTypeId, bombSound2, bombLun, bombNumber2, islast: false, result15.sortCards);
                            this.tipCom.leftSeatCard = result15.handCards.Count;
                            this.leftoperaCom.UpdateCardsNum(this.tipCom.leftSeatCard);
                            // Each opponent's own list of played cards is replaced, not appended
                            // to, with the server's outCards converted to card info.
                            Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Clear();
                            int outCardsIndex = 0;
                            while (outCardsIndex < result15.outCards.Count) {
                                List<CardInfo> item4 = CardCommon.ConvertServerNumList2CardInfoList(result15.outCards[outCardsIndex]);
                                Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Add(item4);
                                outCardsIndex++;
                            }
                        }
                        else if (result15.seatId == MonoSingleton<GDYManager>.Instance.rightSeatId) {
                            string bombSound3 = GetBombSound(isMine: false, bombLun, playBombTypeId);
                            this.rightoperaCom.ClearOutCards();
                            this.rightoperaCom.OutCardsHandler(result15.cards, this.mycards, this._cardPrefab_M, playCardTypeId, playBombTypeId, bombSound3, bombLun, bombNumber2, islast: false, result15.sortCards);
                            this.tipCom.rightSeatCard = result15.handCards.Count;
                            this.rightoperaCom.UpdateCardsNum(this.tipCom.rightSeatCard);
                            // The right seat's history goes to outCardsNextPerson and the opposite
                            // seat's to outCardsOppositePerson, using the same clear-then-convert
                            // steps as the left seat.
                            Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Clear();
                            for (int i = 0; i < result15.outCards.Count; i++) {
                                List<CardInfo> item5 = CardCommon.ConvertServerNumList2CardInfoList(result15.outCards[i]);
                                Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Add(item5);
                            }
                        }
                        else if (result15.seatId == MonoSingleton<GDYManager>.Instance.oppositeSeatId) {
                            string bombSound4 = GetBombSound(isMine: false, bombLun, playBombTypeId);
                            this.oppositeoperaCom.ClearOutCards();
                            this.oppositeoperaCom.OutCardsHandler(result15.cards, this.mycards, this._cardPrefab_M, playCardTypeId, playBombTypeId, bombSound4, bombLun, bombNumber2, islast: false, result15.sortCards);
                            this.tipCom.oppositeSeatCard = result15.handCards.Count;
                            this.oppositeoperaCom.UpdateCardsNum(this.tipCom.oppositeSeatCard);
                            Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Clear();
                            for (int j = 0; j < result15.outCards.Count; j++) {
                                List<CardInfo> item6 = CardCommon.ConvertServerNumList2CardInfoList(result15.outCards[j]);
                                Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Add(item6);
                            }
                        }

                        // The upgrade multiplier animation starts 1 s after the upgrade effect so
                        // the two don't overlap.
                        if (upStairsMulti > 1) {
                            // The upgrade effect is started at once with a zero delay, and the
                            // multiplier animation is queued on its own one-second timer.
                            GDYTableFxCtrl.Instance.PlayFx_PlayShangLou(this.transform.Find("BottomParent/FxPai"), 0f);
                            GameCommon.DelayExecute(1f, delegate {
                                // upStairsMulti is captured by the closure. The current GDYManager
                                // multi, already updated from tableMultiTotal above, is read when
                                // the callback runs.
                                this.bottomCom.SetBrightMultipleAni(upStairsMulti.ToString(), MonoSingleton<GDYManager>.Instance.multi);
                            });
                        }

                        // An empty hand after the play means the player has gone out. The effect
                        // waits longer after a bomb (0.8 s) than after a normal play (0.1 s).
                        if (handPlayedOut) {
                            GDYTableFxCtrl.Instance.PlayFx_PlayJueSha(this.transform.Find("BottomParent/FxPai"), isBomb ? 0.8f : 0.1f);
                        }

                        // Unlike central_card, the card record is updated right away here, not in
                        // the delayed release callback.
                        Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = result15.myCardNote;
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
                        // The base release delay is 0.2 s. A trick end without a bomb adds 1 s and
                        // going out without a bomb adds 1.02 s, so both together give 2.22 s. Bomb
                        // plays add neither, because their timing comes from the bomb settle
                        // messages.
                        float delayTime2 = 0.2f;
                        // For example, a normal play that ends the trick releases after 0.2 + 1 =
                        // 1.2 s, while a bomb play that ends the trick still releases after 0.2 s.
                        if (isTrickEnd && bombNumber2 < 1) {
                            delayTime2 += 1f;
                        }

                        if (handPlayedOut && bombNumber2 < 1) {
                            delayTime2 += 1.02f;
                        }

                        GameCommon.DelayExecute(delayTime2, delegate {
                            this.canNext = true;
                        });
                        break;
                    // Does not touch canNext, so the queue moves on straight away.
                    case "round_flow":
                        XLRoundFlowInfo en2 = (tMsgBody.registerObj as TableCallRoundFlowPackage).result;
                        // scoreString holds one string array per flow entry, and the whole list is
                        // replaced on every round_flow message.
                        MonoSingleton<GDYManager>.Instance.scoreString = en2.roundFlow;
                        MonoSingleton<GDYManager>.Instance.currentCoin = GameCommon.ConvertLongNum2DisplayStrStore(en2.totalDeltaChip);
                        EventCenter.Instance.SendEvent(UIEventType.GDY_UPDATE_RECORD);
                        // Only the latest flow entry is tracked, and only when it has exactly four
                        // fields. Any empty field falls back to the whole entry joined with
                        // commas, so the analytics event never gets an empty value.
                        if (MonoSingleton<GDYManager>.Instance.scoreString.Count > 0) {
                            int index2 = MonoSingleton<GDYManager>.Instance.scoreString.Count - 1;
                            string[] array2 = MonoSingleton<GDYManager>.Instance.scoreString[index2];
                            if (array2.Length == 4) {
                                // Field 0 feeds GetFlowReasonAndType and field 1 is the text.
                                // Fields 2 and 3 only appear in the comma-joined fallback; for
                                // example, {"a","","b","c"} gives text "a,,b,c".
                                string val = array2[0];
                                string text = array2[1];
                                string flowReason = "data_is_null";
                                string flowType = "data_is_null";
                                // The "data_is_null" initial values are always overwritten,
                                // because an out parameter must be assigned by
                                // GetFlowReasonAndType before it returns.
                                this.GetFlowReasonAndType(val, out flowReason, out flowType);
                                if (string.IsNullOrEmpty(text)) {
                                    text = string.Join(",", array2);
                                }

                                if (string.IsNullOrEmpty(flowReason)) {
                                    flowReason = string.Join(",", array2);
                                }

                                if (string.IsNullOrEmpty(flowType)) {
                                    flowType = string.Join(",", array2);
                                }

                                // The arguments alternate key and value, giving four pairs: the
                                // text, the reason, the type and the current room id.
                                string[] args = new string[8] {
                                    "card1",
                                    text,
                                    "card2",
                                    flowReason,
                                    "card3",
                                    flowType,
                                    "card11", MonoSingleton<RoomMgr>.Instance.curRoomId.ToString()
                                };
                                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "GDYMatchCoin", args);
                            }
                        }
                        break;
                    case "game_win":
                        Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                        shouldShowTargetTask = false;
                        MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                        // canNext stays false after the win. The result flow in GameWinHandler
                        // takes over, and no further table messages are processed here.
                        this.gamewin = true;
                        this.canNext = false;
                        // The chip bag animations are stopped before the result data is read, so
                        // no heap or bomb animation keeps running into the result screen.
                        this._chipBagCom.StopAll();
                        SniperEnd();
                        GDYTableFxCtrl.Instance.PlayGDYBombStandbyFx(isShow: false);
                        GDYJiesuanMgr.Instance.isKeepWin = false;
                        // The reconnect flag on TableLogicCtrl is cleared as soon as the game is
                        // won.
                        MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                        TableCallGameWin result21 = (tMsgBody.registerObj as TableCallGameWinPackage).result;
                        MonoSingleton<GDYManager>.Instance.gameWinData = result21;
                        this.HideTargetTask();
                        MonoSingleton<GDYManager>.Instance.multi = result21.publicmulti;
                        List<List<object>> list4 = new List<List<object>>();
                        // finalWinLoseChip is recreated for each win, so it holds exactly four
                        // entries, indexed by server seat id minus one.
                        MonoSingleton<GDYManager>.Instance.finalWinLoseChip = new List<long>();
                        list4.Add(result21.seat1);
                        list4.Add(result21.seat2);
                        list4.Add(result21.seat3);
                        list4.Add(result21.seat4);
                        // Field 3 of each seat array holds the final win or loss, stored in seat
                        // order 1 to 4. Convert.ToInt64 throws if the value is not numeric.
                        for (int l = 0; l < list4.Count; l++) {
                            MonoSingleton<GDYManager>.Instance.finalWinLoseChip.Add(Convert.ToInt64(list4[l][3]));
                        }

                        // The local head's title comes from the win payload and is paired with the
                        // stored local user name.
                        this.myPlayerHead.JiesuanUpdateTitle(result21.userTitleInfo.title, UserData.Instance.userName);
                        EventCenter.Instance.SendEvent(2109);
                        // The AI head display is turned off on all four heads, including the local
                        // one.
                        this.myPlayerHead.ChangeAiHeadShow(showAi: false);
                        this.leftPlayerHead.ChangeAiHeadShow(showAi: false);
                        this.rightPlayerHead.ChangeAiHeadShow(showAi: false);
                        this.oppositePlayerHead.ChangeAiHeadShow(showAi: false);
                        // As on next, only the three other seats' recharge and payment countdowns
                        // are stopped.
                        this.leftPlayerHead.chongZhiZhongText.Stop();
                        this.leftPlayerHead.zhifuZhongText.Stop();
                        this.rightPlayerHead.chongZhiZhongText.Stop();
                        this.rightPlayerHead.zhifuZhongText.Stop();
                        this.oppositePlayerHead.chongZhiZhongText.Stop();
                        this.oppositePlayerHead.zhifuZhongText.Stop();
                        // Field 1 of a seat array holds the chips shown on that player's head. The
                        // local head is not reset here.
                        switch (MonoSingleton<GDYManager>.Instance.leftSeatId) {
                            case 1:
                                this.leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(result21.seat1[1]));
                                break;
                            case 2:
                                this.leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(result21.seat2[1]));
                                break;
                            case 3:
                                this.leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(result21.seat3[1]));
                                break;
                            case 4:
                                this.leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(result21.seat4[1]));
                                break;
                        }

                        // A seat id outside 1 to 4 matches no case, and that head keeps its
                        // previous chip display. The same holds for the opposite head below.
                        switch (MonoSingleton<GDYManager>.Instance.rightSeatId) {
                            case 1:
                                this.rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(result21.seat1[1]));
                                break;
                            case 2:
                                this.rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(result21.seat2[1]));
                                break;
                            case 3:
                                this.rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(result21.seat3[1]));
                                break;
                            case 4:
                                this.rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(result21.seat4[1]));
                                break;
                        }

                        switch (MonoSingleton<GDYManager>.Instance.oppositeSeatId) {
                            case 1:
                                this.oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(result21.seat1[1]));
                                break;
                            case 2:
                                this.oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(result21.seat2[1]));
                                break;
                            case 3:
                                this.oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(result21.seat3[1]));
                                break;
                            case 4:
                                this.oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(result21.seat4[1]));
                                break;
                        }

                        long addmulti = result21.publicmulti;
                        // gameWinData was set to result21 above, so this reads the public and base
                        // multipliers of this win, together with addmulti.
                        this.bottomCom.multiCom.RefreshMultiWin(MonoSingleton<GDYManager>.Instance.gameWinData.publicmulti, MonoSingleton<GDYManager>.Instance.gameWinData.basemulti, addmulti);
                        // StartCoroutine runs GameWinHandler up to its first yield before the
                        // double-bet values below are reset, so that first segment still sees this
                        // game's multipliers.
                        base.StartCoroutine(GameWinHandler());
                        // Double-bet multipliers are set back to 1 after the result so the next
                        // game starts clean.
                        MonoSingleton<GDYManager>.Instance.jiabeiMulti = 1;
                        MonoSingleton<GDYManager>.Instance.mySeatJiabei = 1;
                        MonoSingleton<GDYManager>.Instance.leftSeatJiabei = 1;
                        MonoSingleton<GDYManager>.Instance.rightSeatJiabei = 1;
                        MonoSingleton<GDYManager>.Instance.oppositeSeatJiabei = 1;
                        break;
                    case "rb": {
                            this.canNext = false;
                            TableCallRobot result4 = (tMsgBody.registerObj as TableCallRbPackage).result;
                            int seatId = result4.seatId;
                            bool tuoGuan = result4.tuoGuan;
                            // Only the local seat goes through SetRobot. The other seats just
                            // switch their head's AI display to the tuoGuan value.
                            if (MonoSingleton<GDYManager>.Instance.mySeatId == seatId) {
                                this.SetRobot(tuoGuan);
                            }
                            else if (MonoSingleton<GDYManager>.Instance.leftSeatId == seatId) {
                                this.leftPlayerHead.ChangeAiHeadShow(tuoGuan);
                            }
                            else if (MonoSingleton<GDYManager>.Instance.rightSeatId == seatId) {
                                this.rightPlayerHead.ChangeAiHeadShow(tuoGuan);
                            }
                            else if (MonoSingleton<GDYManager>.Instance.oppositeSeatId == seatId) {
                                this.oppositePlayerHead.ChangeAiHeadShow(tuoGuan);
                            }

                            // The gate reopens synchronously, so robot-state changes never hold
                            // the queue.
                            this.canNext = true;
                            break;
                        }
                    case "emoji": {
                            this.canNext = false;
                            TableCallEmoji result22 = (tMsgBody.registerObj as TableCallEmojiPackage).result;
                            int seatId2 = result22.seatId;
                            string emojiName = result22.emojiName;
                            if (MonoSingleton<GDYManager>.Instance.mySeatId == seatId2) {
                                // The emoji coroutine is started and the gate reopens immediately
                                // afterwards. An emoji animation can therefore still be playing
                                // while later messages are handled.
                                base.StartCoroutine(this.myPlayerHead.PlayEmoji(emojiName));
                            }
                            else if (MonoSingleton<GDYManager>.Instance.leftSeatId == seatId2) {
                                base.StartCoroutine(this.leftPlayerHead.PlayEmoji(emojiName));
                            }
                            else if (MonoSingleton<GDYManager>.Instance.rightSeatId == seatId2) {
                                base.StartCoroutine(this.rightPlayerHead.PlayEmoji(emojiName));
                            }
                            else if (MonoSingleton<GDYManager>.Instance.oppositeSeatId == seatId2) {
                                base.StartCoroutine(this.oppositePlayerHead.PlayEmoji(emojiName));
                            }

                            this.canNext = true;
                            break;
                        }
                    default:
                        // Unrecognised table_call actions only reopen the gate, so they are
                        // consumed without any visible effect.
                        this.canNext = true;
                        break;
                }
            }
        }

    }
}
