/*
 * Drives the left opponent's seat in a match table view. Awake caches child transforms once. After
 * that, ShowOutOp keeps at most one status badge under ShowOps visible: pass, call scores, grab,
 * double or the countdown clock. The class also spawns card objects for the cards that seat plays
 * and keeps a remaining-card counter with a warning light. UpdateState or UpdateByTableSeat set
 * curStat first, and OutCardsHandler only draws cards while curStat is the playing state, or when
 * islast asks for the end-of-hand reveal. Seat ids, the landlord seat, play modes and statistics
 * are all read from FansMatchJDManager.Instance, and theme events re-skin the counter badge while
 * the component is enabled.
 */
using System.Collections.Generic;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// Awake expects these children: outCardList, outCardEff/cardsEff, ShowOps with its named
    /// badges and Clock, DisplayTrans/CardCount with a Text child, and jingshideng. It also expects
    /// BottomParent/FxUiPos_Left two levels up. A missing ShowOps, Clock, CardCount or jingshideng
    /// throws on its first dereference.
    /// </summary>
    public class FansMatchJDLeftPlayerComment : MonoBehaviour
    {
        //出的牌
        public Transform outcardsTran;
        /// <summary>
        /// Effect anchor handed to the out-card animation in OutCardsHandler.
        /// </summary>
        Transform myoutCardEffTran;
        /// <summary>
        /// Anchor for the straight, pair-straight and rocket play effects.
        /// </summary>
        Transform fxUiPosTran;

        /// <summary>
        /// Parent of the mutually exclusive badges. ShowOutOp compares each child against one of
        /// the transforms cached below, so a child not cached here can only ever be hidden.
        /// </summary>
        Transform showOps;
        Transform buchuTrans;
        Transform jiabeiTrans;
        Transform bujiabeiTrans;
        Transform superJiabeiTrans;
        Transform bujiaoTrans;
        Transform jiaodizhuTrans;
        Transform buqiangTrans;
        Transform grabdizhuTrans;
        Transform fen1Trans;
        Transform fen2Trans;
        Transform fen3Trans;
        /// <summary>
        /// The clock badge, which OpreateAll shows while tableClock counts down.
        /// </summary>
        Transform naozhongTrans;

        //剩余牌数
        public int cardnum = 17;
        GameObject paishuObj;
        GameObject jingshidengObj;//剩余牌过小的警示灯
        Text cardNumTxt;

        //倒计时闹钟
        public DDZ.UI.TableClock tableClock;

        /// <summary>
        /// Stays -1 until Awake calls UpdateState. OutCardsHandler uses it as a gate, so cards sent
        /// before a playing state is set are dropped unless islast is true.
        /// </summary>
        int curStat = -1;//正在使用中的状态

        /// <summary>
        /// Order matters here. The clock must be added and initialized before OpreateAll can run,
        /// and UpdateState must come after showOps, paishuObj and jingshidengObj are cached because
        /// it touches all three.
        /// </summary>
        void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            
            myoutCardEffTran = transform.Find("outCardEff/cardsEff");

            // Resolved from the grandparent, so this seat must sit two levels below the object
            // holding BottomParent.
            fxUiPosTran = transform.parent.parent.Find("BottomParent/FxUiPos_Left");

             //操作按钮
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


            // The clock component is added at runtime rather than looked up, so the Clock object
            // needs none in advance. Init runs before any PlayCountdown.
            tableClock = naozhongTrans.gameObject.AddComponent<DDZ.UI.TableClock>();
            tableClock.Init();


            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>(); ;
            jingshidengObj = transform.Find("jingshideng").gameObject;
            
            // Applies the current card-back skin once; later changes arrive through the events
            // registered in OnEnable.
            UpdateCardBack();

            // Starts from 0, the value the idle case's label gives. That clears played cards and
            // hides every badge, the counter and the warning light.
            UpdateState(0);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
        }

        void OnEnable()
        {
            // Registered here and removed in OnDisable with the same handlers, so a disabled seat
            // ignores theme changes. Event 4206 is routed through UpdateMyDecoration to the same
            // re-skin.
            EventCenter.Instance.Register(UIEventType.UI_CHANGE_TABLE_THEME, UpdateCardBack);

            EventCenter.Instance.Register(4206, UpdateMyDecoration);
        }

        void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CHANGE_TABLE_THEME, UpdateCardBack);

            EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
        }

        /// <summary>
        /// Parameterless wrapper so event 4206 can reuse UpdateCardBack.
        /// </summary>
        void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        /// <summary>
        /// Skips the re-skin entirely while the UITableMatchJD window is active. Otherwise it finds
        /// the CardCount badge again and passes its Image to TableManager.ChangeCardBg. If that
        /// object has no Image, nothing happens.
        /// </summary>
        public void UpdateCardBack()
        {
            bool isMatchWin = DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>();
            if (isMatchWin)
            {
                return;
            }
            GameObject iconBgObj = transform.Find("DisplayTrans/CardCount").gameObject;
            var iconBgImg = iconBgObj.GetComponent<UnityEngine.UI.Image>();
            if (iconBgImg != null)
            {
                TableManager.Instance.ChangeCardBg(iconBgImg);
            }
        }

        /// <summary>
        /// Hides all badges, then removes every played card. Destroy is deferred to the end of the
        /// frame, so childCount stays the same during the loop and every index is visited.
        /// SetActive(false) hides each card immediately while it still exists.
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

        #region old
        /// <summary>
        /// Rebuilds this seat from a server seat snapshot. It stores the seat state in curStat and
        /// resets the display. Then, for the playing state, it decides from the table state which
        /// clock, badge or cards to show.
        /// </summary>
        public void UpdateByTableSeat(Table.TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                // Idle and ready share one branch: reset everything and stop.
                case FansMatchJDManager.ST_IDLE: // cgp: 0
                case FansMatchJDManager.ST_READY: // cgp: 20
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    return;
                case FansMatchJDManager.ST_PLAYING: // cgp: 30
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);

                    // Call phase. If it is this seat's turn, a 10-second clock is shown. Otherwise
                    // grab mode shows the choice stored in call2, and score mode shows the score
                    // stored in call.
                    if (FansMatchJDManager.TABLE_STATE_USER_DIZHU == tableState)
                    { // cgp: 15
                        if (FansMatchJDManager.Instance.tableInfo.stat.nowop == FansMatchJDManager.Instance.leftSeatId)
                        {
                            OpreateAll(10); //10秒时间倒计时
                        }
                        else if (FansMatchJDManager.Instance.callModeGrab)
                        {
                            OutShowGrab(tseat.call2);
                        }
                        else
                        {
                            OutShowCall(tseat.call);
                        }
                    }
                    else if (FansMatchJDManager.TABLE_STATE_USER_JIABEI == tableState)
                    { // cgp: 18
                        // Double phase. A @double of 0 means no choice yet, which shows a 3-second
                        // clock; any other value goes to OutShowJiabei.
                        if (tseat.@double == 0)
                        {
                            OpreateAll(3); //3秒时间倒计时
                        }
                        else
                        {
                            OutShowJiabei(tseat.@double);
                        }
                    }
                    else if (FansMatchJDManager.TABLE_STATE_PLAYING == tableState)
                    { // cgp: 20
                        // Play phase. If it is this seat's turn, the clock is shown. If this seat
                        // holds the top play, those cards are respawned in sorted order, each
                        // marked with the landlord flag when the seat is the landlord. If the
                        // right seat holds it and the local player is to act, the pass badge is
                        // shown and a pass is counted.
                        if (FansMatchJDManager.Instance.tableInfo.stat.nowop == FansMatchJDManager.Instance.leftSeatId)
                        {
                            OpreateAll(10);//10秒时间倒计时
                        }
                        else if (FansMatchJDManager.Instance.tableInfo.stat.topseat == FansMatchJDManager.Instance.leftSeatId)
                        {
                            var cardsTop = CardCommon.GetCardListSorted(FansMatchJDManager.Instance.tableInfo.stat.topcard);
                            foreach (var _card in cardsTop)
                            {
                                GameObject smallCardObj = GameObject.Instantiate(_cardPrefab_M, outcardsTran);
                                smallCardObj.transform.LocalNormalize();

                                JDCardEndComponent oneCard = smallCardObj.AddComponent<JDCardEndComponent>();
                                oneCard.SetCardInfoByServerNum(_card.ServerNum);
                                oneCard.SetDizhuShow(FansMatchJDManager.Instance.dizhuSeatId == FansMatchJDManager.Instance.leftSeatId);
                            }
                        }
                        else if (FansMatchJDManager.Instance.tableInfo.stat.topseat == FansMatchJDManager.Instance.rightSeatId && FansMatchJDManager.Instance.tableInfo.stat.nowop == FansMatchJDManager.Instance.mySeatId)
                        {
                            ShowOutOp(buchuTrans);
                            // Counts the pass in the match statistics under 1002, the same key
                            // every statistics call in this class uses.
                            FansMatchJDManager.Instance.gameFinishGaInfo.AddPassNum(1002);
                        }
                    }
                    return;
                default:
                    return;
            }
        }
        #endregion

        /// <summary>
        /// Lighter than UpdateByTableSeat: it only sets curStat and resets the display. The playing
        /// case changes nothing but curStat, which is enough to let OutCardsHandler accept cards.
        /// The final case hides the badges and counter but keeps played cards on screen.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case FansMatchJDManager.ST_IDLE: //scard.STATE_NOTACTIVE: // cgp: 0
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);

                    // Only the idle and ready cases clear the played cards.
                    ClearOutCards();

                    break;
                case FansMatchJDManager.ST_READY: //scard.STATE_GAME_OVER: // cgp: 20
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case FansMatchJDManager.ST_PLAYING: //scard.STATE_GAME_PLAY: // cgp: 30
                    break;
                case FansMatchJDManager.ST_FINAL: // cgp: 199

                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Every child must carry JDCardEndComponent. Each card spawned in this class gets one.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
            }
        }
		// cgp: outcards有符号
		// islast: 是否是最后一手牌
		// lastSeat: 这里面只有特殊牌型(flash或者三胡的情况才需要，否则就算收到也用不上)
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false
            , Transform lastSeat = null , FansMatchJDHeadPlayerInfo headPlayerInfo = null
            , List<int> handsCards = null, int issvr = 0 /*cgp: issvr=1 表示从协议层入口进来*/
            )
        {
            // The flow is: gate on state, handle a pass, play type-specific effects and
            // statistics, order the cards, spawn them, and mark the last card for the landlord.
            // Then it runs the out-card animation and voice. With islast true it instead lays out
            // the cards grayed and animated for the end of the hand, and skips effects, sounds and
            // statistics.
            string voiceFile = "";

            //必须是游戏状态 || 有完成牌列表
            if (curStat != FansMatchJDManager.ST_PLAYING && !islast)
            {
                // Outside the playing state, only the end-of-hand reveal may pass through.
                return;
            }

            // A null or empty list is a pass. All badges are cleared first. For a live pass the
            // pass badge, statistics and voice follow; for the end-of-hand reveal nothing is
            // shown.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);

                if (!islast)
                {
                    ShowOutOp(buchuTrans);
                    FansMatchJDManager.Instance.gameFinishGaInfo.AddPassNum(1002);

                    var isTopNotLandlord = FansMatchJDManager.Instance.rightSeatId != FansMatchJDManager.Instance.dizhuSeatId;//上家不是地主
                    var isSelfNotLandlord = FansMatchJDManager.Instance.leftSeatId != FansMatchJDManager.Instance.dizhuSeatId;//下家不是地主

                    // The helper picks the voice clip from the seat's gender, both landlord flags
                    // and the current top cards. Null means no sound.
                    voiceFile = TableVoiceHelper.YaoBuQi((FansMatchJDManager.Instance.leftGender), isTopNotLandlord, FansMatchJDManager.Instance.topcards, isSelfNotLandlord);
                    if (voiceFile != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceFile);
                    }
                }
                return;
            }

            if (!islast)
            {
                // Type-specific effects and statistics apply to live plays only. The three plane
                // types share one branch, and a rocket is counted as a bomb.
                switch (outCardType)
                {
                    case (int)DDZOutCardType.CTYPE_STRAIGHT: //ddzcard.CTYPE_STRAIGHT: // cgp: 6
                        FansMatchJDTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f);
                        SoundMgr.Instance.PlayVoice("shunzi");
                        break;
                    case (int)DDZOutCardType.CTYPE_PAIR_STRAIGHT: //ddzcard.CTYPE_PAIR_STRAIGHT: // cgp: 7
                        FansMatchJDTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3f);
                        SoundMgr.Instance.PlayVoice("liandui");
                        break;
                    case (int)DDZOutCardType.CTYPE_PLANE1: //ddzcard.CTYPE_PLANE1: // cgp: 8
                    case (int)DDZOutCardType.CTYPE_PLANE2: //ddzcard.CTYPE_PLANE2: // cgp: 9
                    case (int)DDZOutCardType.CTYPE_PLANE3: //ddzcard.CTYPE_PLANE3: // cgp: 10
                        FansMatchJDManager.Instance.gameFinishGaInfo.AddPlanNum(1002);

                        SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceFeiji2"));
                        // The effect parent depends on screen shape: on wide screens it is the
                        // grandparent's BottomParent/FxPai, otherwise the great-grandparent's.
                        FansMatchJDTableFxCtrl.Instance.PlayFx(ThemeMgr.Instance.GetPathByName("feiji"), GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"), 3f);
                        break;
                    case (int)DDZOutCardType.CTYPE_BOMB: //ddzcard.CTYPE_BOMB: // cgp: 13
                        // cgp: 疯狂连弹没有总的算法返回什么类型的炸弹，就传特定类型区分一下就行了
                        if (FansMatchJDManager.Instance.tableInfo.playMode == "combo_bomb" && FansMatchJDManager.Instance.gameFinishGaInfo.IsGogogoSpecialBombType(outBombType))
                        {
                            FansMatchJDManager.Instance.gameFinishGaInfo.AddGogogoBombNum(1002, outBombType);
                        }
                        else
                        {
                            FansMatchJDManager.Instance.gameFinishGaInfo.AddBombNum(1002);
                        }

                        FansMatchJDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1002, GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"), outBombType, lastSeat, headPlayerInfo);
                        break;
                    case (int)DDZOutCardType.CTYPE_ROCKET: //ddzcard.CTYPE_ROCKET: // cgp: 14

                        FansMatchJDManager.Instance.gameFinishGaInfo.AddBombNum(1002);

                        FansMatchJDTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"));
                        break;
                    default:
                        break;
                }
            }
            var outCardsList = new List<int>();
            // Server-sourced plays and the end-of-hand reveal are sorted ascending and then
            // reordered by card type. Any other call uses outcards as given, as the same list
            // instance, so that caller sets the display order.
            if (issvr == 1 || islast)
            { 
                // 对牌进行从小到大排序
                var outsortcards = CardCommonGo.GetCardListSorted(outcards);
                for (int i = 0; i < outsortcards.Count; i++)
                {
                    outCardsList.Add(outsortcards[i].ServerNum);
                }
                outCardsList = OutCardsDoubleSort(outCardsList, outCardType);
            }
            else
            {
                outCardsList = outcards;
            }

            // 已出牌显示
            {
                // j is each card's position in the list, used to place it in the end-of-hand
                // animation.
                var j = 0;
                foreach (var _card in outCardsList)
                {
                    var smallCardObj = GameObject.Instantiate(_cardPrefab_M, outcardsTran);
                    smallCardObj.transform.LocalNormalize();

                    var oneCard = smallCardObj.AddComponent<JDCardEndComponent>();
                    oneCard.SetCardInfoByServerNum(_card);
                    oneCard.SetDizhuShow(false);
                    // Cards are grayed only for the end-of-hand reveal.
                    oneCard.SetGrayShow(islast);

                    if (islast)
                    {
                        OneCardShowLastAni(j, smallCardObj.transform.Find("Panel"), outCardsList.Count);
                    }
                    j++;
                }

                //cgp: 将最后一张牌位置显示地主
                outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<JDCardEndComponent>().SetDizhuShow(FansMatchJDManager.Instance.dizhuSeatId == FansMatchJDManager.Instance.leftSeatId);
            }

            // isAll is true only when handsCards is non-null and empty, meaning this play emptied
            // the hand; a null list never counts. Bombs and rockets are flagged for the animation.
            // The unsorted outcards list is passed along with a fixed offset for this seat.
            if (!islast)
            {
                // 当all-in出牌时显示all-in动画
                bool isAll = handsCards != null && handsCards.Count < 1;
                MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(isAll, (outCardType == (int)DDZOutCardType.CTYPE_BOMB || outCardType == (int)DDZOutCardType.CTYPE_ROCKET), new Vector3(-61.2f, -44f, 0f), outcardsTran, myoutCardEffTran, outcards, "leftSeat");

                // When the seat leads a new round, ChuPai picks the voice. Otherwise GuanPai picks
                // a beat-the-top voice using the landlord flags and the top cards.
                if (FansMatchJDManager.Instance.isNewRound)
                {
                    voiceFile = TableVoiceHelper.ChuPai((FansMatchJDManager.Instance.leftGender), outCardsList, outCardType, outBombType);
                    if (voiceFile != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceFile);
                    }
                }
                else
                {
                    var isTopNotLandlord = FansMatchJDManager.Instance.rightSeatId != FansMatchJDManager.Instance.dizhuSeatId;//上家不是地主
                    var isSelfNotLandlord = FansMatchJDManager.Instance.leftSeatId != FansMatchJDManager.Instance.dizhuSeatId;//下家不是地主

                    voiceFile = TableVoiceHelper.GuanPai((FansMatchJDManager.Instance.leftGender), isTopNotLandlord, FansMatchJDManager.Instance.topcards, isSelfNotLandlord, outCardsList, outCardType);
                    if (voiceFile != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceFile);
                    }
                }

            }
        }

        /// <summary>
        ///  结算时牌特效动画实现
        /// </summary>
        void OneCardShowLastAni(int index, Transform _panel,int allNum)
        {
            // Each panel is first pushed to a start position, 43.8 left per column and 46.5 up per
            // row, in rows of 9. Tweens then bring it back to its original local position,
            // overshooting 10 to the right and settling in _closeTime. The slide lasts 0.144 s in
            // column 0 and 0.272 s in column 8. For example, index 10 is column 1, row 1: it
            // starts at (-43.8, +46.5) and slides for 0.16 s.
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;

            int colNum = 9;
            float _ox = (index % colNum) * -43.8f;
            float _oy = (index / colNum) * 46.5f;

            float _closeTime = 0.016f;
            float _wholetime = 0.16f + (index % colNum) * _closeTime - _closeTime;

            _panel.localPosition = new Vector3(_panelPosX + _ox, _panelPosY + _oy, _panel.localPosition.z);
            // Cards from the second row on start hidden. After a delay of row × 0.33 s (0.33 s for
            // index 10), their X slide begins and Y returns in 0.01 s, after which the card is
            // shown. DOKill first cancels any earlier tweens on the panel.
            if(index >= colNum)
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX + 10, _wholetime).SetEase(Ease.Linear).SetDelay((index / colNum) * 0.33f).onComplete = () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
                ;
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay((index / colNum) * 0.33f).onComplete = () =>
                {
                    _panel.gameObject.SetActive(true);
                };
            }
            else
            {
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX + 10, _wholetime).SetEase(Ease.Linear).onComplete = () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
            }
        }

        /// <summary>
        /// Clears the played cards and shows only the clock, counting selfOpTime seconds from the
        /// current local time.
        /// </summary>
        public void OpreateAll(int selfOpTime)
        {
            ClearOutCards();
            ShowOutOp(naozhongTrans);

            //cgp闹钟
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
            return;
        }

        /// <summary>
        /// Scores 0 to 3 map to the no-call and 1-, 2- and 3-point badges. Any other value leaves
        /// the current badge as it is.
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
                default:
                    break;
            }
        }

        /// <summary>
        /// Clears first, then calledGrab picks the grab-round badges over the call-round ones. Only
        /// 0 and 1 show a badge.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            ShowOutOp(null);
            if (FansMatchJDManager.Instance.calledGrab)
            {
                switch (callScore)
                {
                    case 0:
                        ShowOutOp(buqiangTrans);
                        break;
                    case 1:
                        ShowOutOp(grabdizhuTrans);
                        break;
                    default:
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
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 1 shows no-double, 2 shows double and 4 shows super double. 3 and any other value leave
        /// whatever is showing, since nothing is cleared first.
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
                case 4:
                    ShowOutOp(superJiabeiTrans);
                    return;
                case 3:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Hides all badges once the doubling phase ends.
        /// </summary>
        public void JiabeiEnd()
        {
            ShowOutOp(null);
        }

        #region 对出牌花色进行二次排序
        /// <summary>
        /// Chooses the reordering by play mode. The result is what gets displayed, so it must keep
        /// every input card.
        /// </summary>
        List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            if (!FansMatchJDManager.Instance.isGoLaiziPlayMode)
            {
                return OutCardsDoubleSortNormal(outsortcards, outCardType);
            }
            return OutCardsDoubleSortGoLaizi(outsortcards, outCardType);
        }

        /// <summary>
        /// Groups patterns with a main part and extras by helper-defined order. Singles, rockets
        /// and any unlisted type return the input list instance unchanged.
        /// </summary>
        List<int> OutCardsDoubleSortNormal(List<int> outsortcards, int outCardType)
        {
            var outCardsList = new List<int>();
            switch (outCardType)
            {
                case (int)DDZOutCardType.CTYPE_SANDAI_ONE: // 3带1
                case (int)DDZOutCardType.CTYPE_SANDAI_TWO: // 3带2(444 777 + 88)
                case (int)DDZOutCardType.CTYPE_PLANE2: // 飞机带单
                    outCardsList = DDZJDCardHelper.SortSandai(outsortcards);
                    break;
                case (int)DDZOutCardType.CTYPE_PLANE3: // 飞机带3对
                    outCardsList = DDZJDCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case (int)DDZOutCardType.CTYPE_FPLANE1: // 飞机带2
                case (int)DDZOutCardType.CTYPE_FPLANE2: // 飞机带2对
                    outCardsList = DDZJDCardHelper.SortSidai(outsortcards);
                    break;
                case (int)DDZOutCardType.CTYPE_ONE: // 一张
                case (int)DDZOutCardType.CTYPE_ROCKET: // 王炸
                default:
                    outCardsList = outsortcards;// 单张和王炸，
                    break;
            }

            return outCardsList;
        }
        
        /// <summary>
        /// A pass type returns the input unchanged; every other type is reordered by CardUtilGo.
        /// </summary>
        List<int> OutCardsDoubleSortGoLaizi(List<int> outsortcards, int outCardType)
        {
            var outCardsList = outsortcards;
            // 非过牌
            if (outCardType != (int)DDZOutCardType.CTYPE_EMPTY)
            {
                outCardsList = CardUtilGo.GetFixOutCardsList(outsortcards, outCardType);
            }
            return outCardsList;
        }
        #endregion

        /// <summary>
        /// Passing null, or a transform that is not a direct child of showOps, hides every badge.
        /// </summary>
        void ShowOutOp(Transform curOp)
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
        /// 更新记牌器的数据
        /// </summary>
        /// <param name="num"></param>
        public void UpdateCardsNum(int num)
        {
            // The counter is shown on every update. A count of 1 or 2 turns on the warning light
            // and plays a voice once per distinct count. For example, 3→2 plays, 2→2 stays silent
            // and 2→1 plays. Counts of 0 or 3 and up hide the light and record the count, so
            // dropping back into range later announces again.
            paishuObj.gameObject.SetActive(true);

            cardNumTxt.text = num.ToString();

            if (num > 0 && num < 3)
            {
                jingshidengObj.SetActive(true);
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    var voiceFile = TableVoiceHelper.BaoPai(FansMatchJDManager.Instance.leftGender, num);
                    if (voiceFile != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceFile);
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
        /// Last count seen. It starts at 0, so the first count of 1 or 2 is always announced.
        /// </summary>
        int localCardNumSave;//保存状态
    }
}
