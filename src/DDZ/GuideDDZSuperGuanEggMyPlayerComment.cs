using DDZ;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// Needs children named OpParent, OutOps, Clock, outCardList, orderPic and jiefengNode, plus a
    /// grandparent holding BottomParent/FxUiPos_My. Awake throws if any of these lookups returns
    /// null.
    /// </summary>
    public class GuideDDZSuperGuanEggMyPlayerComment : MonoBehaviour
    {
        //===================================
        // 铃声计时器
        //===================================
        private GameObject naozhongObj;

        //===================================
        // 显示出牌
        //===================================
        private Transform myOutCardsTran;
        //===================================
        // 显示特效ui的外部节点
        //===================================
        private Transform fxUiPosTran;
        //===================================
        // 按钮组-我方操作
        //===================================
        private Transform ops;

        //===================================
        // 叫牌
        //===================================
        private Transform callScoreOp;
        /// <summary>
        /// The four score buttons send their own digit, 0 to 3, as the CardCall value. OutShowCall
        /// maps the same values back to the bujiao/1fen/2fen/3fen labels.
        /// </summary>
        private Button call0Btn;
        private Button call1Btn;
        private Button call2Btn;
        private Button call3Btn;
        // 各状态下置灰的按钮
        private GameObject call1GrayGo;
        /// <summary>
        /// Gray overlays for the 1 and 2 score buttons. OpreateCall turns them on from the
        /// manager's called count.
        /// </summary>
        private GameObject call2GrayGo;
        /// <summary>
        /// Each *ClockTrans is only an anchor; SetClockParent reparents the one naozhongObj under
        /// whichever panel is active.
        /// </summary>
        private Transform callScoreOpClockTrans;

        //===================================
        // 抢地主
        //===================================
        private Transform grabDizhuOp;
        /// <summary>
        /// Grab and not-grab reuse the CardCall message, with 1 and 0 as the value.
        /// </summary>
        private Button grabBtn;
        private Button notGrabBtn;
        private Transform grabDizhuOpClockTrans;

        //===================================
        // 加倍
        //===================================
        private Transform multiplyOp;
        /// <summary>
        /// Handlers send 1 for jiabei1Btn, 2 for jiabei2Btn and 4 for jiabei4Btn. OutShowJiabei
        /// maps 1, 2 and 4 to the status labels.
        /// </summary>
        private Button jiabei1Btn;
        private Button jiabei4Btn;
        private Button sjiabeiGrayBtn;
        private Button jiabei2Btn;
        private Transform multiplyOpClockTrans;

        //===================================
        // 操作区-有上家
        //===================================
        private Transform activeOp;
        private Button activeHintBtn;
        public Button activeOutCardBtn;
        private Transform activeOpClockTrans;
        //===================================
        // 操作区-无上家
        //===================================
        private Transform unactiveOp;
        /// <summary>
        /// Pass is sent as a PlayCard message with an empty card list. cantAffordBtn sends the
        /// identical message.
        /// </summary>
        private Button unactivePassBtn;
        public Button unactiveHintBtn;
        public Button unactiveOutCardBtn;
        private Transform unactiveOpClockTrans;
        //===================================
        // 操作区-要不起
        //===================================
        private Transform cantAffordOp;
        private Button cantAffordBtn;
        private Transform cantAffordOpClockTrans;

        //===================================
        // 状态提示
        //===================================
        private Transform outOps;
        /// <summary>
        /// Status labels under OutOps. ShowOutOp activates at most the one passed in and hides
        /// every other child.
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

        //===================================
        // 组件
        //===================================
        public TableClock tableClock;

        //===================================
        // 数据
        //===================================
        //是否屏蔽提示
        private bool _isShowHint = true;
        // 做个缓存，只有和这个数量不等的情况下才播报报单或对k
        private int localCardNumSave = 0;
        // 每轮牌局的出牌状态
        private int curStat = -1;
        /// <summary>
        /// Resting scale of the played-cards row once the pop-in animation in OutCardsHandler
        /// settles.
        /// </summary>
        private Vector3 _scale = new Vector3(0.9f, 0.9f, 1f);

        //===================================
        // 先手位
        //===================================
        private Transform _orderPic;
        /// <summary>
        /// Set as soon as a rank picture is shown or its animation starts, so GameWinCheckRankInfo
        /// does not overwrite it. ResetOrderPic clears it.
        /// </summary>
        private bool _hadSetOrderPic;
        private Transform _jiefengNode;

        /// <summary>
        /// All lookups must finish before UpdateState(0) runs, because it touches ops, outOps and
        /// outCardList. Buttons are wired last, and only once per instance.
        /// </summary>
        void Awake()
        {
            // Every op panel is a direct child of OpParent. ShowOp relies on that when it compares
            // children against the panel to show.
            this.ops = this.transform.Find("OpParent");

            this.callScoreOp = ops.Find("CallScoreOp");
            this.call0Btn = callScoreOp.Find("BtnScore_0").GetComponent<Button>();
            this.call1Btn = callScoreOp.Find("BtnScore_1").GetComponent<Button>();
            this.call2Btn = callScoreOp.Find("BtnScore_2").GetComponent<Button>();
            this.call3Btn = callScoreOp.Find("BtnScore_3").GetComponent<Button>();
            this.call1GrayGo = callScoreOp.Find("BtnScore_1_gray").gameObject;
            this.call2GrayGo = callScoreOp.Find("BtnScore_2_gray").gameObject;
            this.callScoreOpClockTrans = callScoreOp.Find("Clock");

            this.grabDizhuOp = ops.Find("GrabDizhuOp");
            this.grabBtn = grabDizhuOp.Find("BtnGrabDizhu").GetComponent<Button>();
            this.notGrabBtn = grabDizhuOp.Find("BtnNotGrab").GetComponent<Button>();
            this.grabDizhuOpClockTrans = grabDizhuOp.Find("Clock");

            this.multiplyOp = ops.Find("MultiplyOp");
            this.jiabei1Btn = multiplyOp.Find("BtnBuJiaBei").GetComponent<Button>();
            this.jiabei2Btn = multiplyOp.Find("BtnJiaBei").GetComponent<Button>();
            this.jiabei4Btn = multiplyOp.Find("BtnSuperJiaBei").GetComponent<Button>();
            this.sjiabeiGrayBtn = multiplyOp.Find("BtnSuperJiaBeiGray").GetComponent<Button>();
            this.multiplyOpClockTrans = multiplyOp.Find("Clock");

            this.activeOp = ops.Find("PlayCardCanNotPassOp");
            this.activeHintBtn = activeOp.Find("BtnHint").GetComponent<Button>();
            this.activeOutCardBtn = activeOp.Find("BtnPlayCard").GetComponent<Button>();
            this.activeOpClockTrans = activeOp.Find("Clock");

            this.unactiveOp = ops.Find("PlayCardCanPassOp");
            this.unactivePassBtn = unactiveOp.Find("BtnPass").GetComponent<Button>();
            this.unactiveHintBtn = unactiveOp.Find("BtnHint").GetComponent<Button>();
            this.unactiveOutCardBtn = unactiveOp.Find("BtnPlayCard").GetComponent<Button>();
            this.unactiveOpClockTrans = unactiveOp.Find("Clock");

            if (!_isShowHint)
            {
                unactiveHintBtn.gameObject.SetActiveEx(false);
                Vector3 passLocalPos = unactivePassBtn.gameObject.transform.localPosition;
                Vector3 outLocalPos = unactiveOutCardBtn.gameObject.transform.localPosition;
                Vector3 clockLocalPos = unactiveOpClockTrans.transform.localPosition;
                unactivePassBtn.gameObject.transform.localPosition = new Vector3(passLocalPos.x + 150, passLocalPos.y, passLocalPos.z);
                unactiveOpClockTrans.transform.localPosition = new Vector3(clockLocalPos.x + 150, clockLocalPos.y, clockLocalPos.z);
                unactiveOutCardBtn.gameObject.transform.localPosition = new Vector3(outLocalPos.x - 70, outLocalPos.y, outLocalPos.z);
            }

            this.cantAffordOp = ops.Find("CantAffordOp");
            this.cantAffordBtn = cantAffordOp.Find("BtnPass").GetComponent<Button>();
            this.cantAffordOpClockTrans = cantAffordOp.Find("Clock");

            // The clock is a plain node that gets a TableClock added at runtime. Init runs before
            // any PlayCountdown call.
            this.naozhongObj = transform.Find("Clock").gameObject;
            this.tableClock = naozhongObj.AddComponent<TableClock>();
            this.tableClock.Init();

            this.outOps = transform.Find("OutOps");
            this.buchuTrans = outOps.Find("buchu");
            this.bujiabeiTrans = outOps.Find("bujiabei");
            this.jiabeiTrans = outOps.Find("jiabei");
            this.superJiabeiTrans = outOps.Find("superJiabei");
            this.bujiaoTrans = outOps.Find("bujiao");
            this.jiaodizhuTrans = outOps.Find("jiaodizhu");
            this.buqiangTrans = outOps.Find("buqiang");
            this.grabdizhuTrans = outOps.Find("grabdizhu");
            this.fen1Trans = outOps.Find("1fen");
            this.fen2Trans = outOps.Find("2fen");
            this.fen3Trans = outOps.Find("3fen");

            this.myOutCardsTran = this.transform.Find("outCardList");
            // Found two levels up the hierarchy, outside this object. This is the anchor for the
            // straight and pair-chain effects.
            this.fxUiPosTran = this.transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");

            _orderPic = this.transform.Find("orderPic");
            _jiefengNode = this.transform.Find("jiefengNode");

            // Kept hidden until SetClockParent activates it for a timed action.
            naozhongObj.gameObject.SetActive(false);

            // Starts from a blank view: no panel, no label, no played cards. UpdateState(0) also
            // sets curStat to 0, so OutCardsHandler ignores non-final plays until state 30
            // arrives.
            UpdateState(0);
            RegisterBtnsFunc();
        }

        /// <summary>
        /// Each lambda reads RoomMgr and DDZSuperGuanEggManager when it fires, not when it is
        /// registered. Room, table and seat changes after Awake are therefore picked up.
        /// </summary>
        void RegisterBtnsFunc()
        {
            this.call0Btn.onClick.AddListener(() =>
            {
                //播放音效
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId);
            });

            this.call1Btn.onClick.AddListener(() =>
            {
                //播放音效
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId);
            });

            this.call2Btn.onClick.AddListener(() =>
            {
                //播放音效
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(2, RoomMgr.Instance.curRoomId, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId);
            });

            this.call3Btn.onClick.AddListener(() =>
            {
                //播放音效
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(3, RoomMgr.Instance.curRoomId, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId);
            });

            this.jiabei1Btn.onClick.AddListener(() =>
            {
                //播放音效
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_JiaBei(1, RoomMgr.Instance.curRoomId, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId);
            });

            this.jiabei2Btn.onClick.AddListener(() =>
            {
                //播放音效
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_JiaBei(2, RoomMgr.Instance.curRoomId, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId);
            });

            // 超级加倍：有次数时发给服务器，没次数时打开月卡弹窗
            this.jiabei4Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // Super multiply is sent only when the day-based or count-based allowance is
                // positive. With both at zero or below, the YueKaMgr view opens instead and
                // nothing goes to the server.
                if (MonoSingleton<DDZSuperGuanEggManager>.Instance.myJiabeiInfo.sjb_day > 0 || MonoSingleton<DDZSuperGuanEggManager>.Instance.myJiabeiInfo.sjb_count > 0)
                {
                    TableMsgSender.Instance.SendMsg_JiaBei(4, RoomMgr.Instance.curRoomId, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId);
                }
                else
                {
                    Singleton<YueKaMgr>.Instance.TableOpenView();
                }

            });

            this.unactivePassBtn.onClick.AddListener(() =>
            {
                //播放音效
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // ccrc from the manager is sent along with every PlayCard message, the pass
                // included.
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId, MonoSingleton<DDZSuperGuanEggManager>.Instance.ccrc);
            });

            this.cantAffordBtn.onClick.AddListener(() =>
            {
                //播放音效
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId, MonoSingleton<DDZSuperGuanEggManager>.Instance.ccrc);
            });

            this.grabBtn.onClick.AddListener(() =>
            {
                //播放音效
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // The same CardCall message as the score buttons. In grab mode, 1 and 0 carry grab
                // and not-grab.
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId);
            });

            this.notGrabBtn.onClick.AddListener(() =>
            {
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId);
            });
        }

        /// <summary>
        /// Hides the labels and empties outCardList.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp();
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                // Destroy only takes effect at the end of the frame, so each card is deactivated
                // first to vanish at once. Deferred destruction also keeps childCount stable while
                // the loop runs.
                myOutCardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(myOutCardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Rebuilds this seat's view from a full seat snapshot. It sets curStat and always clears
        /// panels, labels and played cards before any branch. tablestat 15 runs the call/grab flow,
        /// 18 runs the multiply flow, and any other value runs card play.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
        {
            // OutCardsHandler later reads curStat: non-final plays are drawn only while it is 30.
            curStat = tseat.state;
            switch (tseat.state)
            {
                // States 0 and 20 only blank the view.
                case 0:
                case 20:
                    ShowOutOp();
                    ShowOp();
                    ClearOutCards();
                    break;
                case 30:
                    ShowOutOp();
                    ShowOp();
                    ClearOutCards();
                    // In the call phase, the local seat gets the 10-second call panel when nowop
                    // is its own. Otherwise its earlier choice is shown as a label, using the grab
                    // wording in grab mode and score wording in score mode.
                    if (tablestat == 15)
                    {
                        if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId)
                        {
                            OpreateCall(10);
                        }
                        else
                        {
                            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.callModeGrab)
                            {
                                OutShowGrab(tseat.call2);
                            }
                            else
                            {
                                OutShowCall(tseat.call);
                            }
                        }
                    }
                    else if (tablestat == 18)
                    {
                        // A @double of 0 means this seat has not chosen yet, so the 5-second
                        // multiply panel opens. Any other value is shown as its label.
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
                        // The turn is a new round when no seat holds the top play (topseat 0) or
                        // the holder is also the seat to act. Example: topseat 2 and nowop 2 means
                        // everyone passed back to the last player, so they lead freely.
                        bool newRound = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topseat == 0 ||
                                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop;
                        if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId)
                        {
                            // canCatchCardsServer picks the panel inside OpreateNextCard; 0 shows
                            // the can't-afford panel.
                            OpreateNextCard(newRound, 10, MonoSingleton<DDZSuperGuanEggManager>.Instance.canCatchCardsServer);
                        }
                        else
                        {
                            if (!newRound)
                            {
                                // While another seat acts and the local seat still holds the top
                                // play, its cards are redrawn from tableInfo.stat.topcard. The
                                // ordering is sorted, then rearranged by topCardTypeId, so a
                                // restored view matches a live play.
                                if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId)
                                {
                                    List<CardInfo> cardlist_sorted = CardCommon.GetCardListSorted(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topcard, false);
                                    List<int> server_card_ids = new List<int>();
                                    for (int i = 0; i < cardlist_sorted.Count; i++)
                                    {
                                        server_card_ids.Add(cardlist_sorted[i].ServerNum);
                                    }
                                    server_card_ids = DDZSuperGuanEggCardHelper.OutCardsAgainSort(server_card_ids, MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId);

                                    foreach (int server_card in server_card_ids)
                                    {
                                        GameObject go = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                                        go.transform.LocalNormalize();
                                        DDZGuanEggCardEndComponent ccec = go.AddComponent<DDZGuanEggCardEndComponent>();
                                        // 特殊处理：配牌价值牌为特殊牌值，不能默认显示为特殊牌
                                        if (server_card > 53)
                                        {
                                            // Server values above 53 are mapped through
                                            // GetFixedServerNum before display and get the pei
                                            // tag. Values up to 53 are shown as they are.
                                            ccec.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(server_card));
                                            ccec.ShowOutCardPeiPaiTag();
                                        }
                                        else
                                        {
                                            ccec.SetCardInfoByServerNum(server_card);
                                        }
                                    }
                                }
                                else if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId &&
                                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId &&
                                        MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId)
                                {
                                    ShowOutOp(this.buchuTrans);
                                }
                            }
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// A lighter reset than UpdateByTableSeat. State 0 also clears played cards. State 20 keeps
        /// them but hides the panels, labels and clock.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case 0:
                    ShowOutOp();
                    ShowOp();
                    ClearOutCards();
                    break;
                case 20:
                    ShowOp();
                    ShowOutOp();
                    naozhongObj.SetActive(false);
                    break;
            }
        }

        //置灰当前手牌
        public void GrayOutAllCard()
        {
            // Every child of outCardList is created with a DDZGuanEggCardEndComponent in this
            // class. GetComponent therefore finds one for each child.
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).GetComponent<DDZGuanEggCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Shows one play by this seat: an empty list means a pass, otherwise card views are built
        /// and animated. Effects and voice play only when islast is false. With islast true, the
        /// cards are sorted as EggCardInfo using fengRenPeiNum, which also bypasses the curStat
        /// check.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, List<SuperGuanEggCardEndgameClickable> mycardslist, GameObject _cardPrefab_M, int outCardType, int outBombType, bool isVertical, bool islast = false, int issvr = 1)
        {
            string voice_name = "";
            bool hadPlayCardTypeFx = false;

            // Outside state 30, only final (islast) calls are allowed to draw.
            if (curStat != 30 && !islast)
                return;

            // A null or empty list is a pass. For non-final calls it shows the pass label and
            // plays the YaoBuQi voice, chosen by gender, by whether the left seat and the local
            // seat are not dizhu, and by the current top cards.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp();
                if (!islast)
                {
                    ShowOutOp(this.buchuTrans);
                    ShowOp();
                    bool small_iden = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId);
                    bool my_iden = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId);

                    voice_name = TableVoiceHelper.YaoBuQi(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender, small_iden, MonoSingleton<DDZSuperGuanEggManager>.Instance.topcards, my_iden);
                    if (voice_name != null)
                    {
                        SoundMgr.Instance.PlayVoice(voice_name);
                    }
                }
            }
            else
            {
                ShowOutOp();
                ShowOp();

                if (!islast)
                {
                    // Types 6, 7, 8, 14 and 15 and most type-13 bombs play their own effect and
                    // voice. They set hadPlayCardTypeFx, which later skips the generic play voice.
                    switch (outCardType)
                    {
                        case 6: //循环顺子

                            GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", this.fxUiPosTran, 3f, false, 0);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetShunZiVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender));
                            hadPlayCardTypeFx = true;
                            break;
                        case 7: //循环对子
                            GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", this.fxUiPosTran, 3f, false, 0);
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetMubanVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender));
                            hadPlayCardTypeFx = true;
                            break;
                        case 8: //钢板
                            GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayGangBan(1001, this.transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetGangbanVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender));
                            hadPlayCardTypeFx = true;
                            break;
                        case 13:
                            // The effect variant is derived from outBombType. Example: 2 passes 5
                            // (2+3), while 4 to 10 pass the type plus 2, so 4 gives 6 and 10 gives
                            // 12.
                            if (outBombType == 2) //头对
                            {
                                GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha(1001, this.transform.Find("BottomParent/FxPai"), outBombType + 3);
                                SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender));
                                hadPlayCardTypeFx = true;
                            }
                            else if (outBombType == 4 || outBombType == 5 || outBombType == 6 || outBombType == 7 || outBombType == 8 || outBombType == 9 || outBombType == 10)
                            {
                                GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha(1001, this.transform.Find("BottomParent/FxPai"), outBombType + 2);
                                SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender));
                                hadPlayCardTypeFx = true;
                            }
                            else
                            {
                                // Any other bomb type gets the 2D bomb effect but leaves
                                // hadPlayCardTypeFx false, so the generic play voice below still
                                // plays for it.
                                GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayBomb2D(1001, this.transform.parent.parent.transform.Find("BottomParent/FxPai"), outcards, outBombType);
                            }
                            break;
                        case 14: // KsysHuo4a
                            GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayTianWangZha(1001, this.transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetTianWangZhaVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender));
                            hadPlayCardTypeFx = true;
                            break;
                        case 15:
                            GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayTongHuaShun(1001, this.transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetTongHuaShunVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender));
                            hadPlayCardTypeFx = true;
                            break;
                    }
                }

                List<int> cardids = new List<int>();
                // Final displays go through EggCardInfo with fengRenPeiNum, so the special-value
                // conversion happens before sorting. Live plays use the plain sort, then
                // OutCardsAgainSort by outCardType.
                if (islast)
                {
                    List<EggCardInfo> cardlist_sorted1 = new List<EggCardInfo>();
                    foreach (int num1 in outcards)
                    {
                        cardlist_sorted1.Add(new EggCardInfo(num1, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum));
                    }

                    // 牌值、财神、普通牌的转换必须转换过后才能调用GetEggCardListSorted
                    cardlist_sorted1 = CardCommon.GetEggCardListSorted(cardlist_sorted1);

                    foreach (EggCardInfo cardinfo1 in cardlist_sorted1)
                    {
                        cardids.Add(cardinfo1.ServerNum);
                    }
                }
                else
                {
                    List<CardInfo> cardlist_sorted = CardCommon.GetCardListSorted(outcards, false);
                    for (int j = 0; j < cardlist_sorted.Count; j++)
                    {
                        cardids.Add(cardlist_sorted[j].ServerNum);
                    }
                    cardids = DDZSuperGuanEggCardHelper.OutCardsAgainSort(cardids, outCardType);
                }

                foreach (int server_card in cardids)
                {
                    GameObject go = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                    go.transform.LocalNormalize();
                    DDZGuanEggCardEndComponent ccec = go.AddComponent<DDZGuanEggCardEndComponent>();
                    // Every id is passed through GetFixedServerNum here, whichever branch ordered
                    // it. The ji tag is checked on the unconverted id.
                    ccec.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(server_card));
                    if (EggCardInfo.GetIsPureJiPaiByServerNum(server_card, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum))
                        ccec.ShowOutCardJiTag();

                    // The same >53 rule as the restore path: these cards get the pei tag.
                    if (server_card > 53)
                        ccec.ShowOutCardPeiPaiTag();
                }

                // Stops tweens still running on the row from an earlier play, so the new pop-in
                // starts cleanly.
                myOutCardsTran.DOKill();
                // The row starts invisible at 1.08 scale. It fades in over 0.035 s while shrinking
                // to OutCardNarrowScale, then eases to _scale (0.9, 0.9, 1) over 0.1 s.
                CanvasGroup cg = myOutCardsTran.gameObject.GetOrAddComponent<CanvasGroup>();
                cg.alpha = 0f;
                myOutCardsTran.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                cg.DOFade(1f, 0.035f);
                myOutCardsTran.DOScale(TableManager.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete = () =>
                {
                    myOutCardsTran.DOScale(_scale, 0.1f).SetEase(Ease.OutQuad);
                };
                // A small bounce: the row rises 4 units in 0.035 s, then returns to the Y it had
                // when this call began.
                float initPosY = myOutCardsTran.transform.localPosition.y;
                float posY = myOutCardsTran.transform.localPosition.y + 4f;

                myOutCardsTran.DOLocalMoveY(posY, 0.035f).SetEase(Ease.Linear).onComplete = () =>
                {
                    myOutCardsTran.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear); ;
                };

                if (!islast)
                {
                    // Returns when a card-type effect already played its own voice, so the generic
                    // voice is not doubled.
                    if (hadPlayCardTypeFx) return;

                    // Leading a new round plays the ChuPai voice. Beating a previous play uses
                    // GuanPai, which also considers roles and the current top cards.
                    if (MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound)
                    {
                        voice_name = TableVoiceHelper.ChuPai(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender, outcards, outCardType, outBombType);
                        if (voice_name != null)
                        {
                            SoundMgr.Instance.PlayVoice(voice_name);
                        }
                    }
                    else
                    {
                        bool small_iden = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId);
                        bool my_iden = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId);

                        voice_name = TableVoiceHelper.GuanPai(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender, small_iden, MonoSingleton<DDZSuperGuanEggManager>.Instance.topcards, my_iden, outcards, outCardType, outBombType);
                        if (voice_name != null)
                        {
                            SoundMgr.Instance.PlayVoice(voice_name);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Opens the local call choice and starts the countdown from now. In grab mode the grab
        /// panel and clock appear only once calledGrab is set. In score mode the score panel always
        /// opens.
        /// </summary>
        public void OpreateCall(int selfOpTime)
        {
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.callModeGrab)
            {
                if (MonoSingleton<DDZSuperGuanEggManager>.Instance.calledGrab)
                {
                    ShowOp(grabDizhuOp);
                    SetClockParent(grabDizhuOpClockTrans);
                }
            }
            else
            {
                // Scores already called are grayed. Example: called 1 grays only the 1 button;
                // called 2 or more grays both 1 and 2.
                call1GrayGo.SetActive(MonoSingleton<DDZSuperGuanEggManager>.Instance.called >= 1);
                call2GrayGo.SetActive(MonoSingleton<DDZSuperGuanEggManager>.Instance.called >= 2);
                ShowOp(callScoreOp);
                SetClockParent(callScoreOpClockTrans);
            }

            ShowOutOp();
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }
        /// <summary>
        /// Shows this seat's called score as a label after hiding all panels. Values other than 0
        /// to 3 leave the label state as ShowOutOp last set it.
        /// </summary>
        public void OutShowCall(int callScore)
        {
            ShowOp();
            switch (callScore)
            {
                case 0:
                    ShowOutOp(this.bujiaoTrans);
                    break;
                case 1:
                    ShowOutOp(this.fen1Trans);
                    break;
                case 2:
                    ShowOutOp(this.fen2Trans);
                    break;
                case 3:
                    ShowOutOp(this.fen3Trans);
                    break;
            }
        }
        /// <summary>
        /// calledGrab picks the grab labels over the call labels for 0 and 1. Other values show
        /// nothing new.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            ShowOp();
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.calledGrab)
            {
                switch (callScore)
                {
                    case 0:
                        ShowOutOp(this.buqiangTrans);
                        break;
                    case 1:
                        ShowOutOp(this.grabdizhuTrans);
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
                        ShowOutOp(this.bujiaoTrans);
                        break;
                    case 1:
                        ShowOutOp(this.jiaodizhuTrans);
                        break;
                    default:
                        break;
                }
            }

        }
        /// <summary>
        /// Sets up the super multiply button from the allowance before opening the multiply panel
        /// with its clock and countdown. The count badge shows when either allowance is positive.
        /// The day-based allowance takes precedence over the count.
        /// </summary>
        public void OpreateStartJiabei(int selfOpTime)
        {
            Transform countBgTran = this.jiabei4Btn.transform.Find("countBg");

            int countNum = MonoSingleton<DDZSuperGuanEggManager>.Instance.myJiabeiInfo.sjb_count;
            int dayNum = MonoSingleton<DDZSuperGuanEggManager>.Instance.myJiabeiInfo.sjb_day;

            countBgTran.gameObject.SetActiveEx(countNum > 0 || dayNum > 0);
            if (dayNum > 0)
            {
                this.jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = "无限";
            }
            else if (countNum > 0)
            {
                // The count is capped for display only. Example: 1500 remaining shows as 999 with
                // its suffix.
                if (countNum > 999)
                    countNum = 999;

                this.jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = countNum.ToString() + "局";
            }

            Transform tipsTran = jiabei4Btn.transform.Find("tips");
            // With no allowance at all, the tip bubble shows with its icon hidden and the fixed
            // prompt text. This matches the click handler, which opens the YueKaMgr view in that
            // case.
            if (dayNum <= 0 && countNum <= 0)
            {
                tipsTran.gameObject.SetActiveEx(true);

                jiabei4Btn.transform.Find("tips/bg/icon").gameObject.SetActiveEx(false);

                Text jiabeiText2 = this.jiabei4Btn.transform.Find("tips/bg/txt_tips").GetComponent<Text>();
                jiabeiText2.text = "获取";
            }
            else
            {
                tipsTran.gameObject.SetActiveEx(false);
            }
            ShowOp(multiplyOp);
            SetClockParent(multiplyOpClockTrans);
            ShowOutOp();
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }
        /// <summary>
        /// Maps the multiply values sent by the buttons (1, 2 and 4) to labels after hiding the
        /// panels. Any other value changes no label.
        /// </summary>
        public void OutShowJiabei(int multi)
        {
            ShowOp();
            switch (multi)
            {
                case 1:
                    ShowOutOp(this.bujiabeiTrans);
                    break;
                case 2:
                    ShowOutOp(this.jiabeiTrans);
                    break;
                case 4:
                    ShowOutOp(this.superJiabeiTrans);
                    break;
            }
        }
        /// <summary>
        /// Closes the multiply phase by hiding both the panels and the labels.
        /// </summary>
        public void JiabeiEnd()
        {
            ShowOp();
            ShowOutOp();
        }
        /// <summary>
        /// Opens the play panel for the local turn. A new round gets the panel without pass.
        /// Otherwise canCatchCards picks the can't-afford panel (value 0) or the pass/hint/play
        /// panel.
        /// </summary>
        public void OpreateNextCard(bool newRound, int selfOpTime, int canCatchCards)
        {
            ShowOutOp();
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
                    // The can't-afford case also broadcasts UI_TABLE_CANT_AFFORD so other
                    // listeners can react.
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
        /// Activates curOp if it is a direct child of ops and deactivates every other child. Null,
        /// or any transform outside ops, hides all panels.
        /// </summary>
        private void ShowOp(Transform curOp = null)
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

            // Every call broadcasts whether the can't-afford panel is now the one shown (1) or not
            // (0), hiding included.
            int mode = curOp == cantAffordOp ? 1 : 0;

            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, mode);
        }

        /// <summary>
        /// Same single-selection rule as ShowOp, applied to the label children of outOps, but with
        /// no event.
        /// </summary>
        private void ShowOutOp(Transform curOp = null)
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
        /// Activates the shared clock and moves it under the given anchor. Callers use this before
        /// PlayCountdown, so the clock is visible where the panel is.
        /// </summary>
        private void SetClockParent(Transform parent)
        {
            naozhongObj.SetActive(true);
            naozhongObj.transform.SetParent(parent);
            // SetParent keeps the world position, so the local offset is overwritten right after.
            // The two play panels use the anchor's origin, and every other panel uses (0, -32, 0).
            if (parent == unactiveOpClockTrans || parent == activeOpClockTrans)
            {
                naozhongObj.transform.localPosition = new Vector3(0, 0, 0);
            }
            else
            {
                naozhongObj.transform.localPosition = new Vector3(0, -32, 0);
            }
        }

        /// <summary>
        /// Only caches the last card count. A count of 1 to 10 is stored when it differs from the
        /// cache, and any count outside that range is stored directly.
        /// </summary>
        public void ShowLastCardsVoice(int num)
        {
            if (num > 0 && num < 11)
            {
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    // 超级滚蛋贵州报单和盖满全没有语音
                }
            }
            else
            {
                localCardNumSave = num;
            }
        }

        // 显示游动画
        public void ShowTouYouAni(GameObject go, Transform goParent)
        {
            // The flag is set before the delayed animation starts. A game-win rank check arriving
            // meanwhile therefore does not replace the first-place picture.
            _hadSetOrderPic = true;
            StartCoroutine(BeginShowTouYouAni(go, goParent));
        }

        /// <summary>
        /// Waits 1.3 s, spawns the effect, plays its first Spine animation once and the voice.
        /// After 2 s the effect shrinks and flies to orderPic over 0.3 s, and on arrival it is
        /// destroyed and the first-place picture is shown.
        /// </summary>
        IEnumerator BeginShowTouYouAni(GameObject go, Transform goParent)
        {
            // A missing prefab or parent ends the coroutine at once. The flag set by ShowTouYouAni
            // stays true even then.
            if (go == null || goParent == null) yield break;

            yield return new WaitForSeconds(1.3f);

            GameObject obj = GameObject.Instantiate(go, goParent);

            obj.SetActiveEx(true);

            SkeletonGraphic sg = obj.GetComponent<SkeletonGraphic>();
            if (sg != null)
            {
                // Track 0, no loop: the prefab's first animation plays once.
                sg.AnimationState.SetAnimation(0, sg.SkeletonData.Animations.Items[0], false);
            }
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetYouVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender, 1));

            yield return new WaitForSeconds(2f);
            obj.transform.DOScale(new Vector3(0.375f, 0.312f, 1f), 0.3f);
            // Moves in world space toward orderPic's position as read when the tween starts.
            obj.transform.DOMove(_orderPic.position, 0.3f).onComplete += () =>
            {
                Destroy(obj);
                if (_orderPic != null)
                {
                    DisplayYouPic(1);
                }
            };
        }

        // 显示图片
        public void DisplayYouPic(int order)
        {
            // Only ranks 1 to 4 are drawn. Rank 4 keeps the default picture chosen below, and
            // anything else returns without touching the flag.
            if (order < 1 || order > 4)
            {
                return;
            }

            string pic = "guan_egg_head_mo_you.png";

            if (order == 1)
            {
                pic = "guan_egg_head_tou_you.png";
            }
            else if (order == 2)
            {
                pic = "guan_egg_head_er_you.png";
            }
            else if (order == 3)
            {
                pic = "guan_egg_head_san_you.png";
            }

            string path = "UI/Atlas/guanegg/" + pic;
            // The sprite loads asynchronously. The callback checks that orderPic and the asset
            // both still exist, and it assigns only when the sprite differs, then shows the node.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
            {
                if (_orderPic != null && obj != null)
                {
                    if (_orderPic.GetComponent<Image>().sprite != obj as Sprite)
                    {
                        _orderPic.GetComponent<Image>().sprite = obj as Sprite;
                    }
                    _orderPic.gameObject.SetActiveEx(true);
                }

            }, true);

            // Set right away, before the load finishes, so a second call does not start another
            // load path through GameWinCheckRankInfo.
            _hadSetOrderPic = true;
        }

        // 检查游
        public void GameWinCheckRankInfo(TableCallGameWin gameWin, int seatId)
        {
            // Falls back to the rank from the game-win result only if no picture or animation has
            // claimed orderPic. A rank outside 1 to 4 is ignored by DisplayYouPic.
            if (!_hadSetOrderPic)
            {
                int rank = DDZGuanEggJiesuanMgr.Instance.GetUserRankBySeatId(gameWin, seatId);

                DisplayYouPic(rank);
            }
        }

        // 显示杰峰动画
        public void ShowJiefengAni(GameObject prefab)
        {
            // The effect is spawned under jiefengNode together with a gender-matched voice.
            GameObject obj = GameObject.Instantiate(prefab, _jiefengNode);

            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetJieFengVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender));
        }

        /// <summary>
        /// Hides the rank picture and clears the flag, so the next game's rank can be shown again.
        /// </summary>
        public void ResetOrderPic()
        {
            _orderPic.gameObject.SetActiveEx(false);

            _hadSetOrderPic = false;
        }
    }
}
