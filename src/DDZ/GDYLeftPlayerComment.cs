/*
 * Drives the left-hand opponent's seat widget on the card table. Awake caches child transforms and
 * resets the seat to idle. Seat-state updates, played-card notifications and card-count updates
 * then show one ShowOps child, fill outCardList with played cards, play effects and voice lines,
 * and toggle the card counter and warning light. curStat is shared state: UpdateState and
 * UpdateByTableSeat set it, OutCardsHandler ignores ordinary plays unless it is 20, and ShowBuchu
 * checks it after its delay. localCardNumSave holds the last handled card count so the low-card
 * voice is not repeated for the same count.
 */
namespace DDZ
{
    using DDZ.Table;
    using DDZ.UI;
    using DG.Tweening;
    using QFramework;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// GDY玩家UI注释
    /// </summary>
    public class GDYLeftPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Parent of the played cards currently on display; every child is created here with a
        /// GDYCardEndComponent and removed by ClearOutCards.
        /// </summary>
        private Transform outcardsTran;
        private Transform myoutCardEffTran;
        /// <summary>
        /// Anchor for the straight effect, found two levels up under BottomParent rather than under
        /// this seat.
        /// </summary>
        private Transform fxUiPosTran;

        //本地玩家手牌数量显示
        public int cardnum = 17;

        /// <summary>
        /// Holds the per-seat markers (buchu, Clock); ShowOutOp activates the one passed and hides
        /// all others.
        /// </summary>
        private Transform showOps;
        private Transform buchuTrans;
        private Transform naozhongTrans;

        /// <summary>
        /// Public, but Awake overwrites it with the renshuText child and hides it.
        /// </summary>
        public GameObject renshuTextGo;
        private GameObject paishuObj;
        private GameObject jingshidengObj;

        public Transform displayTrans;
        public Transform cardCountTrans;
        private Text cardNumTxt;

        public TableClock tableClock;
        private GDYFlyScore flyScore;
        private GDYFlyScore finalWinLoseFly;
        /// <summary>
        /// Card count last handled by UpdateCardsNum or UpdateJingshideng; the low-card voice plays
        /// only when a new 1 or 2 differs from this.
        /// </summary>
        private int localCardNumSave = 0;

        //stat 10 12不能
        private int curStat = -1;

        private Vector3 _scale = new Vector3(0.9f, 0.9f, 0.9f);

        /// <summary>
        /// Every Find assumes the named child exists; a missing node gives null and a later call on
        /// it throws. UpdateState(10) must follow the look-ups because it touches showOps,
        /// paishuObj, jingshidengObj, renshuTextGo and outcardsTran.
        /// </summary>
        void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff");
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_Left");

            showOps = transform.Find("ShowOps");
            buchuTrans = showOps.Find("buchu");

            renshuTextGo = transform.Find("renshuText").gameObject;
            renshuTextGo.SetActive(false);

            naozhongTrans = showOps.Find("Clock");
            // The clock component is added at runtime and initialised before any OpreateAll can
            // start a countdown on it.
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();

            flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<GDYFlyScore>();
            flyScore.Init(false);
            // The final result flight reuses the same GDYFlyScore instance as ordinary score
            // flights.
            finalWinLoseFly = flyScore;

            displayTrans = transform.Find("DisplayTrans");
            cardCountTrans = displayTrans.Find("CardCount");

            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();

            jingshidengObj = transform.Find("DisplayTrans/DDZ_gandengyan_paizhuo_yupai_effect").gameObject;


            // Starts the seat in the idle layout: no marker, no counter, no warning light, no
            // played cards, no renshu text.
            UpdateState(10);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);

            UpdateCardBack();//卡牌背景
            // Paired with OnRemoveListener in OnDestroy, so the decoration event does not call
            // back into a destroyed seat.
            OnAddListener();
        }

        private void OnDestroy()
        {
            OnRemoveListener();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(EventDefine.UpdateMyDecoration, UpdateMyDecoration);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventDefine.UpdateMyDecoration, UpdateMyDecoration);
        }

        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        /// <summary>
        /// Looks up the CardCount image again on each call instead of using paishuObj, then hands
        /// it to TableManager to apply the current card back. Runs once in Awake and again each
        /// time UpdateMyDecoration fires.
        /// </summary>
        public void UpdateCardBack()
        {
            var cardBg = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (cardBg != null)
            {
                MonoSingleton<TableManager>.Instance.ChangeCardBg(cardBg);
            }
        }

        /// <summary>
        /// Each child is deactivated so it vanishes this frame, because Destroy takes effect only
        /// at frame end. For the same reason childCount stays fixed during the loop, so index-based
        /// iteration reaches every child.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                GameObject.Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Only mode 1 passes true as the flag; every other mode passes false.
        /// </summary>
        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            StartCoroutine(flyScore.IEFlyScore(num, (mode == 1) ? true : false, burstCount));
        }

        /// <summary>
        /// Uses the newest played card if any, otherwise the container, then shifts x by
        /// BAG_POSITION_ADD. Example: empty container at (100,0,0) with an add of 20 returns
        /// (120,0,0).
        /// </summary>
        public Vector3 GetLastOutCardPosition()
        {
            var count = outcardsTran.childCount;
            var tPos = Vector3.zero;
            if (count > 0)
                tPos = outcardsTran.GetChild(count - 1).position;
            else
                tPos = outcardsTran.position;
            tPos += new Vector3(MonoSingleton<GDYManager>.Instance.BAG_POSITION_ADD, 0, 0);
            return tPos;
        }

        /// <summary>
        /// Rebuilds the seat from a table snapshot. States 10 and 12 only reset. State 20 resets
        /// and, while the table is also in state 20 and the trick already has a play, shows the
        /// clock if the left seat acts, or redraws the top cards if the left seat owns them.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;

            if (tseat.state == 10 || tseat.state == 12)
            {
                ClearOutCards();
                ShowOutOp(null);
                paishuObj.SetActive(false);
                jingshidengObj.SetActive(false);
            }
            if (tseat.state == 20)
            {
                ClearOutCards();
                ShowOutOp(null);
                paishuObj.SetActive(false);
                jingshidengObj.SetActive(false);

                if (tableState == 20)
                {
                    var isNewTrick = MonoSingleton<GDYManager>.Instance.tableInfo.stat.isNewTrick;
                    var isNewTrickCardSent = MonoSingleton<GDYManager>.Instance.tableInfo.stat.isNewTrickCardSent;
                    if (!isNewTrick || isNewTrickCardSent)//代表不是清理出牌堆的第一个包，那么1111有带出牌
                    {
                        if (MonoSingleton<GDYManager>.Instance.tableInfo.stat.nowop == MonoSingleton<GDYManager>.Instance.leftSeatId)//这个广播是通知左侧玩家的
                        {
                            OpreateAll(MonoSingleton<GDYManager>.Instance.tableInfo.stat.opLeftTime);
                        }
                        else if (MonoSingleton<GDYManager>.Instance.tableInfo.stat.topseat == MonoSingleton<GDYManager>.Instance.leftSeatId)
                        {
                            // Each entry is a two-element list: index 0 is the first argument to
                            // SetCardInfoByServerNum, index 1 the second, and differing values
                            // mark the card as doubled.
                            foreach (var outsortcard in MonoSingleton<GDYManager>.Instance.tableInfo.stat.topSortCards)//白板和空城计一起出要区分
                            {
                                var card = outsortcard[1];
                                var valueCard = outsortcard[0];
                                var isOutDoubled = outsortcard[1] != outsortcard[0];
                                var obj = GameObject.Instantiate(_cardPrefab_M, outcardsTran);
                                obj.transform.LocalNormalize();
                                obj.transform.localScale = MonoSingleton<GDYManager>.Instance.OUT_CARD_SCALE;
                                var com = obj.AddComponent<GDYCardEndComponent>();
                                com.SetCardInfoByServerNum(outsortcard[0], card, false, isOutDoubled, false);
                                com.SetAnDizhuShow(false);
                                com.SetDizhuShow(false);
                                com.SetGrayShow(false);
                            }
                        }
                        else if (MonoSingleton<GDYManager>.Instance.tableInfo.stat.topseat == MonoSingleton<GDYManager>.Instance.rightSeatId
                            && MonoSingleton<GDYManager>.Instance.tableInfo.stat.nowop == MonoSingleton<GDYManager>.Instance.mySeatId
                            && MonoSingleton<GDYManager>.Instance.tableInfo.stat.nowop == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
                        {
                            // Shows the pass marker immediately, without the delay and effects
                            // used by OutCardsHandler.
                            ShowOutOp(buchuTrans);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a state code to marker, counter, light and played-card visibility. 21 is the only
        /// case that shows the renshu text, 199 hides markers but keeps played cards, and 20 or any
        /// unlisted code changes nothing but curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case 10://空闲
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    renshuTextGo.SetActive(false);
                    break;
                case 21://友好人数
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    renshuTextGo.SetActive(true);
                    break;
                case 12://准备
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case 199://已抢地主
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case 20://抢庄
                    break;
            }
        }

        //幸存者结算状态变灰
        public void GrayOutAllCard()
        {
            // The container itself is also scaled by OUT_CARD_SCALE here. GetComponent relies on
            // each child having been created with a GDYCardEndComponent.
            outcardsTran.localScale = MonoSingleton<GDYManager>.Instance.OUT_CARD_SCALE;
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<GDYCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Two modes: an ordinary play (islast false), dropped unless curStat is 20, and the final
        /// reveal of remaining cards (islast true), shown in any state with greyed cards and no
        /// effects or voice.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, List<int> myCards, GameObject _cardPrefab_M, int outCardType, int outBombType, string soundBomb = "", int bombLun = 0, int bombNumber = 0, bool islast = false
            , List<List<int>> sortCards = null, long finalWinLoseChip = 0)
        {
            string voice = "";

            if (curStat != 20 && islast == false)
            {
                return;
            }

            // A null or empty list means the seat passed; on the final reveal this just clears the
            // markers.
            if (outcards == null || outcards.Count == 0) //不出
            {
                ShowOutOp(null);
                if (islast == false)//不是最后一手牌
                {
                    // Knock effect at the pass marker and the pass voice play now; the marker
                    // itself appears later through ShowBuchu.
                    GDYTableFxCtrl.Instance.PlayFx_PlayQiaoZhuoZi("QIAO_ZHUO_ZI_PREFAB_LEFT", buchuTrans, 4);

                    // Both flags compare seats against dizhuSeatId and only steer which voice line
                    // YaoBuQi returns.
                    var isFarmerOur = MonoSingleton<GDYManager>.Instance.oppositeSeatId != MonoSingleton<GDYManager>.Instance.dizhuSeatId;
                    var isLeftFarmer = MonoSingleton<GDYManager>.Instance.leftSeatId != MonoSingleton<GDYManager>.Instance.dizhuSeatId;
                    voice = TableVoiceHelper.YaoBuQi(MonoSingleton<GDYManager>.Instance.leftGender, isFarmerOur, MonoSingleton<GDYManager>.Instance.topcards, isLeftFarmer);
                    if (voice != null)
                    {
                        SoundMgr.Instance.PlayVoice(voice);
                    }
                    StartCoroutine(ShowBuchu());
                }
                return;
            }


            if (islast == false)
            {
                switch (outCardType)
                {
                    case (int)GDYCardType.CARD_STRAIGHT:
                        GDYTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f);
                        SoundMgr.Instance.PlayVoice("shunzi");
                        break;
                    case (int)GDYCardType.CARD_BOMB:
                    case (int)GDYCardType.CARD_FOUR:
                        string _Four_effName = "";

                        // A standby effect name is chosen only when bombLun is 1; otherwise an
                        // empty name is passed on. Example: bombLun 1 with BOMB_TYPE_FOUR_SINGLE
                        // selects the Left2 effect.
                        if (bombLun == 1)//第二个开始有炸弹动画
                        {
                            if (outBombType == (int)GDYCardSpecialType.BOMB_TYPE_THREE_SINGLE)
                            {
                                _Four_effName = "GDYBombStandbyEffect01Left1";
                            }
                            else if (outBombType == (int)GDYCardSpecialType.BOMB_TYPE_FOUR_SINGLE)
                            {
                                _Four_effName = "GDYBombStandbyEffect01Left2";
                            }
                            else if (outBombType == (int)GDYCardSpecialType.JOKER_DOUBLE || outBombType >= (int)GDYCardSpecialType.FOUR)
                            {
                                _Four_effName = "GDYBombStandbyEffect01Left3";
                            }
                        }

                        var pool = transform.parent.parent.Find("EffectPool/BombParentLeft");
                        // The FxPai anchor is searched from a different ancestor depending on
                        // GameCommon.IsWideScreen().
                        GDYTableFxCtrl.Instance.PlayGDYBombBoomFx(GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), bombLun, bombNumber, outBombType, _Four_effName, pool, new Vector3(0, 0, 0), false);

                        break;
                }
            }

            // On the final reveal any sortCards argument is replaced by [card, card] pairs built
            // from outcards. In an ordinary play sortCards must be non-null or the loop below
            // throws.
            if (islast == true)
            {
                sortCards = new List<List<int>>();
                foreach (var card in outcards)
                {
                    sortCards.Add(new List<int> { card, card });
                }
            }

            int index = 0;
            foreach (var outsortcard in sortCards)
            {
                var card = outsortcard[1];
                var valueCard = outsortcard[0];

                var isOutDoubled = outsortcard[1] != outsortcard[0];
                //国包模式下islast情况下特殊标记==2是国包视为对子
                if (islast)
                {
                    // On the final reveal doubling is re-derived from the card's point: wild 3 or
                    // wild 4 counts as doubled, anything else does not.
                    var cValue = GDYCardAnalyser.GetPointOfCard(outsortcard[0]);
                    if (cValue == GDYCardAnalyser.WILD_3_POINT || cValue == GDYCardAnalyser.WILD_4_POINT)
                    {
                        isOutDoubled = true;
                    }
                    else
                    {
                        isOutDoubled = false;
                    }
                }
                var obj = GameObject.Instantiate(_cardPrefab_M, outcardsTran);
                obj.transform.LocalNormalize();
                obj.transform.localScale = MonoSingleton<GDYManager>.Instance.OUT_CARD_SCALE;
                var com = obj.AddComponent<GDYCardEndComponent>();
                com.SetCardInfoByServerNum(outsortcard[0], card, false, isOutDoubled, islast);
                com.SetDizhuShow(false);
                com.SetAnDizhuShow(false);
                com.SetGrayShow(islast);
                if (islast == false)
                {
                    // Passes true only when myCards is empty, so myCards must be non-null in an
                    // ordinary play.
                    bool mayPlayFx = (myCards.Count < 1);
                    MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAniGDY(mayPlayFx,
                        (outCardType == (int)GDYCardType.CARD_BOMB || outCardType == (int)GDYCardType.CARD_FOUR),
                        new Vector3(-61.5f, -57f, 0), outcardsTran, myoutCardEffTran, outcards, "leftSeat"
                        , false, outCardType);
                }
                else
                {
                    // index places the card in the reveal grid built by OneCardShowLastAni.
                    OneCardShowLastAni(index, obj.transform.Find("Panel"), outcards.Count);
                }
                index++;
            }

            if (islast == false)
            {
                // The voice line is chosen from the index-1 values of each pair, together with the
                // card and bomb types.
                List<int> tempBianShi = new List<int>();
                foreach (var outsortcard in sortCards)
                {
                    tempBianShi.Add(outsortcard[1]);
                }
                voice = TableVoiceHelper.ChuPai(MonoSingleton<GDYManager>.Instance.leftGender, tempBianShi, outCardType, outBombType);
                if (voice != null)
                {
                    SoundMgr.Instance.PlayVoice(voice);
                }
                // An extra bomb sound plays after the play voice whenever a non-empty name is
                // given.
                if (soundBomb != "") SoundMgr.Instance.PlayVoice(soundBomb);
            }

        }

        /// <summary>
        /// Flies finalWinLoseChip only when at least one card is on display, otherwise logs an
        /// error. The coroutine ends after one frame and does not wait for the flight it starts.
        /// </summary>
        public IEnumerator ShowFinalWinLose(long finalWinLoseChip)
        {
            int count = outcardsTran.childCount;
            if (count > 0)
            {
                if (count > 9)
                {
                    count = 9;
                }
                var time = count / 2;
                StartCoroutine(finalWinLoseFly.IEFlyScore(finalWinLoseChip, false));
            }
            else
            {
                QDebug.LogError("last card count 0!!!!!!");
            }
            yield return null;
        }

        /// <summary>
        /// Waits 1.068s, then shows the pass marker unless the seat has gone idle (state 10)
        /// meanwhile, so a reset in between keeps it hidden.
        /// </summary>
        IEnumerator ShowBuchu()
        {
            yield return new WaitForSeconds(1.068f);
            if (curStat == 10) yield break;
            ShowOutOp(buchuTrans);
        }

        /// <summary>
        /// 一个动作摆开最后出的牌
        /// </summary>
        /// <param name="index"></param>
        /// <param name="_panel"></param>
        /// <param name="allNum"></param>
        void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            // Cards are laid out 9 per row: each column moves the panel -43.8 in x and each extra
            // row raises it 46.5 in y. Example: index 10 is column 1, row 1, giving offsets
            // (-43.8, +46.5) and mid = 0.16 + 0.016 - 0.016 = 0.16s; index 0 gives mid 0.144s.
            var _panelPosX = _panel.localPosition.x;
            var _panelPosY = _panel.localPosition.y;
            var _YCount = 9;//每_YCount张多出来的牌进行第二排摆放
            float offset_pos_x = ((index % _YCount) * (-43.8f));

            float offset_pos_y = ((index / _YCount) * (46.5f));


            float _closeTime = 0.016f;
            var mid = 0.16f + ((index % _YCount) * _closeTime) - _closeTime;
            // The panel jumps to the offset position first. The tweens below then move x to 10
            // units right of the original x over mid seconds and back to the original x over
            // 0.016s.
            _panel.localPosition = new Vector3(_panelPosX + offset_pos_x, _panelPosY + offset_pos_y, _panel.localPosition.z);
            // Cards past the first row stay hidden and start after a 0.33s delay per row. Their y
            // tween snaps back to the original y in 0.01s and then reactivates the panel. Example:
            // index 9 starts after 0.33s.
            if (index >= _YCount)
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX + 10, mid).SetEase(Ease.Linear).SetDelay((index / _YCount) * 0.33f).onComplete = delegate ()
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay((index / _YCount) * 0.33f).onComplete = delegate ()
                {
                    _panel.gameObject.SetActive(true);
                };
            }
            else
            {
                // DOKill drops any tween still running on this panel so the new moves start from
                // the position just set.
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX + 10, mid).SetEase(Ease.Linear).onComplete = delegate ()
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
            }
        }

        /// <summary>
        /// Clears the played cards, leaves only the clock visible and counts down selfOpTime from
        /// the current local time.
        /// </summary>
        public void OpreateAll(int selfOpTime)
        {
            ClearOutCards();
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// 双牌排序
        /// 白板等双牌的排序
        /// </summary>
        /// <param name="outsortcards">传入牌面值</param>
        /// <param name="outCardType"></param>
        /// <returns></returns>
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> tempBianShi = new List<int>();
            //空城计可能出现 王的位置有一个牌是白板,不应加到outCardInfo中
            switch (outCardType)
            {
                case (int)GDYCardType.CARD_THREE_ONE:
                case (int)GDYCardType.CARD_THREE_TWO:
                case (int)GDYCardType.CARD_THREE:
                    tempBianShi = GDYCardHelper.SortSandai(outsortcards);
                    break;
                case (int)GDYCardType.CARD_SERIES_THREE:
                    tempBianShi = GDYCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case (int)GDYCardType.CARD_SERIES_FOUR_DOUBLE_ONE:
                case (int)GDYCardType.CARD_SERIES_FOUR_DOUBLE_TWO:
                    tempBianShi = GDYCardHelper.SortSidai(outsortcards);
                    break;
                case (int)GDYCardType.CARD_SINGLE:
                case (int)GDYCardType.CARD_FOUR:
                default:
                    tempBianShi = outsortcards;
                    break;
            }
            return tempBianShi;
        }

        /// <summary>
        /// Compares each child by reference, so null or a transform outside ShowOps hides every
        /// marker.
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
        /// Always shows the counter. One or two cards turn on the warning light and play the report
        /// voice only when the count differs from localCardNumSave. Example: 2, 2, 1 plays the
        /// voice twice. Zero or three and more turn the light off.
        /// </summary>
        public void UpdateCardsNum(int num)
        {
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();
            if (num > 0 && num < 3)//num > 0是为了例行手动显示时（未出牌也会显示），不出现警示灯
            {
                jingshidengObj.SetActive(true);
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    var states = TableVoiceHelper.BaoPai(MonoSingleton<GDYManager>.Instance.leftGender, num);
                    if (states != null)
                    {
                        SoundMgr.Instance.PlayVoice(states, null);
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
        /// Records the count without any voice and only ever turns the light off (at 3 or more). A
        /// later UpdateCardsNum with the same 1 or 2 will therefore not replay the voice.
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
