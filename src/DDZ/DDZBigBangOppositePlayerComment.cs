/*
 * Shows the opposite seat's side of a card table: its status badges, turn clock, remaining-card
 * counter with a warning light, and the cards it just played, each with effects and voice lines.
 * Awake caches the child transforms, creates the clock, resets the view and subscribes to
 * decoration changes; OnDestroy unsubscribes. UpdateByTableSeat rebuilds the view from a seat
 * snapshot and stores its state in curStat, which OutCardsHandler then checks before drawing a
 * live play. Every badge goes through ShowOutOp, which keeps at most one child of ShowOps visible,
 * so showing any badge also hides the clock.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using DDZ.UI;
using DDZ.Table;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DDZ
{
    public class DDZBigBangOppositePlayerComment : MonoBehaviour
    {
        /// <summary>
        /// 对家出牌的UI区
        /// </summary>
        private Transform outcardsTran;

        /// <summary>
        /// 筛子/炸弹/火箭 播放的地方
        /// </summary>
        private Transform fxUiPosTran;

        /// <summary>
        /// 状态显示的地方
        /// </summary>
        private Transform showOps;
        /// <summary>
        /// Badge transforms found under ShowOps in Awake; each is one option ShowOutOp can make the
        /// single visible badge.
        /// </summary>
        private Transform buchuTrans, jiabeiTrans, bujiabeiTrans, superJiabeiTrans, bujiaoTrans, jiaodizhuTrans,
            buqiangTrans, grabdizhuTrans,
            fen1Trans, fen2Trans, fen3Trans, brightIdentity, notBrightIdentity, buqiTrans, naozhongTrans;

        /// <summary>
        /// Card-count panel; hidden on reset and shown again by UpdateCardsNum.
        /// </summary>
        private GameObject paishuObj;
        /// <summary>
        /// Warning light, lit by UpdateCardsNum only while the count is 1 or 2.
        /// </summary>
        private GameObject jingshidengObj;
        private Text cardNumTxt;
        public TableClock tableClock;

        public int cardnum = 17;
        /// <summary>
        /// Last count UpdateCardsNum saw, so the low-card voice plays once per change instead of on
        /// every refresh with the same number.
        /// </summary>
        private int localCardNumSave;
        /// <summary>
        /// The finds must run before UpdateState(0), because that call reaches outcardsTran,
        /// showOps, paishuObj and jingshidengObj.
        /// </summary>
        private void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            // The effect anchor sits under the grandparent, not under this seat, so this object
            // must stay two levels below the table root that holds BottomParent.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_Opposite");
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
            brightIdentity = showOps.Find("brightIdentity");
            notBrightIdentity = showOps.Find("notBright");
            buqiTrans = showOps.Find("buqi");
            naozhongTrans = showOps.Find("Clock");

            // The clock component is added at runtime to the Clock badge, so showing that badge
            // and starting its countdown are separate steps (see OpreateAll).
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();
            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("jingshideng").gameObject;
            // Sets curStat to 0 and hides badges, counter, light and played cards, so a fresh seat
            // starts empty and ignores live plays until a state of 30 arrives.
            UpdateState(0);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
            UpdateCardBack();
            // Registered here and removed in OnDestroy, so the event center stops calling this
            // object once it is destroyed.
            OnAddListener();
        }

        private void OnDestroy()
        {
            OnRemoveListener();
        }

        void OnAddListener()
        {
            EventCenter.Instance.Register(EventType.CHANGE_MY_DECORATION, UpdateMyDecoration);
        }

        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventType.CHANGE_MY_DECORATION, UpdateMyDecoration);
        }

        void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        
        /// <summary>
        /// Looks the card-count image up again on each call and lets TableManager apply the current
        /// card back; it runs at Awake and on each decoration-change event.
        /// </summary>
        public void UpdateCardBack()
        {
            var cardImg = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (cardImg != null)
            {
                TableManager.Instance.ChangeCardBg(cardImg);
            }
        }

        /// <summary>
        /// 清理出牌区的牌
        /// </summary>
        public void ClearOutCards()
        {
            // Hides every badge as well as the cards, so callers that only want the cards gone
            // still lose any visible status.
            ShowOutOp(null);

            //清除出过的牌
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                // Destroy is deferred to the end of the frame, so childCount stays the same during
                // the loop and every index is reached; SetActive(false) hides each card at once.
                Destroy(outcardsTran.GetChild(i).gameObject);
            }

        }

        // 根据传进来的TableSeat更新图片区域
        public void UpdateByTableSeat(DDZ.Table.TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            // curStat takes the seat's numeric state, which OutCardsHandler later compares against
            // 30.
            curStat = tseat.state;
            switch (tseat.state)
            {
                case SeatState.Idle:
                case SeatState.Ready:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case SeatState.Playing:
                    // Playing starts from the same blank view as Idle/Ready; the table phase then
                    // picks what to redraw.
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    
                    if (tableState == TableState.DChoose)
                    {
                        #region 竞地主
                        //叫地主
                        if (MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId)
                        {
                            // The opposite seat is choosing now, so only the clock shows, with a
                            // 10 passed as its duration.
                            OpreateAll(10);
                        }
                        else
                        {
                            // Grab mode reads call2 and uses grab or call wording; otherwise the
                            // plain call value picks the badge.
                            if (MonoSingleton<DDZBigBangManager>.Instance.callModeGrab)
                            {
                                OutShowGrab(tseat.call2);
                            }
                            else
                            {
                                OutShowCall(tseat.call);
                            }
                        }
                        #endregion
                    }
                    else if (tableState == TableState.DDouble)
                    {
                        #region 加倍
                        // A double value of 0 means no choice has been recorded yet, so the clock
                        // runs with 3 instead of a badge.
                        if (tseat.@double == 0)
                        {
                            OpreateAll(3);
                        }
                        else
                        {
                            OutShowJiabei(tseat.@double);
                        }
                        #endregion                   
                    }
                    else if (tableState == TableState.DOut)
                    {
                        // During play: clock if it is this seat's turn, otherwise redraw the
                        // current top play when this seat owns it.
                        if (MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId)
                        {
                            OpreateAll(10);
                        }
                        else if (MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId)
                        {
                            // Rebuilt from the table snapshot, not from an event, so every card
                            // gets the landlord markers here; OutCardsHandler marks only the last
                            // card.
                            var cardsort = CardCommon.GetCardListSorted(MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.topcard);

                            foreach (var item in cardsort)
                            {
                                GameObject c_obj = Instantiate(_cardPrefab_M, outcardsTran);
                                c_obj.transform.LocalNormalize();
                                var en = c_obj.AddComponent<DDZBigBangCardEndComponent>();
                                en.SetCardInfoByServerNum(item.ServerNum);
                                en.SetDizhuShow(MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId);
                                en.SetAnDizhuShow(MonoSingleton<DDZBigBangManager>.Instance.anDizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId);
                            }
                        }
                        else if (MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZBigBangManager>.Instance.mySeatId)
                        {
                            if (MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId &&
                                MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId)
                            {
                                ShowOutOp(buchuTrans);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 更新状态
        /// </summary>
        /// <param name="state"></param>
        public void UpdateState(int state)
        {
            // Stores any value passed, including ones with no case below, so OutCardsHandler's
            // check on 30 follows whatever was set last.
            curStat = state;
            switch (state)
            {
                case 0:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    break;
                // Same reset as case 0, done in a different order.
                case 20:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                // Unlike 0 and 20, played cards stay on screen; only badges, counter and light are
                // hidden.
                case 199:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
            }
        }


        /// <summary>
        /// 将玩家UI区域的牌 变灰
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                // Assumes every child carries DDZBigBangCardEndComponent, as cards added by this
                // class do; a child without it would throw here.
                outcardsTran.GetChild(i).GetComponent<DDZBigBangCardEndComponent>().SetGrayShow(true);
            }
        }
        
        /// <summary>
        /// 处理出牌消息
        /// </summary>
        /// <param name="outcards"></param>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType,
            bool islast = false)
        {
            // Voice key returned by TableVoiceHelper; null means nothing is played.
            string yiyuan = string.Empty;

            // A live play (islast false) is drawn only while curStat is 30; a replay of the last
            // play (islast true) is drawn in any state.
            if (curStat != 30)
            {
                if (islast == false)
                {
                    return;
                }
            }

            // Empty or null cards mean a pass: badges are cleared, and only a live pass shows the
            // pass badge and plays the voice.
            if (outcards == null || outcards.Count == 0)
            {
                //播放不要
                ShowOutOp(null);
                if (islast == false)
                {
                    ShowOutOp(buchuTrans);

                    // Both flags compare seats against the landlord seat and are handed to the
                    // voice helper to pick the line.
                    bool isDizhu = MonoSingleton<DDZBigBangManager>.Instance.rightSeatId != MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId;
                    bool isDizhuDui = MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId != MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId;


                    yiyuan = TableVoiceHelper.YaoBuQi(MonoSingleton<DDZBigBangManager>.Instance.oppositeGender,
                        isDizhu,
                        MonoSingleton<DDZBigBangManager>.Instance.topcards,
                        isDizhuDui);
                    if (yiyuan != null)
                        SoundMgr.Instance.PlayVoice(yiyuan);
                }
            }
            else
            {
                //播放出牌类型
                if (islast == false)
                {
                    // Type codes 6 and 7 play an effect at the seat anchor; 8 to 10 share one
                    // effect; 13 and 14 go to the bomb and rocket players with outBombType. Other
                    // codes play no effect.
                    switch (outCardType)
                    {
                        case 6:
                            DDZBigBangTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case 7:
                            DDZBigBangTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3f);
                            SoundMgr.Instance.PlayVoice("liandui");
                            break;
                        case 8:
                        case 9:
                        case 10:
                            // The effect parent is the grandparent's FxPai on wide screens and the
                            // great-grandparent's otherwise, so the hierarchy depth differs by
                            // layout.
                            DDZBigBangTableFxCtrl.Instance.PlayFx(
                                "DDZ_Feiji/DDZ_Feiji.prefab", GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"),
                                3f);
                            SoundMgr.Instance.PlayVoice("plane");
                            break;
                        case 13:
                            DDZBigBangTableFxCtrl.Instance.PlayFx_PlayBomb2D(1004, GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"), outcards,
                                outBombType);
                            break;
                        case 14:
                            DDZBigBangTableFxCtrl.Instance.PlayFx_PlayRocket2D(fxUiPosTran, GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"),outBombType);
                            break;
                    }
                }

                //计算布局


                var outsortcards = CardCommon.GetCardListSorted(outcards);
                // Keeps only the server numbers of the sorted cards, which is the form
                // OutCardsDoubleSort and SetCardInfoByServerNum take.
                var outlist = new List<int>();
                for (int i = 0; i < outsortcards.Count; i++)
                {
                    outlist.Add(outsortcards[i].ServerNum);
                }

                // Type-specific regrouping of the sorted list; unknown types keep the plain sorted
                // order.
                outlist = OutCardsDoubleSort(outlist, outCardType);
                // Position of the card in display order, used by the replay animation to pick its
                // row and column.
                int oneindex = 0;
                // New cards are added after any existing children; nothing here removes earlier
                // cards.
                foreach (var item in outlist)
                {
                    GameObject tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                    tmpcopy.transform.LocalNormalize();

                    var dzc = tmpcopy.AddComponent<DDZBigBangCardEndComponent>();
                    dzc.SetCardInfoByServerNum(item, false);

                    // Markers are switched off on every card and turned on again below for the
                    // last card only.
                    dzc.SetDizhuShow(false);
                    dzc.SetAnDizhuShow(false);
                    // Replayed cards are drawn gray; live ones keep normal colour.
                    dzc.SetGrayShow(islast);
                    if (islast == false)
                    {
                        // Stops any tween on the new card before starting the pop-in.
                        tmpcopy.transform.DOKill(false);
                        var _canvasGroup = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy.gameObject);
                        _canvasGroup.alpha = 0;
                        // Pop-in: starts invisible at 1.08 scale, fades in and shrinks to
                        // OutCardNarrowScale over 0.035 s, then eases to _scale (0.9) over 0.1 s.
                        tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        _canvasGroup.DOFade(1, 0.035f);
                        tmpcopy.transform.DOScale(TableManager.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad)
                            .onComplete += () =>
                        {
                            tmpcopy.transform.DOScale(_scale, 0.1f).SetEase(Ease.OutQuad);
                        };

                        Transform panel = tmpcopy.transform.Find("Panel");
                        var initPosY = panel.localPosition.y;
                        // The inner panel rises 4 units in 0.035 s and drops back over 0.1 s, so
                        // it bounces in time with the scale pop.
                        var posY = panel.localPosition.y + 4;
                        panel.DOKill(false);
                        panel.DOLocalMoveY(posY, 0.035f).SetEase(Ease.Linear).onComplete += () =>
                        {
                            panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                        };

                    }
                    else
                    {
                        OneCardShowLastAni(oneindex, tmpcopy.transform.Find("Panel"),outlist.Count);
                    }

                    oneindex++;
                }

                // The last child is the last card just added, so only the final card in the row
                // shows the landlord and hidden-landlord markers.
                if (outcardsTran.childCount > 0)
                {
                    var cardEn = outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<DDZBigBangCardEndComponent>();
                    cardEn.SetDizhuShow(MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId);
                    cardEn.SetAnDizhuShow(MonoSingleton<DDZBigBangManager>.Instance.anDizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId);

                }

                if (islast == false)
                {
                    // A new round picks the leading-play voice; otherwise the beating-play voice,
                    // which also takes the landlord flags and the current top cards.
                    if (MonoSingleton<DDZBigBangManager>.Instance.isNewRound)
                    {
                        yiyuan = TableVoiceHelper.ChuPai(MonoSingleton<DDZBigBangManager>.Instance.oppositeGender,
                            outcards, outCardType, outBombType);
                        if (yiyuan != null)
                            SoundMgr.Instance.PlayVoice(yiyuan);
                    }
                    else
                    {
                        bool isDizhu = MonoSingleton<DDZBigBangManager>.Instance.rightSeatId
                                       != MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId;
                        bool isDizhuDui = MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId
                                          != MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId;
                        yiyuan = TableVoiceHelper.GuanPai(MonoSingleton<DDZBigBangManager>.Instance.oppositeGender,
                            isDizhu,
                            MonoSingleton<DDZBigBangManager>.Instance.topcards,
                            isDizhuDui,
                            outcards, outCardType, outBombType);
                        if (yiyuan != null)
                            SoundMgr.Instance.PlayVoice(yiyuan);
                    }
                }
            }
        }
        
        /// <summary>
        /// Replay slide for one card: the panel is moved right by its column offset, slides back to
        /// 10 units left of its layout spot, then snaps into place. Cards further left travel
        /// further and take longer, so the row closes from right to left.
        /// </summary>
        private void OneCardShowLastAni(int index,Transform _panel,int allNum)
        {
            
            // The original layout position is read before moving the panel, and both tweens aim
            // back at it.
            var _panelPosX = _panel.localPosition.x;
            var _panelPosY = _panel.localPosition.y;
            int cardsPerRow = 33;
            // Columns count from the right: index 0 gets (33-1-0)*43.8 = 1401.6 offset, index 32
            // gets 0. Rows come from index/33, each 46.5 units up.
            var _endPanelPosX = (cardsPerRow - 1 - (index % cardsPerRow)) * 43.8f;
            var _endPanelPosY = (index / cardsPerRow) * 46.5f;
            var _closeTime = 0.016f;//线张闭合时间
            // Duration is 0.16 + column*0.016 - 0.016: index 0 gives 0.16+0.512-0.016 = 0.656 s,
            // index 32 gives 0.144 s.
            var _tweenTime = 0.16f + (cardsPerRow - 1 - (index % cardsPerRow)) * _closeTime -_closeTime;
            
            
            _panel.transform.localPosition = new Vector3(_panelPosX + _endPanelPosX,
                _panelPosY + _endPanelPosY, _panel.transform.localPosition.z);
            // From the 34th card on, the card waits hidden for 0.33 s per row above the first;
            // after that delay a 0.01 s Y tween pulls it down into line and shows it when done.
            if (index >= cardsPerRow)
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill(false);
                _panel.DOLocalMoveX(_panelPosX - 10, _tweenTime).SetEase(Ease.Linear).SetDelay((index / cardsPerRow) * 0.33f).onComplete += () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                    
                };
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay((index / cardsPerRow) * 0.33f).onComplete += () => {
                    _panel.gameObject.SetActive(true);
                };
            }
            else
            {
                _panel.DOKill(false);
                // First-row cards have no Y offset, so only the X slide and snap-back run, with no
                // delay.
                _panel.DOLocalMoveX(_panelPosX - 10, _tweenTime).SetEase(Ease.Linear).onComplete +=
                    () =>
                    {
                        _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                    };
            }
        }
        
        #region name叫地主过程中出现的提示是否叫地主 是否加倍
        /// <summary>
        /// 操作
        /// </summary>
        public void OpreateAll(int selfOpTime)
        {
            // Showing the clock badge hides any other badge; the countdown starts from now with
            // selfOpTime as its duration.
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// 选择叫分阶段
        /// </summary>
        /// <param name="callScore">叫分</param>
        public void OutShowCall(int callScore)
        {

            // Scores with no case leave the previous badge showing, because nothing is cleared
            // first.
            switch (callScore)
            {
                case LandlordCallScore.Not_Call:
                    ShowOutOp(bujiaoTrans);
                    break;
                case LandlordCallScore.One_Call:
                    ShowOutOp(fen1Trans);
                    break;
                case LandlordCallScore.Two_Call:
                    ShowOutOp(fen2Trans);
                    break;
                case LandlordCallScore.Three_Call:
                    ShowOutOp(fen3Trans);
                    break;
            }
        }

        public void OutShowGrab(int callScore)
        {
            // Cleared first, so any score other than the two handled leaves no badge visible.
            ShowOutOp(null);
            // The manager's calledGrab flag picks the grab wording over the call wording for the
            // same two scores.
            if (MonoSingleton<DDZBigBangManager>.Instance.calledGrab)
            {
                switch (callScore)
                {
                    case LandlordCallScore.Not_Call:
                        ShowOutOp(buqiangTrans);
                        break;
                    case LandlordCallScore.One_Call:
                        ShowOutOp(grabdizhuTrans);
                        break;
                }
            }
            else
            {
                switch (callScore)
                {
                    case LandlordCallScore.Not_Call:
                        ShowOutOp(bujiaoTrans);
                        break;
                    case LandlordCallScore.One_Call:
                        ShowOutOp(jiaodizhuTrans);
                        break;
                }
            }




        }



        /// <summary>
        /// 加倍阶段 显示加倍UI
        /// </summary>
        public void OutShowJiabei(int multi)
        {
            // Only the three LandlordDouble values pick a badge; any other value leaves the
            // current badge as is.
            switch (multi)
            {
                case LandlordDouble.No_String_4:
                    ShowOutOp(bujiabeiTrans);
                    break;
                case LandlordDouble.KaXiaoDi_2:
                    ShowOutOp(jiabeiTrans);
                    break;
                case LandlordDouble.String_4:
                    ShowOutOp(superJiabeiTrans);
                    break;
            }
        }


        /// <summary>
        /// 加倍显示结束
        /// </summary>
        public void JiabeiEnd()
        {
            ShowOutOp(null);
        }
        #endregion


        /// <summary>
        /// 对出牌的牌的组成进行一次排序
        /// </summary>
        /// <param name="outsortcards"></param>
        /// <param name="outCardType"></param>
        /// <returns></returns>
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            // Types 4, 5 and 9 share one helper, 10 another, and 11 and 12 a third; any other type
            // returns the input list itself, not a copy.
            List<int> sortout = new List<int>();
            switch (outCardType)
            {
                case 4:
                case 5:
                case 9:
                    sortout = DDZBigBangCardHelper.SortSandai(outsortcards);
                    break;
                case 10:
                    sortout = DDZBigBangCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case 11:
                case 12:
                    sortout = DDZBigBangCardHelper.SortSidai(outsortcards);
                    break;
                default:
                    sortout = outsortcards;
                    break;
            }

            return sortout;
        }

        /// <summary>
        /// Turns on the child equal to curOp and turns off all the others; null, or a transform not
        /// under ShowOps, hides every badge.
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
        /// 更新卡组张数
        /// </summary>
        /// <param name="num"></param>
        public void UpdateCardsNum(int num)
        {
            // The counter shows whenever a count arrives, including 0.
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();
            // Only 1 and 2 light the warning. For example 3, then 2, then 2, then 1 plays the
            // voice for 2 and for 1, once each; any other count turns the light off and resets the
            // saved value, so dropping to 2 again later replays the voice.
            if (num > 0 && num < 3)
            {
                jingshidengObj.SetActive(true);
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    string yiyuan = TableVoiceHelper.BaoPai(MonoSingleton<DDZBigBangManager>.Instance.oppositeGender, num);
                    if (yiyuan != null)
                        SoundMgr.Instance.PlayVoice(yiyuan);
                }
            }
            else
            {
                localCardNumSave = num;
                jingshidengObj.SetActive(false);
            }
        }



        public void ShowBrightImage(int state)
        {
            // NotShow hides all badges, Close and Open pick their badge; other values change
            // nothing.
            if (state == BrightType.NotShow)
            {
                ShowOutOp(null);
            }
            else if (state == BrightType.Close)
            {
                ShowOutOp(notBrightIdentity);
            }
            else if (state == BrightType.Open)
            {
                ShowOutOp(brightIdentity);
            }
        }

        public void ShowQiPaiImage(int state)
        {
            // Only NotShow and Close are handled; Open or any other value leaves the current badge
            // showing.
            if (state == BrightType.NotShow)
            {
                ShowOutOp(null);
            }
            else if (state == BrightType.Close)
            {
                ShowOutOp(buqiTrans);
            }
        }
        
        /// <summary>
        /// Set to 0 by UpdateState in Awake, so this -1 is never read once Awake has run.
        /// </summary>
        private int curStat = -1;
        /// <summary>
        /// Final scale a live card settles at after its pop-in.
        /// </summary>
        private Vector3 _scale = new Vector3(0.9f, 0.9f, 0.9f);
    }
}
