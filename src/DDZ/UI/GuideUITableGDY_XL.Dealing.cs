/*
 * Restores and animates this guide table's card view for the XL variant of GDY. TableinfoHandler
 * rebuilds the table from a TableInfo snapshot: seats, heads, sniper effects, multipliers and, for
 * in-play states, the player's hand, the other seats' counts and the finishing order. The dealing
 * coroutines fly cards from sendCardPosition to each seat's counter or into the player's hand. The
 * hand is a pool of children under myCardsTran, with mycardslist holding the active cards in
 * order; GetCardPosition and GetOneUnActiveCard keep the two in step. Shared fly objects are
 * parked at (10000, 10000) after each flight, and the turnFaPai_* flags are set as each card
 * lands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DDZ.Table;
using DG.Tweening;
using Ionic.Zlib;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class GuideUITableGDY_XL : UITableBaseView
    {
        //발사하는 패 크기
        private Vector3 flyCardScale => new Vector3(0.8f, 0.8f, 0.8f);

        #region 패동작제어          
        /// <summary>
        /// Coroutine that rebuilds the whole table view from a snapshot. It reads from both the
        /// _tableInfo argument and the manager's own tableInfo, so the manager must already hold
        /// this snapshot. It sets canNext only at the very end, after a 0.2 second delay.
        /// </summary>
        private IEnumerator TableinfoHandler(TableInfo _tableInfo)
        {
            // Only non-null seats are added, in seat order 1 to 4. With seat2 empty, the array
            // holds seat1, seat3 and seat4.
            List<XLSitInfo> xlSitInfos = new List<XLSitInfo>();
            if (_tableInfo.seat1 != null)
            {
                XLSitInfo tableSeat1 = new XLSitInfo();
                tableSeat1.playerInfo = _tableInfo.seat1;
                xlSitInfos.Add(tableSeat1);
            }
            if (_tableInfo.seat2 != null)
            {
                XLSitInfo tableSeat2 = new XLSitInfo();
                tableSeat2.playerInfo = _tableInfo.seat2;
                xlSitInfos.Add(tableSeat2);
            }
            if (_tableInfo.seat3 != null)
            {
                XLSitInfo tableSeat3 = new XLSitInfo();
                tableSeat3.playerInfo = _tableInfo.seat3;
                xlSitInfos.Add(tableSeat3);
            }
            if (_tableInfo.seat4 != null)
            {
                XLSitInfo tableSeat4 = new XLSitInfo();
                tableSeat4.playerInfo = _tableInfo.seat4;
                xlSitInfos.Add(tableSeat4);
            }
            // The match view is waited on before any head is filled. The heads below are then set
            // only for the right, left and opposite seats whose uid is above zero.
            yield return Singleton<UIMatchMgr>.Instance.ShowMatchView(xlSitInfos.ToArray());

            if (MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.rightSeatId].uid > 0)
            {
                rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.rightSeatId],
                        rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition, false);
            }
            if (MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.leftSeatId].uid > 0)
            {
                leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.leftSeatId],
                        leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition, false);
            }
            if (MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId].uid > 0)
            {
                oppositePlayerHead.SetPlayerNormalInfo(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId],
                        oppositePlayerHead.transform.parent, oppositePlayerHead.transform.localPosition, false);
            }

            int streamerId = 0;
            // A match result of 1 or 2 shows the hunters for that streamer. A sniper table being
            // rejoined shows them again below, together with the stream effect.
            if (SniperAnchorMgr.Instance.matchResult != null && (SniperAnchorMgr.Instance.matchResult.result == 1 || SniperAnchorMgr.Instance.matchResult.result == 2))
            {
                streamerId = SniperAnchorMgr.Instance.matchResult?.streamerId ?? 0;
                ShowSniperHunters(streamerId);
            }

            EventCenter.Instance.SendEvent(EventEnum.HideMisSionGuide);

            bool isSniperTable = SniperAnchorMgr.Instance.sniperTableResult?.isSniping ?? false;
            // streamerId is overwritten here from the table result, whether or not the
            // match-result branch above ran.
            streamerId = SniperAnchorMgr.Instance.sniperTableResult?.streamerId ?? 0;
            if (isSniperTable) //刺客房重连
            {
                ShowSniperHunters(streamerId);
                ShowSniperStreamEffect(streamerId);
            }
            // The wild set is copied into a new HashSet, so repeated values in the snapshot
            // collapse to one entry.
            MonoSingleton<GDYManager_XL>.Instance.allWildSet = new HashSet<int>(_tableInfo.stat.allWildSet);

            // The bomb count for the current trick is taken now and only used later, to decide
            // whether the chip heap is started.
            var curTrickBombNumber = MonoSingleton<GDYManager_XL>.Instance.tableInfo.curTrickBombNumber;
            // Past the CALL state, the wild card and the remaining tile count are restored. At
            // CALL or earlier, the counter is hidden instead.
            if (_tableInfo.stat.state > (int)GDYStateType.CALL)
            {
                MonoSingleton<GDYManager_XL>.Instance.wildCard = _tableInfo.stat.wildcard;
                ShowCardNum(_tableInfo.tileRemainingCount);
            }
            if (_tableInfo.stat.state <= (int)GDYStateType.CALL)
            {
                CloseCardNum();
            }
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();

            OnDealRefund(_tableInfo);

            //매판 시작시 화반직 효과 삭제
            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();

            // Every pooled hand card is hidden and has its bomb marker cleared, and mycardslist is
            // emptied. The in-play branch below then rebuilds the hand from nothing. One frame is
            // yielded so the cleared view is drawn first.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
                myCardsTran.GetChild(i).GetComponent<GDYCardEndgameClickable>().SetZhaShow(false);
            }
            mycardslist.Clear();
            MonoSingleton<GDYManager_XL>.Instance.dizhuCardNum = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.dizhuCard;
            // 刚进来先清理界面，防止闪动
            yield return null;

            switch (MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state)
            {
                // In the calling state, only the top, bottom and tip panels follow the state; no
                // cards are restored.
                case (int)GDYStateType.CALL:
                    topCom.UpdateState(MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state);
                    break;
                // All four in-play states share one restore path: records, top cards, landlord
                // seat, the hand, the other seats, the multipliers and the finishing order.
                case (int)GDYStateType.CHIP_BEAT:
                case (int)GDYStateType.BEAT:
                case (int)GDYStateType.COUNTDOWN:
                case (int)GDYStateType.PLAY:
                    MonoSingleton<GDYManager_XL>.Instance.inGame = true;
                    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = MonoSingleton<GDYManager_XL>.Instance.tableInfo.myCardNote;
                    MonoSingleton<GDYManager_XL>.Instance.topCardTypeId = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.topCardTypeId;
                    MonoSingleton<GDYManager_XL>.Instance.topBombTypeId = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.topBombTypeId;
                    MonoSingleton<GDYManager_XL>.Instance.topcards = _tableInfo.stat.topcard;
                    MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.dizhu;

                    #region 변경된 부분
                    // isNewRound comes from the server's isNewTrick flag. It later decides whether
                    // a tip card is loaded for the player's turn.
                    MonoSingleton<GDYManager_XL>.Instance.isNewRound = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.isNewTrick;
                    EventCenter.Instance.SendEvent(EventEnum.XL_initTipRes);
                    
                    // Only on reconnect, the card recorder is set to show automatically and the
                    // card maker is reset.
                    if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                    {
                        Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow = true;
                        topCom.cardMakerCom.ResetCardMaker();
                    }
                    // All four seat panels are first set to COUNTDOWN whatever the real state is.
                    // UpdateByTableSeat below then applies the actual state for each seat.
                    myoperaCom.UpdateState((int)GDYStateType.COUNTDOWN);
                    leftoperaCom.UpdateState((int)GDYStateType.COUNTDOWN);
                    rightoperaCom.UpdateState((int)GDYStateType.COUNTDOWN);
                    oppositeoperaCom.UpdateState((int)GDYStateType.COUNTDOWN);
                    topCom.UpdateState(MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state);
                    bottomCom.SetImgCantAffordState(false);
                    // The hand is rebuilt from the server's card list for my seat, one CardInfo
                    // per entry. Bombs are found from that same list, and ResetMyCards then lays
                    // the cards out.
                    mycards = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.mySeatId].card;
                    List<CardInfo> cardInfoList = new List<CardInfo>();
                    for (int i = 0; i < mycards.Count; i++)
                    {
                        cardInfoList.Add(new CardInfo(mycards[i]));
                    }
                    SetCardList(cardInfoList, myCardsTran, mycardslist, false);
                    
                    mycardZhaDict = GDYCardHelper.FindZhadanList(mycards);
                    ResetMyCards(myCardsTran);

                    // Three frames are yielded before the seat panels are updated, so the hand
                    // rebuilt above has been processed first.
                    yield return null;
                    yield return null;
                    yield return null;
                    #endregion
                    
                    
                    GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(false);
                    MonoSingleton<GDYManager_XL>.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;

                    myoperaCom.UpdateByTableSeat(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.mySeatId],
                        MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    leftoperaCom.UpdateByTableSeat(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.leftSeatId],
                        MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    rightoperaCom.UpdateByTableSeat(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.rightSeatId],
                        MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    oppositeoperaCom.UpdateByTableSeat(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId],
                        MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    yield return null;

                    // A robot value of exactly 1 puts the player into the hosted state; any other
                    // value turns it off.
                    bool isTuoGuan = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.mySeatId].robot == 1;
                    TuoguanStateSet(isTuoGuan);

                    #region 삭제, 리플레이 부분
                    // The other seats' card counts are the lengths of their card lists. They go
                    // both to the tip panel and to each seat's counter.
                    tipCom.leftSeatCard = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.rightSeatId].card.Count;
                    tipCom.oppositeSeatCard = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId].card.Count;
                
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                    oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
                    
                    yield return null;

                    // A tip card is loaded only when it is my turn and the trick is not new, and
                    // tipIndex restarts at 0. ccrc below is copied on any turn of mine.
                    if (MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.nowop == MonoSingleton<GDYManager_XL>.Instance.mySeatId &&
                        !MonoSingleton<GDYManager_XL>.Instance.isNewRound)
                    {
                        tipCard = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.gdyTipCard;
                        tipIndex = 0;
                    }

                    if (MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.nowop == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                    {
                        MonoSingleton<GDYManager_XL>.Instance.ccrc = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.ccrc;
                    }
                    #endregion

                    bottomCom.RefreshRoomMulti(MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.tableMultiTotal);//斗地主需要刷新
                    // The doubling display is refreshed only when a landlord seat exists, that is
                    // when dizhuSeatId is above zero.
                    if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId > 0) bottomCom.multiCom.ReconnectRefreshMultiJiabei(MonoSingleton<GDYManager_XL>.Instance.tableseatDict);

                    // The landlord hat goes to the head whose seat id matches dizhuSeatId. If no
                    // seat matches, no hat is shown.
                    if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(myPlayerHead._dizhuMao);
                    }
                    else if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(leftPlayerHead._dizhuMao);
                    }
                    else if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(rightPlayerHead._dizhuMao);
                    }
                    else if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(oppositePlayerHead._dizhuMao);
                    }
                    
                    // 重连的时候一定展示破产
                    List<int> jubilees = MonoSingleton<GDYManager_XL>.Instance.tableInfo.bankruptSeatIds;
                    SetPlayerBankrupt(jubilees);
                    
                    // 重连展示支付中
                    List<int> revivingSeat = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.revivingSeat;
                    // revivingSeat is read at indexes 0 to 3, so it needs at least four entries.
                    // Index i stands for seat i + 1, and a uid above zero marks that seat as
                    // paying.
                    for (int i = 0; i < 4; i++)
                    {
                        var uid = revivingSeat[i];
                        if (uid > 0)
                        {
                            SetPlayerZhifuzhong(i + 1, uid);
                        }
                    }

                    long chipPool = MonoSingleton<GDYManager_XL>.Instance.tableInfo.bombChipPool;
                    int curBombSenderSeatId = MonoSingleton<GDYManager_XL>.Instance.tableInfo.curBombSenderSeatId;
                    // With at least one bomb in the current trick, the chip heap coroutine starts
                    // at the bomb sender's bag position, and its handle is kept in chipHeap.
                    // Otherwise all chip animations are stopped.
                    if (curTrickBombNumber > 0)
                    {
                        chipHeap = StartCoroutine(_chipBagCom.StartChipHeap(curTrickBombNumber, chipPool, curBombSenderSeatId, null, GetChipBagPosition(curBombSenderSeatId), null, null));
                    }
                    else
                    {
                        _chipBagCom.StopAll();
                    }

                    // winSeqDict is keyed by seat id as a string, and its value is that seat's
                    // finishing place. If my seat has finished, hosting is cleared and my panel
                    // switches to BALANCE, with the top and bottom panels set to 200.
                    if (_tableInfo.winSeqDict != null)
                    {
                        if (_tableInfo.winSeqDict.ContainsKey(MonoSingleton<GDYManager_XL>.Instance.mySeatId.ToString()))
                        {
                            ClearWinds();
                            TuoguanStateSet(false);
                            myoperaCom.UpdateState((int)GDYStateType.BALANCE);
                            bottomCom.UpdateState(200);
                            topCom.UpdateState(200);
                            int winNum;
                            _tableInfo.winSeqDict.TryGetValue(MonoSingleton<GDYManager_XL>.Instance.mySeatId.ToString(), out winNum);
                            myoperaCom.DisplayYouPic(winNum);
                        }
                        if (_tableInfo.winSeqDict.ContainsKey(MonoSingleton<GDYManager_XL>.Instance.leftSeatId.ToString()))
                        {
                            int winNum;
                            _tableInfo.winSeqDict.TryGetValue(MonoSingleton<GDYManager_XL>.Instance.leftSeatId.ToString(), out winNum);
                            leftoperaCom.DisplayYouPic(winNum);
                        }
                        if (_tableInfo.winSeqDict.ContainsKey(MonoSingleton<GDYManager_XL>.Instance.rightSeatId.ToString()))
                        {
                            int winNum;
                            _tableInfo.winSeqDict.TryGetValue(MonoSingleton<GDYManager_XL>.Instance.rightSeatId.ToString(), out winNum);
                            rightoperaCom.DisplayYouPic(winNum);
                        }
                        if (_tableInfo.winSeqDict.ContainsKey(MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId.ToString()))
                        {
                            int winNum;
                            _tableInfo.winSeqDict.TryGetValue(MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId.ToString(), out winNum);
                            oppositeoperaCom.DisplayYouPic(winNum);
                        }
                    }
                    break;
                // BALANCE and any other state restore nothing beyond the steps that come before
                // and after this switch.
                case (int)GDYStateType.BALANCE:
                    break;
                default:
                    break;
            }

            // The multipliers and the eye state are refreshed for every state, including CALL and
            // BALANCE.
            bottomCom.multiCom.RefreshMultiWithStat(_tableInfo.stat, MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.tableMultiTotal);
            SetEyeState(MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.tableMultiTotal, false);

            // canNext turns true 0.2 seconds after the restore finishes, not at the moment the
            // coroutine ends.
            GameCommon.DelayExecute(0.2f, o =>
            {
                canNext = true;
            });
        }

        /// <summary>
        /// Linear scan of mycardslist that returns the index of the first card for which
        /// CmpHandCardPoint, called with that card, the new number and the current wild card,
        /// returns zero or less. The new card is inserted in front of it. If no card qualifies, the
        /// scan returns Count, so the card goes at the end; on an empty hand it returns 0.
        /// </summary>
        public int GetCardPosition(int serverNum)
        {
            int i = 0;
            for (; i < mycardslist.Count; i++)
            {
                if (GDYCardAnalyser.CmpHandCardPoint(mycardslist[i].cardnum, serverNum, MonoSingleton<GDYManager_XL>.Instance.wildCard) <= 0)
                {
                    break;
                }
            }
            return i;
        }

        /// <summary>
        /// Reuses the first inactive child under myCardsTran, or creates a new hand card if every
        /// child is active. Either way the card is returned unselected, not grayed and without the
        /// bomb marker. The card is not activated here; callers activate it.
        /// </summary>
        public GDYCardEndgameClickable GetOneUnActiveCard()
        {
            GDYCardEndgameClickable myCardComponent = null;
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                var card = myCardsTran.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                if (card.transform.gameObject.activeSelf == false)
                {
                    myCardComponent = card;
                    break;
                }
            }
            if (myCardComponent == null)
            {
                myCardComponent = CreateHandCard(myCardsTran);
            }
            //重设状态
            myCardComponent.SetSelected(false);
            myCardComponent.SetCardGray(false);
            myCardComponent.SetZhaShow(false);
            return myCardComponent;
        }

        /// <summary>
        /// 计算动态排序的真实index（遍历）
        /// </summary>
        /// <param name="index">手牌的排序位置，非cardIndex</param>
        /// <returns></returns>
        public int GetRealIndex(int index)
        {
            int activeIndex = 0;
            int i = 0;
            for (; i < myCardsTran.childCount; i++)
            {
                if(myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    activeIndex++;
                }
                if (activeIndex >= index)
                {
                    return i;
                }
                // The error log is written for every child scanned before the match is found, not
                // just once.
                Debug.LogError($"childCount {myCardsTran.childCount} i {i} activeNum {activeIndex} index {index}");
            }
            return i;
        }

        /// <summary>
        /// The wild tag is shown only when isInitShow is false and the card's point is WILD_3_POINT
        /// or WILD_4_POINT. During an initial show, the tag is always hidden.
        /// </summary>
        private void SetWildTag(GDYCardEndgameClickable cardComponent, bool isInitShow = false)
        {
            if (!isInitShow)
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

        /// <summary>
        /// Flies one card back from sendCardPosition to another seat's counter after waitSecs. The
        /// same flyObjOther is reused, so two overlapping calls on it would move the same object.
        /// </summary>
        private IEnumerator SendOtherCard(GameObject flyObjOther, Transform displayTrans, Transform cardCountTrans, float waitSecs, int nowCardNum, int position)
        {
            yield return new WaitForSeconds(waitSecs);

            Transform displayCardParentTrans = displayTrans;
            Vector3 countPos = cardCountTrans.position;

            Transform flyTrans = flyObjOther.transform;
            flyTrans.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.SetParent(displayCardParentTrans);

            // When the move lands, the card goes back under sendCardTrans and is parked
            // off-screen, and the counter shows nowCardNum. Position 1 is right, 2 is opposite and
            // 3 is left; each updates that seat's warning light and sets its turnFaPai flag. Any
            // other position only updates the counter.
            flyTrans.DOMove(countPos, flyInsertTime).OnComplete(() =>
            {
                flyTrans.SetParent(sendCardTrans, false);
                flyTrans.DOKill();
                flyTrans.position = new Vector3(10000, 10000, 0);

                cardCountTrans.Find("Text").gameObject.GetComponent<Text>().text = nowCardNum.ToString();
                if (position == 1)
                {
                     rightoperaCom.UpdateJingshideng(nowCardNum);
                    turnFaPai_Right = true;
                }
                else if (position == 2)
                {
                    oppositeoperaCom.UpdateJingshideng(nowCardNum);
                    turnFaPai_Opp = true;
                }
                else if (position == 3)
                {
                    leftoperaCom.UpdateJingshideng(nowCardNum);
                    turnFaPai_Left = true;
                }
            });
            flyTrans.DORotate(new Vector3(0, 0f, 180f), flyInsertTime);
            RectTransform rect = flyTrans.GetComponent<RectTransform>();
            // The card grows to 0.5 over the first half of the flight, then settles to 0.31 by
            // 0.29 over the second half.
            rect.DOScale(new Vector3(0.5f, 0.5f, 0.5f), flyInsertTime / 2).onComplete = () =>
             {
                 rect.DOScale(new Vector3(0.31f, 0.29f, 0.5f), flyInsertTime / 2);
             };
        }

        //发牌的时候，剩牌数量增长
        private IEnumerator SendOtherCardStart(GameObject flyObjOther, Transform displayTrans, Transform cardCountTrans, float waitSecs, int cardNum)
        {
            yield return new WaitForSeconds(waitSecs);
            for (int i = 0; i < cardNum; i++)
            {
                // cardCount is declared inside the loop, so each OnComplete callback shows its own
                // number rather than the last value of i.
                int cardCount = i + 1;
                Transform displayCardParentTrans = displayTrans;
                Vector3 countPos = cardCountTrans.position;

                Transform flyTrans = flyObjOther.transform;
                flyTrans.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                flyTrans.position = sendCardPosition;
                flyTrans.localRotation = Quaternion.identity;
                flyTrans.SetParent(displayCardParentTrans);

                flyTrans.DOMove(countPos, flyTime).OnComplete(() =>
                {
                    flyTrans.SetParent(sendCardTrans, false);
                    flyTrans.DOKill();
                    flyTrans.position = new Vector3(10000, 10000, 0);

                    cardCountTrans.Find("Text").gameObject.GetComponent<Text>().text = cardCount.ToString();
                });
                flyTrans.DORotate(new Vector3(0, 0f, 180f), flyTime);
                RectTransform rect = flyTrans.GetComponent<RectTransform>();
                rect.DOScale(new Vector3(0.5f, 0.5f, 0.5f), flyTime / 2).onComplete = () =>
                {
                    rect.DOScale(new Vector3(0.31f, 0.29f, 0.5f), flyTime / 2);
                };
                yield return new WaitForSeconds(flyTime);
            }
        }

        /// <summary>
        /// Inserts one newly dealt card into the player's hand at its sorted place, then flies its
        /// face in from sendCardPosition. First every card in the hand is deselected.
        /// </summary>
        private IEnumerator DealCentralCard(List<int> handCards, int cardServerNum, float waitSecs)
        {
            yield return new WaitForSeconds(waitSecs);
            foreach (var item in mycardslist)
            {
                item.SetSelected(false, true);
            }
            int index_position = GetCardPosition(cardServerNum);

            GDYCardEndgameClickable myCardComponent = GetOneUnActiveCard();
            int myCardComponent_SiblingIndex = index_position;

            myCardComponent.gameObject.SetActive(true);
            myCardComponent.SetBackShow(false);
            // The hand card's Panel stays hidden until the flight lands, so only the flying face
            // is seen moving into its slot.
            myCardComponent.transform.Find("Panel").SetTransActive(false);
            myCardComponent.SetCardInfoByNum(cardServerNum);
            SetWildTag(myCardComponent, false);

            // The list position and the sibling index are set to the same value, so the grid
            // places the card where mycardslist has it.
            mycardslist.Insert(index_position, myCardComponent);
            myCardComponent.transform.SetSiblingIndex(myCardComponent_SiblingIndex);

            //这两行代码很关键
            yield return null;
            // These frames let the layout place the new card before its position is read below as
            // the target of the flight.
            yield return null;
            yield return null;

            #region 手牌的缩放与间距
            // Scale and spacing depend on the hand size. Below 17 cards: 1 and -100. From 17 to
            // 27: 0.8 and -114. From 28 to 32: 0.745 and -120. From 33 up, the spacing tightens by
            // 1 for each card over 32, so 35 cards give -123.
            float handCardScale = 1f; //缩放
            float handCardWidth = -100;//间距
            if (handCards.Count >= 17 && handCards.Count <= 27)
            {
                handCardScale = 0.8f;
                handCardWidth = -114;
            }
            else if (handCards.Count >= 28 && handCards.Count <= 32)
            {
                handCardScale = 0.745f;
                handCardWidth = -120;
            }
            else if (handCards.Count >= 33)  //球队对抗赛等赛事的时候手牌发33张
            {
                handCardScale = 0.745f;
                handCardWidth = -120 - (handCards.Count - 32);
            }
            #endregion

            #region 手牌飞行部分
            // One shared flyObj gets the card component if it has none and is given this card's
            // number. It starts with the back showing.
            GDYCardEndgameClickable flyCard = flyObj.TryAddComponent<GDYCardEndgameClickable>();
            flyCard.SetCardInfoByNum(cardServerNum);
            SetWildTag(flyCard, false);

            #region 填充和隐藏某些不需要的东西  发牌时的样式
            flyCard.SetBackShow(true);
            flyCard.transform.Find("Panel").SetTransActive(true);
            #endregion

            GridLayoutGroup handCardsgrid = myCardsTran.GetComponent<GridLayoutGroup>();

            //设置飞行牌的父物体和中发牌的样式
            Transform flyTrans = flyCard.transform;
            // The fly card sits on the new hand card, but its Front is taken out of Panel and
            // started small at sendCardPosition. Moving Front to local zero therefore brings it
            // onto the hand card's slot.
            flyTrans.SetParent(myCardComponent.transform);
            flyTrans.position = myCardComponent.transform.position;
            flyTrans.localScale = Vector3.one;
            flyTrans.localRotation = Quaternion.identity;
            Transform flyPanelTrans = flyTrans.Find("Panel");
            Transform flyFrontTrans = flyTrans.Find("Panel/Front");
            flyFrontTrans.SetParent(flyTrans);
            flyFrontTrans.localScale = Vector3.one * 0.3f;
            flyFrontTrans.position = sendCardPosition;
            SoundMgr.Instance.PlayVoice("click_cards");

            //开始飞行
            Vector3 move;
            move = new Vector3(0, 0, 0);
            // On landing, Front goes back under Panel at its normal size, flyObj returns to
            // sendCardTrans off-screen, and the real card's Panel is shown. The grid is turned on
            // and turnFaPai_My is set.
            flyFrontTrans.DOLocalMove(move, flyInsertTime).OnComplete(() =>
            {
                flyFrontTrans.DOKill();
                flyFrontTrans.SetParent(flyPanelTrans, false);
                flyFrontTrans.localPosition = Vector3.zero;
                flyFrontTrans.localScale = Vector3.one;
                flyTrans.SetParent(sendCardTrans, false);
                flyTrans.position = new Vector3(10000, 10000, 0);

                myCardComponent.transform.Find("Panel").SetTransActive(true);
                handCardsgrid.enabled = true;
                turnFaPai_My = true;

            });
            // The face first grows to 0.4 over a third of the flight, with the back hidden at that
            // point. It then grows to full size over the remaining two thirds, and finally its
            // rect is set to 166 by 214.
            flyFrontTrans.DOScale(new Vector3(0.4f, 0.4f, flyInsertTime), flyInsertTime / 3).onComplete = () =>
            {
                flyCard.SetBackShow(false);
                flyFrontTrans.DOScale(Vector3.one, flyInsertTime * 2 / 3).onComplete = () =>
                {
                    flyFrontTrans.GetComponent<RectTransform>().SetSizeDeltaWidth(166);
                    flyFrontTrans.GetComponent<RectTransform>().SetSizeDeltaHeight(214);

                };
            };

            #region 缩放与偏移
            float startSpacingX = handCardsgrid.spacing.x;
            // Spacing tweens from its current value to the size-based target over the same flight
            // time. The cell size switches to wideSpace at once, and the whole hand scales over
            // two thirds of the flight.
            DOTween.To(value => handCardsgrid.spacing = new Vector2(value, 0), startSpacingX, handCardWidth, flyInsertTime);
            handCardsgrid.cellSize = wideSpace;
            myCardsTran.DOScale(Vector3.one * handCardScale, flyInsertTime * 2f / 3);//绘制手牌暂时都都缩放
            #endregion
            #endregion
        }

        /// <summary>
        /// Deals the opening hand after waitSecs. The loop walks cardInfoList from last to first
        /// and inserts each card at index 0 of both the list and the siblings. The result is the
        /// same order as cardInfoList: for [A, B, C], C goes in first, then B, then A.
        /// </summary>
        private IEnumerator SendMyCardStart(List<int> mycardsCopy, List<CardInfo> cardInfoList, float waitSecs)
        {
            yield return new WaitForSeconds(waitSecs);

            GridLayoutGroup handCardsgrid = myCardsTran.GetComponent<GridLayoutGroup>();
            handCardsgrid.enabled = true;

            for (int i = cardInfoList.Count - 1; i >= 0; i--)
            {
                CardInfo item = cardInfoList[i];
                //初始化card
                GDYCardEndgameClickable myCardComponent = GetOneUnActiveCard();
                myCardComponent.gameObject.SetActive(true);
                myCardComponent.transform.Find("Panel").SetTransActive(false);
                // Each card starts with its back showing and its Panel hidden. StartFly then
                // animates it in, and the loop waits flyTime per card.
                myCardComponent.SetBackShow(true);
                myCardComponent.SetCardInfoByNum(item.ServerNum);
                SetWildTag(myCardComponent, false);

				mycardslist.Insert(0, myCardComponent);
				myCardComponent.transform.localRotation=Quaternion.identity;
                myCardComponent.transform.SetSiblingIndex(0);

                //这两行代码很关键
                yield return null;
                yield return null;
                yield return null;

                //设置飞行
                StartFly(myCardComponent, 0);
                yield return new WaitForSeconds(flyTime);
            }

            // With the grid off, the cards flip face up one at a time from first to last, 0.1
            // seconds apart. The grid is turned back on once every card has been started.
            handCardsgrid.enabled = false;
            for (int i = 0; i < mycardslist.Count; i++)
            {
                mycardslist[i].BackDoRotate();
                yield return new WaitForSeconds(0.1f);
            }

            handCardsgrid.enabled = true;
            flyObj.transform.position = new Vector3(10000, 10000, 0);

            // The eye state is reset only for a fresh deal, not on reconnect. Bombs are then
            // recomputed from mycards, and the hand is laid out again.
            if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect()) SetEyeState(0, true);

            mycardZhaDict = GDYCardHelper.FindZhadanList(mycards);
            ResetMyCards(myCardsTran);
        }
        #endregion
    }
}
