/*
 * Drives the local player's seat in the table UI: the action panels for calling or grabbing the
 * landlord role, doubling and playing cards, the markers showing what this seat chose, the cards
 * it played, and its finishing-order badge. Awake finds every panel and button by child name, adds
 * a TableClock to the shared clock object, styles the buttons and wires their clicks to
 * TableMsgSender requests. The table code then pushes state in through UpdateByTableSeat,
 * UpdateState, the Opreate and OutShow methods and OutCardsHandler. Each of these goes through
 * ShowOp, ShowOutOp and SetClockParent, so at most one action panel and one marker are visible at
 * a time, and the single clock is moved under whichever panel is active. Data is read from
 * DDZGuanEggManager.Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DDZ.UI;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// Needs a child hierarchy with OpParent, OutOps, Clock, outCardList, outCardEff, orderPic and
    /// jiefengNode. It also needs a BottomParent/FxUiPos_My node under its grandparent, because
    /// Awake looks these up by name and uses them without null checks.
    /// </summary>
    public class DDZGuanEggMyPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// The one clock object for this seat. SetClockParent reparents it under the Clock anchor
        /// of the active action panel, so it moves from panel to panel and is never copied.
        /// </summary>
        private GameObject naozhongObj;
        private Transform myOutCardsTran;
        private Transform myoutCardEffTran;
        private Transform fxUiPosTran;
        
        /// <summary>
        /// Parent of the action panels. ShowOp treats every child of it as mutually exclusive, so a
        /// panel added here is hidden whenever another one is shown.
        /// </summary>
        private Transform ops;
        private Transform callScoreOp;
        private Button call0Btn;
        private Button call1Btn;
        private Button call2Btn;
        private Button call3Btn;
        private GameObject call1GrayGo;
        private GameObject call2GrayGo;
        private Transform callScoreOpClockTrans;
        private Transform grabDizhuOp;
        private Button grabBtn;
        private Button notGrabBtn;
        private Transform grabDizhuOpClockTrans;
        private Transform multiplyOp;
        private Button jiabei1Btn;
        private Button jiabei4Btn;
        private Button sjiabeiGrayBtn;
        private Button jiabei2Btn;
        private Transform multiplyOpClockTrans;
        private Transform activeOp;
        private Button activeHintBtn;
        /// <summary>
        /// Public, as are unactiveHintBtn and unactiveOutCardBtn, so other table code can attach
        /// its own listeners. RegisterBtnsFunc wires no listener to these three buttons itself.
        /// </summary>
        public Button activeOutCardBtn;
        private Transform activeOpClockTrans;
        private Transform unactiveOp;
        private Button unactivePassBtn;
        public Button unactiveHintBtn;
        public Button unactiveOutCardBtn;
        private Transform unactiveOpClockTrans;
        
        /// <summary>
        /// Panel shown instead of the normal pass panel when the server reports that this seat
        /// cannot beat the top play. Its only button sends a pass.
        /// </summary>
        private Transform cantAffordOp;
        private Button cantAffordBtn;
        private Transform cantAffordOpClockTrans; 
        
        /// <summary>
        /// Parent of the status markers shown after this seat acts. ShowOutOp activates at most one
        /// child and hides the rest.
        /// </summary>
        private Transform outOps;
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
        /// Replaced in Awake by a TableClock added to the Clock child, so any value assigned in the
        /// inspector is overwritten.
        /// </summary>
        public TableClock tableClock;

        /// <summary>
        /// When false, Awake hides the hint button of the can-pass panel and shifts the pass
        /// button, clock and play button to fill the gap.
        /// </summary>
        bool _isShowHint = true;
        
        /// <summary>
        /// Written by ShowLastCardsVoice. Either branch there leaves it equal to the last number
        /// passed in.
        /// </summary>
        int localCardNumSave;
        private Transform _orderPic;
        /// <summary>
        /// Set once the finishing-order badge has been scheduled or loaded. GameWinCheckRankInfo
        /// then leaves the badge alone, and ResetOrderPic clears the flag for the next game.
        /// </summary>
        private bool _hadSetOrderPic;
        private Transform _jiefengNode;
        
        void Awake()
        {
            // Every lookup below must run before UpdateState, RegisterBtnsFunc and
            // UpdateOperateBtn at the end of Awake, because those use the found transforms and
            // buttons directly.
            ops = transform.Find("OpParent");

            callScoreOp = ops.Find("CallScoreOp");
            call0Btn = callScoreOp.Find("BtnScore_0").GetComponent<Button>();
            call1Btn = callScoreOp.Find("BtnScore_1").GetComponent<Button>();
            call2Btn = callScoreOp.Find("BtnScore_2").GetComponent<Button>();
            call3Btn = callScoreOp.Find("BtnScore_3").GetComponent<Button>();
            call1GrayGo = callScoreOp.Find("BtnScore_1_gray").gameObject;
            call2GrayGo = callScoreOp.Find("BtnScore_2_gray").gameObject;
            callScoreOpClockTrans = callScoreOp.Find("Clock");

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

            // The shifts are in local units: pass button and clock +150 on x, play button -70 on
            // x. They are applied once, to the positions authored in the prefab.
            if (_isShowHint == false)
            {
                unactiveHintBtn.gameObject.SetActiveEx(false);
                var pos1 = unactivePassBtn.gameObject.transform.localPosition;
                var pos2 = unactiveOutCardBtn.gameObject.transform.localPosition;
                var pos3 = unactiveOpClockTrans.transform.localPosition;
                unactivePassBtn.gameObject.transform.localPosition = new Vector3(pos1.x + 150, pos1.y, pos1.z);
                unactiveOpClockTrans.transform.localPosition = new Vector3(pos3.x + 150, pos3.y, pos3.z);
                unactiveOutCardBtn.gameObject.transform.localPosition = new Vector3(pos2.x - 70, pos2.y, pos2.z);
            }

            cantAffordOp = ops.Find("CantAffordOp");
            cantAffordBtn = cantAffordOp.Find("BtnPass").GetComponent<Button>();
            cantAffordOpClockTrans = cantAffordOp.Find("Clock");

            // The TableClock is added at runtime and initialised before first use, since every
            // Opreate method calls PlayCountdown on it.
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
            // Goes up two levels from this seat to reach the shared bottom parent. The straight
            // and pair effects in OutCardsHandler are spawned at this point.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");

            _orderPic = transform.Find("orderPic");
            _jiefengNode = transform.Find("jiefengNode");

            // Starts hidden. Only SetClockParent shows the clock again, and UpdateState hides it
            // for the ready state.
            naozhongObj.gameObject.SetActive(false);
            // Sets curStat and, through the matching state case, resets both sets of children
            // before any server update arrives.
            UpdateState(0);
            RegisterBtnsFunc();
            // 刷新按钮贴图
            UpdateOperateBtn();
        }

        /// <summary>
        /// Skins every action button through TableManager.ChangeOperateBtn: decline, pass and hint
        /// buttons get "blue", accept or play buttons get "yellow", and the disabled variants get
        /// "gray". It reads the Image on each button, so it must run after the panel transforms are
        /// found.
        /// </summary>
        private void UpdateOperateBtn()
        {
            Image BtnHint = activeOp.Find("BtnHint").GetComponent<Image>();
            Image BtnPlayCard = activeOp.Find("BtnPlayCard").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(BtnHint, "blue", "");
            TableManager.Instance.ChangeOperateBtn(BtnPlayCard, "yellow", "");

            Image BtnPass = unactiveOp.Find("BtnPass").GetComponent<Image>();
            Image BtnHint1 = unactiveOp.Find("BtnHint").GetComponent<Image>();
            Image BtnPlayCard1 = unactiveOp.Find("BtnPlayCard").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(BtnPass, "blue", "");
            TableManager.Instance.ChangeOperateBtn(BtnHint1, "blue", "");
            TableManager.Instance.ChangeOperateBtn(BtnPlayCard1, "yellow", "");

            Image GrabDizhu = grabDizhuOp.Find("BtnGrabDizhu").GetComponent<Image>();
            Image NotGrab = grabDizhuOp.Find("BtnNotGrab").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(NotGrab, "blue", "");
            TableManager.Instance.ChangeOperateBtn(GrabDizhu, "yellow", "");

            Image BtnScore_0 = callScoreOp.Find("BtnScore_0").GetComponent<Image>();
            Image BtnScore_1 = callScoreOp.Find("BtnScore_1").GetComponent<Image>();
            Image BtnScore_2 = callScoreOp.Find("BtnScore_2").GetComponent<Image>();
            Image BtnScore_3 = callScoreOp.Find("BtnScore_3").GetComponent<Image>();
            Image BtnScore_1_gray = callScoreOp.Find("BtnScore_1_gray").GetComponent<Image>();
            Image BtnScore_2_gray = callScoreOp.Find("BtnScore_2_gray").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(BtnScore_0, "blue", "");
            TableManager.Instance.ChangeOperateBtn(BtnScore_1, "yellow", "");
            TableManager.Instance.ChangeOperateBtn(BtnScore_2, "yellow", "");
            TableManager.Instance.ChangeOperateBtn(BtnScore_3, "yellow", "");
            TableManager.Instance.ChangeOperateBtn(BtnScore_1_gray, "gray", "");
            TableManager.Instance.ChangeOperateBtn(BtnScore_2_gray, "gray", "");

            Image BtnPass1 = cantAffordOp.Find("BtnPass").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(BtnPass1, "blue", "");


            Image BtnBuJiaBei = multiplyOp.Find("BtnBuJiaBei").GetComponent<Image>();
            Image BtnJiaBei = multiplyOp.Find("BtnJiaBei").GetComponent<Image>();
            Image BtnSuperJiaBei = multiplyOp.Find("BtnSuperJiaBei").GetComponent<Image>();
            Image BtnSuperJiaBeiGray = multiplyOp.Find("BtnSuperJiaBeiGray").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(BtnBuJiaBei, "blue", "");
            TableManager.Instance.ChangeOperateBtn(BtnJiaBei, "yellow", "");
            TableManager.Instance.ChangeOperateBtn(BtnSuperJiaBei, "yellow", "");
            TableManager.Instance.ChangeOperateBtn(BtnSuperJiaBeiGray, "gray", "");
        }

        /// <summary>
        /// Each handler plays the click sound and sends one request with the current room id, table
        /// id and this seat's id. Button state is not changed here; the panels change only when the
        /// table code reacts to the server's reply.
        /// </summary>
        void RegisterBtnsFunc()
        {
            call0Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // Score buttons send their own value 0 to 3 as the call amount.
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId,
                    DDZGuanEggManager.Instance.tableInfo.tableId, DDZGuanEggManager.Instance.mySeatId);
            });
            call1Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId,
                    DDZGuanEggManager.Instance.tableInfo.tableId, DDZGuanEggManager.Instance.mySeatId);
            });
            call2Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(2, RoomMgr.Instance.curRoomId,
                    DDZGuanEggManager.Instance.tableInfo.tableId, DDZGuanEggManager.Instance.mySeatId);
            });
            call3Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(3, RoomMgr.Instance.curRoomId,
                    DDZGuanEggManager.Instance.tableInfo.tableId, DDZGuanEggManager.Instance.mySeatId);
            });
            jiabei1Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // Doubling buttons send the multiplier directly: 1 for no doubling, 2 for
                // doubling, 4 for super doubling.
                TableMsgSender.Instance.SendMsg_JiaBei(1, RoomMgr.Instance.curRoomId,
                    DDZGuanEggManager.Instance.tableInfo.tableId, DDZGuanEggManager.Instance.mySeatId);
            });
            jiabei2Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_JiaBei(2, RoomMgr.Instance.curRoomId,
                    DDZGuanEggManager.Instance.tableInfo.tableId, DDZGuanEggManager.Instance.mySeatId);
            });
            jiabei4Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // Super doubling is sent only if the player has day-based or count-based
                // super-doubling allowance. Otherwise the YueKaMgr table view is opened and
                // nothing goes to the server. OpreateStartJiabei uses the same test to show the
                // count badge or the tips.
                if (DDZGuanEggManager.Instance.myJiabeiInfo.sjb_day > 0 || DDZGuanEggManager.Instance.myJiabeiInfo.sjb_count > 0)
                {
                    TableMsgSender.Instance.SendMsg_JiaBei(4, RoomMgr.Instance.curRoomId,
                        DDZGuanEggManager.Instance.tableInfo.tableId, DDZGuanEggManager.Instance.mySeatId);
                }
                else
                {
                    YueKaMgr.Instance.TableOpenView();
                }
            });
            unactivePassBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // An empty card list is the pass request. The manager's ccrc value is sent along
                // with it, the same way as for a real play.
                TableMsgSender.Instance.SendMsg_PlayCard(
                    new List<int>(),
                    RoomMgr.Instance.curRoomId, 
                    DDZGuanEggManager.Instance.tableInfo.tableId, 
                    DDZGuanEggManager.Instance.mySeatId,
                    DDZGuanEggManager.Instance.ccrc);
            });
            cantAffordBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_PlayCard(
                    new List<int>(),
                    RoomMgr.Instance.curRoomId, 
                    DDZGuanEggManager.Instance.tableInfo.tableId, 
                    DDZGuanEggManager.Instance.mySeatId,
                    DDZGuanEggManager.Instance.ccrc);
            });
            grabBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // In grab mode the grab and not-grab buttons reuse the call request, with 1 for
                // grab and 0 for not grab. OutShowGrab reads the same 0 and 1 back.
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId,
                    DDZGuanEggManager.Instance.tableInfo.tableId, DDZGuanEggManager.Instance.mySeatId);
            });
            notGrabBtn.onClick.AddListener(() =>
            {
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId,
                    DDZGuanEggManager.Instance.tableInfo.tableId, DDZGuanEggManager.Instance.mySeatId);
            });
        }

        /// <summary>
        /// Hides every marker and removes every played card. Each card is deactivated first,
        /// because GameObject.Destroy only takes effect at the end of the frame. This is also why
        /// childCount stays stable while the loop walks the children by index.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);

            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).gameObject.SetActive(false);
                GameObject.Destroy(myOutCardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Starts at -1, but Awake sets it through UpdateState(0). OutCardsHandler ignores a normal
        /// play unless it equals ST_PLAYING.
        /// </summary>
        int curStat = -1;

        /// <summary>
        /// Rebuilds this seat's view from a full seat snapshot, for example after reconnecting. It
        /// always clears panels, markers and cards first, then restores only what the seat's state
        /// and the table phase call for. _cardPrefab_M is the card prefab used to rebuild the top
        /// play when this seat owns it.
        /// </summary>
        public void UpdateByTableSeat(DDZ.Table.TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                case DDZGuanEggManager.ST_IDLE:
                case DDZGuanEggManager.ST_READY:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    break;
                case DDZGuanEggManager.ST_PLAYING:
                    {
                        ShowOutOp(null);
                        ShowOp(null);
                        ClearOutCards();

                        // Landlord-calling phase. If the turn is this seat's, the call or grab
                        // panel opens with a time of 10. Otherwise the seat's earlier choice is
                        // shown, using call2 in grab mode and call in score mode.
                        if (tablestat == DDZGuanEggManager.TABLE_STATE_USER_DIZHU)
                        {
                            if (DDZGuanEggManager.Instance.tableInfo.stat.nowop == DDZGuanEggManager.Instance.mySeatId)
                            {
                                OpreateCall(10);
                            }
                            else
                            {
                                if (DDZGuanEggManager.Instance.callModeGrab)
                                    OutShowGrab(tseat.call2);
                                else
                                    OutShowCall(tseat.call);
                            }
                            return;
                        }
                        else if (tablestat == DDZGuanEggManager.TABLE_STATE_USER_JIABEI)
                        {
                            // A double value of 0 means this seat has not chosen yet, so the
                            // doubling panel opens with a time of 5. Any other value is shown as a
                            // marker by OutShowJiabei.
                            if (tseat.@double == 0)
                                OpreateStartJiabei(5);
                            else
                                OutShowJiabei(tseat.@double);
                            return;
                        }
                        else
                        {
                            // A round is new when there is no top seat (0) or the top play belongs
                            // to the seat now acting. For example, topseat 2 and nowop 2 means
                            // everyone else passed, so seat 2 leads freely.
                            bool newRound = (DDZGuanEggManager.Instance.tableInfo.stat.topseat == 0 ||
                                             DDZGuanEggManager.Instance.tableInfo.stat.topseat == DDZGuanEggManager.Instance.tableInfo.stat.nowop);

                            if (DDZGuanEggManager.Instance.tableInfo.stat.nowop == DDZGuanEggManager.Instance.mySeatId)
                            {
                                // canCatchCardsServer decides between the pass-allowed panel and
                                // the cannot-afford panel; see OpreateNextCard.
                                OpreateNextCard(newRound, 10, DDZGuanEggManager.Instance.canCatchCardsServer);
                            }
                            else
                            {
                                if (newRound == false)
                                {
                                    // When this seat owns the current top play, its cards are
                                    // recreated from the table's topcard list. They are sorted and
                                    // then reordered by topCardTypeId, so they come back in the
                                    // same order as when first played.
                                    if (DDZGuanEggManager.Instance.tableInfo.stat.topseat == DDZGuanEggManager.Instance.mySeatId)
                                    {
                                        List<CardInfo> cl = CardCommon.GetCardListSorted(DDZGuanEggManager.Instance.tableInfo.stat.topcard);
                                        List<int> scl = new List<int>();
                                        for (int i = 0; i < cl.Count; i++)
                                        {
                                            scl.Add(cl[i].ServerNum);
                                        }

                                        scl = DDZGuanEggCardHelper.OutCardsAgainSort(scl, DDZGuanEggManager.Instance.topCardTypeId);
                                        foreach (var serverNum in scl)
                                        {
                                            GameObject go = GameObject.Instantiate<GameObject>(_cardPrefab_M, myOutCardsTran);
                                            go.transform.LocalNormalize();
                                            DDZGuanEggCardEndComponent c = go.AddComponent<DDZGuanEggCardEndComponent>();
                                            // Server numbers above 53 are shown as the value from
                                            // EggCardInfo.GetFixedServerNum and get the PeiPai
                                            // tag. The live path in OutCardsHandler treats them
                                            // the same way, but unlike that path no Ji tag is
                                            // checked here.
                                            if (serverNum > 53)
                                            {
                                                c.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(serverNum));
                                                c.ShowOutCardPeiPaiTag();
                                            }
                                            else
                                            {
                                                c.SetCardInfoByServerNum(serverNum);
                                            }
                                        }
                                    }
                                    else if (DDZGuanEggManager.Instance.tableInfo.stat.topseat == DDZGuanEggManager.Instance.leftSeatId)
                                    {
                                        // If the left seat holds the top play and the turn has
                                        // already reached the right or the opposite seat, this
                                        // seat gets the buchu marker.
                                        if (DDZGuanEggManager.Instance.tableInfo.stat.nowop == DDZGuanEggManager.Instance.rightSeatId || DDZGuanEggManager.Instance.tableInfo.stat.nowop == DDZGuanEggManager.Instance.oppositeSeatId)
                                        {
                                            ShowOutOp(buchuTrans);
                                        }
                                    }
                                }


                                break;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Lighter reset than UpdateByTableSeat. Idle hides panels and markers and destroys the
        /// played cards. Ready hides panels, markers and the clock but leaves the played cards in
        /// place. Any other state only updates curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case DDZGuanEggManager.ST_IDLE:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    break;
                case DDZGuanEggManager.ST_READY:
                    ShowOp(null);
                    ShowOutOp(null);
                    naozhongObj.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Expects every child of the out-card list to carry DDZGuanEggCardEndComponent. Both
        /// card-building paths in this class add it.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).GetComponent<DDZGuanEggCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Shows one play by this seat: the buchu marker for an empty play, or the cards plus their
        /// effect and voice. With islast true it is the end-of-game reveal: it runs whatever the
        /// state, skips markers, effects and voices, and sorts with the magic-card value
        /// fengRenPeiNum. outCardType and outBombType are EggCardType and EggBombType values
        /// compared as ints.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, List<GuanEggCardEndgameClickable> mycardslist, GameObject _cardPrefab_M, int outCardType,int outBombType, bool isVertical, bool islast = false, int issvr = 1)
        {
            string voice = "";
            bool playedFeiji = false; 
            // Stops normal plays from being drawn after the seat has left the playing state. A
            // last-hand reveal still goes through.
            if (curStat != DDZGuanEggManager.ST_PLAYING && islast == false)
            {
                return;
            }
            bool eff = false;
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);
                if (islast == false)
                {
                    ShowOutOp(buchuTrans);
                    ShowOp(null);
                    // Both flags are negations of IsDizhu, for the left seat and for this seat.
                    // YaoBuQi picks the pass voice and may return null, in which case nothing
                    // plays.
                    bool rdizhu = !DDZGuanEggManager.Instance.IsDizhu(DDZGuanEggManager.Instance.leftSeatId);
                    bool ldizhu = !DDZGuanEggManager.Instance.IsDizhu(DDZGuanEggManager.Instance.mySeatId);
                    voice = TableVoiceHelper.YaoBuQi(DDZGuanEggManager.Instance.myGender, rdizhu, DDZGuanEggManager.Instance.topcards, ldizhu);
                    if (voice != null)
                        SoundMgr.Instance.PlayVoice(voice);
                }
            }
            else
            {
                ShowOutOp(null);
                ShowOp(null);
                if (islast == false)
                {
                    // Each listed type plays its own effect and its own voice here and sets
                    // playedFeiji. That flag makes the method return before the generic play voice
                    // further down. Only the default bomb branch leaves the flag false, so
                    // ordinary bombs get both the bomb voice and the generic voice. eff is set
                    // only for straights, consecutive pairs and aircraft.
                    switch (outCardType)
                    {
                        case (int)EggCardType.Straight:
                            eff = true;
                            DDZGuanEggTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            SoundMgr.Instance.PlayVoice(DDZGuanEggManager.Instance.GetShunZiVoiceName(DDZGuanEggManager.Instance.myGender));
                            playedFeiji = true;
                            break;
                        case (int)EggCardType.ContinuousPair:
                            eff = true;
                            DDZGuanEggTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3);
                            SoundMgr.Instance.PlayVoice(DDZGuanEggManager.Instance.GetMubanVoiceName(DDZGuanEggManager.Instance.myGender));
                            playedFeiji = true;
                            break;
                        case (int)EggCardType.Aircraft:
                            eff = true;
                            DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayGangBan(1001, transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(DDZGuanEggManager.Instance.GetGangbanVoiceName(DDZGuanEggManager.Instance.myGender));
                            playedFeiji = true;
                            break;
                        case (int)EggCardType.Bomb:
                            {
                                switch (outBombType)
                                {
                                    case (int)EggBombType.HAOHUA_SIWANG:
                                        // The string picks the effect prefab. The last argument is
                                        // outBombType plus an offset, 3 or 2 depending on the
                                        // branch, and is passed through to the effect controller
                                        // as is.
                                        DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab", transform.Find("BottomParent/FxPai"), outBombType + 3);
                                        SoundMgr.Instance.PlayVoice(DDZGuanEggManager.Instance.GetXingZhaVoiceName(outBombType, DDZGuanEggManager.Instance.myGender));
                                        playedFeiji = true;
                                        break;
                                    case (int)EggBombType.FUSIWANG:
                                        DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab", transform.Find("BottomParent/FxPai"), outBombType + 2);
                                        SoundMgr.Instance.PlayVoice(DDZGuanEggManager.Instance.GetXingZhaVoiceName(outBombType, DDZGuanEggManager.Instance.myGender));
                                        playedFeiji = true;
                                        break;
                                    case (int)EggBombType.SEPAIXING_WUZHANG:
                                    case (int)EggBombType.SEPAIXING_WUZHANGJIAWANG:
                                    case (int)EggBombType.SHIYING:
                                    case (int)EggBombType.SEPAIXING_WUZHANGJIAWANGJIASHIYING:
                                        DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab", transform.Find("BottomParent/FxPai"), outBombType + 2);
                                        SoundMgr.Instance.PlayVoice(DDZGuanEggManager.Instance.GetXingZhaVoiceName(outBombType, DDZGuanEggManager.Instance.myGender));
                                        playedFeiji = true;
                                        break;
                                    default:
                                        DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab", transform.Find("BottomParent/FxPai"), outBombType + 3);
                                        SoundMgr.Instance.PlayVoice(DDZGuanEggManager.Instance.GetXingZhaVoiceName(outBombType, DDZGuanEggManager.Instance.myGender));
                                        break;
                                }
                            }
                            break;
                        case (int)EggCardType.MissileBomb:
                            DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayTianWangZha(1001, transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(DDZGuanEggManager.Instance.GetTianWangZhaVoiceName(DDZGuanEggManager.Instance.myGender));
                            playedFeiji = true;
                            break;
                        case (int)EggCardType.FiveBomb:
                            DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayTongHuaShun(1001, transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(DDZGuanEggManager.Instance.GetTongHuaShunVoiceName(DDZGuanEggManager.Instance.myGender));
                            playedFeiji = true;
                            break;
                    }    
                }

                List<int> scl = new List<int>();

                if (islast == false)
                {
                    List<CardInfo> cl = CardCommon.GetCardListSorted(outcards);
                    for (int i = 0; i < cl.Count; i++)
                    {
                        scl.Add(cl[i].ServerNum);
                    }

                    // Normal plays are sorted by card value, then reordered for the play type, so
                    // the displayed order depends on outCardType.
                    scl = DDZGuanEggCardHelper.OutCardsAgainSort(scl, outCardType);
                }
                else
                {
                    List<EggCardInfo> l = new List<EggCardInfo>();
                    foreach (var c in outcards)
                    {
                        // Last-hand cards are wrapped as EggCardInfo with the current
                        // fengRenPeiNum before sorting. Their order therefore follows the egg card
                        // sort, not the play-type reorder.
                        l.Add(new EggCardInfo(c, DDZGuanEggManager.Instance.fengRenPeiNum));
                    }

                    l = CardCommon.GetEggCardListSorted(l);
                    foreach (var i in l)
                    {
                        scl.Add(i.ServerNum);
                    }
                }

                foreach (var serverNum in scl)
                {
                    // Numbers above 53 get the fixed number and the PeiPai tag. Numbers up to 53
                    // get the Ji tag when GetIsPureJiPaiByServerNum says so for the current
                    // fengRenPeiNum.
                    if (serverNum > 53)
                    {
                        GameObject go = GameObject.Instantiate<GameObject>(_cardPrefab_M, myOutCardsTran);
                        go.transform.LocalNormalize();
                        DDZGuanEggCardEndComponent c = go.AddComponent<DDZGuanEggCardEndComponent>();
                        c.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(serverNum));
                        c.ShowOutCardPeiPaiTag();
                    }
                    else
                    {
                        GameObject go = GameObject.Instantiate<GameObject>(_cardPrefab_M, myOutCardsTran);
                        go.transform.LocalNormalize();
                        DDZGuanEggCardEndComponent c = go.AddComponent<DDZGuanEggCardEndComponent>();
                        c.SetCardInfoByServerNum(serverNum);
                        if (EggCardInfo.GetIsPureJiPaiByServerNum(serverNum, DDZGuanEggManager.Instance.fengRenPeiNum))
                            c.ShowOutCardJiTag();
                    }
                }

                // Animates the cards just created under myOutCardsTran, using the effect anchor
                // myoutCardEffTran. The second argument marks bomb and missile plays, the fixed
                // offset and 0.8 scale are passed through, and "selfSeat" names the seat for the
                // animation controller.
                MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAniGuanEgg(
                    islast, 
                    (outCardType == (int)EggCardType.Bomb || outCardType == (int)EggCardType.MissileBomb), 
                    new Vector3(-1, 24,0), 
                    myOutCardsTran,
                    myoutCardEffTran,
                    outcards, 
                    "selfSeat",
                    eff,
                    oldOutTranScale: 8f/10f
                    );

                if (islast == false)
                {
                    if (playedFeiji)
                    {
                        return;
                    }

                    // The generic voice is chosen by whether this play leads a new round (ChuPai)
                    // or beats an earlier play (GuanPai). GuanPai also gets the current top cards
                    // and the same two negated dizhu flags as the pass voice.
                    if (DDZGuanEggManager.Instance.isNewRound)
                    {
                        voice = TableVoiceHelper.ChuPai(DDZGuanEggManager.Instance.myGender, outcards, outCardType, outBombType);
                        if (voice != null)
                            SoundMgr.Instance.PlayVoice(voice);
                    }
                    else
                    {
                        bool rdizhu = !DDZGuanEggManager.Instance.IsDizhu(DDZGuanEggManager.Instance.leftSeatId);
                        bool ldizhu = !DDZGuanEggManager.Instance.IsDizhu(DDZGuanEggManager.Instance.mySeatId);
                        voice = TableVoiceHelper.GuanPai(DDZGuanEggManager.Instance.myGender, rdizhu, DDZGuanEggManager.Instance.topcards, ldizhu, outcards, outCardType, outBombType);
                        if (voice != null)
                            SoundMgr.Instance.PlayVoice(voice);
                    }

                }
            }
        }

        /// <summary>
        /// In grab mode a panel and clock appear only after calledGrab is set. Before that, the
        /// countdown still runs, but no panel is shown and the clock stays where it was. In score
        /// mode the gray overlays follow the highest call so far: called 1 shows only the 1
        /// overlay, called 2 shows both.
        /// </summary>
        public void OpreateCall(int selfOpTime)
        {
            if (DDZGuanEggManager.Instance.callModeGrab)
            {
                if (DDZGuanEggManager.Instance.calledGrab)
                {
                    ShowOp(grabDizhuOp);
                    SetClockParent(grabDizhuOpClockTrans);
                }
            }
            else
            {
                call1GrayGo.SetActive(1 <= DDZGuanEggManager.Instance.called);
                call2GrayGo.SetActive(2 <= DDZGuanEggManager.Instance.called);

                ShowOp(callScoreOp);
                SetClockParent(callScoreOpClockTrans);
            }

            ShowOutOp(null);

            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Only scores 0 to 3 have a marker. For any other value the action panel is still hidden,
        /// but the current marker is left unchanged.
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
                default:
                    break;
            }
        }

        /// <summary>
        /// calledGrab switches the wording set: after the landlord has been called, 0 and 1 show
        /// the buqiang and grabdizhu markers; before that they show bujiao and jiaodizhu. Other
        /// values leave the marker unchanged.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            ShowOp(null);
            if (DDZGuanEggManager.Instance.calledGrab)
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
        /// Prepares the super-doubling button before opening the doubling panel. The count badge
        /// appears when either allowance is positive. Day allowance shows a fixed label. Count
        /// allowance shows the count capped at 999 plus a suffix, so 1500 is shown as 999. With
        /// neither allowance, the tips node is shown with its icon hidden and a fixed text.
        /// </summary>
        public void OpreateStartJiabei(int selfOpTime)
        {
            Transform countBg = jiabei4Btn.transform.Find("countBg");
            int sjbCount = DDZGuanEggManager.Instance.myJiabeiInfo.sjb_count;
            int sjbDay = DDZGuanEggManager.Instance.myJiabeiInfo.sjb_day;
            countBg.gameObject.SetActiveEx(sjbCount > 0 || sjbDay > 0);

            if (sjbDay > 0)
            {
                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = "无限";
            }
            else if (sjbCount > 0)
            {
                if (sjbCount > 999)
                {
                    sjbCount = 999;
                }

                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = sjbCount + "局";
            }

            Transform tips = jiabei4Btn.transform.Find("tips");
            if (sjbDay <= 0 && sjbCount <= 0)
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
            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Maps the multiplier sent by the doubling buttons back to a marker: 1 no doubling, 2
        /// doubling, 4 super doubling. Other values, including 3, leave the marker as it was.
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
                default:
                    break;
            }
        }

        public void JiabeiEnd()
        {
            ShowOp(null);
            ShowOutOp(null);
        }

        /// <summary>
        /// A new round shows the panel without a pass button, because the leader must play.
        /// Otherwise canCatchCards 0 shows the cannot-afford panel and raises
        /// EggCardShowResultCantAffordOp; any other value shows the pass, hint and play panel. The
        /// countdown restarts in every case.
        /// </summary>
        public void OpreateNextCard(bool newRound, int selfOpTime, int canCatchCards)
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
                    EventCenter.Instance.SendEvent(EventID.EggCardShowResultCantAffordOp);
                }
                else
                {
                    ShowOp(unactiveOp);
                    SetClockParent(unactiveOpClockTrans);
                }
            }

            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Passing null hides all panels. On every call, including null, it sends
        /// EggCardShowCantAffordOp with 1 only when the cannot-afford panel is the one shown, so
        /// listeners can hide their waiting tip again.
        /// </summary>
        void ShowOp(Transform curOp)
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
            
            var isShowWaitTip = curOp == cantAffordOp ? 1 : 0;
            EventCenter.Instance.SendEvent(EventID.EggCardShowCantAffordOp, isShowWaitTip);
        }

        /// <summary>
        /// Exclusive show for markers, the same pattern as ShowOp but with no event. A transform
        /// that is not a child of OutOps, or null, simply hides them all.
        /// </summary>
        void ShowOutOp(Transform curOp)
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
        /// The clock sits at the anchor's origin for the two play-card panels and 32 units lower
        /// for the call, grab, doubling and cannot-afford panels.
        /// </summary>
        void SetClockParent(Transform parent)
        {
            naozhongObj.SetActive(true);
            naozhongObj.transform.SetParent(parent);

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
        /// Numbers 1 to 10 are stored only when they differ from the saved value; any other number
        /// is stored directly. Either way the field ends up equal to num.
        /// </summary>
        public void ShowLastCardsVoice(int num)
        {
            if (num > 0 && num < 11)
            {
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                }
            }
            else
            {
                localCardNumSave = num;
            }
        }

        private Vector3 _scale = new Vector3(0.9f, 0.9f, 1f);
        
        /// <summary>
        /// Sets the order flag before the delayed animation starts, so a game-win rank check during
        /// the delay cannot overwrite the first-place badge. If go or goParent is null the
        /// coroutine exits at once, yet the flag stays set.
        /// </summary>
        public void ShowTouYouAni(GameObject go,Transform goParent)
        {
            _hadSetOrderPic = true;
            StartCoroutine(BeginShowTouYouAni(go,goParent));
        }
        
        private IEnumerator BeginShowTouYouAni(GameObject go,Transform goParent)
        {
            if(go == null || goParent == null) yield break;
            // The spawned animation runs its first Spine animation once, without looping. After 2
            // more seconds it shrinks and flies to the badge position over 0.3 seconds.
            yield return new WaitForSeconds(1.3f);   
            var obj = Instantiate(go, goParent);
            obj.SetActiveEx(true);
            var skele = obj.GetComponent<SkeletonGraphic>();
            if (skele != null)
            {
                skele.AnimationState.SetAnimation(0, skele.SkeletonData.Animations.Items[0], false);
            }

            SoundMgr.Instance.PlayVoice(DDZGuanEggManager.Instance.GetYouVoiceName(DDZGuanEggManager.Instance.myGender, 1));

            yield return new WaitForSeconds(2f);
            // 飞到头游资源旁边
            obj.transform.DOScale(new Vector3(0.375f, 0.312f,1),0.3f);
            // The flying copy is destroyed when the move tween finishes, and the first-place badge
            // is loaded in its place. The null check covers the badge node being gone by then.
            obj.transform.DOMove(_orderPic.position,0.3f).onComplete = () =>
            {
                Destroy(obj);
                if (_orderPic != null)
                {
                    DisplayYouPic(1);
                }
            };
        }
        
        /// <summary>
        /// Accepts finishing order 1 to 4; anything else returns without touching the badge or the
        /// flag. Orders 1, 2 and 3 have their own sprite, and 4 falls back to the default name. The
        /// sprite loads asynchronously, and the callback ignores a missing node or a failed load.
        /// </summary>
        public void DisplayYouPic(int order)
        {
            if (order < 1 || order > 4)
                return;
            
            string picName = "guan_egg_head_mo_you.png";
            if (order == 1)
                picName = "guan_egg_head_tou_you.png";
            else if (order == 2)
                picName = "guan_egg_head_er_you.png";
            else if (order == 3)
                picName = "guan_egg_head_san_you.png";
            
            var _picName = "UI/Atlas/guanegg/" + picName;
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(
                _picName,
                typeof(Sprite),
                (obj) =>
                {
                    if (_orderPic == null || obj == null)
                        return;
                    if (_orderPic.GetComponent<Image>().sprite != obj as Sprite)
                        _orderPic.GetComponent<Image>().sprite = obj as Sprite;

                    _orderPic.gameObject.SetActiveEx(true);
                }, true);
            
            // Set right away, before the async load completes, so a second rank check during the
            // load is skipped.
            _hadSetOrderPic = true;
        }
        
        /// <summary>
        /// Called with the game result. It does nothing once a badge was scheduled by ShowTouYouAni
        /// or set by DisplayYouPic; otherwise it asks DDZGuanEggJiesuanMgr for this seat's rank and
        /// shows that badge.
        /// </summary>
        public void GameWinCheckRankInfo(Table.TableCallGameWin gameWin, int seatId)
        {
            if(_hadSetOrderPic) return;
            
            var order = DDZGuanEggJiesuanMgr.Instance.GetUserRankBySeatId(gameWin, seatId);
            DisplayYouPic(order);
        }

        /// <summary>
        /// Each call adds a new instance under the jiefeng node, and this class never removes it.
        /// </summary>
        public void ShowJiefengAni(GameObject prefab)
        {
            Instantiate(prefab, _jiefengNode);
            SoundMgr.Instance.PlayVoice(DDZGuanEggManager.Instance.GetJieFengVoiceName(DDZGuanEggManager.Instance.myGender));
        }

        /// <summary>
        /// Hides the badge and clears the flag so the next game's rank can be shown again.
        /// </summary>
        public void ResetOrderPic()
        {
            _orderPic.gameObject.SetActiveEx(false);
            _hadSetOrderPic = false;
        }
    }
}
