/*
 * Drives the left opponent's seat display at a card table: the cards they just played, their call,
 * grab and doubling badges, the countdown clock, their remaining-card count and the low-card
 * warning light. Awake resolves every child transform once and resets the seat, so all later
 * methods rely on those cached references. Live play arrives through UpdateState, OutCardsHandler
 * and UpdateCardsNum, while UpdateByTableSeat rebuilds the same view from a stored seat snapshot.
 * Every badge goes through ShowOutOp, which keeps at most one child of ShowOps active at a time.
 * The seat's current state in curStat decides whether played cards are accepted at all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.Table;
using DDZ.UI;


namespace DDZ
{
    public class LWDLeftPlayerComment : MonoBehaviour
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

        protected Text _longCount;

        Transform bawangCallEffect;

        Text cardNumTxt;
        public TableClock tableClock;
        /// <summary>
        /// Seat state from the last UpdateState or UpdateByTableSeat call, -1 until the first one;
        /// OutCardsHandler ignores non-final plays unless this is 30.
        /// </summary>
        int curStat = -1;
        /// <summary>
        /// Last card count seen by UpdateCardsNum, kept so the warning voice plays once per new
        /// value rather than on every refresh.
        /// </summary>
        int localCardNumSave;

        void Awake()
        {
            // All lookups must finish before UpdateState(0) below, because it uses showOps,
            // outcardsTran and the count and warning objects.
            outcardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff/cardsEff");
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
            // The clock component is added at runtime and initialised here, so it exists before
            // OpreateAll can start a countdown.
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();

            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();

            _longCount = transform.Find("DisplayTrans/longGObj/longCount").gameObject.GetComponent<Text>();

            jingshidengObj = transform.Find("jingshideng").gameObject;

            bawangCallEffect = transform.Find("BawangCall");

            UpdateCardBack();

            UpdateState(0);

            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
        }

        void OnEnable()
        {
            // Registration is paired with the unregistration in OnDisable, so a disabled seat
            // stops reacting to theme and decoration events.
            EventCenter.Instance.Register(UIEventType.UI_CHANGE_TABLE_THEME, UpdateCardBack);
            EventCenter.Instance.Register(4206, UpdateMyDecoration);
        }

        void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CHANGE_TABLE_THEME, UpdateCardBack);
            EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
        }

        public void UpdateCardBack()
        {
            // While the UITableMatchJD window is open the card back is left as it is.
            if (DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>())
            {
                return;
            }
            // The count panel's Image is looked up again on every call, so the current theme's
            // card back is applied to it.
            var bg = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (bg != null)
            {
                TableManager.Instance.ChangeCardBg(bg);
            }
        }

        void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        public void ClearOutCards()
        {
            // Hides every badge, including the clock, before the played cards are removed.
            ShowOutOp(null);
            for (int i = 0, count = outcardsTran.childCount; i < count; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                // Destroy only takes effect at the end of the frame, so childCount and the indices
                // stay valid for the whole loop, and each card is deactivated first so it
                // disappears at once.
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        //恢复时
        public void UpdateByTableSeat(
            TableSeat tseat,
            int tableState,
            GameObject _cardPrefab_M)
        {
            // Rebuilds the seat from a snapshot: states 0 and 20 wipe the seat, 30 wipes it and
            // then redraws by table phase (15, 18 or 20), and any other state only updates
            // curStat.
            curStat = tseat.state;
            switch (curStat)
            {
                case 0:
                case 20:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case 30:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    if (tableState == 15)
                    {
                        // If the left seat is the one to act, only the clock is shown with a time
                        // of 10; otherwise its earlier grab or call choice is shown, picked by the
                        // table's call mode.
                        if (LWDManager.Instance.tableInfo.stat.nowop == LWDManager.Instance.leftSeatId)
                        {
                            OpreateAll(10);
                        }
                        else
                        {
                            if (LWDManager.Instance.callModeGrab)
                            {
                                OutShowGrab(tseat.call2);
                            }
                            else
                            {
                                OutShowCall(tseat.call);
                            }
                        }
                    }
                    else if (tableState == 18)
                    {
                        // A double value of 0 means no choice yet, so the clock runs with a time
                        // of 3; otherwise the chosen multiplier badge is shown.
                        if (tseat.@double == 0)
                        {
                            OpreateAll(3);
                        }
                        else
                        {
                            OutShowJiabei(tseat.@double);
                        }
                    }
                    else if (tableState == 20)
                    {
                        if (LWDManager.Instance.tableInfo.stat.nowop == LWDManager.Instance.leftSeatId)
                        {
                            OpreateAll(10);
                        }
                        else
                        {
                            // When the left seat played the current top cards they are rebuilt
                            // here without effects or voice, and unlike OutCardsHandler every
                            // card, not just the last, gets the landlord flag.
                            if (LWDManager.Instance.tableInfo.stat.topseat ==
                                LWDManager.Instance.leftSeatId)
                            {
                                foreach (var card in CardCommon.GetCardListSortedLong(LWDManager.Instance.tableInfo.stat.topcard))
                                {
                                    GameObject obj = Instantiate(_cardPrefab_M, outcardsTran);
                                    obj.transform.LocalNormalize();
                                    var ctrl = obj.AddComponent<LWDCardEndComponent>();
                                    ctrl.SetCardInfoByServerNum(card.ServerNum);
                                    ctrl.SetDizhuShow(LWDManager.Instance.dizhuSeatId == LWDManager.Instance.leftSeatId);
                                }
                            }
                            else if (LWDManager.Instance.tableInfo.stat.topseat ==
                                     LWDManager.Instance.rightSeatId)
                            {
                                // If the right seat holds the top cards and it is the local
                                // player's turn, the left seat must have passed, so the pass badge
                                // is shown and the pass is counted.
                                if (LWDManager.Instance.tableInfo.stat.nowop ==
                                    LWDManager.Instance.mySeatId)
                                {
                                    ShowOutOp(buchuTrans);
                                    LWDManager.Instance.gameFinishGaInfo.AddPassNum(1002);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        public void UpdateState(int state)
        {
            // State 0 hides everything and removes played cards; 199 hides badges and counters but
            // keeps the cards on the table; 30 changes nothing visible; 20 behaves like 0.
            curStat = state;
            switch (curStat)
            {
                case 0:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    break;
                case 199:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case 30:
                    break;
                case 20:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// 出的牌变灰
        /// </summary>
        public void GrayOutAllCard()
        {
            // Every child of outcardsTran is expected to carry an LWDCardEndComponent, which
            // OutCardsHandler and UpdateByTableSeat add to each card they create.
            for (int i = 0, count = outcardsTran.childCount; i < count; i++)
            {
                outcardsTran.GetChild(i).GetComponent<LWDCardEndComponent>().SetGrayShow(true);
            }
        }

        //有牌数据
        public void OutCardsHandler(
            List<int> outcards, GameObject _cardPrefab_M, int outCardType,
            int outBombType, bool islast = false,
            Transform lastSeat = null, LWDHeadPlayerInfo headPlayerInfo = null, List<int> handsCards = null, int issvr = 0)
        {
            string voiceName = "";
            // Only the final-round replay (islast) is accepted outside state 30.
            if (curStat != 30 && !islast)
            {
                return;
            }

            // An empty or null play counts as a pass; in the final-round replay it only clears the
            // badges and shows nothing.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);
                if (!islast)
                {
                    ShowOutOp(buchuTrans);

                    LWDManager.Instance.gameFinishGaInfo.AddPassNum(1002);

                    var dizhuNotRight = LWDManager.Instance.rightSeatId !=
                                           LWDManager.Instance.dizhuSeatId;
                    var dizhuNotLeft = LWDManager.Instance.leftSeatId !=
                                                LWDManager.Instance.dizhuSeatId;
                    // The pass voice depends on the left player's gender, whether the right or
                    // left seat is the landlord, and the current top cards; a null name means no
                    // voice is played.
                    voiceName = TableVoiceHelper.YaoBuQi(LWDManager.Instance.leftGender,
                        dizhuNotRight, LWDManager.Instance.topcards, dizhuNotLeft);


                    if (voiceName != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceName);
                    }
                }

                return;
            }

            if (!islast)
            {
                // Effects and stats run only for live plays; the last argument is true for types
                // 13 and 14, the two types that also count as bombs below.
                LWDTableFxCtrl.Instance.PlayLongType(outcards, fxUiPosTran, (outCardType >= 13));
                switch (outCardType)
                {
                    case 6:
                        LWDTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran);
                        SoundMgr.Instance.PlayVoice("shunzi");
                        break;
                    case 7:
                        LWDTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran);
                        SoundMgr.Instance.PlayVoice("liandui");
                        break;
                    case 8:
                    case 9:
                    case 10:
                        LWDManager.Instance.gameFinishGaInfo.AddPlanNum(1002);
                        SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceFeiji2"));
                        LWDTableFxCtrl.Instance.PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("feiji"),
                                                        GameCommon.IsWideScreen()
                                                        ? transform.parent.parent.Find("BottomParent/FxPai")
                                                        : transform.parent.parent.parent.transform.Find("BottomParent/FxPai"));
                        break;
                    case 13:
                        // In the combo_bomb mode, bomb kinds accepted by IsGogogoSpecialBombType
                        // are counted separately from ordinary bombs.
                        if (LWDManager.Instance.tableInfo.playMode == "combo_bomb" &&
                            LWDManager.Instance.gameFinishGaInfo.IsGogogoSpecialBombType(outBombType))
                        {
                            LWDManager.Instance.gameFinishGaInfo.AddGogogoBombNum(1002, outBombType);
                        }
                        else
                        {
                            LWDManager.Instance.gameFinishGaInfo.AddBombNum(1002);
                        }
                        LWDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(
                            1002,
                            GameCommon.IsWideScreen()
                            ? transform.parent.parent.Find("BottomParent/FxPai")
                            : transform.parent.parent.parent.transform.Find("BottomParent/FxPai"),
                            outBombType, lastSeat, headPlayerInfo);
                        break;
                    case 14:
                        LWDManager.Instance.gameFinishGaInfo.AddBombNum(1002);
                        LWDTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran,
                            GameCommon.IsWideScreen()
                            ? transform.parent.parent.Find("BottomParent/FxPai")
                            : transform.parent.parent.parent.transform.Find("BottomParent/FxPai"));
                        break;
                }
            }

            //玩法排序
            List<int> fixsortcards = new List<int>();
            // Server-sourced (issvr == 1) and final-round cards are sorted and then regrouped by
            // type; otherwise the caller's list is used as given and as the same list object.
            if (issvr == 1 || islast)
            {
                var cards = CardCommon.GetCardListSortedLong(outcards);
                for (int i = 0; i < cards.Count; i++)
                {
                    fixsortcards.Add(cards[i].ServerNum);
                }
                fixsortcards = OutCardsDoubleSort(fixsortcards, outCardType);
            }
            else
            {
                fixsortcards = outcards;
            }


            int oneCardIndex = 0;
            foreach (int card in fixsortcards)
            {
                GameObject obj = Instantiate(_cardPrefab_M, outcardsTran);
                obj.transform.LocalNormalize();
                var ctrl = obj.AddComponent<LWDCardEndComponent>();
                ctrl.SetCardInfoByServerNum(card);
                ctrl.SetDizhuShow(false);
                // Final-round cards are shown greyed out and run the entry animation in
                // OneCardShowLastAni.
                ctrl.SetGrayShow(islast);

                //处理进入最后回合时的牌乱动效处理
                if (islast)
                {
                    OneCardShowLastAni(oneCardIndex, obj.transform.Find("Panel"), fixsortcards.Count);
                }
                oneCardIndex++;
            }

            // Only the last card created gets the landlord flag, which is set when the left seat
            // is the landlord.
            outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<LWDCardEndComponent>()
                .SetDizhuShow(LWDManager.Instance.dizhuSeatId == LWDManager.Instance.leftSeatId);

            // The final-round replay stops here, so it gets no card animation and no voice.
            if (islast)
            {
                return;
            }

            // A play holding any cards counted by GetCardsLongCount uses its own voice and skips
            // the fly-out animation.
            if (DDZLongWangDouCardHelper.GetCardsLongCount(fixsortcards) > 0)
            {
                voiceName = TableVoiceHelper.ChuPaiLong(LWDManager.Instance.leftGender, fixsortcards, outCardType, outBombType);
                if (voiceName != null)
                {
                    SoundMgr.Instance.PlayVoice(voiceName);
                }
            }
            else
            {
                // isOurover is true only when a hand list is given and it is empty, i.e. this play
                // emptied the hand.
                var isOurover = handsCards != null && handsCards.Count < 1;
                var isBomb = outCardType == 13 ||
                             outCardType == 14;
                MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(isOurover, isBomb,
                    new Vector3(-61.2f, -44f, 0), outcardsTran, myoutCardEffTran, outcards, "leftSeat");

                // The opening play of a round uses the plain play voice; a play that beats earlier
                // cards uses the follow voice, which also depends on the landlord seat and the top
                // cards.
                if (LWDManager.Instance.isNewRound)
                {
                    voiceName = TableVoiceHelper.ChuPai(LWDManager.Instance.leftGender, fixsortcards, outCardType, outBombType);
                    if (voiceName != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceName);
                    }
                }
                else
                {
                    var dizhuNotRight = LWDManager.Instance.rightSeatId !=
                                       LWDManager.Instance.dizhuSeatId;
                    var dizhuNotLeft = LWDManager.Instance.leftSeatId !=
                                      LWDManager.Instance.dizhuSeatId;
                    voiceName = TableVoiceHelper.GuanPai(LWDManager.Instance.leftGender, dizhuNotRight, LWDManager.Instance.topcards, dizhuNotLeft, fixsortcards, outCardType);
                    if (voiceName != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceName);
                    }
                }
            }
        }

        //处理进入最后回合时的牌乱动效处理
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            // Lays cards out in rows of 9: x shifts by -43.8 per column and y by 46.5 per row;
            // e.g. index 11 sits at column 2, row 1, so offset (-87.6, 46.5), open time 0.16 + 2 *
            // 0.016 - 0.016 = 0.176 and delay 0.33.
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;

            int column = 9;
            float NORMAL_SUB_CARD_LOCAL_POSITION_X = (index % column) * (-43.8f);
            float NORMAL_SUB_CARD_LOCAL_POSITION_Y = (index / column) * (46.5f);
            float _closeTime = 0.016f;
            float _openTime = ((0.16f + ((index % column) * _closeTime)) - _closeTime);
            _panel.localPosition = new Vector3(
                                _panelPosX + NORMAL_SUB_CARD_LOCAL_POSITION_X,
                                _panelPosY + NORMAL_SUB_CARD_LOCAL_POSITION_Y,
                                _panel.localPosition.z);
            // Cards after the first row stay hidden until their row's delay passes; the short Y
            // tween then drops them back to their starting height and shows them on completion.
            if (index >= column)
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill();
                // X first moves 10 units past the starting position over the open time, then
                // returns to it in 0.016, giving a slight overshoot; index 0 takes 0.144 for the
                // first move.
                _panel.DOLocalMoveX(
                    _panelPosX + 10, _openTime
                    ).SetEase(Ease.Linear).SetDelay((index / column) * 0.33f).onComplete = () =>
                    {
                        _panel.DOLocalMoveX(_panelPosX, _closeTime
                        ).SetEase(Ease.Linear);
                    };

                _panel.DOLocalMoveY(
                    _panelPosY, 0.01f
                    ).SetEase(Ease.Linear).SetDelay((index / column) * 0.33f).onComplete = () =>
                    {
                        _panel.gameObject.SetActive(true);
                    };
            }
            else
            {
                // First-row cards have no vertical offset or delay, so only the X slide runs;
                // DOKill first stops any earlier tween on the same panel.
                _panel.DOKill();
                _panel.DOLocalMoveX(
                    _panelPosX + 10, _openTime
                    ).SetEase(Ease.Linear).onComplete = () =>
                    {
                        _panel.DOLocalMoveX(_panelPosX, _closeTime
                        ).SetEase(Ease.Linear);
                    };
            }
        }

        //操作
        public void OpreateAll(int selfOpTime)
        {
            // Earlier played cards are removed and every other badge hidden, since ShowOutOp
            // leaves only the clock active.
            ClearOutCards();

            ShowOutOp(naozhongTrans);

            // The countdown starts from the current local time with the given length.
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        //叫地主
        public void OutShowCall(int callScore)
        {
            // Scores 0 to 3 each map to one badge; any other value leaves the current display
            // unchanged.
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

        //抢地主
        public void OutShowGrab(int callScore)
        {
            // Everything is cleared first, so a score other than 0 or 1 leaves no badge shown.
            ShowOutOp(null);
            // calledGrab picks which pair of badges applies: the grab pair once grabbing has
            // begun, otherwise the call pair.
            if (LWDManager.Instance.calledGrab)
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

        public void OutShowJiabei(int multi)
        {
            // Multipliers 1, 2 and 4 each show a badge; 3 and any other value leave the current
            // display unchanged.
            switch (multi)
            {
                case 1:
                    ShowOutOp(bujiabeiTrans);
                    break;
                case 2:
                    ShowOutOp(jiabeiTrans);
                    break;
                case 3:
                    break;
                case 4:
                    ShowOutOp(superJiabeiTrans);
                    break;
            }
        }

        public void JiabeiEnd()
        {
            ShowOutOp(null);
        }

        public void ShowBawangCallEffect()
        {
            // The coroutine runs on this component, so the effect shows for 2 seconds and then
            // hides itself.
            StartCoroutine(IEShowBawangCallEffect());
        }

        IEnumerator IEShowBawangCallEffect()
        {
            bawangCallEffect.gameObject.SetActiveEx(true);
            yield return new WaitForSeconds(2f);
            bawangCallEffect.gameObject.SetActiveEx(false);
        }

        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            // The sort method depends on the play mode: isGoLaiziPlayMode uses CardUtilGo,
            // otherwise the helper sorts by card type.
            if (!LWDManager.Instance.isGoLaiziPlayMode)
            {
                return OutCardsDoubleSortNormal(outsortcards, outCardType);
            }

            return OutCardsDoubleSortGoLaizi(outsortcards, outCardType);
        }

        private List<int> OutCardsDoubleSortNormal(List<int> outsortcards, int outCardType)
        {
            //玩法排序
            List<int> fixsortcards = new List<int>();

            // Types 4, 5 and 9 use SortSandai, 10 uses SortFeijiWithPair, 11 and 12 use SortSidai,
            // and every other type keeps the incoming order.
            switch (outCardType)
            {
                case 4:
                case 5:
                case 9:
                    fixsortcards = DDZLongWangDouCardHelper.SortSandai(outsortcards);
                    break;
                case 10:
                    fixsortcards = DDZLongWangDouCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case 11:
                case 12:
                    fixsortcards = DDZLongWangDouCardHelper.SortSidai(outsortcards);
                    break;
                case 1:
                case 14:
                default:
                    fixsortcards = outsortcards;
                    break;
            }

            return fixsortcards;
        }

        private List<int> OutCardsDoubleSortGoLaizi(List<int> outsortcards, int outCardType)
        {
            //玩法排序
            List<int> fixsortcards = outsortcards;

            // Type 0 keeps the list unchanged; every other type is regrouped by CardUtilGo.
            switch (outCardType)
            {
                case 0:
                    break;
                default:
                    fixsortcards = CardUtilGo.GetFixOutCardsList(outsortcards, outCardType);
                    break;
            }

            return fixsortcards;
        }

        private void ShowOutOp(Transform curOp)
        {
            // Leaves at most one child of showOps active: the one equal to curOp. Passing null, or
            // a transform outside showOps, hides them all, clock included.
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
            // The count panel is shown on every update, including for a count of 0.
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();

            // The warning light is on only for 1 or 2 cards; e.g. counts 3 then 2 then 2 then 1
            // play the warning voice at 2 and at 1, but not for the repeated 2.
            if (num > 0 && num < 3)
            {
                jingshidengObj.SetActive(true);

                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    var voiceName = TableVoiceHelper.BaoPai(LWDManager.Instance.leftGender, num);
                    if (voiceName != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceName);
                    }
                }
            }
            else
            {
                // Any count outside 1 to 2 is still saved, so a later drop into the warning range
                // plays the voice again.
                localCardNumSave = num;
                jingshidengObj.SetActive(false);
            }
        }
        public void UpdateLongCardsNum(int num)
        {
            // Shows the number as given, with no range check and no change to visibility.
            _longCount.text = num.ToString();
        }
    }
}
