/*
 * Drives the two-seat Erdou table screen. initView finds the panels and attaches their components,
 * and OnEnable starts LoadRes to load the two card prefabs. Once loading sets isinitfinsh, Update
 * takes queued server messages from ErDouManager.actionList, one per frame. The canNext flag gates
 * that queue: handlers that animate clear it, and the coroutines they start set it back after
 * their delays, so messages apply in order after the animations finish. Hand cards are children of
 * myCardsTran, mirrored in mycardslist, which drag selection, hints and sending all read, while
 * shared game state lives in ErDouManager and is written here.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.Table;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.Events;

namespace DDZ.UI
{
    /// <summary>
    /// Must sit on the table root whose children include TopParent, TipParent, BottomParent,
    /// Operatings, OtherHeadParent, MyHandCard, jizha and the other paths found in initView. If any
    /// path is missing, Find returns null and the GetComponent or AddComponent call that follows
    /// throws.
    /// </summary>
    public class UITableErdou : UITableBaseView
    {
        /// <summary>
        /// Hand card prefab, instantiated by SetCardList for each hand position that has no child
        /// yet. CARD_PREFAB_M below is only passed to the operating panels for drawing played
        /// cards. LoadRes loads both asynchronously.
        /// </summary>
        private const string CARD_PREFAB = "UI/Prefabs/Common/ErDou/ErDouCardPrefab.prefab";
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/ErDou/ErDouCardOutPrefab.prefab";
        /// <summary>
        /// Null until LoadRes resolves them and again after OnDisable. SetCardList returns without
        /// building anything while _cardPrefab is null, which is why message handling waits for
        /// isinitfinsh.
        /// </summary>
        private GameObject _cardPrefab;
        private GameObject _cardPrefab_M;
        /// <summary>
        /// Bomb-count display: zhaparentObj is the container and zha1Obj to zha4Obj are its four
        /// children. initView finds them and jizhaeff shows at most one of them at a time.
        /// </summary>
        public GameObject zhaparentObj;
        public GameObject zha1Obj;
        public GameObject zha2Obj;
        public GameObject zha3Obj;
        public GameObject zha4Obj;
        private Button btnMaskBg;
        /// <summary>
        /// Parent of my hand card objects. Child index i must hold the i-th card of the last sorted
        /// list given to SetCardList, because MarkCardAni, AddBaseCards and the drag code address
        /// cards by index. Children are reused and hidden rather than rebuilt between hands.
        /// </summary>
        private Transform myCardsTran;
        private List<int> mycards;
        /// <summary>
        /// Card numbers that get the zha marker, from DDZJDCardHelper.FindZhadanList over mycards.
        /// It is recomputed every time mycards changes and is read by SetCardList and ResetMyCards.
        /// </summary>
        private List<int> mycardZhaList;
        /// <summary>
        /// Candidate plays for the hint button, taken from DDZJDCardHelperIE.allTips. tipIndex
        /// points at the next tip to show and is reset to 0 whenever my turn starts in NextHandler.
        /// </summary>
        private List<List<int>> tipCard;
        private int tipIndex;
        private ErDouTopComment topCom;
        private ErDouTipComment tipCom;
        private ErDouBottomComment bottomCom;
        private ErDouMyPlayerComment myoperaCom;
        private ErDouLeftPlayerComment leftoperaCom;
        private ErDouHeadPlayerInfo leftPlayerHead;
        private ErDouHeadPlayerInfo myPlayerHead;
        private UIMagicFaceCom magicFaceCom;
        private UIDizhuMaoFly dizhuMaoFlyCom;
        /// <summary>
        /// isinitfinsh lets Update poll the action queue once both prefabs are loaded. canNext is
        /// the gate that lets HandleMessage take the next queued message; handlers that animate
        /// clear it and set it back when they finish.
        /// </summary>
        private bool isinitfinsh;
        private bool canNext;
        /// <summary>
        /// True while my seat is in tuoguan. The pointer handlers ignore input and TuoguanStateSet
        /// grays the hand.
        /// </summary>
        private bool tuoguan;
        private SelectDiverseOutCard selectDiverseOutCard;
        /// <summary>
        /// Groups offered by selectDiverseOutCard when a new-round selection can be read as more
        /// than one play. SelectedPlayCard sends the group at the index the player picks.
        /// </summary>
        private List<CardGroup> _selectableAllCardGroup;
        /// <summary>
        /// Set by NextHandler when my turn starts. TempSetOpTime is the moment the turn began and
        /// nextTime its time limit, so the choice panel in SendCardsHandler can continue the same
        /// countdown rather than start a fresh one.
        /// </summary>
        private System.DateTime TempSetOpTime;
        private int nextTime;
        private JDTableFxCtrl _jdTableFxCtrl;
        /// <summary>
        /// Set for 1.5 s by MarkCardAni and AddBaseCards while cards animate into the hand. All
        /// pointer handlers return early while it is true.
        /// </summary>
        private bool lockCards;
        /// <summary>
        /// Records that the base cards were already shown through the item, during game_ready or
        /// through SetBaseCardShow, so game_start does not show them again. game_start clears it
        /// afterwards.
        /// </summary>
        private bool _usedBaseCardItem;
        private TableGuide tableGuide;
        private TableBFGetReward tableBFGetReward;
        /// <summary>
        /// Drag selection endpoints: idnexCards is the card pressed first and endindexCards the
        /// card under the pointer now. Both are null between drags.
        /// </summary>
        private ErDouCardEndgameClickable idnexCards;
        private ErDouCardEndgameClickable endindexCards;
        private Vector2 wideSpace = new Vector2(166f, 214f);
        private Vector2 narrowSpace = new Vector2(158f, 214f);
        /// <summary>
        /// Clickables filled by SetCardList in sorted order, so index i matches child i of
        /// myCardsTran. Sending, hints, tuoguan, the mask button and drag selection all walk this
        /// list.
        /// </summary>
        private List<ErDouCardEndgameClickable> mycardslist = new List<ErDouCardEndgameClickable>();
        /// <summary>
        /// Base cards revealed by the item. They are stored from game_ready or table_info and shown
        /// by SetBaseCardShow.
        /// </summary>
        public List<int> basecardShow = new List<int>();

        /// <summary>
        /// Each registration here has a matching Unregister with the same method in
        /// OnRemoveListener; a handler added to only one of the two stays registered afterwards or
        /// is never registered. Handlers with a parameter receive the event payload: an int for
        /// StartSupei, ChangeBaseHideCardShow, SelectedPlayCard and BFChatGetTryOut, and an object
        /// for SetBaseCardShow.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(DDZEventType.StartSupei, this.StartSupei);
            EventCenter.Instance.Register(DDZEventType.Reconnect2Lobby, this.Reconnect2Lobby_Handler);
            EventCenter.Instance.Register(DDZEventType.ReturnFakeTable, this.ReturnFakeTable);
            EventCenter.Instance.Register(DDZEventType.ChangeBaseHideCardState, this.ChangeBaseHideCardShow);
            EventCenter.Instance.Register(DDZEventType.ResponseGetChip, this.UpdateMyChipInfo);
            EventCenter.Instance.Register(DDZEventType.SelectedPlayCard, this.SelectedPlayCard);
            EventCenter.Instance.Register(DDZEventType.SetBaseCardAni, this.SetBaseCardShow);
            EventCenter.Instance.Register(DDZEventType.ShowScoreboardBtn, this.ShowScoreboardBtn);
            EventCenter.Instance.Register(DDZEventType.GuideCantAfford, this.GuideCantAfford);
            EventCenter.Instance.Register(DDZEventType.GuideReSelectCards, this.GuideReSelectCards);
            EventCenter.Instance.Register(DDZEventType.UpdateDecoration, this.UpdateDecoratin);
            EventCenter.Instance.Register(DDZEventType.BFGetBulletReward_Show, this.ShowBFReward);
            EventCenter.Instance.Register(DDZEventType.BFGetBulletReward_GetReward, this.BFChatGetForever);
            EventCenter.Instance.Register(DDZEventType.BFGetBulletReward_GetRewardSeconds, this.BFChatGetTryOut);
            EventCenter.Instance.Register(DDZEventType.Jin_bi_bu_zu_close, this.JinbibuzuClose);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(DDZEventType.StartSupei, this.StartSupei);
            EventCenter.Instance.Unregister(DDZEventType.Reconnect2Lobby, this.Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(DDZEventType.ReturnFakeTable, this.ReturnFakeTable);
            EventCenter.Instance.Unregister(DDZEventType.ChangeBaseHideCardState, this.ChangeBaseHideCardShow);
            EventCenter.Instance.Unregister(DDZEventType.ResponseGetChip, this.UpdateMyChipInfo);
            EventCenter.Instance.Unregister(DDZEventType.SelectedPlayCard, this.SelectedPlayCard);
            EventCenter.Instance.Unregister(DDZEventType.SetBaseCardAni, this.SetBaseCardShow);
            EventCenter.Instance.Unregister(DDZEventType.ShowScoreboardBtn, this.ShowScoreboardBtn);
            EventCenter.Instance.Unregister(DDZEventType.GuideCantAfford, this.GuideCantAfford);
            EventCenter.Instance.Unregister(DDZEventType.GuideReSelectCards, this.GuideReSelectCards);
            EventCenter.Instance.Unregister(DDZEventType.UpdateDecoration, this.UpdateDecoratin);
            EventCenter.Instance.Unregister(DDZEventType.BFGetBulletReward_Show, this.ShowBFReward);
            EventCenter.Instance.Unregister(DDZEventType.BFGetBulletReward_GetReward, this.BFChatGetForever);
            EventCenter.Instance.Unregister(DDZEventType.BFGetBulletReward_GetRewardSeconds, this.BFChatGetTryOut);
            EventCenter.Instance.Unregister(DDZEventType.Jin_bi_bu_zu_close, this.JinbibuzuClose);
        }

        /// <summary>
        /// Brings the start button back when Jin_bi_bu_zu_close is raised.
        /// </summary>
        public void JinbibuzuClose()
        {
            tipCom.startBtn.gameObject.SetActive(true);
        }

        /// <summary>
        /// Builds the view once. It attaches the component that owns each panel, wires the buttons,
        /// reparents the heads for the screen shape and sets the first state from whether a queue
        /// is in progress. Later blocks use the components and fields set by earlier ones, so the
        /// blocks must stay in this order.
        /// </summary>
        public override void initView()
        {
            _jdTableFxCtrl = transform.gameObject.GetOrAddComponent<JDTableFxCtrl>();
            tableGuide = transform.Find("UITableGuide").gameObject.GetOrAddComponent<TableGuide>();
            tableBFGetReward = transform.Find("BottomParent/UITableGetReward").gameObject.GetOrAddComponent<TableBFGetReward>();
            tableBFGetReward.gameObject.SetActive(false);

            // Of the game managers listed, only ErDouManager registers its messages; every other
            // one is unregistered while this table is built.
            PaodekuaiManager.Instance.UNRegisterMsg();
            JingdianManager.Instance.UNRegisterMsg();
            FriendTableManager.Instance.UNDYRegisterMsg();
            FriendJingdianManager.Instance.UNRegisterMsg();
            TiandilaiziManager.Instance.UNRegisterMsg();
            ErDouManager.Instance.RegisterMsg();
            Normal4Manager.Instance.UNRegisterMsg();
            DDZBigBangManager.Instance.UNRegisterMsg();
            GDYManager.Instance.UNRegisterMsg();
            TALVARIOManager.Instance.UNRegisterMsg();
            DarkCardManager.Instance.UNRegisterMsg();
            LWDManager.Instance.UNRegisterMsg();
            UILoadingView.Instance.CloseLoading();
            ScenesMgr.Instance.EnterTable();

            zhaparentObj = transform.Find("jizha").gameObject;
            zha1Obj = transform.Find("jizha/BombCount_1").gameObject;
            zha2Obj = transform.Find("jizha/BombCount_2").gameObject;
            zha3Obj = transform.Find("jizha/BombCount_3").gameObject;
            zha4Obj = transform.Find("jizha/BombCount_4").gameObject;

            topCom = transform.Find("TopParent").gameObject.AddComponent<ErDouTopComment>();
            topCom.UpdateState((int)TableStateType.PRE_START);

            tipCom = transform.Find("TipParent").gameObject.AddComponent<ErDouTipComment>();
            tipCom.Init(transform.Find("ErdouTip").gameObject);

            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<ErDouBottomComment>();
            bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
            bottomCom.Init();
            bottomCom.UpdateState((int)TableStateType.PRE_START);

            EventCenter.Instance.SendEvent(DDZEventType.ResetToGoldMatchCountDown);

            myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.AddComponent<ErDouMyPlayerComment>();
            leftoperaCom = transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<ErDouLeftPlayerComment>();


            leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject.AddComponent<ErDouHeadPlayerInfo>();
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<ErDouHeadPlayerInfo>();
            myPlayerHead.SetMyPlayerNormalInfo(false);

            // Both out-card buttons call the same SendCardsHandler, which checks whether the play
            // is legal. The hint button cycles through tipCard.
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(() => { SendCardsHandler(); });
            myoperaCom.activeOutCardBtn.onClick.AddListener(() => { SendCardsHandler(); });
            myoperaCom.unactiveHintBtn.onClick.AddListener(() => { TipCards(); });

            selectDiverseOutCard = transform.Find("TableSelectDiverseOutCard").gameObject.GetOrAddComponent<SelectDiverseOutCard>();
            selectDiverseOutCard.Init();
            selectDiverseOutCard.gameObject.SetActive(false);

            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
            // Clicking the backdrop stops any guide. When it is my turn in a round that is not new
            // and canCatchCardsServer is 0, it sends an empty card list as my play. It then
            // deselects every card. In a new round, or when canCatchCardsServer is nonzero, no
            // message is sent.
            GameCommon.RegisterButtonClickEvent(btnMaskBg, btn =>
            {
                tableGuide.ToStopGuide();
                if (ErDouManager.Instance.isMyOutTurn && !ErDouManager.Instance.isNewRound && ErDouManager.Instance.canCatchCardsServer == 0)
                {
                    TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId, ErDouManager.Instance.tableInfo.tableId, ErDouManager.Instance.mySeatId, ErDouManager.Instance.ccrc);
                }
                if (mycardslist.Count > 0)
                {
                    foreach (ErDouCardEndgameClickable item in mycardslist)
                    {
                        item.SetSelected(false, true);
                    }
                }
            }, true, true);

            // Wide screens keep the default parents for the left player's head and operating
            // panel; other screens move them under the LeftNormalScreen holders. My head always
            // moves under a holder chosen by screen shape.
            Transform myPlayerHeadParent;
            //横竖屏
            if (GameCommon.IsWideScreen())
            {
                myPlayerHeadParent = transform.Find("BottomParent/MyPlayerWideScreen");
            }
            else
            {
                myPlayerHeadParent = transform.Find("BottomParent/MyPlayerNormalScreen");
                Transform leftPlayerheadParent = transform.Find("OtherHeadParent/LeftNormalScreen");
                Transform leftOperateParent = transform.Find("Operatings/LeftNormalScreen");

                leftoperaCom.transform.parent = leftOperateParent;
                leftPlayerHead.transform.parent = leftPlayerheadParent;
            }
            myPlayerHead.transform.SetParent(myPlayerHeadParent);

            // inQuene decides the starting state. Outside the queue the table shows pre-start,
            // hides the base card area and shows the buy panel; inside the queue it shows queueing
            // with the queue countdown.
            if (!ErDouManager.Instance.inQuene)
            {
                tipCom.UpdateState((int)TableStateType.PRE_START);
                topCom.SwitchDownCardShow(false);
                topCom.fakeTableBuyPanel.ShowPanel(true);
                EventCenter.Instance.SendEvent(DDZEventType.ResetToGoldMatchCountDown);
            }
            else
            {
                tipCom.UpdateState((int)TableStateType.QUEUE_ING);
                EventCenter.Instance.SendEvent(DDZEventType.ResetToQueueMatchCountdown);
            }

            // innerTable stays 0 until table_info or game_ready sets it to 1.
            ErDouManager.Instance.innerTable = 0;

            magicFaceCom = this.transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            // Only two seats exist, so the third and fourth send and receive positions are null.
            magicFaceCom.Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos, null, null, myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos, null, null);
            
            dizhuMaoFlyCom = this.gameObject.AddComponent<UIDizhuMaoFly>();

            myCardsTran = transform.Find("MyHandCard");
            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
        }

        private void GuideCantAfford()
        {
            tableGuide?.SwitchSkipOpGuideShow();
        }

        private void GuideReSelectCards()
        {
            tableGuide?.SwitchReSelectCardsGuideShow();
        }

        private void ShowBFReward()
        {
            tableBFGetReward?.ShowReward();
        }

        private void BFChatGetForever()
        {
        }
        private void BFChatGetTryOut(int countdown)
        {
        }

        /// <summary>
        /// Puts the tip and top panels back into READY_DOING, resets the gold match countdown and
        /// clears the refund marks on both heads.
        /// </summary>
        private void ReturnFakeTable()
        {
            tipCom.UpdateState((int)TableStateType.READY_DOING);
            topCom.UpdateState((int)TableStateType.READY_DOING);
            EventCenter.Instance.SendEvent(DDZEventType.ResetToGoldMatchCountDown);
            myPlayerHead.ResetRefund();
            leftPlayerHead.ResetRefund();
        }

        /// <summary>
        /// 开始随便玩一把
        /// </summary>
        private void StartSupei(int enableBaseCardItem)
        {
            // Closes overlay windows and the settlement window, then returns every panel to the
            // queue state before the next match.
            this.ClearWinds();
            DDZUIMgr.Instance.CloseWindow<UIJiesuanJD>();
            tipCom.SwitchErdouTipShow(false, false, false, 0);
            tipCom.ShowRoomDesc();
            myoperaCom.UpdateState((int)TableStateType.GOLD);
            leftoperaCom.UpdateState((int)TableStateType.GOLD);
            leftPlayerHead.Reset();
            myPlayerHead.MyHeadReset();
            dizhuMaoFlyCom.Reset();
            tipCom.UpdateState((int)TableStateType.QUEUE_ING);
            bottomCom.UpdateState((int)TableStateType.QUEUE_ING);
            topCom.UpdateState((int)TableStateType.QUEUE_ING);
            EventCenter.Instance.SendEvent(DDZEventType.ResetToQueueMatchCountdown);
            topCom.fakeTableBuyPanel.ShowPanel(false);
            // enableBaseCardItem equal to 1 hides the base card area; any other value shows it.
            topCom.SwitchDownCardShow(enableBaseCardItem != 1);

            // Seat and dizhu ids no longer match seat 1 or 2 until the next table_info fills them
            // in; grabCard and the call fields are reset too.
            this.ClearDatas();
        }

        /// <summary>
        /// Sends my selected cards if they form a legal play; only selected cards whose objects are
        /// active count. The type comes from DDZJDCardHelper.GetCardType and may be replaced by the
        /// top play's type when the selection is ambiguous. A legal ambiguous selection in a new
        /// round opens selectDiverseOutCard instead of sending. An illegal one shows a tip and
        /// deselects everything.
        /// </summary>
        private void SendCardsHandler()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            List<int> selectedcards = new List<int>();
            foreach (ErDouCardEndgameClickable item in mycardslist)
            {
                if (item.IsSelected() && item.gameObject.activeSelf)
                {
                    selectedcards.Add(item.cardnum);
                }
            }

            // In a new round there is no top play, so the top list is empty and its type becomes
            // 0.
            List<int> topcards = ErDouManager.Instance.isNewRound ? new List<int>() : ErDouManager.Instance.topcards;
            int topcardtype = topcards.Count == 0 ? 0 : ErDouManager.Instance.topCardTypeId;
            int serverType = 0;
            int fp = 0;
            int fv = 0;
            serverType = DDZJDCardHelper.GetCardType(selectedcards, out fp, out fv);
            // When following a WingedBomb or a JetPack with an ambiguous selection, the selection
            // is sent as the same type as the top play.
            if (!ErDouManager.Instance.isNewRound && DDZJDCardHelper.IsNotClearCardType(selectedcards))
            {
                if (topcardtype == CardType.WingedBomb || topcardtype == CardType.JetPack)
                {
                    serverType = topcardtype;
                }
            }
            // Example: the top play is a WingedBomb, and my selection has the same number of cards
            // but parses as ThreeWithPairs; serverType becomes WingedBomb before CanSend runs. A
            // different card count keeps ThreeWithPairs.
            if (topcardtype == CardType.WingedBomb && serverType == CardType.ThreeWithPairs && selectedcards.Count == topcards.Count)
            {
                serverType = CardType.WingedBomb;
            }
            if (DDZJDCardHelper.CanSend(selectedcards, topcards, serverType, topcardtype))
            {
                // The panel receives every grouping from GetAllCardGroup and starts its clock from
                // TempSetOpTime with nextTime. SelectedPlayCard sends the play later.
                if (DDZJDCardHelper.IsNotClearCardType(selectedcards) && ErDouManager.Instance.isNewRound)
                {
                    _selectableAllCardGroup = DDZJDCardHelper.GetAllCardGroup(selectedcards);
                    selectDiverseOutCard.SetAllCandidateGroups(_selectableAllCardGroup);
                    selectDiverseOutCard.tableClock.PlayCountdown(TempSetOpTime, nextTime);
                }
                else
                {
                    TableMsgSender.Instance.SendMsg_PlayCard(selectedcards, RoomMgr.Instance.curRoomId, ErDouManager.Instance.tableInfo.tableId, ErDouManager.Instance.mySeatId, ErDouManager.Instance.ccrc, serverType);
                }
            }
            else
            {
                GameCommon.ShowTips("出牌的牌型不符合规则");
                foreach (ErDouCardEndgameClickable item in mycardslist)
                {
                    item.SetSelected(false, true);
                }
            }
        }

        /// <summary>
        /// Clears all selections, selects every hand card whose number appears in the current tip,
        /// then advances tipIndex, wrapping to 0 after the last tip. Example with three tips:
        /// presses show tips 0, 1, 2, 0 and so on. tipCard is only filled in NextHandler when
        /// canCatchCardsServer is 1 in a round that is not new, or on reconnect when it is my turn
        /// to follow.
        /// </summary>
        private void TipCards()
        {
            foreach (ErDouCardEndgameClickable item in mycardslist)
            {
                item.SetSelected(false, true);
            }

            foreach (ErDouCardEndgameClickable item in mycardslist)
            {
                for (int i = 0; i < tipCard[tipIndex].Count; i++)
                {
                    if (item.cardnum == tipCard[tipIndex][i])
                    {
                        item.SetSelected(true, true);
                    }
                }
            }

            if (tipIndex == tipCard.Count - 1)
            {
                tipIndex = 0;
            }
            else
            {
                tipIndex++;
            }
        }

        /// <summary>
        /// Runs on each enable. It adds UIViewResize, pins tiaofuObj to the root's left offset at
        /// height 145, stretches BottomBg to the screen width and starts LoadRes. bottomCom is
        /// assigned only in initView, so initView must have run first.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            gameObject.AddComponent<UIViewResize>();
            float bgX = (transform.GetComponent<RectTransform>()).offsetMin.x;
            this.bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(bgX, 145);
            this.transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 62);
            RealNameVerifiedMgr.Instance.NewPlayerTimeLimitedTipInTable();

            SoundMgr.Instance.PlayBGAudio("bgm_table");
            StartCoroutine(this.LoadRes());
            ScenesMgr.Instance.closeBlur();
            UITaskMgr.Instance.SendGetTaskInfoMsg();

            // Marks the current play mode as erdou for TableManager; game_ready sets it again.
            TableManager.Instance.CurPlayMode = "erdou";
            DDZUIMgr.Instance.CloseWindow<UISniperAnchorPopView>();
            SniperAnchorMgr.Instance.isTableToTable = false;
        }

        /// <summary>
        /// Loads the hand card prefab and then the played card prefab, one frame apart. Both flags
        /// are set only after both load coroutines return, so Update does not take queued messages
        /// before SetCardList can build cards.
        /// </summary>
        private System.Collections.IEnumerator LoadRes()
        {
            yield return null;

            yield return (MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), pref =>
            {
                _cardPrefab = pref as GameObject;
            }));

            yield return null;

            yield return (MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject), pref =>
            {
                _cardPrefab_M = pref as GameObject;
            }));

            isinitfinsh = true;
            canNext = true;
        }

        /// <summary>
        /// Nothing is processed until LoadRes finishes; after that, at most one queued message is
        /// handled per frame.
        /// </summary>
        void Update()
        {
            if (isinitfinsh)
            {
                HandleMessage();
            }
        }

        /// <summary>
        /// Takes one message from ErDouManager.actionList while canNext is true and handles it by
        /// Name and ActionName. Each branch must leave canNext true or start a coroutine that sets
        /// it back; if it stays false, the queue stops. Messages that are neither table_info nor
        /// table_call are dropped without changing canNext.
        /// </summary>
        public void HandleMessage()
        {
            if ((MonoSingleton<ErDouManager>.Instance.actionList.Count > 0) && canNext)
            {
                TMsgBody tMsgBody = MonoSingleton<ErDouManager>.Instance.actionList.Dequeue();

                // A full table snapshot. It is stored in ErDouManager, the seats are worked out
                // from my user id, and the seat dictionary, recorder counts and refund marks are
                // filled in. TableinfoHandler does the rest and sets canNext back.
                if (tMsgBody.Name.Equals("table_info"))
                {
                    ErDouManager.Instance.innerTable = 1;
                    canNext = false;
                    ErDouManager.Instance.inQuene = false;
                    TableInfo tableinfo = (tMsgBody.registerObj as TableInfoPackage).result;
                    ErDouManager.Instance.tableInfo = tableinfo;
                    // grab equal to 1 selects grab calling; the call branch below reads
                    // callModeGrab to choose the display and the voice.
                    ErDouManager.Instance.callModeGrab = tableinfo.config.grab == 1 ? true : false;

                    // Keeps the first jiabeiInfo entry whose userId is mine; if none matches,
                    // myJiabeiInfo keeps its earlier value.
                    for (int i = 0; i < tableinfo.jiabeiInfo.Count; i++)
                    {
                        if (tableinfo.jiabeiInfo[i].userId == UserData.Instance.userId)
                        {
                            ErDouManager.Instance.myJiabeiInfo = tableinfo.jiabeiInfo[i];
                            break;
                        }
                    }

                    // The dictionary is keyed by seat number 1 and 2. mySeatId is the seat whose
                    // uid is mine and leftSeatId is the other one; every lookup below uses these
                    // ids.
                    ErDouManager.Instance.tableseatDict = new Dictionary<int, TableSeat>();
                    ErDouManager.Instance.tableseatDict.Add(1, ErDouManager.Instance.tableInfo.seat1);
                    ErDouManager.Instance.tableseatDict.Add(2, ErDouManager.Instance.tableInfo.seat2);
                    if (tableinfo.seat1.uid == UserData.Instance.userId)
                    {
                        ErDouManager.Instance.mySeatId = 1;
                        ErDouManager.Instance.leftSeatId = 2;
                    }
                    else if (tableinfo.seat2.uid == UserData.Instance.userId)
                    {
                        ErDouManager.Instance.mySeatId = 2;
                        ErDouManager.Instance.leftSeatId = 1;
                    }

                    // The keys 1001 and 1002 here are the same pair passed to SetDecoration, tying
                    // my seat to the first key and the left seat to the second.
                    TableManager.Instance.SetPlayerTableSeatData(1001, ErDouManager.Instance.tableseatDict[ErDouManager.Instance.mySeatId]);
                    TableManager.Instance.SetPlayerTableSeatData(1002, ErDouManager.Instance.tableseatDict[ErDouManager.Instance.leftSeatId]);

                    myoperaCom.tableClock.SetDecoration(1001);
                    leftoperaCom.tableClock.SetDecoration(1002);

                    ErDouManager.Instance.myGender = ErDouManager.Instance.tableseatDict[ErDouManager.Instance.mySeatId].sex;
                    ErDouManager.Instance.leftGender = ErDouManager.Instance.tableseatDict[ErDouManager.Instance.leftSeatId].sex;

                    CardPlayerMgr.Instance.MyDayCardRecorderCount = ErDouManager.Instance.tableseatDict[ErDouManager.Instance.mySeatId].cardNote;
                    CardPlayerMgr.Instance.MyTimeCardRecorderCount = ErDouManager.Instance.tableseatDict[ErDouManager.Instance.mySeatId].cardNoteByTimes;
                    CardPlayerMgr.Instance.MyInfiniteCardRecorderCount = ErDouManager.Instance.tableseatDict[ErDouManager.Instance.mySeatId].cardNoteInfinite;

                    tipCom.ShowRoomDesc();

                    myPlayerHead.SetMySeatInfo();
                    StartCoroutine(TableinfoHandler(tableinfo));
                    // This ccrc is passed with each later SendMsg_PlayCard call until a newer
                    // message replaces it.
                    ErDouManager.Instance.ccrc = tableinfo.stat.ccrc;
                    UITaskMgr.Instance.SendGetTaskInfoMsg();

                    // refundCardInfo is indexed by seat id minus one; for mySeatId 2, my entry is
                    // index 1.
                    if (tableinfo.refundCardInfo != null)
                    {
                        if (tableinfo.refundCardInfo[ErDouManager.Instance.mySeatId - 1].refundCard)
                        {
                            myPlayerHead.ShowRefundCard(true);
                        }
                        if (tableinfo.refundCardInfo[ErDouManager.Instance.leftSeatId - 1].refundCard)
                        {
                            leftPlayerHead.ShowRefundCard(false);
                        }
                    }
                }
                else if (tMsgBody.Name.Equals("table_call"))
                {
                    // Base multiple from the stored table config, used by the multiplier refreshes
                    // in the branches below, so a table_info must have arrived first.
                    int basemulti = MonoSingleton<ErDouManager>.Instance.tableInfo.config.basemulti;
                    switch (tMsgBody.ActionName)
                    {
                        // A new hand is dealt. All panels go to START_SIGNING, coins and grabCard
                        // are stored, and the base card item state decides what the top panel
                        // shows. canNext stays false until GameReadyHandler finishes dealing.
                        case "game_ready":
                            EventCenter.Instance.SendEvent(DDZEventType.SetJiesuanPanelInitModeData);
                            ErDouManager.Instance.innerTable = 1;
                            ErDouManager.Instance.inGame = true;
                            topCom.UpdateState((int)TableStateType.START_SIGNING);
                            bottomCom.UpdateState((int)TableStateType.START_SIGNING);
                            tipCom.UpdateState((int)TableStateType.START_SIGNING);
                            EventCenter.Instance.SendEvent(DDZEventType.ResetToQueueMatchCountdown);
                            myoperaCom.UpdateState((int)TableStateType.START_SIGNING);
                            leftoperaCom.UpdateState((int)TableStateType.START_SIGNING);

                            canNext = false;
                            TableCallGameReady tableInfoGameReady = (tMsgBody.registerObj as TableCallGameReadyPackage).result;

                            myPlayerHead.ResetPlayerTCoin(tableInfoGameReady.tchip[ErDouManager.Instance.mySeatId - 1], true);
                            leftPlayerHead.ResetPlayerTCoin(tableInfoGameReady.tchip[ErDouManager.Instance.leftSeatId - 1], false);
                            ErDouManager.Instance.grabCard = tableInfoGameReady.grabCard;

                            // With the item on, the top panel offers the item. If my entry in
                            // showBaseCardStates is true, the base cards are shown now and bcmulti
                            // enters the multiplier; otherwise the multiplier uses 1. Example:
                            // basemulti 3 with bcmulti 2 shown calls RefreshMultiWithGameReady(3,
                            // 2); not shown, it calls (3, 1).
                            if (ErDouManager.Instance.tableInfo.enableBaseCardItem == 1)  // 开启道具之后的情况
                            {
                                topCom.SwitchDownCardShow(false);
                                basecardShow = tableInfoGameReady.basecardShow;
                                _usedBaseCardItem = false;
                                topCom.ShowBaseCardShow(tableInfoGameReady.baseCardItem);

                                if (tableInfoGameReady.showBaseCardStates[ErDouManager.Instance.mySeatId - 1])
                                {
                                    _usedBaseCardItem = true;
                                    topCom.SetBaseCardShow(basecardShow, tableInfoGameReady.bcdesc, tableInfoGameReady.bcmulti);
                                    bottomCom.multiCom.RefreshMultiWithGameReady(basemulti, tableInfoGameReady.bcmulti);
                                }
                                else
                                {
                                    bottomCom.multiCom.RefreshMultiWithGameReady(basemulti, 1);
                                }

                            }
                            else
                            {
                                topCom.HideBaseCardShow();
                            }
                            // A new hand always starts out of tuoguan, which also ungrays the
                            // cards still listed from the last hand.
                            TuoguanStateSet(false);
                            StartCoroutine(GameReadyHandler(tableInfoGameReady));
                            TableManager.Instance.CurPlayMode = "erdou";
                            LobbyMgr.Instance._isNewUserAutoGoTable = false;
                            SniperAnchorMgr.Instance.isTableToTable = false;
                            break;

                        case "next":
                            canNext = false;
                            TableCallNext tableCallNext = (tMsgBody.registerObj as TableCallNextPackage).result;
                            ErDouManager.Instance.ccrc = tableCallNext.stat.ccrc;
                            ErDouManager.Instance.called = tableCallNext.stat.call;
                            // Any call value of 1 or more counts as grabbed.
                            ErDouManager.Instance.calledGrab = ErDouManager.Instance.called >= 1;
                            ErDouManager.Instance.canCatchCardsServer = tableCallNext.canCatchCards;
                            ErDouManager.Instance.topcards = tableCallNext.stat.topcard;
                            // While calling the branch finishes at once and clears canNext itself.
                            // During play NextHandler clears it after its delays. Any other state
                            // sets canNext back at once.
                            if (tableCallNext.stat.state == (int)CallState.CALLING)
                            {
                                // During calling, the operating panel of the seat whose turn it is
                                // shows its prompt with optime; a seatId matching neither seat
                                // shows nothing.
                                int optime = tableCallNext.opTime;
                                ErDouManager.Instance.rangpaiNum = tableCallNext.stat.rangpai;
                                tipCom.SwitchErdouTipShow(true, false, false, 0);
                                if (tableCallNext.seatId == ErDouManager.Instance.mySeatId)
                                {
                                    myoperaCom.OpreateCall(optime);
                                }
                                else if (tableCallNext.seatId == ErDouManager.Instance.leftSeatId)
                                {
                                    leftoperaCom.OpreateAll(optime);
                                }
                                bottomCom.multiCom.RefreshMultiWithStat(tableCallNext.stat, basemulti);
                                canNext = true;
                            }
                            else if (tableCallNext.stat.state == (int)CallState.PLAYING)
                            {
                                StartCoroutine(NextHandler(tableCallNext));
                            }
                            else
                            {
                                canNext = true;
                            }
                            break;

                        // Shows a seat's call and plays its voice. The display gets tableCall.call
                        // as received, but the voice uses the value clamped at 0, so a call of -1
                        // plays the voice for 0. callModeGrab chooses between grab wording and
                        // score calling. canNext is left unchanged.
                        case "call":
                            TableCallCAll tableCall = (tMsgBody.registerObj as TableCallCAllPackage).result;
                            int call = tableCall.call < 0 ? 0 : tableCall.call;

                            string callSound = "";
                            if (MonoSingleton<ErDouManager>.Instance.callModeGrab)
                            {
                                //抢地主
                                if (tableCall.seatId == MonoSingleton<ErDouManager>.Instance.mySeatId)
                                {
                                    myoperaCom.OutShowGrab(tableCall.call);
                                    callSound = TableVoiceHelper.QiangDiZhu(MonoSingleton<ErDouManager>.Instance.myGender, call >= 1, MonoSingleton<ErDouManager>.Instance.called);
                                }
                                else if (tableCall.seatId == MonoSingleton<ErDouManager>.Instance.leftSeatId)
                                {
                                    leftoperaCom.OutShowGrab(tableCall.call);
                                    callSound = TableVoiceHelper.QiangDiZhu(MonoSingleton<ErDouManager>.Instance.leftGender, call >= 1, MonoSingleton<ErDouManager>.Instance.called);
                                }
                            }
                            else
                            {
                                //叫地主
                                if (tableCall.seatId == MonoSingleton<ErDouManager>.Instance.mySeatId)
                                {
                                    myoperaCom.OutShowCall(tableCall.call);
                                    callSound = TableVoiceHelper.JiaoFen(MonoSingleton<ErDouManager>.Instance.myGender, call, MonoSingleton<ErDouManager>.Instance.called);
                                }
                                else if (tableCall.seatId == MonoSingleton<ErDouManager>.Instance.leftSeatId)
                                {
                                    leftoperaCom.OutShowCall(tableCall.call);
                                    callSound = TableVoiceHelper.JiaoFen(MonoSingleton<ErDouManager>.Instance.leftGender, call, MonoSingleton<ErDouManager>.Instance.called);
                                }
                            }

                            if (callSound != null)
                            {
                                SoundMgr.Instance.PlayVoice(callSound);
                            }
                            break;

                        // The dizhu is known and the base cards are revealed. With the item off,
                        // they are always shown with their multiple and voice; with it on, they
                        // are shown only if the item was not used during game_ready. canNext is
                        // not changed here.
                        case "game_start":
                            EventCenter.Instance.SendEvent(DDZEventType.SetJiesuanPanelInitModeData);
                            TableCallGameStart gameStart = (tMsgBody.registerObj as TableCallGameStartPackage).result;
                            ErDouManager.Instance.ccrc = gameStart.stat.ccrc;
                            ErDouManager.Instance.dizhuSeatId = gameStart.stat.dizhu;
                            List<int> basecardList = gameStart.stat.basecard;
                            myoperaCom.UpdateState((int)TableStateType.PLAYING);
                            leftoperaCom.UpdateState((int)TableStateType.PLAYING);
                            ErDouManager.Instance.rangpaiNum = gameStart.stat.rangpai;
                            tipCom.SwitchErdouTipShow(true, true, (ErDouManager.Instance.dizhuSeatId == ErDouManager.Instance.mySeatId), 17);

                            if (ErDouManager.Instance.tableInfo.enableBaseCardItem == 1)  // 开启道具之后的情况
                            {
                                if (!_usedBaseCardItem)
                                {
                                    topCom.SetBaseCardShow(basecardList, gameStart.stat.bcdesc, gameStart.stat.bcmulti);

                                }
                                _usedBaseCardItem = false;
                            }
                            else
                            {
                                topCom.DownCardShow(basecardList, true);
                                topCom.ShowBaseCardMultiInfo(gameStart.stat.bcdesc, gameStart.stat.bcmulti);
                                string kaidipaiSound = TableVoiceHelper.KaiDiPai(ErDouManager.Instance.myGender, basecardList, true);
                                if (kaidipaiSound != null)
                                {
                                    SoundMgr.Instance.PlayVoice(kaidipaiSound);
                                }
                            }


                            if (ErDouManager.Instance.dizhuSeatId == ErDouManager.Instance.mySeatId)
                            {
                                if (!GameCommon.IsWideScreen())
                                {
                                    myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
                                }

                                List<CardInfo> baseCardList = new List<CardInfo>();
                                for (int i = 0; i < basecardList.Count; i++)
                                {
                                    baseCardList.Add(new CardInfo(basecardList[i]));
                                }
                                // The sorted base cards are only matched by server number in
                                // SetCardList, so their order does not change the result.
                                baseCardList = CardCommon.GetCardListSorted(baseCardList);

                                List<CardInfo> fullList = new List<CardInfo>();
                                for (int i = 0; i < basecardList.Count; i++)
                                {
                                    mycards.Add(basecardList[i]);
                                }

                                for (int i = 0; i < mycards.Count; i++)
                                {
                                    fullList.Add(new CardInfo(mycards[i]));
                                }
                                fullList = CardCommon.GetCardListSorted(fullList);

                                mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
                                SetCardList(fullList, myCardsTran, mycardslist, false, false, baseCardList);
                                dizhuMaoFlyCom.PlayDizhumaoFly(myPlayerHead.dizhumaoPos);
                            }
                            else
                            {
                                if (gameStart.stat.dizhu == ErDouManager.Instance.leftSeatId)
                                {
                                    tipCom.leftSeatCard = 20;
                                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                                    dizhuMaoFlyCom.PlayDizhumaoFly(leftPlayerHead.dizhumaoPos);
                                }
                            }

                            bottomCom.multiCom.RefreshMultiWithStat(gameStart.stat, basemulti);

                            CardPlayerMgr.Instance.cardPlayRecordList = gameStart.myCardNote;
                            EventCenter.Instance.SendEvent(DDZEventType.ShowRecordCount);
                            break;

                        // canNext waits for StartJiabeiHandler, which shows the jiabei panels
                        // after 0.5 s.
                        case "start_jiabei":
                            canNext = false;
                            TableCallStartJiabei startJiabei = (tMsgBody.registerObj as TableCallStartJiabeiPackage).result;
                            StartCoroutine(StartJiabeiHandler(startJiabei));
                            break;

                        // JiabeiEndHandler plays the voice at once and, on the last jiabei, holds
                        // canNext until the panels close. The seat's multiple is stored before the
                        // multiplier refresh reads it.
                        case "user_jiabei":
                            TableUserJiaBei userJiaBei = (tMsgBody.registerObj as TableUserJiaBeiPackage).result;
                            StartCoroutine(JiabeiEndHandler(userJiaBei));
                            if (userJiaBei.seatId == ErDouManager.Instance.mySeatId)
                            {
                                ErDouManager.Instance.mySeatJiabei = userJiaBei.multi;
                            }
                            else if (userJiaBei.seatId == ErDouManager.Instance.leftSeatId)
                            {
                                ErDouManager.Instance.leftSeatJiabei = userJiaBei.multi;
                            }
                            bottomCom.multiCom.RefreshMultiJiabei();
                            break;

                        // A seat played. This stores ccrc and the top type, recomputes isNewRound,
                        // grays the played cards on the top panel and redraws that seat's played
                        // cards and hand. Example: topseat equal to nowop gives true, as does
                        // topseat 0; topseat 1 with nowop 2 gives false.
                        case "card":
                            canNext = false;
                            MonoSingleton<ErDouManager>.Instance.isMyOutTurn = false;
                            TableCallCard cardChange = (tMsgBody.registerObj as TableCallCardPackage).result;
                            ErDouManager.Instance.ccrc = cardChange.stat.ccrc;
                            ErDouManager.Instance.topCardTypeId = cardChange.topCardTypeId;
                            ErDouManager.Instance.isNewRound = (cardChange.stat.topseat == cardChange.stat.nowop) || cardChange.stat.topseat == 0;
                            topCom.CardChangeGray(cardChange.outCards);
                            int nowCardCount = 0;
                            // The tip count uses the playing seat's hand count whenever that seat
                            // is not the dizhu.
                            if (cardChange.seatId != ErDouManager.Instance.dizhuSeatId)
                            {
                                tipCom.SwitchErdouTipShow(true, true, (ErDouManager.Instance.dizhuSeatId == ErDouManager.Instance.mySeatId), cardChange.handCards.Count);
                            }
                            if (cardChange.seatId == ErDouManager.Instance.mySeatId)
                            {
                                // mycards becomes the server's handCards list. Zha markers are
                                // recomputed and ResetMyCards repaints them on the current
                                // children; at 17 cards or fewer the hand returns to wideSpace.
                                mycards = cardChange.handCards;
                                nowCardCount = mycards.Count;
                                mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
                                myoperaCom.ClearOutCards();
                                myoperaCom.OutCardsHandler(cardChange.cards, mycardslist, _cardPrefab_M, ErDouManager.Instance.topCardTypeId);
                                this.ResetDizhuIconShow();
                                if (cardChange.handCards.Count <= 17)
                                {
                                    myCardsTran.GetComponent<GridLayoutGroup>().cellSize = wideSpace;
                                }
                                List<CardInfo> afterlist = new List<CardInfo>();
                                for (int i = 0; i < mycards.Count; i++)
                                {
                                    afterlist.Add(new CardInfo(mycards[i]));
                                }
                                afterlist = CardCommon.GetCardListSorted(afterlist);
                                this.ResetMyCards(afterlist, myCardsTran);
                                selectDiverseOutCard.gameObject.SetActive(false);
                                myoperaCom.ShowLastCardsVoice(mycards.Count);
                                EventCenter.Instance.SendEvent(DDZEventType.RefreshUIAfterSelfPlayCard);
                            }
                            else if (cardChange.seatId == ErDouManager.Instance.leftSeatId)
                            {
                                leftoperaCom.ClearOutCards();
                                leftoperaCom.OutCardsHandler(cardChange.cards, _cardPrefab_M, ErDouManager.Instance.topCardTypeId);
                                tipCom.leftSeatCard = cardChange.handCards.Count;
                                nowCardCount = tipCom.leftSeatCard;
                                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                                // outCardsLastPerson is rebuilt from every entry of outCards after
                                // each left seat play, converted to CardInfo lists.
                                CardPlayerMgr.Instance.outCardsLastPerson.Clear();
                                for (int i = 0; i < cardChange.outCards.Count; i++)
                                {
                                    List<CardInfo> outCardsList = CardCommon.ConvertServerNumList2CardInfoList(cardChange.outCards[i]);
                                    CardPlayerMgr.Instance.outCardsLastPerson.Add(outCardsList);
                                }
                            }
                            // Switches the music when the playing seat has 1 or 2 cards left; 0 or
                            // 3 and more leave the music as it is.
                            if (nowCardCount <= 2 && nowCardCount > 0)
                            {
                                SoundMgr.Instance.PlayBGAudio("bgm_table_left2");
                            }

                            bottomCom.multiCom.RefreshMultiWithStat(cardChange.stat, basemulti);
                            CardPlayerMgr.Instance.cardPlayRecordList = cardChange.myCardNote;
                            EventCenter.Instance.SendEvent(DDZEventType.ShowRecordCount);
                            canNext = true;
                            break;

                        // The hand ended. This stores the result, resets heads and tips, updates
                        // the left seat's coins, computes the jiabei multiple and starts
                        // GameWinHandler, which sets canNext back at its end.
                        case "game_win":
                            PersonalInfoMgr.Instance.ClearSmilieVoiceCD(true);
                            MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                            canNext = false;
                            ErDouJiesuanMgr.Instance.isKeepWin = false;
                            TableCallGameWin gameWin = (tMsgBody.registerObj as TableCallGameWinPackage).result;
                            MonoSingleton<ErDouManager>.Instance.gameWinData = gameWin;

                            this.myPlayerHead.JiesuanUpdateTitle(gameWin.userTitleInfo.title, UserData.Instance.userName);

                            EventCenter.Instance.SendEvent(DDZEventType.WindowCloseInGame);
                            myPlayerHead.ChangeAiHeadShow(false);
                            leftPlayerHead.ChangeAiHeadShow(false);
                            tipCom.SwitchErdouTipShow(false, false, false, 0);

                            // The left seat's coins come from the second entry of its seat array,
                            // converted to long; a leftSeatId other than 1 or 2 skips the update.
                            switch (ErDouManager.Instance.leftSeatId)
                            {
                                case 1:
                                    leftPlayerHead.ResetPlayerTCoin(System.Convert.ToInt64(gameWin.seat1[1]), false);
                                    break;
                                case 2:
                                    leftPlayerHead.ResetPlayerTCoin(System.Convert.ToInt64(gameWin.seat2[1]), false);
                                    break;
                                default:
                                    break;
                            }

                            int jiabeiMulti = 1;
                            if (ErDouManager.Instance.dizhuSeatId == ErDouManager.Instance.mySeatId)
                            {
                                jiabeiMulti = gameWin.seatmulti[ErDouManager.Instance.mySeatId - 1] * gameWin.seatmulti[ErDouManager.Instance.leftSeatId - 1];
                            }
                            else
                            {
                                jiabeiMulti = gameWin.seatmulti[ErDouManager.Instance.mySeatId - 1] * gameWin.seatmulti[ErDouManager.Instance.dizhuSeatId - 1];
                            }
                            bottomCom.multiCom.RefreshMultiWin(MonoSingleton<ErDouManager>.Instance.gameWinData.publicmulti, MonoSingleton<ErDouManager>.Instance.gameWinData.basemulti, jiabeiMulti);

                            StartCoroutine(GameWinHandler());
                            // The stored jiabei values go back to 1 for the next hand once the
                            // multiplier has been refreshed with this hand's result.
                            ErDouManager.Instance.jiabeiMulti = 1;
                            ErDouManager.Instance.mySeatJiabei = 1;
                            ErDouManager.Instance.leftSeatJiabei = 1;

                            break;

                        // Updates tuoguan and the AI head marks from robots, indexed by seat id
                        // minus one. An entry counts as true if its text, lowercased, is "true",
                        // so a bool true and the string "True" both match.
                        case "rb":
                            TableCallRobot tableregistRobot = (tMsgBody.registerObj as TableCallRbPackage).result;
                            bool mySeatIsRobot = (tableregistRobot.robots[ErDouManager.Instance.mySeatId - 1].ToString().ToLower()) == "true";
                            TuoguanStateSet(mySeatIsRobot);
                            myPlayerHead.ChangeAiHeadShow(mySeatIsRobot);

                            bool leftSeatIsRobot = (tableregistRobot.robots[ErDouManager.Instance.leftSeatId - 1].ToString().ToLower()) == "true";
                            leftPlayerHead.ChangeAiHeadShow(leftSeatIsRobot);

                            canNext = true;
                            break;
                        case "showBaseCard":
                            TableCallShowBaseResult tableCallShowBaseResult = (tMsgBody.registerObj as TableCallShowBaseCardPackage).result;
                            // code 0 means the reveal succeeded, and the cards are shown with the
                            // returned description and multiple; otherwise the result's info text
                            // is shown as a tip. canNext is not changed.
                            if (tableCallShowBaseResult.code == 0)//成功
                            {
                                ShowBaseCardParam showBaseCardParam = new ShowBaseCardParam();
                                showBaseCardParam.bcdesc = tableCallShowBaseResult.bcdesc;
                                showBaseCardParam.bcmulti = tableCallShowBaseResult.bcmulti;
                                SetBaseCardShow(showBaseCardParam);
                            }
                            else
                            {
                                GameCommon.ShowTips(tableCallShowBaseResult.info);
                            }
                            break;
                        // Unknown table_call actions are skipped and the queue keeps going.
                        default:
                            canNext = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Undoes OnEnable. It switches back to hall music and clears the prefabs and isinitfinsh
        /// so Update stops. It destroys all hand card objects and empties mycardslist, so the next
        /// SetCardList builds new cards. UnRegisterFAMMsg is sent only when isTableToTable is
        /// false.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            SoundMgr.Instance.PlayBGAudio("bgm_hall");

            JingdianManager.Instance.UNRegisterMsg();
            if (!SniperAnchorMgr.Instance.isTableToTable)
            {
                //解绑消息
                EventCenter.Instance.SendEvent(DDZEventType.UnRegisterFAMMsg);
            }

            _cardPrefab = null;
            _cardPrefab_M = null;
            isinitfinsh = false;

            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                Object.Destroy(myCardsTran.GetChild(i).gameObject);
            }
            mycardslist.Clear();

            MonoSingleton<ErDouManager>.Instance.inQuene = false;
        }

        /// <summary>
        /// Closes every overlay window that may be open over the table; used before a new match and
        /// when the result is shown.
        /// </summary>
        private void ClearWinds()
        {
            DDZUIMgr.Instance.CloseWindow<UIStartupFundView>();
            DDZUIMgr.Instance.CloseWindow<UIPersonalInfoInGameView>();
            DDZUIMgr.Instance.CloseWindow<DDZSendMagicView>();
            DDZUIMgr.Instance.CloseWindow<DDZMagicSmilesTipView>();
            DDZUIMgr.Instance.CloseWindow<UIBagView>();
            DDZUIMgr.Instance.CloseWindow<UISettingView>();
            DDZUIMgr.Instance.CloseWindow<UIJiesuanErDou>();
            DDZUIMgr.Instance.CloseWindow<UIStoreViewInGame>();
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            UILoadingView.Instance.CloseLoading();
            DDZUIMgr.Instance.CloseWindow<ChatPanelView>();
        }

        private void ClearDatas()
        {
            // Resets the seat fields shared through ErDouManager: seats use 0 while dizhuSeatId
            // and grabCard use -1.
            MonoSingleton<ErDouManager>.Instance.mySeatId = 0;
            MonoSingleton<ErDouManager>.Instance.leftSeatId = 0;
            MonoSingleton<ErDouManager>.Instance.dizhuSeatId = -1;
            MonoSingleton<ErDouManager>.Instance.calledGrab = false;
            MonoSingleton<ErDouManager>.Instance.called = 0;
            MonoSingleton<ErDouManager>.Instance.grabCard = -1;
        }

        /// <summary>
        /// 重连自动返回大厅
        /// </summary>
        private void Reconnect2Lobby_Handler()
        {
            // Does nothing until a table snapshot has been received.
            if (ErDouManager.Instance.tableInfo == null)
                return;
            LobbyMgr.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
        }

        /// <summary>
        /// Rebuilds the table from a snapshot. It hides the supei tip, waits for the match view
        /// with every non-null seat, fills both heads and hides the old hand. It then restores the
        /// state: calling, grabing and playing rebuild the hand, base cards, dizhu mark, tip and
        /// hints. It always ends by refreshing the multiplier and setting canNext true.
        /// </summary>
        private System.Collections.IEnumerator TableinfoHandler(TableInfo _tableInfo)
        {
            Transform supeiTipTran = transform.Find("TipParent/PromptMessage/supeiTip");
            if (supeiTipTran != null)
            {
                supeiTipTran.gameObject.SetActiveEx(false);
            }

            // 显示匹配界面
            List<XLSitInfo> infoList = new List<XLSitInfo>();
            if (_tableInfo.seat1 != null)
            {
                XLSitInfo info = new XLSitInfo();
                info.playerInfo = _tableInfo.seat1;
                infoList.Add(info);
            }
            if (_tableInfo.seat2 != null)
            {
                XLSitInfo info = new XLSitInfo();
                info.playerInfo = _tableInfo.seat2;
                infoList.Add(info);
            }
            if (_tableInfo.seat3 != null)
            {
                XLSitInfo info = new XLSitInfo();
                info.playerInfo = _tableInfo.seat3;
                infoList.Add(info);
            }
            if (_tableInfo.seat4 != null)
            {
                XLSitInfo info = new XLSitInfo();
                info.playerInfo = _tableInfo.seat4;
                infoList.Add(info);
            }

            yield return UIMatchMgr.Instance.ShowMatchView(infoList.ToArray());

            //附加获取用户信息 右上角信息
            myPlayerHead.SetPlayerNormalInfo(MonoSingleton<ErDouManager>.Instance.tableseatDict[MonoSingleton<ErDouManager>.Instance.mySeatId]);
            // The left head is filled only when its uid is positive.
            if (MonoSingleton<ErDouManager>.Instance.tableseatDict[MonoSingleton<ErDouManager>.Instance.leftSeatId].uid > 0)
            {
                leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<ErDouManager>.Instance.tableseatDict[MonoSingleton<ErDouManager>.Instance.leftSeatId]);
            }
            // The old cards are hidden rather than destroyed; SetCardList reuses them by index.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();

            switch (MonoSingleton<ErDouManager>.Instance.tableInfo.stat.state)
            {
                case (int)TableStateType.PRE_START:
                    EventCenter.Instance.SendEvent(DDZEventType.ResetToGoldMatchCountDown);
                    break;
                case (int)TableStateType.QUEUE_ING:
                    topCom.UpdateState(MonoSingleton<ErDouManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<ErDouManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<ErDouManager>.Instance.tableInfo.stat.state);
                    EventCenter.Instance.SendEvent(DDZEventType.ResetToQueueMatchCountdown);
                    break;
                case (int)CallState.CALLING:
                case (int)CallState.GRABING:
                case (int)CallState.PLAYING:
                    EventCenter.Instance.SendEvent(DDZEventType.ResetToQueueMatchCountdown);
                    CardPlayerMgr.Instance.cardPlayRecordList = MonoSingleton<ErDouManager>.Instance.tableInfo.myCardNote;
                    MonoSingleton<ErDouManager>.Instance.topCardTypeId = MonoSingleton<ErDouManager>.Instance.tableInfo.stat.topCardTypeId;
                    EventCenter.Instance.SendEvent(DDZEventType.ShowRecordCount);
                    myoperaCom.UpdateState((int)TableStateType.PLAYING);
                    leftoperaCom.UpdateState((int)TableStateType.PLAYING);
                    topCom.UpdateState(MonoSingleton<ErDouManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<ErDouManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<ErDouManager>.Instance.tableInfo.stat.state);

                    // My hand comes from my seat's card list in the snapshot and is sorted before
                    // SetCardList, so child order matches mycardslist.
                    mycards = MonoSingleton<ErDouManager>.Instance.tableseatDict[MonoSingleton<ErDouManager>.Instance.mySeatId].card;
                    mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
                    List<CardInfo> fullList = new List<CardInfo>();
                    for (int i = 0; i < mycards.Count; i++)
                    {
                        fullList.Add(new CardInfo(mycards[i]));
                    }
                    fullList = CardCommon.GetCardListSorted(fullList);
                    SetCardList(fullList, myCardsTran, mycardslist);
                    // One frame after the hand is built, the cell width jumps to 100. It then
                    // tweens over 0.5 s with OutBack: to narrowSpace when a non-wide screen holds
                    // more than 17 cards, else to wideSpace.
                    yield return null;
                    GridLayoutGroup myCardsGroup = myCardsTran.GetComponent<GridLayoutGroup>();
                    myCardsGroup.cellSize = new Vector2(100, 214);
                    if (mycards.Count > 17 && !GameCommon.IsWideScreen())
                    {
                        DOTween.To(() => myCardsGroup.cellSize, x => myCardsGroup.cellSize = x, narrowSpace, 0.5f).SetEase(Ease.OutBack);
                    }
                    else
                    {
                        DOTween.To(() => myCardsGroup.cellSize, x => myCardsGroup.cellSize = x, wideSpace, 0.5f).SetEase(Ease.OutBack);
                    }

                    ErDouManager.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;
                    myoperaCom.UpdateByTableSeat(MonoSingleton<ErDouManager>.Instance.tableseatDict[MonoSingleton<ErDouManager>.Instance.mySeatId],
                        MonoSingleton<ErDouManager>.Instance.tableInfo.stat.state, _cardPrefab_M);

                    leftoperaCom.UpdateByTableSeat(MonoSingleton<ErDouManager>.Instance.tableseatDict[MonoSingleton<ErDouManager>.Instance.leftSeatId],
                        MonoSingleton<ErDouManager>.Instance.tableInfo.stat.state, _cardPrefab_M);

                    // robot equal to 1 puts my seat back into tuoguan on reconnect.
                    bool myWasRobot = MonoSingleton<ErDouManager>.Instance.tableseatDict[MonoSingleton<ErDouManager>.Instance.mySeatId].robot == 1;
                    TuoguanStateSet(myWasRobot);
                    tipCom.leftSeatCard = MonoSingleton<ErDouManager>.Instance.tableseatDict[MonoSingleton<ErDouManager>.Instance.leftSeatId].card.Count;
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);

                    // With the item on during calling: if showBaseCardState is set, basecardShow
                    // is shown with both seats' played cards grayed and the base multiple;
                    // otherwise the item offer returns. In every other case the stat base cards
                    // are shown the same way.
                    if (MonoSingleton<ErDouManager>.Instance.tableInfo.enableBaseCardItem == 1)  // 开启道具之后的情况
                    {
                        if (MonoSingleton<ErDouManager>.Instance.tableInfo.stat.state == (int)CallState.CALLING)
                        {
                            if (MonoSingleton<ErDouManager>.Instance.tableInfo.showBaseCardState)
                            {
                                topCom.DownCardShow(_tableInfo.basecardShow, false);

                                topCom.CardChangeGray(_tableInfo.seat1.outCards);
                                topCom.CardChangeGray(_tableInfo.seat2.outCards);
                                topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                            }
                            else
                            {
                                topCom.SwitchDownCardShow(false);
                                basecardShow = _tableInfo.basecardShow;
                                _usedBaseCardItem = false;
                                topCom.ShowBaseCardShow(MonoSingleton<ErDouManager>.Instance.tableseatDict[MonoSingleton<ErDouManager>.Instance.mySeatId].baseCardItem);
                            }
                        }
                        else
                        {
                            topCom.DownCardShow(_tableInfo.stat.basecard, false);
                            topCom.CardChangeGray(_tableInfo.seat1.outCards);
                            topCom.CardChangeGray(_tableInfo.seat2.outCards);
                            topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                        }

                    }
                    else
                    {
                        topCom.DownCardShow(_tableInfo.stat.basecard, false);
                        topCom.CardChangeGray(_tableInfo.seat1.outCards);
                        topCom.CardChangeGray(_tableInfo.seat2.outCards);
                        topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                    }



                    MonoSingleton<ErDouManager>.Instance.topcards = _tableInfo.stat.topcard;
                    MonoSingleton<ErDouManager>.Instance.dizhuSeatId = MonoSingleton<ErDouManager>.Instance.tableInfo.stat.dizhu;
                    if (MonoSingleton<ErDouManager>.Instance.dizhuSeatId == MonoSingleton<ErDouManager>.Instance.mySeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(myPlayerHead.dizhumaoPos);
                    }
                    else if (MonoSingleton<ErDouManager>.Instance.dizhuSeatId == MonoSingleton<ErDouManager>.Instance.leftSeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(leftPlayerHead.dizhumaoPos);
                    }


                    if (MonoSingleton<ErDouManager>.Instance.tableInfo.stat.state == (int)CallState.CALLING)
                    {
                        tipCom.SwitchErdouTipShow(true, false, false, 0);
                    }
                    else
                    {
                        topCom.HideBaseCardShow();
                        if (MonoSingleton<ErDouManager>.Instance.dizhuSeatId == MonoSingleton<ErDouManager>.Instance.mySeatId)
                        {
                            tipCom.SwitchErdouTipShow(true, true, true, tipCom.leftSeatCard);
                        }
                        else
                        {
                            tipCom.SwitchErdouTipShow(true, true, false, mycards.Count);
                        }
                    }

                    MonoSingleton<ErDouManager>.Instance.isNewRound = MonoSingleton<ErDouManager>.Instance.tableInfo.stat.topseat == 0 ||
                        MonoSingleton<ErDouManager>.Instance.tableInfo.stat.topseat == MonoSingleton<ErDouManager>.Instance.tableInfo.stat.nowop;
                    // Hints are computed only when the snapshot says it is my turn to follow.
                    // DDZJDCardHelperIE.Tips runs as a coroutine, and its result is read from
                    // allTips after it finishes.
                    if (MonoSingleton<ErDouManager>.Instance.tableInfo.stat.nowop == MonoSingleton<ErDouManager>.Instance.mySeatId && !MonoSingleton<ErDouManager>.Instance.isNewRound)
                    {
                        yield return DDZJDCardHelperIE.Tips(mycards, MonoSingleton<ErDouManager>.Instance.topcards, MonoSingleton<ErDouManager>.Instance.topCardTypeId);
                        tipCard = DDZJDCardHelperIE.allTips;
                    }
                    // Jiabei multiples are restored from the seats only once a dizhu is set.
                    if (MonoSingleton<ErDouManager>.Instance.dizhuSeatId > 0)
                    {
                        bottomCom.multiCom.ReconnectRefreshMultiJiabei(MonoSingleton<ErDouManager>.Instance.tableseatDict);
                    }
                    break;
                default:
                    break;
            }
            bottomCom.multiCom.RefreshMultiWithStat(_tableInfo.stat, _tableInfo.config.basemulti);
            canNext = true;
        }

        private System.Collections.IEnumerator GameReadyHandler(TableCallGameReady gameReady)
        {
            mycards = null;
            if (MonoSingleton<ErDouManager>.Instance.mySeatId == 1)
            {
                mycards = gameReady.cards0;
            }
            else if (MonoSingleton<ErDouManager>.Instance.mySeatId == 2)
            {
                mycards = gameReady.cards1;
            }
            // jizhaeff runs alongside the deal and does not touch canNext.
            int zhaNum = DDZJDCardHelper.FindZhadanNum(mycards);
            StartCoroutine(jizhaeff(zhaNum));
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();

            List<CardInfo> fullList = new List<CardInfo>();
            for (int i = 0; i < mycards.Count; i++)
            {
                fullList.Add(new CardInfo(mycards[i]));
            }
            fullList = CardCommon.GetCardListSorted(fullList);
            mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
            // initShow and grabMark are true, so the grab card is dropped in through MarkCardAni.
            SetCardList(fullList, myCardsTran, mycardslist, true, true);
            yield return null;
            GridLayoutGroup myCardsGroup = myCardsTran.GetComponent<GridLayoutGroup>();
            myCardsGroup.cellSize = new Vector2(100, 214);
            DOTween.To(() => myCardsGroup.cellSize, x => myCardsGroup.cellSize = x, wideSpace, 0.5f).SetEase(Ease.OutBack);

            SoundMgr.Instance.PlayVoice("mopai");
            tipCom.ShowRoomDesc();
            tipCom.leftSeatCard = 17;
            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            CardPlayerMgr.Instance.cardPlayRecordList = gameReady.myCardNote;
            EventCenter.Instance.SendEvent(DDZEventType.ShowRecordCount);
            if (gameReady.firstSeat != MonoSingleton<ErDouManager>.Instance.mySeatId)
            {
                yield return new WaitForSeconds(1);
                canNext = true;
            }
            else
            {
                canNext = true;
            }
        }

        /// <summary>
        /// Waits 0.5 s, shows my jiabei prompt, runs OpreateAll for the left seat with the same
        /// optime and then lets the queue continue.
        /// </summary>
        private System.Collections.IEnumerator StartJiabeiHandler(TableCallStartJiabei startJiabei)
        {
            yield return new WaitForSeconds(0.5f);
            myoperaCom.OpreateStartJiabei(startJiabei.optime);
            leftoperaCom.OpreateAll(startJiabei.optime);
            canNext = true;
        }

        /// <summary>
        /// Shows one seat's jiabei choice and plays its voice. multi 1, 2 and 4 map to BuJiaBei,
        /// JiaBei and ChaoJiJiaBei; other values keep BuJiaBei. On jiabei_end it closes both panels
        /// after 1 s if a 4 was seen, else after 0.5 s, and holds canNext false meanwhile.
        /// </summary>
        private System.Collections.IEnumerator JiabeiEndHandler(TableUserJiaBei userJiaBei)
        {
            string callSound = "";
            TableVoiceHelper.JiaBeiType jiaBeiType = TableVoiceHelper.JiaBeiType.BuJiaBei;
            switch (userJiaBei.multi)
            {
                case 1:
                    jiaBeiType = TableVoiceHelper.JiaBeiType.BuJiaBei;
                    break;
                case 2:
                    jiaBeiType = TableVoiceHelper.JiaBeiType.JiaBei;
                    break;
                case 4:
                    jiaBeiType = TableVoiceHelper.JiaBeiType.ChaoJiJiaBei;
                    break;
                default:
                    break;
            }
            // hasSuperJiabei stays true until the jiabei_end wait reads and clears it, so a 4 from
            // either seat lengthens that wait.
            if (userJiaBei.multi == 4)
            {
                MonoSingleton<ErDouManager>.Instance.hasSuperJiabei = true;
            }
            if (ErDouManager.Instance.mySeatId == userJiaBei.seatId)
            {
                myoperaCom.OutShowJiabei(userJiaBei.multi);
                myPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                callSound = TableVoiceHelper.JiaBei(ErDouManager.Instance.myGender, jiaBeiType);
            }
            else if (ErDouManager.Instance.leftSeatId == userJiaBei.seatId)
            {
                leftoperaCom.OutShowJiabei(userJiaBei.multi);
                leftPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                callSound = TableVoiceHelper.JiaBei(ErDouManager.Instance.leftGender, jiaBeiType);
            }

            if (callSound != null)
            {
                SoundMgr.Instance.PlayVoice(callSound);
            }

            if (userJiaBei.jiabei_end)
            {
                canNext = false;
                if (MonoSingleton<ErDouManager>.Instance.hasSuperJiabei)
                {
                    yield return new WaitForSeconds(1f);
                    MonoSingleton<ErDouManager>.Instance.hasSuperJiabei = false;
                }
                else
                {
                    yield return new WaitForSeconds(0.5f);
                }
                myoperaCom.JiabeiEnd();
                leftoperaCom.JiabeiEnd();
                canNext = true;
            }
        }

        private System.Collections.IEnumerator NextHandler(TableCallNext callNext)
        {
            MonoSingleton<ErDouManager>.Instance.isNewRound = (callNext.stat.topseat == callNext.stat.nowop) || callNext.stat.topseat == 0;
            if (MonoSingleton<ErDouManager>.Instance.isNewRound)
            {
                // A new round lets the card recorder show again and resets its maker when the
                // recorder shows automatically.
                CardPlayerMgr.Instance.cardRecorderCanShow = true;

                if (CardPlayerMgr.Instance.cardPlayerRecorderAutoShow)
                {
                    topCom.cardMakerCom.ResetCardMaker();
                }
            }
            // My own turn uses opTime; the left seat's turn uses seenTime.
            nextTime = 0;
            if (callNext.seatId == ErDouManager.Instance.mySeatId)
            {
                nextTime = callNext.opTime;
            }
            else
            {
                nextTime = callNext.seenTime;
            }

            if (callNext.seatId == MonoSingleton<ErDouManager>.Instance.mySeatId)
            {
                MonoSingleton<ErDouManager>.Instance.isMyOutTurn = true;
                tipIndex = 0;
                TempSetOpTime = System.DateTime.Now;
                if (MonoSingleton<ErDouManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    leftoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(ErDouManager.Instance.isNewRound, nextTime, ErDouManager.Instance.canCatchCardsServer);
                }
                else
                {
                    if (ErDouManager.Instance.canCatchCardsServer == 1)
                    {
                        yield return DDZJDCardHelperIE.Tips(mycards, ErDouManager.Instance.topcards, ErDouManager.Instance.topCardTypeId);
                        tipCard = DDZJDCardHelperIE.allTips;
                    }
                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(ErDouManager.Instance.isNewRound, nextTime, ErDouManager.Instance.canCatchCardsServer);
                }
            }
            else if (callNext.seatId == MonoSingleton<ErDouManager>.Instance.leftSeatId)
            {
                if (MonoSingleton<ErDouManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    myoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OpreateAll(nextTime);
                }
            }
            canNext = true;
        }

        /// <summary>
        /// Plays the end-of-hand sequence and sets canNext at the end. Before the role effects it
        /// waits 1 s, then 1.5 s more when the final top play type is 14, 1.5 s more when the
        /// bullet reward effect is on, and then the result effect delay. Example: type 14, no
        /// bullet effect and chuntian 2 give 1 + 1.5 + 1.1 = 3.6 s.
        /// </summary>
        private System.Collections.IEnumerator GameWinHandler()
        {
            //金币
            ErDouManager.Instance.PlayGameWinGoldFly();
            //结算窗口
            this.ClearWinds();

            bottomCom.UpdateState((int)TableStateType.READY_DOING);
            topCom.ForShowJiesuan();
            TuoguanStateSet(false);
            // Each seat's remaining cards come from cards indexed by seat id minus one; a seat
            // with none gets the dawanla effect on its head instead.
            List<int> myCards = MonoSingleton<ErDouManager>.Instance.gameWinData.cards[MonoSingleton<ErDouManager>.Instance.mySeatId - 1];
            if (myCards != null && myCards.Count > 0)
            {
                myoperaCom.ClearOutCards();
                myoperaCom.OutCardsHandler(myCards, mycardslist, _cardPrefab_M, 0, true);
            }
            else
            {
                JDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", myPlayerHead.fxHeadUiPos, 2f);
            }
            myCards = MonoSingleton<ErDouManager>.Instance.gameWinData.cards[MonoSingleton<ErDouManager>.Instance.leftSeatId - 1];
            if (myCards != null && myCards.Count > 0)
            {
                leftoperaCom.ClearOutCards();
                leftoperaCom.OutCardsHandler(myCards, _cardPrefab_M, 0, true);
            }
            else
            {
                JDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftPlayerHead.fxHeadUiPos, 2f);
            }
            myoperaCom.GrayOutAllCard();
            leftoperaCom.GrayOutAllCard();
            leftPlayerHead.SwitchHeadClick(false);
            myPlayerHead.SwitchHeadClick(false);

            //音乐音效
            bool selfWin = (ErDouManager.Instance.dizhuSeatId == ErDouManager.Instance.mySeatId) == (ErDouManager.Instance.gameWinData.dizhuwin == 1);
            SoundMgr.Instance.MuteBGInTime(6);
            SoundMgr.Instance.PlayBGAudio("bgm_table");
            SoundMgr.Instance.PlayVoice(selfWin ? "victory" : "failure");
            yield return new WaitForSeconds(1);

            //特效
            float delay = 0;
            if (ErDouManager.Instance.gameWinData.stat.topCardTypeId == 14)
            {
                delay = 1.5f;
            }            
            yield return new WaitForSeconds(delay);

            if (BFGetBulletMgr.Instance.showBulletRewardGetEff)
            {
                yield return new WaitForSeconds(1.5f);
            }

            bool selfWin2 = false;
            // The result effect is delayed 1.1 s when chuntian is above 1, else 0.6 s. My side and
            // dizhuwin choose one of four effects, and selfWin2 records whether my side won, for
            // the chuntian voice.
            delay = ErDouManager.Instance.gameWinData.stat.chuntian > 1 ? 1.1f : 0.6f;
            if (ErDouManager.Instance.dizhuSeatId == ErDouManager.Instance.mySeatId)
            {
                if (ErDouManager.Instance.gameWinData.dizhuwin == 1)
                {
                    JDTableFxCtrl.Instance.PlayFx_HML("dizhushengli/dizhushengli.prefab", this.transform, delay);
                    selfWin2 = true;
                }
                else
                {
                    JDTableFxCtrl.Instance.PlayFx_HML("dizhushibai/dizhushibai.prefab", this.transform, delay);
                }
            }
            else
            {
                if (ErDouManager.Instance.gameWinData.dizhuwin == 1)
                {
                    JDTableFxCtrl.Instance.PlayFx_HML("nongminshibai/nongminshibai.prefab", this.transform, delay);
                }
                else
                {
                    JDTableFxCtrl.Instance.PlayFx_HML("nongminshengli/nongminshengli.prefab", this.transform, delay);
                    selfWin2 = true;
                }
            }

            yield return new WaitForSeconds((float)delay);

            // Role effects and ParseMsgGameWin run only after the result effect delay has passed.
            yield return PlayJiesuanEffect(MonoSingleton<ErDouManager>.Instance.gameWinData.roleEffects);
            MonoSingleton<ErDouJiesuanMgr>.Instance.ParseMsgGameWin();

            if (ErDouManager.Instance.gameWinData.stat.chuntian > 1)
            {
                JDTableFxCtrl.Instance.PlayFx_HML("chuntian/chuntian.prefab", this.transform, 2.5f);
                string callSound = TableVoiceHelper.ChunTian(ErDouManager.Instance.myGender, selfWin2);
                if (callSound != null)
                {
                    SoundMgr.Instance.PlayVoice(callSound);
                }
            }

            canNext = true;
        }

        /// <summary>
        /// Refreshes the zha markers on the current card objects without reordering or rebuilding
        /// them. All active children lose the marker first, then every child whose number is in
        /// mycardZhaList gets it, active or not. cardInfoList only sets how many times the clearing
        /// pass repeats.
        /// </summary>
        private void ResetMyCards(List<CardInfo> cardInfoList, Transform ptrans)
        {
            ErDouCardEndgameClickable CardClick;
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                for (int j = 0; j < ptrans.childCount; j++)
                {
                    if (ptrans.GetChild(j).gameObject.activeSelf)
                    {
                        CardClick = ptrans.GetChild(j).GetComponent<ErDouCardEndgameClickable>();
                        CardClick.SetZhaShow(false);
                    }
                }
            }
            for (int i = 0; i < ptrans.childCount; i++)
            {
                CardClick = ptrans.GetChild(i).GetComponent<ErDouCardEndgameClickable>();
                for (int j = 0; j < mycardZhaList.Count; j++)
                {
                    if (CardClick.cardnum == mycardZhaList[j])
                    {
                        CardClick.SetZhaShow(true);
                    }
                }
            }
        }

        /// <summary>
        /// Binds cardInfoList to the children of ptrans in order, reusing existing children and
        /// instantiating missing ones. Pointer listeners go only on new cards under myCardsTran.
        /// Example: 17 children and 20 cards add 3 new ones. Children past the list length are left
        /// as they are. It returns at once if the list or the prefab is null.
        /// </summary>
        private void SetCardList(List<CardInfo> cardInfoList, Transform ptrans, List<ErDouCardEndgameClickable> savelist, bool initShow = true, bool grabMark = false, List<CardInfo> baseCardInfoList = null)
        {
            if (cardInfoList == null || _cardPrefab == null)
            {
                return;
            }
            savelist.Clear();
            ErDouCardEndgameClickable CardClick;
            bool isDizhu = MonoSingleton<ErDouManager>.Instance.mySeatId == MonoSingleton<ErDouManager>.Instance.dizhuSeatId;
            List<int> addBaseCardIndex = new List<int>();
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                if (i < ptrans.childCount)
                {
                    CardClick = ptrans.GetChild(i).GetComponent<ErDouCardEndgameClickable>();
                }
                else
                {
                    Transform cardTran = Object.Instantiate(_cardPrefab, ptrans).transform;
                    cardTran.LocalNormalize();
                    CardClick = cardTran.gameObject.AddComponent<ErDouCardEndgameClickable>();
                    CardClick.transform.Find("Panel").SetTransActive(false);
                    if (ptrans == myCardsTran)
                    {
                        EventTriggerListener.GetListener(CardClick.gameObject).onPointerDown += OnPointerDown_Handler;
                        EventTriggerListener.GetListener(CardClick.gameObject).onPointerUp += OnPointerUp_Handler;
                        EventTriggerListener.GetListener(CardClick.gameObject).onPointerEnter += OnPointerEnter_Handler;
                    }
                }
                savelist.Add(CardClick);
                CardClick.SetCardInfoByNum(cardInfoList[i].ServerNum, initShow);
                CardClick.gameObject.SetActive(true);

                // Without base cards, every card is placed and shown at once. With them, up to
                // three cards matching base card numbers stay hidden and are recorded for
                // AddBaseCards, which also places the other cards after a short wait.
                if (baseCardInfoList == null)
                {
                    CardClick.ResetLocalPosition();
                    CardClick.SetSelected(false);
                    CardClick.transform.Find("Panel").SetTransActive(true);
                }
                else
                {

                    for (int j = 0; j < baseCardInfoList.Count; j++)
                    {
                        // An index is recorded once even if several base numbers match it, and no
                        // more than three indices are kept.
                        if (cardInfoList[i].ServerNum == baseCardInfoList[j].ServerNum && addBaseCardIndex.IndexOf(i) == -1 && addBaseCardIndex.Count < 3)
                        {
                            CardClick.SetSelected(false);
                            CardClick.transform.Find("Panel").SetTransActive(false);
                            addBaseCardIndex.Add(i);
                        }
                    }
                }


                // With grabMark, the grab card's mark appears through MarkCardAni after 0.05 s;
                // without it, the mark is set at once. Every other card's mark is cleared.
                if (grabMark)
                {
                    if (cardInfoList[i].ServerNum == MonoSingleton<ErDouManager>.Instance.grabCard)
                    {
                        StartCoroutine(MarkCardAni(cardInfoList, ptrans, i));
                    }
                    else
                    {
                        CardClick.SetMarkShow(false);
                    }
                }
                else
                {

                    if (cardInfoList[i].ServerNum == MonoSingleton<ErDouManager>.Instance.grabCard)
                    {
                        CardClick.SetMarkShow(true);
                    }
                    else
                    {
                        CardClick.SetMarkShow(false);
                    }
                }

                CardClick.SetDizhuShow(false);
                CardClick.SetZhaShow(false);
            }
            if (baseCardInfoList != null)
            {
                StartCoroutine(AddBaseCards(cardInfoList, ptrans, addBaseCardIndex));
            }

            ptrans.GetChild(ptrans.childCount - 1).GetComponent<ErDouCardEndgameClickable>().SetDizhuShow(isDizhu);

            // Zha markers were cleared card by card above and are set here on every child whose
            // number is in mycardZhaList.
            for (int j = 0; j < ptrans.childCount; j++)
            {
                CardClick = ptrans.GetChild(j).GetComponent<ErDouCardEndgameClickable>();
                for (int k = 0; k < mycardZhaList.Count; k++)
                {
                    if (CardClick.cardnum == mycardZhaList[k])
                    {
                        CardClick.SetZhaShow(true);
                    }
                }
            }

        }

        /// <summary>
        /// After 0.05 s, every card other than markIndex is placed normally. The grab card is
        /// marked and dropped in with a 0.25 s fade from alpha 0. Cards are looked up by child
        /// index, matching cardInfoList order, and pointer input is locked for 1.5 s.
        /// </summary>
        private System.Collections.IEnumerator MarkCardAni(List<CardInfo> cardInfoList, Transform ptrans, int markIndex)
        {
            yield return new WaitForSeconds(0.05f);
            ErDouCardEndgameClickable CardClick;
            for (int a = 0; a < cardInfoList.Count; a++)
            {
                CardClick = ptrans.GetChild(a).GetComponent<ErDouCardEndgameClickable>();
                if (markIndex != a)
                {
                    CardClick.ResetLocalPosition();
                    CardClick.SetSelected(false);
                    CardClick.transform.Find("Panel").SetTransActive(true);
                }
                else
                {
                    CardClick.SetMarkShow(true);
                    CardClick.SetBaseCardAniInitShow();
                    CanvasGroup canvasGroup = CardClick.gameObject.GetOrAddComponent<CanvasGroup>();
                    canvasGroup.alpha = 0;
                    DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 1, 0.25f).SetEase(Ease.Linear);
                    CardClick.SetBaseCardDownAni();
                }
            }
            lockCards = true;
            yield return new WaitForSeconds(1.5f);
            lockCards = false;
        }

        /// <summary>
        /// Same drop-in as MarkCardAni for each index in basecardIndexList, with the other cards
        /// placed normally; pointer input is locked for 1.5 s.
        /// </summary>
        private System.Collections.IEnumerator AddBaseCards(List<CardInfo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
        {
            yield return new WaitForSeconds(0.05f);
            ErDouCardEndgameClickable CardClick;
            for (int a = 0; a < cardInfoList.Count; a++)
            {
                CardClick = ptrans.GetChild(a).GetComponent<ErDouCardEndgameClickable>();
                if (basecardIndexList.IndexOf(a) == -1)
                {
                    CardClick.ResetLocalPosition();
                    CardClick.SetSelected(false);
                    CardClick.transform.Find("Panel").SetTransActive(true);
                }
                else
                {
                    CardClick.SetBaseCardAniInitShow();
                    CanvasGroup canvasGroup = CardClick.gameObject.GetOrAddComponent<CanvasGroup>();
                    canvasGroup.alpha = 0;
                    DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 1, 0.25f).SetEase(Ease.Linear);
                    CardClick.SetBaseCardDownAni();
                }
            }
            lockCards = true;
            yield return new WaitForSeconds(1.5f);
            lockCards = false;
        }

        /// <summary>
        /// Only for the dizhu: scans from the last child down and sets the icon on the first active
        /// card it finds, which is the active card with the highest child index.
        /// </summary>
        private void ResetDizhuIconShow()
        {
            bool isDizhu = MonoSingleton<ErDouManager>.Instance.mySeatId == MonoSingleton<ErDouManager>.Instance.dizhuSeatId;
            if (!isDizhu)
            {
                return;
            }

            for (int i = myCardsTran.childCount - 1; i >= 0; i--)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    myCardsTran.GetChild(i).GetComponent<ErDouCardEndgameClickable>().SetDizhuShow(isDizhu);
                    return;
                }
            }
        }

        /// <summary>
        /// Records the pressed card as the drag start and treats it as entered, so a tap alone
        /// highlights that one card.
        /// </summary>
        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan)
                return;
            idnexCards = go.GetComponent<ErDouCardEndgameClickable>();
            OnPointerEnter_Handler(go, eventData);
        }

        /// <summary>
        /// On release, the highlighted range becomes a selection. The GuideReSelectCards event is
        /// then raised, which this view handles by switching the reselect guide, and the click
        /// sound plays.
        /// </summary>
        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan)
                return;
            setSelectEndStat();
            EventCenter.Instance.SendEvent(DDZEventType.GuideReSelectCards);

            SoundMgr.Instance.PlayVoice("click_cards");
        }

        /// <summary>
        /// Ignored unless a drag started on a hand card; otherwise updates the range end and the
        /// highlight.
        /// </summary>
        void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
        {
            if (idnexCards == null)
                return;
            if (lockCards || tuoguan)
                return;
            endindexCards = go.GetComponent<ErDouCardEndgameClickable>();
            setSelectStat();
        }

        /// <summary>
        /// Turns the dragged range into a selection. Active unselected cards in the inclusive range
        /// are collected, active selected ones there are marked for deselecting, and every card
        /// loses its highlight. If GetStreakList finds a run among the new cards, the selection
        /// becomes exactly that run and all other cards are deselected. Otherwise the range
        /// toggles. Example: dragging over five cards, two of them selected, deselects those two
        /// and selects the other three.
        /// </summary>
        private void setSelectEndStat()
        {
            if (lockCards || tuoguan)
                return;
            if (idnexCards == null || endindexCards == null)
                return;

            List<int> allseletedlist = new List<int>();
            List<int> selectedlist = new List<int>();
            List<int> nCheckedlist = new List<int>();
            int mindex = mycardslist.IndexOf(idnexCards);
            int eindex = mycardslist.IndexOf(endindexCards);
            if (mindex > eindex)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= mindex && i >= eindex)
                    {
                        if (mycardslist[i].gameObject.activeSelf)
                        {
                            if (!mycardslist[i].IsSelected())
                            {
                                allseletedlist.Add(mycardslist[i].cardnum);
                                selectedlist.Add(i);
                            }
                            else
                            {
                                nCheckedlist.Add(i);
                            }
                        }
                    }
                    mycardslist[i].SetSelecting(false);
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= mindex && i <= eindex)
                    {
                        if (mycardslist[i].gameObject.activeSelf)
                        {
                            if (!mycardslist[i].IsSelected())
                            {
                                allseletedlist.Add(mycardslist[i].cardnum);
                                selectedlist.Add(i);
                            }
                            else
                            {
                                nCheckedlist.Add(i);
                            }
                        }
                    }
                    mycardslist[i].SetSelecting(false);
                }
            }

            List<int> linklist = DDZJDCardHelper.GetStreakList(allseletedlist);
            if (linklist != null && linklist.Count > 0)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    mycardslist[i].SetSelected(linklist.IndexOf(mycardslist[i].cardnum) != -1, true);
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (selectedlist.IndexOf(i) != -1)
                        mycardslist[i].SetSelected(true, true);
                    if (nCheckedlist.IndexOf(i) != -1)
                        mycardslist[i].SetSelected(false, true);
                }
            }

            idnexCards = null;
            endindexCards = null;
        }

        /// <summary>
        /// Highlights the inclusive range between the drag start and the current card, in either
        /// direction, and clears the highlight on all other cards. Example: start index 7 and
        /// current index 3 highlight indices 3 to 7.
        /// </summary>
        private void setSelectStat()
        {
            if (tuoguan)
                return;
            if (idnexCards == null || endindexCards == null)
                return;
            int mindex = mycardslist.IndexOf(idnexCards);
            int eindex = mycardslist.IndexOf(endindexCards);
            if (mindex > eindex)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= mindex && i >= eindex)
                    {
                        mycardslist[i].SetSelecting(true);
                    }
                    else
                    {
                        mycardslist[i].SetSelecting(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= mindex && i <= eindex)
                    {
                        mycardslist[i].SetSelecting(true);
                    }
                    else
                    {
                        mycardslist[i].SetSelecting(false);
                    }
                }
            }

        }

        /// <summary>
        /// Shows the bomb count for num 1 to 4. It hides all four counters, gives the matching one
        /// the AnimBombCLong clip, shows it, plays its two particle systems and waits 0.5 s. After
        /// 0.4 s more it hides the container. With num 0 the container is hidden at once; with num
        /// above 4 it is shown empty for 0.4 s.
        /// </summary>
        private System.Collections.IEnumerator jizhaeff(int num)
        {
            zha1Obj.SetActive(false);
            zha2Obj.SetActive(false);
            zha3Obj.SetActive(false);
            zha4Obj.SetActive(false);
            if (num > 0)
            {
                zhaparentObj.SetActive(true);
            }
            else
            {
                zhaparentObj.SetActive(false);
            }
            zha1Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha2Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha3Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha4Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            switch (num)
            {
                case 1:
                    zha1Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 2:
                    zha2Obj.GetComponent<Animation>().clip = zha2Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 3:
                    zha3Obj.GetComponent<Animation>().clip = zha3Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 4:
                    zha4Obj.GetComponent<Animation>().clip = zha4Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                default:
                    break;
            }

            if (num == 1)
            {
                zha1Obj.SetActive(true);
                zha1Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha1Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }
            if (num == 2)
            {
                zha2Obj.SetActive(true);
                zha2Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha2Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }
            if (num == 3)
            {
                zha3Obj.SetActive(true);
                zha3Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha3Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }
            if (num == 4)
            {
                zha4Obj.SetActive(true);
                zha4Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha4Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }

            yield return new WaitForSeconds(0.4f);
            zhaparentObj.SetActive(false);
        }

        /// <summary>
        /// Applies tuoguan to the operating panel and to the flag the pointer handlers read. Every
        /// card is deselected, then grayed when state is true and ungrayed when it is false.
        /// </summary>
        private void TuoguanStateSet(bool state)
        {
            myoperaCom.TuoguanHandler(state);
            tuoguan = state;
            foreach (ErDouCardEndgameClickable item in mycardslist)
            {
                item.SetSelected(false, true);
                item.SetCardGray(state);
            }
        }

        private void ChangeBaseHideCardShow(int isShow)
        {
            // isShow equal to 1 passes true to ChangeDownCardPos; any other value passes false.
            topCom.ChangeDownCardPos(isShow == 1);
        }

        private void UpdateMyChipInfo()
        {
            // My shown coins are the sum of tableChip and chip.
            myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
        }

        /// <summary>
        /// selectedIndex indexes _selectableAllCardGroup as filled by SendCardsHandler. The group's
        /// cards are sent with the current ccrc and the server type that TableManager maps from the
        /// group type.
        /// </summary>
        private void SelectedPlayCard(int selectedIndex)
        {
            TableMsgSender.Instance.SendMsg_PlayCard(CardCommon.ConvertCardInfoList2SeverNumList(_selectableAllCardGroup[selectedIndex].CardList), RoomMgr.Instance.curRoomId, ErDouManager.Instance.tableInfo.tableId, ErDouManager.Instance.mySeatId, ErDouManager.Instance.ccrc, MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(_selectableAllCardGroup[selectedIndex].GroupType));
        }

        /// <summary>
        /// Handles both the SetBaseCardAni event and a successful showBaseCard result. It shows
        /// basecardShow with the given description and multiple, refreshes the multiplier with
        /// bcmulti and sets _usedBaseCardItem so game_start skips the base cards. It does nothing
        /// when basecardShow is empty.
        /// </summary>
        private void SetBaseCardShow(object param)
        {
            ShowBaseCardParam _param = (ShowBaseCardParam)param;
            if (param != null && basecardShow != null && basecardShow.Count > 0)
            {
                _usedBaseCardItem = true;
                topCom.SetBaseCardShow(basecardShow, _param.bcdesc, _param.bcmulti);
                bottomCom.multiCom.RefreshMultiWithGameReady(MonoSingleton<ErDouManager>.Instance.tableInfo.config.basemulti, _param.bcmulti);
            }
        }

        private void ShowScoreboardBtn()
        {
            bottomCom.ShowScoreboardBtn(true);
        }

        private void UpdateDecoratin()
        {
            //外观改编更新
            if (!DecorationMgr.Instance.all_wear_change)
                return;
            // Reached only when all_wear_change is set; refreshes my head, my clock decoration
            // under key 1001 and the top panel's red point.
            myPlayerHead.UpdateMyPlayerDecoratin();
            myoperaCom.tableClock.SetDecoration(1001);
            topCom.Updateredpoint();
        }

    }
}
