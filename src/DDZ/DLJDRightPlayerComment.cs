/*
 * Drives the right-hand opponent's seat on a Dou Dizhu table: its played cards, bid and double
 * badges, turn clock, remaining-card counter with warning light, finishing-order badge and flying
 * score. Awake resolves every child transform once. It then resets the seat through UpdateState(0)
 * and subscribes to event 4206 so the card-back image follows decoration changes. Later calls come
 * from outside, most of them reading shared match state from the DLJingdianManager singleton.
 * UpdateByTableSeat or UpdateState records the seat state in curStat, and OutCardsHandler then
 * refuses live plays unless that state is 30. ShowOutOp keeps at most one badge under ShowOps
 * visible at a time.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.Table;
using System.Collections;
using System.Collections.Generic;
using Google.Protobuf.Collections;
using DDZ.UI;
using QFramework;

namespace DDZ
{
    /// <summary>
    /// Every path used in Awake must exist under this object, or two levels up for the effect
    /// anchor, or Find returns null and later calls fail.
    /// </summary>
    public class DLJDRightPlayerComment : MonoBehaviour
    {
        public int cardnum = 17;

        //记录牌显示位置
        public Transform outcardsTran;
        //记录出牌牌效果显示位置
        private Transform myoutCardEffTran;
        //记录特效显示位置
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
        public GameObject paishuObj;
        private GameObject jingshidengObj;
        private Text cardNumTxt;

        /// <summary>
        /// Last seat state given to UpdateByTableSeat or UpdateState; OutCardsHandler only shows
        /// live plays while this is 30.
        /// </summary>
        private int curStat = -1;

        public TableClock tableClock;

        void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff/cardsEff");

            // The effect anchor sits outside this seat, under BottomParent of the grandparent, so
            // this object must be nested exactly two levels below that root.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_Right");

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
            // The clock component is added at runtime rather than expected on the prefab, and is
            // initialised before any countdown can be requested.
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();

            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();

            jingshidengObj = transform.Find("jingshideng").gameObject;

            _orderPic = transform.Find("orderPic");

            flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<FlyScore>();
            flyScore.Init();

            // Runs after every lookup above because state 0 clears outcardsTran and walks the
            // ShowOps children; then the counter and warning light start hidden.
            UpdateState(0);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
            UpdateCardBack();

            OnAddListener();
        }

        private void OnDestroy()
        {
            OnRemoveListener();
        }

        private void OnAddListener()
        {
            // Event 4206 refreshes the card-back image; the matching Unregister in OnDestroy keeps
            // the event center from calling into a destroyed seat.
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

        public void UpdateCardBack()
        {
            // Looked up again on each call instead of cached, and only skinned when an Image
            // component is present.
            var imgDisCardCount = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (imgDisCardCount != null)
            {
                TableManager.Instance.ChangeCardBg(imgDisCardCount);
            }
        }
        
        //清理出牌坐标区域的牌
        public void ClearOutCards()
        {
            // Clears the badges as well, so callers get an empty seat area in one call.
            ShowOutOp(null);
            // Destroy is deferred to the end of the frame, so childCount does not shrink during
            // the loop and every child is reached; deactivating first hides each card at once.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                GameObject.Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Rebuilds the seat from a table snapshot: seat states 0 and 20 just clear it, while 30
        /// restores what the seat should show for the table phase in tableState.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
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
                    //正在叫地主
                    if (tableState == 15)
                    {
                        // The right seat is the one to act, so only the 10-second clock is shown,
                        // and returning skips the bid badge.
                        if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DLJingdianManager>.Instance.rightSeatId) 
                        {
                            OpreateAll(10);
                            return;
                        }
                        // Grab mode reads the seat's call2 value and uses grab/no-grab badges;
                        // otherwise the point bid in call picks the 0 to 3 point badge.
                        if (MonoSingleton<DLJingdianManager>.Instance.callModeGrab) {
                            OutShowGrab(tseat.call2);
                        }
                        else {
                            OutShowCall(tseat.call);
                        }
                    }
                    else if (tableState == 18)
                    {
                        // A double value of 0 means the seat has not chosen yet, so a 3-second
                        // clock is shown instead of a badge.
                        if (tseat.@double == 0)
                        {
                            OpreateAll(3);
                        }
                        else
                        {
                            OutShowJiabei(tseat.@double);
                        }
                        return;
                    }
                    else if (tableState == 20)
                    {
                        if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DLJingdianManager>.Instance.rightSeatId) 
                        {
                            OpreateAll(10);
                            return;
                        }
                        else if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                        {
                            // The right seat holds the current top play, so those cards are
                            // rebuilt in sorted order from the table's topcard data.
                            List<CardInfo> cardList = CardCommon.GetCardListSorted(MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.topcard, false);
                            for (int i = 0; i < cardList.Count; i++)
                            {
                                GameObject card = Instantiate(_cardPrefab_M, outcardsTran);
                                card.transform.LocalNormalize();
                                var cardItem = card.AddComponent<JDCardEndComponent>();
                                cardItem.SetCardInfoByServerNum(cardList[i].ServerNum);
                                // Unlike live plays, every restored card gets the landlord mark
                                // when the right seat is landlord or double landlord.
                                cardItem.SetDizhuShow(MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId || MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId);
                            }
                        }
                        else if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DLJingdianManager>.Instance.mySeatId && MonoSingleton<DLJingdianManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                        {
                            // The top play is ours and the left seat acts next, which means the
                            // right seat already passed, so its pass badge is restored and the
                            // pass is counted under seat id 1003.
                            ShowOutOp(buchuTrans);
                            MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.AddPassNum(1003);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Lighter reset used by the table: 0 and 20 clear cards and badges, while 199 hides
        /// badges, counter and warning light but leaves the played cards on screen; other values
        /// only update curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case 0:
                    {
                        ShowOutOp(null);
                        paishuObj.SetActive(false);
                        jingshidengObj.SetActive(false);
                        ClearOutCards();
                        break;
                    }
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
            }
        }

        //灰置所有出牌
        public void GrayOutAllCard()
        {
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                // Assumes each child was created by this class with a JDCardEndComponent attached.
                outcardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// 出牌，服务器标识0|不出，其他出牌
        /// </summary>
        /// <param name="outcards">outcards.</param>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false, Transform lastSeat = null, DLJDHeadPlayerInfo headPlayerInfo = null, List<int> handsCards = null, int issvr = 0)
        {
            string voiceName = "";
            // Live plays are ignored unless the seat is in state 30; the islast path, which
            // replays the final hand greyed, bypasses this check.
            if (curStat != 30 && !islast)
            {
                return;
            }
            // A null or empty list is a pass. On the islast path it only clears the badges;
            // otherwise it shows the pass badge, counts the pass and plays a "can't beat" voice.
            if (null == outcards || outcards.Count == 0)
            {
                ShowOutOp(null);
                if (!islast)
                {
                    ShowOutOp(buchuTrans);
                    MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.AddPassNum(1003);
                    // The voice choice depends on whether the local player and the right seat are
                    // landlords, with landlord and double landlord both counted as landlord.
                    bool isNotDz = MonoSingleton<DLJingdianManager>.Instance.mySeatId != MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId && MonoSingleton<DLJingdianManager>.Instance.mySeatId != MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId;
                    bool isTopNotDz = MonoSingleton<DLJingdianManager>.Instance.rightSeatId != MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId && MonoSingleton<DLJingdianManager>.Instance.rightSeatId != MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId;
                    voiceName = TableVoiceHelper.YaoBuQi(MonoSingleton<DLJingdianManager>.Instance.rightGender, isNotDz, MonoSingleton<DLJingdianManager>.Instance.topcards, isTopNotDz);
                    if(voiceName != null)
                        SoundMgr.Instance.PlayVoice(voiceName);
                }
            }
            else
            {
                // Type effects and counters run only for live plays, so replaying a final hand
                // does not repeat them.
                if(!islast) {
                    //根据牌型出牌播放不同的特效
                    switch (outCardType)
                    {
                        case 6:
                            // 顺子特效显示
                            DLJDTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3.0f);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case 7:
                            // 连对特效显示
                            DLJDTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3.0f);
                            SoundMgr.Instance.PlayVoice("liandui");
                            break;
                        case 8:
                        case 9:
                        case 10:
                            MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.AddPlanNum(1003);
                            SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceFeiji2"));
                            // The plane effect anchor is one hierarchy level higher on non-wide
                            // screens, which is why the lookup path changes with IsWideScreen.
                            DLJDTableFxCtrl.Instance.PlayFx(ThemeMgr.Instance.GetPathByName("feiji"), GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"), 3.0f);
                            break;
                        case 13:
                            // In combo_bomb mode a special bomb type is counted separately with
                            // its type; any other bomb goes to the plain bomb counter.
                            if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.playMode == "combo_bomb"
                            && MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.IsGogogoSpecialBombType(outBombType))
                            {
                                MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.AddGogogoBombNum(1003, outBombType);
                            }
                            else
                            {
                                MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.AddBombNum(1003);
                            }
                            DLJDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1003, GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"), outBombType, lastSeat, headPlayerInfo);
                            break;
                        case 14:
                            MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.AddBombNum(1003);
                            DLJDTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"), false);
                            break;
                    }
                }

                List<int> outCards = new List<int>();
                
                // Server plays and final-hand replays are re-sorted by value and then grouped by
                // type; other plays keep the order given by the caller. Both operands are
                // evaluated, but either being true selects sorting.
                if (issvr == 1 | islast)
                {
                    List<CardInfoGo> outsortcards = CardCommonGo.GetCardListSorted(outcards, false);

                    for (int i = 0; i < outsortcards.Count; i++)
                    {
                        outCards.Add(outsortcards[i].ServerNum);
                    }

                    outCards = OutCardsDoubleSort(outCards, outCardType);
                }
                else
                {
                    outCards = outcards;
                }
                int index = 0;
                foreach (var itemSorted in outCards)
                {
                    // One card object per value, parented under outcardsTran in play order, so the
                    // last child is the last card shown.
                    GameObject card = Instantiate(_cardPrefab_M, outcardsTran);
                    card.transform.LocalNormalize();
                    var cardItem = card.AddComponent<JDCardEndComponent>();
                    cardItem.SetCardInfoByServerNum(itemSorted);
                    cardItem.SetDizhuShow(false);
                    cardItem.SetGrayShow(islast);

                    if (islast) {
                        // Only final-hand replays get the staggered slide-in animation; live plays
                        // appear in place.
                        OneCardShowLastAni(index, card.transform.Find("Panel"), outCards.Count);
                    }
                    index++;
                }

                //怕会出现服务器自动出牌或者SetHandCardsMask失败会出现第一张带有地主标识牌 先重置第一张后面判断重置最后一张
                outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<JDCardEndComponent>().SetDizhuShow(MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId || MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId);
                
                if (!islast) {

                    // True only when a hand list is supplied and empty, meaning this play emptied
                    // the seat's hand.
                    bool isLastOneCard = handsCards != null && handsCards.Count < 1;
                    
                    bool isSpecialCard = outCardType == 14 || outCardType == 13;
                    //出牌牌型壳子特效显示
                    MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(isLastOneCard, isSpecialCard, new Vector3(56.9f, -44f, 0f), outcardsTran, myoutCardEffTran, outcards, "rightSeat");

                    // Leading a new round plays a plain card-type call-out; following plays a beat
                    // voice that also weighs the table's top cards and both landlord flags.
                    if (MonoSingleton<DLJingdianManager>.Instance.isNewRound)
                    {
                        voiceName = TableVoiceHelper.ChuPai(MonoSingleton<DLJingdianManager>.Instance.rightGender, outCards, outCardType, outBombType);
                        if(voiceName != null)
                            SoundMgr.Instance.PlayVoice(voiceName);
                    }
                    else
                    {
                        bool isNotDz = MonoSingleton<DLJingdianManager>.Instance.mySeatId != MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId && MonoSingleton<DLJingdianManager>.Instance.mySeatId != MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId;
                        bool isTopNotDz = MonoSingleton<DLJingdianManager>.Instance.rightSeatId != MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId && MonoSingleton<DLJingdianManager>.Instance.rightSeatId != MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId;
                        voiceName = TableVoiceHelper.GuanPai(MonoSingleton<DLJingdianManager>.Instance.rightGender, isNotDz, MonoSingleton<DLJingdianManager>.Instance.topcards, isTopNotDz, outCards,outCardType);
                        if(voiceName != null)
                            SoundMgr.Instance.PlayVoice(voiceName);
                    }
                }
            }
        }

        /// <summary>
        /// Places one replayed card in rows of nine, offset right of its final spot, and slides it
        /// back left. Example for index 0: X offset (9-1-0)*43.8 = 350.4, Y offset 0, duration
        /// 0.16+8*0.016-0.016 = 0.272 s. For index 8 the offset is 0 and the duration 0.144 s, so
        /// the earliest cards travel furthest and longest.
        /// </summary>
        void OneCardShowLastAni(int index, Transform _panel, int allNum) {
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;

            int _intervalNumPerLine = 9;
            // Within a row the offset shrinks as the index grows; index 10 sits in column 1 of row
            // 1, so X offset is 7*43.8 = 306.6.
            float _intervalX = (_intervalNumPerLine - 1 - (index % _intervalNumPerLine)) * 43.8f;
            // Integer division gives the row, and each row starts 46.5 higher; index 10 gives row
            // 1 and 46.5.
            float _intervalY = (index / _intervalNumPerLine) * 46.5f;

            float _closeTime = 0.016f;
            // Uses the same column term, so every card in one column has the same slide time
            // whatever its row.
            float _endTime = 0.16f + (_intervalNumPerLine - 1 - (index % _intervalNumPerLine)) * _closeTime - _closeTime;

            // The original position was read first, so the tweens below return the panel to where
            // the layout put it.
            _panel.localPosition = new Vector3(_panelPosX + _intervalX, _panelPosY + _intervalY, _panel.localPosition.z);

            //第一行以外特殊处理
            if (index >= _intervalNumPerLine)
            {
                _panel.gameObject.SetActive(false);
                // Killing earlier tweens on the panel stops an old animation from fighting the new
                // one.
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, _endTime, false).SetEase(Ease.Linear).SetDelay(index / _intervalNumPerLine * 0.33f).onComplete = () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime, false).SetEase(Ease.Linear);
                };

                _panel.DOLocalMoveY(_panelPosY, 0.01f, false).SetEase(Ease.Linear).SetDelay(index / _intervalNumPerLine * 0.33f).onComplete = () =>
                {
                    _panel.gameObject.SetActive(true);
                };
                
                return;
            }

            _panel.DOKill();
            // The card overshoots 10 units left of its spot, then settles back over one short
            // 0.016 s step.
            _panel.DOLocalMoveX(_panelPosX - 10, _endTime, false).SetEase(Ease.Linear).onComplete = () =>
            {
                _panel.DOLocalMoveX(_panelPosX, _closeTime, false).SetEase(Ease.Linear);
            };
        }

        //出牌阶段显示闹钟倒计时
        public void OpreateAll(int selfOpTime)
        {
            ShowOutOp(naozhongTrans);

            // The countdown starts from the current wall-clock time and runs for the given number
            // of seconds.
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        //叫地主阶段显示
        public void OutShowCall(int callScore)
        {
            // Bid scores outside 0 to 3 leave the current badges unchanged.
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

        //抢地主阶段显示
        public void OutShowGrab(int callScore)
        {
            // Cleared first, so a score other than 0 or 1 leaves no badge at all.
            ShowOutOp(null);
            // Once grabbing has begun the badges read grab / no grab; before that the same scores
            // mean call / no call for landlord.
            if (MonoSingleton<DLJingdianManager>.Instance.calledGrab) {
                switch (callScore)
                {
                    case 0:
                        ShowOutOp(buqiangTrans);
                        break;
                    case 1:
                        ShowOutOp(grabdizhuTrans);
                        break;
                }
            } else {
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

        //加倍显示
        public void OutShowJiabei(int multi)
        {
            // Multipliers 1, 2 and 4 map to no double, double and super double; other values leave
            // the badges unchanged.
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

        //加倍结束隐藏显示
        public void JiabeiEnd()
        {
            ShowOutOp(null);
        }

        //牌型排序显示
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            // The go-laizi mode groups cards with its own helper; every other mode uses the
            // per-type grouping below.
            if (!MonoSingleton<DLJingdianManager>.Instance.isGoLaiziPlayMode)
            {
                return OutCardsDoubleSortNormal(outsortcards, outCardType);
            }
            else
            {
                return OutCardsDoubleSortGoLaizi(outsortcards, outCardType);
            }
        }

        private List<int> OutCardsDoubleSortNormal(List<int> outsortcards, int outCardType)
        {
            List<int> newOutSortCards = new List<int>();
            switch (outCardType)
            {
                case 4:
                case 5:
                case 9:
                    // Types 4, 5 and 9 share the three-with-kicker grouping, 10 uses the
                    // plane-with-pairs grouping and 11 and 12 the four-with-kicker grouping; any
                    // other type keeps the sorted order.
                    newOutSortCards = DDZJDCardHelper.SortSandai(outsortcards);
                    break;
                case 10:
                    newOutSortCards = DDZJDCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case 11:
                case 12:
                    newOutSortCards = DDZJDCardHelper.SortSidai(outsortcards);
                    break;
                case 1:
                case 14:
                default:
                    newOutSortCards = outsortcards;
                    break;
            }
            return newOutSortCards;
        }

        private List<int> OutCardsDoubleSortGoLaizi(List<int> outsortcards, int outCardType) {
            List<int> newOutSortCards = outsortcards;
            // Type 0 keeps the given order; any other type is regrouped by the go-laizi helper.
            if (outCardType != 0) {
                newOutSortCards = CardUtilGo.GetFixOutCardsList(outsortcards, outCardType);
            }
            return newOutSortCards;
        }

        private void ShowOutOp(Transform curOp)
        {
            // Activates only the child equal to curOp and deactivates the rest, so null, or a
            // transform that is not a direct child, hides all badges.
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

        //根据服务器数据更新牌数显示, num:剩余手牌数
        public void UpdateCardsNum(int num)
        {
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();
            // One or two cards left turns on the warning light. The report voice plays only when
            // the count changes, so 2 then 2 plays once, while 2 then 1 plays again.
            if (num > 0 && num < 3)
            {
                jingshidengObj.SetActive(true);

                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    string voiceName = TableVoiceHelper.BaoPai(MonoSingleton<DLJingdianManager>.Instance.rightGender, num);
                    if(voiceName != null)
                        SoundMgr.Instance.PlayVoice(voiceName);
                }
            }
            else
            {
                // Any other count resets the remembered value, so a later drop to 2 is announced
                // again.
                localCardNumSave = num;
                jingshidengObj.SetActive(false);
            }
        }
        /// <summary>
        /// Last card count seen by UpdateCardsNum; starts at 0, so the first count of 1 or 2 always
        /// plays its voice.
        /// </summary>
        private int localCardNumSave = 0;

        public void ShowTouYouAni(GameObject go, Transform goParent)
        {
            StartCoroutine(BeginShowTouYouAni(go, goParent));
        }

        /// <summary>
        /// Shows the first-to-finish animation: waits 0.1 s, plays the copy's first Spine animation
        /// once, waits 2 s, then shrinks and moves the copy onto the order badge over 0.5 s.
        /// </summary>
        IEnumerator BeginShowTouYouAni(GameObject go, Transform goParent)
        {
            if (go == null || goParent == null)
            {
                yield break;
            }
            yield return new WaitForSeconds(0.1f);
            //显示动画
            GameObject obj = GameObject.Instantiate(go, goParent);
            obj.SetActiveEx(true);
            SkeletonGraphic sg = obj.GetComponent<SkeletonGraphic>();
            if (sg != null)
            {
                sg.AnimationState.SetAnimation(0, sg.SkeletonData.Animations.Items[0], false);
            }

            // The voice is looked up for finishing order 1 with the gender value from myGender.
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetYouVoiceName(MonoSingleton<DLJingdianManager>.Instance.myGender, 1));

            yield return new WaitForSeconds(2);
            //播放完成后收缩到对应的坐标点
            obj.transform.DOScale(new Vector3(0.375f, 0.312f, 1), 0.5f);
            // Once the move ends the temporary copy is destroyed and the order-1 badge is loaded
            // in its place.
            obj.transform.DOMove(_orderPic.position, 0.5f).onComplete = delegate
            {
                GameObject.Destroy(obj);

                if (_orderPic != null)
                {
                    DisplayYouPic(1);
                }
            };
        }
        
        /// <summary>
        /// Orders 1 to 3 have their own sprites and 4 falls back to the default one; anything
        /// outside 1 to 4 is ignored.
        /// </summary>
        public void DisplayYouPic(int order)
        {
            if (order < 1 || order > 4)
            {
                return;
            }
            //显示先后手图片
            string picName = "guan_egg_head_mo_you.png";
            if (order == 1)
            {
                picName = "guan_egg_head_tou_you.png";
            }
            else if (order == 2)
            {
                picName = "guan_egg_head_er_you.png";
            }
            else if (order == 3)
            {
                picName = "guan_egg_head_san_you.png";
            }

            string path = "UI/Atlas/guanegg/" + picName;
            // The sprite arrives asynchronously, so the callback checks that the badge still
            // exists and that loading produced an object before assigning it.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), delegate (Object obj)
            {
                if (_orderPic == null || obj == null)
                {
                    return;
                }
                // The sprite is only reassigned when it differs from the one already shown.
                if (_orderPic.GetComponent<Image>().sprite != obj as Sprite)
                {
                    _orderPic.GetComponent<Image>().sprite = obj as Sprite;
                }
                _orderPic.gameObject.SetActiveEx(true);
            });
        }

        public void ClearOrderPic()
        {
            _orderPic.gameObject.SetActiveEx(false);
        }
        private Transform _orderPic;

        #region 飞金币
        private FlyScore flyScore;

        //飞金币
        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            // A mode of 1 selects the maximum-win style for the flying score.
            StartCoroutine(IEFlyScore(num, mode == 1, burstCount));
        }

        //飞金币
        public IEnumerator IEFlyScore(long num, bool isMax, int burstCount = 0)
        {
            // The score flies one second after the call; positive amounts use the win animation,
            // negative ones the lose animation, and zero shows nothing.
            yield return new WaitForSeconds(1f);
            if (num > 0)
            {
                flyScore.FlyWinNumber(num, isMax, burstCount);
            }
            else if (num < 0)
            {
                flyScore.FlyLoseNumber(num, isMax);
            }
        }
        #endregion 飞金币
    }
}
