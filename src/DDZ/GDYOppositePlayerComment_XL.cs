/*
 * Drives the on-table display for the opposite seat of a card table: the cards it played, its pass
 * or clock marker, its card-count badge with warning light, bomb and rank effects, and score
 * flights. Awake resolves child transforms by fixed paths, resets the seat, and subscribes to
 * card-back changes, which are unsubscribed in OnDestroy. Callers push state through UpdateState
 * or UpdateByTableSeat, and those set curStat. OutCardsHandler then checks curStat and only
 * renders a play while the seat is in DAPAI, or when given the final hand. Shared table data such
 * as seat ids, gender, card scale and trick status are read from the GDYManager_XL singleton on
 * each call.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DDZ.Table;
using DDZ.UI;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class GDYOppositePlayerComment_XL : MonoBehaviour
    {
        #region 参数、变量

        [HideInInspector]
        public int cardnum = 17;
        /// <summary>
        /// Holds the state from the last UpdateState or UpdateByTableSeat call. It starts at -1,
        /// which matches no handled case, until Awake resets it.
        /// </summary>
        private int curStat = -1;
        private Transform outcardsTran;
        private Transform myoutCardEffTran;
        private Transform fxUiPosTran;       
        private Transform showOps;
        private Transform buchuTrans;
        public GameObject renshuTextGo;
        private Transform naozhongTrans;
        private GameObject paishuObj;
        private GameObject jingshidengObj;
        public Transform displayTrans;
        public Transform cardCountTrans;
        private Text cardNumTxt;
        public TableClock tableClock;

        private GDYFlyScore flyScore;

        private GDYFlyScore finalWinLoseFly;

        /// <summary>
        /// Last card count seen by UpdateCardsNum or UpdateJingshideng. It stops the low-card voice
        /// from replaying when the same count arrives twice.
        /// </summary>
        private int localCardNumSave = 0;

        private Transform _orderPic;
        private bool _hadSetOrderPic = false;

        private Transform _jiefengNode;

        private Transform _zhaTag;


        private Vector3 _scale = new Vector3(0.9f, 0.9f, 0.9f);

        private Vector3 _outCardsScale = Vector3.one;

        public Transform touyouParent;
        /// <summary>
        /// Chinese numerals indexed by count, from 0 to 20. The bomb tag reads it with the number
        /// of cards played, so that count has to stay at 20 or below.
        /// </summary>
        private readonly string[] cnNumberString = {"零", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十", "十一", "十二", "十三", "十四", "十五", "十六", "十七", "十八", "十九", "二十"};

        #endregion

        #region 生命周期

        void Awake()
        {
            // Every lookup here uses a fixed child path, so renaming a node in the prefab breaks
            // this component at load time. The out-card container's scale is saved so
            // ClearOutCards can undo the scale GrayOutAllCard applies.
            outcardsTran = transform.Find("outCardList");
            _outCardsScale = outcardsTran.localScale;
            myoutCardEffTran = transform.Find("outCardEff");
            // The effect anchor is found two levels up, under the table's BottomParent, not inside
            // this seat.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_Opposite");

            showOps = transform.Find("ShowOps");
            buchuTrans = showOps.Find("buchu");

            renshuTextGo = transform.Find("renshuText").gameObject;
            renshuTextGo.SetActive(false);

            naozhongTrans = showOps.Find("Clock");
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();

            flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<GDYFlyScore>();
            flyScore.Init(false);

            // The final win/lose flight reuses the same GDYFlyScore component as the per-round
            // score flight.
            finalWinLoseFly = flyScore;

            displayTrans = transform.Find("DisplayTrans");
            cardCountTrans = displayTrans.Find("CardCount");
            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("DisplayTrans/DDZ_gandengyan_paizhuo_yupai_effect").gameObject;
            _orderPic = transform.Find("orderPic");
            _jiefengNode = transform.Find("jiefengNode");

            _zhaTag = transform.Find("ZhaTag");


            // This reset must stay after all the lookups above, because the reset path touches
            // showOps, paishuObj, jingshidengObj, renshuTextGo and the out-card container.
            UpdateState(10);

            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
            UpdateCardBack();
            OnAddListener();
        }

        void OnDestroy()
        {
            // Pairs with the Register call in OnAddListener, so the event center drops this
            // handler when the seat is destroyed.
            OnRemoveListener();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(GameEvent.UpdateCardBack, UpdateMyDecoration);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(GameEvent.UpdateCardBack, UpdateMyDecoration);
        }

        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        public void UpdateCardBack()
        {
            // The image is looked up again on every call, so a card-back change event always
            // reaches the current badge image.
            var bgImage = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();

            if (bgImage != null)
                MonoSingleton<TableManager>.Instance.ChangeCardBg(bgImage);
        }

        #endregion

        #region 公共方法

        public void ClearOutCards()
        {
            // Clears the seat's pass or clock marker before it removes the cards.
            ShowOutOp(null);
            outcardsTran.localScale = _outCardsScale;
            // Destroy only takes effect at the end of the frame, so childCount and the indices
            // stay stable during this loop. Deactivating each card first makes it vanish right
            // away.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            // The mode is reduced to a flag: only mode 1 passes true, and any other value passes
            // false.
            StartCoroutine(flyScore.IEFlyScore(num, mode == 1, burstCount));
        }

        public Vector3 GetLastOutCardPosition()
        {
            int childNum = outcardsTran.childCount;
            Vector3 pos;

            // With no cards on the table, the container's own position is used as the anchor
            // instead of the last card.
            if (childNum > 0)
                pos = outcardsTran.GetChild(childNum - 1).position;
            else
                pos = outcardsTran.position;

            // The manager's BAG_POSITION_ADD is added as an x-only offset to whichever anchor was
            // picked.
            pos += new Vector3(MonoSingleton<GDYManager_XL>.Instance.BAG_POSITION_ADD, 0, 0);

            return pos;
        }


        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            // Rebuilds the seat's display from a seat snapshot. Only WAIT, TUOGUAN and DAPAI
            // change the display; any other state just records curStat.
            curStat = tseat.state;

            switch (tseat.state)
            {
                case (int) PlayerState.WAIT:
                case (int) PlayerState.TUOGUAN:
                    ClearOutCards();
                    ShowOutOp(null);
                   
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;

                case (int) PlayerState.DAPAI:
                    ClearOutCards();
                    ShowOutOp(null);
                    
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    // Cards and markers are only restored while the table is running, and only
                    // when the trick is not brand new or its first card has already gone out.
                    if (tableState == (int)GDYTableStatus_XL.StatusTableRun)
                    {
                        bool isNewTrick = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.isNewTrick;
                        bool isNewTrickCardSent = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.isNewTrickCardSent;

                        if (isNewTrick == false || isNewTrickCardSent == true)
                        {
                            // If it is the opposite seat's turn, the clock is shown with the
                            // server's remaining time. Otherwise the current top play is redrawn
                            // if this seat owns it.
                            if (MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.nowop == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                            {
                                OpreateAll(MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.opLeftTime);
                            }
                            else
                            {
                                if (MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.topseat == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                {
                                    // Each entry is a pair: the first value is the shown card and
                                    // the second is the server number. When the two differ, the
                                    // card is drawn as a pair, as in OutCardsHandler.
                                    foreach (List<int> card in MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.topSortCards)
                                    {
                                        int serverNum = card[1];
                                        bool isPair = !(card[1] == card[0]);
                                        GameObject cardgo = Instantiate(_cardPrefab_M, outcardsTran);
                                        cardgo.transform.LocalNormalize();
                                        cardgo.transform.localScale = MonoSingleton<GDYManager_XL>.Instance.OUT_CARD_SCALE;
                                        GDYCardEndComponent gDYcardInfo = cardgo.AddComponent<GDYCardEndComponent>();
                                        gDYcardInfo.SetCardInfoByServerNum(card[0], serverNum, false, isPair);
                                        gDYcardInfo.SetAnDizhuShow(false);
                                        gDYcardInfo.SetDizhuShow(false);
                                        gDYcardInfo.SetGrayShow(false);
                                    }
                                }
                                else if (MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.topseat == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                {
                                    if (MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.nowop == MonoSingleton<GDYManager_XL>.Instance.leftSeatId &&
                                        MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.nowop == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                    {
                                        // Shows the pass marker for this seat.
                                        ShowOutOp(buchuTrans);
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Awake calls this with 10 (WAIT), which clears the seat.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            // Only these four states change the display; any other value just updates curStat.
            // READY differs from WAIT only in showing the renshu text.
            switch (state)
            {
                case (int) PlayerState.WAIT:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    renshuTextGo.SetActive(false);
                    break;
                case (int) PlayerState.READY:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    renshuTextGo.SetActive(true);
                    break;
                case (int) PlayerState.TUOGUAN:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                // BUPAI hides the markers and the badge but leaves the played cards on the table.
                case (int) PlayerState.BUPAI:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
            }
        }

        public void GrayOutAllCard()
        {
            // Shrinks the whole container to the manager's out-card scale. Every child must carry
            // a GDYCardEndComponent, or the gray call fails.
            outcardsTran.localScale = MonoSingleton<GDYManager_XL>.Instance.OUT_CARD_SCALE;
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<GDYCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Renders one play from the opposite seat. With islast it lays out the final hand, grayed,
        /// with a row animation. Otherwise it plays the type effects, the out-card animation and
        /// voices. When islast is false, sortCards and myCards must not be null.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, List<int> myCards, GameObject _cardPrefab_M, int outCardType, int outBombType, string soundBomb = "", int bombLun = 0, int bombNumber = 0, bool islast = false, List<List<int>> sortCards = null, long finalWinLoseChip = 0)
        {
            string voiceName = "";
            bool effectOnly = false;

            // Plays are ignored unless the seat is in DAPAI. The final-hand display bypasses this
            // check.
            if (curStat != (int) PlayerState.DAPAI && !islast)
            {
                return;
            }

            // An empty or null play means a pass. Outside the final hand this plays the knock
            // effect and the pass voice, then shows the pass marker after a delay.
            if (outcards == null || outcards.Count == 0) //没出牌
            {
                ShowOutOp(null);
                if (!islast)
                {
                    // 出牌乔桌子
                    GDYTableFxCtrl_XL.Instance.PlayFx_PlayQiaoZhuoZi("QIAO_ZHUO_ZI_PREFAB_OPPOSITE", buchuTrans, 3);

                    var isLeftDizhu = !(MonoSingleton<GDYManager_XL>.Instance.rightSeatId == MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId);
                    var isOppositeDizhu = !(MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId == MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId);

                    // 要不起
                    voiceName = TableVoiceHelper.YaoBuQi(MonoSingleton<GDYManager_XL>.Instance.oppositeGender, isLeftDizhu, MonoSingleton<GDYManager_XL>.Instance.topcards, isOppositeDizhu);
                    if (voiceName != null)
                        SoundMgr.Instance.PlayVoice(voiceName);

                    // The marker is delayed through ShowBuchu so it appears after the knock
                    // effect, and it is skipped if the seat has meanwhile been reset to WAIT.
                    StartCoroutine(ShowBuchu());
                }
                return;
            }
            else
            {
                if (!islast)
                {
                    switch (outCardType)
                    {
                        case CARD_TYPE.SINGLE_LINK:
                            GDYTableFxCtrl_XL.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case CARD_TYPE.ZHADAN:
                        case CARD_TYPE.WANGZHA:
                            string BombTan = "";
                            // A standby banner is chosen only for bombLun 1. Type 3 maps to Top1,
                            // type 4 to Top2, and type 2 or any type of 5 or more to Top3. For
                            // example, bombLun 2 with type 4 leaves the banner empty.
                            if (bombLun == 1)
                            {
                                if (outBombType == 3)
                                {
                                    BombTan = "GDYBombStandbyEffect01Top1";
                                }
                                else if (outBombType == 4)
                                {
                                    BombTan = "GDYBombStandbyEffect01Top2";
                                }
                                else if (outBombType == 2 || outBombType >= 5)
                                {
                                    BombTan = "GDYBombStandbyEffect01Top3";
                                }
                            }

                            Transform fxParent = transform.parent.parent.Find("EffectPool/BombParentTop");
                            // The effect anchor differs by layout. On a wide screen it sits under
                            // the grandparent's BottomParent; otherwise it sits one level higher,
                            // under the great-grandparent.
                            GDYTableFxCtrl_XL.Instance.PlayGDYBombBoomFx(GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.transform.parent.transform.Find("BottomParent/FxPai"), bombLun, bombNumber, outBombType, BombTan, fxParent, new Vector3(0, 0, 0), false);
                            break;
                    }
                }

                if (islast)
                {
                    // For the final hand, any sortCards passed in are replaced. Each card becomes
                    // a pair of identical values, so a card 7 becomes [7, 7].
                    sortCards = new List<List<int>>();
                    foreach (int card in outcards)
                    {
                        sortCards.Add(new List<int>() {card, card});
                    }
                }

                int cnt = 0;
                foreach (List<int> card in sortCards)
                {
                    int serverNum = card[1];
                    bool isPair = !(card[1] == card[0]);

                    if (islast)
                    {
                        int carPoint = GDYCardAnalyser.GetPointOfCard(card[0]);
                        // In the final hand, the pair flag depends only on the card's point: wild
                        // 3 and wild 4 points are drawn as pairs, and all other cards as singles.
                        if (carPoint == GDYCardAnalyser.WILD_3_POINT || carPoint == GDYCardAnalyser.WILD_4_POINT)
                        {
                            isPair = true;
                        }
                        else
                        {
                            isPair = false;
                        }
                    }

                    GameObject cardgo = Instantiate(_cardPrefab_M, outcardsTran);
                    cardgo.transform.LocalNormalize();
                    cardgo.transform.localScale = MonoSingleton<GDYManager_XL>.Instance.OUT_CARD_SCALE;
                    GDYCardEndComponent gDYcardInfo = cardgo.AddComponent<GDYCardEndComponent>();
                    gDYcardInfo.SetCardInfoByServerNum(card[0], serverNum, false, isPair, islast);
                    gDYcardInfo.SetDizhuShow(false);
                    gDYcardInfo.SetAnDizhuShow(false);
                    gDYcardInfo.SetGrayShow(islast);
                    if (!islast)
                    {
                        // The out-card animation starts once, on the last card, after all cards
                        // exist. The full effect is used when the local hand given is empty.
                        if (cnt == sortCards.Count - 1)
                        {
                        bool showAllEff = myCards.Count < 1;
                        MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAniGDY_XL(showAllEff, (outCardType == CARD_TYPE.WANGZHA || outCardType == CARD_TYPE.ZHADAN), new Vector3(-40, 5, 0), outcardsTran, myoutCardEffTran, outcards, "oppositeSeat", false, outCardType);
                        }
                    }
                    else
                    {
                        // Final-hand cards use the row slide-in instead of the out-card animation.
                        OneCardShowLastAni(cnt, cardgo.transform.Find("Panel"), outcards.Count);
                    }

                    cnt++;
                }

                if (outCardType == CARD_TYPE.ZHADAN)
                {
                    // The bomb tag is attached to the first card drawn. It is made taller when
                    // more than 10 cards were played.
                    var glm = outcardsTran.GetChild(0);
                    var zha = Instantiate(_zhaTag, glm);
                    var txt = zha.Find("Text").GetComponent<Text>();

                    zha.localPosition = new Vector3(-60, 0, 0);
                    zha.localScale = Vector3.one * 1.3f;
                    zha.gameObject.SetActiveEx(true);

                    if (outcards.Count > 10)
                    {
                        zha.GetComponent<RectTransform>().sizeDelta = new Vector2(26f, 90f);
                    }
                    else
                    {
                        zha.GetComponent<RectTransform>().sizeDelta = new Vector2(26f, 65f);
                    }

                    // Three or more cards are labelled with a numeral plus 星; for example, 5 cards
                    // give 五星. Exactly two cards are labelled 王炸.
                    if (outcards.Count >= 3)
                    {
                        txt.text = cnNumberString[outcards.Count] + "星";
                    }
                    else if (outcards.Count == 2)
                    {
                        txt.text = "王炸";
                    }
                }

                if (!islast && !effectOnly)
                {
                    // The voice is chosen from the server numbers, the second value of each pair,
                    // and not from the displayed values.
                    List<int> outcardsToSend = new List<int>();
                    foreach (List<int> card in sortCards)
                    {
                        outcardsToSend.Add(card[1]);
                    }

                    // 出牌
                    voiceName = TableVoiceHelper.ChuPai(MonoSingleton<GDYManager_XL>.Instance.oppositeGender, outcardsToSend, outCardType, outBombType);
                    if (voiceName != null)
                        SoundMgr.Instance.PlayVoice(voiceName);

                    if (soundBomb != "")
                    {
                        SoundMgr.Instance.PlayVoice(soundBomb);
                    }
                }
            }
        }

        public IEnumerator ShowFinalWinLose(long finalWinLoseChip)
        {
            // The flight is started as its own coroutine; this wrapper yields a single frame and
            // does not wait for the flight to finish.
            StartCoroutine(finalWinLoseFly.IEFlyScore(finalWinLoseChip, false));
            yield return null;
        }

        #endregion

        #region 私有方法

        private IEnumerator ShowBuchu()
        {
            // After the delay, curStat is checked again, so a reset to WAIT during the wait
            // suppresses the marker.
            yield return new WaitForSeconds(1.068f);
            if (curStat != (int) PlayerState.WAIT)
            {
                ShowOutOp(buchuTrans);
            }
        }
        /// <summary>
        /// Slides one card of the final hand into place. Rows hold 33 cards and are filled from the
        /// right end.
        /// </summary>
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;
            var _maxLineCardCount = 33;

            // For index 0, the card starts 32 × 43.8 = 1401.6 to the right of its panel position.
            // Index 32 starts with no x offset, and index 33 begins a second row, raised by 46.5.
            float offsetPosX = (_maxLineCardCount - 1 - index % _maxLineCardCount) * 43.8f;
            float offsetPosY = (index / _maxLineCardCount) * 46.5f;

            float _closeTime = 0.016f;
            // Cards that start farther away move for longer. Index 0 takes 0.16 + 32 × 0.016 −
            // 0.016 = 0.656 s, and index 32 takes 0.144 s.
            float _wd_time = 0.16f + (_maxLineCardCount - 1 - index % _maxLineCardCount) * _closeTime - _closeTime;

            _panel.localPosition = new Vector3(_panelPosX + offsetPosX, _panelPosY + offsetPosY, _panel.localPosition.z);

            // Cards in the second row and beyond stay hidden and start after a delay of 0.33 s per
            // row. Their y snaps back to the original panel position in 0.01 s, and the card is
            // shown when that finishes.
            if (index >= _maxLineCardCount)
            {
                _panel.gameObject.SetActive(false);

                // DOKill drops any tween already on the panel before the new ones are set up.
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, _wd_time).SetEase(Ease.Linear).SetDelay((index / _maxLineCardCount) * 0.33f).onComplete += () =>
                {
                    // Each slide overshoots 10 units to the left, then settles on the original x
                    // over one _closeTime step.
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };

                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay((index / _maxLineCardCount) * 0.33f).onComplete += () => { _panel.gameObject.SetActive(true); };
            }
            else
            {
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, _wd_time).SetEase(Ease.Linear).onComplete += () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
            }
        }

        public void OpreateAll(int selfOpTime)
        {
            ShowOutOp(naozhongTrans);
            // The countdown starts from the local clock, using the remaining seconds passed in.
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Picks a reordering for the composite play types. Single, WANGZHA and all other types
        /// return the input list itself, not a copy.
        /// </summary>
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> sortcardToSend = new List<int>();
            switch (outCardType)
            {
                case CARD_TYPE.TRIPLE_WITH_ONE:
                case CARD_TYPE.TRIPLE_WITH_TWO:
                case CARD_TYPE.FEIJI_WITH_ONE:
                    sortcardToSend = GDYCardHelper.SortSandai(outsortcards);
                    break;
                case CARD_TYPE.FEIJI_WITH_PAIR:
                    sortcardToSend = GDYCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case CARD_TYPE.FEIJI_WITH_ONE_PAIR:
                case CARD_TYPE.ZHADAN_WITH_ONE_PAIR:
                    sortcardToSend = GDYCardHelper.SortSidai(outsortcards);
                    break;
                case CARD_TYPE.SINGLE:
                case CARD_TYPE.WANGZHA:
                default:
                    sortcardToSend = outsortcards;
                    break;
            }
            return sortcardToSend;
        }

        private void ShowOutOp(Transform curOp)
        {
            // Exactly one child of ShowOps stays active: the one passed in. Passing null hides all
            // of them.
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
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();
            // The warning light shows only for 1 or 2 cards left. The low-card voice plays only
            // when that count differs from the saved one, so 2 followed by 2 speaks once, and a
            // later 1 speaks again.
            if (num > 0 && num < 3)
            {
                jingshidengObj.SetActive(true);
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    var voiceName = TableVoiceHelper.BaoPai(MonoSingleton<GDYManager_XL>.Instance.oppositeGender, num);
                    if (null != voiceName)
                        SoundMgr.Instance.PlayVoice(voiceName);
                }
            }
            else
            {
                // Counts of 0 or 3 and above turn the light off, but the count is still saved so a
                // later drop to 2 triggers the voice.
                localCardNumSave = num;
                jingshidengObj.SetActive(false);
            }
        }

        public void UpdateJingshideng(int nowCardNum)
        {
            // Records the count without speaking, so the next UpdateCardsNum with the same count
            // stays silent. The light is only ever turned off here.
            localCardNumSave = nowCardNum;
            if (nowCardNum >= 3)
            {
                jingshidengObj.SetActive(false);
            }
        }

        public void ShowTouYouAni(GameObject go, GameObject dabaichui, Transform goParent, int rank, bool isUseDabaichui = false)
        {
            // The parent is kept so that ResetOrderPic can later destroy what the animation
            // created under it.
            _hadSetOrderPic = true;
            touyouParent = goParent;
            StartCoroutine(BeginShowTouYouAni(go, dabaichui, goParent, rank, isUseDabaichui));
        }

        private IEnumerator BeginShowTouYouAni(GameObject go, GameObject dabaichui, Transform goParent, int rank, bool isUseDabaichui = false)
        {
            // If any of the three objects is missing, the animation is skipped.
            if (go == null || dabaichui == null || goParent == null)
                yield break;

            yield return new WaitForSeconds(1.3f);

            GameObject _go_show = null;

            // First place with isUseDabaichui plays the Animator prefab. Every other case plays
            // the Spine prefab, and any rank other than 1 or 2 uses the third-place clip.
            if (rank == 1 && isUseDabaichui)
            {
                _go_show = GameObject.Instantiate(dabaichui, goParent);
                _go_show.SetActiveEx(true);

                var dabaichuiAnim = _go_show.GetComponent<Animator>();
                if (dabaichuiAnim != null)
                {
                    var str = "";
                    str = "touyou";
                    dabaichuiAnim.Play(str);
                }
            }
            else
            {
                _go_show = GameObject.Instantiate(go, goParent);
                _go_show.SetActiveEx(true);
                var _ske_head = _go_show.GetComponent<SkeletonGraphic>();
                if (_ske_head != null)
                {
                    var str = "";
                    if (rank == 1) // 头游
                    {
                        str = "GD_paizhuo_touyou_Animation";
                    }
                    else if (rank == 2) // 二游
                    {
                        str = "GD_paizhuo_eryou_Animation";
                    }
                    else // 三游
                    {
                        str = "GD_paizhuo_sanyou_Animation";
                    }

                    _ske_head.AnimationState.SetAnimation(0, str, false);
                }
            }

            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetYouVoiceName(MonoSingleton<GDYManager_XL>.Instance.oppositeGender,rank));

            // The rank animation holds for 2 s, then shrinks and flies to the order icon in 0.3 s.
            // After that it is destroyed and replaced by the static rank image.
            yield return new WaitForSeconds(2f);

            _go_show.transform.DOScale(new Vector3(0.375f, 0.312f, 1), 0.3f);
            _go_show.transform.DOMove(_orderPic.position, 0.3f).onComplete += () =>
            {
                GameObject.Destroy(_go_show);
                if (_orderPic != null)
                {
                    DisplayYouPic(rank);
                }
            };
        }

        public void DisplayYouPic(int order)
        {
            // Only orders 1 to 4 are shown. Order 4 keeps the default image.
            if (order < 1 || order > 4)
                return;
            var img = "guan_egg_head_mo_you.png";
            if (order == 1)
            {
                img = "guan_egg_head_tou_you.png";
            }
            else if (order == 2)
            {
                img = "guan_egg_head_er_you.png";
            }
            else if (order == 3)
            {
                img = "guan_egg_head_san_you.png";
            }

            var path = "UI/Atlas/guanegg/" + img;

            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
            {
                // The sprite loads asynchronously, so the callback checks again that the icon
                // still exists and that the load returned an asset. The sprite is only reassigned
                // when it differs.
                if (_orderPic == null || obj == null)
                    return;
                if (_orderPic.GetComponent<Image>().sprite != obj as Sprite)
                    _orderPic.GetComponent<Image>().sprite = obj as Sprite;
                _orderPic.gameObject.SetActiveEx(true);
            },true);

            _hadSetOrderPic = true;
        }

        public void ShowJiefengAni(GameObject prefab)
        {
            GameObject.Instantiate(prefab, _jiefengNode);
            // The voice is picked using the local player's gender from the manager.
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetJieFengVoiceName(MonoSingleton<GDYManager_XL>.Instance.myGender));
        }

        public void ResetOrderPic()
        {
            // StopAllCoroutines also cancels any pending pass marker, score flight and rank
            // animation started on this component. Children of the saved rank parent are then
            // destroyed from last to first.
            StopAllCoroutines();
            if (touyouParent != null)
            {
                for (int i = touyouParent.childCount - 1; i >= 0; i--)
                    Destroy(touyouParent.GetChild(i).gameObject);
            }
            _orderPic.gameObject.SetActiveEx(false);
            _hadSetOrderPic = false;
        }


        #endregion
    }
}
