/*
 * Drives the local player's seat on the card table. Awake finds the child objects, recolours and
 * wires the call-score and pass buttons, and resets the seat to the waiting-for-ready state.
 * ShowOp and ShowOutOp each keep at most one child of their container active: ShowOp picks the
 * operation panel and ShowOutOp the "out" marker such as the pass mark. Table state comes in
 * through UpdateState or UpdateByTableSeat, and both record it in curStat. OutCardsFront can lay
 * out a play before the server replies and set preOutResponse, so the next OutCardsHandler call
 * keeps those cards and does not rebuild them. PassCardResponse treats a locally shown pass the
 * same way through prePassResponse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class TALVARIOMyPlayerComment : MonoBehaviour
    {
        // 桌子状态
        private const int STATE_WAIT_READY = 10;
        /// <summary>
        /// Seat state codes, compared against both TableSeat.state and curStat.
        /// </summary>
        private const int STATE_BUSY = 12;
        private const int STATE_WAIT_NEXT = 20;
        private const int STATE_WAIT_HANDOVERCARD = 21;

        // 牌型
        private const int CARD_TYPE_SHUNZI = 6;
        /// <summary>
        /// Card-type codes received as outCardType; only these two bomb types and the straight get
        /// special effects in OutCardsHandler.
        /// </summary>
        private const int CARD_TYPE_BOMB = 13;
        private const int CARD_TYPE_BIG_BOMB = 14;

        // 炸弹类型
        private const int BOMB_TYPE_KING = 2;
        /// <summary>
        /// Bomb-type codes received as outBombType. They choose the bomb effect prefab, and
        /// BOMB_TYPE_KING_ADD also turns off the normal play voice.
        /// </summary>
        private const int BOMB_TYPE_FIRE_WORKS = 3;
        private const int BOMB_TYPE_FIRE_WORKS_SPACE = 4;
        private const int BOMB_TYPE_KING_ADD = 5;

        // 事件
        private const int EVENT_SELF_CANT_AFFORD = 4201;
        /// <summary>
        /// Event ids sent through EventCenter: the first when the can't-afford panel opens, the
        /// second on every ShowOp call with a 0/1 flag.
        /// </summary>
        private const int EVENT_SELF_CANT_AFFORD_STATE = 4205;

        // 闹钟
        private GameObject naozhongObj;

        // 出的牌
        private Transform myOutCardsTran;
        private Transform myoutCardEffTran;
        private Transform fxUiPosTran; // 特效位置

        /// <summary>
        /// Stays -1 until Awake calls UpdateState(STATE_WAIT_READY). OutCardsHandler and ShowBuchu
        /// read it to decide whether to act.
        /// </summary>
        private int curStat = -1;

        // 操作按钮
        //叫分
        private Transform ops;
        #region 叫分
        private Transform callScoreOp;
        private Button call0Btn;
        private Button call1Btn;
        private Button call2Btn;
        private Button call3Btn;
        private GameObject call1GrayGo;
        private GameObject call2GrayGo;
        private Transform callScoreOpClockTrans;

        #endregion

        #region 出牌
        // 出牌操作 (不能不出)
        private Transform activeOp;
        private Button activeHintBtn;
        public Button activeOutCardBtn;
        private Transform activeOpClockTrans;

        // 出牌操作 (可以不出)
        private Transform unactiveOp;
        private Button unactivePassBtn;
        public Button unactiveHintBtn;
        public Button unactiveOutCardBtn;
        private Transform unactiveOpClockTrans;

        // 出牌操作 (吃不起)
        private Transform cantAffordOp;
        private Button cantAffordBtn;
        private Transform cantAffordOpClockTrans;
        #endregion
        // 要不起“不出”区
        private Transform outOps;
        /// <summary>
        /// A child of outOps, so showing it through ShowOutOp(buchuTrans) hides every other out
        /// marker.
        /// </summary>
        private Transform buchuTrans;
        private GameObject cardScoreRoot;
        public GameObject renshuTextGo;

        /// <summary>
        /// Initialised with Init(false) for per-hand scores, while finalWinLoseFly uses Init(true)
        /// for the settlement chips.
        /// </summary>
        private TALVARIOFlyScore flyScore;

        public TableClock tableClock;
        private TALVARIOFlyScore finalWinLoseFly;

        private SkeletonGraphic ske;
        /// <summary>
        /// The last remaining-card count seen by ShowLastCardsVoicexxx, kept so the same
        /// announcement is not played twice in a row.
        /// </summary>
        private int localCardNumSave = 0;

        //地主特效
        private Transform cartonPos;
        /// <summary>
        /// Anchor moved next to the last played card by GetKonglongSpineParent, in the same way
        /// GetSpineParent moves cartonPos.
        /// </summary>
        private Transform konglongPos;

        private Animator chu7_anim;

        private Vector3 _scale = new Vector3(0.9f, 0.9f, 0.9f);

        /// <summary>
        /// Every lookup must come before UpdateState at the end. UpdateState calls ShowOutOp,
        /// ShowOp and ClearOutCards, which use outOps, ops and myOutCardsTran, and it also toggles
        /// renshuTextGo.
        /// </summary>
        private void Awake()
        {
            // 出牌操作
            ops = transform.Find("OpParent");

            callScoreOp = ops.Find("CallScoreOp");
            call0Btn = callScoreOp.Find("BtnScore_0").GetComponent<Button>();
            call1Btn = callScoreOp.Find("BtnScore_1").GetComponent<Button>();
            call2Btn = callScoreOp.Find("BtnScore_2").GetComponent<Button>();
            call3Btn = callScoreOp.Find("BtnScore_3").GetComponent<Button>();
            call1GrayGo = callScoreOp.Find("BtnScore_1_gray").gameObject;
            call2GrayGo = callScoreOp.Find("BtnScore_2_gray").gameObject;
            callScoreOpClockTrans = callScoreOp.Find("Clock");

            cartonPos = transform.Find("cartonPos");
            konglongPos= transform.Find("konglongPos");
            ske = transform.Find("ske").GetComponent<SkeletonGraphic>();
            chu7_anim = transform.Find("DDZ_qiwangtie_chu7").GetComponent<Animator>();
            // 不能不出
            activeOp = ops.Find("PlayCardCanNotPassOp");
            activeHintBtn = activeOp.Find("BtnHint").GetComponent<Button>();
            activeOutCardBtn = activeOp.Find("BtnPlayCard").GetComponent<Button>();
            activeOpClockTrans = activeOp.Find("Clock");

            // 可以不出
            unactiveOp = ops.Find("PlayCardCanPassOp");
            unactivePassBtn = unactiveOp.Find("BtnPass").GetComponent<Button>();
            unactiveHintBtn = unactiveOp.Find("BtnHint").GetComponent<Button>();
            unactiveOutCardBtn = unactiveOp.Find("BtnPlayCard").GetComponent<Button>();
            unactiveOpClockTrans = unactiveOp.Find("Clock");

            cantAffordOp = ops.Find("CantAffordOp");
            cantAffordBtn = cantAffordOp.Find("BtnPass").GetComponent<Button>();
            cantAffordOpClockTrans = cantAffordOp.Find("Clock");
            // 人数
            renshuTextGo = transform.Find("renshuText").gameObject;
            renshuTextGo.SetActive(false);

            // 牌分
            cardScoreRoot = transform.Find("cardScoreRoot").gameObject;

            // 闹钟
            naozhongObj = transform.Find("Clock").gameObject;
            // The clock component is added at runtime, not taken from the prefab. It is
            // initialised once and later reparented under whichever panel is active by
            // SetClockParent.
            tableClock = naozhongObj.AddComponent<TableClock>();
            tableClock.Init();

            // 飞分
            flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<TALVARIOFlyScore>();
            flyScore.Init(false);

            //// 上次出的牌
            outOps = transform.Find("OutOps");
            buchuTrans = outOps.Find("buchu");

            myOutCardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff");
            // Found from the grandparent, so this object must sit two levels below a transform
            // that contains BottomParent/FxUiPos_My.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");

            // 最终飞输赢筹码
            finalWinLoseFly = transform.Find("FlyFinalChip").gameObject.TryAddComponent<TALVARIOFlyScore>();
            finalWinLoseFly.Init(true);

            // Hidden until OpreateNextCard calls SetClockParent, which turns it back on.
            naozhongObj.gameObject.SetActive(false);
            UpdateState(STATE_WAIT_READY);
            RegisterBtnsFunc();
            
            UpdateOperateBtn();
        }

        /// <summary>
        /// Recolours the button images through TableManager by looking each image up again by path.
        /// Pass, hint and the zero-score call are blue, play and the 1–3 score calls are yellow,
        /// and the gray variants are gray.
        /// </summary>
        private void UpdateOperateBtn()
        {
            Image hintImg1 = activeOp.Find("BtnHint").GetComponent<Image>();
            Image outCardImg1 = activeOp.Find("BtnPlayCard").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(hintImg1, "blue");
            TableManager.Instance.ChangeOperateBtn(outCardImg1, "yellow");
            
            Image passImg2 = unactiveOp.Find("BtnPass").GetComponent<Image>();
            Image hintImg2 = unactiveOp.Find("BtnHint").GetComponent<Image>();
            Image outCardImg2 = unactiveOp.Find("BtnPlayCard").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(passImg2, "blue");
            TableManager.Instance.ChangeOperateBtn(hintImg2, "blue");
            TableManager.Instance.ChangeOperateBtn(outCardImg2, "yellow");
            
            Image btn0Img1 = callScoreOp.Find("BtnScore_0").GetComponent<Image>();
            Image btn1Img1 = callScoreOp.Find("BtnScore_1").GetComponent<Image>();
            Image btn2Img1 = callScoreOp.Find("BtnScore_2").GetComponent<Image>();
            Image btn3Img1 = callScoreOp.Find("BtnScore_3").GetComponent<Image>();
            Image btn1GrayImg1 = callScoreOp.Find("BtnScore_1_gray").GetComponent<Image>();
            Image btn2GrayImg1 = callScoreOp.Find("BtnScore_2_gray").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(btn0Img1, "blue");
            TableManager.Instance.ChangeOperateBtn(btn1Img1, "yellow");
            TableManager.Instance.ChangeOperateBtn(btn2Img1, "yellow");
            TableManager.Instance.ChangeOperateBtn(btn3Img1, "yellow");
            TableManager.Instance.ChangeOperateBtn(btn1GrayImg1, "gray");
            TableManager.Instance.ChangeOperateBtn(btn2GrayImg1, "gray");
            
            Image passImg4 = cantAffordOp.Find("BtnPass").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(passImg4, "blue");
        }

        /// <summary>
        /// Each score button sends its own value (0 to 3) with the current room, table and seat.
        /// Pass and can't-afford share one handler, so both paths send the same message.
        /// </summary>
        private void RegisterBtnsFunc()
        {
            // call score
            call0Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, TALVARIOManager.Instance.tableInfo.tableId, TALVARIOManager.Instance.mySeatId);
            });
            call1Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, TALVARIOManager.Instance.tableInfo.tableId, TALVARIOManager.Instance.mySeatId);
            });
            call2Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(2, RoomMgr.Instance.curRoomId, TALVARIOManager.Instance.tableInfo.tableId, TALVARIOManager.Instance.mySeatId);
            });
            call3Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(3, RoomMgr.Instance.curRoomId, TALVARIOManager.Instance.tableInfo.tableId, TALVARIOManager.Instance.mySeatId);
            });

            // pass btn click
            Action passBtnClickAct = () =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");

                // 服务器规则下：不要的要埋，要大的要埋，直接关闭炸弹的超时效果
                TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(false, 0);

                // An empty card list is what the play message uses to mean a pass, sent together
                // with the manager's ccrc value.
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId, TALVARIOManager.Instance.tableInfo.tableId, TALVARIOManager.Instance.mySeatId, TALVARIOManager.Instance.ccrc);

                // Shows the pass at once and sets prePassResponse. When the server's pass arrives
                // later through OutCardsHandler, PassCardResponse(false) then only hides the
                // panels and does not replay the sound or effect.
                PassCardResponse(true);

            };

            unactivePassBtn.onClick.AddListener(() => passBtnClickAct());
            cantAffordBtn.onClick.AddListener(() => passBtnClickAct());
        }

        /// <summary>
        /// Clears all played cards and out markers. Unity's Destroy only takes effect at the end of
        /// the frame, so childCount and the indices stay stable through the loop, and
        /// SetActive(false) hides each card straight away.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp();
            for (var i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(myOutCardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// A mode of 1 becomes the true flag for the fly effect, and any other value becomes false.
        /// burstCount is passed on unchanged.
        /// </summary>
        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            StartCoroutine(flyScore.IEFlyScore(num, mode == 1, burstCount));
        }

        public void HideBuchu()
        {
            buchuTrans.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Returns the world position of the last child. With three cards out that is child index
        /// 2; with none it falls back to the container's own position. Score labels and landlord
        /// marks are placed from this.
        /// </summary>
        public Vector3 GetLastOutCardPosition()
        {
            int outCardChildCount = myOutCardsTran.childCount;
            Vector3 outPos;
            if (outCardChildCount > 0)
            {
                outPos = myOutCardsTran.GetChild(outCardChildCount - 1).position;
            }
            else
            {
                outPos = myOutCardsTran.position;
            }

            return outPos;
        }

        /// <summary>
        /// Rebuilds the seat from a full table snapshot, for example after a reconnect. Every state
        /// first hides the panels and markers and clears the played cards. Only STATE_WAIT_NEXT
        /// then restores more.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                case STATE_WAIT_READY:
                case STATE_BUSY:
                    ShowOutOp();
                    ShowOp();
                    ClearOutCards();
                    break;
                case STATE_WAIT_NEXT:
                    // 清空变量或者UI显示

                    ShowOutOp();
                    ShowOp();
                    ClearOutCards();

                    // 轮次开始的时候 不显示上家出的牌 其他情况显示
                    bool isNewTrick = TALVARIOManager.Instance.tableInfo.stat.isNewTrick;
                    bool isNewTrickCardSent = TALVARIOManager.Instance.tableInfo.stat.isNewTrickCardSent;
    
                    // 开局重连也画面需要过滤
                    if (isNewTrick && !isNewTrickCardSent)
                    {
                        break;
                    }

                    // 我是当前走牌者
                    if (TALVARIOManager.Instance.tableInfo.stat.nowop == TALVARIOManager.Instance.mySeatId)
                    {
                        OpreateNextCard(isNewTrick, TALVARIOManager.Instance.tableInfo.stat.opLeftTime, TALVARIOManager.Instance.canCatchCardsServer);
                        break;
                    }

                    // On a new trick that is not my turn, nothing is left on this seat to show.
                    if (isNewTrick)
                    {
                        break;
                    }

                    // 还可以跟牌 但是没有到我钱不显示上家的牌并且也没有刷新提示 需要跳过这个过滤
                    if (TALVARIOManager.Instance.tableInfo.stat.topseat != TALVARIOManager.Instance.mySeatId)
                    {
                        // 跟牌要求大过顶家
                        if (TALVARIOManager.Instance.tableInfo.stat.topseat == TALVARIOManager.Instance.leftSeatId)
                        {
                            if (TALVARIOManager.Instance.tableInfo.stat.nowop == TALVARIOManager.Instance.rightSeatId || TALVARIOManager.Instance.tableInfo.stat.nowop == TALVARIOManager.Instance.oppositeSeatId)
                            {
                                ShowOutOp(buchuTrans);
                            }
                        }
                        break;
                    }
                    // 显示顶家出的牌 需在这里设置逻辑 组牌顺序
                    foreach (List<int> innerlist in TALVARIOManager.Instance.tableInfo.stat.topSortCards)
                    {
                        int outValue = innerlist[1];
                        bool showOutValue = innerlist[1] != innerlist[0];

                        var cardObj = Instantiate(_cardPrefab_M, myOutCardsTran);

                        cardObj.transform.LocalNormalize();
                        cardObj.transform.localScale = TALVARIOManager.Instance.OUT_CARD_SCALE;

                        TALVARIOCardEndComponent card = cardObj.AddComponent<TALVARIOCardEndComponent>();
                        card.SetCardInfoByServerNum(innerlist[0], outValue, false, showOutValue);
                        card.SetAnDizhuShow(false);
                        card.SetDizhuShow(false);
                        card.SetGrayShow(false);
                    }
                    break;
            }
        }
        
        //第一次亮地主牌
        public void ShowGuangtouAnim()
        {
            ske.gameObject.SetActiveEx(true);
            ske.AnimationState.SetAnimation(0, "guangtou", false);
            GameCommon.DelayExecute(1.33f, obj =>
            {
                ske.gameObject.SetActiveEx(false);
            });
        }

        //出牌到桌上显示角标
        public void OutCardShowTie()
        {
            for (int i = 0; i < myOutCardsTran.childCount; i++) {
                myOutCardsTran.GetChild(i).GetComponent<TALVARIOCardEndComponent>().ShowTie(true);
            }
        }

        //亮地主牌 用于结算时候的角标位置
        public Transform GetSpineParent()
        {
            cartonPos.position = GetLastOutCardPosition();
            cartonPos.GetComponent<RectTransform>().anchoredPosition += new Vector2(80, -10);
            return cartonPos;
        }

        //亮地主牌 用于结算时候的角标位置
        public Transform GetKonglongSpineParent()
        {
            konglongPos.position = GetLastOutCardPosition();
            konglongPos.GetComponent<RectTransform>().anchoredPosition += new Vector2(80, -40);
            return konglongPos;
        }

        //亮地主牌 用于结算时候的角标位置
        public Vector3 GetOutCardPos()
        {
            cartonPos.GetComponent<RectTransform>().anchoredPosition = myOutCardsTran.GetComponent<RectTransform>().anchoredPosition+new Vector2(0, 50);
            return cartonPos.position;
        }

        public void ShowCardScore(int cardScore, int tie, int bomb, long tableMultiple)
        {
            StartCoroutine(ShowCardScoreIE(cardScore, tie, bomb, tableMultiple));
        }

        /// <summary>
        /// Shows up to three labels in slots obj1, obj2 and obj3, with no gaps: the card score,
        /// then the tie multiplier if above 1, then the bomb multiplier if above 1. For example,
        /// score 0, tie 2, bomb 3 puts the tie in obj1 and the bomb in obj2, while score 5, tie 1,
        /// bomb 2 puts the bomb in obj2.
        /// </summary>
        private IEnumerator ShowCardScoreIE(int cardScore, int tie = 0, int bomb = 0, long tableMultiple = 0)
        {
            cardScoreRoot.transform.position = GetLastOutCardPosition();
            cardScoreRoot.gameObject.SetActiveEx(true);
            Transform scoreTextRoot = cardScoreRoot.transform.Find("scoreRoot");

            if (cardScore != 0)
            {
                // 剩余分值
                var scoreObj = Instantiate(scoreTextRoot, cardScoreRoot.transform.Find("obj1"));
                // Each label is a copy of the scoreRoot template. It is shown only if its
                // UIRuntimeComponents can resolve a Text named "score"; otherwise that label and
                // its 0.1-second stagger are skipped.
                if (scoreObj.GetComponent<UIRuntimeComponents>().TryGetComponentByName("score", out Text ac))
                {
                    ac.text = $"+{cardScore.ToString()}";
                    scoreObj.gameObject.SetActiveEx(true);
                    scoreObj.DOMove(cardScoreRoot.transform.Find("obj1").position, 0.2f);
                    // Timeline per label: a 0.2 s move into its slot, a 1 s hold, a 0.3 s shrink
                    // to zero, and 0.1 s after the shrink starts, a glow flies off using
                    // tableMultiple.
                    Sequence s1 = DOTween.Sequence();
                    s1.AppendInterval(1f);
                    s1.AppendCallback(delegate
                    {
                        scoreObj.DOScale(0f, 0.3f);
                    });
                    s1.AppendInterval(0.1f);
                    s1.AppendCallback(delegate
                    {
                        TALVARIOTableFxCtrl.Instance._uiTableTALVARIO.DoFlyGuangDian(scoreObj, 0, true, false, null, tableMultiple, 0, false);
                    });
                    LayoutRebuilder.ForceRebuildLayoutImmediate(cardScoreRoot.GetComponent<RectTransform>());

                    // A short wait between labels so they appear one after another rather than all
                    // at once.
                    yield return new WaitForSeconds(0.1f);
                }
            }
            // 角标
            if (tie > 1)
            {
                Transform tieParent = cardScoreRoot.transform.Find("obj2");
                if (cardScore == 0)
                {
                    tieParent = cardScoreRoot.transform.Find("obj1");
                }
                var tieObj = Instantiate(scoreTextRoot, tieParent);
                if (tieObj.GetComponent<UIRuntimeComponents>().TryGetComponentByName("score", out Text Comps))
                {
                    Comps.text = $"x{tie.ToString()}";
                    tieObj.gameObject.SetActiveEx(true);
                    tieObj.DOMove(tieParent.position, 0.2f);
                    Sequence s2 = DOTween.Sequence();
                    s2.AppendInterval(1f);
                    s2.AppendCallback(delegate
                    {
                        tieObj.DOScale(0f, 0.3f);
                    });
                    s2.AppendInterval(0.1f);
                    s2.AppendCallback(delegate
                    {
                        TALVARIOTableFxCtrl.Instance._uiTableTALVARIO.DoFlyGuangDian(tieObj, 0, true, false, null, tableMultiple, 0, false);
                    });
                    LayoutRebuilder.ForceRebuildLayoutImmediate(cardScoreRoot.GetComponent<RectTransform>());

                    yield return new WaitForSeconds(0.1f);
                }
            }

            // 炸弹乘数
            if (bomb > 1)
            {
                Transform bombParent = cardScoreRoot.transform.Find("obj3");
                // A bomb label moves down to obj2 when either the score or the tie label is
                // missing, and to obj1 when both are missing.
                if (tie <= 1 || cardScore == 0)
                {
                    bombParent = cardScoreRoot.transform.Find("obj2");
                }

                if (tie <= 1 && cardScore == 0)
                {
                    bombParent = cardScoreRoot.transform.Find("obj1");
                }

                var bombObj = Instantiate(scoreTextRoot, bombParent);
                if (bombObj.GetComponent<UIRuntimeComponents>().TryGetComponentByName("score", out Text Comps))
                {
                    Comps.text = $"x{bomb.ToString()}";
                    bombObj.gameObject.SetActiveEx(true);
                    bombObj.DOMove(bombParent.position, 0.2f);
                    Sequence s3 = DOTween.Sequence();
                    s3.AppendInterval(1f);
                    s3.AppendCallback(delegate
                    {
                        bombObj.DOScale(0f, 0.3f);
                    });
                    s3.AppendInterval(0.1f);
                    s3.AppendCallback(delegate
                    {
                        TALVARIOTableFxCtrl.Instance._uiTableTALVARIO.DoFlyGuangDian(bombObj, 0, true, false, null, tableMultiple, 0, false);
                    });
                    LayoutRebuilder.ForceRebuildLayoutImmediate(cardScoreRoot.GetComponent<RectTransform>());

                    yield return new WaitForSeconds(0.1f);
                }
            }
            // About 2 seconds after the last label appears, the whole root is hidden; the label
            // tweens finish within that time.
            yield return new WaitForSeconds(2f);
            cardScoreRoot.gameObject.SetActiveEx(false); // 将子对象全部关闭

        }

        /// <summary>
        /// Only these three states change the UI; any other value is just stored in curStat.
        /// STATE_BUSY hides the panels, markers and clock but keeps the played cards on the table.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case STATE_WAIT_READY:
                    ShowOutOp();
                    ShowOp();
                    ClearOutCards();
                    renshuTextGo.SetActive(false);
                    break;

                case STATE_WAIT_HANDOVERCARD:
                    ShowOutOp();
                    ShowOp();
                    ClearOutCards();
                    renshuTextGo.SetActive(true);
                    break;

                case STATE_BUSY:
                    ShowOp();
                    ShowOutOp();
                    naozhongObj.SetActive(false);
                    break;
            }
        }

        public void GrayOutAllCard()
        {
            // The container scale is reset first, since the play animations may have changed it,
            // and then each card is grayed.
            myOutCardsTran.localScale = TALVARIOManager.Instance.OUT_CARD_SCALE;
            for (int j = 0; j < myOutCardsTran.childCount; j++)
                myOutCardsTran.GetChild(j).GetComponent<TALVARIOCardEndComponent>().SetGrayShow(true);
        }
        

        /// <summary>
        /// Handles the server's report of my play or pass. The islast path is the final reveal of
        /// leftover cards: it skips the state check, effects and voice, and grays the cards.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, List<int> myCards, List<TALVARIOCardEndgameClickable> mycardslist, GameObject _cardPrefab_M,
            int outCardType, int outBombType, string soundBomb = "", int bombLun = 0, int bombNumber = 0 ,bool islast = false, List<List<int>> sortCards = null, long tieCount = 0, int issvr = 1)
        {
            string soundFileName = "";

            // Live plays are only drawn while the seat is in STATE_WAIT_NEXT; the final reveal is
            // allowed in any state.
            if (curStat != STATE_WAIT_NEXT && !islast)
                return;

            var showMingAnim = false;
            // A null or empty list means a pass. PassCardResponse(false) either shows the pass or,
            // if it was already shown locally, only hides the panels.
            if (outcards == null || outcards.Count == 0)
            {
                ClearOutCards();
                ShowOutOp();
                // 显示不出
                if (!islast)
                {
                    PassCardResponse(false);
                }
            }
            else
            {
                // Reads and clears the flag set by OutCardsFront. When it was set, the predicted
                // cards stay as they are; only the effects, animation and sound below run.
                var isPreSame = preOutResponse;
                preOutResponse = false;
                // 非unity预制出牌 
                if (!isPreSame)
                {
                    ClearOutCards();
                    ShowOutOp();
                }

                ShowOp();
                // 顺子特效和音效
                if (!islast)
                {
                    switch (outCardType)
                    {
                        case CARD_TYPE_SHUNZI:
                            {
                                showMingAnim = true;
                                TALVARIOTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f);
                                SoundMgr.Instance.PlayVoice("shunzi");
                            }
                            break;
                        case CARD_TYPE_BOMB:
                        case CARD_TYPE_BIG_BOMB:
                            {
                                string boomEffectFx = "";
                                // The bomb prefab path depends on outBombType, and every value
                                // from BOMB_TYPE_KING_ADD upward shares one prefab. Any other bomb
                                // type passes an empty path to the bomb effect.
                                if (outBombType == BOMB_TYPE_FIRE_WORKS)
                                {
                                    boomEffectFx = "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_01.prefab";
                                }
                                else if (outBombType == BOMB_TYPE_FIRE_WORKS_SPACE)
                                {
                                    boomEffectFx = "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_03.prefab";
                                }
                                else if (outBombType == BOMB_TYPE_KING)
                                {
                                    boomEffectFx = "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_02.prefab";
                                }
                                else if (outBombType>= BOMB_TYPE_KING_ADD)
                                {
                                    boomEffectFx = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_use.prefab";
                                }
                                Transform bombParentTrans = this.transform.parent.parent.Find("EffectPool/BombParent");
                                TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombBoomFx(transform.parent.parent.Find("BottomParent/FxPai"), bombLun, bombNumber, outBombType, boomEffectFx, bombParentTrans, new Vector3(0, 40, 0), true);
                            }
                            break;
                    }
                }

                // For the final reveal, sortCards is rebuilt from outcards, pairing each number
                // with itself, and any value passed in is replaced. Otherwise callers must supply
                // sortCards, since the loops below iterate it.
                if (islast)
                {
                    sortCards = new List<List<int>>();
                    foreach (var num in outcards)
                    {
                        sortCards.Add(new List<int>() { num, num });
                    }
                }

                // 非unity预制出牌 
                if (!isPreSame)
                {
                    // 开始出牌逻辑
                    foreach (var innerlist in sortCards)
                    {
                        int outValue = innerlist[1];
                        var showOutValue = innerlist[1] != innerlist[0];

                        if (islast)
                        {
                            // In the reveal, only cards whose point equals
                            // TALVARIOCardAnalyser.WILD_3_POINT show their played-as value.
                            if (TALVARIOCardAnalyser.GetPointOfCard(innerlist[0]) == TALVARIOCardAnalyser.WILD_3_POINT)
                            {
                                showOutValue = true;
                            }
                            else
                            {
                                showOutValue = false;
                            }
                        }

                        // 出牌的值
                        foreach (var card in mycardslist)
                        {
                            if (innerlist[0] == card.cardnum)
                            {
                                if (issvr != 0 || card.IsSelected())
                                {
                                    if (card.gameObject.activeSelf)
                                    {
                                        var cardObj = Instantiate(_cardPrefab_M, myOutCardsTran);

                                        cardObj.transform.LocalNormalize();
                                        cardObj.transform.localScale = TALVARIOManager.Instance.OUT_CARD_SCALE;

                                        TALVARIOCardEndComponent cardcomp = cardObj.AddComponent<TALVARIOCardEndComponent>();
                                        cardcomp.SetCardInfoByServerNum(innerlist[0], outValue, false, showOutValue, islast);
                                        cardcomp.SetAnDizhuShow(false);
                                        cardcomp.SetDizhuShow(false);
                                        cardcomp.SetGrayShow(islast);

                                        card.gameObject.SetActive(false);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // True when this play empties my hand; the card effect receives it as its first
                // flag.
                bool lastCardIsNuke = myCards.Count < 1;

                MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAniTALVARIO(
                    lastCardIsNuke,
                    outCardType == CARD_TYPE_BOMB || outCardType == CARD_TYPE_BIG_BOMB,
                    new Vector3(0, 15, 0), myOutCardsTran, myoutCardEffTran,
                    outcards, "selfSeat", showMingAnim, outCardType, chu7_anim, isPreSame);
                // 出牌后调整LayoutGroup
                if (!isPreSame)
                {
                    // The layout is rebuilt only when new cards were added here; predicted cards
                    // were already laid out by OutCardsFront.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(myOutCardsTran.GetComponent<RectTransform>());
                }

                if (tieCount > 0)
                {
                    OutCardShowTie();
                }

                if (!islast)
                {
                    // The voice is chosen from the played-as values ([1]) rather than the server
                    // numbers, so wild cards are announced as the card they stand for.
                    List<int> outCardList2AudioPlayer = new List<int>();

                    foreach (var innerlist in sortCards)
                    {
                        outCardList2AudioPlayer.Add(innerlist[1]);
                    }

                    // 有破罩子不播放出牌音效
                    if (tieCount == 0 && outBombType != BOMB_TYPE_KING_ADD)
                    {
                        soundFileName = TableVoiceHelper.ChuPai(TALVARIOManager.Instance.myGender, outCardList2AudioPlayer, outCardType, outBombType);
                        if (soundFileName != null)
                            SoundMgr.Instance.PlayVoice(soundFileName);
                    }

                    // The bomb sound is played separately from the play voice, so a bomb can still
                    // be heard when the play voice is skipped.
                    if (soundBomb != "")
                    {
                        SoundMgr.Instance.PlayVoice(soundBomb);
                    }
                }
            }
        }
        
        /// <summary>
        /// Lays out the selected cards locally before the server confirms the play. If the pattern
        /// is null or its parsed values do not match outcards in count, it returns without drawing
        /// anything and leaves preOutResponse unchanged.
        /// </summary>
        public void OutCardsFront(List<int> outcards, TALVARIOCardPattern cardPattern, List<TALVARIOCardEndgameClickable> mycardslist, GameObject _cardPrefab_M, bool islast = false)
        {
            if (cardPattern == null)
                return;
            var parsedCards = cardPattern.GetRealCardValue();
            if (outcards.Count != parsedCards.Count)
                return;

            ClearOutCards();
            ShowOutOp();
            ShowOp();
            // 开始出牌逻辑
            for (var cIndex = 0; cIndex < outcards.Count; cIndex++)
            {
                // Only the count of outcards is used. Each entry's server number and played-as
                // value come from the parsed pattern at the same index.
                var innerlist = parsedCards[cIndex];

                var showOutValue = innerlist[1] != innerlist[0];

                // 出牌的值
                foreach (var card in mycardslist)
                {
                    if (innerlist[0] == card.cardnum)
                    {
                        if (card.IsSelected())
                        {
                            if (card.gameObject.activeSelf)
                            {
                                var cardObj = Instantiate(_cardPrefab_M, myOutCardsTran);

                                cardObj.transform.LocalNormalize();
                                cardObj.transform.localScale = TALVARIOManager.Instance.OUT_CARD_SCALE;

                                TALVARIOCardEndComponent cardcomp = cardObj.AddComponent<TALVARIOCardEndComponent>();
                                cardcomp.SetCardInfoByServerNum(innerlist[0], innerlist[1], false, showOutValue, islast);
                                cardcomp.SetAnDizhuShow(false);
                                cardcomp.SetDizhuShow(false);
                                cardcomp.SetGrayShow(islast);

                                card.gameObject.SetActive(false);
                                break;
                            }
                        }
                    }
                }
            }
            // 出牌后调整LayoutGroup
            LayoutRebuilder.ForceRebuildLayoutImmediate(myOutCardsTran.GetComponent<RectTransform>());

            // The container scale comes from GDYManager's OUT_CARD_SCALE. DOKill stops any tween
            // still running on the container before the play animation starts.
            myOutCardsTran.localScale = GDYManager.Instance.OUT_CARD_SCALE;
            myOutCardsTran.DOKill();
            MonoSingleton<DDZTableCardEff>.Instance.outCardsAniTALVARIO(myOutCardsTran, new Vector3(0, 15, 0));

            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();

            SoundMgr.Instance.PlayVoice("putongchupai");

            // Tells the next OutCardsHandler call to keep these cards and not clear and rebuild
            // them.
            preOutResponse = true;
        }

        /// <summary>
        /// Set when a pass was shown locally by the button handler, and cleared by the matching
        /// server pass.
        /// </summary>
        private bool prePassResponse = false;
        
        /// <summary>
        /// fromFront true means a local click: it clears markers and panels, plays the effect and
        /// voice, schedules the pass mark and sets the flag. A server pass with the flag set only
        /// hides the panels. A server pass without the flag runs the full display.
        /// </summary>
        public void PassCardResponse(bool fromFront)
        {
            if (!fromFront && prePassResponse)
            {
                ShowOp();
                prePassResponse = false;
                return;
            }
            else if (fromFront)
            {
                ShowOutOp();
            }
            
            ShowOp();
            
            TALVARIOTableFxCtrl.Instance.PlayFx_PlayQiaoZhuoZi("QIAO_ZHUO_ZI_PREFAB_MY", buchuTrans, 1);

            // 不要的音效
            var lord = TALVARIOManager.Instance.leftSeatId != TALVARIOManager.Instance.dizhuSeatId;
            var skip = TALVARIOManager.Instance.mySeatId != TALVARIOManager.Instance.dizhuSeatId;
            var yaobuqiSound = TableVoiceHelper.YaoBuQi(TALVARIOManager.Instance.myGender, lord, TALVARIOManager.Instance.topcards, skip);
            if (!String.IsNullOrEmpty(yaobuqiSound))
                SoundMgr.Instance.PlayVoice(yaobuqiSound);

            StartCoroutine(ShowBuchu());
            if (fromFront)
                prePassResponse = true;
        }

        /// <summary>
        /// The chip fly runs as its own coroutine, so this method yields once and returns without
        /// waiting for it. With no cards out there is nothing to anchor it to, so an error is
        /// logged instead.
        /// </summary>
        public IEnumerator ShowFinalWinLose(long finalWinLoseChip)
        {
            int outCardChildCount = myOutCardsTran.childCount;
            if (outCardChildCount > 0)
            {
                StartCoroutine(finalWinLoseFly.IEFlyScore(finalWinLoseChip, false, 0));
            }
            else
            {
                QDebug.LogError($"last card count 0!!!!!!");
            }

            yield return null;
        }

        /// <summary>
        /// The pass mark appears after a fixed 1.068-second delay. A reset to STATE_WAIT_READY in
        /// the meantime cancels it; other state changes do not.
        /// </summary>
        private IEnumerator ShowBuchu()
        {
            yield return new WaitForSeconds(1.068f);

            if (curStat == STATE_WAIT_READY)
            {
                yield break;
            }

            ShowOutOp(buchuTrans);
        }

        public int GetCurStat()
        {
            return curStat;
        }

        /// <summary>
        /// Hides the out markers and opens the panel for my turn. The clock moves under that panel
        /// and counts down selfOpTime from now. canCatchCards == 0 means nothing can beat the top
        /// play, so the can't-afford panel opens and EVENT_SELF_CANT_AFFORD is sent.
        /// </summary>
        public void OpreateNextCard(bool newRound, int selfOpTime, int canCatchCards)
        {
            ShowOutOp();
            // 刚开始或者是三带二一带二完成时，我才能出牌，设置为不能不出
            if (newRound)
            {
                ShowOp(activeOp);
                SetClockParent(activeOpClockTrans);
            }
            else
            {
                if (canCatchCards==0)
                {
                    ShowOp(cantAffordOp);
                    SetClockParent(cantAffordOpClockTrans);
                    EventCenter.Instance.SendEvent(EVENT_SELF_CANT_AFFORD);
                }
                else
                {
                    ShowOp(unactiveOp);
                    SetClockParent(unactiveOpClockTrans);
                }
            }

            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Activates only curOp among the children of ops; null hides them all. Every call,
        /// including a hide-all, sends EVENT_SELF_CANT_AFFORD_STATE with 1 when the can't-afford
        /// panel is the one shown and 0 otherwise.
        /// </summary>
        private void ShowOp(Transform curOp = null)
        {
            for (int i = 0; i < ops.childCount; i++)
            {
                if (curOp == ops.GetChild(i))
                {
                    ops.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    ops.GetChild(i).gameObject.SetActive(false);
                }
            }

            int isL = (curOp == cantAffordOp) ? 1 : 0;
            
            EventCenter.Instance.SendEvent(EVENT_SELF_CANT_AFFORD_STATE,isL);
        }

        /// <summary>
        /// The same one-active-child rule as ShowOp, applied to the out markers, without sending
        /// any event.
        /// </summary>
        private void ShowOutOp(Transform curOp = null)
        {
            for (int i = 0; i < outOps.childCount; i++)
            {
                if (curOp == outOps.GetChild(i))
                {
                    outOps.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    outOps.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// SetParent keeps the world position, so the local y kept here is the clock's current
        /// height in the new parent's space. Local x and z are then reset to 0 to centre it on the
        /// panel's clock slot.
        /// </summary>
        private void SetClockParent(Transform parent)
        {
            naozhongObj.SetActive(true);
            naozhongObj.transform.SetParent(parent);
            var y = naozhongObj.transform.localPosition.y;
            naozhongObj.transform.localPosition = new Vector3(0, y, 0);
        }

        /// <summary>
        /// Announces a count of 1 or 2 only when it differs from the last stored count. Any other
        /// count is stored too, so a later 1 or 2 plays again. For example, 2, 2, 1 plays twice,
        /// for 2 and then for 1.
        /// </summary>
        public void ShowLastCardsVoicexxx(int num)
        {
            if (num > 0 && num < 3)
            {
                if (num != localCardNumSave)//这里播放过后还是会卡的 有一句 会重复播
                {
                    localCardNumSave = num;
                    String sound = TableVoiceHelper.BaoPai(TALVARIOManager.Instance.myGender, num);
                    if (sound != null)
                    {
                        SoundMgr.Instance.PlayVoice(sound);
                    }
                }
            }
            else
            {
                localCardNumSave = num;
            }
        }

        /// <summary>
        /// Plays the announcement every time it is called with 1 or 2, with no repeat check.
        /// </summary>
        public void ShowLastCardsVoice(int num)
        {
            if (num > 0 && num < 3)//提示为1张或者2张
            {
                {
                    String sound = TableVoiceHelper.BaoPai(TALVARIOManager.Instance.myGender, num);
                    if (sound != null)
                    {
                        SoundMgr.Instance.PlayVoice(sound);
                    }
                }
            }
        }

        /// <summary>
        /// Set by OutCardsFront and read then cleared by OutCardsHandler; it is public, so other
        /// code can also read or reset it.
        /// </summary>
        public bool preOutResponse = false;
    }
}
