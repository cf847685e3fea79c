/*
 * Drives the local player's seat area at a card table. Awake finds the operation panels, status
 * markers and out-card area under this object's transform, wires the buttons to TableMsgSender
 * messages, and then shows or hides these parts as callers report seat state, calling, multiplying
 * and playing turns. ShowOp and ShowOutOp each leave at most one child of their parent visible.
 * Before a countdown starts, SetClockParent moves the single clock object into whichever panel is
 * shown. Played cards are drawn by cloning a card prefab into myOutCardsTran and hiding the
 * matching hand cards. Most shared state is read from WuWangZhaManager.Instance, and curStat here
 * decides whether OutCardsHandler reacts to local plays.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using QFramework;
using DDZ.Table;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// 我的状态
    /// </summary>
    public class WuWangZhaMyPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// There is one clock object for the whole seat. It gets a TableClock component in Awake,
        /// starts hidden, and is re-parented under each panel's "Clock" child whenever a panel
        /// needs a countdown.
        /// </summary>
        private GameObject naozhongObj;//闹钟
        /// <summary>
        /// The cancel-robot button. Only TuoguanHandler shows or hides it.
        /// </summary>
        private Button tuoguanBtn;
        /// <summary>
        /// Public so other code can reach the out-card area. ClearOutCards destroys its children,
        /// and GenerateMyOutCards and OutCardsHandler fill it with prefab clones that carry
        /// JDCardEndComponent.
        /// </summary>
        public Transform myOutCardsTran;//我自己的出牌区域
        private Transform myoutCardEffTran;//出牌的名字动画特效节点

        /// <summary>
        /// Looked up two levels above this object, under BottomParent, so it depends on where this
        /// seat sits in the table hierarchy.
        /// </summary>
        private Transform fxUiPosTran;//飞机特效节点
        //Ops
        private Transform ops;//操作栏

        /// <summary>
        /// The score-call panel. Its four buttons send call values 0 to 3, and call1GrayGo and
        /// call2GrayGo are shown according to the highest score already called.
        /// </summary>
        private Transform callScoreOp;
        private Button call0Btn;
        private Button call1Btn;
        private Button call2Btn;
        private Button call3Btn;

        private GameObject call1GrayGo;
        private GameObject call2GrayGo;

        /// <summary>
        /// Each "...ClockTrans" field is the "Clock" child of its panel and is only used as a
        /// parent target for SetClockParent.
        /// </summary>
        private Transform callScoreOpClockTrans;

        /// <summary>
        /// The call-landlord panel, used in grab mode before any grab has happened. Its buttons
        /// send call value 1 or 0.
        /// </summary>
        private Transform callDizhuOp;
        private Button callBtn;
        private Button notCallBtn;

        private Transform callDizhuOpClockTrans;

        /// <summary>
        /// The grab panel, used in grab mode once calledGrab is set. It sends the same values, 1
        /// and 0, as the call panel.
        /// </summary>
        private Transform grabDizhuOp;
        private Button grabBtn;
        private Button notGrabBtn;

        private Transform grabDizhuOpClockTrans;

        /// <summary>
        /// The multiply panel. The values sent by its buttons (1, 2, 4) are the same values
        /// OutShowJiabei turns into markers.
        /// </summary>
        private Transform multiplyOp;
        private Button jiabei1Btn;//按钮：不加倍
        private Button jiabei4Btn;//按钮：超级加倍
        private Button sjiabeiGrayBtn;//按钮：超级加倍置灰
        private Button jiabei2Btn;//按钮：加倍

        private Transform multiplyOpClockTrans;

        /// <summary>
        /// A play panel without a pass button. OpreateNextCardNormal shows it when the local player
        /// starts a new round.
        /// </summary>
        private Transform activeOp;
        private Button activeHintBtn;
        public Button activeOutCardBtn;

        private Transform activeOpClockTrans;

        /// <summary>
        /// A play panel with a pass button. OpreateNextCardNormal shows it when the player must
        /// follow a play and canCatchCards is non-zero.
        /// </summary>
        private Transform unactiveOp;
        private Button unactivePassBtn;
        public Button unactiveHintBtn;
        public Button unactiveOutCardBtn;

        private Transform unactiveOpClockTrans;
        /// <summary>
        /// 新的lzgolaizi 没有提示按钮
        /// </summary>
        private Transform activeNotHintOp;
        //出牌按钮
        public Button activeOutCardNotHintBtn;
        /// <summary>
        /// The clocks of the two hint-less panels are used by OpreateNextCardGoLaizi in the same
        /// way the clocks above are used in normal mode.
        /// </summary>
        private Transform activeOpClockNotHintTrans;
        private Transform unactiveNotHintOp;
        private Button unactivePassNotHintBtn;
        public Button unactiveOutCardNotHintBtn;

        private Transform unactiveOpClockNotHintTrans;

        /// <summary>
        /// Shown in both play modes when canCatchCards is 0. Its only button sends an empty play,
        /// which is a pass.
        /// </summary>
        private Transform cantAffordOp;
        private Button cantAffordBtn;

        private Transform cantAffordOpClockTrans;

        //OutOps
        private Transform outOps;//出牌后桌面显示的操作面板
        /// <summary>
        /// The "...Trans" markers below are children of outOps. ShowOutOp shows one of them at a
        /// time to show what the player last chose.
        /// </summary>
        private Transform buchuTrans;
        private Transform jiabeiTrans;
        private Transform superJiabeiTrans;
        private Transform bujiabeiTrans;

        private Transform bujiaoTrans;
        private Transform jiaodizhuTrans;
        private Transform buqiangTrans;
        private Transform grabdizhuTrans;
        private Transform fen1Trans;
        private Transform fen2Trans;
        private Transform fen3Trans;

        /// <summary>
        /// Added to the clock object at runtime in Awake, not found in the hierarchy.
        /// </summary>
        public TableClock tableClock;

        /// <summary>
        /// The last hand-size value ShowLastCardsVoice saw. It starts at 0, so the first call with
        /// 1 or 2 always plays the warning voice.
        /// </summary>
        private int localCardNumSave;   
        /// <summary>
        /// The seat state last set by UpdateByTableSeat or UpdateState. It starts at -1 and becomes
        /// 0 in Awake. OutCardsHandler ignores the player's own plays unless it is 30.
        /// </summary>
        private int curStat = -1;
        /// <summary>
        /// The lookups must finish before UpdateState(0), because that call uses ops, outOps,
        /// myOutCardsTran and tuoguanBtn. A missing child name makes Transform.Find return null,
        /// and the next Find or GetComponent on it then throws.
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
            //活动玩家  出牌按钮
            activeOutCardNotHintBtn = activeNotHintOp.Find("BtnPlayCard").GetComponent<Button>();
            //活动玩家  时钟
            activeOpClockNotHintTrans = activeNotHintOp.Find("Clock");

            //不活动玩家 可以不出
            unactiveNotHintOp = ops.Find("PlayCardCanPassNotHintOp");
            //按钮 不出
            unactivePassNotHintBtn = unactiveNotHintOp.Find("BtnPass").GetComponent<Button>();
            //按钮 出牌
            unactiveOutCardNotHintBtn = unactiveNotHintOp.Find("BtnPlayCard").GetComponent<Button>();
            //时钟
            unactiveOpClockNotHintTrans = unactiveNotHintOp.Find("Clock");

            cantAffordOp = ops.Find("CantAffordOp");
            cantAffordBtn = cantAffordOp.Find("BtnPass").GetComponent<Button>();
            cantAffordOpClockTrans = cantAffordOp.Find("Clock");

            tuoguanBtn = transform.Find("BtnCancelRobot").GetComponent<Button>();
            naozhongObj = transform.Find("Clock").gameObject;
            // The clock is created and initialised here, before the clock object is hidden, so
            // later SetClockParent calls only need to activate it.
            tableClock = this.naozhongObj.AddComponent<TableClock>();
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
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");

            // The clock stays hidden until one of the Opreate methods calls SetClockParent.
            naozhongObj.gameObject.SetActive(false);

            // Resets the seat to state 0: every panel and marker is hidden, the out-card area is
            // emptied, and the robot button is hidden.
            UpdateState(0);

            // Listeners are added once here. Calling this method again would make each click send
            // its message twice.
            RegisterBtnsFunc();
        }

        /// <summary>
        /// Each listener plays the click sound and sends a message with the current room id, table
        /// id and seat id, read at click time and not at registration. No listener changes the UI
        /// itself; the panels only change when callers report the result.
        /// </summary>
        private void RegisterBtnsFunc()
        {
            //出分的按钮
            call0Btn.onClick.AddListener(() => 
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, WuWangZhaManager.Instance.tableInfo.tableId, WuWangZhaManager.Instance.mySeatId);
            });
            call1Btn.onClick.AddListener(() => 
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, WuWangZhaManager.Instance.tableInfo.tableId, WuWangZhaManager.Instance.mySeatId);
            });
            call2Btn.onClick.AddListener(() => 
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(2, RoomMgr.Instance.curRoomId, WuWangZhaManager.Instance.tableInfo.tableId, WuWangZhaManager.Instance.mySeatId);
            });
            call3Btn.onClick.AddListener(() => 
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(3, RoomMgr.Instance.curRoomId, WuWangZhaManager.Instance.tableInfo.tableId, WuWangZhaManager.Instance.mySeatId);
            });

            //加倍的按钮
            jiabei1Btn.onClick.AddListener(() => 
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_JiaBei(1, RoomMgr.Instance.curRoomId, WuWangZhaManager.Instance.tableInfo.tableId, WuWangZhaManager.Instance.mySeatId);
            });
            jiabei2Btn.onClick.AddListener(() => 
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_JiaBei(2, RoomMgr.Instance.curRoomId, WuWangZhaManager.Instance.tableInfo.tableId, WuWangZhaManager.Instance.mySeatId);
            });
            jiabei4Btn.onClick.AddListener(() => 
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // Sends multiplier 4 only when the player has a day allowance or a remaining
                // count. Otherwise the click opens the YueKaMgr table view instead, which matches
                // the "获取" tip shown in OpreateStartJiabei when both values are zero.
                if (WuWangZhaManager.Instance.myJiabeiInfo.sjb_day > 0 || WuWangZhaManager.Instance.myJiabeiInfo.sjb_count > 0)
                {
                    TableMsgSender.Instance.SendMsg_JiaBei(4, RoomMgr.Instance.curRoomId, WuWangZhaManager.Instance.tableInfo.tableId, WuWangZhaManager.Instance.mySeatId);
                }
                else
                {
                    YueKaMgr.Instance.TableOpenView();
                }
            });

            // Each pass button, including the one on the cant-afford panel, sends an empty card
            // list together with the manager's ccrc value.
            unactivePassBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId, WuWangZhaManager.Instance.tableInfo.tableId, WuWangZhaManager.Instance.mySeatId, WuWangZhaManager.Instance.ccrc);
            });
            unactivePassNotHintBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId, WuWangZhaManager.Instance.tableInfo.tableId, WuWangZhaManager.Instance.mySeatId, WuWangZhaManager.Instance.ccrc);
            });
            cantAffordBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId, WuWangZhaManager.Instance.tableInfo.tableId, WuWangZhaManager.Instance.mySeatId, WuWangZhaManager.Instance.ccrc);
            });

            callBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, WuWangZhaManager.Instance.tableInfo.tableId, WuWangZhaManager.Instance.mySeatId);
            });
            notCallBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, WuWangZhaManager.Instance.tableInfo.tableId, WuWangZhaManager.Instance.mySeatId);
            });

            grabBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, WuWangZhaManager.Instance.tableInfo.tableId, WuWangZhaManager.Instance.mySeatId);
            });

            notGrabBtn.onClick.AddListener(() =>
            {
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, WuWangZhaManager.Instance.tableInfo.tableId, WuWangZhaManager.Instance.mySeatId);
            });

            tuoguanBtn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CancelRobot(RoomMgr.Instance.curRoomId, WuWangZhaManager.Instance.tableInfo.tableId, WuWangZhaManager.Instance.mySeatId);
            });
        }

        /// <summary>
        /// Hides every status marker and then destroys every card in the out-card area. Destroy is
        /// deferred to the end of the frame, so childCount does not shrink while the loop runs and
        /// the loop reaches each child once. SetActive(false) hides each card right away.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);
            for (var i = 0; i < myOutCardsTran.childCount; i++)
            {
                GameObject cardgo = myOutCardsTran.GetChild(i).gameObject;
                cardgo.SetActive(false);
                GameObject.Destroy(cardgo);
            }
        }
        /// <summary>
        /// Rebuilds the out-card area from a list of cards after a short DOTween delay.
        /// outCardCount is read before the delay, but the list itself is read when the callback
        /// runs. Every card gets the landlord mark when the local seat is the landlord seat.
        /// </summary>
        public void GenerateMyOutCards(GameObject _cardPrefab_M, List<CardInfoGo> myoutcardslist)
        {
            var outCardCount = myoutcardslist.Count;
            Sequence sequence = DOTween.Sequence();
            //和发牌时间相关
            sequence.AppendInterval(0.0333333351f);
            sequence.AppendCallback(() =>
            {
                // Clearing happens inside the callback, so any cards added during the delay are
                // removed as well.
                ClearOutCards();
                for (var i = 0; i < outCardCount; i++)
                {
                    GameObject go = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                    go.transform.LocalNormalize();
                    JDCardEndComponent jdCardEndComScr = go.AddComponent<JDCardEndComponent>();
                    jdCardEndComScr.SetCardInfoByServerNum(myoutcardslist[i].ServerNum, false, false);
                    jdCardEndComScr.SetDizhuShow(WuWangZhaManager.Instance.dizhuSeatId == WuWangZhaManager.Instance.mySeatId);
                }
            });
        }

        /// <summary>
        /// 根据坐下的数据更新界面
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                case 0:
                case 20:
                    {
                        ShowOutOp(null);
                        ShowOp(null);
                        ClearOutCards();
                        TuoguanHandler(false);
                    }
                    break;
                case 30:
                    {
                        ShowOutOp(null);
                        ShowOp(null);
                        ClearOutCards();
                        // 15 and 18 are handled as their own phases. Every other value is treated
                        // as the playing phase.
                        switch (tablestat)
                        {
                            case 15:
                                // Nothing is restored in this phase when defenceInfo is set.
                                if (WuWangZhaManager.Instance.tableInfo.defenceInfo == null)
                                {
                                    if (WuWangZhaManager.Instance.tableInfo.stat.nowop == WuWangZhaManager.Instance.mySeatId)
                                    {
                                        // If it is the local player's turn, the call or grab panel
                                        // is shown with a time of 10. Otherwise the player's
                                        // earlier choice is shown as a marker.
                                        OpreateCall(10);
                                    }
                                    else
                                    {
                                        if (WuWangZhaManager.Instance.callModeGrab)
                                        {
                                            OutShowGrab(tseat.call2);
                                        }
                                        else
                                        {
                                            OutShowCall(tseat.call);
                                        }
                                    }
                                }
                                break;
                            case 18://阶段标识
                                // A zero double value means no multiplier has been chosen yet, so
                                // the multiply panel is shown with a time of 5. Otherwise the
                                // chosen value is shown through OutShowJiabei.
                                if (tseat.@double == 0)
                                {
                                    this.OpreateStartJiabei(5);
                                }
                                else
                                {
                                    OutShowJiabei(tseat.@double);
                                }
                                break;
                            default:
                                // A new round is taken to be either no top seat (0) or the top
                                // seat already being the seat whose turn it is. For example,
                                // topseat 2 with nowop 2 gives true, and topseat 2 with nowop 3
                                // gives false.
                                var newRound = WuWangZhaManager.Instance.tableInfo.stat.topseat == 0 || WuWangZhaManager.Instance.tableInfo.stat.topseat == WuWangZhaManager.Instance.tableInfo.stat.nowop;
                                if (WuWangZhaManager.Instance.tableInfo.stat.nowop == WuWangZhaManager.Instance.mySeatId)
                                {
                                    OpreateNextCard(newRound, 10, WuWangZhaManager.Instance.canCatchCardsServer);
                                }
                                else//桌面上有人出了牌
                                {
                                    if (!newRound)
                                    {
                                        // If the local seat owns the cards on top, they are
                                        // redrawn from topcard after sorting. If the top seat is
                                        // the left seat and the turn is on the right seat, the
                                        // code shows the local pass marker and counts a pass.
                                        if (WuWangZhaManager.Instance.tableInfo.stat.topseat == WuWangZhaManager.Instance.mySeatId)
                                        {
                                            List<CardInfoGo> newsortCards = CardCommonGo.GetCardListSorted(WuWangZhaManager.Instance.tableInfo.stat.topcard, false);
                                            GenerateMyOutCards(_cardPrefab_M, newsortCards);
                                        }
                                        else if (WuWangZhaManager.Instance.tableInfo.stat.topseat == WuWangZhaManager.Instance.leftSeatId && WuWangZhaManager.Instance.tableInfo.stat.nowop == WuWangZhaManager.Instance.rightSeatId)
                                        {
                                            ShowOutOp(buchuTrans);
                                            WuWangZhaManager.Instance.gameFinishGaInfo.AddPassNum(1001);
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Only states 0 and 20 change the UI. State 0 also hides the robot button but leaves the
        /// clock as it is. State 20 hides the clock but leaves the robot button alone.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case 0:
                    {
                        ShowOutOp(null);
                        ShowOp(null);
                        ClearOutCards();
                        TuoguanHandler(false);
                    }
                    break;
                case 20:
                    {
                        ClearOutCards();
                        ShowOp(null);
                        ShowOutOp(null);
                        naozhongObj.SetActive(false);
                    }
                    break;
            }
        }
        /// <summary>
        /// Relies on every child of myOutCardsTran having JDCardEndComponent. Both methods that add
        /// cards attach it, and any other child would make GetComponent return null here.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (var i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
            }
        }
        /// <summary>
        /// 设置出牌区域的牌
        /// </summary>
        /// <param name="outcards">这个参数是选中需要打出牌的服务器牌面值</param>
        /// <param name="mycardslist">我的牌的客户端模型组件</param>
        /// <param name="_cardPrefab_M">我牌的预制体</param>
        /// <param name="outCardType">牌型</param>
        /// <param name="outBombType">炸弹类型</param>
        /// <param name="islast">是否是服务器那边打出的牌（非自己打出的牌，值：true   自己打出的牌：false)</param>
        public void OutCardsHandler(List<int> outcards, List<JDCardEndgameClickable> mycardslist, GameObject _cardPrefab_M,
            int outCardType, int outBombType, bool islast = false, Transform lastSeat = null,
            WuWangZhaHeadPlayerInfo headPlayerInfo = null, List<int> handsCards = null, int issvr = 0)
        {
            // islast true means the cards came from the server side, not from a local play. Local
            // plays are dropped unless curStat is 30, while server plays always go through.
            string voiceName = "";
            if (curStat != 30 && !islast)
            {
                return;
            }

            bool isPlane = false;//是否是飞机
            //不出
            if (null == outcards || outcards.Count == 0)
            {
                // On an empty or null list, a local pass shows the pass marker, counts it, hides
                // the panels and plays a voice before returning. A server-side pass only hides the
                // markers.
                ShowOutOp(null);
                if (!islast)
                {
                    ShowOutOp(buchuTrans);
                    WuWangZhaManager.Instance.gameFinishGaInfo.AddPassNum(1001);
                    ShowOp(null);
                    var leftIsDizhu = WuWangZhaManager.Instance.leftSeatId != WuWangZhaManager.Instance.dizhuSeatId;
                    var isMyDizhu = WuWangZhaManager.Instance.mySeatId != WuWangZhaManager.Instance.dizhuSeatId;
                    voiceName = TableVoiceHelper.YaoBuQi(WuWangZhaManager.Instance.myGender, leftIsDizhu, WuWangZhaManager.Instance.topcards, isMyDizhu);
                    if (voiceName != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceName);
                    }
                    return;
                }
            }
            else
            {
                ShowOutOp(null);
                ShowOp(null);
                // Effects, counters and the delayed plane voice run only for local plays, so a
                // server echo of the same cards does not play them a second time.
                if (!islast)
                {
                    switch (outCardType)
                    {
                        case 6://顺子
                            isPlane = true;
                            WuWangZhaTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case 7://连对
                            isPlane = true;
                            WuWangZhaTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3);
                            SoundMgr.Instance.PlayVoice("liandui");
                            break;
                        case 8://飞机不带
                        case 9://飞机带对
                        case 10:// 飞机带多对
                            isPlane = true;
                            WuWangZhaManager.Instance.gameFinishGaInfo.AddPlanNum(1001);
                            // The plane voice and effect start after 0.6, and the bloom event is
                            // sent 1.8 later on a DOTween sequence.
                            GameCommon.DelayExecute(0.6f, (object[] obj) =>
                            {
                                SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceFeiji2"));
                                WuWangZhaTableFxCtrl.Instance.PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("feiji"), transform.parent.parent.Find("BottomParent/FxPai"), 3);
                                Sequence s = DOTween.Sequence();
                                s.AppendInterval(1.8f);
                                s.AppendCallback(() =>
                                {
                                    EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM);
                                });
                            });
                            break;
                        case 13:
                            WuWangZhaManager.Instance.gameFinishGaInfo.AddBombNum(1001);
                            WuWangZhaTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1001, transform.parent.parent.Find("BottomParent/FxPai"), outBombType, lastSeat, headPlayerInfo);
                            break;
                        case 14://王炸
                            var fxFatherTran = transform.parent.parent.Find("BottomParent/FxPai");
                            // outBombType 2 goes to the rocket effect and counts the bomb. Other
                            // values go to PlayCardSpecialRocket without adding to a counter.
                            if (outBombType == 2)
                            {
                                WuWangZhaManager.Instance.gameFinishGaInfo.AddBombNum(1004);
                                WuWangZhaTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, fxFatherTran, true);
                            }
                            else
                            {
                                WuWangZhaTableFxCtrl.Instance.PlayCardSpecialRocket(fxFatherTran, outBombType);
                            }
                            break;
                    }
                }
                //排序牌值显示在出牌区域
                List<int> dputlist = new List<int>();
                //普通玩法按牌型排序；赖子玩法中服务器下发或非自己打出的牌按赖子规则整理，否则保持原顺序
                if (!WuWangZhaManager.Instance.isGoLaiziPlayMode)
                {
                    List<CardInfoGo> newsortCards = CardCommonGo.GetCardListSorted(outcards, false);
                    for (int i = 0; i < newsortCards.Count; i++)
                    {
                        dputlist.Add(newsortCards[i].ServerNum);
                    }
                    dputlist = OutCardsDoubleSort(dputlist, outCardType);
                }
                else if (issvr == 1 || islast)
                {
                    List<CardInfoGo> newsortCards = CardCommonGo.GetCardListSorted(outcards, false);
                    for (int i = 0; i < newsortCards.Count; i++)
                    {
                        dputlist.Add(newsortCards[i].ServerNum);
                    }
                    dputlist = OutCardsDoubleSortGoLaizi(dputlist, outCardType);
                }
                else
                {
                    // In the wild-card mode, a local play that did not come from the server keeps
                    // the caller's order exactly as given, because this is the same list object
                    // and not a sorted copy.
                    dputlist = outcards;
                }


                // Each displayed value uses up one hand card. It takes the first active hand card
                // that matches, hides it, and breaks. For example, playing [5, 5] with two
                // selected 5s uses the first 5, then skips it because it is now inactive and uses
                // the second. A plain card must also be selected, unless the game is not running
                // or issvr is 1. Wild cards match by family (2, small king, big king) rather than
                // by exact value. A value with no matching hand card is not drawn.
                foreach (int ocard in dputlist)
                {
                    foreach (JDCardEndgameClickable mycard in mycardslist)
                    {
                        if (ocard == mycard.cardnum && ((mycard.IsSelected() || !WuWangZhaManager.Instance.inGame || issvr == 1) && mycard.gameObject.activeSelf && !GameCommon.IsWildCardGo(mycard.cardnum))
                            || (GameCommon.Is2WildCardGo(mycard.cardnum) && GameCommon.Is2WildCardGo(ocard) && mycard.gameObject.activeSelf)
                            || (GameCommon.IsLittleWangWildCardGo(mycard.cardnum) && GameCommon.IsLittleWangWildCardGo(ocard) && mycard.gameObject.activeSelf)
                            || (GameCommon.IsBigWangWildCardGo(mycard.cardnum) && GameCommon.IsBigWangWildCardGo(ocard) && mycard.gameObject.activeSelf))
                        {
                            GameObject go = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                            go.transform.LocalNormalize();
                            JDCardEndComponent jdCardEndComScr = go.AddComponent<JDCardEndComponent>();
                            jdCardEndComScr.SetCardInfoByServerNum(ocard, false, false);
                            jdCardEndComScr.SetDizhuShow(false);
                            // Cards from the server side are drawn grayed, and local plays are
                            // drawn in full colour.
                            jdCardEndComScr.SetGrayShow(islast);
                            mycard.gameObject.SetActive(false);
                            break;
                        }
                    }
                }

                // Only the last card drawn gets the landlord mark, and only when the local seat is
                // the landlord seat.
                if (myOutCardsTran.childCount > 0)
                {
                    myOutCardsTran.GetChild(myOutCardsTran.childCount - 1).GetComponent<JDCardEndComponent>().SetDizhuShow(WuWangZhaManager.Instance.dizhuSeatId == WuWangZhaManager.Instance.mySeatId);
                }
                // isRemain is true only when a hand list is passed and it is empty. A null
                // handsCards counts as cards remaining. Types 13 and 14 are passed to the
                // animation as the bomb case.
                bool isRemain = handsCards != null && handsCards.Count < 1;
                MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(isRemain, outCardType == 13 || outCardType == 14, new Vector3(-1, 20.5f, 0), myOutCardsTran, myoutCardEffTran, outcards, "selfSeat", isPlane);
                if (!islast)
                {
                    // The first play of a round uses the ChuPai voice. Following another seat uses
                    // GuanPai, which also looks at the current top cards.
                    if (WuWangZhaManager.Instance.isNewRound)
                    {
                        voiceName = TableVoiceHelper.ChuPai(WuWangZhaManager.Instance.myGender, dputlist, outCardType, outBombType);

                        if (voiceName != null)
                        {
                            SoundMgr.Instance.PlayVoice(voiceName);
                        }
                    }
                    else
                    {
                        var leftIsDizhu = WuWangZhaManager.Instance.leftSeatId != WuWangZhaManager.Instance.dizhuSeatId;
                        var isMyDizhu = WuWangZhaManager.Instance.mySeatId != WuWangZhaManager.Instance.dizhuSeatId;
                        voiceName = TableVoiceHelper.GuanPai(WuWangZhaManager.Instance.myGender, leftIsDizhu, WuWangZhaManager.Instance.topcards, isMyDizhu, dputlist, outCardType, 0);
                        if (voiceName != null)
                        {
                            SoundMgr.Instance.PlayVoice(voiceName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the calling panel for the current mode and starts the countdown with selfOpTime.
        /// In score mode, the gray overlays follow the highest score called so far: called 1 shows
        /// only the 1 overlay, and called 2 shows both.
        /// </summary>
        public void OpreateCall(int selfOpTime)
        {
            if (WuWangZhaManager.Instance.callModeGrab)
            {
                if (WuWangZhaManager.Instance.calledGrab)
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
                call1GrayGo.SetActive(WuWangZhaManager.Instance.called >= 1);
                call2GrayGo.SetActive(WuWangZhaManager.Instance.called >= 2);
                ShowOp(callScoreOp);
                SetClockParent(callScoreOpClockTrans);
            }
            ShowOutOp(null);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Shows the marker for a call score of 0 to 3. Any other value hides the panels but leaves
        /// the previous marker on screen.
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

        /// <summary>
        /// calledGrab decides whether 0 and 1 are shown as no-grab and grab markers or as no-call
        /// and call markers. Any other value leaves the current marker in place.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            ShowOp(null);
            if (WuWangZhaManager.Instance.calledGrab)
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
        /// Sets up the super-multiply button before showing the multiply panel. A day allowance
        /// shows "无限" whatever the count is. Otherwise the count is capped for display, so 1500
        /// shows as "999局". With neither allowance nor count, the count badge is hidden and the
        /// "获取" tip is shown.
        /// </summary>
        public void OpreateStartJiabei(int selfOpTime)
        {
            var countBg = jiabei4Btn.transform.Find("countBg");
            var sjb_count = WuWangZhaManager.Instance.myJiabeiInfo.sjb_count;
            var sjb_day = WuWangZhaManager.Instance.myJiabeiInfo.sjb_day;
            countBg.gameObject.SetActiveEx(sjb_count > 0 || sjb_day > 0);
            if (sjb_day > 0)
            {
                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = "无限";
            }
            else if (sjb_count > 0)
            {
                if (sjb_count > 999)
                {
                    sjb_count = 999;
                }
                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = sjb_count.ToString() + "局";
            }
            var tips = jiabei4Btn.transform.Find("tips");
            if (sjb_day <= 0 && sjb_count <= 0)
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
        /// Turns a multiplier of 1, 2 or 4 into its marker, the same values the multiply buttons
        /// send. Other values leave the current marker in place.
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
        /// Closes the multiply phase by hiding the panels and markers. It does not hide the clock.
        /// </summary>
        public void JiabeiEnd()
        {
            ShowOp(null);
            ShowOutOp(null);
        }

        /// <summary>
        /// Chooses the panel set for the play mode. The wild-card mode uses panels that have no
        /// hint button.
        /// </summary>
        public void OpreateNextCard(bool newRound, int selfOpTime, int canCatchCards)
        {
            if (WuWangZhaManager.Instance.isGoLaiziPlayMode)
            {
                OpreateNextCardGoLaizi(newRound, selfOpTime, canCatchCards);
            }
            else
            {
                OpreateNextCardNormal(newRound, selfOpTime, canCatchCards);
            }
        }
        /// <summary>
        /// A new round shows the panel without pass. Following with canCatchCards 0 shows the
        /// cant-afford panel and sends UI_TABLE_CANT_AFFORD. Any other non-zero value shows the
        /// panel that can pass. The countdown restarts every time.
        /// </summary>
        public void OpreateNextCardNormal(bool newRound, int selfOpTime, int canCatchCards)
        {
            ShowOutOp(null);
            if (newRound)
            {
                ShowOp(activeOp);
                SetClockParent(activeOpClockTrans);
            }
            else
            {
                if (canCatchCards == 0)
                {
                    ShowOp(cantAffordOp);
                    SetClockParent(cantAffordOpClockTrans);
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CANT_AFFORD);
                }
                else
                {
                    ShowOp(unactiveOp);
                    SetClockParent(unactiveOpClockTrans);
                }
            }
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }
        /// <summary>
        /// Uses the same branching as OpreateNextCardNormal, but the new-round and can-pass cases
        /// use the hint-less panels. The cant-afford panel is shared by both modes.
        /// </summary>
        public void OpreateNextCardGoLaizi(bool newRound, int selfOpTime, int canCatchCards)
        {
            ShowOutOp(null);
            if (newRound)
            {
                ShowOp(activeNotHintOp);
                SetClockParent(activeOpClockNotHintTrans);
            }
            else
            {
                if (canCatchCards == 0)
                {
                    ShowOp(cantAffordOp);
                    SetClockParent(cantAffordOpClockTrans);
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CANT_AFFORD);
                }
                else
                {
                    ShowOp(unactiveNotHintOp);
                    SetClockParent(unactiveOpClockNotHintTrans);
                }
            }
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);

        }
        /// <summary>
        /// Reorders an already sorted list for types whose groups need a fixed layout. Types 4, 5
        /// and 9 use SortSandai, 10 uses SortFeijiWithPair, and 11 and 12 use SortSidai. Any other
        /// type returns the input list itself.
        /// </summary>
        List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> dputlist = new List<int>();
            switch (outCardType)
            {
                case 4:
                case 5:
                case 9://1,1,1,2,2
                    dputlist = DDZWuWangZhaCardHelper.SortSandai(outsortcards);
                    break;
                case 10:
                    dputlist = DDZWuWangZhaCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case 11:
                case 12:
                    dputlist = DDZWuWangZhaCardHelper.SortSidai(outsortcards);
                    break;
                default:
                    dputlist = outsortcards;
                    break;
            }
            return dputlist;
        }
        /// <summary>
        /// Type 0 returns the same list object. Any other type is rebuilt by
        /// CardUtilGo.GetFixOutCardsList.
        /// </summary>
        List<int> OutCardsDoubleSortGoLaizi(List<int> outsortcards, int outCardType)
        {
            List<int> dputlist = outsortcards;

            if (outCardType != 0)
            {
                dputlist = CardUtilGo.GetFixOutCardsList(outsortcards, outCardType);
            }

            return dputlist;
        }
        /// <summary>
        /// Activates only the child equal to curOp, so passing null hides every panel. Every call,
        /// null included, sends UI_TABLE_YBQ_BTN_SHOW_CHANGE with 1 only when the cant-afford panel
        /// is the one shown, and 0 otherwise.
        /// </summary>
        void ShowOp(Transform curOp)
        {
            for (var i = 0; i < ops.childCount; i++)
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
            int _state = curOp == cantAffordOp ? 1 : 0;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, _state);
        }

        /// <summary>
        /// Uses the same exclusive toggle as ShowOp, applied to the status markers. It sends no
        /// event.
        /// </summary>
        void ShowOutOp(Transform curOp)
        {
            for (var i = 0; i < outOps.childCount; i++)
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
        /// SetParent(Transform) keeps the world position, so the local Y read afterwards is the one
        /// that keeps the clock at its current height in the new parent. X and Z are then set to
        /// zero to centre it in the panel.
        /// </summary>
        void SetClockParent(Transform parent)
        {
            naozhongObj.SetActive(true);
            this.naozhongObj.transform.SetParent(parent);
            var posY = naozhongObj.transform.localPosition.y;
            this.naozhongObj.transform.localPosition = new Vector3(0, posY, 0);
        }

        /// <summary>
        /// This is the only place the robot button is shown or hidden. UpdateByTableSeat and
        /// UpdateState(0) call it with false.
        /// </summary>
        public void TuoguanHandler(bool tuoguan)
        {
            tuoguanBtn.gameObject.SetActive(tuoguan);
        }


        /// <summary>
        /// Plays the warning voice only when the count is 1 or 2 and differs from the last count
        /// seen, so repeated reports do not repeat the voice. For example, 2 plays it, 2 again is
        /// silent, 1 plays it, 5 is stored silently, and a later 2 plays again.
        /// </summary>
        public void ShowLastCardsVoice(int num)
        {
            if (num > 0 && num < 3)
            {
                //两张提示
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    string voiceName = TableVoiceHelper.BaoPai(WuWangZhaManager.Instance.myGender, num);
                    if (voiceName != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceName);
                    }
                }
            }
            else
            {
                localCardNumSave = num;
            }
        }
    }
}
