/*
 * Renders the left-hand opponent seat at a match card table: the prompt word or countdown clock
 * above the seat, the cards that seat has just played, its remaining-card badge and a low-card
 * warning light. Awake caches child transforms, adds a TableClock and resets the view. After that,
 * UpdateByTableSeat and UpdateState redraw from seat and table state codes. OutCardsHandler builds
 * card objects for each play and fires effects, voice lines and stats. UpdateCardsNum refreshes
 * the badge. All seat ids, dizhu id, play mode and round flags are read live from the
 * FansMatchJDManager310 singleton, and the last stored seat state gates whether a live play is
 * shown at all.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// Expects to sit under a hierarchy where two parents up there is a BottomParent/FxUiPos_Left
    /// node, and BottomParent/FxPai is two or three parents up depending on screen width.
    /// </summary>
    public class FansMatchJDLeftPlayerComment310 : MonoBehaviour
    {
        // 座位出牌位置
        public Transform outcardsTran;
        // 自己出牌位置
        private Transform myoutCardEffTran;
        /// <summary>
        /// Anchor for the straight, pair-chain and rocket effects; it lives outside this seat's own
        /// subtree.
        /// </summary>
        private Transform fxUiPosTran;
        // 提示语
        private Transform showOps;

        /// <summary>
        /// Every prompt below is a direct child of ShowOps, and ShowOutOp keeps at most one of them
        /// active, matched by reference.
        /// </summary>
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
        private Transform naozhongTrans;

        /// <summary>
        /// Card-count badge and warning light; the light is shown only while the count is 1 or 2.
        /// </summary>
        private GameObject paishuObj;
        private GameObject jingshidengObj;
        private Text cardNumTxt;

        public int cardnum = 17;

        public UI.TableClock tableClock;

        /// <summary>
        /// Last seat state passed to UpdateByTableSeat or UpdateState; it stays -1 until Awake runs
        /// UpdateState(0). OutCardsHandler drops non-final plays unless this is 30.
        /// </summary>
        private int curStat = -1;
        /// <summary>
        /// Last card count seen by UpdateCardsNum, so the low-card voice plays once per change into
        /// 1 or 2 rather than on every refresh; starts at 0.
        /// </summary>
        private int localCardNumSave;

        private Transform bawangCallEffect;

        /// <summary>
        /// Every lookup here uses Transform.Find, which returns null for a missing path, so a
        /// missing child makes the later dereferences throw. The clock must exist before
        /// UpdateState(0) runs, because that path calls ShowOutOp over all ShowOps children, the
        /// clock included.
        /// </summary>
        private void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff/cardsEff");
            // Goes two parents up, so this component depends on its place in the table layout.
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
            // A fresh TableClock is attached to the Clock child here, and Init is called before
            // any countdown can start.
            tableClock = naozhongTrans.gameObject.AddComponent<UI.TableClock>();
            tableClock.Init();
            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("jingshideng").gameObject;

            bawangCallEffect = transform.Find("BawangCall");

            // Startup order: apply the current card back, clear prompts and played cards through
            // state 0, then hide the badge and light explicitly.
            UpdateCardBack();
            UpdateState(0);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
        }

        private void OnEnable()
        {
            // Theme changes and event 4206 both end in UpdateCardBack; this registration is paired
            // with the unregister in OnDisable.
            EventCenter.Instance.Register(UIEventType.UI_CHANGE_TABLE_THEME, new EventCenter.EventNoneHandler(UpdateCardBack));
            EventCenter.Instance.Register(4206, new EventCenter.EventNoneHandler(UpdateMyDecoration));
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CHANGE_TABLE_THEME, new EventCenter.EventNoneHandler(UpdateCardBack));
            EventCenter.Instance.Unregister(4206, new EventCenter.EventNoneHandler(UpdateMyDecoration));
        }

        /// <summary>
        /// Does nothing while the UITableMatchJD window is active. Otherwise it reapplies the
        /// table's card back to the count badge image through TableManager.ChangeCardBg.
        /// </summary>
        public void UpdateCardBack()
        {
            if (MonoSingleton<UI.DDZUIMgr>.Instance.GetWindowActive<UI.UITableMatchJD>())
            {
                return;
            }

            var image = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (image != null)
            {
                MonoSingleton<TableManager>.Instance.ChangeCardBg(image, false);
            }
        }

        /// <summary>
        /// Handler for event 4206; it only repeats the card back refresh.
        /// </summary>
        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        /// <summary>
        /// Destroy is deferred to the end of the frame, so childCount stays the same during the
        /// loop and the index walk reaches every child. Deactivating first hides each card at once
        /// instead of at the frame's end.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);
            for (int i = 0; i < outcardsTran.childCount; ++i)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Rebuilds the seat view from a seat snapshot. Seat states 0 and 20 reset it. State 30
        /// resets and then redraws by table state: 15 is calling, 18 is doubling, 20 is playing.
        /// Any other seat state only updates curStat.
        /// </summary>
        public void UpdateByTableSeat(Table.TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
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
                        // When it is the left seat's turn to call, the clock is shown with 10
                        // seconds. Otherwise its recorded choice is shown, as grab words or score
                        // words depending on the manager's call mode.
                        if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.nowop == MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId)
                        {
                            OpreateAll(10);
                        }
                        else
                        {
                            if (MonoSingleton<FansMatchJDManager310>.Instance.callModeGrab)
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
                        // A double value of 0 means no choice has been made yet, so a 3-second
                        // clock is shown. Any other value goes to OutShowJiabei, which knows 1, 2
                        // and 4.
                        if (tseat.@double == 0)
                        {
                            // wait jiabei
                            OpreateAll(3);
                        }
                        else
                        {
                            // end jiabei
                            OutShowJiabei(tseat.@double);
                        }
                    }
                    else if (tableState == 20)
                    {
                        // During play the clock has priority over showing cards.
                        if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.nowop == MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId)
                        {
                            OpreateAll(10);
                        }
                        else if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.topseat == MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId)
                        {
                            // When the left seat holds the current top play, its cards are rebuilt
                            // from the table's topcard list in sorted order. Here every card gets
                            // the dizhu mark if the left seat is dizhu, unlike OutCardsHandler,
                            // which marks only the last card.
                            var cardsSorted = CardCommon.GetCardListSorted(MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.topcard);
                            foreach (var card in cardsSorted)
                            {
                                var obj = Instantiate(_cardPrefab_M, outcardsTran);
                                obj.transform.LocalNormalize();
                                var comp = obj.AddComponent<UI.JDCardEndComponent>();
                                comp.SetCardInfoByServerNum(card.ServerNum);
                                comp.SetDizhuShow(MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId);
                            }
                        }
                        else if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.topseat == MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId
                                 && MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.nowop == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)
                        {
                            ShowOutOp(buchuTrans);
                            MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.AddPassNum(1002);
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// States 0 and 20 both clear everything. 199 hides prompt, badge and light but keeps
        /// played cards visible. Any other value only updates curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case 0:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    break;
                case 20:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);

                    break;
                case 199:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Assumes every child of the played-card area has a JDCardEndComponent; both card builders
        /// in this class attach one.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<UI.JDCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Null or empty outcards is a pass. islast marks the end-of-hand reveal of leftover cards,
        /// which skips effects, stats and voice, grays the cards and animates them in rows. issvr
        /// equal to 1 or islast makes the cards sorted here; otherwise the given list is shown in
        /// its own order, as the same list instance.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType,
            bool islast = false, Transform lastSeat = null, FansMatchJDHeadPlayerInfo310 headPlayerInfo = null, List<int> handsCards = null, int issvr = 0)
        {
            var ttsDesc = "";
            // Live plays arriving while the seat is not in state 30 are ignored; final reveals
            // always pass.
            if (curStat != 30 && !islast)
            {
                return;
            }
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);
                if (!islast)
                {
                    ShowOutOp(buchuTrans);
                    MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.AddPassNum(1002);
                    // The voice helper is told whether the right and left seats are farmers, along
                    // with the current top cards, to pick the pass line.
                    var rightIsNotDd = MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId != MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId;
                    var leftIsNotDd = MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId != MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId;
                    ttsDesc = TableVoiceHelper.YaoBuQi(MonoSingleton<FansMatchJDManager310>.Instance.leftGender, rightIsNotDd, MonoSingleton<FansMatchJDManager310>.Instance.topcards,
                        leftIsNotDd);
                    if (ttsDesc != null)
                    {
                        SoundMgr.Instance.PlayVoice(ttsDesc);
                    }
                }
            }
            else
            {
                if (!islast)
                {
                    // Effects and stats go only with live plays. Plane types add to the plane
                    // count. Bombs count as special combo bombs only in combo_bomb mode for types
                    // the stats object recognises, and as plain bombs otherwise. Rockets count as
                    // bombs.
                    switch (outCardType)
                    {
                        case CardType2.CardTypeShunzi:
                            FansMatchJDTableFxCtrl310.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case CardType2.CardTypeLiandui:
                            FansMatchJDTableFxCtrl310.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3f);
                            SoundMgr.Instance.PlayVoice("liandui");
                            break;
                        case CardType2.CardTypeSanshun:
                        case CardType2.CardTypeSanshundai1:
                        case CardType2.CardTypeSanshundai2:
                            MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.AddPlanNum(1002);
                            SoundMgr.Instance.PlayVoice(Singleton<UI.ThemeMgr>.Instance.GetPathByName("voiceFeiji2"));
                            FansMatchJDTableFxCtrl310.Instance.PlayFx(
                                Singleton<UI.ThemeMgr>.Instance.GetPathByName("feiji"),
                                GameCommon.IsWideScreen()
                                    ? transform.parent.parent.Find("BottomParent/FxPai")
                                    : transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), 3f);
                            break;
                        case CardType2.CardTypeBomb:
                            if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.playMode == "combo_bomb" && MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.IsGogogoSpecialBombType(outBombType))
                            {
                                MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.AddGogogoBombNum(1002, outBombType);
                            }
                            else
                            {
                                MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.AddBombNum(1002);
                            }
                            FansMatchJDTableFxCtrl310.Instance.PlayFx_PlayCardBomb2D(1002,
                                GameCommon.IsWideScreen()
                                    ? transform.parent.parent.Find("BottomParent/FxPai")
                                    : transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), outBombType, lastSeat, headPlayerInfo);
                            break;
                        case CardType2.CardTypeRocket:
                            MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.AddBombNum(1002);
                            FansMatchJDTableFxCtrl310.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran,
                                GameCommon.IsWideScreen()
                                    ? transform.parent.parent.Find("BottomParent/FxPai")
                                    : transform.parent.parent.parent.transform.Find("BottomParent/FxPai"));
                            break;
                    }
                }

                List<int> showOutCards = new List<int>();
                if (issvr == 1 || islast)
                {
                    // Cards go through the shared sorter to server numbers, then
                    // OutCardsDoubleSort regroups them by play type.
                    var outsortcards = CardCommonGo.GetCardListSorted(outcards);
                    for (int c = 0; c < outsortcards.Count; c++)
                    {
                        showOutCards.Add(outsortcards[c].ServerNum);
                    }
                    showOutCards = OutCardsDoubleSort(showOutCards, outCardType);
                }
                else
                {
                    showOutCards = outcards;
                }

                var showIndex = 0;
                foreach (var card in showOutCards)
                {
                    var obj = Instantiate(_cardPrefab_M, outcardsTran);
                    obj.transform.LocalNormalize();
                    var comp = obj.AddComponent<UI.JDCardEndComponent>();
                    comp.SetCardInfoByServerNum(card);
                    comp.SetDizhuShow(false);
                    // Final reveal cards start grayed.
                    comp.SetGrayShow(islast);

                    if (islast)
                    {
                        // 最后打牌时，UI特效
                        OneCardShowLastAni(showIndex, obj.transform.Find("Panel"), showOutCards.Count);
                    }

                    showIndex++;
                }

                // The dizhu mark goes only on the newest child, which is the last card just
                // created.
                outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<UI.JDCardEndComponent>().SetDizhuShow(
                    MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId);
                if (!islast)
                {
                    // lastOut is true only when handsCards was given and is empty, so
                    // ShowOutCardAni treats this as the seat's final play; a null list counts as
                    // not final.
                    var lastOut = handsCards != null && handsCards.Count < 1;
                    MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(lastOut,
                        outCardType == CardType2.CardTypeBomb || outCardType == CardType2.CardTypeRocket,
                        new Vector3(-61.2f, -44, 0),
                        outcardsTran, myoutCardEffTran, outcards, "leftSeat");
                    // The first play of a round uses the lead voice line. Otherwise the beat line
                    // is used, chosen with the farmer flags and the current top cards.
                    if (MonoSingleton<FansMatchJDManager310>.Instance.isNewRound)
                    {
                        ttsDesc = TableVoiceHelper.ChuPai(MonoSingleton<FansMatchJDManager310>.Instance.leftGender, showOutCards, outCardType, outBombType);
                        if (ttsDesc != null)
                        {
                            SoundMgr.Instance.PlayVoice(ttsDesc);
                        }
                    }
                    else
                    {
                        var rightIsNotDd = MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId != MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId;
                        var leftIsNotDd = MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId != MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId;
                        ttsDesc = TableVoiceHelper.GuanPai(MonoSingleton<FansMatchJDManager310>.Instance.leftGender, rightIsNotDd, MonoSingleton<FansMatchJDManager310>.Instance.topcards, leftIsNotDd, showOutCards, outCardType, 0);
                        if (ttsDesc != null)
                        {
                            SoundMgr.Instance.PlayVoice(ttsDesc);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lays final-reveal cards in rows of 9, each column 43.8 left and each row 46.5 up from
        /// the panel's recorded position, then nudges X. Example index 10: column 1 and row 1 give
        /// offsets -43.8 and +46.5, _rightTime is 0.16 + 1*0.016 - 0.016 = 0.16, and the row delay
        /// is 1*0.33 = 0.33 s. Index 0 gets _rightTime 0.144.
        /// </summary>
        void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            var _panelPosX = _panel.localPosition.x;
            var _panelPosY = _panel.localPosition.y;
            int _lineNum = 9;
            float _lineOffsetX = -43.8f;
            float _lineOffsetY = 46.5f;
            float _closeTime = 0.016f;

            // Subtracting one _closeTime makes the first column's outward move 0.016 s shorter
            // than the base 0.16 s.
            float _rightTime = 0.16f + (index % _lineNum) * _closeTime - _closeTime;

            var tempOffsetX = index % _lineNum * _lineOffsetX;
            var tempOffsetY = index / _lineNum * _lineOffsetY;
            _panel.localPosition =
                new Vector3(_panelPosX + tempOffsetX, _panelPosY + tempOffsetY, _panel.localPosition.z);
            // Cards in the second and later rows stay hidden until their row delay passes. The
            // 0.01 s Y tween works as a timer whose completion reactivates the panel.
            if (index >= _lineNum) // 超过的牌，先关闭，过段时间再开
            {
                _panel.gameObject.SetActive(false);
                // DOKill stops any tween still running on this panel before new ones start.
                _panel.DOKill();
                // Moves X to the recorded original X plus 10 over _rightTime, then back to the
                // recorded original X in 0.016 s.
                _panel.DOLocalMoveX(_panelPosX + 10, _rightTime).SetEase(Ease.Linear).SetDelay(index / _lineNum * 0.33f)
                    .onComplete += () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay(index / _lineNum * 0.33f).onComplete += () =>
                {
                    _panel.gameObject.SetActive(true);
                };
            }
            else
            {
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX + 10, _rightTime).SetEase(Ease.Linear).onComplete += () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
            }
        }

        /// <summary>
        /// Clears played cards, shows only the clock, and starts a countdown of the given seconds
        /// from the current local time.
        /// </summary>
        public void OpreateAll(int selfOpTime)
        {
            ClearOutCards();
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Values outside the four call cases leave the current prompt as it was.
        /// </summary>
        public void OutShowCall(int callScore)
        {
            switch (callScore)
            {
                case FansMatchDDZCallType.NoCall:
                    ShowOutOp(bujiaoTrans);
                    break;
                case FansMatchDDZCallType.Call1:
                    ShowOutOp(fen1Trans);
                    break;
                case FansMatchDDZCallType.Call2:
                    ShowOutOp(fen2Trans);
                    break;
                case FansMatchDDZCallType.Call3:
                    ShowOutOp(fen3Trans);
                    break;
            }
        }

        /// <summary>
        /// Clears first, so an unmatched value leaves no prompt. If the manager's calledGrab flag
        /// is set, the choice is shown as grab or no grab; otherwise as call or no call.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            ShowOutOp(null);
            if (MonoSingleton<FansMatchJDManager310>.Instance.calledGrab)
            {
                switch (callScore)
                {
                    case FansMatchDDZCallType.NoCall:
                        ShowOutOp(buqiangTrans);
                        break;
                    case FansMatchDDZCallType.Call:
                        ShowOutOp(grabdizhuTrans);
                        break;
                }
            }
            else
            {
                switch (callScore)
                {
                    case FansMatchDDZCallType.NoCall:
                        ShowOutOp(bujiaoTrans);
                        break;
                    case FansMatchDDZCallType.Call:
                        ShowOutOp(jiaodizhuTrans);
                        break;
                }
            }
        }

        /// <summary>
        /// Doubling values 1, 2 and 4 map to no double, double and super double; other values leave
        /// the current prompt.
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
            ShowOutOp(null);
        }

        /// <summary>
        /// The effect is shown for 2 seconds and hidden again by a coroutine on this component.
        /// </summary>
        public void ShowBawangCallEffect()
        {
            StartCoroutine(IEShowBawangCallEffect());
        }

        IEnumerator IEShowBawangCallEffect()
        {
            bawangCallEffect.gameObject.SetActiveEx(true);
            yield return new WaitForSeconds(2);
            bawangCallEffect.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Picks the regrouping by the manager's isGoLaiziPlayMode flag.
        /// </summary>
        List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            if (!MonoSingleton<FansMatchJDManager310>.Instance.isGoLaiziPlayMode)
                return OutCardsDoubleSortNormal(outsortcards, outCardType);
            return OutCardsDoubleSortGoLaizi(outsortcards, outCardType);
        }
        /// <summary>
        /// Trios with kickers, planes and four-with-kickers are reordered by the helpers; other
        /// types keep the sorted order given.
        /// </summary>
        List<int> OutCardsDoubleSortNormal(List<int> outsortcards, int outCardType)
        {
            List<int> showOutCards = new List<int>();
            switch (outCardType)
            {
                case CardType2.CardTypeSandai1:
                case CardType2.CardTypeSandai2:
                case CardType2.CardTypeFeiji:
                    showOutCards = DDZJDCardHelper.SortSandai(outsortcards);
                    break;
                case CardType2.CardTypeFeiji2:
                    showOutCards = DDZJDCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case CardType2.CardTypeSidai1:
                case CardType2.CardTypeSidai2:
                    showOutCards = DDZJDCardHelper.SortSidai(outsortcards);
                    break;
                default:
                    showOutCards = outsortcards;
                    break;
            }
            return showOutCards;
        }
        /// <summary>
        /// Plays typed as CardTypeError are returned unchanged; other types are fixed up by
        /// CardUtilGo.
        /// </summary>
        List<int> OutCardsDoubleSortGoLaizi(List<int> outsortcards, int outCardType)
        {
            var showOutCards = outsortcards;
            if (outCardType != CardType2.CardTypeError)
                showOutCards = CardUtilGo.GetFixOutCardsList(outsortcards, outCardType);
            return showOutCards;
        }

        /// <summary>
        /// Matches by reference, so null or a transform that is not a direct child of ShowOps hides
        /// every prompt.
        /// </summary>
        void ShowOutOp(Transform curOp)
        {
            for (int i = 0; i < showOps.childCount; i++)
            {
                if (curOp == showOps.GetChild(i))
                    showOps.GetChild(i).gameObject.SetActive(true);
                else
                {
                    showOps.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Always shows the badge. Example: counts 3, 2, 2, 1 turn the light on at 2 and play the
        /// voice at the first 2 and at 1, but not at the repeated 2. A count of 0 or 3 or more
        /// turns the light off and stores the count, so a later drop into 1 or 2 plays the voice
        /// again.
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
                    var ttsDesc = TableVoiceHelper.BaoPai(MonoSingleton<FansMatchJDManager310>.Instance.leftGender, num);
                    if (ttsDesc != null)
                    {
                        SoundMgr.Instance.PlayVoice(ttsDesc);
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
