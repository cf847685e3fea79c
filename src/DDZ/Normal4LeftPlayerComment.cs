/*
 * Drives the left seat's on-table display in a four-player landlord card game: the cards this seat
 * last played, its card-count badge with a warning light, and one status marker under ShowOps
 * (pass, call score, grab, double or a countdown clock). Awake caches every child transform, and
 * all other methods rely on those references. State arrives either as a full snapshot through
 * UpdateByTableSeat or as single events through OutCardsHandler, OutShowCall, OutShowGrab,
 * OutShowJiabei and UpdateCardsNum. The last state set by UpdateState or UpdateByTableSeat is kept
 * in curStat and decides whether live plays are drawn. The card-back skin is reapplied whenever
 * the decoration-change event fires.
 */
using DDZ.UI;
using DDZ.Table;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// Expects children outCardList, ShowOps (holding the named marker children),
    /// DisplayTrans/CardCount/Text and jingshideng, plus BottomParent/FxUiPos_Left two levels up.
    /// Awake uses most of these directly, so a missing ShowOps or marker stops it with a null
    /// reference.
    /// </summary>
    public class Normal4LeftPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Parent of the card objects instantiated for this seat's shown play. ClearOutCards
        /// destroys its children, and each child is expected to carry a JDCardEndComponent.
        /// </summary>
        private Transform outcardsTran;
        /// <summary>
        /// Anchor for the shunzi, liandui and rocket effects. It lives outside this seat, under the
        /// grandparent's BottomParent.
        /// </summary>
        private Transform fxUiPosTran;
        
        /// <summary>
        /// Container of the mutually exclusive status markers. ShowOutOp keeps at most one of its
        /// direct children active.
        /// </summary>
        private Transform showOps;
        private Transform buchuTrans;
        private Transform jiabeiTrans;
        private Transform bujiabeiTrans;
        private Transform superJiabeiTrans;

        private Transform bujiaoTrans;
        private Transform jiaodizhuTrans;
        private Transform buqiangTrans;
        private Transform grabdizhuTrans;

        private Transform fen1Trans;
        private Transform fen2Trans;
        private Transform fen3Trans;

        /// <summary>
        /// The clock is itself a child of ShowOps, so showing it hides every other marker.
        /// </summary>
        private Transform naozhongTrans;

        /// <summary>
        /// Card-count badge. It is hidden on idle, ready and final, and when a playing snapshot
        /// arrives, and is shown again only by UpdateCardsNum.
        /// </summary>
        private GameObject paishuObj;
        /// <summary>
        /// Warning light, active only while UpdateCardsNum reports one or two cards.
        /// </summary>
        private GameObject jingshidengObj;


        private Text cardNumTxt;
        public int cardnum = 17;
        /// <summary>
        /// Awake adds this component to the Clock marker at runtime and assigns it here, so any
        /// reference set in the Inspector is replaced.
        /// </summary>
        public TableClock tableClock;

        void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_Left");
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
            // The clock component is created and initialised once here; OpreateAll later restarts
            // its countdown.
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();



            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("jingshideng").gameObject;
            // Called before the card count and warning light are hidden, which puts the seat in
            // the idle state from the start.
            UpdateState(Normal4Manager.ST_IDLE);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);

            // Applies the current card-back skin immediately, before the change-event listener is
            // registered.
            UpdateCardBack();
            OnAddListener();

        }

        void OnDestroy()
        {
            // Unregisters the skin handler so the event center keeps no callback to a destroyed
            // component.
            OnRemoveListener();
        }

        // 监听换皮肤事件
        void OnAddListener(){
            EventCenter.Instance.Register(NotifyEventType.ChangeMyDecoration, UpdateMyDecoration);
        }
        // 移除换皮肤事件
        void OnRemoveListener(){
            EventCenter.Instance.Unregister(NotifyEventType.ChangeMyDecoration, UpdateMyDecoration);
        }

        // 换皮肤回调
        void UpdateMyDecoration(){
            UpdateCardBack();
        }

        // 更新卡牌展示的牌背
        public void UpdateCardBack(){
            // Looks up the badge image again instead of using paishuObj. The skin is applied only
            // if the badge carries an Image.
            var img = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (img != null)
            {
                TableManager.Instance.ChangeCardBg(img);
            }
        }
        

        /// <summary>
        /// Hides every status marker and removes all played-card objects.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);
            // Unity's Destroy takes effect only at the end of the frame, so walking the children
            // by index while destroying them still visits every child.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);    //为了屏蔽卡牌对下个马上摸牌鼠标检测的影响
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
            
        }

        
        /// <summary>
        /// Rebuilds the seat from a full seat snapshot. It first clears what is shown, then, only
        /// when the seat is playing, chooses one marker or the leading cards from the table state.
        /// _cardPrefab_M is the prefab cloned for each shown card.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;

            // Idle and ready seats show nothing.
            if (tseat.state == Normal4Manager.ST_IDLE || tseat.state == Normal4Manager.ST_READY)
            {
                ClearOutCards();
                ShowOutOp(null);
                paishuObj.SetActive(false);
                jingshidengObj.SetActive(false);
            }
            else if (tseat.state == Normal4Manager.ST_PLAYING)
            {
                // A playing seat also has its badge and light hidden here; a later UpdateCardsNum
                // call is what shows the count again.
                ClearOutCards();
                ShowOutOp(null);
                paishuObj.SetActive(false);
                jingshidengObj.SetActive(false);
                // Bidding phase: if the left seat must act, the clock runs with the OP duration.
                // Otherwise the seat's recorded answer is shown, read from call2 in grab mode and
                // from call in score mode.
                if (tableState == Normal4Manager.TABLE_STATE_USER_DIZHU)
                {
                    if (Normal4Manager.Instance.tableInfo.stat.nowop == Normal4Manager.Instance.leftSeatId)
                    {
                        OpreateAll((int)TableTimeCountType.OP);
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
                else if (tableState == Normal4Manager.TABLE_STATE_USER_JIABEI)   //asking double
                {
                    // Doubling phase: a double value of 0 means this seat has not answered yet, so
                    // the clock runs with the doubling duration. Any other value goes to
                    // OutShowJiabei.
                    if (tseat.@double == 0)
                    {
                        OpreateAll((int)TableTimeCountType.ASKVIDEODOUBLE);
                    }
                    else
                    {
                        OutShowJiabei(tseat.@double);
                    }

                }
                else if (tableState == Normal4Manager.TABLE_STATE_PLAYING)
                {
                    // Play phase: the clock is shown if the left seat must act; otherwise the
                    // leading cards are redrawn when this seat played them.
                    if (Normal4Manager.Instance.tableInfo.stat.nowop == Normal4Manager.Instance.leftSeatId)
                    {
                        OpreateAll((int)TableTimeCountType.OP);
                    }
                    else
                    {
                        if (Normal4Manager.Instance.tableInfo.stat.topseat == Normal4Manager.Instance.leftSeatId)
                        {
                            // Unlike OutCardsHandler, these cards skip OutCardsDoubleSort and get
                            // no entry animation. Every card, not only the last, carries the
                            // landlord mark when this seat is the landlord.
                            var list = CardCommon.GetCardListSorted(Normal4Manager.Instance.tableInfo.stat.topcard, false);
                            foreach (var item in list)
                            {
                                var tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                                tmpcopy.transform.LocalNormalize();
                                var gcCardEnd = tmpcopy.AddComponent<JDCardEndComponent>();
                                gcCardEnd.SetCardInfoByServerNum(item.ServerNum, false, false);
                                gcCardEnd.SetDizhuShow(Normal4Manager.Instance.dizhuSeatId == Normal4Manager.Instance.leftSeatId);
                            }

                        }
                        else
                        {
                            if (Normal4Manager.Instance.tableInfo.stat.topseat == Normal4Manager.Instance.rightSeatId && Normal4Manager.Instance.tableInfo.stat.nowop == Normal4Manager.Instance.mySeatId && Normal4Manager.Instance.tableInfo.stat.nowop == Normal4Manager.Instance.oppositeSeatId)
                            {
                                ShowOutOp(buchuTrans);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies a bare state change. Idle and ready clear markers, badge, light and played
        /// cards. Final hides markers, badge and light but leaves the played cards on the table.
        /// Any other state only updates curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;

            if (state == Normal4Manager.ST_IDLE || state == Normal4Manager.ST_READY)
            {
                ShowOutOp(null);
                paishuObj.SetActive(false);
                jingshidengObj.SetActive(false);
                ClearOutCards();
            }
            else if (state == Normal4Manager.ST_FINAL)
            {
                ShowOutOp(null);
                paishuObj.SetActive(false);
                jingshidengObj.SetActive(false);
            }
        }

        /// <summary>
        /// Greys every played card. Each child of outcardsTran must have a JDCardEndComponent, or
        /// GetComponent returns null and the call fails.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Shows one play by this seat. With islast false it is a live play with effects, voice and
        /// a pop-in animation. With islast true the cards are drawn grey with a staggered slide and
        /// no sound. Earlier cards under outcardsTran are not cleared here.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, bool islast = false)
        {
            string voice = "";
            // Live plays are drawn only while the seat is in the playing state. A replay of the
            // last hand (islast) is drawn in any state.
            if (curStat != Normal4Manager.ST_PLAYING && islast == false)
            {
                return;
            }
            // A null or empty list is a pass. All markers are hidden; a live pass then shows the
            // pass marker and its voice, while a replayed pass shows nothing.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);
                if (!islast)
                {
                    ShowOutOp(buchuTrans);
                    // tDouble is true when the opposite seat is not the landlord, and selfDouble
                    // is true when the left seat is not. Together with the current top cards, they
                    // select the voice line.
                    bool tDouble = !(Normal4Manager.Instance.oppositeSeatId == Normal4Manager.Instance.dizhuSeatId);
                    bool selfDouble = !(Normal4Manager.Instance.leftSeatId == Normal4Manager.Instance.dizhuSeatId);
                    voice = TableVoiceHelper.YaoBuQi(Normal4Manager.Instance.leftGender, tDouble, Normal4Manager.Instance.topcards,selfDouble);
                    if (voice != null)
                    {
                        SoundMgr.Instance.PlayVoice(voice);
                    }
                }
                
            }
            else
            {



                if (!islast)
                {
                    // Only these five group types trigger an effect and a sound here; other types
                    // get only the voice chosen further down.
                    if (outCardType == (int)CardGroupType.SHUNZI_CARD)
                    {
                        Normal4TableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f);
                        SoundMgr.Instance.PlayVoice("shunzi");
                    }
                    else if (outCardType == (int)CardGroupType.LIANDUI_CARD)
                    {
                        Normal4TableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3f);
                        SoundMgr.Instance.PlayVoice("liandui");
                    }
                    else if (outCardType == (int)CardGroupType.AIRCRAFT_CARD || outCardType == (int)CardGroupType.AIRCRAFT_SINGLE_CARD || outCardType == (int)CardGroupType.AIRCRAFT_DOUBLE_CARD)
                    {
                        // The plane, bomb and rocket effects go to BottomParent/FxPai. It is
                        // looked up two levels up on a wide screen and three levels up otherwise.
                        Normal4TableFxCtrl.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"), 3f);
                        
                        SoundMgr.Instance.PlayVoice("plane");
                    }
                    else if (outCardType == (int)CardGroupType.BOMB_CARD)
                    {
                        Normal4TableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1002, GameCommon.IsWideScreen()?transform.parent.parent.Find("BottomParent/FxPai"): transform.parent.parent.parent.Find("BottomParent/FxPai"), outcards.Count);
                        SoundMgr.Instance.PlayVoice("bomb");
                    }
                    else if (outCardType == (int)CardGroupType.ROCKET)
                    {
                        Normal4TableFxCtrl.Instance.PlayFx_PlayCardRocket2D(fxUiPosTran, GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"));
                        SoundMgr.Instance.PlayVoice("rocket");
                    }
                }


                // The cards are sorted first, then reduced to server numbers for
                // OutCardsDoubleSort.
                var outsortcards = CardCommon.GetCardListSorted(outcards,false);
                var cardIdList = new List<int>();
                for (int i = 0; i < outsortcards.Count; i++)
                {
                    cardIdList.Add(outsortcards[i].ServerNum);
                }

                // Regroups the sorted numbers by play type; for example, a trio with attachments
                // is reordered by SortSandai.
                cardIdList = OutCardsDoubleSort(cardIdList, outCardType);
                var index = 0;
                foreach (var item in cardIdList)
                {
                    var tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                    tmpcopy.transform.LocalNormalize();
                    var gcCardEnd = tmpcopy.AddComponent<JDCardEndComponent>();
                    gcCardEnd.SetCardInfoByServerNum(item, false, false);
                    gcCardEnd.SetDizhuShow(false);
                    gcCardEnd.SetGrayShow(islast);
                    if (!islast)
                    {

                        // Pop-in: each card starts invisible at scale 1.08, then fades in and
                        // shrinks to OutCardNarrowScale in 0.035 s. It then settles to _scale
                        // (0.9) over 0.1 s. DOKill first stops any tween still on the object.
                        tmpcopy.transform.DOKill();
                        var group = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy.gameObject);
                        group.alpha = 0;
                        tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        group.DOFade(1f, 0.035f);

                        tmpcopy.transform.DOScale(TableManager.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutSine).onComplete = () =>
                        {
                            tmpcopy.transform.DOScale(_scale, 0.1f).SetEase(Ease.OutSine);
                        };

                        // The card face also rises 4 units and drops back to its starting height,
                        // adding a small bounce to the scale change.
                        var panel = tmpcopy.transform.Find("Panel");
                        var initPosY = panel.localPosition.y;
                        var goalPosY = panel.localPosition.y + 4;
                        panel.DOKill();
                        panel.DOLocalMoveY(goalPosY, 0.035f).SetEase(Ease.Linear).onComplete = () =>
                        {
                            panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                        };
                    }
                    else
                    {
                        // Passing the index gives each replayed card its own row, column and
                        // delay.
                        OneCardShowLastAni(index, tmpcopy.transform.Find("Panel"), cardIdList.Count);
                    }
                    index++;
                }

                // The landlord mark goes only on the most recently appended card, and only when
                // the left seat is the landlord.
                outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<JDCardEndComponent>().SetDizhuShow(Normal4Manager.Instance.dizhuSeatId == Normal4Manager.Instance.leftSeatId);

                if (!islast)
                {
                    // Leading a new round plays the plain play voice. Following plays the beat-it
                    // voice, which also takes the landlord flags and the current top cards.
                    if (Normal4Manager.Instance.isNewRound)
                    {
                        voice = TableVoiceHelper.ChuPai(Normal4Manager.Instance.leftGender, outcards, outCardType);
                        if (voice != null)
                        {
                            SoundMgr.Instance.PlayVoice(voice);
                        }
                    }
                    else
                    {
                        bool tDouble = !(Normal4Manager.Instance.oppositeSeatId == Normal4Manager.Instance.dizhuSeatId);
                        bool selfDouble = !(Normal4Manager.Instance.leftSeatId == Normal4Manager.Instance.dizhuSeatId);
                        voice = TableVoiceHelper.GuanPai(Normal4Manager.Instance.leftGender, tDouble, Normal4Manager.Instance.topcards, selfDouble, outcards, outCardType);
                        if (voice != null)
                        {
                            SoundMgr.Instance.PlayVoice(voice);
                        }
                    }
                }





            }
            
        }

        /// <summary>
        /// Staggered slide for replayed cards laid out in rows of 9. Each card face is first offset
        /// 43.8 left per column and 46.5 up per row. It then slides right to 10 past its base x and
        /// snaps back in 0.016 s. Example: index 10 is row 1, column 1, so its offset is (-43.8,
        /// +46.5), its slide lasts 0.16 + 0.016 - 0.016 = 0.16 s, and it starts after 0.33 s.
        /// </summary>
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            var panelPosX = _panel.localPosition.x;
            var _panelPosY = _panel.localPosition.y;
            var _column = 9;
            float startLeftPosX = index % _column * -43.8f;
            float startPosY = index / _column * 46.5f;
            float _closeTime = 0.016f;//关闭时间
            // The slide time grows by 0.016 s per column, with index 0 getting 0.144 s. Cards in
            // one row start together, so later columns finish later.
            float delay = 0.16f + index % _column * _closeTime - _closeTime;


            _panel.localPosition = new Vector3(panelPosX + startLeftPosX, _panelPosY + startPosY, _panel.localPosition.z);

            // Cards beyond the first row start hidden. After their row's delay of 0.33 s per row,
            // their y returns to base in 0.01 s and they are shown, while x slides as in the first
            // row.
            if (index >= _column)
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill();
                _panel.DOLocalMoveX(panelPosX + 10f, delay).SetEase(Ease.Linear).SetDelay(index / _column * 0.33f).onComplete = () =>
                {
                    _panel.DOLocalMoveX(panelPosX, _closeTime).SetEase(Ease.Linear); //收回
                };
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay(index / _column * 0.33f).onComplete = () =>
                {
                    _panel.gameObject.SetActive(true);
                };
            }
            else
            {
                // First-row cards slide at once; their y offset is zero, so y needs no tween.
                _panel.DOKill();
                _panel.DOLocalMoveX(panelPosX + 10f, delay).SetEase(Ease.Linear).onComplete = () =>
                {
                    _panel.DOLocalMoveX(panelPosX, _closeTime).SetEase(Ease.Linear); //收回
                };
            }
        }

        /// <summary>
        /// Clears the played cards and shows only the clock, counting selfOpTime down from the
        /// current time.
        /// </summary>
        public void OpreateAll(int selfOpTime)
        {
            ClearOutCards();
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Maps a bid of 0 to 3 to the pass or score marker. Any other value leaves the current
        /// marker unchanged, because ShowOutOp is not called.
        /// </summary>
        public void OutShowCall(int callScore)
        {
            switch (callScore)
            {
                case 0:
                    ShowOutOp(bujiaoTrans);
                    break;
                case 1:
                    ShowOutOp(fen1Trans);
                    break;
                case 2:
                    ShowOutOp(fen2Trans);
                    break;
                case 3:
                    ShowOutOp(fen3Trans);
                    break;
            }

        }
        /// <summary>
        /// Grab-mode answer, where 0 is no and 1 is yes. Once calledGrab is set, the answer is
        /// shown as grab or no grab; before that, as call or no call. Markers are cleared first, so
        /// any other value leaves none shown.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            ShowOutOp(null);
            if (Normal4Manager.Instance.calledGrab)
            {
                switch (callScore)
                {
                    case 0:
                        ShowOutOp(buqiangTrans);
                        break;
                    case 1:
                        ShowOutOp(grabdizhuTrans);
                        break;
                }
            }
            else
            {
                switch (callScore)
                {
                    case 0:
                        ShowOutOp(bujiaoTrans);
                        break;
                    case 1:
                        ShowOutOp(jiaodizhuTrans);
                        break;
                }
            }
        }
        /// <summary>
        /// Maps the doubling multiple: 1 is no double, 2 is double and 4 is super double. Any other
        /// value, 0 included, leaves the current marker as it is.
        /// </summary>
        public void OutShowJiabei(int multi)
        {
            switch (multi)
            {
                case 1:
                    ShowOutOp(bujiabeiTrans);
                    break;
                case 2:
                    ShowOutOp(jiabeiTrans);
                    break;
                case 4:
                    ShowOutOp(superJiabeiTrans);
                    break;
            }
        }

        public void JiabeiEnd()
        {
            // Hides the doubling marker, and any other marker, when the doubling phase ends.
            ShowOutOp(null);
        }

        /// <summary>
        /// Returns the server numbers reordered for display by play type. Single, rocket and any
        /// other type come back as the same list object.
        /// </summary>
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            var result = new List<int>();
            switch (outCardType)
            {
                case (int)CardGroupType.THREE_WITH_ONE_SINGLE:
                case (int)CardGroupType.THREE_WITH_ONE_PAIR:
                case (int)CardGroupType.AIRCRAFT_SINGLE_CARD:
                    result = Normal4CardHelper.SortSandai(outsortcards);
                    break;
                case (int)CardGroupType.AIRCRAFT_DOUBLE_CARD:
                    result = Normal4CardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case (int)CardGroupType.FOUR_WITH_TWO_SINGLE:
                case (int)CardGroupType.FOUR_WITH_TWO_PAIR:
                    result = Normal4CardHelper.SortSidai(outsortcards);
                    break;
                case (int)CardGroupType.SINGLE_CARD:
                case (int)CardGroupType.ROCKET:
                default:
                    result = outsortcards;
                    break;
            }
            return result;
        }


        /// <summary>
        /// Activates only the direct child of ShowOps that is curOp and deactivates the rest; null
        /// hides all. The comparison is by reference, so curOp must be one of the cached children.
        /// </summary>
        private void ShowOutOp(Transform curOp)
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
        /// Shows the count badge with num. With 1 or 2 cards the warning light turns on, and the
        /// warning voice plays only when the count differs from the stored one; for example, counts
        /// 3, 2, 2, 1 play it once at 2 and once at 1. Any other count, 0 included, turns the light
        /// off and is stored.
        /// </summary>
        public void UpdateCardsNum(int num)
        {
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();
            if (num > 0 && num < 3)
            {
                jingshidengObj.SetActive(true);
                if(num != localCardNumSave)
                {
                    localCardNumSave = num;
                    var voice = TableVoiceHelper.BaoPai(Normal4Manager.Instance.leftGender, num);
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

        

        /// <summary>
        /// Last count passed to UpdateCardsNum. It starts at 0, so the first report of 1 or 2
        /// always triggers the voice.
        /// </summary>
        int localCardNumSave;
        /// <summary>
        /// Final scale of a live-played card after its pop-in.
        /// </summary>
        Vector3 _scale = new Vector3(0.9f,0.9f,0.9f);
        /// <summary>
        /// Last seat state from UpdateState or UpdateByTableSeat. It starts at -1, but Awake calls
        /// UpdateState, so it holds ST_IDLE from then on.
        /// </summary>
        int curStat = -1;

        
    }
}
