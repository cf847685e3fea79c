/*
 * Drives the table screen of a four-seat card game mode: it builds the seat, operating and head
 * components, loads two card prefabs and then replays server messages that Normal4Manager queues
 * in actionList. Update hands at most one message per frame to HandleMessage, and only while
 * canNext is true. Each message branch, or the coroutine it starts, clears canNext while its
 * animation or delay runs and sets it back at the end, so later messages wait for earlier visuals.
 * Server seat ids 1 to 4 are mapped to the local my/left/right/opposite positions and stored on
 * Normal4Manager, and most per-seat arrays are indexed by seat id minus one. The local hand is
 * kept twice: mycards holds server card numbers and mycardslist holds the clickable card
 * components under MyHandCard. Drag selection fills mycardslist, and SendCardsHandler, TipCards
 * and the background mask act on that selection.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using DDZ.Table;
using DDZ.UI;

namespace DDZ.UI
{

    /// <summary>
    /// Overrides the base view's listener, init, enable and disable hooks. initView must run before
    /// OnEnable, because OnEnable reads bottomCom, which initView creates.
    /// </summary>
    public class UITableNormal4 : UITableBaseView
    {
        /// <summary>
        /// Cell sizes for the hand's GridLayoutGroup. wideSpace is 166 by 214 and narrowSpace is
        /// 158 by 214. The narrow size is used when a non-wide screen must fit more than 17 cards.
        /// For example, 20 cards after reconnect on a normal screen tween to narrowSpace, and a
        /// hand that drops to 17 cards after a play switches back to wideSpace.
        /// </summary>
        private Vector2 wideSpace = new Vector2(160 + 6f, 214f);
        private Vector2 narrowSpace = new Vector2(158f, 214f);

        /// <summary>
        /// Both paths are loaded in LoadRes. The first fills _cardPrefab, which SetCardList clones
        /// for the hand. The second fills _cardPrefab_M, which is passed to the operating
        /// components when cards are shown as played.
        /// </summary>
        private const string CARD_PREFAB = "UI/Prefabs/Common/JD/JDCardPrefab.prefab";
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/JD/JDCardOutPrefab.prefab";
        private GameObject _cardPrefab = null;
        private GameObject _cardPrefab_M = null;
        /// <summary>
        /// Full-screen mask button wired in initView; a click may pass the turn and then clears the
        /// hand selection.
        /// </summary>
        private Button btnMaskBg;

        /// <summary>
        /// Parent of the hand card objects; its GridLayoutGroup cellSize sets the spacing between
        /// cards.
        /// </summary>
        private Transform myCardsTran;

        /// <summary>
        /// Card components in the same order as MyHandCard's children, rebuilt by SetCardList. Drag
        /// selection works on indices into this list. Entries can be hidden, which is why most
        /// loops check activeSelf.
        /// </summary>
        List<JDCardEndgameClickable> mycardslist = new List<JDCardEndgameClickable>();

        private List<int> mycards = null;
        /// <summary>
        /// Card numbers returned by FindZhadanList for the current hand; any card whose cardnum is
        /// in it gets SetZhaShow(true).
        /// </summary>
        List<int> mycardZhaList;
        /// <summary>
        /// Cards that SetBaseCardShow draws on the top component; nothing is shown while the list
        /// is empty.
        /// </summary>
        public List<int> basecardShow = new List<int>();
        /// <summary>
        /// Hint groups copied from DDZNormal4CardHelperIE.allTips. TipCards selects the group at
        /// tipIndex and then moves to the next one.
        /// </summary>
        List<List<int>> tipCard;
        int tipIndex = 0;

        // UIViews
        Normal4TopComment topCom;
        Normal4TipComment tipCom;
        Normal4BottomComment bottomCom;
        Normal4MyPlayerComment myoperaCom;
        Normal4RightPlayerComment rightoperaCom;
        Normal4LeftPlayerComment leftoperaCom;
        Normal4OppositePlayerComment oppositeoperaCom;
        /// <summary>
        /// The four head views, created in initView, one per local position: left, right, mine and
        /// opposite.
        /// </summary>
        Normal4HeadPlayerInfo leftPlayerHead;
        Normal4HeadPlayerInfo rightPlayerHead;
        Normal4HeadPlayerInfo myPlayerHead;
        Normal4HeadPlayerInfo oppositePlayerHead;
        /// <summary>
        /// Created in initView with the send positions and then the receive positions of the my,
        /// left, right and opposite heads, in that order.
        /// </summary>
        UIMagicFaceCom magicFaceCom;
        UIDizhuMaoFly dizhuMaoFlyCom;

        /// <summary>
        /// isinitfinsh keeps Update idle until LoadRes has both prefabs. canNext gates
        /// HandleMessage: a message is dequeued only while it is true. tuoguan mirrors my seat's
        /// robot flag and blocks drag selection.
        /// </summary>
        bool isinitfinsh = false;
        bool canNext = false;
        bool tuoguan = false;

        /// <summary>
        /// Choice panel for a play that matches several card groups. SelectedPlayCard sends the
        /// group at the index the panel reports.
        /// </summary>
        SelectDiverseOutCard selectDiverseOutCard;
        List<CardGroup> _selectableAllCardGroup = null;

        /// <summary>
        /// Time stamp taken in NextHandler when my turn starts.
        /// </summary>
        private DateTime TempSetOpTime;

        /// <summary>
        /// Countdown passed to the operating component of the seat to act: opTime for my seat and
        /// seenTime for the others.
        /// </summary>
        int nextTime = 0;


        /// <summary>
        /// Effect controller added in initView.
        /// </summary>
        Normal4TableFxCtrl _jdTableFxCtrl;

        /// <summary>
        /// lockCards is true for 1.5 s after AddBaseCards starts the base card animation, and the
        /// pointer handlers ignore input meanwhile. _usedBaseCardItem turns true once
        /// SetBaseCardShow has drawn base cards.
        /// </summary>
        bool lockCards = false;
        bool _usedBaseCardItem = false;

        #region >>>>> 事件注册
        /// <summary>
        /// Registers every table event handler after the base registrations. Each Register here has
        /// a matching Unregister with the same handler in OnRemoveListener. A new event needs both,
        /// or the handler stays attached after the view is removed.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(UIEventType.UI_TABLE_JD_IN_SUPEI, StartSupei);
            EventCenter.Instance.Register(1310, Reconnect2Lobby_Handler);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_NORMAL4_JIESUAN_RETURN_TABLE, this.ReturnFakeTable); 
            EventCenter.Instance.Register(UIEventType.UI_TABLE_COM_CARD_MAKER_SHOW, ChangeBaseHideCardShow);
            EventCenter.Instance.Register(1100, UpdateMyChipInfo);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, SelectedPlayCard);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_CANT_AFFORD, GuideCantAfford);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SELECT_CARDS, GuideReSelectCards);

            EventCenter.Instance.Register(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SHOW_BF_REWARDS, ShowBFReward);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_BF_GET_FOREVER, BFChatGetForever);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_BF_GET_TRY_OUT, BFChatGetTryOut);

            EventCenter.Instance.Register(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
        }
        /// <summary>
        /// Mirrors OnAddListener one for one, including the two numeric event ids.
        /// </summary>
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_JD_IN_SUPEI, StartSupei);
            EventCenter.Instance.Unregister(1310, Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_NORMAL4_JIESUAN_RETURN_TABLE, this.ReturnFakeTable);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_COM_CARD_MAKER_SHOW, ChangeBaseHideCardShow);
            EventCenter.Instance.Unregister(1100, UpdateMyChipInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, SelectedPlayCard);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_CANT_AFFORD, GuideCantAfford);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SELECT_CARDS, GuideReSelectCards);

            EventCenter.Instance.Unregister(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SHOW_BF_REWARDS, ShowBFReward);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_BF_GET_FOREVER, BFChatGetForever);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_BF_GET_TRY_OUT, BFChatGetTryOut);

            EventCenter.Instance.Unregister(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
        } 
        #endregion
        /// <summary>
        /// Shows the start button again when the UI_JINBIBUZU_CLOSE event arrives.
        /// </summary>
        public void JinbibuzuClose()
        {
            tipCom.startBtn.gameObject.SetActive(true);
        }
        /// <summary>
        /// The null-conditional call keeps the handler harmless if the event fires before initView
        /// has set tableGuide.
        /// </summary>
        private void GuideCantAfford() {
            tableGuide?.SwitchSkipOpGuideShow();
        }
        /// <summary>
        /// Reached through the UI_TABLE_SELECT_CARDS event, which OnPointerUp_Handler sends after
        /// each drag selection.
        /// </summary>
        private void GuideReSelectCards()
        {
            tableGuide?.SwitchReSelectCardsGuideShow();
        }

        TableGuide tableGuide;
        TableBFGetReward tableBFGetReward;

        /// <summary>
        /// Shows the reward panel that initView found under BottomParent and hid at start.
        /// </summary>
        private void ShowBFReward() {
            tableBFGetReward?.ShowReward();
        }
        private void BFChatGetForever() {

        }
        private void BFChatGetTryOut(int countdown) {

        }

        /// <summary>
        /// Builds the scene in a set order. It adds the effect, guide and reward components, turns
        /// off the message handling of the other game-mode managers and turns on Normal4Manager's.
        /// It closes loading and enters the table, then attaches one component per panel and wires
        /// the buttons. Each call to AddComponent adds a new component, so calling initView twice
        /// on the same object would stack duplicates.
        /// </summary>
        public override void initView()
        {
            _jdTableFxCtrl = CommonTools.GetOrAddComponent<Normal4TableFxCtrl>(transform.gameObject);


            tableGuide = CommonTools.GetOrAddComponent<TableGuide>(transform.Find("UITableGuide").gameObject);

            tableBFGetReward = CommonTools.GetOrAddComponent<TableBFGetReward>(transform.Find("BottomParent/UITableGetReward").gameObject);
            tableBFGetReward.gameObject.SetActive(false);
           
            // normal4
            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            // Normal4Manager's messages fill the actionList queue that HandleMessage drains.
            MonoSingleton<Normal4Manager>.Instance.RegisterMsg();
            // common
            Singleton<FriendTableManager>.Instance.UNDYRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
            MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<LWDManager>.Instance.UNRegisterMsg();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<ScenesMgr>.Instance.EnterTable();

            // topCom and bottomCom start in state 10, the same code tipCom gets below when the
            // player is not queued.
            topCom = transform.Find("TopParent").gameObject.AddComponent<Normal4TopComment>();
            topCom.UpdateState(10);
            tipCom = transform.Find("TipParent").gameObject.AddComponent<Normal4TipComment>();
            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<Normal4BottomComment>();
            // Set before Init is called. OnEnable later places this object at the screen's left
            // offset.
            bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
            bottomCom.Init();
            bottomCom.UpdateState(10);
            myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.AddComponent<Normal4MyPlayerComment>();
            rightoperaCom = transform.Find("Operatings/RightPlayer").gameObject.AddComponent<Normal4RightPlayerComment>();
            leftoperaCom = transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<Normal4LeftPlayerComment>();
            oppositeoperaCom = transform.Find("Operatings/OppositePlayer").gameObject.AddComponent<Normal4OppositePlayerComment>();

            leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject.AddComponent<Normal4HeadPlayerInfo>();
            rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject.AddComponent<Normal4HeadPlayerInfo>();
            oppositePlayerHead = transform.Find("OtherHeadParent/OppositePlayer/TableHeadOtherPlayer").gameObject.AddComponent<Normal4HeadPlayerInfo>();
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<Normal4HeadPlayerInfo>();
            myPlayerHead.SetMyPlayerNormalInfo(false);

            // Both the enabled and the disabled play button send the current selection;
            // SendCardsHandler checks whether the play is allowed.
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(() =>
            {
                SendCardsHandler();
            });
            myoperaCom.activeOutCardBtn.onClick.AddListener(() =>
            {
                SendCardsHandler();
            });
            // The hint button cycles through tipCard, so it relies on a hint list computed earlier
            // in NextHandler or on reconnect.
            myoperaCom.unactiveHintBtn.onClick.AddListener(() =>
            {
                TipCards();
            });

            // The panel is prepared and hidden here. The "card" message hides it again once my
            // play is accepted.
            selectDiverseOutCard = CommonTools.GetOrAddComponent<SelectDiverseOutCard>(transform.Find("TableSelectDiverseOutCard").gameObject);
            selectDiverseOutCard.Init();
            selectDiverseOutCard.gameObject.SetActive(false);

            // Tapping the background first stops the guide. Then, only when it is my turn, the
            // round is not new and the server reports canCatchCardsServer as 0, it sends an empty
            // card list as my play. In every case it deselects all hand cards.
            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btnMaskBg, (btn) =>
            {
                tableGuide.ToStopGuide();
                if (MonoSingleton<Normal4Manager>.Instance.isMyOutTurn == true && MonoSingleton<Normal4Manager>.Instance.isNewRound == false && MonoSingleton<Normal4Manager>.Instance.canCatchCardsServer == 0)
                {
                    TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<Normal4Manager>.Instance.tableInfo.tableId, MonoSingleton<Normal4Manager>.Instance.mySeatId, MonoSingleton<Normal4Manager>.Instance.ccrc);
                }
                // An empty hand list stops the handler here, after any pass has been sent.
                if (mycardslist.Count <= 0) return;
                foreach (var card in mycardslist)
                {
                    card.SetSelected(false);
                }
            });

            // On a wide screen only my head is moved to its wide-screen anchor. Otherwise my head
            // and the other three heads and operating panels are moved under the normal-screen
            // anchors.
            if (GameCommon.IsWideScreen())
            {
                myPlayerHead.transform.SetParent(transform.Find("BottomParent/MyPlayerWideScreen"));
            }
            else
            {
                myPlayerHead.transform.SetParent(transform.Find("BottomParent/MyPlayerNormalScreen"));
                leftPlayerHead.transform.parent = transform.Find("OtherHeadParent/LeftNormalScreen");
                rightPlayerHead.transform.parent = transform.Find("OtherHeadParent/RightNormalScreen");
                oppositePlayerHead.transform.parent = transform.Find("OtherHeadParent/OppositeNormalScreen");
                leftoperaCom.transform.parent = transform.Find("Operatings/LeftNormalScreen");
                rightoperaCom.transform.parent = transform.Find("Operatings/RightNormalScreen");
                oppositeoperaCom.transform.parent = transform.Find("Operatings/OppositeNormalScreen");
            }



            // inQuene is cleared by table_info and in OnDisable. When it is false the view shows
            // state 10 with the buy panel open and the down cards hidden. When it is true it shows
            // state 99 while the player waits in the queue.
            if (!MonoSingleton<Normal4Manager>.Instance.inQuene)
            {
                tipCom.UpdateState(10);
                topCom.SwitchDownCardShow(false);
                topCom.fakeTableBuyPanel.ShowPanel(true);
            }
            else
            {
                tipCom.UpdateState(99);
            }

            // Reset to 0 here and set to 1 when table_info or game_ready is handled.
            MonoSingleton<Normal4Manager>.Instance.innerTable = 0;

            magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            magicFaceCom.Init(myPlayerHead.magicSendPos,
                leftPlayerHead.magicSendPos,
                rightPlayerHead.magicSendPos,
                oppositePlayerHead.magicSendPos,
                myPlayerHead.magicGetPos,
                leftPlayerHead.magicGetPos,
                rightPlayerHead.magicGetPos,
                oppositePlayerHead.magicGetPos);
            // Player for the dizhu hat animation, started on game_start and reset by StartSupei.
            dizhuMaoFlyCom = gameObject.AddComponent<UIDizhuMaoFly>();
            myCardsTran = transform.Find("MyHandCard");
            // All four heads start without the robot look; the "rb" message turns it on per seat.
            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);
            oppositePlayerHead.ChangeAiHeadShow(false);
        }

        /// <summary>
        /// Sets tipCom and topCom to state 199 and clears the refund mark on all four heads.
        /// </summary>
        private void ReturnFakeTable()
        {
            tipCom.UpdateState(199);
            topCom.UpdateState(199);
            myPlayerHead.ResetRefund();
            leftPlayerHead.ResetRefund();
            rightPlayerHead.ResetRefund();
            oppositePlayerHead.ResetRefund();
        }
        /// <summary>
        /// Clears the table for a new match. It closes popups and the settlement window, resets
        /// operating panels to state 0 and heads, sets the panels to state 99 and hides the buy
        /// panel. It then clears the seat data in Normal4Manager. With enableBaseCardItem 1 the
        /// down-card display is turned off; with any other value it is turned on.
        /// </summary>
        private void StartSupei(int enableBaseCardItem)
        {
            ClearWinds();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanNormal4>();

            myoperaCom.UpdateState(0);
            leftoperaCom.UpdateState(0);
            rightoperaCom.UpdateState(0);
            oppositeoperaCom.UpdateState(0);

            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            oppositePlayerHead.Reset();
            myPlayerHead.MyHeadReset();

            dizhuMaoFlyCom.Reset();

            tipCom.UpdateState(99);
            bottomCom.UpdateState(99);
            topCom.UpdateState(99);
            topCom.fakeTableBuyPanel.ShowPanel(false);
            topCom.SwitchDownCardShow(!(enableBaseCardItem == 1));
            tipCom.ShowRoomDesc();
            // Runs last, so the panels above are already reset when the seat ids go back to 0.
            ClearDatas();
        }
        /// <summary>
        /// Validates and sends my selection. Only active, selected cards count. The top cards to
        /// beat are ignored on a new round and the top type becomes 0 when there is nothing to
        /// beat. For example, on a new round with a selected pair, tempTopCards is empty,
        /// tempTopCardTypeId is 0 and CanSend only has to accept the pair's own type.
        /// </summary>
        private void SendCardsHandler()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            List<int> tempOutCards = new List<int>();
            foreach (var card in mycardslist)
            {
                if (card.IsSelected() && card.gameObject.activeSelf)
                {
                    tempOutCards.Add(card.cardnum);
                }
            }
            List<int> tempTopCards = MonoSingleton<Normal4Manager>.Instance.isNewRound ? new List<int>() : MonoSingleton<Normal4Manager>.Instance.topcards;
            int tempTopCardTypeId = tempTopCards.Count == 0 ? 0 : MonoSingleton<Normal4Manager>.Instance.topCardTypeId;

            int cardType = 0;
            int deltaTypeValue = 0;
            int cardMaxValue = 0;
            // GetCardType also returns a type delta and a max value through out parameters; only
            // the type is sent with the play.
            cardType = Normal4CardHelper.GetCardType(tempOutCards, out deltaTypeValue, out cardMaxValue);
            // A play that fails the check shows a tip and deselects every card, so the player
            // starts the selection over.
            if (Normal4CardHelper.CanSend(tempOutCards, tempTopCards, cardType, tempTopCardTypeId))
            {
                TableMsgSender.Instance.SendMsg_PlayCard(tempOutCards, MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<Normal4Manager>.Instance.tableInfo.tableId, MonoSingleton<Normal4Manager>.Instance.mySeatId, MonoSingleton<Normal4Manager>.Instance.ccrc, cardType);
            }
            else
            {
                GameCommon.ShowTips("出牌的牌型不符合规则");
                foreach (var card in mycardslist)
                {
                    card.SetSelected(false);
                }
            }
        }

        /// <summary>
        /// Selects the cards of the current hint group. It clears every selection first. For each
        /// number in the group it selects the first active card with that number that is not
        /// already selected. A group holding the same number twice therefore picks two different
        /// cards.
        /// </summary>
        private void TipCards()
        {
            foreach (var card in mycardslist)
            {
                card.SetSelected(false);
            }

            foreach (var cardInfo in tipCard[tipIndex])
            {
                for (int i = 0; i < mycardslist.Count; ++i)
                {
                    if (mycardslist[i].cardnum == cardInfo && mycardslist[i].gameObject.activeSelf && !mycardslist[i].IsSelected())
                    {
                        mycardslist[i].SetSelected(true);
                        break;
                    }
                }
            }
            // Moves to the next hint and wraps: with 3 hint groups the index goes 0, 1, 2, 0.
            // NextHandler resets it to 0 when my turn begins.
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
        /// Runs each time the view is enabled. It adds a UIViewResize component, places the tiaofu
        /// object at the view's left offset and height 145, and stretches the bottom background to
        /// the screen width. It also starts background music and the prefab load, removes the blur,
        /// asks for task info and sets the current play mode.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            gameObject.AddComponent<UIViewResize>();
            var leftX = (transform as RectTransform).offsetMin.x;
            bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(leftX, 145);
            transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 62);

            Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();

            SoundMgr.Instance.PlayBGAudio("bgm_table");
            // Messages stay queued until this coroutine finishes, because Update waits on
            // isinitfinsh.
            StartCoroutine(LoadRes());

            MonoSingleton<ScenesMgr>.Instance.closeBlur(false);

            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
            MonoSingleton<TableManager>.Instance.CurPlayMode = "normal4";
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
        }

        /// <summary>
        /// Loads the two card prefabs one after the other, waiting a frame before each load. The
        /// queue is opened only after both loads have returned. If a load yields no GameObject the
        /// field stays null, and SetCardList then returns without building the hand.
        /// </summary>
        IEnumerator LoadRes()
        {
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), (UnityEngine.Object pref) =>
            {
                _cardPrefab = pref as GameObject;
            }, true);
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject), (UnityEngine.Object pref) =>
            {
                _cardPrefab_M = pref as GameObject;
            }, true);
            isinitfinsh = true;
            canNext = true;
        }

        /// <summary>
        /// Does nothing until LoadRes has finished, then offers the queue one message per frame.
        /// </summary>
        void Update()
        {
            if (isinitfinsh == false) return;
            HandleMessage();
        }

        /// <summary>
        /// Takes the next message only while canNext is true; otherwise the message stays queued. A
        /// message whose Name is neither table_info nor table_call is dequeued and dropped, and
        /// canNext stays true.
        /// </summary>
        public void HandleMessage()
        {
            if (MonoSingleton<Normal4Manager>.Instance.actionList.Count > 0 && canNext)
            {
                TMsgBody action = MonoSingleton<Normal4Manager>.Instance.actionList.Dequeue();
                // A full table snapshot, used on entering or reconnecting. canNext stays false
                // until TableinfoHandler finishes, and inQuene is cleared because the player is
                // now seated.
                if (action.Name.Equals("table_info"))
                {
                    MonoSingleton<Normal4Manager>.Instance.innerTable = 1;
                    canNext = false;
                    MonoSingleton<Normal4Manager>.Instance.inQuene = false;

                    TableInfo tableInfo = ((TableInfoPackage)action.registerObj).result;
                    MonoSingleton<Normal4Manager>.Instance.tableInfo = tableInfo;
                    // callModeGrab chooses between the grab and the score bidding displays and
                    // voices in the "call" branch.
                    MonoSingleton<Normal4Manager>.Instance.callModeGrab = tableInfo.config.grab == 1;

                    // Keeps the first jiabei entry whose userId matches the local user; with no
                    // match the old value stays.
                    for (int i = 0; i < tableInfo.jiabeiInfo.Count; i++)
                    {
                        if (tableInfo.jiabeiInfo[i].userId == UserData.Instance.userId)
                        {
                            MonoSingleton<Normal4Manager>.Instance.myJiabeiInfo = tableInfo.jiabeiInfo[i];
                            break;
                        }
                    }

                    // Built fresh on each snapshot and keyed by seat id 1 to 4, the key the seat
                    // id fields below are looked up with.
                    MonoSingleton<Normal4Manager>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
                    MonoSingleton<Normal4Manager>.Instance.tableseatDict.Add(1, MonoSingleton<Normal4Manager>.Instance.tableInfo.seat1);
                    MonoSingleton<Normal4Manager>.Instance.tableseatDict.Add(2, MonoSingleton<Normal4Manager>.Instance.tableInfo.seat2);
                    MonoSingleton<Normal4Manager>.Instance.tableseatDict.Add(3, MonoSingleton<Normal4Manager>.Instance.tableInfo.seat3);
                    MonoSingleton<Normal4Manager>.Instance.tableseatDict.Add(4, MonoSingleton<Normal4Manager>.Instance.tableInfo.seat4);

                    // Maps the other seats clockwise from mine: right is my seat plus 1, opposite
                    // plus 2 and left plus 3, wrapping 4 back to 1. For example, seat 2 gives
                    // right 3, opposite 4 and left 1. If the user is in none of the four seats,
                    // the ids keep their previous values.
                    if (tableInfo.seat1.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<Normal4Manager>.Instance.mySeatId = 1;
                        MonoSingleton<Normal4Manager>.Instance.rightSeatId = 2;
                        MonoSingleton<Normal4Manager>.Instance.oppositeSeatId = 3;
                        MonoSingleton<Normal4Manager>.Instance.leftSeatId = 4;
                    }
                    else if (tableInfo.seat2.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<Normal4Manager>.Instance.mySeatId = 2;
                        MonoSingleton<Normal4Manager>.Instance.rightSeatId = 3;
                        MonoSingleton<Normal4Manager>.Instance.leftSeatId = 1;
                        MonoSingleton<Normal4Manager>.Instance.oppositeSeatId = 4;
                    }
                    else if (tableInfo.seat3.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<Normal4Manager>.Instance.mySeatId = 3;
                        MonoSingleton<Normal4Manager>.Instance.rightSeatId = 4;
                        MonoSingleton<Normal4Manager>.Instance.leftSeatId = 2;
                        MonoSingleton<Normal4Manager>.Instance.oppositeSeatId = 1;
                    }
                    else if (tableInfo.seat4.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<Normal4Manager>.Instance.mySeatId = 4;
                        MonoSingleton<Normal4Manager>.Instance.rightSeatId = 1;
                        MonoSingleton<Normal4Manager>.Instance.leftSeatId = 3;
                        MonoSingleton<Normal4Manager>.Instance.oppositeSeatId = 2;
                    }

                    // The ids 1001 to 1004 go to the my, left, right and opposite seats in that
                    // order; the clock decorations below use the same ids per position.
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001, MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.mySeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002, MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.leftSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003, MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.rightSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1004, MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.oppositeSeatId]);

                    myoperaCom.tableClock.SetDecoration(1001);
                    leftoperaCom.tableClock.SetDecoration(1002);
                    rightoperaCom.tableClock.SetDecoration(1003);
                    oppositeoperaCom.tableClock.SetDecoration(1004);

                    // Genders are stored per local position, for the voice helpers used by the
                    // call, jiabei and spring-win branches.
                    MonoSingleton<Normal4Manager>.Instance.myGender = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.mySeatId].sex;
                    MonoSingleton<Normal4Manager>.Instance.leftGender = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.leftSeatId].sex;
                    MonoSingleton<Normal4Manager>.Instance.rightGender = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.rightSeatId].sex;
                    MonoSingleton<Normal4Manager>.Instance.oppositeGender = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.oppositeSeatId].sex;

                    // The three card recorder counts come from my seat's data.
                    Singleton<CardPlayerMgr>.Instance.MyDayCardRecorderCount = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.mySeatId].cardNote;
                    Singleton<CardPlayerMgr>.Instance.MyTimeCardRecorderCount = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.mySeatId].cardNoteByTimes;
                    Singleton<CardPlayerMgr>.Instance.MyInfiniteCardRecorderCount = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.mySeatId].cardNoteInfinite;

                    tipCom.ShowRoomDesc();

                    myPlayerHead.SetMySeatInfo();
                    // StartCoroutine runs TableinfoHandler at once up to its first yield, where it
                    // waits for the match view. ccrc is stored right after that.
                    StartCoroutine(TableinfoHandler(tableInfo));
                    MonoSingleton<Normal4Manager>.Instance.ccrc = tableInfo.stat.ccrc;


                    MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
                    // refundCardInfo is indexed by seat id minus 1. Only a true flag changes the
                    // head; my head is called with true and the others with false.
                    if (tableInfo.refundCardInfo != null)
                    {
                        if (tableInfo.refundCardInfo[MonoSingleton<Normal4Manager>.Instance.mySeatId - 1].refundCard == true) myPlayerHead.ShowRefundCard(true);
                        if (tableInfo.refundCardInfo[MonoSingleton<Normal4Manager>.Instance.leftSeatId - 1].refundCard == true) leftPlayerHead.ShowRefundCard(false);
                        if (tableInfo.refundCardInfo[MonoSingleton<Normal4Manager>.Instance.rightSeatId - 1].refundCard == true) rightPlayerHead.ShowRefundCard(false);
                        if (tableInfo.refundCardInfo[MonoSingleton<Normal4Manager>.Instance.oppositeSeatId - 1].refundCard == true) oppositePlayerHead.ShowRefundCard(false);
                    }
                }
                else if (action.Name.Equals("table_call"))
                {
                    // Read from the snapshot's config, so any table_call relies on table_info
                    // having set tableInfo first.
                    int basemulti = MonoSingleton<Normal4Manager>.Instance.tableInfo.config.basemulti;

                    switch (action.ActionName)
                    {
                        // Moves every panel to state 20 and pauses the queue until
                        // GameReadyHandler has laid out the dealt hand. The coin values in tchip
                        // are indexed by seat id minus 1.
                        case "game_ready":// game ready
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);
                            MonoSingleton<Normal4Manager>.Instance.innerTable = 1;
                            MonoSingleton<Normal4Manager>.Instance.inGame = true;
                            topCom.UpdateState(20);
                            bottomCom.UpdateState(20);
                            tipCom.UpdateState(20);
                            myoperaCom.UpdateState(20);
                            leftoperaCom.UpdateState(20);
                            rightoperaCom.UpdateState(20);
                            oppositeoperaCom.UpdateState(20);
                            canNext = false;
                            TableCallGameReady gameReady = ((TableCallGameReadyPackage)action.registerObj).result;
                            myPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<Normal4Manager>.Instance.mySeatId - 1]);
                            leftPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<Normal4Manager>.Instance.leftSeatId - 1], false);
                            rightPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<Normal4Manager>.Instance.rightSeatId - 1], false);
                            oppositePlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<Normal4Manager>.Instance.oppositeSeatId - 1], false);

                            topCom.HideBaseCardShow();
                            // A new deal clears robot mode, so my cards are enabled and no longer
                            // grayed.
                            TuoguanStateSet(false);

                            StartCoroutine(GameReadyHandler(gameReady));

                            MonoSingleton<TableManager>.Instance.CurPlayMode = "normal4";
                            MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
                            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;

                            break;
                        case "next":// next
                            // Stores the server's turn state first. calledGrab becomes true once
                            // the call value is 1 or more, and topcards holds what the next play
                            // must beat.
                            canNext = false;
                            TableCallNext callNext = ((TableCallNextPackage)action.registerObj).result;
                            MonoSingleton<Normal4Manager>.Instance.ccrc = callNext.stat.ccrc;
                            MonoSingleton<Normal4Manager>.Instance.called = callNext.stat.call;
                            MonoSingleton<Normal4Manager>.Instance.calledGrab = MonoSingleton<Normal4Manager>.Instance.called >= 1;
                            MonoSingleton<Normal4Manager>.Instance.canCatchCardsServer = callNext.canCatchCards;
                            MonoSingleton<Normal4Manager>.Instance.topcards = callNext.stat.topcard;
                            // At state 15 the bidding prompt is shown inline and the queue resumes
                            // at once. At state 20, NextHandler runs and sets canNext itself. For
                            // any other state the queue resumes at once.
                            if (callNext.stat.state == 15)
                            {
                                // In state 15 my seat gets the bidding controls with the
                                // countdown, while another seat only shows its countdown.
                                int opTime = callNext.opTime;
                                if (callNext.seatId == MonoSingleton<Normal4Manager>.Instance.mySeatId)
                                {
                                    myoperaCom.OpreateCall(opTime);
                                }
                                else if (callNext.seatId == MonoSingleton<Normal4Manager>.Instance.leftSeatId)
                                {
                                    leftoperaCom.OpreateAll(opTime);
                                }
                                else if (callNext.seatId == MonoSingleton<Normal4Manager>.Instance.rightSeatId)
                                {
                                    rightoperaCom.OpreateAll(opTime);
                                }
                                else if (callNext.seatId == MonoSingleton<Normal4Manager>.Instance.oppositeSeatId)
                                {
                                    oppositeoperaCom.OpreateAll(opTime);
                                }
                                // The multiplier display follows every state-15 turn.
                                bottomCom.multiCom.RefreshMultiWithStat(callNext.stat, basemulti, "");
                                canNext = true;
                            }
                            else if (callNext.stat.state == 20)
                            {
                                StartCoroutine(NextHandler(callNext));
                            }
                            else
                            {
                                canNext = true;
                            }

                            break;
                        case "call":// call
                            // A negative call value is treated as 0 for the voice only, so -1
                            // picks the same voice as a call of 0. The raw value still goes to
                            // OutShowGrab or OutShowCall. This branch leaves canNext true, so the
                            // next message runs on the next frame.
                            TableCallCAll call = ((TableCallCAllPackage)action.registerObj).result;

                            int oneCall = (call.call >= 0) ? call.call : 0;
                            string oneCallAudio = "";
                            // In grab mode the voice takes only whether the call is 1. In score
                            // mode it takes the call value itself. Both voices also take the
                            // running called count.
                            if (MonoSingleton<Normal4Manager>.Instance.callModeGrab)
                            {
                                if (call.seatId == MonoSingleton<Normal4Manager>.Instance.mySeatId)
                                {
                                    myoperaCom.OutShowGrab(call.call);
                                    oneCallAudio = TableVoiceHelper.QiangDiZhu(MonoSingleton<Normal4Manager>.Instance.myGender, oneCall == 1, MonoSingleton<Normal4Manager>.Instance.called);
                                }
                                else if (call.seatId == MonoSingleton<Normal4Manager>.Instance.leftSeatId)
                                {
                                    leftoperaCom.OutShowGrab(call.call);
                                    oneCallAudio = TableVoiceHelper.QiangDiZhu(MonoSingleton<Normal4Manager>.Instance.leftGender, oneCall == 1, MonoSingleton<Normal4Manager>.Instance.called);
                                }
                                else if (call.seatId == MonoSingleton<Normal4Manager>.Instance.rightSeatId)
                                {
                                    rightoperaCom.OutShowGrab(call.call);
                                    oneCallAudio = TableVoiceHelper.QiangDiZhu(MonoSingleton<Normal4Manager>.Instance.rightGender, oneCall == 1, MonoSingleton<Normal4Manager>.Instance.called);
                                }
                                else if (call.seatId == MonoSingleton<Normal4Manager>.Instance.oppositeSeatId)
                                {
                                    oppositeoperaCom.OutShowGrab(call.call);
                                    oneCallAudio = TableVoiceHelper.QiangDiZhu(MonoSingleton<Normal4Manager>.Instance.oppositeGender, oneCall == 1, MonoSingleton<Normal4Manager>.Instance.called);
                                }
                            }
                            else
                            {
                                if (call.seatId == MonoSingleton<Normal4Manager>.Instance.mySeatId)
                                {
                                    myoperaCom.OutShowCall(call.call);
                                    oneCallAudio = TableVoiceHelper.JiaoFen(MonoSingleton<Normal4Manager>.Instance.myGender, oneCall, MonoSingleton<Normal4Manager>.Instance.called);
                                }
                                else if (call.seatId == MonoSingleton<Normal4Manager>.Instance.leftSeatId)
                                {
                                    leftoperaCom.OutShowCall(call.call);
                                    oneCallAudio = TableVoiceHelper.JiaoFen(MonoSingleton<Normal4Manager>.Instance.leftGender, oneCall, MonoSingleton<Normal4Manager>.Instance.called);
                                }
                                else if (call.seatId == MonoSingleton<Normal4Manager>.Instance.rightSeatId)
                                {
                                    rightoperaCom.OutShowCall(call.call);
                                    oneCallAudio = TableVoiceHelper.JiaoFen(MonoSingleton<Normal4Manager>.Instance.rightGender, oneCall, MonoSingleton<Normal4Manager>.Instance.called);
                                }
                                else if (call.seatId == MonoSingleton<Normal4Manager>.Instance.oppositeSeatId)
                                {
                                    oppositeoperaCom.OutShowCall(call.call);
                                    oneCallAudio = TableVoiceHelper.JiaoFen(MonoSingleton<Normal4Manager>.Instance.oppositeGender, oneCall, MonoSingleton<Normal4Manager>.Instance.called);
                                }
                            }
                            // No sound plays when the voice helper returns null.
                            if (oneCallAudio != null)
                            {
                                SoundMgr.Instance.PlayVoice(oneCallAudio);
                            }

                            break;
                        // Reveals the base cards and hands them to the dizhu seat. This branch
                        // does not clear canNext, so the hat animation and base card animation
                        // play while later messages continue.
                        case "game_start":// game start


                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);
                            TableCallGameStart gameStart = ((TableCallGameStartPackage)action.registerObj).result;
                            MonoSingleton<Normal4Manager>.Instance.ccrc = gameStart.stat.ccrc;

                            // Stored before the branches below compare it with the local seat ids.
                            MonoSingleton<Normal4Manager>.Instance.dizhuSeatId = gameStart.stat.dizhu;
                            List<int> dizhucardsone = gameStart.stat.basecard;

                            myoperaCom.UpdateState(30);
                            leftoperaCom.UpdateState(30);
                            rightoperaCom.UpdateState(30);
                            oppositeoperaCom.UpdateState(30);

                            // true here shows the base cards with the game-start effect; the
                            // reconnect path passes false.
                            topCom.DownCardShow(dizhucardsone, true);
                            topCom.ShowBaseCardMultiInfo(gameStart.stat.bcdesc, gameStart.stat.bcmulti);

                            // The voice helper gets my gender and the base cards even when another
                            // seat is the dizhu.
                            string oneKaidipaiVoice = TableVoiceHelper.KaiDiPai(MonoSingleton<Normal4Manager>.Instance.myGender, dizhucardsone, true);
                            if (oneKaidipaiVoice != null)
                            {
                                SoundMgr.Instance.PlayVoice(oneKaidipaiVoice);
                            }

                            if (MonoSingleton<Normal4Manager>.Instance.dizhuSeatId == MonoSingleton<Normal4Manager>.Instance.mySeatId)
                            {
                                if (!GameCommon.IsWideScreen())
                                    myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;

                                List<CardInfo> basecardInfoList = new List<CardInfo>();
                                for (int i = 0; i < dizhucardsone.Count; i++)
                                {
                                    basecardInfoList.Add(new CardInfo(dizhucardsone[i]));
                                }
                                basecardInfoList = CardCommon.GetCardListSorted(basecardInfoList, false);

                                List<CardInfo> itemInfoList = new List<CardInfo>();

                                // Appends in place, so the bomb list and the redrawn hand include
                                // the base cards.
                                for (int i = 0; i < dizhucardsone.Count; i++)
                                {
                                    mycards.Add(dizhucardsone[i]);
                                }
                                for (int i = 0; i < mycards.Count; i++)
                                {
                                    itemInfoList.Add(new CardInfo(mycards[i]));
                                }
                                itemInfoList = CardCommon.GetCardListSorted(itemInfoList, false);
                                mycardZhaList = Normal4CardHelper.FindZhadanList(mycards);
                                // initShow is false, and the base card list lets SetCardList leave
                                // those cards for AddBaseCards to animate.
                                SetCardList(itemInfoList, myCardsTran, mycardslist, false, basecardInfoList);
                                dizhuMaoFlyCom.PlayDizhumaoFly(myPlayerHead.dizhumaoPos, "normal4", MonoSingleton<Normal4Manager>.Instance.dizhuSeatId);
                            }
                            else
                            {
                                // For another dizhu seat only that seat's displayed count changes,
                                // from the 25 set at deal time to 33.
                                if (gameStart.stat.dizhu == MonoSingleton<Normal4Manager>.Instance.leftSeatId)
                                {
                                    tipCom.leftSeatCard = 33;
                                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                                    dizhuMaoFlyCom.PlayDizhumaoFly(leftPlayerHead.dizhumaoPos, "normal4", MonoSingleton<Normal4Manager>.Instance.dizhuSeatId);
                                }
                                else if (gameStart.stat.dizhu == MonoSingleton<Normal4Manager>.Instance.rightSeatId)
                                {
                                    tipCom.rightSeatCard = 33;
                                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                                    dizhuMaoFlyCom.PlayDizhumaoFly(rightPlayerHead.dizhumaoPos, "normal4", MonoSingleton<Normal4Manager>.Instance.dizhuSeatId);
                                }
                                else if (gameStart.stat.dizhu == MonoSingleton<Normal4Manager>.Instance.oppositeSeatId)
                                {
                                    tipCom.oppositeSeatCard = 33;
                                    oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
                                    dizhuMaoFlyCom.PlayDizhumaoFly(oppositePlayerHead.dizhumaoPos, "normal4", MonoSingleton<Normal4Manager>.Instance.dizhuSeatId);
                                }
                            }

                            bottomCom.multiCom.RefreshMultiWithStat(gameStart.stat, basemulti, "");

                            // The card recorder list is replaced and its views are told to
                            // refresh.
                            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameStart.myCardNote;
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);

                            break;
                        // The queue waits until StartJiabeiHandler shows the jiabei controls after
                        // its 0.5 s delay.
                        case "start_jiabei":// start_jiabei
                            canNext = false;
                            TableCallStartJiabei startJiabei = ((TableCallStartJiabeiPackage)action.registerObj).result;
                            StartCoroutine(StartJiabeiHandler(startJiabei));
                            break;
                        // JiabeiEndHandler runs synchronously up to its first yield. On the last
                        // jiabei that first part sets canNext to false, so the queue pauses until
                        // its delay ends. The seat's multiplier is stored before
                        // RefreshMultiJiabei reads it.
                        case "user_jiabei":// user_jiabei
                            TableUserJiaBei userJiaBei = ((TableUserJiaBeiPackage)action.registerObj).result;
                            StartCoroutine(JiabeiEndHandler(userJiaBei));

                            if (userJiaBei.seatId == MonoSingleton<Normal4Manager>.Instance.mySeatId)
                            {
                                MonoSingleton<Normal4Manager>.Instance.mySeatJiabei = userJiaBei.multi;
                            }
                            else if (userJiaBei.seatId == MonoSingleton<Normal4Manager>.Instance.leftSeatId)
                            {
                                MonoSingleton<Normal4Manager>.Instance.leftSeatJiabei = userJiaBei.multi;
                            }
                            else if (userJiaBei.seatId == MonoSingleton<Normal4Manager>.Instance.rightSeatId)
                            {
                                MonoSingleton<Normal4Manager>.Instance.rightSeatJiabei = userJiaBei.multi;
                            }
                            else if (userJiaBei.seatId == MonoSingleton<Normal4Manager>.Instance.oppositeSeatId)
                            {
                                MonoSingleton<Normal4Manager>.Instance.oppositeSeatJiabei = userJiaBei.multi;
                            }
                            bottomCom.multiCom.RefreshMultiJiabei();
                            break;
                        // A played hand. The queue pauses while the display updates, and then
                        // resumes at the end of this branch. isNewRound is true when the last top
                        // seat is the seat now to act or there is no top seat. For example,
                        // topseat 3 and nowop 3 means everyone else passed, so a new round begins.
                        case "card":// card
                            canNext = false;
                            MonoSingleton<Normal4Manager>.Instance.isMyOutTurn = false;
                            TableCallCard tableCallCard = ((TableCallCardPackage)action.registerObj).result;
                            MonoSingleton<Normal4Manager>.Instance.ccrc = tableCallCard.stat.ccrc;
                            MonoSingleton<Normal4Manager>.Instance.topCardTypeId = tableCallCard.topCardTypeId;
                            MonoSingleton<Normal4Manager>.Instance.isNewRound = tableCallCard.stat.topseat == tableCallCard.stat.nowop || tableCallCard.stat.topseat == 0;
                            // Cards played by the dizhu seat are grayed in the top base card
                            // display.
                            if (tableCallCard.seatId == MonoSingleton<Normal4Manager>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(tableCallCard.cards);
                            }
                            int cardLeftNum = 0;
                            // For my seat the server hand replaces mycards, and the bomb list is
                            // rebuilt from it before the played cards are shown. mycardslist is
                            // passed to OutCardsHandler together with the played cards.
                            if (tableCallCard.seatId == MonoSingleton<Normal4Manager>.Instance.mySeatId)
                            {
                                mycards = tableCallCard.handCards;
                                cardLeftNum = mycards.Count;
                                mycardZhaList = Normal4CardHelper.FindZhadanList(mycards);

                                myoperaCom.ClearOutCards();
                                myoperaCom.OutCardsHandler(tableCallCard.cards, mycardslist, _cardPrefab_M, MonoSingleton<Normal4Manager>.Instance.topCardTypeId, false, tableCallCard.issvr);

                                ResetDizhuIconShow();


                                // At 17 cards or fewer the hand goes back to the wide spacing. At
                                // 18 or more the current spacing stays.
                                if (tableCallCard.handCards.Count <= 17)
                                    myCardsTran.GetComponent<GridLayoutGroup>().cellSize = wideSpace;

                                List<CardInfo> mycardInfoList = new List<CardInfo>();
                                for (int i = 0; i < mycards.Count; i++)
                                {
                                    mycardInfoList.Add(new CardInfo(mycards[i]));
                                }
                                mycardInfoList = CardCommon.GetCardListSorted(mycardInfoList, false);

                                // Only the bomb marks are refreshed; the card objects are not
                                // rebuilt.
                                ResetMyCards(mycardInfoList, myCardsTran);


                                // Hides the choice panel and tells listeners the pass button was
                                // clicked.
                                selectDiverseOutCard.gameObject.SetActive(false);

                                myoperaCom.ShowLastCardsVoice(mycards.Count);
                                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLICK_PASS_BTN);
                            }
                            else if (tableCallCard.seatId == MonoSingleton<Normal4Manager>.Instance.leftSeatId)
                            {
                                leftoperaCom.ClearOutCards();
                                leftoperaCom.OutCardsHandler(tableCallCard.cards, _cardPrefab_M, MonoSingleton<Normal4Manager>.Instance.topCardTypeId);



                                tipCom.leftSeatCard = tableCallCard.handCards.Count;
                                cardLeftNum = tipCom.leftSeatCard;
                                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);

                                Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Clear();
                                for (int i = 0; i < tableCallCard.outCards.Count; i++)
                                {
                                    List<CardInfo> itemcards = CardCommon.ConvertServerNumList2CardInfoList(tableCallCard.outCards[i]);
                                    Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Add(itemcards);
                                }

                            }
                            else if (tableCallCard.seatId == MonoSingleton<Normal4Manager>.Instance.rightSeatId)
                            {
                                rightoperaCom.ClearOutCards();
                                rightoperaCom.OutCardsHandler(tableCallCard.cards, _cardPrefab_M, MonoSingleton<Normal4Manager>.Instance.topCardTypeId);



                                tipCom.rightSeatCard = tableCallCard.handCards.Count;
                                cardLeftNum = tipCom.rightSeatCard;
                                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);

                                Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Clear();
                                for (int i = 0; i < tableCallCard.outCards.Count; i++)
                                {
                                    List<CardInfo> itemcards = CardCommon.ConvertServerNumList2CardInfoList(tableCallCard.outCards[i]);
                                    Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Add(itemcards);
                                }
                            }
                            else if (tableCallCard.seatId == MonoSingleton<Normal4Manager>.Instance.oppositeSeatId)
                            {
                                oppositeoperaCom.ClearOutCards();
                                oppositeoperaCom.OutCardsHandler(tableCallCard.cards, _cardPrefab_M, MonoSingleton<Normal4Manager>.Instance.topCardTypeId);


                                tipCom.oppositeSeatCard = tableCallCard.handCards.Count;
                                cardLeftNum = tipCom.oppositeSeatCard;
                                oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);

                                Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Clear();
                                for (int i = 0; i < tableCallCard.outCards.Count; i++)
                                {
                                    List<CardInfo> itemcards = CardCommon.ConvertServerNumList2CardInfoList(tableCallCard.outCards[i]);
                                    Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Add(itemcards);
                                }
                            }

                            // Plays the low-cards music when the seat that just played holds 1 or
                            // 2 cards. A count of 0, or a seat id matching no local seat, leaves
                            // cardLeftNum at 0 and plays nothing.
                            if (cardLeftNum <= 2 && cardLeftNum > 0)
                                SoundMgr.Instance.PlayBGAudio("bgm_table_left2", false, true);

                            bottomCom.multiCom.RefreshMultiWithStat(tableCallCard.stat, basemulti, "");

                            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = tableCallCard.myCardNote;
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);

                            canNext = true;
                            break;
                        // Settlement. It stores the win data, updates titles and head coins,
                        // computes my multiplier for the display and starts GameWinHandler. The
                        // queue stays paused until GameWinHandler ends.
                        case "game_win":// game win
                            Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                            MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                            canNext = false;
                            MonoSingleton<Normal4JiesuanMgr>.Instance.isKeepWin = false;
                            TableCallGameWin gameWin = ((TableCallGameWinPackage)action.registerObj).result;
                            MonoSingleton<Normal4Manager>.Instance.gameWinData = gameWin;
                            myPlayerHead.JiesuanUpdateTitle(gameWin.userTitleInfo.title, UserData.Instance.userName);
                            EventCenter.Instance.SendEvent(2109);
                            myPlayerHead.ChangeAiHeadShow(false);
                            leftPlayerHead.ChangeAiHeadShow(false);
                            rightPlayerHead.ChangeAiHeadShow(false);
                            oppositePlayerHead.ChangeAiHeadShow(false);

                            // Each seat field from seat1 to seat4 holds the coins at index 1. The
                            // seat id of each local position chooses which field that head reads.
                            // My head is not updated here.
                            switch (MonoSingleton<Normal4Manager>.Instance.leftSeatId)
                            {
                                case 1:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat1[1]), false);
                                    break;
                                case 2:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat2[1]), false);
                                    break;
                                case 3:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat3[1]), false);
                                    break;
                                case 4:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat4[1]), false);
                                    break;
                            }
                            switch (MonoSingleton<Normal4Manager>.Instance.rightSeatId)
                            {
                                case 1:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat1[1]), false);
                                    break;
                                case 2:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat2[1]), false);
                                    break;
                                case 3:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat3[1]), false);
                                    break;
                                case 4:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat4[1]), false);
                                    break;
                            }
                            switch (MonoSingleton<Normal4Manager>.Instance.oppositeSeatId)
                            {
                                case 1:
                                    oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat1[1]), false);
                                    break;
                                case 2:
                                    oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat2[1]), false);
                                    break;
                                case 3:
                                    oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat3[1]), false);
                                    break;
                                case 4:
                                    oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat4[1]), false);
                                    break;
                            }

                            int selfLose = 1;
                            if (MonoSingleton<Normal4Manager>.Instance.dizhuSeatId == MonoSingleton<Normal4Manager>.Instance.mySeatId)
                            {
                                selfLose = gameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.mySeatId - 1]
                                                * (gameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.leftSeatId - 1]
                                                    + gameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.rightSeatId - 1]
                                                    + gameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.oppositeSeatId - 1]);
                            }
                            else
                            {
                                selfLose = gameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.mySeatId - 1] * gameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.dizhuSeatId - 1];
                            }
                            bottomCom.multiCom.RefreshMultiWin(MonoSingleton<Normal4Manager>.Instance.gameWinData.publicmulti, MonoSingleton<Normal4Manager>.Instance.gameWinData.basemulti, selfLose);

                            StartCoroutine(GameWinHandler());

                            // Jiabei multipliers go back to 1 for the next game. GameWinHandler
                            // has already run to its first wait and does not read them.
                            MonoSingleton<Normal4Manager>.Instance.jiabeiMulti = 1;
                            MonoSingleton<Normal4Manager>.Instance.mySeatJiabei = 1;
                            MonoSingleton<Normal4Manager>.Instance.leftSeatJiabei = 1;
                            MonoSingleton<Normal4Manager>.Instance.rightSeatJiabei = 1;
                            MonoSingleton<Normal4Manager>.Instance.oppositeSeatJiabei = 1;
                            break;
                        // Robot flags per seat, indexed by seat id minus 1. A flag counts as on
                        // when its text is "true" in any letter case. My flag also sets tuoguan,
                        // which grays the hand and blocks drag selection.
                        case "rb":// rb
                            TableCallRobot rbdata = ((TableCallRbPackage)action.registerObj).result;

                            bool isMyHeadAI = rbdata.robots[MonoSingleton<Normal4Manager>.Instance.mySeatId - 1].ToString().ToLower() == "true";
                            TuoguanStateSet(isMyHeadAI);
                            myPlayerHead.ChangeAiHeadShow(isMyHeadAI);

                            bool isLeftHeadAI = rbdata.robots[MonoSingleton<Normal4Manager>.Instance.leftSeatId - 1].ToString().ToLower() == "true";
                            leftPlayerHead.ChangeAiHeadShow(isLeftHeadAI);

                            bool isRightHeadAI = rbdata.robots[MonoSingleton<Normal4Manager>.Instance.rightSeatId - 1].ToString().ToLower() == "true";
                            rightPlayerHead.ChangeAiHeadShow(isRightHeadAI);

                            bool isOppositeHeadAI = rbdata.robots[MonoSingleton<Normal4Manager>.Instance.oppositeSeatId - 1].ToString().ToLower() == "true";
                            oppositePlayerHead.ChangeAiHeadShow(isOppositeHeadAI);

                            canNext = true;
                            break;
                        // The base card result does not change canNext. Code 0 draws the base
                        // cards with the returned description and multiplier; any other code shows
                        // the server's info text.
                        case "showBaseCard":
                            TableCallShowBaseCardPackage baseCardPk = ((TableCallShowBaseCardPackage)action.registerObj);
                            TableCallShowBaseResult pkResult = baseCardPk.result;
                            if (pkResult.code == 0)
                            {
                                ShowBaseCardParam param = new ShowBaseCardParam
                                {
                                    bcdesc = pkResult.bcdesc,
                                    bcmulti = pkResult.bcmulti,
                                };

                                SetBaseCardShow(param);
                            }
                            else
                            {
                                GameCommon.ShowTips(pkResult.info);
                            }
                            break;
                        // An unknown action name is skipped and the queue carries on.
                        default:
                            canNext = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Stops the table music and Normal4Manager's messages, and sends the leave-scene event
        /// unless the move is table to table. It drops the prefab references, destroys every hand
        /// card object and empties mycardslist. OnEnable loads the prefabs again through LoadRes.
        /// </summary>
        protected override void OnDisable()
        {

            base.OnDisable();
            SoundMgr.Instance.PlayBGAudio("bgm_hall");
            MonoSingleton<Normal4Manager>.Instance.UNRegisterMsg();
            if (!Singleton<SniperAnchorMgr>.Instance.isTableToTable)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LEAVE_SCENE);
            }
            _cardPrefab = null;
            _cardPrefab_M = null;
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                Destroy(myCardsTran.GetChild(i).gameObject);
            }
            mycardslist.Clear();
            MonoSingleton<Normal4Manager>.Instance.inQuene = false;
        }

        /// <summary>
        /// Closes the popups that may be open over the table; StartSupei and GameWinHandler call
        /// it.
        /// </summary>
        private void ClearWinds()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>();
        }
        /// <summary>
        /// Seat ids go to 0 but the dizhu seat goes to -1, so a check of my seat against the dizhu
        /// seat is false while no seat is assigned.
        /// </summary>
        private void ClearDatas()
        {
            MonoSingleton<Normal4Manager>.Instance.mySeatId = 0;
            MonoSingleton<Normal4Manager>.Instance.leftSeatId = 0;
            MonoSingleton<Normal4Manager>.Instance.rightSeatId = 0;
            MonoSingleton<Normal4Manager>.Instance.oppositeSeatId = 0;
            MonoSingleton<Normal4Manager>.Instance.dizhuSeatId = -1;
            MonoSingleton<Normal4Manager>.Instance.calledGrab = false;
            MonoSingleton<Normal4Manager>.Instance.called = 0;
        }

        /// <summary>
        /// Opens the lobby only if a snapshot has been received; before the first table_info the
        /// event is ignored.
        /// </summary>
        private void Reconnect2Lobby_Handler()
        {
            if (MonoSingleton<Normal4Manager>.Instance.tableInfo == null)
                return;
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
        }


        /// <summary>
        /// Rebuilds the table from a snapshot. It waits for the match view with the non-empty
        /// seats, fills the heads and clears the hand. For states 15, 18 and 20 it restores cards,
        /// counts, dizhu marks, hints and multipliers. State 99 only moves the panels. State 10 and
        /// any other state skip both. In every case it refreshes the multiplier display and reopens
        /// the queue.
        /// </summary>
        IEnumerator TableinfoHandler(TableInfo _tableInfo)
        {
            List<XLSitInfo> tempSitArr = new List<XLSitInfo>();
            if (_tableInfo.seat1 != null)
            {
                XLSitInfo itemSit = new XLSitInfo();
                itemSit.playerInfo = _tableInfo.seat1;
                tempSitArr.Add(itemSit);
            }
            if (_tableInfo.seat2 != null)
            {
                XLSitInfo itemSit = new XLSitInfo();
                itemSit.playerInfo = _tableInfo.seat2;
                tempSitArr.Add(itemSit);
            }
            if (_tableInfo.seat3 != null)
            {
                XLSitInfo itemSit = new XLSitInfo();
                itemSit.playerInfo = _tableInfo.seat3;
                tempSitArr.Add(itemSit);
            }
            if (_tableInfo.seat4 != null)
            {
                XLSitInfo itemSit = new XLSitInfo();
                itemSit.playerInfo = _tableInfo.seat4;
                tempSitArr.Add(itemSit);
            }

            // The match view gets one entry per non-null seat, in seat order 1 to 4.
            yield return Singleton<UIMatchMgr>.Instance.ShowMatchView(tempSitArr.ToArray());

            myPlayerHead.SetPlayerNormalInfo(MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.mySeatId]);
            // My head is always filled; another head only when its seat has a uid above 0.
            if (MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.rightSeatId].uid > 0)
            {
                rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.rightSeatId]);
            }
            if (MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.leftSeatId].uid > 0)
            {
                leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.leftSeatId]);
            }
            if (MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.oppositeSeatId].uid > 0)
            {
                oppositePlayerHead.SetPlayerNormalInfo(MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.oppositeSeatId]);
            }


            // Old hand objects are hidden rather than destroyed; SetCardList reuses them by index.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();


            switch (MonoSingleton<Normal4Manager>.Instance.tableInfo.stat.state)
            {
                case 99:
                    topCom.UpdateState(MonoSingleton<Normal4Manager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<Normal4Manager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<Normal4Manager>.Instance.tableInfo.stat.state);
                    break;
                // States 15, 18 and 20 share one restore path; the panels receive the snapshot's
                // state code itself.
                case 15:
                case 18:
                case 20:
                    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = MonoSingleton<Normal4Manager>.Instance.tableInfo.myCardNote;
                    MonoSingleton<Normal4Manager>.Instance.topCardTypeId = MonoSingleton<Normal4Manager>.Instance.tableInfo.stat.topCardTypeId;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);

                    myoperaCom.UpdateState(30);
                    leftoperaCom.UpdateState(30);
                    rightoperaCom.UpdateState(30);
                    oppositeoperaCom.UpdateState(30);

                    topCom.UpdateState(MonoSingleton<Normal4Manager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<Normal4Manager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<Normal4Manager>.Instance.tableInfo.stat.state);

                    // The hand and its bomb list come from my seat's data in the snapshot.
                    mycards = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.mySeatId].card;
                    mycardZhaList = Normal4CardHelper.FindZhadanList(mycards);

                    List<CardInfo> mycardInfoList = new List<CardInfo>();
                    for (int i = 0; i < mycards.Count; i++)
                    {
                        mycardInfoList.Add(new CardInfo(mycards[i]));
                    }

                    mycardInfoList = CardCommon.GetCardListSorted(mycardInfoList, false);
                    SetCardList(mycardInfoList, myCardsTran, mycardslist);

                    //下一帧再设置牌列间距，否则牌不会被排列顺序（会重叠）
                    yield return null;
                    // The spacing starts at 100 by 214 and tweens over 0.5 s. A non-wide screen
                    // with more than 17 cards goes to narrowSpace; every other case goes to
                    // wideSpace. For example, 20 cards on a wide screen still end at wideSpace.
                    GridLayoutGroup myCardsGroup = myCardsTran.GetComponent<GridLayoutGroup>();
                    myCardsGroup.cellSize = new Vector2(100, 214);
                    if (mycards.Count > 17 && !GameCommon.IsWideScreen())
                        DOTween.To(() => myCardsGroup.cellSize, x => myCardsGroup.cellSize = x, narrowSpace, 0.5f).SetEase(Ease.OutBack);
                    else
                        DOTween.To(() => myCardsGroup.cellSize, x => myCardsGroup.cellSize = x, wideSpace, 0.5f).SetEase(Ease.OutBack);

                    // Stored before the operating panels are rebuilt from each seat's data.
                    MonoSingleton<Normal4Manager>.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;
                    myoperaCom.UpdateByTableSeat(MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.mySeatId], MonoSingleton<Normal4Manager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    leftoperaCom.UpdateByTableSeat(MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.leftSeatId], MonoSingleton<Normal4Manager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    rightoperaCom.UpdateByTableSeat(MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.rightSeatId], MonoSingleton<Normal4Manager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    oppositeoperaCom.UpdateByTableSeat(MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.oppositeSeatId], MonoSingleton<Normal4Manager>.Instance.tableInfo.stat.state, _cardPrefab_M);

                    // The snapshot marks a robot seat with 1; for my seat this sets robot mode the
                    // same way as the "rb" message.
                    bool isMyHeadAI = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.mySeatId].robot == 1;
                    TuoguanStateSet(isMyHeadAI);

                    // The other seats' counts are taken from their card lists in the snapshot.
                    tipCom.leftSeatCard = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.rightSeatId].card.Count;
                    tipCom.oppositeSeatCard = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.oppositeSeatId].card.Count;
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                    oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);



                    topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);

                    MonoSingleton<Normal4Manager>.Instance.topcards = _tableInfo.stat.topcard;

                    // Exactly one head gets the dizhu tag; a dizhu id matching no local seat tags
                    // none.
                    MonoSingleton<Normal4Manager>.Instance.dizhuSeatId = MonoSingleton<Normal4Manager>.Instance.tableInfo.stat.dizhu;
                    if (MonoSingleton<Normal4Manager>.Instance.dizhuSeatId == MonoSingleton<Normal4Manager>.Instance.mySeatId)
                    {
                        myPlayerHead.ShowDiZhuTag(true);
                    }
                    else if (MonoSingleton<Normal4Manager>.Instance.dizhuSeatId == MonoSingleton<Normal4Manager>.Instance.leftSeatId)
                    {
                        leftPlayerHead.ShowDiZhuTag(true);
                    }
                    else if (MonoSingleton<Normal4Manager>.Instance.dizhuSeatId == MonoSingleton<Normal4Manager>.Instance.rightSeatId)
                    {
                        rightPlayerHead.ShowDiZhuTag(true);
                    }
                    else if (MonoSingleton<Normal4Manager>.Instance.dizhuSeatId == MonoSingleton<Normal4Manager>.Instance.oppositeSeatId)
                    {
                        oppositePlayerHead.ShowDiZhuTag(true);
                    }
                    // Down cards are shown without the game-start effect. The dizhu's played cards
                    // are then grayed, chosen by the server seat number rather than the local
                    // position.
                    topCom.DownCardShow(_tableInfo.stat.basecard, false);
                    if (MonoSingleton<Normal4Manager>.Instance.dizhuSeatId == 1)
                    {
                        topCom.CardChangeGray(_tableInfo.seat1.outCards);
                    }
                    else if (MonoSingleton<Normal4Manager>.Instance.dizhuSeatId == 2)
                    {
                        topCom.CardChangeGray(_tableInfo.seat2.outCards);
                    }
                    else if (MonoSingleton<Normal4Manager>.Instance.dizhuSeatId == 3)
                    {
                        topCom.CardChangeGray(_tableInfo.seat3.outCards);
                    }
                    else if (MonoSingleton<Normal4Manager>.Instance.dizhuSeatId == 4)
                    {
                        topCom.CardChangeGray(_tableInfo.seat4.outCards);
                    }


                    // Same rule as the "card" message: a new round when no top seat is set or the
                    // top seat is the seat to act.
                    MonoSingleton<Normal4Manager>.Instance.isNewRound = MonoSingleton<Normal4Manager>.Instance.tableInfo.stat.topseat == 0 || MonoSingleton<Normal4Manager>.Instance.tableInfo.stat.topseat == MonoSingleton<Normal4Manager>.Instance.tableInfo.stat.nowop;


                    // Hints are computed only when it is my turn to beat a play. The nested
                    // coroutine is awaited before allTips is read.
                    if (MonoSingleton<Normal4Manager>.Instance.tableInfo.stat.nowop == MonoSingleton<Normal4Manager>.Instance.mySeatId && !MonoSingleton<Normal4Manager>.Instance.isNewRound)
                    {
                        yield return DDZNormal4CardHelperIE.Tips(mycards, MonoSingleton<Normal4Manager>.Instance.topcards, MonoSingleton<Normal4Manager>.Instance.topCardTypeId);
                        tipCard = DDZNormal4CardHelperIE.allTips;
                    }

                    // The jiabei multipliers are restored only when a dizhu is known.
                    if (MonoSingleton<Normal4Manager>.Instance.dizhuSeatId > 0)
                    {
                        bottomCom.multiCom.ReconnectRefreshMultiJiabei(MonoSingleton<Normal4Manager>.Instance.tableseatDict);
                    }
                    break;
                case 10:
                    break;
            }

            // Runs for every state, including 10 and unlisted ones, before the queue reopens.
            bottomCom.multiCom.RefreshMultiWithStat(_tableInfo.stat, _tableInfo.config.basemulti, "");
            canNext = true;
        }

        /// <summary>
        /// Lays out the dealt hand. Seats 1 to 4 take cards0 to cards3. Old card objects are hidden
        /// and reused, the hand is sorted with its bomb list, and after one frame the spacing
        /// tweens from 100 to wideSpace. This path always ends at wideSpace, unlike the reconnect
        /// path.
        /// </summary>
        IEnumerator GameReadyHandler(TableCallGameReady gameReady)
        {
            mycards = null;
            if (MonoSingleton<Normal4Manager>.Instance.mySeatId == 1)
            {
                mycards = gameReady.cards0;
            }
            else if (MonoSingleton<Normal4Manager>.Instance.mySeatId == 2)
            {
                mycards = gameReady.cards1;
            }
            else if (MonoSingleton<Normal4Manager>.Instance.mySeatId == 3)
            {
                mycards = gameReady.cards2;
            }
            else if (MonoSingleton<Normal4Manager>.Instance.mySeatId == 4)
            {
                mycards = gameReady.cards3;
            }
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();

            List<CardInfo> mycardInfoList = new List<CardInfo>();
            for (int i = 0; i < mycards.Count; i++)
            {
                mycardInfoList.Add(new CardInfo(mycards[i]));
            }

            mycardInfoList = CardCommon.GetCardListSorted(mycardInfoList, false);
            mycardZhaList = Normal4CardHelper.FindZhadanList(mycards);
            SetCardList(mycardInfoList, myCardsTran, mycardslist);

            yield return null;
            GridLayoutGroup myCardsGroup = myCardsTran.GetComponent<GridLayoutGroup>();
            myCardsGroup.cellSize = new Vector2(100, 214);
            DOTween.To(() => myCardsGroup.cellSize, x => myCardsGroup.cellSize = x, wideSpace, 0.5f).SetEase(Ease.OutBack);


            SoundMgr.Instance.PlayVoice("mopai");

            tipCom.ShowRoomDesc();
            // Each other seat shows 25 cards at deal time; game_start raises the dizhu seat's
            // count.
            tipCom.leftSeatCard = 25;
            tipCom.rightSeatCard = 25;
            tipCom.oppositeSeatCard = 25;
            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
            oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);

            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameReady.myCardNote;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);

            if (gameReady.firstSeat != MonoSingleton<Normal4Manager>.Instance.mySeatId)
            {
                yield return new WaitForSeconds(1f);

                canNext = true;
            }
            else
            {
                canNext = true;
            }
        }

        /// <summary>
        /// Waits 0.5 s, shows the jiabei choice with its countdown for my seat and the countdown
        /// for the others, then reopens the queue.
        /// </summary>
        IEnumerator StartJiabeiHandler(TableCallStartJiabei startJiabei)
        {
            yield return new WaitForSeconds(0.5f);
            myoperaCom.OpreateStartJiabei(startJiabei.optime);
            leftoperaCom.OpreateAll(startJiabei.optime);
            rightoperaCom.OpreateAll(startJiabei.optime);
            oppositeoperaCom.OpreateAll(startJiabei.optime);
            canNext = true;
        }
        /// <summary>
        /// Shows one seat's jiabei choice and voice. multi 1 maps to BuJiaBei, 2 to JiaBei and 4 to
        /// ChaoJiJiaBei. Any other value keeps BuJiaBei. A 4 sets hasSuperJiabei, which lengthens
        /// the closing wait.
        /// </summary>
        IEnumerator JiabeiEndHandler(TableUserJiaBei userJiaBei)
        {
            string jiabeiAudio = "";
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

            if (userJiaBei.multi == 4)
            {
                MonoSingleton<Normal4Manager>.Instance.hasSuperJiabei = true;
            }

            // Seats are checked in the order mine, right, left, opposite; a seat id that matches
            // none leaves the voice empty.
            if (MonoSingleton<Normal4Manager>.Instance.mySeatId == userJiaBei.seatId)
            {
                myoperaCom.OutShowJiabei(userJiaBei.multi);
                myPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                jiabeiAudio = TableVoiceHelper.JiaBei(MonoSingleton<Normal4Manager>.Instance.myGender, jiaBeiType);
            }
            else if (MonoSingleton<Normal4Manager>.Instance.rightSeatId == userJiaBei.seatId)
            {
                rightoperaCom.OutShowJiabei(userJiaBei.multi);
                rightPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                jiabeiAudio = TableVoiceHelper.JiaBei(MonoSingleton<Normal4Manager>.Instance.rightGender, jiaBeiType);
            }
            else if (MonoSingleton<Normal4Manager>.Instance.leftSeatId == userJiaBei.seatId)
            {
                leftoperaCom.OutShowJiabei(userJiaBei.multi);
                leftPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                jiabeiAudio = TableVoiceHelper.JiaBei(MonoSingleton<Normal4Manager>.Instance.leftGender, jiaBeiType);
            }
            else if (MonoSingleton<Normal4Manager>.Instance.oppositeSeatId == userJiaBei.seatId)
            {
                oppositeoperaCom.OutShowJiabei(userJiaBei.multi);
                oppositePlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                jiabeiAudio = TableVoiceHelper.JiaBei(MonoSingleton<Normal4Manager>.Instance.oppositeGender, jiaBeiType);
            }

            if (jiabeiAudio != null)
            {
                SoundMgr.Instance.PlayVoice(jiabeiAudio);
            }

            // On the last jiabei the queue pauses 1 s if any seat chose 4 this game, otherwise 0.5
            // s. Then hasSuperJiabei is cleared, every panel's jiabei display ends, and the queue
            // reopens.
            if (userJiaBei.jiabei_end)
            {
                canNext = false;
                if (MonoSingleton<Normal4Manager>.Instance.hasSuperJiabei)
                {
                    yield return new WaitForSeconds(1f);
                    MonoSingleton<Normal4Manager>.Instance.hasSuperJiabei = false;
                }
                else
                {
                    yield return new WaitForSeconds(.5f);
                }
                myoperaCom.JiabeiEnd();
                leftoperaCom.JiabeiEnd();
                rightoperaCom.JiabeiEnd();
                oppositeoperaCom.JiabeiEnd();
                canNext = true;
            }
        }

        /// <summary>
        /// Handles a state-20 turn. It decides whether a new round starts, picks the countdown for
        /// the seat to act, and on a new round waits 0.5 s before clearing everyone's played cards.
        /// It then starts the acting seat's turn display and reopens the queue at the end.
        /// </summary>
        IEnumerator NextHandler(TableCallNext callNext)
        {

            // On a new round the card recorder may be shown, and it resets when auto-show is on.
            MonoSingleton<Normal4Manager>.Instance.isNewRound = callNext.stat.topseat == callNext.stat.nowop || callNext.stat.topseat == 0;
            if (MonoSingleton<Normal4Manager>.Instance.isNewRound == true)
            {
                Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;

                if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow)
                {
                    topCom.cardMakerCom.ResetCardMaker();
                }
            }
            nextTime = 0;
            if (callNext.seatId == MonoSingleton<Normal4Manager>.Instance.mySeatId)
            {
                nextTime = callNext.opTime;
            }
            else
            {
                nextTime = callNext.seenTime;
            }

            // On my turn the hint index is reset and the turn start time is stored before any
            // wait, so the mask button's pass check sees isMyOutTurn at once.
            if (callNext.seatId == MonoSingleton<Normal4Manager>.Instance.mySeatId)
            {
                MonoSingleton<Normal4Manager>.Instance.isMyOutTurn = true;
                tipIndex = 0;
                TempSetOpTime = DateTime.Now;
                if (MonoSingleton<Normal4Manager>.Instance.isNewRound == true)
                {
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<Normal4Manager>.Instance.isNewRound, nextTime, MonoSingleton<Normal4Manager>.Instance.canCatchCardsServer);
                }
                else
                {
                    // Hints are computed only when canCatchCardsServer is 1. With 0 the old
                    // tipCard list stays, and a tap on the mask sends a pass.
                    if (MonoSingleton<Normal4Manager>.Instance.canCatchCardsServer == 1)
                    {
                        yield return DDZNormal4CardHelperIE.Tips(mycards, MonoSingleton<Normal4Manager>.Instance.topcards, MonoSingleton<Normal4Manager>.Instance.topCardTypeId);
                        tipCard = DDZNormal4CardHelperIE.allTips;
                    }
                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<Normal4Manager>.Instance.isNewRound, nextTime, MonoSingleton<Normal4Manager>.Instance.canCatchCardsServer);
                }
            }
            else if (callNext.seatId == MonoSingleton<Normal4Manager>.Instance.leftSeatId)
            {
                if (MonoSingleton<Normal4Manager>.Instance.isNewRound == true)
                {
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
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
            else if (callNext.seatId == MonoSingleton<Normal4Manager>.Instance.rightSeatId)
            {
                if (MonoSingleton<Normal4Manager>.Instance.isNewRound == true)
                {
                    yield return new WaitForSeconds(0.5f);
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OpreateAll(nextTime);
                }
            }
            else if (callNext.seatId == MonoSingleton<Normal4Manager>.Instance.oppositeSeatId)
            {
                if (MonoSingleton<Normal4Manager>.Instance.isNewRound == true)
                {
                    yield return new WaitForSeconds(0.5f);
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    rightoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    oppositeoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    oppositeoperaCom.ClearOutCards();
                    oppositeoperaCom.OpreateAll(nextTime);
                }
            }
            canNext = true;
        }

        /// <summary>
        /// Plays the settlement in a set order. It runs the gold fly, closes popups and shows every
        /// seat's remaining hand face up, or a 2 s effect on a seat with no cards left. It then
        /// grays all hands, disables head clicks and plays the win or lose sound. After timed waits
        /// it plays the role effect, then the settlement effects, then parses the win data and
        /// plays the spring effect. canNext becomes true only at the end.
        /// </summary>
        IEnumerator GameWinHandler()
        {
            MonoSingleton<Normal4Manager>.Instance.PlayGameWinGoldFly();
            ClearWinds();
            bottomCom.UpdateState(199);
            topCom.ForShowJiesuan();
            TuoguanStateSet(false);
            // cards is indexed by seat id minus 1; a null or empty entry means the seat has no
            // cards left.
            List<int> itemcarddata = MonoSingleton<Normal4Manager>.Instance.gameWinData.cards[MonoSingleton<Normal4Manager>.Instance.mySeatId - 1];
            if (itemcarddata != null && itemcarddata.Count > 0)
            {
                myoperaCom.ClearOutCards();
                myoperaCom.OutCardsHandler(itemcarddata, mycardslist, _cardPrefab_M, 0, true, 1);
            }
            else
            {
                Normal4TableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", myPlayerHead.fxHeadUiPos, 2);
            }
            itemcarddata = MonoSingleton<Normal4Manager>.Instance.gameWinData.cards[MonoSingleton<Normal4Manager>.Instance.rightSeatId - 1];
            if (itemcarddata != null && itemcarddata.Count > 0)
            {
                rightoperaCom.ClearOutCards();
                rightoperaCom.OutCardsHandler(itemcarddata, _cardPrefab_M, 0, true);
            }
            else
            {
                Normal4TableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightPlayerHead.fxHeadUiPos, 2);
            }
            itemcarddata = MonoSingleton<Normal4Manager>.Instance.gameWinData.cards[MonoSingleton<Normal4Manager>.Instance.leftSeatId - 1];
            if (itemcarddata != null && itemcarddata.Count > 0)
            {
                leftoperaCom.ClearOutCards();
                leftoperaCom.OutCardsHandler(itemcarddata, _cardPrefab_M, 0, true);
            }
            else
            {
                Normal4TableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftPlayerHead.fxHeadUiPos, 2);
            }
            itemcarddata = MonoSingleton<Normal4Manager>.Instance.gameWinData.cards[MonoSingleton<Normal4Manager>.Instance.oppositeSeatId - 1];
            if (itemcarddata != null && itemcarddata.Count > 0)
            {
                oppositeoperaCom.ClearOutCards();
                oppositeoperaCom.OutCardsHandler(itemcarddata, _cardPrefab_M, 0, true);
            }
            else
            {
                Normal4TableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", oppositePlayerHead.fxHeadUiPos, 2);
            }
            myoperaCom.GrayOutAllCard();
            leftoperaCom.GrayOutAllCard();
            rightoperaCom.GrayOutAllCard();
            oppositeoperaCom.GrayOutAllCard();


            leftPlayerHead.SwitchHeadClick(false);
            rightPlayerHead.SwitchHeadClick(false);
            oppositePlayerHead.SwitchHeadClick(false);
            myPlayerHead.SwitchHeadClick(false);

            bool isMyWin = MonoSingleton<Normal4Manager>.Instance.dizhuSeatId == MonoSingleton<Normal4Manager>.Instance.mySeatId == (MonoSingleton<Normal4Manager>.Instance.gameWinData.dizhuwin == 1);

            SoundMgr.Instance.MuteBGInTime(6);
            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);
            SoundMgr.Instance.PlayVoice(isMyWin ? "victory" : "failure");

            // The waits add up. There is 1 s first, then 1.5 s more when the final top type id is
            // 14, and 1.5 s more while the bullet reward effect flag is on.
            yield return new WaitForSeconds(1f);

            //每局结算时炸弹/王炸的特效
            float delayShowAfter = 0f;
            if (MonoSingleton<Normal4Manager>.Instance.gameWinData.stat.topCardTypeId == 14)
            {
                delayShowAfter = 1.5f;
            }
            yield return new WaitForSeconds(delayShowAfter);

            if(Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                yield return new WaitForSeconds(1.5f);
            }

            bool selfWin = false;
            // The result effect runs 1.1 s when chuntian is above 1 and 0.6 s otherwise. The
            // coroutine then waits the same time.
            float waitTime = MonoSingleton<Normal4Manager>.Instance.gameWinData.stat.chuntian > 1 ? 1.1f : 0.6f;
            // Picks one of four result effects from my role and dizhuwin and sets selfWin for the
            // spring voice.
            if (MonoSingleton<Normal4Manager>.Instance.dizhuSeatId == MonoSingleton<Normal4Manager>.Instance.mySeatId)
            {
                if (MonoSingleton<Normal4Manager>.Instance.gameWinData.dizhuwin == 1)
                {
                    Normal4TableFxCtrl.Instance.PlayFx_HML("dizhushengli/dizhushengli.prefab", this.transform, waitTime);
                    selfWin = true;
                }
                else
                {
                    Normal4TableFxCtrl.Instance.PlayFx_HML("dizhushibai/dizhushibai.prefab", this.transform, waitTime);
                }
            }
            else
            {
                if (MonoSingleton<Normal4Manager>.Instance.gameWinData.dizhuwin == 1)
                {
                    Normal4TableFxCtrl.Instance.PlayFx_HML("nongminshibai/nongminshibai.prefab", this.transform, waitTime);
                }
                else
                {
                    Normal4TableFxCtrl.Instance.PlayFx_HML("nongminshengli/nongminshengli.prefab", this.transform, waitTime);
                    selfWin = true;
                }
            }
            yield return new WaitForSeconds(waitTime);



            yield return PlayJiesuanEffect(MonoSingleton<Normal4Manager>.Instance.gameWinData.roleEffects);

            MonoSingleton<Normal4JiesuanMgr>.Instance.ParseMsgGameWin();

            // Only when chuntian is above 1 does the 2.5 s spring effect and its voice play, after
            // the settlement data has been parsed.
            if (MonoSingleton<Normal4Manager>.Instance.gameWinData.stat.chuntian > 1)
            {
                Normal4TableFxCtrl.Instance.PlayFx_HML("chuntian/chuntian.prefab", this.transform, 2.5f);
                string chuntianAudio = TableVoiceHelper.ChunTian(MonoSingleton<Normal4Manager>.Instance.myGender, selfWin);
                if (chuntianAudio != null)
                {
                    SoundMgr.Instance.PlayVoice(chuntianAudio);
                }
            }

            canNext = true;
        }

        /// <summary>
        /// Refreshes bomb marks on cards already laid out. Marks are cleared on the active
        /// children, then set on every child whose cardnum is in mycardZhaList, hidden ones
        /// included. Card faces and order are not touched.
        /// </summary>
        private void ResetMyCards(List<CardInfo> cardInfoList, Transform ptrans)
        {
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                for (int j = 0; j < ptrans.childCount; j++)
                {
                    if (ptrans.GetChild(j).gameObject.activeSelf)
                    {
                        JDCardEndgameClickable jDCard = ptrans.GetChild(j).GetComponent<JDCardEndgameClickable>();
                        jDCard.SetZhaShow(false);
                    }
                }
            }
            for (int k = 0; k < ptrans.childCount; k++)
            {
                JDCardEndgameClickable jDCard = ptrans.GetChild(k).GetComponent<JDCardEndgameClickable>();
                for (int s = 0; s < mycardZhaList.Count; s++)
                {
                    if (jDCard.cardnum == mycardZhaList[s])
                    {
                        jDCard.SetZhaShow(true);
                    }
                }
            }
        }


        /// <summary>
        /// Fills ptrans with one card per entry and records them in savelist. Existing children are
        /// reused by index and new ones are cloned from _cardPrefab. It does nothing when the list
        /// is null or the prefab is not loaded. Children beyond the list length are left as they
        /// are, so callers hide them first. Pointer listeners are attached only when a card is
        /// cloned under myCardsTran, so a reused card keeps the ones it already has.
        /// </summary>
        private void SetCardList(List<CardInfo> cardInfoList, Transform ptrans, List<JDCardEndgameClickable> savelist, bool initShow = true, List<CardInfo> baseCardInfoList = null)
        {
            if (cardInfoList == null || _cardPrefab == null)
            {
                return;
            }
            savelist.Clear();
            bool showDizhu = MonoSingleton<Normal4Manager>.Instance.mySeatId == MonoSingleton<Normal4Manager>.Instance.dizhuSeatId;
            List<int> baseCardIndexList = new List<int>();

            for (int i = 0; i < cardInfoList.Count; i++)
            {
                JDCardEndgameClickable jDCard;
                if (i < ptrans.childCount)
                {
                    jDCard = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                }
                else
                {

                    Transform cloneCard = GameObject.Instantiate(_cardPrefab, ptrans).transform;
                    cloneCard.LocalNormalize();
                    jDCard = cloneCard.gameObject.AddComponent<JDCardEndgameClickable>();
                    jDCard.transform.Find("Panel").SetTransActive(false);
                    if (ptrans == myCardsTran)
                    {
                        EventTriggerListener.GetListener(jDCard.gameObject).onPointerDown += OnPointerDown_Handler;
                        EventTriggerListener.GetListener(jDCard.gameObject).onPointerUp += OnPointerUp_Handler;
                        EventTriggerListener.GetListener(jDCard.gameObject).onPointerEnter += OnPointerEnter_Handler;
                    }
                }
                savelist.Add(jDCard);
                jDCard.SetCardInfoByNum(cardInfoList[i].ServerNum, initShow);
                jDCard.gameObject.SetActive(true);

                // Without a base card list every card is placed, deselected and shown at once.
                // With one, only the base card matches are deselected and hidden here, and
                // AddBaseCards places everything after a short wait.
                if (baseCardInfoList == null)
                {
                    jDCard.ResetLocalPosition();
                    jDCard.SetSelected(false, false);
                    jDCard.transform.Find("Panel").SetTransActive(true);
                }
                else
                {
                    for (int basecardIndex = 0; basecardIndex < baseCardInfoList.Count; basecardIndex++)
                    {
                        // A hand index is recorded once at most, and at most 8 indices are
                        // recorded. If the base cards hold the same number twice, the first match
                        // records index i. The second is skipped by the IndexOf check, and the
                        // next card with that number matches on its own pass.
                        if (cardInfoList[i].ServerNum == baseCardInfoList[basecardIndex].ServerNum
                            && baseCardIndexList.IndexOf(i) == -1
                            && baseCardIndexList.Count < 8)
                        {
                            jDCard.SetSelected(false, false);
                            jDCard.transform.Find("Panel").SetTransActive(false);
                            baseCardIndexList.Add(i);
                        }
                    }
                }
                jDCard.SetDizhuShow(false);
                jDCard.SetZhaShow(false);
            }

            if (baseCardInfoList != null)
            {
                StartCoroutine(AddBaseCards(cardInfoList, ptrans, baseCardIndexList));
            }

            ptrans.GetChild(ptrans.childCount - 1).GetComponent<JDCardEndgameClickable>().SetDizhuShow(showDizhu);

            // Bomb marks are set on every child whose number is in mycardZhaList, after the loop
            // above cleared them on the listed cards.
            for (int i = 0; i < ptrans.childCount; i++)
            {
                JDCardEndgameClickable jDCard = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                for (int j = 0; j < mycardZhaList.Count; j++)
                {
                    if (jDCard.cardnum == mycardZhaList[j])
                    {
                        jDCard.SetZhaShow(true);
                    }
                }
            }
        }

        /// <summary>
        /// After 0.05 s it places and shows the cards that are not base cards. Each base card fades
        /// from alpha 0 to 1 over 0.25 s while its drop animation plays. Input is then locked for
        /// 1.5 s so the moving cards cannot be selected.
        /// </summary>
        IEnumerator AddBaseCards(List<CardInfo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
        {
            yield return new WaitForSeconds(0.05f);

            for (int i = 0; i < cardInfoList.Count; i++)
            {
                JDCardEndgameClickable jDCard = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                if (basecardIndexList.IndexOf(i) == -1)
                {
                    jDCard.ResetLocalPosition();
                    jDCard.SetSelected(false, false);
                    {
                        jDCard.transform.Find("Panel").SetTransActive(true);
                    }
                }
                else
                {
                    jDCard.SetBaseCardAniInitShow();
                    CanvasGroup canvasGroup = CommonTools.GetOrAddComponent<CanvasGroup>(jDCard.gameObject);
                    canvasGroup.alpha = 0f;
                    DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 1f, 0.25f).SetEase(Ease.Linear);
                    jDCard.SetBaseCardDownAni();
                }
            }
            lockCards = true;
            yield return new WaitForSeconds(1.5f);
            lockCards = false;
        }

        #region 牌操作
        private void ResetDizhuIconShow()
        {
            bool showDizhu = MonoSingleton<Normal4Manager>.Instance.mySeatId == MonoSingleton<Normal4Manager>.Instance.dizhuSeatId;
            if (showDizhu == false)
            {
                return;
            }
            for (int i = myCardsTran.childCount - 1; i >= 0; i--)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    myCardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>().SetDizhuShow(showDizhu);
                    return;
                }
            }
        }


        /// <summary>
        /// Starts a drag on the pressed card and treats it as the first card entered, so a plain
        /// tap selects a range of one card.
        /// </summary>
        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan) return;
            idnexCards = go.GetComponent<JDCardEndgameClickable>();
            OnPointerEnter_Handler(go, eventData);

        }

        /// <summary>
        /// Ends the drag. The event and the click sound go out even when no drag was started, since
        /// setSelectEndStat simply returns in that case.
        /// </summary>
        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan) return;
            setSelectEndStat();
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SELECT_CARDS);
            SoundMgr.Instance.PlayVoice("click_cards");
        }

        /// <summary>
        /// Ignored until a press has set the start card; each card entered then becomes the range
        /// end and the range is highlighted.
        /// </summary>
        private void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
        {
            if (idnexCards == null)
            {
                return;
            }
            if (lockCards || tuoguan) return;
            endindexCards = go.GetComponent<JDCardEndgameClickable>();
            setSelectStat();

        }


        /// <summary>
        /// Start and end cards of the current drag, reset to null when the drag ends.
        /// </summary>
        JDCardEndgameClickable idnexCards;
        JDCardEndgameClickable endindexCards;

        /// <summary>
        /// Applies the dragged range, from start to end index in either direction, to active cards
        /// only. Unselected cards in range are marked for selection and selected ones for
        /// deselection, and every highlight is cleared. If GetStreakList finds a run among the
        /// newly selected numbers, the whole selection is replaced by that run. Otherwise the range
        /// toggles. For example, range 2 to 4 with card 3 already selected ends with 2 and 4
        /// selected and 3 not.
        /// </summary>
        private void setSelectEndStat()
        {
            if (lockCards || tuoguan)
                return;
            if (idnexCards == null || endindexCards == null)
            {
                return;
            }
            List<int> tempSelectCards = new List<int>();
            List<int> selectedCardIndex = new List<int>();
            List<int> unSelectedCardIndex = new List<int>();

            int firstIndex = mycardslist.IndexOf(idnexCards);
            int lastIndex = mycardslist.IndexOf(endindexCards);
            if (firstIndex > lastIndex)
            {

                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= firstIndex && i >= lastIndex && mycardslist[i].gameObject.activeSelf)
                    {
                        if (!mycardslist[i].IsSelected())
                        {
                            tempSelectCards.Add(mycardslist[i].cardnum);
                            selectedCardIndex.Add(i);
                        }
                        else
                        {
                            unSelectedCardIndex.Add(i);
                        }
                    }
                    mycardslist[i].SetSelecting(false);
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= firstIndex && i <= lastIndex && mycardslist[i].gameObject.activeSelf)
                    {
                        if (!mycardslist[i].IsSelected())
                        {
                            tempSelectCards.Add(mycardslist[i].cardnum);
                            selectedCardIndex.Add(i);
                        }
                        else
                        {
                            unSelectedCardIndex.Add(i);
                        }
                    }
                    mycardslist[i].SetSelecting(false);

                }
            }

            // Only the numbers being newly selected are passed in, so cards already selected do
            // not join the run.
            List<int> streakList = Normal4CardHelper.GetStreakList(tempSelectCards);
            if (streakList != null && streakList.Count > 0)
            {
                // When a run is found, every active card is set by whether its number is in the
                // run, which deselects cards outside it. Among consecutive cards with the same
                // number only the first is set; the following ones keep their current state, so
                // each number in the run gets one card.
                int cacheNum = -1;
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (mycardslist[i].cardnum != cacheNum && mycardslist[i].gameObject.activeSelf)
                    {
                        mycardslist[i].SetSelected(!(streakList.IndexOf(mycardslist[i].cardnum) == -1));
                        cacheNum = mycardslist[i].cardnum;
                    }
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (selectedCardIndex.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(true);
                    }
                    if (unSelectedCardIndex.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(false);
                    }
                }
            }
            idnexCards = null;
            endindexCards = null;
        }

        /// <summary>
        /// Highlights the cards between the start and end index during a drag, either direction,
        /// and clears the highlight elsewhere; hidden cards are included.
        /// </summary>
        private void setSelectStat()
        {
            if (tuoguan)
                return;
            if (idnexCards == null || endindexCards == null)
            {
                return;
            }
            int firstIndex = mycardslist.IndexOf(idnexCards);
            int lastIndex = mycardslist.IndexOf(endindexCards);
            if (firstIndex > lastIndex)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= firstIndex && i >= lastIndex)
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
                    if (i >= firstIndex && i <= lastIndex)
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
        /// Switches robot mode. The flag goes to myoperaCom and to tuoguan, and every card in
        /// mycardslist is deselected and grayed or ungrayed to match.
        /// </summary>
        private void TuoguanStateSet(bool state)
        {
            myoperaCom.TuoguanHandler(state);
            tuoguan = state;
            foreach (var card in mycardslist)
            {
                {
                    card.SetSelected(false);
                }
                card.SetCardGray(state);
            }
        }

        #endregion

        // 闯关更新更新类型
        private void ChangeBaseHideCardShow(int isShow) {
            // A value of 1 turns the hidden base card display on; any other value turns it off.
            topCom.ChangeBaseHideCardShow(isShow == 1);
        }
        //金币更新
        private void UpdateMyChipInfo() {
            // Shows the sum of the table chips and the chips held.
            myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip);
        }


        /// <summary> 有多种牌型的选择 </summary>
        private void SelectedPlayCard(int selectedIndex)
        {
            // Sends the chosen group's cards as server numbers, with the server type that
            // TableManager maps from the group's type.
            TableMsgSender.Instance.SendMsg_PlayCard(CardCommon.ConvertCardInfoList2SeverNumList(_selectableAllCardGroup[selectedIndex].CardList), MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<Normal4Manager>.Instance.tableInfo.tableId, MonoSingleton<Normal4Manager>.Instance.mySeatId, MonoSingleton<Normal4Manager>.Instance.ccrc, MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(_selectableAllCardGroup[selectedIndex].GroupType));
        }

		/// <summary>
		/// Draws the base cards only when the parameter is given and basecardShow has cards. It
		/// marks the base card item as used and refreshes the multiplier with the returned bcmulti.
		/// </summary>
		private void SetBaseCardShow(object param)
		{
			var tParam = (ShowBaseCardParam)param;
			if (param != null && basecardShow != null &&  basecardShow.Count > 0)
			{
				_usedBaseCardItem = true;
				topCom.SetBaseCardShow(basecardShow, tParam.bcdesc, tParam.bcmulti);
				bottomCom.multiCom.RefreshMultiWithGameReady(MonoSingleton<Normal4Manager>.Instance.tableInfo.config.basemulti, tParam.bcmulti);
			}
		}

        //更换头像装饰
        private void UpdateDecoratin()
        {
            // Acts only when the decoration manager reports a change. It refreshes my head, my
            // clock (id 1001, my position's id) and the top red point.
            if (!Singleton<DecorationMgr>.Instance.all_wear_change)
            {
                return;
            }
            myPlayerHead.UpdateMyPlayerDecoratin();
            myoperaCom.tableClock.SetDecoration(1001);
            topCom.Updateredpoint();
        }
    }
}
