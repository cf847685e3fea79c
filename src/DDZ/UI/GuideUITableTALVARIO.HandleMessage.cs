/*
 * Handles queued table messages one at a time on the guide table view. Each call takes the next
 * TMsgBody from TALVARIOManager.actionList and routes it by Name and then by ActionName. Its data
 * goes into shared state on the TALVARIOManager singleton, the player heads and the operation
 * components. A canNext flag acts as a gate: a handler sets it false, starts coroutines or delayed
 * callbacks, and sets it true when done, so later messages wait until the current one has finished
 * on screen. Seat ids from the server (1–4) are turned into my, left, right and opposite positions
 * when table_info arrives. The seat-based handlers that follow depend on that mapping.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FMODUnity;
using Newtonsoft.Json;
using QFramework;
using Spine.Unity;
using EvmeTia;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
  public partial class GuideUITableTALVARIO : UITableBaseView
  {
    /// <summary>
    /// Takes at most one queued message per call, and only when canNext is true. An empty queue or
    /// a closed gate makes the call return without doing anything, so it has to be called again and
    /// again for the queue to drain.
    /// </summary>
    public void HandleMessage()
    {
      if (MonoSingleton<TALVARIOManager>.Instance.actionList.Count > 0)
      {
        if(!canNext){
          return;//如果本条正在执行,等执行完并且canNext=true时再return
        }

        // The message is dequeued only after the gate check, so a blocked call leaves it at the
        // head of the queue for a later call.
        TMsgBody netpackage = MonoSingleton<TALVARIOManager>.Instance.actionList.Dequeue();
        QDebug.Log("==netpackage.ActionName==" + netpackage.ActionName);

        // table_info sets up the whole table: the seat mapping, the seat data per position,
        // genders and card recorder counts. It then returns without checking any table_call
        // action.
        if (netpackage.Name.Equals("table_info"))
        {
          GameObjectEx.SetActiveEx(this.guideUIComment.gameObject, true);

          // The branch leaves canNext false, so the queue stays paused after this return until the
          // flag is set true again.
          canNext = false;
          MonoSingleton<TALVARIOManager>.Instance.inQuene = false;
          // If registerObj is not a TableInfoPackage, the as cast yields null and reading .result
          // throws NullReferenceException. The same holds for every cast of this form below.
          DDZ.Table.TableInfo tableInfo = (netpackage.registerObj as TableInfoPackage).result;
          MonoSingleton<TALVARIOManager>.Instance.tableInfo = tableInfo;
          // Only a grab value of exactly 1 turns callModeGrab on. Any other value turns it off.
          MonoSingleton<TALVARIOManager>.Instance.callModeGrab = tableInfo.config.grab == 1;
          MonoSingleton<TALVARIOManager>.Instance.multi = MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.tableMultiTotal;
          // Takes the first jiabeiInfo entry whose userId matches the viewing player. If none
          // matches, myJiabeiInfo keeps its earlier value.
          for(int i=0;i<tableInfo.jiabeiInfo.Count;i++){
            if(tableInfo.jiabeiInfo[i].userId == MonoSingleton<GuideManager>.Instance.viewPlayerId){
              MonoSingleton<TALVARIOManager>.Instance.myJiabeiInfo = tableInfo.jiabeiInfo[i];
              break;
            }
          }
          // A new dictionary is built on each table_info and keyed by server seat id 1–4, so the
          // seat ids below index it directly.
          MonoSingleton<TALVARIOManager>.Instance.tableseatDict = new Dictionary<int, DDZ.Table.TableSeat>();
          MonoSingleton<TALVARIOManager>.Instance.tableseatDict.Add(1, MonoSingleton<TALVARIOManager>.Instance.tableInfo.seat1);
          MonoSingleton<TALVARIOManager>.Instance.tableseatDict.Add(2, MonoSingleton<TALVARIOManager>.Instance.tableInfo.seat2);
          MonoSingleton<TALVARIOManager>.Instance.tableseatDict.Add(3, MonoSingleton<TALVARIOManager>.Instance.tableInfo.seat3);
          MonoSingleton<TALVARIOManager>.Instance.tableseatDict.Add(4, MonoSingleton<TALVARIOManager>.Instance.tableInfo.seat4);
          // Turns the absolute seats into relative positions, going round the table in seat order.
          // For example, when the viewer sits in seat 2, right is 3, opposite is 4 and left is 1.
          // If the viewer is in no seat, the four ids keep their previous values.
          if (tableInfo.seat1.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
          {
            MonoSingleton<TALVARIOManager>.Instance.mySeatId = 1;
            MonoSingleton<TALVARIOManager>.Instance.rightSeatId = 2;
            MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId = 3;
            MonoSingleton<TALVARIOManager>.Instance.leftSeatId = 4;
          }
          else if (tableInfo.seat2.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
          {
            MonoSingleton<TALVARIOManager>.Instance.mySeatId = 2;
            MonoSingleton<TALVARIOManager>.Instance.rightSeatId = 3;
            MonoSingleton<TALVARIOManager>.Instance.leftSeatId = 1;
            MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId = 4;
          }
          else if (tableInfo.seat3.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
          {
            MonoSingleton<TALVARIOManager>.Instance.mySeatId = 3;
            MonoSingleton<TALVARIOManager>.Instance.rightSeatId = 4;
            MonoSingleton<TALVARIOManager>.Instance.leftSeatId = 2;
            MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId = 1;
          }
          else if (tableInfo.seat4.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
          {
            MonoSingleton<TALVARIOManager>.Instance.mySeatId = 4;
            MonoSingleton<TALVARIOManager>.Instance.rightSeatId = 1;
            MonoSingleton<TALVARIOManager>.Instance.leftSeatId = 3;
            MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId = 2;
          }
          // The keys 1001–1004 are paired with the SetDecoration calls below: 1001 mine, 1002
          // left, 1003 right, 1004 opposite. mySeatId and its neighbours must be keys in
          // tableseatDict, or these lookups throw KeyNotFoundException.
          MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001, MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.mySeatId]);// 对我方玩家的数据进行设置
          MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002, MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.leftSeatId]);
          MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003, MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.rightSeatId]);
          MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1004, MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId]);
          // Each clock gets the same key that was used for its position's seat data just above, so
          // that data must already be set.
          myoperaCom.tableClock.SetDecoration(1001);   // 设置玩家获取头像数据
          leftoperaCom.tableClock.SetDecoration(1002);
          rightoperaCom.tableClock.SetDecoration(1003);
          oppositeoperaCom.tableClock.SetDecoration(1004);

          // Genders are stored by relative position so that later code can pick per-position
          // assets without looking up seats again.
          MonoSingleton<TALVARIOManager>.Instance.myGender = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.mySeatId].sex;
          MonoSingleton<TALVARIOManager>.Instance.leftGender = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.leftSeatId].sex;
          MonoSingleton<TALVARIOManager>.Instance.rightGender = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.rightSeatId].sex;
          MonoSingleton<TALVARIOManager>.Instance.oppositeGender = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId].sex;

          // The three card recorder counts come from the viewer's own seat only.
          CardPlayerMgr.Instance.MyDayCardRecorderCount = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.mySeatId].cardNote;
          CardPlayerMgr.Instance.MyTimeCardRecorderCount = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.mySeatId].cardNoteByTimes;
          CardPlayerMgr.Instance.MyInfiniteCardRecorderCount = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.mySeatId].cardNoteInfinite;
          ShowRoomDesc();  
          myPlayerHead.SetMySeatInfo();
          // TableinfoHandler receives the same tableInfo that was stored on the manager above.
          StartCoroutine(TableinfoHandler(tableInfo));
          return;
        }

        // table_call messages are routed by ActionName. Any action not listed falls to default,
        // which only reopens the gate.
        if (netpackage.Name.Equals("table_call"))
        {
          string action = netpackage.ActionName;
          switch (action)
          {
            case "game_ready":
            {
              // Marks the player as in a game before the UI state changes and the ready coroutine
              // run.
              MonoSingleton<TALVARIOManager>.Instance.innerTable = 1;
              MonoSingleton<TALVARIOManager>.Instance.inGame = true;
              topCom.UpdateState(12);
              bottomCom.UpdateState(12);
              tipCom.UpdateState(12);
              myoperaCom.UpdateState(20);
              leftoperaCom.UpdateState(20);
              rightoperaCom.UpdateState(20);
              oppositeoperaCom.UpdateState(20);
              // The gate stays closed here. GameReadyHandler, started below, runs with further
              // messages held back.
              canNext = false;
              DDZ.Table.TableCallGameReady gameReady = (netpackage.registerObj as TableCallGameReadyPackage).result;
              MonoSingleton<TALVARIOManager>.Instance.gameReady = gameReady;
              // tchip is indexed by seat id minus one. For example, when the viewer is in seat 3,
              // left is 2, so the left head reads tchip[1]. The first argument to ResetPlayerTCoin
              // is true only for the viewer's own head.
              myPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<TALVARIOManager>.Instance.mySeatId - 1], true);
              leftPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<TALVARIOManager>.Instance.leftSeatId - 1], false);
              rightPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<TALVARIOManager>.Instance.rightSeatId - 1], false);
              oppositePlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId - 1], false);
              topCom.HideBaseCardShow();
              // Resets the shown card count to 54 at the start of the game, before any
              // central_card message lowers it.
              ShowCardNum(54);
              TuoguanStateSet(false);
              StartCoroutine(GameReadyHandler(gameReady));
              // Both flags are cleared once a game actually starts.
              MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
              Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
              break;
            }
            case "bankrupt":
            {
              canNext = false;
              DDZ.Table.XLBankruptInfo bankruptInfo = (netpackage.registerObj as TableCallBankruptPackage).result;
              MonoSingleton<TALVARIOManager>.Instance.bankruptInfo = bankruptInfo;
              // The timeout is lowered by one before it is shown. bankruptInfo is the same object
              // just stored on TALVARIOManager, so the stored value is lowered as well.
              bankruptInfo.bankruptTimeOut--;
              // Every seat in bankruptSeatIds gets the same timeout, already lowered by one. For
              // example, a received 10 is shown as 9 on each seat.
              foreach (int seatId in bankruptInfo.bankruptSeatIds)
              {
                SetPlayerChongzhizhong(seatId, bankruptInfo.bankruptTimeOut);
              }
              // The gate reopens at once because this action starts no coroutine.
              canNext = true;
              break;
            }
            case "bankrupt_process":
            {
              canNext = false;
              DDZ.Table.XLBankruptProcessPlayerInfo processPlayer = (netpackage.registerObj as TableCallBankruptProcessPackage).result.player;
              // Only states 0 and 3 change the UI. Any other state just reopens the gate.
              switch (processPlayer.bankruptState)
              {
                case 0:
                  SetPlayerNormal(processPlayer.seatId, processPlayer.userChips, processPlayer.goldenBellCount);
                  break;
                // State 3 shows the seat as having given up and then marks it bankrupt, by passing
                // a one-item seat list to the list-based SetPlayerBankrupt.
                case 3:
                  SetPlayerRenshu(processPlayer.seatId);
                  List<int> bankruptSeats = new List<int>();
                  bankruptSeats.Add(processPlayer.seatId);
                  SetPlayerBankrupt(bankruptSeats);
                  break;
              }
              canNext = true;
              break;
            }
            case "bankrupt_reset_time":
            {
              canNext = false;
              DDZ.Table.XLBankruptResetTimeInfo resetTimeInfo = (netpackage.registerObj as TableCallBankruptResetTimePackage).result;
              // The charging timeout from the message is shown as it arrives, without the minus
              // one that the bankrupt case applies.
              SetPlayerZhifuzhong(resetTimeInfo.seatId, resetTimeInfo.chargingTimeOut);
              canNext = true;
              break;
            }
            case "next":
            {
              canNext = false;
              // A new turn stops any charging or paying countdown text on the three other players'
              // heads. The viewer's own head is not touched.
              leftPlayerHead.chongZhiZhongText.Stop();
              leftPlayerHead.zhifuZhongText.Stop();
              rightPlayerHead.chongZhiZhongText.Stop();
              rightPlayerHead.zhifuZhongText.Stop();
              oppositePlayerHead.chongZhiZhongText.Stop();
              oppositePlayerHead.zhifuZhongText.Stop();
              DDZ.Table.TableCallNext callNext = (netpackage.registerObj as TableCallNextPackage).result;
              // ccrc is refreshed only when the turn belongs to the viewer's seat. Every other
              // field below is refreshed on each next message.
              if (callNext.seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
              {
                MonoSingleton<TALVARIOManager>.Instance.ccrc = callNext.stat.ccrc;
              }
              MonoSingleton<TALVARIOManager>.Instance.called = callNext.stat.call;
              MonoSingleton<TALVARIOManager>.Instance.canCatchCardsServer = callNext.canCatchCards;
              MonoSingleton<TALVARIOManager>.Instance.autoPass = callNext.autoPass;
              MonoSingleton<TALVARIOManager>.Instance.isNewRound = callNext.stat.isNewTrick;
              MonoSingleton<TALVARIOManager>.Instance.topcards = callNext.stat.topcard;
              MonoSingleton<TALVARIOManager>.Instance.topCardPoint = callNext.stat.topCardPoint;
              // canNext stays false here while NextHandler runs.
              StartCoroutine(NextHandler(callNext));
              break;
            }
            case "qiwang_trick_settle":
            {
              canNext = false;
              // Any tie spine still showing is hidden while the trick is settled.
              StartCoroutine(HideTieSpine());
              DDZ.Table.TableCallQiWangTrickSettle trickSettle = (netpackage.registerObj as TableCallQiWangTrickSettlePackage).result;
              Dictionary<string, DDZ.Table.QiWangTrickSettle> winLoseChips = trickSettle.winLoseChips;
              List<int> loseSeatIds = new List<int>();
              // Every key of winLoseChips is parsed as an int seat id into loseSeatIds, in the
              // order the dictionary enumerates. A key that is not numeric makes int.Parse throw
              // FormatException.
              for (int i = 0; i < winLoseChips.Count; i++)
              {
                loseSeatIds.Add(int.Parse(winLoseChips.ElementAt(i).Key));
              }
              trickSettleIsFinal = trickSettle.isFinal;
              // A final trick only stores its winner, seats and chips in fields for later use and
              // reopens the gate after 1 s. A trick that is not final plays QiwangTrickSettle now
              // and reopens the gate after 2 s.
              if (trickSettle.isFinal)
              {
                finalWinSeatId = trickSettle.winSeatId;
                finalLoseSeatIds = loseSeatIds;
                finalWinLoseChips = winLoseChips;
                GameCommon.DelayExecute(1f, new QSequence.SequenceCallback((obj) => {
                  canNext = true;
                }), null);
              }
              else
              {
                StartCoroutine(QiwangTrickSettle(trickSettle.winSeatId, loseSeatIds, winLoseChips));
                GameCommon.DelayExecute(2f, new QSequence.SequenceCallback((obj) => {
                  canNext = true;
                }), null);
              }
              break;
            }
            case "central_card":
            {
              canNext = false;
              DDZ.Table.TableCallCentralCard centralCard = (netpackage.registerObj as TableCallCentralCardPackage).result;
              // The handler clears every player's out cards first, then updates the remaining
              // count, then starts the draw animation.
              List<int> cardList = centralCard.cardList;
              bool noPlayTip = centralCard.noPlayTip;
              List<int> drawSequence = centralCard.drawSequence;
              List<int> handCards = centralCard.handCards;
              rightoperaCom.ClearOutCards();
              leftoperaCom.ClearOutCards();
              oppositeoperaCom.ClearOutCards();
              myoperaCom.ClearOutCards();
              ShowCardNum(centralCard.tileRemainingCount);
              StartCoroutine(CentralCard(cardList, drawSequence, handCards));
              // When the remaining count reaches zero or less, the background music switches to
              // another track.
              if (centralCard.tileRemainingCount <= 0)
              {
                SoundMgr.Instance.PlayBGAudio("bgm_table_left2", false, true);
              }
              // The wait grows by 0.2 s for each draw after the first. For example, 4 draws give
              // 0.9 + 3 × 0.2 = 1.5 s. An empty drawSequence gives 0.7 s. The no-play tip is
              // captured in the closure and shown just before the gate reopens.
              GameCommon.DelayExecute(0.9f + (drawSequence.Count - 1) * 0.2f, new QSequence.SequenceCallback((obj) => {
                if (noPlayTip)
                {
                  bottomCom.ShowNoPlayTip("");
                }
                canNext = true;
              }), null);
              break;
            }
            case "card":
            {
              canNext = false;
              // Clears the viewer's turn flag before the out-card coroutine runs.
              MonoSingleton<TALVARIOManager>.Instance.isMyOutTurn = false;
              DDZ.Table.TableCallCard callCard = (netpackage.registerObj as TableCallCardPackage).result;
              bool isTrickEnd = callCard.isTrickEnd;
              MonoSingleton<TALVARIOManager>.Instance.isNewRound = callCard.stat.isNewTrick;
              MonoSingleton<TALVARIOManager>.Instance.multi = callCard.tableMultiTotal;
              // Stops the tie animation on each active card in the viewer's hand. Inactive cards
              // are skipped.
              for (int i = 0; i < mycardslist.Count; i++)
              {
                if (mycardslist[i].gameObject.activeSelf)
                {
                  mycardslist[i].ShowTieAnim(false);
                }
              }
              StartCoroutine(QiwangOutCard(callCard));
              // The card recorder list is replaced before the update event goes out, so listeners
              // read the new notes.
              CardPlayerMgr.Instance.cardPlayRecordList = callCard.myCardNote;
              EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
              // The gate stays shut for 0.2 s plus 1 s, and 1 s more at the end of a trick. That
              // gives 1.2 s for an ordinary play and 2.2 s when isTrickEnd is true.
              float delay = 0.2f;
              if (isTrickEnd)
              {
                delay += 1f;
              }
              delay += 1f;
              GameCommon.DelayExecute(delay, new QSequence.SequenceCallback((obj) => {
                canNext = true;
              }), null);
              break;
            }
            case "round_flow":
            {
              // round_flow never changes canNext. It was true to get past the guard, so the next
              // message can be handled on the following call.
              DDZ.Table.XLRoundFlowInfo roundFlow = (netpackage.registerObj as TableCallRoundFlowPackage).result;
              MonoSingleton<TALVARIOManager>.Instance.scoreString = roundFlow.roundFlow;
              MonoSingleton<TALVARIOManager>.Instance.currentCoin = GameCommon.ConvertLongNum2DisplayStrStore(roundFlow.totalDeltaChip);
              EventCenter.Instance.SendEvent(UIEventType.TALVARIO_UPDATE_RECORD);
              // The record update event is sent even when the flow is empty. Only the analytics
              // tracking below is skipped.
              if (MonoSingleton<TALVARIOManager>.Instance.scoreString.Count <= 0)
              {
                break;
              }
              string[] lastFlow = MonoSingleton<TALVARIOManager>.Instance.scoreString[MonoSingleton<TALVARIOManager>.Instance.scoreString.Count - 1];
              // Tracking needs the last flow row to have exactly four entries. Only the first two
              // are read, as key and value.
              if (lastFlow.Length != 4)
              {
                break;
              }
              string flowKey = lastFlow[0];
              string flowValue = lastFlow[1];
              string flowReason;
              string flowType;
              GetFlowReasonAndType(flowKey, out flowReason, out flowType);
              // Any empty value, reason or type is replaced with the whole row joined by commas.
              // For example, a row of "k", "", "x", "y" sends "k,,x,y" as its value.
              if (string.IsNullOrEmpty(flowValue))
              {
                flowValue = string.Join(",", lastFlow);
              }
              if (string.IsNullOrEmpty(flowReason))
              {
                flowReason = string.Join(",", lastFlow);
              }
              if (string.IsNullOrEmpty(flowType))
              {
                flowType = string.Join(",", lastFlow);
              }
              // Parameter names and values alternate in pairs, with the current room id added
              // last.
              string[] trackParams = new string[] { "card1", flowValue, "card2", flowReason, "card3", flowType, "card11", MonoSingleton<RoomMgr>.Instance.curRoomId.ToString() };
              MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "QWMatchCoin", trackParams);
              break;
            }
            case "game_win":
            {
              Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
              MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
              canNext = false;
              _chipBagCom.StopAll();
              SniperEnd();
              TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(false, 0);
              TALVARIOJiesuanMgr.Instance.isKeepWin = false;
              MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
              DDZ.Table.TableCallGameWin gameWin = (netpackage.registerObj as TableCallGameWinPackage).result;
              MonoSingleton<TALVARIOManager>.Instance.gameWinData = gameWin;
              HideTargetTask();
              StartCoroutine(HideTieSpine());
              // seat1 to seat4 are collected in seat order, so index i matches seat id i + 1.
              List<List<object>> seatResults = new List<List<object>>();
              MonoSingleton<TALVARIOManager>.Instance.finalWinLoseChip = new List<long>();
              seatResults.Add(gameWin.seat1);
              seatResults.Add(gameWin.seat2);
              seatResults.Add(gameWin.seat3);
              seatResults.Add(gameWin.seat4);
              for (int i = 0; i < seatResults.Count; i++)
              {
                // A new finalWinLoseChip list is built from item 3 of each seat's result, in seat
                // order. Each item must convert to Int64.
                MonoSingleton<TALVARIOManager>.Instance.finalWinLoseChip.Add(System.Convert.ToInt64(seatResults[i][3]));
              }
              myPlayerHead.JiesuanUpdateTitle(gameWin.userTitleInfo.title, UserData.Instance.userName);
              EventCenter.Instance.SendEvent(2109);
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
              int leftSeat = MonoSingleton<TALVARIOManager>.Instance.leftSeatId;
              // Each opponent's coin display is reset from item 1 of its seat result. The range
              // check skips a position whose seat id is outside 1–4, which keeps the index inside
              // the four results.
              if (leftSeat >= 1 && leftSeat <= 4)
              {
                leftPlayerHead.ResetPlayerTCoin(System.Convert.ToInt64(seatResults[leftSeat - 1][1]), false);
              }
              int rightSeat = MonoSingleton<TALVARIOManager>.Instance.rightSeatId;
              if (rightSeat >= 1 && rightSeat <= 4)
              {
                rightPlayerHead.ResetPlayerTCoin(System.Convert.ToInt64(seatResults[rightSeat - 1][1]), false);
              }
              int oppositeSeat = MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId;
              if (oppositeSeat >= 1 && oppositeSeat <= 4)
              {
                oppositePlayerHead.ResetPlayerTCoin(System.Convert.ToInt64(seatResults[oppositeSeat - 1][1]), false);
              }
              // The game-win coroutine starts before the jiabei multipliers are reset to 1 below.
              StartCoroutine(GameWinHandler());
              MonoSingleton<TALVARIOManager>.Instance.jiabeiMulti = 1;
              MonoSingleton<TALVARIOManager>.Instance.mySeatJiabei = 1;
              MonoSingleton<TALVARIOManager>.Instance.leftSeatJiabei = 1;
              MonoSingleton<TALVARIOManager>.Instance.rightSeatJiabei = 1;
              MonoSingleton<TALVARIOManager>.Instance.oppositeSeatJiabei = 1;
              // The frame effect is closed only while playingEffectCount is above zero.
              if (playingEffectCount > 0)
              {
                CloseEffect(FIRE_BIANKUANG_EFFECT);
              }
              break;
            }
            case "rb":
            {
              canNext = false;
              DDZ.Table.TableCallRobot robot = (netpackage.registerObj as TableCallRbPackage).result;
              int robotSeatId = robot.seatId;
              bool tuoGuan = robot.tuoGuan;
              // A tuoGuan change for the viewer's seat goes through SetRobot. For other seats it
              // only switches the AI head display. A seat id that matches no position is ignored.
              if (MonoSingleton<TALVARIOManager>.Instance.mySeatId == robotSeatId)
              {
                SetRobot(tuoGuan);
              }
              else if (MonoSingleton<TALVARIOManager>.Instance.leftSeatId == robotSeatId)
              {
                leftPlayerHead.ChangeAiHeadShow(tuoGuan);
              }
              else if (MonoSingleton<TALVARIOManager>.Instance.rightSeatId == robotSeatId)
              {
                rightPlayerHead.ChangeAiHeadShow(tuoGuan);
              }
              else if (MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId == robotSeatId)
              {
                oppositePlayerHead.ChangeAiHeadShow(tuoGuan);
              }
              canNext = true;
              break;
            }
            case "emoji":
            {
              canNext = false;
              DDZ.Table.TableCallEmoji emoji = (netpackage.registerObj as TableCallEmojiPackage).result;
              int emojiSeatId = emoji.seatId;
              string emojiName = emoji.emojiName;
              // The emoji plays on the head at the matching position. These coroutines run on this
              // view, and the gate reopens at once without waiting for them to finish.
              if (MonoSingleton<TALVARIOManager>.Instance.mySeatId == emojiSeatId)
              {
                StartCoroutine(myPlayerHead.PlayEmoji(emojiName));
              }
              else if (MonoSingleton<TALVARIOManager>.Instance.leftSeatId == emojiSeatId)
              {
                StartCoroutine(leftPlayerHead.PlayEmoji(emojiName));
              }
              else if (MonoSingleton<TALVARIOManager>.Instance.rightSeatId == emojiSeatId)
              {
                StartCoroutine(rightPlayerHead.PlayEmoji(emojiName));
              }
              else if (MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId == emojiSeatId)
              {
                StartCoroutine(oppositePlayerHead.PlayEmoji(emojiName));
              }
              canNext = true;
              break;
            }
            default:
            {
              canNext = true;
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Plays the "end" animation on each tie spine that is active, waits for it, then hides it. It
    /// waits 0.45 s for the first spine and 1 s for the second, one after the other, so it can take
    /// up to 1.45 s.
    /// </summary>
    private IEnumerator HideTieSpine(){

      if(tieDizhuSpine.gameObject.activeSelf){
          tieDizhuSpine.AnimationState.SetAnimation(0, "end", false);
          yield return new WaitForSeconds(0.45f);
          tieDizhuSpine.gameObject.SetActiveEx(false);
      }
      if(tieKongLongSpine.gameObject.activeSelf){
        tieKongLongSpine.AnimationState.SetAnimation(0, "end", false);
        yield return new WaitForSeconds(1f);
        tieKongLongSpine.gameObject.SetActiveEx(false);
      }

      // tieCard is hidden at the end whether or not either spine was showing.
      tieCard.SetActiveEx(false);
    }
  }
}
