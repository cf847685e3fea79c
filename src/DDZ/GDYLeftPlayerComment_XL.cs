/*
 * Drives the left seat's view at a card table: it shows the cards that seat played, its pass
 * marker, countdown clock, remaining-card count and warning light, score fly-outs and
 * finishing-rank animations. Awake locates every child node by path, adds the clock and score
 * components, resets the view through UpdateState, and subscribes to decoration changes so the
 * card back follows the table's setting. An outside controller then calls UpdateState and
 * UpdateByTableSeat to rebuild the view from table and seat state, OutCardsHandler for each play
 * or pass, and UpdateCardsNum as the hand shrinks. The field curStat holds the last status passed
 * to either update method; OutCardsHandler and the delayed pass marker use it to ignore events
 * outside a running hand. Finishing ranks go through ShowTouYouAni to DisplayYouPic, and
 * ResetOrderPic undoes both and stops this component's coroutines.
 */
using DDZ;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// Every node it works on is looked up by fixed child paths in Awake, so renaming or moving a
    /// child in the prefab breaks the matching lookup.
    /// </summary>
    public class GDYLeftPlayerComment_XL : MonoBehaviour
    {
        /// <summary>
        /// Container for the card objects of the latest play; cards are instantiated under it and
        /// destroyed by ClearOutCards.
        /// </summary>
        private Transform outcardsTran = null;
        private Transform myoutCardEffTran = null;

        /// <summary>
        /// Anchor found two levels up in the hierarchy, under BottomParent, where the straight
        /// effect is spawned.
        /// </summary>
        private Transform fxUiPosTran = null;

        /// <summary>
        /// Parent of the exclusive status markers (pass marker and clock); ShowOutOp keeps at most
        /// one of its children visible.
        /// </summary>
        private Transform showOps = null;
        private Transform buchuTrans = null;
        public GameObject renshuTextGo = null;
        private Transform naozhongTrans = null;

        private GameObject paishuObj = null;
        private GameObject jingshidengObj = null;

        public Transform displayTrans = null;
        public Transform cardCountTrans = null;
        private Text cardNumTxt = null;
        public TableClock tableClock = null;
        private GDYFlyScore flyScore = null;
        private GDYFlyScore finalWinLoseFly = null;
        public int cardnum = 17;
        /// <summary>
        /// Last status given to UpdateState or UpdateByTableSeat, starting at -1; OutCardsHandler
        /// and ShowBuchu compare it with the table status values.
        /// </summary>
        private int curStat = -1;
        /// <summary>
        /// Last card count seen by UpdateCardsNum or UpdateJingshideng, kept so the low-card voice
        /// plays once per change instead of on every refresh.
        /// </summary>
        private int localCardNumSave = 0;
        private Transform _orderPic = null;
        private bool _hadSetOrderPic = false;
        private Transform _jiefengNode = null;
        private Transform _zhaTag = null;
        /// <summary>
        /// Parent handed to ShowTouYouAni, kept so ResetOrderPic can destroy the rank animations
        /// spawned under it.
        /// </summary>
        public Transform touyouParent = null;

        private void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff");
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_Left");

            showOps = transform.Find("ShowOps");
            buchuTrans = showOps.Find("buchu");
            renshuTextGo = transform.Find("renshuText").gameObject;
            renshuTextGo.SetActive(false);
            naozhongTrans = showOps.Find("Clock");
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();

            // The same GDYFlyScore instance also serves as finalWinLoseFly, so round scores and
            // the final result fly from one node.
            flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<GDYFlyScore>();
            flyScore.Init(false);
            finalWinLoseFly = flyScore;

            displayTrans = transform.Find("DisplayTrans");
            cardCountTrans = displayTrans.Find("CardCount");
            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("DisplayTrans/DDZ_gandengyan_paizhuo_yupai_effect").gameObject;
            _orderPic = transform.Find("orderPic");
            _jiefengNode = transform.Find("jiefengNode");
            _zhaTag = transform.Find("ZhaTag");

            // Must run after every lookup above, because the Ready branch touches showOps,
            // paishuObj, jingshidengObj, renshuTextGo and outcardsTran.
            UpdateState((int)GDYTableStatus_XL.StatusReady);

            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);

            UpdateCardBack();

            // Registration is paired with the removal in OnDestroy so the event center keeps no
            // callback to a destroyed component.
            OnAddListener();
        }

        private void OnDestroy()
        {
            OnRemoveListener();
        }

        void OnAddListener()
        {
            EventCenter.Instance.Register(EventDefine.UpdateMyDecoration, UpdateMyDecoration);
        }

        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventDefine.UpdateMyDecoration, UpdateMyDecoration);

        }
        void UpdateMyDecoration()
        {
            UpdateCardBack();
        }
        /// <summary>
        /// Looks the card-count image up again on each call and lets TableManager apply the chosen
        /// card back; it runs once in Awake and again on every decoration update event.
        /// </summary>
        public void UpdateCardBack()
        {
            var cardBackImg = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();

            if (cardBackImg != null)
            {
                TableManager.Instance.ChangeCardBg(cardBackImg);
            }
        }

        /// <summary>
        /// Hides the status markers, then removes every played card. Unity's Destroy waits until
        /// the end of the frame, so childCount and the indices stay stable inside the loop, and
        /// SetActive(false) hides each card at once.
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
        /// Mode 1 maps to true for the second argument of IEFlyScore and any other mode to false;
        /// the coroutine runs on this component, so ResetOrderPic's StopAllCoroutines also stops
        /// it.
        /// </summary>
        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            StartCoroutine(flyScore.IEFlyScore(num, mode == 1 ? true : false, burstCount));
        }

        Vector3 _scale = new Vector3(0.9f, 0.9f, 0.9f);
        /// <summary>
        /// Returns the world position of the newest played card, or of the container when none are
        /// shown, shifted right by BAG_POSITION_ADD; for example, with no cards and an offset of 20
        /// it returns the container position plus (20, 0, 0).
        /// </summary>
        public Vector3 GetLastOutCardPosition()
        {
            var last = outcardsTran.childCount;
            var lastFived = new Vector3();
            if (last > 0)
            {
                lastFived = outcardsTran.GetChild(last - 1).position;
            }
            else
            {
                lastFived = outcardsTran.position;
            }
            lastFived = lastFived + new Vector3(GDYManager_XL.Instance.BAG_POSITION_ADD, 0, 0);
            return lastFived;
        }

        /// <summary>
        /// Rebuilds the view from a seat snapshot, for example after reconnecting: the seat state,
        /// not the table state, is stored in curStat, and every recognised seat state first clears
        /// played cards, markers, count and warning light.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                case (int)GDYSeatStatus_XL.SEAT_STATUS_EMPTY:
                case (int)GDYSeatStatus_XL.SEAT_STATUS_REST:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case (int)GDYSeatStatus_XL.SEAT_STATUS_NORMAL://正常
                    ClearOutCards();
                    ShowOutOp(null);

                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);

                    if (tableState == (int)GDYTableStatus_XL.StatusTableRun) //牌局
                    {
                        bool isNewTrick = GDYManager_XL.Instance.tableInfo.stat.isNewTrick;
                        bool isNewTrickCardSent = GDYManager_XL.Instance.tableInfo.stat.isNewTrickCardSent;

                        // Skips restoring while a new trick has begun and no card of it has been
                        // sent yet, since there is then no live action or top play to show for
                        // this seat.
                        if (!isNewTrick || isNewTrickCardSent)
                        {
                            if (GDYManager_XL.Instance.tableInfo.stat.nowop == GDYManager_XL.Instance.leftSeatId)
                            {
                                // The left seat is the one to act, so the clock is restarted with
                                // the remaining operation time from the table state.
                                OpreateAll(GDYManager_XL.Instance.tableInfo.stat.opLeftTime);
                            }
                            else
                            {
                                if (GDYManager_XL.Instance.tableInfo.stat.topseat == GDYManager_XL.Instance.leftSeatId) //刚出过牌
                                {
                                    // Each entry pairs the server card number (index 0) with the
                                    // point it is played as (index 1); when they differ the card
                                    // is flagged for the destroy/substitute display, the same rule
                                    // OutCardsHandler uses.
                                    foreach (var item in GDYManager_XL.Instance.tableInfo.stat.topSortCards)
                                    {
                                        var pointNum = item[1];
                                        var isDestroy = item[1] != item[0];
                                        GameObject newOutCardObj_M = GameObject.Instantiate(_cardPrefab_M, outcardsTran);
                                        newOutCardObj_M.transform.LocalNormalize();
                                        newOutCardObj_M.transform.localScale = GDYManager_XL.Instance.OUT_CARD_SCALE;
                                        var endComponent = newOutCardObj_M.AddComponent<GDYCardEndComponent>();
                                        endComponent.SetCardInfoByServerNum(item[0], pointNum, false, isDestroy, false);
                                        endComponent.SetAnDizhuShow(false);
                                        endComponent.SetDizhuShow(false);
                                        endComponent.SetGrayShow(false);
                                    }
                                }
                                else if (GDYManager_XL.Instance.tableInfo.stat.topseat == GDYManager_XL.Instance.rightSeatId && GDYManager_XL.Instance.tableInfo.stat.nowop == GDYManager_XL.Instance.mySeatId && GDYManager_XL.Instance.tableInfo.stat.nowop == GDYManager_XL.Instance.oppositeSeatId)
                                {
                                    ShowOutOp(buchuTrans); //过牌
                                }
                            }
                        }
                    }
                    break;

                default:
                    break;
            }

        }
        /// <summary>
        /// Resets the parts of the view tied to a table status; StatusEndOne keeps the played cards
        /// on screen, and StatusTableRun changes nothing but the stored status, which is what lets
        /// OutCardsHandler proceed.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case (int)GDYTableStatus_XL.StatusReady: //准备
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    renshuTextGo.SetActive(false);
                    break;
                case (int)GDYTableStatus_XL.StatusStartGun: //开始滚动
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    // The only status that shows renshuTextGo; Ready hides it again.
                    renshuTextGo.SetActive(true);
                    break;
                case (int)GDYTableStatus_XL.StatusDealRest:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case (int)GDYTableStatus_XL.StatusEndOne:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case (int)GDYTableStatus_XL.StatusTableRun://牌局
                    break;
            }
        }
        /// <summary>
        /// Scales the whole container to the played-card scale and greys each card; every child is
        /// expected to carry a GDYCardEndComponent, as the handlers here add one to each card they
        /// create.
        /// </summary>
        public void GrayOutAllCard()
        {
            outcardsTran.localScale = GDYManager_XL.Instance.OUT_CARD_SCALE;
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<GDYCardEndComponent>().SetGrayShow(true);
            }
        }
        /// <summary>
        /// Handles one play or pass by this seat. With islast false it is a live action: it needs
        /// curStat to be StatusTableRun, plays effects and voices, and needs sortCards and myCards
        /// to be non-null because both are read. With islast true it lays out the revealed cards
        /// greyed, rebuilds sortCards from outcards, and plays no effects or voices.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, List<int> myCards, GameObject _cardPrefab_M,
            int outCardType, int outBombType,
            string soundBomb = "",
            int bombLun = 0, int bombNumber = 0,
            bool islast = false,
            List<List<int>> sortCards = null,
            long finalWinLoseChip = 0)
        {
            string soundName = "";
            bool isCutVoice = false;

            if (!islast)
            {                //以下设置客户端特效
                if (curStat != (int)GDYTableStatus_XL.StatusTableRun && !islast)
                {
                    return;
                }
            }

            // An empty or null outcards list is a pass; with islast true the method simply ends
            // here without drawing anything.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);


                if (!islast)
                {
                    // The pass effect is spawned on the pass marker itself, while the marker only
                    // appears after the delay in ShowBuchu.
                    GDYTableFxCtrl_XL.Instance.PlayFx_PlayQiaoZhuoZi("QIAO_ZHUO_ZI_PREFAB_LEFT", buchuTrans, 4);

                    bool hasDizhu_opposite = !(GDYManager_XL.Instance.oppositeSeatId == GDYManager_XL.Instance.dizhuSeatId);
                    bool hasDizhu_left = !(GDYManager_XL.Instance.leftSeatId == GDYManager_XL.Instance.dizhuSeatId);
                    soundName = TableVoiceHelper.YaoBuQi(GDYManager_XL.Instance.leftGender, hasDizhu_opposite, GDYManager_XL.Instance.topcards, hasDizhu_left);
                    if (soundName != null)
                    {
                        SoundMgr.Instance.PlayVoice(soundName, null);
                    }


                    StartCoroutine(ShowBuchu());
                    return;
                }
            }
            else
            { //出牌

                if (!islast)
                {
                    switch (outCardType)
                    {
                        // Card type 6 gets the straight effect and voice; types 13 and 14 get the
                        // bomb effect; every other type plays no extra effect.
                        case 6:
                            GDYTableFxCtrl_XL.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran);
                            SoundMgr.Instance.PlayVoice("shunzi", null);
                            break;
                        case 13:
                        case 14: //炸弹
                            {
                                var bombEffNamePath = "";

                                // A standby effect name is picked only for bombLun 1, by
                                // outBombType: 3 gives variant 1, 4 gives variant 2, and 2 or any
                                // value of 5 or more gives variant 3; every other case passes an
                                // empty name.
                                if (bombLun == 1)
                                {
                                    if (outBombType == 3)
                                    {
                                        bombEffNamePath = "GDYBombStandbyEffect01Left1";
                                    }
                                    else if (outBombType == 4)
                                    {
                                        bombEffNamePath = "GDYBombStandbyEffect01Left2";
                                    }
                                    else if (outBombType == 2 || outBombType >= 5)
                                    {
                                        bombEffNamePath = "GDYBombStandbyEffect01Left3";
                                    }
                                }

                                var effectTra = transform.parent.parent.Find("EffectPool/BombParentLeft");

                                // On wide screens the FxPai anchor is found two levels up in the
                                // hierarchy, otherwise three levels up.
                                GDYTableFxCtrl_XL.Instance.PlayGDYBombBoomFx(GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"),
                                    bombLun, bombNumber, outBombType,
                                    bombEffNamePath,
                                    effectTra,
                                    new Vector3(0, 0, 0), false);
                            }
                            break;
                        default:
                            break;
                    }
                }


                if (islast)
                {
                    // Revealed cards have no separate play point, so each card is paired with
                    // itself, which makes the pairs compare equal until the wild-card check below.
                    sortCards = new List<List<int>>();
                    foreach (var item in outcards)
                    {
                        sortCards.Add(new List<int>() { item, item });
                    }
                }





                var cardIndex = 0;

                // More than nine cards of type 13 take two rows, so the container is raised to y
                // 30 instead of the usual -57 to keep the second row on screen.
                if (sortCards.Count > 9 && outCardType == 13)
                {
                    outcardsTran.localPosition = new Vector3(outcardsTran.localPosition.x, 30, 0);
                }
                else
                {
                    outcardsTran.localPosition = new Vector3(outcardsTran.localPosition.x, -57, 0);
                }

                foreach (var item in sortCards)
                {
                    var pointNum = item[1];
                    var isDestroy = item[1] != item[0];

                    if (islast)
                    {
                        // For revealed cards the destroy flag depends only on whether the card's
                        // point is one of the two wild points, not on the pair comparison above.
                        var point = GDYCardAnalyser.GetPointOfCard(item[0]);
                        if (point == GDYCardAnalyser.WILD_3_POINT || point == GDYCardAnalyser.WILD_4_POINT)
                        {
                            isDestroy = true;
                        }
                        else
                        {
                            isDestroy = false;
                        }
                    }

                    var outCardItem = GameObject.Instantiate(_cardPrefab_M, outcardsTran);
                    outCardItem.transform.LocalNormalize();
                    outCardItem.transform.localScale = GDYManager_XL.Instance.OUT_CARD_SCALE;
                    var endComponent = outCardItem.AddComponent<GDYCardEndComponent>();
                    endComponent.SetCardInfoByServerNum(item[0], pointNum, false, isDestroy, islast);
                    endComponent.SetDizhuShow(false);
                    endComponent.SetAnDizhuShow(false);
                    endComponent.SetGrayShow(islast);

                    if (!islast)
                    {
                        // The seat's card animation is started once, after the last card of the
                        // play is created, and is told whether myCards is empty, which the call
                        // receives as the all-cards-out flag.
                        if (cardIndex == sortCards.Count - 1)
                        {
                        bool isMyCardsAllOut = myCards.Count < 1;  //新增达到的牌已经出完判断
                        MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAniGDY_XL(isMyCardsAllOut, (outCardType == 13 || outCardType == 14), new Vector3(-61.5f, -57f, 0), outcardsTran, myoutCardEffTran, outcards, "leftSeat", false, outCardType);
                        }
                    }
                    else
                    {
                        // Revealed cards each get the staggered slide from OneCardShowLastAni,
                        // positioned by their index in the play.
                        OneCardShowLastAni(cardIndex, outCardItem.transform.Find("Panel"), outcards.Count);
                    }
                    cardIndex++;


                }
                // Type 13 gets a tag on the first card in the container. It is taller when more
                // than ten cards are played, reads the count in Chinese numerals plus 星 for three
                // or more (the numeral table covers counts 3 to 20), and reads 王炸 for exactly two.
                if (outCardType == 13)
                {
                    var cardsTran = outcardsTran.GetChild(0);

                    Transform zhaTag = Instantiate(_zhaTag, cardsTran);
                    Text text = zhaTag.Find("Text").GetComponent<Text>();
                    zhaTag.localPosition = new Vector3(-60, 0, 0);
                    zhaTag.localScale = Vector3.one * 1.3F;
                    zhaTag.gameObject.SetActiveEx(true);

                    if (outcards.Count > 10)
                    {
                        zhaTag.GetComponent<RectTransform>().sizeDelta = new Vector2(26F, 90F);
                    }
                    else
                    {
                        zhaTag.GetComponent<RectTransform>().sizeDelta = new Vector2(26F, 65F);
                    }

                    if (outcards.Count >= 3)
                    {
                        text.text = cnNumberString[outcards.Count] + "星";
                    }
                    else if (outcards.Count == 2)
                    {
                        text.text = "王炸";
                    }
                }



                if (!islast)
                {
                    if (isCutVoice) //断开
                    {
                        return;
                    }

                    // The voice is chosen from the played points (index 1 of each pair), so
                    // substituted cards are announced by the value they were played as.
                    List<int> splitCardNums = new List<int>();
                    foreach (var item in sortCards)
                    {
                        splitCardNums.Add(item[1]);
                    }
                    soundName = TableVoiceHelper.ChuPai(GDYManager_XL.Instance.leftGender, splitCardNums, outCardType, outBombType);

                    if (soundName != null)
                    {
                        SoundMgr.Instance.PlayVoice(soundName, null);
                    }

                    // The bomb sound is optional and is played after the card voice only when the
                    // caller supplied a non-empty name.
                    if (soundBomb != "")
                    {
                        SoundMgr.Instance.PlayVoice(soundBomb, null);
                    }

                }
            }
        }

        /// <summary>
        /// Starts the final result flight on the shared score node with mode false and no burst
        /// count, then yields one frame so callers can chain it as a coroutine.
        /// </summary>
        public IEnumerator ShowFinalWinLose(long finalWinLoseChip)
        {
            StartCoroutine(finalWinLoseFly.IEFlyScore(finalWinLoseChip, false, 0));
            yield return null;
        }

        /// <summary>
        /// Shows the pass marker after a 1.068 second delay so it follows the pass effect; if the
        /// view was reset to Ready meanwhile, the marker stays hidden.
        /// </summary>
        IEnumerator ShowBuchu()
        {
            yield return new WaitForSeconds(1.068F);
            if (curStat == (int)GDYTableStatus_XL.StatusReady)
            {
                yield break;
            }
            ShowOutOp(buchuTrans);
        }

        /// <summary>
        /// Places a revealed card's inner panel in a grid of nine per row, then tweens it to its
        /// base X plus 10 and back. Index 10, for example, is column 1 of row 1: it starts shifted
        /// by -43.8 in X and +46.5 in Y, and its move time is 0.16 + 1×0.016 − 0.016 = 0.16
        /// seconds.
        /// </summary>
        void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            var _panelPosX = _panel.localPosition.x;
            var _panelPosY = _panel.localPosition.y;

            var _tomRow = 9;

            var needPosX = (index % _tomRow) * -43.8f;
            var needPosY = (index / _tomRow) * 46.5f;

            var _closeTime = 0.016f;
            // The move time grows by 0.016 per column, from 0.144 seconds at column 0 to 0.272 at
            // column 8.
            var _moveTime = 0.16f + index % _tomRow * _closeTime - _closeTime;

            _panel.localPosition = new Vector3(_panelPosX + needPosX, _panelPosY + needPosY, _panel.localPosition.z);

            // Cards from the second row onward stay hidden until their row's delay (0.33 seconds
            // per row) passes; then a 0.01 second tween returns Y to the base and shows the panel,
            // while the X tween runs as in the first row.
            if (index >= _tomRow)
            {
                _panel.gameObject.SetActive(false);
                // DOKill removes any tween still running on the panel before the new ones are
                // added.
                _panel.DOKill();
                _panel.DOLocalMoveX((float)(_panelPosX + 10.0), _moveTime).SetEase(Ease.Linear).SetDelay(index / _tomRow * 0.33f)
                .onComplete = () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
                _panel.DOLocalMoveY(_panelPosY, (float)0.01).SetEase(Ease.Linear).SetDelay((index / _tomRow * 0.33f))
                .onComplete = () =>
                {
                    _panel.gameObject.SetActive(true);
                };
                return;
            }


            _panel.DOKill();
            _panel.DOLocalMoveX((float)(_panelPosX + 10.0), _moveTime).SetEase(Ease.Linear)
              .onComplete = () =>
              {
                  _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
              };
        }

        /// <summary>
        /// Puts the seat into its turn: played cards are removed, the clock becomes the only
        /// visible marker, and the countdown starts from the current local time with selfOpTime.
        /// </summary>
        public void OpreateAll(int selfOpTime)
        {
            ClearOutCards();

            ShowOutOp(naozhongTrans);


            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);

        }

        /// <summary>
        /// Reorders played cards for display by card type: 4, 5 and 9 use the three-with sort, 10
        /// the plane-with-pairs sort, 11 and 12 the four-with sort, and other types return the
        /// input list itself.
        /// </summary>
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> sortcards = new List<int>();
            switch (outCardType)
            {
                case 4:
                case 5:
                case 9:
                    sortcards = GDYCardHelper.SortSandai(outsortcards);
                    break;
                case 10:
                    sortcards = GDYCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case 11:
                case 12:
                    sortcards = GDYCardHelper.SortSidai(outsortcards);
                    break;
                default:
                    sortcards = outsortcards;
                    break;
            }
            return sortcards;
        }

        /// <summary>
        /// Activates only the child of showOps that matches curOp and deactivates the rest; passing
        /// null, or a transform that is not a direct child, hides them all.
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
        /// Always shows the count. At 1 or 2 cards it lights the warning and plays the low-card
        /// voice only when the count differs from the saved one, so two calls with 2 speak once and
        /// a following call with 1 speaks again; 0 or 3 and above turn the warning off.
        /// </summary>
        public void UpdateCardsNum(int num)
        {
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();

            if (num > 0 && num < 3)  //牌数小于3张
            {
                jingshidengObj.SetActive(true);
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    var url = TableVoiceHelper.BaoPai(GDYManager_XL.Instance.leftGender, num);
                    if (url != null)
                    {
                        SoundMgr.Instance.PlayVoice(url, null);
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
        /// Only saves the count and turns the warning off at 3 or more; below 3 it leaves the
        /// warning as it is and plays no voice.
        /// </summary>
        public void UpdateJingshideng(int nowCardNum)
        {
            localCardNumSave = nowCardNum;
            if (nowCardNum >= 3)
            {
                jingshidengObj.SetActive(false);
            }
        }

        /// <summary>
        /// 显示头游特效
        /// </summary>
        /// <param name="go">头游特效预设</param>
        /// <param name="dabaichui">大白琮特效预设</param>
        /// <param name="goParent">头游特效父物体</param>
        public void ShowTouYouAni(GameObject go, GameObject dabaichui, Transform goParent, int rank, bool isUseDabaichui = false)
        {
            // The parent is kept so ResetOrderPic can destroy what the animation spawns; the flag
            // is set before the coroutine's delay starts.
            _hadSetOrderPic = true;
            touyouParent = goParent;
            StartCoroutine(BeginShowTouYouAni(go, dabaichui, goParent, rank, isUseDabaichui));
        }

        /// <summary>
        /// After 1.3 seconds it spawns the rank animation, plays the rank voice, holds it for 2
        /// seconds, then shrinks and moves it onto the order picture over 0.3 seconds before
        /// destroying it and showing the static rank image. Any null prefab or parent ends it
        /// before anything is shown.
        /// </summary>
        private IEnumerator BeginShowTouYouAni(GameObject go, GameObject dabaichui, Transform goParent, int rank, bool isUseDabaichui = false)
        {
            if (go == null || dabaichui == null || goParent == null)
            {
                yield break;
            }
            yield return new WaitForSeconds(1.3f);

            GameObject obj = null;

            // The alternative prefab is used only for rank 1 when isUseDabaichui is set; it is
            // driven by an Animator state, while every other case uses a Spine SkeletonGraphic.
            if (rank == 1 & isUseDabaichui == true)
            {
                obj = UnityEngine.Object.Instantiate<GameObject>(dabaichui, goParent);
                obj.SetActiveEx(true);

                Animator anim = obj.GetComponent<Animator>();
                if (anim != null)
                {
                    string aniName = "touyou";
                    anim.Play(aniName);
                }
            }
            else
            {
                obj = UnityEngine.Object.Instantiate<GameObject>(go, goParent);
                obj.SetActiveEx(true);

                var anim = obj.GetComponent<SkeletonGraphic>();
                if (anim != null)
                {
                    string aniName = "";
                    if (rank == 1)
                    {
                        aniName = "GD_paizhuo_touyou_Animation";
                    }
                    else if (rank == 2)
                    {
                        aniName = "GD_paizhuo_eryou_Animation";
                    }
                    else
                    {
                        // Any rank other than 1 or 2, including 3 and above, plays the third-place
                        // animation.
                        aniName = "GD_paizhuo_sanyou_Animation";
                    }
                    anim.AnimationState.SetAnimation(0, aniName, false);
                }
            }

            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetYouVoiceName(GDYManager_XL.Instance.leftGender, rank), null);

            yield return new WaitForSeconds(2f);

            obj.transform.DOScale(new Vector3(0.375f, 0.312f, 1f), 0.3f);
            obj.transform.DOMove(_orderPic.position, 0.3f).onComplete = () =>
            {
                UnityEngine.Object.Destroy(obj);
                if (_orderPic != null)
                {
                    DisplayYouPic(rank);
                }
            };
        }

        /// <summary>
        /// Orders outside 1 to 4 are ignored; 1, 2 and 3 select their own images and 4 keeps the
        /// default image.
        /// </summary>
        public void DisplayYouPic(int order)
        {
            if (order < 1 || order > 4)
            {
                return;
            }

            var imgName = ("guan_egg_head_mo_you.png");
            if (order == 1)
            {
                imgName = ("guan_egg_head_tou_you.png");
            }
            else if (order == 2)
            {
                imgName = ("guan_egg_head_er_you.png");
            }
            else if (order == 3)
            {
                imgName = ("guan_egg_head_san_you.png");
            }

            var spritePath = "UI/Atlas/guanegg/" + imgName;

            // The sprite loads asynchronously, so the picture appears only in the callback, which
            // returns early if the node is gone or nothing loaded and assigns the sprite only when
            // it changed.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(spritePath, typeof(Sprite), (obj) =>
            {
                if (_orderPic == null || obj == null)
                {
                    return;
                }

                var img = _orderPic.GetComponent<Image>();

                if (img.sprite != (obj as Sprite))
                {
                    img.sprite = obj as Sprite;
                }

                _orderPic.gameObject.SetActiveEx(true);

            }, true, false);

            // Set when the load is requested, not when the image actually appears.
            _hadSetOrderPic = true;
        }

        /// <summary>
        /// Spawns the given prefab under the node found in Awake and plays a voice chosen with
        /// myGender rather than this seat's gender.
        /// </summary>
        public void ShowJiefengAni(GameObject prefab)
        {
            var go = UnityEngine.Object.Instantiate<GameObject>(prefab, _jiefengNode);
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetJieFengVoiceName(GDYManager_XL.Instance.myGender), null);
        }

        /// <summary>
        /// Stops every coroutine started on this component, including pending rank animations and
        /// the delayed pass marker, destroys the rank animations under the stored parent from the
        /// last child backwards, and hides the order picture.
        /// </summary>
        public void ResetOrderPic()
        {
            StopAllCoroutines();
            if (touyouParent != null)
            {
                for (int i = touyouParent.childCount - 1; i >= 0; i--)
                {
                    UnityEngine.Object.Destroy(touyouParent.GetChild(i).gameObject);
                }
            }

            _orderPic.gameObject.SetActiveEx(false);
            _hadSetOrderPic = false;
        }
        /// <summary>
        /// The index equals the number shown, from 0 to 20, so outcards.Count can index it
        /// directly.
        /// </summary>
        private readonly string[] cnNumberString = new string[]{
            "零",
            "一", "二", "三", "四", "五", "六", "七", "八", "九", "十", "十一", "十二", "十三", "十四", "十五", "十六", "十七", "十八", "十九", "二十"
        };
    }
}
