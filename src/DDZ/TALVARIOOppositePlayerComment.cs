/*
 * Drives one seat's view on the card table, the seat held in oppositeSeatId. Awake caches child
 * transforms. State changes, plays, passes and card counts then build card objects under the
 * out-card list, show one child of the ShowOps group at a time, and start DOTween score and card
 * animations. UpdateState and UpdateByTableSeat store the seat state in curStat. OutCardsHandler
 * checks it before it accepts a normal play, and ShowBuchu checks it before it shows the pass
 * marker. Score pop-ups and scoring cards end by calling DoFlyGuangDian on whichever of the two
 * table UIs in TALVARIOTableFxCtrl is present.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;


namespace DDZ
{
    using DDZ.Table;
    using DDZ.UI;

    /// <summary>
    /// Expects a fixed child hierarchy (outCardList, ShowOps with buchu and Clock,
    /// DisplayTrans/CardCount and more) and a grandparent that holds BottomParent and EffectPool.
    /// Transform.Find returns null for a missing path, and the GetComponent or property access that
    /// follows it then throws.
    /// </summary>
    public class TALVARIOOppositePlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Event id registered with EventCenter. When it fires, the card back image is refreshed.
        /// The value must match the id the sender raises.
        /// </summary>
        private const int UpdateMyDecorationEventId = 4206;

        private Transform outcardsTran;
        private Transform myoutCardEffTran;
        private Transform fxUiPosTran;
        private GameObject cardScoreRoot;
        private Transform showOps;
        private Transform buchuTrans;//不出标识
        public GameObject renshuTextGo;//人数显示
        private Transform naozhongTrans;//闹钟
        private GameObject paishuObj;//牌背
        private GameObject jingshidengObj;//警示灯
        public Transform displayTrans;
        public Transform cardCountTrans;
        private Text cardNumTxt;
        public TableClock tableClock;
        /// <summary>
        /// Two fly-score helpers. flyScore is initialised with false and used by FlyScore.
        /// finalWinLoseFly is initialised with true and used by ShowFinalWinLose.
        /// </summary>
        private TALVARIOFlyScore flyScore;
        private TALVARIOFlyScore finalWinLoseFly;

        public int cardnum = 17;
        /// <summary>
        /// Last seat state applied. It is -1 until Awake runs the idle state. OutCardsHandler
        /// ignores normal plays unless this holds the playing state, and ShowBuchu skips the marker
        /// once it is idle.
        /// </summary>
        private int curStat = -1;

        /// <summary>
        /// Card count last seen by UpdateCardsNum or UpdateJingshideng. Keeping it lets the count
        /// announcement play once per new value instead of on every refresh.
        /// </summary>
        private int localCardNumSave = 0;//上一张牌

        /// <summary>
        /// Anchors that the getters below move over the last out card before returning them.
        /// </summary>
        private Transform cartonPos;
        private Transform konglongPos;

        /// <summary>
        /// Animator passed to DDZTableCardEff with each normal play.
        /// </summary>
        private Animator chu7_anim;

        private Vector3 _scale = new Vector3(0.9f, 0.9f, 0.9f);
        /// <summary>
        /// Local offset a copied scoring card's panel rises to in OutCardScoreFly: 30 units up.
        /// </summary>
        private Vector3 SELECTED_POS = new Vector3(0, 30, 0);


        void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff");
            
            cartonPos = transform.Find("cartonPos");
            konglongPos = transform.Find("konglongPos");

            // This effect anchor sits under the grandparent, outside this object's own hierarchy,
            // so this object must be two levels below the object that holds BottomParent.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_Opposite"); 
            chu7_anim = transform.Find("DDZ_qiwangtie_chu7").GetComponent<Animator>();
            showOps = transform.Find("ShowOps");
            buchuTrans = showOps.Find("buchu");
            cardScoreRoot = transform.Find("cardScoreRoot").gameObject;
            renshuTextGo = transform.Find("renshuText").gameObject;
            renshuTextGo.SetActive(false);

            naozhongTrans = showOps.Find("Clock");
            // The clock component is added at runtime rather than found, so each Awake adds a new
            // TableClock to the Clock child.
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();
            flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<TALVARIOFlyScore>();
            flyScore.Init(false);
            finalWinLoseFly = transform.Find("FlyFinalChip").gameObject.TryAddComponent<TALVARIOFlyScore>();
            finalWinLoseFly.Init(true);
            displayTrans = transform.Find("DisplayTrans");
            cardCountTrans = displayTrans.Find("CardCount");
            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("DisplayTrans/DDZ_gandengyan_paizhuo_yupai_effect").gameObject;
            // Running the idle state here hides the op markers, count display, warning light and
            // renshu text, and clears leftover out cards. It also moves curStat from -1 to idle.
            UpdateState(TALVARIOManager.ST_IDLE);

            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);

            UpdateCardBack();

            // Paired with the unregistration in OnDestroy. Both build a delegate for the same
            // instance method, and such delegates compare equal by target and method.
            OnAddListener();
        }

        void OnDestroy()
        {
            OnRemoveListener();
        }

        void OnAddListener()
        {
            EventCenter.Instance.Register(UpdateMyDecorationEventId, new EventCenter.EventNoneHandler(UpdateMyDecoration));
        }

        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UpdateMyDecorationEventId, new EventCenter.EventNoneHandler(UpdateMyDecoration));
        }

        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        public void UpdateCardBack()
        {
            // Looks the image up by path on each call, although paishuObj points at the same
            // CardCount object. The image is then handed to TableManager.ChangeCardBg.
            Image _image = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (_image != null)
            {
                MonoSingleton<TableManager>.Instance.ChangeCardBg(_image, false);
            }
        }

        /// <summary>
        /// 清理出牌列表 并隐藏出牌操作
        /// </summary>
        public void ClearOutCards()
        {
            // Hides every op marker first, so clearing the table leaves no pass marker or clock
            // showing.
            ShowOutOp(null);
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                //如果已经被删除了 这里会有异常
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                // Destroy is deferred to the end of the frame, so childCount stays the same during
                // the loop and each index still reaches a live child. SetActive(false) hides the
                // card at once in the meantime.
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            // Mode 1 becomes true for IEFlyScore and any other mode becomes false. The coroutine
            // runs on this object, so it stops if this object is disabled or destroyed.
            StartCoroutine(flyScore.IEFlyScore(num, mode == 1, burstCount));
        }

        public void HideBuchu()
        {
            buchuTrans.gameObject.SetActiveEx(false);
        }

        public Vector3 GetLastOutCardPosition()
        {
            // Takes the world position of the last child, so the result reflects the layout
            // group's current arrangement. Rebuild the layout first if cards were just added.
            int _index = outcardsTran.childCount;
            //如果没有牌 则返回牌的列表的位置
            return _index > 0 ? outcardsTran.GetChild(_index - 1).position : outcardsTran.position;
        }

        public Transform GetSpineParent()
        {
            // Moves the shared cartonPos onto the last out card, then adds (80, -10) in anchored
            // space. The offset is added to wherever the first step put it. GetOutCardPos moves
            // the same transform, so the last caller decides where it is.
            this.cartonPos.position = GetLastOutCardPosition();
            cartonPos.GetComponent<RectTransform>().anchoredPosition += new Vector2(80, -10);
            return this.cartonPos;
        }
        /// <summary>
        /// 获取火箭炸弹父节点
        /// </summary>
        /// <returns></returns>
        public Transform GetKonglongSpineParent()
        {
            // Same placement as GetSpineParent, but on konglongPos and with an offset of (80,
            // -20).
            this.konglongPos.position = GetLastOutCardPosition();
            konglongPos.GetComponent<RectTransform>().anchoredPosition += new Vector2(80, -20);
            return this.konglongPos;
        }


        public Vector3 GetOutCardPos()
        {
            // Overwrites cartonPos's anchored position with the list's anchored position plus (0,
            // 50), then returns the world position that results. It shares cartonPos with
            // GetSpineParent.
            this.cartonPos.GetComponent<RectTransform>().anchoredPosition = this.outcardsTran.GetComponent<RectTransform>().anchoredPosition + new Vector2(0, 50);
            return this.cartonPos.transform.position;
        }

        public void OutCardShowTie()
        {
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                // Relies on every child carrying TALVARIOCardEndComponent, which both
                // card-building paths add to each card they create.
                outcardsTran.GetChild(i).GetComponent<TALVARIOCardEndComponent>().ShowTie(true);
            }
        }

        public void ShowCardScore(int cardScore, int tie, int bomb, long tableMultiple)
        {
            // Starts the pop-up coroutine on this object. The caller does not wait for it to
            // finish.
            StartCoroutine(ShowCardScoreIE(cardScore, tie, bomb, tableMultiple));
        }

        IEnumerator ShowCardScoreIE(int cardScore, int tie = 0, int bomb = 0, long tableMultiple = 0)
        {
            // The pop-up group is moved onto the last out card, so the cards should be placed and
            // laid out before this runs.
            this.cardScoreRoot.transform.position = GetLastOutCardPosition();
            this.cardScoreRoot.SetActiveEx(true);

            // scoreRoot is a template. Each pop-up clones it under one of the slots obj1, obj2 or
            // obj3.
            Transform scoreTextRoot = this.cardScoreRoot.transform.Find("scoreRoot");
            if (cardScore != 0)
            {
                // The clone tweens to its slot over 0.2 s. After 1 s it starts shrinking over 0.3
                // s, and 0.1 s later, while still shrinking, its flight starts.
                var scoreObj = GameObject.Instantiate(scoreTextRoot, this.cardScoreRoot.transform.Find("obj1"));
                if (scoreObj.GetComponent<UIRuntimeComponents>().TryGetComponentByName<Text>("score", out var scoretxt))
                {
                    scoretxt.text = string.Format("+{0}", cardScore.ToString());
                    scoreObj.gameObject.SetActiveEx(true);
                    scoreObj.DOMove(this.cardScoreRoot.transform.Find("obj1").position, 0.2f);
                    var seq = DOTween.Sequence();
                    seq.AppendInterval(1.0f);
                    seq.AppendCallback(() =>
                    {
                        scoreObj.DOScale(0, 0.3f);
                    });
                    seq.AppendInterval(0.1f);
                    seq.AppendCallback(() =>
                    {
                        // The flight goes to _uiTableTALVARIO when it exists. Otherwise it goes to
                        // _guideUITableTALVARIO, and that one must then exist.
                        if (TALVARIOTableFxCtrl.Instance._uiTableTALVARIO != null)
                        {
                            TALVARIOTableFxCtrl.Instance._uiTableTALVARIO.DoFlyGuangDian(scoreObj, 0, true,false,null, tableMultiple);
                        }
                        else
                        {
                            TALVARIOTableFxCtrl.Instance._guideUITableTALVARIO.DoFlyGuangDian(scoreObj, 0, true, false, null, tableMultiple);
                        }
                    });
                    // Forcing the rebuild makes slot positions current before the next pop-up is
                    // placed. The 0.1 s wait staggers the pop-ups.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(this.cardScoreRoot.GetComponent<RectTransform>());
                    yield return new WaitForSeconds(0.1f);
                }
            }
            // A tie multiplier of 0 or 1 shows nothing. Slots fill from obj1 upward, so the tie
            // takes obj1 when there is no card score and obj2 otherwise.
            if (tie > 1)
            {
                Transform fatherTrans = this.cardScoreRoot.transform.Find("obj2");
                if (cardScore == 0)
                {
                    fatherTrans = this.cardScoreRoot.transform.Find("obj1");
                }
                var tieObj = GameObject.Instantiate(scoreTextRoot, fatherTrans);
                if (tieObj.GetComponent<UIRuntimeComponents>().TryGetComponentByName<Text>("score", out var tietxt))
                {
                    tietxt.text = string.Format("x{0}", tie.ToString());
                    tieObj.gameObject.SetActiveEx(true);
                    tieObj.DOMove(fatherTrans.position, 0.2f);
                    var seq = DOTween.Sequence();
                    seq.AppendInterval(1.0f);
                    seq.AppendCallback(() =>
                    {
                        tieObj.DOScale(0, 0.3f);
                    });
                    seq.AppendInterval(0.1f);
                    seq.AppendCallback(() =>
                    {
                        if (TALVARIOTableFxCtrl.Instance._uiTableTALVARIO != null)
                        {
                            TALVARIOTableFxCtrl.Instance._uiTableTALVARIO.DoFlyGuangDian(tieObj, 0, true, false, null, tableMultiple);
                        }
                        else
                        {
                            TALVARIOTableFxCtrl.Instance._guideUITableTALVARIO.DoFlyGuangDian(tieObj, 0, true, false, null, tableMultiple);
                        }
                    });
                    LayoutRebuilder.ForceRebuildLayoutImmediate(this.cardScoreRoot.GetComponent<RectTransform>());
                    yield return new WaitForSeconds(0.1f);
                }
            }
            if (bomb > 1)
            {
                // The bomb slot uses the same packing. cardScore 0 with tie 1 gives obj1.
                // cardScore 20 with tie 1 gives obj2. cardScore 0 with tie 3 gives obj2. cardScore
                // 20 with tie 3 gives obj3.
                Transform fatherTrans = this.cardScoreRoot.transform.Find("obj3");
                if (tie <= 1 || cardScore == 0)
                {
                    fatherTrans = this.cardScoreRoot.transform.Find("obj2");
                }
                if (tie <= 1 && cardScore == 0)
                {
                    fatherTrans = this.cardScoreRoot.transform.Find("obj1");
                }
                var bombObj = GameObject.Instantiate(scoreTextRoot, fatherTrans);
                if (bombObj.GetComponent<UIRuntimeComponents>().TryGetComponentByName<Text>("score", out var bombtxt))
                {
                    bombtxt.text = string.Format("x{0}", bomb.ToString());
                    bombObj.gameObject.SetActiveEx(true);
                    bombObj.DOMove(fatherTrans.position, 0.2f);
                    var seq = DOTween.Sequence();
                    seq.AppendInterval(1.0f);
                    seq.AppendCallback(() =>
                    {
                        bombObj.DOScale(0, 0.3f);
                    });
                    seq.AppendInterval(0.1f);
                    seq.AppendCallback(() =>
                    {
                        if (TALVARIOTableFxCtrl.Instance._uiTableTALVARIO != null)
                        {
                            TALVARIOTableFxCtrl.Instance._uiTableTALVARIO.DoFlyGuangDian(bombObj, 0, true, false, null, tableMultiple);
                        }
                        else
                        {
                            TALVARIOTableFxCtrl.Instance._guideUITableTALVARIO.DoFlyGuangDian(bombObj, 0, true, false, null, tableMultiple);
                        }
                    });
                    LayoutRebuilder.ForceRebuildLayoutImmediate(this.cardScoreRoot.GetComponent<RectTransform>());
                    yield return new WaitForSeconds(0.1f);
                }
            }
            // Waits 2 s after the last pop-up is placed, then hides the whole group. The per-item
            // sequences run on their own timelines and are not tied to this wait.
            yield return new WaitForSeconds(2.0f);
            this.cardScoreRoot.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Rebuilds the seat from a snapshot of seat and table state. It clears the table, then in
        /// the playing state restores the countdown, this seat's top cards or the pass marker,
        /// depending on whose turn it is and who played the top cards. _cardPrefab_M is the card
        /// prefab cloned into the out-card list.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            // Stored before the switch, so a state with no case still updates curStat.
            curStat = tseat.state;
            switch (tseat.state)
            {
                case TALVARIOManager.ST_IDLE:    //10
                case TALVARIOManager.ST_READY://12
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;

                case TALVARIOManager.ST_PLAYING:    //20:TABLE_ST_PLAYING
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    // Only a table in the playing state gets its turn view restored. Otherwise the
                    // seat stays cleared.
                    if (tableState == TALVARIOManager.TABLE_STATE_PLAYING)
                    {
                        bool isNewRound = MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.isNewTrick;
                        bool isOutCards = MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.isNewTrickCardSent;
                        // Restores the view when the trick is not new, or when the new trick
                        // already has cards sent. Otherwise the table stays empty.
                        if (!isNewRound || isOutCards)
                        {
                            // Checks run in order: this seat's turn first, then whether this seat
                            // holds the top play, then the case where the local player holds it.
                            if (MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.nowop == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
                            {
                                //1.轮到对家出牌 显示对家出牌倒计时
                                this.OpreateAll(MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.opLeftTime);
                            }
                            else if (MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.topseat == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
                            {
                                //2.出过牌
                                List<List<int>> cardsConvert = MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.topSortCards;
                                foreach (var curStr in cardsConvert)
                                {
                                    // Each entry is a pair. Index 0 is passed as the server number
                                    // and index 1 as the card type. When they differ, the card is
                                    // shown as wild.
                                    int cardType = curStr[1];
                                    bool isWild = curStr[1] != curStr[0] ? true : false;
                                    GameObject newCardObj = GameObject.Instantiate(_cardPrefab_M, this.outcardsTran);

                                    newCardObj.transform.LocalNormalize();
                                    newCardObj.transform.localScale = MonoSingleton<TALVARIOManager>.Instance.OUT_CARD_SCALE;
                                    TALVARIOCardEndComponent cardCom = newCardObj.AddComponent<TALVARIOCardEndComponent>();
                                    // 财神小红桃处理

                                    //对家成员牌值处理
                                    cardCom.SetCardInfoByServerNum(curStr[0], cardType, false, isWild);
                                    cardCom.SetAnDizhuShow(false);
                                    cardCom.SetDizhuShow(false);
                                    cardCom.SetGrayShow(false);
                                }
                            }
                            else if (MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.topseat == MonoSingleton<TALVARIOManager>.Instance.mySeatId
                                && MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.nowop == MonoSingleton<TALVARIOManager>.Instance.leftSeatId
                                && MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.nowop == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
                            {
                                //3.出牌的是自己，后面的两个人轮流操作 显示不出
                                ShowOutOp(buchuTrans);
                            }
                        }
                    }
                    break;

            }
        }

        /// <summary>
        /// Applies a seat state without table context. The playing state, and any state without a
        /// case, only records curStat and leaves the table as it is.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;

            switch (state)
            {
                case TALVARIOManager.ST_IDLE:    //10
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    renshuTextGo.SetActive(false);
                    break;
                // This state shows the card-count display and the renshu text, and clears the out
                // cards.
                case TALVARIOManager.ST_RENSHU:
                    ShowOutOp(null);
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
                // The final state keeps the played cards visible. ShowFinalWinLose depends on
                // this, because it checks the out-card count.
                case TALVARIOManager.ST_FINAL:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case TALVARIOManager.ST_PLAYING:
                    break;
            }
        }

        /// <summary>
        /// 出牌分数飞走表现
        /// </summary>
        /// <param name="score"></param>
        public void OutCardScoreFly(int score)
        {
            // A zero score skips the animation, even if scoring cards are on the table.
            if (score == 0)
            {
                return;
            }

            // 只判断 5K 10和K
            for (int i = 0; i < this.outcardsTran.childCount; i++)
            {
                var card = this.outcardsTran.GetChild(i).GetComponent<TALVARIOCardEndComponent>();
                /// 5-3；10-1-13；K-0-13
                var temp_cardnum = card.ServerNum % 13;
                if (temp_cardnum == 4 || temp_cardnum == 9 || temp_cardnum == 12)
                {
                    // Clones the card under this object rather than the list, so the copy leaves
                    // the layout group and keeps its world position. It rises over 0.5 s, starts
                    // shrinking at 0.5 s, and starts its flight at 0.6 s.
                    var cardChild = GameObject.Instantiate(card.transform, this.transform);
                    cardChild.position = card.transform.position;
                    var temp = cardChild.GetComponent<TALVARIOCardEndComponent>();
                    temp.SetGrayShow(false);
                    temp._panel.DOLocalMove(SELECTED_POS, 0.5f);
                    var seq = DOTween.Sequence();
                    seq.AppendInterval(0.5f);
                    seq.AppendCallback(() =>
                    {
                        temp._panel.DOScale(0, 0.3f);
                    });
                    seq.AppendInterval(0.1f);
                    seq.AppendCallback(() =>
                    {
                        // temp_cardnum is declared inside the loop body, so each card's callback
                        // captures its own remainder and not the last card's.
                        var cardScore = 0;
                        if (temp_cardnum == 4)
                        { 
                            // 5k 5分
                            cardScore = 5;
                        }
                        else
                        {
                            // 10 K 10分
                            cardScore = 10;
                        }
                        if (TALVARIOTableFxCtrl.Instance._uiTableTALVARIO != null)
                        {
                            TALVARIOTableFxCtrl.Instance._uiTableTALVARIO.DoFlyGuangDian(temp._panel, 0, true, false, null, 0, cardScore);
                        }
                        else
                        {
                            TALVARIOTableFxCtrl.Instance._guideUITableTALVARIO.DoFlyGuangDian(temp._panel, 0, true, false, null, 0, cardScore);
                        }

                    });
                }
            }
        }

        public void GrayOutAllCard()
        {
            // Sets the container itself to OUT_CARD_SCALE. This combines with the local scale each
            // card already has.
            outcardsTran.localScale = MonoSingleton<TALVARIOManager>.Instance.OUT_CARD_SCALE;
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<TALVARIOCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Handles one play or pass by this seat. A null or empty outcards list is a pass. islast
        /// marks the end-of-round reveal: it bypasses the state check, skips effects and voices,
        /// grays every card and slides each card into place. For a normal play with cards,
        /// sortCards must be supplied because it drives card creation. For the reveal, sortCards is
        /// rebuilt from outcards.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, List<int> myCards, GameObject _cardPrefab_M, int outCardType, int outBombType, string soundBomb = "", int bombLun = 0, int bombNumber = 0, bool islast = false, List<List<int>> sortCards = null, long finalWinLoseChip = 0, int tieCount = 0)
        {
            string voiceName = "";
            // Outside the playing state a normal play is dropped, but the reveal still goes
            // through.
            if (this.curStat != TALVARIOManager.ST_PLAYING && !islast)
            {
                return;
            }

            if (outcards == null || outcards.Count == 0)
            {
                //不出
                ShowOutOp(null);
                // A pass during play knocks on the table, picks a voice from the seat's gender and
                // the top cards, and schedules the marker. For the reveal, a pass only clears the
                // markers.
                if (!islast)
                {
                    TALVARIOTableFxCtrl.Instance.PlayFx_PlayQiaoZhuoZi("QIAO_ZHUO_ZI_PREFAB_OPPOSITE", this.buchuTrans, 3);
                    // Each flag is true when that seat is not the dizhu seat.
                    bool isNextPlayerNeedWarn = MonoSingleton<TALVARIOManager>.Instance.rightSeatId != MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId;
                    bool isSelfNeedWarn = MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId != MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId;
                    voiceName = TableVoiceHelper.YaoBuQi(MonoSingleton<TALVARIOManager>.Instance.oppositeGender, isNextPlayerNeedWarn, MonoSingleton<TALVARIOManager>.Instance.topcards, isSelfNeedWarn);
                    if (voiceName != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceName);
                    }
                    // The marker appears through ShowBuchu after a delay, not at once.
                    this.StartCoroutine(ShowBuchu());
                }
            }
            else
            {
                if (!islast)
                {
                    if (outCardType == (int)CardGroupType.SHUNZI_CARD)
                    {
                        //播放顺子特效和音效 摇摆的幅度要小
                        TALVARIOTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", this.fxUiPosTran, 3, false);
                        SoundMgr.Instance.PlayVoice("shunzi");
                    }
                    // The bomb test covers every group type from BOMB_CARD through ROCKET by enum
                    // value, so it depends on the enum's order.
                    if ((int)CardGroupType.BOMB_CARD <= outCardType && outCardType <= (int)CardGroupType.ROCKET)
                    {
                        string burstEffName = "";
                        // The three special bomb types each pick their own effect. Any other type
                        // of 5 or more uses the general one, and lower types pass an empty name.
                        if (outBombType == (int)EnumTALVARIOGameLevelBombRelevantType.BombTypePerfectJoker)
                        {
                            burstEffName = "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_01.prefab";
                        }
                        else if (outBombType == (int)EnumTALVARIOGameLevelBombRelevantType.BombTypePerfectLaizi)
                        {
                            burstEffName = "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_03.prefab";
                        }
                        else if (outBombType == (int)EnumTALVARIOGameLevelBombRelevantType.BombTypePerfectJokerWithLaizi)
                        {
                            burstEffName = "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_02.prefab";
                        }
                        else if (outBombType >= 5)
                        {
                            burstEffName = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_use.prefab";
                        }
                        var topBombObj = this.transform.parent.parent.Find("EffectPool/BombParentTop");
                        // On wide screens the effect anchor is found under the grandparent,
                        // otherwise one level higher. Each path must exist in its matching layout.
                        var playerBomb = GameCommon.IsWideScreen() ? this.transform.parent.parent.Find("BottomParent/FxPai") : this.transform.parent.parent.parent.transform.Find("BottomParent/FxPai");

                        TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombBoomFx(playerBomb, bombLun, bombNumber, outBombType, burstEffName, topBombObj, new Vector3(0, 0, 0), false);
                       
                    }
                }
                // Pairs each revealed value with itself, so the pair check below would mark every
                // card non-wild. The point check that follows then decides wildness instead.
                if (islast)
                {
                    //最后一张牌，不能防作弊
                    sortCards = new List<List<int>>();
                    foreach (int card in outcards)
                    {
                        sortCards.Add(new List<int> { card, card });
                    }
                }
                int index = 0;
                foreach (List<int> curStr in sortCards)
                {
                    int cardType = curStr[1];
                    bool isWild = curStr[1] != curStr[0] ? true : false;
                    if (islast)
                    {
                        // For the reveal, wildness depends on the point alone: a card whose point
                        // equals WILD_3_POINT is wild, and any other card is not.
                        if (TALVARIOCardAnalyser.GetPointOfCard(curStr[0]) == TALVARIOCardAnalyser.WILD_3_POINT)
                        {
                            isWild = true;
                        }
                        else
                        {
                            isWild = false;
                        }
                    }
                    GameObject newCardObj = GameObject.Instantiate(_cardPrefab_M, this.outcardsTran);

                    newCardObj.transform.LocalNormalize();
                    newCardObj.transform.localScale = MonoSingleton<TALVARIOManager>.Instance.OUT_CARD_SCALE;
                    TALVARIOCardEndComponent cardCom = newCardObj.AddComponent<TALVARIOCardEndComponent>();
                    // 财神小红桃处理

                    //对家成员牌值处理
                    cardCom.SetCardInfoByServerNum(curStr[0], cardType, false, isWild, islast);
                    cardCom.SetDizhuShow(false);
                    cardCom.SetAnDizhuShow(false);
                    // Revealed cards are grayed. Cards of a live play are not.
                    cardCom.SetGrayShow(islast);

                    if (islast)
                    {
                        // index sets the card's row, column and slide timing in the reveal layout.
                        OneCardShowLastAni(index, newCardObj.transform.Find("Panel"), outcards.Count);
                    }
                    index++;
                }
                // The play's animation runs once, for the whole play.
                if (!islast)
                {
                    // hasNextMan is true when myCards is empty. The play effect runs once, after
                    // all cards exist, with a bomb flag from the same enum-range check.
                    bool hasNextMan = (myCards.Count < 1);
                    MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAniTALVARIO(hasNextMan, (int)CardGroupType.BOMB_CARD <= outCardType && outCardType <= (int)CardGroupType.ROCKET, new Vector3(-40, 5, 0), this.outcardsTran, myoutCardEffTran, outcards, "oppositeSeat", false, outCardType, chu7_anim);
                }

                // Rebuilding now gives the new cards their layout positions in this frame.
                // GetLastOutCardPosition reads those positions for later anchors and pop-ups.
                LayoutRebuilder.ForceRebuildLayoutImmediate(outcardsTran.GetComponent<RectTransform>());
                if (tieCount > 0)
                {
                    OutCardShowTie();
                }
                
                if (!(islast))
                {
                    //出牌语音
                    List<int> _sortCards = new List<int>();
                    // The voice gets each pair's index 1 value, the same value used as the card
                    // type above.
                    foreach (var curStr in sortCards)
                    {
                        _sortCards.Add(curStr[1]);
                    }
                    // The play voice is skipped when the play has tie cards or the bomb type is 5.
                    // The soundBomb clip still plays if it is not empty.
                    bool needPlayOutCardVoice = (tieCount == 0) && outBombType != 5;
                    if (needPlayOutCardVoice)
                    {
                        voiceName = TableVoiceHelper.ChuPai(MonoSingleton<TALVARIOManager>.Instance.oppositeGender, _sortCards, outCardType, outBombType);
                        if (voiceName != null)
                        {
                            SoundMgr.Instance.PlayVoice(voiceName);
                        }
                    }

                    //炸弹音效
                    if (soundBomb != "")
                    {
                        SoundMgr.Instance.PlayVoice(soundBomb);
                    }
                }
            }
        }

        /// <summary>
        /// Flies the final chip result only when cards remain in the list, and logs an error
        /// otherwise. This coroutine ends after one frame while the flight continues on its own
        /// coroutine.
        /// </summary>
        public IEnumerator ShowFinalWinLose(long finalWinLoseChip)
        {
            int index = outcardsTran.childCount;
            if (index > 0)
            {
                StartCoroutine(finalWinLoseFly.IEFlyScore(finalWinLoseChip, false));
            }
            else
            {
                QDebug.LogError("last card count 0!!!!!!");
            }
            yield return null;
        }

        /// <summary>
        /// Shows the marker after 1.068 s unless the seat has gone idle in the meantime. No other
        /// state change cancels it.
        /// </summary>
        IEnumerator ShowBuchu()
        {
            yield return new WaitForSeconds(1.068f);
            if (curStat == TALVARIOManager.ST_IDLE)
                yield break;
            ShowOutOp(buchuTrans);
        }

        /// <summary>
        /// Lays revealed cards out in rows of 33. index % 33 is the column and index / 33 the row.
        /// The panel starts (32 - column) * 43.8 to the right and row * 46.5 higher, slides to 10
        /// left of its slot, then snaps back over 0.016 s. For example, index 0 starts 1401.6 right
        /// and slides for 0.160 + 32 * 0.016 - 0.016 = 0.656 s, while index 32 slides for 0.144 s.
        /// </summary>
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            var _panelPosX = _panel.localPosition.x;
            var _panelPosY = _panel.localPosition.y;

            int cardCountOneline = 33;
            float _leftOff = (cardCountOneline - 1 - index % cardCountOneline) * 43.8f;
            float _downOff = (index / cardCountOneline) * 46.5f;


            float _closeTime = 0.016f;
            float sumTime = 0.160f + (cardCountOneline - 1 - index % cardCountOneline) * _closeTime - _closeTime;

            _panel.localPosition = new Vector3(_panelPosX + _leftOff, _panelPosY + _downOff, _panel.localPosition.z);

            // Rows after the first stay hidden and start after 0.33 s per row. The 0.01 s Y tween
            // shares that delay and drops the panel to its original y, then shows it when its row
            // begins.
            if (index >= cardCountOneline)
            {
                _panel.gameObject.SetActive(false);
                // DOKill stops any tweens already on the panel, so a reused panel does not run two
                // slides at once.
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, sumTime).SetDelay((index / cardCountOneline) * 0.33f).SetEase(DG.Tweening.Ease.Linear)
        .onComplete = () =>
        {
            _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(DG.Tweening.Ease.Linear);
        };
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetDelay((index / cardCountOneline) * 0.33f).SetEase(DG.Tweening.Ease.Linear)
                .onComplete = () =>
                {
                    _panel.gameObject.SetActive(true);
                };
            }
            else
            {
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, sumTime).SetEase(DG.Tweening.Ease.Linear)
                .onComplete = () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(DG.Tweening.Ease.Linear);
                };
            }
        }

        //其他倒计时
        public void OpreateAll(int selfOpTime)
        {
            //显示出牌操作
            this.ShowOutOp(naozhongTrans);
            // The countdown starts from the local clock's current time. UpdateByTableSeat passes
            // opLeftTime from the table state as selfOpTime.
            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        public int GetCurStat()
        {
            return this.curStat;
        }

        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> sortedList = new List<int>();
            switch (outCardType)
            {
                case (int)CardGroupType.THREE_WITH_ONE_PAIR:
                case (int)CardGroupType.THREE_WITH_ONE_SINGLE:
                case (int)CardGroupType.AIRCRAFT_SINGLE_CARD:
                    sortedList = TALVARIOCardHelper.SortSandai(outsortcards);
                    break;
                case (int)CardGroupType.AIRCRAFT_DOUBLE_CARD:
                    sortedList = TALVARIOCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case (int)CardGroupType.FOUR_WITH_TWO_SINGLE:
                case (int)CardGroupType.FOUR_WITH_TWO_PAIR:
                    sortedList = TALVARIOCardHelper.SortSidai(outsortcards);
                    break;
                default:
                    sortedList = outsortcards;
                    break;
            }
            return sortedList;
        }

        //展示出牌的操作
        private void ShowOutOp(Transform curOp)
        {
            // When curOp is one of the children, exactly that child is shown. Null or any other
            // transform hides them all.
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
        /// Shows the count, and lights the warning effect at 1 or 2 cards. The count voice plays
        /// only when the value differs from the saved one, so a repeated 2 stays silent. Counts of
        /// 0, or 3 and above, turn the light off and still update the saved value.
        /// </summary>
        public void UpdateCardsNum(int num)
        {
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();
            if (num > 0 && num < 3)
            {
                jingshidengObj.SetActive(true);
                //需要语音报牌
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    string voiceName = TableVoiceHelper.BaoPai(MonoSingleton<TALVARIOManager>.Instance.oppositeGender, num);
                    if (voiceName != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceName);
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
        /// Only turns the light off, at 3 or more cards, and never turns it on. Saving the count
        /// keeps UpdateCardsNum from announcing the same value again.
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
