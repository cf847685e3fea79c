/*
 * Takes server messages one at a time from the GoFastChipManager action queue and applies each to
 * the four-seat chip table view, to the shared GoFastChipManager and GoFastContrlMgr singletons,
 * and to the seat components for the local player and the left, right and opposite players. A
 * message is routed by its Name ("table_info", "table_call" or "room") and then by its ActionName,
 * and its payload is cast from registerObj to the package type for that action. The canNext flag
 * gates the queue: a message is taken only while it is true, and the table_info, game_ready, next
 * and chip_bdk_match_end branches leave it false after starting a coroutine, so later messages
 * wait until other code sets it back. Most branches read the absolute-to-relative seat mapping and
 * tableseatDict that table_info builds, and the rb branch returns early while tableInfo is still
 * null.
 */
using DDZ.Table;
using Newtonsoft.Json.Linq;
using QFramework;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DDZ.UI;
using TMPro;
using static System.Collections.Specialized.BitVector32;
using Spine.Unity;
using ZXing.Aztec.Internal;
using System;

namespace DDZ.UI
{
    public partial class UITableGoFastChip : UITableBaseView
    {
        //收到网络消息队列
        public void HandleMessage()
        {
            // At most one message is handled per call. While canNext is false the queue is left
            // untouched, so messages that arrive while a handler's coroutine is still running keep
            // their order and are applied later.
            if (MonoSingleton<GoFastChipManager>.Instance.actionList.Count > 0 && canNext)
            {

                // Dequeue removes the message before it is handled, so a message is not retried if
                // any cast or lookup below throws.
                TMsgBody handleObj = MonoSingleton<GoFastChipManager>.Instance.actionList.Dequeue();
                QDebug.Log("==netpackage.ActionName==" + handleObj.ActionName);
                // Name is matched with exact, case-sensitive string equality; a message whose Name
                // matches none of the three branches is dequeued and dropped.
                if (handleObj.Name.Equals("table_info"))
                {

                    // The gate is closed and inQuene is cleared, and nothing in this branch
                    // reopens the gate. The queue therefore stays blocked until other code sets
                    // canNext back to true.
                    canNext = false;
                    MonoSingleton<GoFastChipManager>.Instance.inQuene = false;
                    // A direct cast is used, so a payload of any type other than TableInfoPackage
                    // throws InvalidCastException here.
                    TableInfo tableInfo = ((TableInfoPackage)(handleObj.registerObj)).result;
                    EventCenter.Instance.SendEvent(EventID.GetTableInfoFlag, tableInfo.tableKindId);
                    MonoSingleton<RoomMgr>.Instance.curRoomId = tableInfo.roomId;
                    // A fresh dictionary is made for every table_info, so the four Add calls below
                    // cannot hit duplicate keys left over from an earlier table. Keys are the
                    // absolute seat numbers 1 to 4.
                    MonoSingleton<GoFastChipManager>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
                    MonoSingleton<GoFastChipManager>.Instance.tableInfo = tableInfo;
                    MonoSingleton<GoFastChipManager>.Instance.tableseatDict.Add(1, MonoSingleton<GoFastChipManager>.Instance.tableInfo.seat1);
                    MonoSingleton<GoFastChipManager>.Instance.tableseatDict.Add(2, MonoSingleton<GoFastChipManager>.Instance.tableInfo.seat2);
                    MonoSingleton<GoFastChipManager>.Instance.tableseatDict.Add(3, MonoSingleton<GoFastChipManager>.Instance.tableInfo.seat3);
                    MonoSingleton<GoFastChipManager>.Instance.tableseatDict.Add(4, MonoSingleton<GoFastChipManager>.Instance.tableInfo.seat4);
                    // The local seat is found by matching the user id against each seat's uid. The
                    // others are then assigned going round the table: right is the next seat,
                    // opposite is two on, and left is three on, wrapping from 4 back to 1. For
                    // example, when the user sits in seat 3, right is 4, opposite is 1 and left is
                    // 2. If no seat matches, the four ids keep whatever values they held before.
                    if (tableInfo.seat1.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<GoFastChipManager>.Instance.mySeatId = 1;
                        MonoSingleton<GoFastChipManager>.Instance.rightSeatId = 2;
                        MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId = 3;
                        MonoSingleton<GoFastChipManager>.Instance.leftSeatId = 4;

                    }
                    else if (tableInfo.seat2.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<GoFastChipManager>.Instance.mySeatId = 2;
                        MonoSingleton<GoFastChipManager>.Instance.rightSeatId = 3;
                        MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId = 4;
                        MonoSingleton<GoFastChipManager>.Instance.leftSeatId = 1;
                    }
                    else if (tableInfo.seat3.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<GoFastChipManager>.Instance.mySeatId = 3;
                        MonoSingleton<GoFastChipManager>.Instance.rightSeatId = 4;
                        MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId = 1;
                        MonoSingleton<GoFastChipManager>.Instance.leftSeatId = 2;
                    }
                    else if (tableInfo.seat4.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<GoFastChipManager>.Instance.mySeatId = 4;
                        MonoSingleton<GoFastChipManager>.Instance.rightSeatId = 1;
                        MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId = 2;
                        MonoSingleton<GoFastChipManager>.Instance.leftSeatId = 3;
                    }
                    // Relative positions map to fixed slot codes: 1001 is the local player, 1002
                    // left, 1003 right and 1004 opposite. The clock decorations below use the same
                    // codes, so the two lists must stay in step.
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001, MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.mySeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002, MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.leftSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003, MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.rightSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1004, MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId]);
                    EventCenter.Instance.SendEvent(EventID.OnMatchDataRefreshed);

                    myoperaCom._tableClock.SetDecoration(1001);
                    leftoperaCom._tableClock.SetDecoration(1002);
                    rightoperaCom._tableClock.SetDecoration(1003);
                    oppositeoperaCom._tableClock.SetDecoration(1004);

                    // Gender is cached per relative position so later branches can pass it to
                    // DaWanLeEffect without looking the seat up again.
                    MonoSingleton<GoFastChipManager>.Instance.myGender = MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.mySeatId].sex;
                    MonoSingleton<GoFastChipManager>.Instance.leftGender = MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.leftSeatId].sex;
                    MonoSingleton<GoFastChipManager>.Instance.rightGender = MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.rightSeatId].sex;
                    MonoSingleton<GoFastChipManager>.Instance.oppositeGender = MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId].sex;

                    tipCom.UpdateRoomDesc();
                    myoperaCom.playerinfo.SetMySeatInfo();

                    // Each seat component receives both the uid and the absolute seat id of the
                    // player it now shows.
                    myoperaCom.playerinfo.SetPlayerDataInfo(MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.mySeatId].uid, MonoSingleton<GoFastChipManager>.Instance.mySeatId);
                    leftoperaCom.playerinfo.SetPlayerDataInfo(MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.leftSeatId].uid, MonoSingleton<GoFastChipManager>.Instance.leftSeatId);
                    rightoperaCom.playerinfo.SetPlayerDataInfo(MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.rightSeatId].uid, MonoSingleton<GoFastChipManager>.Instance.rightSeatId);
                    oppositeoperaCom.playerinfo.SetPlayerDataInfo(MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId].uid, MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId);



                    myoperaCom.HideXuzhan();
                    leftoperaCom.HideXuzhan();
                    rightoperaCom.HideXuzhan();
                    oppositeoperaCom.HideXuzhan();

                    // ccrc starts from the table snapshot; game_start and card later overwrite it
                    // with the value carried by each message.
                    MonoSingleton<GoFastChipManager>.Instance.ccrc = tableInfo.stat.ccrc;
                    MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();

                    EventCenter.Instance.SendEvent(EventID.ON_GOFAST_CHIP_ENTER_FINISH);
                    // TableinfoHandler runs after all seat data above is in place, and the gate is
                    // still closed while it runs.
                    StartCoroutine(TableinfoHandler(tableInfo));
                }
                else if (handleObj.Name.Equals("table_call"))
                {
                    // An action name not listed here does nothing and falls through to reopening
                    // the gate after the switch.
                    switch (handleObj.ActionName)
                    {
                        // game_ready moves the top, bottom, tip and all four seat components to
                        // state 20 before the payload is read.
                        case "game_ready":
                            EventCenter.Instance.SendEvent(EventID.OnContinueCountText);
                            GameStartClearWinds();
                            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                            MonoSingleton<GoFastChipManager>.Instance.inGame = true;
                            MonoSingleton<GoFastChipManager>.Instance.innerTable = 1;

                            topCom.updateState(20);
                            bottomCom.UpdateStat(20);
                            tipCom.UpdateStat(20);
                            selectChip.SetActiveEx(false);
                            EventCenter.Instance.SendEvent(EventID.GETINIATEDOPERATE);
                            myoperaCom.UpdateState(20);
                            leftoperaCom.UpdateState(20);
                            rightoperaCom.UpdateState(20);
                            oppositeoperaCom.UpdateState(20);
                            //对局断线重连  现场处理到此
                            canNext = false;
                            TableCallGameReady gameReady = ((TableCallGameReadyPackage)(handleObj.registerObj)).result;
                            // The ready payload is kept on the manager as well as passed to the
                            // coroutine, so other code can read it after the coroutine ends.
                            MonoSingleton<GoFastChipManager>.Instance.gameReady = gameReady;
                            StartCoroutine(GameReadyHandler(gameReady));
                            lockCards = false;
                            // The play mode is set to "bdk" for the next round.
                            MonoSingleton<TableManager>.Instance.CurPlayMode = "bdk"; //自己的下一局：改为普通抢占模式
                            MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;//先加上，如果当前时直接进入开始的话，就变为false
                            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;

                            // return, not break, skips the canNext = true after the switch, so no
                            // later message is handled until other code reopens the gate.
                            return;
                        // game_start does not close the gate: its break reaches the canNext = true
                        // after the switch, so the next message can be handled straight away.
                        case "game_start":
                            EventCenter.Instance.SendEvent(EventID.OnContinueCountText);
                            TableCallGameStart gameStart = ((TableCallGameStartPackage)(handleObj.registerObj)).result;
                            MonoSingleton<GoFastChipManager>.Instance.ccrc = gameStart.stat.ccrc;
                            MonoSingleton<GoFastChipManager>.Instance.canJiabei = gameStart.canJiabei;
                            MonoSingleton<GoFastChipManager>.Instance.canShowDesignationAni = false;
                            MonoSingleton<LobbyMgr>.Instance.isQuickStart = false;
                            // All four seat components move to state 30.
                            myoperaCom.UpdateState(30);
                            leftoperaCom.UpdateState(30);
                            rightoperaCom.UpdateState(30);
                            oppositeoperaCom.UpdateState(30);
                            break;
                        // The resurgence gift window is closed only if it is open. Of the per-seat
                        // xuzhan markers, only those of the three other players are hidden here.
                        case "next":
                            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGoFastChipResurgencesGiftView>())
                            {
                                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGoFastChipResurgencesGiftView>();
                            }
                            leftoperaCom.playerinfo.xuzhan.SetActiveEx(false);
                            rightoperaCom.playerinfo.xuzhan.SetActiveEx(false);
                            oppositeoperaCom.playerinfo.xuzhan.SetActiveEx(false);

                            canNext = false;
                            //对局断线重连  现场处理到此
                            MonoSingleton<GoFastChipManager>.Instance.topcards = null;
                            // The payload is kept in the callNext field as well as passed to
                            // NextHandler.
                            callNext = ((TableCallNextPackage)(handleObj.registerObj)).result;

                            // The chongZhiZhong and zhifuZhong text animations of the three other
                            // seats are stopped.
                            leftoperaCom.playerinfo.chongZhiZhongText.Stop();
                            leftoperaCom.playerinfo.zhifuZhongText.Stop();
                            rightoperaCom.playerinfo.chongZhiZhongText.Stop();
                            rightoperaCom.playerinfo.zhifuZhongText.Stop();
                            oppositeoperaCom.playerinfo.chongZhiZhongText.Stop();
                            oppositeoperaCom.playerinfo.zhifuZhongText.Stop();

                            StartCoroutine(NextHandler(callNext));
                            // As in game_ready, the return leaves the gate closed while
                            // NextHandler runs.
                            return;
                        // card applies one player's play. Exactly one seat branch runs, chosen by
                        // matching the message's absolute seatId against the four cached seat ids.
                        case "card":
                            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGoFastChipResurgencesGiftView>())
                            {
                                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGoFastChipResurgencesGiftView>();
                            }
                            leftoperaCom.playerinfo.xuzhan.SetActiveEx(false);
                            rightoperaCom.playerinfo.xuzhan.SetActiveEx(false);
                            oppositeoperaCom.playerinfo.xuzhan.SetActiveEx(false);

                            //对局断线重连  现场处理到此
                            TableCallCard tableCallCard = ((TableCallCardPackage)(handleObj.registerObj)).result;
                            // The ccrc from this play replaces the stored one.
                            MonoSingleton<GoFastChipManager>.Instance.ccrc = tableCallCard.stat.ccrc;
                            lockCards = false;
                            // SeatCardNum stays 0 when seatId matches none of the four seats,
                            // which also keeps the low-cards music below from playing.
                            int SeatCardNum = 0;
                            if (tableCallCard.seatId == MonoSingleton<GoFastChipManager>.Instance.mySeatId)
                            {
                                // Any coroutine stored in _coroutine is stopped before the local
                                // hand is redrawn. A null field is skipped, because StopCoroutine
                                // is not called with null.
                                if (_coroutine != null)
                                {
                                    StopCoroutine(_coroutine);
                                }

                                MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                                List<int> myCards = tableCallCard.handCards;
                                SeatCardNum = myCards.Count;
                                // The bomb list is rebuilt from the hand the server sent, so it
                                // always matches the cards now held.
                                mycardZhaList = GoFastCardHelper.FindZhadanList(myCards);
                                myoperaCom.TiChuPaiHide();
                                myoperaCom.playerinfo.SetCardCount(SeatCardNum);
                                // The last two arguments tell OutCardsHandler whether this play
                                // empties the hand and whether hosting is on.
                                myoperaCom.OutCardsHandler(tableCallCard.cards, mycardslist, _cardPrefab_M, tableCallCard.handCards.Count == 0, tuoguan);
                                tipCom.ShowNormalTip(false);
                                //播放特殊牌型提示音
                                myoperaCom.ShowLastCardsVoice(myCards.Count);
                                _GoFastChipTableFxCtrl.PlayGoFastBombStandbyFx(false, 0);
                                EventCenter.Instance.SendEvent(EventID.PlaySoundEvent);
                                // An empty hand means the local player has just played the last
                                // cards.
                                if (tableCallCard.handCards.Count == 0)
                                {
                                    int keyValue = 0;
                                    // GetBombType classifies the played cards and writes keyValue
                                    // as an out value, which is not used here. Types 2 and below
                                    // play the finish effect at once. Types 3 to 5 wait 1.83
                                    // seconds and types above 5 wait 4.50 seconds. For example,
                                    // type 6 waits 4.50 seconds, type 3 waits 1.83 seconds and
                                    // type 2 does not wait.
                                    int type = GoFastCardHelper.GetBombType(tableCallCard.cards, out keyValue);
                                    if (type > 2)
                                    {
                                        float WaitTime = 1.83f;
                                        if (type > 5)
                                        {
                                            WaitTime = 4.50f;
                                        }
                                        // The finish effect and the "dawanla" effect both run
                                        // inside the delayed callback, so both wait the full
                                        // WaitTime.
                                        GameCommon.DelayExecute(WaitTime, delegate (object[] obj)
                                        {
                                            DaWanLeEffect(MonoSingleton<GoFastChipManager>.Instance.myGender);
                                            GoFastChipTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", myoperaCom.playerinfo.fixPos, 2f);
                                        }, null);
                                    }
                                    else
                                    {
                                        DaWanLeEffect(MonoSingleton<GoFastChipManager>.Instance.myGender);
                                        GoFastChipTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", myoperaCom.playerinfo.fixPos, 2f);
                                    }
                                    // The hand is redrawn with the empty list so no stale cards
                                    // stay on screen.
                                    UpdateMyHandCards(myCards);
                                }
                                else
                                {
                                    // FitHandCards runs before UpdateMyHandCards, so the layout is
                                    // adjusted before the cards are redrawn.
                                    FitHandCards(myCards);
                                    UpdateMyHandCards(myCards);
                                }
                            }
                            else if (tableCallCard.seatId == MonoSingleton<GoFastChipManager>.Instance.leftSeatId)
                            {
                                // The seat's previous play is cleared before the new cards are
                                // drawn, and its alarm is hidden.
                                leftoperaCom.ClearOutCards();
                                leftoperaCom.NaozhongHide();
                                // The remaining card count is stored on tipCom and also copied to
                                // SeatCardNum for the low-cards check after the branch.
                                tipCom.leftSeatCard = tableCallCard.handCards.Count;
                                SeatCardNum = tipCom.leftSeatCard;
                                leftoperaCom.OutCardsHandler(tableCallCard.cards, _cardPrefab_M, false);
                                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                                // When the hand is empty, the finish effect plays at once for the
                                // other players, without the bomb-type delay used for the local
                                // player.
                                if (tableCallCard.handCards.Count == 0)
                                {
                                    DaWanLeEffect(MonoSingleton<GoFastChipManager>.Instance.leftGender);
                                    GoFastChipTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftoperaCom.playerinfo.fixPos, 2f);
                                }

                            }
                            else if (tableCallCard.seatId == MonoSingleton<GoFastChipManager>.Instance.rightSeatId)
                            {
                                // Same steps as the left seat, applied to the right seat and its
                                // rightSeatCard count.
                                rightoperaCom.ClearOutCards();
                                rightoperaCom.NaozhongHide();
                                tipCom.rightSeatCard = tableCallCard.handCards.Count;
                                SeatCardNum = tipCom.rightSeatCard;
                                rightoperaCom.OutCardsHandler(tableCallCard.cards, _cardPrefab_M, false);
                                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                                if (tableCallCard.handCards.Count == 0)
                                {
                                    DaWanLeEffect(MonoSingleton<GoFastChipManager>.Instance.rightGender);
                                    GoFastChipTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightoperaCom.playerinfo.fixPos, 2f);
                                }
                            }
                            else if (tableCallCard.seatId == MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId)
                            {
                                // Same steps as the left seat, applied to the opposite seat and
                                // its oppositeSeatCard count.
                                oppositeoperaCom.ClearOutCards();
                                oppositeoperaCom.NaozhongHide();
                                tipCom.oppositeSeatCard = tableCallCard.handCards.Count;
                                SeatCardNum = tipCom.oppositeSeatCard;
                                oppositeoperaCom.OutCardsHandler(tableCallCard.cards, _cardPrefab_M, false);
                                oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
                                if (tableCallCard.handCards.Count == 0)
                                {
                                    DaWanLeEffect(MonoSingleton<GoFastChipManager>.Instance.oppositeGender);
                                    GoFastChipTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", oppositeoperaCom.playerinfo.fixPos, 2f);
                                }
                            }

                            // Only 1 or 2 remaining cards start the low-cards music; 0 is left out
                            // because an empty hand is handled by the finish effect. For example,
                            // a play that leaves 2 cards plays the music, while one that leaves 3
                            // or 0 does not.
                            if (SeatCardNum <= 2 && SeatCardNum > 0)
                            {
                                SoundMgr.Instance.PlayBGAudio("bgm_table_left2", false, true);
                            }

                            // card reopens the gate itself, and the canNext = true after the
                            // switch sets it again.
                            canNext = true;
                            break;
                        // game_win resets curSendCardCCRC to -1 and clears the reconnect flag.
                        case "game_win":
                            curSendCardCCRC = -1;
                            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                            Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD();
                            MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                            // Every seat's robot flag is set to 0 and hosting is turned off
                            // locally, so all four heads go back to normal.
                            MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.mySeatId].robot = 0;
                            MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.leftSeatId].robot = 0;
                            MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.rightSeatId].robot = 0;
                            MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId].robot = 0;

                            myoperaCom.TuoguanHandler(false);
                            tuoguan = false;
                            myoperaCom.playerinfo.ChangeAiHeadShow(false);
                            leftoperaCom.playerinfo.ChangeAiHeadShow(false);
                            rightoperaCom.playerinfo.ChangeAiHeadShow(false);
                            oppositeoperaCom.playerinfo.ChangeAiHeadShow(false);

                            // The same text animations that next stops are also stopped here.
                            leftoperaCom.playerinfo.chongZhiZhongText.Stop();
                            leftoperaCom.playerinfo.zhifuZhongText.Stop();
                            rightoperaCom.playerinfo.chongZhiZhongText.Stop();
                            rightoperaCom.playerinfo.zhifuZhongText.Stop();
                            oppositeoperaCom.playerinfo.chongZhiZhongText.Stop();
                            oppositeoperaCom.playerinfo.zhifuZhongText.Stop();

                            TableCallGameWin gameWin = ((TableCallGameWinPackage)(handleObj.registerObj)).result;
                            // gameNum and playUserIds from the result are stored on the manager.
                            MonoSingleton<GoFastChipManager>.Instance.gameNum = gameWin.gameNum;
                            MonoSingleton<GoFastChipManager>.Instance.playUserIds = gameWin.playUserIds;
                            // closeDoor lists absolute seat ids. Each id plays the PlayGuanMen
                            // effect on its matching component, with position index 1 for the
                            // local player, 2 for right, 3 for opposite and 4 for left. The voice
                            // plays once per list entry, even when the id matches no seat. For
                            // example, [2, 4] with the user in seat 1 plays the right effect
                            // (index 2) and the left effect (index 4) and the voice twice.
                            List<int> ds = gameWin.closeDoor;
                            if (ds.Count > 0)
                            {
                                for (int i = 0; i < ds.Count; i++)
                                {
                                    int seat = ds[i];
                                    if (seat == MonoSingleton<GoFastChipManager>.Instance.leftSeatId)
                                    {
                                        _GoFastChipTableFxCtrl.PlayFx_PlayGuanMen(leftoperaCom.fxUiPosTran, 4);
                                    }
                                    if (seat == MonoSingleton<GoFastChipManager>.Instance.rightSeatId)
                                    {
                                        _GoFastChipTableFxCtrl.PlayFx_PlayGuanMen(rightoperaCom.fxUiPosTran, 2);
                                    }
                                    if (seat == MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId)
                                    {
                                        _GoFastChipTableFxCtrl.PlayFx_PlayGuanMen(oppositeoperaCom.fxUiPosTran, 3);
                                    }
                                    if (seat == MonoSingleton<GoFastChipManager>.Instance.mySeatId)
                                    {
                                        _GoFastChipTableFxCtrl.PlayFx_PlayGuanMen(myoperaCom.fxUiPosTran, 1);
                                    }
                                    SoundMgr.Instance.PlayVoice("guanmen1");
                                }
                            }
                            // The gate reopens at once, so game_win does not wait for its effects
                            // to finish.
                            canNext = true;
                            break;
                        case "rb":
                            // Robot updates are ignored until table_info has set tableInfo. This
                            // return leaves canNext at the true value it had when the message was
                            // taken.
                            if (MonoSingleton<GoFastChipManager>.Instance.tableInfo == null)
                            {
                                return;
                            }
                            TableCallRobot tableCallRobot = ((TableCallRbPackage)(handleObj.registerObj)).result;
                            // robots is indexed by absolute seat id minus 1, so seat 3 reads
                            // robots[2]. ToString().ToLower() turns a boolean true or the text
                            // "True" or "true" into "true"; any other value counts as not hosted.
                            bool isAi = tableCallRobot.robots[MonoSingleton<GoFastChipManager>.Instance.mySeatId - 1].ToString().ToLower() == "true";
                            // The local hosting state is applied whichever seat the message names,
                            // and it is also kept in the tuoguan field.
                            myoperaCom.TuoguanHandler(isAi);
                            myoperaCom.playerinfo.ChangeAiHeadShow(isAi);
                            tuoguan = isAi;
                            // Cards are deselected and grayed only when the message names the
                            // local seat.
                            if (tableCallRobot.seatId == MonoSingleton<GoFastChipManager>.Instance.mySeatId)
                            {
                                foreach (var cardItem in mycardslist)
                                {
                                    cardItem.SetSelected(selected: false);

                                    cardItem.SetCardGray(isAi);
                                }
                            }
                            // The other three heads are refreshed from the same array by their own
                            // absolute seat ids.
                            bool leftisAi = tableCallRobot.robots[MonoSingleton<GoFastChipManager>.Instance.leftSeatId - 1].ToString().ToLower() == "true";
                            leftoperaCom.playerinfo.ChangeAiHeadShow(leftisAi);

                            bool rightisAi = tableCallRobot.robots[MonoSingleton<GoFastChipManager>.Instance.rightSeatId - 1].ToString().ToLower() == "true";
                            rightoperaCom.playerinfo.ChangeAiHeadShow(rightisAi);

                            bool oppositeisAi = tableCallRobot.robots[MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId - 1].ToString().ToLower() == "true";

                            oppositeoperaCom.playerinfo.ChangeAiHeadShow(oppositeisAi);
                            canNext = true;
                            break;
                        // The payload is stored in bombChargeInfos and also passed to SetDicWin,
                        // keyed by the bomb seat converted to its relative position. Its
                        // reviveBundle replaces the stored revive info.
                        case "bomb_charge":
                            TableRunBombChargeCmdResult tableRunBombChargeCmdResult = ((TableRunBombChargePackage)(handleObj.registerObj)).result;
                            MonoSingleton<GoFastChipManager>.Instance.bombChargeInfos = tableRunBombChargeCmdResult.bombChargeInfo;
                            MonoSingleton<GoFastChipManager>.Instance.SetDicWin(MonoSingleton<GoFastChipManager>.Instance.SeatIdToIntSeatPosition(tableRunBombChargeCmdResult.bombSeatId), tableRunBombChargeCmdResult);
                            Singleton<GoFastContrlMgr>.Instance.GoFastMatchReviveInfo = tableRunBombChargeCmdResult.reviveBundle;
                            // The gate reopens right after BoomChargeHandler starts, so later
                            // messages can be handled while it is still running.
                            StartCoroutine(BoomChargeHandler(tableRunBombChargeCmdResult));
                            canNext = true;
                            break;
                        case "bomb_charge_result":
                            TableRunBombChargeResultCmdResult tableRunBombChargeResultCmdResult = ((TableRunBombChargeResultPackage)(handleObj.registerObj)).result;
                            // BombChargeResultHandler runs before the gate reopens.
                            BombChargeResultHandler(tableRunBombChargeResultCmdResult);
                            canNext = true;
                            break;
                    }
                    // Every case that ends with break reaches this line. game_ready, next, and rb
                    // while tableInfo is null return before it.
                    canNext = true;
                }
                else if (handleObj.Name.Equals("room"))
                {
                    // A room action not listed here is dequeued and ignored without changing the
                    // gate.
                    switch (handleObj.ActionName)
                    {

                        // chip_bdk_match_end clears the table state, closes the gate and shows the
                        // match result.
                        case "chip_bdk_match_end":
                            {
                                ClearDatas();
                                curSendCardCCRC = -1;
                                MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                                myoperaCom.playerinfo.HideSelfRootOnEnd();
                                // The "shifojixu" popup is hidden.
                                DDZ_2024_UI_biaodeikuai_shifojixu.SetActiveEx(false);//隐藏标的弹窗
                                CancelSelectCards();
                                Singleton<GoFastContrlMgr>.Instance.isReconnectRevive = false;
                                rightoperaCom.playerinfo.ShowShouChu(false);
                                leftoperaCom.playerinfo.ShowShouChu(false);
                                oppositeoperaCom.playerinfo.ShowShouChu(false);
                                myoperaCom.playerinfo.ShowShouChu(false);
                                // The DDZSendMagicView window is closed only if it is open.
                                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZSendMagicView>())
                                {
                                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>();//关闭赠送道具
                                }
                                MonoSingleton<GoFastChipManager>.Instance.isPlayrGameWin = false;
                                Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD();
                                // The gate is closed here and stays closed after this branch,
                                // while GameWinHandler runs.
                                canNext = false;
                                _GoFastChipTableFxCtrl.PlayGoFastBombStandbyFx(false, 0);
                                GoFastChipJiesuanMgr.Instance.isKeepWin = false;
                                // The payload has the same result type as game_win and is kept in
                                // gameWinData for later use.
                                TableCallGameWin gameWin = ((TableCallGameWinPackage)(handleObj.registerObj)).result;
                                MonoSingleton<GoFastChipManager>.Instance.gameWinData = gameWin;
                                MonoSingleton<GoFastChipManager>.Instance.playUserIds = gameWin.playUserIds;
                                // seat1 to seat4 are object lists. Element 3 of each is converted
                                // to a long and added in seat order, so finalWinLoseChip index 0
                                // holds seat 1. A list shorter than four entries, or a value
                                // Convert.ToInt64 cannot convert, throws.
                                var seatList = new List<List<object>>();
                                MonoSingleton<GoFastChipManager>.Instance.finalWinLoseChip = new List<long>();

                                seatList.Add(gameWin.seat1);
                                seatList.Add(gameWin.seat2);
                                seatList.Add(gameWin.seat3);
                                seatList.Add(gameWin.seat4);
                                for (int i = 0; i < seatList.Count; i++)
                                {
                                    MonoSingleton<GoFastChipManager>.Instance.finalWinLoseChip.Add(System.Convert.ToInt64(seatList[i][3]));
                                }
                                // ON_GOFAST_CHIP_MATCH_END is sent only after finalWinLoseChip is
                                // complete.
                                EventCenter.Instance.SendEvent(EventID.ON_GOFAST_CHIP_MATCH_END);

                                myoperaCom.playerinfo.ChangeAiHeadShow(false);
                                leftoperaCom.playerinfo.ChangeAiHeadShow(false);
                                rightoperaCom.playerinfo.ChangeAiHeadShow(false);
                                oppositeoperaCom.playerinfo.ChangeAiHeadShow(false);
                                leftoperaCom.playerinfo.chongZhiZhongText.Stop();
                                leftoperaCom.playerinfo.zhifuZhongText.Stop();
                                rightoperaCom.playerinfo.chongZhiZhongText.Stop();
                                rightoperaCom.playerinfo.zhifuZhongText.Stop();
                                oppositeoperaCom.playerinfo.chongZhiZhongText.Stop();
                                oppositeoperaCom.playerinfo.zhifuZhongText.Stop();

                                // Each of the three other seats shows element 1 of the list for
                                // its own absolute seat. For example, a leftSeatId of 2 reads
                                // gameWin.seat2[1]. The local player's gold is not updated in this
                                // branch.
                                switch (MonoSingleton<GoFastChipManager>.Instance.leftSeatId)
                                {
                                    case 1:
                                        leftoperaCom.playerinfo.UpdatePlayerNormalGold(System.Convert.ToInt64(gameWin.seat1[1]), false);
                                        break;
                                    case 2:
                                        leftoperaCom.playerinfo.UpdatePlayerNormalGold(System.Convert.ToInt64(gameWin.seat2[1]), false);
                                        break;
                                    case 3:
                                        leftoperaCom.playerinfo.UpdatePlayerNormalGold(System.Convert.ToInt64(gameWin.seat3[1]), false);
                                        break;
                                    case 4:
                                        leftoperaCom.playerinfo.UpdatePlayerNormalGold(System.Convert.ToInt64(gameWin.seat4[1]), false);
                                        break;
                                }
                                switch (MonoSingleton<GoFastChipManager>.Instance.rightSeatId)
                                {
                                    case 1:
                                        rightoperaCom.playerinfo.UpdatePlayerNormalGold(System.Convert.ToInt64(gameWin.seat1[1]), false);
                                        break;
                                    case 2:
                                        rightoperaCom.playerinfo.UpdatePlayerNormalGold(System.Convert.ToInt64(gameWin.seat2[1]), false);
                                        break;
                                    case 3:
                                        rightoperaCom.playerinfo.UpdatePlayerNormalGold(System.Convert.ToInt64(gameWin.seat3[1]), false);
                                        break;
                                    case 4:
                                        rightoperaCom.playerinfo.UpdatePlayerNormalGold(System.Convert.ToInt64(gameWin.seat4[1]), false);
                                        break;
                                }
                                switch (MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId)
                                {
                                    case 1:
                                        oppositeoperaCom.playerinfo.UpdatePlayerNormalGold(System.Convert.ToInt64(gameWin.seat1[1]), false);
                                        break;
                                    case 2:
                                        oppositeoperaCom.playerinfo.UpdatePlayerNormalGold(System.Convert.ToInt64(gameWin.seat2[1]), false);
                                        break;
                                    case 3:
                                        oppositeoperaCom.playerinfo.UpdatePlayerNormalGold(System.Convert.ToInt64(gameWin.seat3[1]), false);
                                        break;
                                    case 4:
                                        oppositeoperaCom.playerinfo.UpdatePlayerNormalGold(System.Convert.ToInt64(gameWin.seat4[1]), false);
                                        break;
                                }


                                // A winSeatId of 0 or less plays no winner animation.
                                if (gameWin.winSeatId > 0)
                                {
                                    if (gameWin.winSeatId == MonoSingleton<GoFastChipManager>.Instance.mySeatId)
                                    {
                                        // winSeqDict is keyed by the seat id as a string. A
                                        // missing key leaves touyouTime at 0.
                                        gameWin.winSeqDict.TryGetValue(MonoSingleton<GoFastChipManager>.Instance.mySeatId.ToString(), out int touyouTime);
                                        myoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touyouDabaichuiEffectPrefab, _touYouAniNode, touyouTime);
                                    }
                                    else if (gameWin.winSeatId == MonoSingleton<GoFastChipManager>.Instance.leftSeatId)
                                    {
                                        gameWin.winSeqDict.TryGetValue(MonoSingleton<GoFastChipManager>.Instance.leftSeatId.ToString(), out int touyouTime);
                                        leftoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touyouDabaichuiEffectPrefab, _touYouAniNode, touyouTime);
                                    }
                                    else if (gameWin.winSeatId == MonoSingleton<GoFastChipManager>.Instance.rightSeatId)
                                    {
                                        gameWin.winSeqDict.TryGetValue(MonoSingleton<GoFastChipManager>.Instance.rightSeatId.ToString(), out int touyouTime);
                                        rightoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touyouDabaichuiEffectPrefab, _touYouAniNode, touyouTime);
                                    }
                                    else if (gameWin.winSeatId == MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId)
                                    {
                                        gameWin.winSeqDict.TryGetValue(MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId.ToString(), out int touyouTime);
                                        oppositeoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touyouDabaichuiEffectPrefab, _touYouAniNode, touyouTime);
                                    }
                                }

                                // GameWinHandler receives true as its second argument.
                                StartCoroutine(GameWinHandler(gameWin, true));

                                // The user info request is sent 3 seconds later.
                                GameCommon.DelayExecute(3, (object[] obj) =>
                                {
                                    Singleton<UpdateUserData>.Instance.SendMsg_UserInfo();
                                }, null);

                                MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                            }
                            break;
                        // A new match resets curRound to 1 and replaces PlayerInfos with the list
                        // from the start result.
                        case "bdk_match_start":
                            Singleton<GoFastContrlMgr>.Instance.goFastMatchStartResult = ((GoFastMatchStartPackage)(handleObj.registerObj)).result;
                            Singleton<GoFastContrlMgr>.Instance.curMatchType = Singleton<GoFastContrlMgr>.Instance.goFastMatchStartResult.matchType;
                            Singleton<GoFastContrlMgr>.Instance.curRound = 1;
                            Singleton<GoFastContrlMgr>.Instance.curJackpot = Singleton<GoFastContrlMgr>.Instance.goFastMatchStartResult.jackpot;
                            Singleton<GoFastContrlMgr>.Instance.PlayerInfos = Singleton<GoFastContrlMgr>.Instance.goFastMatchStartResult.playerInfos;
                            // The right button on tipCom is hidden before OnGoFastMatchStart runs.
                            tipCom.SetRightBtnShow(false);
                            OnGoFastMatchStart();
                            break;
                        case "bdk_match_round_start":
                            Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundStartResult = ((GoFastMatchRoundStartPackage)(handleObj.registerObj)).result;
                            Singleton<GoFastContrlMgr>.Instance.curMatchType = Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundStartResult.matchType;
                            Singleton<GoFastContrlMgr>.Instance.curRound = Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundStartResult.currentRound;
                            Singleton<GoFastContrlMgr>.Instance.curRoundScore = Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundStartResult.roundScore;
                            // Each pending hpDelta is added to hp and then set to 0, so a later
                            // round start cannot add it twice. For example, hp 3 with hpDelta -1
                            // becomes hp 2 with hpDelta 0.
                            foreach (var item in Singleton<GoFastContrlMgr>.Instance.PlayerInfos)
                            {
                                if (item.hpDelta != 0)
                                {
                                    item.hp += item.hpDelta;
                                    item.hpDelta = 0;
                                }
                            }
                            // topcards is cleared and the popup is hidden before
                            // MatchRoundStartHandler runs.
                            MonoSingleton<GoFastChipManager>.Instance.topcards = null;
                            DDZ_2024_UI_biaodeikuai_shifojixu.SetActiveEx(false);//隐藏标的弹窗
                            StartCoroutine(MatchRoundStartHandler());
                            break;
                        case "bdk_match_round_end":
                            // A round end clears enterTableEffectResult and the reconnect flag,
                            // then takes player and revive info from the round-end result.
                            MonoSingleton<TableManager>.Instance.enterTableEffectResult = null;
                            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                            Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundEndResult = ((GoFastMatchRoundEndPackage)(handleObj.registerObj)).result;
                            Singleton<GoFastContrlMgr>.Instance.PlayerInfos = Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundEndResult.playerInfos;
                            Singleton<GoFastContrlMgr>.Instance.GoFastMatchReviveInfo = Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundEndResult.reviveInfo;
                            // 清除不走牌显示
                            leftoperaCom.HideBuchu();
                            // Only the three other seats are cleared here; the local seat
                            // component is not touched.
                            rightoperaCom.HideBuchu();
                            oppositeoperaCom.HideBuchu();
                            StartCoroutine(OnGoFastRoundEnd());
                            break;
                        case "bdk_revive_charging":
                            // The charging seat and its countdown are passed to
                            // SetPlayerZhifuzhong.
                            Singleton<GoFastContrlMgr>.Instance.goFastReviveChargingResult = ((GoFastReviveChargingPackage)(handleObj.registerObj)).result;
                            SetPlayerZhifuzhong(Singleton<GoFastContrlMgr>.Instance.goFastReviveChargingResult.seatId, Singleton<GoFastContrlMgr>.Instance.goFastReviveChargingResult.countDown);
                            {
                                // The analytics parameters come in key and value pairs: card1 room
                                // id, card2 user id, card3 charging seat, card4 the constant
                                // "Get", card5 local seat.
                                string[] param = new string[10] { "card1", Singleton<GoFastContrlMgr>.Instance.GRRoomId.ToString(), "card2", UserData.Instance.userId.ToString(), "card3", Singleton<GoFastContrlMgr>.Instance.goFastReviveChargingResult.seatId.ToString(), "card4", "Get", "card5", MonoSingleton<GoFastChipManager>.Instance.mySeatId.ToString() };
                                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "Bdk_chip_revive_charging", param);
                            }
                            break;
                        case "bdk_revive_res":
                            GoFastReviveResResult goFastReviveResResult = ((GoFastReviveResPackage)(handleObj.registerObj)).result;
                            // ReviveHandler runs before tracking. Here card3 is the local seat,
                            // card4 the seat from the result and card5 its isRevived value as
                            // text.
                            ReviveHandler(goFastReviveResResult);
                            {
                                string[] param = new string[10] { "card1", Singleton<GoFastContrlMgr>.Instance.GRRoomId.ToString(), "card2", UserData.Instance.userId.ToString(), "card3", MonoSingleton<GoFastChipManager>.Instance.mySeatId.ToString(), "card4", goFastReviveResResult.seatId.ToString(), "card5", goFastReviveResResult.isRevived.ToString() };
                                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "Bdk_chip_revive_res", param);
                            }
                            break;
                        // check_online is answered with a check-online request for the stored
                        // GRRoomId.
                        case "check_online":
                            Singleton<GoFastContrlMgr>.Instance.SendGoFastCheckOnlineReq(Singleton<GoFastContrlMgr>.Instance.GRRoomId);
                            break;
                        // bdk_match_info replaces the stored match state, room id and minimum
                        // chip, then hides the return and right buttons and shows the match type.
                        case "bdk_match_info":
                            GoFastMatchInfoResult goFastMatchInfoResult = ((GoFastMatchInfoPackage)(handleObj.registerObj)).result;
                            Singleton<GoFastContrlMgr>.Instance.curMatchType = goFastMatchInfoResult.matchType;
                            Singleton<GoFastContrlMgr>.Instance.curRound = goFastMatchInfoResult.currentRound;
                            Singleton<GoFastContrlMgr>.Instance.curJackpot = goFastMatchInfoResult.jackpot;
                            Singleton<GoFastContrlMgr>.Instance.GoFastMatchReviveInfo = goFastMatchInfoResult.reviveInfo;
                            Singleton<GoFastContrlMgr>.Instance.PlayerInfos = goFastMatchInfoResult.playerInfos;
                            Singleton<GoFastContrlMgr>.Instance.curRoundScore = goFastMatchInfoResult.roundScore;
                            Singleton<GoFastContrlMgr>.Instance.GRRoomId = goFastMatchInfoResult.roomId;
                            Singleton<GoFastContrlMgr>.Instance.chipModeMinChip = goFastMatchInfoResult.minChip;
                            tipCom.SetRightBtnShow(false);
                            topCom.SetReturnBtnShow(false);
                            topCom.SetTopLeftMatchTypeShow(true);
                            DDZ_2024_UI_biaodeikuai_shifojixu.SetActiveEx(false);//隐藏标的弹窗
                            // Seat data and the reward text are reapplied only when
                            // isReconnectRevive is set.
                            if (Singleton<GoFastContrlMgr>.Instance.isReconnectRevive)
                            {
                                SetSeatData(goFastMatchInfoResult.seat1, goFastMatchInfoResult.seat2, goFastMatchInfoResult.seat3, goFastMatchInfoResult.seat4);
                                topCom.ShowRewardText();
                                topCom.RefreshRewardText();
                            }
                            //重连复活 特殊处理
                            for (int a = 0; a < Singleton<GoFastContrlMgr>.Instance.PlayerInfos.Count; a++)
                            {
                                GoFastPlayerInfo playerInfo = Singleton<GoFastContrlMgr>.Instance.PlayerInfos[a];
                                // Only the local player's entry is checked; any other player with
                                // reviving set is skipped.
                                if (playerInfo.userId == UserData.Instance.userId)
                                {
                                    if (playerInfo.reviving == 1)
                                    {
                                        // The end time is the current realtimeSinceStartup plus
                                        // the timeout. For example, 100.0 plus 15 gives 115.0. The
                                        // raw timeout is also kept as MyReviveCountDown before the
                                        // revive view opens.
                                        Singleton<GoFastContrlMgr>.Instance.GoFastResurgenceGiftEndTime = Time.realtimeSinceStartup + playerInfo.timeout;
                                        Singleton<GoFastContrlMgr>.Instance.MyReviveCountDown = playerInfo.timeout;
                                        Singleton<GoFastContrlMgr>.Instance.GoFastChipEnterRevive();
                                    }
                                }
                            }
                            break;
                        case "round_flow":
                            // The round flow text is stored, the total chip change is converted to
                            // a display string, and then BDK_MATCH_END is sent.
                            XLRoundFlowInfo tableCallRoundFlowGoFastChipTipResult = ((TableCallRoundFlowGoFastChipPackage)(handleObj.registerObj)).result;
                            MonoSingleton<GoFastChipManager>.Instance.scoreString = tableCallRoundFlowGoFastChipTipResult.roundFlow;
                            MonoSingleton<GoFastChipManager>.Instance.currentCoin = GameCommon.ConvertLongNum2DisplayStrStore(tableCallRoundFlowGoFastChipTipResult.totalDeltaChip);
                            EventCenter.Instance.SendEvent(EventID.BDK_MATCH_END);
                            break;
                        case "bdk_continue":
                            // ContinueHandler runs first, and then the popup is hidden.
                            GoFastChipContinueInfo goFastChipContinue = ((GoFastChipContinuePackage)(handleObj.registerObj)).result;
                            ContinueHandler(goFastChipContinue);
                            DDZ_2024_UI_biaodeikuai_shifojixu.SetActiveEx(false);//隐藏标的弹窗
                            break;
                    }
                }
            }
        }
    }
}
