/*
 * Drives the table display for the right-hand seat. It shows the cards this seat played under
 * outCardList, at most one marker among the ShowOps children (pass, call, grab or double result,
 * or the countdown clock), the card-count badge and the warning light. Awake looks up every child,
 * attaches a TableClock and resets the view. UpdateByTableSeat rebuilds the view from a seat
 * snapshot. OutCardsHandler, the OutShow methods, OpreateAll and UpdateCardsNum apply single
 * updates, and curStat decides whether OutCardsHandler acts on a play.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using DDZ.UI;
using DG.Tweening;

namespace DDZ
{
    public class WuWangZhaRightPlayerComment : MonoBehaviour
    {
        public int cardnum = 17;
        public Transform outcardsTran;
        Transform myoutCardEffTran;
        Transform fxUiPosTran;
        Transform showOps;
        Transform buchuTrans;
        Transform jiabeiTrans;
        Transform bujiabeiTrans;
        Transform superJiabeiTrans;
        Transform bujiaoTrans;
        Transform jiaodizhuTrans;
        Transform buqiangTrans;
        Transform grabdizhuTrans;
        Transform fen1Trans;
        Transform fen2Trans;
        Transform fen3Trans;
        Transform naozhongTrans;
        GameObject paishuObj;
        GameObject jingshidengObj;
        Text cardNumTxt;
        public TableClock tableClock;

        /// <summary>
        /// Last count given to UpdateCardsNum. It starts at 0 and is compared so that the report
        /// voice plays only when a count of 1 or 2 is new.
        /// </summary>
        private int localCardNumSave;   //记录玩家剩余牌数

        /// <summary>
        /// Starts at -1 and is overwritten by the UpdateState(0) call in Awake. OutCardsHandler
        /// ignores non-last plays unless this equals ST_PLAYING.
        /// </summary>
        int curStat = -1;

        private void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff/cardsEff");
            // Found two levels up, so this component must sit in a hierarchy whose grandparent has
            // BottomParent/FxUiPos_Right; the type effects are played there.
            fxUiPosTran = transform.parent.parent.Find("BottomParent/FxUiPos_Right");

            showOps = transform.Find("ShowOps");

            buchuTrans = showOps.Find("buchu");
            jiabeiTrans = showOps.Find("jiabei");
            bujiabeiTrans = showOps.Find("bujiabei");
            superJiabeiTrans = showOps.Find("superJiabei");
            bujiaoTrans = showOps.Find("bujiao");
            jiaodizhuTrans = showOps.Find("jiaodizhu");
            buqiangTrans = showOps.Find("buqiang");
            grabdizhuTrans = showOps.Find("grabdizhu");
            fen1Trans = showOps.Find("1fen");
            fen2Trans = showOps.Find("2fen");
            fen3Trans = showOps.Find("3fen");
            naozhongTrans = showOps.Find("Clock");

            // The clock component is added here at runtime and initialised before OpreateAll can
            // call PlayCountdown on it.
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();
            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("jingshideng").gameObject;
            
            UpdateCardBack();

            // Sets curStat to 0 and runs whichever UpdateState case matches that value. The badge
            // and light are then hidden explicitly either way.
            UpdateState(0);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
        }

        private void OnEnable()
        {
            // These registrations stay paired with the ones in OnDisable, so a disabled seat gets
            // no card-back callbacks and none build up across enable cycles.
            EventCenter.Instance.Register(DDZTable.CARDBACKOK, UpdateCardBack);
            EventCenter.Instance.Register(DDZTable.UPDATEMYDECORATION, UpdateMyDecoration);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(DDZTable.CARDBACKOK, UpdateCardBack);
            EventCenter.Instance.Unregister(DDZTable.UPDATEMYDECORATION, UpdateMyDecoration);
        }

        public void UpdateCardBack()
        {
            // The card-back image sits on the badge object itself. If it has no Image, nothing
            // changes.
            Image curPaishu = paishuObj.transform.GetComponent<Image>();
            if(curPaishu != null)
            {
                TableManager.Instance.ChangeCardBg(curPaishu, false);
            }
        }

        void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        public void ClearOutCards()
        {
            ShowOutOp(null);
            // Each card is hidden before Destroy because Unity destroys at the end of the frame.
            // Without hiding, old cards would still show next to new ones added in the same frame.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Rebuilds the seat from a snapshot. It always clears played cards and markers first, then
        /// redraws only what the table state calls for. Idle and ready seats stay empty, and states
        /// not listed are left untouched.
        /// </summary>
        public void UpdateByTableSeat(Table.TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {

                case WuWangZhaManager.ST_IDLE:
                case WuWangZhaManager.ST_READY:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case WuWangZhaManager.ST_PLAYING:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    
                    if (tableState == WuWangZhaManager.TABLE_STATE_USER_DIZHU)
                    {
                        // If this seat is the one to act, its clock is shown. Otherwise its
                        // finished call or grab result is shown, read from call2 in grab mode and
                        // from call otherwise.
                        if (WuWangZhaManager.Instance.tableInfo.stat.nowop == WuWangZhaManager.Instance.rightSeatId)
                        {
                            OpreateAll((int)TableTimeCountType.OP);
                        }
                        else
                        {
                            if (WuWangZhaManager.Instance.callModeGrab)
                            {
                                OutShowGrab(tseat.call2);
                            }
                            else
                            {
                                OutShowCall(tseat.call);
                            }
                        }
                    }
                    else if (tableState == WuWangZhaManager.TABLE_STATE_USER_JIABEI)
                    {
                        // A double value of 0 means this seat has not decided yet, so its clock
                        // runs with the ASKVIDEODOUBLE time. Any other value shows its result
                        // marker.
                        if (tseat.@double == 0)
                        {
                            OpreateAll((int)TableTimeCountType.ASKVIDEODOUBLE);
                        }
                        else
                        {
                            OutShowJiabei(tseat.@double);
                        }
                    }
                    else if (tableState == WuWangZhaManager.TABLE_STATE_PLAYING)
                    {
                        if (WuWangZhaManager.Instance.tableInfo.stat.nowop == WuWangZhaManager.Instance.rightSeatId)
                        {
                            OpreateAll((int)TableTimeCountType.OP);
                        }
                        else if (WuWangZhaManager.Instance.tableInfo.stat.topseat == WuWangZhaManager.Instance.rightSeatId)
                        {
                            // This seat holds the top play, so the top cards are redrawn sorted,
                            // each marked with the dizhu flag when this seat is the dizhu seat.
                            List<CardInfo> list_TopCards = CardCommon.GetCardListSorted(WuWangZhaManager.Instance.tableInfo.stat.topcard);
                            foreach (CardInfo tempCard in list_TopCards)
                            {
                                GameObject obj = Instantiate(_cardPrefab_M, outcardsTran);
                                obj.transform.LocalNormalize();
                                JDCardEndComponent cardComp = obj.AddComponent<JDCardEndComponent>();
                                cardComp.SetCardInfoByServerNum(tempCard.ServerNum);
                                cardComp.SetDizhuShow(WuWangZhaManager.Instance.dizhuSeatId == WuWangZhaManager.Instance.rightSeatId);
                            }
                        }
                        else if (WuWangZhaManager.Instance.tableInfo.stat.topseat == WuWangZhaManager.Instance.mySeatId && WuWangZhaManager.Instance.tableInfo.stat.nowop == WuWangZhaManager.Instance.leftSeatId)
                        {
						    // The local player holds the top play and the left seat is to act, so
						    // this seat has already passed. Its pass marker is shown and a pass is
						    // counted under 1003.
						    ShowOutOp(this.buchuTrans);
							WuWangZhaManager.Instance.gameFinishGaInfo.AddPassNum(1003);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// ST_FINAL hides markers, badge and light but keeps the played cards, so the last play
        /// stays visible. ST_PLAYING only records the state.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case WuWangZhaManager.ST_IDLE:

                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    break;
                case WuWangZhaManager.ST_READY:

                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case WuWangZhaManager.ST_FINAL:

                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case WuWangZhaManager.ST_PLAYING:
                    break;
            }
        }

        /// <summary>
        /// 战绩重置此座所有手牌为灰色，代表已打出
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                // Every child carries JDCardEndComponent because each card created in this class
                // gets one.
                outcardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
            }
        }

        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false,
            Transform lastSeat = null, WuWangZhaHeadPlayerInfo headPlayerInfo = null, List<int> handsCards = null, int issvr = 0)
        {
            string voice = "";
            
            // A final showing (islast) is drawn even outside the playing state. Any other play is
            // dropped unless curStat is ST_PLAYING.
            if (curStat != WuWangZhaManager.ST_PLAYING && !islast)
            {
                return;
            }

            // An empty or null list is a pass. With islast nothing is shown; otherwise the pass
            // marker appears, a pass is counted and the pass voice plays.
            if (outcards==null || outcards.Count == 0)
            {
                ShowOutOp(null);

                if (!islast)
                {
			        ShowOutOp(this.buchuTrans);
					WuWangZhaManager.Instance.gameFinishGaInfo.AddPassNum(1003);
                    // isselfdz is true when the local player is not the dizhu seat, and isrightdz
                    // is true when the right seat is not.
                    bool isselfdz = WuWangZhaManager.Instance.mySeatId == WuWangZhaManager.Instance.dizhuSeatId ? false : true;
                    bool isrightdz = WuWangZhaManager.Instance.rightSeatId == WuWangZhaManager.Instance.dizhuSeatId ? false : true;


                    voice = TableVoiceHelper.YaoBuQi(WuWangZhaManager.Instance.rightGender, isselfdz,
                        WuWangZhaManager.Instance.topcards, isrightdz);

                    if (voice!=null)
                    {
                        SoundMgr.Instance.PlayVoice(voice);
                    }
                }
            }
            else
            {
                List<int> outsortcards;

                if (!islast)
                {
                    // Type effects, sounds and counters apply only to live plays, never to the
                    // final showing.
                    switch (outCardType)
                    {
                        case (int)CardGroupType.SHUNZI_CARD:
                            WuWangZhaTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3, false);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case (int)CardGroupType.LIANDUI_CARD:
                            WuWangZhaTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3, false);
                            SoundMgr.Instance.PlayVoice("liandui");
                            break;
                        case (int)CardGroupType.AIRCRAFT_CARD:
                        case (int)CardGroupType.AIRCRAFT_SINGLE_CARD:
                        case (int)CardGroupType.AIRCRAFT_DOUBLE_CARD:
                            WuWangZhaManager.Instance.gameFinishGaInfo.AddPlanNum(1003);
                            SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceFeiji2"));
                            WuWangZhaTableFxCtrl.Instance.PlayFx(
                                ThemeMgr.Instance.GetPathByName("feiji"),
                                GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"), 3, false);
                            break;
                        case (int)CardGroupType.BOMB_CARD:
                            WuWangZhaManager.Instance.gameFinishGaInfo.AddBombNum(1003);
                            WuWangZhaTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1003, GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"), outBombType, lastSeat, headPlayerInfo);
                            break;
                        case (int)CardGroupType.ROCKET:
                            //火箭动画
                            Transform temFirePanTransform = GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai");
                            // An outBombType of 2 plays the rocket animation and counts a bomb
                            // under 1004. Any other value is passed to PlayCardSpecialRocket.
                            if (outBombType == 2)
                            {
                                WuWangZhaManager.Instance.gameFinishGaInfo.AddBombNum(1004);
                                WuWangZhaTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, temFirePanTransform);
                            }
                            else
                            {
                                WuWangZhaTableFxCtrl.Instance.PlayCardSpecialRocket(temFirePanTransform, outBombType);
                            }
                            break;
                        default:
                            break;
                    }
                }

                outsortcards = new List<int>();
                // The single | on two bools gives the same result as ||. Sorting happens when the
                // play comes with issvr 1 or is the final showing; otherwise the given order is
                // kept.
                if (issvr == 1|islast)//islast 之所以未避免排序，是因为防止结算特效播放到排序之前，导致结算显示的底牌为自己排序过后的牌，疑似底牌错误的问题
                {
                    List<CardInfoGo> cardlist = CardCommonGo.GetCardListSorted(outcards);
                    for (int i = 0; i < cardlist.Count; i++)
                    {
                        outsortcards.Add(cardlist[i].ServerNum);
                    }
                    // After sorting by value, the list is regrouped by play type, for example so
                    // the three cards of a three-with-one come before the kicker.
                    outsortcards = OutCardsDoubleSort(outsortcards, outCardType);
                }
                else
                {
                    outsortcards = outcards;
                }

                int index = 0;
                foreach (int card in outsortcards)
                {
                    GameObject obj = Instantiate(_cardPrefab_M, outcardsTran);
                    obj.transform.LocalNormalize();
                    var cardComp = obj.AddComponent<JDCardEndComponent>();
                    cardComp.SetCardInfoByServerNum(card);
                    // Every new card has the dizhu mark cleared, then only the last child gets it,
                    // which puts at most one mark on the row.
                    cardComp.SetDizhuShow(false);

                    // Final-showing cards are drawn gray and each gets a staggered slide-in,
                    // placed by its index in the sorted list.
                    cardComp.SetGrayShow(islast);
                    if (islast)
                    {
                        OneCardShowLastAni(index, obj.transform.Find("Panel"), outsortcards.Count);
                    }

                    index++;
                }
                
                // The last child is the card added most recently, because Instantiate appends to
                // outcardsTran.
                outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<JDCardEndComponent>().SetDizhuShow(WuWangZhaManager.Instance.dizhuSeatId == WuWangZhaManager.Instance.rightSeatId);
                
                if (!islast)
                {
                    //个人出牌后的飘字特效显示
                    bool isLastOneCard = (handsCards!=null && handsCards.Count < 1) ? true : false;
                    
                    MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(isLastOneCard, (outCardType == (int)CardGroupType.BOMB_CARD || outCardType == (int)CardGroupType.ROCKET), new Vector3(56.9f, -44, 0), outcardsTran, myoutCardEffTran, outcards, "rightSeat");

                    // Leading a new round plays the ChuPai voice. Otherwise the GuanPai voice
                    // plays, picked against the current top cards.
                    if (WuWangZhaManager.Instance.isNewRound)
                    {
                        voice = TableVoiceHelper.ChuPai(WuWangZhaManager.Instance.rightGender,outsortcards, outCardType, outBombType);

                        if (voice != null)
                        {
                            SoundMgr.Instance.PlayVoice(voice);
                        }
                    }
                    else
                    {
                        bool isselfdz = WuWangZhaManager.Instance.mySeatId == WuWangZhaManager.Instance.dizhuSeatId ? false : true;
                        bool isrightdz = WuWangZhaManager.Instance.rightSeatId == WuWangZhaManager.Instance.dizhuSeatId ? false : true;


                        voice = TableVoiceHelper.GuanPai(WuWangZhaManager.Instance.rightGender, isselfdz,
                            WuWangZhaManager.Instance.topcards, isrightdz, outsortcards, outCardType, 0);

                        if (voice != null)
                        {
                            SoundMgr.Instance.PlayVoice(voice);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 最后一组牌的特效展示
        /// </summary>
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            // Places each card of the final showing in rows of 9. The panel first jumps right by
            // (8 - index mod 9) * 43.8 and up by row * 46.5, then slides back. For example, index
            // 2 starts 262.8 to the right in row 0 and takes 0.16 + 6 * 0.016 - 0.016 = 0.24 s,
            // while index 8 starts in place and takes 0.144 s.
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;
            int lineCardNum = 9;
            float controlLineX = (lineCardNum - 1 - index % lineCardNum) * 43.8f;
            float controlLineY = (index / lineCardNum) * 46.5f;

            float _closeTime = 0.016f;

            float oneCardAniTime = 0.16f + (lineCardNum - 1 - index % lineCardNum) * _closeTime - _closeTime;

            _panel.localPosition = new Vector3(_panelPosX + controlLineX, _panelPosY + controlLineY, _panel.localPosition.z);
            
            // Cards from the second row on start hidden. After row * 0.33 s (integer division, so
            // index 10 waits 0.33 s), they slide and drop back to their base row. They appear when
            // the 0.01 s Y tween completes.
            if (index >= lineCardNum)
            {
                _panel.gameObject.SetActive(false);
                // Killing older tweens first stops an earlier animation on the same panel from
                // fighting the new one.
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, oneCardAniTime).SetEase(Ease.Linear).SetDelay(index / lineCardNum * 0.33f).onComplete += () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay(index / lineCardNum * 0.33f).onComplete += () =>
                {
                    _panel.gameObject.SetActive(true);
                };
            }
            else
            {
                _panel.DOKill();
                // Row-0 cards need no Y tween because their Y offset is 0. They overshoot 10 units
                // left and then settle in 0.016 s.
                _panel.DOLocalMoveX(_panelPosX - 10, oneCardAniTime).SetEase(Ease.Linear).onComplete += () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
            }
        }

        public void OpreateAll(int selfOpTime)
        {
            // Leaves the clock as the only visible marker and counts down selfOpTime, a
            // TableTimeCountType value, from the current time.
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(DateTime.Now, selfOpTime);

        }

        public void OutShowCall(int callScore)
        {
            // Values not listed call ShowOutOp at all, so whatever marker was already shown stays
            // visible.
            switch (callScore)
            {
                case (int)CallStatus.CALLSTATUS_READY:
                    ShowOutOp(bujiaoTrans);
                    break;
                case (int)CallStatus.CALLSTATUS_1FEN:
                    ShowOutOp(fen1Trans);
                    break;
                case (int)CallStatus.CALLSTATUS_2FEN:
                    ShowOutOp(fen2Trans);
                    break;
                case (int)CallStatus.CALLSTATUS_3FEN:
                    ShowOutOp(fen3Trans);
                    break;
            }
        }

        public void OutShowGrab(int callScore)
        {
            // Unlike OutShowCall, this hides every marker first, so an unmatched value leaves the
            // seat with none.
            ShowOutOp(null);
            // calledGrab decides whether callScore is read as a GrabStatus or a CallStatus. In the
            // CallStatus case, CALLSTATUS_1FEN shows the jiaodizhu marker rather than a score
            // marker.
            if (WuWangZhaManager.Instance.calledGrab)
            {
                switch (callScore)
                {
                    case (int)GrabStatus.GRABSTATUS_DIDNT_GRAB:
                        ShowOutOp(buqiangTrans);
                        break;
                    case (int)GrabStatus.GRABSTATUS_GRABED:
                        ShowOutOp(grabdizhuTrans);
                        break;
                }
            }
            else
            {
                switch (callScore)
                {
                    case (int)CallStatus.CALLSTATUS_READY:
                        ShowOutOp(bujiaoTrans);
                        break;
                    case (int)CallStatus.CALLSTATUS_1FEN:
                        ShowOutOp(jiaodizhuTrans);
                        break;
                }
            }
        }

        public void OutShowJiabei(int multi)
        {
            switch (multi)
            {
                case (int)DoubleStatus.DOUBLESTATUS_READY:
                    ShowOutOp(bujiabeiTrans);
                    break;
                case (int)DoubleStatus.DOUBLESTATUS_CALLED:
                    ShowOutOp(jiabeiTrans);
                    break;
                // DOUBLESTATUS_SUPER has no marker of its own, so the previous marker stays visible.
                case (int)DoubleStatus.DOUBLESTATUS_SUPER:
                    break;
                case (int)DoubleStatus.DOUBLESTATUS_SUPERED:
                    ShowOutOp(superJiabeiTrans);
                    break;
            }
        }

        public void JiabeiEnd()
        {
            ShowOutOp(null);
        }

        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            // isGoLaiziPlayMode picks which of the two regroupings below is used for the sorted
            // cards.
            if (!WuWangZhaManager.Instance.isGoLaiziPlayMode)
            {
                return OutCardsDoubleSortNormal(outsortcards, outCardType);
            }
            else
            {
                return OutCardsDoubleSortGoLaizi(outsortcards, outCardType);
            }
        }

        private List<int> OutCardsDoubleSortNormal(List<int> outsortcards, int outCardType)
        {
            List<int> SortList = new List<int>();
            // Only three-with and four-with shapes and the two listed aircraft types are regrouped
            // by the helpers. Every other type returns the same list instance unchanged.
            switch (outCardType)
            {
                case (int)CardGroupType.AIRCRAFT_SINGLE_CARD:
                case (int)CardGroupType.THREE_WITH_ONE_SINGLE:
                case (int)CardGroupType.THREE_WITH_ONE_PAIR:
                    SortList = DDZWuWangZhaCardHelper.SortSandai(outsortcards);
                    break;
                case (int)CardGroupType.AIRCRAFT_DOUBLE_CARD:
                    SortList = DDZWuWangZhaCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case (int)CardGroupType.FOUR_WITH_TWO_SINGLE:
                case (int)CardGroupType.FOUR_WITH_TWO_PAIR:
                    SortList = DDZWuWangZhaCardHelper.SortSidai(outsortcards);
                    break;
              
                default:
                    SortList = outsortcards;
                    break;
            }
            return SortList;
        }

        private List<int> OutCardsDoubleSortGoLaizi(List<int> outsortcards, int outCardType)
        {
            List<int> SortList = outsortcards;
            // In this mode any play type except NULL is reordered by CardUtilGo.
            if (outCardType!=(int)CardGroupType.NULL)
            {
                SortList = CardUtilGo.GetFixOutCardsList(outsortcards, outCardType);
            }
            return SortList;
        }
        /// <summary>
        /// Makes at most one ShowOps child visible. Passing null, or a transform that is not a
        /// direct child, hides them all.
        /// </summary>
        void ShowOutOp(Transform curOp)
        {
            for (int i = 0; i < showOps.childCount; i++)
            {
                if (curOp == showOps.GetChild(i))
                {
                    showOps.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    showOps.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        public void UpdateCardsNum(int num)
        {
            // The badge is shown on every call, even for 0 cards.
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();

            //设置报牌灯
            if (num > 0 && num < 3)
            {
                jingshidengObj.SetActive(true);
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;

                    string voice = TableVoiceHelper.BaoPai(WuWangZhaManager.Instance.rightGender, num);

                    if (voice != null)
                    {
                        SoundMgr.Instance.PlayVoice(voice);
                    }
                }
            }
            else
            {
                localCardNumSave = num;
                jingshidengObj.SetActive(false);
            }
        }
    }
}
