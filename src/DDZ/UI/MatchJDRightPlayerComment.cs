/*
 * Drives the right-hand opponent's seat display at a match table: the cards it played, one status
 * badge or countdown clock, its remaining-card counter and a warning lamp. Awake caches child
 * nodes by path, adds and initialises a TableClock on the clock node, resets to state 0 and
 * subscribes to a card-back decoration event. Table code then pushes updates in: UpdateByTableSeat
 * rebuilds the view from a seat snapshot, while OutCardsHandler, the OutShow methods and
 * UpdateCardsNum apply live events. curStat, written by UpdateByTableSeat and UpdateState, gates
 * OutCardsHandler so plays are drawn only in state 30 or for the islast reveal.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.Table;

namespace DDZ.UI
{
    /// <summary>
    /// Relies on a fixed child hierarchy under its own transform (outCardList, ShowOps with its
    /// badge children, DisplayTrans/CardCount, jingshideng); each path is resolved once in Awake.
    /// </summary>
    public class MatchJDRightPlayerComment : MonoBehaviour
    {
        private Transform outcardsTran; //打出的手牌的父节点
        private Transform myoutCardEffTran;//ourcard粒子效果父节点
        private Transform fxUiPosTran; //特效UI位置
        private Transform showOps; //LastCardNum【剩余牌数】showOps【字牌各种表现】
        private Transform buchuTrans; //不出牌样式
        private Transform jiabeiTrans; //加倍样式
        private Transform bujiabeiTrans; //不加倍样式
        private Transform superJiabeiTrans; //超级加倍样式
        private Transform bujiaoTrans; //不叫样式
        private Transform jiaodizhuTrans; //叫地主样式
        private Transform buqiangTrans; //不抢样式
        private Transform grabdizhuTrans; //抢地主样式
        private Transform fen1Trans; //1分样式
        private Transform fen2Trans; //2分样式
        private Transform fen3Trans; //3分样式
        /// <summary>
        /// The clock is a child of showOps, so ShowOutOp treats it like any other badge and showing
        /// a badge always hides the clock.
        /// </summary>
        private Transform naozhongTrans; //闹钟
        private GameObject paishuObj; //剩余牌数对象
        private GameObject jingshidengObj; //警示灯
        private Text cardNumTxt; //显示剩余牌数

        public int cardnum = 17;

        /// <summary>
        /// Public, but Awake replaces it with a newly added component, so any value assigned before
        /// Awake is discarded.
        /// </summary>
        public TableClock tableClock;

        /// <summary>
        /// Last card count seen by UpdateCardsNum; used so the low-card voice plays once per new
        /// count rather than on every repeated update.
        /// </summary>
        private int localCardNumSave = 0;

        private void Awake()
        {
            this.outcardsTran = this.transform.Find("outCardList");
            this.myoutCardEffTran = this.transform.Find("outCardEff/cardsEff");
            this.fxUiPosTran = this.transform.Find("FxUiPos");
            this.showOps = this.transform.Find("ShowOps");
            // showOps must be resolved before these lookups because every badge and the clock are
            // searched under it.
            this.buchuTrans = this.showOps.Find("buchu");
            this.jiabeiTrans = this.showOps.Find("jiabei");
            this.bujiabeiTrans = this.showOps.Find("bujiabei");
            this.superJiabeiTrans = this.showOps.Find("superJiabei");
            this.bujiaoTrans = this.showOps.Find("bujiao");
            this.jiaodizhuTrans = this.showOps.Find("jiaodizhu");
            this.buqiangTrans = this.showOps.Find("buqiang");
            this.grabdizhuTrans = this.showOps.Find("grabdizhu");
            this.fen1Trans = this.showOps.Find("1fen");
            this.fen2Trans = this.showOps.Find("2fen");
            this.fen3Trans = this.showOps.Find("3fen");
            this.naozhongTrans = this.showOps.Find("Clock");

            // The clock component is created here and not expected on the prefab; Init runs before
            // any countdown can be started by OpreateAll.
            this.tableClock = this.naozhongTrans.gameObject.AddComponent<TableClock>();
            this.tableClock.Init();

            this.paishuObj = this.transform.Find("DisplayTrans/CardCount").gameObject;
            this.cardNumTxt = this.paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            this.jingshidengObj = this.transform.Find("jingshideng").gameObject;

            // Must come after all lookups above, since UpdateState(0) touches outcardsTran,
            // showOps, paishuObj and jingshidengObj; it also sets curStat to 0, so OutCardsHandler
            // ignores plays until a state-30 update arrives.
            this.UpdateState(0);
            this.paishuObj.SetActive(false);
            this.jingshidengObj.SetActive(false);

            // Applies the current card back once at startup; later changes arrive through the
            // decoration event registered next.
            this.UpdateCardBack();

            this.OnAddListener();
        }


        #region 事件回调
        /// <summary>
        /// Unregisters the decoration handler whenever the component is disabled; registration
        /// happens in Awake.
        /// </summary>
        private void OnDisable()
        {
            this.OnRemoveListener();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(TableEventId.EVENT_UPDATE_FRAME_MYDECORATION, UpdateMyDecoration);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(TableEventId.EVENT_UPDATE_FRAME_MYDECORATION, UpdateMyDecoration);
        }

        /// <summary>
        /// Event callback with no arguments that simply reapplies the card back.
        /// </summary>
        private void UpdateMyDecoration()
        {
            this.UpdateCardBack();
        }
        #endregion

        //改变牌背
        public void UpdateCardBack()
        {
            //牌背
            UnityEngine.UI.Image cardback = this.transform.Find("DisplayTrans/CardCount").GetComponent<UnityEngine.UI.Image>();
            // The Image is taken from the same CardCount node cached as paishuObj; ChangeCardBg
            // runs only when that node carries an Image.
            if (cardback != null)
            {
                TableManager.Instance.ChangeCardBg(cardback, false);
            }
        }

        //清理打出的牌
        public void ClearOutCards()
        {
            // Hides every badge, including the countdown clock, before the played cards are
            // removed.
            this.ShowOutOp(null);

            // Destroy takes effect at the end of the frame, so childCount and the indices stay
            // stable through this loop; SetActive(false) hides each card immediately so nothing
            // old shows during the current frame.
            for (int i = 0; i < this.outcardsTran.childCount; i++)
            {
                this.outcardsTran.GetChild(i).gameObject.SetActive(false);
                GameObject.Destroy(this.outcardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// 根据玩家座位信息更新
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            // Recorded first so OutCardsHandler's state-30 gate matches the snapshot even for
            // states handled by the default branch.
            this.curStat = tseat.state;

            switch (tseat.state)
            {
                // States 0 and 20 both wipe the seat: no played cards, no badge, counter and lamp
                // hidden.
                case 0:
                case 20:
                    {
                        this.ClearOutCards();
                        this.ShowOutOp(null);
                        this.paishuObj.SetActive(false);
                        this.jingshidengObj.SetActive(false);
                    }
                    break;
                // State 30 also wipes everything, then redraws only what the current tableState
                // calls for.
                case 30:
                    {
                        this.ClearOutCards();
                        this.ShowOutOp(null);
                        this.paishuObj.SetActive(false);
                        this.jingshidengObj.SetActive(false);
                        // In tableState 15, if it is the right seat's turn a 10-second clock is
                        // shown; otherwise its earlier answer is shown, from call2 when
                        // callModeGrab is set and from the score call otherwise.
                        if (tableState == 15)
                        {
                            if (MatchTableManager.Instance.tableInfo.stat.nowop == MatchTableManager.Instance.rightSeatId)
                            {
                                this.OpreateAll(10);
                            }
                            else
                            {
                                if (MatchTableManager.Instance.callModeGrab) //抢地主
                                {
                                    this.OutShowGrab(tseat.call2);
                                }
                                else //斗地主
                                {
                                    this.OutShowCall(tseat.call);
                                }
                            }
                        }
                        else if (tableState == 18)
                        {
                            // In tableState 18 a double value of 0 is treated as no choice yet and
                            // gets a 3-second clock; 1, 2 and 4 map to the bujiabei, jiabei and
                            // superJiabei badges.
                            if (tseat.@double == 0)
                            {
                                this.OpreateAll(3);
                            }
                            else
                            {
                                this.OutShowJiabei(tseat.@double);
                            }
                        }
                        else if (tableState == 20)
                        {
                            // In tableState 20 three cases are checked in order: right seat to act
                            // gets the clock, right seat holding the top play gets topcard
                            // redrawn, and the local seat holding it with the left seat to act
                            // gets the buchu badge.
                            if (MatchTableManager.Instance.tableInfo.stat.nowop == MatchTableManager.Instance.rightSeatId)
                            {
                                this.OpreateAll(10);
                            }
                            else if (MatchTableManager.Instance.tableInfo.stat.topseat == MatchTableManager.Instance.rightSeatId)
                            {
                                // Each redrawn card receives the landlord mark when the right seat
                                // is landlord, unlike OutCardsHandler, which marks only the last
                                // card.
                                List<CardInfo> lastCardInfo = CardCommon.GetCardListSorted(MatchTableManager.Instance.tableInfo.stat.topcard);
                                foreach (CardInfo card in lastCardInfo)
                                {
                                    GameObject cardgo = GameObject.Instantiate(_cardPrefab_M, this.outcardsTran);
                                    cardgo.transform.LocalNormalize();
                                    JDCardEndComponent jdCardEndComponent_playerPrecard = cardgo.AddComponent<JDCardEndComponent>();
                                    jdCardEndComponent_playerPrecard.SetCardInfoByServerNum(card.ServerNum);
                                    jdCardEndComponent_playerPrecard.SetDizhuShow(MatchTableManager.Instance.dizhuSeatId == MatchTableManager.Instance.rightSeatId);
                                }
                            }
                            else if (MatchTableManager.Instance.tableInfo.stat.topseat == MatchTableManager.Instance.mySeatId &&
                                    MatchTableManager.Instance.tableInfo.stat.nowop == MatchTableManager.Instance.leftSeatId)
                            {
                                // Restoring this buchu badge also adds to the pass count in
                                // gameFinishGaInfo, as the live pass in OutCardsHandler does.
                                this.ShowOutOp(this.buchuTrans);
                                MatchTableManager.Instance.gameFinishGaInfo.AddPassNum(1003);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// States 0 and 20 clear badges, counter, lamp and played cards; 199 hides badges, counter
        /// and lamp but leaves played cards on the table; any other value only updates curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            this.curStat = state;
            switch (state)
            {
                case 0:
                    {
                        this.ShowOutOp(null);
                        this.paishuObj.SetActive(false);
                        this.jingshidengObj.SetActive(false);
                        this.ClearOutCards();
                    }
                    break;
                case 20:
                    {
                        this.ClearOutCards();
                        this.ShowOutOp(null);
                        this.paishuObj.SetActive(false);
                        this.jingshidengObj.SetActive(false);
                    }
                    break;
                case 199:
                    {
                        this.ShowOutOp(null);
                        this.paishuObj.SetActive(false);
                        this.jingshidengObj.SetActive(false);
                    }
                    break;
                default:
                    {
                    }
                    break;
            }
        }

        /// <summary>
        /// Every child of outcardsTran must carry a JDCardEndComponent; children created by this
        /// class always get one.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < this.outcardsTran.childCount; i++)
            {
                this.outcardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Draws one play by the right seat: an empty list is a pass, otherwise cards are sorted,
        /// instantiated and given effects and voice; islast marks an end-of-game reveal that skips
        /// effects, statistics and voice and shows the cards gray with a slide animation.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false, Transform lastSeat = null, MatchJDHeadPlayerInfo headPlayerInfo = null, List<int> handsCards = null)
        {
            string voicekey = "";
            // Live plays are dropped unless curStat is 30; the islast reveal bypasses this gate.
            if (this.curStat != 30 && !islast) //收到出牌时，的确已经进入出牌状态
            {
                return;
            }
            // Null or empty means a pass; for a live pass the buchu badge, pass count and voice
            // follow, while an islast call only hides badges.
            if (outcards == null || outcards.Count == 0)
            {
                this.ShowOutOp(null);
                if (!islast)
                {
                    this.ShowOutOp(this.buchuTrans);
                    MatchTableManager.Instance.gameFinishGaInfo.AddPassNum(1003);
                    // The two flags compare the local seat and the right seat with the landlord
                    // seat; TableVoiceHelper may return null, in which case nothing is played.
                    bool dizhuChunTianCondition = (MatchTableManager.Instance.mySeatId != MatchTableManager.Instance.dizhuSeatId);
                    bool nongminChunTianCondition = (MatchTableManager.Instance.rightSeatId != MatchTableManager.Instance.dizhuSeatId);
                    voicekey = TableVoiceHelper.YaoBuQi(MatchTableManager.Instance.rightGender, dizhuChunTianCondition, MatchTableManager.Instance.topcards, nongminChunTianCondition);
                    if (voicekey != null)
                    {
                        SoundMgr.Instance.PlayVoice(voicekey, null);
                    }
                }
                return;
            }

            // Type-specific effects, sounds and counters run only for live plays; types without a
            // case here get none of them.
            if (!islast)
            {
                switch (outCardType)
                {
                    case 6: //顺子
                        {
                            JDTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", this.fxUiPosTran);
                            SoundMgr.Instance.PlayVoice("shunzi", null);
                        }
                        break;
                    case 7: //连对
                        {
                            JDTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", this.fxUiPosTran);
                            SoundMgr.Instance.PlayVoice("liandui", null);
                        }
                        break;
                    case 8: //飞机
                    case 9: //飞机带单
                    case 10: //飞机带双
                        {
                            MatchTableManager.Instance.gameFinishGaInfo.AddPlanNum(1003);
                            SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceFeiji2", false), null);
                            // The effect parent is found two levels up on wide screens and three
                            // levels up otherwise, both under BottomParent/FxPai.
                            JDTableFxCtrl.Instance.PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("feiji", false), GameCommon.IsWideScreen() ? this.transform.parent.parent.Find("BottomParent/FxPai") : this.transform.parent.parent.parent.Find("BottomParent/FxPai"));
                        }
                        break;
                    case 13: //炸弹
                        {
                            // In combo_bomb mode a bomb type that IsGogogoSpecialBombType accepts
                            // is counted separately; every other bomb goes to the plain bomb
                            // count.
                            if (MatchTableManager.Instance.tableInfo.playMode == "combo_bomb" && (MatchTableManager.Instance.gameFinishGaInfo.IsGogogoSpecialBombType(outBombType)))
                            {
                                MatchTableManager.Instance.gameFinishGaInfo.AddGogogoBombNum(1003, outBombType);
                            }
                            else
                            {
                                MatchTableManager.Instance.gameFinishGaInfo.AddBombNum(1003);
                            }
                            JDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D_Match(1003, GameCommon.IsWideScreen() ? this.transform.parent.parent.Find("BottomParent/FxPai") : this.transform.parent.parent.parent.Find("BottomParent/FxPai"), outBombType, lastSeat, headPlayerInfo);
                        }
                        break;
                    case 14: //火箭
                        {
                            MatchTableManager.Instance.gameFinishGaInfo.AddBombNum(1003);
                            JDTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(this.fxUiPosTran, GameCommon.IsWideScreen() ? this.transform.parent.parent.Find("BottomParent/FxPai") : this.transform.parent.parent.parent.Find("BottomParent/FxPai"));
                        }
                        break;
                }
            }

            // Cards are sorted as CardInfo, converted back to server numbers, then regrouped by
            // OutCardsDoubleSort for certain types before display.
            List<CardInfo> outsortcards_tmp = CardCommon.GetCardListSorted(outcards);
            List<int> outsortcards = new List<int>();
            for (int i = 0; i < outsortcards_tmp.Count; i++)
            {
                outsortcards.Add(outsortcards_tmp[i].ServerNum);
            }
            outsortcards = this.OutCardsDoubleSort(outsortcards, outCardType);
            int index = 0;
            foreach (int curcard in outsortcards)
            {
                // Instantiate appends each card as the last child, so the display order equals the
                // order of outsortcards.
                GameObject cardgo = GameObject.Instantiate(_cardPrefab_M, this.outcardsTran);
                cardgo.transform.LocalNormalize();
                JDCardEndComponent jdCardEndComponent = cardgo.AddComponent<JDCardEndComponent>();
                jdCardEndComponent.SetCardInfoByServerNum(curcard, false);
                jdCardEndComponent.SetDizhuShow(false);
                jdCardEndComponent.SetGrayShow(islast);
                if (islast)
                {
                    // index is the card's position in display order; the Panel child is what gets
                    // offset and tweened.
                    this.OneCardShowLastAni(index, cardgo.transform.Find("Panel"), outsortcards.Count);
                }
                index++;
            }
            // The landlord mark goes only on the newest last child; one always exists because
            // outcards is non-empty at this point.
            this.outcardsTran.GetChild(this.outcardsTran.childCount - 1).GetComponent<JDCardEndComponent>().SetDizhuShow((MatchTableManager.Instance.dizhuSeatId == MatchTableManager.Instance.rightSeatId));
            if (!islast)
            {
                // IsLastCard is true only when handsCards is supplied and empty; a null list
                // counts as not last.
                bool IsLastCard = handsCards != null && handsCards.Count < 1;
                bool IsBombOrRocket = (outCardType == 13 || outCardType == 14);
                MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(IsLastCard, IsBombOrRocket, new Vector3(56.9f, -44f, 0f), this.outcardsTran, this.myoutCardEffTran, outcards, "rightSeat", false);
                // isNewRound selects the ChuPai voice; otherwise GuanPai is used with the same two
                // landlord flags computed for a pass.
                if (MatchTableManager.Instance.isNewRound)
                {
                    voicekey = TableVoiceHelper.ChuPai(MatchTableManager.Instance.rightGender, outcards, outCardType, outBombType);
                    if (voicekey != null)
                    {
                        SoundMgr.Instance.PlayVoice(voicekey, null);
                    }
                }
                else
                {
                    bool dizhuChunTianCondition = (MatchTableManager.Instance.mySeatId != MatchTableManager.Instance.dizhuSeatId);
                    bool nongminChunTianCondition = (MatchTableManager.Instance.rightSeatId != MatchTableManager.Instance.dizhuSeatId);
                    voicekey = TableVoiceHelper.GuanPai(MatchTableManager.Instance.rightGender, dizhuChunTianCondition, MatchTableManager.Instance.topcards, nongminChunTianCondition, outcards, outCardType, 0);
                    if (voicekey != null)
                    {
                        SoundMgr.Instance.PlayVoice(voicekey, null);
                    }
                }
            }
        }

        /// <summary>
        /// Places a card's panel at an offset and slides it back to its original spot, nine cards
        /// per row. Example: index 0 gives offsetX (9-1-0)*43.8 = 350.4, offsetY 0, openTime
        /// 0.16+8*0.016-0.016 = 0.272; index 8 gives offsetX 0 and openTime 0.144; index 9 starts
        /// row two with offsetX 350.4 and offsetY 46.5.
        /// </summary>
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;
            int perRowMaxIndex = 9; //每行最大显示个数
            float posOffsetX = (perRowMaxIndex - 1 - index % perRowMaxIndex) * 43.8f;
            float posOffsetY = index / perRowMaxIndex * 46.5f;
            float _closeTime = 0.016f;
            float _openTime = 0.16f + (perRowMaxIndex - 1 - index % perRowMaxIndex) * _closeTime - _closeTime;
            _panel.localPosition = new Vector3(_panelPosX + posOffsetX, _panelPosY + posOffsetY, _panel.localPosition.z);
            // Cards past the first row start hidden; after a delay of 0.33 s per row the Y tween
            // returns them to their row position in 0.01 s and then shows them.
            if (index >= perRowMaxIndex)
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill();
                // Moves to 10 units left of the original X, then snaps back in _closeTime, giving
                // a small overshoot; DOKill first stops any tween still running on the panel.
                _panel.DOLocalMoveX(_panelPosX - 10f, _openTime).SetEase(Ease.Linear).
                    SetDelay(index / perRowMaxIndex * 0.33f).onComplete = () =>
                    {
                        _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                    };

                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).
                    SetDelay(index / perRowMaxIndex * 0.33f).onComplete = () =>
                    {
                        _panel.gameObject.SetActive(true);
                    };
            }
            else
            {
                _panel.DOKill();
                // First-row cards animate at once with no delay, using the same overshoot and
                // settle as later rows.
                _panel.DOLocalMoveX(_panelPosX - 10f, _openTime).SetEase(Ease.Linear).onComplete = () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
            }
        }
        #region 闹钟、加倍、叫地主、抢地主
        /// <summary>
        /// Shows only the clock badge and starts a countdown from the current time for selfOpTime,
        /// which is 10 or 3 in UpdateByTableSeat.
        /// </summary>
        public void OpreateAll(int selfOpTime)
        {
            this.ShowOutOp(this.naozhongTrans);
            this.tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Scores 0 to 3 map to bujiao, 1fen, 2fen and 3fen; any other value leaves the current
        /// badge unchanged because nothing is hidden first.
        /// </summary>
        public void OutShowCall(int callScore)
        {
            switch (callScore)
            {
                case 0: //不叫
                    {
                        this.ShowOutOp(this.bujiaoTrans);
                    }
                    break;
                case 1:
                    {
                        this.ShowOutOp(this.fen1Trans);
                    }
                    break;
                case 2:
                    {
                        this.ShowOutOp(this.fen2Trans);
                    }
                    break;
                case 3:
                    {
                        this.ShowOutOp(this.fen3Trans);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// All badges are hidden first, so a callScore other than 0 or 1 leaves none shown;
        /// calledGrab chooses between the buqiang/grabdizhu pair and the bujiao/jiaodizhu pair.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            this.ShowOutOp(null);
            if (MatchTableManager.Instance.calledGrab)
            {
                switch (callScore)
                {
                    case 0: this.ShowOutOp(this.buqiangTrans); break;
                    case 1: this.ShowOutOp(this.grabdizhuTrans); break;
                }
            }
            else
            {
                switch (callScore)
                {
                    case 0: this.ShowOutOp(this.bujiaoTrans); break;
                    case 1: this.ShowOutOp(this.jiaodizhuTrans); break;
                }
            }

        }

        /// <summary>
        /// Multiplier 1, 2 or 4 picks the badge; other values leave the current display as it is.
        /// </summary>
        public void OutShowJiabei(int multi)
        {
            switch (multi)
            {
                case 1:
                    {
                        this.ShowOutOp(this.bujiabeiTrans);
                    }
                    break;
                case 2:
                    {
                        this.ShowOutOp(this.jiabeiTrans);
                    }
                    break;
                case 4:
                    {
                        this.ShowOutOp(this.superJiabeiTrans);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Hides every badge, including any running clock's node.
        /// </summary>
        public void JiabeiEnd()
        {
            this.ShowOutOp(null);
        }

        #endregion
        /// <summary>
        /// Types 4, 5 and 9 go to SortSandai, 10 to SortFeijiWithPair, 11 and 12 to SortSidai;
        /// every other type keeps the already sorted order.
        /// </summary>
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> retcards = new List<int>();
            switch (outCardType)
            {
                case 4:
                case 5:
                case 9:
                    retcards = DDZJDCardHelper.SortSandai(outsortcards);
                    break;
                case 10:
                    retcards = DDZJDCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case 11:
                case 12:
                    retcards = DDZJDCardHelper.SortSidai(outsortcards);
                    break;
                default:
                    retcards = outsortcards;
                    break;
            }
            return retcards;
        }

        /// <summary>
        /// Shows at most one child of showOps: the one equal to curOp. Passing null, or a transform
        /// that is not a direct child, hides them all.
        /// </summary>
        private void ShowOutOp(Transform curOp)
        {
            for (int i = 0; i < this.showOps.childCount; i++)
            {
                if (curOp == this.showOps.GetChild(i))
                {
                    this.showOps.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    this.showOps.GetChild(i).gameObject.SetActive(false);
                }
            }
        }



        /// <summary>
        /// 更新玩家手中剩余牌数
        /// </summary>
        public void UpdateCardsNum(int num)
        {
            // The counter is shown on every call, even for 0.
            this.paishuObj.gameObject.SetActive(true);
            this.cardNumTxt.text = num.ToString();

            //剩余牌数小于3，开启闪烁灯
            if (num > 0 && num < 3)
            {
                this.jingshidengObj.SetActive(true);

                // Only counts 1 and 2 light the lamp. Example: 2 after 5 plays the voice and
                // stores 2; a repeated 2 stays silent; 1 then plays again. Counts of 0 or 3 and up
                // turn the lamp off and store the count.
                if (num != this.localCardNumSave)
                {
                    this.localCardNumSave = num;

                    string voicekey = TableVoiceHelper.BaoPai(MatchTableManager.Instance.rightGender, num);
                    if (voicekey != null)
                    {
                        SoundMgr.Instance.PlayVoice(voicekey, null);
                    }
                }

            }
            else
            {
                this.localCardNumSave = num;
                this.jingshidengObj.SetActive(false);
            }
        }

        /// <summary>
        /// Starts at -1, but Awake's UpdateState(0) sets it to 0 before any external call can
        /// arrive.
        /// </summary>
        private int curStat = -1;
    }
}
