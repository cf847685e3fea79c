/*
 * Drives the left opponent's area of the two-player table: the cards that player has just played,
 * one status label or countdown clock under ShowOps, and the remaining-card count with its warning
 * light. Every method reads ErDouManager's singleton for seat ids, the landlord seat, gender, the
 * top play and the current table stat. UpdateByTableSeat rebuilds the view from a seat snapshot,
 * while OutCardsHandler, UpdateCardsNum and the OutShow methods react to live play. curStat is set
 * by UpdateState or UpdateByTableSeat and gates OutCardsHandler, so the seat must be in ST_PLAYING
 * before live plays appear. ShowOutOp keeps at most one ShowOps child visible.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using DDZ.Table;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// Awake resolves every child by a fixed path, so the prefab must contain outCardList, ShowOps
    /// with its named children, DisplayTrans/CardCount and jingshideng; a missing ShowOps, Clock or
    /// CardCount makes Awake throw.
    /// </summary>
    public class ErDouLeftPlayerComment: MonoBehaviour
    {
        // 出牌区
        private Transform outcardsTran;
        /// <summary>
        /// Found two levels above this object, under BottomParent/FxUiPos_Left; the straight and
        /// pair-run effects spawn here, and the rocket effect takes it as its first anchor.
        /// </summary>
        private Transform fxUiPosTran;
        /// <summary>
        /// Parent of every status label and the clock. ShowOutOp toggles its direct children, so
        /// anything placed under it is hidden whenever another op is shown.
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
        /// The clock is itself a ShowOps child, so showing any label hides the countdown, and
        /// ShowOutOp(null) hides it as well.
        /// </summary>
        private Transform naozhongTrans;

        private GameObject paishuObj;
        private GameObject jingshidengObj;
        private Text cardNumTxt;

        /// <summary>
        /// Last seat state applied. It starts at -1 and Awake sets it to ST_IDLE. OutCardsHandler
        /// ignores live plays unless it equals ST_PLAYING.
        /// </summary>
        private int curStat = -1;   //表示显示状态
        public TableClock tableClock;

        /// <summary>
        /// Count passed to the previous UpdateCardsNum call. Keeping it lets the low-card voice
        /// play once for each new count instead of on every refresh.
        /// </summary>
        private int localCardNumSave;
        /// <summary>
        /// References are resolved before anything uses them. The view is then put into the idle
        /// state, the count and warning light are hidden, the card back is applied, and the profile
        /// listener is registered.
        /// </summary>
        private void Awake()
        {
            outcardsTran = this.transform.Find("outCardList");
            fxUiPosTran = this.transform.parent.parent.transform.Find("BottomParent/FxUiPos_Left");

            showOps = this.transform.Find("ShowOps");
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
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();

            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("jingshideng").gameObject;

            // 0 is ST_IDLE, so this call hides every ShowOps child and clears outCardList.
            UpdateState(0);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
            UpdateCardBack();

            // Paired with OnRemoveListener in OnDestroy, so the registration does not outlive this
            // object.
            OnAddListener();
        }

        private void OnDestroy()
        {
            OnRemoveListener();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(EventEnum.EventEnumInner.MyProfileUpdate, UpdateMyDecoration);
        }
        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventEnum.EventEnumInner.MyProfileUpdate, UpdateMyDecoration);
        }
        /// <summary>
        /// Runs on MyProfileUpdate and redraws the card-count badge's back image.
        /// </summary>
        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        /// <summary>
        /// Looks the badge up again on each call instead of using paishuObj. If the badge has no
        /// Image, the update is skipped.
        /// </summary>
        public void UpdateCardBack()
        {
            Image image = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (image != null)
            {

                TableManager.Instance.ChangeCardBg(image, false);
            }
        }

        /// <summary>
        /// All ops are hidden first, then outCardList is emptied. Unity's Destroy takes effect only
        /// at the end of the frame, so childCount stays constant during the loop, and
        /// SetActive(false) is what hides each card at once.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Restores this seat's view from a server snapshot. Idle and ready seats are only cleared.
        /// For a playing seat the result depends on the table phase. While the landlord is being
        /// called, the left seat gets a 10 s clock if it is acting, otherwise its grab or call
        /// result. While doubling, it gets a 3 s clock if its choice is still 0, otherwise the
        /// choice. During play, it gets the clock if it is acting, or its cards if it holds the top
        /// play. Other seat states only update curStat.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                case ErDouManager.ST_IDLE:
                case ErDouManager.ST_READY:
                    ClearOutCards();    // 清理出牌区的牌
                    ShowOutOp(null);    // 隐藏出牌显示动画
                    // 隐藏 剩牌数 和 警示灯
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case ErDouManager.ST_PLAYING:    // 这个状态表示其他牌桌斗地主的准备状态
                    ClearOutCards();
                    ShowOutOp(null);
                    // 隐藏 剩牌数 和 警示灯
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);

                    if (tableState == ErDouManager.TABLE_STATE_USER_DIZHU)
                    {
                        if (ErDouManager.Instance.tableInfo.stat.nowop == ErDouManager.Instance.leftSeatId)
                        {
                            OpreateAll(10);
                            return;
                        }
                        else if (ErDouManager.Instance.callModeGrab)
                        {
                            OutShowGrab(tseat.call2);
                        }else{
                            OutShowCall(tseat.call);
                        }
                    }
                    else if (tableState == ErDouManager.TABLE_STATE_USER_JIABEI)
                    {
                        // A value of 0 means no doubling choice has been made yet, so a countdown
                        // is shown instead of a label.
                        if (tseat.@double == 0)
                        {
                            OpreateAll(3);
                        }
                        else
                        {
                            OutShowJiabei(tseat.@double);
                        }
                    }
                    else if (tableState == ErDouManager.TABLE_STATE_PLAYING)
                    {
                        if (ErDouManager.Instance.tableInfo.stat.nowop == ErDouManager.Instance.leftSeatId)
                        {
                            OpreateAll(10);
                            return;
                        }
                        else if (ErDouManager.Instance.tableInfo.stat.topseat == ErDouManager.Instance.leftSeatId)
                        {
                            // The top play is rebuilt from tableInfo.stat.topcard. It uses plain
                            // sorted order without the type-based regrouping of OutCardsHandler,
                            // and it has no animation.
                            List<CardInfo> outsortcards = CardCommon.GetCardListSorted(ErDouManager.Instance.tableInfo.stat.topcard, false);
                            for (int i = 0; i < outsortcards.Count; i++)
                            {
                                GameObject tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                                tmpcopy.transform.LocalNormalize();
                                ErDouCardEndComponent dt = tmpcopy.AddComponent<ErDouCardEndComponent>();
                                dt.SetCardInfoByServerNum(outsortcards[i].ServerNum, false);
                                // Here every rebuilt card gets the landlord mark, whereas
                                // OutCardsHandler marks only the last card.
                                dt.SetDizhuShow(ErDouManager.Instance.dizhuSeatId == ErDouManager.Instance.leftSeatId);
                            }
                        }
                    }
                    break;
            }

        }

        /// <summary>
        /// Applies a seat state directly. Idle and ready clear the played cards. Final keeps them
        /// on the table so GrayOutAllCard can grey them, but hides the ops, the count and the
        /// warning light. Playing changes only curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case ErDouManager.ST_IDLE:
                    ShowOutOp(null);
                    // 隐藏 剩牌数 和 警示灯
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    break;
                case ErDouManager.ST_READY:
                    ClearOutCards();    // 清理出牌区的牌
                    ShowOutOp(null);    // 隐藏出牌显示动画
                                        // 隐藏 剩牌数 和 警示灯
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case ErDouManager.ST_FINAL:
                    ShowOutOp(null);    // 隐藏出牌显示动画
                                        // 隐藏 剩牌数 和 警示灯
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case ErDouManager.ST_PLAYING:
                    break;
            }
        }

        /// <summary>
        /// 游戏结束变灰显示桌面上还剩下的牌
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                // Expects an ErDouCardEndComponent on every child of outCardList, which cards
                // created by this class have.
                outcardsTran.GetChild(i).GetComponent<ErDouCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Shows one play by the left player; outCardType selects the effect, voice and grouping.
        /// islast marks the end-of-game reveal of remaining cards: it bypasses the ST_PLAYING
        /// check, skips effects and voices, greys the cards, and uses the paged slide-in of
        /// OneCardShowLastAni instead of the pop animation. New cards are added to outCardList
        /// without clearing earlier ones.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, bool islast = false)
        {
            string soundName = "";
            if (curStat != ErDouManager.ST_PLAYING && islast == false)
            {
                return;
            }
            // A null or empty list is a pass. All ops are hidden; in live play the pass label then
            // appears and a pass voice is chosen.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);
                if (islast == false)
                {
                    ShowOutOp(buchuTrans);
                    // mgrab is true when the local player is not the landlord, ltGrab when the
                    // left player is not. Both are passed to the voice helper.
                    bool mgrab = ErDouManager.Instance.mySeatId != ErDouManager.Instance.dizhuSeatId;
                    bool ltGrab = ErDouManager.Instance.leftSeatId != ErDouManager.Instance.dizhuSeatId;
                    soundName = TableVoiceHelper.YaoBuQi(ErDouManager.Instance.leftGender, mgrab, ErDouManager.Instance.topcards, ltGrab);
                    // A null name from the helper means no line is played.
                    if (soundName != null)
                    {
                        SoundMgr.Instance.PlayVoice(soundName, null);
                    }
                }
            }
            else
            {
                if (islast == false)
                {
                    // Type codes follow the labels below: 6 straight, 7 pair run, 8 to 10 plane,
                    // 13 bomb, 14 rocket. Any other type gets no effect or type sound.
                    switch (outCardType)
                    {
                        case 6:     // 顺子
                            JDTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3.0f);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case 7:     // 连对
                            JDTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3.0f);
                            SoundMgr.Instance.PlayVoice("liandui");
                            break;
                        case 8:     // 飞机
                        case 9:
                        case 10:
                            // On wide screens BottomParent/FxPai is found two levels up, on other
                            // layouts three levels up, so the two layouts nest this view at
                            // different depths.
                            JDTableFxCtrl.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", GameCommon.IsWideScreen() ? transform.parent.parent.transform.Find("BottomParent/FxPai") : transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), 3.0f);
                            SoundMgr.Instance.PlayVoice("plane");
                            break;
                        case 13:    // 炸弹
                            JDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(IntSeatPosition.Left, GameCommon.IsWideScreen() ? transform.parent.parent.transform.Find("BottomParent/FxPai") : transform.parent.parent.parent.transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice("bomb");
                            break;
                        case 14:    // 火箭
                            JDTableFxCtrl.Instance.PlayFx_PlayCardRocket2D(fxUiPosTran, GameCommon.IsWideScreen() ? transform.parent.parent.transform.Find("BottomParent/FxPai") : transform.parent.parent.parent.transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice("rocket");
                            break;
                    }
                }

                // Cards are put into standard order, converted back to server numbers, and then
                // regrouped by OutCardsDoubleSort for types that carry attachments.
                List<CardInfo> outsortcards = CardCommon.GetCardListSorted(outcards, false);     // 其他选手自动理牌

                List<int> dosortlist = new List<int>();
                for (int j = 0; j < outsortcards.Count; j++)
                {
                    dosortlist.Add(outsortcards[j].ServerNum);
                }
                dosortlist = OutCardsDoubleSort(dosortlist, outCardType);
                int index = 0;
                foreach (var sortItem in dosortlist)
                {
                    GameObject tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                    tmpcopy.transform.LocalNormalize();
                    ErDouCardEndComponent dt = tmpcopy.AddComponent<ErDouCardEndComponent>();
                    dt.SetCardInfoByServerNum(sortItem, false);
                    dt.SetDizhuShow(false);
                    dt.SetGrayShow(islast);
                    if (islast == false)
                    {
                        // 打出牌的出牌动画
                        tmpcopy.transform.DOKill();
                        // Pop-in: the card starts transparent at scale 1.08, fades in and shrinks
                        // to OutCardNarrowScale over 0.035 s, then settles to scale 1 over 0.1 s.
                        // DOKill first stops any tweens still running on it.
                        var cg = tmpcopy.gameObject.GetOrAddComponent<CanvasGroup>();
                        cg.alpha = 0;
                        tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        cg.DOFade(1, 0.035f);
                        tmpcopy.transform.DOScale(TableManager.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete = () =>
                        {
                            tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
                        };
                        // 打出一张牌上移动画
                        Transform panel = tmpcopy.transform.Find("Panel");
                        float initPosY = panel.localPosition.y;
                        float toMoveYValue = panel.localPosition.y + 4;
                        panel.DOKill();
                        panel.DOLocalMoveY(toMoveYValue, 0.035f).SetEase(Ease.Linear).onComplete = () =>
                        {
                            panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                        };
                    }
                    else
                    {
                        // index is the card's place in the sorted list, which decides its row,
                        // column and timing.
                        OneCardShowLastAni(index, tmpcopy.transform.Find("Panel"), dosortlist.Count);
                    }
                    index++;
                }

                // Only the last child of outCardList gets the landlord mark, and only when the
                // left seat is the landlord.
                outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<ErDouCardEndComponent>().SetDizhuShow(ErDouManager.Instance.dizhuSeatId == ErDouManager.Instance.leftSeatId);

                if (islast == false)
                {
                    // 播放出牌语音
                    ErDouManager mgr = ErDouManager.Instance;

                    // In a new round the left player leads, so a plain play voice is used.
                    // Otherwise the play answers topcards, and the beat voice also gets the side
                    // flags.
                    if (mgr.isNewRound)
                    {
                        soundName = TableVoiceHelper.ChuPai(mgr.leftGender, outcards, outCardType);
                        if (soundName != null)
                        {
                            SoundMgr.Instance.PlayVoice(soundName);
                        }
                    }
                    else
                    {
                        bool mgrab = ErDouManager.Instance.mySeatId != ErDouManager.Instance.dizhuSeatId;
                        bool ltGrab = ErDouManager.Instance.leftSeatId != ErDouManager.Instance.dizhuSeatId;
                        soundName = TableVoiceHelper.GuanPai(mgr.leftGender, mgrab, mgr.topcards, ltGrab, outcards, outCardType);
                        if (soundName != null)
                        {
                            SoundMgr.Instance.PlayVoice(soundName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lays out revealed cards in rows of 9 and slides them in. Each column shifts x by -43.8,
        /// each row shifts y by 46.5, and the slide lasts 0.144 s plus 0.016 s per column. For
        /// example, index 10 is row 1, column 1, with offset (-43.8, 46.5) and a 0.16 s slide. The
        /// x tween runs from the offset spot to the original x + 10, then back to the original x in
        /// 0.016 s, so the recorded position is where the card rests.
        /// </summary>
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;
            int _pageMaxNum = 9;
            float _panelOffsetX = (index % _pageMaxNum) * (-43.8f);
            float _panelOffsetY = (index / _pageMaxNum) * 46.5f;
            float _closeTime = 0.016f;
            float _aniTime = 0.16f + (index % _pageMaxNum) * _closeTime - _closeTime;

            _panel.localPosition = new Vector3(_panelPosX + _panelOffsetX, _panelPosY + _panelOffsetY, _panel.localPosition.z);
            if (index < _pageMaxNum)
            {
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX + 10f, _aniTime).SetEase(Ease.Linear).onComplete = () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
            }
            else
            {
                // A card in a later row stays hidden and waits 0.33 s per row. It then returns to
                // its original y in 0.01 s and becomes visible, so the rows appear one after
                // another.
                _panel.gameObject.SetActive(false);
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX + 10f, _aniTime).SetEase(Ease.Linear).SetDelay((index / _pageMaxNum) * 0.33f).onComplete = () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay((index / _pageMaxNum) * 0.33f).onComplete = () =>
                {
                    _panel.gameObject.SetActive(true);
                };
            }
        }
        /// <summary>
        /// 断线重连等等，各种状态的ShowOps显示
        /// </summary>
        public void OpreateAll(int selfOpTime)
        {
            ClearOutCards();
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Score 0 shows the no-call label and scores 1 to 3 show the matching score label. Any
        /// other value leaves whichever op was already visible.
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
        // 抢地主模式的显示
        public void OutShowGrab(int callScore)
        {
            ShowOutOp(null);
            if (ErDouManager.Instance.calledGrab)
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
        /// Maps the LandlordDouble constants to the no-double, double and super-double labels. Any
        /// other value leaves the current op.
        /// </summary>
        public void OutShowJiabei(int multi)
        {
            switch (multi)
            {
                case LandlordDouble.No_String_4:
                    ShowOutOp(bujiabeiTrans);
                    break;
                case LandlordDouble.KaXiaoDi_2:
                    ShowOutOp(jiabeiTrans);
                    break;
                case LandlordDouble.String_4:
                    ShowOutOp(superJiabeiTrans);
                    break;
            }
        }
        public void JiabeiEnd()
        {
            ShowOutOp(null);
        }
        /// <summary>
        /// Regroups an already sorted list for types whose attachments need a set order: 4, 5 and 9
        /// use SortSandai, 10 uses SortFeijiWithPair, and 11 and 12 use SortSidai. Every other
        /// type, including 1 and 14, returns the same list instance unchanged.
        /// </summary>
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> rawCards = new List<int>();
            switch (outCardType)
            {
                case 4:
                case 5:
                case 9:
                    rawCards = DDZJDCardHelper.SortSandai(outsortcards);
                    break;
                case 10:
                    rawCards = DDZJDCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case 11:
                case 12:
                    rawCards = DDZJDCardHelper.SortSidai(outsortcards);
                    break;
                case 1:
                case 14:
                default:
                    rawCards = outsortcards;
                    break;
            }
            return rawCards;
        }

        /// <summary>
        /// Each direct child of ShowOps is compared by reference. Passing null, or a transform that
        /// is not such a child, hides them all.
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

        public int cardnum = 17;
        /// <summary>
        /// The count is always shown. With 1 or 2 cards the warning light turns on, and the
        /// low-card voice plays only when the count differs from the saved one: 3 → 2 plays, 2 → 2
        /// stays silent, 2 → 1 plays again. A count of 0 or 3 or more turns the light off and saves
        /// the count, so a later drop to 2 plays again.
        /// </summary>
        public void UpdateCardsNum(int num)
        {
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();
            if (num > 0 && num < 3)
            {
                jingshidengObj.SetActive(true);

                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    ErDouManager mgr = ErDouManager.Instance;
                    string soundName = TableVoiceHelper.BaoPai(mgr.leftGender, num);
                    if (soundName != null)
                    {
                        SoundMgr.Instance.PlayVoice(soundName);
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
