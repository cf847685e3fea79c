/*
 * Drives the local seat's part of a card table UI. Awake finds its child transforms by fixed
 * names, adds click sounds to the buttons, and resets the seat to the wait-start state.
 * UpdateState and UpdateByTableSeat store curStat and switch the op panels and the out-op marker
 * through ShowOp and ShowOutOp; each of these activates at most one child and hides its siblings.
 * OutCardsHandler and UpdateByTableSeat create played cards under myOutCardsTran.
 * GetLastOutCardPosition, ShowCardScore and the spine-parent getters then read those cards for
 * placement. OpreateNextCard moves the shared clock into the chosen panel and starts its
 * countdown, using table data read from the TALVARIOManager singleton.
 */
#region using
using DG.Tweening;
using QFramework;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Sequence = DG.Tweening.Sequence;
using LitJson;
using DDZ.Table;
using DDZ.UI;
using Spine.Unity;
using DDZ;
#endregion

namespace DDZ
{
    /// <summary>
    /// Needs children named OpParent, Clock, FlyScore, FlyFinalChip, OutOps, outCardList,
    /// outCardEff, cartonPos, konglongPos, ske, renshuText and cardScoreRoot. It also needs a
    /// grandparent holding BottomParent/FxUiPos_My. Awake looks all of these up by name, so a
    /// renamed child ends Awake with a NullReferenceException.
    /// </summary>
    public class GuideTALVARIOMyPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Serialized, but Awake overwrites any inspector value with the child named Clock.
        /// </summary>
        [SerializeField]
        private GameObject naozhongObj;

        /// <summary>
        /// Holds the card objects currently shown as this seat's play; the position of its last
        /// child anchors the score popups and the spine parents.
        /// </summary>
        private Transform myOutCardsTran;
        /// <summary>
        /// Passed to ShowOutCardAniTALVARIO together with myOutCardsTran as the effect container.
        /// </summary>
        private Transform myoutCardEffTran;
        /// <summary>
        /// Found two levels up the hierarchy; used as the parent of the effect played when
        /// outCardType is 6.
        /// </summary>
        private Transform fxUiPosTran;

        /// <summary>
        /// Stays hidden except while ShowCardScoreIE runs; its children obj1, obj2 and obj3 are the
        /// popup slots, filled in order.
        /// </summary>
        private GameObject cardScoreRoot;

        //op
        Transform ops;

        #region CallScoreOp
        Transform callScoreOp;
        private Button call0Btn;
        private Button call1Btn;
        private Button call2Btn;
        private Button call3Btn;
        private GameObject call1GrayGo;
        private GameObject call2GrayGo;
        Transform callScoreOpClockTrans;
        #endregion

        #region PlayCardCanNotPassOp
        /// <summary>
        /// Panel used when a new trick starts and the seat must play, so it has no pass button.
        /// </summary>
        Transform activeOp;
        private Button activeHintBtn;
        public Button activeOutCardBtn;
        Transform activeOpClockTrans;
        #endregion

        #region PlayCardCanPassOp
        /// <summary>
        /// Panel used when following another seat's play and canCatchCards is nonzero, so passing
        /// is allowed.
        /// </summary>
        Transform unactiveOp;
        private Button unactivePassBtn;
        public Button unactiveHintBtn;
        public Button unactiveOutCardBtn;
        Transform unactiveOpClockTrans;
        #endregion

        #region CantAffordOp
        /// <summary>
        /// Panel used when canCatchCards is 0; ShowOp reports state 1 to listeners only while this
        /// panel is the one shown.
        /// </summary>
        Transform cantAffordOp;
        private Button cantAffordBtn;
        Transform cantAffordOpClockTrans;
        #endregion

        #region OutOps
        /// <summary>
        /// Holds the markers shown beside the seat after it acts; buchuTrans is the only child this
        /// class ever activates.
        /// </summary>
        Transform outOps;
        Transform buchuTrans;
        #endregion

        #region RenShuOp
        /// <summary>
        /// Shown only in the TS_RENSHU state and hidden by the TS_WAITSTART state.
        /// </summary>
        public GameObject renshuTextGo;
        #endregion

        /// <summary>
        /// Added at runtime to naozhongObj; OpreateNextCard restarts its countdown each time the
        /// seat gets a turn.
        /// </summary>
        public TableClock tableClock;
        TALVARIOFlyScore flyScore;
        /// <summary>
        /// A second flyer that differs from flyScore by the flag passed to Init; ShowFinalWinLose
        /// drives it.
        /// </summary>
        TALVARIOFlyScore finalWinLoseFly;

        /// <summary>
        /// Stays -1 only until Awake calls UpdateState; OutCardsHandler and ShowBuchu compare it
        /// against the table states to decide whether to act.
        /// </summary>
        private int curStat = -1;
        UnityEngine.Vector3 _scale = new UnityEngine.Vector3(0.9f, 0.9f, 0.9f);

        /// <summary>
        /// The order in Awake matters: UpdateState and ShowOp at the end read ops, outOps,
        /// myOutCardsTran and renshuTextGo, so every lookup must run before them.
        /// </summary>
        void Awake()
        {
            //op初始化
            ops = transform.Find("OpParent");
            callScoreOp = ops.Find("CallScoreOp");
            call0Btn = callScoreOp.Find("BtnScore_0").GetComponent<Button>();
            call1Btn = callScoreOp.Find("BtnScore_1").GetComponent<Button>();
            call2Btn = callScoreOp.Find("BtnScore_2").GetComponent<Button>();
            call3Btn = callScoreOp.Find("BtnScore_3").GetComponent<Button>();
            call1GrayGo = callScoreOp.Find("BtnScore_1_gray").gameObject;
            call2GrayGo = callScoreOp.Find("BtnScore_2_gray").gameObject;
            callScoreOpClockTrans = callScoreOp.Find("Clock");
            // cartonPos and konglongPos are declared further down next to their getters; they are
            // moved on demand to sit beside the last played card.
            cartonPos = base.transform.Find("cartonPos");
            konglongPos = base.transform.Find("konglongPos");

            ske = base.transform.Find("ske").GetComponent<SkeletonGraphic>();
            chu7_anim = transform.Find("DDZ_qiwangtie_chu7").GetComponent<Animator>();

            activeOp = ops.Find("PlayCardCanNotPassOp");
            activeHintBtn = activeOp.Find("BtnHint").GetComponent<Button>();
            activeOutCardBtn = activeOp.Find("BtnPlayCard").GetComponent<Button>();
            activeOpClockTrans = activeOp.Find("Clock");

            unactiveOp = ops.Find("PlayCardCanPassOp");
            unactivePassBtn = unactiveOp.Find("BtnPass").GetComponent<Button>();
            unactiveHintBtn = unactiveOp.Find("BtnHint").GetComponent<Button>();
            unactiveOutCardBtn = unactiveOp.Find("BtnPlayCard").GetComponent<Button>();
            unactiveOpClockTrans = unactiveOp.Find("Clock");

            cantAffordOp = ops.Find("CantAffordOp");
            cantAffordBtn = cantAffordOp.Find("BtnPass").GetComponent<Button>();
            cantAffordOpClockTrans = cantAffordOp.Find("Clock");

            renshuTextGo = transform.Find("renshuText").gameObject;
            renshuTextGo.SetActive(false);

            //牌分初始化
            cardScoreRoot = transform.Find("cardScoreRoot").gameObject;

            naozhongObj = transform.Find("Clock").gameObject;
            // AddComponent runs on every Awake, and Init must run before OpreateNextCard calls
            // PlayCountdown.
            tableClock = naozhongObj.AddComponent<TableClock>();
            tableClock.Init();

            flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<TALVARIOFlyScore>();
            flyScore.Init(false);

            //outcards
            outOps = transform.Find("OutOps");
            buchuTrans = outOps.Find("buchu");
            myOutCardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff");
            // Depends on this object having a parent and a grandparent; if either is missing,
            // Awake throws here.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");

            finalWinLoseFly = transform.Find("FlyFinalChip").gameObject.TryAddComponent<TALVARIOFlyScore>();
            finalWinLoseFly.Init(true);

            // The clock stays hidden until SetClockParent reparents it into a panel and activates
            // it.
            naozhongObj.gameObject.SetActive(false);
            // Resets the panels, markers and out cards, and also sends the YBQ event with state 0
            // through ShowOp.
            UpdateState(CommonDefine.TS_WAITSTART);
            RegisterBtnsFunc();
        }

        /// <summary>
        /// These listeners only play the click sound. The pass and cannot-afford buttons also
        /// switch off the bomb standby effect. The play and hint buttons of the two play panels get
        /// no listener here.
        /// </summary>
        private void RegisterBtnsFunc()
        {
            call0Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
            });

            call1Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
            });

            call2Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
            });

            call3Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
            });

            unactivePassBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // Passing ends any bomb standby effect that is showing for this seat.
                TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(false);
            });

            cantAffordBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(false);
            });
        }

        /// <summary>
        /// Plays the named animation once on track 0 and hides the skeleton after a fixed 1.33 s,
        /// whatever the clip's real length.
        /// </summary>
        public void ShowGuangtouAnim()
        {
            ske.gameObject.SetActiveEx(true);
            ske.AnimationState.SetAnimation(0, "guangtou", false);
            GameCommon.DelayExecute(1.33f, ags =>
                {
                    ske.gameObject.SetActiveEx(false);
                });
        }

        /// <summary>
        /// Destroy takes effect at the end of the frame, so childCount stays the same during the
        /// loop and every child is visited. SetActive(false) hides each card at once. Until the
        /// frame ends, childCount and GetLastOutCardPosition still see these cards.
        /// </summary>
        public void ClearOutCards()
        {
            // Also hides the buchu marker, so clearing the play leaves no leftover pass sign.
            ShowOutOp(null);
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).gameObject.SetActive(false);
                UnityEngine.Object.Destroy(myOutCardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// 飘分并修改筹码数量
        /// </summary>
        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            // Only mode 1 maps to true; any other mode, such as 0 or 2, passes false to the flyer.
            StartCoroutine(flyScore.IEFlyScore(num, mode == 1, burstCount));
        }

        /// <summary>
        /// 获得最后一张牌的位置
        /// </summary>
        public Vector3 GetLastOutCardPosition()
        {
            // With 3 cards shown this reads child index 2. With none, it falls back to the
            // container's own world position.
            int lastCardIdx = myOutCardsTran.childCount;
            Vector3 pos;
            if (lastCardIdx > 0)
            {
                pos = myOutCardsTran.GetChild(lastCardIdx - 1).position;
            }
            else
            {
                pos = myOutCardsTran.position;
            }
            return pos;
        }

        /// <summary>
        /// 通过TableSeat状态更新出牌状态
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
        {
            // Stored before the switch so that a following OutCardsHandler call sees the new state
            // in its guard.
            curStat = tseat.state;
            // States not listed here, such as TS_RENSHU, only update curStat and leave the panels
            // as they are.
            switch (tseat.state)
            {
                case CommonDefine.TS_WAITSTART:
                case CommonDefine.TS_WAITCALL:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    break;
                case CommonDefine.TS_WAITOUT:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();

                    bool isNewTrick = MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.isNewTrick;
                    bool isNewTrickCardSent = MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.isNewTrickCardSent;

                    // A new trick whose first card has not been sent yet keeps every panel hidden.
                    if (isNewTrick && !isNewTrickCardSent)//not
                    {
                        break;
                    }

                    // When the turn is still this seat's, the op panel is rebuilt with the
                    // server's remaining time and canCatchCardsServer.
                    if (MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.nowop == MonoSingleton<TALVARIOManager>.Instance.mySeatId)//如果还轮到自己操作
                    {
                        OpreateNextCard(isNewTrick, MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.opLeftTime, MonoSingleton<TALVARIOManager>.Instance.canCatchCardsServer);
                    }
                    else//别人已经出牌 或者 新的一轮刚开始
                    {
                        // When a trick is in progress, this seat's own top play is recreated.
                        // Another seat's play only decides whether the buchu marker shows.
                        if (!isNewTrick)//not新的一轮刚开始
                        {
                            if (MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.topseat == MonoSingleton<TALVARIOManager>.Instance.mySeatId)//自己出的牌
                            {
                                // Each entry pairs item[0], the card number used to build the
                                // card, with item[1], the number passed as out_fsn. Differing
                                // values mark the card as astrict. For example, [x, x] gives false
                                // and [x, y] gives true.
                                foreach (var item in MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.topSortCards)
                                {
                                    TALVARIOCardEndComponent cardscript;
                                    int out_fsn = item[1];
                                    bool out_is_astrict = item[1] != item[0] ? true : false;

                                    GameObject parentgo = myOutCardsTran.gameObject;
                                    GameObject go = GameObject.Instantiate(_cardPrefab_M, parentgo.transform);
                                    go.transform.LocalNormalize();
                                    // LocalNormalize runs first so the scale set here replaces the
                                    // normalized value.
                                    go.transform.localScale = MonoSingleton<TALVARIOManager>.Instance.OUT_CARD_SCALE;

                                    cardscript = go.AddComponent<TALVARIOCardEndComponent>();
                                    // The last argument is false because this path rebuilds a live
                                    // play, not a final hand.
                                    cardscript.SetCardInfoByServerNum(item[0], out_fsn, false, out_is_astrict, false);
                                    cardscript.SetAnDizhuShow(false);
                                    cardscript.SetDizhuShow(false);
                                    cardscript.SetGrayShow(false);
                                }
                            }
                            else//别人出的牌
                            {
                                if (MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.topseat == MonoSingleton<TALVARIOManager>.Instance.leftSeatId
                                    && MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.nowop == MonoSingleton<TALVARIOManager>.Instance.rightSeatId
                                    && MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.nowop == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
                                {
                                    ShowOutOp(buchuTrans);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        private Transform cartonPos;
        private Transform konglongPos;
        /// <summary>
        /// The card's world position is copied first. The anchored offset is then added on top, so
        /// the result is shifted from the card, for example a card at anchored (200, 0) gives (280,
        /// -10).
        /// </summary>
        public Transform GetSpineParent()
        {
            cartonPos.position = GetLastOutCardPosition();
            cartonPos.GetComponent<RectTransform>().anchoredPosition += new Vector2(80, -10);
            return cartonPos;
        }
        /// <summary>
        /// Same placement as GetSpineParent but 40 units lower instead of 10, using konglongPos.
        /// </summary>
        public Transform GetKonglongSpineParent()
        {
            konglongPos.position = GetLastOutCardPosition();
            konglongPos.GetComponent<RectTransform>().anchoredPosition += new Vector2(80, -40);
            return konglongPos;
        }

        /// <summary>
        /// Copies an anchoredPosition between two RectTransforms, so the point is 50 units above
        /// the container only when both share a parent and anchors. This moves cartonPos, but the
        /// next GetSpineParent call sets it again.
        /// </summary>
        public Vector3 GetOutCardPos()
        {
            cartonPos.GetComponent<RectTransform>().anchoredPosition = myOutCardsTran.GetComponent<RectTransform>().anchoredPosition + new Vector2(0, 50);
            return cartonPos.position;
        }

        /// <summary>
        /// 显示牌分特效
        /// </summary>
        public void ShowCardScore(int cardScore, int tie, int bomb, long tableMultiple)
        {
            // Runs on this MonoBehaviour. Deactivating the GameObject stops it midway and leaves
            // cardScoreRoot active.
            StartCoroutine(ShowCardScoreIE(cardScore, tie, bomb, tableMultiple));
        }

        /// <summary>
        /// Shows up to three popups: "+score" when cardScore is nonzero, "x" tie when tie &gt; 1,
        /// and "x" bomb when bomb &gt; 1. Each fills the first free slot. Each popup is a clone of
        /// scoreRoot that moves to its slot, waits 1 s, shrinks and then flies away.
        /// </summary>
        IEnumerator ShowCardScoreIE(int cardScore, int tie = 0, int bomb = 0, long tableMultiple = 0)
        {
            cardScoreRoot.transform.position = GetLastOutCardPosition();
            cardScoreRoot.gameObject.SetActiveEx(true);
            Transform scoreTextRoot = cardScoreRoot.transform.Find("scoreRoot");

            if (cardScore != 0)
            {
                Transform scoreObj = GameObject.Instantiate(scoreTextRoot, cardScoreRoot.transform.Find("obj1"));
                Text scoreText;
                if (scoreObj.GetComponent<UIRuntimeComponents>().TryGetComponentByName("score", out scoreText))
                {
                    scoreText.text = string.Format("+{0}", cardScore.ToString());
                    scoreObj.gameObject.SetActiveEx(true);
                    scoreObj.DOMove(cardScoreRoot.transform.Find("obj1").position, 0.2f);
                    // The callbacks start tweens without waiting for them, so the fly-away starts
                    // 1.1 s in while the 0.3 s shrink is still running.
                    Sequence seq = DOTween.Sequence();
                    seq.AppendInterval(1f);
                    seq.AppendCallback(() =>
                    {
                        scoreObj.DOScale(0, 0.3f);
                    });
                    seq.AppendInterval(0.1f);
                    seq.AppendCallback(() =>
                    {
                        TALVARIOTableFxCtrl.Instance._guideUITableTALVARIO.DoFlyGuangDian(scoreObj, 0, true, false, null, tableMultiple, 0, false);
                    });
                    // The rebuild lays out the slots before the next popup is placed. The 0.1 s
                    // wait staggers the popups.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(cardScoreRoot.GetComponent<RectTransform>());
                    yield return new WaitForSeconds(0.1f);
                }
            }
            if (tie > 1)        // 4张或两张炸算1倍，不显示
            {
                Transform parent = cardScoreRoot.transform.Find("obj2");
                // With no score popup, the tie popup moves up into obj1.
                if (cardScore == 0)
                {
                    parent = cardScoreRoot.transform.Find("obj1");
                }
                Transform tieObj = GameObject.Instantiate(scoreTextRoot, parent);
                Text tieText;
                if (tieObj.GetComponent<UIRuntimeComponents>().TryGetComponentByName("score", out tieText))
                {
                    tieText.text = string.Format("x{0}", tie.ToString());
                    tieObj.gameObject.SetActiveEx(true);
                    tieObj.DOMove(parent.position, 0.2f);
                    Sequence seq = DOTween.Sequence();
                    seq.AppendInterval(1f);
                    seq.AppendCallback(() =>
                    {
                        tieObj.DOScale(0, 0.3f);
                    });
                    seq.AppendInterval(0.1f);
                    seq.AppendCallback(() =>
                    {
                        TALVARIOTableFxCtrl.Instance._guideUITableTALVARIO.DoFlyGuangDian(tieObj, 0, true, false, null, tableMultiple, 0, false);
                    });
                    LayoutRebuilder.ForceRebuildLayoutImmediate(cardScoreRoot.GetComponent<RectTransform>());
                    yield return new WaitForSeconds(0.1f);
                }
            }
            if (bomb > 1)     // 普通炸不显示倍数，显示特殊炸
            {
                Transform parent = cardScoreRoot.transform.Find("obj3");
                // Slot choice examples: score 5, tie 2 puts the bomb in obj3. Score 5, tie 1 puts
                // it in obj2. Score 0, tie 2 puts it in obj2. Score 0, tie 1 puts it in obj1.
                if (tie <= 1 || cardScore == 0)
                {
                    parent = cardScoreRoot.transform.Find("obj2");
                }
                if (tie <= 1 && cardScore == 0)
                {
                    parent = cardScoreRoot.transform.Find("obj1");
                }
                Transform bombObj = GameObject.Instantiate(scoreTextRoot, parent);
                Text bombText;
                if (bombObj.GetComponent<UIRuntimeComponents>().TryGetComponentByName("score", out bombText))
                {
                    bombText.text = string.Format("x{0}", bomb.ToString());
                    bombObj.gameObject.SetActiveEx(true);
                    bombObj.DOMove(parent.position, 0.2f);
                    Sequence seq = DOTween.Sequence();
                    seq.AppendInterval(1f);
                    seq.AppendCallback(() =>
                    {
                        bombObj.DOScale(0, 0.3f);
                    });
                    seq.AppendInterval(0.1f);
                    seq.AppendCallback(() =>
                    {
                        TALVARIOTableFxCtrl.Instance._guideUITableTALVARIO.DoFlyGuangDian(bombObj, 0, true, false, null, tableMultiple, 0, false);
                    });
                    LayoutRebuilder.ForceRebuildLayoutImmediate(cardScoreRoot.GetComponent<RectTransform>());
                    yield return new WaitForSeconds(0.1f);
                }
            }
            // The hide waits 2 s after the last popup; the tween sequences run on their own
            // timeline and are not awaited.
            yield return new WaitForSeconds(2);
            cardScoreRoot.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// 改变状态
        /// </summary>
        public void UpdateState(int state)
        {
            // Unlike UpdateByTableSeat, TS_WAITSTART and TS_RENSHU set renshuTextGo, and
            // TS_WAITCALL hides the clock without clearing cards. TS_WAITOUT only records curStat.
            curStat = state;
            switch (state)
            {
                case CommonDefine.TS_WAITSTART:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    renshuTextGo.SetActive(false);
                    break;
                case CommonDefine.TS_RENSHU:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    renshuTextGo.SetActive(true);
                    break;
                case CommonDefine.TS_WAITCALL:
                    ShowOp(null);
                    ShowOutOp(null);
                    naozhongObj.SetActive(false);
                    break;
                case CommonDefine.TS_WAITOUT:
                    break;
            }
        }

        /// <summary>
        /// 全部灰化
        /// </summary>
        public void GrayOutAllCard()
        {
            // Scales the container itself to OUT_CARD_SCALE, on top of each card's own local
            // OUT_CARD_SCALE.
            myOutCardsTran.localScale = MonoSingleton<TALVARIOManager>.Instance.OUT_CARD_SCALE;

            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                // Every child must carry TALVARIOCardEndComponent; both paths that create out
                // cards add it.
                myOutCardsTran.GetChild(i).GetComponent<TALVARIOCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Handles one action of this seat. An empty or null outcards is a pass. With islast false,
        /// a play is shown only in TS_WAITOUT and gets effects and voice. With islast true, the
        /// remaining hand is laid out grayed with no state check. Played cards are moved from the
        /// hand list into myOutCardsTran.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, List<int> myCards, List<TALVARIOCardEndgameClickable> mycardslist, GameObject _cardPrefab_M, int outCardType, int outBombType, string soundBomb = "", int bombLun = 0, int bombNumber = 0, bool islast = false, int issvr = 1, List<List<int>> sortCards = null, long tieCount = 0)
        {

            string voice = "";
            bool nulvociing = false;
            // Blocks late or duplicate actions once the seat has left TS_WAITOUT. Final-hand
            // display bypasses this check.
            if (curStat != CommonDefine.TS_WAITOUT && !islast)
            {
                return;
            }

            bool is2AAB = false;

            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);
                if (!islast)
                {
                    // The knock effect plays at the buchu marker's spot. The marker itself appears
                    // later through ShowBuchu.
                    TALVARIOTableFxCtrl.Instance.PlayFx_PlayQiaoZhuoZi("QIAO_ZHUO_ZI_PREFAB_MY", buchuTrans, 1);

                    // topunlord is true when the left seat is not the dizhu seat; bottomunlord is
                    // true when this seat is not.
                    bool topunlord = !(MonoSingleton<TALVARIOManager>.Instance.leftSeatId == MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId);
                    bool bottomunlord = !(MonoSingleton<TALVARIOManager>.Instance.mySeatId == MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId);

                    voice = TableVoiceHelper.YaoBuQi(MonoSingleton<TALVARIOManager>.Instance.myGender, topunlord, MonoSingleton<TALVARIOManager>.Instance.topcards, bottomunlord);
                    if (voice != null)
                    {
                        SoundMgr.Instance.PlayVoice(voice);
                    }

                    ShowOp(null);

                    StartCoroutine(ShowBuchu());
                }
            }
            else
            {
                ShowOutOp(null);
                ShowOp(null);

                if (!islast)
                {
                    // For outCardType 13 or 14, outBombType picks the effect prefab: 2, 3 and 4
                    // each have their own, and 5 or more share one. Any other value leaves bombAni
                    // empty, but the call below still runs.
                    if (outCardType == 13 || outCardType == 14)
                    {
                        string bombAni = "";
                        if (outBombType == 3)
                        {
                            bombAni = "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_01.prefab";
                        }
                        else if (outBombType == 4)
                        {
                            bombAni = "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_03.prefab";
                        }
                        else if (outBombType == 2)
                        {
                            bombAni = "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_02.prefab";
                        }
                        else if (outBombType >= 5)
                        {
                            bombAni = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_use.prefab";
                        }
                        Transform boomParent = transform.parent.parent.Find("EffectPool/BombParent");
                        TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombBoomFx(transform.parent.parent.Find("BottomParent/FxPai"), bombLun, bombNumber, outBombType, bombAni, boomParent, new Vector3(0, 40, 0), true);
                    }
                    else if (outCardType == 6)
                    {
                        // Only outCardType 6 sets is2AAB, which is then forwarded to
                        // ShowOutCardAniTALVARIO.
                        is2AAB = true;
                        TALVARIOTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran);
                        SoundMgr.Instance.PlayVoice("shunzi");
                    }
                }

                // For a final hand, each card becomes the pair [c, c], so out_fsn equals the card
                // and astrict is taken from the card's point below. Otherwise sortCards must be
                // non-null, or the loop below throws.
                if (islast)
                {
                    sortCards = new List<List<int>>();
                    foreach (var item in outcards)
                    {
                        sortCards.Add(new List<int>() { item, item });
                    }
                }

                foreach (var item in sortCards)
                {
                    int out_fsn = item[1];
                    bool out_is_astrict = item[1] != item[0] ? true : false;

                    if (islast)
                    {
                        // In a final hand, only cards whose point equals WILD_3_POINT are marked
                        // astrict.
                        if (TALVARIOCardAnalyser.GetPointOfCard(item[0]) == TALVARIOCardAnalyser.WILD_3_POINT)
                        {
                            out_is_astrict = true;
                        }
                        else
                        {
                            out_is_astrict = false;
                        }
                    }

                    // Takes the first active hand card with a matching number. Hiding it at the
                    // end marks it used, so a second pair with the same number picks the next
                    // copy. A pair with no matching hand card produces no out card.
                    foreach (var c in mycardslist)
                    {
                        if (item[0] == c.cardnum)
                        {
                            // When issvr is 0, the play comes from the local selection, so only
                            // selected copies count. Otherwise selection is ignored.
                            if (issvr == 0 && !c.IsSelected())
                            {
                                continue;
                            }
                            if (c.gameObject.activeSelf == false)
                            {
                                continue;
                            }

                            GameObject parentgo = myOutCardsTran.gameObject;
                            GameObject go = GameObject.Instantiate(_cardPrefab_M, parentgo.transform);
                            go.transform.LocalNormalize();
                            go.transform.localScale = MonoSingleton<TALVARIOManager>.Instance.OUT_CARD_SCALE;

                            TALVARIOCardEndComponent cardscript = go.AddComponent<TALVARIOCardEndComponent>();
                            cardscript.SetCardInfoByServerNum(item[0], out_fsn, false, out_is_astrict, islast);
                            cardscript.SetAnDizhuShow(false);
                            cardscript.SetDizhuShow(false);
                            cardscript.SetGrayShow(islast);

                            c.gameObject.SetActive(false);
                            break;
                        }
                    }
                }

                // The first argument is true when this play emptied the hand (myCards has no cards
                // left).
                if (myCards.Count < 1)
                {
                    MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAniTALVARIO(true, outCardType == 13 || outCardType == 14, new Vector3(0, 15, 0), myOutCardsTran, myoutCardEffTran, outcards, "selfSeat", is2AAB, outCardType, chu7_anim);
                }
                else
                {
                    MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAniTALVARIO(false, outCardType == 13 || outCardType == 14, new Vector3(0, 15, 0), myOutCardsTran, myoutCardEffTran, outcards, "selfSeat", is2AAB, outCardType, chu7_anim);
                }

                // Marks every child of the container, not just the cards added by this call.
                if (tieCount > 0)
                {
                    OutCardShowTie();
                }

                if (!islast)
                {
                    if (nulvociing)         //跳过
                    {
                        return;
                    }

                    // The voice is chosen from item[1] of each pair, the same number used as
                    // out_fsn for display.
                    List<int> sortRealCard = new List<int>();
                    foreach (var item in sortCards)
                    {
                        sortRealCard.Add(item[1]);
                    }

                    if (tieCount == 0 && outBombType != 5)       //加倍炸弹是没有人声的
                    {
                        voice = TableVoiceHelper.ChuPai(MonoSingleton<TALVARIOManager>.Instance.myGender, sortRealCard, outCardType, outBombType);
                        if (voice != null)
                        {
                            SoundMgr.Instance.PlayVoice(voice);
                        }
                    }

                    // The bomb sound plays in addition to any voice chosen above.
                    if (soundBomb != "")
                    {
                        SoundMgr.Instance.PlayVoice(soundBomb);
                    }
                }
            }
        }

        /// <summary>
        /// Same component precondition as GrayOutAllCard: every child must carry
        /// TALVARIOCardEndComponent.
        /// </summary>
        public void OutCardShowTie()
        {
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).GetComponent<TALVARIOCardEndComponent>().ShowTie(true);
            }
        }

        /// <summary>
        /// Starts the final chip flyer only when at least one out card is shown, and logs an error
        /// otherwise. The coroutine finishes after one frame, without waiting for the fly.
        /// </summary>
        public IEnumerator ShowFinalWinLose(long finalWinLoseChip)
        {
            int lastCardIdx = myOutCardsTran.childCount;
            if (lastCardIdx > 0)
            {
                if (lastCardIdx > 9)
                {
                    lastCardIdx = 9;
                }
                StartCoroutine(finalWinLoseFly.IEFlyScore(finalWinLoseChip, false));
            }
            else
            {
                QDebug.LogError("last card count 0!!!!!!");
            }
            yield return null;
        }

        /// <summary>
        /// The marker appears 1.068 s after a pass. If the seat went back to TS_WAITSTART
        /// meanwhile, nothing is shown; any other state still shows it.
        /// </summary>
        IEnumerator ShowBuchu()
        {
            yield return new WaitForSeconds(1.068f);
            if (curStat == CommonDefine.TS_WAITSTART)
            {
                yield break;
            }
            ShowOutOp(buchuTrans);
        }

        /// <summary>
        /// 轮到你操作了
        /// </summary>
        public void OpreateNextCard(bool newRound, int selfOpTime, int canCatchCards)
        {
            ShowOutOp(null);
            if (newRound)
            {
                ShowOp(activeOp);
                SetClockParent(activeOpClockTrans);
            }
            else
            {
                if (canCatchCards == 0)
                {
                    ShowOp(cantAffordOp);
                    SetClockParent(cantAffordOpClockTrans);

                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CANT_AFFORD);
                }
                else
                {
                    ShowOp(unactiveOp);
                    SetClockParent(unactiveOpClockTrans);
                }
            }

            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Types 4, 5, 9, 10, 11 and 12 return a new list from the matching helper. Type 1, type 14
        /// and every unlisted type return the input list itself, not a copy.
        /// </summary>
        List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> outsort = new List<int>();
            switch (outCardType)
            {
                case 4:
                case 5:
                case 9:
                    outsort = TALVARIOCardHelper.SortSandai(outsortcards);
                    break;
                case 10:
                    outsort = TALVARIOCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case 11:
                case 12:
                    outsort = TALVARIOCardHelper.SortSidai(outsortcards);
                    break;
                case 1:
                case 14:
                default:
                    outsort = outsortcards;
                    break;
            }
            return outsort;
        }

        #region Op

        /// <summary>
        /// Matching is by reference, so null or a transform outside ops hides every panel. Every
        /// call sends the YBQ event, with 1 only for cantAffordOp and 0 for anything else,
        /// including null.
        /// </summary>
        void ShowOp(Transform curOp)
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
            int state = curOp == cantAffordOp ? 1 : 0;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, state);
        }

        /// <summary>
        /// Same one-or-none rule as ShowOp, applied to the out-op markers, without sending an
        /// event.
        /// </summary>
        void ShowOutOp(Transform curOp)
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
        /// SetParent keeps the world position, so y is the clock's world height expressed in the
        /// new parent's space. Only x and z are zeroed, which centers the clock horizontally in the
        /// slot.
        /// </summary>
        private void SetClockParent(Transform parent)
        {
            naozhongObj.SetActive(true);
            naozhongObj.transform.SetParent(parent);
            float y = naozhongObj.transform.localPosition.y;
            naozhongObj.transform.localPosition = new UnityEngine.Vector3(0, y, 0);
        }

        #endregion

        //---------------------播报-----------------
        private int localCardNumSave = 0;
        /// <summary>
        /// Plays the voice only when num is 1 or 2 and differs from the last stored value. For
        /// example, 2, 2, 1 plays for 2, skips the repeat, then plays for 1. Any other num just
        /// updates the stored value, so 5 then 2 plays again.
        /// </summary>
        public void ShowLastCardsVoicexxx(int num)
        {
            if (num > 0 && num < 3)
            {
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    string voice = TableVoiceHelper.BaoPai(MonoSingleton<TALVARIOManager>.Instance.myGender, num);
                    if (voice != null)
                    {
                        SoundMgr.Instance.PlayVoice(voice);
                    }
                }
            }
            else
            {
                localCardNumSave = num;
            }
        }

        /// <summary>
        /// Same rule as ShowLastCardsVoicexxx for 1 or 2, but without remembering the last count,
        /// so repeated calls repeat the voice.
        /// </summary>
        public void ShowLastCardsVoice(int num)
        {
            if (num > 0 && num < 3)
            {
                string voice = TableVoiceHelper.BaoPai(MonoSingleton<TALVARIOManager>.Instance.myGender, num);
                if (voice != null)
                {
                    SoundMgr.Instance.PlayVoice(voice);
                }
            }
        }

        /// <summary>
        /// Found in Awake under the child named ske; ShowGuangtouAnim shows and hides it.
        /// </summary>
        private SkeletonGraphic ske;
        /// <summary>
        /// Found in Awake and passed to every ShowOutCardAniTALVARIO call from OutCardsHandler.
        /// </summary>
        private Animator chu7_anim;
    }
}
