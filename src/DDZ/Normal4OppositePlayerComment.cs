/*
 * Drives the opposite player's seat at a four-player card table: the labels for calling, grabbing,
 * doubling and passing, a countdown clock, the cards that player just played, and a card-count
 * badge with a low-cards warning light. The table code pushes updates into it through UpdateState
 * and UpdateByTableSeat when the seat state changes, OutCardsHandler when cards are played, and
 * UpdateCardsNum when the count changes. Most seat and table facts are read from the
 * Normal4Manager singleton. curStat is shared between the state methods and OutCardsHandler, which
 * drops live plays unless the seat is PLAYING. Every label goes through ShowOutOp, so at most one
 * child of ShowOps is visible at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;
using DDZ.Table;
using DDZ.UI;

namespace DDZ
{
    public class Normal4OppositePlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Parent of the played-card objects; ClearOutCards empties it and OutCardsHandler fills
        /// it.
        /// </summary>
        private Transform outcardsTran;
        private Transform fxUiPosTran;
        private Transform showOps;

        /// <summary>
        /// Label children of ShowOps, which ShowOutOp toggles one at a time.
        /// </summary>
        Transform buchuTrans;
        Transform jiabeiTrans;
        Transform bujiabeiTrans;
        Transform superJiabeiTrans;
        Transform bujiaoTrans;
        Transform jiaodizhuTrans;
        Transform buqiangTrans;
        Transform grabdizhuTrans;

        /// <summary>
        /// The clock sits under ShowOps too, so showing any label hides the countdown, and
        /// ShowOutOp(null) hides both.
        /// </summary>
        Transform fen1Trans;
        Transform fen2Trans;
        Transform fen3Trans;
        Transform naozhongTrans;

        private GameObject paishuObj;
        private GameObject jingshidengObj; //报警灯
        private Text cardNumTxt;

        /// <summary>
        /// Although public, Awake replaces this with a TableClock component it adds to the Clock
        /// child.
        /// </summary>
        public TableClock tableClock;

        public int cardnum = 17;

        /// <summary>
        /// Last state passed to UpdateState or UpdateByTableSeat; -1 only until Awake's
        /// UpdateState(ST_IDLE) runs.
        /// </summary>
        int curStat = -1;


        void Awake()
        {

            outcardsTran = transform.Find("outCardList");
            // The effect anchor is searched for two levels up, so this component has to sit under
            // that table hierarchy or the lookup returns null.
            fxUiPosTran = transform.parent.parent.Find("BottomParent/FxUiPos_Opposite");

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
            // The clock needs Init before OpreateAll can call PlayCountdown on it.
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();


            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();

            jingshidengObj = transform.Find("jingshideng").gameObject;

            // The seat starts in the idle state, so no cards, labels or counts are left over
            // from the prefab.
            UpdateState(Normal4Manager.ST_IDLE);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
            UpdateCardBack();

            // Paired with OnRemoveListener in OnDestroy, so the decoration event never calls into
            // a destroyed seat.
            OnAddListener();
        }
        void OnDestroy()
        {
            OnRemoveListener();
        }

        void OnAddListener()
        {
            EventCenter.Instance.Register(GameEventEnum.LOBBY_DECORATION_CHANGE, UpdateMyDecoration);
           
        }
        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(GameEventEnum.LOBBY_DECORATION_CHANGE, UpdateMyDecoration);
        }

        void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        public void UpdateCardBack()
        {
            // Looks the Image up on each call and does nothing if the CardCount object has none,
            // so a decoration change only restyles an existing card back.
            Image bg = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (bg != null)
            {
                TableManager.Instance.ChangeCardBg(bg);
            }
        }

        /// <summary>
        /// 开局重置牌桌
        /// </summary>
        public void ClearOutCards()
        {
            // Hides every label and the clock, then removes all played cards.
            ShowOutOp(null);//隐藏出牌展示
            // Destroy only takes effect at the end of the frame, so childCount stays the same
            // during the loop, and SetActive(false) hides each card at once. New cards added later
            // in the same frame are appended after the old ones.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                UnityEngine.Object.Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Rebuilds the seat from a full seat snapshot, for example after a reconnect. It clears
        /// everything first, then, while PLAYING, shows whichever of the clock, call or grab label,
        /// double label or last played cards matches the table phase. Seat states other than IDLE,
        /// READY and PLAYING only update curStat.
        /// </summary>
        public void UpdateByTableSeat(Table.TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;

            switch (tseat.state)
            {
                case Normal4Manager.ST_IDLE:
                case Normal4Manager.ST_READY:
                    {
                        ClearOutCards();
                        ShowOutOp(null);
                        paishuObj.SetActive(false);
                        jingshidengObj.SetActive(false);
                        break;
                    }
                case Normal4Manager.ST_PLAYING:
                    {
                        ClearOutCards();
                        ShowOutOp(null);
                        paishuObj.SetActive(false);
                        jingshidengObj.SetActive(false);
                        // In the landlord-call phase the seat shows the 10-second clock if it is
                        // this player's turn. Otherwise it shows the call2 result when the grab
                        // mode is on, or the call score when it is off.
                        if (tableState == Normal4Manager.TABLE_STATE_USER_DIZHU)
                        {
                            if (Normal4Manager.Instance.tableInfo.stat.nowop == Normal4Manager.Instance.oppositeSeatId)
                            {
                                OpreateAll(10);
                            }
                            else
                            {
                                if (Normal4Manager.Instance.callModeGrab)
                                {
                                    OutShowGrab(tseat.call2);
                                }
                                else
                                {
                                    OutShowCall(tseat.call);
                                }
                            }
                        }
                        else if (tableState == Normal4Manager.TABLE_STATE_USER_JIABEI)
                        {
                            // A double value of 0 means this player has not yet decided, so the
                            // 3-second clock is shown instead of a label.
                            if (tseat.@double == 0)
                            {
                                OpreateAll(3);
                            }
                            else
                            {
                                OutShowJiabei(tseat.@double);
                            }
                        }
                        else if (tableState == Normal4Manager.TABLE_STATE_PLAYING)
                        {
                            // In the play phase the clock wins when it is this seat's turn.
                            // Otherwise, if this seat holds the top play, the top cards are
                            // rebuilt.
                            if (Normal4Manager.Instance.tableInfo.stat.nowop == Normal4Manager.Instance.oppositeSeatId)
                            {
                                OpreateAll(10);
                            }
                            else if (Normal4Manager.Instance.tableInfo.stat.topseat == Normal4Manager.Instance.oppositeSeatId)
                            {
                                // Unlike OutCardsHandler, the rebuild plays no effects or
                                // animation and sets the landlord mark on every card, not only the
                                // last one.
                                List<CardInfo> outcards=CardCommon.GetCardListSorted(Normal4Manager.Instance.tableInfo.stat.topcard);
                                for(int i=0;i<outcards.Count;i++)
                                {
                                   GameObject tmpcopy=GameObject.Instantiate(_cardPrefab_M, outcardsTran);
                                    tmpcopy.transform.LocalNormalize();
                                    JDCardEndComponent tmpj = tmpcopy.AddComponent<JDCardEndComponent>();
                                    tmpj.SetCardInfoByServerNum(outcards[i].ServerNum);
                                    tmpj.SetDizhuShow(Normal4Manager.Instance.dizhuSeatId == Normal4Manager.Instance.oppositeSeatId);
                                }
                            }
                            else if (Normal4Manager.Instance.tableInfo.stat.topseat == Normal4Manager.Instance.mySeatId)
                            {
                                if (Normal4Manager.Instance.tableInfo.stat.nowop == Normal4Manager.Instance.leftSeatId  &&
                                    Normal4Manager.Instance.tableInfo.stat.nowop == Normal4Manager.Instance.rightSeatId)
                                {
                                    //轮到上家或下家操作时显示不出
                                    ShowOutOp(buchuTrans);
                                }
                            }
                        }


                        break;
                    }
            }
        }

        /// <summary>
        /// Resets the seat's visuals for IDLE, READY and FINAL. FINAL keeps the played cards on the
        /// table and only hides the labels, count badge and warning light. Other states only record
        /// curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case Normal4Manager.ST_IDLE:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    break;
                case Normal4Manager.ST_READY:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case Normal4Manager.ST_FINAL:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                default:
                    break;
            }
        }

        // 置灰已经出过的牌
        public void GrayOutAllCard()
        {
            // Every child of outcardsTran is expected to carry a JDCardEndComponent; both
            // card-building paths add one.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Shows one play by this player. An empty list is a pass, which shows the pass label and
        /// its voice. Otherwise it plays the effect for the card type, sorts the cards, creates one
        /// card object per card, animates them, and plays the lead or follow voice. islast marks a
        /// replay of the last hand: the cards are greyed, use the sliding animation and play no
        /// effects or voices.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, bool islast = false)
        {
            // null from the voice helpers means there is nothing to play, so each PlayVoice call
            // is guarded.
            string voiceName = ""; // 播放音效
            // Live plays are ignored unless this seat is PLAYING. A replay of the last hand
            // (islast) passes even after the state has moved on, for example to the final state.
            if (curStat != Normal4Manager.ST_PLAYING && !islast)
            {
                return;
            }
            // A null or empty list is a pass; it only clears the labels when replaying, and it
            // never creates cards.
            if (outcards == null || outcards.Count == 0)
            {
                //显示不出
                ShowOutOp(null);
                if (!islast)
                {
                    ShowOutOp(buchuTrans);

                    // 播放要不起
                    bool isScend = !(Normal4Manager.Instance.rightSeatId == Normal4Manager.Instance.dizhuSeatId);
                    // isScend is true when the right seat is not the landlord, and isThird is true
                    // when this opposite seat is not the landlord; both are passed to the
                    // pass-voice choice.
                    bool isThird = !(Normal4Manager.Instance.oppositeSeatId == Normal4Manager.Instance.dizhuSeatId);
                    voiceName = TableVoiceHelper.YaoBuQi(Normal4Manager.Instance.oppositeGender, isScend, Normal4Manager.Instance.topcards, isThird);
                    if (voiceName != null)
                        SoundMgr.Instance.PlayVoice(voiceName);
                }
                return;
            }
            // Card-type effects and voices are only for live plays, never for replays.
            if (!islast)
            {
                switch (outCardType)
                {
                    case (int)CardGroupType.SHUNZI_CARD:
                        Normal4TableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f, false);
                        SoundMgr.Instance.PlayVoice("shunzi");
                        break;
                    case (int)CardGroupType.LIANDUI_CARD:
                        Normal4TableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3f, false);
                        SoundMgr.Instance.PlayVoice("liandui");
                        break;
                    case (int)CardGroupType.AIRCRAFT_CARD:
                    case (int)CardGroupType.AIRCRAFT_SINGLE_CARD:
                    case (int)CardGroupType.AIRCRAFT_DOUBLE_CARD:
                        // On a wide screen the FxPai anchor is found two parents up, otherwise
                        // three; the bomb and rocket cases below use the same choice.
                        Normal4TableFxCtrl.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"), 3f, false);
                        SoundMgr.Instance.PlayVoice("plane");
                        break;
                    case (int)CardGroupType.BOMB_CARD:
                        // The bomb effect receives the number of cards played as its last
                        // argument.
                        Normal4TableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1004, GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"), outcards.Count);
                        SoundMgr.Instance.PlayVoice("bomb");
                        break;
                    case (int)CardGroupType.ROCKET:
                        Normal4TableFxCtrl.Instance.PlayFx_PlayCardRocket2D(fxUiPosTran,GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"));
                        SoundMgr.Instance.PlayVoice("rocket");
                        break;
                    default:
                        break;
                }
            }

            // The server numbers are sorted into CardInfo order and then reduced back to server
            // numbers, so later steps work on plain ints.
            List<CardInfo> cardListSorted = CardCommon.GetCardListSorted(outcards);

            List<int> cardsSort = new List<int>();
            for (int i = 0; i < cardListSorted.Count; i++) {
                cardsSort.Add(cardListSorted[i].ServerNum);
            }
            // Patterns with attached cards, such as triples with kickers, airplanes and fours with
            // extras, are regrouped by the helper; other types keep the order from the sort.
            cardsSort = OutCardsDoubleSort(cardsSort, outCardType);

            // 座位展示出牌
            int cardJudge = 0;
            // cardJudge counts cards in display order and is the index OneCardShowLastAni uses to
            // place each card in rows of 33.
            for (int i = 0; i < cardsSort.Count; i++)
            {
                GameObject tmpcopy = GameObject.Instantiate(_cardPrefab_M, outcardsTran);
                tmpcopy.transform.LocalNormalize();
                JDCardEndComponent tmpj = tmpcopy.AddComponent<JDCardEndComponent>();
                tmpj.SetCardInfoByServerNum(cardsSort[i]);
                tmpj.SetDizhuShow(false);
                // The landlord mark is cleared here and set on the last card after the loop, so
                // only the final card shows it.
                tmpj.SetGrayShow(islast);
                if (!islast) {
                    // Live cards fade in from alpha 0 and a 1.08 scale to OutCardNarrowScale in
                    // 0.035s, then shrink to _scale (0.9) in 0.1s.
                    tmpcopy.transform.DOKill();
                    CanvasGroup tmpAlphaShow = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy.gameObject);
                    tmpAlphaShow.alpha = 0f;
                    tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                    tmpAlphaShow.DOFade(1, 0.035f);
                    // The second scale tween starts in onComplete, so it only begins once the
                    // first finishes and the two never fight over the same transform.
                    tmpcopy.transform.DOScale(TableManager.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.InQuad).onComplete += () => {
                        // 第二段动画收缩
                        tmpcopy.transform.DOScale(_scale, 0.1f).SetEase(Ease.InQuad);
                    };
                    // 动画出现牌
                    Transform panelTrans = tmpcopy.transform.Find("Panel");
                    // The inner Panel moves up 4 units in 0.035s and back to its starting y in
                    // 0.1s, a small bounce separate from the card's scaling.
                    float initPosY = panelTrans.localPosition.y;
                    float tarPosY = panelTrans.localPosition.y + 4;
                    panelTrans.DOKill();
                    panelTrans.DOLocalMoveY(tarPosY, 0.035f).SetEase(Ease.Linear).onComplete += () => {
                        // 跳牌
                        panelTrans.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                    };
                }
                else {
                    // Replayed cards slide in from the right instead of bouncing.
                    OneCardShowLastAni(cardJudge, tmpcopy.transform.Find("Panel"), cardsSort.Count);
                }
                cardJudge++;
            }
            // outcards was non-empty, so at least one card was just added, and the last child is
            // the final card of this play because old cards are only destroyed at the end of the
            // frame.
            outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<JDCardEndComponent>().SetDizhuShow(Normal4Manager.Instance.dizhuSeatId == Normal4Manager.Instance.oppositeSeatId);

            // isNewRound picks between the voice for leading a new round and the voice for beating
            // the current top play.
            if (!islast) {
                // 播放操作音效
                if (Normal4Manager.Instance.isNewRound) {
                    // 新一轮出牌
                    voiceName = TableVoiceHelper.ChuPai(Normal4Manager.Instance.oppositeGender, outcards, outCardType);
                    if (voiceName != null)
                        SoundMgr.Instance.PlayVoice(voiceName);
                }
                else {
                    // 跟牌
                    bool isScend = !(Normal4Manager.Instance.rightSeatId == Normal4Manager.Instance.dizhuSeatId);
                    // Same seat flags as in the pass case, now passed with the played cards and
                    // type to choose a follow voice.
                    bool isThird = !(Normal4Manager.Instance.oppositeSeatId == Normal4Manager.Instance.dizhuSeatId);
                    voiceName = TableVoiceHelper.GuanPai(Normal4Manager.Instance.oppositeGender, isScend, Normal4Manager.Instance.topcards, isThird, outcards, outCardType);
                    if (voiceName != null)
                        SoundMgr.Instance.PlayVoice(voiceName);
                }
            }
            
        }

        // 设置手牌最后一张牌显示动画
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            // Places a replayed card by index in rows of 33. It shifts the panel right by its
            // distance from the row end, then slides it back to 10 units left of its original x
            // and snaps home in 0.016s.
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;
            int adjustNum = 33;
            // Example: index 0 gives (33-1-0)*43.8 = 1401.6 right and y 0; index 32 gives 0; index
            // 33 starts the second row with 1401.6 right and 46.5 up.
            float _offSetX = (adjustNum - 1 - (index % adjustNum)) * 43.8f;
            float _offSetY = (index / adjustNum) * 46.5f;
            float _closeTime = 0.016f;
            // Cards further from the row end take longer, so they all arrive at a similar speed:
            // index 0 moves for 0.16+32*0.016-0.016 = 0.656s, index 32 for 0.144s.
            float _moveTime = 0.16f + ((adjustNum - 1 - (index % adjustNum)) * _closeTime) - _closeTime;

            _panel.localPosition = new Vector3(_panelPosX + _offSetX, _panelPosY + _offSetY, _panel.localPosition.z);
            // Cards past the first row stay hidden until a delay of 0.33s per row. The short y
            // tween then drops them back to their original y and makes them visible when it
            // completes.
            if (index >= adjustNum)
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX -10, _moveTime).SetEase(Ease.Linear).SetDelay((index / adjustNum) * 0.33f).onComplete += () => {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay((index / adjustNum) * 0.33f).onComplete += () => {
                    _panel.gameObject.SetActive(true);
                };
            }
            else {
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, _moveTime).SetEase(Ease.Linear).onComplete += () => {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
            }
            
        }


        /// <summary>
        /// Final card scale after the live play-in animation.
        /// </summary>
        Vector3 _scale = new Vector3(0.9f, 0.9f, 0.9f);



        //玩家正在操作中,显示倒计时
        public void OpreateAll(int selfOpTime)
        {
            // Shows only the clock and starts a countdown of selfOpTime from the current local
            // time; the callers pass 10 for calling and playing and 3 for doubling.
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }


        //显示叫分
        public void OutShowCall(int callScore)
        {
            // Scores outside the four handled values leave the current label unchanged.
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
                default:
                    break;
            }
        }

        /// <summary>
        /// In grab mode the label depends on whether someone has already called: after a call, the
        /// value is read as a grab or no-grab result. Before a call it is read as a call status,
        /// where READY shows the no-call label and 1FEN shows the call-landlord label.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            // All labels are cleared first, so an unmatched value leaves the seat blank, unlike
            // OutShowCall.
            ShowOutOp(null);
            //如果是第2个抢地主或不抢的玩家
            if (Normal4Manager.Instance.calledGrab)
            {
                switch (callScore)
                {
                    case (int)GrabStatus.GRABSTATUS_DIDNT_GRAB:
                        ShowOutOp(buqiangTrans);
                        break;
                    case (int)GrabStatus.GRABSTATUS_GRABED:
                        ShowOutOp(grabdizhuTrans);
                        break;
                    default:
                        break;
                }
            }
            else {
                switch (callScore)
                {
                    case (int)CallStatus.CALLSTATUS_READY:
                        ShowOutOp(bujiaoTrans);
                        break;
                    case (int)CallStatus.CALLSTATUS_1FEN:
                        ShowOutOp(jiaodizhuTrans);
                        break;
                    default:
                        break;
                }
            }
        }

        public void OutShowJiabei(int multi)
        {
            // Maps the double status to its label. READY shows the no-double label, CALLED the
            // double label, and SUPERED the super-double label.
            switch (multi)
            {
                case (int)DoubleStatus.DOUBLESTATUS_READY:
                    ShowOutOp(bujiabeiTrans);
                    break;
                case (int)DoubleStatus.DOUBLESTATUS_CALLED:
                    ShowOutOp(jiabeiTrans);
                    break;
                case (int)DoubleStatus.DOUBLESTATUS_SUPER:
                    // SUPER does not call ShowOutOp, so whatever label or clock is already showing
                    // stays.
                    break;
                case (int)DoubleStatus.DOUBLESTATUS_SUPERED:
                    ShowOutOp(superJiabeiTrans);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 结束加倍展示
        /// </summary>
        public void JiabeiEnd()
        {
            ShowOutOp(null);
        }


        /// <summary>
        /// 牌桌上牌排序重写  三带 飞机 四带 牌顺序重组   解决部分人出牌后排序混乱
        /// </summary>
        List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            // In the default case the same list instance that came in is returned.
            List<int> outcardsResult = new List<int>();
            switch (outCardType)
            {
                case (int)CardGroupType.THREE_WITH_ONE_SINGLE:
                case (int)CardGroupType.THREE_WITH_ONE_PAIR:
                case (int)CardGroupType.AIRCRAFT_SINGLE_CARD:
                    outcardsResult = Normal4CardHelper.SortSandai(outsortcards);
                    break;
                case (int)CardGroupType.AIRCRAFT_DOUBLE_CARD:
                    outcardsResult = Normal4CardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case (int)CardGroupType.FOUR_WITH_TWO_SINGLE:
                case (int)CardGroupType.FOUR_WITH_TWO_PAIR:
                    outcardsResult = Normal4CardHelper.SortSidai(outsortcards);
                    break;
                default:
                    outcardsResult = outsortcards;
                    break;
            }
            return outcardsResult;
        }

        /// <summary>
        /// Activates the child that matches curOp and deactivates every other child of ShowOps, so
        /// passing null hides them all, clock included.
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

        /// <summary>
        /// Last card count seen; it keeps the low-card voice from repeating when the same count
        /// arrives again.
        /// </summary>
        int localCardNumSave = 0;
        public void UpdateCardsNum(int num)
        {
            // The badge is switched on by every count update, including counts of 0.
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();

            // Only 1 or 2 cards light the warning. Example: counts 2, 2, 1 play the voice for 2,
            // skip the repeated 2, then play the voice for 1.
            if (num > 0 && num < 3)
            {
                jingshidengObj.SetActive(true);
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    string voiceName = TableVoiceHelper.BaoPai(Normal4Manager.Instance.oppositeGender, num);
                    if (voiceName != null)
                        SoundMgr.Instance.PlayVoice(voiceName);
                }
            }
            else
            {
                // Counts of 0 or 3 and above turn the light off and reset the saved value, so a
                // later drop to 2 is voiced again.
                localCardNumSave = num;
                jingshidengObj.SetActive(false);
            }
        }
    }
}
