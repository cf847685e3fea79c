/*
 * Drives the right-hand opponent seat's display on a match table. Awake resolves the seat's child
 * transforms. ShowOutOp keeps at most one status badge visible under ShowOps, while played cards
 * are built as children of outCardList and the card-count label and warning light sit beside them.
 * UpdateState and UpdateByTableSeat record the seat state in curStat; OutCardsHandler only acts
 * when that state is 30 or when it redraws a final hand (islast). UpdateByTableSeat also rebuilds
 * bidding, doubling or played-card views when a table is re-entered. All lookups happen in Awake,
 * so other methods rely on it having run first.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// Expects children outCardList, outCardEff/cardsEff, ShowOps (with the named badges and
    /// Clock), DisplayTrans/CardCount/Text, jingshideng and BawangCall, plus BottomParent two
    /// levels up. Any missing path makes Awake throw.
    /// </summary>
    public class FansMatchJDRightPlayerComment310 : MonoBehaviour
    {
        /// <summary>
        /// Parent of the instantiated played-card objects. GrayOutAllCard and OutCardsHandler call
        /// GetComponent&lt;JDCardEndComponent&gt; on its children, so every child needs that
        /// component.
        /// </summary>
        public Transform outcardsTran;
        Transform myoutCardEffTran;
        //发光UIPos
        Transform fxUiPosTran;

        public int cardnum = 17;
        /// <summary>
        /// Container whose direct children are the status badges; ShowOutOp switches all of them at
        /// once.
        /// </summary>
        private Transform showOps = null;
        private Transform buchuTrans = null;
        private Transform jiabeiTrans = null;
        private Transform bujiabeiTrans = null;
        private Transform superJiabeiTrans = null;//强加倍
        private Transform bujiaoTrans = null;
        private Transform jiaodizhuTrans = null;
        private Transform buqiangTrans = null;
        private Transform grabdizhuTrans = null;
        private Transform fen1Trans = null;
        private Transform fen2Trans = null;
        private Transform fen3Trans = null;
        private Transform naozhongTrans = null;
        private GameObject paishuObj = null;
        private GameObject jingshidengObj = null;
        private Text cardNumTxt = null;

        /// <summary>
        /// Created at runtime on the Clock badge in Awake, so OpreateAll always has a clock to
        /// drive.
        /// </summary>
        public DDZ.UI.TableClock tableClock = null;
        //霸王叫地主图片
        private Transform bawangCallEffect = null;
        /// <summary>
        /// Set by UpdateState and UpdateByTableSeat. Awake's UpdateState(0) makes it 0 before any
        /// play arrives, and OutCardsHandler ignores live plays unless it is 30.
        /// </summary>
        private int curStat = -1;
        //报牌的时候保存一下当前牌数量，防止重复播放语音
        private int localCardNumSave;
        /// <summary>
        /// The order matters: showOps must be found before its badges, and paishuObj and
        /// jingshidengObj before UpdateState(0) touches them. The method ends with every badge
        /// hidden, played cards cleared, and the counter and light off.
        /// </summary>
        private void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff/cardsEff");

            // Climbs two parents, so the seat must sit exactly two levels below the panel that
            // owns BottomParent.
            fxUiPosTran = transform.parent.parent.Find("BottomParent/FxUiPos_Right");

            showOps = transform.Find("ShowOps");

            buchuTrans = showOps.Find("buchu");
            jiabeiTrans = showOps.Find("jiabei");
            bujiabeiTrans = showOps.Find("bujiabei");
            superJiabeiTrans = showOps.Find("superJiabei");
            bujiaoTrans = showOps.Find("bujiao");
            jiaodizhuTrans = showOps.Find("jiaodizhu");
            buqiangTrans = showOps.Find("buqiang");
            grabdizhuTrans = showOps.Find("grabdizhu");
            fen1Trans = showOps.Find("1fen");
            fen2Trans = showOps.Find("2fen");
            fen3Trans = showOps.Find("3fen");
            naozhongTrans = showOps.Find("Clock");

            // The clock component is added, not looked up, so the Clock object needs no TableClock
            // of its own in the prefab.
            tableClock = naozhongTrans.gameObject.AddComponent<DDZ.UI.TableClock>();
            tableClock.Init();
            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("jingshideng").gameObject;

            bawangCallEffect = transform.Find("BawangCall");

            UpdateCardBack();

            UpdateState(0);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
        }

        void OnEnable()
        {
            // Registered on enable and removed on disable in matching pairs, so a disabled seat
            // ignores theme changes. Event 4206 simply reapplies the card back through
            // UpdateMyDecoration.
            EventCenter.Instance.Register(UIEventType.UI_CHANGE_TABLE_THEME, UpdateCardBack);
            EventCenter.Instance.Register(4206, UpdateMyDecoration);
        }

        void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CHANGE_TABLE_THEME, UpdateCardBack);
            EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
        }

        //更换背景颜色
        public void UpdateCardBack()
        {
            //竞技的牌背景特殊处理，避免中途换色
            if (DDZ.UI.DDZUIMgr.Instance.GetWindowActive<DDZ.UI.UITableMatchJD>())
            {
                // While the UITableMatchJD window is active the card-back image keeps its current
                // look, so a theme change mid-match does not recolour it.
                return;
            }

            // Re-finds the counter image by path on each call rather than using paishuObj. The
            // null check only guards against a missing Image component.
            var cardBg = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (cardBg != null)
            {
                TableManager.Instance.ChangeCardBg(cardBg, false);
            }
        }

        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        /// <summary>
        /// 清除牌桌上的palyed卡牌
        /// </summary>
        public void ClearOutCards()
        {
            // Hides every badge as well as the cards.
            ShowOutOp(null);
            // Destroy takes effect at the end of the frame, so childCount and the indexes stay
            // stable inside this loop. SetActive(false) hides each card at once.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// 初始化座位状态
        /// </summary>
        public void UpdateByTableSeat(Table.TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            // Seat states 0 and 20 only reset the view. State 30 resets it and then rebuilds it
            // from tableState.
            curStat = tseat.state;
            switch (tseat.state)
            {
                case 0:
                case 20:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case 30:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    //如果是重新进入牌桌，有可能状态显示不对，在中途加入这段
                    if (tableState == 15)
                    {
                        // On re-entry during bidding (tableState 15): if the right seat is the one
                        // acting, a 10-second clock is shown; otherwise its earlier answer is
                        // shown in grab or score style.
                        if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.nowop == MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId)
                        {
                            OpreateAll(10);
                        }
                        else
                        {
                            if (MonoSingleton<FansMatchJDManager310>.Instance.callModeGrab)
                            {
                                OutShowGrab(tseat.call2);
                            }
                            else
                            {
                                OutShowCall(tseat.call);
                            }
                        }
                    }
                    else if (tableState == 18)
                    {
                        // A double value of 0 means the seat has not chosen yet, so a 3-second
                        // clock is shown; otherwise its choice (1, 2 or 4) is shown.
                        if (tseat.@double == 0)
                        {
                            OpreateAll(3);
                        }
                        else
                        {
                            OutShowJiabei(tseat.@double);
                        }
                    }
                    else if (tableState == 20)
                    {

                        if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.nowop == MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId)
                        {
                            OpreateAll(10);
                        }
                        else
                        {
                            // During play (tableState 20), if the right seat holds the current top
                            // play, its cards are rebuilt from stat.topcard.
                            if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.topseat == MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId)
                            {
                                var playedcards = CardCommon.GetCardListSorted(MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.topcard);

                                for (int i = 0; i < playedcards.Count; i++)
                                {
                                    var _obj = Instantiate(_cardPrefab_M, outcardsTran);
                                    _obj.transform.LocalNormalize();
                                    var script = _obj.AddComponent<DDZ.UI.JDCardEndComponent>();
                                    script.SetCardInfoByServerNum(playedcards[i].ServerNum);
                                    // Here the landlord marker is applied to every card, while
                                    // OutCardsHandler marks only the last card.
                                    script.SetDizhuShow(MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId);
                                }
                            }
                            else if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.topseat == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId && MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.nowop == MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId)//上一个出牌玩家为自己，当前操作玩家为下家
                            {
                                // If the local seat made the top play and the left seat is now
                                // acting, the right seat must have passed. So a pass badge is
                                // shown and counted under the same 1003 key that this class uses
                                // for its other counters.
                                ShowOutOp(buchuTrans);
                                MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.AddPassNum(1003);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 状态操作
        /// 系统同步状态时屏蔽了所有可操作按钮
        /// 应直接使用状态进而判断相关操作
        /// 因为存在服务器已更新到相应状态，但是玩家客户端加载较慢的时候状态数据用屏蔽操作按钮的方式会有纰漏
        /// </summary>
        /// <param name="state"></param>
        public void UpdateState(int state)
        {
            // Only curStat changes for state 30, which allows OutCardsHandler to accept plays.
            // States 0 and 20 clear the same things in a different order. State 199 hides badges,
            // counter and light but keeps the played cards visible.
            curStat = state;
            switch (state)
            {
                case 0:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    break;
                case 20:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case 199:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case 30:
                    break;
            }
        }

        /// <summary>
        /// Throws if any child of outCardList lacks JDCardEndComponent.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<DDZ.UI.JDCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// 出牌动作  是队列时-最后一组出牌显示效果
        /// </summary>
        /// <param name="outcards"></param>
        /// <param name="_cardPrefab_M">Card prefab m.</param>
        /// <param name="outCardType"></param>
        /// <param name="outBombType"></param>
        /// <param name="islast"></param>
        /// <param name="lastSeat"></param>
        /// <param name="headPlayerInfo"></param>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false, Transform lastSeat = null, FansMatchJDHeadPlayerInfo310 headPlayerInfo = null, List<int> handsCards = null, int issvr = 0)
        {
            // Handles one play by the right seat. An empty or null list is a pass. With islast the
            // cards are redrawn grey and laid out with an animation, and effects, counters and
            // voice are skipped.
            string voiceSrc = "";

            // Live plays are dropped unless the seat is in state 30; calls with islast are always
            // handled.
            if (curStat != 30 && !islast)
            {
                return;
            }

            if (outcards == null || outcards.Count == 0)
            {
                // With islast and no cards, this hiding is the only effect.
                ShowOutOp(null);
                if (!islast)
                {
                    ShowOutOp(buchuTrans);
                    MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.AddPassNum(1003);
                    var myIsNongmin = MonoSingleton<FansMatchJDManager310>.Instance.mySeatId != MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId;
                    var meIsNongmin = MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId != MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId;
                    voiceSrc = TableVoiceHelper.YaoBuQi(MonoSingleton<FansMatchJDManager310>.Instance.rightGender, myIsNongmin, MonoSingleton<FansMatchJDManager310>.Instance.topcards, meIsNongmin);
                    if (voiceSrc != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceSrc);
                        return;
                    }
                }
            }
            else
            {
                if (!islast)
                {
                    // Effect and statistic per play type, for live plays only. Types 6 and 7 play
                    // a single effect at fxUiPosTran. Types 8–10 count a plane. Type 13 counts
                    // either a combo-bomb special type or an ordinary bomb. Type 14 counts as a
                    // bomb and plays the rocket effect.
                    switch (outCardType)
                    {
                        case 6:
                            FansMatchJDTableFxCtrl310.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case 7:
                            FansMatchJDTableFxCtrl310.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3);
                            SoundMgr.Instance.PlayVoice("liandui");
                            break;
                        case 8:
                        case 9:
                        case 10:
                            MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.AddPlanNum(1003);
                            SoundMgr.Instance.PlayVoice(Singleton<DDZ.UI.ThemeMgr>.Instance.GetPathByName("voiceFeiji2"));
                            // The effect parent is BottomParent/FxPai, found two levels up on wide
                            // screens and three levels up otherwise.
                            FansMatchJDTableFxCtrl310.Instance.PlayFx(Singleton<DDZ.UI.ThemeMgr>.Instance.GetPathByName("feiji"), (GameCommon.IsWideScreen() ? transform.parent.parent.transform.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai")), 3);
                            break;
                        case 13:
                            if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.playMode == "combo_bomb" && MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.IsGogogoSpecialBombType(outBombType))
                            {
                                MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.AddGogogoBombNum(1003, outBombType);
                            }
                            else
                            {
                                MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.AddBombNum(1003);
                            }
                            FansMatchJDTableFxCtrl310.Instance.PlayFx_PlayCardBomb2D(1003, (GameCommon.IsWideScreen() ? transform.parent.parent.transform.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai")), outBombType, lastSeat, headPlayerInfo);
                            break;
                        case 14:
                            MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.AddBombNum(1003);
                            FansMatchJDTableFxCtrl310.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, (GameCommon.IsWideScreen() ? transform.parent.parent.transform.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai")), false);
                            break;
                    }
                }

                List<int> outClonecards = new List<int>();
                // The non-short-circuit | on two bools gives the same result as ||. Cards from the
                // server (issvr 1) or a final redraw are sorted with CardCommonGo and then
                // regrouped by type. Otherwise the given order is used as is.
                if (issvr == 1 | islast)
                {
                    var outsortcards_C = outcards;
                    List<CardInfoGo> cardS_C = CardCommonGo.GetCardListSorted(outsortcards_C);

                    //牌成插入到cardobjs,从大到小
                    for (int i = 0; i < cardS_C.Count; i++)
                    {
                        outClonecards.Add(cardS_C[i].ServerNum);
                    }
                    outClonecards = OutCardsDoubleSort(outClonecards, outCardType);
                }
                else
                {
                    // This shares the caller's list, not a copy.
                    outClonecards = outcards;
                }

                // The running index gives each card its slot in OneCardShowLastAni's rows of nine.
                int _last_i = 0;
                foreach (var t in outClonecards)
                {
                    var _obj = Instantiate(_cardPrefab_M, outcardsTran);
                    _obj.transform.LocalNormalize();
                    var script = _obj.AddComponent<DDZ.UI.JDCardEndComponent>();
                    script.SetCardInfoByServerNum(t);
                    script.SetDizhuShow(false);
                    script.SetGrayShow(islast);

                    if (islast)
                    {
                        OneCardShowLastAni(_last_i, _obj.transform.Find("Panel"), outClonecards.Count);
                    }
                    _last_i++;
                }

                // Marks only the newest child as belonging to the landlord. outcards is non-empty
                // here, so at least one child exists.
                outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<DDZ.UI.JDCardEndComponent>().SetDizhuShow(MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId);

                if (!islast)
                {
                    // True only when a hand list is supplied and is empty, meaning this play
                    // finished the seat's cards. Types 13 and 14 are passed as the bomb flag.
                    bool isLast = handsCards != null && handsCards.Count < 1;
                    MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(isLast, outCardType == 13 || outCardType == 14, new Vector3(56.9f, -44, 0), outcardsTran, myoutCardEffTran, outcards, "rightSeat", false);

                    // The first play of a round uses the ChuPai lead voice. Otherwise GuanPai gets
                    // the current top cards and two flags: whether the local seat is not the
                    // landlord, and whether the right seat is not.
                    if (MonoSingleton<FansMatchJDManager310>.Instance.isNewRound)//如果是首次出牌
                    {
                        voiceSrc = TableVoiceHelper.ChuPai(MonoSingleton<FansMatchJDManager310>.Instance.rightGender, outClonecards, outCardType, outBombType);
                        if (voiceSrc != null)
                        {
                            SoundMgr.Instance.PlayVoice(voiceSrc);
                            return;
                        }
                    }
                    else
                    {
                        var myIsNongmin = MonoSingleton<FansMatchJDManager310>.Instance.mySeatId != MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId;
                        var meIsNongmin = MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId != MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId;

                        voiceSrc = TableVoiceHelper.GuanPai(MonoSingleton<FansMatchJDManager310>.Instance.rightGender, myIsNongmin, MonoSingleton<FansMatchJDManager310>.Instance.topcards, meIsNongmin, outClonecards, outCardType);
                        if (voiceSrc != null)
                        {
                            SoundMgr.Instance.PlayVoice(voiceSrc);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each card panel starts displaced and tweens back to its layout position. Column c = 8 −
        /// index % 9 adds c × 43.8 to x, and row r = index / 9 adds r × 46.5 to y. The move takes
        /// 0.16 + c × 0.016 − 0.016 seconds. For example, index 0 starts 350.4 to the right and
        /// moves for 0.272 s, while index 8 starts in place and moves for 0.144 s.
        /// </summary>
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;
            int _numPerTime = 9;
            float _closeTime_X = 0.016f;

            float _add_x = (_numPerTime - 1 - (index % _numPerTime)) * 43.8f;
            float _add_y = (index / _numPerTime) * 46.5f;
            float _moveTime = 0.16f + (_numPerTime - 1 - (index % _numPerTime)) * _closeTime_X - _closeTime_X;

            _panel.localPosition = new Vector3(_panelPosX + _add_x, _panelPosY + _add_y, _panel.localPosition.z);

            // Cards in the second row and beyond stay hidden until a delay of r × 0.33 s. Then y
            // snaps back in 0.01 s and the card appears. Index 10, for example, has column 7
            // (306.6 right), row 1 (46.5 up) and a 0.33 s delay.
            if (index >= _numPerTime)
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill();
                // x overshoots 10 units to the left and then settles in 0.016 s, giving a small
                // bounce. DOKill first cancels any tweens still running on the panel.
                _panel.DOLocalMoveX(_panelPosX - 10, _moveTime, false).SetEase(Ease.Linear).SetDelay((index / _numPerTime) * 0.33f).onComplete += delegate
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime_X).SetEase(Ease.Linear);
                };
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay((index / _numPerTime) * 0.33f).onComplete += delegate
                {
                    _panel.gameObject.SetActive(true);
                };
            }
            else
            {
                _panel.DOKill();
                _panel.GetComponent<Transform>().DOLocalMoveX(_panelPosX - 10, _moveTime).SetEase(Ease.Linear).onComplete += delegate
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime_X).SetEase(Ease.Linear);
                };
            }
        }

        /// <summary>
        /// 操作
        /// </summary>
        public void OpreateAll(int selfOpTime)
        {
            // Shows only the clock badge and passes the current time and selfOpTime (10 for
            // bidding or playing, 3 for doubling) to PlayCountdown.
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// 各种上家叫地主show
        /// </summary>
        public void OutShowCall(int callScore)
        {
            // Maps a bid of 0–3 to the no-bid badge or a score badge. Any other value leaves the
            // current badges unchanged.
            switch (callScore)
            {
                case 0:
                    ShowOutOp(bujiaoTrans);
                    break;
                case 1:
                    ShowOutOp(fen1Trans);
                    break;
                case 2:
                    ShowOutOp(fen2Trans);
                    break;
                case 3:
                    ShowOutOp(fen3Trans);
                    break;
            }
        }

        public void OutShowGrab(int callScore)
        {
            // Clears first, so a value other than 0 or 1 leaves every badge hidden. calledGrab
            // picks grab/no-grab wording over call/no-call wording.
            ShowOutOp(null);
            if (MonoSingleton<FansMatchJDManager310>.Instance.calledGrab)
            {
                switch (callScore)
                {
                    case 0:
                        ShowOutOp(buqiangTrans);
                        break;
                    case 1:
                        ShowOutOp(grabdizhuTrans);
                        break;
                }
            }
            else
            {
                switch (callScore)
                {
                    case 0:
                        ShowOutOp(bujiaoTrans);
                        break;
                    case 1:
                        ShowOutOp(jiaodizhuTrans);
                        break;
                }
            }
        }

        /// <summary>
        /// 打印上家加倍操作状态
        /// </summary>
        public void OutShowJiabei(int multi)
        {
            // Doubling values 1, 2 and 4 map to no double, double and super double. Other values
            // leave the badges as they are.
            switch (multi)
            {
                case 1:
                    ShowOutOp(bujiabeiTrans);
                    break;
                case 2:
                    ShowOutOp(jiabeiTrans);
                    break;
                case 4:
                    ShowOutOp(superJiabeiTrans);
                    break;
            }
        }

        /// <summary>
        /// 加倍阶段结束状态
        /// </summary>
        public void JiabeiEnd()
        {
            ShowOutOp(null);
        }

        /// <summary>
        /// 霸王叫地主特效显示
        /// </summary>
        public void ShowBawangCallEffect()
        {
            // Runs on this component, so the seat must be active for the coroutine to start. The
            // image is shown for two seconds and then hidden.
            StartCoroutine(IEShowBawangCallEffect());
        }

        /// <summary>
        /// 执行霸王叫地主显示协程
        /// </summary>
        /// <returns></returns>
        IEnumerator IEShowBawangCallEffect()
        {
            GameObjectEx.SetActiveEx(bawangCallEffect.gameObject, true);
            yield return new WaitForSeconds(2.0f);
            GameObjectEx.SetActiveEx(bawangCallEffect.gameObject, false);
        }

        /// <summary>
        /// 出牌排序的2次排序
        /// </summary>
        List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            // isGoLaiziPlayMode selects which regrouping runs on the already sorted cards.
            if (!MonoSingleton<FansMatchJDManager310>.Instance.isGoLaiziPlayMode)
            {
                return OutCardsDoubleSortNormal(outsortcards, outCardType);
            }
            else
            {
                return OutCardsDoubleSortGoLaizi(outsortcards, outCardType);
            }
        }

        //普通玩法手牌排序
        List<int> OutCardsDoubleSortNormal(List<int> outsortcards, int outCardType)
        {
            //休闲区4带2得顺序规则和竞技场不一样，两者位置相反；
            List<int> finalCards = new List<int>();
            // Types 4, 5 and 9 are regrouped as three-with-attachments, type 10 as planes with
            // pairs, and types 11 and 12 as four-with-two. Every other type returns the input list
            // itself.
            switch (outCardType)
            {
                case 4:
                case 5:
                case 9:
                    finalCards = DDZJDCardHelper.SortSandai(outsortcards);
                    break;
                case 10:
                    finalCards = DDZJDCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case 11:
                case 12:
                    finalCards = DDZJDCardHelper.SortSidai(outsortcards);
                    break;
                case 1:
                case 14:
                default:
                    finalCards = outsortcards;
                    break;
            }
            return finalCards;
        }

        //Golaizi手牌排序
        List<int> OutCardsDoubleSortGoLaizi(List<int> outsortcards, int outCardType)
        {
            List<int> finalCards = outsortcards;
            // Type 0 returns the input list itself without calling GetFixOutCardsList.
            if (outCardType != 0)
            {
                finalCards = CardUtilGo.GetFixOutCardsList(outsortcards, outCardType);
            }
            return finalCards;
        }

        /// <summary>
        /// 控制所有操作城ui的显示和隐藏
        /// </summary>
        /// <param name="curOp"></param>
        private void ShowOutOp(Transform curOp)
        {
            // The child equal to curOp is activated and all others are deactivated. Passing null,
            // or a transform that is not a direct child of showOps, hides them all.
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
        /// Always shows the counter. A count of 1 or 2 lights the warning and plays the report
        /// voice once per new value. For example, 2 plays, 2 again is silent, 1 plays, and 0 turns
        /// the light off and resets, so a later 2 plays again.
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
                    var voiceName = TableVoiceHelper.BaoPai(MonoSingleton<FansMatchJDManager310>.Instance.rightGender, num);
                    if (voiceName != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceName);
                        return;
                    }
                }
            }
            else
            {
                // Recording counts outside 1–2 too means that falling back into that range always
                // counts as a new value.
                localCardNumSave = num;
                jingshidengObj.SetActive(false);
            }
        }
    }
}
