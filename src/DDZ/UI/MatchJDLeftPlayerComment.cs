/*
 * Shows what the player in the left seat does on the match table: played cards, a text badge for
 * pass, call, grab or doubling, a countdown clock, a card-count label and a warning light. Live
 * actions arrive through OutCardsHandler, the OutShow methods and OpreateAll, while
 * UpdateByTableSeat rebuilds the view from a seat snapshot and a table state. Both paths share
 * curStat, which gates plays: cards are drawn only while it is 30, except for the end-of-hand
 * reveal. All badges, the clock among them, sit under ShowOps, and ShowOutOp keeps at most one of
 * them visible.
 */
namespace DDZ.UI
{
    using DG.Tweening;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class MatchJDLeftPlayerComment : MonoBehaviour
    {
        public int cardnum = 0x11;
        /// <summary>
        /// Last seat state written by UpdateByTableSeat or UpdateState; it is -1 until Awake calls
        /// UpdateState(0).
        /// </summary>
        private int curStat = -1;
        /// <summary>
        /// Card count for which the warning voice last ran, so the same count does not speak twice.
        /// </summary>
        private int localCardNumSave;
        private Transform outcardsTran;
        private Transform myoutCardEffTran;
        private Transform fxUiPosTran;
        private Transform showOps;
        private Transform buchuTrans;
        private Transform jiabeiTrans;
        private Transform bujiabeiTrans;
        private Transform superJiabeiTrans;
        private Transform bujiaoTrans;
        private Transform jiaodizhuTrans;
        private Transform buqiangTrans;
        private Transform grabdizhuTrans;
        private Transform fen1Trans;
        private Transform fen2Trans;
        private Transform fen3Trans;
        private Transform naozhongTrans;
        public TableClock tableClock;
        private GameObject paishuObj;
        private GameObject jingshidengObj;
        private Text cardNumTxt;

        /// <summary>
        /// Every node is looked up by a fixed path, so a child missing from the prefab makes the
        /// later dereferences throw. Awake adds a TableClock to the Clock node, initialises it, and
        /// then starts the view in state 0 with no badge, no played cards, and the count and
        /// warning nodes hidden.
        /// </summary>
        private void Awake()
        {
            this.outcardsTran = base.transform.Find("outCardList");
            this.myoutCardEffTran = base.transform.Find("outCardEff/cardsEff");
            this.fxUiPosTran = transform.Find("FxUiPos");
            this.showOps = base.transform.Find("ShowOps");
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
            this.tableClock = this.naozhongTrans.gameObject.AddComponent<TableClock>();
            this.tableClock.Init();
            this.paishuObj = base.transform.Find("DisplayTrans/CardCount").gameObject;
            this.cardNumTxt = this.paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            this.jingshidengObj = base.transform.Find("jingshideng").gameObject;
            this.UpdateState(0);
            this.paishuObj.SetActive(false);
            this.jingshidengObj.SetActive(false);
        }

        /// <summary>
        /// Unity's Destroy is deferred to the end of the frame, so childCount and the child indices
        /// stay stable during this loop. SetActive(false) hides each card at once, which matters
        /// because new cards may be created under the same parent in the same frame.
        /// </summary>
        public void ClearOutCards()
        {
            this.ShowOutOp(null);
            for (int i = 0; i < this.outcardsTran.childCount; i++)
            {
                this.outcardsTran.GetChild(i).gameObject.SetActive(false);
                UnityEngine.Object.Destroy(this.outcardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Seat states 0 and 20 only clear the view. For seat state 30 the view is cleared and then
        /// depends on tableState. At 15 the left seat gets a countdown of 10 if it is the current
        /// operator, otherwise its grab or call answer. At 18 a zero double value gets a countdown
        /// of 3, otherwise its doubling badge. At 20 see below, and any other table state leaves
        /// the view cleared.
        /// </summary>
        public void UpdateByTableSeat(DDZ.Table.TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            this.curStat = tseat.state;
            switch (tseat.state)
            {
                case 0:
                case 20:
                    this.ClearOutCards();
                    this.ShowOutOp(null);
                    this.paishuObj.SetActive(false);
                    this.jingshidengObj.SetActive(false);
                    break;

                case 30:
                    {
                        this.ClearOutCards();
                        this.ShowOutOp(null);
                        this.paishuObj.SetActive(false);
                        this.jingshidengObj.SetActive(false);
                        if (tableState == 15)
                        {
                            if (MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.nowop == MonoSingleton<MatchTableManager>.Instance.leftSeatId)
                            {
                                this.OpreateAll(10);
                            }
                            else
                            {
                                if (MonoSingleton<MatchTableManager>.Instance.callModeGrab)
                                {
                                    this.OutShowGrab(tseat.call2);
                                }
                                else
                                {
                                    this.OutShowCall(tseat.call);
                                }
                                return;
                            }
                            break;
                        }
                        if (tableState == 18)
                        {
                            if (tseat.@double == 0)
                            {
                                this.OpreateAll(3);

                            }
                            else
                            {
                                this.OutShowJiabei(tseat.@double);
                            }
                            return;
                        }
                        if (tableState != 20)
                        {
                            return;
                        }
                        // During play the left seat gets the clock if it is to act. If it made the
                        // current top play, that play is rebuilt from topcard, with the dizhu mark
                        // set on every card when the left seat is dizhu. If the right seat holds
                        // the top play and the local seat is to act, the left seat is shown as
                        // passed and a pass is counted.
                        if (MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.nowop == MonoSingleton<MatchTableManager>.Instance.leftSeatId)
                        {
                            this.OpreateAll(10);
                        }
                        else if (MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.topseat == MonoSingleton<MatchTableManager>.Instance.leftSeatId)
                        {
                            foreach (CardInfo info in CardCommon.GetCardListSorted(MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.topcard, false))
                            {
                                GameObject obj2 = Object.Instantiate<GameObject>(_cardPrefab_M, this.outcardsTran);
                                obj2.transform.LocalNormalize();
                                JDCardEndComponent item = obj2.AddComponent<JDCardEndComponent>();
                                item.SetCardInfoByServerNum(info.ServerNum, false, false);
                                item.SetDizhuShow(MonoSingleton<MatchTableManager>.Instance.dizhuSeatId == MonoSingleton<MatchTableManager>.Instance.leftSeatId);
                            }
                        }
                        else if ((MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.topseat == MonoSingleton<MatchTableManager>.Instance.rightSeatId) && (MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.nowop == MonoSingleton<MatchTableManager>.Instance.mySeatId))
                        {
                            this.ShowOutOp(this.buchuTrans);
                            MonoSingleton<MatchTableManager>.Instance.gameFinishGaInfo.AddPassNum(0x3ea);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Sets curStat without a seat snapshot. 0 and 20 clear badges, count, light and played
        /// cards. 199 hides badges, count and light but keeps played cards visible. 30 changes only
        /// the state, which is what lets OutCardsHandler accept new plays.
        /// </summary>
        public void UpdateState(int state)
        {
            this.curStat = state;
            switch (state)
            {
                case 0:
                    this.ShowOutOp(null);
                    this.paishuObj.SetActive(false);
                    this.jingshidengObj.SetActive(false);
                    this.ClearOutCards();
                    break;

                case 20:
                    this.ClearOutCards();
                    this.ShowOutOp(null);
                    this.paishuObj.SetActive(false);
                    this.jingshidengObj.SetActive(false);
                    break;
                case 30:
                    break;
                case 199:
                    {
                        this.ShowOutOp(null);
                        this.paishuObj.SetActive(false);
                        this.jingshidengObj.SetActive(false);
                        break;
                    }
            }
        }

        /// <summary>
        /// Expects every child of outCardList to carry a JDCardEndComponent, as the cards added by
        /// this class do.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < this.outcardsTran.childCount; i++)
            {
                this.outcardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Returns at once unless curStat is 30 or islast is set, so plays arriving outside play
        /// are dropped. islast marks the end-of-hand reveal: cards are drawn grey with the
        /// staggered slide-in, and effects, counters, the pass badge and voices are all skipped.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, 
            int outBombType, bool islast = false, Transform lastSeat = null, MatchJDHeadPlayerInfo headPlayerInfo = null, List<int> handsCards = null)
        {
            string str=""; 
            if ((this.curStat != 30) && !islast)
            {
                return;
            }
            if ((outcards == null) || (outcards.Count == 0))
            {
                this.ShowOutOp(null);
                if (!islast)
                {
                    this.ShowOutOp(this.buchuTrans);
                    MonoSingleton<MatchTableManager>.Instance.gameFinishGaInfo.AddPassNum(0x3ea);
                    // These flags feed the voice choice: whether the right seat is not dizhu and
                    // whether the left seat is not dizhu. A null result from YaoBuQi plays
                    // nothing.
                    bool isTopMultiWoman=MonoSingleton<MatchTableManager>.Instance.rightSeatId!=MonoSingleton<MatchTableManager>.Instance.dizhuSeatId;
                    bool curNotDizhu=MonoSingleton<MatchTableManager>.Instance.leftSeatId!=MonoSingleton<MatchTableManager>.Instance.dizhuSeatId;
                    str=TableVoiceHelper.YaoBuQi(MonoSingleton<MatchTableManager>.Instance.leftGender,isTopMultiWoman,MonoSingleton<MatchTableManager>.Instance.topcards,curNotDizhu);
                    if (str!=null)
                    {
                        SoundMgr.Instance.PlayVoice(str);
                    }
                }
            }
            else
            {
                if (!islast)
                {
                    // Types 6 and 7 play their own effect and voice at FxUiPos. Types 8 to 10
                    // count a plane and play the themed plane effect. Type 13 counts a combo bomb
                    // in combo_bomb mode for special bomb types, and a plain bomb otherwise. Type
                    // 14 counts a bomb and plays the rocket effect. On wide screens
                    // BottomParent/FxPai is found two parents up, otherwise three.
                    switch (outCardType)
                    {
                        case 6:
                            JDTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", this.fxUiPosTran, 3f, false, new Vector3());
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case 7:
                            JDTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", this.fxUiPosTran, 3f, false, new Vector3());
                            SoundMgr.Instance.PlayVoice("liandui");
                            break;
                        case 8:
                        case 9:
                        case 10:
                            MonoSingleton<MatchTableManager>.Instance.gameFinishGaInfo.AddPlanNum(0x3ea);
                            SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceFeiji2"));
                            JDTableFxCtrl.Instance.PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("feiji"), GameCommon.IsWideScreen() ? base.transform.parent.parent.Find("BottomParent/FxPai") : base.transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), 3f, false, new Vector3());
                            break;

                        case 13:
                            {
                                // 炸弹
                                if (MonoSingleton<MatchTableManager>.Instance.tableInfo.playMode == "combo_bomb" && MonoSingleton<MatchTableManager>.Instance.gameFinishGaInfo.IsGogogoSpecialBombType(outBombType))
                                {
                                    MonoSingleton<MatchTableManager>.Instance.gameFinishGaInfo.AddGogogoBombNum(0x3ea, outBombType);
                                }
                                else
                                {
                                    MonoSingleton<MatchTableManager>.Instance.gameFinishGaInfo.AddBombNum(0x3ea);
                                }
                                JDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D_Match(1002, GameCommon.IsWideScreen() ? base.transform.parent.parent.Find("BottomParent/FxPai") : base.transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), outBombType, lastSeat, headPlayerInfo);
                                break;
                            }

                        case 14:// 火箭
                            {
                                MonoSingleton<MatchTableManager>.Instance.gameFinishGaInfo.AddBombNum(0x3ea);
                                JDTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(this.fxUiPosTran, GameCommon.IsWideScreen() ? base.transform.parent.parent.Find("BottomParent/FxPai") : base.transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), false);

                                break;
                            }

                        default:
                            break;
                    }
                }
                // Cards are sorted by CardCommon, reduced back to server numbers, and then
                // reordered by play type in OutCardsDoubleSort before layout.
                List<CardInfo> cardListSorted = CardCommon.GetCardListSorted(outcards, false);
                List<int> outsortcards = new List<int>();
                for (int i = 0; i < cardListSorted.Count; i++)
                {
                    outsortcards.Add(cardListSorted[i].ServerNum);
                }
                outsortcards = this.OutCardsDoubleSort(outsortcards, outCardType);
                int index = 0;
                foreach (int serverNum in outsortcards)
                {
                    GameObject obj2 = Object.Instantiate<GameObject>(_cardPrefab_M, this.outcardsTran);
                    obj2.transform.LocalNormalize();
                    JDCardEndComponent item = obj2.AddComponent<JDCardEndComponent>();
                    item.SetCardInfoByServerNum(serverNum, false, false);
                    item.SetDizhuShow(false);
                    item.SetGrayShow(islast);
                    if (islast)
                    {
                        this.OneCardShowLastAni(index, obj2.transform.Find("Panel"), outsortcards.Count);
                    }
                    index++;
                }
                // Only the last child, the last card just appended, gets the dizhu mark, unlike
                // the snapshot rebuild that marks every card. This branch always adds at least one
                // card, so the child exists.
                this.outcardsTran.GetChild(this.outcardsTran.childCount - 1).GetComponent<JDCardEndComponent>().SetDizhuShow(MonoSingleton<MatchTableManager>.Instance.dizhuSeatId == MonoSingleton<MatchTableManager>.Instance.leftSeatId);
                if (!islast)
                {
                    // bBaoJing is true only when a hand list is given and it is empty, and types
                    // 13 and 14 are flagged apart for the play animation. The voice is ChuPai when
                    // a new round starts and GuanPai otherwise; a null string plays nothing.
                    bool bBaoJing = (handsCards != null) && (handsCards.Count < 1);
                    MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(bBaoJing, (outCardType == 13) || (outCardType == 14), new Vector3(-61.2f, -44f, 0f), this.outcardsTran, this.myoutCardEffTran, outcards, "leftSeat", false);
                    if (MonoSingleton<MatchTableManager>.Instance.isNewRound)
                    {
                        str=TableVoiceHelper.ChuPai(MonoSingleton<MatchTableManager>.Instance.leftGender,outcards,outCardType,outBombType);
                        if (str!=null)
                        {
                            SoundMgr.Instance.PlayVoice(str);
                        }
                    }
                    else
                    {
                        bool isTopMultiWoman=MonoSingleton<MatchTableManager>.Instance.rightSeatId!=MonoSingleton<MatchTableManager>.Instance.dizhuSeatId;
                        bool curNotDizhu=MonoSingleton<MatchTableManager>.Instance.leftSeatId!=MonoSingleton<MatchTableManager>.Instance.dizhuSeatId;
                        str=TableVoiceHelper.GuanPai(MonoSingleton<MatchTableManager>.Instance.leftGender,isTopMultiWoman,MonoSingleton<MatchTableManager>.Instance.topcards,curNotDizhu,outcards,outCardType,0);
                        if (str!=null)
                        {
                            SoundMgr.Instance.PlayVoice(str);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cards are laid in rows of nine. Each card starts 43.8 left of its laid-out x per column
        /// and, from the second row on, 46.5 above its y per row. It then slides to 10 right of its
        /// laid-out x and settles back in 0.016 s. Slide time is 0.16 + 0.016 × column − 0.016, so
        /// column 0 takes 0.144 s and column 8 takes 0.272 s. Later rows start hidden, wait 0.33 s
        /// per row, and return to their y in 0.01 s before showing. Index 10 is column 1, row 1: it
        /// waits 0.33 s and slides for 0.16 s.
        /// </summary>
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;
            int perNum = 9;
            float _row = (index % perNum) * -43.8f;
            float _col = (index / perNum) * 46.5f;
            float _closeTime = 0.016f;
            float _moveTime = 0.16f + ((index % perNum) * _closeTime) - _closeTime;
            _panel.localPosition = new Vector3(_panelPosX + _row, _panelPosY + _col, _panel.localPosition.z);
            if (index >= perNum)
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill(false);
                _panel.DOLocalMoveX(_panelPosX + 10f, _moveTime, false).SetEase<Tweener>(Ease.Linear).SetDelay((index / perNum) * 0.33f).onComplete = () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime, false).SetEase<Tweener>(Ease.Linear);
                };
                _panel.DOLocalMoveY(_panelPosY, 0.01f, false).SetEase<Tweener>(Ease.Linear).SetDelay((index / perNum) * 0.33f).onComplete = () =>
                {
                    _panel.gameObject.SetActive(true);
                };
            }
            else
            {
                _panel.DOKill(false);
                _panel.DOLocalMoveX(_panelPosX + 10f, _moveTime, false).SetEase<Tweener>(Ease.Linear).onComplete = () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime, false).SetEase<Tweener>(Ease.Linear);
                };
            }
        }

        /// <summary>
        /// Clears played cards and shows only the clock, counting down selfOpTime from the current
        /// time.
        /// </summary>
        public void OpreateAll(int selfOpTime)
        {
            this.ClearOutCards();
            this.ShowOutOp(this.naozhongTrans);
            this.tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Scores 0 to 3 show the no-call, 1, 2 and 3 badges. Other values call nothing, so the
        /// current badge stays.
        /// </summary>
        public void OutShowCall(int callScore)
        {
            switch (callScore)
            {
                case 0:
                    this.ShowOutOp(this.bujiaoTrans);
                    return;
                case 1:
                    this.ShowOutOp(this.fen1Trans);
                    return;
                case 2:
                    this.ShowOutOp(this.fen2Trans);
                    return;
                case 3:
                    this.ShowOutOp(this.fen3Trans);
                    return;
            }
        }

        /// <summary>
        /// ShowOutOp(null) runs first, so a value other than 0 or 1 leaves every badge hidden. Once
        /// calledGrab is set, 0 and 1 show no-grab and grab; before that they show no-call and
        /// call.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            this.ShowOutOp(null);
            if (MonoSingleton<MatchTableManager>.Instance.calledGrab)// 叫过地主，就是抢地主阶段
            {
                switch (callScore)
                {
                    case 0:
                        this.ShowOutOp(this.buqiangTrans);
                        return;

                    case 1:
                        this.ShowOutOp(this.grabdizhuTrans);
                        return;
                }
            }
            else
            {
                switch (callScore)
                {
                    case 0:
                        this.ShowOutOp(this.bujiaoTrans);
                        return;

                    case 1:
                        this.ShowOutOp(this.jiaodizhuTrans);
                        return;
                }
            }
        }

        /// <summary>
        /// 1 shows no-doubling, 2 doubling and 4 super doubling. For 3 or any other value ShowOutOp
        /// is not called, so whatever badge is showing stays.
        /// </summary>
        public void OutShowJiabei(int multi)
        {
            switch (multi)
            {
                case 1:
                    this.ShowOutOp(this.bujiabeiTrans);
                    return;

                case 2:
                    this.ShowOutOp(this.jiabeiTrans);
                    return;

                case 3:
                    break;

                case 4:
                    this.ShowOutOp(this.superJiabeiTrans);
                    break;
 
                default:
                    return;
            }
        }

        // 加倍结束，更新地主信息展示
        public void JiabeiEnd()
        {
            this.ShowOutOp(null);
        }

        /// <summary>
        /// Types 4, 5 and 9 go through SortSandai, 10 through SortFeijiWithPair, and 11 and 12
        /// through SortSidai. Every other type, 14 included, gets the same list back unchanged.
        /// </summary>
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> list = new List<int>();
            switch (outCardType)
            {
                case 4:
                case 5:
                case 9:
                    return DDZJDCardHelper.SortSandai(outsortcards);

                case 10:
                    return DDZJDCardHelper.SortFeijiWithPair(outsortcards);

                case 11:
                case 12:
                    return DDZJDCardHelper.SortSidai(outsortcards);

                case 14:
                    return outsortcards;
            }
            return outsortcards;
        }

        /// <summary>
        /// A null curOp matches no child, so every badge, the clock included, is hidden.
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
        /// Always shows the count. Counts 1 and 2 light the warning and play the report voice only
        /// when the count changes: showing 2, then 2 again, then 1 speaks for 2 and for 1 only. A
        /// count of 0, or 3 and above, turns the light off and stores the count, so a later drop to
        /// 2 speaks again.
        /// </summary>
        public void UpdateCardsNum(int num)
        {
            this.paishuObj.gameObject.SetActive(true);
            this.cardNumTxt.text = num.ToString();
            if ((num > 0) && (num < 3))
            {
                this.jingshidengObj.SetActive(true);
                if (num != this.localCardNumSave)
                {
                    this.localCardNumSave = num;
                    string str=TableVoiceHelper.BaoPai(MonoSingleton<MatchTableManager>.Instance.leftGender,num);
                    if (str!=null)
                    {
                        SoundMgr.Instance.PlayVoice(str);
                    }
                }
            }
            else
            {
                this.localCardNumSave = num;
                this.jingshidengObj.SetActive(false);
            }
        }
    }
}
