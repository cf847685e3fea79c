/*
 * Drives the right-hand opponent's seat view on the card table. Awake finds all child transforms
 * once. The view then shows at most one status marker under ShowOps (pass, call, grab, double or
 * countdown clock), lays out played cards as prefab instances under outCardList, and updates the
 * remaining-card counter and warning light. Callers either rebuild the seat from a TableSeat
 * snapshot through UpdateByTableSeat or feed live events through UpdateState, OutCardsHandler, the
 * OutShow methods and UpdateCardsNum. curStat, set by both UpdateByTableSeat and UpdateState,
 * decides whether OutCardsHandler acts at all. Seat ids, the landlord seat, the current operator
 * and the play mode are read from the JingdianManager singleton rather than kept here.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ;
using DDZ.Table;
using DDZ.UI;

namespace DDZ
{
    public class JDRightPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Public, but Awake overwrites it with the outCardList child, so any value assigned in the
        /// inspector is replaced.
        /// </summary>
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
        Transform bawangCallEffect;
        Text cardNumTxt;
        public DDZ.UI.TableClock tableClock;

        public int cardnum = 17;
        /// <summary>
        /// Starts at -1, but Awake's UpdateState call sets it to waiting; OutCardsHandler only
        /// shows cards when this equals gaming, unless it is revealing the last hand.
        /// </summary>
        int curStat = -1;

        private void Awake()
        {
            // All lookups use fixed child paths; if ShowOps or the clock is missing, the chained
            // Find and AddComponent calls below throw.
            outcardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff/cardsEff");
            // The effect anchor lives two levels up, under the table's BottomParent, not inside
            // this seat.
            fxUiPosTran = transform.parent.parent.Find(string.Format("BottomParent/FxUiPos_Right"));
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
            // The clock component is added at runtime and initialised here, so OpreateAll can be
            // called any time after Awake.
            tableClock = naozhongTrans.gameObject.AddComponent<DDZ.UI.TableClock>();
            tableClock.Init();
            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("jingshideng").gameObject;
            bawangCallEffect = transform.Find("BawangCall");
            // Applies the current card-back theme, then puts the seat in the waiting state with
            // the counter and warning light hidden.
            UpdateCardBack();
            UpdateState(TableCommon.TableState.waiting);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
        }

        private void OnEnable()
        {
            // These handlers are registered only while the object is enabled; OnDisable removes
            // the same pair, so a disabled seat gets no theme updates.
            EventCenter.Instance.Register(UIEventType.UI_CHANGE_TABLE_THEME, UpdateCardBack);
            EventCenter.Instance.Register(4206, UpdateMyDecoration);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CHANGE_TABLE_THEME, UpdateCardBack);
            EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
        }


        public void UpdateCardBack()
        {
            // The card back is left alone while the UITableMatchJD window is active.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableMatchJD>())
            {
                return;
            }
            // The counter's Image is looked up again on every call; if it is missing, the theme
            // change is skipped.
            Image img = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (img != null)
                MonoSingleton<TableManager>.Instance.ChangeCardBg(img);
        }
        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }


        public void ClearOutCards()
        {
            // Hides every status marker as well as the cards.
            ShowOutOp(null);
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                // Destroy only takes effect at the end of the frame, so childCount and GetChild(i)
                // stay valid through the loop; deactivating first hides each card at once.
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }


        /// <summary>
        /// Rebuilds the whole seat from a snapshot: everything is cleared first, then the marker,
        /// clock or cards that match the seat state and game phase are shown.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                case TableCommon.TableState.waiting:
                case TableCommon.TableState.watching:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case TableCommon.TableState.gaming:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    // Call phase: if the right seat is the current operator, it gets a 10-second
                    // clock; otherwise its choice is shown, read from call2 in grab mode or from
                    // call in score mode.
                    if (tableState == TableCommon.GameState.call)
                    {
                        if (MonoSingleton<JingdianManager>.Instance.tableInfo.stat.nowop == MonoSingleton<JingdianManager>.Instance.rightSeatId)
                        {
                            OpreateAll(10);
                            break;
                        }
                        else
                        {
                            if (MonoSingleton<JingdianManager>.Instance.callModeGrab)
                            {
                                OutShowGrab(tseat.call2);
                            }
                            else
                            {
                                OutShowCall(tseat.call);
                            }
                        }
                    }
                    else if (tableState == TableCommon.GameState.@double)
                    {
                        // A double value of 0 means the seat has not chosen yet, so a 3-second
                        // clock is shown; any other value is shown as the chosen multiplier.
                        if (tseat.@double == 0)
                        {
                            OpreateAll(3);
                        }
                        else
                        {
                            OutShowJiabei(tseat.@double);
                        }
                    }
                    else if (tableState == TableCommon.GameState.play)
                    {
                        // Play phase, three cases: the right seat is to act (clock); the right
                        // seat holds the top cards (they are rebuilt); or the top cards are this
                        // player's and the left seat now acts, so the right seat is shown as
                        // having passed.
                        if (MonoSingleton<JingdianManager>.Instance.tableInfo.stat.nowop == MonoSingleton<JingdianManager>.Instance.rightSeatId)
                        {
                            OpreateAll(10);
                        }
                        else if (MonoSingleton<JingdianManager>.Instance.tableInfo.stat.topseat == MonoSingleton<JingdianManager>.Instance.rightSeatId)
                        {
                            var uiSortInfos = CardCommon.GetCardListSorted(MonoSingleton<JingdianManager>.Instance.tableInfo.stat.topcard);
                            foreach (var item in uiSortInfos)
                            {
                                var go = Instantiate(_cardPrefab_M, outcardsTran);
                                go.transform.LocalNormalize();
                                var card = go.AddComponent<DDZ.UI.JDCardEndComponent>();
                                card.SetCardInfoByServerNum(item.ServerNum);
                                // Every rebuilt card gets the landlord mark when the right seat is
                                // the landlord; OutCardsHandler marks only the last card instead.
                                bool isDizhu = MonoSingleton<JingdianManager>.Instance.dizhuSeatId == MonoSingleton<JingdianManager>.Instance.rightSeatId;
                                card.SetDizhuShow(isDizhu);
                            }
                        }
                        else if (MonoSingleton<JingdianManager>.Instance.tableInfo.stat.topseat == MonoSingleton<JingdianManager>.Instance.mySeatId && MonoSingleton<JingdianManager>.Instance.tableInfo.stat.nowop == MonoSingleton<JingdianManager>.Instance.leftSeatId)
                        {
                            ShowOutOp(buchuTrans);
                            // The pass is recorded under Position.down, the same position every
                            // counter in this class uses.
                            MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.AddPassNum(TableCommon.Position.down);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Only waiting, watching and gameComplete change the view; any other value only updates
        /// curStat. gameComplete keeps the played cards on the table.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case TableCommon.TableState.waiting:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    break;
                case TableCommon.TableState.watching:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case TableCommon.TableState.gameComplete:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
            }
        }

        public void GrayOutAllCard()
        {
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                // Every child of outCardList must carry JDCardEndComponent, as the card-building
                // code in this class adds it.
                outcardsTran.GetChild(i).GetComponent<DDZ.UI.JDCardEndComponent>().SetGrayShow(true);
            }

        }

        /// <summary>
        /// A null or empty outcards means a pass. islast marks the end-of-game reveal of remaining
        /// cards: those are greyed and animated, with no effects, counters or voices. issvr of 1
        /// asks for the list to be sorted and regrouped before layout.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType,
            bool islast = false, Transform lastSeat = null, JDHeadPlayerInfo headPlayerInfo = null, List<int> handsCards = null, int issvr = 0)
        {
            string pai = "";
            if (islast || curStat == TableCommon.TableState.gaming)
            {
                // Pass: markers are cleared; for a live pass the buchu marker is shown, a pass is
                // counted and a voice is played.
                if (outcards == null || outcards.Count == 0)
                {
                    ShowOutOp(null);
                    if (!islast)
                    {
                        ShowOutOp(buchuTrans);
                        bool notDizhu = MonoSingleton<JingdianManager>.Instance.mySeatId != MonoSingleton<JingdianManager>.Instance.dizhuSeatId;
                        bool rightNotDizhu = MonoSingleton<JingdianManager>.Instance.rightSeatId != MonoSingleton<JingdianManager>.Instance.dizhuSeatId;
                        MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.AddPassNum(TableCommon.Position.down);
                        pai = TableVoiceHelper.YaoBuQi(MonoSingleton<JingdianManager>.Instance.rightGender, notDizhu, MonoSingleton<JingdianManager>.Instance.topcards, rightNotDizhu);
                        // A null voice name means nothing is played; the same check guards every
                        // voice call below.
                        if (pai != null)
                            SoundMgr.Instance.PlayVoice(pai);
                    }
                }
                else
                {
                    if (!islast)
                    {
                        // Type effects and statistics apply only to live plays, never to the
                        // reveal.
                        switch (outCardType)
                        {
                            case TableCommon.CardsType.Straight:
                                JDTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3);
                                SoundMgr.Instance.PlayVoice("shunzi");
                                break;
                            case TableCommon.CardsType.DoubleStraight:
                                JDTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3);
                                SoundMgr.Instance.PlayVoice("liandui");
                                break;
                            // All plane variants count as a plane and use the themed voice and
                            // effect.
                            case TableCommon.CardsType.THREEWITHONEPLANE:
                            case TableCommon.CardsType.THREEWITHTWOPLANE:
                            case TableCommon.CardsType.FourWithTwoPlane:
                                MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.AddPlanNum(TableCommon.Position.down);
                                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceFeiji2"));
                                // The effect parent is two levels up on wide screens and three
                                // levels up otherwise.
                                JDTableFxCtrl.Instance.PlayFx(ThemeMgr.Instance.GetPathByName("feiji"), GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"), 3);
                                break;
                            case TableCommon.CardsType.Bomb:
                                // In COMBO_BOMB mode, bomb types that gameFinishGaInfo marks as
                                // special get their own counter; all other bombs, and rockets,
                                // count as ordinary bombs.
                                if (MonoSingleton<JingdianManager>.Instance.tableInfo.playMode == TableCommon.PlayMode.COMBO_BOMB
                                    && MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.IsGogogoSpecialBombType(outBombType))
                                {
                                    MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.AddGogogoBombNum(TableCommon.Position.down, outBombType);
                                }
                                else
                                {
                                    MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.AddBombNum(TableCommon.Position.down);
                                }
                                JDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(TableCommon.Position.down, GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"), outBombType, lastSeat, headPlayerInfo);
                                break;
                            case TableCommon.CardsType.rocket:
                                MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.AddBombNum(TableCommon.Position.down);
                                JDTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"));
                                break;
                        }
                    }

                    List<int> sortoutcards = new List<int>();
                    // Server-sent plays and reveals are sorted by rank and then regrouped by type;
                    // other lists are laid out in the order given.
                    if (issvr == 1 || islast == true)
                    {
                        List<CardInfoGo> sortcards = CardCommonGo.GetCardListSorted(outcards);
                        for (int i = 0; i < sortcards.Count; i++)
                        {
                            sortoutcards.Add(sortcards[i].ServerNum);
                        }
                        sortoutcards = OutCardsDoubleSort(sortoutcards, outCardType);
                    }
                    else
                    {
                        sortoutcards = outcards;
                    }

                    // Position of the card in layout order; the reveal animation uses it to find
                    // the card's row and column.
                    int cnt = 0;
                    foreach (var item in sortoutcards)
                    {
                        var go = Instantiate(_cardPrefab_M, outcardsTran);
                        go.transform.LocalNormalize();
                        var card = go.AddComponent<DDZ.UI.JDCardEndComponent>();
                        card.SetCardInfoByServerNum(item);
                        card.SetDizhuShow(false);
                        card.SetGrayShow(islast);

                        // 亮残局
                        if (islast)
                        {
                            OneCardShowLastAni(cnt, go.transform.Find("Panel"), sortoutcards.Count);
                        }
                        cnt++;
                    }
                    // Only the last card laid out carries the landlord mark, and only when the
                    // right seat is the landlord.
                    outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<DDZ.UI.JDCardEndComponent>().SetDizhuShow(MonoSingleton<JingdianManager>.Instance.dizhuSeatId == MonoSingleton<JingdianManager>.Instance.rightSeatId);

                    // 亮残局
                    if (!islast)
                    {
                        // True only when a hand list is passed and it is empty.
                        bool hasRocket = (handsCards != null && handsCards.Count < 1);
                        bool isBombType = outCardType == TableCommon.CardsType.Bomb || outCardType == TableCommon.CardsType.rocket;
                        MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(hasRocket, isBombType, new Vector3(56.9f, -44, 0), outcardsTran, myoutCardEffTran, outcards, TableCommon.NamePositon.rightSeat, false);

                        // The first play of a round uses the leading voice (ChuPai). Otherwise the
                        // following voice (GuanPai) is picked, taking the top cards and which side
                        // each player is on into account.
                        if (MonoSingleton<JingdianManager>.Instance.isNewRound)
                        {
                            pai = TableVoiceHelper.ChuPai(MonoSingleton<JingdianManager>.Instance.rightGender, sortoutcards, outCardType, outBombType);
                            if (pai != null)
                                SoundMgr.Instance.PlayVoice(pai);
                        }
                        else
                        {
                            bool notDizhu = MonoSingleton<JingdianManager>.Instance.mySeatId != MonoSingleton<JingdianManager>.Instance.dizhuSeatId;
                            bool rightNotDizhu = MonoSingleton<JingdianManager>.Instance.rightSeatId != MonoSingleton<JingdianManager>.Instance.dizhuSeatId;
                            pai = TableVoiceHelper.GuanPai(MonoSingleton<JingdianManager>.Instance.rightGender, notDizhu, MonoSingleton<JingdianManager>.Instance.topcards,
                                rightNotDizhu, sortoutcards, outCardType);
                            if (pai != null)
                                SoundMgr.Instance.PlayVoice(pai);
                        }

                    }
                }
            }
        }

        // 亮残局
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            // Cards are laid out in rows of 9. Each card starts shifted right by (8 - column) ×
            // 43.8 and up by row × 46.5, slides to 10 units left of its layout x, then snaps back.
            // Example: index 10 is column 1, row 1, so it is shifted 306.6 right and 46.5 up, and
            // its slide takes 0.16 + 7 × 0.016 - 0.016 = 0.256 s.
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;
            int _lineCardsCount = 9;
            float _untilPosX = (_lineCardsCount - 1 - (index % _lineCardsCount)) * 43.8F;
            float _untilPosY = (index / _lineCardsCount) * 46.5F;
            float _closeTime = 0.016f;
            float _aniTime = 0.16f + (_lineCardsCount - 1 - (index % _lineCardsCount)) * _closeTime - _closeTime;
            // The starting position is captured before the offset is added, so the tweens always
            // return the card to its layout position.
            _panel.localPosition = new Vector3(_panelPosX + _untilPosX, _panelPosY + _untilPosY, _panel.localPosition.z);

            // Cards after the first row stay hidden until their row's delay (row × 0.33 s) ends. A
            // 0.01 s Y tween then drops them into place and shows them, so rows appear one after
            // another.
            if (index >= _lineCardsCount)
            {
                _panel.gameObject.SetActive(false);
                // DOKill stops tweens left on the panel, so a replayed reveal does not stack
                // animations.
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, _aniTime).SetEase(Ease.Linear)
                    .SetDelay((index / _lineCardsCount) * 0.33f)
                    .onComplete = delegate ()
                    {
                        _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                    };
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear)
                    .SetDelay((index / _lineCardsCount) * 0.33f)
                    .onComplete = delegate ()
                    {
                        _panel.gameObject.SetActive(true);
                    };
            }
            else
            {
                // First-row cards have no Y offset, so only the x slide runs, with no delay. Index
                // 0 travels farthest (350.4) in 0.272 s; index 8 travels 0 in 0.144 s.
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, _aniTime).SetEase(Ease.Linear).onComplete = delegate ()
                    {
                        _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                    };
            }
        }

        /// <summary>
        /// Leaves only the clock visible and counts down selfOpTime seconds from now.
        /// </summary>
        public void OpreateAll(int selfOpTime)
        {
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        public void OutShowCall(int callScore)
        {
            // Values outside 0 to 3 fall through without clearing, so the previous marker stays
            // visible.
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

        public void OutShowGrab(int callScore)
        {
            // Clears first, so an unknown value leaves no marker. calledGrab switches the wording
            // from call/no-call to grab/no-grab.
            ShowOutOp(null);
            if (MonoSingleton<JingdianManager>.Instance.calledGrab)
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
            // Multiplier 1 is no double, 2 is double and 4 is super double; any other value leaves
            // the previous marker.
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

        public void ShowBawangCallEffect(RoleEffects roleEffects = null)
        {
            // A role effect with a non-empty roleId replaces the default bawang animation
            // entirely.
            if (roleEffects != null && !string.IsNullOrEmpty(roleEffects.roleId))
            {
                // 显示语音、表情等信息
                MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(roleEffects.roleId,
                    "tipsAct", TableCommon.RoleEffectMode.FourthDeskMode, TableCommon.Position.right, TableCommon.HeroType.ROLE);
                return;
            }
            StartCoroutine(IEShowBawangCallEffect());
        }

        IEnumerator IEShowBawangCallEffect()
        {
            // The coroutine runs on this component and hides the effect after 2 seconds.
            GameObjectEx.SetActiveEx(bawangCallEffect.gameObject, true);
            yield return new WaitForSeconds(2.0f);
            GameObjectEx.SetActiveEx(bawangCallEffect.gameObject, false);
        }


        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            // Picks the regrouping rule by play mode; both paths return the input list itself when
            // no rule applies.
            if (!MonoSingleton<JingdianManager>.Instance.isGoLaiziPlayMode)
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
            List<int> sortcards = new List<int>();

            // Three-with, plane-with-singles, plane-with-pairs and four-with hands get their
            // kicker cards regrouped; every other type keeps the rank-sorted order.
            switch (outCardType)
            {
                case TableCommon.CardsType.ThreeWithOne:
                case TableCommon.CardsType.ThreeWithTwo:
                case TableCommon.CardsType.THREEWITHONEPLANE:
                    sortcards = DDZJDCardHelper.SortSandai(outsortcards);
                    break;
                case TableCommon.CardsType.THREEWITHTWOPLANE:
                    sortcards = DDZJDCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case TableCommon.CardsType.FourWithTwo:
                case TableCommon.CardsType.FourWithTwoPair:
                    sortcards = DDZJDCardHelper.SortSidai(outsortcards);
                    break;
                default:
                    sortcards = outsortcards;
                    break;
            }

            return sortcards;
        }
        private List<int> OutCardsDoubleSortGoLaizi(List<int> outsortcards, int outCardType)
        {
            List<int> sortcards = outsortcards;
            // An Unkowm type is left as sorted, because GetFixOutCardsList needs a known type.
            if (outCardType != TableCommon.CardsType.Unkowm)
            {
                sortcards = CardUtilGo.GetFixOutCardsList(outsortcards, outCardType);
            }
            return sortcards;
        }

        /// <summary>
        /// Activates only the child that is the same transform as curOp; null, or a transform
        /// outside ShowOps, hides them all.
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
                    showOps.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Last count seen, starting at 0; it keeps the low-card voice from repeating for the same
        /// count.
        /// </summary>
        int localCardNumSave;
        public void UpdateCardsNum(int num)
        {
            paishuObj.gameObject.SetActive(true);

            cardNumTxt.text = num.ToString();
            // Only 1 or 2 cards left light the warning and play the report voice, and the voice
            // plays only when the count changes. Example: 3→2 plays, 2→2 is silent, 2→1 plays.
            if (num > 0 && num < 3)
            {
                jingshidengObj.SetActive(true);
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    //播放报牌
                    string pai = TableVoiceHelper.BaoPai(MonoSingleton<JingdianManager>.Instance.rightGender, num);
                    if (pai != null)
                        SoundMgr.Instance.PlayVoice(pai);
                }
            }
            else
            {
                // Any other count, including 0, turns the light off and is stored, so a later drop
                // to 2 speaks again.
                localCardNumSave = num;
                jingshidengObj.SetActive(false);
            }
        }
    }
}
