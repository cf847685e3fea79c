/*
 * Runs the match table screen for a three-seat card game. initView finds and attaches a component
 * for each UI region. LoadRes loads the card prefabs, the effect camera and the pooled effects.
 * After that, Update drains MatchTableManager's action queue one message per frame through
 * HandleMessage. Each message updates seat mapping, hands, out-cards, multipliers and sounds,
 * often in a coroutine that clears canNext so later messages wait until its animation ends.
 * Pointer drags and the play, hint and mask buttons build a selection that TableMsgSender sends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Animation = UnityEngine.Animation;

namespace DDZ.UI
{
    /// <summary>
    /// OnEnable reads bottomCom, zhuobuObj and myCardsTran, which only initView assigns, so
    /// initView has to run before the view is enabled. OnAddListener/OnRemoveListener and
    /// OnEnable/OnDisable work as pairs that set up and tear down the same state.
    /// </summary>
    public class UITableMatchJD : UITableBaseView
    {
        /// <summary>
        /// CARD_PREFAB is instantiated for each hand card in SetCardList. CARD_PREFAB_M is never
        /// instantiated here; it is handed to the out-card handlers of the three op panels.
        /// </summary>
        private const string CARD_PREFAB = "UI/Prefabs/Common/JD/JDCardPrefab.prefab";
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/JD/JDCardOutPrefab.prefab";
        /// <summary>
        /// Both prefabs stay null until LoadRes has finished its loads, and OnDisable sets them
        /// back to null. SetCardList returns without building anything while _cardPrefab is null,
        /// so a hand message handled too early would show no cards.
        /// </summary>
        private GameObject _cardPrefab;
        private GameObject _cardPrefab_M;

        /// <summary>
        /// Bomb-count indicators under the jizha node. jizhaeff shows the one whose number equals
        /// the bomb count of the dealt hand, from 1 to 4.
        /// </summary>
        public GameObject zhaparentObj;
        public GameObject zha1Obj;
        public GameObject zha2Obj;
        public GameObject zha3Obj;
        public GameObject zha4Obj;
        /// <summary>
        /// myBombSelectFrameTran is the parent for the flashing frames that SetZhaSelectFrame
        /// clones from the mySelectFrameTran template. SetZhaSelectFrame also destroys every frame
        /// under it first.
        /// </summary>
        private Transform myBombSelectFrameTran;
        private Transform mySelectFrameTran;

        /// <summary>
        /// GridLayoutGroup cell sizes for my hand. narrowSpace (158 wide) is used when more than 17
        /// cards are shown on a screen that is not wide; wideSpace (166 wide) is used otherwise.
        /// Both are 214 high.
        /// </summary>
        private Vector2 wideSpace = new Vector2(166f, 214);
        private Vector2 narrowSpace = new Vector2(158f, 214);

        /// <summary>
        /// Card views in the same order as the children SetCardList builds under myCardsTran. The
        /// drag selection compares IndexOf positions in this list, so its order must follow the
        /// layout order.
        /// </summary>
        private List<JDCardEndgameClickable> mycardslist = new List<JDCardEndgameClickable>();
        private Button btnMaskBg;
        private Transform myCardsFireTran;
        private Transform myCardsTran;
        /// <summary>
        /// Base cards received with game_ready or table_info while the base-card item is enabled.
        /// They are kept here until SetBaseCardShow or game_ready displays them.
        /// </summary>
        public List<int> basecardShow = new List<int>(); //底牌


        private List<int> mycards;
        /// <summary>
        /// Card numbers that get SetZhaShow. This list is recomputed with
        /// DDZJDCardHelper.FindZhadanList every time mycards changes.
        /// </summary>
        private List<int> mycardZhaList;
        /// <summary>
        /// tipCard holds the hint candidates copied from DDZJDCardHelperIE.allTips. tipIndex is the
        /// candidate TipCards selects next; NextHandler resets it to 0 at the start of my turn.
        /// </summary>
        private List<List<int>> tipCard;
        private int tipIndex;
        private MatchJDTopComment topCom;
        private MatchJDTipComment tipCom;
        private MatchJDBottomComment bottomCom;
        private Transform effectPoolTrans;
        private GameObject _effectCameraObj;
        private Camera _effectCamera;
        private int _playingEffectCount;

        /// <summary>
        /// Assigning the count also switches the effect camera. At quality below 2, the camera is
        /// enabled only while the count is non-zero; at quality 2 or higher it stays disabled.
        /// LoadEffectFromPool increments the count before showing an effect and decrements it after
        /// the effect's time has passed.
        /// </summary>
        private int playingEffectCount
        {
            get { return _playingEffectCount; }
            set
            {
                _playingEffectCount = value;
                if (_effectCamera)
                {
                    if (MonoSingleton<UISettingMgr>.Instance.Quality < 2)
                    {
                        _effectCamera.enabled = (_playingEffectCount != 0);
                    }
                    else
                    {
                        _effectCamera.enabled = false;
                    }
                }
            }
        }

        private MatchJDMyPlayerComment myoperaCom;
        private MatchJDRightPlayerComment rightoperaCom;
        private MatchJDLeftPlayerComment leftoperaCom;

        private MatchJDHeadPlayerInfo leftPlayerHead;
        private MatchJDHeadPlayerInfo rightPlayerHead;
        private MatchJDHeadPlayerInfo myPlayerHead;

        private UIMagicFaceCom magicFaceCom;
        private UIDizhuMaoFly dizhuMaoFlyCom;

        /// <summary>
        /// isinitfinsh lets Update process messages once LoadRes has completed. canNext is the
        /// per-message gate: a handler that runs a coroutine clears it, and the coroutine sets it
        /// again at its end so the queue resumes.
        /// </summary>
        private bool isinitfinsh = false;
        private bool canNext = false;
        /// <summary>
        /// While tuoguan is true, TuoguanStateSet has grayed the hand and the pointer handlers
        /// ignore all input.
        /// </summary>
        private bool tuoguan = false;
        private SelectDiverseOutCard selectDiverseOutCard;
        /// <summary>
        /// Candidate card groups for the chooser panel. SendCardsHandler fills this list, and
        /// SelectedPlayCard later indexes it with the position the player picked.
        /// </summary>
        private List<CardGroup> _selectableAllCardGroup;
        /// <summary>
        /// Start time and length of my current turn, both set in NextHandler. The chooser's clock
        /// resumes from them instead of starting a fresh countdown.
        /// </summary>
        private DateTime TempSetOpTime;
        private int nextTime;
        private JDTableFxCtrl _jdTableFxCtrl;
        /// <summary>
        /// True during the 1.5 s base-card drop in AddBaseCards, so card clicks cannot change the
        /// selection while the hand is still moving.
        /// </summary>
        private bool lockCards;
        /// <summary>
        /// True once the base cards have been shown through the item, which tells game_start not to
        /// show them again. game_start clears it for the next game.
        /// </summary>
        private bool _usedBaseCardItem;

        TableGuide tableGuide;
        private UITableMatchTip tableMatchTip;
        private GameObject bscStartGame;
        /// <summary>
        /// Bomb groups from DDZBoomGoCardHelper.CheckBomb. The first element of each list
        /// identifies the hand card that gets marked, and the list length sets the mark text and
        /// frame width.
        /// </summary>
        private List<List<int>> mycardZhaDict;
        private PromptMessage waitingMessage;
        private GameObject zhuobuObj;
        private GameObject zhuobuOBObj;
        /// <summary>
        /// Op-panel transform of the seat that currently holds the top play. The card handler
        /// passes the previous value to OutCardsHandler and sets it to null when that same seat is
        /// playing again.
        /// </summary>
        private Transform lastbombTrans;
        /// <summary>
        /// Deal-in tweens from SetCardList. Each tween is given the id i.ToString(), which
        /// ClearSendCardAni uses to kill them.
        /// </summary>
        private List<Sequence> sequences;
        /// <summary>
        /// idnexCards is the card where the drag started and endindexCards is the card under the
        /// pointer now; setSelectEndStat clears both when the drag is applied.
        /// </summary>
        private JDCardEndgameClickable idnexCards;
        private JDCardEndgameClickable endindexCards;
        /// <summary>
        /// Pooled effect instances keyed by theme path. The field is static, so it is shared by
        /// every instance of this view. OnDisable sets it to null and PreLoadAllEffect recreates
        /// it.
        /// </summary>
        private static Dictionary<string, GameObject> bbEffectDict;
        private int LayerUI;
        /// <summary>
        /// Every Register call here has a matching Unregister in OnRemoveListener. If a handler is
        /// added to only one of the two methods, it stays bound to this view after the view is
        /// removed.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(UIEventType.UI_SELECT_CARD_TYPE_EFF, showSelectCardsTypeAni);


            // The raw ids 1310 and 1100 are registered as plain numbers, so OnRemoveListener has
            // to unregister exactly the same numbers.
            EventCenter.Instance.Register(1310, Reconnect2Lobby_Handler); //断线重连回大厅

            EventCenter.Instance.Register(UIEventType.UI_MATCH_JIESUAN_RETURN_TABLE, ReturnFakeTable); //退出返回模拟牌桌
            EventCenter.Instance.Register(UIEventType.UI_ShengChang_CLOSE, JinbibuzuClose);



            EventCenter.Instance.Register(UIEventType.UI_TABLE_COM_CARD_MAKER_SHOW,
                ChangeBaseHideCardShow); //页面加载 基础牌 根据回溯状态  切换底牌显示

            EventCenter.Instance.Register(1100, UpdateMyChipInfo);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, SelectedPlayCard);

            EventCenter.Instance.Register(UIEventType.UI_TABLE_COM_BASE_CARD_SHOW, SetBaseCardShow); //发基础牌


            EventCenter.Instance.Register(UIEventType.UI_TABLE_CANT_AFFORD, GuideCantAfford);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SELECT_CARDS, GuideReSelectCards);


            EventCenter.Instance.Register(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);

            EventCenter.Instance.Register(UIEventType.UI_MATCH_RANK_REFRESH, RefreshPlayersInfo);


            EventCenter.Instance.Register(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY, RefrashBuyCoin);


            EventCenter.Instance.Register(UIEventType.UI_ANCHOR_REFRASH_TABLE_INFOS, RefrashCompetitionInfo);


            //重新匹配入手牌的友好提示
            EventCenter.Instance.Register(UIEventType.UI_ARENA_REVIVAL_SUCCEED, RefrashPrompMessage);
            
            
            EventCenter.Instance.Register(UIEventType.UI_CHANGE_TABLE_THEME, ReLoadAllEffect);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(UIEventType.UI_ShengChang_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Unregister(UIEventType.UI_SELECT_CARD_TYPE_EFF, showSelectCardsTypeAni);


            EventCenter.Instance.Unregister(1310, Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(UIEventType.UI_MATCH_JIESUAN_RETURN_TABLE, ReturnFakeTable);

            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_COM_CARD_MAKER_SHOW,
                ChangeBaseHideCardShow); //页面加载 基础牌 根据回溯状态  切换底牌显示

            EventCenter.Instance.Unregister(1100, UpdateMyChipInfo);

            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_COM_BASE_CARD_SHOW, SetBaseCardShow); //发基础牌

            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, SelectedPlayCard);


            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_CANT_AFFORD, GuideCantAfford);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SELECT_CARDS, GuideReSelectCards);


            EventCenter.Instance.Unregister(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);

            EventCenter.Instance.Unregister(UIEventType.UI_MATCH_RANK_REFRESH, RefreshPlayersInfo);

            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY, RefrashBuyCoin);

            EventCenter.Instance.Unregister(UIEventType.UI_ANCHOR_REFRASH_TABLE_INFOS, RefrashCompetitionInfo);


            EventCenter.Instance.Unregister(UIEventType.UI_ARENA_REVIVAL_SUCCEED, RefrashPrompMessage);
            
            EventCenter.Instance.Unregister(UIEventType.UI_CHANGE_TABLE_THEME, ReLoadAllEffect);
        }


        /// <summary>
        /// Puts the table back into a waiting state after UI_ARENA_REVIVAL_SUCCEED. It shows the
        /// waiting prompt, clears the hand and out-cards through ClearTable, and hides both
        /// opponents' heads and panels and the top bar. The next table_info turns all of them back
        /// on.
        /// </summary>
        private void RefrashPrompMessage()
        {
            waitingMessage.gameObject.SetActive(true);
            waitingMessage.SupeiTipShow(true);
            ClearTable();
            leftPlayerHead.gameObject.SetActive(false);
            rightPlayerHead.gameObject.SetActive(false);

            leftoperaCom.gameObject.SetActive(false);
            rightoperaCom.gameObject.SetActive(false);
            topCom.gameObject.SetActive(false);
            tipCom.HideRoomTipDesc();
        }


        /// <summary>
        /// The competition panel is shown and refreshed when either the NewYearCompetitionMgr state
        /// or the AnchorCompetitionMgr state is non-zero. It is hidden only when both states are 0.
        /// </summary>
        private void RefrashCompetitionInfo()
        {
            if (Singleton<NewYearCompetitionMgr>.Instance.newYearCompetitionState == 0)
            {
                bottomCom.competitionInfo.gameObject.SetActive(false);
                if (Singleton<AnchorCompetitionMgr>.Instance.competitionState == 0)
                {
                    bottomCom.competitionInfo.gameObject.SetActive(false);
                }
                else
                {
                    bottomCom.competitionInfo.gameObject.SetActive(true);
                    bottomCom.competitionInfo.GetComponent<UISelfBuiltComAnchorInTable>().RefrashData();
                }
            }
            else
            {
                bottomCom.competitionInfo.gameObject.SetActive(true);
                bottomCom.competitionInfo.GetComponent<UISelfBuiltComAnchorInTable>().RefrashData();
            }
        }

        private void RefrashBuyCoin()
        {
            // paySeatIndex is zero-based while seat ids run from 1 to 3, which is why 1 is added.
            // For example, paySeatIndex 2 becomes seat 3 and updates whichever head sits there.
            // Only my head gets true as the second argument.
            var indexpaySeatIndex = MonoSingleton<MatchTableManager>.Instance.tableBuyCoinInfo.paySeatIndex + 1;
            if (indexpaySeatIndex == MonoSingleton<MatchTableManager>.Instance.leftSeatId)
            {
                leftPlayerHead.UpdatePlayerNormalGold(
                    MonoSingleton<MatchTableManager>.Instance.tableBuyCoinInfo.finalChip, false);
            }
            else if (indexpaySeatIndex == MonoSingleton<MatchTableManager>.Instance.rightSeatId)
            {
                rightPlayerHead.UpdatePlayerNormalGold(
                    MonoSingleton<MatchTableManager>.Instance.tableBuyCoinInfo.finalChip, false);
            }
            else if (indexpaySeatIndex == MonoSingleton<MatchTableManager>.Instance.mySeatId)
            {
                myPlayerHead.UpdatePlayerNormalGold(
                    MonoSingleton<MatchTableManager>.Instance.tableBuyCoinInfo.finalChip, true);
            }
        }

        private void test(List<int> bombTable)
        {
            int index = 0;
            transform.Find("Btntest").GetComponent<Button>().onClick.AddListener(delegate()
            {
                JDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D_Match(1001,
                    transform.Find("BottomParent/FxPai"), bombTable[index]);
                index++;
                if (index >= bombTable.Count)
                {
                    index = 0;
                }
            });
        }

        public override void initView()
        {
            List<int> bombTable = new List<int>
            {
                4, 9, 15, 18
            };
            test(bombTable);
            // Sets inTable before anything else, and OnDisable clears it again.
            MonoSingleton<MatchTableManager>.Instance.inTable = true;
            LayerUI = LayerMask.NameToLayer("UI");
            _jdTableFxCtrl = transform.gameObject.GetOrAddComponent<JDTableFxCtrl>();
            _jdTableFxCtrl._uiTableMatchJD = this;
            tableGuide = transform.Find("UITableGuide").gameObject.GetOrAddComponent<TableGuide>();
            tableMatchTip = transform.Find("MatchTip").gameObject.GetOrAddComponent<UITableMatchTip>();

            //牌桌

            MonoSingleton<MatchTableManager>.Instance.RegisterMsg();

            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg(); //未注册消息


            Singleton<FriendTableManager>.Instance.UNDYRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();

            MonoSingleton<Normal4Manager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
            MonoSingleton<TALVARIOManager>.Instance.UNRegisterMsg();
            MonoSingleton<DarkCardManager>.Instance.UNRegisterMsg();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();

            MonoSingleton<ScenesMgr>.Instance.EnterTable();
            zhaparentObj = transform.Find("jizha").gameObject;
            zha1Obj = transform.Find("jizha/BombCount_1").gameObject;
            zha2Obj = transform.Find("jizha/BombCount_2").gameObject;
            zha3Obj = transform.Find("jizha/BombCount_3").gameObject;
            zha4Obj = transform.Find("jizha/BombCount_4").gameObject;


            waitingMessage = transform.Find("TipParent/PromptMessage").GetComponent<PromptMessage>();
            // The top, bottom and tip components start in state 10. game_ready moves them to 20,
            // table_info applies the state the server reports, and game end uses 199.
            topCom = transform.Find("TopParent").gameObject.AddComponent<MatchJDTopComment>();
            topCom.UpdateState(10);
            tipCom = transform.Find("TipParent").gameObject.AddComponent<MatchJDTipComment>();
            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<MatchJDBottomComment>();
            bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
            bottomCom.Init();
            bottomCom.UpdateState(10);
            // The bottom bar's tiaofu object starts hidden. OnEnable positions it using this
            // view's left offset.
            bottomCom.tiaofuObj.SetActive(false);


            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);

			myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.AddComponent<MatchJDMyPlayerComment>();
			rightoperaCom = transform.Find("Operatings/RightPlayer").gameObject.AddComponent<MatchJDRightPlayerComment>();
			leftoperaCom = transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<MatchJDLeftPlayerComment>();
			// Each player head gets a MatchJDHeadPlayerInfo added. Its magic positions are passed
			// to magicFaceCom below, so these components must exist before magicFaceCom.Init runs.
			leftPlayerHead =
				transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject
					.AddComponent<MatchJDHeadPlayerInfo>();
			rightPlayerHead =
				transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject
					.AddComponent<MatchJDHeadPlayerInfo>();
			myPlayerHead = transform.Find("BottomParent/MyPlayer")
				.gameObject.AddComponent<MatchJDHeadPlayerInfo>();


			myPlayerHead.SetMyPlayerNormalInfo(false);
			RefreshPlayersInfo();
			// Both the inactive and the active play button call SendCardsHandler, so whether a
			// play is valid is decided there and not by the button's state.
			myoperaCom.unactiveOutCardBtn.onClick.AddListener(delegate { SendCardsHandler(); });
			myoperaCom.activeOutCardBtn.onClick.AddListener(delegate { SendCardsHandler(); });
			myoperaCom.unactiveHintBtn.onClick.AddListener(delegate
			{
				SoundMgr.Instance.PlayVoice("effect_btn_click");
				TipCards();
			});


			selectDiverseOutCard = transform.Find("TableSelectDiverseOutCard").gameObject.GetOrAddComponent<SelectDiverseOutCard>();
			selectDiverseOutCard.Init();
			selectDiverseOutCard.gameObject.SetActive(false);


			bscStartGame = transform.Find("BSC_in").gameObject;
			bscStartGame.SetActive(false);

			btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
			// A background click sends UI_CLICK_TABLE_BG and stops the guide. If it is my turn,
			// not a new round, and canCatchCardsServer is 0, it also sends an empty card list with
			// the current ccrc. Every hand card is then deselected; the early return only skips
			// the deselect loop when the hand is empty.
			GameCommon.RegisterButtonClickEvent(btnMaskBg, (btn) =>
			{
				EventCenter.Instance.SendEvent(UIEventType.UI_CLICK_TABLE_BG);
				tableGuide.ToStopGuide();
				if (MonoSingleton<MatchTableManager>.Instance.isMyOutTurn
				    && !MonoSingleton<MatchTableManager>.Instance.isNewRound &&
				    MonoSingleton<MatchTableManager>.Instance.canCatchCardsServer == 0)
				{
					TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(),
						MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<MatchTableManager>.Instance.tableInfo.tableId, MonoSingleton<MatchTableManager>.Instance.mySeatId, MonoSingleton<MatchTableManager>.Instance.ccrc);
				}


				if (mycardslist.Count <= 0)
				{
					return;
				}

				foreach (JDCardEndgameClickable card in mycardslist)
				{
					card.SetSelected(false, true);
				}
			}, true, true);
			Transform myInitcardofWide;
			
			// On a wide screen the default parents are kept. Otherwise both opponents' op panels
			// and heads move under the NormalScreen containers. My head is reparented in both
			// cases, to MyPlayerWideScreen or MyPlayerNormalScreen. Assigning transform.parent
			// keeps each object's world position.
			if (GameCommon.IsWideScreen())
			{
				myInitcardofWide = transform.Find("BottomParent/MyPlayerWideScreen");
			}
			else
			{
				myInitcardofWide= transform.Find("BottomParent/MyPlayerNormalScreen");
                Transform leftPlayerOffinit = transform.Find("OtherHeadParent/LeftNormalScreen");
                Transform rightPlayerOffinit = transform.Find("OtherHeadParent/RightNormalScreen");
                Transform ctrl_leftPlayer = transform.Find("Operatings/LeftNormalScreen");
                Transform ctrl_rightPlayer = transform.Find("Operatings/RightNormalScreen");

                leftoperaCom.transform.parent = ctrl_leftPlayer;
				rightoperaCom.transform.parent = ctrl_rightPlayer;
				leftPlayerHead.transform.parent = leftPlayerOffinit;
				rightPlayerHead.transform.parent = rightPlayerOffinit;
			}
            myPlayerHead.transform.SetParent(myInitcardofWide);

            tipCom.UpdateState(10);
			topCom.SwitchDownCardShow(false);
			topCom.fakeTableBuyPanel.ShowPanel(false);
			EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_QUICK_BUY_PRODUCT);

			EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);

			// innerTable is 0 while outside a game; game_ready sets it to 1.
			MonoSingleton<MatchTableManager>.Instance.innerTable = 0;
			magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
			// magicFaceCom gets the send and receive positions of my head, the left head and the
			// right head, in that order. The fourth slot of each group is null because only three
			// seats exist.
			magicFaceCom.Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos, rightPlayerHead.magicSendPos,
				null,
				myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos, rightPlayerHead.magicGetPos, null);
			dizhuMaoFlyCom = transform.gameObject.AddComponent<UIDizhuMaoFly>();
			myCardsTran = transform.Find("MyHandCard");
			myCardsFireTran = transform.Find("MyHandCardFire/CardFire");
			myBombSelectFrameTran = transform.Find("MyBombSelectFrame");
			mySelectFrameTran = transform.Find("MySelectFrame");
			zhuobuObj = transform.Find("zhuobu").gameObject;
			zhuobuOBObj = transform.Find("zhuobuOB").gameObject;
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();

		}
		
		/// <summary>
		/// Shows the start button again when the UI_ShengChang_CLOSE window closes.
		/// </summary>
		public void JinbibuzuClose()
		{
			GameCommon.ColorDebug("devtester say 显示开始按钮");
			tipCom.startBtn.gameObject.SetActive(true);
		}

		private void GuideCantAfford()
		{
			// The null-conditional lets the guide events arrive before initView has assigned
			// tableGuide without throwing.
			tableGuide?.SwitchSkipOpGuideShow();
		}

		private void GuideReSelectCards()
		{
			tableGuide?.SwitchReSelectCardsGuideShow();
		}

		/// <summary>
		/// Moves the tip and top components to state 199 and clears the refund marks on all three
		/// heads when the player returns from the result screen.
		/// </summary>
		private void ReturnFakeTable()
		{
			
			tipCom.UpdateState(199);
			topCom.UpdateState(199);
			EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
			myPlayerHead.ResetRefund();
			leftPlayerHead.ResetRefund();
			rightPlayerHead.ResetRefund();
		}

		/// <summary>
		/// Plays my selected cards. It collects the selected, active hand cards, finds their type
		/// with GetCardTypeByMode, and then adjusts that type against the current top play. If
		/// DDZBoomGoCardHelper.CanSend accepts the result, it either sends the cards or, for an
		/// ambiguous selection at the start of a new round, opens the chooser so the player picks a
		/// grouping. A selection that is rejected shows a tip and deselects the whole hand.
		/// </summary>
		private void SendCardsHandler()
		{
			SoundMgr.Instance.PlayVoice("btn_click_positive");

			List<int> selcards = new List<int>();
			foreach (JDCardEndgameClickable card in mycardslist)
			{
				if (card.IsSelected() && card.gameObject.activeSelf)
				{
					selcards.Add(card.cardnum);
				}
			}

			// At the start of a new round nothing has to be beaten, so the top cards become an
			// empty list and toptype becomes 0.
			List<int> toppoker =
				MonoSingleton<MatchTableManager>.Instance.isNewRound
					? new List<int>()
					: MonoSingleton<MatchTableManager>.Instance.topcards;

			int toptype =
				toppoker.Count == 0 ? 0 : MonoSingleton<MatchTableManager>.Instance.topCardTypeId;


			int cardvalue = 0;
			int count = 0;
			int fixedSeatId = 0;

			int cardtype = GetCardTypeByMode(selcards, out count, out cardvalue);
			// When following a play, a selection whose type DDZJDCardHelper.IsNotClearCardType
			// reports as not clear takes the top type if that type is 9 or 12. Type 13 is never
			// overridden. For example, a selection typed 8 against a top of type 12 is checked as
			// type 12.
			if (!MonoSingleton<MatchTableManager>.Instance.isNewRound && cardtype != 13
			                     && DDZJDCardHelper.IsNotClearCardType(selcards))
			{
				if (toptype == 9 || toptype == 12)
				{
					cardtype = toptype;
				}
			}

			// A type-8 selection with the same card count as a type-9 top play is checked as type
			// 9, so it can be compared with that top play.
			if (toptype == 9 && cardtype == 8 && selcards.Count == toppoker.Count)
			{
				cardtype = 9;
			}

			if (DDZBoomGoCardHelper.CanSend(selcards, toppoker, cardtype, toptype))
			{
				// In a new round with an ambiguous selection, no message is sent yet. Every
				// grouping goes to the chooser, whose countdown continues from TempSetOpTime and
				// nextTime. SelectedPlayCard sends the chosen grouping later.
				if (cardtype != 13 && DDZJDCardHelper.IsNotClearCardType(selcards)
				                   && MonoSingleton<MatchTableManager>.Instance.isNewRound)
				{
					_selectableAllCardGroup = DDZJDCardHelper.GetAllCardGroup(selcards);
					selectDiverseOutCard.SetAllCandidateGroups(_selectableAllCardGroup);
					selectDiverseOutCard.tableClock.PlayCountdown(TempSetOpTime, nextTime);
				}
				else
				{
                    // Sends the cards with the adjusted cardtype and the current ccrc.
                    TableMsgSender.Instance.SendMsg_PlayCard(selcards, MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<MatchTableManager>.Instance.tableInfo.tableId, MonoSingleton<MatchTableManager>.Instance.mySeatId,
                        MonoSingleton<MatchTableManager>.Instance.ccrc, cardtype);
				}
			}
			else
			{
				GameCommon.ShowTips("出牌的牌型不符合规则");
				foreach (JDCardEndgameClickable card in mycardslist)
				{
					card.SetSelected(false, true);
				}
			}
		}
        /// <summary>
        /// Cycles through the hint candidates. It clears the selection, selects every hand card
        /// whose number is in tipCard[tipIndex], then advances the index and wraps it. With three
        /// candidates, successive clicks select 0, 1, 2, 0. With no candidates it only shows a tip
        /// and leaves the hand deselected.
        /// </summary>
        private void TipCards()
        {
            foreach (var card in mycardslist)
            {
                card.SetSelected(false, true);
            }

            if (null == tipCard || tipCard.Count == 0)
            {
                GameCommon.ShowTips("无匹配");
                return;
            }

            // Resets an index that is out of range, for example one left over from a longer hint
            // list in an earlier turn.
            if (tipIndex < 0 || tipIndex > tipCard.Count - 1)
            {
                tipIndex = 0;
            }

            foreach (var card in mycardslist)
            {
                for (int i = 0; i < tipCard[tipIndex].Count; i++)
                {
                    if (card.cardnum == tipCard[tipIndex][i])
                    {
                        card.SetSelected(true, true);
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
        /// Runs each time the view is shown. It sizes the bottom bars, picks the table cloth, hides
        /// the bottom bar until table_info arrives, and starts loading. When MatchMgr.gameStart is
        /// set, the BSC_in animation plays first and then LoadRes runs; otherwise LoadRes starts
        /// right away. The gameStart flag is cleared so that the animation plays only once per
        /// flagged entry.
        /// </summary>
        protected override void OnEnable()
        {
            QDebug.LogError("===========  进入牌桌");
            base.OnEnable();

			
            gameObject.AddComponent<UIViewResize>();
            // The tiaofu bar's x follows this view's left offsetMin, so it moves with any
            // horizontal inset; its y stays at 145.
            var widthOff = ((RectTransform)transform.transform).GetComponent<RectTransform>().offsetMin.x;
            var rectTransform = bottomCom.tiaofuObj.GetComponent<RectTransform>();
            rectTransform.anchoredPosition = new Vector2(widthOff, 145);

            
            
			var right = transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta =
                new Vector2(Screen.width, 62);


            // Invitational matches show the zhuobuOB cloth and all other matches show zhuobu;
            // exactly one of the two is active.
            GameObjectEx.SetActiveEx(zhuobuObj, !MonoSingleton<MatchMgr>.Instance.isInvitational);
            GameObjectEx.SetActiveEx(zhuobuOBObj, MonoSingleton<MatchMgr>.Instance.isInvitational);

            // The bottom bar stays hidden until table_info turns it on.
            GameObjectEx.SetActiveEx(bottomCom.gameObject, false);
            if (MonoSingleton<MatchMgr>.Instance.gameStart)
            {
                MonoSingleton<MatchMgr>.Instance.gameStart = false;
                StartCoroutine(BscGameStartAniShow());
            }
            else
            {
                StartCoroutine(LoadRes());
            }



            Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();

            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);

            MonoSingleton<ScenesMgr>.Instance.closeBlur(false);
            // DDZTableCardEff receives the hand and fire transforms here, before its LoadRes call
            // in this view's LoadRes.
            MonoSingleton<DDZTableCardEff>.Instance.initData(myCardsTran, myCardsFireTran);

            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
            if (MonoSingleton<RedPointMgr>.Instance.bpSwitch == -1)
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("balloonParty");


            // A new GameFinishGaSendInfo is created on every enable. The jiabei and card handlers
            // write multipliers and out-cards into it during the game, and GameWinHandler writes
            // the remaining cards.
            MonoSingleton<MatchTableManager>.Instance.gameFinishGaInfo = new GameFinishGaSendInfo();
            if (MonoSingleton<RoomMgr>.Instance.selectedSession != null)
            {
                MonoSingleton<TableManager>.Instance.CurPlayMode = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode;
            }
        }

		/// <summary>
		/// Loading order matters. The effect pool, the card effects, both card prefabs, the effect
		/// camera and the post-process prefab are loaded first. Only after a final end-of-frame
		/// wait does isinitfinsh enable message processing. Messages queued in the meantime stay in
		/// actionList until then.
		/// </summary>
		private IEnumerator LoadRes()
        {
            StartCoroutine(PreLoadAllEffect());
            //等效果预加载完
            yield return (bbEffectDict != null);

			StartCoroutine(MonoSingleton<DDZTableCardEff>.Instance.LoadRes());
            yield return null;

            // 加载身上的牌预制体
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), (pref) =>
            {
                _cardPrefab = pref as GameObject;
            });
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject), (pref) =>
            {
                _cardPrefab_M = pref as GameObject;
            });

            var cameraTrans = transform.Find("Camera");
            // 加载特效相机预制体
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(
            "UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), (pref) =>
            {
                // The effect camera is created under the Camera child and moved to the UI camera's
                // position. Assigning playingEffectCount = 0 runs the property setter once, which
                // gives the new camera its initial enabled state.
                _effectCameraObj = Instantiate(pref as GameObject, cameraTrans);
                _effectCamera = _effectCameraObj.GetComponent<Camera>();
                // 用playingEffectCount = 0是因为里面有赋值操作
                playingEffectCount = 0;
                _effectCameraObj.transform.position = MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;
            });

            // 加载UI图层屏幕后处理特效
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(
            "EffPref/common/XLPostProcess.prefab", typeof(GameObject), (pref) =>
            {
                Instantiate(pref as GameObject, cameraTrans);
            });

            yield return new WaitForEndOfFrame();
            isinitfinsh = true;
            canNext = true;
        }

        /// <summary>
        /// Messages are handled only after LoadRes has completed; until then they stay queued.
        /// </summary>
        private void Update()
        {
            if (isinitfinsh)
            {
                HandleMessage();
            }
        }

　　
        /// <summary>
        /// Handles at most one queued message per frame, and only while canNext is true. Handlers
        /// that start a coroutine clear canNext, and the coroutine sets it again when it ends, so
        /// animations finish before the next message is handled. Handlers that finish synchronously
        /// leave canNext true.
        /// </summary>
        public void HandleMessage()
        {
            if (MonoSingleton<MatchTableManager>.Instance.actionList.Count > 0 && canNext)
            {
                TMsgBody body = MonoSingleton<MatchTableManager>.Instance.actionList.Dequeue();
                switch (body.Name)
                {
                    case "table_info":
                        #region table_info

                        // table_info marks the game as ready and cancels the regular arena update
                        // timer before rebuilding the table from the new snapshot.
                        MonoSingleton<MatchTableManager>.Instance.isGameReady = true;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_ARENA_REGULAR_UPDATE);

                        // The old hand, out-cards and manager data are cleared first, so nothing
                        // from a previous table mixes with the new seat data.
                        ClearTable();
                        MonoSingleton<MatchTableManager>.Instance.ClearDatas();
                        TableInfo info = ((TableInfoPackage) body.registerObj).result;
                        MonoSingleton<MatchTableManager>.Instance.tableInfo = info;
                        MonoSingleton<MatchTableManager>.Instance.roomName = info.roomName;
                        MonoSingleton<RoomMgr>.Instance.curRoomId = info.roomId;
                        // callModeGrab decides, in later call messages, whether the
                        // OutShowGrab/QiangDiZhu path or the OutShowCall/JiaoFen path is used.
                        MonoSingleton<MatchTableManager>.Instance.callModeGrab = (info.config.grab == 1);
                        // Stores my entry from jiabeiInfo, matched by userId. If no entry matches,
                        // myJiabeiInfo keeps whatever value it had before.
                        if (info.jiabeiInfo != null)
                        {
                            for (int i = 0; i < info.jiabeiInfo.Count; i++)
                            {
                                if (info.jiabeiInfo[i].userId == UserData.Instance.userId)
                                {
                                    MonoSingleton<MatchTableManager>.Instance.myJiabeiInfo = info.jiabeiInfo[i];
                                    break;
                                }
                            }
                        }

                        // Seat dictionary keys are 1, 2 and 3, the same ids mySeatId, leftSeatId
                        // and rightSeatId use, so every lookup below indexes it directly.
                        MonoSingleton<MatchTableManager>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
					    MonoSingleton<MatchTableManager>.Instance.tableseatDict.Add(1, MonoSingleton<MatchTableManager>.Instance.tableInfo.seat1);
					    MonoSingleton<MatchTableManager>.Instance.tableseatDict.Add(2, MonoSingleton<MatchTableManager>.Instance.tableInfo.seat2);
					    MonoSingleton<MatchTableManager>.Instance.tableseatDict.Add(3, MonoSingleton<MatchTableManager>.Instance.tableInfo.seat3);

					    

					    if (info.seat1.uid == UserData.Instance.userId)
					    {
						    MonoSingleton<MatchTableManager>.Instance.mySeatId = 1;
						    MonoSingleton<MatchTableManager>.Instance.rightSeatId = 2;
						    MonoSingleton<MatchTableManager>.Instance.leftSeatId = 3;
					    }
					    else if (info.seat2.uid == UserData.Instance.userId)
					    {
						    MonoSingleton<MatchTableManager>.Instance.mySeatId = 2;
						    MonoSingleton<MatchTableManager>.Instance.rightSeatId = 3;
						    MonoSingleton<MatchTableManager>.Instance.leftSeatId = 1;
					    }
					    else if (info.seat3.uid == UserData.Instance.userId)
					    {
						    MonoSingleton<MatchTableManager>.Instance.mySeatId = 3;
						    MonoSingleton<MatchTableManager>.Instance.rightSeatId = 1;
						    MonoSingleton<MatchTableManager>.Instance.leftSeatId = 2;
					    }
                        // Ids 1001, 1002 and 1003 always stand for me, left and right in this
                        // class. SetDecoration and gameFinishGaInfo.SetMulti use the same ids.
                        MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001, MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.mySeatId]);
                        MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002, MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.leftSeatId]);
                        MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003, MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.rightSeatId]);

						myoperaCom.tableClock.SetDecoration(1001);
						leftoperaCom.tableClock.SetDecoration(1002);
						rightoperaCom.tableClock.SetDecoration(1003);

					    MonoSingleton<MatchTableManager>.Instance.myGender = MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.mySeatId].sex;
					    MonoSingleton<MatchTableManager>.Instance.leftGender = MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.leftSeatId].sex;
					    MonoSingleton<MatchTableManager>.Instance.rightGender = MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.rightSeatId].sex;

						// The three card-recorder counts come from my own seat entry.
						Singleton<CardPlayerMgr>.Instance.MyDayCardRecorderCount =
						    MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.mySeatId].cardNote;
					    Singleton<CardPlayerMgr>.Instance.MyTimeCardRecorderCount =
						    MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.mySeatId].cardNoteByTimes;
					    Singleton<CardPlayerMgr>.Instance.MyInfiniteCardRecorderCount =
						    MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.mySeatId].cardNoteInfinite;

					    waitingMessage.gameObject.SetActive(false);

                        myPlayerHead.SetMySeatInfo();
                        // In non-invitational tables the tip shows the stage, and also the game
                        // number when totalGame is above 1. roundNum is also stored as the stage
                        // string.
                        if (!info.isInvitational)
                        {
                            tipCom.ShowRoomDesc(info.roomName, info.config.baseScore, info.config.roommulti);


                            int roundNum = info.mInfos.roundNum;
                            if (info.mInfos.totalGame > 1)
                            {
                                tipCom.ShowRoomTipDesc(string.Format("第 {0} 关  第 {1} 场",
                                    info.mInfos.roundNum,
                                    info.mInfos.curGame));
                            }
                            else
                            {
                                tipCom.ShowRoomTipDesc(string.Format("第 {0} 关", info.mInfos.roundNum));
                            }

                            MonoSingleton<MatchTableManager>.Instance.roundNum = string.Format("第 {0} 关", info.mInfos.roundNum);

                            myPlayerHead.SetGoldInfoShow(true);
                            myPlayerHead.SetTeamInfoShow(false, "");
                            leftPlayerHead.SetTeamInfoShow(false, "");
                            rightPlayerHead.SetTeamInfoShow(false, "");
                        }
                        else
                        {
                            // Invitational tables show a 0 room multiplier and hide gold. Team
                            // names are indexed by seatId - 1, so left seat 3 reads teamName[2];
                            // when teamName is null all three team labels are hidden.
                            tipCom.ShowRoomDesc(info.roomName, info.config.baseScore, 0);
                            myPlayerHead.SetGoldInfoShow(false);
                            myPlayerHead.SetTeamInfoShow(info.invitationalInfo.teamName != null,
                                info.invitationalInfo.teamName != null
                                    ? info.invitationalInfo.teamName[MonoSingleton<MatchTableManager>.Instance.mySeatId - 1]
                                    : "");
                            leftPlayerHead.SetTeamInfoShow(info.invitationalInfo.teamName != null,
                                info.invitationalInfo.teamName != null
                                    ? info.invitationalInfo.teamName[MonoSingleton<MatchTableManager>.Instance.leftSeatId - 1]
                                    : "");
                            rightPlayerHead.SetTeamInfoShow(info.invitationalInfo.teamName != null,
                                info.invitationalInfo.teamName != null
                                    ? info.invitationalInfo.teamName[MonoSingleton<MatchTableManager>.Instance.rightSeatId - 1]
                                    : "");
                            tipCom.ShowRoomTipDesc(string.Format("第 {0} 局  / {1} 局",
                                info.mInfos.roundNum,
                                info.mInfos.totalRound));
                        }

                        tipCom.ShowLogo(info.isInvitational,
                            info.invitationalInfo != null ? info.invitationalInfo.matchLogo : "");


                        GameObjectEx.SetActiveEx(bottomCom.gameObject, true);


                        // TableinfoHandler rebuilds the hand and panels. It sets canNext back to
                        // true at its end.
                        canNext = false;
                        StartCoroutine(TableinfoHandler(info));


                        // ccrc is saved from every stat and sent back with each play, so it must
                        // be updated on each message that carries one.
                        MonoSingleton<MatchTableManager>.Instance.ccrc = info.stat.ccrc;
					    MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();

					    // refundCardInfo is indexed by seatId - 1. Only my head gets true in
					    // ShowRefundCard.
					    if (info.refundCardInfo != null)
					    {
						    if (info.refundCardInfo[MonoSingleton<MatchTableManager>.Instance.mySeatId - 1].refundCard)
						    {
							    myPlayerHead.ShowRefundCard(true);
						    }

						    if (info.refundCardInfo[MonoSingleton<MatchTableManager>.Instance.leftSeatId - 1].refundCard)
						    {
							    leftPlayerHead.ShowRefundCard(false);
						    }

						    if (info.refundCardInfo[MonoSingleton<MatchTableManager>.Instance.rightSeatId - 1].refundCard)
						    {
							    rightPlayerHead.ShowRefundCard(false);
						    }
					    }
					    MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
					    SetRocketStandBy(false);
					    leftPlayerHead.gameObject.SetActive(true);
					    rightPlayerHead.gameObject.SetActive(true);

					    leftoperaCom.gameObject.SetActive(true);
					    rightoperaCom.gameObject.SetActive(true);
					    topCom.gameObject.SetActive(true);
					    break;
					    #endregion
				    case "table_call":
					    // basemulti from the table config is the limit passed to each multiplier
					    // refresh that follows.
					    int topLimitNum = MonoSingleton<MatchTableManager>.Instance.tableInfo.config.basemulti;
					    switch (body.ActionName)
					    {
						    case "game_ready":

							    #region game_ready

							    {
								    // game_ready clears the reconnect flag, closes pop-ups and
								    // moves every component to state 20 before the hand is dealt.
								    MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
								    topCom.StopAction();
								    MonoSingleton<MatchTableManager>.Instance.innerTable = 1;
								    GameStartClearWinds();
								    MonoSingleton<MatchTableManager>.Instance.inGame = true;
								    EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_MATCHRADAROVER);
								    EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_MATCHRADAROVER);
								    lastbombTrans = null;
								    topCom.UpdateState(20);
								    bottomCom.UpdateState(20);
								    tipCom.UpdateState(20);
								    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
								    myoperaCom.UpdateState(20);
								    leftoperaCom.UpdateState(20);
								    rightoperaCom.UpdateState(20);
								    // GameReadyHandler sets canNext back to true once the deal is
								    // done, 1.5 s later when another seat goes first.
								    canNext = false;

								    TableCallGameReady gameready =
									    ((TableCallGameReadyPackage) body.registerObj).result;

								    // tchip is indexed by seatId - 1, so with me in seat 3 my head
								    // reads tchip[2].
								    myPlayerHead.ResetPlayerTCoin(
									    gameready.tchip[MonoSingleton<MatchTableManager>.Instance.mySeatId - 1], true);
								    leftPlayerHead.ResetPlayerTCoin(
									    gameready.tchip[MonoSingleton<MatchTableManager>.Instance.leftSeatId - 1]);
								    rightPlayerHead.ResetPlayerTCoin(
									    gameready.tchip[MonoSingleton<MatchTableManager>.Instance.rightSeatId - 1]);
								    // With the base-card item enabled, the hidden base cards are
								    // stored in basecardShow. If my showBaseCardStates entry is
								    // already set, they are shown now with their bcmulti;
								    // otherwise the multiplier is refreshed with 1.
								    if (MonoSingleton<MatchTableManager>.Instance.tableInfo.enableBaseCardItem == 1)
								    {
									    topCom.SwitchDownCardShow(false);
									    basecardShow = gameready.basecardShow;
									    _usedBaseCardItem = false;
									    topCom.ShowBaseCardShow(gameready.baseCardItem);
									    if (gameready.showBaseCardStates[
										    MonoSingleton<MatchTableManager>.Instance.mySeatId - 1])
									    {
										    _usedBaseCardItem = true;
										    topCom.SetBaseCardShow(basecardShow, gameready.bcdesc, gameready.bcmulti);
										    bottomCom.multiCom.RefreshMultiWithGameReady(topLimitNum, gameready.bcmulti);
									    }
									    else
									    {
										    bottomCom.multiCom.RefreshMultiWithGameReady(topLimitNum, 1);
									    }
								    }
								    else
								    {
									    topCom.HideBaseCardShow();
								    }


								    TuoguanStateSet(false);
								    StartCoroutine(GameReadyHandler(gameready));

								    // StartCoroutine runs GameReadyHandler up to its first yield
								    // before returning. By this point mycards, mycardZhaList and
								    // the hand views are set, so the bomb marks apply to the new
								    // hand.
								    ResetLianZhaCards(myCardsTran);
							    }
							    break;
							    #endregion
						    case "next":

							    #region next

							    {
								    canNext = false;
								    TableCallNext next = ((TableCallNextPackage) body.registerObj).result;
								    MonoSingleton<MatchTableManager>.Instance.ccrc = next.stat.ccrc;
								    // calledGrab turns true once called reaches 1. It feeds the
								    // voice choice in later call messages.
								    MonoSingleton<MatchTableManager>.Instance.called = next.stat.call;
								    MonoSingleton<MatchTableManager>.Instance.calledGrab =
									    MonoSingleton<MatchTableManager>.Instance.called >= 1;
								    MonoSingleton<MatchTableManager>.Instance.canCatchCardsServer = next.canCatchCards;
								    MonoSingleton<MatchTableManager>.Instance.topcards = next.stat.topcard;

                                    // In state 15 the turn is applied at once and the queue
                                    // continues. In state 20 NextHandler runs and sets canNext
                                    // again when it ends. Any other state just continues.
                                    if (next.stat.state == 15)
								    {
								    	int optime = next.opTime;

								    	if (next.seatId == MonoSingleton<MatchTableManager>.Instance.mySeatId)
									    {
										    // Only my panel gets OpreateCall; the other seats get
										    // the generic OpreateAll with the same optime.
										    myoperaCom.OpreateCall(optime);
									    }
									    else if (next.seatId == MonoSingleton<MatchTableManager>.Instance.leftSeatId)
									    {
										    leftoperaCom.OpreateAll(optime);
									    }
									    else if (next.seatId == MonoSingleton<MatchTableManager>.Instance.rightSeatId)
									    {
										    rightoperaCom.OpreateAll(optime);
									    }

									    bottomCom.multiCom.RefreshMultiWithStat(next.stat, topLimitNum);
									    canNext = true;
								    }
								    else if (next.stat.state == 20)
								    {
									    StartCoroutine(NextHandler(next));
								    }
								    else
								    {
									    canNext = true;
								    }
							    }
							    break;
							    #endregion
						    case "call":

							    #region call

							    {
								    TableCallCAll call = ((TableCallCAllPackage) body.registerObj).result;
								    // callnum clamps negative call values to 0 for the voice
								    // lookup, while the OutShow methods still receive the raw
								    // call.call.
								    int callnum = call.call < 0 ? 0 : call.call;
								    string voice = "";
								    if (MonoSingleton<MatchTableManager>.Instance.callModeGrab)
								    {
									    if (call.seatId == MonoSingleton<MatchTableManager>.Instance.mySeatId)
									    {
										    myoperaCom.OutShowGrab(call.call);
										    voice = TableVoiceHelper.QiangDiZhu(
											    MonoSingleton<MatchTableManager>.Instance.myGender, callnum == 1,
											    MonoSingleton<MatchTableManager>.Instance.called);
									    }
									    else if (call.seatId == MonoSingleton<MatchTableManager>.Instance.leftSeatId)
									    {
										    leftoperaCom.OutShowGrab(call.call);
										    voice = TableVoiceHelper.QiangDiZhu(
											    MonoSingleton<MatchTableManager>.Instance.leftGender, callnum == 1,
											    MonoSingleton<MatchTableManager>.Instance.called);
									    }
									    else if (call.seatId == MonoSingleton<MatchTableManager>.Instance.rightSeatId)
									    {
										    rightoperaCom.OutShowGrab(call.call);
										    voice = TableVoiceHelper.QiangDiZhu(
											    MonoSingleton<MatchTableManager>.Instance.rightGender, callnum == 1,
											    MonoSingleton<MatchTableManager>.Instance.called);
									    }
								    }
								    else
								    {
									    if (call.seatId == MonoSingleton<MatchTableManager>.Instance.mySeatId)
									    {
										    myoperaCom.OutShowCall(call.call);
										    voice = TableVoiceHelper.JiaoFen(
											    MonoSingleton<MatchTableManager>.Instance.myGender, callnum,
											    MonoSingleton<MatchTableManager>.Instance.called);
									    }
									    else if (call.seatId == MonoSingleton<MatchTableManager>.Instance.leftSeatId)
									    {
										    leftoperaCom.OutShowCall(call.call);
										    voice = TableVoiceHelper.JiaoFen(
											    MonoSingleton<MatchTableManager>.Instance.leftGender, callnum,
											    MonoSingleton<MatchTableManager>.Instance.called);
									    }
									    else if (call.seatId == MonoSingleton<MatchTableManager>.Instance.rightSeatId)
									    {
										    rightoperaCom.OutShowCall(call.call);
										    voice = TableVoiceHelper.JiaoFen(
											    MonoSingleton<MatchTableManager>.Instance.rightGender, callnum,
											    MonoSingleton<MatchTableManager>.Instance.called);
									    }
								    }

								    if (voice != null)
								    {
									    SoundMgr.Instance.PlayVoice(voice);
								    }
							    }
							    break;
							    #endregion
						    case "game_start":

							    #region game_start

							    {
								    // game_start fixes the dizhu seat and reveals the base cards.
								    // If the dizhu is me, the base cards are merged into my hand;
								    // otherwise that seat's card count is updated.
								    TableCallGameStart gamestart =
									    ((TableCallGameStartPackage) body.registerObj).result;
								    MonoSingleton<MatchTableManager>.Instance.ccrc = gamestart.stat.ccrc;
								    MonoSingleton<MatchTableManager>.Instance.dizhuSeatId = gamestart.stat.dizhu;
								    List<int> basecard = gamestart.stat.basecard;

								    myoperaCom.UpdateState(30);
								    leftoperaCom.UpdateState(30);
								    rightoperaCom.UpdateState(30);

								    MonoSingleton<MatchTableManager>.Instance.canShowDesignationAni = false;
								    // With the item enabled, the base cards are shown here only if
								    // the item has not shown them already, and the flag is then
								    // cleared for the next game. Without the item they are shown
								    // face up, with the multiplier info and the KaiDiPai voice.
								    if (MonoSingleton<MatchTableManager>.Instance.tableInfo.enableBaseCardItem == 1)
								    {
									    if (this._usedBaseCardItem == false)
									    {
										    topCom.SetBaseCardShow(basecard, gamestart.stat.bcdesc, gamestart.stat.bcmulti);
									    }

									    this._usedBaseCardItem = false;
								    }
								    else
								    {
									    topCom.DownCardShow(basecard, true);
									    topCom.ShowBaseCardMultiInfo(gamestart.stat.bcdesc, gamestart.stat.bcmulti);
									    string voice = TableVoiceHelper.KaiDiPai(
										    MonoSingleton<MatchTableManager>.Instance.myGender, basecard, true);
									    if (voice != null)
									    {
										    SoundMgr.Instance.PlayVoice(voice);
									    }
								    }


								    if (MonoSingleton<MatchTableManager>.Instance.dizhuSeatId ==
								        MonoSingleton<MatchTableManager>.Instance.mySeatId)
								    {
									    // My hand grows past 17 cards here, so narrow screens
									    // switch to the tighter cell before the rebuild.
									    if (!GameCommon.IsWideScreen())
									    {
										    myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
									    }

									    List<CardInfo> topcards = new List<CardInfo>();
									    for (int i = 0; i < basecard.Count; i++)
									    {
										    topcards.Add(new CardInfo(basecard[i]));
									    }

									    topcards = CardCommon.GetCardListSorted(topcards);
									    List<CardInfo> newcards = new List<CardInfo>();
									    // The base cards are appended to mycards and the whole
									    // hand is sorted again. The sorted base cards are passed
									    // as baseCardInfoList, so SetCardList hides their
									    // positions and AddBaseCards drops them in.
									    for (int i = 0; i < basecard.Count; i++)
									    {
										    mycards.Add(basecard[i]);
									    }

									    for (int i = 0; i < mycards.Count; i++)
									    {
										    newcards.Add(new CardInfo(mycards[i]));
									    }

									    newcards = CardCommon.GetCardListSorted(newcards);
									    //server data re-calulate
									    mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
									    GameCommon.ColorDebug("第1处刷新", Color.yellow);
									    SetCardList(newcards, myCardsTran, mycardslist, false, topcards);
									    dizhuMaoFlyCom.PlayDizhumaoFly(myPlayerHead.dizhumaoPos);
									    //set card zha
									    ResetLianZhaCards(myCardsTran);

									    //check rockect
									    SetRocketStandBy(false);
									    MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
									    MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
								    }
								    else
								    {
									    if (gamestart.stat.dizhu == MonoSingleton<MatchTableManager>.Instance.leftSeatId)
									    {
										    // The dizhu opponent's count is set directly to 20.
										    tipCom.leftSeatCard = 20;
										    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
										    dizhuMaoFlyCom.PlayDizhumaoFly(leftPlayerHead.dizhumaoPos);
									    }
									    else if (gamestart.stat.dizhu ==
									             MonoSingleton<MatchTableManager>.Instance.rightSeatId)
									    {
										    tipCom.rightSeatCard = 20;
										    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
										    dizhuMaoFlyCom.PlayDizhumaoFly(rightPlayerHead.dizhumaoPos);
									    }
								    }

								    // The card recorder list is replaced with myCardNote from this
								    // message, and the recorder is told to refresh.
								    bottomCom.multiCom.RefreshMultiWithStat(gamestart.stat, topLimitNum);
								    //record
								    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gamestart.myCardNote;
								    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
							    }
							    break;
							    #endregion
						    case "start_jiabei":

							    #region start_jiabei

							    {
								    canNext = false;
								    TableCallStartJiabei gamestart =
									    ((TableCallStartJiabeiPackage) body.registerObj).result;
								    // StartJiabeiHandler waits 0.5 s, opens the panels, and then
								    // sets canNext again.
								    StartCoroutine(StartJiabeiHandler(gamestart));
							    }
							    break;
							    #endregion
						    case "user_jiabei":

							    #region user_jiabei

							    {
								    TableUserJiaBei jiabei =
									    ((TableUserJiaBeiPackage) body.registerObj).result;
								    // JiabeiEndHandler runs up to its first yield now. When
								    // jiabei_end is set, that means canNext is already false when
								    // this case returns, and the coroutine restores it after its
								    // pause.
								    StartCoroutine(JiabeiEndHandler(jiabei));

								    if (jiabei.seatId == MonoSingleton<MatchTableManager>.Instance.mySeatId)
								    {
									    // Each seat's multiplier is stored both in the manager and
									    // in gameFinishGaInfo, under the same 1001, 1002, 1003 ids
									    // as everywhere else in this class.
									    MonoSingleton<MatchTableManager>.Instance.mySeatJiabei = jiabei.multi;
									    MonoSingleton<MatchTableManager>.Instance.gameFinishGaInfo.SetMulti(
										    1001, jiabei.multi);
								    }
								    else if (jiabei.seatId == MonoSingleton<MatchTableManager>.Instance.leftSeatId)
								    {
									    MonoSingleton<MatchTableManager>.Instance.leftSeatJiabei = jiabei.multi;
									    MonoSingleton<MatchTableManager>.Instance.gameFinishGaInfo.SetMulti(
										    1002, jiabei.multi);
								    }
								    else if (jiabei.seatId == MonoSingleton<MatchTableManager>.Instance.rightSeatId)
								    {
									    MonoSingleton<MatchTableManager>.Instance.rightSeatJiabei = jiabei.multi;
									    MonoSingleton<MatchTableManager>.Instance.gameFinishGaInfo.SetMulti(
										    1003, jiabei.multi);
								    }

								    bottomCom.multiCom.RefreshMultiJiabei();
							    }
							    break;
							    #endregion
						    case "card":

							    #region card

							    {
								    // card clears canNext while it runs and sets it again at the
								    // end, since everything in this case is synchronous.
								    canNext = false;
								    MonoSingleton<MatchTableManager>.Instance.isMyOutTurn = false;
								    TableCallCard call = ((TableCallCardPackage) body.registerObj).result;
								    MonoSingleton<MatchTableManager>.Instance.ccrc = call.stat.ccrc;
								    MonoSingleton<MatchTableManager>.Instance.topCardTypeId = call.topCardTypeId;
								    MonoSingleton<MatchTableManager>.Instance.topBombTypeId = call.topBombTypeId;
								    // A new round starts when nobody holds the top play (topseat
								    // 0) or the top play came back around to the seat now acting.
								    MonoSingleton<MatchTableManager>.Instance.isNewRound =
									    (call.stat.topseat == call.stat.nowop || call.stat.topseat == 0);

								    topCom.CardChangeGray(call.outCards);

								    // outCardsDic is indexed by seatId - 1 and replaced on every
								    // play of that seat.
								    MonoSingleton<MatchTableManager>.Instance.gameFinishGaInfo.outCardsDic[
									    call.seatId - 1] = call.outCards;

								    // tempBombTrans keeps the previous top seat's panel for
								    // OutCardsHandler, and lastbombTrans then moves to the new top
								    // seat. If the seat playing now is that same previous seat,
								    // null is passed instead.
								    var tempBombTrans = lastbombTrans;
								    int handCardCount = 0;
								    if (call.stat.topseat == MonoSingleton<MatchTableManager>.Instance.mySeatId)
								    {
									    lastbombTrans = myoperaCom.transform;
								    }
								    else if (call.stat.topseat == MonoSingleton<MatchTableManager>.Instance.leftSeatId)
								    {
									    lastbombTrans = leftoperaCom.transform;
								    }
								    else if (call.stat.topseat == MonoSingleton<MatchTableManager>.Instance.rightSeatId)
								    {
									    lastbombTrans = rightoperaCom.transform;
								    }
								    else
								    {
									    Debug.LogError("未匹配");
								    }

								    if (call.seatId == MonoSingleton<MatchTableManager>.Instance.mySeatId)
								    {
									    SetRocketStandBy(false);
									    if (tempBombTrans == myoperaCom.transform)
									    {
										    tempBombTrans = null;
									    }

									    // My hand is replaced with handCards from the server, and
									    // the bomb list is recomputed from it before the out-cards
									    // are drawn.
									    mycards = call.handCards;
									    handCardCount = mycards.Count;
									    mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
									    myoperaCom.ClearOutCards();
									    myoperaCom.OutCardsHandler(call.cards, mycardslist,
										    _cardPrefab_M,
										    MonoSingleton<MatchTableManager>.Instance.topCardTypeId,
										    MonoSingleton<MatchTableManager>.Instance.topBombTypeId,
										    false,
										    tempBombTrans, myPlayerHead, call.handCards);
									    ResetDizhuIconShow();
									    // Once 17 cards or fewer remain, the hand switches to the
									    // wide cell.
									    if (call.handCards.Count <= 17)
										    myCardsTran.GetComponent<GridLayoutGroup>().cellSize = wideSpace;
									    List<CardInfo> newcards = new List<CardInfo>();
									    for (int i = 0; i < mycards.Count; i++)
									    {
										    newcards.Add(new CardInfo(mycards[i]));
									    }

									    newcards = CardCommon.GetCardListSorted(newcards);
									    // ResetMyCards only refreshes the SetZhaShow marks on the
									    // existing children from the new mycardZhaList; it does
									    // not rebuild the hand.
									    ResetMyCards(newcards, myCardsTran);
									    //set zha
									    ResetLianZhaCards(myCardsTran);
									    selectDiverseOutCard.gameObject.SetActive(false);
									    myoperaCom.ShowLastCardsVoice(mycards.Count);
									    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLICK_PASS_BTN);

									    // My own play is typed again, and types 8, 9 and 10 start
									    // the aircraft animation; any other type hides it. The
									    // fire effect is hidden in both cases.
									    int relativecardType = GetCardTypeByMode(call.cards, out int outCardValue,
										    out int outFeijiCount);
									    MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
									    if (relativecardType == 8 || relativecardType == 9 ||
									        relativecardType == 10)
									    {
										    MonoSingleton<DDZTableCardEff>.Instance.showAircraftGoAni();
									    }
									    else
									    {
										    MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
									    }
								    }
								    else if (call.seatId == MonoSingleton<MatchTableManager>.Instance.leftSeatId)
								    {
									    if (tempBombTrans == leftoperaCom.transform)
									    {
										    tempBombTrans = null;
									    }

									    leftoperaCom.ClearOutCards();
									    //out card number replace
									    leftoperaCom.OutCardsHandler(call.cards, _cardPrefab_M,
										    MonoSingleton<MatchTableManager>.Instance.topCardTypeId,
										    MonoSingleton<MatchTableManager>.Instance.topBombTypeId,
										    false,
										    tempBombTrans, leftPlayerHead, call.handCards);
									    tipCom.leftSeatCard = call.handCards.Count;
									    handCardCount = tipCom.leftSeatCard;
									    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
									    // The left seat's plays replace outCardsLastPerson and the
									    // right seat's plays replace outCardsNextPerson, each
									    // converted to CardInfo lists.
									    Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Clear();
									    for (int i = 0; i < call.outCards.Count; i++)
									    {
										    List<CardInfo> outvalue =
											    CardCommon.ConvertServerNumList2CardInfoList(call.outCards[i]);
										    Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Add(outvalue);
									    }
								    }
								    else if (call.seatId == MonoSingleton<MatchTableManager>.Instance.rightSeatId)
								    {
									    if (tempBombTrans == rightoperaCom.transform)
									    {
										    tempBombTrans = null;
									    }

									    rightoperaCom.ClearOutCards();
									    //out card number replace
									    rightoperaCom.OutCardsHandler(call.cards, _cardPrefab_M,
										    MonoSingleton<MatchTableManager>.Instance.topCardTypeId,
										    MonoSingleton<MatchTableManager>.Instance.topBombTypeId,
										    false,
										    tempBombTrans, rightPlayerHead, call.handCards);
									    tipCom.rightSeatCard = call.handCards.Count;
									    handCardCount = tipCom.rightSeatCard;
									    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
									    Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Clear();
									    for (int i = 0; i < call.outCards.Count; i++)
									    {
										    List<CardInfo> outvalue =
											    CardCommon.ConvertServerNumList2CardInfoList(call.outCards[i]);
										    Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Add(outvalue);
									    }
								    }

								    // The background music switches when the player who just
								    // played has 1 or 2 cards left. handCardCount stays 0 when no
								    // seat matched, so nothing changes in that case.
								    if (handCardCount <= 2 && handCardCount > 0)
								    {
									    SoundMgr.Instance.PlayBGAudio("bgm_table_left2", false, true);
								    }

								    bottomCom.multiCom.RefreshMultiWithStat(call.stat, topLimitNum,
									    MonoSingleton<MatchTableManager>.Instance.tableInfo.playMode);


								    // For top types of 13 and above that have cards, the bright
								    // multiplier animation waits for the bomb effect: 1.2 s for
								    // BOMB_NORMAL types or 0, 2.0 s for type 2, 3 s for type 18,
								    // and 2.5 s for anything else. All other plays update the
								    // number right away.
								    if (MonoSingleton<MatchTableManager>.Instance.topCardTypeId >= 13 &&
								        call.cards.Count > 0)
								    {
									    float delayTime = 2.5f;
									    if (TableManager.BOMB_NORMAL.Contains(
										        MonoSingleton<MatchTableManager>.Instance.topBombTypeId) ||
									        MonoSingleton<MatchTableManager>.Instance.topBombTypeId == 0)
									    {
										    delayTime = 1.2f;
									    }
									    else if (MonoSingleton<MatchTableManager>.Instance.topBombTypeId == 2)
									    {
										    delayTime = 2.0f;
									    }
									    else if (MonoSingleton<MatchTableManager>.Instance.topBombTypeId == 18)
									    {
										    delayTime = 3f;
									    }

									    GameCommon.DelayExecute(delayTime, delegate(object[] obj)
									    {
										    bottomCom.SetBrightMultipleAni(call.cardMulti.ToString(),
											    MonoSingleton<MatchTableManager>.Instance.multi);
									    });
								    }
								    else
								    {
									    bottomCom.multiCom.ChangeMultiNum(MonoSingleton<MatchTableManager>.Instance.multi);
								    }

								    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = call.myCardNote;
								    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);

								    canNext = true;
							    }
							    break;
							    #endregion
						    case "game_win":

							    #region game_win

							    {
								    Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
								    MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
								    MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
								    // canNext stays false until GameWinHandler has finished all
								    // result effects.
								    canNext = false;
								    TableCallGameWin gamewin = ((TableCallGameWinPackage) body.registerObj).result;
								    MonoSingleton<MatchTableManager>.Instance.gameWinData = gamewin;
								    EventCenter.Instance.SendEvent(2109);


								    // Chips are refreshed only outside invitational tables.
								    // Element [1] of each seatNChip array is passed as the chip
								    // value.
								    if (!gamewin.isInvitational)
								    {
									    switch (MonoSingleton<MatchTableManager>.Instance.leftSeatId)
									    {
										    case 1:
											    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gamewin.seat1Chip[1]));
											    break;

										    case 2:
											    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gamewin.seat2Chip[1]));
											    break;

										    case 3:
											    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gamewin.seat3Chip[1]));
											    break;
									    }

									    switch (MonoSingleton<MatchTableManager>.Instance.rightSeatId)
									    {
										    case 1:
											    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gamewin.seat1Chip[1]));
											    break;

										    case 2:
											    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gamewin.seat2Chip[1]));
											    break;

										    case 3:
											    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gamewin.seat3Chip[1]));
											    break;
									    }

									    switch (MonoSingleton<MatchTableManager>.Instance.mySeatId)
									    {
										    case 1:
											    myPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gamewin.seat1Chip[1]),
												    true);
											    break;

										    case 2:
											    myPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gamewin.seat2Chip[1]),
												    true);
											    break;

										    case 3:
											    myPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gamewin.seat3Chip[1]),
												    true);
											    break;
									    }
								    }


								    // calMulti is the multiplier shown to me. As dizhu, it is my
								    // multiplier times the sum of the other two; with seatmulti
								    // [2,1,4] and me in seat 1, that is 2 × (4 + 1) = 10. With no
								    // dizhu it is 1. Otherwise it is my multiplier times the dizhu
								    // seat's.
								    int calMulti = 1;
								    if (MonoSingleton<MatchTableManager>.Instance.dizhuSeatId ==
								        MonoSingleton<MatchTableManager>.Instance.mySeatId)
								    {
									    calMulti = gamewin.seatmulti[MonoSingleton<MatchTableManager>.Instance.mySeatId - 1]
									               * (gamewin.seatmulti[
										               MonoSingleton<MatchTableManager>.Instance.leftSeatId - 1]
									                  + gamewin.seatmulti[
										                  MonoSingleton<MatchTableManager>.Instance.rightSeatId - 1]);
								    }
								    else if (MonoSingleton<MatchTableManager>.Instance.dizhuSeatId <= 0)
								    {
									    calMulti = 1;
								    }
								    else
								    {
									    calMulti = gamewin.seatmulti[MonoSingleton<MatchTableManager>.Instance.mySeatId - 1]
									               * gamewin.seatmulti[MonoSingleton<MatchTableManager>.Instance.dizhuSeatId -
									                                   1];
								    }


								    //刷新玩家积分
								    switch (MonoSingleton<MatchTableManager>.Instance.leftSeatId)
								    {
									    case 1:
										    leftPlayerHead.UpdatePlayerNormalFen(Convert.ToInt64(gamewin.seat1[1]),
											    false);
										    break;

									    case 2:
										    leftPlayerHead.UpdatePlayerNormalFen(Convert.ToInt64(gamewin.seat2[1]),
											    false);
										    break;

									    case 3:
										    leftPlayerHead.UpdatePlayerNormalFen(Convert.ToInt64(gamewin.seat3[1]),
											    false);
										    break;
								    }

								    switch (MonoSingleton<MatchTableManager>.Instance.rightSeatId)
								    {
									    case 1:
										    rightPlayerHead.UpdatePlayerNormalFen(Convert.ToInt64(gamewin.seat1[1]),
											    false);
										    break;

									    case 2:
										    rightPlayerHead.UpdatePlayerNormalFen(Convert.ToInt64(gamewin.seat2[1]),
											    false);
										    break;

									    case 3:
										    rightPlayerHead.UpdatePlayerNormalFen(Convert.ToInt64(gamewin.seat3[1]),
											    false);
										    break;
								    }

								    switch (MonoSingleton<MatchTableManager>.Instance.mySeatId)
								    {
									    case 1:
										    myPlayerHead.UpdatePlayerNormalFen(Convert.ToInt64(gamewin.seat1[1]),
											    false);
										    break;

									    case 2:
										    myPlayerHead.UpdatePlayerNormalFen(Convert.ToInt64(gamewin.seat2[1]),
											    false);
										    break;

									    case 3:
										    myPlayerHead.UpdatePlayerNormalFen(Convert.ToInt64(gamewin.seat3[1]),
											    false);
										    break;
								    }

								    bottomCom.multiCom.RefreshMultiWin(gamewin.publicmulti,
									    gamewin.basemulti,
									    calMulti);

								    StartCoroutine(GameWinHandler(gamewin));


								    // The jiabei multipliers go back to 1 and isGameReady to
								    // false, so the next game starts from neutral values.
								    MonoSingleton<MatchTableManager>.Instance.jiabeiMulti = 1;
								    MonoSingleton<MatchTableManager>.Instance.mySeatJiabei = 1;
								    MonoSingleton<MatchTableManager>.Instance.leftSeatJiabei = 1;
								    MonoSingleton<MatchTableManager>.Instance.rightSeatJiabei = 1;
								    MonoSingleton<MatchTableManager>.Instance.isGameReady = false;
							    }
							    break;
							    #endregion
						    case "rb":

							    #region rb

							    {
								    TableCallRobot robotInfo = ((TableCallRbPackage) body.registerObj).result;

								    // The robot flags are indexed by seatId - 1 and compared as
								    // text with "true" in lower case, which matches both a bool
								    // and a string value.
								    bool mystat = robotInfo.robots[MonoSingleton<MatchTableManager>.Instance.mySeatId - 1]
									                  .ToString().ToLower() == "true";
								    TuoguanStateSet(mystat);
								    myPlayerHead.ChangeAiHeadShow(mystat);

								    bool leftSeat = robotInfo.robots[MonoSingleton<MatchTableManager>.Instance.leftSeatId - 1]
									                    .ToString().ToLower() == "true";
								    leftPlayerHead.ChangeAiHeadShow(leftSeat);

								    bool rightSeat = robotInfo.robots[MonoSingleton<MatchTableManager>.Instance.rightSeatId - 1]
									                     .ToString().ToLower() == "true";
								    rightPlayerHead.ChangeAiHeadShow(rightSeat);
								    canNext = true;
							    }
							    break;
							    #endregion

						    case "showBaseCard":
							    #region showBaseCard

							{
								TableCallShowBaseResult gamewin = ((TableCallShowBaseCardPackage) body.registerObj).result;
								// A code of 0 builds a ShowBaseCardParam and takes the same path
								// as the UI_TABLE_COM_BASE_CARD_SHOW event; any other code shows
								// the server's info text.
								if (gamewin.code == 0)
								{
									int type = gamewin.baseCardItem;
									ShowBaseCardParam g = new ShowBaseCardParam();
									g.bcdesc = gamewin.bcdesc;
									g.bcmulti = gamewin.bcmulti;
									SetBaseCardShow(g);
								}
								else
								{
									GameCommon.ShowTips(gamewin.info);
								}
							}
								
							#endregion
							break;

						    default:
							    // Unknown action names are skipped and the queue keeps moving.
							    canNext = true;
							    break;
					    }

					    break;
			    }
		    }
	    }

	    /// <summary>
	    /// Undoes OnEnable and LoadRes. Clearing isinitfinsh stops Update from handling messages.
	    /// Nulling bbEffectDict makes the next PreLoadAllEffect build a fresh pool. The hand
	    /// children are destroyed, so the next SetCardList instantiates new cards with new pointer
	    /// listeners.
	    /// </summary>
	    protected override void OnDisable()
        {
            base.OnDisable();


            SoundMgr.Instance.PlayBGAudio("bgm_hall", false, true);

            MonoSingleton<MatchTableManager>.Instance.UNRegisterMsg();

            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LEAVE_SCENE);


            _cardPrefab = null;
            _cardPrefab_M = null;
            bbEffectDict = null;
            isinitfinsh = false;

            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                Destroy(myCardsTran.GetChild(i).gameObject);
            }
            mycardslist.Clear();



            MonoSingleton<MatchTableManager>.Instance.inTable = false;
        }

        /// <summary>
        /// Closes pop-ups that could cover the table when a new game begins.
        /// </summary>
        private void GameStartClearWinds()
        {
            //游戏开始关闭界面
            UIRewardPopupsMgr.Instance.CloseWindowNormal();

            //游戏开始关闭界面
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
        }

        /// <summary>
        /// Closes every table-related window before the result sequence in GameWinHandler.
        /// </summary>
        private void ClearWinds()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableJD>();

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
        }


        private void Reconnect2Lobby_Handler()
        {
            // The lobby is opened only if a table snapshot exists. Before the first table_info,
            // the reconnect event is ignored.
            if (MonoSingleton<MatchTableManager>.Instance.tableInfo == null)
            {
                return;
            }


            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
        }

        /// <summary>
        /// The hand children are only deactivated, not destroyed, so the next SetCardList reuses
        /// them as slots in order and keeps their listeners.
        /// </summary>
        private void ClearTable()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGloryRoadJiesuanRewardView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIRewardPopupsView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanArena>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIMatchRewardDetailView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanArenaOB>();

            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }

            mycardslist.Clear();
            myoperaCom.ClearOutCards();
            leftoperaCom.ClearOutCards();
            rightoperaCom.ClearOutCards();
            dizhuMaoFlyCom?.Reset();
        }


        /// <summary>
        /// Rebuilds the table from a table_info snapshot, which also covers reconnection. Seat
        /// heads are filled first. In non-invitational tables that are not a reconnect, the match
        /// tip animation plays and the method waits until matchTipAniStart turns false. The hand
        /// and panels are then restored according to the snapshot state.
        /// </summary>
        private IEnumerator TableinfoHandler(TableInfo _tableInfo)
        {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, string.Format("arena_table_{0}", MonoSingleton<RoomMgr>.Instance.curRoomId));
            myPlayerHead.SetPlayerNormalInfo(MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.mySeatId], myPlayerHead.transform.parent,
                myPlayerHead.transform.localPosition);
            // Opponent heads are filled only for seats whose uid is above 0.
            if (MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.rightSeatId].uid > 0)
            {
                rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.rightSeatId],rightPlayerHead.transform.parent,
                    rightPlayerHead.transform.localPosition);
            }

            if (MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.leftSeatId].uid > 0)
            {
                leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.leftSeatId],leftPlayerHead.transform.parent,
                    leftPlayerHead.transform.localPosition);
            }

            if (!_tableInfo.isInvitational)
            {
                if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                {
                    MonoSingleton<MatchTableManager>.Instance.matchTipAniStart = true;
                    StartTipAniShow();
                }

                yield return new WaitWhile(() => MonoSingleton<MatchTableManager>.Instance.matchTipAniStart);
            }

            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }

            mycardslist.Clear();
            // State 10 only sends a state event. State 99 moves the three components to 99. States
            // 15, 18 and 20 restore a game in progress, and any other state restores nothing
            // before the final multiplier refresh.
            switch (MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.state)
            {
                case 10:
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
                    break;
                case 99:
                    topCom.UpdateState(MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.state);
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                    break;
                case 15:
                case 18:
                case 20:
                    if (MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.state == 20)
                    {
                        MonoSingleton<MatchTableManager>.Instance.inGame = true;
                    }

                    
                    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList =
                        MonoSingleton<MatchTableManager>.Instance.tableInfo.myCardNote;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);

                    MonoSingleton<MatchTableManager>.Instance.topCardTypeId =
                        MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.topCardTypeId;
                    MonoSingleton<MatchTableManager>.Instance.topBombTypeId =
                        MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.topBombTypeId;

                    myoperaCom.UpdateState(30);
                    leftoperaCom.UpdateState(30);
                    rightoperaCom.UpdateState(30);

                    topCom.UpdateState(MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.state);

                    if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                    {
                        // On reconnect the bottom bar is forced to state 20 after the snapshot
                        // state has been applied.
                        bottomCom.UpdateState(20);
                    }

                    // My hand comes from my seat's card list, is sorted, and is built without the
                    // deal animation's base-card path.
                    mycards = MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.mySeatId].card;
                    mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
                    List<CardInfo> handCardList = new List<CardInfo>();
                    for (int i = 0; i < mycards.Count; i++)
                    {
                        handCardList.Add(new CardInfo(mycards[i]));
                    }

                    handCardList = CardCommon.GetCardListSorted(handCardList);
                    GameCommon.ColorDebug("第1处刷新", Color.yellow);
                    SetCardList(handCardList, myCardsTran, mycardslist, true);
                    ResetLianZhaCards(myCardsTran);

                    // The cell size is set one frame after the rebuild: wideSpace unless more than
                    // 17 cards are on a screen that is not wide.
                    yield return null;
                    GridLayoutGroup layoutgroup = myCardsTran.GetComponent<GridLayoutGroup>();
                    layoutgroup.cellSize = new Vector2(100f, 214);
                    if (mycards.Count > 17 && !GameCommon.IsWideScreen())
                    {
                        layoutgroup.cellSize = narrowSpace;
                    }
                    else
                    {
                        layoutgroup.cellSize = wideSpace;
                    }
                    MonoSingleton<MatchTableManager>.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;
                    myoperaCom.UpdateByTableSeat(
                        MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.mySeatId],
                        MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    leftoperaCom.UpdateByTableSeat(
                        MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.leftSeatId],
                        MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    rightoperaCom.UpdateByTableSeat(
                        MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.rightSeatId],
                        MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.state, _cardPrefab_M);

                    // A robot value of 1 in my seat entry restores the tuoguan state, which grays
                    // the hand and blocks input.
                    bool myrobot = MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.mySeatId].robot == 1;
                    TuoguanStateSet(myrobot);

                    tipCom.leftSeatCard =
                        MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard =
                        MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.rightSeatId].card.Count;
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);

                    // Outside state 15 the base-card item view is hidden, and the face-up base
                    // cards are shown by the branches below.
                    if (MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.state != 15)
                    {
                        topCom.HideBaseCardShow();
                    }


                    if (MonoSingleton<MatchTableManager>.Instance.tableInfo.enableBaseCardItem == 1)
                    {
                    
                        // In state 15 with the item enabled, the base cards are shown face up only
                        // if showBaseCardState is set. Otherwise they are stored in basecardShow
                        // and the item button is shown with my seat's baseCardItem.
                        if (MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.state == 15)
                        {
                            if (MonoSingleton<MatchTableManager>.Instance.tableInfo.showBaseCardState)
                            {
                                topCom.DownCardShow(_tableInfo.basecardShow, false);
                                topCom.CardChangeGray(_tableInfo.seat1.outCards);
                                topCom.CardChangeGray(_tableInfo.seat2.outCards);
                                topCom.CardChangeGray(_tableInfo.seat3.outCards);
                                topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                            }
                            else
                            {
                                topCom.SwitchDownCardShow(false);
                                basecardShow = _tableInfo.basecardShow;
                                _usedBaseCardItem = false;
                                topCom.ShowBaseCardShow(
                                    MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.mySeatId]
                                        .baseCardItem);
                            }
                        }
                        else
                        {
                            topCom.DownCardShow(_tableInfo.stat.basecard, false);
                            topCom.CardChangeGray(_tableInfo.seat1.outCards);
                            topCom.CardChangeGray(_tableInfo.seat2.outCards);
                            topCom.CardChangeGray(_tableInfo.seat3.outCards);
                            topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                        }
                    }
                    else
                    {
                        topCom.DownCardShow(_tableInfo.stat.basecard, false);
                        topCom.CardChangeGray(_tableInfo.seat1.outCards);
                        topCom.CardChangeGray(_tableInfo.seat2.outCards);
                        topCom.CardChangeGray(_tableInfo.seat3.outCards);
                        topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc,
                            _tableInfo.stat.bcmulti);
                    }

                    MonoSingleton<MatchTableManager>.Instance.topcards = _tableInfo.stat.topcard;
                    MonoSingleton<MatchTableManager>.Instance.dizhuSeatId = MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.dizhu;

                    Debug.LogError("---------------------------牌桌断线重连----------------------------------");
                    if (MonoSingleton<MatchTableManager>.Instance.dizhuSeatId == MonoSingleton<MatchTableManager>.Instance.mySeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(myPlayerHead.dizhumaoPos);
                    }
                    else if (MonoSingleton<MatchTableManager>.Instance.dizhuSeatId == MonoSingleton<MatchTableManager>.Instance.leftSeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(leftPlayerHead.dizhumaoPos);
                    }
                    else if (MonoSingleton<MatchTableManager>.Instance.dizhuSeatId == MonoSingleton<MatchTableManager>.Instance.rightSeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(rightPlayerHead.dizhumaoPos);
                    }

                    // Same new-round rule as the card message: topseat 0, or topseat equal to the
                    // seat now acting.
                    MonoSingleton<MatchTableManager>.Instance.isNewRound = MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.topseat == 0 ||
                                               MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.topseat ==
                                               MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.nowop;

                    // If it is my turn to follow a play, the hint search runs as a nested
                    // coroutine before the hint list is copied. canNext stays false while it runs.
                    if (MonoSingleton<MatchTableManager>.Instance.tableInfo.stat.nowop == MonoSingleton<MatchTableManager>.Instance.mySeatId && !MonoSingleton<MatchTableManager>.Instance.isNewRound)
                    {
                        yield return
                            DDZJDCardHelperIE.Tips(mycards, MonoSingleton<MatchTableManager>.Instance.topcards,
                                MonoSingleton<MatchTableManager>.Instance.topCardTypeId, true);
                        tipCard = DDZJDCardHelperIE.allTips;
                    }
                    // 如果是加倍环节 需要刷新本地数据
                    if (MonoSingleton<MatchTableManager>.Instance.dizhuSeatId > 0)
                    {
                        bottomCom.multiCom.ReconnectRefreshMultiJiabei(MonoSingleton<MatchTableManager>.Instance.tableseatDict);
                    }

                    break;
            }

            // Runs for every state, so the multiplier bar always matches the snapshot before the
            // queue resumes.
            bottomCom.multiCom.RefreshMultiWithStat(_tableInfo.stat,
                _tableInfo.config.basemulti);
            canNext = true;
        }
        /// <summary>
        /// Deals my hand for game_ready. My cards are taken from cards0, cards1 or cards2 for seat
        /// 1, 2 or 3; the bomb-count effect starts; the hand is rebuilt with the deal animation;
        /// and after one second the bomb groups are framed. Both opponents show 17 cards. When
        /// another seat acts first, the queue waits an extra 1.5 s.
        /// </summary>
        private IEnumerator GameReadyHandler(TableCallGameReady gameReady)
        {
            mycards = null;
            if (MonoSingleton<MatchTableManager>.Instance.mySeatId == 1)
            {
                mycards = gameReady.cards0;
            }
            else if (MonoSingleton<MatchTableManager>.Instance.mySeatId == 2)
            {
                mycards = gameReady.cards1;
            }
            else if (MonoSingleton<MatchTableManager>.Instance.mySeatId == 3)
            {
                mycards = gameReady.cards2;
            }

            //炸弹特效
            int hasZhaNumber = DDZJDCardHelper.FindZhadanNum(mycards);
            StartCoroutine(jizhaeff(hasZhaNumber));


            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }

            // mycardslist is cleared before SetCardList, which clears and refills it again itself.
            mycardslist.Clear();
            List<CardInfo> handCardList = new List<CardInfo>();
            for (int i = 0; i < mycards.Count; i++)
            {
                handCardList.Add(new CardInfo(mycards[i]));
            }

            handCardList = CardCommon.GetCardListSorted(handCardList);

            //检查有炸弹
            mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
            GameCommon.ColorDebug("第2处刷新", Color.yellow);
            SetCardList(handCardList, myCardsTran, mycardslist);
            //播放发牌声
            SoundMgr.Instance.PlayVoice("fapai");

			yield return null;
            

			//检查炸弹高亮
			Sequence mySequence = DOTween.Sequence();
		    // The frames are drawn one second later, after the deal tweens have placed the cards,
		    // because SetZhaSelectFrame reads the children's local positions.
		    mySequence.AppendInterval(1f);
		    mySequence.AppendCallback(() =>
		    {
			    SetZhaSelectFrame(myCardsTran, myBombSelectFrameTran);
		    });
		  
		    SoundMgr.Instance.PlayVoice("mopai");
		    tipCom.leftSeatCard = 17;
		    tipCom.rightSeatCard = 17;
		    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
		    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);

		    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameReady.myCardNote;
		    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);

			if (gameReady.firstSeat != MonoSingleton<MatchTableManager>.Instance.mySeatId)
			{
				yield return new WaitForSeconds(1.5f);
				canNext = true;
			}
			else
			{
				canNext = true;
			}
		}

		/// <summary>
		/// Opens the jiabei choice on my panel and the generic wait on both opponents after a 0.5 s
		/// pause, then releases the queue.
		/// </summary>
		private IEnumerator StartJiabeiHandler(TableCallStartJiabei startJiabei)
		{
			yield return new WaitForSeconds(0.5f);
			myoperaCom.OpreateStartJiabei(startJiabei.optime);
			leftoperaCom.OpreateAll(startJiabei.optime);
			rightoperaCom.OpreateAll(startJiabei.optime);
			canNext = true;
		}

		/// <summary>
		/// Shows one seat's jiabei choice with its voice. Multi 1, 2 and 4 map to the three voice
		/// types; any other value keeps BuJiaBei. A multi of 4 sets hasSuperJiabei. When jiabei_end
		/// is set, the queue is held for 1.0 s if any seat chose 4, and for 0.5 s otherwise, before
		/// the panels close.
		/// </summary>
		private IEnumerator JiabeiEndHandler(TableUserJiaBei userJiaBei)
		{
			string voice = "";
			TableVoiceHelper.JiaBeiType jiabeiType = TableVoiceHelper.JiaBeiType.BuJiaBei;
			switch (userJiaBei.multi)
			{
				case 1:
					jiabeiType = TableVoiceHelper.JiaBeiType.BuJiaBei;
					break;
				case 2:
					jiabeiType = TableVoiceHelper.JiaBeiType.JiaBei;
					break;
				case 4:
					jiabeiType = TableVoiceHelper.JiaBeiType.ChaoJiJiaBei;
					break;
			}

			if (userJiaBei.multi == 4)
			{
				MonoSingleton<MatchTableManager>.Instance.hasSuperJiabei = true;
			}

			if (MonoSingleton<MatchTableManager>.Instance.mySeatId == userJiaBei.seatId)
			{
				myoperaCom.OutShowJiabei(userJiaBei.multi);
				myPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
				voice = TableVoiceHelper.JiaBei(MonoSingleton<MatchTableManager>.Instance.myGender, jiabeiType);
			}
			else if (MonoSingleton<MatchTableManager>.Instance.rightSeatId == userJiaBei.seatId)
			{
				rightoperaCom.OutShowJiabei(userJiaBei.multi);
				rightPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
				voice = TableVoiceHelper.JiaBei(MonoSingleton<MatchTableManager>.Instance.rightGender, jiabeiType);
			}
			else if (MonoSingleton<MatchTableManager>.Instance.leftSeatId == userJiaBei.seatId)
			{
				leftoperaCom.OutShowJiabei(userJiaBei.multi);
				leftPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
				voice = TableVoiceHelper.JiaBei(MonoSingleton<MatchTableManager>.Instance.leftGender, jiabeiType);
			}

			if (voice != null)
			{
				SoundMgr.Instance.PlayVoice(voice);
			}

			if (userJiaBei.jiabei_end)
			{
				canNext = false;
				if (MonoSingleton<MatchTableManager>.Instance.hasSuperJiabei)
				{
					yield return new WaitForSeconds(1.0f);
					MonoSingleton<MatchTableManager>.Instance.hasSuperJiabei = false;
				}
				else
				{
					yield return new WaitForSeconds(0.5f);
				}

				myoperaCom.JiabeiEnd();
				leftoperaCom.JiabeiEnd();
				rightoperaCom.JiabeiEnd();
				canNext = true;
			}
		}

		private IEnumerator NextHandler(TableCallNext callNext)
		{
			MonoSingleton<MatchTableManager>.Instance.isNewRound = (callNext.stat.topseat == callNext.stat.nowop
			                                                        || callNext.stat.topseat == 0);
			//新的一轮刷新记牌器 出牌提示
			if (MonoSingleton<MatchTableManager>.Instance.isNewRound)
			{
				// At each new round the card recorder may show again. It is reset only when
				// auto-show is on and the table is not invitational.
				Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;
				//记牌器
				if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow && !MonoSingleton<MatchTableManager>.Instance.tableInfo.isInvitational)
				{
					topCom.cardMakerCom.ResetCardMaker();
				}
			}

			nextTime = 0;
			if (callNext.seatId == MonoSingleton<MatchTableManager>.Instance.mySeatId)
			{
				// My turn uses opTime, while other seats use seenTime, so the clock shown for
				// opponents can differ from their real limit.
				nextTime = callNext.opTime;
			}
			else
			{
				nextTime = callNext.seenTime;
			}

			//当前操作者是我、上家或下家
			if (callNext.seatId == MonoSingleton<MatchTableManager>.Instance.mySeatId)
			{
				MonoSingleton<MatchTableManager>.Instance.isMyOutTurn = true;
				// The hint cycle starts from the first candidate, and the turn start is recorded
				// for the chooser's countdown.
				tipIndex = 0;
				TempSetOpTime = DateTime.Now;
				if (MonoSingleton<MatchTableManager>.Instance.isNewRound)
				{
					yield return new WaitForSeconds(0.5f);
					rightoperaCom.ClearOutCards();
					leftoperaCom.ClearOutCards();
					myoperaCom.ClearOutCards();
					myoperaCom.OpreateNextCard(MonoSingleton<MatchTableManager>.Instance.isNewRound, nextTime,
						MonoSingleton<MatchTableManager>.Instance.canCatchCardsServer);
				}
				else
				{
					if (MonoSingleton<MatchTableManager>.Instance.canCatchCardsServer == 1)
					{
						yield return
							DDZJDCardHelperIE.Tips(mycards, MonoSingleton<MatchTableManager>.Instance.topcards,
								MonoSingleton<MatchTableManager>.Instance.topCardTypeId, true);
						tipCard = DDZJDCardHelperIE.allTips;
					}

					myoperaCom.ClearOutCards();
					myoperaCom.OpreateNextCard(MonoSingleton<MatchTableManager>.Instance.isNewRound, nextTime,
						MonoSingleton<MatchTableManager>.Instance.canCatchCardsServer);
				}
			}
			else if (callNext.seatId == MonoSingleton<MatchTableManager>.Instance.leftSeatId)
			{
				if (MonoSingleton<MatchTableManager>.Instance.isNewRound)
				{
					yield return new WaitForSeconds(0.5f);
					rightoperaCom.ClearOutCards();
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
			else if (callNext.seatId == MonoSingleton<MatchTableManager>.Instance.rightSeatId)
			{
				if (MonoSingleton<MatchTableManager>.Instance.isNewRound)
				{
					yield return new WaitForSeconds(0.5f);
					leftoperaCom.ClearOutCards();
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

			canNext = true;
		}


		/// <summary>
		/// Plays the end-of-game sequence. The result data is parsed, windows are closed, remaining
		/// hands are shown or an empty-hand effect plays, hands are grayed and win or lose voices
		/// are chosen from the dizhu seat and dizhuwin. The method waits 1 s, plus 1.5 s when the
		/// top type was 14, then plays the outcome effect unless nowin is 1, then the result
		/// effects, and the chuntian effect last.
		/// </summary>
		private IEnumerator GameWinHandler(TableCallGameWin gameWin)
		{

			MonoSingleton<MatchJiesuanManager>.Instance.ParseMsgGameWin(gameWin);

			ClearWinds();

			bottomCom.UpdateState(199);

			topCom.ForShowJiesuan();


			
			TuoguanStateSet(false);
			MonoSingleton<MatchTableManager>.Instance.gameFinishGaInfo.leftCards =
				MonoSingleton<MatchTableManager>.Instance.gameWinData.cards;

			//show left cards
			List<int> cards = gameWin.cards[MonoSingleton<MatchTableManager>.Instance.mySeatId - 1];
			if (cards != null && cards.Count > 0)
			{
				myoperaCom.ClearOutCards();
				myoperaCom.OutCardsHandler(cards, mycardslist, _cardPrefab_M, 0, 0, true);
			}
			else
			{
				JDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", myPlayerHead.fxHeadUiPos, 2f);
			}

			cards = gameWin.cards[MonoSingleton<MatchTableManager>.Instance.rightSeatId - 1];
			if (cards != null && cards.Count > 0)
			{
				rightoperaCom.ClearOutCards();
				rightoperaCom.OutCardsHandler(cards, _cardPrefab_M, 0, 0, true);
			}
			else
			{
				JDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightPlayerHead.fxHeadUiPos, 2f);
			}

			cards = gameWin.cards[MonoSingleton<MatchTableManager>.Instance.leftSeatId - 1];
			if (cards != null && cards.Count > 0)
			{
				leftoperaCom.ClearOutCards();
				leftoperaCom.OutCardsHandler(cards, _cardPrefab_M, 0, 0, true);
			}

			else
			{
				JDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftPlayerHead.fxHeadUiPos, 2f);
			}

			myoperaCom.GrayOutAllCard();
			leftoperaCom.GrayOutAllCard();
			rightoperaCom.GrayOutAllCard();
			leftPlayerHead.SwitchHeadClick(false);
			rightPlayerHead.SwitchHeadClick(false);
			//播放完结音
			SoundMgr.Instance.MuteBGInTime(6f);
            //播放房间存放的bgm
            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);
            //地主农民音效

            if (MonoSingleton<MatchTableManager>.Instance.dizhuSeatId == MonoSingleton<MatchTableManager>.Instance.mySeatId)
			{
				if (MonoSingleton<MatchTableManager>.Instance.gameWinData.dizhuwin == 1)
				{
					SoundMgr.Instance.PlayVoice("victory");
					SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceDzWin", false));

				}
				else
				{
					SoundMgr.Instance.PlayVoice("failure");
					SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceDzLose", false));
				}
			}
			else
			{
				if (MonoSingleton<MatchTableManager>.Instance.gameWinData.dizhuwin == 1)
				{
					SoundMgr.Instance.PlayVoice("failure");
					SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceNmLose", false));
				}
				else
				{
					SoundMgr.Instance.PlayVoice("victory");
					SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceNmWin", false));
				}
			}


			// For example, with top type 14, chuntian 2 and nowin 0, the waits are 1 + 1.5 + 1.1 =
			// 3.6 s before PlayJiesuanEffect.
			yield return new WaitForSeconds(1.0f);
			//播放王炸动画
			float timevalue = 0;
			if (gameWin.stat.topCardTypeId == 14)
			{
				timevalue = 1.5f;
			}

			yield return new WaitForSeconds(timevalue);


			//道具动画播放
			bool selfWin = false;
			// The outcome effect runs for 1.1 s when chuntian is above 1 and for 0.6 s otherwise.
			// selfWin records whether my side won and selects the chuntian voice later.
			float timeout = gameWin.stat.chuntian > 1 ? 1.1f : 0.6f;
			if (gameWin.nowin != 1)
			{
				if (MonoSingleton<MatchTableManager>.Instance.dizhuSeatId == MonoSingleton<MatchTableManager>.Instance.mySeatId)
				{
					if (MonoSingleton<MatchTableManager>.Instance.gameWinData.dizhuwin == 1)
					{
						JDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("dzWin", false), transform,
							timeout);
						selfWin = true;
					}
					else
					{
						JDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("dzLose", false), transform,
							timeout);
					}
				}
				else
				{
					if (MonoSingleton<MatchTableManager>.Instance.gameWinData.dizhuwin == 1)
					{
						JDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("nmLose", false), transform,
							timeout);
					}
					else
					{
						JDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("nmWin", false), transform,
							timeout);
						selfWin = true;
					}
				}

				yield return new WaitForSeconds(timeout);
			}

			// The second ParseMsgGameWin call, without arguments, happens only after the result
			// effects have finished.
			yield return PlayJiesuanEffect(gameWin.roleEffects);
			MonoSingleton<MatchJiesuanManager>.Instance.ParseMsgGameWin();

			if (gameWin.stat.chuntian > 1)
			{
				JDTableFxCtrl.Instance.PlayFx_HML("chuntian/chuntian.prefab", transform, 2.5f);
				string voice = TableVoiceHelper.ChunTian(MonoSingleton<MatchTableManager>.Instance.myGender, selfWin);
				if (voice != null)
				{
					SoundMgr.Instance.PlayVoice(voice);
				}
			}

			canNext = true;
		}

		/// <summary>
		/// Clears SetZhaShow on every active child, then sets it on every child whose number is in
		/// mycardZhaList. The outer loop repeats the clearing once per card, so the result does not
		/// depend on how many cards cardInfoList holds.
		/// </summary>
		private void ResetMyCards(List<CardInfo> cardInfoList, Transform ptrans)
		{
			for (int i = 0; i < cardInfoList.Count; i++)
			{
				for (int j = 0; j < ptrans.childCount; j++)
				{
					if (ptrans.GetChild(j).gameObject.activeSelf)
					{
						JDCardEndgameClickable card = ptrans.GetChild(j).GetComponent<JDCardEndgameClickable>();
						card.SetZhaShow(false);
					}
				}
			}

			for (int i = 0; i < ptrans.childCount; i++)
			{
				JDCardEndgameClickable card = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
				for (int j = 0; j < mycardZhaList.Count; j++)
				{
					if (card.cardnum == mycardZhaList[j])
					{
						card.SetZhaShow(true);
					}
				}
			}
		}

		/// <summary>
		/// The deal tweens got the ids "0" to "n-1" in SetCardList, so killing those ids stops all
		/// of them before a new deal starts.
		/// </summary>
		private void ClearSendCardAni()
		{
			if (sequences != null && sequences.Count > 0)
			{
				for (int i = 0; i < sequences.Count; i++)
				{
					DOTween.Kill(i.ToString());
				}

				sequences.Clear();
			}
		}
		/// <summary>
		/// Builds the hand from sorted CardInfo. Child i is reused when it exists; otherwise a
		/// prefab is instantiated, and only new cards under myCardsTran get pointer listeners, so
		/// reuse never adds duplicates. When baseCardInfoList is given, up to three matching
		/// positions are hidden and handed to AddBaseCards. Otherwise every card is reset and,
		/// unless reconnecting, dealt in with a tween.
		/// </summary>
		private void SetCardList(List<CardInfo> cardInfoList, Transform ptrans, List<JDCardEndgameClickable> savelist,
			bool initShow = true, List<CardInfo> baseCardInfoList = null)
		{
			List<Transform> createList = new List<Transform>();
			// Returns before clearing savelist. When the prefab has not loaded yet, the previous
			// list and children stay as they were.
			if (cardInfoList == null || _cardPrefab == null)
			{
				return;
			}

			savelist.Clear();
			JDCardEndgameClickable card;
			bool isdizhu = (MonoSingleton<MatchTableManager>.Instance.mySeatId == MonoSingleton<MatchTableManager>.Instance.dizhuSeatId);
			List<int> moveCards = new List<int>();
			ClearSendCardAni();
			//handle normal display 
			for (int i = 0; i < cardInfoList.Count; i++)
			{
				if (i < ptrans.childCount)
				{
					Transform trans = ptrans.GetChild(i);
					Transform panel = trans.Find("Panel");

					// DOComplete finishes any tween still running on a reused card before its
					// panel is normalised, so an earlier deal cannot move it afterwards.
					panel.DOComplete();

					panel.LocalNormalize();
					card = trans.GetComponent<JDCardEndgameClickable>();
				}
				else
				{
					Transform cardTrans = Instantiate(_cardPrefab, ptrans).transform;
					cardTrans.LocalNormalize();
					card = cardTrans.gameObject.AddComponent<JDCardEndgameClickable>();
					if (ptrans == myCardsTran)
					{
						EventTriggerListener.GetListener(card.gameObject).onPointerDown += OnPointerDown_Handler;
						EventTriggerListener.GetListener(card.gameObject).onPointerUp += OnPointerUp_Handler;
						EventTriggerListener.GetListener(card.gameObject).onPointerEnter += OnPointerEnter_Handler;
					}
				}

				savelist.Add(card);
				card.SetCardInfoByNum(cardInfoList[i].ServerNum, initShow);
				card.gameObject.SetActive(true);
				if (baseCardInfoList == null)
				{
					card.ResetLocalPosition();
					card.SetSelected(false, false);
					Transform panel = (card.transform).Find("Panel");
					createList.Add(panel);
					panel.SetTransActive(true);
				}
				else
				{
					for (int j = 0; j < baseCardInfoList.Count; j++)
					{
						// Each hand position can be marked at most once, and at most three
						// positions in total. For example, with three base cards all in the hand,
						// exactly three positions are hidden.
						if (cardInfoList[i].ServerNum == baseCardInfoList[j].ServerNum &&
						    moveCards.IndexOf(i) == -1 && moveCards.Count < 3)
						{
							card.SetSelected(false, false);
							card.transform.Find("Panel").SetTransActive(false);
							moveCards.Add(i);
						}
					}
				}

				card.SetDizhuShow(false);
				card.SetLanZhaShow(false);
				card.SetZhaShow(false);
			}

			if (baseCardInfoList != null)
			{
				GameCommon.ColorDebug(
					string.Format("本次数量为{0},{1}",
						cardInfoList.Count,
						moveCards.Count),
					Color.yellow);
				StartCoroutine(AddBaseCards(cardInfoList, ptrans, moveCards));
			}

			int lastIndex = cardInfoList.Count - 1;
			if (lastIndex > -1 && lastIndex < ptrans.childCount)
			{
				ptrans.GetChild(lastIndex).GetComponent<JDCardEndgameClickable>().SetDizhuShow(isdizhu);
			}

			for (int i = 0; i < ptrans.childCount; i++)
			{
				card = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
				if (mycardZhaList != null)
				{
					for (int j = 0; j < mycardZhaList.Count; j++)
					{
						if (card.cardnum == mycardZhaList[j])
						{
							card.SetZhaShow(true);
						}
					}
				}
			}

			//动画
			if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
			{
				int max = createList.Count;
				GameCommon.ColorDebug(string.Format("本次数量为{0}", max), Color.yellow);
				for (int i = 0; i < max; i++)
				{
					Transform currentPanel = createList[i];
					Vector3 finalPos = Vector3.zero;
					currentPanel.DOKill();
					currentPanel.localPosition = Vector3.zero;
					currentPanel.localScale = Vector3.one;
					currentPanel.rotation = new Quaternion(0, 0, 0, 0);
					Sequence sequence = DOTween.Sequence();
					if (sequences == null)
					{
						sequences = new List<Sequence>();
					}

					sequences.Add(sequence);

					// Staggered start delay: 0.01 × (i + 10) × i^1.5 / max. With max 17, card 0
					// starts at once, card 4 after about 0.066 s, and card 16 after 0.01 × 26 × 64
					// / 17 ≈ 0.98 s.
					sequence.AppendInterval(0.01f * (i + 10) * Mathf.Pow(i, 1.5f) / max);
					Vector3[] paths = new Vector3[3];
					// Each card flies from 300 units below, overshoots to (20, 30), and lands at
					// its slot in 0.3 s, while its scale goes 1 → 1.4 → 1 over the same time.
					paths[0] = finalPos - new Vector3(0, 300, 0);
					paths[1] = finalPos + new Vector3(20, 30, 0);
					paths[2] = finalPos;
					sequence.Append(currentPanel.DOLocalPath(paths, 0.3f, PathType.Linear, PathMode.Full3D)
						.SetEase(Ease.OutQuart));
					sequence.Join(currentPanel.DORotate(new Vector3(0, 0, 0), 0.3f));
					sequence.Join(currentPanel.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.15f).OnComplete(() =>
					{
						currentPanel.DOScale(new Vector3(1f, 1f, 1f), 0.15f);
					}));
					sequence.SetId(i.ToString());

					// The panel is placed at the path start and tilted −40° after the sequence is
					// built, so the tween starts from that pose and rotates back to 0.
					currentPanel.localPosition = paths[0];
					currentPanel.Rotate(0, 0, -40);
				}
			}

			// The cell size uses mycards, not cardInfoList, so mycards must already describe the
			// hand being built.
			GridLayoutGroup layoutgroup = myCardsTran.GetComponent<GridLayoutGroup>();
			if (mycards.Count > 17 && !GameCommon.IsWideScreen())
			{
				layoutgroup.cellSize = narrowSpace;
			}
			else
			{
				layoutgroup.cellSize = wideSpace;
			}
		}

		/// <summary>
		/// After 0.05 s the cards that are not base cards are reset and shown. Each base card fades
		/// from alpha 0 to 1 over 0.25 s while its drop animation plays. Input is locked for 1.5 s
		/// so the moving cards cannot be selected.
		/// </summary>
		private IEnumerator AddBaseCards(List<CardInfo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
		{
			yield return new WaitForSeconds(0.05f);

			for (int i = 0; i < cardInfoList.Count; i++)
			{
				JDCardEndgameClickable card = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
				if (basecardIndexList.IndexOf(i) == -1)
				{
					card.ResetLocalPosition();
					card.SetSelected(false, false);
					card.transform.Find("Panel").SetTransActive(true);
				}
				else
				{
					card.SetBaseCardAniInitShow();
					CanvasGroup canvasGroup = card.gameObject.GetOrAddComponent<CanvasGroup>();
					canvasGroup.alpha = 0;

					DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 1, 0.25f)
						.SetEase(Ease.Linear);
					card.SetBaseCardDownAni();
				}
			}
			lockCards = true;
			yield return new WaitForSeconds(1.5f);
			lockCards = false;
		}
		/// <summary>
		/// Played cards end up inactive, so the scan runs backwards to the last active child, which
		/// gets the dizhu mark. For seats that are not the dizhu, nothing is changed.
		/// </summary>
		private void ResetDizhuIconShow()
		{
			bool isDizhu = (MonoSingleton<MatchTableManager>.Instance.mySeatId == MonoSingleton<MatchTableManager>.Instance.dizhuSeatId);
			if (!isDizhu)
			{
				return;
			}

			for (int i = myCardsTran.childCount - 1; i >= 0; i--)
			{
				if (myCardsTran.GetChild(i).gameObject.activeSelf)
				{
					myCardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>().SetDizhuShow(isDizhu);
					break;
				}
			}
		}
		/// <summary>
		/// Starting a drag records the pressed card and treats it as entered, so a plain tap
		/// selects a range of one card.
		/// </summary>
		public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
		{
			if (lockCards || tuoguan)
			{
				return;
			}

			idnexCards = go.GetComponent<JDCardEndgameClickable>();
			OnPointerEnter_Handler(go, eventData);
		}

		/// <summary>
		/// Releasing applies the drag through setSelectEndStat, then sends UI_TABLE_SELECT_CARDS
		/// and plays the click sound.
		/// </summary>
		public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
		{
			if (lockCards || tuoguan)
			{
				return;
			}

			setSelectEndStat();
			EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SELECT_CARDS);
			SoundMgr.Instance.PlayVoice("click_cards");
		}

		/// <summary>
		/// Pointer enter is ignored until a drag has started; after that it moves the end of the
		/// range and refreshes the highlight.
		/// </summary>
		private void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
		{
			if (idnexCards == null)
			{
				return;
			}

			if (lockCards || tuoguan)
			{
				return;
			}

			endindexCards = go.GetComponent<JDCardEndgameClickable>();

			setSelectStat();
		}

		/// <summary>
		/// Applies a drag as a toggle over the inclusive range between the two ends, in either
		/// direction. Unselected cards in the range become selected and selected ones become
		/// unselected; inactive cards are skipped. For example, pressing index 5 and releasing on 2
		/// toggles 2 to 5. Every card's highlight is cleared, and the drag ends are cleared at the
		/// end.
		/// </summary>
		private void setSelectEndStat()
		{
			if (lockCards || tuoguan)
			{
				return;
			}

			if (idnexCards == null || endindexCards == null)
			{
				return;
			}

			//启动选择操作
			List<int> selcards = new List<int>();
			List<int> selIndexList = new List<int>();
			List<int> dontIndexList = new List<int>();

			int idnextmp = mycardslist.IndexOf(idnexCards);
			int endindextmp = mycardslist.IndexOf(endindexCards);
			if (idnextmp > endindextmp)
			{
				for (int i = 0; i < mycardslist.Count; i++)
				{
					if (i <= idnextmp
					    && i >= endindextmp && mycardslist[i].gameObject.activeSelf)
					{
						if (!mycardslist[i].IsSelected())
						{
							selcards.Add(mycardslist[i].cardnum);
							selIndexList.Add(i);
						}
						else
						{
							dontIndexList.Add(i);
						}
					}

					mycardslist[i].SetSelecting(false);
				}
			}
			else
			{
				for (int i = 0; i < mycardslist.Count; i++)
				{
					if (i >= idnextmp
					    && i <= endindextmp && mycardslist[i].gameObject.activeSelf)
					{
						if (!mycardslist[i].IsSelected())
						{
							selcards.Add(mycardslist[i].cardnum);
							selIndexList.Add(i);
						}
						else
						{
							dontIndexList.Add(i);
						}
					}

					mycardslist[i].SetSelecting(false);
				}
			}

			int cardvalue = 0;
			int count = 0;
			int cardtype = GetCardTypeByMode(selcards, out count, out cardvalue);

			// When 20 cards are selected and the type is 13, cards that were already selected stay
			// selected instead of being toggled off.
			if (selcards.Count == 20 && cardtype == 13)
			{
				//火箭要全部都选中
				for (int i = 0; i < mycardslist.Count; i++)
				{
					if (selIndexList.IndexOf(i) != -1)
					{
						mycardslist[i].SetSelected(true, true);
					}
				}
			}
			else
			{
				for (int i = 0; i < mycardslist.Count; i++)
				{
					if (selIndexList.IndexOf(i) != -1)
					{
						mycardslist[i].SetSelected(true, true);
					}

					if (dontIndexList.IndexOf(i) != -1)
					{
						mycardslist[i].SetSelected(false, true);
					}
				}
			}

			idnexCards = null;
			endindexCards = null;
		}

		/// <summary>
		/// Highlights the inclusive range between the drag ends with SetSelecting and clears the
		/// highlight everywhere else. Selection changes only on release.
		/// </summary>
		private void setSelectStat()
		{
			if (tuoguan)
			{
				return;
			}

			if (idnexCards == null || endindexCards == null)
			{
				return;
			}

			int idnextmp = mycardslist.IndexOf(idnexCards);
			int endindextmp = mycardslist.IndexOf(endindexCards);
			if (idnextmp > endindextmp)
			{
				for (int i = 0; i < mycardslist.Count; i++)
				{
					if (i <= idnextmp && i >= endindextmp)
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
					if (i >= idnextmp && i <= endindextmp)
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

        #region card action

		/// <summary>
		/// Shows the indicator for num bombs. All four indicators get AnimBombC, the one matching
		/// num gets AnimBombCLong, and only that one is shown with its two particle systems. The
		/// parent hides after 0.9 s in total for 1 to 4 bombs. A count of 0 keeps the parent
		/// hidden, and a count above 4 shows the parent without an indicator for 0.4 s.
		/// </summary>
		private IEnumerator jizhaeff(int num)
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

        #endregion


        /// <summary>
        /// Tuoguan deselects and grays every hand card. The flag also makes the pointer handlers
        /// ignore input until it is turned off.
        /// </summary>
        private void TuoguanStateSet(bool state)
		{
			myoperaCom.TuoguanHandler(state);
			tuoguan = state;
			foreach (JDCardEndgameClickable card in mycardslist)
			{
				card.SetSelected(false, true);
				card.SetCardGray(state);
			}
		}

		private void ChangeBaseHideCardShow(int isShow)
		{
			// The event carries 1 to select one position of the base-card view and any other value
			// for the other.
			topCom.ChangeDownCardPos(isShow == 1);
		}

		private void UpdateMyChipInfo()
		{
			// My head shows the sum of table chips and account chips.
			myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
		}

		/// <summary>
		/// selectedIndex comes from the chooser and indexes the groups stored by SendCardsHandler.
		/// The group type is converted into the server's type id before the cards are sent.
		/// </summary>
		private void SelectedPlayCard(int selectedIndex)
		{
            TableMsgSender.Instance.SendMsg_PlayCard(CardCommon.ConvertCardInfoList2SeverNumList(_selectableAllCardGroup[selectedIndex].CardList), MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<MatchTableManager>.Instance.tableInfo.tableId, MonoSingleton<MatchTableManager>.Instance.mySeatId,
                MonoSingleton<MatchTableManager>.Instance.ccrc, MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(_selectableAllCardGroup[selectedIndex].GroupType));
		}

		/// <summary>
		/// Shows the stored base cards with the item's multiplier, but only when cards were stored.
		/// It also sets _usedBaseCardItem, so game_start does not show them again.
		/// </summary>
		private void SetBaseCardShow(object param)
		{
			ShowBaseCardParam p = (ShowBaseCardParam) param;
			if (param != null && basecardShow != null && basecardShow.Count > 0)
			{
				this._usedBaseCardItem = true;
				topCom.SetBaseCardShow(basecardShow, p.bcdesc, p.bcmulti);
				bottomCom.multiCom.RefreshMultiWithGameReady(MonoSingleton<MatchTableManager>.Instance.tableInfo.config.basemulti, p.bcmulti);
			}
		}

		private void UpdateDecoratin()
		{
			// Only a change of all worn decoration refreshes my head, my clock decoration (id
			// 1001) and the top red point.
			if(!Singleton<DecorationMgr>.Instance.all_wear_change)
				return;
			myPlayerHead.UpdateMyPlayerDecoratin();
			myoperaCom.tableClock.SetDecoration(1001);
			topCom.Updateredpoint();
		}

		private void RefreshPlayersInfo()
		{
			myPlayerHead.SetMyRankShow(MonoSingleton<MatchTableManager>.Instance.myRank);
			myPlayerHead.SetMyPlayerNormalInfo(false);
		}

		/// <summary>
		/// Shows the BSC_in animation for 1.2 s, then starts LoadRes, so messages wait for both
		/// steps.
		/// </summary>
		private IEnumerator BscGameStartAniShow()
		{
			bscStartGame.SetActive(true);
			yield return new WaitForSeconds(1.2f);
			bscStartGame.SetActive(false);
			StartCoroutine(LoadRes());
		}

		private void StartTipAniShow()
		{
			tableMatchTip.ShowMatchTip(MonoSingleton<MatchTableManager>.Instance.tableInfo.mInfos.roundNum,
				MonoSingleton<MatchTableManager>.Instance.tableInfo.mInfos.totalRound,
				MonoSingleton<MatchTableManager>.Instance.tableInfo.mInfos.curGame,
				MonoSingleton<MatchTableManager>.Instance.tableInfo.mInfos.totalGame,
				MonoSingleton<MatchTableManager>.Instance.tableInfo.mInfos.riseCount,
				MonoSingleton<MatchTableManager>.Instance.tableInfo.config.baseScore,
				MonoSingleton<MatchTableManager>.Instance.tableInfo.config.roommulti);
		}


		/// <summary>
		/// Two selected cards of type 14 turn the rocket standby effect on, and anything else turns
		/// it off. Fewer than 4 cards hide the fire and aircraft effects. Otherwise the type
		/// animation plays at the first selected card's effect position.
		/// </summary>
		private void showSelectCardsTypeAni()
		{
			int selectCountcardForCheck = GetSelectCards().Count;
			int cardType = checkSelectCardType();
			if (selectCountcardForCheck == 2 && cardType == 14)
			{
				SetRocketStandBy(true);
			}
			else
			{
				SetRocketStandBy(false);
			}

			if (selectCountcardForCheck < 4)
			{
				MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
				MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
			}
			else
			{
				Vector3 firePos = GetFirePosition();
				MonoSingleton<DDZTableCardEff>.Instance.showTypeAni(cardType, firePos, selectCountcardForCheck, true);
			}
		}

		private int GetCardTypeByMode(List<int> selectCards, out int mycardvalue, out int myfeijicount)
		{
			// Every card-type check in this class goes through this call, always with 0 as the
			// last argument, so all of them use the same rules.
			return DDZBoomGoCardHelper.GetCardType(selectCards,
				out mycardvalue,
				out myfeijicount, 0);
		}

		private int checkSelectCardType()
		{
			List<int> selectCards = GetSelectCards();
			int mycardvalue = 0;
			int myfeijicount = 0;

			return GetCardTypeByMode(selectCards, out mycardvalue, out myfeijicount);
		}

		/// <summary>
		/// Returns (−1, −1, −1) when nothing is selected or the first selected card has no EffPos.
		/// Otherwise it returns the EffPos of the hand card whose number equals the first selected
		/// number.
		/// </summary>
		private Vector3 GetFirePosition()
		{
			Vector3 firePos = new Vector3(-1, -1, -1);
			List<int> selcards = GetSelectCards();
			if (selcards.Count > 0)
			{
				foreach (JDCardEndgameClickable item in mycardslist)
				{
					if (selcards[0] == item.cardnum && item.EffPos != null)
					{
						firePos = item.EffPos.position;
					}
				}
			}

			return firePos;
		}

		/// <summary>
		/// Only active, selected cards count, in hand order.
		/// </summary>
		private List<int> GetSelectCards()
		{
			List<int> selcards = new List<int>();
			foreach (JDCardEndgameClickable card in mycardslist)
			{
				if (card.IsSelected() && card.gameObject.activeSelf)
				{
					selcards.Add(card.cardnum);
				}
			}

			return selcards;
		}

		#region efflist

		/// <summary>
		/// Handles UI_CHANGE_TABLE_THEME. The preload hides the effects that are showing and loads
		/// the new theme's paths. Paths that are already pooled are skipped.
		/// </summary>
		public void ReLoadAllEffect()
		{
			StartCoroutine(PreLoadAllEffect());
		}
		/// <summary>
		/// Builds the effect pool one or two effects per frame. The dictionary is created before
		/// the transform check so that later lookups never hit null. The EffectPool canvas is put
		/// on the "Effect" sorting layer. rocketReady is placed 100 units to the right.
		/// </summary>
		public IEnumerator PreLoadAllEffect()
		{
			if (bbEffectDict == null)
			{
				bbEffectDict = new Dictionary<string, GameObject>();
			}

			if (transform == null)
			{
				yield break;
			}

			HideCurShowAni();
			yield return null;
			effectPoolTrans = transform.Find("EffectPool");
			//为适配新挂载的EffectCamera渲染机制，设置Canvas 的SortLayer
			effectPoolTrans.GetComponent<Canvas>().sortingLayerName = "Effect";
			PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect2", false));
			PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect3", false));
			yield return null;
			PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect4", false));
			PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect5", false));
			yield return null;
			PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("rocketReady", false), new Vector3(100, 0, 0));
			PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("bombBlast", false));
		}
		/// <summary>
		/// Deactivates every pooled effect. Entries whose objects have been destroyed are skipped.
		/// </summary>
		public void HideCurShowAni()
		{
			foreach (GameObject item in bbEffectDict.Values)
			{
				if (item)
					item.SetActiveEx(false);
			}
		}
		/// <summary>
		/// Loads an effect once per path. The key is checked again inside the callback because two
		/// requests for the same path can both be pending, and Dictionary.Add throws on a duplicate
		/// key. New instances start inactive, are shifted by offset, and have their layers and
		/// sorting orders adjusted.
		/// </summary>
		public void PreLoadOneEffect(string path, Vector3 offset = default)
		{
			if (bbEffectDict.ContainsKey(path))
			{
				return;
			}

			MonoSingleton<ResourceMgr>.Instance.LoadEff(path, (GameObject go) =>
			{
				if (go != null && effectPoolTrans != null && !bbEffectDict.ContainsKey(path))
				{
					GameObject newobj = Instantiate(go, effectPoolTrans);
					if (newobj != null)
					{
						newobj.SetActiveEx(false);
						RectTransform rt = newobj.GetComponent<RectTransform>();
						if (rt)
						{
							rt.localPosition += offset;
						}
						Set3DeffectLayer(newobj.transform);
						if (bbEffectDict != null)
							bbEffectDict.Add(path, newobj);
					}
				}
			});
		}
		// 修改特效的层次，解决因没用Canvas而导致的层次相关问题。
		public void Set3DeffectLayer(Transform parent)
		{
			// Normalises the sorting orders inside an effect. The first pass finds the lowest
			// order among enabled particle renderers, canvases and mesh renderers, starting from
			// 10000. The second pass subtracts that lowest order, and the third adds 10. For
			// example, orders 5, 8 and 12 become 10, 13 and 17. Transforms that do not lower the
			// running minimum, and are not skipped as disabled particles, are moved to the UI
			// layer.
			Transform[] trans = parent.GetComponentsInChildren<Transform>(true);
			int srorder = 10000;

			for (int i = 0; i < trans.Length; ++i)
			{
				var particle = trans[i].GetComponent<ParticleSystem>();
				if (particle != null)
				{
                    Renderer render = particle.GetComponent<Renderer>();
                    if (!render.enabled)
                    {
                        continue;
                    }
                    int order = render.sortingOrder;
                    if (order < srorder)
                    {
                        srorder = order;
                        continue;
                    }
				}
				var canv = trans[i].GetComponent<Canvas>();
				if (canv != null && canv.enabled)
				{
					int order = canv.sortingOrder;
					if (order < srorder)
					{
						srorder = order;
						continue;
					}
				}
				var meshR = trans[i].GetComponent<MeshRenderer>();
				if (meshR != null && meshR.enabled)
				{
					int order = meshR.sortingOrder;
					if (order < srorder)
					{
						srorder = order;
						continue;
					}
				}
				var skmesh = trans[i].GetComponent<SkinnedMeshRenderer>();
				if (skmesh != null)
				{
					int order = skmesh.sortingOrder;
					if (order < srorder)
					{
						srorder = order;
						continue;
					}
				}

				// 没有粒子也没有Renderer的,也需要修改Layer
				trans[i].gameObject.layer = LayerUI;
			}

			for (int i = 0; i < trans.Length; ++i)
			{
				var particle = trans[i].GetComponent<ParticleSystem>();
				if (particle != null)
				{
                    Renderer render = particle.GetComponent<Renderer>();
                    if (render.enabled)
                    {
                        int order = render.sortingOrder;
                        render.sortingOrder = order - srorder;
                        continue;
                    }
				}
				var canv = trans[i].GetComponent<Canvas>();
				if (canv != null && canv.enabled)
				{
					int order = canv.sortingOrder;
					canv.sortingOrder = order - srorder;
					continue;
				}
				var meshR = trans[i].GetComponent<MeshRenderer>();
				if (meshR != null && meshR.enabled)
				{
					int order = meshR.sortingOrder;
					meshR.sortingOrder = order - srorder;
					continue;
				}
				var skmesh = trans[i].GetComponent<SkinnedMeshRenderer>();
				if (skmesh != null && skmesh.enabled)
				{
                    int order = skmesh.sortingOrder;
					skmesh.sortingOrder = order - srorder;
				}
            }

			trans = parent.GetComponentsInChildren<Transform>(true);
			for (int i = 0; i < trans.Length; ++i)
			{
				var renderer = trans[i].GetComponent<Renderer>();
                if (renderer != null && renderer.enabled)
                {
                    renderer.sortingOrder += 10;
                }
                else
                {
                    var canv = trans[i].GetComponent<Canvas>();
                    if (canv != null && canv.enabled)
                    {
                        canv.sortingOrder += 10;
                    }
                }
            }
		}
		/// <summary>
		/// Acts only when the active state actually changes. That keeps each +1
		/// UI_CHENGHAO_ADD_BLOOM event paired with a −1. Themed resources play the Animator state
		/// from its start together with a voice; other resources play the DDZ_Rocket_3 legacy clip.
		/// </summary>
		public void SetRocketStandBy(bool isShow)
		{
			var path = Singleton<ThemeMgr>.Instance.GetPathByName("rocketReady", false);
			if (bbEffectDict.ContainsKey(path))
			{
				GameObject bj = bbEffectDict[path];
				if (bj != null && bj.activeSelf != isShow)
				{
					bj.SetActive(isShow);
					if (isShow)
					{
						EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
						if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
						{
							//0为base layer index
							bj.GetComponent<Animator>().Play("DDZ_RocketEffect_start", 0, 0);
							SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha1", false));
						}
						else
						{
							Animation ani = bj.GetComponent<Animation>();
							if (ani != null)
							{
								ani.clip = ani.GetClip("DDZ_Rocket_3");
								ani.Play();
							}
						}
					}
					else
					{
						EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
					}
				}
			}
		}

		/// <summary>
		/// Plays one pooled effect. If it is already showing, the call only hides it. Otherwise the
		/// duration may be replaced for certain prefab paths, the effect is positioned and
		/// mirrored, the camera count goes up, and after time seconds the effect hides and the
		/// count goes down. An unknown name only logs an error.
		/// </summary>
		public IEnumerator LoadEffectFromPool(string name, float time = 3f, Transform parentTrans = null,
			float delay = 0, Vector3 localPosition = default, bool isLast = false, bool isfanzhuan = false, int cardNum = 0)
		{
			if (bbEffectDict.ContainsKey(name))
			{
				GameObject obj = bbEffectDict[name];
				if (obj.activeSelf)
				{
					obj.SetActive(false);
					yield break;
				}

				if (name.Contains("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab"))
				{
					time = 2.7f;
				}
				else if (name.Contains("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab"))
				{
					time = 2.5f;
				}
				else if (name.Contains("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab"))
				{
					time = 2.4f;
				}
				else if (name.Contains("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab"))
				{
					time = 3f;
				}
				else if (name.Contains("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab"))
				{
					time = 2.85f;
				}

				

				Transform tran = obj.transform;

				// Reparenting to parentTrans, setting localPosition and then moving back to the
				// pool keeps the world position, because SetParent keeps world position by
				// default. This places the effect relative to parentTrans while it stays under the
				// pool.
				if (parentTrans != null)
				{
					tran.SetParent(parentTrans);
					tran.localPosition = localPosition;
					tran.SetParent(effectPoolTrans);
				}

				if (isLast)
				{
					tran.SetAsLastSibling();
				}

				yield return new WaitForSeconds(delay);
				// The bomb blast plays zhadanBlast1 when cardNum is 0 and zhadanBlast for any
				// other value.
				if (name == "ZhadanEff/BombBlast.prefab")
				{
					Animation animation = obj.GetComponent<Animation>();
					if (cardNum == 0)
					{
						//播放无牌值的爆炸效果
						animation.clip = animation.GetClip("zhadanBlast1");
					}
					else
					{
						//播放有牌值的爆炸效果
						animation.clip = animation.GetClip("zhadanBlast");
					}
				}

				string aniName = CheckIsUnityAni(name);
				if (aniName != "")
				{
					Animator animator = obj.GetComponent<Animator>();
					if (animator != null)
					{
						animator.Play(aniName);
					}
					else
					{
						Debug.LogError("no ani");
					}
				}

				// Mirroring sets x scale to −1. Otherwise the absolute x scale is restored, so an
				// earlier mirroring does not carry over.
				if (isfanzhuan)
				{
					tran.localScale = new Vector3(-1, 1, 1);
				}
				else
				{
					tran.localScale = new Vector3(Mathf.Abs(tran.localScale.x), tran.localScale.y, tran.localScale.z);
				}

				playingEffectCount++;
				obj.SetActive(true);

				DealSkeletonGraphicAndAnimation(obj);

				yield return new WaitForSeconds(time);
				playingEffectCount--;
				obj.SetActive(false);
			}
			else
			{
				Debug.LogError("no effect!");
			}
		}

		/// <summary>
		/// Activates a pooled Animator effect and plays aniName from time 0 when the controller has
		/// a clip with that name. offset is added to the current local position, so repeated calls
		/// add up. A mirrored scale is not reset by this method.
		/// </summary>
		public void PlayAnimatorTheme(string name, string aniName, Transform tran, bool isfanzhuan = false, Vector3 offset = default)
		{
			if (string.IsNullOrEmpty(name) || tran == null)
			{
				return;
			}

			if (bbEffectDict.ContainsKey(name))
			{
				GameObject bj = bbEffectDict[name];
				bj.SetActive(true);
				Animator ani = bj.GetComponent<Animator>();
				
				foreach (AnimationClip item in ani.runtimeAnimatorController.animationClips)
				{
					if (item.name == aniName)
					{
						ani.Play(aniName, 0, 0);
						break;
					}
				}
				RectTransform rt = bj.GetComponent<RectTransform>();
				if (rt)
				{
					rt.localPosition += offset;
				}

				if (isfanzhuan)
				{
					bj.transform.localScale = new Vector3(-1, 1, 1);
				}
			}
			
		}

		/// <summary>
		/// Starts the Spine animations on the object and on all of its children, including inactive
		/// ones, for both SkeletonGraphic and SkeletonAnimation.
		/// </summary>
		private void DealSkeletonGraphicAndAnimation(GameObject obj)
		{
			if (obj == null)
			{
				return;
			}
			//处理SkeletonGraphic的动画问题
			DealSkeletonGraphic(obj.GetComponent<SkeletonGraphic>());
			SkeletonGraphic[] passive_skillGraphic = obj.GetComponentsInChildren<SkeletonGraphic>(true);
			for (int i = 0; i < passive_skillGraphic.Length; i++)
			{
				DealSkeletonGraphic(passive_skillGraphic[i]);
			}

			//处理SkeletonAnimation的动画问题
			DealSkeletonAnimation(obj.GetComponent<SkeletonAnimation>());
			SkeletonAnimation[] passive_skillAni = obj.GetComponentsInChildren<SkeletonAnimation>(true);
			for (int i = 0; i < passive_skillAni.Length; i++)
			{
				DealSkeletonAnimation(passive_skillAni[i]);
			}
		}

		/// <summary>
		/// A single animation is played once without looping. Otherwise the first two animations
		/// are checked, and the one whose name contains "pad" is picked on pad screens, while one
		/// without it is picked elsewhere.
		/// </summary>
		private void DealSkeletonGraphic(SkeletonGraphic skeleton)
		{
			if (skeleton == null)
			{
				return;
			}

			String aniName = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
			if (skeleton != null)
			{
				Spine.Animation[] anis = skeleton.SkeletonData.Animations.Items;
				if (anis.Length == 1)
				{
					skeleton.AnimationState.SetAnimation(0, anis[0], false);
				}
				else
				{
					for (int i = 0; i < 2; i++)
					{
						String strtemp = anis[i].Name.Contains("pad") ? "pad_ani" : "normal_ani";
						if (strtemp.Equals(aniName))
						{
							skeleton.AnimationState.SetAnimation(0, anis[i], false);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same choice as DealSkeletonGraphic, but all animations are scanned and the first one
		/// that fits is played once without looping.
		/// </summary>
		private void DealSkeletonAnimation(SkeletonAnimation skeAni)
		{
			if (skeAni == null)
			{
				return;
			}

			if (skeAni != null)
			{
				String aniName = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
				ExposedList<Spine.Animation> datas = skeAni.skeleton.Data.Animations;

				if (datas.Count == 1)
				{
					string animationName = "";
					foreach (Spine.Animation item in datas)
					{
						animationName = item.Name;
					}

					skeAni.AnimationState.SetAnimation(0, animationName, false);
				}
				else
				{
					foreach (Spine.Animation item in datas)
					{
						String strtemp = item.Name.Contains("pad") ? "pad_ani" : "normal_ani";
						if (strtemp.Equals(aniName))
						{
							skeAni.AnimationState.SetAnimation(0, item.Name, false);
							break;
						}
					}
				}
			}
		}


		/// <summary>
		/// Maps four lianzha prefab paths, compared exactly, to the Animator state to play, with
		/// separate states for pad screens. Any other name returns "", and LoadEffectFromPool then
		/// skips the Animator.
		/// </summary>
		public string CheckIsUnityAni(string name)
		{
			string innerAniName = "";
			if ("DDZ_xiyou_2lianzha/DDZ_xiyou_2lianzha.prefab".Equals(name, StringComparison.Ordinal))
			{
				innerAniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_2lianzha_ani_ipad" : "DDZ_xiyou_2lianzha_ani";
			}
			else if ("DDZ_xiyou_3lianzha/DDZ_xiyou_3lianzha.prefab".Equals(name, StringComparison.Ordinal))
			{
				innerAniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_3lianzha_ipad" : "DDZ_xiyou_3lianzha";
			}
			else if ("DDZ_xiyou_4lianzha/DDZ_xiyou_4lianzha.prefab".Equals(name, StringComparison.Ordinal))
			{
				innerAniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_4lianzha_ipad" : "DDZ_xiyou_4lianzha";
			}
			else if ("DDZ_xiyou_5lianzha/DDZ_xiyou_5lianzha.prefab".Equals(name, StringComparison.Ordinal))
			{
				innerAniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_5lianzha_ipad" : "DDZ_xiyou_5lianzha";
			}

			return innerAniName;
		}

		#endregion

		#region card server

		/// <summary>
		/// 检查是否有炸弹
		/// </summary>
		/// <param name="ptrans"></param>
		private void ResetLianZhaCards(Transform ptrans)
		{
			// Recomputes the bomb groups from mycards and clears the mark and gray state on active
			// cards. For each group, the first active card whose number equals the group's first
			// element gets the mark and floor(count / 4) as text. For example, a group of 8 shows
			// 2 and a group of 6 shows 1.
			mycardZhaDict = DDZBoomGoCardHelper.CheckBomb(mycards);
			for (int i = 0; i < ptrans.childCount; i++)
			{
				if (ptrans.GetChild(i).gameObject.activeSelf)
				{
					JDCardEndgameClickable card = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
					card.SetLanZhaShow(false);
					card.SetCardGray(false);
				}
			}

			foreach (List<int> item in mycardZhaDict)
			{
				for (int i = 0; i < ptrans.childCount; i++)
				{
					JDCardEndgameClickable card = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
					if (card.gameObject.activeSelf && item[0] == card.cardnum)
					{
						card.SetLanZhaShow(true);
						card.SetZhaText((int) Math.Floor(item.Count / 4f));
						break;    
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Frames each bomb group with a flashing copy of mySelectFrameTran. Each frame is as high
		/// as the cell plus 30 and starts 5 units left of the group's first card edge. It fades in
		/// and out six times over 0.5 s each and is then destroyed. If a group would run past the
		/// last child, the method returns and the remaining groups get no frame.
		/// </summary>
		private void SetZhaSelectFrame(Transform cardsTran, Transform ptrans)
		{
			for (int i = 0; i < myBombSelectFrameTran.childCount; i++)
			{
				Destroy(myBombSelectFrameTran.GetChild(i).gameObject);
			}

			JDCardEndgameClickable card;
			Vector2 v2 = cardsTran.GetComponent<GridLayoutGroup>().cellSize;
			var space = cardsTran.GetComponent<GridLayoutGroup>().spacing;
			float width = v2.x;
			float height = v2.y + 30f;
			float interWidth = width + space.x;
			int activeCount = 0;
			for (int i = 0; i < cardsTran.childCount; i++)
			{
				card = cardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>();
				if (card.gameObject.activeSelf)
				{
					activeCount++;
				}
			}

			foreach (List<int> item in mycardZhaDict)
			{
				for (int i = 0; i < cardsTran.childCount; i++)
				{
					card = cardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>();
					if (card.gameObject.activeSelf && item[0] == card.cardnum)
					{
						int curbomb = i;
						int nextIndex = curbomb + item.Count - 1;
						if (nextIndex >= cardsTran.childCount)
						{
							return;
						}

						Transform nextbomb = cardsTran.GetChild(nextIndex);
						Vector3 start = cardsTran.GetChild(i).localPosition;
						Vector3 end = nextbomb.localPosition;
						Transform frameTran = Instantiate(mySelectFrameTran, ptrans);
						// A group that ends on the last active card spans from its first to its
						// last card plus one cell. Any other group spans count × (cell width +
						// spacing). Both then get 22 more. For example, with a 166 cell and −110
						// spacing, an inner group of four is (56 × 4) + 22 = 246 wide.
						float fwidth = end.x - start.x + width;
						if (nextIndex != activeCount - 1)
						{
							fwidth = interWidth * item.Count;
						}

						fwidth += 22f;
						frameTran.GetComponent<RectTransform>().sizeDelta = new Vector2(fwidth, height);
						frameTran.localPosition = new Vector3(start.x - width / 2 - 5, start.y, start.z);
						frameTran.gameObject.SetActive(true);
						Image image = frameTran.GetComponent<Image>();
						image.color = new Color(image.color.r, image.color.g, image.color.b, 0);
						image.DOColor(new Color(image.color.r, image.color.g, image.color.b, 1), 0.5f).SetLoops(6, LoopType.Yoyo).OnComplete(() => { Destroy(frameTran.gameObject); });
						break;
					}
				}
			}
		}
	}
}
