/*
 * Rebuilds the classic-mode card table from a TableInfo snapshot, such as after a reconnect, by
 * reading the seats and state held on the DLJingdianManager singleton and pushing them into this
 * view's head, operation, top, bottom and tip components. The coroutine first fills in the
 * occupied side seats and empties the local hand area, then switches on the stored table state.
 * The ready and offline states only toggle the ready UI and a few components. The score-calling
 * and robbing states rebuild the whole game: the sorted hand, seat roles, the base cards (possibly
 * behind a base-card cover item), the landlord hats, the sniper hunter marks and the play tips.
 * Every path ends by refreshing the multiplier display and setting canNext, so callers see canNext
 * only after the whole coroutine, including its waits, has run.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class GuideUITableJD_DL : UITableBaseView
    {
        /// <summary>
        /// Coroutine, so it must be started with StartCoroutine. The switch reads the state from
        /// the manager's tableInfo, while several values come from the _tableInfo parameter, so the
        /// manager's copy must already hold the new snapshot. tableseatDict must hold entries for
        /// mySeatId, leftSeatId and rightSeatId, because each is indexed directly without a check.
        /// </summary>
        IEnumerator TableinfoHandler(TableInfo _tableInfo)
        {
            // Only a seat with uid above zero gets head info. An empty seat keeps whatever its
            // head already shows. The head's own parent and local position are passed back in, so
            // the head stays where the layout put it.
            if (MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid > 0)
                rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId], rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition);
            // Same rule for the left seat: uid above zero fills the head, anything else leaves it
            // untouched.
            if (MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid > 0)
                leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId], leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition);

            // Hides every card object under the hand container, whatever the state, so nothing
            // from before the snapshot stays visible.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            // Clearing the tracked hand list together with hiding the objects keeps them in step.
            // In the ready and offline states nothing refills them, so the hand area stays empty.
            mycardslist.Clear();

            // States not named below skip the switch and only reach the multiplier refresh and
            // canNext at the end.
            switch (MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state)
            {
                // The ready state only asks for the ready UI. Seats, base cards and hand are not
                // rebuilt here.
                case GameState.STATE_BEGIN://准备状态
                    EventCenter.Instance.SendEvent<int>(EventId.EvtJingDianShowReadyUI);
                    break;
                // The offline state refreshes the top, bottom and tip components with the raw
                // state and hides the ready UI. The hand stays empty because it was cleared above.
                case GameState.STATE_STATE_OFFLINE://断线状态
                    topCom.UpdateState(MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state);
                    EventCenter.Instance.SendEvent<int>(EventId.EvtJingDianHideReadyUI);
                    break;
                // The three bidding states share one restore path. STATE_ROB_B differs only in the
                // base-card handling further down and in keeping the base-card show visible.
                case GameState.STATE_MULTI_SCORE_C:
                case GameState.STATE_SCORE_C: //叫分状态
                case GameState.STATE_ROB_B:  //抢地主状态
                    // Marks the manager as in a game before any card UI is rebuilt.
                    MonoSingleton<DLJingdianManager>.Instance.inGame = true;
                    EventCenter.Instance.SendEvent<int>(EventId.EvtJingDianHideReadyUI);

                    // Restores the card record from the snapshot so the record view matches the
                    // server after the rebuild.
                    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = MonoSingleton<DLJingdianManager>.Instance.tableInfo.myCardNote;
                    // The top card type and bomb type are stored before the tip step at the end,
                    // which reads topCardTypeId.
                    MonoSingleton<DLJingdianManager>.Instance.topCardTypeId = MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.topCardTypeId;
                    MonoSingleton<DLJingdianManager>.Instance.topBombTypeId = MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.topBombTypeId;

                    // Clears the played-card panel before the components redraw from the snapshot.
                    EventCenter.Instance.SendEvent(EventId.EvtJdClearCardPanel);

                    // The three operation components always get STATE_MULTI_SCORE_C, whichever of
                    // the three bidding states is current. The top, bottom and tip components get
                    // the real state.
                    myoperaCom.UpdateState(GameState.STATE_MULTI_SCORE_C);
                    leftoperaCom.UpdateState(GameState.STATE_MULTI_SCORE_C);
                    rightoperaCom.UpdateState(GameState.STATE_MULTI_SCORE_C);
                    topCom.UpdateState(MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state);

                    // The hand comes from the local seat. The bomb list is built from this
                    // unsorted list before the display copy is sorted.
                    mycards = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].card;
                    mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);

                    // Each raw card is wrapped in a CardInfoGo so the shared sorter and
                    // SetCardList can work on it.
                    var _result = new List<CardInfoGo>();
                    for (int i = 0; i < mycards.Count; i++)
                    {
                        _result.Add(new CardInfoGo(mycards[i]));
                    }

                    // Sorting happens before layout, so the on-screen order comes from
                    // GetCardListSorted and not from the server's order.
                    _result = CardCommonGo.GetCardListSorted(_result);

                    GameCommon.ColorDebug("第1处刷新", Color.yellow);
                    // Lays the sorted cards into the hand container and refills mycardslist.
                    // ResetLianZhaCards then runs on the same container.
                    SetCardList(_result, myCardsTran, mycardslist, true, null);
                    ResetLianZhaCards(myCardsTran);
                  
                    // Waits one frame after building the cards before the grid cell size is set.
                    yield return null;
                    GridLayoutGroup myCardsTranGrid = myCardsTran.GetComponent<GridLayoutGroup>();
                    // This size is replaced right away by one of the two branches below, so the
                    // final cell size is always narrowSpace or wideSpace.
                    myCardsTranGrid.cellSize = new Vector2(100, 214);
                    // More than 17 cards on a screen that is not wide uses narrowSpace. For
                    // example, 20 cards on a narrow screen gets narrowSpace, while 17 cards gets
                    // wideSpace on any screen.
                    if(mycards.Count > 17 && !GameCommon.IsWideScreen())
                    {
                        myCardsTranGrid.cellSize = narrowSpace;
                    }
                    else
                    {
                        myCardsTranGrid.cellSize = wideSpace;
                    }

                    // Stores the server's flag for whether cards can be caught, taken from the
                    // parameter snapshot.
                    MonoSingleton<DLJingdianManager>.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;


                    // The double-landlord flag and both landlord seat ids must be set before the
                    // base-card graying below, which compares seats against them.
                    MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu = _tableInfo.stat.doubleDizhu;
                    MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId = _tableInfo.stat.dizhu;
                    MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId = _tableInfo.stat.doubleDizhuSeat;

                    // Lays out the base-card slots before any base card is shown or grayed.
                    topCom.SetDownCardCountAndPos();
                    // Each operation component is refreshed from its own seat, the current state
                    // and the same card prefab.
                    myoperaCom.UpdateByTableSeat(MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId], MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    leftoperaCom.UpdateByTableSeat(MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId], MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    rightoperaCom.UpdateByTableSeat(MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId], MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    // Only robot == 1 turns on the managed-play state. Any other value turns it
                    // off.
                    bool isTuoguan = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].robot == 1;
                    TuoguanStateSet(isTuoguan);
                    // The side seats' card counts are kept on tipCom and also shown on their
                    // operation components.
                    tipCom.leftSeatCard = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].card.Count;
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                    // The base-card show stays up only while robbing. In the score-calling states
                    // it is hidden.
                    if ((MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state) != GameState.STATE_ROB_B)
                    {
                        topCom.HideBaseCardShow();
                    }
                    // Cached seat references that the base-card graying branches below use to pick
                    // whose played cards to gray.
                    TableSeat mySeat = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId];
                    TableSeat leftSeat = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId];
                    TableSeat rightSeat = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId];
                    //多加一个判断 根据这个来显示 真正的底牌
                    //但是 在重连成功之后  tableInfo stat 是新货 需要重新设置
                    if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.enableBaseCardItem == 1)//是否有道具牌罩
                    {
                        // Only the robbing state checks whether the real deal has come. Other
                        // states with the item go straight to the normal display.
                        if ((MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state) == GameState.STATE_ROB_B)//如果有牌罩并且是在抢地主阶段，就判断下是否是真正的发牌阶段
                        {
                            // The real base cards here come from _tableInfo.basecardShow, not
                            // stat.basecard, because this is the state where the cover may have
                            // held them back.
                            if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.showBaseCardState)//如果有牌罩但是已经到了真正发牌阶段，正常显示牌桌底牌
                            {
                                // Shows the real base cards without animation.
                                topCom.DownCardShow(_tableInfo.basecardShow, false);

                                // With a double landlord, seats are checked in the order me, left,
                                // right, and the first that is either landlord gets grayed.
                                // isDizhu is 1 for the main landlord and 2 for the double.
                                // Example: the left seat is the double landlord and the right is
                                // the main landlord. The left seat matches first, so it is grayed
                                // with isDizhu 2.
                                if (MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu == 1)
                                {
                                    TableSeat baseCardGraySeat = null;
                                    int isDizhu = 0;
                                    if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId || MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
                                    {
                                        baseCardGraySeat = mySeat;
                                        isDizhu = MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ? 1 : 2;
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId || MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
                                    {
                                        baseCardGraySeat = leftSeat;
                                        isDizhu = MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ? 1 : 2;
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId || MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
                                    {
                                        baseCardGraySeat = rightSeat;
                                        isDizhu = MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ? 1 : 2;
                                    }
                                    // Grays the base cards found among the chosen landlord's
                                    // played cards, with the 1 or 2 marker picked above.
                                    topCom.CardChangeGray(baseCardGraySeat.outCards, isDizhu);
                                }
                                else
                                {
                                    // With a single landlord, the landlord's played cards are used
                                    // with the bool form. If no seat matches dizhuSeatId, nothing
                                    // is grayed.
                                    if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                                    {
                                        topCom.CardChangeGray(mySeat.outCards, true);
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                                    {
                                        topCom.CardChangeGray(leftSeat.outCards, true);
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                                    {
                                        topCom.CardChangeGray(rightSeat.outCards, true);
                                    }
                                }
                                // Shows the base-card multiplier description and value from the
                                // snapshot's stat.
                                topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                            }
                            else//如果有牌罩但是还没有到真正发牌阶段，则先显示牌罩
                            {
                                // The table base cards are hidden first so they don't show under
                                // the cover.
                                topCom.SwitchDownCardShow(false);//在显示牌罩之前先隐藏牌桌底牌
                                // Keeps the real base cards in the view's field so they can be
                                // shown later. Clearing _usedBaseCardItem marks the cover item as
                                // not yet used for this rebuild.
                                basecardShow = _tableInfo.basecardShow;//存储起来已经发完的底牌，这是真正底牌
                                _usedBaseCardItem = false;
                                // The cover is drawn from the local seat's baseCardItem value.
                                topCom.ShowBaseCardShow(MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].baseCardItem);
                            }
                        }
                        else//如果有牌罩但是已经到了真正发牌阶段，正常显示牌桌底牌
                        {
                            // With the cover item but outside the robbing state, the server's
                            // stat.basecard is shown instead of basecardShow.
                            topCom.DownCardShow(_tableInfo.stat.basecard, false);
                            // Same landlord search as above: first match among me, left and right,
                            // with 1 for the main landlord and 2 for the double.
                            if (MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu == 1)
                            {
                                TableSeat baseCardGraySeat = null;
                                int isDizhu = 0;
                                if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId || MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
                                {
                                    baseCardGraySeat = mySeat;
                                    isDizhu = MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ? 1 : 2;
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId || MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
                                {
                                    baseCardGraySeat = leftSeat;
                                    isDizhu = MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ? 1 : 2;
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId || MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
                                {
                                    baseCardGraySeat = rightSeat;
                                    isDizhu = MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ? 1 : 2;
                                }
                                // Grays that seat's played cards using the landlord marker.
                                topCom.CardChangeGray(baseCardGraySeat.outCards, isDizhu);
                            }
                            else
                            {
                                // Single-landlord graying. If no seat matches, nothing is grayed.
                                if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(mySeat.outCards, true);
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(leftSeat.outCards, true);
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(rightSeat.outCards, true);
                                }
                            }
                            // The multiplier info is shown on this path too, so every non-cover
                            // path ends with it.
                            topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                        }
                    }
                    else//如果没有牌罩，则直接显示牌桌底牌
                    {
                        // Without the cover item, the server's base cards are always shown
                        // directly, in both robbing and score-calling states.
                        topCom.DownCardShow(_tableInfo.stat.basecard, false);
                        // Same double-landlord search and 1 or 2 marker as the branches above.
                        if (MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu == 1)
                        {
                            TableSeat baseCardGraySeat = null;
                            int isDizhu = 0;
                            if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId || MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
                            {
                                baseCardGraySeat = mySeat;
                                isDizhu = MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ? 1 : 2;
                            }
                            else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId || MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
                            {
                                baseCardGraySeat = leftSeat;
                                isDizhu = MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ? 1 : 2;
                            }
                            else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId || MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
                            {
                                baseCardGraySeat = rightSeat;
                                isDizhu = MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ? 1 : 2;
                            }
                            // Grays the chosen landlord's played cards with its marker.
                            topCom.CardChangeGray(baseCardGraySeat.outCards, isDizhu);
                        }
                        else
                        {
                            // Single-landlord graying by matching dizhuSeatId against the three
                            // seats in turn.
                            if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(mySeat.outCards, true);
                            }
                            else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(leftSeat.outCards, true);
                            }
                            else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(rightSeat.outCards, true);
                            }
                        }

                        // Base-card multiplier info for the path without the item.
                        topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                    }

                    // Stores the current top cards, which the tip step below compares the hand
                    // against.
                    MonoSingleton<DLJingdianManager>.Instance.topcards = _tableInfo.stat.topcard;

                    // The landlord ids are set again, this time from the manager's tableInfo. The
                    // parameter's values set earlier are replaced, so the hats and tips below use
                    // the manager's copy.
                    MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId = MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.dizhu;
                    MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId = MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.doubleDizhuSeat;


                    // Log marker for a table restore.
                    Debug.Log("---------------------------牌桌断线重连----------------------------------");
                    // A missing sniper result counts as not sniping with streamer id 0, so none of
                    // the hunter-mark branches below can match.
                    bool isSniping = Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.isSniping : false;
                    int streamerId = Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.streamerId : 0;
                    // The sniper effect plays only for an active snipe with a positive streamer
                    // id.
                    if (isSniping && streamerId > 0)
                    {
                        // Plays the sniper effect for the given streamer.
                        SniperAnchorPlaySniperEffect2(streamerId);
                    }
                    // The landlord hat goes on the landlord's head. The defend icon index follows
                    // the seat: 0 for me, 1 for left, 2 for right. It is shown only when
                    // defenceInfo is present.
                    if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(myPlayerHead.dizhumaoPos);

                        if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                        {
                            SetDefendIcon(0);
                        }
                        if (isSniping && streamerId > 0 && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
                        {
                            if (leftPlayerHead.sniperAnchorHunter)
                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            if (rightPlayerHead.sniperAnchorHunter)
                                rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                        }
                        if (isSniping && streamerId > 0 && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
                        {
                            if (myPlayerHead.sniperAnchorHunter)
                                myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                        }
                        if (isSniping && streamerId > 0 && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
                        {
                            if (myPlayerHead.sniperAnchorHunter)
                                myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                        }
                    }
                    else if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                    {
                        // Left seat is landlord: hat on the left head, defend icon 1.
                        dizhuMaoFlyCom.SetDizhumaoShow(leftPlayerHead.dizhumaoPos);
                        if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                        {
                            SetDefendIcon(1);
                        }
                        // Streamer is the left landlord, so my head and the right head show hunter
                        // marks.
                        if (isSniping && streamerId > 0 && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
                        {
                            if (myPlayerHead.sniperAnchorHunter)
                                myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            if (rightPlayerHead.sniperAnchorHunter)
                                rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                        }
                        // Streamer is me or the right seat, so the left landlord's head shows the
                        // mark.
                        if (isSniping && streamerId > 0 && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
                        {
                            if (leftPlayerHead.sniperAnchorHunter)
                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                        }
                        if (isSniping && streamerId > 0 && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
                        {
                            if (leftPlayerHead.sniperAnchorHunter)
                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                        }
                    }
                    else if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                    {
                        // Right seat is landlord: hat on the right head, defend icon 2.
                        dizhuMaoFlyCom.SetDizhumaoShow(rightPlayerHead.dizhumaoPos);
                        if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                        {
                            SetDefendIcon(2);
                        }
                        // Streamer is the right landlord, so my head and the left head show hunter
                        // marks.
                        if (isSniping && streamerId > 0 && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
                        {
                            if (myPlayerHead.sniperAnchorHunter)
                                myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                            if (leftPlayerHead.sniperAnchorHunter)
                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                        }
                        // Streamer is me or the left seat, so the right landlord's head shows the
                        // mark.
                        if (isSniping && streamerId > 0 && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
                        {
                            if (rightPlayerHead.sniperAnchorHunter)
                                rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                        }
                        if (isSniping && streamerId > 0 && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
                        {
                            if (rightPlayerHead.sniperAnchorHunter)
                                rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                        }
                    }

                    // The second hat uses the parameter's doubleDizhu flag and
                    // _doubleLandlordView. The seat search, defend icon and hunter-mark rules
                    // match the main landlord, so a second seat can also get a defend icon and
                    // marks.
                    if (_tableInfo.stat.doubleDizhu == 1)
                    {
                        if (MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                        {
                            // Hat for a double landlord in my seat, with defend icon 0.
                            _doubleLandlordView.SetDizhumaoShow(myPlayerHead.dizhumaoPos);

                            if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                            {
                                SetDefendIcon(0);
                            }
                            if (isSniping && streamerId > 0 && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
                            {
                                if (leftPlayerHead.sniperAnchorHunter)
                                    leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                if (rightPlayerHead.sniperAnchorHunter)
                                    rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }
                            if (isSniping && streamerId > 0 && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
                            {
                                if (myPlayerHead.sniperAnchorHunter)
                                    myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }
                            if (isSniping && streamerId > 0 && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
                            {
                                if (myPlayerHead.sniperAnchorHunter)
                                    myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }
                        }
                        else if (MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                        {
                            // Hat for a double landlord in the left seat, with defend icon 1 and
                            // the same hunter-mark rule.
                            _doubleLandlordView.SetDizhumaoShow(leftPlayerHead.dizhumaoPos);
                            if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                            {
                                SetDefendIcon(1);
                            }
                            if (isSniping && streamerId > 0 && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
                            {
                                if (myPlayerHead.sniperAnchorHunter)
                                    myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                if (rightPlayerHead.sniperAnchorHunter)
                                    rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }
                            if (isSniping && streamerId > 0 && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
                            {
                                if (leftPlayerHead.sniperAnchorHunter)
                                    leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }
                            if (isSniping && streamerId > 0 && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
                            {
                                if (leftPlayerHead.sniperAnchorHunter)
                                    leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }
                        }
                        else if (MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                        {
                            // Hat for a double landlord in the right seat, with defend icon 2 and
                            // the same hunter-mark rule.
                            _doubleLandlordView.SetDizhumaoShow(rightPlayerHead.dizhumaoPos);
                            if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                            {
                                SetDefendIcon(2);
                            }
                            if (isSniping && streamerId > 0 && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
                            {
                                if (myPlayerHead.sniperAnchorHunter)
                                    myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                if (leftPlayerHead.sniperAnchorHunter)
                                    leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                            }
                            if (isSniping && streamerId > 0 && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
                            {
                                if (rightPlayerHead.sniperAnchorHunter)
                                    rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                            }
                            if (isSniping && streamerId > 0 && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
                            {
                                if (rightPlayerHead.sniperAnchorHunter)
                                    rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                            }
                        }
                    }

                    // A new round starts when topseat is 0 or when the turn has come back to the
                    // seat that played the top cards. Example: topseat 2 and nowop 2 is a new
                    // round. topseat 3 and nowop 1 is not, so seat 1 must beat seat 3's cards.
                    MonoSingleton<DLJingdianManager>.Instance.isNewRound = (MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.topseat == 0) || (MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.nowop);
                    // Tips are built only when it is my turn and there are top cards to beat. The
                    // coroutine waits for DDZJDCardHelperIE.Tips to finish before reading its
                    // shared allTips result.
                    if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DLJingdianManager>.Instance.mySeatId && !MonoSingleton<DLJingdianManager>.Instance.isNewRound)
                    {
                        yield return DDZJDCardHelperIE.Tips(mycards, MonoSingleton<DLJingdianManager>.Instance.topcards, MonoSingleton<DLJingdianManager>.Instance.topCardTypeId, isBombGoGo);
                        tipCard = DDZJDCardHelperIE.allTips;
                    }

                    //重连刷新加倍数据
                    if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId > 0 || MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId > 0) {
                    // Once either landlord seat id is positive, the doubling multipliers are
                    // rebuilt from every seat's data.
                    bottomCom.multiCom.ReconnectRefreshMultiJiabei(MonoSingleton<DLJingdianManager>.Instance.tableseatDict);
                }

                    break;
            }
            // Runs for every state, including ones the switch ignores. It refreshes the multiplier
            // display from the parameter's stat and base multiplier and from the manager's play
            // mode.
            bottomCom.multiCom.RefreshMultiWithStat(_tableInfo.stat, _tableInfo.config.basemulti, MonoSingleton<DLJingdianManager>.Instance.tableInfo.playMode);
            // Set last, after any one-frame wait and tip coroutine above, so it turns true only
            // once the restore is complete.
            canNext = true;
        }
    }
}
