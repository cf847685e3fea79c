/*
 * Rebuilds the double-landlord table screen from a TableInfo snapshot, as a coroutine on this
 * partial view class. It first waits on the match view built from the occupied seats, then fills
 * the player heads, empties the hand area and branches on the table state held by
 * DLJingdianManager. Only states 15, 18 and 20 restore a game in progress: hand cards, played
 * cards, base cards, landlord hats, defend and sniper marks, the turn flag and play tips. Much of
 * that path copies stat fields into the manager first and reads them back afterwards. Every state
 * ends with a multiplier refresh and canNext set to true.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class UITableJD_DoubleLandlord : UITableBaseView
    {

        /// <summary>
        /// Draws on two sources: the _tableInfo argument and
        /// MonoSingleton&lt;DLJingdianManager&gt;.Instance.tableInfo. It also uses the manager's
        /// tableseatDict and its mySeatId, leftSeatId and rightSeatId, which must already hold this
        /// table's data when the coroutine starts, because the heads and the state switch index the
        /// dictionary by those ids. Because it yields, it runs through the coroutine system, and
        /// canNext turns true only once the whole restore has finished.
        /// </summary>
        private IEnumerator TableinfoHandler(TableInfo _tableInfo)
        {
            // Collects only the seats the snapshot fills, in seat1 to seat4 order, so an empty
            // seat leaves no gap. With seat2 null and the other three set, the array holds seat1,
            // seat3 and seat4 at indexes 0 to 2.
            var sitInfos = new List<XLSitInfo>();
            if(_tableInfo.seat1!=null)
            {
                var info = new XLSitInfo();
                info.playerInfo = _tableInfo.seat1;
                sitInfos.Add(info);
            }
            if(_tableInfo.seat2!=null)
            {
                var info = new XLSitInfo();
                info.playerInfo = _tableInfo.seat2;
                sitInfos.Add(info);
            }
            if(_tableInfo.seat3!=null)
            {
                var info = new XLSitInfo();
                info.playerInfo = _tableInfo.seat3;
                sitInfos.Add(info);
            }
            if(_tableInfo.seat4!=null)
            {
                var info = new XLSitInfo();
                info.playerInfo = _tableInfo.seat4;
                sitInfos.Add(info);
            }
            // The coroutine waits here on ShowMatchView before touching any head or card, so the
            // match view receives the seat list before the table UI is filled.
            yield return Singleton<UIMatchMgr>.Instance.ShowMatchView(sitInfos.ToArray());

            // The local head is always filled. The left and right heads are filled only when their
            // seat has a positive uid, so an empty neighbour seat is left as it was. The extra
            // false argument is passed for the side heads only.
            myPlayerHead.SetPlayerNormalInfo(MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId], myPlayerHead.transform.parent, myPlayerHead.transform.localPosition);
            if (MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid > 0)
            {
                rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId], rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition, false);
            }
            if (MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid > 0)
            {
                leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId], leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition, false);
            }

            // Hides every card object under the hand transform and clears mycardslist before the
            // state switch. Any state other than 15, 18 or 20 therefore leaves the local hand
            // empty; the restore branch fills it again through SetCardList.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();

            // The state is read from the manager's stored tableInfo, not from the _tableInfo
            // argument. Any value not listed skips the switch and goes straight to the multiplier
            // refresh after it.
            switch (MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state)
            {
                case 10:
                    // State 10 changes no component directly; it only broadcasts STATE_0.
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
                    break;
                case 99:
                    // State 99 updates only the top, bottom and tip components and then broadcasts
                    // STATE_1. The hand stays empty after the clearing above, and no seat panel is
                    // touched.
                    topCom.UpdateState(MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state);
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                    break;
                case 15:
                case 18:
                case 20:
                    // States 15, 18 and 20 share one restore path; the only differences inside it
                    // are the base-card checks against 15. inGame is raised before any component
                    // is updated.
                    MonoSingleton<DLJingdianManager>.Instance.inGame = true;
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                    // The record list is stored before UI_TABLE_UPDATE_CARD_RECORDER is sent, so
                    // handlers that read cardPlayRecordList see the restored list. The top card
                    // type and top bomb type are stored in the manager at the same point.
                    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = MonoSingleton<DLJingdianManager>.Instance.tableInfo.myCardNote;
                    MonoSingleton<DLJingdianManager>.Instance.topCardTypeId = MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.topCardTypeId;
                    MonoSingleton<DLJingdianManager>.Instance.topBombTypeId = MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.topBombTypeId;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
                    // All three operation panels get the fixed state 30, which does not come from
                    // the snapshot. Only after that do the top, bottom and tip components get the
                    // snapshot state.
                    myoperaCom.UpdateState(30);
                    leftoperaCom.UpdateState(30);
                    rightoperaCom.UpdateState(30);
                    topCom.UpdateState(MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state);
                    // On a reconnect, the bottom component is switched to state 20 after it has
                    // received the snapshot state, so this later call decides what it shows.
                    // Outside a reconnect, it keeps the snapshot state.
                    if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                    {
                        bottomCom.UpdateState(20);
                    }
                    // mycards refers to the card list of the local seat in tableseatDict. The bomb
                    // list and the sorted CardInfoGo list are both built from it, and the same
                    // list is passed to the tip search further down.
                    mycards = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].card;
                    mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
                    List<CardInfoGo> cardList = new List<CardInfoGo>();
                    for(int i = 0;i<mycards.Count;i++)
                    {
                        cardList.Add(new CardInfoGo(mycards[i]));
                    }
                    // Sorting is done on the wrapper list. SetCardList then places the sorted
                    // cards under myCardsTran and records them in mycardslist, and
                    // ResetLianZhaCards runs on the same transform once they are placed.
                    cardList = CardCommonGo.GetCardListSorted(cardList);
                    GameCommon.ColorDebug("第1处刷新", Color.yellow);
                    SetCardList(cardList, myCardsTran, mycardslist);
                    ResetLianZhaCards(myCardsTran);
                    // Resumes on the next frame before the grid cell size is chosen.
                    yield return null;
                    // The fixed 100 by 214 size is replaced at once by one of two configured
                    // sizes. More than 17 cards on a screen that IsWideScreen reports as not wide
                    // gives narrowSpace; anything else gives wideSpace. With 20 cards on a narrow
                    // screen the first branch runs; with 17 cards, or with 20 on a wide screen,
                    // the second one does.
                    GridLayoutGroup layoutGroup = myCardsTran.GetComponent<GridLayoutGroup>();
                    layoutGroup.cellSize = new Vector2(100, 214);
                    if (mycards.Count > 17 && !GameCommon.IsWideScreen())
                    {
                        layoutGroup.cellSize = narrowSpace;
                    }
                    else
                    {
                        layoutGroup.cellSize = wideSpace;
                    }
                    // These four manager fields come from the argument's stat and must be set
                    // before the base-card and hat code below. That code compares the three seat
                    // ids against dizhuSeatId and doubleDizhuSeatId and checks isDoubleDizhu.
                    // Moving these lines below it would make it use whatever the manager held
                    // before.
                    MonoSingleton<DLJingdianManager>.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;
                    MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu = _tableInfo.stat.doubleDizhu;
                    MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId = _tableInfo.stat.dizhu;
                    MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId = _tableInfo.stat.doubleDizhuSeat;
                    // SetDownCardCountAndPos runs only after the landlord fields above are set.
                    topCom.SetDownCardCountAndPos();
                    // Each operation panel is refreshed from its own seat entry, together with the
                    // snapshot state and the shared _cardPrefab_M prefab.
                    myoperaCom.UpdateByTableSeat(MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId], MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    leftoperaCom.UpdateByTableSeat(MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId], MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    rightoperaCom.UpdateByTableSeat(MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId], MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    // isRobot is true only when the local seat's robot field equals 1; any other
                    // value passes false to TuoguanStateSet.
                    bool isRobot = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].robot == 1;
                    TuoguanStateSet(isRobot);
                    // The tip component keeps the card counts of both neighbours, and the same
                    // numbers go to the left and right operation panels. They are the lengths of
                    // those seats' card lists, so an empty list shows 0.
                    tipCom.leftSeatCard = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].card.Count;
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                    // Outside state 15, the base-card item display is hidden. Inside state 15, the
                    // enableBaseCardItem branch below handles it.
                    if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state != 15)
                    {
                        topCom.HideBaseCardShow();
                    }
                    // The three positions' seat entries are read once, so the landlord search
                    // below can pick among them by position.
                    TableSeat myts = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId];
                    TableSeat leftts = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId];
                    TableSeat rightts = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId];
                    // Three branches decide which base cards appear. With the item enabled and
                    // state 15, either basecardShow is revealed (when showBaseCardState is set) or
                    // the item offer is shown instead. In every other case stat.basecard is
                    // revealed. Each reveal then grays one landlord's played cards and shows the
                    // base-card multiplier text.
                    if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.enableBaseCardItem == 1)
                    {
                        if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.state == 15)
                        {
                            if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.showBaseCardState)
                            {
                                // Reveals the snapshot's basecardShow list rather than
                                // stat.basecard, which the other two reveal paths use.
                                topCom.DownCardShow(_tableInfo.basecardShow, false);
                                int isDz = 0;
                                // With a second landlord, the first seat among local, left and
                                // right that matches either landlord id is chosen. isDz records
                                // which one matched: 1 for dizhuSeatId, 2 for doubleDizhuSeatId.
                                // For example, mySeatId 2, leftSeatId 3, dizhuSeatId 3 and
                                // doubleDizhuSeatId 2 pick the local seat first and give isDz 2.
                                // Only the local played cards are grayed, even though the left
                                // seat is also a landlord.
                                if (MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu == 1)
                                {
                                    TableSeat tts = null;
                                    if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ||
                                        MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
                                    {
                                        tts = myts;
                                        isDz = MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ? 1 : 2;
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ||
                                        MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
                                    {
                                        tts = leftts;
                                        isDz = MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ? 1 : 2;
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ||
                                        MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
                                    {
                                        tts = rightts;
                                        isDz = MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ? 1 : 2;
                                    }
                                    topCom.CardChangeGray(tts.outCards, isDz);
                                }
                                else
                                {
                                    // Without a second landlord, only dizhuSeatId is matched, and
                                    // the bool overload of CardChangeGray is called with true. If
                                    // no position matches, nothing is grayed.
                                    if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                                    {
                                        topCom.CardChangeGray(myts.outCards, true);
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                                    {
                                        topCom.CardChangeGray(leftts.outCards, true);
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                                    {
                                        topCom.CardChangeGray(rightts.outCards, true);
                                    }
                                }
                                // The multiplier description and value come from the argument's
                                // stat and are shown after the graying on each reveal path.
                                topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc,_tableInfo.stat.bcmulti);
                            }
                            else
                            {
                                // The item offer path switches the down-card display off, keeps
                                // the hidden cards in the basecardShow field and resets
                                // _usedBaseCardItem to false. It then hands the local seat's item
                                // count to ShowBaseCardShow. No cards are grayed and no multiplier
                                // text is shown on this path.
                                topCom.SwitchDownCardShow(false);
                                basecardShow = _tableInfo.basecardShow;
                                _usedBaseCardItem = false;
                                topCom.ShowBaseCardShow(MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].baseCardItem); //底牌道具
                            }
                        }
                        else
                        {
                            // Item enabled but state 18 or 20: the base cards from stat.basecard
                            // are revealed, with the same landlord graying as above.
                            topCom.DownCardShow(_tableInfo.stat.basecard, false);
                            int isDz = 0;
                            // Same first-match search as the state 15 reveal: local, then left,
                            // then right, with isDz 1 for the first landlord and 2 for the second.
                            if (MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu == 1)
                            {
                                TableSeat tts = null;
                                if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ||
                                    MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
                                {
                                    tts = myts;
                                    isDz = MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ? 1 : 2;
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ||
                                    MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
                                {
                                    tts = leftts;
                                    isDz = MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ? 1 : 2;
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ||
                                    MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
                                {
                                    tts = rightts;
                                    isDz = MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ? 1 : 2;
                                }
                                topCom.CardChangeGray(tts.outCards, isDz);
                            }
                            else
                            {
                                // Single-landlord graying, again taking the first match by
                                // position.
                                if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(myts.outCards, true);
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(leftts.outCards, true);
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(rightts.outCards, true);
                                }
                            }
                            topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                        }
                    }
                    else
                    {
                        // Item disabled: every restore state reveals stat.basecard and grays the
                        // landlord's played cards as in the branches above.
                        topCom.DownCardShow(_tableInfo.stat.basecard, false);
                        int isDz = 0;
                        // The search order and the isDz values match the two earlier copies, so
                        // all three copies must be kept in step when one is changed.
                        if (MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu == 1)
                        {
                            TableSeat tts = null;
                            if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ||
                                MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
                            {
                                tts = myts;
                                isDz = MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ? 1 : 2;
                            }
                            else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ||
                                MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
                            {
                                tts = leftts;
                                isDz = MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ? 1 : 2;
                            }
                            else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ||
                                MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
                            {
                                tts = rightts;
                                isDz = MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ? 1 : 2;
                            }
                            topCom.CardChangeGray(tts.outCards, isDz);
                        }
                        else
                        {
                            if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(myts.outCards, true);
                            }
                            else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(leftts.outCards, true);
                            }
                            else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(rightts.outCards, true);
                            }
                        }
                        topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                    }
                    // The top cards are stored in the manager here for the tip search below. The
                    // landlord ids are read again, this time from the manager's stored tableInfo,
                    // and the hat and sniper code from here on uses these values.
                    MonoSingleton<DLJingdianManager>.Instance.topcards = _tableInfo.stat.topcard;
                    MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId = MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.dizhu;
                    MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId = MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.doubleDizhuSeat;
                    Debug.Log("---------------------------牌桌断线重连----------------------------------");
                    // When sniperTableResult is null, the sniping flag falls back to false and the
                    // streamer id to 0. Every sniper check below also needs streamerId above 0, so
                    // all of them are skipped.
                    bool isSniping = Singleton<SniperAnchorMgr>.Instance.sniperTableResult==null ? false : Singleton<SniperAnchorMgr>.Instance.sniperTableResult.isSniping;
                    int streamerId = Singleton<SniperAnchorMgr>.Instance.sniperTableResult == null ? 0 : Singleton<SniperAnchorMgr>.Instance.sniperTableResult.streamerId;
                    // The effect needs both a true flag and a positive streamer id. A result with
                    // isSniping true but streamerId 0 plays nothing. The effect plays wherever the
                    // landlord sits.
                    if (isSniping&&streamerId>0)
                    {
                        SniperAnchorPlaySniperEffect2(streamerId);
                    }
                    // The first landlord's hat goes to the head at the landlord's position.
                    // SetDefendIcon gets that position's index (0 local, 1 left, 2 right), but
                    // only when defenceInfo is present.
                    if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(myPlayerHead.dizhumaoPos);
                        if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                        {
                            SetDefendIcon(0);
                        }
                        // Hunter marks follow one pattern in every landlord block. If the streamer
                        // sits in the landlord seat, both other heads get the mark; if the
                        // streamer sits in either other seat, only the landlord's head does. Here
                        // the local seat is the landlord, so a local streamer marks left and
                        // right, and a left or right streamer marks the local head.
                        if(isSniping && streamerId>0&&streamerId== MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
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
                        // Left landlord: the hat is placed on the left head and index 1 is passed
                        // to SetDefendIcon.
                        dizhuMaoFlyCom.SetDizhumaoShow(leftPlayerHead.dizhumaoPos);
                        if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                        {
                            SetDefendIcon(1);
                        }
                        // A left streamer marks the local and right heads; a local or right
                        // streamer marks the left head.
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
                    else if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                    {
                        // Right landlord: the hat is placed on the right head and index 2 is
                        // passed to SetDefendIcon.
                        dizhuMaoFlyCom.SetDizhumaoShow(rightPlayerHead.dizhumaoPos);
                        if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                        {
                            SetDefendIcon(2);
                        }
                        // A right streamer marks the local and left heads; a local or left
                        // streamer marks the right head.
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
                    // The second landlord is handled only when the argument's stat reports
                    // doubleDizhu as 1. Its hat is placed through _doubleLandlordView instead of
                    // dizhuMaoFlyCom. The defend index and the hunter marks follow the same rules
                    // as for the first landlord, keyed on doubleDizhuSeatId.
                    if (_tableInfo.stat.doubleDizhu == 1)
                    {
                        if (MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                        {
                            _doubleLandlordView.SetDizhumaoShow(myPlayerHead.dizhumaoPos);
                            if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                            {
                                // With defenceInfo present, SetDefendIcon can be called twice in
                                // one restore, once for each landlord's position.
                                SetDefendIcon(0);
                            }
                            // A local streamer marks left and right; a right or left streamer
                            // marks the local head.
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
                            // Second landlord on the left: the hat goes to the left head position
                            // and defend index 1 is used.
                            _doubleLandlordView.SetDizhumaoShow(leftPlayerHead.dizhumaoPos);
                            if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                            {
                                SetDefendIcon(1);
                            }
                            // A left streamer marks the local and right heads; a local or right
                            // streamer marks the left head.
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
                            // Second landlord on the right: the hat goes to the right head
                            // position and defend index 2 is used.
                            _doubleLandlordView.SetDizhumaoShow(rightPlayerHead.dizhumaoPos);
                            if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                            {
                                SetDefendIcon(2);
                            }
                            // A right streamer marks the local and left heads; a local or left
                            // streamer marks the right head.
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
                    // isNewRound is true when topseat is 0 or equals nowop. For example, topseat 3
                    // with nowop 3 gives true. Topseat 3 with nowop 1 gives false, and if seat 1
                    // is the local seat, the tip search runs against the stored top cards.
                    MonoSingleton<DLJingdianManager>.Instance.isNewRound = MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.topseat == 0 || MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.nowop;
                    // Tips are searched only when nowop is the local seat and isNewRound is false.
                    if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DLJingdianManager>.Instance.mySeatId &&
                        !MonoSingleton<DLJingdianManager>.Instance.isNewRound)
                    {
                        // The coroutine waits for DDZJDCardHelperIE.Tips to finish before allTips
                        // is read, so the assignment to tipCard must stay after this yield.
                        yield return DDZJDCardHelperIE.Tips(mycards, MonoSingleton<DLJingdianManager>.Instance.topcards, MonoSingleton<DLJingdianManager>.Instance.topCardTypeId, isBombGoGo);
                        tipCard = DDZJDCardHelperIE.allTips;
                    }
                    // The doubling markers are refreshed from the whole seat dictionary only when
                    // at least one landlord id is positive; with both ids at 0, the call is
                    // skipped.
                    if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId > 0 || MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId > 0)
                    {
                        bottomCom.multiCom.ReconnectRefreshMultiJiabei(MonoSingleton<DLJingdianManager>.Instance.tableseatDict);
                    }
                    break;
            }
            // Runs for every state, including 10, 99 and any value the switch does not list. It
            // combines the argument's stat and base multiplier with the manager's playMode.
            bottomCom.multiCom.RefreshMultiWithStat(_tableInfo.stat, _tableInfo.config.basemulti, MonoSingleton<DLJingdianManager>.Instance.tableInfo.playMode);
            // Set only after every wait above has completed, as the last step of the restore.
            canNext = true;
        }
    }
}
