/*
 * Drives the on-table display of the opposite-seat player in a GDY game: the row of played cards,
 * the pass and alarm-clock markers, the remaining-card counter with its low-card warning light,
 * score fly-outs and the card-back skin. Awake looks up every child node, applies the Prepare look
 * and subscribes to event 4206 for card-back refreshes; OnDestroy removes that subscription. State
 * enters through UpdateState or UpdateByTableSeat, which set the shared curStat field.
 * OutCardsHandler drops plays unless curStat is Playing or the hand is the final reveal. Seat ids,
 * scales and trick state are read from the GDYManager singleton, and ShowOutOp keeps at most one
 * child of ShowOps visible.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DDZ.Table;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// GDY游戏中对家玩家的组件
    /// </summary>
    public class GDYOppositePlayerComment : MonoBehaviour
    {
        public int cardnum = 17;
        /// <summary>
        /// Parent of the instantiated played cards. Its child order is the play order, so its last
        /// child gives the position returned by GetLastOutCardPosition.
        /// </summary>
        private Transform outcardsTran;
        /// <summary>
        /// Target node handed to the out-card animation in OutCardsHandler.
        /// </summary>
        private Transform myoutCardEffTran;
        /// <summary>
        /// Found two levels up in Awake, so this component must sit under a grandparent that owns
        /// BottomParent/FxUiPos_Opposite. The straight effect plays at this point.
        /// </summary>
        private Transform fxUiPosTran;//剩余牌数飞分的飞分点位
        /// <summary>
        /// buchu 放置牌或者放置这个操作的时候，需要的父节点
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
        /// Last state applied through UpdateState or UpdateByTableSeat. It starts at -1, which
        /// matches no handled state until Awake sets Prepare. OutCardsHandler and the delayed pass
        /// marker both read it.
        /// </summary>
        private int curStat = -1;
        /// <summary>
        /// tableClock 当前玩家的闹钟计时器，基于tableClock的计时器实现
        /// </summary>
        public TableClock tableClock;
        private Vector3 _scale = new Vector3(0.9f, 0.9f, 0.9f);
        /// <summary>
        /// flyScore 剩余牌数窗口的飞分
        /// </summary>
        private GDYFlyScore flyScore;
        /// <summary>
        /// Points at the same GDYFlyScore instance as flyScore, so final win/lose flights and
        /// ordinary score flights share one component.
        /// </summary>
        private GDYFlyScore finalWinLoseFly;
        /// <summary>
        /// Last remaining-card count seen. The low-card voice uses it to play once per change
        /// instead of on every update. It starts at 0.
        /// </summary>
        private int localCardNumSave;

        /// <summary>
        /// 组件分配执行，依次注册组件
        /// </summary>
        private void Awake()
        {
            // Every lookup must finish before the UpdateState call below, because its Prepare
            // branch touches showOps, paishuObj, jingshidengObj, outcardsTran and renshuTextGo.
            outcardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff");
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_Opposite");
            showOps = transform.Find("ShowOps");
            // The pass marker and the clock are both children of ShowOps, which lets ShowOutOp
            // toggle them as a group.
            buchuTrans = showOps.Find("buchu");
            renshuTextGo = transform.Find("renshuText").gameObject;
            renshuTextGo.SetActive(false);
            naozhongTrans = showOps.Find("Clock");
            // The clock component is added at runtime and initialized at once, so OpreateAll can
            // start a countdown at any later point.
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

            UpdateState((int)stateEnum.Prepare);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);

            //显示牌背
            UpdateCardBack();
            // Subscribing here and unsubscribing in OnDestroy stops the event center from calling
            // back into a destroyed object.
            OnAddListener();
        }

        private void OnDestroy()
        {
            OnRemoveListener();
        }

        /// <summary>
        /// 添加监听方法
        /// </summary>
        private void OnAddListener()
        {
            EventCenter.Instance.Register(4206, UpdateMyDecoration);
        }

        /// <summary>
        /// 取消监听方法
        /// </summary>
        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
        }

        /// <summary>
        /// Handler for event 4206. It takes no data and simply reapplies the current card back.
        /// </summary>
        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        /// <summary>
        /// 刷新牌背
        /// </summary>
        public void UpdateCardBack()
        {
            // The Image is looked up by path on each call rather than cached. If it is null, the
            // skin change is skipped.
            Image displayImage = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (displayImage != null)
            {
                MonoSingleton<TableManager>.Instance.ChangeCardBg(displayImage, false);
            }
        }

        /// <summary>
        /// 清空这局的出牌记录
        /// </summary>
        public void ClearOutCards()
        {
            // The pass and clock markers are hidden together with the cards.
            ShowOutOp(null);
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                // Destroy only removes the object at the end of the frame, so childCount stays
                // stable during the loop. SetActive(false) hides each card at once.
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// 飞积分
        /// </summary>
        /// <param name="num">分数</param>
        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            // A mode of 1 is passed on as true and any other mode as false. The coroutine runs on
            // this component, so it stops if this object is disabled or destroyed.
            StartCoroutine(flyScore.IEFlyScore(num, mode == 1, burstCount));
        }

        /// <summary>
        /// 获得最后一张出牌的位置
        /// </summary>
        public Vector3 GetLastOutCardPosition()
        {
            int cardCount = outcardsTran.childCount;
            Vector3 pos;
            if (cardCount > 0)
            {
                // Uses the world position of the most recently added card. With no cards, the
                // container's own position is used instead.
                pos = outcardsTran.GetChild(cardCount - 1).position;
            }
            else
            {
                pos = outcardsTran.position;
            }
            // The x offset BAG_POSITION_ADD is added in both cases. For example, a last card at x
            // = 2 with an offset of 0.5 yields x = 2.5.
            pos = pos + new Vector3(MonoSingleton<GDYManager>.Instance.BAG_POSITION_ADD, 0, 0);

            return pos;
        }

        /// <summary>
        /// 根据table seat 更新座位上玩家的状态
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            // Stored before the switch, so later calls such as OutCardsHandler see the seat's
            // state.
            curStat = tseat.state;

            switch (tseat.state)
            {
                // Prepare and End share one branch that clears the cards and hides the markers,
                // counter and warning light. Unlike UpdateState, this path leaves renshuTextGo
                // alone.
                case (int)stateEnum.Prepare:
                case (int)stateEnum.End:
                    ClearOutCards();

                    ShowOutOp(null);

                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case (int)stateEnum.Playing:
                    // Playing also starts from a blank row, then rebuilds only what the table stat
                    // says should be visible.
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);

                    if (tableState == (int)stateEnum.Playing)
                    {
                        // 新一轮出牌，服务器没发最后一头牌
                        bool isNewTrick = MonoSingleton<GDYManager>.Instance.tableInfo.stat.isNewTrick;
                        bool isNewTrickCardSent = MonoSingleton<GDYManager>.Instance.tableInfo.stat.isNewTrickCardSent;
                        // The rebuild is skipped only when a new trick has begun and its first
                        // card has not been sent yet. Every other combination of the two flags
                        // falls through.
                        if (!(isNewTrick && !isNewTrickCardSent))
                        {
                            // When the opposite seat is to act, the clock is shown with the
                            // server's remaining time.
                            if (MonoSingleton<GDYManager>.Instance.tableInfo.stat.nowop == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
                            {
                                OpreateAll(MonoSingleton<GDYManager>.Instance.tableInfo.stat.opLeftTime);
                            }
                            else if (MonoSingleton<GDYManager>.Instance.tableInfo.stat.topseat == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
                            {
                                // The opposite seat holds the current top play, so its cards are
                                // rebuilt from topSortCards. Each entry passes entry[0] as the
                                // server card and entry[1] as the shown number, and the card is
                                // drawn mirrored when the two differ.
                                foreach (List<int> entry in MonoSingleton<GDYManager>.Instance.tableInfo.stat.topSortCards)
                                {
                                    int cardNum = entry[1];
                                    bool isMirror = entry[1] != entry[0];
                                    GameObject cardTmp = Instantiate(_cardPrefab_M, outcardsTran);
                                    cardTmp.transform.LocalNormalize();
                                    cardTmp.transform.localScale = MonoSingleton<GDYManager>.Instance.OUT_CARD_SCALE;

                                    GDYCardEndComponent cardScript = cardTmp.AddComponent<GDYCardEndComponent>();
                                    // No last-hand flag is passed here, unlike in OutCardsHandler,
                                    // and every highlight overlay is switched off.
                                    cardScript.SetCardInfoByServerNum(entry[0], cardNum, false, isMirror);
                                    cardScript.SetAnDizhuShow(false);
                                    cardScript.SetDizhuShow(false);
                                    cardScript.SetGrayShow(false);
                                }
                            }
                            else if (MonoSingleton<GDYManager>.Instance.tableInfo.stat.topseat == MonoSingleton<GDYManager>.Instance.mySeatId && MonoSingleton<GDYManager>.Instance.tableInfo.stat.nowop == MonoSingleton<GDYManager>.Instance.leftSeatId && MonoSingleton<GDYManager>.Instance.tableInfo.stat.nowop == MonoSingleton<GDYManager>.Instance.rightSeatId)
                            {
                                // This is reached only when the local seat holds the top play and
                                // nowop equals both the left and the right seat ids. The pass
                                // marker then shows at once, without ShowBuchu's delay.
                                ShowOutOp(buchuTrans);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 根据状态设置座位上玩家的操作
        /// </summary>
        public void UpdateState(int state)
        {
            // Every branch except Playing and unknown states hides the markers. Playing only
            // records the state and leaves the cards and counter as they are.
            curStat = state;
            switch (state)
            {
                case (int)stateEnum.Prepare:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    // Prepare hides renshuText while SitOut shows it; otherwise the two branches
                    // do the same work.
                    renshuTextGo.SetActive(false);
                    break;
                case (int)stateEnum.SitOut:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    renshuTextGo.SetActive(true);
                    break;
                // End clears the played cards. Settle keeps them on the table, which
                // ShowFinalWinLose relies on, since it only flies a score when cards remain.
                case (int)stateEnum.End:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case (int)stateEnum.Settle:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case (int)stateEnum.Playing:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 将所有手牌变成灰色，用于游戏结束的时候
        /// </summary>
        public void GrayOutAllCard()
        {
            // Also resets the container scale to OUT_CARD_SCALE. Every child must carry a
            // GDYCardEndComponent for the gray flag to be set.
            outcardsTran.localScale = MonoSingleton<GDYManager>.Instance.OUT_CARD_SCALE;
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<GDYCardEndComponent>().SetGrayShow(true);
            }
        }
        /// <summary>
        /// function 出牌过程的展示
        /// </summary>
        /// <param name="outcards">出牌的数组</param>
        /// <param name="myCards">手里的牌数组</param>
        /// <param name="_cardPrefab_M">使用的牌的预设体</param>
        /// <param name="outCardType">出牌的类型</param>
        /// <param name="outBombType">炸弹类型</param>
        /// <param name="soundBomb">炸弹音效</param>
        /// <param name="bombLun">炸弹的轮数</param>
        /// <param name="bombNumber">炸弹的张数</param>
        /// <param name="islast">标识是否为最后一手牌</param>
        /// <param name="sortCards">出牌的牌型相关信息</param>
        public void OutCardsHandler(List<int> outcards,
            List<int> myCards,
            GameObject _cardPrefab_M,
            int outCardType,
            int outBombType,
            string soundBomb = "",
            int bombLun = 0,
            int bombNumber = 0,
            bool islast = false,
            List<List<int>> sortCards = null,
            long finalWinLoseChip = 0)
        {
            string sound = "";
            bool m_blockCardVoice = false;

            // Plays that arrive while the seat is not Playing are dropped. The final-hand reveal
            // is the exception and is accepted in any state.
            if (curStat != (int)stateEnum.Playing && !islast)
            {
                return;
            }
            // A null or empty list means a pass.
            if (outcards == null || outcards.Count == 0)
            {
                // The markers are hidden first. A non-final pass then gets the knock effect, the
                // pass voice and the delayed pass marker. A final hand with no cards shows nothing
                // more.
                ShowOutOp(null);
                if (!islast)
                {
                    GDYTableFxCtrl.Instance.PlayFx_PlayQiaoZhuoZi("QIAO_ZHUO_ZI_PREFAB_OPPOSITE", buchuTrans, 3);
                    // These two flags tell the voice helper whether the right seat and the
                    // opposite seat are not the dizhu seat. Together with topcards and gender they
                    // pick the pass line, and a null result plays nothing.
                    bool isRightNotDz = MonoSingleton<GDYManager>.Instance.rightSeatId != MonoSingleton<GDYManager>.Instance.dizhuSeatId;
                    bool isOppositeNotDz = MonoSingleton<GDYManager>.Instance.oppositeSeatId != MonoSingleton<GDYManager>.Instance.dizhuSeatId;
                    sound = TableVoiceHelper.YaoBuQi(MonoSingleton<GDYManager>.Instance.oppositeGender, isRightNotDz, MonoSingleton<GDYManager>.Instance.topcards, isOppositeNotDz);
                    if (sound != null)
                    {
                        SoundMgr.Instance.PlayVoice(sound);
                    }
                    // The pass marker appears only after ShowBuchu's delay.
                    StartCoroutine(ShowBuchu());
                }
            }
            else
            {
                if (!islast)
                {
                    switch (outCardType)
                    {
                        // Type 6 adds the ShunZi effect at the FxUiPos_Opposite point and the
                        // "shunzi" voice, on top of the common card handling below.
                        case 6:
                            //顺子的出牌动画
                            GDYTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        default:
                            break;
                    }

                    switch (outCardType)
                    {

                        // Types 13 and 14 take the bomb path, and a standby effect name is chosen
                        // only when bombLun is 1. outBombType 3 gives Top1, 4 gives Top2, and 2 or
                        // 5 and above give Top3. Any other value, or any other round, passes an
                        // empty name. For example, bombLun 1 with outBombType 6 selects Top3.
                        case 13:
                        case 14:
                            string opBombStandbyEffect01 = "";
                            if (bombLun == 1)
                            {
                                if (outBombType == 3)
                                {
                                    opBombStandbyEffect01 = "GDYBombStandbyEffect01Top1";
                                }
                                else if (outBombType == 4)
                                {
                                    opBombStandbyEffect01 = "GDYBombStandbyEffect01Top2";
                                }
                                else if (outBombType == 2 || outBombType >= 5)
                                {
                                    opBombStandbyEffect01 = "GDYBombStandbyEffect01Top3";
                                }
                            }
                            Transform tableBombParent = transform.parent.parent.Find("EffectPool/BombParentTop"); ;
                            // On wide screens FxPai is looked up two levels up, otherwise three
                            // levels up, so the hierarchy depth differs between the two layouts.
                            GDYTableFxCtrl.Instance.PlayGDYBombBoomFx(GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"), bombLun, bombNumber, outBombType, opBombStandbyEffect01, tableBombParent, new Vector3(0, 0, 0), false);
                            break;
                        default:
                            break;
                    }
                }

                // The final hand arrives without sort info, so each card becomes a pair of itself;
                // for example, outcards {a, b} becomes {{a, a}, {b, b}}. Outside the final hand,
                // sortCards must be non-null.
                if (islast)
                {
                    sortCards = new List<List<int>>();
                    foreach (var entry in outcards)
                    {
                        sortCards.Add(new List<int> { entry, entry });
                    }
                }
                // Counts the placed cards and drives the per-card layout in OneCardShowLastAni.
                int index = 0;
                foreach (List<int> entry in sortCards)
                {
                    int cardNum = entry[1];
                    bool isMirror = entry[1] != entry[0];
                    GameObject cardTmp;
                    // In the final hand the two values in each pair are always equal, so mirroring
                    // is decided by card point instead. Wild 3 and wild 4 points are mirrored;
                    // every other point is not.
                    if (islast)
                    {
                        int point = GDYCardAnalyser.GetPointOfCard(entry[0]);
                        if (point == GDYCardAnalyser.WILD_3_POINT || point == GDYCardAnalyser.WILD_4_POINT)
                        {
                            isMirror = true;
                        }
                        else
                        {
                            isMirror = false;
                        }
                    }
                    cardTmp = Instantiate(_cardPrefab_M, outcardsTran);
                    cardTmp.transform.LocalNormalize();
                    cardTmp.transform.localScale = MonoSingleton<GDYManager>.Instance.OUT_CARD_SCALE;

                    GDYCardEndComponent cardScript = cardTmp.AddComponent<GDYCardEndComponent>();
                    cardScript.SetCardInfoByServerNum(entry[0], cardNum, false, isMirror, islast);
                    cardScript.SetDizhuShow(false);
                    cardScript.SetAnDizhuShow(false);
                    // Final-hand cards are marked as last and shown gray.
                    cardScript.SetGrayShow(islast);

                    if (!islast)
                    {
                        // isLeftZero is set when the hand list passed in is empty, and types 13
                        // and 14 count as a bomb. The animation call runs once for each placed
                        // card.
                        bool isLeftZero = false;
                        if (myCards.Count < 1)
                        {
                            isLeftZero = true;
                        }
                        bool isBomb = false;
                        if (outCardType == 13 || outCardType == 14)
                        {
                            isBomb = true;
                        }
                        MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAniGDY(isLeftZero, isBomb, new Vector3(-40, 5, 0), outcardsTran, myoutCardEffTran, outcards, "oppositeSeat", false, outCardType, false);
                    }
                    else
                    {
                        // Final-hand cards get the staggered slide from OneCardShowLastAni, using
                        // their position in the list.
                        OneCardShowLastAni(index, cardTmp.transform.Find("Panel"), outcards.Count);
                    }

                    index++;
                }

                if (!islast)
                {
                    if (m_blockCardVoice)
                    {

                    }
                    else
                    {
                        // The voice is chosen from the shown numbers (entry[1]) rather than the
                        // server card ids, together with the card type and bomb type. A bomb
                        // sound, if given, plays after it.
                        List<int> cards = new List<int>();
                        foreach (var entry in sortCards)
                        {
                            cards.Add(entry[1]);
                        }
                        sound = TableVoiceHelper.ChuPai(MonoSingleton<GDYManager>.Instance.oppositeGender, cards, outCardType, outBombType);
                        if (sound != null)
                        {
                            SoundMgr.Instance.PlayVoice(sound);
                        }
                        if (soundBomb != "")
                        {
                            SoundMgr.Instance.PlayVoice(soundBomb);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// 展示最终输赢的飞分
        /// </summary>
        /// <param name="finalWinLoseChip">输赢的分数</param>
        public IEnumerator ShowFinalWinLose(long finalWinLoseChip)
        {
            // The final score only flies when played cards are on the table. With none, an error
            // is logged and the flight is skipped. Either way the coroutine finishes after one
            // frame.
            int cardCount = outcardsTran.childCount;
            if (cardCount > 0)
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
        /// 延时显示不出
        /// </summary>
        private IEnumerator ShowBuchu()
        {
            // After the 1.068 second wait, the marker is skipped if the seat was reset to Prepare
            // in the meantime, so a late pass marker never lands on a fresh round. Every other
            // state still shows it.
            yield return new WaitForSeconds(1.068f);
            if (curStat == (int)stateEnum.Prepare)
            {
                yield break;
            }
            ShowOutOp(buchuTrans);
        }

        /// <summary>
        /// 最后一手牌中单张牌的展示动画
        /// </summary>
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            // Lays the final hand out in rows of 33, using steps of 43.8 across and 46.5 up, with
            // the first card of each row pushed furthest right. For example, index 0 gives row 32
            // * 43.8 = 1401.6, vertical 0 and showTime 0.16 + 32 * 0.016 - 0.016 = 0.656. Index 32
            // gives row 0 and showTime 0.144. Index 33 gives row 1401.6 and vertical 46.5.
            var _panelPosX = _panel.localPosition.x;
            var _panelPosY = _panel.localPosition.y;
            int line_max = 33;
            float row = ((line_max - 1) - (index % line_max)) * 43.8f;
            float vertical = ((index / line_max) * 46.5f);
            float _closeTime = 0.016f;
            float _showTime = 0.16f + ((line_max - 1) - (index % line_max)) * (_closeTime) - _closeTime;

            _panel.localPosition = new Vector3(_panelPosX + row, _panelPosY + vertical, _panel.localPosition.z);
            // Cards beyond the first row start hidden. After 0.33 seconds per row, a 0.01 second
            // tween moves each one back to the original y and then shows it, while the x slide
            // runs with the same delay.
            if (index >= line_max)
            {
                _panel.gameObject.SetActive(false);
                // Stops any earlier tweens on this panel so they cannot run against the new ones.
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, _showTime)
                    .SetDelay(((index / line_max)) * 0.33f)
                    .SetEase(Ease.Linear)
                    .onComplete = (() => { _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear); });
                _panel.DOLocalMoveY(_panelPosY, 0.01f)
                    .SetDelay(((index / line_max)) * 0.33f)
                    .SetEase(Ease.Linear)
                    .onComplete = (() => { _panel.gameObject.SetActive(true); });
            }
            else
            {
                // First-row cards are visible at once and only get the slide: 10 units left of the
                // original x over showTime, then back over 0.016 seconds.
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, _showTime)
                    .SetEase(Ease.Linear)
                    .onComplete = (() => { _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear); });
            }
        }

        /// <summary>
        /// 进入到闹铃状态，播放倒计时
        /// </summary>
        /// <param name="selfOpTime">剩余的闹铃时间</param>
        public void OpreateAll(int selfOpTime)
        {
            // Showing the clock hides the pass marker. The countdown starts from the current local
            // time and runs for selfOpTime.
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// 按牌型对出牌进行二次排序
        /// </summary>
        /// <param name="outsortcards">出牌的数组</param>
        /// <param name="outCardType">出牌的类型</param>
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> outsortcards2 = new List<int>();
            switch (outCardType)
            {
                case 4:
                case 5:
                case 9:
                    outsortcards2 = GDYCardHelper.SortSandai(outsortcards);
                    break;
                case 10:
                    outsortcards2 = GDYCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case 11:
                case 12:
                    outsortcards2 = GDYCardHelper.SortSidai(outsortcards);
                    break;
                default:
                    outsortcards2 = outsortcards;
                    break;
            }
            return outsortcards2;
        }

        /// <summary>
        /// 展示对应的操作  hide是关闭状态，包括了不要，闹铃的状态
        /// </summary>
        private void ShowOutOp(Transform curOp)
        {
            // Activates only the child equal to curOp. Passing null, or a transform outside
            // ShowOps, hides all of them.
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
            // The counter is turned on by every update, including one with 0.
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();
            // A count of 1 or 2 lights the warning and plays the report voice only when it differs
            // from the saved count. For example, 2 then 2 plays once, and a following 1 plays
            // again. Any other count just saves the value and turns the light off.
            if (num > 0 && num < 3)
            {
                jingshidengObj.SetActive(true);
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    string sound = TableVoiceHelper.BaoPai(MonoSingleton<GDYManager>.Instance.oppositeGender, num);
                    if (sound != null)
                    {
                        SoundMgr.Instance.PlayVoice(sound);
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
        /// 逻辑判断，更新当前GDY table剩余牌数的显示
        /// </summary>
        public void UpdateJingshideng(int nowCardNum)
        {
            // Syncs the saved count without a voice, so a later UpdateCardsNum with the same
            // number stays silent. It turns the light off at 3 or more but never turns it on.
            localCardNumSave = nowCardNum;
            if (nowCardNum >= 3)
            {
                jingshidengObj.SetActive(false);
            }
        }
    }
}
