/*
 * Restores a four-seat card table's view from a server table snapshot and animates cards being
 * dealt into hands. TableinfoHandler is a coroutine: it builds match-view entries from the
 * occupied seats, fills the player heads, applies the sniper and championship visuals, then uses
 * the table state to decide whether to rebuild the hand, the seat panels, multipliers, bankrupt
 * seats and bomb info, and finally sets canNext after 0.2 s. GetCardPosition, GetOneUnActiveCard
 * and GetRealIndex work together so that a dealt card lands at the same sorted position in
 * mycardslist and among the active children of myCardsTran, reusing hidden child objects before
 * creating new ones. The dealing coroutines all move one shared fly object (flyObj or the passed
 * flyObjOther) and park it at (10000, 10000, 0) when done. Much of the state is read from and
 * written to the GDYManager singleton.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using QFramework;
using DDZ;
using DDZ.UI;
using System.Collections;

namespace DDZ.UI
{
    using DDZTable = DDZ.Table; // inside the namespace, so that it is found before the class DDZ.DDZTable
    public partial class UITableGDY : UITableBaseView 
    {
        /// <summary>
        /// Rebuilds the whole table from a snapshot, as when reconnecting or entering a table; it
        /// yields between steps, so it must be run with StartCoroutine, and canNext turns true only
        /// 0.2 s after it ends.
        /// </summary>
        private IEnumerator TableinfoHandler(DDZTable.TableInfo _tableInfo)
        {
            // Only non-null seats are added, in seat order 1 to 4, so the array has 0 to 4 entries
            // and an entry's index need not equal its seat number.
            List<DDZTable.XLSitInfo> seatInfos = new List<DDZTable.XLSitInfo>();
            if (_tableInfo.seat1 != null)
            {
                DDZTable.XLSitInfo info1 = new DDZTable.XLSitInfo();
                info1.playerInfo = _tableInfo.seat1;
                seatInfos.Add(info1);
            }
            if (_tableInfo.seat2 != null)
            {
                DDZTable.XLSitInfo info2 = new DDZTable.XLSitInfo();
                info2.playerInfo = _tableInfo.seat2;
                seatInfos.Add(info2);
            }
            if (_tableInfo.seat3 != null)
            {
                DDZTable.XLSitInfo info3 = new DDZTable.XLSitInfo();
                info3.playerInfo = _tableInfo.seat3;
                seatInfos.Add(info3);
            }
            if (_tableInfo.seat4 != null)
            {
                DDZTable.XLSitInfo info4 = new DDZTable.XLSitInfo();
                info4.playerInfo = _tableInfo.seat4;
                seatInfos.Add(info4);
            }
            // Waits for the match view coroutine to finish before any head or hand is touched.
            yield return Singleton<UIMatchMgr>.Instance.ShowMatchView(seatInfos.ToArray());

            EventCenter.Instance.SendEvent(EventMsg.FIGHT_PERSON_COUNT, 0);

            // In replay the own head is forced visible; otherwise its active state is left as it
            // was.
            if (ReplayManager.Instance.isReplay)
            {
                myPlayerHead.gameObject.SetActiveEx(true);
            }
            // The own head is always filled, the other three only when their seat has uid > 0;
            // tableseatDict must hold entries for all four seat ids, or these lookups throw
            // KeyNotFoundException.
            myPlayerHead.SetPlayerNormalInfo(MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.mySeatId],
              myPlayerHead.transform.parent, myPlayerHead.transform.localPosition, true);

            if (MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.rightSeatId].uid > 0)
            {
                rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.rightSeatId],
                  rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition, false);
            }
            if (MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.leftSeatId].uid > 0)
            {
                leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.leftSeatId],
                  leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition, false);
            }
            if (MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.oppositeSeatId].uid > 0)
            {
                oppositePlayerHead.SetPlayerNormalInfo(MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.oppositeSeatId],
                  oppositePlayerHead.transform.parent, oppositePlayerHead.transform.localPosition, false);
            }

            // 如果是冠军赛，显示猎人图标
            int streamerId = 0;
            bool isSniping = false;
            // 终结赛阶段（半决赛或决赛）
            if (Singleton<SniperAnchorMgr>.Instance.matchResult != null)
            {
                // Hunter heads are shown only when matchResult exists and its result is 1 or 2;
                // streamerId falls back to 0 when none is given.
                if (Singleton<SniperAnchorMgr>.Instance.matchResult.result == 1 || Singleton<SniperAnchorMgr>.Instance.matchResult.result == 2)
                {
                    streamerId = Singleton<SniperAnchorMgr>.Instance.matchResult?.streamerId ?? 0;
                    ShowSniperHunters(streamerId); // 猎人头像动画，全程
                }
                
            }

            // 冠亚季军赛开始
            EventCenter.Instance.SendEvent(MsgRouter.SniperChampionShipTableStarted);

            // sniperTableResult is checked independently of matchResult, so when both apply
            // ShowSniperHunters is called twice, the second time with this streamerId.
            isSniping = Singleton<SniperAnchorMgr>.Instance.sniperTableResult?.isSniping ?? false;
            streamerId = Singleton<SniperAnchorMgr>.Instance.sniperTableResult?.streamerId ?? 0;
            if (isSniping)
            {
                ShowSniperHunters(streamerId);
                ShowSniperStreamEffect(streamerId);
            }

            // Replaces the manager's wild set with a new HashSet copied from the snapshot;
            // stat.allWildSet must not be null, since the HashSet constructor throws on a null
            // collection.
            MonoSingleton<GDYManager>.Instance.allWildSet = new HashSet<int>(_tableInfo.stat.allWildSet);

                // Read from the manager's tableInfo before the state switch; a value above 0 later
                // restarts the chip heap animation.
                int trickbombmulti = MonoSingleton<GDYManager>.Instance.tableInfo.curTrickBombNumber;

            // These two checks split the states by their enum order: at or after
            // TABLE_STAT_GDY_TRADE the wildcard is stored and the remaining tile count shown,
            // before it the count is hidden.
            if (_tableInfo.stat.state >= DDZTable.TableState.TABLE_STAT_GDY_TRADE)
            {
                MonoSingleton<GDYManager>.Instance.wildCard = _tableInfo.stat.wildcard;
                ShowCardNum(_tableInfo.tileRemainingCount);
            }
            if (_tableInfo.stat.state < DDZTable.TableState.TABLE_STAT_GDY_TRADE)
            {
                CloseCardNum();
            }

#region 任务相关
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
#endregion
            OnDealRefund(_tableInfo);

            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();

            // Hides every hand child and empties mycardslist, so the rebuild starts from no cards
            // while the child objects stay available for GetOneUnActiveCard to reuse.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();
            MonoSingleton<GDYManager>.Instance.dizhuCardNum = MonoSingleton<GDYManager>.Instance.tableInfo.stat.dizhuCard;

            yield return null;
            // READY only refreshes the top, bottom and tip components; TRADE, PLAY, CL and GAMEEND
            // all go through the full in-game restore; any other state skips both.
            switch (MonoSingleton<GDYManager>.Instance.tableInfo.stat.state)
            {
                case DDZTable.TableState.TABLE_STAT_GDY_READY_GAME:
                    topCom.UpdateState(MonoSingleton<GDYManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<GDYManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<GDYManager>.Instance.tableInfo.stat.state);

                    break;
                case DDZTable.TableState.TABLE_STAT_GDY_TRADE:
                case DDZTable.TableState.TABLE_STAT_GDY_PLAY:
                case DDZTable.TableState.TABLE_STAT_GDY_CL:
                case DDZTable.TableState.TABLE_STAT_GDY_GAMEEND:
                    MonoSingleton<GDYManager>.Instance.inGame = true;
                    CardPlayerMgr.Instance.cardPlayRecordList = MonoSingleton<GDYManager>.Instance.tableInfo.myCardNote;
                    MonoSingleton<GDYManager>.Instance.topCardTypeId = MonoSingleton<GDYManager>.Instance.tableInfo.stat.topCardTypeId;
                    MonoSingleton<GDYManager>.Instance.topBombTypeId = MonoSingleton<GDYManager>.Instance.tableInfo.stat.topBombTypeId;
                    MonoSingleton<GDYManager>.Instance.topcards = _tableInfo.stat.topcard;
                    MonoSingleton<GDYManager>.Instance.dizhuSeatId = MonoSingleton<GDYManager>.Instance.tableInfo.stat.dizhu;
                    MonoSingleton<GDYManager>.Instance.isNewRound = MonoSingleton<GDYManager>.Instance.tableInfo.stat.isNewTrick;

                    EventCenter.Instance.SendEvent(EventMsg.RECONNECT_ENGLISH_EFF_UPDATE);

                    // The four seat panels are always set to TABLE_STAT_GDY_PLAY here, while the
                    // top, bottom and tip components get the real state.
                    myoperaCom.UpdateState(DDZTable.TableState.TABLE_STAT_GDY_PLAY);
                    leftoperaCom.UpdateState(DDZTable.TableState.TABLE_STAT_GDY_PLAY);
                    rightoperaCom.UpdateState(DDZTable.TableState.TABLE_STAT_GDY_PLAY);
                    oppositeoperaCom.UpdateState(DDZTable.TableState.TABLE_STAT_GDY_PLAY);
                    topCom.UpdateState(MonoSingleton<GDYManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<GDYManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<GDYManager>.Instance.tableInfo.stat.state);
                    bottomCom.SetImgCantAffordState(false);

                    // Wraps each server card number of the own seat in a CardInfo and hands the
                    // list to SetCardList, which fills myCardsTran and mycardslist.
                    mycards = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.mySeatId].card;
                    var tempINFO = new List<CardInfo>();
                    for (int i = 0; i < mycards.Count; i++)
                    {
                        tempINFO.Add(new CardInfo(mycards[i]));
                    }
                    //对手牌进行排序
                    SetCardList(tempINFO, myCardsTran, mycardslist);


                    myoperaCom.ShowOp(null);

                    // Three frames pass before the bomb standby effect is stopped and the seat
                    // panels are filled from tableseatDict.
                    yield return null;
                    yield return null;
                    yield return null;
                    GDYTableFxCtrl.Instance.PlayGDYBombStandbyFx(false, 0);
                    MonoSingleton<GDYManager>.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;

                    myoperaCom.UpdateByTableSeat(MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.mySeatId], MonoSingleton<GDYManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    leftoperaCom.UpdateByTableSeat(MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.leftSeatId], MonoSingleton<GDYManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    rightoperaCom.UpdateByTableSeat(MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.rightSeatId], MonoSingleton<GDYManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    oppositeoperaCom.UpdateByTableSeat(MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.oppositeSeatId], MonoSingleton<GDYManager>.Instance.tableInfo.stat.state, _cardPrefab_M);

                    yield return null;
                    bool usetrust = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.mySeatId].robot == 1;
                    SetRobot(false);

                    // A robot value of exactly 1 switches that seat's head to its AI look; any
                    // other value shows the normal head.
                    usetrust = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.leftSeatId].robot == 1;
                    leftPlayerHead.ChangeAiHeadShow(usetrust);


                    usetrust = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.rightSeatId].robot == 1;
                    rightPlayerHead.ChangeAiHeadShow(usetrust);


                    usetrust = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.oppositeSeatId].robot == 1;
                    oppositePlayerHead.ChangeAiHeadShow(usetrust);

                    // Opponent card counts come from the length of each seat's card list and are
                    // then pushed to the matching seat panels.
                    tipCom.leftSeatCard = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.rightSeatId].card.Count;
                    tipCom.oppositeSeatCard = MonoSingleton<GDYManager>.Instance.tableseatDict[MonoSingleton<GDYManager>.Instance.oppositeSeatId].card.Count;
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                    oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
                    yield return null;
                    // Only when it is the own turn and the trick is not new, the server tip cards
                    // are kept and tipIndex restarts at 0.
                    if (MonoSingleton<GDYManager>.Instance.tableInfo.stat.nowop == MonoSingleton<GDYManager>.Instance.mySeatId)
                    {
                        if (!MonoSingleton<GDYManager>.Instance.isNewRound)
                        {
                            tipCard = MonoSingleton<GDYManager>.Instance.tableInfo.stat.gdyTipCard;
                            tipIndex = 0;
                        }
                    }

                    // ccrc is copied only on the own turn; otherwise the manager keeps its
                    // previous value.
                    if (MonoSingleton<GDYManager>.Instance.tableInfo.stat.nowop == MonoSingleton<GDYManager>.Instance.mySeatId)
                    {
                        MonoSingleton<GDYManager>.Instance.ccrc = MonoSingleton<GDYManager>.Instance.tableInfo.stat.ccrc;
                    }

                    bottomCom.RefreshRoomMulti(MonoSingleton<GDYManager>.Instance.tableInfo.stat.tableMultiTotal);
                    // A dizhuSeatId above 0 counts as assigned, and only then are the per-seat
                    // multipliers refreshed from tableseatDict.
                    if (MonoSingleton<GDYManager>.Instance.dizhuSeatId > 0)
                    {
                        bottomCom.multiCom.ReconnectRefreshMultiJiabei(MonoSingleton<GDYManager>.Instance.tableseatDict);
                    }

                    tipCom.ShowIdentityMsg(false, 0);

                    // Picks which head's _dizhuMao to show by comparing dizhuSeatId with the four
                    // seat ids; if it matches none, for example 0, no marker is shown.
                    if (MonoSingleton<GDYManager>.Instance.dizhuSeatId == MonoSingleton<GDYManager>.Instance.mySeatId)
                    {
                        //地主标志
                        dizhuMaoFlyCom.SetAnDizhumaoShow(myPlayerHead._dizhuMao);
                    }
                    else if (MonoSingleton<GDYManager>.Instance.dizhuSeatId == MonoSingleton<GDYManager>.Instance.leftSeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(leftPlayerHead._dizhuMao);
                    }
                    else if (MonoSingleton<GDYManager>.Instance.dizhuSeatId == MonoSingleton<GDYManager>.Instance.rightSeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(rightPlayerHead._dizhuMao);
                    }
                    else if (MonoSingleton<GDYManager>.Instance.dizhuSeatId == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(oppositePlayerHead._dizhuMao);
                    }
                    List<int> ss = MonoSingleton<GDYManager>.Instance.tableInfo.bankruptSeatIds;
                    SetPlayerBankrupt(ss);
                    var _revivingSeat = MonoSingleton<GDYManager>.Instance.tableInfo.stat.revivingSeat; //! 当前破产支付状态中的玩家列表，0表示无玩家
                    // revivingSeat must have at least 4 entries; index i stands for seat i + 1, so
                    // for [0, 3, 0, 0] only SetPlayerZhifuzhong(2, 3) is called.
                    for (int i = 0; i < 4; i++)
                    {
                        var revingseat = _revivingSeat[i];
                        if (revingseat > 0)
                        {
                            SetPlayerZhifuzhong(i + 1, revingseat);
                        }
                    }
                    var chipnum = MonoSingleton<GDYManager>.Instance.tableInfo.bombChipPool;
                    var sid = MonoSingleton<GDYManager>.Instance.tableInfo.curBombSenderSeatId;
                    // With trickbombmulti above 0 the chip heap is replayed from the pool size and
                    // sender seat; otherwise every chip animation is stopped.
                    if (trickbombmulti > 0)
                    {
                        StartCoroutine(_chipBagCom.StartChipHeap(trickbombmulti, chipnum, sid, null, GetChipBagPosition(sid), null, null));
                    }
                    else
                    {
                        _chipBagCom.StopAll();
                    }
                    break;
                default:
                    break;
            }
            // Runs for every state, including READY and the default branch.
            bottomCom.multiCom.RefreshMultiWithStat(_tableInfo.stat, MonoSingleton<GDYManager>.Instance.tableInfo.stat.tableMultiTotal);

            // Bomb details are rebuilt only when the history has entries: an existing settle
            // object is reset and then overwritten, a missing one is created, and listeners are
            // told to reload.
            if (MonoSingleton<GDYManager>.Instance.tableInfo.bombInfo != null && MonoSingleton<GDYManager>.Instance.tableInfo.bombInfo.bombHistory.Count > 0)
            {
                if (MonoSingleton<GDYManager>.Instance.tableBombSettle != null)
                {
                    MonoSingleton<GDYManager>.Instance.tableBombSettle.bombInfo = new DDZTable.BombInfo();
                    MonoSingleton<GDYManager>.Instance.tableBombSettle.bombNumber = 0;
                }
                else
                {
                    MonoSingleton<GDYManager>.Instance.tableBombSettle = new DDZTable.TableCallBombSettle();
                }
                MonoSingleton<GDYManager>.Instance.tableBombSettle.bombInfo = MonoSingleton<GDYManager>.Instance.tableInfo.bombInfo;
                MonoSingleton<GDYManager>.Instance.tableBombSettle.bombNumber = MonoSingleton<GDYManager>.Instance.tableInfo.bombNumber;
                EventCenter.Instance.SendEvent(EventMsg.BOMB_DETAIL_INIT_RECONNECT);
            }
            // canNext turns true 0.2 s after this point whatever state the table was in.
            GameCommon.DelayExecute(0.2f, (x) =>
            {
                canNext = true;
            });
        }
        /// <summary>
        /// Counts the leading cards of mycardslist for which CmpHandCardPoint(existing card, new
        /// card, wildCard) is above 0 and stops at the first result of 0 or below, so the answer
        /// lies in 0..Count; for results [+, +, 0, -] it returns 2, the index where the new card is
        /// inserted.
        /// </summary>
        public int GetCardPosition(int serverNum)
        {
            int position = 0;
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (GDYCardAnalyser.CmpHandCardPoint(mycardslist[i].cardnum, serverNum, MonoSingleton<GDYManager>.Instance.wildCard)
                     <= 0)
                {
                    break;
                }
                position++;
            }
            return position;
        }
        /// <summary>
        /// 获取一张未激活牌牌
        /// </summary>
        public GDYCardEndgameClickable GetOneUnActiveCard()
        {
            GDYCardEndgameClickable card = null;
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                var cardone = myCardsTran.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                if (!cardone.transform.gameObject.activeSelf)
                {
                    card = cardone;
                    break;
                }
            }

            if (card == null)
            {
                card = CreateHandCard(myCardsTran);
            }
            card.SetSelected(false);
            card.SetCardGray(false);

            return card;
        }
        /// <summary>
        /// 获取同已激活牌按序号相同位置的未激活牌的序号
        /// </summary>
        public int GetRealIndex(int index)
        {
            int count = 0;
            int transIndex = 0;
            for (; transIndex < myCardsTran.childCount; transIndex++)
            {
                if (myCardsTran.GetChild(transIndex).gameObject.activeSelf)
                {
                    count++;
                }
                if (count > index)
                {
                    break;
                }
            }
            return transIndex;
        }

        /// <summary>
        /// 设置财神牌的财字标签
        /// </summary>
        private void SetWildTag(GDYCardEndgameClickable cardComponent, bool isInitShow = false)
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

        #region 动画
        /// <summary>
        /// Returns a new uniform 0.8 scale on each access.
        /// </summary>
        private Vector3 flyCardScale
        {
            get
            {
                return new Vector3(0.8f, 0.8f, 0.8f);
            }
        }

        /// <summary>
        /// Flies one card back from the deal point to an opponent's count label over flyInsertTime,
        /// spinning 180 degrees and scaling 0.3, then 0.5, then (0.31, 0.29, 0.5) in two halves; on
        /// landing it shows nowCardNum, and position 1, 2 or 3 also updates the right, opposite or
        /// left panel's UpdateJingshideng, while other values update only the label.
        /// </summary>
        private IEnumerator SendOtherCard(GameObject flyObjOther, Transform displayTrans, Transform cardCountTrans, float waitSecs, int nowCardNum, int position)
        {
            yield return new WaitForSeconds(waitSecs);

            Transform displayTran = displayTrans;
            Vector3 endPosition = cardCountTrans.position; //终点位置
            Transform flyTrans = flyObjOther.transform;

            flyTrans.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            // worldPositionStays is true, so the start position set just above survives the
            // reparenting.
            flyTrans.SetParent(displayTran, true);

            flyTrans.DOMove(endPosition, flyInsertTime).OnComplete(() =>
            {
                flyTrans.SetParent(sendCardTrans, false);
                // Stops the rotation and scale tweens still running without completing them, then
                // parks the object far off screen.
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
            rect.DOScale(new Vector3(0.5f, 0.5f, 0.5f), flyInsertTime / 2).onComplete = delegate ()
            {
                rect.DOScale(new Vector3(0.31f, 0.29f, 0.5f), flyInsertTime / 2);
            };
        }

        /// <summary>
        /// Deals cardNum backs one after another with the same object, waiting flyTime after each
        /// so a flight ends before the next resets it; cardCount is declared inside the loop, so
        /// each completion shows its own value and the label reads 1, 2, 3 for cardNum 3, taking
        /// about waitSecs + 3 × flyTime.
        /// </summary>
        private IEnumerator SendOtherCardStart(GameObject flyObjOther, Transform displayTrans, Transform cardCountTrans, float waitSecs, int cardNum)
        {
            yield return new WaitForSeconds(waitSecs);

            for (int i = 0; i < cardNum; i++)
            {
                int cardCount = i + 1;

                Transform displayTran = displayTrans;
                Vector3 endPosition = cardCountTrans.position; //终点位置
                Transform flyTrans = flyObjOther.transform;

                flyTrans.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                flyTrans.position = sendCardPosition;
                flyTrans.localRotation = Quaternion.identity;
                flyTrans.SetParent(displayTran, true);

                flyTrans.DOMove(endPosition, flyTime).OnComplete(() =>
                {
                    flyTrans.SetParent(sendCardTrans, false);
                    flyTrans.DOKill(false);
                    flyTrans.position = new Vector3(10000, 10000, 0);
                    cardCountTrans.Find("Text").gameObject.GetComponent<Text>().text = cardCount.ToString();
                });

                flyTrans.DORotate(new Vector3(0, 0, 180), flyTime);
                RectTransform rect = flyTrans.GetComponent<RectTransform>();
                rect.DOScale(new Vector3(0.5f, 0.5f, 0.5f), flyTime / 2).onComplete = delegate ()
                {
                    rect.DOScale(new Vector3(0.31f, 0.29f, 0.5f), flyTime / 2);
                };
                yield return new WaitForSeconds(flyTime);

            }

        }

        /// <summary>
        /// Inserts one dealt card into the sorted hand. It reserves a face-up slot with its Panel
        /// hidden, flies the shared flyObj into that slot, and reveals the Panel on landing.
        /// </summary>
        private IEnumerator DealCentralCard(List<int> handCards, int cardServerNum, float waitSecs)
        {
            yield return new WaitForSeconds(waitSecs);
            foreach (var ss in mycardslist)
            {
                ss.SetSelected(false, true);
            }
            // Position and sibling index are computed while the pooled card is still inactive, so
            // GetRealIndex does not count the card itself.
            int targetPosition = GetCardPosition(cardServerNum);
            var myCardComponent = GetOneUnActiveCard();
            var realPosition = GetRealIndex(targetPosition);
            myCardComponent.gameObject.SetActive(true);
            myCardComponent.SetBackShow(false);
            myCardComponent.transform.Find("Panel").SetTransActive(false);
            myCardComponent.SetCardInfoByNum(cardServerNum, false);
            SetWildTag(myCardComponent);
            myCardComponent.transform.SetSiblingIndex(realPosition);
            // The list index and the sibling index refer to the same sorted place, keeping
            // mycardslist in line with the active children.
            mycardslist.Insert(targetPosition, myCardComponent);
            yield return null;
            yield return null;
            yield return null;

            // The fly object takes the same card face and tag but starts showing its back, so it
            // can flip during the scale step.
            GDYCardEndgameClickable flyCardComponent = flyObj.TryAddComponent<GDYCardEndgameClickable>();
            flyCardComponent.SetCardInfoByNum(cardServerNum, false);
            SetWildTag(flyCardComponent);
            flyCardComponent.SetBackShow(true);
            flyCardComponent.transform.Find("Panel").SetTransActive(true);
            GridLayoutGroup handCardsgrid = myCardsTran.GetComponent<GridLayoutGroup>();
            // The grid is off while flyObj is a child of myCardsTran, so its layout does not move
            // the flying card; the move's OnComplete turns it back on.
            handCardsgrid.enabled = false;
            var flyTrans = flyObj.transform;
            flyTrans.position = sendCardPosition;
            flyTrans.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.SetParent(myCardsTran, true);

            flyTrans.SetSiblingIndex(realPosition);

            // The target is the reserved slot's position, read after the three frames above.
            var endPosition = myCardComponent.transform.position;
            SoundMgr.Instance.PlayVoice("click_cards");
            flyTrans.DOMove(endPosition, flyInsertTime).OnComplete(() =>
            {
                flyTrans.SetParent(sendCardTrans, false);
                myCardComponent.transform.Find("Panel").SetTransActive(true);
                flyTrans.DOKill(false);
                flyTrans.position = new Vector3(10000, 10000, 0);
                handCardsgrid.enabled = true;
            });

            RectTransform rect = flyTrans.GetComponent<RectTransform>();
            // Grows to 0.4 in the first third of flyInsertTime, then flips to the face and grows
            // to 1 in the other two thirds, ending at a 166 by 214 size.
            rect.DOScale(new Vector3(0.4f, 0.4f, 0.4f), flyInsertTime * 1 / 3).onComplete = delegate ()
            {

                flyCardComponent.SetBackShow(false);
                rect.DOScale(new Vector3(1f, 1f, 1f), flyInsertTime * 2 / 3).onComplete = delegate ()
                {
                    rect.SetSizeDeltaWidth(166);
                    rect.SetSizeDeltaHeight(214);
                };
            };

        }
        /// <summary>
        /// Walks cardInfoList from the end and inserts each card at index 0 of both mycardslist and
        /// the sibling order, so [a, b, c] ends as a, b, c ahead of any cards already there; each
        /// card flies in face down with its Panel hidden, one per flyTime.
        /// </summary>
        private IEnumerator SendMyCardStart(List<int> mycardsCopy, List<CardInfo> cardInfoList,float waitSecs)
        {
            yield return new WaitForSeconds(waitSecs);
            GridLayoutGroup handCardsgrid = myCardsTran.GetComponent<GridLayoutGroup>();
            handCardsgrid.enabled = true;
            for (int i = cardInfoList.Count - 1; i >= 0; i--)
            {
                var cardInfo = cardInfoList[i];
                var myCardComponent = GetOneUnActiveCard();
                myCardComponent.gameObject.SetActive(true);
                myCardComponent.transform.Find("Panel").SetTransActive(false);
                myCardComponent.SetBackShow(true);
                myCardComponent.SetCardInfoByNum(cardInfo.ServerNum, false);
                SetWildTag(myCardComponent);
                mycardslist.Insert(0,myCardComponent);
                myCardComponent.transform.localRotation = Quaternion.identity;
                myCardComponent.transform.SetSiblingIndex( 0 );
                yield return null;
                yield return null;
                yield return null;
                StartFly(myCardComponent, 0);

                yield return new WaitForSeconds(flyTime);

            }
            // With the grid off, each card in mycardslist is turned over by BackDoRotate 0.1 s
            // apart, then the grid is turned back on and the fly object parked.
            handCardsgrid.enabled = false;
            for (int i = 0; i < mycardslist.Count; i++)
            {
                var myCardComponent = mycardslist[i];
                myCardComponent.BackDoRotate();
                yield return new WaitForSeconds(0.1f);
            }
            handCardsgrid.enabled = true;
            flyObj.transform.position = new Vector3(10000, 10000, 0);
        }

        /// <summary>
        /// Resets flyObj to the deal point face down at 0.3 scale and moves it onto the given card
        /// over flyTime, shrinking it to 0.8 in two thirds of that time; the sound plays before the
        /// null checks, and flyObj must carry a GDYCardEndgameClickable.
        /// </summary>
        private void StartFly(GDYCardEndgameClickable cardCompnent, int currentTime)
        {
            SoundMgr.Instance.PlayVoice("click_cards");
            if (flyObj == null)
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
            flyObj.GetComponent<GDYCardEndgameClickable>().SetBackShow(true);
            // A null card still leaves flyObj reset at the deal point; nothing parks it here, and
            // SendMyCardStart parks it after its last card.
            if (cardCompnent == null)
            {
                return;
            }
            Vector3 endPosition = cardCompnent.transform.position;
            flyTrans.DOMove(endPosition, flyTime).OnComplete(() =>
            {
                // The card's Panel is revealed only on landing, which matches the hidden Panel the
                // dealing coroutines set up.
                if (cardCompnent != null && flyTrans != null)
                {
                    cardCompnent.transform.Find("Panel").SetTransActive(true);
                    flyTrans.DOKill(false);
                }
            });

            RectTransform rect = flyTrans.GetComponent<RectTransform>();
            rect.DOScale(new Vector3(0.8f, 0.8f, 1), flyTime * 2 / 3);
        }
        #endregion

        #region 发牌

        public Transform cardShow { get { return _cardShow; } }

        /// <summary>
        /// Counts active children of myCardsTran and returns 0 when there are none; while
        /// DealCentralCard's flight is running, flyObj is also a child there and counts if it is
        /// active.
        /// </summary>
        int CheckHandCardsNum()
        {
            int activeCount = 0;
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    activeCount++;
                }
            }
            return activeCount;
        }
        #endregion

        #region  
        /// <summary>
        /// 特效相关
        /// </summary>
        public Transform nodeCuoPai { get { return _nodeCuoPai; } }
        /// <summary>
        /// Transform.Find with a plain name looks only among direct children, so _nodeCuoPai is
        /// null when no child is named CuopaiNode, and nodeCuoPai returns whatever is stored here.
        /// </summary>
        void InitCuoPai()
        {

            _nodeCuoPai = transform.Find("CuopaiNode");


        }
        #endregion
    }
}
