/*
 * Drives the local player's seat panel at a guided card table. Awake caches the operation panels
 * under OpParent and the result markers under OutOps, and ShowOp and ShowOutOp then keep at most
 * one of each visible. Table snapshots come in through UpdateByTableSeat and UpdateState. Turn
 * prompts come through OpreateCall, OpreateStartJiabei and OpreateNextCard, each of which moves
 * the one shared clock onto the active panel and starts its countdown. OutCardsHandler moves
 * played cards from the hand into the out-card area, plays effects and voices, and records counts
 * on DLJingdianManager.Instance.gameFinishGaInfo. The curStat field, set by both update methods,
 * gates OutCardsHandler.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using System.Collections;
using DDZ;
using QFramework;
using Spine.Unity;


namespace DDZ
{
    /// <summary>
    /// Seat view for the local player. All lookups depend on fixed child names and on the hierarchy
    /// two levels up, and most decisions read shared state from DLJingdianManager.Instance rather
    /// than from parameters.
    /// </summary>
    public class GuideDLJDMyPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Last seat state seen. It starts at -1, and Awake sets it to 0 through UpdateState(0).
        /// OutCardsHandler does nothing unless it is 30, except for an islast call.
        /// </summary>
        private int curStat = -1;
        private GameObject naozhongObj;
        private Button tuoguanBtn;
        public Transform myOutCardsTran;
        private Transform myoutCardEffTran;
        private Transform fxUiPosTran;
        private Transform ops;
        private Transform callScoreOp;
        private Button call0Btn, call1Btn, call2Btn, call3Btn;
        private GameObject call1GrayGo, call2GrayGo;
        private Transform callScoreOpClockTrans;
        private Transform callDizhuOp;
        private Button callBtn, notCallBtn;
        private Transform callDizhuOpClockTrans;
        private Transform grabDizhuOp;
        private Button grabBtn, notGrabBtn;
        private Transform grabDizhuOpClockTrans;
        private Transform multiplyOp;
        private Button jiabei1Btn, jiabei4Btn, sjiabeiGrayBtn, jiabei2Btn;
        private Transform multiplyOpClockTrans;
        private Transform activeOp;
        private Button activeHintBtn;
        public Button activeOutCardBtn;
        private Transform activeOpClockTrans;
        private Transform unactiveOp;
        private Button unactivePassBtn;
        public Button unactiveHintBtn, unactiveOutCardBtn;
        private Transform unactiveOpClockTrans;
        private Transform activeNotHintOp;
        public Button activeOutCardNotHintBtn;
        private Transform activeOpClockNotHintTrans;
        private Transform unactiveNotHintOp;
        private Button unactivePassNotHintBtn;
        public Button unactiveOutCardNotHintBtn;
        private Transform unactiveOpClockNotHintTrans;
        private Transform cantAffordOp;
        private Button cantAffordBtn;
        private Transform cantAffordOpClockTrans;
        public TableClock tableClock;

        private Transform outOps;
        private Transform buchuTrans;
        private Transform jiabeiTrans, superJiabeiTrans, bujiabeiTrans;
        private Transform bujiaoTrans, jiaodizhuTrans;
        private Transform buqiangTrans, grabdizhuTrans;
        private Transform fen1Trans, fen2Trans, fen3Trans;
        /// <summary>
        /// Last remaining-card count passed to ShowLastCardsVoice. It lets the warning voice play
        /// once per change to 1 or 2 instead of on every call.
        /// </summary>
        private int localCardNumSave = 0;
        private Transform _orderPic;
        private FlyScore flyScore;
        /// <summary>
        /// Every Find path here must exist. Transform.Find returns null for a missing child, and
        /// the chained GetComponent or .gameObject call then throws a NullReferenceException, which
        /// stops the rest of Awake.
        /// </summary>
        private void Awake()
        {
            ops = transform.Find("OpParent");

            callScoreOp = ops.Find("CallScoreOp");
            call0Btn = callScoreOp.Find("BtnScore_0").GetComponent<Button>();
            call1Btn = callScoreOp.Find("BtnScore_1").GetComponent<Button>();
            call2Btn = callScoreOp.Find("BtnScore_2").GetComponent<Button>();
            call3Btn = callScoreOp.Find("BtnScore_3").GetComponent<Button>();
            call1GrayGo = callScoreOp.Find("BtnScore_1_gray").gameObject;
            call2GrayGo = callScoreOp.Find("BtnScore_2_gray").gameObject;
            callScoreOpClockTrans = callScoreOp.Find("Clock");

            callDizhuOp = ops.Find("CallDizhuOp");
            callBtn = callDizhuOp.Find("BtnCallDizhu").GetComponent<Button>();
            notCallBtn = callDizhuOp.Find("BtnNotCall").GetComponent<Button>();
            callDizhuOpClockTrans = callDizhuOp.Find("Clock");

            grabDizhuOp = ops.Find("GrabDizhuOp");
            grabBtn = grabDizhuOp.Find("BtnGrabDizhu").GetComponent<Button>();
            notGrabBtn = grabDizhuOp.Find("BtnNotGrab").GetComponent<Button>();
            grabDizhuOpClockTrans = grabDizhuOp.Find("Clock");


            multiplyOp = ops.Find("MultiplyOp");
            jiabei1Btn = multiplyOp.Find("BtnBuJiaBei").GetComponent<Button>();
            jiabei2Btn = multiplyOp.Find("BtnJiaBei").GetComponent<Button>();
            jiabei4Btn = multiplyOp.Find("BtnSuperJiaBei").GetComponent<Button>();
            sjiabeiGrayBtn = multiplyOp.Find("BtnSuperJiaBeiGray").GetComponent<Button>();
            multiplyOpClockTrans = multiplyOp.Find("Clock");

            activeOp = ops.Find("PlayCardCanNotPassOp");
            activeHintBtn = activeOp.Find("BtnHint").GetComponent<Button>();
            activeOutCardBtn = activeOp.Find("BtnPlayCard").GetComponent<Button>();
            activeOpClockTrans = activeOp.Find("Clock");

            unactiveOp = ops.Find("PlayCardCanPassOp");
            unactivePassBtn = unactiveOp.Find("BtnPass").GetComponent<Button>();
            unactiveHintBtn = unactiveOp.Find("BtnHint").GetComponent<Button>();
            unactiveOutCardBtn = unactiveOp.Find("BtnPlayCard").GetComponent<Button>();
            unactiveOpClockTrans = unactiveOp.Find("Clock");


            activeNotHintOp = ops.Find("PlayCardCanNotPassNotHintOp");
            activeOutCardNotHintBtn = activeNotHintOp.Find("BtnPlayCard").GetComponent<Button>();
            activeOpClockNotHintTrans = activeNotHintOp.Find("Clock");

            unactiveNotHintOp = ops.Find("PlayCardCanPassNotHintOp");
            unactivePassNotHintBtn = unactiveNotHintOp.Find("BtnPass").GetComponent<Button>();
            unactiveOutCardNotHintBtn = unactiveNotHintOp.Find("BtnPlayCard").GetComponent<Button>();
            unactiveOpClockNotHintTrans = unactiveNotHintOp.Find("Clock");

            cantAffordOp = ops.Find("CantAffordOp");
            cantAffordBtn = cantAffordOp.Find("BtnPass").GetComponent<Button>();
            cantAffordOpClockTrans = cantAffordOp.Find("Clock");


            tuoguanBtn = transform.Find("BtnCancelRobot").GetComponent<Button>();


            // The clock object gets a TableClock added at runtime and initialised before any
            // countdown. It is hidden below until SetClockParent shows it on a panel.
            naozhongObj = transform.Find("Clock").gameObject;
            tableClock = naozhongObj.AddComponent<TableClock>();
            tableClock.Init();

            outOps = transform.Find("OutOps");
            buchuTrans = outOps.Find("buchu");
            bujiabeiTrans = outOps.Find("bujiabei");
            jiabeiTrans = outOps.Find("jiabei");
            superJiabeiTrans = outOps.Find("superJiabei");
            bujiaoTrans = outOps.Find("bujiao");
            jiaodizhuTrans = outOps.Find("jiaodizhu");
            buqiangTrans = outOps.Find("buqiang");
            grabdizhuTrans = outOps.Find("grabdizhu");
            fen1Trans = outOps.Find("1fen");
            fen2Trans = outOps.Find("2fen");
            fen3Trans = outOps.Find("3fen");

            myOutCardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff");
            // Climbs two parents to reach BottomParent. Effects for straights, pair chains and
            // rockets are anchored at this position.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");

            _orderPic = transform.parent.Find("orderPic");
            // The FlyScore helper is initialised once here and used later only by IEFlyScore.
            flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<FlyScore>();
            flyScore.Init();

            naozhongObj.gameObject.SetActive(false);
            // Runs after all lookups because UpdateState(0) uses ops, outOps, myOutCardsTran and
            // tuoguanBtn. It starts the seat with no panel, no marker, no out cards and the
            // tuoguan button hidden.
            UpdateState(0);
            RegisterBtnsFunc();
        }
        /// <summary>
        /// Every listener registered here plays the click sound. Of these listeners, only callBtn,
        /// grabBtn and jiabei4Btn also send UI_TABLEXL_GUIDE_MSGCONTINUE, so those are the presses
        /// that advance the guide. The hint and play-card buttons get no listener here.
        /// </summary>
        private void RegisterBtnsFunc() { 
            call0Btn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); });
            call1Btn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); });
            call2Btn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); });
            call3Btn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); });
            jiabei1Btn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); });
            jiabei2Btn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); });
            jiabei4Btn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
            });
            unactivePassBtn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); });
            unactivePassNotHintBtn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); });
            cantAffordBtn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); });

            callBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
            });
            notCallBtn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); });
            grabBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
            });
            notGrabBtn.onClick.AddListener(() =>
                {
                });

            tuoguanBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
            });
        }
        /// <summary>
        /// Hides the current marker and removes every out card. SetActive(false) makes each card
        /// vanish in the same frame, because Destroy takes effect only at the end of the frame. The
        /// delay also keeps childCount steady, so the index loop still reaches every child.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);

            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                var curOutGo = myOutCardsTran.GetChild(i).gameObject;
                curOutGo.SetActive(false);
                GameObject.Destroy(curOutGo);
            }
        }
        //开始生成我的出牌区
        public void GenerateMyOutCards(GameObject _cardPrefab_M, List<CardInfoGo> myoutcardslist)
        {
            // The rebuild waits about 33 ms inside a DOTween sequence. The count is captured now,
            // but the list items are read only when the callback runs, so the caller must not
            // change myoutcardslist before then.
            var smallinterval = 0.033333335f;
            var playerCardsNum = myoutcardslist.Count;
            var seq = DOTween.Sequence();
            seq.AppendInterval(smallinterval);
            seq.AppendCallback(() =>
            {
                ClearOutCards();
                for (int i = 0; i < playerCardsNum; i++)
                {
                    var card = Instantiate(_cardPrefab_M, myOutCardsTran);
                    card.transform.LocalNormalize();
                    var jdCardEndComScr = card.AddComponent<JDCardEndComponent>();
                    jdCardEndComScr.SetCardInfoByServerNum(myoutcardslist[i].ServerNum, false, false);
                    // Unlike OutCardsHandler, every card here gets the dizhu badge when my seat is
                    // dizhuSeatId or doubleDizhuSeatId, not just the last one.
                    jdCardEndComScr.SetDizhuShow(DLJingdianManager.Instance.dizhuSeatId == DLJingdianManager.Instance.mySeatId || DLJingdianManager.Instance.doubleDizhuSeatId == DLJingdianManager.Instance.mySeatId);
                }
            });
        }
        /// <summary>
        /// Rebuilds the seat from a server seat snapshot. States 0 and 20 reset everything and 30
        /// restores the phase given by tablestat. Any other state only updates curStat.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                case 0:
                case 20:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    TuoguanHandler(false);
                    break;
                case 30:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();

                    // tablestat 15 is treated as the calling phase: it opens the call panel on my
                    // turn, or shows my earlier call. tablestat 18 is the multiply phase. Every
                    // other value restores card play.
                    if (tablestat == 15)
                    {
                        // A non-null defenceInfo skips the calling phase entirely, so nothing is
                        // shown for it.
                        if (DLJingdianManager.Instance.tableInfo.defenceInfo == null)
                        {
                            if (DLJingdianManager.Instance.tableInfo.stat.nowop == DLJingdianManager.Instance.mySeatId)
                            {
                                //断线重连，自己状态，弹窗开定时器
                                OpreateCall(10);
                            }
                            else
                            {
                                // Grab mode shows tseat.call2 through OutShowGrab. Score mode
                                // shows tseat.call through OutShowCall.
                                if (DLJingdianManager.Instance.callModeGrab)
                                {
                                    OutShowGrab(tseat.call2);
                                }
                                else
                                {
                                    OutShowCall(tseat.call);
                                }
                            }
                        }
                    }
                    else if (tablestat == 18)
                    {
                        if (tseat.@double == 0)
                        {
                            OpreateStartJiabei(5);
                        }
                        else
                        {
                            OutShowJiabei(tseat.@double);
                        }
                    }
                    else
                    {

                        var topIsMe = DLJingdianManager.Instance.tableInfo.stat.topseat == 0
                                        || DLJingdianManager.Instance.tableInfo.stat.topseat == DLJingdianManager.Instance.tableInfo.stat.nowop;

                        if (DLJingdianManager.Instance.tableInfo.stat.nowop == DLJingdianManager.Instance.mySeatId)
                        {
                            OpreateNextCard(topIsMe, 10, DLJingdianManager.Instance.canCatchCardsServer);
                        }
                        else if (!topIsMe)
                        {
                            //我自己是topseat
                            if (DLJingdianManager.Instance.tableInfo.stat.topseat == DLJingdianManager.Instance.mySeatId)
                            {
                                var topcards = CardCommonGo.GetCardListSorted(DLJingdianManager.Instance.tableInfo.stat.topcard);
                                GenerateMyOutCards(_cardPrefab_M, topcards);
                            }
                            else if (DLJingdianManager.Instance.tableInfo.stat.topseat == DLJingdianManager.Instance.leftSeatId &&
                                     DLJingdianManager.Instance.tableInfo.stat.nowop == DLJingdianManager.Instance.rightSeatId)
                            {
                                ShowOutOp(buchuTrans);
                                DLJingdianManager.Instance.gameFinishGaInfo.AddPassNum(1001);//不出
                            }
                        }
                    }
                    break;
            }
        }
        //更新状态
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case 0:

                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    TuoguanHandler(false);
                    break;
                case 20:

                    ClearOutCards();
                    ShowOp(null);
                    ShowOutOp(null);
                    naozhongObj.SetActive(false);
                    break;
            }
        }
        /// <summary>
        /// Expects every child to carry the JDCardEndComponent that GenerateMyOutCards or
        /// OutCardsHandler added, and grays each one.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Shows my play. An empty or null outcards is a pass. Otherwise the cards are counted,
        /// given effects, reordered, matched against the hand, drawn in the out area, animated and
        /// voiced. islast skips the curStat gate, the effects, the counts and the voices, and grays
        /// the drawn cards for an end-of-game display.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, List<JDCardEndgameClickable> mycardslist, GameObject _cardPrefab_M, int outCardType, int outBombType//牌，和出牌类型，出牌炸弹类型
                                    , bool islast = false, Transform lastSeat = null //这个点为了计算炸弹特效
                                    , DLJDHeadPlayerInfo headPlayerInfo = null,
                                      List<int> handsCards = null,
                                      int issvr = 0)//1为服务器,其他为客户端出牌
        {
            string file = "";//出牌语音
            // Returns unless the seat is in state 30. islast lets the final hand be drawn after
            // the state has moved on.
            if (curStat != 30 && !islast) return;

            // Set only for straight, pair-chain and plane kinds, and passed to ShowOutCardAni.
            bool plane = false;

            // With islast, an empty play only clears the marker. A live pass also shows the pass
            // marker, counts the pass, hides the panel and picks a pass voice.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);

                if (!islast)
                {
                    ShowOutOp(buchuTrans);
                    DLJingdianManager.Instance.gameFinishGaInfo.AddPassNum(1001);//不出
                    ShowOp(null);
                    // island is true when the left seat is neither dizhu seat. topIsFarmer is true
                    // when my seat is neither. Both only feed voice selection.
                    var island = DLJingdianManager.Instance.leftSeatId != DLJingdianManager.Instance.dizhuSeatId && DLJingdianManager.Instance.leftSeatId != DLJingdianManager.Instance.doubleDizhuSeatId;
                    var topIsFarmer = DLJingdianManager.Instance.mySeatId != DLJingdianManager.Instance.dizhuSeatId && DLJingdianManager.Instance.mySeatId != DLJingdianManager.Instance.doubleDizhuSeatId;
                    file = TableVoiceHelper.YaoBuQi(DLJingdianManager.Instance.myGender, island, DLJingdianManager.Instance.topcards, topIsFarmer);
                    if (file != null)
                    {
                        SoundMgr.Instance.PlayVoice(file);
                    }
                }
            }
            else
            {
                ShowOutOp(null);
                ShowOp(null);

                if (!islast)
                {
                    switch (outCardType)
                    {
                        case CardType.Sunzi:
                            {
                                plane = true;
                                DLJDTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f, false, default(Vector3));
                                SoundMgr.Instance.PlayVoice("shunzi");
                            }
                            break;
                        case CardType.Liandui:
                            {
                                plane = true;
                                DLJDTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3f, false, default(Vector3));
                                SoundMgr.Instance.PlayVoice("liandui");
                            }
                            break;
                        case CardType.Feiji:
                        case CardType.Feiji_2:
                        case CardType.Feiji_pair_2:
                            {
                                plane = true;

                                DLJingdianManager.Instance.gameFinishGaInfo.AddPlanNum(1001);

                                // The plane voice and effect start 0.6 s later. Another 1.8 s
                                // after that, UI_CHENGHAO_ADD_BLOOM is sent with -1.
                                GameCommon.DelayExecute(0.6f, (object[] obj) =>
                                {
                                    SoundMgr.Instance.PlayVoice(Singleton<DDZ.UI.ThemeMgr>.Instance.GetPathByName("voiceFeiji2", false));
                                    DLJDTableFxCtrl.Instance.PlayFx(Singleton<DDZ.UI.ThemeMgr>.Instance.GetPathByName("feiji", false), transform.parent.parent.transform.Find("BottomParent/FxPai"), 3f, false, default(Vector3));
                                    DG.Tweening.TweenSettingsExtensions.AppendCallback(DG.Tweening.TweenSettingsExtensions.AppendInterval(DOTween.Sequence(), 1.8f), delegate
                                    {
                                        EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                                    });
                                });

                            }
                            break;
                        case CardType.Bomb:
                            {
                                // Only in "combo_bomb" mode, and only for a bomb type that
                                // IsGogogoSpecialBombType accepts, is the play counted as a gogogo
                                // bomb. Every other bomb goes to AddBombNum.
                                if (DLJingdianManager.Instance.tableInfo.playMode == "combo_bomb"
                                   && DLJingdianManager.Instance.gameFinishGaInfo.IsGogogoSpecialBombType(outBombType))
                                {
                                    DLJingdianManager.Instance.gameFinishGaInfo.AddGogogoBombNum(1001, outBombType);
                                }
                                else
                                {
                                    DLJingdianManager.Instance.gameFinishGaInfo.AddBombNum(1001);
                                }
                                DLJDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1001, transform.parent.parent.Find("BottomParent/FxPai"), outBombType, lastSeat, headPlayerInfo);
                                break;
                            }
                        // A rocket is counted as an ordinary bomb before its own effect plays.
                        case CardType.RocketBomb:
                            {
                                DLJingdianManager.Instance.gameFinishGaInfo.AddBombNum(1001);
                                DLJDTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, transform.parent.parent.transform.Find("BottomParent/FxPai"), true);
                                break;
                            }
                    }
                }
                // Builds the display order. Normal mode always sorts, then applies the per-type
                // reorder. GoLaizi mode sorts and fixes the order only for server plays (issvr 1)
                // or last plays, and keeps a client play's order as given.
                List<int> outcardslist = new List<int>();
                if (!DLJingdianManager.Instance.isGoLaiziPlayMode)
                {
                    var sortcardslist = CardCommonGo.GetCardListSorted(outcards);
                    for (int i = 0; i < sortcardslist.Count; i++)
                    {
                        outcardslist.Add(sortcardslist[i].ServerNum);
                    }
                    outcardslist = OutCardsDoubleSort(outcardslist, outCardType);
                }
                else
                {
                    if (issvr == 1 || islast)
                    {
                        var sortcardslist = CardCommonGo.GetCardListSorted(outcards);
                        for (int i = 0; i < sortcardslist.Count; i++)
                        {
                            outcardslist.Add(sortcardslist[i].ServerNum);
                        }
                        outcardslist = OutCardsDoubleSortGoLaizi(outcardslist, outCardType);
                    }
                    else
                    {
                        outcardslist = outcards;
                    }
                }
                // Each out card takes the first active hand card that matches it, then hides that
                // card so a duplicate value takes a different one. For example, out [5,5] against
                // two active 5s uses the first 5 and then the second. Non-wild cards match on
                // exact cardnum. Wild cards match only by category (2, little wang or big wang),
                // not by number. An out card with no match draws nothing.
                for (int i = 0; i < outcardslist.Count; i++)
                {
                    for (int j = 0; j < mycardslist.Count; j++)
                    {
                        if (outcardslist[i] == mycardslist[j].cardnum
                            &&
                            mycardslist[j].gameObject.activeSelf
                            &&
                            !GameCommon.IsWildCardGo(mycardslist[j].cardnum))
                        {
                            var card = Instantiate(_cardPrefab_M, myOutCardsTran);
                            card.transform.LocalNormalize();
                            var jdCardEndComScr = card.AddComponent<JDCardEndComponent>();
                            jdCardEndComScr.SetCardInfoByServerNum(outcardslist[i], false, false);
                            jdCardEndComScr.SetDizhuShow(false);//末尾开启
                            // Gray only for the islast display. The dizhu badge is added to the
                            // last card after the loop.
                            jdCardEndComScr.SetGrayShow(islast);
                            mycardslist[j].gameObject.SetActive(false);
                            break;
                        }
                        else if (GameCommon.Is2WildCardGo(mycardslist[j].cardnum) && GameCommon.Is2WildCardGo(outcardslist[i]) && mycardslist[j].gameObject.activeSelf)
                        {
                            var card = Instantiate(_cardPrefab_M, myOutCardsTran);
                            card.transform.LocalNormalize();
                            var jdCardEndComScr = card.AddComponent<JDCardEndComponent>();
                            jdCardEndComScr.SetCardInfoByServerNum(outcardslist[i], false, false);
                            jdCardEndComScr.SetDizhuShow(false);//末尾开启
                            jdCardEndComScr.SetGrayShow(islast);
                            mycardslist[j].gameObject.SetActive(false);
                            break;
                        }
                        else if (GameCommon.IsLittleWangWildCardGo(mycardslist[j].cardnum) && GameCommon.IsLittleWangWildCardGo(outcardslist[i]) && mycardslist[j].gameObject.activeSelf)
                        {
                            var card = Instantiate(_cardPrefab_M, myOutCardsTran);
                            card.transform.LocalNormalize();
                            var jdCardEndComScr = card.AddComponent<JDCardEndComponent>();
                            jdCardEndComScr.SetCardInfoByServerNum(outcardslist[i], false, false);
                            jdCardEndComScr.SetDizhuShow(false);//末尾开启
                            jdCardEndComScr.SetGrayShow(islast);
                            mycardslist[j].gameObject.SetActive(false);
                            break;
                        }
                        else if (GameCommon.IsBigWangWildCardGo(mycardslist[j].cardnum) && GameCommon.IsBigWangWildCardGo(outcardslist[i]) && mycardslist[j].gameObject.activeSelf)
                        {
                            var card = Instantiate(_cardPrefab_M, myOutCardsTran);
                            card.transform.LocalNormalize();
                            var jdCardEndComScr = card.AddComponent<JDCardEndComponent>();
                            jdCardEndComScr.SetCardInfoByServerNum(outcardslist[i], false, false);
                            jdCardEndComScr.SetDizhuShow(false);//末尾开启
                            jdCardEndComScr.SetGrayShow(islast);
                            mycardslist[j].gameObject.SetActive(false);
                            break;
                        }
                    }
                }
                // Only the last drawn card gets the dizhu badge, and only when my seat is
                // dizhuSeatId or doubleDizhuSeatId.
                if (myOutCardsTran.childCount > 0)
                {
                    myOutCardsTran.GetChild(myOutCardsTran.childCount - 1).GetComponent<JDCardEndComponent>()
                        .SetDizhuShow(DLJingdianManager.Instance.dizhuSeatId == DLJingdianManager.Instance.mySeatId || DLJingdianManager.Instance.doubleDizhuSeatId == DLJingdianManager.Instance.mySeatId);
                }

                // True only when handsCards is given and empty. A null handsCards counts as not
                // empty.
                var isDisappear = handsCards != null && handsCards.Count < 1;
                // The animation receives the raw outcards, not the reordered outcardslist. Bombs
                // and rockets take its bomb flag.
                MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(isDisappear, outCardType == CardType.Bomb || outCardType == CardType.RocketBomb, new Vector3(-1, 20.5f, 0), myOutCardsTran, myoutCardEffTran, outcards, "selfSeat", plane);
                if (!islast)
                {
                    // A lead in a new round plays the ChuPai voice. A reply to someone else's top
                    // cards plays the GuanPai voice, built from topcards and the same island and
                    // topIsFarmer flags as the pass branch.
                    if (DLJingdianManager.Instance.isNewRound)
                    {
                        file = TableVoiceHelper.ChuPai(DLJingdianManager.Instance.myGender, outcardslist, outCardType, outBombType);
                        if (file != null)
                        {
                            SoundMgr.Instance.PlayVoice(file);
                        }
                    }
                    else
                    {
                        var island = DLJingdianManager.Instance.leftSeatId != DLJingdianManager.Instance.dizhuSeatId && DLJingdianManager.Instance.leftSeatId != DLJingdianManager.Instance.doubleDizhuSeatId;
                        var topIsFarmer = DLJingdianManager.Instance.mySeatId != DLJingdianManager.Instance.dizhuSeatId && DLJingdianManager.Instance.mySeatId != DLJingdianManager.Instance.doubleDizhuSeatId;
                        file = TableVoiceHelper.GuanPai(DLJingdianManager.Instance.myGender, island, DLJingdianManager.Instance.topcards, topIsFarmer, outcardslist, outCardType, 0);
                        if (file != null)
                        {
                            SoundMgr.Instance.PlayVoice(file);
                        }
                    }
                }
            }
        }
        //轮到自己开始叫分
        public void OpreateCall(int selfOpTime)//抢地主or叫地主
        {
            if (DLJingdianManager.Instance.callModeGrab)
            {
                if (DLJingdianManager.Instance.calledGrab)
                {
                    ShowOp(grabDizhuOp);
                    SetClockParent(grabDizhuOpClockTrans);
                }
                else
                {
                    ShowOp(callDizhuOp);
                    SetClockParent(callDizhuOpClockTrans);
                }
            }
            else
            {
                call1GrayGo.SetActive(DLJingdianManager.Instance.called >= 1);
                call2GrayGo.SetActive(DLJingdianManager.Instance.called >= 2);
                ShowOp(callScoreOp);
                SetClockParent(callScoreOpClockTrans);
            }
            ShowOutOp(null);

            // The countdown starts from DateTime.Now with the given time after the clock has been
            // moved onto the chosen panel.
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }
        //显示我的叫分界面
        public void OutShowCall(int callScore)
        {
            ShowOp(null);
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
        /// calledGrab picks between the grab markers and the call markers, mapping 0 to decline and
        /// 1 to accept. Any other value leaves the current marker unchanged.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            ShowOp(null);
            if (DLJingdianManager.Instance.calledGrab)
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
        //轮到自己开始加倍
        public void OpreateStartJiabei(int selfOpTime)
        {
            //显示超级加倍次数/天数信息
            var SuperJBNumCountTrans = jiabei4Btn.transform.Find("countBg");
            // sjb_day takes priority, and any positive day count shows the unlimited text.
            // Otherwise the count is capped at 999: for example, 1500 displays as "999局". The
            // countBg is hidden when both are 0 or less, and its text is then left stale.
            var SuperJBcnt = DLJingdianManager.Instance.myJiabeiInfo.sjb_count;
            var SuperJBday = DLJingdianManager.Instance.myJiabeiInfo.sjb_day;
            SuperJBNumCountTrans.gameObject.SetActiveEx(SuperJBcnt > 0 || SuperJBday > 0);
            if (SuperJBday > 0)
            {
                SuperJBNumCountTrans.Find("count").GetComponent<Text>().text = "无限";
            }
            else if (SuperJBcnt > 0)
            {
                if (SuperJBcnt > 999)//超过3位数按照999次计算
                {
                    SuperJBcnt = 999;
                }
                SuperJBNumCountTrans.Find("count").GetComponent<Text>().text = string.Format("{0}局", SuperJBcnt);
            }

            var tipstrans = jiabei4Btn.transform.Find("tips");
            // With neither days nor count, the tips badge appears with its icon hidden and its
            // text set. Otherwise the badge is hidden.
            if (SuperJBday <= 0 && SuperJBcnt <= 0)
            {
                tipstrans.gameObject.SetActiveEx(true);
                tipstrans.Find("bg/icon").gameObject.SetActiveEx(false);
                tipstrans.Find("bg/txt_tips").GetComponent<Text>().text = "获取";
            }
            else
            {
                tipstrans.gameObject.SetActiveEx(false);
            }

            ShowOp(multiplyOp);
            SetClockParent(multiplyOpClockTrans);
            ShowOutOp(null);

            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }
        //显示我的加倍界面
        public void OutShowJiabei(int multi)
        {
            ShowOp(null);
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
                default:
                    break;
            }

        }
        /// <summary>
        /// Hides both the multiply panel and my marker when the multiply phase ends. It does not
        /// touch the clock.
        /// </summary>
        public void JiabeiEnd()
        {
            ShowOp(null);
            ShowOutOp(null);
        }
        //开始等待玩家出牌  newRound表示是否开始新的一轮
        public void OpreateNextCard(bool newRound, int selfOpTime, int canCatchCards)//canCatchCards表示能否接上上家的牌
        {
            if (DLJingdianManager.Instance.isGoLaiziPlayMode)
            {
                OpreateNextCardGoLaizi(newRound, selfOpTime, canCatchCards);
                return;
            }
            OpreateNextCardNormal(newRound, selfOpTime, canCatchCards);
        }
        /// <summary>
        /// newRound opens the must-play panel, which has no pass. A canCatchCards of 0 opens the
        /// can't-afford panel and sends UI_TABLE_CANT_AFFORD. Any other value opens the panel that
        /// allows passing.
        /// </summary>
        public void OpreateNextCardNormal(bool newRound, int selfOpTime, int canCatchCards)//canCatchCards表示能否接上上家的牌
        {
            ShowOutOp(null);
            if (newRound)
            {
                ShowOp(activeOp);
                SetClockParent(activeOpClockTrans);
            }
            else if (canCatchCards == 0)
            {
                ShowOp(cantAffordOp);
                SetClockParent(cantAffordOpClockTrans);
                //播放罚时
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CANT_AFFORD);
            }
            else
            {
                ShowOp(unactiveOp);
                SetClockParent(unactiveOpClockTrans);
            }
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }
        public void OpreateNextCardGoLaizi(bool newRound, int selfOpTime, int canCatchCards)//canCatchCards表示能否接上上家的牌
        {
            ShowOutOp(null);
            if (newRound)
            {
                ShowOp(activeNotHintOp);
                SetClockParent(activeOpClockNotHintTrans);
            }
            else if (canCatchCards == 0)
            {
                ShowOp(cantAffordOp);
                SetClockParent(cantAffordOpClockTrans);
                //播放罚时
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CANT_AFFORD);
            }
            else
            {
                ShowOp(unactiveNotHintOp);
                SetClockParent(unactiveOpClockNotHintTrans);
            }
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }
        //暂时调整一下出牌区牌的顺序
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> afterSort = new List<int>();
            switch (outCardType)
            {
                case CardType.Three_PlusOne:
                case CardType.Three_PlusTwo:
                case CardType.Feiji_2:
                    afterSort = DDZJDCardHelper.SortSandai(outsortcards);
                    break;
                case CardType.Feiji_pair_2:
                    afterSort = DDZJDCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case CardType.Four_PlusOne:
                case CardType.Four_PlusTwo:
                    afterSort = DDZJDCardHelper.SortSidai(outsortcards);
                    break;
                default:
                    afterSort = outsortcards;
                    break;
            }
            return afterSort;
        }
        //暂时调整一下出牌区牌的顺序
        private List<int> OutCardsDoubleSortGoLaizi(List<int> outsortcards, int outCardType)
        {
            // An outCardType of 0 returns the input unchanged. Every other type is reordered by
            // CardUtilGo.GetFixOutCardsList.
            List<int> afterSort = outsortcards;
            if (outCardType != 0)
            {
                afterSort = CardUtilGo.GetFixOutCardsList(outsortcards, outCardType);
            }
            return afterSort;
        }
        /// <summary>
        /// Activates only the child equal to curOp and deactivates the rest, so null or a transform
        /// outside ops hides every panel. Every call broadcasts UI_TABLE_YBQ_BTN_SHOW_CHANGE,
        /// sending 1 only for cantAffordOp and 0 otherwise, including on a hide.
        /// </summary>
        private void ShowOp(Transform curOp)
        {
            //显示当前操作操作界面  其他的全部隐藏
            for (int i = 0; i < ops.childCount; i++)
            {
                if (curOp == ops.GetChild(i))
                {
                    ops.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    ops.GetChild(i).gameObject.SetActive(false);
                }
            }
            var isb = curOp == cantAffordOp ? 1 : 0;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, isb);
        }
        /// <summary>
        /// Same one-of-many rule for the result markers under OutOps, with no event. Passing null
        /// hides every marker.
        /// </summary>
        private void ShowOutOp(Transform curOp)
        {
            //显示当前操作操作界面  其他的全部隐藏
            for (int i = 0; i < outOps.childCount; i++)
            {
                if (curOp == outOps.GetChild(i))
                {
                    outOps.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    outOps.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        private void SetClockParent(Transform parent)
        {
            //确保闹钟是在显示的
            naozhongObj.SetActive(true);
            // The one clock moves between panels. SetParent keeps the world position, so the
            // localPosition read next is relative to the new panel. x and z are then zeroed and
            // that y is kept.
            naozhongObj.transform.SetParent(parent);
            var lastY = naozhongObj.transform.localPosition.y;
            naozhongObj.transform.localPosition = new Vector3(0, lastY, 0);
        }
       
        /// <summary>
        /// Only shows or hides the cancel button. Its click handler plays the click sound and
        /// nothing else.
        /// </summary>
        public void TuoguanHandler(bool tuoguan)
        {
            tuoguanBtn.gameObject.SetActive(tuoguan);
        }
        /// <summary>
        /// The warning voice plays only for 1 or 2, and only when the count differs from the last
        /// call. Any other count just resets the memory. For example, 2 plays, a second 2 is
        /// silent, 1 plays, 0 resets, and a later 2 plays again.
        /// </summary>
        public void ShowLastCardsVoice(int num)
        {
            if (num > 0 && num < 3)
            {
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    var file = TableVoiceHelper.BaoPai(DLJingdianManager.Instance.myGender, num);
                    if (file != null)
                    {
                        SoundMgr.Instance.PlayVoice(file);
                    }
                }
            }
            else
            {
                localCardNumSave = num;
            }
        }
        /// <summary>
        /// Starts the delayed first-place animation on this component, so it stops if the object is
        /// disabled or destroyed.
        /// </summary>
        public void ShowTouYouAni(GameObject go, Transform goParent)
        {
            StartCoroutine(BeginShowTouYouAni(go, goParent));
        }
        /// <summary>
        /// Waits 1.3 s, spawns the Spine object and plays its first animation once, then plays the
        /// voice. After another 2 s it shrinks and moves the object onto _orderPic over 0.5 s,
        /// destroys it, and shows the order-1 picture.
        /// </summary>
        IEnumerator BeginShowTouYouAni(GameObject go, Transform goParent)
        {
            if (go == null || goParent == null)
            {
                yield break;
            }

            yield return new WaitForSeconds(1.3f);
            GameObject ani_go = Instantiate(go, goParent);
            ani_go.SetActiveEx(true);
            var ani = ani_go.GetComponent<SkeletonGraphic>();
            if (ani != null)
            {
                ani.AnimationState.SetAnimation(0, ani.SkeletonData.Animations.Items[0], false);
            }
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetYouVoiceName(DLJingdianManager.Instance.myGender, 1));
            yield return new WaitForSeconds(2);
            ani_go.transform.DOScale(new Vector3(0.375f, 0.312f, 1f), 0.5f);
            // The target position is read from _orderPic when the tween starts. The null check
            // only guards the picture load after the move.
            ani_go.transform.DOMove(_orderPic.position, 0.5f).onComplete += () =>
            {
                Destroy(ani_go);
                if (_orderPic != null)
                {
                    DisplayYouPic(1);
                }
            };
        }

        /// <summary>
        /// Only orders 1 to 4 are accepted. Orders 1, 2 and 3 have their own picture names, and
        /// order 4 keeps the default name.
        /// </summary>
        public void DisplayYouPic(int order)
        {
            if (order < 1 || order > 4)
            {
                return;
            }

            string pic_name = "guan_egg_head_mo_you.png";
            if (order == 1)
            {
                pic_name = "guan_egg_head_tou_you.png";
            }
            else if (order == 2)
            {
                pic_name = "guan_egg_head_er_you.png";
            }
            else if (order == 3)
            {
                pic_name = "guan_egg_head_san_you.png";
            }

            string path = "UI/Atlas/guanegg/" + pic_name;
            // Loads asynchronously. The callback quits if the seat's picture is gone or the load
            // returned null. It assigns the sprite only when it differs, and always activates the
            // picture.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
            {
                if (_orderPic == null || obj == null)
                {
                    return;
                }
                if (_orderPic.GetComponent<Image>().sprite != obj as Sprite)
                {
                    _orderPic.GetComponent<Image>().sprite = obj as Sprite;
                }
                GameObjectEx.SetActiveEx(_orderPic.gameObject, true);
            });
        }

        /// <summary>
        /// Only hides the picture. Its sprite stays for the next DisplayYouPic.
        /// </summary>
        public void ClearOrderPic()
        {
            GameObjectEx.SetActiveEx(_orderPic.gameObject, false);
        }

        //num 是钱数
        //mode 是钱的显示模式    正常模式 0     最大 1
        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            StartCoroutine(IEFlyScore(num, mode == 1, burstCount));
        }

        /// <summary>
        /// Waits 1 s. A positive amount flies as a win and uses burstCount. A negative amount flies
        /// as a loss and ignores burstCount. Zero shows nothing.
        /// </summary>
        public IEnumerator IEFlyScore(long num, bool isMax, int burstCount = 0)
        {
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
    }
}
