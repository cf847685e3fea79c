/*
 * Drives the right-hand seat's table view: the cards that seat has played, at most one status
 * marker under ShowOps (buchuTrans or the clock), the card-count badge with its warning effect,
 * and the score fly-outs. Awake caches the child transforms, creates the TableClock and
 * GDYFlyScore, resets everything through UpdateState(TableState.None) and re-applies the card back
 * on every DecorationChange event. Table state comes in two ways: as a full snapshot through
 * UpdateByTableSeat, or play by play through OutCardsHandler. Both record curStat, which
 * OutCardsHandler and the delayed ShowBuchu coroutine check before they change the display. Seat
 * ids, the table stat and the card scales are read from GDYManager.Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DDZ.UI;
using TableState = DDZ.Table.TableState;

namespace DDZ
{

    public class GDYRightPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Parent of the card instances this seat has played. GetLastOutCardPosition and
        /// ShowFinalWinLose use its child count as the number of cards on show.
        /// </summary>
        private Transform outcardsTran;
        private Transform myoutCardEffTran;
        private Transform fxUiPosTran;
        /// <summary>
        /// Container of status markers; ShowOutOp keeps at most one of its children active.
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

        /// <summary>
        /// Created and initialised in Awake on the Clock child, so a value assigned in the
        /// Inspector is replaced.
        /// </summary>
        public TableClock tableClock;

        private GDYFlyScore flyScore;
        /// <summary>
        /// Awake assigns this the same instance as flyScore, so the per-play and final fly-outs
        /// share one GDYFlyScore.
        /// </summary>
        private GDYFlyScore finalWinLoseFly;
        /// <summary>
        /// Last card count seen by UpdateCardsNum or UpdateJingshideng. It lets the BaoPai voice
        /// play once per change rather than on every repeat of the same count.
        /// </summary>
        private int localCardNumSave = 0;

        private Vector3 _scale = new Vector3(0.9f, 0.9f, 0.9f);
        public int cardnum = 17;
        /// <summary>
        /// Stays -1 until a state is set; Awake sets it to TableState.None through UpdateState.
        /// </summary>
        int curStat = -1;
        private void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff");
            // Looks in the grandparent's BottomParent, so this object must sit two levels below
            // the table root that owns that path.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_Right");
            showOps = transform.Find("ShowOps");
            buchuTrans = showOps.Find("buchu");
            renshuTextGo = transform.Find("renshuText").gameObject;
            renshuTextGo.SetActive(false);
            naozhongTrans = showOps.Find("Clock");
            // buchuTrans and naozhongTrans are both children of showOps, which is what lets
            // ShowOutOp switch between them.
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();

            flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<GDYFlyScore>();
            flyScore.Init(false);

            finalWinLoseFly = flyScore;

            displayTrans = transform.Find("DisplayTrans");
            cardCountTrans = displayTrans.Find("CardCount");

            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("DisplayTrans/DDZ_gandengyan_paizhuo_yupai_effect").gameObject;

            // Runs only after every lookup above, because UpdateState(None) uses outcardsTran,
            // paishuObj, jingshidengObj and renshuTextGo.
            UpdateState(TableState.None);

            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
            UpdateCardBack();
            // OnDestroy undoes this registration with the same method reference.
            OnAddListener();
        }

        private void OnDestroy()
        {
            OnRemoveListener();
        }
        void OnAddListener()
        {
            EventCenter.Instance.Register(LocalEventType.DecorationChange, UpdateMyDecoration);
        }
        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(LocalEventType.DecorationChange, UpdateMyDecoration);
        }
        //更新装饰
        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }
        //更新牌背
        public void UpdateCardBack()
        {
            // Looks up the CardCount Image on every call. When there is no Image, the background
            // change is skipped.
            Image _cardBack = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (_cardBack != null)
            {
                MonoSingleton<TableManager>.Instance.ChangeCardBg(_cardBack, false);
            }
        }
        //清空出牌
        public void ClearOutCards()
        {
            ShowOutOp(null);
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            // Only a mode of 1 sets the flag passed to IEFlyScore; every other value passes false.
            StartCoroutine(flyScore.IEFlyScore(num, mode == 1, burstCount));
        }
        /// <summary>
        /// Returns the world position of the last played card, or of the container when there are
        /// none, moved right by BAG_POSITION_ADD. For example, a last card at x 5 with
        /// BAG_POSITION_ADD 0.3 gives x 5.3.
        /// </summary>
        public Vector3 GetLastOutCardPosition()
        {
            int childCount = outcardsTran.childCount;
            Vector3 positionNow;
            if (childCount > 0)
            {
                positionNow = outcardsTran.GetChild(childCount - 1).position;
            }
            else
            {
                positionNow = outcardsTran.position;
            }
            positionNow += new Vector3(GDYManager.Instance.BAG_POSITION_ADD, 0, 0);
            return positionNow;
        }

        /// <summary>
        /// Rebuilds the seat from a snapshot. None, Waiting and Playing clear the cards, markers,
        /// badge and warning effect first. Other seat states change only curStat. In Playing, when
        /// the table is also Playing: a new trick whose cards are not yet sent leaves the seat
        /// empty, the right seat's turn starts the clock with opLeftTime, and a right seat holding
        /// the top play gets its cards rebuilt from topSortCards.
        /// </summary>
        public void UpdateByTableSeat(DDZ.Table.TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                case TableState.None:
                case TableState.Waiting:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case TableState.Playing:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    if (tableState == TableState.Playing)
                    {
                        bool isNewTrick = GDYManager.Instance.tableInfo.stat.isNewTrick;
                        bool isNewTrickCardSent = GDYManager.Instance.tableInfo.stat.isNewTrickCardSent;
                        if (isNewTrick && !isNewTrickCardSent)
                        {
                            return;
                        }
                        if (GDYManager.Instance.tableInfo.stat.nowop == GDYManager.Instance.rightSeatId)
                        {
                            OpreateAll(GDYManager.Instance.tableInfo.stat.opLeftTime);
                        }
                        else if (GDYManager.Instance.tableInfo.stat.topseat == GDYManager.Instance.rightSeatId)
                        {
                            List<List<int>> outsortcards = GDYManager.Instance.tableInfo.stat.topSortCards;

                            foreach (List<int> card in outsortcards)
                            {
                                // Each entry holds two card values. card[0] and card[1] go to
                                // SetCardInfoByServerNum, and any entry whose two values differ is
                                // drawn as wild.
                                int serverNum = card[1];
                                var wild = card[1] != card[0];
                                GameObject card_big = Instantiate(_cardPrefab_M, outcardsTran);
                                card_big.transform.LocalNormalize();
                                card_big.transform.localScale = GDYManager.Instance.OUT_CARD_SCALE;
                                GDYCardEndComponent cardComp = card_big.AddComponent<GDYCardEndComponent>();
                                cardComp.SetCardInfoByServerNum(card[0], serverNum, false, wild);
                                cardComp.SetAnDizhuShow(false);
                                cardComp.SetDizhuShow(false);
                                cardComp.SetGrayShow(false);
                            }
                        }
                        else
                        {
                            if (GDYManager.Instance.tableInfo.stat.topseat == GDYManager.Instance.mySeatId
                            && GDYManager.Instance.tableInfo.stat.nowop == GDYManager.Instance.leftSeatId
                            && GDYManager.Instance.tableInfo.stat.nowop == GDYManager.Instance.oppositeSeatId)
                            {
                                ShowOutOp(buchuTrans);
                            }
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Resets the display for lifecycle states. WaitingNext is the only state that shows
        /// renshuTextGo. MatchStart leaves the played cards in place. Any other value only updates
        /// curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case TableState.None:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    renshuTextGo.SetActive(false);
                    break;
                case TableState.WaitingNext:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    renshuTextGo.SetActive(true);
                    break;
                case TableState.MatchEnd:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case TableState.MatchStart:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
            }
        }
        /// <summary>
        /// Scales the container by OUT_CARD_SCALE on top of each card's own scale. It expects every
        /// child to carry a GDYCardEndComponent, as the cards created in this class do.
        /// </summary>
        public void GrayOutAllCard()
        {
            outcardsTran.localScale = GDYManager.Instance.OUT_CARD_SCALE;
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<GDYCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Handles one play by the right seat. An empty or null outcards is a pass. With islast
        /// set, the end-of-round reveal skips the curStat check, effects and voices, builds its own
        /// card pairs and lays the cards out grayed in rows. Outside islast, sortCards is iterated
        /// directly, so the caller must supply it.
        /// </summary>
        public void OutCardsHandler(List<int> outcards/*是排序前的*/, List<int> myCards, GameObject _cardPrefab_M, int outCardType, int outBombType, string soundBomb = "", int bombLun = 0, int bombNumber = 0, bool islast = false, List<List<int>> sortCards = null, long finalWinLoseChip = 0)
        {
            string cardSound = "";
            bool isNaizi = false;//是否是奶子
            // A call that arrives outside Playing is dropped, unless it is the end-of-round
            // reveal.
            if (curStat != TableState.Playing && !islast)
            {// 不在对局中的话 不处理
                return;
            }
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);
                if (islast == false)
                {
                    GDYTableFxCtrl.Instance.PlayFx_PlayQiaoZhuoZi("QIAO_ZHUO_ZI_PREFAB_RIGHT", buchuTrans, 2);

                    // Each flag is true when the named seat differs from dizhuSeatId, and both are
                    // passed to YaoBuQi as computed.
                    bool ziIsDizhu = !(GDYManager.Instance.mySeatId == GDYManager.Instance.dizhuSeatId);
                    bool topseatIsDizhu = !(GDYManager.Instance.rightSeatId == GDYManager.Instance.dizhuSeatId);
                    cardSound = TableVoiceHelper.YaoBuQi(GDYManager.Instance.rightGender, ziIsDizhu, GDYManager.Instance.topcards, topseatIsDizhu);
                    if (cardSound != null)
                    {
                        SoundMgr.Instance.PlayVoice(cardSound);
                    }
                    // ShowBuchu shows the marker after a delay; ShowOutOp(null) above hides it
                    // until then.
                    StartCoroutine(ShowBuchu());
                }
            }
            else
            {
                if (islast == false)
                {
                    // Only SHUNZI and the BADAO/BISHANG types get table effects; other types only
                    // place cards and play voices.
                    switch (outCardType)
                    {
                        case CardType.SHUNZI:
                            GDYTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case CardType.BADAO:
                        case CardType.BISHANG:
                            string fxName = "";
                            // A standby effect name is chosen only when bombLun is 1. For example,
                            // WANZHA picks the Right2 name and any outBombType of 5 or more picks
                            // Right3. In every other case fxName stays empty.
                            if (bombLun == 1)
                            {
                                if (outBombType == BombType.BADAO)
                                {
                                    fxName = "GDYBombStandbyEffect01Right1";
                                }
                                else if (outBombType == BombType.WANZHA)
                                {
                                    fxName = "GDYBombStandbyEffect01Right2";
                                }
                                else if (outBombType == BombType.SAN_WANG || outBombType >= 5)
                                {
                                    fxName = "GDYBombStandbyEffect01Right3";
                                }
                            }
                            Transform curBombParent = transform.parent.parent.Find("EffectPool/BombParentRight");
                            // 播放炸弹
                            GDYTableFxCtrl.Instance.PlayGDYBombBoomFx(
                            GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.transform.Find("BottomParent/FxPai"),
                            bombLun,
                            bombNumber,
                            outBombType,
                            fxName,
                            curBombParent,
                            new Vector3(0, 0, 0),
                            false
                            );
                            break;
                        default:
                            break;
                    }
                }
                if (islast)
                {// 如果是最后 生成的牌是假数据
                    // Turns each raw card i into the pair {i, i}. Because the two values are then
                    // equal, the wild flag is worked out from the card's point below.
                    sortCards = new List<List<int>>();
                    foreach (int i in outcards)
                    {
                        sortCards.Add(new List<int>() { i, i });
                    }
                }

                int index = 0;
                foreach (List<int> card in sortCards)
                {
                    int serverNum = card[1];
                    bool wild = card[1] != card[0];
                    if(islast)
                    {
                        int point = GDYCardAnalyser.GetPointOfCard(card[0]);
                        // In the reveal, a card is wild exactly when its point equals WILD_3_POINT
                        // or WILD_4_POINT.
                        if (point == GDYCardAnalyser.WILD_3_POINT || point == GDYCardAnalyser.WILD_4_POINT)
                        {
                            wild = true;
                        }
                        else
                        {
                            wild = false;
                        }
                    }
                    {
                        GameObject card_big = Instantiate(_cardPrefab_M, outcardsTran);
                        card_big.transform.LocalNormalize();
                        card_big.transform.localScale = GDYManager.Instance.OUT_CARD_SCALE;
                        GDYCardEndComponent cardComp = card_big.AddComponent<GDYCardEndComponent>();
                        cardComp.SetCardInfoByServerNum(card[0], serverNum, false, wild, islast);
                        cardComp.SetDizhuShow(false);
                        cardComp.SetAnDizhuShow(false);
                        cardComp.SetGrayShow(islast);
                        if (islast == false)
                        {
                            // shouPai is true only when myCards is empty.
                            bool shouPai = myCards.Count < 1;
                            MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAniGDY(shouPai, outCardType == CardType.BADAO || outCardType == CardType.BISHANG, new Vector3(61.5f, -57f, 0), outcardsTran, myoutCardEffTran, outcards, "rightSeat", false, outCardType);
                        }
                        else
                        {
                            // index sets the card's row, column and delay in the reveal layout.
                            OneCardShowLastAni(index, card_big.transform.Find("Panel"), outcards.Count);
                        }
                    }
                    index++;
                }
                if (islast == false)
                {
                    if (isNaizi)
                    {
                        return;
                    }
                    else
                    {
                        List<int> voiceCards = new List<int>();
                        // The voice is built from the second value of each pair. A non-empty
                        // soundBomb then plays as a second voice.
                        foreach (List<int> card in sortCards)
                        {
                            voiceCards.Add(card[1]);
                        }
                        cardSound = TableVoiceHelper.ChuPai(GDYManager.Instance.rightGender, voiceCards, outCardType, outBombType);
                    }
                    if (cardSound != null)
                    {
                        SoundMgr.Instance.PlayVoice(cardSound);
                    }
                    if (soundBomb != "")
                    {
                        SoundMgr.Instance.PlayVoice(soundBomb);
                    }
                }
            }
        }

        /// <summary>
        /// Starts the result fly-out only when this seat has cards on show; otherwise it logs an
        /// error. It then yields one frame.
        /// </summary>
        public IEnumerator ShowFinalWinLose(long finalWinLoseChip)
        {
            int showCardCount = outcardsTran.childCount;
            if (showCardCount > 0)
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
        /// After 1.068 s it shows the buchu marker, unless curStat has meanwhile returned to None;
        /// no other state cancels it.
        /// </summary>
        IEnumerator ShowBuchu()
        {
            yield return new WaitForSeconds(1.068f);
            if (curStat == TableState.None)
            {
                yield break;
            }
            ShowOutOp(buchuTrans);
        }

        /// <summary>
        /// Lays the reveal out in rows of 9, with column offsets counted from the right. Index 0
        /// moves 8 × 43.8 = 350.4 right, index 8 moves 0, and index 9 starts a second row 46.5
        /// higher. Each panel slides 10 left over time and then snaps back over _closeTime. Index 0
        /// gets time 0.16 + 8 × 0.016 − 0.016 = 0.272 s, and index 8 gets 0.144 s.
        /// </summary>
        void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;

            const int showNum = 9;
            float dx = (showNum - 1 - index % showNum) * 43.8f;
            float dy = index / showNum * 46.5f;
            float _closeTime = 0.016f;//每张牌的时间
            float time = 0.16f + (showNum - 1 - index % showNum) * _closeTime - _closeTime;
            _panel.localPosition = new Vector3(_panelPosX + dx, _panelPosY + dy, _panel.localPosition.z);
            if (index >= showNum)
            {
                _panel.gameObject.SetActive(false);
                // DOKill stops any tween still running on the panel before new ones start from its
                // current position.
                _panel.DOKill();
                // Rows after the first start hidden. After row × 0.33 s they begin the slide, and
                // the Y tween brings them to their original local Y in 0.01 s and makes them
                // visible.
                _panel.DOLocalMoveX(_panelPosX - 10, time).SetEase(Ease.Linear).SetDelay(index / showNum * 0.33f).onComplete = delegate
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                }; ;
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay(index / showNum * 0.33f).onComplete = delegate
                {
                    _panel.gameObject.SetActive(true);
                };
            }
            else
            {
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, time).SetEase(Ease.Linear).onComplete = delegate
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                }; ;
            }
        }

        /// <summary>
        /// Shows only the clock and counts down selfOpTime from the current local time.
        /// </summary>
        public void OpreateAll(int selfOpTime)
        {
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }
        /// <summary>
        /// Reorders the cards with the GDYCardHelper routine for the card type. Other types return
        /// the same list instance that was passed in.
        /// </summary>
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> doublesorecards = new List<int>();
            switch (outCardType)
            {
                case CardType.SANDAI:
                case CardType.SANDAIER:
                case CardType.ZHADAN:
                    doublesorecards = GDYCardHelper.SortSandai(outsortcards);
                    break;
                case CardType.FEIJI_PLUS:
                    doublesorecards = GDYCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case CardType.SIDAI:
                case CardType.SIDAI2:
                    doublesorecards = GDYCardHelper.SortSidai(outsortcards);
                    break;
                default:
                    doublesorecards = outsortcards;
                    break;
            }
            return doublesorecards;
        }
        /// <summary>
        /// Activates only the ShowOps child equal to curOp. Passing null, or a transform that is
        /// not a direct child, hides them all.
        /// </summary>
        private void ShowOutOp(Transform curOp)
        {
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
        /// Always shows the badge. The warning effect is shown for 1 or 2 cards, and the BaoPai
        /// voice plays only when that count differs from the saved one. For example, 2 then 2 plays
        /// it once, and a following 1 plays it again. A count of 0 or 3 and up hides the warning
        /// and saves the count.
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
                    // 播报语音
                    string soundBaopai = TableVoiceHelper.BaoPai(GDYManager.Instance.rightGender, num);
                    if (soundBaopai != null)
                    {
                        SoundMgr.Instance.PlayVoice(soundBaopai);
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
        /// Saves the count without a voice, so a later UpdateCardsNum with the same count stays
        /// silent. It only hides the warning at 3 or more and never shows it.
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
