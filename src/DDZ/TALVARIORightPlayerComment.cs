/*
 * Drives the right-hand opponent's area of a card table: the cards they play, pass and clock
 * indicators, remaining-card count with a warning light, and score and multiplier effects. The
 * manager singleton supplies the seat ids and trick state, and the table FX controller supplies
 * the effects. Awake must run first: it resolves every child transform and sets the idle state.
 * After that, UpdateState and UpdateByTableSeat set curStat, and OutCardsHandler, ShowBuchu and
 * the clock react to it. Every visible play goes through outcardsTran, so the score, spine and fly
 * positions all follow the last card placed there.
 */
using System.Collections;
using System.Collections.Generic;
using QFramework;
using DDZ;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using UniFramework.Machine;

namespace DDZ
{
    public class TALVARIORightPlayerComment : MonoBehaviour
    {
        public int cardnum = 17;
        Transform outcardsTran;//出牌位置
        Transform myoutCardEffTran;
        Transform fxUiPosTran;
        SkeletonGraphic ske;
        GameObject cardScoreRoot;
        Transform showOps;//出牌状态展示列表
        Transform buchuTrans;//不出
        public GameObject renshuTextGo;
        /// <summary>
        /// Stays -1 until Awake calls UpdateState. OutCardsHandler only builds a play while this
        /// equals ST_PLAYING, unless the islast flag is set. ShowBuchu checks it again after its
        /// delay.
        /// </summary>
        int curStat = -1;
        Transform naozhongTrans;//闹钟
        GameObject paishuObj;//最后几张牌叫牌界面
        GameObject jingshidengObj;//警示灯
        public Transform displayTrans;
        public Transform cardCountTrans;
        Text cardNumTxt;//叫牌数
        /// <summary>
        /// Nothing in this class reads this scale.
        /// </summary>
        private Vector3 _scale = new Vector3(0.9f, 0.9f, 0.9f);
        public UI.TableClock tableClock;//出牌闹钟
        UI.TALVARIOFlyScore flyScore;
        UI.TALVARIOFlyScore finalWinLoseFly;//春天、反春飞分
        /// <summary>
        /// Local offset that OutCardScoreFly tweens each copied scoring card's panel to, lifting it
        /// 30 units before it shrinks.
        /// </summary>
        Vector3 SELECTED_POS = new Vector3(0, 30, 0);
        /// <summary>
        /// Last remaining-card count seen by UpdateCardsNum or UpdateJingshideng. It is used so the
        /// low-card voice plays once per new count, not on every refresh.
        /// </summary>
        private int localCardNumSave;
        Transform cartonPos;
        Transform konglongPos;

        private Animator chu7_anim;

        /// <summary>
        /// The lookups are path-based, so renaming or moving any child in the prefab breaks this
        /// method. fxUiPosTran is found two levels up and depends on the table hierarchy.
        /// </summary>
        void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff");
            cartonPos = transform.Find("cartonPos");
            konglongPos = transform.Find("konglongPos");
            fxUiPosTran = transform.parent.parent.Find("BottomParent/FxUiPos_Right");
            ske = transform.Find("ske").GetComponent<SkeletonGraphic>();
            chu7_anim = transform.Find("DDZ_qiwangtie_chu7").GetComponent<Animator>();
            showOps = transform.Find("ShowOps");
            buchuTrans = showOps.Find("buchu");
            cardScoreRoot = transform.Find("cardScoreRoot").gameObject;
            renshuTextGo = transform.Find("renshuText").gameObject;
            renshuTextGo.SetActive(false);
            naozhongTrans = showOps.Find("Clock");
            // The clock component is added at runtime and initialised here, before OpreateAll can
            // call PlayCountdown on it.
            tableClock = naozhongTrans.gameObject.AddComponent<UI.TableClock>();
            tableClock.Init();
            // hushu
            var flyScoreTrans = transform.Find("FlyScore");
            var flygo = flyScoreTrans.gameObject;
            // The score fly (Init(false)) and the final win/lose fly (Init(true)) are separate
            // components on separate children, so both can animate at once.
            flyScore = flygo.TryAddComponent<UI.TALVARIOFlyScore>();
            flyScore.Init(false);
            // spring
            var finalWinLoseTrans = transform.Find("FlyFinalChip");
            var flyfinalgo = finalWinLoseTrans.gameObject;
            finalWinLoseFly = flyfinalgo.TryAddComponent<UI.TALVARIOFlyScore>();
            finalWinLoseFly.Init(true);
            //其他显示内容 剩余牌数等
            displayTrans = transform.Find("DisplayTrans");
            cardCountTrans = displayTrans.Find("CardCount");
            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("DisplayTrans/DDZ_gandengyan_paizhuo_yupai_effect").gameObject;
            // Must come after all the Find calls above. UpdateState(ST_IDLE) touches showOps,
            // paishuObj, jingshidengObj, outcardsTran and renshuTextGo, and would throw if any
            // were still null.
            UpdateState(TALVARIOManager.ST_IDLE);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
            UpdateCardBack();

            // Registration happens only once the card back has been drawn, so a decoration event
            // cannot arrive before the count image exists.
            OnAddListener();
        }

        private void OnDestroy()
        {
            // Pairs with the Register in Awake, so the event center stops calling
            // UpdateMyDecoration on a destroyed component.
            OnRemoveListener();
        }

        void OnAddListener ()
        {
            EventCenter.Instance.Register(TableEvent.OnUpdateMyDecoration, UpdateMyDecoration);
        }

        void OnRemoveListener ()
        {
            EventCenter.Instance.Unregister(TableEvent.OnUpdateMyDecoration, UpdateMyDecoration);
        }

        void UpdateMyDecoration ()
        {
            UpdateCardBack();
        }

        public void UpdateCardBack ()
        {
            // The Image is looked up again on every call, not cached. The call runs from Awake and
            // again on each decoration event, so a changed card back is applied to the
            // remaining-count badge.
            var bg = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (bg != null)
            {
                MonoSingleton<TableManager>.Instance.ChangeCardBg(bg, false);
            }
        }

        /// <summary>
        /// Hides the pass/clock indicators and removes every card from the play area.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);
            // Destroy only takes effect at the end of the frame, so childCount does not shrink
            // while the loop runs. Each child is also hidden at once, so old cards vanish this
            // frame even though they stay in the hierarchy until then.
            for (var i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        public void HideBuchu()
        {
            buchuTrans.gameObject.SetActiveEx(false);
            return;
        }
        // 飞金币
        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            // Converts the integer mode to the bool flag IEFlyScore expects: 1 means true, and any
            // other value means false.
            StartCoroutine(flyScore.IEFlyScore(num, mode == 1, burstCount));
        }
        //出牌位置获取
        public Vector3 GetLastOutCardPosition()
        {
            // Falls back to the container's own position when no cards are shown, so callers
            // always get a usable anchor.
            var len = outcardsTran.childCount;
            if (len > 0)
            {
                return outcardsTran.GetChild(len - 1).position;
            }
            else
            {
                return outcardsTran.position;
            }
        }

        public Transform GetSpineParent()
        {
            // Anchors at the last played card, then shifts 80 right and 10 down in anchored space.
            // cartonPos is shared with GetOutCardPos, so each call overwrites where the other left
            // it.
            cartonPos.position = GetLastOutCardPosition();
            cartonPos.GetComponent<RectTransform>().anchoredPosition += new Vector2(80, -10);
            return cartonPos;
        }
        public Transform GetKonglongSpineParent()
        {
            konglongPos.position = GetLastOutCardPosition();
            konglongPos.GetComponent<RectTransform>().anchoredPosition += new Vector2(80, -10);
            return konglongPos;
        }
        public Vector3 GetOutCardPos()
        {
            // Sets the anchored position outright to 100 above the play container's anchored
            // position, ignoring where GetSpineParent last put cartonPos. The world position is
            // returned.
            cartonPos.GetComponent<RectTransform>().anchoredPosition = outcardsTran.GetComponent<RectTransform>().anchoredPosition + new Vector2(0, 100);
            return cartonPos.position;
        }
        public void ShowCardScore(int cardScore, int tie, int bomb, long tableMultiple)
        {
            // Runs as a coroutine so each badge can be staggered by 0.1 s; the caller does not
            // wait for it.
            StartCoroutine(ShowCardScoreIE(cardScore, tie, bomb, tableMultiple));
        }

        IEnumerator ShowCardScoreIE(int cardScore, int tie = 0, int bomb = 0, long tableMultiple = 0)
        {
            // The whole badge group appears at the last played card and is hidden 2 s after the
            // final badge starts.
            cardScoreRoot.transform.position = GetLastOutCardPosition();
            cardScoreRoot.SetActiveEx(true);
            var scoreTextRoot = cardScoreRoot.transform.Find("scoreRoot");
            //分数
            if (cardScore != 0)
            {
                // Each badge is a clone of the hidden scoreRoot template, parented under a
                // numbered slot. The score always takes slot obj1 when it is non-zero.
                var scoreObj = Instantiate(scoreTextRoot, cardScoreRoot.transform.Find("obj1"));
                if (scoreObj.GetComponent<UIRuntimeComponents>().TryGetComponentByName<Text>("score", out var scoreText))
                {
                    scoreText.text = string.Format("+{0}", cardScore.ToString());
                    scoreObj.gameObject.SetActiveEx(true);
                    // Timeline per badge: a 0.2 s move into the slot, a shrink to zero at 1 s
                    // lasting 0.3 s, and 0.1 s after the shrink starts the light-point fly to the
                    // table.
                    scoreObj.DOMove(cardScoreRoot.transform.Find("obj1").position, 0.2f);
                    var s1 = DOTween.Sequence();
                    s1.AppendInterval(1f);
                    s1.AppendCallback(() =>
                    {
                        scoreObj.DOScale(0, 0.3f);
                    });
                    s1.AppendInterval(0.1f);
                    s1.AppendCallback(() =>
                    {
                        // Uses the live table UI when present, otherwise the guide table UI. One
                        // of the two is expected to be set, as neither branch checks the second.
                        if (TALVARIOTableFxCtrl.Instance._uiTableTALVARIO != null)
                            TALVARIOTableFxCtrl.Instance._uiTableTALVARIO.DoFlyGuangDian(scoreObj, 0, true, false, null, tableMultiple, 0, false);
                        else
                            TALVARIOTableFxCtrl.Instance._guideUITableTALVARIO.DoFlyGuangDian(scoreObj, 0, true, false, null, tableMultiple, 0, false);
                    });
                    // Forces the layout to update now so the next badge's slot position is correct
                    // within this frame.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(cardScoreRoot.GetComponent<RectTransform>());
                    yield return new WaitForSeconds(0.1f);
                }
            }
            // A tie multiplier only shows when it is above 1. It moves down to obj1 when there was
            // no score badge, so slots stay packed. For example, cardScore 0 and tie 2 gives "x2"
            // in obj1.
            if (tie > 1)
            {
                var tieObjpos = cardScoreRoot.transform.Find("obj2");
                if (cardScore == 0)
                {
                    tieObjpos = cardScoreRoot.transform.Find("obj1");
                }
                var tieObj = Instantiate(scoreTextRoot, tieObjpos);
                if (tieObj.GetComponent<UIRuntimeComponents>().TryGetComponentByName<Text>("score", out var scoreText))
                {
                    scoreText.text = string.Format("x{0}", tie.ToString());
                    tieObj.gameObject.SetActiveEx(true);
                    tieObj.DOMove(tieObjpos.position, 0.2f);
                    var s2 = DOTween.Sequence();
                    s2.AppendInterval(1f);
                    s2.AppendCallback(() =>
                    {
                        tieObj.DOScale(0, 0.3f);
                    });
                    s2.AppendInterval(0.1f);
                    s2.AppendCallback(() =>
                    {
                        if (TALVARIOTableFxCtrl.Instance._uiTableTALVARIO != null)
                            TALVARIOTableFxCtrl.Instance._uiTableTALVARIO.DoFlyGuangDian(tieObj, 0, true, false, null, tableMultiple, 0, false);
                        else
                            TALVARIOTableFxCtrl.Instance._guideUITableTALVARIO.DoFlyGuangDian(tieObj, 0, true, false, null, tableMultiple, 0, false);
                    });
                    LayoutRebuilder.ForceRebuildLayoutImmediate(cardScoreRoot.GetComponent<RectTransform>());
                    yield return new WaitForSeconds(0.1f);
                }
            }
            // Bomb badge slot: obj3 after both other badges, obj2 when only one of them showed,
            // obj1 when neither did. For example, cardScore 5 with tie 1 gives obj2; cardScore 0
            // with tie 1 gives obj1; cardScore 0 with tie 3 gives obj2.
            if (bomb > 1)
            {
                var bombObjpos = cardScoreRoot.transform.Find("obj3");
                if (tie <= 1 || cardScore == 0)
                {
                    bombObjpos = cardScoreRoot.transform.Find("obj2");
                }
                if (tie <= 1 && cardScore == 0)
                {
                    bombObjpos = cardScoreRoot.transform.Find("obj1");
                }
                var bombObj = Instantiate(scoreTextRoot, bombObjpos);
                if (bombObj.GetComponent<UIRuntimeComponents>().TryGetComponentByName<Text>("score", out var scoreText))
                {
                    scoreText.text = string.Format("x{0}", bomb.ToString());
                    bombObj.gameObject.SetActiveEx(true);
                    bombObj.DOMove(bombObjpos.position, 0.2f);
                    var s3 = DOTween.Sequence();
                    s3.AppendInterval(1f);
                    s3.AppendCallback(() =>
                    {
                        bombObj.DOScale(0, 0.3f);
                    });
                    s3.AppendInterval(0.1f);
                    s3.AppendCallback(() =>
                    {
                        if (TALVARIOTableFxCtrl.Instance._uiTableTALVARIO != null)
                            TALVARIOTableFxCtrl.Instance._uiTableTALVARIO.DoFlyGuangDian(bombObj, 0, true, false, null, tableMultiple, 0, false);
                        else
                            TALVARIOTableFxCtrl.Instance._guideUITableTALVARIO.DoFlyGuangDian(bombObj, 0, true, false, null, tableMultiple, 0, false);
                    });
                    LayoutRebuilder.ForceRebuildLayoutImmediate(cardScoreRoot.GetComponent<RectTransform>());
                    yield return new WaitForSeconds(0.1f);
                }
            }
            // The 2 s wait covers the roughly 1.1 s badge sequences before the root is hidden.
            yield return new WaitForSeconds(2f);
            cardScoreRoot.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// For each shown card whose server number modulo 13 is 4, 9 or 12, a copy lifts, shrinks
        /// and flies to the table. A remainder of 4 awards 5 and the other two award 10. For
        /// example, server number 17 gives 17 % 13 = 4, so it flies with 5.
        /// </summary>
        public void OutCardScoreFly(int score)
        {
            if (score == 0)
            {
                return;
            }
            var outcardList = outcardsTran;
            for (var i = 0; i < outcardList.childCount; i++)
            {
                var cardEndComp = outcardList.GetChild(i).GetComponent<UI.TALVARIOCardEndComponent>();
                var serverNum = cardEndComp.ServerNum;
                // This local shadows the cardnum field. Because it is declared inside the loop,
                // each lambda below captures its own card's remainder.
                var cardnum = serverNum % 13;
                if (cardnum == 4 || cardnum == 9 || cardnum == 12)
                {
                    // The copy is parented to this component rather than the play list, so the
                    // original card stays in place and ClearOutCards does not destroy the copy.
                    var copy = Instantiate(cardEndComp.transform, transform);
                    {
                        copy.position = cardEndComp.transform.position;
                        var temp = copy.GetComponent<UI.TALVARIOCardEndComponent>();
                        temp.SetGrayShow(false);
                        temp._panel.DOLocalMove(SELECTED_POS, 0.5f);
                        var s = DOTween.Sequence();
                        s.AppendInterval(0.5f);
                        s.AppendCallback(() =>
                        {
                            temp._panel.DOScale(0, 0.3f);
                        });
                        s.AppendInterval(0.1f);
                        s.AppendCallback(() =>
                        {
                            var score1 = 0;
                            if (cardnum == 4)
                            {
                                score1 = 5;
                            }
                            else
                            {
                                score1 = 10;
                            }
                            if (TALVARIOTableFxCtrl.Instance._uiTableTALVARIO != null)
                                TALVARIOTableFxCtrl.Instance._uiTableTALVARIO.DoFlyGuangDian(temp._panel, 0, true, false, null, 0, score1);
                            else
                                TALVARIOTableFxCtrl.Instance._guideUITableTALVARIO.DoFlyGuangDian(temp._panel, 0, true, false, null, 0, score1);
                        });
                    }
                }
            }
        }
        public void ShowTieAnim(int tieNum)
        {
            // Animation 1, 2 or 3 picks the tie animation. Any other value still shows and later
            // hides the skeleton, without setting a new animation.
            ske.GetComponent<RectTransform>().position = GetLastOutCardPosition();
            ske.gameObject.SetActiveEx(true);
            if (tieNum == 1)
            {
                ske.AnimationState.SetAnimation(0, "tie_gaoyao", false);
            }
            else if (tieNum == 2)
            {
                ske.AnimationState.SetAnimation(0, "tie_shixi", false);
            }
            else if (tieNum == 3)
            {
                ske.AnimationState.SetAnimation(0, "tie_guanggao", false);
            }
            // The skeleton is hidden after a fixed 1.33 s, whatever the clip's real length.
            GameCommon.DelayExecute(1.33f, o => { ske.gameObject.SetActiveEx(false); });
        }
        public void ShowGuangtouAnim()
        {
            // Unlike ShowTieAnim, this does not move the skeleton, so it plays wherever the last
            // tie animation left it.
            ske.gameObject.SetActiveEx(true);
            ske.AnimationState.SetAnimation(0, "guangtou", false);
            GameCommon.DelayExecute(1.33f, o => { ske.gameObject.SetActiveEx(false); });
        }

        public void OutCardShowTie()
        {
            for (var i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<UI.TALVARIOCardEndComponent>().ShowTie(true);
            }
        }

        /// <summary>
        /// Rebuilds this seat's view from a full table snapshot. The trick state is read from the
        /// manager's tableInfo, not from the arguments.
        /// </summary>
        public void UpdateByTableSeat(DDZ.Table.TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                case TALVARIOManager.ST_IDLE:
                case TALVARIOManager.ST_READY://未准备
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case TALVARIOManager.ST_PLAYING://出牌状态
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    if (tableState == TALVARIOManager.TABLE_STATE_PLAYING)
                    {
                        var newTrick = MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.isNewTrick;
                        var cardsend = MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.isNewTrickCardSent;
                        // Trick state is only restored when the trick is not new, or when the new
                        // trick's cards have already been sent.
                        if (!newTrick || cardsend)
                        {
                            // When it is the right seat's turn, the clock is shown with the
                            // server's remaining time.
                            if (MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.nowop == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)//该我出牌了，显示闹钟
                            {
                                // Otherwise, if the right seat holds the top play, its cards are
                                // rebuilt from topSortCards in the same way OutCardsHandler builds
                                // a live play.
                                OpreateAll(MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.opLeftTime);
                            }
                            else if (MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.topseat == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)//清理出牌状态并显示右方出牌
                            {
                                //是什么牌型
                                foreach (var _item in MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.topSortCards)
                                {
                                    // Each entry pairs two numbers. Index 1 is the server number,
                                    // and a differing index 0 marks the card as double.
                                    var serverNum = _item[1];
                                    var isdouble = _item[1] != _item[0];
                                    var cardUI = Instantiate(_cardPrefab_M, outcardsTran);
                                    cardUI.transform.LocalNormalize();
                                    cardUI.transform.localScale = MonoSingleton<TALVARIOManager>.Instance.OUT_CARD_SCALE;
                                    var card = cardUI.AddComponent<UI.TALVARIOCardEndComponent>();
                                    card.SetCardInfoByServerNum(_item[0], serverNum, false, isdouble, false);//拿大王改成huojian
                                    card.SetAnDizhuShow(false);
                                    card.SetDizhuShow(false);
                                    card.SetGrayShow(false);
                                }
                            }
                            else if (MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.topseat == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
                            {
                                if (MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.nowop == MonoSingleton<TALVARIOManager>.Instance.leftSeatId&& MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.nowop==MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
                                {
                                    ShowOutOp(buchuTrans);
                                }
                            }
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Sets the seat's display for a state change. ST_FINAL deliberately keeps the played
        /// cards, so the last hand stays visible. ST_PLAYING only records the state and leaves
        /// redrawing to OutCardsHandler.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case TALVARIOManager.ST_IDLE:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    renshuTextGo.SetActive(false);
                    break;
                case TALVARIOManager.ST_RENSHU:
                    ShowOutOp(null);
                    // In the ST_RENSHU state the card-count badge stays visible while the played
                    // cards are cleared.
                    paishuObj.SetActive(true);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    renshuTextGo.SetActive(true);
                    break;
                case TALVARIOManager.ST_READY:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case TALVARIOManager.ST_FINAL:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case TALVARIOManager.ST_PLAYING:
                    break;
            }
        }
        public void GrayOutAllCard()
        {
            // Scales the container as well as graying each card, so the play shrinks as a whole
            // when it is no longer the top play.
            outcardsTran.localScale = MonoSingleton<TALVARIOManager>.Instance.OUT_CARD_SCALE;
            var outcardList = outcardsTran;
            for (var i = 0; i < outcardList.childCount; i++)
            {
                outcardList.GetChild(i).GetComponent<UI.TALVARIOCardEndComponent>().SetGrayShow(true);
            }
        }


        /// <summary>
        /// Handles one play by the right seat. An empty outcards means a pass. islast switches to
        /// the end-of-hand reveal of remaining cards, which bypasses the playing-state gate and the
        /// voice and effects.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, List<int> myCards, //服务器收到的牌
                                GameObject _cardPrefab_M, int outCardType, int outBombType, string soundBomb = "", int bombLun = 0, int bombNumber = 0, bool islast = false,
                                List<List<int>> sortCards = null, long finalWinLoseChip = 0, int tieCount = 0)
        {
            string str = "";
            bool isPassCard = false;
            if (curStat != TALVARIOManager.ST_PLAYING && !islast)
            {
                return;
            }
            // An empty play while islast is set only hides the indicators and ends, as the else
            // branch is not entered.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);
                if (!islast)
                {
                    // The play container is reset to its normal offset before the pass effect,
                    // since a previous islast reveal moves it to -146.
                    outcardsTran.GetComponent<RectTransform>().anchoredPosition = new Vector2(61.5f, -57);
                    TALVARIOTableFxCtrl.Instance.PlayFx_PlayQiaoZhuoZi("QIAO_ZHUO_ZI_PREFAB_RIGHT", buchuTrans, 2);
                    // These two flags are computed from seat ids against the landlord seat and
                    // passed as they are to the pass-voice helper.
                    bool bIncludeLord = (MonoSingleton<TALVARIOManager>.Instance.mySeatId != MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId);
                    bool IsLord = (MonoSingleton<TALVARIOManager>.Instance.rightSeatId != MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId);
                    str = TableVoiceHelper.YaoBuQi(MonoSingleton<TALVARIOManager>.Instance.rightGender, bIncludeLord, MonoSingleton<TALVARIOManager>.Instance.topcards, IsLord);
                    if (str != null)
                    {
                        SoundMgr.Instance.PlayVoice(str);
                    }
                    // The pass marker appears after a delay, via ShowBuchu, so it lines up with
                    // the knock effect.
                    StartCoroutine(ShowBuchu());
                    return;
                }
            }
            else
            {
                if (!islast)
                {
                    outcardsTran.GetComponent<RectTransform>().anchoredPosition = new Vector2(61.5f, -57);
                    switch (outCardType)
                    {
                        case (int)CardGroupType.SHUNZI_CARD:
                            TALVARIOTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3, false);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case (int)CardGroupType.BOMB_CARD:
                        case (int)CardGroupType.ROCKET:
                            string bombAnimName = "";
                            // The exact perfect bomb types are checked before the >=
                            // BombTypeNormal test, so they get their own effect names. A type
                            // matching none of them keeps an empty name.
                            if (outBombType == (int)EnumTALVARIOGameLevelBombRelevantType.BombTypePerfectJoker)//火箭
                            {
                                bombAnimName = "GDYBombStandbyEffect01Right1";
                            }
                            else if (outBombType == (int)EnumTALVARIOGameLevelBombRelevantType.BombTypePerfectLaizi)//王炸
                            {
                                bombAnimName = "GDYBombStandbyEffect01Right2";
                            }
                            else if (outBombType == (int)EnumTALVARIOGameLevelBombRelevantType.BombTypePerfectJokerWithLaizi)//王炸
                            {
                                bombAnimName = "GDYBombStandbyEffect01Right3";
                            }
                            else if (outBombType >= (int)EnumTALVARIOGameLevelBombRelevantType.BombTypeNormal)//炸弹
                            {
                                bombAnimName = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_use.prefab";
                            }

                            var normalBombParent = transform.parent.parent.Find("EffectPool/BombParentRight");
                            // The effect parent path depends on screen width: one level up from
                            // the usual root on wide screens.
                            TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombBoomFx(GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"),
                            bombLun, bombNumber, outBombType, bombAnimName, normalBombParent, new Vector3(0, 0, 0), false);
                            break;
                    }
                }

                // For the reveal, sortCards is rebuilt from outcards as pairs of equal numbers.
                // When islast is false, the caller's sortCards is used and must not be null, or
                // the foreach throws.
                if (islast)
                {
                    sortCards = new List<List<int>>();
                    foreach (var _num in outcards)
                    {
                        sortCards.Add(new List<int>() { _num, _num });
                    }
                    outcardsTran.GetComponent<RectTransform>().anchoredPosition = new Vector2(61.5f, -146); //屌丝牌有两行，因此垂直方向探出高度不同于正常值
                }

                var index = 0;

                foreach (var _item in sortCards)
                {
                    var serverNum = _item[1];
                    var isdouble = _item[1] != _item[0];
                    if (islast)
                    {
                        // In the reveal, the double flag instead marks cards whose point equals
                        // WILD_3_POINT.
                        if (TALVARIOCardAnalyser.GetPointOfCard(_item[0]) == TALVARIOCardAnalyser.WILD_3_POINT)//癞子牌
                        {
                            isdouble = true;
                        }
                        else
                        {
                            isdouble = false;
                        }
                    }
                    var cardUI = Instantiate(_cardPrefab_M, outcardsTran);
                    cardUI.transform.LocalNormalize();
                    cardUI.transform.localScale = MonoSingleton<TALVARIOManager>.Instance.OUT_CARD_SCALE;
                    var card = cardUI.AddComponent<UI.TALVARIOCardEndComponent>();
                    card.SetCardInfoByServerNum(_item[0], serverNum, false, isdouble, islast);//拿大王改成huojian
                    card.SetDizhuShow(false);
                    card.SetAnDizhuShow(false);
                    // Revealed cards are shown grayed; cards from a live play are not.
                    card.SetGrayShow(islast);

                    if (islast)//最后发牌动画
                    {
                        // Passes the card's index so OneCardShowLastAni can place it in a
                        // 9-per-row, two-row layout.
                        OneCardShowLastAni(index, card.transform.Find("Panel"), outcards.Count);
                    }
                    index++;
                }
                // The play's animation runs once, for the whole play.
                if (!islast)
                {
                    // isLast tells the play animation whether this play emptied the seat's hand.
                    var isLast = myCards.Count < 1;
                    MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAniTALVARIO(isLast, outCardType == (int)CardGroupType.BOMB_CARD || outCardType == (int)CardGroupType.ROCKET,
                            new Vector3(61.5f, -57, 0), outcardsTran, myoutCardEffTran, outcards, "rightSeat", false, outCardType, chu7_anim, false);
                }
                LayoutRebuilder.ForceRebuildLayoutImmediate(outcardsTran.GetComponent<RectTransform>());
                if (tieCount > 0)
                {
                    OutCardShowTie();
                }
                if (!islast)
                {
                    if (isPassCard)
                    {
                        return;
                    }
                    List<int> cardList = new List<int>();
                    foreach (var _item in sortCards)
                    {
                        cardList.Add(_item[1]);
                    }
                    // The play voice is skipped for plays with ties and for plain BombTypeNormal
                    // bombs. The bomb's sound then comes only from soundBomb.
                    if (tieCount == 0 && outBombType != (int)EnumTALVARIOGameLevelBombRelevantType.BombTypeNormal)
                    {
                        str = TableVoiceHelper.ChuPai(MonoSingleton<TALVARIOManager>.Instance.rightGender, cardList, outCardType, outBombType);
                        if (str != null)
                        {
                            SoundMgr.Instance.PlayVoice(str);
                        }
                    }
                    //曝炸音效通过出牌音效中的音效处理
                    if (soundBomb != "")
                    {
                        SoundMgr.Instance.PlayVoice(soundBomb);
                    }
                }
            }
        }

        /// <summary>
        /// Places the final win/lose fly 2 units above the play area and starts it. It only starts
        /// when there are cards to anchor to; otherwise an error is logged.
        /// </summary>
        public IEnumerator ShowFinalWinLose(long finalWinLoseChip)
        {
            var count = outcardsTran.childCount;
            if (count > 0)
            {
                if (count > 9)
                {
                    count = 9;
                }
                var linen1 = count / 2;
                finalWinLoseFly.transform.position = outcardsTran.position + new Vector3(0, 2f, 0);
                StartCoroutine(finalWinLoseFly.IEFlyScore(finalWinLoseChip, false, 0));
            }
            else
            {
                QDebug.LogError("last card count 0!!!!!!");
            }
            yield return null;
        }

        IEnumerator ShowBuchu()
        {
            // After the delay the marker is skipped if the seat went idle meanwhile, so a pass
            // from a finished hand does not reappear.
            yield return new WaitForSeconds(1.068f);
            if (curStat == TALVARIOManager.ST_IDLE)
            {
                yield break;
            }
            ShowOutOp(buchuTrans);
        }
        /// <summary>
        /// Slides one revealed card into place. The card starts offset to the right by its distance
        /// from the row end, overshoots 10 units left, then snaps back. Card 0 starts 8 × 43.8 =
        /// 350.4 right over 0.272 s; card 8 starts in place over 0.144 s.
        /// </summary>
        void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;
            int linenum = 9;
            // Despite its name, _yOffset is added to the x position below. _yOffset2 raises
            // second-row cards by 46.5.
            float _yOffset = ((linenum - 1 - index % linenum) * 43.8f);
            float _yOffset2 = (index / linenum) * 46.5f;
            float _closeTime = 0.016f;
            float _animTime2 = 0.16f + ((linenum - 1 - index % linenum) * _closeTime - _closeTime);
            _panel.localPosition = new Vector3(_panelPosX + _yOffset, _panelPosY + _yOffset2, _panel.localPosition.z);
            // Cards 9 to 17 start hidden and 46.5 higher, wait 0.33 s, drop to the base y over
            // 0.01 s, then show. Their x slide runs with the same delay.
            if (index >= linenum)//第二行
            {
                _panel.gameObject.SetActive(false);
                // Kills running tweens first so a repeated reveal does not stack moves on the same
                // panel.
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, _animTime2).SetEase(Ease.Linear).SetDelay((index / linenum) * 0.33f).onComplete +=
                    () =>
                    {
                        _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                    };
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay((index / linenum) * 0.33f).onComplete +=
                    () =>
                    {
                        _panel.gameObject.SetActive(true);
                    };
            }
            else
            {
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, _animTime2).SetEase(Ease.Linear).onComplete +=
                () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
            }
        }

        public void OpreateAll(int selfOpTime)//右侧开启操作状态并闹钟倒计时
        {
            ShowOutOp(naozhongTrans);
            // The countdown starts from the current local time with the given operation time.
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }
        public int GetCurStat()
        {
            return curStat;
        }

        /// <summary>
        /// For types without a helper, the input list is returned itself, not a copy.
        /// </summary>
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> newSortCards = new List<int>();
            switch (outCardType)
            {
                case (int)CardGroupType.THREE_WITH_ONE_SINGLE://三带一
                case (int)CardGroupType.THREE_WITH_ONE_PAIR://三带二
                case (int)CardGroupType.AIRCRAFT_SINGLE_CARD:
                    // Three-with-one, three-with-pair and plane-with-singles plays are reordered by
                    // the three-with helper, and four-with plays by their own helper; all other
                    // types keep their order.
                    newSortCards = TALVARIOCardHelper.SortSandai(outsortcards);
                    break;
                case (int)CardGroupType.AIRCRAFT_DOUBLE_CARD://飞机带对
                    newSortCards = TALVARIOCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case (int)CardGroupType.FOUR_WITH_TWO_SINGLE://四带二
                case (int)CardGroupType.FOUR_WITH_TWO_PAIR://四带二对
                    newSortCards = TALVARIOCardHelper.SortSidai(outsortcards);
                    break;
                case (int)CardGroupType.BOMB_CARD:
                case (int)CardGroupType.LIANDUI_CARD:
                default:
                    newSortCards = outsortcards;
                    break;
            }
            return newSortCards;
        }
        /// <summary>
        /// Exactly one child of showOps, the one matching curOp, is shown. Passing null or a
        /// transform that is not a child hides them all.
        /// </summary>
        void ShowOutOp(Transform curOp)
        {
            for (var i = 0; i < showOps.childCount; i++)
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
        /// Always shows the count badge. Counts of 1 or 2 turn on the warning light, and the voice
        /// plays only when the count differs from the last one saved. For example, 2, 2, 1
        /// announces 2 once, then 1.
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
                    string str = TableVoiceHelper.BaoPai(MonoSingleton<TALVARIOManager>.Instance.rightGender, num);
                    if (str != null)
                    {
                        SoundMgr.Instance.PlayVoice(str);
                    }
                }
            }
            else
            {
                // Saving 0 or counts of 3 or more here means a later drop to 2 or 1 is announced
                // again.
                localCardNumSave = num;
                jingshidengObj.SetActive(false);
            }
        }
        /// <summary>
        /// Records the count so UpdateCardsNum will not repeat its voice. It only turns the warning
        /// light off at 3 or more and never turns it on.
        /// </summary>
        public void UpdateJingshideng(int nowCardNum)
        {
            localCardNumSave = nowCardNum;
            if (nowCardNum >= 3)
            {
                jingshidengObj.SetActive(false);
            }
        }
    }
}
