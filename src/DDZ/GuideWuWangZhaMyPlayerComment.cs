/*
 * Drives the local player's seat panel on the table, covering the bidding, multiplier and
 * card-play button groups, the status labels shown after each choice, the cards just played, and
 * the countdown clock. Awake resolves every child by path, moves the clock into place and wires
 * click sounds, so the prefab hierarchy must match those paths. The server-driven entry points
 * (UpdateByTableSeat after a reconnect, OpreateCall, OpreateStartJiabei and OpreateNextCard for
 * turns, OutCardsHandler for plays) all funnel through ShowOp and ShowOutOp. Those two keep at
 * most one child of each container visible. The curStat field gates OutCardsHandler, and the clock
 * is re-parented onto whichever group is active.
 */
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace DDZ
{
    public class GuideWuWangZhaMyPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Clock object found under this panel; SetClockParent re-parents it onto the active button
        /// group, so its parent changes during play.
        /// </summary>
        GameObject naozhongObj;
        Button tuoguanBtn;
        /// <summary>
        /// Container for the card objects this player has just played; ClearOutCards,
        /// GenerateMyOutCards, OutCardsHandler and GrayOutAllCard all create, gray or destroy its
        /// children.
        /// </summary>
        public Transform myOutCardsTran;
        Transform myoutCardEffTran;
        Transform fxUiPosTran;

        /// <summary>
        /// Parent of every interactive button group; ShowOp treats its direct children as mutually
        /// exclusive.
        /// </summary>
        Transform ops;

        Transform callScoreOp;
        Button call0Btn, call1Btn, call2Btn, call3Btn;
        GameObject call1GrayGo, call2GrayGo;
        Transform callScoreOpClockTrans;

        Transform callDizhuOp;
        Button callBtn, notCallBtn;
        Transform callDizhuOpClockTrans;

        Transform grabDizhuOp;
        Button grabBtn, notGrabBtn;
        Transform grabDizhuOpClockTrans;

        Transform multiplyOp;
        Button jiabei1Btn, jiabei4Btn, sjiabeiGrayBtn,jiabei2Btn;
        Transform multiplyOpClockTrans;

        Transform activeOp;
        Button activeHintBtn;
        public Button activeOutCardBtn;
        Transform activeOpClockTrans;

        Transform unactiveOp;
        Button unactivePassBtn;
        public Button unactiveHintBtn;
        public Button unactiveOutCardBtn;
        Transform unactiveOpClockTrans;

        Transform activeNotHintOp;
        public Button activeOutCardNotHintBtn;
        Transform activeOpClockNotHintTrans;

        Transform unactiveNotHintOp;
        Button unactivePassNotHintBtn;
        public Button unactiveOutCardNotHintBtn;
        Transform unactiveOpClockNotHintTrans;

        Transform cantAffordOp;
        Button cantAffordBtn;
        Transform cantAffordOpClockTrans;

        /// <summary>
        /// Parent of the status labels shown after a choice; ShowOutOp keeps at most one of its
        /// children visible.
        /// </summary>
        Transform outOps;

        Transform buchuTrans;
        Transform jiabeiTrans;
        Transform superJiabeiTrans;
        Transform bujiabeiTrans;

        Transform bujiaoTrans;
        Transform jiaodizhuTrans;
        Transform buqiangTrans;
        Transform grabdizhuTrans;
        Transform fen1Trans;
        Transform fen2Trans;
        Transform fen3Trans;

        public TableClock tableClock;
        /// <summary>
        /// Last remaining-card count passed to ShowLastCardsVoice, kept so the same count does not
        /// replay its voice.
        /// </summary>
        int localCardNumSave = 0;
        /// <summary>
        /// Last seat state given to UpdateState or UpdateByTableSeat; OutCardsHandler refuses
        /// non-final plays unless it equals ST_PLAYING. It starts at -1 until one of them runs.
        /// </summary>
        int curStat = -1;

        void Awake()
        {
            // Every lookup below is by child name, and the results are used directly, so a renamed
            // or missing node makes Find return null and the following GetComponent or Find
            // throws.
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

            // The cancel button and the clock live directly under this panel, not under OpParent,
            // so ShowOp never hides them.
            tuoguanBtn = transform.Find("BtnCancelRobot").GetComponent<Button>();
            naozhongObj = transform.Find("Clock").gameObject;
            // TableClock is added at runtime and initialised here, before any PlayCountdown call
            // in the turn methods can reach it.
            tableClock = naozhongObj.AddComponent<TableClock>();
            tableClock.Init();

            // Status labels are resolved from OutOps, and each Transform is passed to ShowOutOp
            // later, which compares them against OutOps' children.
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
            // The effect anchor is found two levels up under BottomParent, so this component must
            // sit at that depth in the table hierarchy.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");

            // The clock starts hidden; SetClockParent is what turns it on again when a turn
            // begins.
            naozhongObj.gameObject.SetActive(false);
            // All references are resolved before this reset, because UpdateState goes through
            // ShowOp, ShowOutOp and ClearOutCards, which use ops, outOps and myOutCardsTran.
            UpdateState(0);
            RegisterBtnsFunc();
        }

        /// <summary>
        /// Runs once from Awake, so each listener is added a single time per component. Most
        /// buttons only get the click sound here.
        /// </summary>
        void RegisterBtnsFunc()
        {
            call0Btn.onClick.AddListener(() => SoundMgr.Instance.PlayVoice("effect_btn_click"));
            call1Btn.onClick.AddListener(() => SoundMgr.Instance.PlayVoice("effect_btn_click"));
            call2Btn.onClick.AddListener(() => SoundMgr.Instance.PlayVoice("effect_btn_click"));
            call3Btn.onClick.AddListener(() => SoundMgr.Instance.PlayVoice("effect_btn_click"));

            jiabei1Btn.onClick.AddListener(() => SoundMgr.Instance.PlayVoice("effect_btn_click"));
            jiabei2Btn.onClick.AddListener(() => SoundMgr.Instance.PlayVoice("effect_btn_click"));
            // Besides the click sound, this button also raises EVENT_JABEI_SUPER for other
            // listeners.
            jiabei4Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                EventCenter.Instance.SendEvent(EEvent.EVENT_JABEI_SUPER);
            });

            unactivePassBtn.onClick.AddListener(() => SoundMgr.Instance.PlayVoice("effect_btn_click"));
            unactivePassNotHintBtn.onClick.AddListener(() => SoundMgr.Instance.PlayVoice("effect_btn_click"));

            cantAffordBtn.onClick.AddListener(() => SoundMgr.Instance.PlayVoice("effect_btn_click"));

            // Raises the same EVENT_JABEI_SUPER event as jiabei4Btn, after the click sound.
            callBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                EventCenter.Instance.SendEvent(EEvent.EVENT_JABEI_SUPER);
            });
            notCallBtn.onClick.AddListener(() => SoundMgr.Instance.PlayVoice("effect_btn_click"));
            grabBtn.onClick.AddListener(() => SoundMgr.Instance.PlayVoice("effect_btn_click"));
            // This button gets an empty listener, so unlike its neighbours it plays no click sound
            // from here.
            notGrabBtn.onClick.AddListener(() => { });

            tuoguanBtn.onClick.AddListener(() => SoundMgr.Instance.PlayVoice("effect_btn_click"));
        }

        /// <summary>
        /// Hides the status label, then removes every played card. Each child is deactivated first
        /// because Destroy only takes effect at the end of the frame. Since destruction is
        /// deferred, childCount does not shrink during the loop and every index stays valid.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                var obj = myOutCardsTran.GetChild(i).gameObject;
                obj.SetActive(false);
                Destroy(obj);
            }
        }
        /// <summary>
        /// Rebuilds the played-card row from a sorted list, used on reconnect when this seat still
        /// holds the top play. Every card gets the dizhu mark when this seat is the dizhu, unlike
        /// OutCardsHandler, which marks only the last card.
        /// </summary>
        public void GenerateMyOutCards(GameObject _cardPrefab_M, List<CardInfoGo> myoutcardslist)
        {

            int cnum = myoutcardslist.Count;

            // The rebuild waits 0.033333335 seconds in a DOTween sequence. The count cnum is taken
            // now, but the list itself is read when the callback runs.
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(0.033333335f);
            sequence.AppendCallback(() =>
            {

                // Clearing inside the callback, not before the delay, removes the old cards in the
                // same step the new ones appear.
                ClearOutCards();
                for (int i = 0; i < cnum; i++)
                {
                    GameObject obj = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                    obj.transform.LocalNormalize();
                    JDCardEndComponent jdCardEndComScr = obj.AddComponent<JDCardEndComponent>();
                    jdCardEndComScr.SetCardInfoByServerNum(myoutcardslist[i].ServerNum);
                    jdCardEndComScr.SetDizhuShow(MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId);
                }
            });
        }


        /// <summary>
        /// Restores this seat after a reconnect from the server's seat and table state. It records
        /// tseat.state first so later OutCardsHandler calls pass their state check. Any other seat
        /// state leaves the panel untouched.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
        {
            // Stored before the switch so it holds even when the state matches no case.
            curStat = tseat.state;
            switch (tseat.state)
            {
                case WuWangZhaManager.ST_IDLE:
                case WuWangZhaManager.ST_READY:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    TuoguanHandler(false);
                    break;
                case WuWangZhaManager.ST_PLAYING:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();

                    //断线重连桌面状态

                    if (tablestat == WuWangZhaManager.TABLE_STATE_USER_DIZHU)
                    {
                        // During the dizhu phase the panel is only restored while defenceInfo is
                        // null; otherwise it stays cleared.
                        if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.defenceInfo == null) // 闲置
                        {
                            // When the pending seat is mine, the bidding buttons come back with a
                            // 10-second countdown; otherwise my recorded choice is shown as a
                            // label.
                            if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.nowop == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                            {
                                OpreateCall(10);
                            }
                            else
                            {
                                // Grab mode reads the seat's call2 value, while score mode reads
                                // call, matching the two label sets in OutShowGrab and
                                // OutShowCall.
                                if (MonoSingleton<WuWangZhaManager>.Instance.callModeGrab)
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
                    else if (tablestat == WuWangZhaManager.TABLE_STATE_USER_JIABEI)
                    {
                        // A @double of 0 means this seat has not chosen yet, so the multiplier
                        // buttons return with a 5-second countdown. Any other value is shown as a
                        // label by OutShowJiabei, for example 2 selects the jiabei label.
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
                        // This is true when no seat holds a play (topseat 0) or the holder is also
                        // the seat to act. It is passed on as the newRound flag of
                        // OpreateNextCard.
                        bool curCtlIsMine = MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.topseat == 0 || MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.topseat == MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.nowop; // 当前编辑主导权是不是自己

                        // On my turn canCatchCardsServer decides the button group; a value of 0
                        // selects the pass-only group in OpreateNextCard.
                        if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.nowop == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                        { // 轮到自己操作
                            OpreateNextCard(curCtlIsMine, 10, MonoSingleton<WuWangZhaManager>.Instance.canCatchCardsServer);
                        }
                        else
                        {
                            // Nothing is rebuilt when control has returned to a fresh round,
                            // because no play is on the table.
                            if (!curCtlIsMine)
                            {
                                if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.topseat == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                                {
                                    List<CardInfoGo> outcardslist = CardCommonGo.GetCardListSorted(MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.topcard, false);
                                    GenerateMyOutCards(_cardPrefab_M, outcardslist);
                                }
                                else if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.topseat == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId && MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.nowop == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
                                {
                                    // When the left seat holds the play and the right seat is to
                                    // act, this seat is shown as having passed, and the pass is
                                    // counted with code 1001 just as a live pass is.
                                    ShowOutOp(buchuTrans);
                                    MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.AddPassNum(1001);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Resets the panel for a plain state change. ST_IDLE also hides the cancel button, and
        /// ST_READY also hides the clock. Other values only update curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case WuWangZhaManager.ST_IDLE:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    TuoguanHandler(false);
                    break;
                case WuWangZhaManager.ST_READY:
                    ClearOutCards();
                    ShowOp(null);
                    ShowOutOp(null);
                    naozhongObj.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Grays every card in the played row. Each child is assumed to carry a JDCardEndComponent,
        /// as all the creation paths here add one.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                var item = myOutCardsTran.GetChild(i).GetComponent<JDCardEndComponent>();
                item.SetGrayShow(true);
            }
        }

        /// <summary>
        /// Renders one play by this seat. An empty or null outcards list means a pass. Otherwise
        /// effects play, the cards are ordered for display and matched against the hand, the hand
        /// cards are hidden, and a voice is chosen. A true islast marks the final reveal: effects
        /// and voices are skipped, and the cards are drawn gray.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, List<JDCardEndgameClickable> mycardslist, GameObject _cardPrefab_M, int outCardType,int outBombType, bool islast = false, Transform lastSeat = null, WuWangZhaHeadPlayerInfo headPlayerInfo = null, List<int> handsCards = null, int issvr = 0)
        {
            string path = "";
            // Live plays are ignored outside ST_PLAYING, but final-reveal calls (islast) get
            // through in any state.
            if (curStat != WuWangZhaManager.ST_PLAYING && !islast)
            { //当前状态不是在游戏中
                return;
            }
            bool needSoundPlanForNom = false;//普通模式下  是否单独播放报 不要等出牌声音一起播
            // The pass branch. When islast is set it only clears the status label.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);
                // A live pass shows the pass label, counts it with code 1001, hides the buttons
                // and picks a voice from gender, dizhu seats and the current top cards.
                if (!islast)
                {
                    ShowOutOp(buchuTrans);
                    MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.AddPassNum(1001);
                    ShowOp(null);
                    bool isLeftNotDizhu = MonoSingleton<WuWangZhaManager>.Instance.leftSeatId != MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId;
                    bool isMyNotDizhu = MonoSingleton<WuWangZhaManager>.Instance.mySeatId != MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId;
                    // YaoBuQi may return null, and in that case no voice plays.
                    path = TableVoiceHelper.YaoBuQi(MonoSingleton<WuWangZhaManager>.Instance.myGender, isLeftNotDizhu, MonoSingleton<WuWangZhaManager>.Instance.topcards, isMyNotDizhu);
                    if (path != null)
                    {
                        SoundMgr.Instance.PlayVoice(path);
                    }
                }
            }
            else
            {
                ShowOutOp(null);
                ShowOp(null);

                if (!islast)
                {
                    // Effects depend on the play type. Types 6 and 7 play their prefab and voice
                    // at once and set needSoundPlanForNom, which is later handed to
                    // ShowOutCardAni. Types 8 to 10 take the delayed path below.
                    switch (outCardType)//出牌类型
                    {
                        case 6:
                            needSoundPlanForNom = true;
                            WuWangZhaTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case 7:
                            needSoundPlanForNom = true;
                            WuWangZhaTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3);
                            SoundMgr.Instance.PlayVoice("liandui");
                            break;
                        case 8:
                        case 9:
                        case 10:
                            needSoundPlanForNom = true;
                            MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.AddPlanNum(1001);
                            // The voice and effect for types 8 to 10 start 0.6 seconds later.
                            // EVENT_EXPLODE_PLANE with argument -1 fires a further 1.8 seconds
                            // after that, so 2.4 seconds after the play.
                            GameCommon.DelayExecute(0.6f, (obj) => {
                                SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceFeiji2"));
                                WuWangZhaTableFxCtrl.Instance.PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("feiji"), transform.parent.parent.Find("BottomParent/FxPai"), 3);//飞机
                                DOTween.Sequence().AppendInterval(1.8f).AppendCallback(() => EventCenter.Instance.SendEvent(EEvent.EVENT_EXPLODE_PLANE, -1));
                            });
                            break;
                        case CardCommon.DDZ_POKER_OUT_TYPE_BOMB://炸弹
                            {
                                MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.AddBombNum(1001);
                                WuWangZhaTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1001, base.transform.parent.parent.Find("BottomParent/FxPai"), outBombType,lastSeat, headPlayerInfo);
                            }
                            break;
                        // For this type, a normal bomb type is counted with code 1004 and plays
                        // the rocket effect at the effect anchor; any other bomb type plays the
                        // special rocket effect and is not counted.
                        case DDZWuWangZhaCardHelper.DDZ_POKER_OUT_TYPE_ONLY_SINGLE_ROCKET:
                            {
                                var iconTrans = transform.parent.parent.Find("BottomParent/FxPai"); // 我出牌的时候，特效放在头像中点
                                if (outBombType == CardCommon.DDZ_POKER_BOMB_TYPE_NORMAL)
                                {
                                    MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.AddBombNum(1004);
                                    WuWangZhaTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, iconTrans,true);
                                }
                                else
                                {
                                    WuWangZhaTableFxCtrl.Instance.PlayCardSpecialRocket(iconTrans, outBombType);
                                }
                                break;
                            }
                    }
                }
            
                // Holds the display order of the played cards. The same list is later passed to
                // the voice helpers.
                List<int> outCardsServer = new List<int>();
                // 普通模式
                if (MonoSingleton<WuWangZhaManager>.Instance.isGoLaiziPlayMode == false)
                {
                    // Normal mode sorts the played cards, then OutCardsDoubleSort regroups them by
                    // play type so the display order follows the type.
                    List<CardInfoGo> outcardslist = CardCommonGo.GetCardListSorted(outcards, false);
                    for (int i = 0; i < outcardslist.Count; i++)
                    {
                        outCardsServer.Add(outcardslist[i].ServerNum);
                    }
                    outCardsServer = OutCardsDoubleSort(outCardsServer, outCardType);
                }
                else
                {
                    // 因为服务端（搜素找牌 是不带癞子牌的） ， 客户端（出牌 搜素 触摸移动出牌  出牌提示 ）
                    if (issvr == DDZConst.Ctrl_From_SCoketServer || islast == true)
                    {

                        // Server-sent or final plays arrive with substitutes already applied, so
                        // they are sorted and passed through the laizi fixer like the normal path.
                        List<CardInfoGo> outcardslist = CardCommonGo.GetCardListSorted(outcards, false);
                        for (int i = 0; i < outcardslist.Count; i++)
                        {
                            outCardsServer.Add(outcardslist[i].ServerNum);
                        }

                        outCardsServer = OutCardsDoubleSortGoLaizi(outCardsServer, outCardType);
                    }
                    else
                    {
                        // Client-originated laizi plays are used in the caller's order, and this
                        // is the caller's own list, not a copy.
                        outCardsServer = outcards;
                    }
                }

                // Each played number consumes the first active hand card that matches it. Hiding
                // that hand card keeps a later equal number from matching it again, and a number
                // that matches nothing draws no card.
                foreach (int cn in outCardsServer)
                {
                    // The four branches build the same display card and differ only in the match
                    // rule. The exact non-wildcard match is tested first so that a real card is
                    // used before a wildcard that could also match.
                    foreach (JDCardEndgameClickable comp in mycardslist)
                    {
                        // 如果正常手牌 找到 则出牌 这个要放在最前面 否则癞子牌先被找到并出牌了
                        if (cn == comp.cardnum && comp.gameObject.activeSelf && !GameCommon.IsWildCardGo(comp.cardnum))
                        {
                            // Every display card starts without the dizhu mark; only the last card
                            // gets it after the loop.
                            GameObject obj = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                            obj.transform.LocalNormalize();
                            JDCardEndComponent jdCardEndComScr = obj.AddComponent<JDCardEndComponent>();
                            jdCardEndComScr.SetCardInfoByServerNum(cn);
                            jdCardEndComScr.SetDizhuShow(false);
                            jdCardEndComScr.SetGrayShow(islast);
                            comp.gameObject.SetActive(false);
                            break; //这里必须要break  不然发送全真的过来 会把 所有的拿完
                        }
                        //（搜素和触摸的会有出错）出癞子牌  保证 四个masterid只有1个 有值 
                        else if (GameCommon.Is2WildCardGo(comp.cardnum) && GameCommon.Is2WildCardGo(cn) && comp.gameObject.activeSelf)
                        {

                            // A wildcard out number is matched to any active wildcard hand card of
                            // the same wildcard kind, not to an exact number.
                            GameObject obj = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                            obj.transform.LocalNormalize();
                            JDCardEndComponent jdCardEndComScr = obj.AddComponent<JDCardEndComponent>();
                            jdCardEndComScr.SetCardInfoByServerNum(cn);
                            jdCardEndComScr.SetDizhuShow(false);
                            jdCardEndComScr.SetGrayShow(islast);
                            comp.gameObject.SetActive(false);
                            break; //这里必须要break  不然发送全真的过来 会把 所有的拿完
                        }
                        else if (GameCommon.IsLittleWangWildCardGo(comp.cardnum) && GameCommon.IsLittleWangWildCardGo(cn) && comp.gameObject.activeSelf)
                        {
                            // Same rule for the little-joker wildcard kind: any active hand card
                            // of that kind is consumed.
                            GameObject obj = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                            obj.transform.LocalNormalize();
                            JDCardEndComponent jdCardEndComScr = obj.AddComponent<JDCardEndComponent>();
                            jdCardEndComScr.SetCardInfoByServerNum(cn);
                            jdCardEndComScr.SetDizhuShow(false);
                            jdCardEndComScr.SetGrayShow(islast);
                            comp.gameObject.SetActive(false);
                            break; //这里必须要break  不然发送全真的过来 会把 所有的拿完
                        }
                        else if (GameCommon.IsBigWangWildCardGo(comp.cardnum) && GameCommon.IsBigWangWildCardGo(cn) && comp.gameObject.activeSelf)
                        {
                            // Same rule for the big-joker wildcard kind.
                            GameObject obj = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                            obj.transform.LocalNormalize();
                            JDCardEndComponent jdCardEndComScr = obj.AddComponent<JDCardEndComponent>();
                            jdCardEndComScr.SetCardInfoByServerNum(cn);
                            jdCardEndComScr.SetDizhuShow(false);
                            jdCardEndComScr.SetGrayShow(islast);
                            comp.gameObject.SetActive(false);
                            break; //这里必须要break  不然发送全真的过来 会把 所有的拿完
                        }
                            
                    }
                }
                // The dizhu mark goes only on the rightmost card of the row, and only when this
                // seat is the dizhu.
                if (myOutCardsTran.childCount > 0)
                {
                    myOutCardsTran.GetChild(myOutCardsTran.childCount - 1).GetComponent<JDCardEndComponent>().
                        SetDizhuShow((MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId));
                }
                // True only when the remaining hand was supplied and is empty. A null handsCards
                // never counts as the last play.
                bool isLast = (handsCards != null && handsCards.Count < 1);
                // The play animation is told whether this was the last hand and whether it was a
                // bomb or a single rocket. It uses a fixed offset of (-1, 20.5, 0) relative to the
                // played row.
                MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(isLast, outCardType == CardCommon.DDZ_POKER_OUT_TYPE_BOMB || outCardType == DDZWuWangZhaCardHelper.DDZ_POKER_OUT_TYPE_ONLY_SINGLE_ROCKET, new Vector3(-1, 20.5f, 0), myOutCardsTran, myoutCardEffTran, outcards, "selfSeat", needSoundPlanForNom);

                if (!islast)
                {
                    // Opening a round uses the ChuPai voice; following someone else's play uses
                    // GuanPai, which also gets the current top cards and dizhu seats.
                    if (MonoSingleton<WuWangZhaManager>.Instance.isNewRound)
                    {
                        path = TableVoiceHelper.ChuPai(MonoSingleton<WuWangZhaManager>.Instance.myGender, outCardsServer, outCardType, outBombType);
                        if (path != null)
                        {
                            SoundMgr.Instance.PlayVoice(path);
                        }
                    }
                    else
                    {
                        bool isLeftNotDizhu = MonoSingleton<WuWangZhaManager>.Instance.leftSeatId != MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId;
                        bool isMyNotDizhu = MonoSingleton<WuWangZhaManager>.Instance.mySeatId != MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId;
                        path = TableVoiceHelper.GuanPai(MonoSingleton<WuWangZhaManager>.Instance.myGender, isLeftNotDizhu, MonoSingleton<WuWangZhaManager>.Instance.topcards, isMyNotDizhu, outCardsServer, outCardType, 0);
                        if (path != null)
                        {
                            SoundMgr.Instance.PlayVoice(path);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 抢地主模式 不能得到地主倍数 抢地主次数
        /// </summary>
        /// <param name="selfOpTime"></param>
        public void OpreateCall(int selfOpTime)
        {
            // Grab mode shows the grab buttons once calledGrab is set and the call buttons before
            // that; score mode shows the score buttons instead.
            if (MonoSingleton<WuWangZhaManager>.Instance.callModeGrab)
            {
                if (MonoSingleton<WuWangZhaManager>.Instance.calledGrab)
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
                // Score buttons at or below the highest score already called are covered by gray
                // overlays. For example, called = 1 shows only the 1 overlay, and called = 2 shows
                // both.
                call1GrayGo.SetActive(MonoSingleton<WuWangZhaManager>.Instance.called >= 1);
                call2GrayGo.SetActive(MonoSingleton<WuWangZhaManager>.Instance.called >= 2);
                ShowOp(callScoreOp);
                SetClockParent(callScoreOpClockTrans);
            }
            ShowOutOp(null);
            // The countdown always starts from the local clock at the moment of the call, so
            // selfOpTime is measured from now.
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Hides the buttons and shows the label for a score of 0 to 3. Any other value leaves the
        /// label already showing untouched.
        /// </summary>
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
        //抢地主模式
        public void OutShowGrab(int callScore)
        {
            // Uses the same 0 or 1 values for two label sets, chosen by calledGrab. Values outside
            // 0 and 1 change no label.
            ShowOp(null);
            if (MonoSingleton<WuWangZhaManager>.Instance.calledGrab)//是抢地主 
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
        /// Shows the multiplier buttons and decorates the super button from this player's sjb_day
        /// and sjb_count. A positive day count wins and shows "无限"; otherwise a positive count is
        /// shown with the "局" suffix.
        /// </summary>
        public void OpreateStartJiabei(int selfOpTime)
        {
            Transform countBg = jiabei4Btn.transform.Find("countBg");
            int count = MonoSingleton<WuWangZhaManager>.Instance.myJiabeiInfo.sjb_count;
            int day = MonoSingleton<WuWangZhaManager>.Instance.myJiabeiInfo.sjb_day;
            // The badge is visible whenever either value is positive, so a day-only allowance
            // still shows it.
            countBg.gameObject.SetActiveEx(count > 0 || day > 0);
            if (day > 0)
            {
                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = "无限";
            }
            else if (count > 0)
            {
                // The displayed count is capped, so 1500 shows as "999局", while the stored count
                // is left unchanged.
                if (count > 999)
                {
                    count = 999;
                }
                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = count + "局";
            }
            var tips = jiabei4Btn.transform.Find("tips");
            // With neither allowance, the badge is hidden and the tip is shown with its icon off
            // and "获取" as text; with either, the tip is hidden.
            if (day <= 0 && count <= 0)
            {

                tips.gameObject.SetActiveEx(true);
                jiabei4Btn.transform.Find("tips/bg/icon").gameObject.SetActiveEx(false);
                jiabei4Btn.transform.Find("tips/bg/txt_tips").GetComponent<Text>().text = "获取";
            }
            else
            {
                tips.gameObject.SetActiveEx(false);
            }
            ShowOp(multiplyOp);
            SetClockParent(multiplyOpClockTrans);
            ShowOutOp(null);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Maps a chosen multiplier to its label: 1, 2 and 4 each have one. Other values hide the
        /// buttons but leave the current label.
        /// </summary>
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
            }
        }

        /// <summary>
        /// Clears both the buttons and the label once the multiplier phase is over.
        /// </summary>
        public void JiabeiEnd()
        {
            ShowOp(null);
            ShowOutOp(null);
        }

        /// <summary>
        /// Selects the button layout for this seat's play turn from isGoLaiziPlayMode; both layouts
        /// end by starting the countdown.
        /// </summary>
        public void OpreateNextCard(bool newRound, int selfOpTime, int canCatchCards)
        {
            if (MonoSingleton<WuWangZhaManager>.Instance.isGoLaiziPlayMode)
            {
                OpreateNextCardGoLaizi(newRound, selfOpTime, canCatchCards);
                return;
            }
            OpreateNextCardNormal(newRound, selfOpTime, canCatchCards);
        }
        //普通玩法
        public void OpreateNextCardNormal(bool newRound, int selfOpTime, int canCatchCards)
        {
            // Three cases: a new round shows the group that cannot pass; a zero canCatchCards
            // shows the pass-only group and raises EVENT_CLEAR_UNSELECT; anything else shows the
            // group with pass, hint and play.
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
                EventCenter.Instance.SendEvent(EEvent.EVENT_CLEAR_UNSELECT);
            }
            else
            {
                ShowOp(unactiveOp);
                SetClockParent(unactiveOpClockTrans);
            }
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }
        //红中
        public void OpreateNextCardGoLaizi(bool newRound, int selfOpTime, int canCatchCards)
        {
            // Same three-way choice as the normal layout, but with the groups that have no hint
            // button. The pass-only group is shared with normal mode.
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
                EventCenter.Instance.SendEvent(EEvent.EVENT_CLEAR_UNSELECT);
            }
            else
            {
                ShowOp(unactiveNotHintOp);
                SetClockParent(unactiveOpClockNotHintTrans);
            }
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }


        /// <summary>
        /// Regroups a sorted play by its type through the helper sorters. Single, single-rocket and
        /// any unlisted type return the input list itself, unchanged.
        /// </summary>
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> dealoutcards = new List<int>();
            switch (outCardType)
            {
                case CardCommon.DDZ_POKER_OUT_TYPE_THREE_BELT:
                case CardCommon.DDZ_POKER_OUT_TYPE_THREE_DOUBLE_BELT:
                case DDZWuWangZhaCardHelper.DDZ_POKER_OUT_TYPE_THREE_SINGLE_DOUBLE_BELT:
                    dealoutcards = DDZWuWangZhaCardHelper.SortSandai(outsortcards);
                    break;
                case DDZWuWangZhaCardHelper.DDZ_POKER_OUT_TYPE_THREE_AIRCRAFT_WITHPAIR:
                    dealoutcards = DDZWuWangZhaCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case CardCommon.DDZ_POKER_OUT_TYPE_FOUR_BELT_SINGLE:
                case CardCommon.DDZ_POKER_OUT_TYPE_FOUR_BELT_PAIRS:
                    dealoutcards = DDZWuWangZhaCardHelper.SortSidai(outsortcards);
                    break;
                case CardCommon.DDZ_POKER_OUT_TYPE_SINGLE:
                case DDZWuWangZhaCardHelper.DDZ_POKER_OUT_TYPE_ONLY_SINGLE_ROCKET:
                // The default case and the explicit single cases share one path, so unknown types
                // fall through to the unchanged list.
                default:
                    dealoutcards = outsortcards;
                    break;
            }

            return dealoutcards;

        }


        // 红中
        private List<int> OutCardsDoubleSortGoLaizi(List<int> outsortcards, int outCardType)
        {
        
            // The input list is returned as is when the type is NONE; any other type goes through
            // GetFixOutCardsList.
            List<int> dealoutcards = outsortcards;

            // 之所以单独处理服务端传过来的牌 因为 服务端不理解癞子牌 ，传过来的已经是替换后的牌了
            if (outCardType != CardCommon.DDZ_POKER_OUT_TYPE_NONE)
            {
                // The fixer receives the play type along with the cards, so the resulting order
                // depends on both.
                dealoutcards = CardUtilGo.GetFixOutCardsList(outsortcards, outCardType);  // 这个会中癞子排序
            }

            return dealoutcards;

        }

        /// <summary>
        /// Plays the remaining-card warning voice only for counts of 1 or 2, and only when the
        /// count changed. For example 2 plays, 2 again stays silent, 1 plays, and 5 plays nothing
        /// but is still stored.
        /// </summary>
        public void ShowLastCardsVoice(int num)
        {
            if (num > 0 && num < 3)
            {
                // The saved count is what blocks repeats, so a change from 2 to 1 still plays
                // again.
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    //暴牌声
                    string voicename = TableVoiceHelper.BaoPai(MonoSingleton<WuWangZhaManager>.Instance.myGender, num);
                    if (voicename != null)
                    {
                        SoundMgr.Instance.PlayVoice(voicename);
                    }
                }
            }
            else
            {
                // Storing out-of-range counts too means that after, say, 5 a later 2 counts as a
                // change and plays.
                localCardNumSave = num;
            }
        }

        /// <summary>
        /// Shows the direct child of OpParent that equals curOp and hides every other one; null
        /// hides all of them. The value must be a direct child, or nothing becomes visible.
        /// </summary>
        private void ShowOp(Transform curOp)
        {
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
            // EVENT_OP_MY carries 1 only when the pass-only group is shown and 0 otherwise,
            // including when everything is hidden. It is sent on every call.
            int state = (curOp == cantAffordOp ? 1 : 0);
            EventCenter.Instance.SendEvent(EEvent.EVENT_OP_MY, state);

        }

        /// <summary>
        /// Same single-visible rule for the status labels under OutOps, but without sending any
        /// event.
        /// </summary>
        private void ShowOutOp(Transform curOp)
        {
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

        /// <summary>
        /// Turns the clock on and moves it under the active group's clock anchor. It keeps the new
        /// local y but zeroes x and z, so the clock is centred on the anchor horizontally.
        /// </summary>
        private void SetClockParent(Transform parent)
        {
            naozhongObj.SetActive(true);
            // SetParent with one argument keeps the world position, so the local y read next is
            // the old height expressed in the new parent's space.
            naozhongObj.transform.SetParent(parent);
            float curY = naozhongObj.transform.localPosition.y;
            naozhongObj.transform.localPosition = new Vector3(0, curY, 0);
        }

        /// <summary>
        /// Shows the cancel button only while the flag is true; idle resets pass false to hide it.
        /// </summary>
        public void TuoguanHandler(bool tuoguan)
        {
            tuoguanBtn.gameObject.SetActive(tuoguan);
        }
    }
}
