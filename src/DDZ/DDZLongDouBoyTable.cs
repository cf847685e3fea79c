/*
 * Draws the right-hand opponent's area on the card table: its prompts, played cards, card count
 * and low-card warning. Another class, LWDSelectDiverseOutCard, is a popup that lists candidate
 * card groups and reports the player's pick by event. LWDRightPlayerComment finds its child nodes
 * in Awake. It rebuilds the view from a server snapshot in UpdateByTableSeat and reacts to live
 * plays in OutCardsHandler. Both go through ShowOutOp, which keeps exactly one prompt under
 * ShowOps visible. The stored curStat from UpdateByTableSeat or UpdateState decides whether
 * OutCardsHandler draws anything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DDZ.Table;
using DDZ.UI;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Rendering;
using UnityEngine.EventSystems;
using FMODUnity;

//桌子对象
namespace DDZ
{
    /// <summary>
    /// 右边玩家桌面显示
    /// </summary>
    public class LWDRightPlayerComment : MonoBehaviour
    {

        /// <summary>
        /// Parent of the card objects built for the seat's current play. Children are destroyed by
        /// ClearOutCards and appended by OutCardsHandler and UpdateByTableSeat.
        /// </summary>
        public Transform outcardsTran; //出牌展示
        private Transform myoutCardEffTran;
        private Transform fxUiPosTran;
        /// <summary>
        /// Container of all prompt nodes, the clock node included. ShowOutOp toggles its children
        /// so at most one is active.
        /// </summary>
        private Transform showOps; //出牌提示的操作
        private Transform buchuTrans;
        private Transform jiabeiTrans; //操作提示的加倍状态
        private Transform bujiabeiTrans;
        private Transform superJiabeiTrans;
        private Transform bujiaoTrans; //操作提示的叫地主状态
        private Transform jiaodizhuTrans;
        private Transform buqiangTrans;
        private Transform grabdizhuTrans;
        private Transform fen1Trans;
        private Transform fen2Trans;
        private Transform fen3Trans;
        private Transform naozhongTrans;
        private GameObject paishuObj;
        private GameObject jingshidengObj;
        protected Text _longCount;
        private Transform bawangCallEffect = null;
        public TableClock tableClock;
        private Text cardNumTxt;
        /// <summary>
        /// Public and set to 17 here, but no method in this class reads or writes it.
        /// </summary>
        public int cardnum = 17;
        /// <summary>
        /// Last seat state passed to UpdateByTableSeat or UpdateState. OutCardsHandler only draws
        /// live plays while it is 30. The initial -1 matches no case.
        /// </summary>
        private int curStat = -1;
        /// <summary>
        /// Card count last seen by UpdateCardsNum. It lets the low-card voice play once per new
        /// value instead of on every refresh. It starts at the int default of 0.
        /// </summary>
        private int localCardNumSave;

        /// <summary>
        /// Resolves child nodes by fixed paths, so a renamed node in the prefab breaks these
        /// lookups.
        /// </summary>
        private void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            myoutCardEffTran = this.transform.Find("outCardEff/cardsEff");
            fxUiPosTran = this.transform.parent.parent.transform.Find("BottomParent/FxUiPos_Right");
            // showOps must be found before UpdateState(0) below, because ShowOutOp walks its
            // children.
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
            // The countdown component is added at runtime on the clock node under ShowOps. Showing
            // the clock therefore hides every other prompt.
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();

            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("jingshideng").gameObject;
            _longCount = transform.Find("DisplayTrans/longGObj/longCount").gameObject.GetComponent<Text>();
            bawangCallEffect = transform.Find("BawangCall");
            UpdateCardBack();
            // Starts in state 0: prompts hidden, counter and warning light off, out-card list
            // emptied.
            UpdateState(0);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
        }

        /// <summary>
        /// Registration and removal are paired in OnEnable and OnDisable, so theme callbacks only
        /// reach an enabled component. Both event ids end in UpdateCardBack.
        /// </summary>
        void OnEnable()
        {
            EventCenter.Instance.Register(UIEventType.UI_CHANGE_TABLE_THEME, UpdateCardBack);
            EventCenter.Instance.Register(4206, UpdateMyDecoration);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CHANGE_TABLE_THEME, UpdateCardBack);
            EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
        }

        /// <summary>
        /// Applies the current theme's card back to the card-count image. It returns early while a
        /// UITableMatchJD window is active, leaving the image unchanged.
        /// </summary>
        public void UpdateCardBack()
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>())
            {
                return;
            }
            // The image is looked up again by path here rather than taken from paishuObj.
            Image cardbackImg = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (cardbackImg != null)
            {
                TableManager.Instance.ChangeCardBg(cardbackImg, false);
            }
        }

        private void UpdateMyDecoration()
        {
            this.UpdateCardBack();
        }

        /// <summary>
        /// Hides every prompt, then removes all played cards. Unity's Destroy takes effect at the
        /// end of the frame, so childCount and the indices stay stable during the loop. Each child
        /// is also deactivated so it disappears at once.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);
            for (int i = 0; i < outcardsTran.childCount; ++i)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        // 更新表面状态
        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            // 状态判断
            curStat = tseat.state;
            // States 0, 20 and 30 all start from a cleared seat. Only 30 then rebuilds what the
            // snapshot says this seat shows for the table phase in tableState.
            switch (tseat.state)
            {
                case 0:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case 20: //等待开始  
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case 30: //游戏中
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);

                    if (tableState == 15) //叫地主阶段
                    {
                        // When the right seat is the one to act, only the clock shows, started
                        // with 10. Otherwise the seat's recorded answer is shown, chosen by
                        // callModeGrab.
                        if (LWDManager.Instance.tableInfo.stat.nowop == LWDManager.Instance.rightSeatId)
                        {
                            OpreateAll(10);
                        }
                        else
                        {
                            if (LWDManager.Instance.callModeGrab)
                            {
                                OutShowGrab(tseat.call2);
                            }
                            else
                            {
                                OutShowCall(tseat.call);
                            }
                        }
                    }
                    else if (tableState == 18) //加倍阶段
                    {
                        // A @double of 0 starts the clock with 3. Any other value is passed to
                        // OutShowJiabei to show the recorded choice.
                        if (tseat.@double == 0) //未操作过翻倍
                        {
                            OpreateAll(3);
                        }
                        else //已操作过翻倍
                        {
                            OutShowJiabei(tseat.@double);
                        }
                    }
                    else if (tableState == 20) //出牌阶段
                    {
                        if (LWDManager.Instance.tableInfo.stat.nowop == LWDManager.Instance.rightSeatId) //操作中
                        {
                            OpreateAll(10);
                        }
                        else if (LWDManager.Instance.tableInfo.stat.topseat == LWDManager.Instance.rightSeatId) //右座位已出牌
                        {
                            // Rebuilds the top play from tableInfo.stat.topcard, sorted by
                            // GetCardListSortedLong. Here every card gets the dizhu marker when
                            // this seat is the dizhu. OutCardsHandler marks only the last card.
                            foreach (CardInfo info in CardCommon.GetCardListSortedLong(LWDManager.Instance.tableInfo.stat.topcard, false))
                            {
                                GameObject cardObj = Instantiate(_cardPrefab_M);
                                cardObj.transform.SetParent(outcardsTran, false);
                                cardObj.transform.LocalNormalize();
                                LWDCardEndComponent card = cardObj.AddComponent<LWDCardEndComponent>();
                                card.SetCardInfoByServerNum(info.ServerNum, false);
                                card.SetDizhuShow(LWDManager.Instance.dizhuSeatId == LWDManager.Instance.rightSeatId);

                            }
                        }
                        else if (LWDManager.Instance.tableInfo.stat.topseat == LWDManager.Instance.mySeatId && LWDManager.Instance.tableInfo.stat.nowop == LWDManager.Instance.leftSeatId) //自己出牌了右座位没出牌，示意不出
                        {
                            // The local seat holds the top play and the turn has reached the left
                            // seat, so the right seat passed in between. The pass prompt shows and
                            // a pass is added to gameFinishGaInfo with 1003.
                            ShowOutOp(buchuTrans);
                            LWDManager.Instance.gameFinishGaInfo.AddPassNum(1003);

                        }
                    }
                    break;
            }
        }

        // 更新显示状态
        public void UpdateState(int state)
        {
            // Unlike UpdateByTableSeat this only sets display state. Case 199 hides prompts,
            // counter and warning light but keeps played cards on screen. Case 30 only records the
            // state, which lets OutCardsHandler draw.
            curStat = state;
            switch (state)
            {
                case 0:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    break;
                case 20: //等待开始   
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case 199://等表状态
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case 30: //游戏中
                    break;
            }
        }

        //展示的牌变灰
        public void GrayOutAllCard()
        {
            // Expects every child of outcardsTran to carry LWDCardEndComponent, as all builders in
            // this class add one.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<LWDCardEndComponent>().SetGrayShow(true);
            }
        }

        // 桌子出牌及提示, _cardPrefab_M是发牌的prefab和自己出牌的prefab不一样
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false, Transform lastSeat = null, LWDHeadPlayerInfo headPlayerInfo = null, List<int> handsCards = null, int issvr = 0)
        {
            // Shows one play by the right seat. An empty or null list is a pass. Otherwise card
            // objects are built and effects and voice are chosen by outCardType. With islast the
            // cards are drawn grey with the falling animation, and every effect, counter and voice
            // is skipped.
            var addShangCustomVoiceStr = "";
            //这个状态下，现实规则为可能会出牌的小人，否则隐藏 
            if (curStat != 30 && !islast)
            {
                return;
            }
            // A pass first hides all prompts. Only a live pass (not islast) then shows the pass
            // prompt, counts it, and asks TableVoiceHelper.YaoBuQi for a voice clip. A null clip
            // plays nothing.
            if (outcards == null || outcards.Count == 0)
            {
                //不出更新提示
                ShowOutOp(null);
                if (!islast)
                {
                    ShowOutOp(buchuTrans);
                    LWDManager.Instance.gameFinishGaInfo.AddPassNum(1003);
                    // Names are used as they stand: landlord is true when the local seat is not
                    // the dizhu seat, next is true when the right seat is not the dizhu seat.
                    bool landlord = LWDManager.Instance.mySeatId != LWDManager.Instance.dizhuSeatId;
                    bool next = LWDManager.Instance.rightSeatId != LWDManager.Instance.dizhuSeatId;
                    addShangCustomVoiceStr = TableVoiceHelper.YaoBuQi(LWDManager.Instance.rightGender, landlord, LWDManager.Instance.topcards, next);
                    if (addShangCustomVoiceStr != null)
                    {
                        SoundMgr.Instance.PlayVoice(addShangCustomVoiceStr);
                    }
                }
            }
            else
            {
                if (!islast)
                {
                    // The last argument is true for types 13 and above, the same types that take
                    // the bomb and rocket branches below.
                    LWDTableFxCtrl.Instance.PlayLongType(outcards, fxUiPosTran, outCardType >= 13);
                    switch (outCardType)
                    {
                        case 6:
                            LWDTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case 7:
                            LWDTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran);
                            SoundMgr.Instance.PlayVoice("liandui");
                            break;
                        case 8:
                        case 9:
                        case 10:
                            LWDManager.Instance.gameFinishGaInfo.AddPlanNum(1003);
                            SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceFeiji2"));
                            // The effect anchor depends on screen width. Wide screens look two
                            // parents up, others three, so both hierarchies must contain
                            // BottomParent/FxPai.
                            LWDTableFxCtrl.Instance.PlayFx(ThemeMgr.Instance.GetPathByName("feiji"), GameCommon.IsWideScreen() ? this.transform.parent.parent.transform.Find("BottomParent/FxPai") : this.transform.parent.parent.parent.Find("BottomParent/FxPai"));
                            break;
                        case 13:
                            // In the combo_bomb play mode, bomb types accepted by
                            // IsGogogoSpecialBombType go to their own counter keyed by
                            // outBombType. Every other type-13 play adds to the plain bomb count.
                            if (LWDManager.Instance.tableInfo.playMode == "combo_bomb" && LWDManager.Instance.gameFinishGaInfo.IsGogogoSpecialBombType(outBombType))
                            {
                                LWDManager.Instance.gameFinishGaInfo.AddGogogoBombNum(1003, outBombType);
                            }
                            else
                            {
                                LWDManager.Instance.gameFinishGaInfo.AddBombNum(1003);
                            }

                            LWDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1003, GameCommon.IsWideScreen() ? this.transform.parent.parent.transform.Find("BottomParent/FxPai") : this.transform.parent.parent.parent.Find("BottomParent/FxPai"), outBombType, lastSeat, headPlayerInfo);
                            break;
                        case 14:
                            LWDManager.Instance.gameFinishGaInfo.AddBombNum(1003);
                            LWDTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, GameCommon.IsWideScreen() ? this.transform.parent.parent.transform.Find("BottomParent/FxPai") : this.transform.parent.parent.parent.Find("BottomParent/FxPai"));
                            break;
                    }
                }

                List<int> sortedOutCards = new List<int>();
                // Server-sent (issvr == 1) and islast lists are re-sorted: first by
                // GetCardListSortedLong, then by type through OutCardsDoubleSort. Other lists are
                // used in the order given, as the same list object.
                if (issvr == 1 || islast == true)
                {
                    List<CardInfo> cards = CardCommon.GetCardListSortedLong(outcards, false);
                    for (int i = 0; i < cards.Count; ++i)
                    {
                        sortedOutCards.Add(cards[i].ServerNum);
                    }
                    sortedOutCards = this.OutCardsDoubleSort(sortedOutCards, outCardType);
                }
                else
                {
                    sortedOutCards = outcards;
                }

                int count = 0;
                foreach (int cardinfo in sortedOutCards)
                {
                    GameObject cardObj = Instantiate(_cardPrefab_M);
                    cardObj.transform.SetParent(outcardsTran, false);
                    cardObj.transform.LocalNormalize();
                    LWDCardEndComponent card = cardObj.AddComponent<LWDCardEndComponent>();
                    card.SetCardInfoByServerNum(cardinfo, false);
                    card.SetDizhuShow(false);
                    // islast cards are greyed from the start, and each one gets a drop animation
                    // placed by its position in the list.
                    card.SetGrayShow(islast);

                    if (islast) {
                        OneCardShowLastAni(count, cardObj.transform.Find("Panel"), sortedOutCards.Count);
                    }

                    count++;
                }
                // New children are appended, so the last child is the final card just added. Only
                // that card gets the dizhu marker.
                outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<LWDCardEndComponent>().SetDizhuShow(LWDManager.Instance.dizhuSeatId == LWDManager.Instance.rightSeatId);
                if (!islast)
                {
                    // Plays containing cards counted by GetCardsLongCount use the ChuPaiLong voice
                    // and skip the out-card animation below. All others get the animation plus a
                    // lead or follow voice.
                    if (sortedOutCards.GetCardsLongCount() > 0)
                    {
                        addShangCustomVoiceStr = TableVoiceHelper.ChuPaiLong(LWDManager.Instance.rightGender, sortedOutCards, outCardType, outBombType);
                        if (addShangCustomVoiceStr != null)
                        {
                            SoundMgr.Instance.PlayVoice(addShangCustomVoiceStr);
                        }
                    }
                    else
                    {
                        #region 出牌动作
                        // isLastHand is true only when handsCards is given and empty. A null
                        // handsCards counts as not the last hand.
                        bool isLastHand = handsCards != null && handsCards.Count < 1;
                        // The second argument is true only for types 13 and 14. The fixed offset
                        // and the "rightSeat" tag are passed straight to DDZTableCardEff.
                        MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(isLastHand, outCardType == 13 || outCardType == 14, new Vector3(56.9f, -44f, 0f), this.outcardsTran, myoutCardEffTran, outcards, "rightSeat");

                        #endregion

                        #region 出牌语音
                        // A new round uses the lead voice ChuPai. Otherwise GuanPai picks a voice
                        // for following the current top cards.
                        if (LWDManager.Instance.isNewRound)
                        {
                            addShangCustomVoiceStr = TableVoiceHelper.ChuPai(LWDManager.Instance.rightGender, sortedOutCards, outCardType, outBombType);
                            if (addShangCustomVoiceStr != null)
                            {
                                SoundMgr.Instance.PlayVoice(addShangCustomVoiceStr);
                            }
                        }
                        else
                        {
                            bool landlord = LWDManager.Instance.mySeatId != LWDManager.Instance.dizhuSeatId;
                            bool next = LWDManager.Instance.rightSeatId != LWDManager.Instance.dizhuSeatId;
                            //case: 过王
                            addShangCustomVoiceStr = TableVoiceHelper.GuanPai(LWDManager.Instance.rightGender, landlord, LWDManager.Instance.topcards, next, sortedOutCards, outCardType, 0);
                            if (addShangCustomVoiceStr != null)
                            {
                                SoundMgr.Instance.PlayVoice(addShangCustomVoiceStr);
                            }
                        }
                        #endregion
                    }
                }
            }
        }

        //牌落下去的动画
        private void OneCardShowLastAni(int index, Transform _panel, int allNum) {
            // Lays cards out in rows of 9. Each panel starts offset right by its distance from the
            // row's end and up by its row, then slides to 10 units left of its home x and snaps
            // back in 0.016. Example: index 0 gives an offset of (9-1-0)*43.8 = 350.4 and a slide
            // time of 0.16+8*0.016-0.016 = 0.272. Index 10 is in row 1 with column 1, giving an
            // offset of 306.6 right, 46.5 up, and a 0.33 delay.
            var _panelPosX = _panel.localPosition.x;
            var _panelPosY = _panel.localPosition.y;
            var _width = 9;

            var _panelPosMoveX = (_width - 1 - index % _width) * 43.8f;
            var _panelPosMoveY = index / _width * 46.5f;

            var _closeTime = 0.016f;

            var _refurnTime = 0.16f + (_width - 1 - (index % _width)) * (_closeTime) - _closeTime * 1f;

            // The panel jumps to its start offset before any tween runs. The tweens below move it
            // back to the stored home position.
            _panel.localPosition = new Vector3(_panelPosX + _panelPosMoveX, _panelPosY + _panelPosMoveY, _panel.localPosition.z);

            #region ---
                if (index < _width)
                {
                    // DOKill drops any tween still running on this panel, so the new slide does
                    // not fight an older one.
                    _panel.DOKill();

                    _panel.DOLocalMoveX(_panelPosX - 10f, _refurnTime).SetEase(Ease.Linear).OnComplete(() => {
                        _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                    });
                }
                else
                {
                    //等的时间分父未开始动和均分动
                    #region 牌
                    _panel.gameObject.SetActive(false);

                    _panel.DOKill();

                    _panel.DOLocalMoveX(_panelPosX - 10f, _refurnTime).SetDelay(index / _width * 0.33f).SetEase(Ease.Linear).OnComplete(() => {
                        _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                    });

                    _panel.DOLocalMoveY(_panelPosY, 0.01f).SetDelay(index / _width * 0.33f).SetEase(Ease.Linear).OnComplete(() => {
                        _panel.gameObject.SetActive(true);
                    });
                    #endregion
                }
                #endregion
        }

        /// <summary>
        /// Shows only the clock node, hiding every other prompt. Its countdown starts from the
        /// current local time with the given length.
        /// </summary>
        public void OpreateAll(int selfOpTime)
        {
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Call values 0 to 3 map to the matching prompt. Any other value leaves the current prompt
        /// as it is.
        /// </summary>
        public void OutShowCall(int callScore)
        {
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

        /// <summary>
        /// 加抢地主的时候
        /// </summary>
        /// <param name="callScore"></param>
        public void OutShowGrab(int callScore)
        {
            ShowOutOp(null);
            if (LWDManager.Instance.calledGrab)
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
        /// 1, 2 and 4 each show a prompt. 3 and unlisted values leave the current prompt unchanged.
        /// </summary>
        public void OutShowJiabei(int multi)
        {
            switch (multi)
            {
                case 1:
                    ShowOutOp(bujiabeiTrans);
                    break;
                case 2:
                    ShowOutOp(jiabeiTrans);
                    break;
                case 3:
                    break;
                case 4:
                    ShowOutOp(superJiabeiTrans);
                    break;
            }
        }

        public void JiabeiEnd()
        {
            ShowOutOp(null);
        }

        /// <summary>
        /// 播放霸王呼叫动画
        /// </summary>
        public void ShowBawangCallEffect()
        {
            // The node is shown, then hidden after 2 seconds of scaled game time.
            StartCoroutine(IEShowBawangCallEffect());
        }
        /// <summary>
        /// 播放霸王叫地主动画协程
        /// </summary>
        /// <returns></returns>
        IEnumerator IEShowBawangCallEffect()
        {
            GameObjectEx.SetActiveEx(bawangCallEffect.gameObject, true);
            yield return new WaitForSeconds(2);
            GameObjectEx.SetActiveEx(bawangCallEffect.gameObject, false);
        }

        //根据显示服务器给的牌逻辑排序，根据显示的所属牌型进行排序。一般来说服务器给的是从大到下，而一些如三带一最小的那个会跑到前面，要拍逻辑序来搞
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            if (!LWDManager.Instance.isGoLaiziPlayMode)
            {
                return this.OutCardsDoubleSortNormal(outsortcards, outCardType);
            }
            else
            {
                return this.OutCardsDoubleSortGoLaizi(outsortcards, outCardType);
            }
        }

        //正常洗牌
        private List<int> OutCardsDoubleSortNormal(List<int> outsortcards, int outCardType)
        {
            // Types 4, 5 and 9 are reordered by SortSandai, 10 by SortFeijiWithPair, and 11 and 12
            // by SortSidai. Every other type returns the input list as is.
            List<int> outcards = new List<int>();
            switch (outCardType)
            {
                case 4:
                case 5:
                case 9:
                    outcards = outsortcards.SortSandai();
                    break;
                case 10:
                    outcards = outsortcards.SortFeijiWithPair();
                    break;
                case 11:
                case 12:
                    outcards = outsortcards.SortSidai();
                    break;
                case 1:
                case 14:
                default:
                    outcards = outsortcards;
                    break;
            }
            return outcards;
        }

        //癞子洗牌
        private List<int> OutCardsDoubleSortGoLaizi(List<int> outsortcards, int outCardType)
        {
            // Type 0 returns the input untouched. All other types go through
            // CardUtilGo.GetFixOutCardsList.
            List<int> outcards = outsortcards;
            if (outCardType != 0)
            {
                outcards = CardUtilGo.GetFixOutCardsList(outsortcards, outCardType);
            }
            return outcards;
        }

        //操作显示
        private void ShowOutOp(Transform curOp)
        {
            // Passing null hides every child. Passing a node that is not a child of showOps also
            // hides all of them.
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

        //更新对家手牌数量
        public void UpdateCardsNum(int num)
        {
            // The counter is shown on every update. The warning light is on only for 1 or 2 cards.
            // The BaoPai voice plays only when that count differs from the saved one. Example: 3→2
            // plays, 2→2 stays silent, 2→1 plays again. Counts of 0 or 3 and up reset the saved
            // value.
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();
            if (num > 0 && num < 3)
            {
                jingshidengObj.SetActive(true);

                if (num != localCardNumSave)
                {
                    localCardNumSave = num;

                    string addShangCustomVoiceStr = TableVoiceHelper.BaoPai(LWDManager.Instance.rightGender, num);

                    if (addShangCustomVoiceStr != null)
                    {
                        SoundMgr.Instance.PlayVoice(addShangCustomVoiceStr);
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
        /// 更新玩家龙的张数
        /// </summary>
        /// <param name="num"></param>
        public void UpdateLongCardsNum(int num)
        {
            _longCount.text = num.ToString();
        }
    }



    /// <summary>
    /// 选择报多个中的出哪一个牌
    /// </summary>
    public class LWDSelectDiverseOutCard : MonoBehaviour
    {
        /// <summary>
        /// Lists card groups as clickable rows, reusing rows and card objects between calls. It
        /// reports the chosen row index via UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT. Init must run
        /// before SetAllCandidateGroups because it finds the templates.
        /// </summary>
        public TableClock tableClock;
        //主干
        public Button _closeBtn;//取消按钮
        private Transform _scrollView;
        private Transform _cardPrefab;//卡牌预制体
        private Transform _groupParentPref;//卡牌组预制体

        private Transform _verticalGroup;
        /// <summary>
        /// Pool of row objects. Index i holds the row named i, which OnClick_Select reads back.
        /// </summary>
        private List<Transform> _listVerticalGroup = new List<Transform>();//牌组价
        public void Init()
        {
            _scrollView = transform.Find("ScrollView");
            _cardPrefab = _scrollView.Find("TDLZCardPrefab");
            // The card and row templates are deactivated so they never show themselves. Copies are
            // made active when created.
            _cardPrefab.SetTransActive(false);
            _groupParentPref = _scrollView.Find("GroupParent");
            _groupParentPref.SetTransActive(false);
            // The Button on the popup root acts as the cancel action: clicking it only hides the
            // popup and sends no result.
            _closeBtn = transform.GetComponent<Button>();
            _verticalGroup = _scrollView.Find("Viewport/VerticalLayoutGroup");

            _closeBtn.onClick.AddListener(() =>
            {
                gameObject.SetActive(false);
            });
            tableClock = _scrollView.Find("ClockParent/Clock").gameObject.AddComponent<TableClock>();
            tableClock.Init();
            tableClock.SetDecoration(1001);

        }

        //设置可选择牌型
        public void SetAllCandidateGroups(List<CardGroup> allCardGroup)
        {
            // Rows past the pool size are created. Rows past the group count are hidden rather
            // than destroyed, so later calls can reuse them.
            ResizeView(allCardGroup);
            transform.gameObject.SetActive(true);
            int count = allCardGroup.Count.MathMax(_listVerticalGroup.Count);
            for (int i = 0; i < count; ++i)
            {
                if (i >= _listVerticalGroup.Count)
                {
                    Transform parent = CreateOneGroup(i);
                    _listVerticalGroup.Add(parent);
                }
                Transform group = _listVerticalGroup[i];
                if (i < allCardGroup.Count)
                {
                    group.gameObject.SetActive(true);
                    SetOneGroup(allCardGroup[i], group);
                }
                else
                {
                    group.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// The height depends only on the group count: 2 gives 218, 3 gives 290, anything else
        /// gives 300. The width grows by 30.5 per card beyond 9 in the first group, so 12 cards
        /// give 377+3*30.5 = 468.5. At least one group is needed, since the first group is indexed.
        /// </summary>
        private void ResizeView(List<CardGroup> allCardGroup)
        {
            float height;
            if (allCardGroup.Count == 2)
            {
                height = 218;
            }
            else if (allCardGroup.Count == 3)
            {
                height = 290;
            }
            else
            {
                height = 300f;
            }
            float width;

            if (allCardGroup[0].CardList.Count <= 9)
            {
                width = 377;
            }
            else
            {
                width = 377 + (allCardGroup[0].CardList.Count - 9) * 30.5f;
            }
            _scrollView.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        }

        /// <summary>
        /// Each row is named after its pool index, and the click handler is registered on it once
        /// at creation.
        /// </summary>
        private Transform CreateOneGroup(int index)
        {
            Transform group = Instantiate(_groupParentPref, _verticalGroup);
            group.LocalNormalize();
            group.name = index.ToString();
            GameCommon.RegisterButtonClickEvent(group, OnClick_Select, true, true);
            group.SetTransActive(true);
            return group;
        }

        private void SetOneGroup(CardGroup cardGroup, Transform parent)
        {
            // Card objects are kept per row. Missing ones are cloned and appended, so GetChild(i)
            // finds the new one. Extra ones are hidden.
            int count = cardGroup.CardList.Count.MathMax(parent.childCount);
            for (int i = 0; i < count; ++i)
            {

                if (i >= parent.childCount)
                {
                    Transform card = Instantiate(_cardPrefab, parent);
                    card.LocalNormalize();
                    card.gameObject.SetActive(true);
                }
                Transform target = parent.GetChild(i);
                if (i < cardGroup.CardList.Count)
                {
                    SetOneCard(target, cardGroup.CardList[i]);
                    target.gameObject.SetActive(true);
                }
                else
                {
                    target.gameObject.SetActive(false);
                }
            }
        }

        private void SetOneCard(Transform trans, CardInfo cardInfo)
        {
            // GetOrAddComponent reuses the component already on a pooled card instead of stacking
            // new ones.
            LWDCardEndgameClickable card = trans.gameObject.GetOrAddComponent<LWDCardEndgameClickable>();
            card.SetCardInfoByNum(cardInfo.ServerNum, true);
            card.SetZhaShow(false);
            card.SetDizhuShow(false);
        }

        /// <summary>
        /// The popup closes before the event is sent. The index comes from parsing the clicked
        /// button's name, so it expects the numeric names given in CreateOneGroup.
        /// </summary>
        private void OnClick_Select(Button btn)
        {
            transform.gameObject.SetActive(false);
            var index = int.Parse(btn.name);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, index);
        }
    }

}
