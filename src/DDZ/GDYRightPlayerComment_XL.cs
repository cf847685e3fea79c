/*
 * Draws and animates what the table shows for the seat on the right. It covers that seat's played
 * cards, a pass label or countdown clock, a remaining-card counter with its warning effect, bomb
 * and straight effects with voices, score flights and finishing-order animations. Awake must run
 * first: it finds every child transform, resets the view through UpdateState(10) and registers the
 * card-back listener that OnDestroy removes. curStat is shared state: OutCardsHandler draws
 * nothing unless it is 20 or the call is a final reveal, and the delayed pass label is dropped if
 * the state has gone back to 10. ShowOutOp keeps at most one indicator under ShowOps visible at a
 * time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class GDYRightPlayerComment_XL : MonoBehaviour
    {
        /// <summary>
        /// Parent of every played-card object this class instantiates; ClearOutCards empties it and
        /// GrayOutAllCard rescales it.
        /// </summary>
        private Transform outcardsTran;
        private Transform myoutCardEffTran;
        private Transform fxUiPosTran;
        /// <summary>
        /// Container whose children are alternative indicators, such as the pass label and the
        /// clock; ShowOutOp leaves at most one of them active.
        /// </summary>
        private Transform showOps;
        private Transform buchuTrans;
        public GameObject renshuTextGo;
        private Transform naozhongTrans;
        private GameObject paishuObj;
        private GameObject jingshidengObj;
        public Transform displayTrans;
        public Transform cardCountTrans;
        private Text cardNumTxt;
        public DDZ.UI.TableClock tableClock;
        public int cardnum = 17;
        /// <summary>
        /// Starts at -1 and becomes 10 when Awake calls UpdateState(10); the states handled are 10,
        /// 12, 20, 21 and 199.
        /// </summary>
        private int curStat = -1;
        private Vector3 _scale = new Vector3(0.9f, 0.9f, 0.9f);
        /// <summary>
        /// Awake assigns finalWinLoseFly the same instance as flyScore, so per-trick scores and the
        /// final result fly through one object.
        /// </summary>
        private DDZ.UI.GDYFlyScore flyScore;
        private DDZ.UI.GDYFlyScore finalWinLoseFly;
        /// <summary>
        /// Chinese numerals for 0 through 20, indexed by card count to label a bomb tag; for
        /// example, a five-card bomb reads "五" plus "星".
        /// </summary>
        private readonly string[] cnNumberString = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十", "十一", "十二", "十三", "十四", "十五", "十六", "十七", "十八", "十九", "二十" };
        
        /// <summary>
        /// Last card count for which the low-card warning was handled; UpdateCardsNum speaks only
        /// when the count changes while it is 1 or 2.
        /// </summary>
        private int localCardNumSave;
        private Transform _orderPic;
        /// <summary>
        /// Set by ShowTouYouAni and DisplayYouPic and cleared by ResetOrderPic.
        /// </summary>
        private bool _hadSetOrderPic = false;
        private Transform _jiefengNode;
        private Transform _zhaTag;
        /// <summary>
        /// Order matters: showOps must be found before the pass label and clock are looked up under
        /// it, and paishuObj and jingshidengObj must be set before UpdateState(10), which
        /// deactivates them and calls ClearOutCards. fxUiPosTran is resolved two parents up, so the
        /// seat must sit at that depth in the hierarchy.
        /// </summary>
        private void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff");
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_Right");
            showOps = transform.Find("ShowOps");
            buchuTrans = showOps.Find("buchu");

            renshuTextGo = transform.Find("renshuText").gameObject;
            renshuTextGo.SetActive(false);
            
            naozhongTrans = showOps.Find("Clock");
            tableClock = naozhongTrans.gameObject.AddComponent<DDZ.UI.TableClock>();
            tableClock.Init();

            flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<DDZ.UI.GDYFlyScore>();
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
            // Resets to the idle view: no indicator, no counter or warning, no played cards and no
            // surrender text.
            UpdateState(10);
            
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);

            // Applies the current card-back skin to the counter image at startup.
            UpdateCardBack();
            OnAddListener();
        }
        
        private void OnDestroy()
        {
            OnRemoveListener();
        }

        private void OnAddListener()
        {
            // Event 4206 re-applies the card back; OnRemoveListener unregisters the same method
            // group when the object is destroyed.
            EventCenter.Instance.Register(4206, UpdateMyDecoration);
        }
        
        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
        }

        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        /// <summary>
        /// Looks up the CardCount image again on every call and hands it to
        /// TableManager.ChangeCardBg with false.
        /// </summary>
        public void UpdateCardBack()
        {
            var moyangCardCount = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (moyangCardCount != null)
            {
                TableManager.Instance.ChangeCardBg(moyangCardCount, false);
            }
        }

        /// <summary>
        /// Hides every indicator first. Destroy only takes effect at the end of the frame, so
        /// childCount does not change during the loop and every child is visited. SetActive(false)
        /// hides each card at once, before the object is actually removed.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);
            for (var i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// 奖分飞分
        /// </summary>
        /// <param name="num"></param>
        /// <param name="mode"></param>
        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            // A mode of 1 becomes the true flag of the flight; any other mode passes false.
            StartCoroutine(flyScore.IEFlyScore(num, mode == 1, burstCount));
        }

        /// <summary>
        /// Returns the world position of the newest played card, or of the empty container, pushed
        /// right on x by BAG_POSITION_ADD.
        /// </summary>
        public Vector3 GetLastOutCardPosition()
        {
            var cardCount = outcardsTran.childCount;
            Vector3 lastOutCardPosition;
            if(cardCount > 0)
            {
                lastOutCardPosition = outcardsTran.GetChild(cardCount - 1).position;
            }
            else
            {
                lastOutCardPosition = outcardsTran.position;
            }
            lastOutCardPosition += new Vector3(GDYManager_XL.Instance.BAG_POSITION_ADD, 0, 0);
            return lastOutCardPosition;
        }

        /// <summary>
        /// Rebuilds this seat from a table snapshot. States 10 and 12 only clear. State 20 clears,
        /// then, if the table is also in state 20 and the trick is not new or its cards were
        /// already sent, it does one of two things: it shows the clock with the remaining time when
        /// this seat is to act, or it redraws the seat's top play when this seat holds it. Any
        /// other state is only recorded in curStat.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            this.curStat = tseat.state;
            switch (tseat.state)
            {
                case 10:
                case 12:
                    ClearOutCards();
                    ShowOutOp();
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case 20:
                    {
                        ClearOutCards();
                        ShowOutOp();
                        paishuObj.SetActive(false);
                        jingshidengObj.SetActive(false);
                        if (tableState == 20)
                        {
                            var isTrick = GDYManager_XL.Instance.tableInfo.stat.isNewTrick;
                            var isCardSend = GDYManager_XL.Instance.tableInfo.stat.isNewTrickCardSent;
                            if (!isTrick || isCardSend)
                            {
                                if (GDYManager_XL.Instance.tableInfo.stat.nowop == GDYManager_XL.Instance.rightSeatId)
                                {
                                    OpreateAll(GDYManager_XL.Instance.tableInfo.stat.opLeftTime);
                                }
                                else if (GDYManager_XL.Instance.tableInfo.stat.topseat == GDYManager_XL.Instance.rightSeatId)
                                {
                                    // Each entry is a pair of [card, shown type]; when the two
                                    // differ, the card is flagged as a multi card. Redrawn cards
                                    // get no effects, voice or gray.
                                    foreach (var t in GDYManager_XL.Instance.tableInfo.stat.topSortCards)
                                    {
                                        var type = t[1];
                                        var isMultiCard = t[1] != t[0];
                                        var go = Instantiate(_cardPrefab_M, this.outcardsTran);
                                        go.transform.LocalNormalize();
                                        go.transform.localScale = GDYManager_XL.Instance.OUT_CARD_SCALE;
                                        DDZ.UI.GDYCardEndComponent gdyCardEndComponent =
                                            go.AddComponent<DDZ.UI.GDYCardEndComponent>();
                                        gdyCardEndComponent.SetCardInfoByServerNum(t[0], type, false, isMultiCard,
                                            false);
                                        gdyCardEndComponent.SetAnDizhuShow(false);
                                        gdyCardEndComponent.SetDizhuShow(false);
                                        gdyCardEndComponent.SetGrayShow(false);
                                    }
                                }
                                else if ( GDYManager_XL.Instance.tableInfo.stat.topseat == GDYManager_XL.Instance.mySeatId && GDYManager_XL.Instance.tableInfo.stat.nowop == GDYManager_XL.Instance.leftSeatId &&
                                          GDYManager_XL.Instance.tableInfo.stat.nowop == GDYManager_XL.Instance.oppositeSeatId)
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
        /// State 10 idles and hides the surrender text, 21 does the same but shows it, 12 clears
        /// without touching that text, and 199 hides indicators and counters but keeps the played
        /// cards on the table. Other values are only recorded.
        /// </summary>
        public void UpdateState(int state)
        {
            this.curStat = state;
            switch (state)
            {
                case 10:
                    ShowOutOp();
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    renshuTextGo.SetActive(false);
                    break;
                case 21:
                    ShowOutOp();
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    renshuTextGo.SetActive(true);
                    break;

                case 12:
                    ClearOutCards();
                    ShowOutOp();
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;

                case 199:
                    ShowOutOp();
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                    
            }
        }

        /// <summary>
        /// Every child of the container must carry a GDYCardEndComponent, as the cards built by
        /// this class do, or GetComponent returns null here.
        /// </summary>
        public void GrayOutAllCard()
        {
            outcardsTran.localScale = GDYManager_XL.Instance.OUT_CARD_SCALE;
            for (var i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<DDZ.UI.GDYCardEndComponent>().SetGrayShow(true);
            }
        }

        
        /// <summary>
        /// Main entry for a play by the right seat. A null or empty list means a pass. With islast
        /// set, the call instead reveals the remaining hand grayed out, with a staggered layout and
        /// no effects or voices. When islast is false, sortCards must be supplied, because it is
        /// read without a null check.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, List<int> myCards, GameObject _cardPrefab_M, int outCardType,
            int outBombType, string soundBomb = "", int bombLun = 0, int bombNumber = 0, bool islast = false, List<List<int>> sortCards = null, long finalWinLoseChip = 0)
        {
            var voiceName = "";
            var isFinalWinLose = false;
            if (curStat != 20 && !islast)
            {
                return;
            }
            //要不起
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp();
                if (!islast)
                {
                    GDYTableFxCtrl_XL.Instance.PlayFx_PlayQiaoZhuoZi("QIAO_ZHUO_ZI_PREFAB_RIGHT", buchuTrans, 2);
                    // Each flag is true when that seat (the local seat, then the right seat) is
                    // not the dizhu seat. YaoBuQi also takes the current top cards to pick a pass
                    // voice; null means no voice.
                    var hasDizhuOutCard = MonoSingleton<GDYManager_XL>.Instance.mySeatId != MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId;
                    var rightHasDizhuOutCard = MonoSingleton<GDYManager_XL>.Instance.rightSeatId != MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId;
                    voiceName = TableVoiceHelper.YaoBuQi(GDYManager_XL.Instance.rightGender, hasDizhuOutCard, GDYManager_XL.Instance.topcards, rightHasDizhuOutCard);
                    if (voiceName != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceName);
                    }
                    // The pass label appears after 1.068 s, unless the seat was reset to state 10
                    // in the meantime.
                    StartCoroutine(ShowBuchu());
                    return;
                }
                return;
            }

            if (!islast)
            {
                // Type 6 gets the straight effect and voice; types 13 and 14 take the bomb path.
                if (outCardType == 6)
                {
                    GDYTableFxCtrl_XL.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3);
                    SoundMgr.Instance.PlayVoice("shunzi");
                }
                else if (outCardType == 13 || outCardType == 14)
                {
                    var burstLevelFx = "";
                    // A standby effect is chosen only when bombLun is 1: bomb type 3 gives Right1,
                    // 4 gives Right2, and 2 or 5 and above give Right3. Every other case passes an
                    // empty name.
                    if (bombLun == 1)
                    {
                        if (outBombType == 3)
                        {
                            burstLevelFx = "GDYBombStandbyEffect01Right1";
                        }
                        else if (outBombType == 4)
                        {
                            burstLevelFx = "GDYBombStandbyEffect01Right2";
                        }
                        else if (outBombType == 2 || outBombType >= 5)
                        {
                            burstLevelFx = "GDYBombStandbyEffect01Right3";
                        }
                    }
                    var boomFxRoot = transform.parent.parent.Find("EffectPool/BombParentRight");
                    // Wide screens find FxPai under the grandparent; other screens look one level
                    // higher.
                    Transform boomFxTransform = GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.transform.Find("BottomParent/FxPai");
                    GDYTableFxCtrl_XL.Instance.PlayGDYBombBoomFx(boomFxTransform, bombLun, bombNumber, outBombType, burstLevelFx, boomFxRoot, new Vector3(0, 0, 0), false);
                }
            }
            if (islast)
            {
                // Each revealed card is paired with itself, so the pair rule never marks it multi;
                // wildness is decided per card further down.
                sortCards = new List<List<int>>();
                foreach (var card in outcards)
                {
                    sortCards.Add(new List<int>() { card, card });
                }
            }

            var i2 = 0;
            // A bomb of more than nine groups raises the container to y 30; every other play sits
            // at y -57.
            if (sortCards.Count > 9 && outCardType == 13)
            {
                outcardsTran.localPosition = new Vector3(outcardsTran.localPosition.x, 30, 0);
            }
            else
            {
                outcardsTran.localPosition = new Vector3(outcardsTran.localPosition.x, -57, 0);
            }
            foreach (List<int> list in sortCards)
            {
                int type = list[1];
                bool isMultiCard = list[1] != list[0];
                if (islast)
                {
                    // On reveal, a card counts as multi only when its point equals WILD_3_POINT or
                    // WILD_4_POINT.
                    var point = GDYCardAnalyser.GetPointOfCard(list[0]);
                    if (point == GDYCardAnalyser.WILD_3_POINT || point == GDYCardAnalyser.WILD_4_POINT)
                    {
                        isMultiCard = true;
                    }
                    else
                    {
                        isMultiCard = false;
                    }
                }
                GameObject cardObj = Instantiate(_cardPrefab_M, this.outcardsTran);
                cardObj.transform.LocalNormalize();
                cardObj.transform.localScale = GDYManager_XL.Instance.OUT_CARD_SCALE;
                var gdyCardEndComponent = cardObj.AddComponent<DDZ.UI.GDYCardEndComponent>();
                gdyCardEndComponent.SetCardInfoByServerNum(list[0], type, false, isMultiCard, islast);
                gdyCardEndComponent.SetDizhuShow(false);
                gdyCardEndComponent.SetAnDizhuShow(false);
                gdyCardEndComponent.SetGrayShow(islast);
                if (!islast)
                {
                    // Only the last group triggers the play effect, so it runs once per play.
                    if (i2 == sortCards.Count - 1)
                    {
                    // Reports whether the seat has just emptied its hand. The effect call runs
                    // once per play, at its last card group.
                    var isLast = myCards.Count < 1;
                    MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAniGDY_XL
                        (isLast, outCardType == 13 || outCardType == 14,
                        new Vector3(61.5f, -57, 0), outcardsTran,
                        myoutCardEffTran, outcards, "rightSeat", false, outCardType, false);
                    }
                }
                else
                {
                    // Revealed cards are placed by their index instead of the play effect.
                    OneCardShowLastAni(i2, cardObj.transform.Find("Panel"), outcards.Count);
                }
                i2 += 1;
            }
            
            //ZhatTag
            if (outCardType == 13)
            {
                // The bomb tag is attached to the first card object. More than 10 cards make it 90
                // high instead of 65. The label is a numeral plus "星" for 3 or more cards (four
                // cards give "四星") and "王炸" for exactly two.
                var cardNode = outcardsTran.GetChild(0);
                var newZhaTag = Instantiate(_zhaTag, cardNode);
                var label = newZhaTag.Find("Text").GetComponent<Text>();
                newZhaTag.localPosition = new Vector3(-60f,0f,0f);
                newZhaTag.localScale = Vector3.one * 1.3f;
                newZhaTag.gameObject.SetActiveEx(true);
                if (outcards.Count > 10)
                {
                    newZhaTag.GetComponent<RectTransform>().sizeDelta = new Vector2(26f, 90f);
                }
                else
                {
                    newZhaTag.GetComponent<RectTransform>().sizeDelta = new Vector2(26f, 65f);
                }
    
                if (outcards.Count >= 3)
                {
                    label.text = cnNumberString[outcards.Count] + "星";
                }
                else if(outcards.Count == 2)
                {
                    label.text = "王炸";
                }
            }
            if (!islast)
            {
                if (isFinalWinLose)
                {
                    return;
                }
                // The voice is chosen from the shown type of each group (its second entry), not
                // from the raw card.
                var showCard = new List<int>();
                foreach (var card in sortCards)
                {
                    showCard.Add(card[1]);
                }
                voiceName = TableVoiceHelper.ChuPai(GDYManager_XL.Instance.rightGender, showCard,
                     outCardType, outBombType);
                if (voiceName != null)
                {
                    SoundMgr.Instance.PlayVoice(voiceName);
                }
                // A non-empty soundBomb plays after the card voice.
                if (soundBomb != "")
                {
                    SoundMgr.Instance.PlayVoice(soundBomb);
                }
            }
        }

        /// <summary>
        /// Starts the result flight (false flag, no burst) as its own coroutine on this component,
        /// then yields one frame; the flight keeps running after this returns.
        /// </summary>
        public IEnumerator ShowFinalWinLose(long finalWinLoseChip)
        {
            StartCoroutine(finalWinLoseFly.IEFlyScore(finalWinLoseChip, false, 0));
            yield return null;
        }

        private IEnumerator ShowBuchu()
        {
            yield return new WaitForSeconds(1.068f);
            if (curStat == 10) yield break;
            ShowOutOp(buchuTrans);
        }

        /// <summary>
        /// Lays revealed cards right to left, nine per row. Index 0 starts at x + 8 × 43.8 = 350.4,
        /// index 8 starts at x + 0, and index 9 wraps to x + 350.4 with y raised by 46.5. Each
        /// panel slides to its base x minus 10 over 0.16 + (8 − index % 9) × 0.016 − 0.016 seconds
        /// (0.272 s for index 0, 0.144 s for index 8), then moves to its base x in 0.016 s. DOKill
        /// drops any earlier tweens first.
        /// </summary>
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;
            int _CardMaxNum = 9;
            //将索引转化成坐标右往左排序
            float x = (_CardMaxNum - 1 - index % _CardMaxNum) * 43.8f;
            float y = index / _CardMaxNum * (46.5f);
            float _closeTime = 0.016f;
            //缓冲时间
            float _bufferTime = (0.16f + (_CardMaxNum - 1 - index % _CardMaxNum) * _closeTime - _closeTime);
            _panel.localPosition = new Vector3(_panelPosX + x, _panelPosY + y, _panel.localPosition.z);
            // Cards from the second row on stay hidden; after a 0.33 s delay per row, their y
            // returns to the base and they are shown.
            if (index >= _CardMaxNum)
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, _bufferTime).SetEase(Ease.Linear).SetDelay(index / _CardMaxNum * 0.33f).onComplete = () =>
                   {
                       _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                   };
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay(index / _CardMaxNum * 0.33f).onComplete = () =>
                {
                    _panel.gameObject.SetActive(true);
                };
            }
            else
            {
                //到缓冲位置
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, _bufferTime).SetEase(Ease.Linear).onComplete = () =>
                  {
                      _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                  };
            }
        }
        
        /// <summary>
        /// Shows only the clock and counts selfOpTime down from now.
        /// </summary>
        public void OpreateAll(int selfOpTime)
        {
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }
        
        /// <summary>
        /// Reorders the cards by play type: types 4, 5 and 9 use SortSandai, 10 uses
        /// SortFeijiWithPair, and 11 and 12 use SortSidai. Any other type returns the same list
        /// instance unchanged.
        /// </summary>
        List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> result = new List<int>();
            switch (outCardType)
            {
                case 4:
                case 5:
                case 9:
                    result = GDYCardHelper.SortSandai(outsortcards);
                    break;
                case 10:
                    result = GDYCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case 11:
                case 12:
                    result = GDYCardHelper.SortSidai(outsortcards);
                    break;
                case 1:
                    result = outsortcards;
                    break;
                case 14:
                    result = outsortcards;
                    break;
                default:
                    result = outsortcards;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Compares by reference against each child. Passing null, or a transform that is not a
        /// child of showOps, hides all indicators.
        /// </summary>
        private void ShowOutOp(Transform curOp = null)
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
        /// 更新牌的张数
        /// </summary>
        /// <param name="num"></param>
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
                    var voiceName = TableVoiceHelper.BaoPai(GDYManager_XL.Instance.rightGender, num);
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
        /// Stores the count without speaking, so a later UpdateCardsNum with the same 1 or 2 stays
        /// silent. It hides the warning at 3 or more but never shows it.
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
        /// Remembered so that ResetOrderPic can destroy everything spawned under it.
        /// </summary>
        public Transform touyouParent;
        public void ShowTouYouAni(GameObject go, GameObject dabaichui, Transform goParent, int rank, bool isUseDabaichui = false)
        {
            _hadSetOrderPic = true;
            touyouParent = goParent;
            StartCoroutine(BeginShowTouYouAni(go, dabaichui, goParent, rank, isUseDabaichui));
        }
        
        /// <summary>
        /// Stops at once if any object argument is null. After 1.3 s, rank 1 with the dabaichui
        /// flag plays the Animator state "touyou"; otherwise a Spine clip is chosen by rank (1 or
        /// 2, with anything else using the third clip). After the voice and another 2 s, the
        /// animation shrinks and flies to _orderPic over 0.3 s, is destroyed, and leaves the static
        /// badge.
        /// </summary>
        private IEnumerator BeginShowTouYouAni(GameObject go, GameObject dabaichui, Transform goParent, int rank,
            bool isUseDabaichui = false)
        {
            if (go == null || dabaichui == null || goParent == null)
            {
                yield break;
            }
            yield return new WaitForSeconds(1.3f);

            GameObject newAni = null;
            if (rank == 1 & isUseDabaichui)
            {
                newAni = Instantiate(dabaichui, goParent);
                newAni.SetActiveEx(true);
                var animator = newAni.GetComponent<Animator>();
                if (animator != null)
                {
                    string animName = "touyou";
                    animator.Play(animName);
                }
            }
            else
            {
                newAni = Instantiate(go, goParent);
                newAni.SetActiveEx(true);
                var skeletonGraphic = newAni.GetComponent<SkeletonGraphic>();
                if (skeletonGraphic != null)
                {
                    string animName = "";
                    if (rank == 1)
                    {
                        animName = "GD_paizhuo_touyou_Animation";
                    }
                    else if (rank == 2)
                    {
                        animName = "GD_paizhuo_eryou_Animation";
                    }
                    else
                    {
                        animName = "GD_paizhuo_sanyou_Animation";
                    }
                    skeletonGraphic.AnimationState.SetAnimation(0, animName, false);
                }
            }
            
            SoundMgr.Instance.PlayVoice(DDZSuperGuanEggManager.Instance.GetYouVoiceName(GDYManager_XL.Instance.rightGender, rank));
            yield return new WaitForSeconds(2.0f);
            newAni.transform.DOScale(new Vector3(0.375f, 0.312f, 1), 0.3f);
            newAni.transform.DOMove(_orderPic.position, 0.3f).onComplete = () =>
            {
                Destroy(newAni);
                if (_orderPic != null)
                {
                    DisplayYouPic(rank);
                }
            };
        }
        
        /// <summary>
        /// Accepts orders 1 to 4; order 4 keeps the default "mo_you" file.
        /// </summary>
        public void DisplayYouPic(int order)
        {
            if (order < 1 || order > 4)
            {
                return;
            }
            string fileName = "guan_egg_head_mo_you.png";
            if (order == 1)
            {
                fileName = "guan_egg_head_tou_you.png";
            }
            else if (order == 2)
            {
                fileName = "guan_egg_head_er_you.png";
            }
            else if (order == 3)
            {
                fileName = "guan_egg_head_san_you.png";
            }
            var _uiPrefabPath = "UI/Atlas/guanegg/" + fileName;
            // The sprite loads asynchronously, so the callback checks that _orderPic still exists
            // and that the load returned something; it assigns the sprite only when it differs.
            ResourceMgr.Instance.LoadAsync(_uiPrefabPath, typeof(Sprite), (obj) =>
            {
                if (_orderPic == null || obj == null)
                { 
                    return;
                }
                if (_orderPic.GetComponent<Image>().sprite != obj as Sprite)
                { 
                    _orderPic.GetComponent<Image>().sprite = obj as Sprite; 
                }
                _orderPic.gameObject.SetActiveEx(true);
            }, true, false);
            // The flag is set at once, before the load finishes.
            _hadSetOrderPic = true;
        }
        
        public void ShowJiefengAni(GameObject prefab)
        {
            // The instance is parented under _jiefengNode; the voice is chosen with myGender.
            Instantiate(prefab, _jiefengNode);
            SoundMgr.Instance.PlayVoice(DDZSuperGuanEggManager.Instance.GetJieFengVoiceName(GDYManager_XL.Instance.myGender));
        }

        public void ResetOrderPic()
        {
            // Stops every coroutine on this component, which includes pending rank animations, the
            // delayed pass label and any running score flights.
            StopAllCoroutines();
            if (touyouParent != null)
            {
                // Walks backward over the children of touyouParent, destroying each spawned
                // animation.
                for (int i = touyouParent.childCount - 1; i >= 0; i--)
                {
                    Destroy(touyouParent.GetChild(i).gameObject);
                }
            }
            _orderPic.gameObject.SetActiveEx(false);
            _hadSetOrderPic = false;
        }
    }
}
