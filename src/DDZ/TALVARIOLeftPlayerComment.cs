/*
 * Drives the left seat's area of the card table UI. Awake finds every child node once, and the
 * table code then calls in to lay out the seat's played cards, show the pass marker or the
 * countdown clock, update the remaining-card counter and its warning light, and play score, bomb
 * and last-hand effects. One state value, curStat, is set by UpdateState and UpdateByTableSeat,
 * and it gates OutCardsHandler and the delayed pass marker. The outCardList container is shared:
 * OutCardsHandler and UpdateByTableSeat fill it with instantiated card prefabs, ClearOutCards
 * empties it, and the score, position, gray and tie helpers read its children afterwards. Effects
 * and voices go through the TALVARIOTableFxCtrl and SoundMgr singletons and TableVoiceHelper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// 斗地主 左侧玩家区域，出牌集合
    /// </summary>
    public class TALVARIOLeftPlayerComment : MonoBehaviour
    {
        //展示的卡牌容器
        private Transform outcardsTran;

        //我的各种透明容器
        private Transform myoutCardEffTran; //我出的牌 版本用

        /// <summary>
        /// Effect anchor that sits outside this object's own subtree; Awake looks it up two levels
        /// up, and the straight (SHUNZI_CARD) effect spawns here.
        /// </summary>
        private Transform fxUiPosTran;

        //炸弹
        private SkeletonGraphic ske;

        //出牌得分
        private GameObject cardScoreRoot;

        //展现操作信息
        private Transform showOps;

        //  不出提示
        private Transform buchuTrans;
        /// <summary>
        /// Public, but assigned in Awake; it is shown only in the ST_RENSHU state and hidden in
        /// ST_IDLE.
        /// </summary>
        public GameObject renshuTextGo;


        //闹钟
        private Transform naozhongTrans;

        /// <summary>
        /// Same node as cardCountTrans (DisplayTrans/CardCount); state changes toggle it, and
        /// UpdateCardsNum forces it on.
        /// </summary>
        private GameObject paishuObj;

        /// <summary>
        /// Warning effect that UpdateCardsNum turns on only while the count is 1 or 2.
        /// </summary>
        private GameObject jingshidengObj;

        //围绕手牌显示的一些ui
        public Transform displayTrans;

        /// <summary>
        /// Found under DisplayTrans in Awake; UpdateCardBack restyles the card-back image on this
        /// node.
        /// </summary>
        public Transform cardCountTrans;

        /// <summary>
        /// Text child of the count node; UpdateCardsNum writes the number into it.
        /// </summary>
        private Text cardNumTxt;

        /// <summary>
        /// Added to the clock node at runtime in Awake, so it exists only after Awake has run;
        /// OpreateAll starts its countdown.
        /// </summary>
        public TableClock tableClock;

        public int cardnum = 17;

        // 展示飘分————经典牌效果飘分
        private TALVARIOFlyScore flyScore;

        // 底牌费用飘分
        private TALVARIOFlyScore finalWinLoseFly;

        /// <summary>
        /// Last card count recorded by UpdateCardsNum or UpdateJingshideng; comparing against it
        /// makes the low-count voice play once per new count rather than on every update.
        /// </summary>
        private int localCardNumSave;
        /// <summary>
        /// Shared anchor: GetSpineParent and GetOutCardPos both reposition it, so whichever ran
        /// last decides where it sits.
        /// </summary>
        private Transform cartonPos;

        /// <summary>
        /// Anchor that GetKonglongSpineParent places next to the last played card.
        /// </summary>
        private Transform konglongPos;

        /// <summary>
        /// Starts at -1, which matches no case, until Awake's UpdateState(10) sets it;
        /// OutCardsHandler drops non-final plays unless it equals ST_PLAYING, and ShowBuchu checks
        /// it against ST_IDLE.
        /// </summary>
        private int curStat = -1;

        private Vector3 _scale = new Vector3(0.9f, 0.9f, 0.9f);

        /// <summary>
        /// Local target that the scoring-card copies in OutCardScoreFly lift to: 30 units up.
        /// </summary>
        private Vector3 SELECTED_POS = new Vector3(0, 30, 0);
        /// <summary>
        /// Animator handed to the play animation in OutCardsHandler.
        /// </summary>
        private Animator chu7_anim;

        /// <summary>
        /// Every lookup here must succeed before UpdateState(10) runs, because that call touches
        /// showOps, the count node, the warning light, renshuTextGo and the out-card container; a
        /// missing child name throws here. The listener is registered last, so UpdateMyDecoration
        /// cannot fire before the card-back node exists.
        /// </summary>
        private void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff");
            cartonPos = transform.Find("cartonPos");
            konglongPos = transform.Find("konglongPos");
            // Assumes the object two parents up holds BottomParent; OutCardsHandler relies on the
            // same ancestor chain for bomb effects.
            fxUiPosTran = transform.parent.parent.Find("BottomParent/FxUiPos_Left");
            chu7_anim = transform.Find("DDZ_qiwangtie_chu7").GetComponent<Animator>();

            ske = transform.Find("ske").GetComponent<SkeletonGraphic>();
            showOps = transform.Find("ShowOps");

            buchuTrans = showOps.Find("buchu");
            renshuTextGo = transform.Find("renshuText").gameObject;
            renshuTextGo.SetActive(false);

            cardScoreRoot = transform.Find("cardScoreRoot").gameObject;

            naozhongTrans = showOps.Find("Clock");
            // The clock component is created here rather than placed in the scene, and it must be
            // initialised before OpreateAll calls PlayCountdown.
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();


            // Two separate fly-score helpers: this one, initialised with false, serves FlyScore;
            // the FlyFinalChip one, initialised with true, serves ShowFinalWinLose.
            flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<TALVARIOFlyScore>();
            flyScore.Init(false);

            finalWinLoseFly = transform.Find("FlyFinalChip").gameObject.TryAddComponent<TALVARIOFlyScore>();
            finalWinLoseFly.Init(true);

            displayTrans = transform.Find("DisplayTrans");
            cardCountTrans = displayTrans.Find("CardCount");
            // Resolves, through a full path, the same node as cardCountTrans.
            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("DisplayTrans/DDZ_gandengyan_paizhuo_yupai_effect").gameObject;


            // 10 is the value that the switch in UpdateState labels ST_IDLE, so the seat starts
            // with no markers, no counter, no light and an empty container.
            UpdateState(10); //初始状态

            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);

            UpdateCardBack();

            OnAddListener();
        }

        private void OnDestroy()
        {
            // Undoes the Awake registration with the same event and handler.
            OnRemoveListener();
        }

        //绑定事件
        void OnAddListener()
        {
            EventCenter.Instance.Register(EventEnum.UPDATE_MY_DECORATION, UpdateMyDecoration);
        }

        //取消事件绑定
        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventEnum.UPDATE_MY_DECORATION, UpdateMyDecoration);
        }

        //刷新自己的皮肤
        void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        /// <summary>
        /// Restyles the card-back image on the count node through TableManager; this runs once in
        /// Awake and again on each UPDATE_MY_DECORATION event.
        /// </summary>
        public void UpdateCardBack()
        {
            Image cardBackImg = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();

            // GetComponent yields null when the node has no Image, so the restyle is skipped
            // instead of throwing.
            if (cardBackImg != null)
            {
                TableManager.Instance.ChangeCardBg(cardBackImg, false);
            }
        }


        //清理出牌区域
        public void ClearOutCards()
        {
            ShowOutOp(null);
            // Each child is deactivated first because Destroy only takes effect at the end of the
            // frame; until then childCount and the indices stay the same, so the forward loop
            // reaches every child and the cards disappear at once.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }


        //飘分
        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            // Mode 1 maps to true and any other mode to false, and burstCount is passed on
            // unchanged. The coroutine runs on this component, so it stops if this object is
            // disabled or destroyed.
            StartCoroutine(flyScore.IEFlyScore(num, mode == 1, burstCount));
        }

        public void HideBuchu()
        {
            buchuTrans.gameObject.SetActiveEx(false);
        }

        //获取最后一张牌的位置
        public Vector3 GetLastOutCardPosition()
        {
            // Serves as the anchor for score popups and spine effects; with an empty container it
            // falls back to the container's own position instead of failing on GetChild.
            int childCount = outcardsTran.childCount;
            Vector3 lastPos;
            if (childCount > 0)
            {
                lastPos = outcardsTran.GetChild(childCount - 1).position;
            }
            else
            {
                lastPos = outcardsTran.position;
            }

            return lastPos;
        }


        //通过Serverseat更新state
        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            // Rebuilds this seat from server seat data, for example after a reconnect. curStat
            // takes the raw seat state directly, without going through UpdateState's switch.
            curStat = tseat.state;
            // 20 is the value UpdateState labels ST_PLAYING; any state other than 20, 10 or 12
            // only updates curStat.
            if (tseat.state == 20)
            {
                ClearOutCards();
                ShowOutOp(null);
                paishuObj.SetActive(false);
                jingshidengObj.SetActive(false);
                if (tableState == 20)
                {
                    bool isNewTrick = TALVARIOManager.Instance.tableInfo.stat.isNewTrick; //是否新逻辑，玩家出过牌
                    bool isNewTrickCardSent = TALVARIOManager.Instance.tableInfo.stat.isNewTrickCardSent; //是否断线重连带牌进来

                    // The test reduces to: not a new trick, or a new trick whose cards were sent.
                    if (!isNewTrick || (isNewTrick && isNewTrickCardSent)) //断线重连时要设置上一个出牌人的牌
                    {
                        // Priority order: if the left seat is to act now, only the clock is shown;
                        // otherwise, if it made the top play, that play is redrawn; otherwise the
                        // right-seat branch may show the pass marker.
                        if (TALVARIOManager.Instance.tableInfo.stat.nowop == TALVARIOManager.Instance.leftSeatId)
                        {
                            OpreateAll(TALVARIOManager.Instance.tableInfo.stat.opLeftTime); //左操作上的时间
                        }
                        else if (TALVARIOManager.Instance.tableInfo.stat.topseat == TALVARIOManager.Instance.leftSeatId)
                        {
                            //左家出的牌
                            foreach (var card in TALVARIOManager.Instance.tableInfo.stat.topSortCards)
                            {
                                // Each entry is a pair: index 0 is passed as the first card
                                // argument and index 1 is the server number. closeWild is true
                                // exactly when they differ, so [7, 7] gives false and [7, 20]
                                // gives true.
                                int serverNum = card[1];
                                bool closeWild = (card[1] != card[0]) ? true : false; // 有wild时才会闭上WildEye
                                GameObject cardPanel = Instantiate(_cardPrefab_M, outcardsTran);
                                cardPanel.transform.LocalNormalize();
                                cardPanel.transform.localScale = TALVARIOManager.Instance.OUT_CARD_SCALE;
                                TALVARIOCardEndComponent component = cardPanel.AddComponent<TALVARIOCardEndComponent>();
                                component.SetCardInfoByServerNum(card[0], serverNum, false, closeWild, false);
                                component.SetAnDizhuShow(false);
                                component.SetDizhuShow(false);
                                component.SetGrayShow(false);
                            }
                        }
                        else if (TALVARIOManager.Instance.tableInfo.stat.topseat ==
                                 TALVARIOManager.Instance.rightSeatId)
                        {
                            if (TALVARIOManager.Instance.tableInfo.stat.nowop == TALVARIOManager.Instance.mySeatId &&
                                TALVARIOManager.Instance.tableInfo.stat.nowop ==
                                TALVARIOManager.Instance.oppositeSeatId) //右边出牌且当前到本家
                            {
                                ShowOutOp(buchuTrans);
                            }
                        }
                    }
                }
            }
            else if (tseat.state == 10 || tseat.state == 12)
            {
                ClearOutCards();
                ShowOutOp(null);
                paishuObj.SetActive(false);
                jingshidengObj.SetActive(false);
            }
        }


        /// <summary>
        /// Moves the shared cartonPos onto the last played card, nudges its anchored position 80
        /// right and 10 down, and hands it out as a spine parent. Each call starts again from the
        /// last card, so the offsets do not add up.
        /// </summary>
        public Transform GetSpineParent()
        {
            cartonPos.position = GetLastOutCardPosition();
            cartonPos.GetComponent<RectTransform>().anchoredPosition += new Vector2(80, -10);
            return cartonPos;
        }

        /// <summary>
        /// Same pattern as GetSpineParent on its own anchor, offset 80 right and 40 down.
        /// </summary>
        public Transform GetKonglongSpineParent()
        {
            konglongPos.position = GetLastOutCardPosition();
            konglongPos.GetComponent<RectTransform>().anchoredPosition += new Vector2(80, -40);
            return konglongPos;
        }

        /// <summary>
        /// Unlike GetSpineParent, this sets the shared cartonPos by anchored position, 100 above
        /// the out-card container, and returns the resulting world position; it overwrites any
        /// placement GetSpineParent made.
        /// </summary>
        public Vector3 GetOutCardPos()
        {
            cartonPos.GetComponent<RectTransform>().anchoredPosition =
                outcardsTran.GetComponent<RectTransform>().anchoredPosition + new Vector2(0, 100);
            return cartonPos.transform.position;
        }

        //展示一局结束后单牌牌面分
        public void ShowCardScore(int cardScore, int tie, int bomb, long tableMultiple)
        {
            // Runs as a coroutine on this component, so the per-item waits do not block the
            // caller.
            StartCoroutine(ShowCardScoreIE(cardScore, tie, bomb, tableMultiple));
        }

        /// <summary>
        /// Shows up to three popups at the last played card: the card score, then the tie
        /// multiplier, then the bomb multiplier, each in the next free slot (obj1, obj2, obj3).
        /// Multipliers of 0 or 1 are skipped. Each popup moves to its slot in 0.2s and shrinks to
        /// zero after 1s, and 0.1s later a light dot flies from it; items are 0.1s apart.
        /// </summary>
        IEnumerator ShowCardScoreIE(int cardScore, int tie = 0, int bomb = 0, long tableMultiple = 0)
        {
            cardScoreRoot.transform.position = GetLastOutCardPosition();
            cardScoreRoot.SetActiveEx(true);

            Transform scoreTextRoot = cardScoreRoot.transform.Find("scoreRoot");

            if (cardScore != 0)
            {
                // scoreRoot is a template; each popup is a copy of it parented to its slot.
                Transform scoreObj = Instantiate(scoreTextRoot, cardScoreRoot.transform.Find("obj1"));
                if (scoreObj.GetComponent<UIRuntimeComponents>()
                    .TryGetComponentByName<Text>("score", out var scoreText))
                {
                    scoreText.text = string.Format("+{0}", cardScore.ToString());

                    scoreObj.gameObject.SetActiveEx(true);

                    scoreObj.DOMove(cardScoreRoot.transform.Find("obj1").position, 0.2f);

                    Sequence sequence = DOTween.Sequence();
                    sequence.AppendInterval(1.0f);
                    sequence.AppendCallback(() => { scoreObj.DOScale(0, 0.3f); });
                    sequence.AppendInterval(0.1f);
                    sequence.AppendCallback(() =>
                    {
                        // Uses the live table UI when present, otherwise the guide table UI.
                        if (TALVARIOTableFxCtrl.Instance._uiTableTALVARIO != null)
                            TALVARIOTableFxCtrl.Instance._uiTableTALVARIO.DoFlyGuangDian(scoreObj, 0,
                                tableScore: tableMultiple);
                        else
                            TALVARIOTableFxCtrl.Instance._guideUITableTALVARIO.DoFlyGuangDian(scoreObj, 0,
                                tableScore: tableMultiple);
                    });

                    // Forces the layout now, so slot positions are current for the next popup
                    // instead of next frame.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(cardScoreRoot.GetComponent<RectTransform>());
                    yield return new WaitForSeconds(0.1f);
                }
            }

            if (tie > 1)
            {
                Transform tieSelectTrans = cardScoreRoot.transform.Find("obj2");
                // Slot choice follows which earlier items were shown: with no card score, the tie
                // takes obj1.
                if (cardScore == 0)
                {
                    tieSelectTrans = cardScoreRoot.transform.Find("obj1");
                }

                Transform tieObj = Instantiate(scoreTextRoot, tieSelectTrans);
                if (tieObj.GetComponent<UIRuntimeComponents>()
                    .TryGetComponentByName<Text>("score", out var tieText))
                {
                    tieText.text = string.Format("x{0}", tie.ToString());
                    tieObj.gameObject.SetActiveEx(true);
                    tieObj.DOMove(tieSelectTrans.position, 0.2f);

                    Sequence sequence = DOTween.Sequence();
                    sequence.AppendInterval(1.0f);
                    sequence.AppendCallback(() => { tieObj.DOScale(0, 0.3f); });
                    sequence.AppendInterval(0.1f);
                    sequence.AppendCallback(() =>
                    {
                        if (TALVARIOTableFxCtrl.Instance._uiTableTALVARIO != null)
                            TALVARIOTableFxCtrl.Instance._uiTableTALVARIO.DoFlyGuangDian(tieObj, 0,
                                tableScore: tableMultiple);
                        else
                            TALVARIOTableFxCtrl.Instance._guideUITableTALVARIO.DoFlyGuangDian(tieObj, 0,
                                tableScore: tableMultiple);
                    });

                    LayoutRebuilder.ForceRebuildLayoutImmediate(cardScoreRoot.GetComponent<RectTransform>());
                    yield return new WaitForSeconds(0.1f);
                }
            }

            if (bomb > 1)
            {
                Transform bombSelectTrans = cardScoreRoot.transform.Find("obj3");
                // Worked cases: score 5, tie 2, bomb 3 keeps obj3; score 5 with tie 1, or score 0
                // with tie 2, moves the bomb to obj2; score 0 with tie 1 moves it to obj1.
                if (tie <= 1 || cardScore == 0)
                {
                    bombSelectTrans = cardScoreRoot.transform.Find("obj2");
                }

                if (tie <= 1 && cardScore == 0)
                {
                    bombSelectTrans = cardScoreRoot.transform.Find("obj1");
                }

                Transform bombObj = Instantiate(scoreTextRoot, bombSelectTrans);
                if (bombObj.GetComponent<UIRuntimeComponents>()
                    .TryGetComponentByName<Text>("score", out var bombText))
                {
                    bombText.text = string.Format("x{0}", bomb.ToString());
                    bombObj.gameObject.SetActiveEx(true);
                    bombObj.DOMove(bombSelectTrans.position, 0.2f);

                    Sequence sequence = DOTween.Sequence();
                    sequence.AppendInterval(1.0f);
                    sequence.AppendCallback(() => { bombObj.DOScale(0, 0.3f); });
                    sequence.AppendInterval(0.1f);
                    sequence.AppendCallback(() =>
                    {
                        if (TALVARIOTableFxCtrl.Instance._uiTableTALVARIO != null)
                            TALVARIOTableFxCtrl.Instance._uiTableTALVARIO.DoFlyGuangDian(bombObj, 0,
                                tableScore: tableMultiple);
                        else
                            TALVARIOTableFxCtrl.Instance._guideUITableTALVARIO.DoFlyGuangDian(bombObj, 0,
                                tableScore: tableMultiple);
                    });

                    LayoutRebuilder.ForceRebuildLayoutImmediate(cardScoreRoot.GetComponent<RectTransform>());
                    yield return new WaitForSeconds(0.1f);
                }
            }

            // Covers the last popup's 1s hold, its 0.3s shrink and its fly at 1.1s before the root
            // is hidden.
            yield return new WaitForSeconds(2.0f);

            cardScoreRoot.gameObject.SetActiveEx(false);
        }

        //出牌时的牌面飘分特效
        public void OutCardScoreFly(int score)
        {
            // Any non-zero score, whatever its value, scans all played cards.
            if (score == 0) //不得分不出特效
            {
                return;
            }

            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                TALVARIOCardEndComponent card = outcardsTran.GetChild(i).GetComponent<TALVARIOCardEndComponent>();
                // This local cardnum hides the public field. ServerNum % 13 gives the rank slot,
                // and remainders 4, 9 and 12 are the scoring ones; for example 17 % 13 = 4.
                int cardnum = card.ServerNum % 13;

                if (cardnum == 4 || cardnum == 9 || cardnum == 12) //5，10,K
                {
                    // A copy of the card is made under this object, so the effect can lift and
                    // shrink it without disturbing the laid-out card; the copy keeps the
                    // original's world position.
                    Transform front = Instantiate(card.transform, this.transform);
                    front.position = card.transform.position;

                    TALVARIOCardEndComponent temp = front.GetComponent<TALVARIOCardEndComponent>();
                    temp.SetGrayShow(false);
                    temp._panel.DOLocalMove(SELECTED_POS, 0.5f);

                    Sequence sequence = DOTween.Sequence();
                    sequence.AppendInterval(0.5f);
                    sequence.AppendCallback(() => //效果：牌上移 向上逐渐消失
                    {
                        temp._panel.DOScale(0, 0.3f);
                    });
                    sequence.AppendInterval(0.1f);
                    sequence.AppendCallback(() => //飞光点效果
                    {
                        // Remainder 4 adds 5 points; 9 and 12 each add 10.
                        int temp_stage = 0;
                        if (cardnum == 4) //5
                        {
                            temp_stage = 5;
                        }
                        else
                        {
                            temp_stage = 10; //10，K
                        }

                        if (TALVARIOTableFxCtrl.Instance._uiTableTALVARIO != null)
                            TALVARIOTableFxCtrl.Instance._uiTableTALVARIO.DoFlyGuangDian(temp._panel, 0, addScore: temp_stage);
                        else
                            TALVARIOTableFxCtrl.Instance._guideUITableTALVARIO.DoFlyGuangDian(temp._panel, 0,
                                addScore: temp_stage);
                    });
                }
            }
        }

        //光头动画
        public void ShowGuangtouAnim()
        {
            // Plays the guangtou animation once on track 0 and hides the skeleton after 1.33s.
            ske.gameObject.SetActiveEx(true);
            ske.AnimationState.SetAnimation(0, "guangtou", false);
            GameCommon.DelayExecute(1.33f, (o) => { ske.gameObject.SetActiveEx(false); });
        }

        //出牌显示贴
        public void OutCardShowTie()
        {
            // Every child must carry TALVARIOCardEndComponent, as the cards added by
            // OutCardsHandler and UpdateByTableSeat do.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<TALVARIOCardEndComponent>().ShowTie(true);
            }
        }

        public void UpdateState(int state)
        {
            // Idle, ready and renshu clear the played cards; final hides markers, counter and
            // light but keeps the cards; renshu shows the counter and renshuTextGo; playing
            // changes nothing. Unlisted values only set curStat.
            curStat = state;
            switch (state)
            {
                case TALVARIOManager.ST_IDLE: //10
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    renshuTextGo.SetActive(false);
                    break;
                case TALVARIOManager.ST_RENSHU: //21
                    ShowOutOp(null);
                    paishuObj.SetActive(true);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    renshuTextGo.SetActive(true);
                    break;
                case TALVARIOManager.ST_PLAYING: //20
                    break;
                case TALVARIOManager.ST_FINAL:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;

                case TALVARIOManager.ST_READY: //12
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
            }
        }


        //把全部出牌变成灰色
        public void GrayOutAllCard()
        {
            // Also resets the container's scale to the out-card scale before graying each card.
            outcardsTran.localScale = TALVARIOManager.Instance.OUT_CARD_SCALE;
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<TALVARIOCardEndComponent>().SetGrayShow(true);
            }
        }


        /// <summary>
        /// Handles one play by the left seat. A null or empty outcards means a pass; otherwise
        /// cards are built from sortCards, then effects, animation and voice follow. For a normal
        /// play both sortCards and myCards are read, so neither may be null.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, List<int> myCards, GameObject _cardPrefab_M,
            int outCardType, int outBombType, string soundBomb = "", int bombLun = 0, int bombNumber = 0,
            bool islast = false, List<List<int>> sortCards = null, long finalWinLoseChip = 0, int tieCount = 0)
        {
            string buqiSound = "";
            bool isSkip = false;

            // The final-hand reveal (islast) is accepted in any state.
            if (curStat != TALVARIOManager.ST_PLAYING && islast == false)
            {
                return;
            }

            if (outcards == null || outcards.Count == 0) //要不起
            {
                ShowOutOp(null);
                if (islast == false) //最后一张牌不放特效
                {
                    // Restores the normal play position, which the last-hand reveal moves lower.
                    outcardsTran.GetComponent<RectTransform>().anchoredPosition = new Vector2(-61.5f, -57f);

                    TALVARIOTableFxCtrl.Instance.PlayFx_PlayQiaoZhuoZi("QIAO_ZHUO_ZI_PREFAB_LEFT", buchuTrans, 4);
                    // Both flags come from comparing seat ids with dizhuSeatId and go unchanged to
                    // YaoBuQi along with the top cards.
                    bool lastCardIsDiZhu = (TALVARIOManager.Instance.oppositeSeatId != TALVARIOManager.Instance.dizhuSeatId);
                    bool isdizhu = (TALVARIOManager.Instance.leftSeatId != TALVARIOManager.Instance.dizhuSeatId);
                    buqiSound = TableVoiceHelper.YaoBuQi(TALVARIOManager.Instance.leftGender, lastCardIsDiZhu,
                        TALVARIOManager.Instance.topcards, isdizhu);
                    if (buqiSound != null)
                    {
                        SoundMgr.Instance.PlayVoice(buqiSound);
                    }

                    // The pass marker appears only after ShowBuchu's delay.
                    StartCoroutine(ShowBuchu());
                }
            }
            else
            {
                if (islast == false)
                {
                    outcardsTran.GetComponent<RectTransform>().anchoredPosition = new Vector2(-61.5f, -57f);
                    switch (outCardType)
                    {
                        case (int)CardGroupType.SHUNZI_CARD:
                            //顺子
                            TALVARIOTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case (int)CardGroupType.ROCKET:
                        case (int)CardGroupType.BOMB_CARD:
                            string resPath = "";
                            // Resource picked by outBombType: 3, 4, 2 and 5-or-more each have
                            // their own; any other value leaves resPath empty and still calls the
                            // bomb effect.
                            if (outBombType == 3)
                            {
                                resPath = "GDYBombStandbyEffect01Left1";
                            }
                            else if (outBombType == 4)
                            {
                                resPath = "GDYBombStandbyEffect01Left2";
                            }
                            else if (outBombType == 2)
                            {
                                resPath = "GDYBombStandbyEffect01Left3";
                            }
                            else if (outBombType >= 5)
                            {
                                resPath = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_use.prefab";
                            }

                            Transform fxPool = transform.parent.parent.Find("EffectPool/BombParentLeft");
                            // The FxPai parent is two levels up on wide screens and three levels
                            // up otherwise.
                            TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombBoomFx(
                                (GameCommon.IsWideScreen()
                                    ? transform.parent.parent.Find("BottomParent/FxPai")
                                    : transform.parent.parent.parent.Find("BottomParent/FxPai")), bombLun, bombNumber,
                                outBombType, resPath, fxPool, new Vector3(0, 0, 0), false);
                            break;
                        default:
                            break;
                    }
                }


                if (islast == true) //最后一手牌展示
                {
                    // The reveal ignores any passed sortCards and builds [card, card] pairs from
                    // outcards, so closeWild comes from the point check below, not from a pair
                    // difference.
                    sortCards = new List<List<int>>();
                    foreach (var i in outcards)
                    {
                        sortCards.Add(new List<int> {i, i});
                    }

                    // Lower position for the reveal: y -146 instead of -57.
                    outcardsTran.GetComponent<RectTransform>().anchoredPosition = new Vector2(-61.5f, -146.0f);
                }

                int index = 0;
                foreach (var card in sortCards)
                {
                    int serverNum = card[1];
                    bool closeWild = (card[1] != card[0]) ? true : false; // 有wild时才会闭上WildEye
                    if (islast == true)
                    {
                        // In the reveal, a card whose point equals WILD_3_POINT is drawn with the
                        // wild eye closed, and all others open.
                        if (TALVARIOCardAnalyser.GetPointOfCard(card[0]) == TALVARIOCardAnalyser.WILD_3_POINT)
                        {
                            closeWild = true;
                        }
                        else
                        {
                            closeWild = false;
                        }
                    }

                    GameObject cardPanel = Instantiate(_cardPrefab_M, outcardsTran);
                    cardPanel.transform.LocalNormalize();
                    cardPanel.transform.localScale = TALVARIOManager.Instance.OUT_CARD_SCALE;
                    TALVARIOCardEndComponent component = cardPanel.AddComponent<TALVARIOCardEndComponent>();
                    component.SetCardInfoByServerNum(card[0], serverNum, false, closeWild, islast);
                    component.SetDizhuShow(false);
                    component.SetAnDizhuShow(false);
                    // Revealed cards are grayed; normal plays are not.
                    component.SetGrayShow(islast == true);

                    if (islast)
                    {
                        // Staggers each card's reveal by its index; outcards.Count is passed as
                        // the total.
                        OneCardShowLastAni(index, cardPanel.transform.Find("Panel"), outcards.Count);
                    }

                    index++;
                }
                // The play's animation runs once, for the whole play.
                if (islast == false)
                {
                    // An empty hand marks the last turn for the play animation.
                    bool isLastTurn = myCards.Count < 1;
                    MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAniTALVARIO(isLastTurn,
                        (outCardType == (int)CardGroupType.ROCKET ||
                         outCardType == (int)CardGroupType.BOMB_CARD),
                        new Vector3(-61.5f, -57f, 0),
                        outcardsTran, myoutCardEffTran,
                        outcards, "leftSeat", false, outCardType, chu7_anim, false);
                }

                // Rebuilding the layout here places the new cards before ties are shown and before
                // later callers read their positions.
                LayoutRebuilder.ForceRebuildLayoutImmediate(outcardsTran.GetComponent<RectTransform>());
                if (tieCount > 0)
                {
                    OutCardShowTie();
                }

                if (islast == false)
                {
                    if (isSkip == true)
                        return;

                    List<int> temp = new List<int>();
                    foreach (var card in sortCards)
                    {
                        // The voice is chosen from the server numbers, entry 1 of each pair.
                        temp.Add(card[1]);
                    }

                    // No play voice when ties are shown or for bomb type 5; soundBomb still plays
                    // on its own when it is non-empty.
                    if (tieCount == 0 && outBombType != 5)
                    {
                        buqiSound = TableVoiceHelper.ChuPai(TALVARIOManager.Instance.leftGender, temp, outCardType,
                            outBombType);
                        if (buqiSound != null)
                        {
                            SoundMgr.Instance.PlayVoice(buqiSound);
                        }
                    }

                    if (soundBomb != "")
                        SoundMgr.Instance.PlayVoice(soundBomb);
                }
            }
        }

        public IEnumerator ShowFinalWinLose(long finalWinLoseChip)
        {
            // Places the final chip popup 2 units above the out-card container and starts its fly;
            // with no played cards it logs an error and shows nothing. It yields once, so callers
            // can chain it as a coroutine.
            int childCount = outcardsTran.childCount;
            if (childCount > 0)
            {
                if (childCount > 9) childCount = 9;

                finalWinLoseFly.transform.position = outcardsTran.position + new Vector3(0, 2, 0);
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
            // After 1.068s the pass marker is shown unless the seat has gone idle in the meantime;
            // a later ShowOutOp call can still replace it.
            yield return new WaitForSeconds(1.068f);

            if (curStat == TALVARIOManager.ST_IDLE)
            {
                yield break;
            }

            ShowOutOp(buchuTrans);
        }

        void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            // Lays cards out in rows of 9. Each card's inner panel is offset by -43.8 per column
            // and +46.5 per row, tweened in X to rest+10, then snapped back to rest in 0.016s.
            // Example: index 10 is column 1, row 1, offset (-43.8, 46.5).
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;

            int cardsPerRow = 9;
            var tempX = index % cardsPerRow * -43.8f;
            var tempY = (index / cardsPerRow) * 46.5f;
            float _closeTime = 0.016f;
            // The X tween lasts 0.16 + (column - 1) * 0.016 seconds: index 0 gets 0.144s, index 3
            // gets 0.192s, index 10 gets 0.16s.
            var _time = 0.16f + (index % cardsPerRow) * _closeTime - _closeTime;


            _panel.localPosition = new Vector3(_panelPosX + tempX, _panelPosY + tempY, _panel.localPosition.z);
            // Cards past the first row stay hidden and wait 0.33s per row; their Y returns to rest
            // in 0.01s, and then they are shown.
            if (index >= cardsPerRow)
            {
                _panel.gameObject.SetActive(false);
                // DOKill first, so a repeated reveal does not leave older tweens competing over
                // the panel.
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX + 10, _time).SetEase(Ease.Linear).SetDelay(((index / cardsPerRow) * 0.33f))
                    .onComplete += () => { _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear); };
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay(((index / cardsPerRow) * 0.33f))
                    .onComplete += () => { _panel.gameObject.SetActive(true); };
                return;
            }

            _panel.DOKill();
            _panel.DOLocalMoveX(_panelPosX + 10, _time).SetEase(Ease.Linear)
                .onComplete += () => { _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear); };
        }

        //两种操作提示状态
        //1 ：现在出牌状态，显示闹钟
        //2：不出牌状态，显示不出
        void ShowOutOp(Transform curOp)
        {
            // Exactly the child equal to curOp is shown and every other child of ShowOps is
            // hidden; null, or a transform outside ShowOps, hides them all.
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
            // Shows the counter with the given number. At 1 or 2 cards the light turns on and the
            // count voice plays once per new value, so 2, 2, 1 plays it for 2 and then for 1. At 0
            // or 3 and up the light turns off and the count is just recorded.
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = (num).ToString();
            if (num > 0 && num < 3)
            {
                jingshidengObj.SetActive(true);
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    var vLeftCardSpk = TableVoiceHelper.BaoPai(TALVARIOManager.Instance.leftGender, num);
                    if (vLeftCardSpk != null)
                    {
                        SoundMgr.Instance.PlayVoice(vLeftCardSpk);
                    }
                }
            }
            else
            {
                localCardNumSave = num;
                jingshidengObj.SetActive(false);
            }
        }

        //为了洗牌
        public void UpdateJingshideng(int nowCardNum)
        {
            // Recording the count here means a following UpdateCardsNum with the same value stays
            // silent; this method only turns the light off, never on.
            localCardNumSave = nowCardNum;
            if (nowCardNum >= 3)
            {
                jingshidengObj.SetActive(false);
            }
        }

        public void OpreateAll(int selfOpTime)
        {
            // Gives the left seat the turn: clears its played cards, shows only the clock and
            // starts a countdown of selfOpTime from the current local time.
            ClearOutCards();
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        public int GetCurStat()
        {
            return curStat;
        }

        List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            // Reorders a play by type code: 4, 5 and 9 go to SortSandai, 10 to SortFeijiWithPair,
            // and 11 and 12 to SortSidai; any other type returns the same list instance, not a
            // copy.
            List<int> cards = new List<int>();
            if (outCardType == 4 || outCardType == 5 || outCardType == 9)
            {
                cards = TALVARIOCardHelper.SortSandai(outsortcards);
            }
            else if (outCardType == 10)
            {
                cards = TALVARIOCardHelper.SortFeijiWithPair(outsortcards);
            }
            else if (outCardType == 11 || outCardType == 12)
            {
                cards = TALVARIOCardHelper.SortSidai(outsortcards);
            }
            else
            {
                cards = outsortcards;
            }

            return cards;
        }
    }
}
