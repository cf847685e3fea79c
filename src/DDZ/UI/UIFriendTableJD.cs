/*
 * Runs the table view for a three-seat friend-table card game. On enable it loads two card prefabs
 * asynchronously. After that, Update pulls at most one queued server message per frame from
 * FriendJingdianManager.actionList and dispatches it by Name and ActionName. The handlers update
 * the shared manager singletons and the top, tip, bottom, operating and head components. The
 * canNext flag gates that queue: a handler that needs time clears it and a coroutine sets it again
 * when done, so each message is fully shown before the next one is applied. The player's hand is a
 * pool of children under MyHandCard tracked in mycardslist, selected by pointer dragging and
 * played through DDZJDCardHelper validation and TableMsgSender.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace DDZ.UI
{
    /// <summary>
    /// Listener registration and removal are done through the UITableBaseView overrides below. All
    /// UI parts are looked up by hierarchy path in initView, so the prefab layout must match those
    /// paths.
    /// </summary>
    public class UIFriendTableJD : UITableBaseView
    {

        /// <summary>
        /// Cell size given to the hand's GridLayoutGroup, and the target of its spread tween. It is
        /// used when the hand is dealt, when a reconnected hand has 17 or fewer cards or the screen
        /// is wide, and again once my hand drops to 17 or fewer after playing.
        /// </summary>
        private Vector2 wideSpace = new Vector2(166f, 214f);
        private Vector2 narrowSpace = new Vector2(158f, 214f);

        /// <summary>
        /// Card components of my hand in display order; the drag selection works on indexes into
        /// this list. SetCardList rebuilds it from the pooled children. OnDisable and a no-winner
        /// game_win clear it; TableinfoHandler and GameReadyHandler clear it before rebuilding.
        /// </summary>
        private List<JDCardEndgameClickable> mycardslist = new List<JDCardEndgameClickable>();

        #region Add or Remove Listener

        /// <summary>
        /// Every Register here has a matching Unregister with the same delegate in
        /// OnRemoveListener. Keep the two lists paired, or a handler would keep firing on this view
        /// after it is closed.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(NoticeType.Reconnect2Lobby, Reconnect2Lobby_Handler);

            EventCenter.Instance.Register(NoticeType.LinkToFriend_ReturnFakeTable, ReturnFakeTable);

            // This event carries an int that ChangeBaseHideCardShow maps to a bool, with 1 as
            // true.
            EventCenter.Instance.Register(NoticeType.Base_HideCard_Change_ShowPos, ChangeBaseHideCardShow);
            EventCenter.Instance.Register(NoticeType.Table_Union_Close, this.CloseFriendView);
            // The int carried here is an index into _selectableAllCardGroup, which
            // SendCardsHandler filled before showing the selection panel.
            EventCenter.Instance.Register(NoticeType.DiverseOutCard_SelectCardGroup, this.SelectedPlayCard);

            EventCenter.Instance.Register(NoticeType.Decoration, this.UpdateDecoratin);
            EventCenter.Instance.Register(NoticeType.BF_Chat_WearForever, BFChatGetForever);
            EventCenter.Instance.Register(NoticeType.BF_Chat_GetTryOut, BFChatGetTryOut);
        }




        /// <summary>
        /// Removes exactly the handlers added in OnAddListener, after the base class removes its
        /// own.
        /// </summary>
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(NoticeType.Reconnect2Lobby, Reconnect2Lobby_Handler);

            EventCenter.Instance.Unregister(NoticeType.LinkToFriend_ReturnFakeTable, ReturnFakeTable);

            EventCenter.Instance.Unregister(NoticeType.Base_HideCard_Change_ShowPos, ChangeBaseHideCardShow);
            EventCenter.Instance.Unregister(NoticeType.Table_Union_Close, this.CloseFriendView);
            EventCenter.Instance.Unregister(NoticeType.DiverseOutCard_SelectCardGroup, this.SelectedPlayCard);

            EventCenter.Instance.Unregister(NoticeType.Decoration, this.UpdateDecoratin);
            EventCenter.Instance.Unregister(NoticeType.BF_Chat_WearForever, BFChatGetForever);
            EventCenter.Instance.Unregister(NoticeType.BF_Chat_GetTryOut, BFChatGetTryOut);
        }


        #endregion

        #region UIView Interface


        /// <summary>
        /// Prefab for cards in my hand; SetCardList instantiates it. The second path is the prefab
        /// for played cards, which is handed to the operating components' OutCardsHandler and
        /// UpdateByTableSeat.
        /// </summary>
        private const string CARD_PREFAB = "UI/Prefabs/Common/JD/JDCardPrefab.prefab";
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/JD/JDCardOutPrefab.prefab"; 
        /// <summary>
        /// Both prefab fields stay null until LoadRes finishes and are set back to null in
        /// OnDisable. SetCardList returns without doing anything while _cardPrefab is null.
        /// </summary>
        private GameObject _cardPrefab;
        private GameObject _cardPrefab_M; 
        /// <summary>
        /// These fields are public, but initView overwrites them from the children of jizha.
        /// jizhaeff uses them to show the BombCount animation for the number found in a freshly
        /// dealt hand.
        /// </summary>
        public GameObject zhaparentObj;
        public GameObject zha1Obj;
        public GameObject zha2Obj;
        public GameObject zha3Obj;
        public GameObject zha4Obj;

        private Button btnMaskBg;
        private Transform myCardsTran;
        /// <summary>
        /// Server card numbers of my hand. A "card" message for my seat or game_ready replaces the
        /// whole list; game_start appends the base cards to it when my seat is the dizhu seat.
        /// </summary>
        private List<int> mycards;
        /// <summary>
        /// Card numbers returned by DDZJDCardHelper.FindZhadanList for the current hand. Every hand
        /// card whose cardnum appears here gets SetZhaShow(true). It is recomputed each time
        /// mycards changes.
        /// </summary>
        private List<int> mycardZhaList;
        /// <summary>
        /// Hint groups copied from DDZJDCardHelperIE.allTips when it is my turn to follow another
        /// play. tipIndex selects the group that TipCards shows next, and NextHandler resets it to
        /// 0 at the start of my turn.
        /// </summary>
        private List<List<int>> tipCard;
        private int tipIndex;
        private FriendJDTopComment topCom;
        private FriendJDTipComment tipCom;
        private FriendJDBottomComment bottomCom;
        private FriendJDMyPlayerComment myoperaCom;
        private FriendJDRightPlayerComment rightoperaCom;
        private FriendJDLeftPlayerComment leftoperaCom;
        private FriendJDHeadPlayerInfo leftPlayerHead;
        private FriendJDHeadPlayerInfo rightPlayerHead;
        private FriendJDHeadPlayerInfo myPlayerHead;
        private UIMagicFaceCom magicFaceCom;
        private UIDizhuMaoFly dizhuMaoFlyCom;
        /// <summary>
        /// Set only at the end of LoadRes and cleared in OnDisable. Update dispatches messages only
        /// while it is true, so no handler runs before both prefabs exist.
        /// </summary>
        private bool isinitfinsh;
        /// <summary>
        /// Gate for the message queue. When false, HandleMessage leaves the queue untouched. Each
        /// case either sets it back before returning or hands that job to a coroutine.
        /// </summary>
        private bool canNext;
        /// <summary>
        /// Mirrors the state last passed to TuoguanStateSet. While true, the pointer handlers
        /// ignore input and every hand card is grayed.
        /// </summary>
        private bool tuoguan;
        private SelectDiverseOutCard selectDiverseOutCard;
        /// <summary>
        /// Candidate groups offered when a lead selection has more than one possible type.
        /// SelectedPlayCard indexes into it, so it must stay unchanged until the panel reports a
        /// choice.
        /// </summary>
        private List<CardGroup> _selectableAllCardGroup;
        /// <summary>
        /// NextHandler records when my turn began and nextTime records the turn's countdown length.
        /// SendCardsHandler passes both to the selection panel's clock, so that clock continues the
        /// turn timer instead of starting a fresh one.
        /// </summary>
        private System.DateTime TempSetOpTime;
        private int nextTime;
        private JDTableFxCtrl _jdTableFxCtrl;
        /// <summary>
        /// True for 1.5 seconds while AddBaseCards animates the base cards into my hand. The
        /// pointer handlers ignore input during that time.
        /// </summary>
        private bool lockCards;
        private UIFriendListInTable friendview;
        /// <summary>
        /// Start card and current card of a drag over the hand. Both are null outside a drag;
        /// setSelectEndStat clears them after applying the selection.
        /// </summary>
        private JDCardEndgameClickable idnexCards;
        private JDCardEndgameClickable endindexCards;

        /// <summary>
        /// Called once to build the view. It marks the table as entered and moves message
        /// registration to this table's managers. It then attaches the UI components by hierarchy
        /// path, wires the buttons and places the heads for wide or narrow screens.
        /// </summary>
        public override void initView()
        {
            MonoSingleton<FriendJingdianManager>.Instance.inTable = true;
            _jdTableFxCtrl = this.transform.gameObject.GetOrAddComponent<JDTableFxCtrl>();
            // Every other game mode's manager is unregistered, and only FriendTableManager and
            // FriendJingdianManager register. This leaves message handling with this table's
            // managers.
            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<LWDManager>.Instance.UNRegisterMsg();
            Singleton<FriendTableManager>.Instance.DYRegisterMsg();
            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.RegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
            MonoSingleton<Normal4Manager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
            MonoSingleton<TALVARIOManager>.Instance.UNRegisterMsg();
            MonoSingleton<DarkCardManager>.Instance.UNRegisterMsg();

            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<ScenesMgr>.Instance.EnterTable();

            // Transform.Find returns null for a missing path, and reading .gameObject from it then
            // throws. Each path here has to exist in the prefab.
            zhaparentObj = this.transform.Find("jizha").gameObject;
            zha1Obj = this.transform.Find("jizha/BombCount_1").gameObject;
            zha2Obj = this.transform.Find("jizha/BombCount_2").gameObject;
            zha3Obj = this.transform.Find("jizha/BombCount_3").gameObject;
            zha4Obj = this.transform.Find("jizha/BombCount_4").gameObject;

            // The components are added with AddComponent rather than looked up. A second initView
            // call on the same object would attach duplicates.
            topCom = this.transform.Find("TopParent").gameObject.AddComponent<FriendJDTopComment>();
            tipCom = this.transform.Find("TipParent").gameObject.AddComponent<FriendJDTipComment>();
            bottomCom = this.transform.Find("BottomParent").gameObject.AddComponent<FriendJDBottomComment>();

            myoperaCom = this.transform.Find("Operatings/MyPlayer").gameObject.AddComponent<FriendJDMyPlayerComment>();
            rightoperaCom = this.transform.Find("Operatings/RightPlayer").gameObject.AddComponent<FriendJDRightPlayerComment>();
            leftoperaCom = this.transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<FriendJDLeftPlayerComment>();

            leftPlayerHead = this.transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject.AddComponent<FriendJDHeadPlayerInfo>();
            rightPlayerHead = this.transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject.AddComponent<FriendJDHeadPlayerInfo>();
            myPlayerHead = this.transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<FriendJDHeadPlayerInfo>();
            // My head starts with no normal info and a coin value of 0. TableinfoHandler later
            // fills in the real values.
            myPlayerHead.SetMyPlayerNormalInfo(false);
            myPlayerHead.ResetPlayerTCoin(0, true);

            // Both the inactive and the active out-card buttons go through SendCardsHandler, which
            // does all validation. The button's look does not decide whether a play is sent.
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(() =>
            {

                this.SendCardsHandler();

            });

            myoperaCom.activeOutCardBtn.onClick.AddListener(() =>
            {
                this.SendCardsHandler();
            });

            // Only the unactive hint button is wired here. Each click advances through tipCard in
            // TipCards.
            myoperaCom.unactiveHintBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                this.TipCards();
            });

            // The multi-type selection panel starts hidden. SendCardsHandler fills and times it,
            // and a "card" message for my seat hides it again.
            selectDiverseOutCard = this.transform.Find("TableSelectDiverseOutCard").gameObject.GetOrAddComponent<SelectDiverseOutCard>();
            selectDiverseOutCard.Init();
            selectDiverseOutCard.gameObject.SetActive(false);

            btnMaskBg = this.transform.Find("BtnMaskBg").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btnMaskBg, (btn) =>
            {
                if (MonoSingleton<FriendJingdianManager>.Instance.isMyOutTurn && !MonoSingleton<FriendJingdianManager>.Instance.isNewRound)
                {
                    if (MonoSingleton<FriendJingdianManager>.Instance.canCatchCardsServer == 0)
                    {
                        TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(),
                            MonoSingleton<RoomMgr>.Instance.curRoomId,
                            MonoSingleton<FriendJingdianManager>.Instance.tableInfo.tableId,
                            MonoSingleton<FriendJingdianManager>.Instance.mySeatId,
                            MonoSingleton<FriendJingdianManager>.Instance.ccrc);
                    }
                }

                if (this.mycardslist.Count <= 0)
                {
                    return;
                }

                for (int i = 0; i < this.mycardslist.Count; i++)
                {
                    this.mycardslist[i].SetSelected(false, true);
                }
            }, true, true);

            // On wide screens only my head is moved, under MyPlayerWideScreen. Narrow screens also
            // move the left and right operating and head nodes under their NormalScreen anchors.
            Transform parent;

            if (GameCommon.IsWideScreen())
            {
                parent = this.transform.Find("BottomParent/MyPlayerWideScreen");
            }
            else
            {
                parent = this.transform.Find("BottomParent/MyPlayerNormalScreen");
                Transform OtherHeadNormalScreenLeft = this.transform.Find("OtherHeadParent/LeftNormalScreen");
                Transform OtherHeadNormalScreenRight = this.transform.Find("OtherHeadParent/RightNormalScreen");
                
                Transform leftOperatingParent = this.transform.Find("Operatings/LeftNormalScreen");
                Transform rightOperatingParent = this.transform.Find("Operatings/RightNormalScreen");
                
                // Assigning transform.parent keeps the world position. Setting localPosition to
                // zero afterwards is what snaps each node onto its new anchor.
                leftoperaCom.transform.parent = leftOperatingParent;
                leftoperaCom.transform.localPosition = Vector3.zero;
                
                rightoperaCom.transform.parent = rightOperatingParent;
                rightoperaCom.transform.localPosition = Vector3.zero;
                
                leftPlayerHead.transform.parent = OtherHeadNormalScreenLeft;
                leftPlayerHead.transform.localPosition = Vector3.zero;

                rightPlayerHead.transform.parent = OtherHeadNormalScreenRight;
                rightPlayerHead.transform.localPosition = Vector3.zero;
               
            }
            
            myPlayerHead.transform.SetParent(parent);
            myPlayerHead.transform.localPosition = Vector3.zero;

            // The magic-face component gets send and receive points for the three heads. The two
            // trailing arguments are passed as null.
            this.magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            this.magicFaceCom.Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos, rightPlayerHead.magicSendPos,
                null, myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos, rightPlayerHead.magicGetPos, null);
            this.dizhuMaoFlyCom = this.transform.gameObject.AddComponent<UIDizhuMaoFly>();

            myCardsTran = this.transform.Find("MyHandCard");
            friendview = this.transform.Find("FriendView").gameObject.AddComponent<UIFriendListInTable>();
            friendview.gameObject.SetActive(true);
            // On wide screens the friend list, its off button and the on button are moved to fixed
            // offsets.
            if (GameCommon.IsWideScreen())
            {
                this.transform.Find("FriendView/viewon/UIFriendList").localPosition = new Vector3(119, 10, 0);
                this.transform.Find("FriendView/viewon/btn_off").localPosition = new Vector3(379, -221.4f, 0);
                this.transform.Find("FriendView/btn_on").localPosition = new Vector3(724, -221.4f, 0);
            }

            // AI head markers start hidden; "rb" messages turn them on and off later.
            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);

            // Records an analytics share-show event for the tag passed here.
            MonoSingleton<GAHelper>.Instance.TrackShareShow("mainfriendscall");
        }

        #endregion

        #region 添加好友桌处理函数

        /// <summary>
        /// Handler for LinkToFriend_ReturnFakeTable. It puts the tip and top components back into
        /// the READY state, then closes popups and resets round data through ReadyGame.
        /// </summary>
        private void ReturnFakeTable()
        {
            tipCom.UpdateState(GameConstDefi.GameState.READY);
            topCom.UpdateState(GameConstDefi.GameState.READY);
            this.ReadyGame();
        }
        #endregion

        #region 操作处理函数

        /// <summary>
        /// Plays the selected, active hand cards. The cards to beat are an empty list on a new
        /// round and otherwise the manager's topcards; the type to beat is 0 whenever that list is
        /// empty. GetCardType then classifies the selection, with two overrides applied when
        /// following. If CanSend rejects the play, a tip is shown and every card is deselected.
        /// </summary>
        private void SendCardsHandler()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            List<int> list = new List<int>();
            foreach (JDCardEndgameClickable current in this.mycardslist)
            {
                // Inactive children keep their old selection state, so activeSelf is checked to
                // leave pooled, hidden cards out of the play.
                if (current.IsSelected() && current.gameObject.activeSelf)
                {
                    list.Add(current.cardnum);
                }
            }
            List<int> list2;
            if (MonoSingleton<FriendJingdianManager>.Instance.isNewRound)
            {
                list2 = new List<int>();
            }
            else
            {
                list2 = MonoSingleton<FriendJingdianManager>.Instance.topcards;
            }
            int topCardTypeId;
            if (list2.Count == 0)
            {
                topCardTypeId = 0;
            }
            else
            {
                topCardTypeId = MonoSingleton<FriendJingdianManager>.Instance.topCardTypeId;
            }
            int cardTypeId = 0;
            int key = 0;
            int feijiCount = 0;
            cardTypeId = DDZJDCardHelper.GetCardType(list, out key, out feijiCount, 0);
            // When following and the selection's type is not clear-cut, a top type of 9 or 12 is
            // taken over as the play's type.
            if (!MonoSingleton<FriendJingdianManager>.Instance.isNewRound)
            {
                if (DDZJDCardHelper.IsNotClearCardType(list))
                {
                    if (topCardTypeId == 9 || topCardTypeId == 12)
                    {
                        cardTypeId = topCardTypeId;
                    }
                }
            }
            if (topCardTypeId == 9 && cardTypeId == 8 && list.Count == list2.Count)
            {
                cardTypeId = 9;
            }
            if (DDZJDCardHelper.CanSend(list, list2, cardTypeId, topCardTypeId))
            {
                // On a new round an ambiguous selection is not sent. Instead every possible group
                // is offered in the selection panel, with a clock continuing from TempSetOpTime
                // and nextTime. The play is sent later by SelectedPlayCard.
                if (DDZJDCardHelper.IsNotClearCardType(list) && MonoSingleton<FriendJingdianManager>.Instance.isNewRound)
                {
                    this._selectableAllCardGroup = DDZJDCardHelper.GetAllCardGroup(list);
                    this.selectDiverseOutCard.SetAllCandidateGroups(this._selectableAllCardGroup);
                    this.selectDiverseOutCard.tableClock.PlayCountdown(this.TempSetOpTime, this.nextTime);
                    return;
                }
                // A valid play is sent with the derived type id. The current ccrc from the manager
                // goes with it, and the other messages keep that value up to date.
                TableMsgSender.Instance.SendMsg_PlayCard(list, MonoSingleton<RoomMgr>.Instance.curRoomId,
                    MonoSingleton<FriendJingdianManager>.Instance.tableInfo.tableId,
                    MonoSingleton<FriendJingdianManager>.Instance.mySeatId,
                    MonoSingleton<FriendJingdianManager>.Instance.ccrc, cardTypeId, null);
                return;
            }
            else
            {
                // Shows a rule-mismatch tip, then deselects every card so the player starts the
                // selection again.
                GameCommon.ShowTips("出牌的牌型不符合规则");
                foreach (JDCardEndgameClickable current2 in this.mycardslist)
                {
                    current2.SetSelected(false, true);
                }
            }
        }

        /// <summary>
        /// Deselects every card, then selects each card whose number appears in the current hint
        /// group, and advances tipIndex, wrapping to 0. Example: with three groups the clicks show
        /// groups 0, 1, 2, then 0 again. It returns at once when there are no hints.
        /// </summary>
        private void TipCards()
        {
            if (this.tipCard.Count == 0)
            {
                return;
            }
            foreach (JDCardEndgameClickable current in this.mycardslist)
            {
                current.SetSelected(false, true);
            }
            foreach (JDCardEndgameClickable current2 in this.mycardslist)
            {
                // The nested loop compares each hand card with every number in the group. Every
                // card whose cardnum matches gets selected.
                for (int j = 0; j < this.tipCard[this.tipIndex].Count; j++)
                {
                    if (current2.cardnum == this.tipCard[this.tipIndex][j])
                    {
                        current2.SetSelected(true, true);
                    }
                }
            }
            if (this.tipIndex == this.tipCard.Count - 1)
            {
                this.tipIndex = 0;
                return;
            }
            this.tipIndex++;
        }

        #endregion

        #region Override
        /// <summary>
        /// Starts loading the prefabs. Message dispatch stays off until LoadRes sets isinitfinsh,
        /// so opening the view never handles messages against missing prefabs.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            StartCoroutine(LoadRes());
            MonoSingleton<ScenesMgr>.Instance.closeBlur(false);
            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
        }

        /// <summary>
        /// Yields one frame before each load and waits for each CoLoadAsync in turn. Only after
        /// both prefab fields are set does it reset the table and open the message queue.
        /// </summary>
        private IEnumerator LoadRes()
        {
            yield return null;
           
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), (pref) =>
            {
                _cardPrefab = pref as GameObject;
            });
            
            yield return null;
            
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject), (pref) =>
            {
                _cardPrefab_M = pref as GameObject;
            });
           
            // ReadyGame runs before isinitfinsh and canNext are set, so the popups and round data
            // are cleared before the first message is handled.
            this.ReadyGame();
            this.isinitfinsh = true;
            this.canNext = true;
        }

        /// <summary>
        /// Runs every frame; HandleMessage then processes at most one queued message.
        /// </summary>
        private void Update()
        {
            if (isinitfinsh)
            {
                this.HandleMessage();
            }
        }

        /// <summary>
        /// Acts on the invite that FriendTableManager has pending when table information arrives.
        /// InviteWx records a share click and requests a share with the round count and table id.
        /// InviteGamePlayer sends an in-game invite with text built from the round count and room
        /// name. The pending invite is then reset to InviteNone, so a later table_info does not
        /// send it again.
        /// </summary>
        private void InviteToGame()
        {
            int totalRound = MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo.totalRound;
            string ftId = MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo.ftId;
            string text = string.Format("好友桌 {0}局 {1}", MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo.totalRound, Singleton<FriendTableManager>.Instance.GetCurrRoomName());
            switch (Singleton<FriendTableManager>.Instance.invite)
            {
                case FriendTableManager.InviteType.InviteWx:
                    MonoSingleton<GAHelper>.Instance.TrackShareClick();
                    MonoSingleton<ShareMgr>.Instance.SendReqHallShare3ToFTInvite(totalRound, ftId, 1);
                    break;
                case FriendTableManager.InviteType.InviteGamePlayer:
                    Singleton<FriendTableManager>.Instance.SendMsg_Invite(Singleton<FriendTableManager>.Instance.inviteUid, ftId, text);
                    break;
            }
            Singleton<FriendTableManager>.Instance.invite = FriendTableManager.InviteType.InviteNone;
        }

        /// <summary>
        /// Takes one message from the manager's queue only when canNext is set. It dispatches on
        /// the message Name, and for table_call on ActionName. A message with any other Name is
        /// dequeued and dropped without changing canNext.
        /// </summary>
        public void HandleMessage()
        {
            if (MonoSingleton<FriendJingdianManager>.Instance.actionList.Count > 0 && this.canNext)
            {
                var TMsgBody = MonoSingleton<FriendJingdianManager>.Instance.actionList.Dequeue();

                // Full table snapshot, received on entering the table or after reconnecting. It
                // rebuilds the seat mapping and per-seat data, then lets TableinfoHandler redraw
                // the table.
                if (TMsgBody.Name.Equals("table_info"))  //! 请求桌子详细信息返回
                {
                    // Clears the round-settlement display flag before the new table information is
                    // applied.
                    MonoSingleton<FriendTableJiesuanManager>.Instance.gameWinShowRoundJiesuan = false;

                    DDZ.Table.TableInfo obj_table_info = (TMsgBody.registerObj as TableInfoPackage).result;
                    MonoSingleton<FriendJingdianManager>.Instance.tableInfo = obj_table_info;

                     this.friendview.InitData();

                     this.InviteToGame();

                    MonoSingleton<FriendJingdianManager>.Instance.callModeGrab = (obj_table_info.config.grab == 1);

                    // A new dictionary keyed 1 to 3 is built for every table_info, so older seat
                    // objects are not reused.
                    MonoSingleton<FriendJingdianManager>.Instance.tableseatDict = new Dictionary<int, DDZ.Table.TableSeat>();
                    MonoSingleton<FriendJingdianManager>.Instance.tableseatDict.Add(1, MonoSingleton<FriendJingdianManager>.Instance.tableInfo.seat1);
                    MonoSingleton<FriendJingdianManager>.Instance.tableseatDict.Add(2, MonoSingleton<FriendJingdianManager>.Instance.tableInfo.seat2);
                    MonoSingleton<FriendJingdianManager>.Instance.tableseatDict.Add(3, MonoSingleton<FriendJingdianManager>.Instance.tableInfo.seat3);

                    //找到我的座位说明
                    if (obj_table_info.seat1.uid == UserData.Instance.userId)
                    {
                        // The right seat is the next id after mine and the left seat is the one
                        // before, wrapping from 3 to 1. Example: my seat 2 gives right 3 and left
                        // 1. If my uid matches no seat, all three ids keep their earlier values.
                        MonoSingleton<FriendJingdianManager>.Instance.mySeatId = 1;
                        MonoSingleton<FriendJingdianManager>.Instance.rightSeatId = 2;
                        MonoSingleton<FriendJingdianManager>.Instance.leftSeatId = 3;
                    }
                    else if (obj_table_info.seat2.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<FriendJingdianManager>.Instance.mySeatId = 2;
                        MonoSingleton<FriendJingdianManager>.Instance.rightSeatId = 3;
                        MonoSingleton<FriendJingdianManager>.Instance.leftSeatId = 1;
                    }
                    else if (obj_table_info.seat3.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<FriendJingdianManager>.Instance.mySeatId = 3;
                        MonoSingleton<FriendJingdianManager>.Instance.rightSeatId = 1;
                        MonoSingleton<FriendJingdianManager>.Instance.leftSeatId = 2;
                    }

                    this.tipCom.InviteChange();
                    // Stores each seat's data under the logic seat ids for my, left and right.
                    // Each clock's decoration is then set for its logic seat.
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(DDZConstDefine.LogicSeatId.MyPlayerSeatId, MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.mySeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(DDZConstDefine.LogicSeatId.LeftPlayerSeatId, MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.leftSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(DDZConstDefine.LogicSeatId.RightPlayerSeatId, MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.rightSeatId]);
                    this.myoperaCom.tableClock.SetDecoration(DDZConstDefine.LogicSeatId.MyPlayerSeatId);
                    this.leftoperaCom.tableClock.SetDecoration(DDZConstDefine.LogicSeatId.LeftPlayerSeatId);
                    this.rightoperaCom.tableClock.SetDecoration(DDZConstDefine.LogicSeatId.RightPlayerSeatId);

                    // selfReady comes from my seat's state. The genders recorded here later pick
                    // the voice files for each seat.
                    MonoSingleton<FriendJingdianManager>.Instance.selfReady = (MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.mySeatId].state == GameConstDefi.PlayerState.READY);
                    MonoSingleton<FriendJingdianManager>.Instance.myGender = MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.mySeatId].sex;
                    MonoSingleton<FriendJingdianManager>.Instance.leftGender = MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.leftSeatId].sex;
                    MonoSingleton<FriendJingdianManager>.Instance.rightGender = MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.rightSeatId].sex;
                    // Copies my seat's three card-recorder counts into CardPlayerMgr.
                    Singleton<CardPlayerMgr>.Instance.MyDayCardRecorderCount = MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.mySeatId].cardNote;
                    Singleton<CardPlayerMgr>.Instance.MyTimeCardRecorderCount = MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.mySeatId].cardNoteByTimes;
                    Singleton<CardPlayerMgr>.Instance.MyInfiniteCardRecorderCount = MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.mySeatId].cardNoteInfinite;
                    this.tipCom.ShowRoomDesc();
                    this.myPlayerHead.SetMySeatInfo();
                    // TableinfoHandler is not waited on, and it sets canNext true when done.
                    // canNext is cleared here, so the next message waits until the hand is laid out.
                    this.canNext = false;
                    // StartCoroutine runs TableinfoHandler synchronously up to its first yield
                    // before returning. That part still sees the ccrc from before the next line
                    // updates it.
                    StartCoroutine(TableinfoHandler(obj_table_info));
                    MonoSingleton<FriendJingdianManager>.Instance.ccrc = obj_table_info.stat.ccrc;
                }
                else if (TMsgBody.Name.Equals("table_call"))  //! 叫牌阶段
                {
                    // Every table_call action reads the table's base multiplier, which the
                    // multiplier component uses on refresh.
                    var callNet = (TMsgBody.ActionName);
                    int dzBeishu = MonoSingleton<FriendJingdianManager>.Instance.tableInfo.config.basemulti;

                    switch (callNet)
                    {
                        case "ready":
                            {
                                //! 有人准备
                                FtReqReadyResult readyResult = (TMsgBody.registerObj as FtReqReadyPackage).result;

                                // The seat that became ready shows READY and its buy-in chips. For
                                // my seat, selfReady is also set, the tip panel is updated, and
                                // the coin reset is passed true where the other seats pass false.
                                if (readyResult.seatId == MonoSingleton<FriendJingdianManager>.Instance.mySeatId)
                                {
                                    MonoSingleton<FriendJingdianManager>.Instance.selfReady = true;
                                    this.myoperaCom.UpdateState(GameConstDefi.PlayerState.READY);
                                    this.tipCom.UpdateStateFakeTable(GameConstDefi.PlayerState.READY);
                                    this.myPlayerHead.ResetPlayerTCoin(readyResult.buyinChip, true);
                                }
                                else if (readyResult.seatId == MonoSingleton<FriendJingdianManager>.Instance.leftSeatId)
                                {
                                    this.leftoperaCom.UpdateState(GameConstDefi.PlayerState.READY);
                                    this.leftPlayerHead.ResetPlayerTCoin(readyResult.buyinChip, false);
                                }
                                else if (readyResult.seatId == MonoSingleton<FriendJingdianManager>.Instance.rightSeatId)
                                {
                                    this.rightoperaCom.UpdateState(GameConstDefi.PlayerState.READY);
                                    this.rightPlayerHead.ResetPlayerTCoin(readyResult.buyinChip, false);
                                }
                                break;
                            }

                        case "game_ready":
                            {
                                //! 游戏准备
                                MonoSingleton<FriendJingdianManager>.Instance.inGame = true;
                                // A new deal starts with every multiplier at 1. Popups are closed,
                                // all components go idle, the friend list is hidden and the played
                                // cards are cleared. canNext stays false until GameReadyHandler
                                // finishes dealing.
                                MonoSingleton<FriendJingdianManager>.Instance.jiabeiMulti = 1;
                                MonoSingleton<FriendJingdianManager>.Instance.mySeatJiabei = 1;
                                MonoSingleton<FriendJingdianManager>.Instance.leftSeatJiabei = 1;
                                MonoSingleton<FriendJingdianManager>.Instance.rightSeatJiabei = 1;
                                ClearWinds();
                                topCom.UpdateState(GameConstDefi.GameState.IDEL);
                                bottomCom.UpdateState(GameConstDefi.GameState.IDEL);
                                tipCom.UpdateState(GameConstDefi.GameState.IDEL);
                                friendview.gameObject.SetActive(false);
                                myoperaCom.UpdateState(GameConstDefi.PlayerState.IDEL);
                                leftoperaCom.UpdateState(GameConstDefi.PlayerState.IDEL);
                                rightoperaCom.UpdateState(GameConstDefi.PlayerState.IDEL);
                                myoperaCom.ClearOutCards();
                                leftoperaCom.ClearOutCards();
                                rightoperaCom.ClearOutCards();
                                canNext = false;
                                var obj_tablecallgameready = ((TableCallGameReadyPackage)TMsgBody.registerObj).result;
                                // The round counter is updated right away from ftInfo, before the
                                // cards are shown.
                                this.topCom.UpdateDetailRoundCount(obj_tablecallgameready.ftInfo.curRound, obj_tablecallgameready.ftInfo.totalRound);

                                // The tuoguan state is turned off before the new hand is laid out,
                                // so the cards are not dealt grayed.
                                TuoguanStateSet(false);
                                StartCoroutine(GameReadyHandler(obj_tablecallgameready));
                                break;
                            }

                        case "next":
                            {
                                //! 牌桌叫牌状态
                                canNext = false;
                                // Stores the turn's ccrc, call count, canCatchCards and top cards.
                                // calledGrab becomes true once call is 1 or more. In state 15 the
                                // call controls and timers are shown and the queue reopens at
                                // once. In state 20 NextHandler handles the turn and reopens the
                                // queue itself.
                                var callNext = ((TableCallNextPackage)TMsgBody.registerObj).result;
                                MonoSingleton<FriendJingdianManager>.Instance.ccrc = callNext.stat.ccrc;
                                MonoSingleton<FriendJingdianManager>.Instance.called = callNext.stat.call;
                                MonoSingleton<FriendJingdianManager>.Instance.calledGrab = MonoSingleton<FriendJingdianManager>.Instance.called >= 1;
                                MonoSingleton<FriendJingdianManager>.Instance.canCatchCardsServer = callNext.canCatchCards;
                                MonoSingleton<FriendJingdianManager>.Instance.topcards = (callNext.stat.topcard);

                                if (callNext.stat.state == 15)
                                {
                                    int opTime = callNext.opTime;
                                    if (callNext.seatId == MonoSingleton<FriendJingdianManager>.Instance.mySeatId)
                                    {
                                        this.myoperaCom.OpreateCall(opTime);
                                    }
                                    else if (callNext.seatId == MonoSingleton<FriendJingdianManager>.Instance.leftSeatId)
                                    {
                                        this.leftoperaCom.OpreateAll(opTime);
                                    }
                                    else if (callNext.seatId == MonoSingleton<FriendJingdianManager>.Instance.rightSeatId)
                                    {
                                        this.rightoperaCom.OpreateAll(opTime);
                                    }
                                    this.bottomCom.multiCom.RefreshMultiWithStat(callNext.stat, dzBeishu);
                                    this.canNext = true;
                                }
                                else if (callNext.stat.state == 20)
                                {
                                    StartCoroutine(NextHandler(callNext));
                                }
                                break;
                            }

                        case "call":
                            {
                                DDZ.Table.TableCallCAll selectedtableCallCAll = (((TableCallCAllPackage)TMsgBody.registerObj).result);
                                // Negative call values become 0 for the voice lookup only. The raw
                                // call value still goes to OutShowGrab and OutShowCall.
                                int serverCall = (selectedtableCallCAll.call < 0) ? 0 : selectedtableCallCAll.call;                   //! 后台传过来的服务器call值  如果小于0 则不操作
                                string effectFilePath = ""; //! 音效文件 

                                // In grab mode the QiangDiZhu voice is chosen with a yes/no flag
                                // (serverCall equal to 1). Otherwise the JiaoFen voice is chosen
                                // with the call value itself. Both also take the running call
                                // count.
                                if (MonoSingleton<FriendJingdianManager>.Instance.callModeGrab)                        //! 抢地主 需要播放特殊的音效
                                {
                                    if (selectedtableCallCAll.seatId == MonoSingleton<FriendJingdianManager>.Instance.mySeatId)       //! 是 我的状态
                                    {
                                        this.myoperaCom.OutShowGrab(selectedtableCallCAll.call);
                                        effectFilePath = TableVoiceHelper.QiangDiZhu(MonoSingleton<FriendJingdianManager>.Instance.myGender, serverCall == 1, MonoSingleton<FriendJingdianManager>.Instance.called);

                                    }
                                    else if (selectedtableCallCAll.seatId == MonoSingleton<FriendJingdianManager>.Instance.leftSeatId)  //! 左侧玩家
                                    {
                                        this.leftoperaCom.OutShowGrab(selectedtableCallCAll.call);
                                        effectFilePath = TableVoiceHelper.QiangDiZhu(MonoSingleton<FriendJingdianManager>.Instance.leftGender, serverCall == 1, MonoSingleton<FriendJingdianManager>.Instance.called);
                                    }
                                    else if (selectedtableCallCAll.seatId == MonoSingleton<FriendJingdianManager>.Instance.rightSeatId) //! 右侧玩家
                                    {
                                        this.rightoperaCom.OutShowGrab(selectedtableCallCAll.call);
                                        effectFilePath = TableVoiceHelper.QiangDiZhu(MonoSingleton<FriendJingdianManager>.Instance.rightGender, serverCall == 1, MonoSingleton<FriendJingdianManager>.Instance.called);
                                    }
                                }
                                else        //! 显示叫牌 音效
                                {
                                    if (selectedtableCallCAll.seatId == MonoSingleton<FriendJingdianManager>.Instance.mySeatId) //!是我的状态
                                    {
                                        this.myoperaCom.OutShowCall(selectedtableCallCAll.call);
                                        effectFilePath = TableVoiceHelper.JiaoFen(MonoSingleton<FriendJingdianManager>.Instance.myGender, serverCall, MonoSingleton<FriendJingdianManager>.Instance.called);
                                    }
                                    else if (selectedtableCallCAll.seatId == MonoSingleton<FriendJingdianManager>.Instance.leftSeatId) //! 左侧玩家
                                    {
                                        this.leftoperaCom.OutShowCall(selectedtableCallCAll.call);
                                        effectFilePath = TableVoiceHelper.JiaoFen(MonoSingleton<FriendJingdianManager>.Instance.leftGender, serverCall, MonoSingleton<FriendJingdianManager>.Instance.called);
                                    }
                                    else if (selectedtableCallCAll.seatId == MonoSingleton<FriendJingdianManager>.Instance.rightSeatId) //! 右侧玩家
                                    {
                                        this.rightoperaCom.OutShowCall(selectedtableCallCAll.call);
                                        effectFilePath = TableVoiceHelper.JiaoFen(MonoSingleton<FriendJingdianManager>.Instance.rightGender, serverCall, MonoSingleton<FriendJingdianManager>.Instance.called);
                                    }
                                }

                                // effectFilePath stays an empty string when the seat matches none
                                // of the three ids. The voice helpers may also return null, which
                                // this check leaves unplayed.
                                if (effectFilePath != null)
                                {
                                    SoundMgr.Instance.PlayVoice(effectFilePath);
                                }
                                break;
                            }
                        //! 发牌开始
                        case "game_start":
                            {
                                // Applies the dizhu seat and the base cards. The played cards are
                                // cleared and the base cards are shown face up with their
                                // multiplier description. If my seat is the dizhu seat, the base
                                // cards join my hand; otherwise the dizhu seat's card counter is
                                // updated. The dizhu marker then flies to that seat's head.
                                var obj_tablecallstart = (TMsgBody.registerObj as TableCallGameStartPackage).result;
                                MonoSingleton<FriendJingdianManager>.Instance.ccrc = obj_tablecallstart.stat.ccrc;
                                MonoSingleton<FriendJingdianManager>.Instance.dizhuSeatId = (obj_tablecallstart.stat.dizhu);
                                //! 底牌数组
                                System.Collections.Generic.List<int> cardInfo = obj_tablecallstart.stat.basecard;
                                //! 显示底牌正面
                                myoperaCom.UpdateState(GameConstDefi.PlayerState.IDEL);
                                // All three seats go idle and their played cards are cleared
                                // before the base cards are shown.
                                leftoperaCom.UpdateState(GameConstDefi.PlayerState.IDEL);
                                rightoperaCom.UpdateState(GameConstDefi.PlayerState.IDEL);
                                myoperaCom.ClearOutCards();
                                leftoperaCom.ClearOutCards();
                                rightoperaCom.ClearOutCards();

                                topCom.DownCardShow(cardInfo, true);
                                string effectName = "";

                                topCom.ShowBaseCardMultiInfo(obj_tablecallstart.stat.bcdesc, obj_tablecallstart.stat.bcmulti);

                                if (MonoSingleton<FriendJingdianManager>.Instance.dizhuSeatId == MonoSingleton<FriendJingdianManager>.Instance.mySeatId)    //! 我是地主
                                {
                                    if (!GameCommon.IsWideScreen())
                                    {
                                        // Only narrow screens switch to the narrower cell, because
                                        // the hand is about to grow by the base cards.
                                        this.myCardsTran.GetComponent<GridLayoutGroup>().cellSize = this.narrowSpace;
                                    }
                                    // The base cards are converted and sorted separately, so
                                    // SetCardList can tell which of my sorted cards came from the
                                    // base and animate them in.
                                    List<CardInfo> baseCardInfoList = new List<CardInfo>();

                                    for (int i = 0; i < cardInfo.Count; i++)
                                    {
                                        //! 底牌是已发出的牌
                                        baseCardInfoList.Add(new CardInfo(cardInfo[i]));
                                    }
                                    baseCardInfoList = CardCommon.GetCardListSorted(baseCardInfoList);

                                    {
                                        List<CardInfo> myCardInfoList = new List<CardInfo>();

                                        //! 牌到手中，自己的牌需要重新排序
                                        for (int i = 0; i < cardInfo.Count; i++)
                                        {
                                            // The base card numbers are appended to mycards. The
                                            // whole hand is then converted, sorted and scanned for
                                            // the zha list again before the cards are laid out.
                                            this.mycards.Add(cardInfo[i]);
                                        }
                                        for (int i = 0; i < this.mycards.Count; i++)
                                        {
                                            myCardInfoList.Add(new CardInfo(this.mycards[i]));
                                        }

                                        myCardInfoList = CardCommon.GetCardListSorted(myCardInfoList);
                                        this.mycardZhaList = DDZJDCardHelper.FindZhadanList(this.mycards);
                                        // Passing baseCardInfoList makes SetCardList hide the
                                        // matching cards' Panel and start AddBaseCards, which
                                        // animates them into place.
                                        this.SetCardList(myCardInfoList, this.myCardsTran, this.mycardslist, false, baseCardInfoList);
                                    }

                                    this.dizhuMaoFlyCom.PlayDizhumaoFly(myPlayerHead.dizhumaoPos);
                                }
                                else if (obj_tablecallstart.stat.dizhu == MonoSingleton<FriendJingdianManager>.Instance.leftSeatId)//! 左侧玩家是地主
                                {
                                    this.tipCom.leftSeatCard = 20;   //! 地主发20张牌.
                                    this.leftoperaCom.UpdateCardsNum(this.tipCom.leftSeatCard);
                                    this.dizhuMaoFlyCom.PlayDizhumaoFly(leftPlayerHead.dizhumaoPos);
                                }
                                else if (obj_tablecallstart.stat.dizhu == MonoSingleton<FriendJingdianManager>.Instance.rightSeatId)   //! 右侧玩家是地主
                                {
                                    this.tipCom.rightSeatCard = 20;       //! 地主 20张 的牌.
                                    this.rightoperaCom.UpdateCardsNum(this.tipCom.rightSeatCard);
                                    this.dizhuMaoFlyCom.PlayDizhumaoFly(rightPlayerHead.dizhumaoPos);
                                }

                                // The multiplier display and card recorder are refreshed from the
                                // game_start stat. An event tells the recorder dialog to update.
                                this.bottomCom.multiCom.RefreshMultiWithStat(obj_tablecallstart.stat, dzBeishu);
                                Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = obj_tablecallstart.myCardNote;
                                EventCenter.Instance.SendEvent(NoticeType.CardRecorder_DialogUpdateCardRecorder);
                                // Picks a voice for the revealed base cards; it is played only
                                // when the helper returns a value.
                                effectName = TableVoiceHelper.KaiDiPai(MonoSingleton<FriendJingdianManager>.Instance.rightGender, cardInfo);
                                if (effectName != null)
                                {
                                    SoundMgr.Instance.PlayVoice(effectName);
                                }
                                break;
                            }

                        case "start_jiabei":
                            {
                                //! 开始加倍
                                this.canNext = false;

                                // canNext was cleared above. StartJiabeiHandler sets it again
                                // after its half-second delay.
                                var callStartJiabei = ((TableCallStartJiabeiPackage)TMsgBody.registerObj).result;
                                StartCoroutine(StartJiabeiHandler(callStartJiabei));
                                break;
                            }

                        case "user_jiabei":
                            {
                                // JiabeiEndHandler runs synchronously up to its first yield. If
                                // this is the last jiabei it clears canNext before this case ends,
                                // which holds the queue through the end delay. Otherwise canNext
                                // stays true.
                                var userJiaBei = ((TableUserJiaBeiPackage)TMsgBody.registerObj).result;
                                StartCoroutine(JiabeiEndHandler(userJiaBei));

                                // The chosen multiplier is stored for the seat that acted, and
                                // RefreshMultiJiabei then reads these per-seat values.
                                if (userJiaBei.seatId == MonoSingleton<FriendJingdianManager>.Instance.mySeatId)
                                {
                                    MonoSingleton<FriendJingdianManager>.Instance.mySeatJiabei = userJiaBei.multi;
                                }
                                else if (userJiaBei.seatId == MonoSingleton<FriendJingdianManager>.Instance.leftSeatId)
                                {
                                    MonoSingleton<FriendJingdianManager>.Instance.leftSeatJiabei = userJiaBei.multi;
                                }
                                else if (userJiaBei.seatId == MonoSingleton<FriendJingdianManager>.Instance.rightSeatId)
                                {
                                    MonoSingleton<FriendJingdianManager>.Instance.rightSeatJiabei = userJiaBei.multi;
                                }
                                this.bottomCom.multiCom.RefreshMultiJiabei();
                                break;
                            }

                        /** 出牌
                         *String ccrc //! 出牌轮次
                         *int seatId //! 出牌的请求方
                         *list cards //! 出牌
                         *list handCards //! 手牌
                         */
                        case "card":
                            {
                                // The whole card case runs without yielding, so canNext is cleared
                                // here and set again at the end of the same call.
                                this.canNext = false;
                                MonoSingleton<FriendJingdianManager>.Instance.isMyOutTurn = false;
                                var obj_tablecallcard = (TMsgBody.registerObj as TableCallCardPackage).result;
                                MonoSingleton<FriendJingdianManager>.Instance.ccrc = obj_tablecallcard.stat.ccrc;
                                MonoSingleton<FriendJingdianManager>.Instance.topCardTypeId = obj_tablecallcard.topCardTypeId;
                                // It is a new round when the top seat equals the operator seat, or
                                // when there is no top seat (0). Example: topseat 2 and nowop 2
                                // means seat 2's last play went unbeaten, so seat 2 leads a new
                                // round.
                                MonoSingleton<FriendJingdianManager>.Instance.isNewRound = (obj_tablecallcard.stat.topseat == obj_tablecallcard.stat.nowop || obj_tablecallcard.stat.topseat == 0);
                                // The cards just played are grayed in the top component's display.
                                this.topCom.CardChangeGray(obj_tablecallcard.outCards);
                                int leftCardNum = 0;
                                if (obj_tablecallcard.seatId == MonoSingleton<FriendJingdianManager>.Instance.mySeatId)
                                {
                                    // My hand is replaced by the server's handCards and the zha
                                    // list is recomputed. The dizhu icon moves to the last active
                                    // card. The hand's cell goes back to wideSpace once 17 or
                                    // fewer cards remain.
                                    this.mycards = obj_tablecallcard.handCards;
                                    leftCardNum = this.mycards.Count;
                                    this.mycardZhaList = DDZJDCardHelper.FindZhadanList(this.mycards);
                                    this.myoperaCom.ClearOutCards();
                                    // OutCardsHandler receives mycardslist as well as the played
                                    // numbers, so it can act on my hand card objects.
                                    this.myoperaCom.OutCardsHandler(obj_tablecallcard.cards, this.mycardslist, this._cardPrefab_M, MonoSingleton<FriendJingdianManager>.Instance.topCardTypeId);
                                    this.ResetDizhuIconShow();
                                    if (obj_tablecallcard.handCards.Count <= 17)
                                    {
                                        this.myCardsTran.GetComponent<GridLayoutGroup>().cellSize = this.wideSpace;
                                    }
                                    List<CardInfo> myCardInfoList = new List<CardInfo>();
                                    for (int i = 0; i < this.mycards.Count; i++)
                                    {
                                        myCardInfoList.Add(new CardInfo(this.mycards[i]));
                                    }
                                    myCardInfoList = CardCommon.GetCardListSorted(myCardInfoList, false);
                                    // ResetMyCards only refreshes the zha markers on the existing
                                    // card objects. It does not create or remove cards.
                                    this.ResetMyCards(myCardInfoList, this.myCardsTran);
                                    this.selectDiverseOutCard.gameObject.SetActive(false);
                                    this.myoperaCom.ShowLastCardsVoice(this.mycards.Count);
                                }
                                else if (obj_tablecallcard.seatId == MonoSingleton<FriendJingdianManager>.Instance.leftSeatId)
                                {
                                    this.leftoperaCom.ClearOutCards();
                                    this.leftoperaCom.OutCardsHandler(obj_tablecallcard.cards, this._cardPrefab_M, MonoSingleton<FriendJingdianManager>.Instance.topCardTypeId);
                                    // For the left seat, the card counter comes from
                                    // handCards.Count. Its outCards are converted into
                                    // outCardsLastPerson, which is cleared first so it holds only
                                    // this message's cards.
                                    this.tipCom.leftSeatCard = obj_tablecallcard.handCards.Count;
                                    leftCardNum = this.tipCom.leftSeatCard;
                                    this.leftoperaCom.UpdateCardsNum(this.tipCom.leftSeatCard);
                                    Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Clear();
                                    for (int i = 0; i < obj_tablecallcard.outCards.Count; i++)
                                    {
                                        List<CardInfo> item = CardCommon.ConvertServerNumList2CardInfoList(obj_tablecallcard.outCards[i]);
                                        Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Add(item);
                                    }
                                }
                                else if (obj_tablecallcard.seatId == MonoSingleton<FriendJingdianManager>.Instance.rightSeatId)
                                {
                                    this.rightoperaCom.ClearOutCards();
                                    this.rightoperaCom.OutCardsHandler(obj_tablecallcard.cards, this._cardPrefab_M, MonoSingleton<FriendJingdianManager>.Instance.topCardTypeId);
                                    // For the right seat, the same is done into
                                    // outCardsNextPerson.
                                    this.tipCom.rightSeatCard = obj_tablecallcard.handCards.Count;
                                    leftCardNum = this.tipCom.rightSeatCard;
                                    this.rightoperaCom.UpdateCardsNum(this.tipCom.rightSeatCard);
                                    Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Clear();
                                    for (int i = 0; i < obj_tablecallcard.outCards.Count; i++)
                                    {
                                        List<CardInfo> item = CardCommon.ConvertServerNumList2CardInfoList(obj_tablecallcard.outCards[i]);
                                        Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Add(item);
                                    }


                                }
                                // When the seat that just played has 1 or 2 cards left, the
                                // background music switches. A count of 0 does not switch it.
                                if (leftCardNum <= 2 && leftCardNum > 0)
                                {
                                    SoundMgr.Instance.PlayBGAudio("bgm_table_left2", false, true);
                                }

                                this.bottomCom.multiCom.RefreshMultiWithStat(obj_tablecallcard.stat, dzBeishu);
                                Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = obj_tablecallcard.myCardNote;
                                EventCenter.Instance.SendEvent(NoticeType.CardRecorder_DialogUpdateCardRecorder);
                                this.canNext = true;
                                break;
                            }

                        case "game_win":
                            {
                                // Ends the deal: inGame and selfReady are cleared, the result is
                                // stored in both managers, an event shows the settlement button,
                                // and every AI head marker is hidden.
                                Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                                MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                                canNext = false;
                                MonoSingleton<FriendJingdianManager>.Instance.inGame = false;
                                MonoSingleton<FriendJingdianManager>.Instance.selfReady = false;

                                var gameWinNetData = ((TableCallGameWinPackage)TMsgBody.registerObj).result;
                                MonoSingleton<FriendJingdianManager>.Instance.gameWinData = gameWinNetData;
                                MonoSingleton<FriendTableJiesuanManager>.Instance.friendGameWin = gameWinNetData;
                                EventCenter.Instance.SendEvent(NoticeType.Jiesuan_ShowFriendJiesuanButton);

                                myPlayerHead.ChangeAiHeadShow(false);
                                leftPlayerHead.ChangeAiHeadShow(false);
                                rightPlayerHead.ChangeAiHeadShow(false);

                                // When nowin is 1 the table goes back to READY without settlement.
                                // The hand objects are destroyed and the queue reopens at once.
                                // Any other value refreshes the win multiplier and hands off to
                                // GameWinHandler.
                                if (gameWinNetData.nowin == 1)
                                {
                                    tipCom.UpdateState(GameConstDefi.GameState.READY);
                                    topCom.UpdateState(GameConstDefi.GameState.READY);
                                    myoperaCom.UpdateState(0);
                                    leftoperaCom.UpdateState(0);
                                    rightoperaCom.UpdateState(0);
                                    // Destroy takes effect at the end of the frame, so childCount
                                    // does not change inside this loop and every child is reached.
                                    for (int i = 0; i < myCardsTran.childCount; i++)
                                    {
                                        Destroy(myCardsTran.GetChild(i).gameObject);
                                    }
                                    this.mycardslist.Clear();
                                    ReadyGame();
                                    canNext = true;
                                }
                                else
                                {
                                    // dzMul is 2 when my seat is the dizhu seat and 1 otherwise.
                                    // Example: publicmulti 6 and basemulti 1 are shown with a
                                    // factor of 2 only for the dizhu seat.
                                    var dzMul = 1;

                                    if (MonoSingleton<FriendJingdianManager>.Instance.dizhuSeatId == MonoSingleton<FriendJingdianManager>.Instance.mySeatId)
                                    {
                                        dzMul *= 2;
                                    }

                                    bottomCom.multiCom.RefreshMultiWin(MonoSingleton<FriendTableJiesuanManager>.Instance.friendGameWin.publicmulti, MonoSingleton<FriendTableJiesuanManager>.Instance.friendGameWin.basemulti, dzMul);

                                    StartCoroutine(GameWinHandler(gameWinNetData));
                                }

                                break;
                            }


                        case "rb":
                            {
                                // robots is indexed by seat id minus 1. Each entry is compared
                                // through ToString().ToLower() against "true", which matches both
                                // a bool true and the string "true" in any case. Only my own flag
                                // changes the tuoguan state.
                                DDZ.Table.TableCallRobot obj_robot = (TMsgBody.registerObj as TableCallRbPackage).result;
                                bool state = (obj_robot.robots[MonoSingleton<FriendJingdianManager>.Instance.mySeatId - 1].ToString().ToLower() == "true");
                                this.TuoguanStateSet(state);
                                this.myPlayerHead.ChangeAiHeadShow(state);

                                bool leftState = (obj_robot.robots[MonoSingleton<FriendJingdianManager>.Instance.leftSeatId - 1].ToString().ToLower() == "true");
                                this.leftPlayerHead.ChangeAiHeadShow(leftState);

                                bool rightState = (obj_robot.robots[MonoSingleton<FriendJingdianManager>.Instance.rightSeatId - 1].ToString().ToLower() == "true");
                                this.rightPlayerHead.ChangeAiHeadShow(rightState);
                                this.canNext = true;
                            }
                            break;

                        // Any other call action is ignored, and the queue reopens.
                        default:
                            this.canNext = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Marks the table as left, switches the music back, unregisters the manager's messages and
        /// sends an event to hide the lobby mask layer. Clearing isinitfinsh stops Update from
        /// dispatching until the next LoadRes. The hand card objects are destroyed and the prefab
        /// references dropped.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            MonoSingleton<FriendJingdianManager>.Instance.inTable = false;
            SoundMgr.Instance.PlayBGAudio("bgm_hall", false, true);
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();        //! 消息解绑
            EventCenter.Instance.SendEvent(NoticeType.Table_Union_Close_HideLayer);    //! 发送消息 隐藏大厅左侧的mask遮罩层

            this.isinitfinsh = false;
            _cardPrefab = null;
            _cardPrefab_M = null;
            if (this.myCardsTran != null)
            {
                // Destroy is deferred to the end of the frame, so iterating by index with a fixed
                // childCount reaches every card.
                for (int i = 0; i < this.myCardsTran.childCount; i++)
                {
                    GameObject.Destroy(this.myCardsTran.GetChild(i).gameObject);
                }
            }
            if (this.mycardslist != null)
            {
                this.mycardslist.Clear();
            }
        }

        #endregion

        #region logic function

        /// <summary>
        /// Resets the table between deals: it closes popups, resets the flying dizhu marker if that
        /// component exists, and resets the shared round data. It runs after LoadRes, on a
        /// fake-table return and on a no-winner game_win.
        /// </summary>
        private void ReadyGame()
        {
            this.ClearWinds();
            this.dizhuMaoFlyCom?.Reset();
            this.ClearDatas();
        }

        /// <summary>
        /// Closes every popup that could cover the table (startup fund, personal info, bag,
        /// settings, round settlement, reward popups, loading, chat).
        /// </summary>
        private void ClearWinds()     //! 清理掉界面
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFriendJiesuanRoundView>();
            UIRewardPopupsMgr.Instance.CloseWindowNormal();

            MonoSingleton<UILoadingView>.Instance.CloseLoading();

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>();
        }

        /// <summary>
        /// A dizhuSeatId of -1 means no dizhu seat is chosen; TableinfoHandler checks dizhuSeatId
        /// &gt; 0 before refreshing jiabei. All three multipliers go back to 1 and the call count
        /// to 0.
        /// </summary>
        private void ClearDatas()   //! 清理全局的数据
        {
            MonoSingleton<FriendJingdianManager>.Instance.dizhuSeatId = -1;   //! 指定位置
            MonoSingleton<FriendJingdianManager>.Instance.mySeatJiabei = 1;
            MonoSingleton<FriendJingdianManager>.Instance.leftSeatJiabei = 1;
            MonoSingleton<FriendJingdianManager>.Instance.rightSeatJiabei = 1;
            MonoSingleton<FriendJingdianManager>.Instance.calledGrab = false;
            MonoSingleton<FriendJingdianManager>.Instance.called = 0;
        }

        /// <summary>
        /// Opens the lobby view, but only once table info has been received.
        /// </summary>
        private void Reconnect2Lobby_Handler()
        {
            if (MonoSingleton<FriendJingdianManager>.Instance.tableInfo == null)
            {
                return;
            }
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
        }

        /// <summary>
        /// Redraws the table from a table_info snapshot. It fills the heads (a seat with uid 0 or
        /// below is treated as empty and reset) and shows coins and seat states. It then branches
        /// on the table state. States 15, 18 and 20 rebuild a game in progress. It ends by
        /// refreshing the multipliers and reopening the queue.
        /// </summary>
        private IEnumerator TableinfoHandler(DDZ.Table.TableInfo _tableInfo)
        {
            this.myPlayerHead.SetPlayerNormalInfo(MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.mySeatId]);
            if (MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.rightSeatId].uid > 0)
            {
                this.rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.rightSeatId]);
            }
            else
            {
                this.rightPlayerHead.Reset();
            }
            if (MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.leftSeatId].uid > 0)
            {
                this.leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.leftSeatId]);
            }
            else
            {
                this.leftPlayerHead.Reset();
            }

            this.myPlayerHead.ResetPlayerTCoin(MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.mySeatId].mscore, false);
            this.leftPlayerHead.ResetPlayerTCoin(MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.leftSeatId].mscore, false);
            this.rightPlayerHead.ResetPlayerTCoin(MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.rightSeatId].mscore, false);

            this.tipCom.UpdateStateFakeTable(MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.mySeatId].state);
            this.myoperaCom.UpdateState(MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.mySeatId].state);
            this.rightoperaCom.UpdateState(MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.rightSeatId].state);
            this.leftoperaCom.UpdateState(MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.leftSeatId].state);


            // Old cards are hidden, not destroyed, so SetCardList can reuse them as a pool.
            for (int i = 0; i < this.myCardsTran.childCount; i++)
            {
                this.myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            this.mycardslist.Clear();
            this.topCom.UpdateDetailRoundCount(_tableInfo.ftInfo.curRound, _tableInfo.ftInfo.totalRound);
            switch (MonoSingleton<FriendJingdianManager>.Instance.tableInfo.stat.state)
            {
                // State 10 only resets the tip and top components, the dizhu marker and any
                // popups.
                case 10:  //! 开始状态
                    {
                        this.tipCom.UpdateState(10);
                        this.topCom.UpdateState(10);
                        this.dizhuMaoFlyCom.Reset();
                        this.ClearWinds();
                        break;
                    }

                // State 40 passes the state through to the top, bottom and tip components without
                // touching the cards.
                case 40:  //! 可重连真实牌桌状态
                    {
                        this.topCom.UpdateState(MonoSingleton<FriendJingdianManager>.Instance.tableInfo.stat.state);
                        this.bottomCom.UpdateState(MonoSingleton<FriendJingdianManager>.Instance.tableInfo.stat.state);
                        this.tipCom.UpdateState(MonoSingleton<FriendJingdianManager>.Instance.tableInfo.stat.state);


                        break;
                    }
                // These three states share one restore path. It marks inGame, reloads the card
                // recorder and top type, lays out my hand from my seat's card list, and restores
                // the other seats' operating views, card counts, base cards, grayed played cards
                // and dizhu marker.
                case 15:    //! 叫牌状态
                case 18:
                case 20:
                
                {
                    //! 真实游戏阶段
                    MonoSingleton<FriendJingdianManager>.Instance.inGame = true;
                    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = MonoSingleton<FriendJingdianManager>.Instance.tableInfo.myCardNote;
                    MonoSingleton<FriendJingdianManager>.Instance.topCardTypeId = MonoSingleton<FriendJingdianManager>.Instance.tableInfo.stat.topCardTypeId;

                    EventCenter.Instance.SendEvent(NoticeType.CardRecorder_DialogUpdateCardRecorder);

                    this.myoperaCom.UpdateState(GameConstDefi.PlayerState.IDEL);
                    this.leftoperaCom.UpdateState(GameConstDefi.PlayerState.IDEL);
                    this.rightoperaCom.UpdateState(GameConstDefi.PlayerState.IDEL);

                    this.topCom.UpdateState(MonoSingleton<FriendJingdianManager>.Instance.tableInfo.stat.state);
                    this.bottomCom.UpdateState(MonoSingleton<FriendJingdianManager>.Instance.tableInfo.stat.state);
                    this.tipCom.UpdateState(MonoSingleton<FriendJingdianManager>.Instance.tableInfo.stat.state);

                    // My hand comes straight from my seat's card list in the snapshot, and the zha
                    // list is computed from it before SetCardList marks the cards.
                    this.mycards = MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.mySeatId].card;
                    this.mycardZhaList = DDZJDCardHelper.FindZhadanList(this.mycards);
                    List<CardInfo> cardInfoList = new List<CardInfo>();
                    //! 牌到手中，自己的牌需要重新排序
                    for (int i = 0; i < this.mycards.Count; i++)
                    {
                        cardInfoList.Add(new CardInfo(this.mycards[i]));
                    }
                    cardInfoList = CardCommon.GetCardListSorted(cardInfoList);
                    SetCardList(cardInfoList, this.myCardsTran, this.mycardslist);
                    
                    
                    // Waits one frame after laying out the cards, then starts the cell width at
                    // 100 and tweens it over 0.5 s, so the restored hand spreads out.
                    yield return null;

                    var myCardsGroup = this.myCardsTran.GetComponent<GridLayoutGroup>();
                    myCardsGroup.cellSize = new Vector2(100, 214);
                    // Narrow screens with more than 17 cards tween to narrowSpace; everything else
                    // tweens to wideSpace. Example: 20 cards on a narrow screen end at 158 wide,
                    // 17 cards at 166.
                    if (mycards.Count > 17 && !GameCommon.IsWideScreen())
                    {
                        DOTween.To(() => { return myCardsGroup.cellSize; }, x => myCardsGroup.cellSize = x, this.narrowSpace, 0.5f).SetEase(Ease.OutBack);
                    }
                    else
                    {
                        DOTween.To(() => { return myCardsGroup.cellSize; }, x => myCardsGroup.cellSize = x, this.wideSpace, 0.5f).SetEase(Ease.OutBack);
                    }

                    // canCatchCardsServer is restored before the operating components are updated,
                    // so they see the current value.
                    MonoSingleton<FriendJingdianManager>.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;
                    this.myoperaCom.UpdateByTableSeat(MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.mySeatId], MonoSingleton<FriendJingdianManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    this.leftoperaCom.UpdateByTableSeat(MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.leftSeatId], MonoSingleton<FriendJingdianManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    this.rightoperaCom.UpdateByTableSeat(MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.rightSeatId], MonoSingleton<FriendJingdianManager>.Instance.tableInfo.stat.state, _cardPrefab_M);

                    //! 拖管状态处理
                    bool state = MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.mySeatId].robot == 1;
                    // A robot value of 1 on my seat restores the tuoguan state, which grays and
                    // locks the rebuilt hand.
                    TuoguanStateSet(state);

							
                    // The other seats' counters use the length of their card lists in the
                    // snapshot.
                    this.tipCom.leftSeatCard = MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.leftSeatId].card.Count;
                    this.tipCom.rightSeatCard = MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[MonoSingleton<FriendJingdianManager>.Instance.rightSeatId].card.Count;
                    this.leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    this.rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                    //! 底牌数组
                    List<int> cardInfo = _tableInfo.stat.basecard;
                    // The base cards are shown without the face-up flag that game_start passes.
                    // Each seat's earlier plays are then grayed in the top component.
                    this.topCom.DownCardShow(cardInfo, false);

                    //! 设置 地主的牌 为灰色
                    this.topCom.CardChangeGray(_tableInfo.seat1.outCards);
                    this.topCom.CardChangeGray(_tableInfo.seat2.outCards);
                    this.topCom.CardChangeGray(_tableInfo.seat3.outCards);

                    topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                    MonoSingleton<FriendJingdianManager>.Instance.topcards = _tableInfo.stat.topcard;
                    MonoSingleton<FriendJingdianManager>.Instance.dizhuSeatId = MonoSingleton<FriendJingdianManager>.Instance.tableInfo.stat.dizhu;
                    // The dizhu marker is placed directly on the right head with SetDizhumaoShow,
                    // not flown there.
                    if (MonoSingleton<FriendJingdianManager>.Instance.dizhuSeatId == MonoSingleton<FriendJingdianManager>.Instance.mySeatId)
                    {
                        this.dizhuMaoFlyCom.SetDizhumaoShow(this.myPlayerHead.dizhumaoPos);
                    }
                    else if (MonoSingleton<FriendJingdianManager>.Instance.dizhuSeatId == MonoSingleton<FriendJingdianManager>.Instance.leftSeatId)
                    {
                        this.dizhuMaoFlyCom.SetDizhumaoShow(this.leftPlayerHead.dizhumaoPos);
                    }
                    else if (MonoSingleton<FriendJingdianManager>.Instance.dizhuSeatId == MonoSingleton<FriendJingdianManager>.Instance.rightSeatId)
                    {
                        this.dizhuMaoFlyCom.SetDizhumaoShow(this.rightPlayerHead.dizhumaoPos);
                    }


                    MonoSingleton<FriendJingdianManager>.Instance.isNewRound = (_tableInfo.stat.topseat == _tableInfo.stat.nowop || _tableInfo.stat.topseat == 0);
                    if (MonoSingleton<FriendJingdianManager>.Instance.tableInfo.stat.nowop == MonoSingleton<FriendJingdianManager>.Instance.mySeatId && !MonoSingleton<FriendJingdianManager>.Instance.isNewRound)
                    {
                        yield return DDZJDCardHelperIE.Tips(this.mycards, MonoSingleton<FriendJingdianManager>.Instance.topcards, MonoSingleton<FriendJingdianManager>.Instance.topCardTypeId);
                        this.tipCard = DDZJDCardHelperIE.allTips;
                    }
                    // The jiabei multipliers are restored only after a dizhu seat has been chosen.
                    if (MonoSingleton<FriendJingdianManager>.Instance.dizhuSeatId > 0)
                    {
                        this.bottomCom.multiCom.ReconnectRefreshMultiJiabei(MonoSingleton<FriendJingdianManager>.Instance.tableseatDict);
                    }
                    break;
                }
            }

            // Runs for every state, including states the switch does not list. The queue reopens
            // only here, after any waits inside the switch.
            this.bottomCom.multiCom.RefreshMultiWithStat(_tableInfo.stat, _tableInfo.config.basemulti);
            this.canNext = true;
        }

        private IEnumerator GameReadyHandler(DDZ.Table.TableCallGameReady gameReady)
        {
            // My cards come from cards0, cards1 or cards2 at index mySeatId - 1. The left seat is
            // the one before mine and the right seat the one after. Example: seat 2 takes cards1,
            // the left count comes from cards0 and the right count from cards2. With no matching
            // seat, mycards stays null.
            this.mycards = null;
            if (MonoSingleton<FriendJingdianManager>.Instance.mySeatId == 1)
            {
                this.mycards = gameReady.cards0;
                tipCom.leftSeatCard = gameReady.cards2.Count;
                tipCom.rightSeatCard = gameReady.cards1.Count;
            }
            else if (MonoSingleton<FriendJingdianManager>.Instance.mySeatId == 2)
            {
                this.mycards = gameReady.cards1;
                tipCom.leftSeatCard = gameReady.cards0.Count;
                tipCom.rightSeatCard = gameReady.cards2.Count;
            }
            else if (MonoSingleton<FriendJingdianManager>.Instance.mySeatId == 3)
            {
                this.mycards = gameReady.cards2;
                tipCom.leftSeatCard = gameReady.cards1.Count;
                tipCom.rightSeatCard = gameReady.cards0.Count;
            }

            // The count from FindZhadanNum drives the BombCount animation, which runs alongside
            // the deal.
            int zhaNum = DDZJDCardHelper.FindZhadanNum(this.mycards);
            StartCoroutine(jizhaeff(zhaNum));

            // The previous hand's objects are hidden for reuse before the sorted new hand is laid
            // out and its zha markers are set.
            for (int i = 0; i < this.myCardsTran.childCount; i++)
            {
                this.myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            this.mycardslist.Clear();
            List<CardInfo> myCardInfoList = new List<CardInfo>();
            for (int i = 0; i < this.mycards.Count; i++)
            {
                myCardInfoList.Add(new CardInfo(this.mycards[i]));
            }
            myCardInfoList = CardCommon.GetCardListSorted(myCardInfoList);
            mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
            this.SetCardList(myCardInfoList, this.myCardsTran, this.mycardslist);
            
            // Same one-frame wait as the reconnect path, then the cell tweens from width 100 to
            // wideSpace over 0.5 s.
            yield return null;

            var myCardsGroup = this.myCardsTran.GetComponent<GridLayoutGroup>();
            myCardsGroup.cellSize = new Vector2(100, 214);
            DOTween.To(() => { return myCardsGroup.cellSize; }, x => myCardsGroup.cellSize = x, this.wideSpace, 0.5f).SetEase(Ease.OutBack);

            SoundMgr.Instance.PlayVoice("mopai");
            tipCom.ShowRoomDesc();
            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);

            // The card recorder is loaded from the deal message, and its dialog is told to update.
            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameReady.myCardNote;
            EventCenter.Instance.SendEvent(NoticeType.CardRecorder_DialogUpdateCardRecorder);

            // When another seat plays first, the queue waits one more second before reopening,
            // which keeps the deal animation on screen before that seat's turn arrives.
            if (gameReady.firstSeat != MonoSingleton<FriendJingdianManager>.Instance.mySeatId)
            {
                yield return new WaitForSeconds(1f);
                this.canNext = true;
            }
            else
            {
                this.canNext = true;
            }
        }




        /// <summary>
        /// After a 0.5 s pause, it shows my jiabei choice with its timer and the others' timers,
        /// then reopens the queue.
        /// </summary>
        private IEnumerator StartJiabeiHandler(DDZ.Table.TableCallStartJiabei startJiabei)
        {
            yield return new WaitForSeconds(0.5f);
            this.myoperaCom.OpreateStartJiabei(startJiabei.optime);
            this.leftoperaCom.OpreateAll(startJiabei.optime);
            this.rightoperaCom.OpreateAll(startJiabei.optime);
            this.canNext = true;
            yield break;
        }

        /// <summary>
        /// Maps multi 1, 2 and 4 to the voice types; any other value keeps BuJiaBei. It shows the
        /// result on the acting seat's operating and head components and plays that seat's voice.
        /// On jiabei_end it holds the queue, waits, then ends jiabei on all three seats.
        /// </summary>
        private IEnumerator JiabeiEndHandler(DDZ.Table.TableUserJiaBei userJiaBei)
        {
            string effectFile = "";    //! 音效文件
            TableVoiceHelper.JiaBeiType jbType = TableVoiceHelper.JiaBeiType.BuJiaBei;
            switch (userJiaBei.multi)
            {
                case 1:
                    jbType = TableVoiceHelper.JiaBeiType.BuJiaBei;
                    break;
                case 2:
                    jbType = TableVoiceHelper.JiaBeiType.JiaBei;
                    break;
                case 4:
                    jbType = TableVoiceHelper.JiaBeiType.ChaoJiJiaBei;
                    break;
                default:
                    break;
            }

            // A multi of 4 sets hasSuperJiabei. That lengthens the closing wait to 1 s instead of
            // 0.5 s, and the flag is cleared after that wait.
            if (userJiaBei.multi == 4)
            {
                MonoSingleton<FriendJingdianManager>.Instance.hasSuperJiabei = true;
            }

            if (MonoSingleton<FriendJingdianManager>.Instance.mySeatId == userJiaBei.seatId)   //! 加倍结果 我的
            {
                this.myoperaCom.OutShowJiabei(userJiaBei.multi);
                this.myPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                effectFile = TableVoiceHelper.JiaBei(MonoSingleton<FriendJingdianManager>.Instance.myGender, jbType);
            }
            else if (MonoSingleton<FriendJingdianManager>.Instance.rightSeatId == userJiaBei.seatId)    //! 加倍结果 右侧玩家
            {
                this.rightoperaCom.OutShowJiabei(userJiaBei.multi);
                this.rightPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                effectFile = TableVoiceHelper.JiaBei(MonoSingleton<FriendJingdianManager>.Instance.rightGender, jbType);
            }
            else if (MonoSingleton<FriendJingdianManager>.Instance.leftSeatId == userJiaBei.seatId)   //! 加倍结果 左侧玩家
            {
                this.leftoperaCom.OutShowJiabei(userJiaBei.multi);
                this.leftPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                effectFile = TableVoiceHelper.JiaBei(MonoSingleton<FriendJingdianManager>.Instance.leftGender, jbType);
            }

            if (effectFile != null)
            {
                SoundMgr.Instance.PlayVoice(effectFile);
            }

            if (userJiaBei.jiabei_end)
            {
                // This line runs before the coroutine's first yield, so canNext is already false
                // when HandleMessage returns for this message.
                this.canNext = false;

                if (MonoSingleton<FriendJingdianManager>.Instance.hasSuperJiabei)
                {
                    yield return new WaitForSeconds(1f);
                    MonoSingleton<FriendJingdianManager>.Instance.hasSuperJiabei = false;
                }
                else
                {
                    yield return new WaitForSeconds(0.5f);
                }


                this.myoperaCom.JiabeiEnd();
                this.leftoperaCom.JiabeiEnd();
                this.rightoperaCom.JiabeiEnd();
                this.canNext = true;
            }
            yield break;
        }

        /// <summary>
        /// Handles a state-20 turn. On a new round it resets the card maker when the recorder shows
        /// itself automatically. My turn uses opTime as its countdown; another seat's turn uses
        /// seenTime. On a new round it waits 0.5 s and clears all three played areas; otherwise
        /// only the acting seat's area is cleared.
        /// </summary>
        private IEnumerator NextHandler(DDZ.Table.TableCallNext callNext)
        {
            MonoSingleton<FriendJingdianManager>.Instance.isNewRound = (callNext.stat.topseat == callNext.stat.nowop || callNext.stat.topseat == 0);

            if (MonoSingleton<FriendJingdianManager>.Instance.isNewRound)
            {
                Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;
                if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow)
                {
                    topCom.cardMakerCom.ResetCardMaker();
                }
            }

            this.nextTime = 0;

            if (callNext.seatId == MonoSingleton<FriendJingdianManager>.Instance.mySeatId)
            {
                nextTime = callNext.opTime;
            }
            else
            {
                nextTime = callNext.seenTime;
            }

            if (callNext.seatId == MonoSingleton<FriendJingdianManager>.Instance.mySeatId)
            {
                // My turn sets isMyOutTurn, restarts hints from the first group and records the
                // turn's start time for the selection panel's clock.
                MonoSingleton<FriendJingdianManager>.Instance.isMyOutTurn = true;
                this.tipIndex = 0;
                TempSetOpTime = System.DateTime.Now;
                if (MonoSingleton<FriendJingdianManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    this.rightoperaCom.ClearOutCards();
                    this.leftoperaCom.ClearOutCards();
                    this.myoperaCom.ClearOutCards();
                    this.myoperaCom.OpreateNextCard(MonoSingleton<FriendJingdianManager>.Instance.isNewRound, nextTime, MonoSingleton<FriendJingdianManager>.Instance.canCatchCardsServer);
                }
                else
                {
                    if (MonoSingleton<FriendJingdianManager>.Instance.canCatchCardsServer == 1)
                    {
                        yield return DDZJDCardHelperIE.Tips(this.mycards, MonoSingleton<FriendJingdianManager>.Instance.topcards, MonoSingleton<FriendJingdianManager>.Instance.topCardTypeId);
                        this.tipCard = DDZJDCardHelperIE.allTips;
                    }
                    this.myoperaCom.ClearOutCards();
                    this.myoperaCom.OpreateNextCard(MonoSingleton<FriendJingdianManager>.Instance.isNewRound, nextTime, MonoSingleton<FriendJingdianManager>.Instance.canCatchCardsServer);
                }
            }
            else if (callNext.seatId == MonoSingleton<FriendJingdianManager>.Instance.leftSeatId)
            {
                // On a new round the 0.5 s wait keeps the last unbeaten play visible before every
                // played area is cleared.
                if (MonoSingleton<FriendJingdianManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    this.rightoperaCom.ClearOutCards();
                    this.myoperaCom.ClearOutCards();
                    this.leftoperaCom.ClearOutCards();
                    this.leftoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    this.leftoperaCom.ClearOutCards();
                    this.leftoperaCom.OpreateAll(nextTime);
                }
            }
            else if (callNext.seatId == MonoSingleton<FriendJingdianManager>.Instance.rightSeatId)
            {
                if (MonoSingleton<FriendJingdianManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    this.leftoperaCom.ClearOutCards();
                    this.myoperaCom.ClearOutCards();
                    this.rightoperaCom.ClearOutCards();
                    this.rightoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    this.rightoperaCom.ClearOutCards();
                    this.rightoperaCom.OpreateAll(nextTime);
                }
            }
            // The queue reopens only after the branch has run, including any 0.5 s wait or hint
            // computation.
            this.canNext = true;
        }

        /// <summary>
        /// Shows the end of a deal. Each seat's remaining cards come from cards[seat - 1]; a seat
        /// with none gets the dawanla effect at its head. Scores come from the last results entry,
        /// all cards are grayed and head clicks are disabled. After the waits it plays the result
        /// effect chosen by dizhu role and dizhuwin, starts settlement, and plays the chuntian
        /// effect when chuntian is above 1.
        /// </summary>
        private IEnumerator GameWinHandler(DDZ.Table.TableCallGameWin gameWinData)
        {
            this.ClearWinds();
            this.bottomCom.UpdateState(GameConstDefi.PlayerState.IDEL);
            this.topCom.ForShowJiesuan();
            this.TuoguanStateSet(false);


            List<int> outCards3num_My = gameWinData.cards[MonoSingleton<FriendJingdianManager>.Instance.mySeatId - 1];

            if (outCards3num_My != null && outCards3num_My.Count > 0)
            {
                myoperaCom.ClearOutCards();
                myoperaCom.OutCardsHandler(outCards3num_My, this.mycardslist, this._cardPrefab_M, 0, true);
            }
            else
            {
                JDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", myPlayerHead.fxHeadUiPos, 2f, false);
            }

            List<int> outCardsRight3num = gameWinData.cards[MonoSingleton<FriendJingdianManager>.Instance.rightSeatId - 1];
            if (outCardsRight3num != null && outCardsRight3num.Count > 0)
            {
                this.rightoperaCom.ClearOutCards();
                this.rightoperaCom.OutCardsHandler(outCardsRight3num, this._cardPrefab_M, 0, true);
            }
            else
            {
                JDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightPlayerHead.fxHeadUiPos, 2f, false);
            }
            List<int> outCardsLeft3num = gameWinData.cards[MonoSingleton<FriendJingdianManager>.Instance.leftSeatId - 1];
            if (outCardsLeft3num != null && outCardsLeft3num.Count > 0)
            {
                this.leftoperaCom.ClearOutCards();
                this.leftoperaCom.OutCardsHandler(outCardsLeft3num, this._cardPrefab_M, 0, true);
            }
            else
            {
                JDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftPlayerHead.fxHeadUiPos, 2f, false);
            }

            // Each head shows the score for its seat from the last results entry's winloses,
            // indexed by seat id minus 1.
            this.myPlayerHead.ResetPlayerTCoin(gameWinData.results[gameWinData.results.Count - 1].winloses[MonoSingleton<FriendJingdianManager>.Instance.mySeatId - 1].score, false);
            this.leftPlayerHead.ResetPlayerTCoin(gameWinData.results[gameWinData.results.Count - 1].winloses[MonoSingleton<FriendJingdianManager>.Instance.leftSeatId - 1].score, false);
            this.rightPlayerHead.ResetPlayerTCoin(gameWinData.results[gameWinData.results.Count - 1].winloses[MonoSingleton<FriendJingdianManager>.Instance.rightSeatId - 1].score, false);
            this.myoperaCom.GrayOutAllCard();
            this.leftoperaCom.GrayOutAllCard();
            this.rightoperaCom.GrayOutAllCard();
            leftPlayerHead.SwitchHeadClick(false);
            rightPlayerHead.SwitchHeadClick(false);

            // Worked case: my seat is not the dizhu seat and dizhuwin is 0, so false equals false
            // and iswin is true. The dizhu seat with dizhuwin 1 also gives true.
            bool iswin = (MonoSingleton<FriendJingdianManager>.Instance.dizhuSeatId == MonoSingleton<FriendJingdianManager>.Instance.mySeatId) == (gameWinData.dizhuwin == 1);
            

            // The background is muted for 6 s while the victory or failure voice plays over the
            // table music.
            SoundMgr.Instance.MuteBGInTime(6);
            SoundMgr.Instance.PlayBGAudio("bgm_table",false,true);
            SoundMgr.Instance.PlayVoice(iswin ? "victory" : "failure");
            yield return new WaitForSeconds(1f);
            float temp = 0;
            // A final top type of 14 adds 1.5 s to the 1 s wait before the result effect; any
            // other type adds nothing.
            if (MonoSingleton<FriendJingdianManager>.Instance.gameWinData.stat.topCardTypeId == 14)
            {
                temp = 1.5f;
            }
            yield return new WaitForSeconds(temp);

            bool selfWin = false;

            // fxDelay is 1.1 s when chuntian is above 1 and 0.6 s otherwise. It is both the
            // effect's parameter and the wait before ParseMsgGameWin.
            float fxDelay = MonoSingleton<FriendJingdianManager>.Instance.gameWinData.stat.chuntian > 1 ? 1.1f : 0.6f;
            if (MonoSingleton<FriendJingdianManager>.Instance.dizhuSeatId == MonoSingleton<FriendJingdianManager>.Instance.mySeatId)
            {
                if (gameWinData.dizhuwin == 1)
                {
                    JDTableFxCtrl.Instance.PlayFx_HML("dizhushengli/dizhushengli.prefab", transform, fxDelay, false);
                    selfWin = true;
                }
                else
                {
                    JDTableFxCtrl.Instance.PlayFx_HML("dizhushibai/dizhushibai.prefab", transform, fxDelay, false);
                }
            }
            else
            {
                if (gameWinData.dizhuwin == 1)
                {
                    JDTableFxCtrl.Instance.PlayFx_HML("nongminshibai/nongminshibai.prefab", transform, fxDelay, false);
                }
                else
                {
                    JDTableFxCtrl.Instance.PlayFx_HML("nongminshengli/nongminshengli.prefab", transform, fxDelay, false);
                    selfWin = true;
                }
            }
            yield return new WaitForSeconds(fxDelay);
            // Settlement parsing starts only after the result effect's delay has passed.
            MonoSingleton<FriendTableJiesuanManager>.Instance.ParseMsgGameWin();


            if (gameWinData.stat.chuntian > 1)
            {
                JDTableFxCtrl.Instance.PlayFx_HML("chuntian/chuntian.prefab", transform, 2.5f, false);
                // selfWin is true for the dizhu seat with dizhuwin 1 or another seat with dizhuwin
                // 0, and it selects the chuntian voice.
                var effectName = TableVoiceHelper.ChunTian(MonoSingleton<FriendJingdianManager>.Instance.myGender, selfWin);

                if (effectName != null)
                {
                    SoundMgr.Instance.PlayVoice(effectName);
                }
            }

            this.canNext = true;
            yield break;
        }

        #endregion

        #region card alignment logic

        /// <summary>
        /// First clears the zha marker on every active child of ptrans. It then turns the marker on
        /// for every child, active or not, whose cardnum appears in mycardZhaList. cardInfoList is
        /// only used to bound the clearing loop.
        /// </summary>
        private void ResetMyCards(List<CardInfo> cardInfoList, Transform ptrans)
        {

            JDCardEndgameClickable jdcec;
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                for (int j = 0; j < ptrans.childCount; j++)
                {
                    if (ptrans.GetChild(j).gameObject.activeSelf)
                    {
                        jdcec = ptrans.GetChild(j).GetComponent<JDCardEndgameClickable>();
                        jdcec.SetZhaShow(false);
                    }
                }
            }

            for (int i = 0; i < ptrans.childCount; i++)
            {
                jdcec = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                for (int j = 0; j < mycardZhaList.Count; j++)
                {
                    if (jdcec.cardnum == mycardZhaList[j])
                    {
                        jdcec.SetZhaShow(true);
                    }
                }
            }
        }



        /// <summary>
        /// Lays out cards on ptrans, reusing existing children by index and creating new ones from
        /// _cardPrefab only past childCount. It returns without changes while the list is null or
        /// the prefab is not loaded. Children past cardInfoList.Count are left as they are, so
        /// callers hide old cards first.
        /// </summary>
        private void SetCardList(List<CardInfo> cardInfoList, Transform ptrans, List<JDCardEndgameClickable> savelist, bool initShow = true, List<CardInfo> baseCardInfoList = null)
        {
            if (cardInfoList == null || _cardPrefab == null)
            {
                return;
            }
            savelist.Clear();
            var jdcec = default(JDCardEndgameClickable);

            bool isdizhu = MonoSingleton<FriendJingdianManager>.Instance.mySeatId == MonoSingleton<FriendJingdianManager>.Instance.dizhuSeatId;
            var basecardIndexList = new List<int>();
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                if (i < ptrans.childCount)
                {
                    jdcec = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                }
                else
                {
                    // Pointer listeners are attached only when a card object is created for
                    // myCardsTran. Reused children keep the listeners from their creation, so each
                    // card has exactly one set.
                    Transform child = GameObject.Instantiate<GameObject>(_cardPrefab, ptrans).transform;
                    child.LocalNormalize();
                    jdcec = child.gameObject.AddComponent<JDCardEndgameClickable>();
                    jdcec.transform.Find("Panel").SetTransActive(false);
                    if (ptrans == myCardsTran)
                    {
                        EventTriggerListener.GetListener(jdcec.gameObject).onPointerDown += OnPointerDown_Handler;
                        EventTriggerListener.GetListener(jdcec.gameObject).onPointerUp += OnPointerUp_Handler;
                        EventTriggerListener.GetListener(jdcec.gameObject).onPointerEnter += OnPointerEnter_Handler;
                    }
                }
                savelist.Add(jdcec);
                // Each card gets its server number and is activated. Without base cards every card
                // is placed, deselected and shows its Panel at once.
                jdcec.SetCardInfoByNum(cardInfoList[i].ServerNum, initShow);
                jdcec.gameObject.SetActive(true);
                if (baseCardInfoList == null)
                {
                    jdcec.ResetLocalPosition();
                    jdcec.SetSelected(false, false);
                    jdcec.transform.Find("Panel").SetTransActive(true);
                }
                else
                {
                    for (int j = 0; j < baseCardInfoList.Count; j++)
                    {
                        if (cardInfoList[i].ServerNum == baseCardInfoList[j].ServerNum)
                        {
                            // With base cards, each hand index that matches a base number hides
                            // its Panel and is recorded. The IndexOf check and the limit of 3 keep
                            // an index from being recorded twice and stop after three cards.
                            // Example: base numbers at hand indexes 4, 9 and 15 are recorded, and
                            // AddBaseCards animates them.
                            if (basecardIndexList.IndexOf(i) == -1 && basecardIndexList.Count < 3)
                            {
                                jdcec.SetSelected(false, false);
                                jdcec.transform.Find("Panel").SetTransActive(false);
                                basecardIndexList.Add(i);
                            }
                        }
                    }
                }

                //! 地主牌的话，就有地主的标志
                jdcec.SetDizhuShow(false);
                jdcec.SetZhaShow(false);
            }

            if (baseCardInfoList != null)
            {
                StartCoroutine(AddBaseCards(cardInfoList, ptrans, basecardIndexList));
            }

            // GetChild(childCount - 1) is the last child in the hierarchy, which is the last card
            // laid out when no extra children exist.
            ptrans.GetChild(ptrans.childCount - 1).GetComponent<JDCardEndgameClickable>().SetDizhuShow(isdizhu);
            for (int z = 0; z < ptrans.childCount; z++)
            {
                jdcec = ptrans.GetChild(z).GetComponent<JDCardEndgameClickable>();
                for (int j = 0; j < mycardZhaList.Count; j++)
                {
                    if (jdcec.cardnum == mycardZhaList[j])
                    {
                        jdcec.SetZhaShow(true);
                    }
                }
            }
        }

        /// <summary>
        /// After 0.05 s, the ordinary cards are placed normally. Each recorded base card starts
        /// from its initial pose, fades its CanvasGroup alpha from 0 to 1 over 0.25 s and plays its
        /// drop animation. Input is then locked for 1.5 s.
        /// </summary>
        private IEnumerator AddBaseCards(List<CardInfo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
        {
            yield return new WaitForSeconds(0.05f);

            for (int i = 0; i < cardInfoList.Count; i++)
            {
                Transform child = ptrans.GetChild(i);
                JDCardEndgameClickable jdcec = child.GetComponent<JDCardEndgameClickable>();

                if (basecardIndexList.IndexOf(i) == -1)
                {
                    jdcec.ResetLocalPosition();
                    jdcec.SetSelected(false, false);
                    jdcec.transform.Find("Panel").SetTransActive(true);
                }
                else
                {
                    jdcec.SetBaseCardAniInitShow();
                    var canvasgroup = jdcec.gameObject.GetOrAddComponent<CanvasGroup>();
                    canvasgroup.alpha = 0;
                    DOTween.To(() => { return canvasgroup.alpha; }, x => canvasgroup.alpha = x, 1, 0.25f).SetEase(Ease.Linear);
                    jdcec.SetBaseCardDownAni();
                }
            }

            lockCards = true;
            yield return new WaitForSeconds(1.5f);
            lockCards = false;
            yield break;
        }

        /// <summary>
        /// Only for the dizhu seat: walks the hand from the end and gives the dizhu marker to the
        /// first active card it finds, which is the last visible card.
        /// </summary>
        private void ResetDizhuIconShow()
        {
            bool isdizhu = MonoSingleton<FriendJingdianManager>.Instance.mySeatId == MonoSingleton<FriendJingdianManager>.Instance.dizhuSeatId;
            if (!isdizhu)
            {
                return;
            }
            for (int i = this.myCardsTran.childCount - 1; i >= 0; i--)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    myCardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>().SetDizhuShow(isdizhu);
                    return;
                }
            }
        }

        #endregion

        #region event Handler

        /// <summary>
        /// A press records the starting card and passes the same card to OnPointerEnter_Handler. A
        /// tap therefore makes a one-card range before the release applies it.
        /// </summary>
        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan)
            {
                return;
            }
            this.idnexCards = go.GetComponent<JDCardEndgameClickable>();
            OnPointerEnter_Handler(go, eventData);
        }

        /// <summary>
        /// Releasing anywhere on a hand card applies the pending range and plays the click sound,
        /// unless input is locked or the tuoguan state is set.
        /// </summary>
        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan)
            {
                return;
            }
            this.setSelectEndStat();
            SoundMgr.Instance.PlayVoice("click_cards");
        }

        /// <summary>
        /// Entering a card only extends a drag that began with a press on a card; otherwise
        /// idnexCards is null and the call is ignored.
        /// </summary>
        private void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
        {
            if (this.idnexCards == null)
            {
                return;
            }
            if (lockCards || tuoguan)
            {
                return;
            }
            this.endindexCards = go.GetComponent<JDCardEndgameClickable>();
            this.setSelectStat();
        }


        /// <summary>
        /// Toggles every active card between the start and end indexes, inclusive, in either drag
        /// direction; the two branches differ only in that order. Cards that were unselected become
        /// selected and their numbers are collected. Example: dragging from index 5 back to 2
        /// toggles 2 through 5.
        /// </summary>
        private void setSelectEndStat()
        {

            if (lockCards || tuoguan)
            {
                return;
            }
            if (this.idnexCards == null || this.endindexCards == null)
            {
                return;
            }
            List<int> list = new List<int>();
            int startIndex = this.mycardslist.IndexOf(this.idnexCards);
            int endIndex = this.mycardslist.IndexOf(this.endindexCards);
            if (startIndex > endIndex)
            {
                for (int i = 0; i < this.mycardslist.Count; i++)
                {
                    if (i <= startIndex && i >= endIndex && this.mycardslist[i].gameObject.activeSelf)
                    {
                        if (!this.mycardslist[i].IsSelected())
                        {
                            list.Add(this.mycardslist[i].cardnum);
                            this.mycardslist[i].SetSelected(true, true);
                        }
                        else
                        {
                            this.mycardslist[i].SetSelected(false, true);
                        }
                    }
                    this.mycardslist[i].SetSelecting(false);
                }
            }
            else
            {
                for (int i = 0; i < this.mycardslist.Count; i++)
                {
                    if (i >= startIndex && i <= endIndex && this.mycardslist[i].gameObject.activeSelf)
                    {
                        if (!this.mycardslist[i].IsSelected())
                        {
                            list.Add(this.mycardslist[i].cardnum);
                            this.mycardslist[i].SetSelected(true, true);
                        }
                        else
                        {
                            this.mycardslist[i].SetSelected(false, true);
                        }
                    }
                    this.mycardslist[i].SetSelecting(false);
                }
            }

            // If GetStreakList returns a non-empty list for the newly selected numbers, the whole
            // hand's selection is replaced by exactly those numbers. Otherwise the toggled
            // selection stands.
            List<int> streakList = DDZJDCardHelper.GetStreakList(list);
            if (streakList != null && streakList.Count > 0)
            {
                for (int i = 0; i < this.mycardslist.Count; i++)
                {
                    this.mycardslist[i].SetSelected(streakList.IndexOf(this.mycardslist[i].cardnum) != -1, true);
                }
            }
            // Both drag references are cleared, so the next drag must start with a fresh press.
            this.idnexCards = null;
            this.endindexCards = null;

        }

        /// <summary>
        /// Highlights the range being dragged over, inclusive and in either direction, and clears
        /// the highlight on every other card. Nothing is selected until the release.
        /// </summary>
        private void setSelectStat()
        {
            if (tuoguan)
            {
                return;
            }
            if (this.idnexCards == null || this.endindexCards == null)
            {
                return;
            }
            int startIndex = this.mycardslist.IndexOf(this.idnexCards);
            int endIndex = this.mycardslist.IndexOf(this.endindexCards);
            if (startIndex > endIndex)
            {
                for (int i = 0; i < this.mycardslist.Count; i++)
                {
                    if (i <= startIndex && i >= endIndex)
                    {
                        this.mycardslist[i].SetSelecting(true);
                    }
                    else
                    {
                        this.mycardslist[i].SetSelecting(false);
                    }
                }
                return;
            }
            for (int i = 0; i < this.mycardslist.Count; i++)
            {
                if (i >= startIndex && i <= endIndex)
                {
                    this.mycardslist[i].SetSelecting(true);
                }
                else
                {
                    this.mycardslist[i].SetSelecting(false);
                }
            }
        }

        #endregion

        #region Coroutine

        /// <summary>
        /// Hides all four BombCount nodes and shows the jizha parent only when num is above 0. The
        /// node matching num gets the long clip, is activated, plays its two particle systems and
        /// waits 0.5 s. After a further 0.4 s the parent is hidden. For num 0, or above 4, no node
        /// is activated.
        /// </summary>
        private IEnumerator jizhaeff(int num)
        {
            this.zha1Obj.SetActive(false);
            this.zha2Obj.SetActive(false);
            this.zha3Obj.SetActive(false);
            this.zha4Obj.SetActive(false);

            if (num > 0)
            {
                this.zhaparentObj.SetActive(true);
            }
            else
            {
                this.zhaparentObj.SetActive(false);
            }
            this.zha1Obj.GetComponent<Animation>().clip = this.zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            this.zha2Obj.GetComponent<Animation>().clip = this.zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            this.zha3Obj.GetComponent<Animation>().clip = this.zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            this.zha4Obj.GetComponent<Animation>().clip = this.zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");

            switch (num)
            {
                case 1:
                    this.zha1Obj.GetComponent<Animation>().clip = this.zha1Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 2:
                    this.zha2Obj.GetComponent<Animation>().clip = this.zha2Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 3:
                    this.zha3Obj.GetComponent<Animation>().clip = this.zha3Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 4:
                    this.zha4Obj.GetComponent<Animation>().clip = this.zha4Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
            }
            if (num == 1)
            {
                this.zha1Obj.SetActive(true);
                this.zha1Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                this.zha1Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }
            if (num == 2)
            {
                this.zha2Obj.SetActive(true);
                this.zha2Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                this.zha2Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }
            if (num == 3)
            {
                this.zha3Obj.SetActive(true);
                this.zha3Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                this.zha3Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }
            if (num == 4)
            {
                this.zha4Obj.SetActive(true);
                this.zha4Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                this.zha4Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }
            yield return new WaitForSeconds(0.4f);
            this.zhaparentObj.SetActive(false);
        }

        /// <summary>
        /// 设置托管状态
        /// </summary>
        /// <param name="state"></param>
        private void TuoguanStateSet(bool state)
        {
            // Passes the state to my operating component and stores it for the pointer handlers.
            // Every hand card is deselected and grayed when the state is on, and un-grayed when it
            // is off.
            this.myoperaCom.TuoguanHandler(state);
            tuoguan = state;
            foreach (JDCardEndgameClickable item in mycardslist)
            {
                item.SetSelected(false, true);
                item.SetCardGray(state);
            }
        }

        #endregion

        #region comment function

        /// <summary>
        /// A value of 1 moves the base cards to one display position; any other value moves them to
        /// the other.
        /// </summary>
        private void ChangeBaseHideCardShow(int isShow)
        {
            this.topCom.ChangeDownCardPos(isShow == 1 ? true : false);
        }

        /// <summary>
        /// A value of 1 shows the in-table friend list; any other value hides it.
        /// </summary>
        private void CloseFriendView(int state)
        {
            this.friendview.gameObject.SetActive(state == 1 ? true : false);
        }

        /// <summary>
        /// Sends the group picked in the selection panel, converted to server card numbers, with
        /// the server type that TableManager derives from its group type. selectedIndex must be a
        /// valid index into the list SendCardsHandler stored.
        /// </summary>
        private void SelectedPlayCard(int selectedIndex)
        {
            TableMsgSender.Instance.SendMsg_PlayCard(
                CardCommon.ConvertCardInfoList2SeverNumList(this._selectableAllCardGroup[selectedIndex].CardList),
                MonoSingleton<RoomMgr>.Instance.curRoomId,
                MonoSingleton<FriendJingdianManager>.Instance.tableInfo.tableId,
                MonoSingleton<FriendJingdianManager>.Instance.mySeatId,
                MonoSingleton<FriendJingdianManager>.Instance.ccrc,
                MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(this._selectableAllCardGroup[selectedIndex].GroupType),
                null);
        }

        /// <summary>
        /// Refreshes my head and clock decoration only when DecorationMgr reports all_wear_change.
        /// Other decoration events are ignored.
        /// </summary>
        private void UpdateDecoratin()
        {
            if (!Singleton<DecorationMgr>.Instance.all_wear_change)
                return;
            myPlayerHead.UpdateMyPlayerDecoratin();
            myoperaCom.tableClock.SetDecoration(DDZConstDefine.LogicSeatId.MyPlayerSeatId);
        }

        private void BFChatGetForever()
        {
        }

        private void BFChatGetTryOut(int countdown)
        {
        }
        #endregion
    }
}
