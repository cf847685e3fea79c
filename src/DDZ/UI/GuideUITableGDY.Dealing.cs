/*
 * Restores the table view from a server table snapshot and animates cards flying into the local
 * hand and to the other seats' card counters. TableinfoHandler is a coroutine that refreshes the
 * seat heads, sniper displays and wildcard state, and deactivates the whole hand pool. For states
 * 12, 13, 14 and 20 it also rebuilds the hand, operation components, counters, markers and chip
 * pile, and it sets canNext 0.2 seconds after finishing. The local-hand paths share the children
 * under myCardsTran as a reusable card pool and keep mycardslist as the ordered list of cards in
 * hand. Single-card inserts use GetCardPosition for the list index and GetRealIndex for the
 * matching sibling index. They turn off the GridLayoutGroup while a flying object is parented
 * among the hand cards and turn it back on when the move completes. Flying objects are parked at
 * (10000, 10000) after use, and the peek path flies the instantiated peek prefab itself and
 * destroys it afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ;
using UnityEngine;
using DDZ.Table;
using QFramework;
using UnityEngine.UI;
using UniFramework.Machine;
using DG.Tweening;

/// <summary>
/// 斗地主牌桌ui
/// </summary>
namespace DDZ.UI
{
    public partial class GuideUITableGDY : UITableBaseView
    {
        #region 牌桌 只招动作

        /// <summary>
        /// Must be started as a coroutine because it yields across frames. It reads both the
        /// _tableInfo argument and GDYManager.Instance.tableInfo. The state switch, seat data and
        /// most stat fields come from the manager's copy, while allWildSet, wildcard, the remaining
        /// count, topcard and canCatchCards come from the argument.
        /// </summary>
        IEnumerator TableinfoHandler(TableInfo _tableInfo)
        {
            // Each side head is refreshed only when that seat's uid is positive; a seat with uid 0
            // or below keeps whatever it showed before. tableseatDict must hold the right, left
            // and opposite seat ids, or the indexer throws.
            if (GDYManager.Instance.tableseatDict[GDYManager.Instance.rightSeatId].uid > 0)
            {
                rightPlayerHead.SetPlayerNormalInfo(GDYManager.Instance.tableseatDict[GDYManager.Instance.rightSeatId],
                    rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition);
            }

            if (GDYManager.Instance.tableseatDict[GDYManager.Instance.leftSeatId].uid > 0)
            {
                leftPlayerHead.SetPlayerNormalInfo(GDYManager.Instance.tableseatDict[GDYManager.Instance.leftSeatId],
                    leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition);
            }

            if (GDYManager.Instance.tableseatDict[GDYManager.Instance.oppositeSeatId].uid > 0)
            {
                oppositePlayerHead.SetPlayerNormalInfo(GDYManager.Instance.tableseatDict[GDYManager.Instance.oppositeSeatId],
                    oppositePlayerHead.transform.parent, oppositePlayerHead.transform.localPosition);
            }

            {
                // Hunters from the match result are shown only when matchResult exists and its
                // result is MatchSuc or Normal; any other result shows nothing from this block.
                int hunterStreamerId = 0;
                if (Singleton<SniperAnchorMgr>.Instance.matchResult != null)
                {
                    if(Singleton<SniperAnchorMgr>.Instance.matchResult.result == (int)MatchStatus.MatchSuc || Singleton<SniperAnchorMgr>.Instance.matchResult.result == (int)MatchStatus.Normal)
                    {
                        hunterStreamerId = Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0;

                        ShowSniperHunters(hunterStreamerId);
                    }
                }
            }

            {
                // The radio-state event is sent first, and a missing sniperTableResult counts as
                // not sniping with streamer 0. When both this block and the one above pass,
                // ShowSniperHunters runs twice.
                EventCenter.Instance.SendEvent(EventEnum.SniperRadioStateChg);
                bool isSniping = Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.isSniping : false;
                int streamerId = Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.streamerId : 0;

                if (isSniping)
                {
                    ShowSniperHunters(streamerId);
                    ShowSniperStreamEffect(streamerId);
                }
            }

            // The HashSet constructor copies the snapshot list into a new set, so duplicate
            // entries collapse and later edits to the list do not reach allWildSet.
            GDYManager.Instance.allWildSet = new HashSet<int>(_tableInfo.stat.allWildSet);
            // Read here, before any yield, from the manager's table info; the chip-pile step near
            // the end uses it to choose between StartChipHeap and StopAll.
            int curTrickBombNumber = GDYManager.Instance.tableInfo.curTrickBombNumber;
            // The two state checks are complementary: states 12 and above take the wildcard and
            // show the remaining count, while anything below 12 hides the count.
            if (_tableInfo.stat.state >= 12)
            {
                GDYManager.Instance.wildCard = _tableInfo.stat.wildcard;
                ShowCardNum(_tableInfo.tileRemainingCount);
            }

            if (_tableInfo.stat.state < 12)
            {
                CloseCardNum();    
            }
            
            UITaskMgr.Instance.SendGetTaskInfoMsg();
            
            OnDealRefund(_tableInfo);

            DDZTableCardEff.Instance.HideFireEff();

            //重新初始化牌并配牌到牌堆 
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                // Children are only deactivated, not destroyed, so they stay in the pool that
                // GetOneUnActiveCard draws from. Clearing mycardslist next keeps the list and the
                // active children both empty.
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }

            mycardslist.Clear();

            GDYManager.Instance.dizhuCardNum = GDYManager.Instance.tableInfo.stat.dizhuCard;

            // One frame passes between clearing the hand and applying the state-specific layout.
            yield return null;

            // State 10 does nothing here, and 11 only updates the top, bottom and tip components.
            // States 12, 13, 14 and 20 fall through to the full restoration, and every other value
            // does nothing.
            switch (GDYManager.Instance.tableInfo.stat.state)
            {
                case 10:
                    break;
                case 11:
                    topCom.UpdateState(GDYManager.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(GDYManager.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(GDYManager.Instance.tableInfo.stat.state);

                    break;
                case 12:
                case 13:
                case 14:

                case 20:

                    // Turn-related fields (top card type, top bomb type, top cards, landlord seat,
                    // new-trick flag) are copied from the snapshot before GDYOnReconHandleEnd is
                    // sent, so they are in place when the event goes out.
                    GDYManager.Instance.inGame = true;
                    CardPlayerMgr.Instance.cardPlayRecordList = GDYManager.Instance.tableInfo.myCardNote;
                        //以前用cardNote，这个出的牌没有playedSchedule字段，不适合了
                    GDYManager.Instance.topCardTypeId = GDYManager.Instance.tableInfo.stat.topCardTypeId;

                    GDYManager.Instance.topBombTypeId = GDYManager.Instance.tableInfo.stat.topBombTypeId;
                    GDYManager.Instance.topcards = _tableInfo.stat.topcard;
                    GDYManager.Instance.dizhuSeatId = GDYManager.Instance.tableInfo.stat.dizhu;
                    GDYManager.Instance.isNewRound = GDYManager.Instance.tableInfo.stat.isNewTrick;
                    EventCenter.Instance.SendEvent(EventEnum.GDYOnReconHandleEnd);

                    //设置玩家操作的item
                    myoperaCom.UpdateState(Operation.GDY);
                    // All four operation components are switched to Operation.GDY before the
                    // state-driven components are updated.
                    leftoperaCom.UpdateState(Operation.GDY);
                    rightoperaCom.UpdateState(Operation.GDY);
                    oppositeoperaCom.UpdateState(Operation.GDY);

                    topCom.UpdateState(GDYManager.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(GDYManager.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(GDYManager.Instance.tableInfo.stat.state);

                    // The local hand is rebuilt from this seat's server card numbers. Each number
                    // is wrapped in a CardInfo, and SetCardList places them under myCardsTran and
                    // fills mycardslist.
                    mycards = GDYManager.Instance.tableseatDict[GDYManager.Instance.mySeatId].card;
                    List<CardInfo> cardInfoListByRe = new List<CardInfo>();

                    for (var i = 0; i < mycards.Count; i++)
                    {
                        cardInfoListByRe.Add(new CardInfo(mycards[i]));
                    }

                    SetCardList(cardInfoListByRe, myCardsTran, mycardslist); //设置桌子上手牌

                    // Three frames pass after SetCardList before the fire-standby effect and the
                    // seat operation components are updated.
                    yield return null;
                    yield return null;
                    yield return null;

                    GDYTableFxCtrl.Instance.PlayGDYBombStandbyFx(false);

                    //出牌的玩家设置为上把出牌的玩家
                    GDYManager.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;
                    // Each seat's operation component is rebuilt from that seat's entry, the
                    // current state and _cardPrefab_M; canCatchCardsServer is assigned before
                    // these calls.
                    myoperaCom.UpdateByTableSeat(
                        GDYManager.Instance.tableseatDict[GDYManager.Instance.mySeatId],
                        GDYManager.Instance.tableInfo.stat.state, _cardPrefab_M);
                    leftoperaCom.UpdateByTableSeat(
                        GDYManager.Instance.tableseatDict[GDYManager.Instance.leftSeatId],
                        GDYManager.Instance.tableInfo.stat.state, _cardPrefab_M);
                    rightoperaCom.UpdateByTableSeat(
                        GDYManager.Instance.tableseatDict[GDYManager.Instance.rightSeatId],
                        GDYManager.Instance.tableInfo.stat.state, _cardPrefab_M);
                    oppositeoperaCom.UpdateByTableSeat(
                        GDYManager.Instance.tableseatDict[GDYManager.Instance.oppositeSeatId],
                        GDYManager.Instance.tableInfo.stat.state, _cardPrefab_M);
                    
                    yield return null;
                    // Trusteeship is shown only when robot equals 1; any other value turns it off.
                    bool isShowTuoguan = GDYManager.Instance.tableseatDict[GDYManager.Instance.mySeatId].robot == 1;
                    TuoguanStateSet(isShowTuoguan);

                    // The other seats' counts come from the lengths of their server card lists.
                    // They are stored on tipCom and mirrored into each seat's operation component.
                    tipCom.leftSeatCard = GDYManager.Instance.tableseatDict[GDYManager.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard = GDYManager.Instance.tableseatDict[GDYManager.Instance.rightSeatId].card.Count;
                    tipCom.oppositeSeatCard = GDYManager.Instance.tableseatDict[GDYManager.Instance.oppositeSeatId].card.Count;
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                    oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);

                    yield return null;
                    //必须获得到玩家手牌后,提示牌才开始可用 !!!
                    if (GDYManager.Instance.tableInfo.stat.nowop == GDYManager.Instance.mySeatId &&
                        !GDYManager.Instance.isNewRound)
                    {
                        // Tip cards load only when it is this seat's turn and the trick is not
                        // new; tipIndex goes back to 0 so hint cycling starts at the first
                        // suggestion. If either condition fails, tipCard and tipIndex keep their
                        // earlier values.
                        tipCard = GDYManager.Instance.tableInfo.stat.gdyTipCard;
                        tipIndex = 0;
                    }

                    if (GDYManager.Instance.tableInfo.stat.nowop == GDYManager.Instance.mySeatId)
                    {
                        // ccrc is copied whenever it is this seat's turn, including on a new
                        // trick, unlike the tip cards above.
                        GDYManager.Instance.ccrc = GDYManager.Instance.tableInfo.stat.ccrc;
                    }

                    bottomCom.RefreshRoomMulti(GDYManager.Instance.tableInfo.stat.tableMultiTotal);
                    // The per-seat doubling display is refreshed only when a landlord seat is set
                    // (dizhuSeatId above 0).
                    if (GDYManager.Instance.dizhuSeatId > 0)
                    {
                        bottomCom.multiCom.ReconnectRefreshMultiJiabei(GDYManager.Instance.tableseatDict);
                    }

                    tipCom.ShowIdentityMsg(false, 0);
                    // The landlord seat is matched against the four seat ids in turn. If it
                    // matches none, for example 0, no landlord hat is shown.
                    if (GDYManager.Instance.dizhuSeatId == GDYManager.Instance.mySeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(myPlayerHead._dizhuMao);
                    }
                    else if (GDYManager.Instance.dizhuSeatId == GDYManager.Instance.leftSeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(leftPlayerHead._dizhuMao);
                    }
                    else if (GDYManager.Instance.dizhuSeatId == GDYManager.Instance.rightSeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(rightPlayerHead._dizhuMao);
                    }
                    else if (GDYManager.Instance.dizhuSeatId == GDYManager.Instance.oppositeSeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(oppositePlayerHead._dizhuMao);
                    }

                    // The bankrupt seat list from the manager's table info is passed straight
                    // through to mark those seats.
                    List<int> seatIds = GDYManager.Instance.tableInfo.bankruptSeatIds;
                    SetPlayerBankrupt(seatIds);

                    var revivingSeat = GDYManager.Instance.tableInfo.stat.revivingSeat;

                    // revivingSeat needs at least four entries. Index i stands for seat id i+1,
                    // and entries of 0 or below are skipped. Example: revivingSeat[2] = 5 calls
                    // SetPlayerZhifuzhong(3, 5).
                    for (int i = 0; i < 4; i++)
                    {
                        var seat = revivingSeat[i];

                        if (seat <= 0)
                        {
                            continue;
                        }
                        
                        SetPlayerZhifuzhong(i+1, seat);
                    }
                      
                    var chipPool = GDYManager.Instance.tableInfo.bombChipPool;
                    var curBombSenderSeatId = GDYManager.Instance.tableInfo.curBombSenderSeatId;
                    // A chip heap is started only when the trick already has bombs. It uses the
                    // pool and the sender seat's bag position; otherwise every chip animation is
                    // stopped.
                    if (curTrickBombNumber > 0)
                    {
                        StartCoroutine(_chipBagCom.StartChipHeap(curTrickBombNumber, chipPool, curBombSenderSeatId,
                            null, GetChipBagPosition(curBombSenderSeatId), null, null));
                    }
                    else
                    {
                        _chipBagCom.StopAll();
                    }

                    break;
                default:
                    break;
            }
            // Runs for every state, including 10, 11 and the default case. It takes the stat from
            // the argument and the multiplier total from the manager's table info.
            bottomCom.multiCom.RefreshMultiWithStat(_tableInfo.stat, GDYManager.Instance.tableInfo.stat.tableMultiTotal);

            // canNext is set 0.2 seconds after the coroutine ends, through DelayExecute, not at
            // the moment the handler finishes.
            GameCommon.DelayExecute(0.2f, (O) => { canNext = true; });
        }
        #endregion


        /// <summary>
        /// Counts the leading cards in mycardslist for which CmpHandCardPoint against serverNum
        /// (under the current wildcard) is positive, and stops at the first result of 0 or less.
        /// The result lies between 0 and Count. Example: if the first two cards compare positive
        /// and the third does not, it returns 2 and the new card goes before the third. An empty
        /// list gives 0.
        /// </summary>
        public int GetCardPosition(int serverNum)
        {
            int index = 0;

            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (GDYCardAnalyser.CmpHandCardPoint(mycardslist[i].cardnum, serverNum, GDYManager.Instance.wildCard) <= 0)
                {
                    break;
                }

                index += 1;
            }

            return index;
        }
        
        /// <summary>
        /// Returns the first inactive child of myCardsTran, or a new one from CreateHandCard if
        /// every child is active. Either way the card comes back unselected and not grayed, but
        /// still inactive, so callers call SetActive(true) themselves. Every child is expected to
        /// carry GDYCardEndgameClickable.
        /// </summary>
        public GDYCardEndgameClickable GetOneUnActiveCard()
        {
            GDYCardEndgameClickable myCardComponent = null;
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                GDYCardEndgameClickable tempone = myCardsTran.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                if (!tempone.transform.gameObject.activeSelf)
                {
                    myCardComponent = tempone;
                    break;
                }
            }

            if (myCardComponent == null)
            {
                myCardComponent = CreateHandCard(myCardsTran);
            }

            myCardComponent.SetSelected(false, false);
            myCardComponent.SetCardGray(false);

            return myCardComponent;
        }
        
        /// <summary>
        /// Turns a position among active children into a child index by walking the children,
        /// counting active ones, and stopping at the child where the count first goes above index.
        /// Example: children [active, inactive, active, active] with index 1 return 2. If index is
        /// not below the active count, the loop runs out and childCount is returned.
        /// </summary>
        public int GetRealIndex(int index)
        {
            //获取某个手牌位置所对应的真实的index
            int validCount = 0;
            int realIndex = 0;

            for (; realIndex < myCardsTran.childCount; realIndex++)
            {
                if (myCardsTran.GetChild(realIndex).gameObject.activeSelf)
                {
                    validCount += 1;
                }

                if (validCount > index)
                {
                    break;
                }
            }

            return realIndex;
        }
        
        
        /// <summary>
        /// The wild tag shows only when isInitShow is false and the card's point is WILD_3_POINT or
        /// WILD_4_POINT. isInitShow true always hides it.
        /// </summary>
        void SetWildTag(GDYCardEndgameClickable cardComponent,bool isInitShow = false)
        {
            if (isInitShow == false)
            {
                if (cardComponent.cardPoint == GDYCardAnalyser.WILD_3_POINT || cardComponent.cardPoint == GDYCardAnalyser.WILD_4_POINT)
                {
                    cardComponent.SetWildTagShow(true);
                }
                else
                {
                    cardComponent.SetWildTagShow(false);
                }
            }
            else
            {
                cardComponent.SetWildTagShow(false);
            }
        }

        private Vector3 flyCardScale => new Vector3(0.8f, 0.8f, 0.8f);

        #region 其他玩家发牌动画
        /// <summary>
        /// After waitSecs, flies flyObjOther from sendCardPosition to the seat's counter over
        /// flyInsertTime. On completion it moves the object under sendCardTrans at (10000, 10000)
        /// and writes nowCardNum into the counter's Text child. Position 1, 2 and 3 also update the
        /// right, opposite and left warning light; any other value updates no light.
        /// </summary>
        IEnumerator SendOtherCard(GameObject flyObjOther, Transform displayTrans, Transform cardCountTrans, float waitSecs, int nowCardNum, int position)
        {
            yield return new WaitForSeconds(waitSecs);

            Transform parentTrans = displayTrans;
            Vector3 endPosition = cardCountTrans.position;
            Transform flyTrans = flyObjOther.transform;
            flyTrans.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            // worldPositionStays is true, so reparenting keeps the sendCardPosition set just
            // above.
            flyTrans.SetParent(parentTrans, true);

            flyTrans.DOMove(endPosition, flyInsertTime).OnComplete(() =>
            {
                // Reparenting with worldPositionStays false and then setting a far position parks
                // the reused object until its next flight resets it.
                flyTrans.SetParent(sendCardTrans, false);
                flyTrans.DOKill(false);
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
            RectTransform rect = flyTrans.GetComponent<RectTransform>();
            // Scale goes from 0.3 to 0.5 over the first half of flyInsertTime, then to (0.31,
            // 0.29, 0.5) over the second half, so it ends together with the move.
            rect.DOScale(new Vector3(0.5f, 0.5f, 0.5f), flyInsertTime / 2).onComplete += () =>
            {
                rect.DOScale(new Vector3(0.31f, 0.29f, 0.5f), flyInsertTime / 2);
            };
        }

        /// <summary>
        /// Deals cardNum cards to one seat by flying the same flyObjOther cardNum times, flyTime
        /// apart. cardCount is a per-iteration local, so each completion writes its own number:
        /// cardNum 3 writes 1, then 2, then 3. This path writes the counter text only and updates
        /// no warning light.
        /// </summary>
        IEnumerator SendOtherCardStart(GameObject flyObjOther, Transform displayTrans, Transform cardCountTrans, float waitSecs, int cardNum)
        {
            yield return new WaitForSeconds(waitSecs);

            for (int i = 0; i < cardNum; i++)
            {
                int cardCount = i + 1;
                Transform parentTrans = displayTrans;
                Vector3 endPosition = cardCountTrans.position;
                Transform flyTrans = flyObjOther.transform;
                flyTrans.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                flyTrans.position = sendCardPosition;
                flyTrans.localRotation = Quaternion.identity;
                flyTrans.SetParent(parentTrans, true);

                flyTrans.DOMove(endPosition, flyTime).OnComplete(() =>
                {
                    flyTrans.SetParent(sendCardTrans, false);
                    flyTrans.DOKill(false);
                    flyTrans.position = new Vector3(10000, 10000, 0);
                    cardCountTrans.Find("Text").gameObject.GetComponent<Text>().text = cardCount.ToString();
                });

                flyTrans.DORotate(new Vector3(0, 0, 180), flyTime);
                RectTransform rect = flyTrans.GetComponent<RectTransform>();
                rect.DOScale(new Vector3(0.5f, 0.5f, 0.5f), flyTime / 2).onComplete += () =>
                {
                    rect.DOScale(new Vector3(0.31f, 0.29f, 0.5f), flyTime / 2);
                };

                // Waiting exactly flyTime lets the previous move finish before the next iteration
                // resets the same transform to the start position.
                yield return new WaitForSeconds(flyTime);
            }
        }
        #endregion
        
        #region 顺序发牌动画
        /// <summary>
        /// Deselects every hand card, then places one new card at its compared position among the
        /// hand cards. The slot is made active but its Panel stays hidden while flyObj, dressed as
        /// the same card, flies in face down and turns face up.
        /// </summary>
        IEnumerator DealCentralCard(List<int> handCards, int cardServerNum, float waitSecs)
        {
            yield return new WaitForSeconds(waitSecs);

            foreach (GDYCardEndgameClickable one in mycardslist)
            {
                one.SetSelected(false, true);
            }

            // Both indexes are taken before the new card is activated or inserted, so GetRealIndex
            // counts only the cards already shown.
            var index = GetCardPosition(cardServerNum);

            GDYCardEndgameClickable myCardComponent = GetOneUnActiveCard();
            var realIndex = GetRealIndex(index);

            myCardComponent.gameObject.SetActive(true);

            myCardComponent.SetBackShow(false); //没飞前，先不显示牌的背面
            myCardComponent.transform.Find("Panel").SetTransActive(false);
            myCardComponent.SetCardInfoByNum(cardServerNum);
            SetWildTag(myCardComponent);

            // The sibling index is set before the list insert, so the visual order and mycardslist
            // stay aligned at the same slot.
            myCardComponent.transform.SetSiblingIndex(realIndex); //增加牌的显示位置，不然在0位置会被其他牌挡住
            mycardslist.Insert(index, myCardComponent);

            // Three frames pass between activating the slot and reading its position for the
            // flight.
            yield return null;
            yield return null;
            yield return null;
            
            //下面负责克隆一张牌进行飞行动画，实际上是在模拟手牌的行为
            var card = flyObj.TryAddComponent<GDYCardEndgameClickable>();
            card.SetCardInfoByNum(cardServerNum);
            SetWildTag(card);

            card.SetBackShow(true);
            card.transform.Find("Panel").SetTransActive(true);

            GridLayoutGroup handCardsgrid = myCardsTran.GetComponent<GridLayoutGroup>();
            // The grid is turned off while flyObj sits among the hand children, so the layout does
            // not move it or shift the slot. OnComplete turns it back on after moving flyObj out.
            handCardsgrid.enabled = false;
            Transform flyTrans = flyObj.transform;
            flyTrans.position = sendCardPosition;
            flyTrans.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.SetParent(myCardsTran, true);
            flyTrans.SetSiblingIndex(realIndex);
            
            // The slot position is read once here; the move heads for this point even if the
            // layout changes later.
            Vector3 endPosition = myCardComponent.transform.position; //设置手牌的飞牌位置
            
            SoundMgr.Instance.PlayVoice("click_cards");
            flyTrans.DOMove(endPosition, flyInsertTime).OnComplete(() =>
            {
                flyTrans.SetParent(sendCardTrans, false);
                myCardComponent.transform.Find("Panel").SetTransActive(true);
                flyTrans.DOKill(false);
                flyTrans.position = new Vector3(10000, 10000, 0);
                handCardsgrid.enabled = true;
            }); //飞牌动画，动画完成后设置手牌正常显示

            RectTransform rect = flyTrans.GetComponent<RectTransform>();
            
            // Scale goes from 0.3 to 0.4 over the first third of flyInsertTime, where the back is
            // hidden. It then reaches 1 over the remaining two thirds, and the size is fixed at
            // 166 by 214 at the end.
            rect.DOScale(new Vector3(0.4f, 0.4f, 0.4f), flyInsertTime * 1/3).onComplete += () =>
            {
                card.SetBackShow(false);
                rect.DOScale(new Vector3(1f, 1f, 1f), flyInsertTime * 2/3).onComplete += () =>
                {
                    rect.SetSizeDeltaWidth(166);
                    rect.SetSizeDeltaHeight(214);
                };
            };                            //把手牌1.0缩放到0.4后放大到1，以显示手牌变化
        }
        #endregion
        
        #region 手牌发牌动画
        /// <summary>
        /// Deals the opening hand. It goes through cardInfoList from last to first and inserts each
        /// card at list index 0 and sibling 0, so the final order matches cardInfoList. Example:
        /// [a, b, c] inserts c, then b before it, then a, giving [a, b, c].
        /// </summary>
        IEnumerator SendMyCardStart(List<int> mycardsCopy, List<CardInfo> cardInfoList, float waitSecs)
        {
            yield return new WaitForSeconds(waitSecs);
            GridLayoutGroup handCardsgrid = myCardsTran.GetComponent<GridLayoutGroup>();
            // The grid stays on during dealing, so each new card placed at sibling 0 pushes the
            // others along; it is turned off only for the flip pass below.
            handCardsgrid.enabled = true;

            for (int i = cardInfoList.Count - 1; i >= 0; i--)
            {
                CardInfo card = cardInfoList[i];

                GDYCardEndgameClickable myCardComponent = GetOneUnActiveCard();
                myCardComponent.gameObject.SetActive(true);
                myCardComponent.transform.Find("Panel").SetTransActive(false);

                // Each card starts back-up with its Panel hidden, and StartFly later reveals the
                // Panel when flyObj reaches it.
                myCardComponent.SetBackShow(true);
                myCardComponent.SetCardInfoByNum(card.ServerNum);
                SetWildTag(myCardComponent);
                mycardslist.Insert(0, myCardComponent);                                                                        

                myCardComponent.transform.localRotation = Quaternion.identity;
                myCardComponent.transform.SetSiblingIndex(0);

                // Three frames pass after the sibling change before StartFly reads the card's
                // position.
                yield return null;
                yield return null;
                yield return null;

                StartFly(myCardComponent, 0);

                // Waiting flyTime between cards matches the length of StartFly's move, so flyObj
                // is free before it is reset.
                yield return new WaitForSeconds(flyTime);
            }
            // With the grid off, every card in mycardslist is flipped with BackDoRotate, 0.1
            // seconds apart. flyObj is parked only after the whole pass.
            handCardsgrid.enabled = false;
            for (int i = 0; i < mycardslist.Count; i++)
            {
                mycardslist[i].BackDoRotate();
                yield return new WaitForSeconds(0.1f);
            }
            handCardsgrid.enabled = true;
            flyObj.transform.position = new Vector3(10000, 10000, 0);
        }
        
        /// <summary>
        /// Sends flyObj from sendCardPosition, back shown, to the given card over flyTime. The
        /// scale grows from 0.3 to 0.8 over two thirds of that time, and the card's Panel is shown
        /// on arrival. The sound plays before the null checks, so it plays even when nothing flies.
        /// flyObj is neither reparented nor parked here.
        /// </summary>
        private void StartFly(GDYCardEndgameClickable cardCompnent, int currentTime)
        {
            SoundMgr.Instance.PlayVoice("click_cards");

            if (this.flyObj == null)
            {
                return;
            }

            Transform flyTrans = flyObj.transform;
            if (flyTrans == null)
            {
                return;
            }

            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            // flyObj is expected to carry GDYCardEndgameClickable for the back-face call.
            flyObj.GetComponent<GDYCardEndgameClickable>().SetBackShow(true); //飞的牌先显示背面
            if (cardCompnent == null)
            {
                return;
            }

            Vector3 endPosition = cardCompnent.transform.position;
            flyTrans.DOMove(endPosition, flyTime).OnComplete(() =>
            {
                if (cardCompnent != null && flyTrans != null)
                {
                    cardCompnent.transform.Find("Panel").SetTransActive(true);
                    flyTrans.DOKill(false);
                }
            });

            flyTrans.GetComponent<RectTransform>().DOScale(new Vector3(0.8f, 0.8f, 1.0f), flyTime*2/3);
        }
        #endregion

        #region 剁牌动画

        /// <summary>
        /// Counts active children of myCardsTran, which is the number of cards shown in hand; an
        /// empty hand gives 0.
        /// </summary>
        private int CheckHandCardsNum()
        {
            int count = 0;
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    count += 1;
                }
            }

            return count;
        }

        #endregion


        #region 搓牌
        public Transform cardShow => _cardShow;
        public Transform nodeCuoPai => _nodeCuoPai;

        /// <summary>
        /// Sets _nodeCuoPai, which ShowCuoPai uses as the parent of the peek prefab and
        /// CuoPaiAndInsertCard uses as the flight start, so it runs before either.
        /// </summary>
        private void InitCuoPai()
        {
            _nodeCuoPai = transform.Find("CuopaiNode");
        }

        /// <summary>
        /// After waitSecs, stores cardNum and loads the peek prefab asynchronously. The loaded
        /// prefab is instantiated under _nodeCuoPai and plays the win or lose clip from the start,
        /// depending on peekSuccess. It then gets cardNum as its face, and the back rotates to zero
        /// over 2 seconds before the insert starts. Each call instantiates a new prefab into
        /// cuoPaiGo.
        /// </summary>
        IEnumerator ShowCuoPai(int cardNum, bool peekSuccess, float waitSecs)
        {
            yield return new WaitForSeconds(waitSecs);

            cuopaiCardNum = cardNum;
            StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/nodeCuoPai.prefab", typeof(GameObject), (pref) =>
            {
                GameObject go = pref as GameObject;
                cuoPaiGo = GameObject.Instantiate(go, _nodeCuoPai);
                Animator animator = cuoPaiGo.GetComponent<Animator>();

                if (!peekSuccess)
                {
                    animator.Play("nodeCuoPai_Animation_lose", 0, 0);
                }
                else
                {
                    animator.Play("nodeCuoPai_Animation_win", 0, 0);
                }

                _cardShow = cuoPaiGo.transform.Find("root/cardShow");
                _cardBack = cuoPaiGo.transform.Find("root/cardBack");
                var cardComponent = _cardShow.gameObject.TryAddComponent<XLBaseCardComponent>();
                cardComponent.SetCardInfoByServerNum(cardNum);
                
                // The insert starts only after this 2-second rotation completes, so the card does
                // not move toward the hand until the reveal ends.
                _cardBack.DORotate(new Vector3(0, 0, 0), 2f).onComplete += () =>
                {
                    StartCoroutine(CuoPaiAndInsertCard(cardNum));
                };

                SoundMgr.Instance.PlayVoice("btn_nianpai");
            }, false));
        }
        /// <summary>
        /// Destroys the current peek object and clears the field; a second call finds it null and
        /// does nothing.
        /// </summary>
        public void HideCuoPai()
        {
            if (cuoPaiGo)
            {
                GameObject.Destroy(cuoPaiGo);
                cuoPaiGo = null;
            }
        }

        /// <summary>
        /// Inserts the peeked card like DealCentralCard, with the same index and sibling steps, but
        /// flies cuoPaiGo itself from nodeCuoPai's position. On arrival it shows the slot's Panel,
        /// turns the grid back on and destroys the peek object through HideCuoPai.
        /// </summary>
        public IEnumerator CuoPaiAndInsertCard(int serverNum)
        {
            var index = GetCardPosition(serverNum);

            GDYCardEndgameClickable myCardComponent = GetOneUnActiveCard();
            var realIndex = GetRealIndex(index);

            myCardComponent.gameObject.SetActive(true);
            myCardComponent.transform.Find("Panel").SetTransActive(false);

            myCardComponent.SetCardInfoByNum(serverNum);
            SetWildTag(myCardComponent);

            myCardComponent.transform.SetSiblingIndex(realIndex); //增加牌的显示位置，不然在0位置会被其他牌挡住
            mycardslist.Insert(index, myCardComponent);

            yield return null;
            yield return null;
            yield return null;

            GridLayoutGroup handCardsgrid = myCardsTran.GetComponent<GridLayoutGroup>();
            handCardsgrid.enabled = false;
            // cuoPaiGo must already exist; ShowCuoPai starts this coroutine only after
            // instantiating it.
            Transform flyTrans = cuoPaiGo.transform;
            flyTrans.position = nodeCuoPai.position;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.SetParent(myCardsTran, true);
            flyTrans.SetSiblingIndex(realIndex);
            
            Vector3 endPosition = myCardComponent.transform.position; //设置手牌的飞牌位置
            SoundMgr.Instance.PlayVoice("click_cards");
            flyTrans.DOMove(endPosition, flyInsertTime).OnComplete(() =>
            {
                flyTrans.SetParent(nodeCuoPai, false);
                myCardComponent.transform.Find("Panel").SetTransActive(true);
                flyTrans.DOKill(false);
                flyTrans.position = new Vector3(10000, 10000, 0);
                handCardsgrid.enabled = true;

                HideCuoPai();
            }); //飞牌动画，动画完成后设置手牌正常显示

            RectTransform rect = flyTrans.GetComponent<RectTransform>();
            // Scale 0.9 and size 166 by 214 are applied at once when the flight starts, not
            // tweened like the central deal.
            flyTrans.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            rect.SetSizeDeltaWidth(166);
            rect.SetSizeDeltaHeight(214);
        }

        #endregion
    }
}
