/*
 * Runs a two-seat card table view: the player's hand sits at position Down (farmer containers) and
 * the robot's hand at Up (landlord containers). initView caches the child objects and starts
 * LoadRes, which loads the two card prefabs and then calls ReadyComplete; that registers the
 * button listeners and the "dizhu" message handler and deals through OnGameStart. Each player play
 * or pass is added to DDZCanjuMgr.playerCards and sent by SendMsgForTableCard. The reply is stored
 * by HandleRobotOutCard while IsRobotTurn is set, and Update hands it to HandleRobotOutCardAI,
 * which plays the robot's cards and gives the turn back. IsRobotTurn, tableTools.handCards and
 * tableTools.landlordLastOutCards are the shared state, and they decide which buttons show and
 * whose hand is checked for the finish.
 */
using DDZ;
using DDZ.EndGame;
using DG.Tweening;
using Newtonsoft.Json;
using QFramework;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Derives from UIBaseView. initView is the entry point, and the OnEnable and OnDisable
    /// overrides pair event registration with unregistration.
    /// </summary>
    public class DDZCanjuTable : UIBaseView
    {
        #region Fields

        /// <summary>
        /// The expandable button group, which is the downParts child of topRightBtns. It starts
        /// hidden and is shown or hidden only by SwitchMenuPart.
        /// </summary>
        private GameObject topLeftBtnsPart;
        private Button btnMenu;
        private Button btnRetract;
        private Button btnOrnament;
        private Button btnExit;
        private Button btnSetting;
        private GameObject btnMenu_redpoint;
        private GameObject btnOrnament_redpoint;
        /// <summary>
        /// Holds Retract, Ornament and Setting in that order. SwitchMenuPart staggers their tweens
        /// by list index, so this order sets the animation order.
        /// </summary>
        private List<Button> btnPartList = new List<Button>();
        /// <summary>
        /// Disabled when tapped so repeated taps do nothing. OnGameStart re-enables it, and so does
        /// the tip-view callback in Replay.
        /// </summary>
        private Button btnReplay;

        private Transform operatePanel;
        /// <summary>
        /// Set from clearGamerCount in both OnGameStart and RefreshTableInfo. That same value is
        /// also what UpdateWinCount prints.
        /// </summary>
        private int winPlayerCount;
        /// <summary>
        /// Maps Pass, OutCard and CantAfford to their buttons. Unknown is never added, so
        /// UpdateOperateState's loop over the keys touches exactly these three.
        /// </summary>
        private Dictionary<OperateType, Button> operateBtnsDict = new Dictionary<OperateType, Button>();
        private Button btnPass;
        private Button btnOut;
        private Button btnCantAfford;
        private Button btnRule;
        private Button btnMaskBg;
        /// <summary>
        /// Set by SwitchMenuPart when an animation starts and cleared in that animation's last
        /// callback, so a tap during a running open or close is ignored.
        /// </summary>
        private bool isSwitching;
        private Text textLvInfo;
        private Text textWinNum;
        private Text textPlayCnt;
        private Text textHeartCount;
        /// <summary>
        /// The heart group's RectTransform, rebuilt at once after its text changes so the layout
        /// fits the new text width.
        /// </summary>
        private RectTransform heartRect;

        /// <summary>
        /// Loaded in LoadRes. Hand cards are instantiated from CARD_PREFAB and played cards from
        /// CARD_PREFAB_M.
        /// </summary>
        private readonly string CARD_PREFAB = "UI/Prefabs/Common/JD/JDCardPrefab.prefab";
        private readonly string CARD_PREFAB_M = "UI/Prefabs/Common/JD/JDCardOutPrefab.prefab";
        private GameObject cardPrefab;
        private GameObject cardPrefab_M;
        /// <summary>
        /// Parent of the four card containers and of both pass tips. Each container is found by
        /// name under it in initView.
        /// </summary>
        private Transform cardsPanel;
        private Transform farmerHandCardsTran;
        private Transform landLordHandCardsTran;
        private Transform farmerOutCardsTran;
        private Transform landLordOutCardsTran;

        private Vector2 wideSpace = new Vector2(166, 214);
        private Vector2 narrowSpace = new Vector2(158, 214);
        private Button _getHeartBtn;

        /// <summary>
        /// Spine graphic shown by RobotThinkAni from the player's play until the robot's reply has
        /// been played.
        /// </summary>
        private SkeletonGraphic _robotThinkSke;

        /// <summary>
        /// Animator state names played by UpdateDizhuState. Every DizhuState value has an entry, so
        /// the lookup cannot miss for these four.
        /// </summary>
        private Dictionary<DizhuState, string> dizhuStateDict = new Dictionary<DizhuState, string>
        {
            { DizhuState.Idle, "AnimR_Idle" },
            { DizhuState.Waiting, "AnimR_Waiting" },
            { DizhuState.Victory, "AnimR_Victory" },
            { DizhuState.Defeated, "AnimR_Defeated" },
        };
        private Animator dizhuAnimatior;

        private Transform headsPanel;

        /// <summary>
        /// Per-view helper component, recreated in initView. It holds the hand cards per position,
        /// the card selection and the robot's last play.
        /// </summary>
        private DDZCanjuTableTools tableTools;

        /// <summary>
        /// The 3-second automatic pass that UpdateOperateState starts when the player cannot beat
        /// the robot's play. ExecutePass stops it, so tapping CantAfford first cancels the pending
        /// automatic pass.
        /// </summary>
        private Coroutine passCoroutine;

        /// <summary>
        /// Restarted each time OutCard is offered, so the Waiting animation plays 2 seconds after
        /// the latest offer rather than after an earlier one.
        /// </summary>
        private Coroutine dizhuWaitingCoroutine;

        /// <summary>
        /// Shown when the player passes and hidden by UpdateOperateState when the player's turn
        /// comes again. robotBuchuTip works the same way for the robot.
        /// </summary>
        private Transform playerBuchuTip;

        private Transform robotBuchuTip;

        /// <summary>
        /// -1 until a level has started in this view. OnGameStart compares it with CurLevelId to
        /// detect a replay of the same level.
        /// </summary>
        private int _lastLevelId = -1;

        #endregion

        #region Methods

        /// <summary>
        /// Each value keys an animator state name in dizhuStateDict.
        /// </summary>
        private enum DizhuState
        {
            Idle,
            Waiting,
            Victory,
            Defeated,
        }

        /// <summary>
        /// Pass, OutCard and CantAfford name buttons. Unknown at index 0 asks UpdateOperateState to
        /// work out the button set itself.
        /// </summary>
        private enum OperateType
        {

            Pass,
            OutCard,
            CantAfford,
            Unknown,
        }

        /// <summary>
        /// 是否是机器人回合
        /// </summary>
        /// <value></value>
        public bool IsRobotTurn { get; set; }

        /// <summary>
        /// Child lookups are by name and path, so a renamed child makes the chained GetComponent
        /// throw here. Order matters: tableTools must exist before LoadRes finishes, and aitips and
        /// aihinttips must be assigned before OnGameStart writes to them.
        /// </summary>
        public override void initView()
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW, true);
            tableTools = GetComponent<DDZCanjuTableTools>();
            if (tableTools != null)
            {
                // Destroy takes effect only at the end of the frame, so the new component is kept
                // in tableTools directly instead of being looked up again with GetComponent.
                Destroy(tableTools);
            }
            tableTools = gameObject.AddComponent<DDZCanjuTableTools>();
            tableTools.IsGameStarted = false;
            // Static back-reference that lets the tools component reach this view.
            DDZCanjuTableTools.canjuTable = this;
            Transform levelInfo = UITools.GetChild("levelInfo", transform);
            Transform bottomInfo = UITools.GetChild("bottomInfo", transform);
            Transform topRightBtns = UITools.GetChild("topRightBtns", transform);
            topLeftBtnsPart = UITools.GetChild("downParts", topRightBtns).gameObject;
            btnMenu = UITools.GetChild("btnMenu", transform).GetComponent<Button>();

            btnRetract = topLeftBtnsPart.transform.Find("btnRetract").GetComponent<Button>();
            btnOrnament = topLeftBtnsPart.transform.Find("btnOrnament").GetComponent<Button>();
            btnExit = transform.Find("topLeftBtns/btnExit").GetComponent<Button>();
            btnSetting = topLeftBtnsPart.transform.Find("btnSetting").GetComponent<Button>();

            btnPartList.Add(btnRetract);
            btnPartList.Add(btnOrnament);
            btnPartList.Add(btnSetting);

            btnMenu_redpoint = btnMenu.transform.Find("redpoint").gameObject;
            btnOrnament_redpoint = btnOrnament.transform.Find("redpoint").gameObject;

            btnReplay = transform.Find("topLeftBtns/btnReplay").GetComponent<Button>();

            MonoSingleton<DDZGlobleFunc>.Instance.ShowLogoImage(transform.Find("logo").gameObject);

            btnRule = UITools.GetChild("btnRule", levelInfo).GetComponent<Button>();

            // Starts with the menu collapsed: the menu button shown and the group hidden. This is
            // the state SwitchMenuPart(true) expects to open from.
            btnMenu.gameObject.SetActive(true);

            topLeftBtnsPart.SetActive(false);

            operatePanel = UITools.GetChild("operatePanel", transform);
            // Stays hidden until OnGameStart offers the first move through UpdateOperateState.
            operatePanel.gameObject.SetActive(false);
            btnPass = operatePanel.Find("btnPass").GetComponent<Button>();
            btnOut = operatePanel.Find("btnOut").GetComponent<Button>();
            // This button is nested under notAfford. UpdateOperateState shows and hides that
            // parent, not the button itself.
            btnCantAfford = operatePanel.Find("notAfford/btnNotAfford").GetComponent<Button>();

            operateBtnsDict.Add(OperateType.Pass, btnPass);
            operateBtnsDict.Add(OperateType.OutCard, btnOut);
            operateBtnsDict.Add(OperateType.CantAfford, btnCantAfford);

            headsPanel = UITools.GetChild("headsPanel", transform);
            dizhuAnimatior = UITools.GetChild("CanJu_Robot", headsPanel).GetComponent<Animator>();

            URLRawImage imgHead = UITools.GetChild("imgHead", headsPanel).GetComponent<URLRawImage>();
            // Builds the item key from the head kind id; for example, headKindId 12 gives
            // "item:12".
            var headKey = string.Format("item:{0}", UserData.Instance.headKindId);
            GameCommon.SetHeadAvatar(imgHead, UserData.Instance.purl, headKey);

            Text textUserName = UITools.GetChild("textUserName", headsPanel).GetComponent<Text>();
            textUserName.text = UserData.Instance.userName;

            //刷新头像框
            RefreshUserHeadFrame();

            textLvInfo = UITools.GetChild("textLevelInfo", transform).GetComponent<Text>();
            // Shows the selected level in yellow over the level count, for example 3 of 50.
            // UpdateLevelInfo sets the same text later.
            textLvInfo.text = string.Format("第<color=yellow>{0}</color>/{1}关", MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel, MonoSingleton<DDZCanjuMgr>.Instance.MaxLevelNum);

            textWinNum = UITools.GetChild("textWinNumber", levelInfo).GetComponent<Text>();
            // Kept hidden until RefreshTableInfo receives a start payload.
            textWinNum.gameObject.SetActive(false);
            textPlayCnt = UITools.GetChild("textPlayCnt", bottomInfo).GetComponent<Text>();
            heartRect = bottomInfo.Find("heart").GetComponent<RectTransform>();
            textHeartCount = bottomInfo.Find("heart/textHeart").GetComponent<Text>();

            cardsPanel = UITools.GetChild("cardsPanel", transform);
            farmerHandCardsTran = cardsPanel.Find("myHandCardsPanel");
            landLordHandCardsTran = cardsPanel.Find("landLordHandCardsPanel");
            farmerOutCardsTran = cardsPanel.Find("myOutCardsPanel");
            landLordOutCardsTran = cardsPanel.Find("landLordOutCardsPanel");

            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();

            playerBuchuTip = cardsPanel.Find("playerBuchu");
            robotBuchuTip = cardsPanel.Find("robotBuchu");

            _getHeartBtn = bottomInfo.Find("heart").GetComponent<Button>();
            _robotThinkSke = transform.Find("robot_think").GetComponent<SkeletonGraphic>();

            // Button and message handlers are registered only after both prefabs have loaded (see
            // ReadyComplete), so no card is instantiated from a prefab that is still null.
            StartCoroutine(LoadRes());
            Updateredpoint();

            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);

            #region 特殊按钮
            // These three buttons and two texts are wired up and then deactivated below. aitips
            // and aihinttips still get text from OnGameStart, ChangeTurn and HandleRobotOutCardAI
            // while hidden.
            Button btnGen = transform.Find("topLeftBtns/btnGen").GetComponent<Button>();
            btnGen.onClick.AddListener(() =>
            {
                GenerateAIData();
            });
            Button btnSwitch = transform.Find("topLeftBtns/btnSwitch").GetComponent<Button>();
            btnSwitch.onClick.AddListener(() =>
            {
                SwitchAI();
            });
            Button btnHint = transform.Find("topLeftBtns/btnAIHint").GetComponent<Button>();
            btnHint.onClick.AddListener(() =>
            {
                CalculateAIHint();
            });
            aitips = transform.Find("topLeftBtns/ai_debug").GetComponent<Text>();
            aihinttips = transform.Find("topLeftBtns/ai_debug_hint").GetComponent<Text>();

            btnGen.gameObject.SetActive(false);
            btnSwitch.gameObject.SetActive(false);
            btnHint.gameObject.SetActive(false);
            aitips.gameObject.SetActive(false);
            aihinttips.gameObject.SetActive(false);
            #endregion

            // Resets the replay detection so the first OnGameStart in this view is not logged as a
            // replay.
            _lastLevelId = -1;

            MonoSingleton<TableManager>.Instance.CurPlayMode = "end_game";
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>(true);

            // If the start view is still open, its mask is turned off. ClearTable in OnGameStart
            // later closes that window.
            var obj = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<DDZCanjuStartView>();
            if (obj != null)
            {
                obj.SetMaskShow(false);
            }
        }

        /// <summary>
        /// Called from OnEnable and mirrored in UnRegisterEventHandler, which must pass the same
        /// method groups. OnGameStart gets the event payload; the other handlers take no argument.
        /// </summary>
        private void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_CANJU_BACK_TABLE, ResetTable);
            EventCenter.Instance.Register(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, RefreshUserHeadFrame);
            EventCenter.Instance.Register(UIEventType.UI_CANJU_ENTER_TABLE, OnGameStart);
            EventCenter.Instance.Register(UIEventType.UI_CANJU_LEVEL_INFO_BACK, UpdateHeartUI);
            EventCenter.Instance.Register(UIEventType.UI_LOBBY_BAG_RED_POINT_UPDATE, Updateredpoint);
        }

        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CANJU_BACK_TABLE, ResetTable);
            EventCenter.Instance.Unregister(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, RefreshUserHeadFrame);
            EventCenter.Instance.Unregister(UIEventType.UI_CANJU_ENTER_TABLE, OnGameStart);
            EventCenter.Instance.Unregister(UIEventType.UI_CANJU_LEVEL_INFO_BACK, UpdateHeartUI);
            EventCenter.Instance.Unregister(UIEventType.UI_LOBBY_BAG_RED_POINT_UPDATE, Updateredpoint);
        }

        /// <summary>
        /// Registered from ReadyComplete only, after the prefabs have loaded, and removed in
        /// OnDisable.
        /// </summary>
        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", HandleRobotOutCard);
        }

        private void UnRegisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", HandleRobotOutCard);
        }

        /// <summary>
        /// Loads the two prefabs one after the other, with the load callbacks filling cardPrefab
        /// and cardPrefab_M. A frame is yielded after each load before the next step.
        /// </summary>
        private IEnumerator LoadRes()
        {
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), (pref) => { cardPrefab = pref as GameObject; });
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject), (pref) => { cardPrefab_M = pref as GameObject; });
            yield return null;
            ReadyComplete();
            MonoSingleton<GAHelper>.Instance.GANewCanjuWindowShow("tablepage", "");
        }

        /// <summary>
        /// Order: listeners, then the network handler, then the Waiting animation. OnGameStart then
        /// deals and switches the animation to Idle.
        /// </summary>
        private void ReadyComplete()
        {
            RegsiterButtonsEvent();
            RegisterMsgHandler();
            UpdateDizhuState(DizhuState.Waiting);
            OnGameStart();
        }


        /// <summary>
        /// Listeners are added, not replaced, so each call would add a second handler per button;
        /// the shown code calls this only from ReadyComplete.
        /// </summary>
        private void RegsiterButtonsEvent()
        {
            btnMenu.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // The menu button stays disabled until the close animation's callback in
                // SwitchMenuPart(false) turns it back on.
                btnMenu.enabled = false;
                SwitchMenuPart(true);
            });

            btnRetract.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                SwitchMenuPart(false);
            });

            btnOrnament.onClick.AddListener(() =>
            {
                // The decoration window opens only if it is not already active, so repeated taps
                // do not stack it.
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIDecorationInGameView>())
                {
                    SoundMgr.Instance.PlayVoice("effect_btn_click");
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDecorationInGameView>();
                }
            });
            btnExit.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                ExitGame();
                int level = MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel;
                MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("tablepage", "quit", "");
            });

            // 规则
            btnRule.onClick.AddListener(() =>
            {
                // The rule window opens only when inactive, but the analytics click below is sent
                // on every tap.
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZCanjuRule>())
                {
                    SoundMgr.Instance.PlayVoice("effect_btn_click");
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuRule>();
                }
                int level = MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel;
                MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("tablepage", "help", "");
            });

            // 设置
            btnSetting.onClick.AddListener(() =>
            {
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISettingView>())
                {
                    SoundMgr.Instance.PlayVoice("effect_btn_click");
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
                }
                int level = MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel;
                MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("tablepage", "setting", "");

            });

            //重新挑战
            btnReplay.onClick.AddListener(() =>
            {
                btnReplay.enabled = false;
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                Replay();
                int level = MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel;
                MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("tablepage", "retry", "");
            });

            // A pass is recorded as an empty list in the play history and sent to the server as an
            // empty play. The pass tip is shown after ChangeTurn(true) because UpdateOperateState,
            // on the robot's turn, hides only the robot's tip.
            btnPass.onClick.AddListener(() =>
            {
                string voiceKey = TableVoiceHelper.YaoBuQi(MonoSingleton<JingdianManager>.Instance.myGender, true, tableTools.landlordLastOutCards, true);
                if (voiceKey != null)
                {
                    SoundMgr.Instance.PlayVoice(voiceKey);
                }
                operatePanel.gameObject.SetActive(false);
                MonoSingleton<DDZCanjuMgr>.Instance.playerCards.Add(new List<int>());
                ChangeTurn(isRobotTurn: true);
                if (IsRobotTurn)
                {
                    CalculateAI(new List<int>());
                }
                playerBuchuTip.SetTransActive(true);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLICK_PASS_BTN);
                SendMsgForTableCard(new List<int>());
            });

            // Plays the selected cards. Both the selection and the robot's last play are turned
            // into base values for the CanSend rule check. Only the robot's plays are stored in
            // landlordLastOutCards, so the player is always checked against the robot's latest
            // play, or against an empty list after the robot passes.
            btnOut.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                List<int> cards = tableTools.GetSelectedCards();
                if (cards.Count == 0)
                {
                    GameCommon.ShowTips("请选择牌型");
                    return;
                }
                List<int> selectCards = EndGameCardHelper.ConvertToBase(cards);
                List<int> lastOutCards = EndGameCardHelper.ConvertToBase(tableTools.landlordLastOutCards);
                if (!EndGameCardHelper.CanSend(selectCards, lastOutCards))
                {
                    GameCommon.ShowTips("出牌的牌型不符合规则");
                    // On a rejected play, every card in the player's hand is deselected so the
                    // player starts the selection over.
                    foreach (var c in tableTools.handCards[CanjuMgr.PlayerPos.Down])
                    {
                        c.cardClickable.SetSelected(false);
                    }
                    return;
                }
                else
                {
                    // The list holds ServerNum values. UpdateHandCards removes the hand cards that
                    // match them, and UpdateOutedCards draws them in the player's out area.
                    MonoSingleton<DDZCanjuMgr>.Instance.playerCards.Add(cards);
                    UpdateHandCards(CanjuMgr.PlayerPos.Down, cards, isOut: true);
                    UpdateOutedCards(CanjuMgr.PlayerPos.Down, cards);
                    // On a finish, PlayTime is set, the level is settled and the turn does not change. The play is
                    // still sent to the server below, because SendMsgForTableCard runs on both
                    // paths.
                    if (CheckGameFinish())
                    {
                        DDZCanjuTableTools.PlayTime = (int)Time.time - DDZCanjuTableTools.StartTime;
                        MonoSingleton<DDZCanjuMgr>.Instance.SendReqJiesuan();
                    }
                    else
                    {
                        ChangeTurn(isRobotTurn: true);
                        if (IsRobotTurn)
                        {
                            // The thinking animation stays on until HandleRobotOutCardAI hides it
                            // after the robot's reply.
                            RobotThinkAni(true);
                            CalculateAI(cards);
                        }
                    }
                    SendMsgForTableCard(cards);
                }
            });

            btnCantAfford.onClick.AddListener(() =>
            {
                // Runs the same pass steps as the automatic pass, but with no delay. ExecutePass
                // stops the pending 3-second coroutine so the pass is not made twice.
                StartCoroutine(ExecutePass(0));
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLICK_PASS_BTN);
            });

            _getHeartBtn.onClick.AddListener(() =>
            {
                // The reason is set before the request so the heart window can tell what opened
                // it.
                MonoSingleton<DDZCanjuMgr>.Instance.HeartWindowOpenReason = "tableclick";
                MonoSingleton<DDZCanjuMgr>.Instance.SendReqGetHeart();
                int level = MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel;
                MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("tablepage", "life", "");
            });
            // Tapping the background clears the selection on every card in the player's hand. An
            // empty hand returns at once.
            GameCommon.RegisterButtonClickEvent(btnMaskBg, new UnityEngine.Events.UnityAction<Button>((btn) =>
            {
                var handCards = tableTools.handCards[CanjuMgr.PlayerPos.Down];
                if (handCards.Count <= 0)
                    return;

                foreach (var card in handCards)
                {
                    card.cardClickable.SetSelected(false);
                }
            }));
        }

        /// <summary>
        /// Starts or restarts a level from DDZCanjuMgr.TableInfo. A non-null payload comes only
        /// from the UI_CANJU_ENTER_TABLE event and is cast to DDZCanjuGameStartInfo. ReadyComplete
        /// passes none, so the first deal relies on TableInfo already being set.
        /// </summary>
        private void OnGameStart(object obj = null)
        {
            MonoSingleton<RoomMgr>.Instance.curRoomId = 0;
            IsRobotTurn = false;
            RobotThinkAni(false);
            robotBuchuTip.SetTransActive(false);

            if (obj != null)
            {
                DDZCanjuGameStartInfo tableInfo = obj as DDZCanjuGameStartInfo;
                RefreshTableInfo(tableInfo);
            }
            // ClearTable stops every coroutine on this view. It must run before UpdateOperateState
            // and the EndGameAI loaders below start their coroutines, or those would be stopped
            // too.
            ClearTable();
            // Empties the hand lists. The dealing branch of UpdateHandCards appends without
            // clearing, so this must come before the deal.
            tableTools.Clear();
            btnReplay.enabled = true;

            DDZCanjuGameStartInfo info = MonoSingleton<DDZCanjuMgr>.Instance.TableInfo;
            DDZCanjuTableTools.PlayCount = info.challengeCount;
            UpdatePlayCount(DDZCanjuTableTools.PlayCount);
            winPlayerCount = info.clearGamerCount;
            UpdateWinCount(info.clearGamerCount);
            UpdateLevelInfo();

            // Copies the hands into new lists so later changes to the static lists do not touch
            // TableInfo. GenerateAIData reads these copies.
            DDZCanjuTableTools.farmerOriCards = new List<int>(info.farmerHand);
            DDZCanjuTableTools.landlordOriCards = new List<int>(info.landlordHand);

            UpdateHandCards(CanjuMgr.PlayerPos.Down, DDZCanjuTableTools.farmerOriCards);
            UpdateHandCards(CanjuMgr.PlayerPos.Up, DDZCanjuTableTools.landlordOriCards);
            SoundMgr.Instance.PlayVoice("mopai");
            // The player always leads, so only OutCard is offered here instead of letting
            // UpdateOperateState work out the buttons.
            var operates = new List<OperateType> { OperateType.OutCard };
            UpdateOperateState(operates);
            // The start time is kept in whole seconds; for example, Time.time 12.8 is stored as
            // 12. SendMsgForTableCard and the settle step subtract it.
            DDZCanjuTableTools.StartTime = (int)Time.time;
            DDZCanjuTableTools.PlayTime = 0;
            tableTools.IsGameStarted = true;
            UpdateDizhuState(DizhuState.Idle);

            EndGameAI.InitLevel(MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel);

            Debug.LogError("MSG:" + info.predata);
            // Precomputed AI data from the server is used when present; otherwise EndGameAI builds
            // its data from the two dealt hands.
            if (info.predata != null && !info.predata.Equals(string.Empty))
            {
                StartCoroutine(EndGameAI.LoadDataStr(info.predata));
            }
            else
            {
                StartCoroutine(EndGameAI.LoadData(DDZCanjuTableTools.farmerOriCards, DDZCanjuTableTools.landlordOriCards));
            }
            aitips.text = "";
            aihinttips.text = "";

            MonoSingleton<TableManager>.Instance.CurPlayMode = "end_game";
            MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
            MonoSingleton<GAHelper>.Instance.GANewCanjuLevelAction("newCanjuEnterLevel");

            // A start with the same level id as the previous start is also logged as a replay. The
            // -1 set in initView prevents this on the first start unless CurLevelId is itself -1.
            if (_lastLevelId == MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId)
            {
                MonoSingleton<GAHelper>.Instance.GANewCanjuLevelAction("newCanjuReplayLevel");
            }

            _lastLevelId = MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId;
        }

        /// <summary>
        /// 更新挑战次数UI
        /// </summary>
        private void UpdateHeartUI()
        {
            // Called on UI_CANJU_LEVEL_INFO_BACK and shows the heart count and maximum from
            // DDZCanjuMgr.
            UpdateHeartCount(MonoSingleton<DDZCanjuMgr>.Instance.HeartCount, MonoSingleton<DDZCanjuMgr>.Instance.HeartMaxCount);
        }

        /// <summary>
        /// 刷新手牌
        /// </summary>
        /// <param name="pPos">角色位置</param>
        /// <param name="cards">手牌</param>
        /// <param name="isOut">是否是出牌</param>
        private void UpdateHandCards(CanjuMgr.PlayerPos pPos, List<int> cards, bool isOut = false)
        {
            // This is the live list in tableTools for the position, and both branches edit it in
            // place.
            List<PokerCard> handCards = tableTools.handCards[pPos];
            // Play branch: every hand card whose ServerNum is in cards is removed and destroyed,
            // so duplicate numbers in the hand all match. Down and Up use the same matching, and
            // any other position removes nothing.
            if (isOut)
            {
                List<PokerCard> outedCards = new List<PokerCard>();
                switch (pPos)
                {
                    case CanjuMgr.PlayerPos.Down:
                        for (int i = 0; i < handCards.Count; i++)
                        {
                            var c = handCards[i];
                            if (cards.Contains(c.cardInfo.ServerNum))
                            {
                                outedCards.Add(c);
                            }
                        }
                        break;
                    case CanjuMgr.PlayerPos.Up:
                        for (int i = 0; i < handCards.Count; i++)
                        {
                            var c = handCards[i];
                            if (cards.Contains(c.cardInfo.ServerNum))
                            {
                                outedCards.Add(c);
                            }
                        }
                        break;
                    default:
                        break;
                }
                // Removal happens after the scan so handCards is not changed while it is being
                // indexed.
                foreach (var c in outedCards)
                {
                    handCards.Remove(c);
                    Destroy(c.gameObject);
                }
            }
            else
            {
                // Deal branch: Down cards are full size and Up cards are scaled to 0.6. The
                // container width is sized from the card count before the cards are built.
                float preScale = pPos == CanjuMgr.PlayerPos.Down ? 1f : 0.6f;
                Transform parTran = pPos == CanjuMgr.PlayerPos.Down ? farmerHandCardsTran : landLordHandCardsTran;

                var handCardsNum = cards.Count;
                var space = 166f * preScale;
                // Width is n × space × 0.35 + space. For example, 10 Down cards: 10 × 166 × 0.35 +
                // 166 = 747. 10 Up cards: space 99.6, giving 448.2.
                var parWidth = handCardsNum * space * 0.35f + space;
                parTran.GetComponent<RectTransform>().sizeDelta = new Vector2(parWidth, 100);
                // This is the final layout spacing the tween below reaches: -100 for the player's
                // hand and -130 for the robot's.
                var from = -100f;

                List<CardInfo> sortedCards = new List<CardInfo>();
                for (int i = 0; i < cards.Count; i++)
                {
                    sortedCards.Add(new CardInfo(cards[i]));
                }
                // Cards are sorted before they are instantiated, so sibling order and SortIndex
                // follow the sorted order, not the server order.
                sortedCards = CardCommon.GetCardListSorted(sortedCards, false);

                switch (pPos)
                {
                    case CanjuMgr.PlayerPos.Down:
                        for (int i = 0; i < sortedCards.Count; i++)
                        {
                            var gO = Instantiate(cardPrefab, farmerHandCardsTran);
                            // The left pivot puts the player's cards on the left edge of their
                            // container; the robot's cards use a right pivot (1, 0.5).
                            gO.transform.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
                            var script = gO.AddComponent<PokerCard>();
                            script.cardClickable = gO.AddComponent<JDCardEndgameClickable>();
                            script.cardInfo = sortedCards[i];
                            script.cardClickable.SetCardInfoByNum(sortedCards[i].ServerNum);
                            script.cardClickable.SetZhaShow(false);
                            script.cardClickable.SetDizhuShow(false);
                            // Only the player's cards register touch events and get a SortIndex.
                            // The robot's cards are shown scaled down and get no touch
                            // registration here.
                            script.RegisterTouchEvent();
                            script.SortIndex = i;
                            handCards.Add(script);
                        }
                        break;
                    case CanjuMgr.PlayerPos.Up:
                        from = -130f;
                        var handCardsCount = sortedCards.Count;
                        for (int i = 0; i < handCardsCount; i++)
                        {
                            var gO = Instantiate(cardPrefab, landLordHandCardsTran);
                            gO.transform.GetComponent<RectTransform>().pivot = new Vector2(1, 0.5f);
                            var script = gO.AddComponent<PokerCard>();
                            script.cardClickable = gO.AddComponent<JDCardEndgameClickable>();
                            script.cardInfo = sortedCards[i];
                            script.cardClickable.SetCardInfoByNum(sortedCards[i].ServerNum);
                            script.cardClickable.SetZhaShow(false);
                            script.transform.localScale = new Vector3(preScale, preScale, preScale);
                            handCards.Add(script);
                        }
                        break;
                }

                HorizontalLayoutGroup myCardsGroup = parTran.GetComponent<HorizontalLayoutGroup>();
                // Spacing jumps to -166 and then tweens over 0.5 seconds to from. Ease.OutBack
                // makes it overshoot slightly before settling, so the cards spread out from a
                // tight stack.
                myCardsGroup.spacing = -166f;
                DOTween.To(() =>
                {
                    return myCardsGroup.spacing;
                }, x =>
                {
                    myCardsGroup.spacing = x;
                }, from, 0.5f).SetEase(Ease.OutBack);

            }
        }

        /// <summary>
        /// 刷新出的牌
        /// </summary>
        /// <param name="pPos">角色位置</param>
        /// <param name="cards">手牌</param>
        private void UpdateOutedCards(CanjuMgr.PlayerPos pPos, List<int> cards)
        {
            // Each call first destroys that position's previous out cards, so only the newest play
            // is shown. An empty list just clears the area.
            Transform parTran = pPos == CanjuMgr.PlayerPos.Down ? farmerOutCardsTran : landLordOutCardsTran;
            for (int i = parTran.childCount - 1; i >= 0; i--)
            {
                Destroy(parTran.GetChild(i).gameObject);
            }
            var handCardsNum = cards.Count;
            var space = 84f;
            // Same width formula as the hand, with a space of 84. For example, 3 cards: 3 × 84 ×
            // 0.35 + 84 = 172.2.
            var parWidth = handCardsNum * space * 0.35f + space;
            parTran.GetComponent<RectTransform>().sizeDelta = new Vector2(parWidth, 100);

            // The left pivot is for the player's out area and the right pivot for the robot's,
            // matching the hand containers.
            Vector2 pivot = new Vector2(0, 0.5f);
            if (pPos == CanjuMgr.PlayerPos.Up)
            {
                pivot = new Vector2(1, 0.5f);
            }

            for (int i = 0; i < handCardsNum; i++)
            {
                var gO = Instantiate(cardPrefab_M, parTran);
                gO.transform.GetComponent<RectTransform>().pivot = pivot;
                gO.transform.LocalNormalize();
                var script = gO.AddComponent<JDCardEndComponent>();
                script.SetCardInfoByServerNum(cards[i], false, false);
                script.SetDizhuShow(false);
                script.SetGrayShow(false);
            }

            int maxChain;
            // Only the card type feeds the voice lookup; maxChain is an out value the call
            // requires.
            EndGame.OutCardType cardType = EndGameCardHelper.GetCardsType(EndGameCardHelper.ConvertToBase(cards), out maxChain);
            var voiceKey = TableVoiceHelper.ChuPai(MonoSingleton<JingdianManager>.Instance.myGender, cards, (int)cardType, 0);
            if (voiceKey != null)
            {
                SoundMgr.Instance.PlayVoice(voiceKey);
            }
        }

        /// <summary>
        /// Shared pass steps, after waiting waittime seconds. The tips are set before ChangeTurn,
        /// while IsRobotTurn still names the side that is passing: from the player's turn, the
        /// player's tip shows and the robot's is hidden.
        /// </summary>
        private IEnumerator ExecutePass(float waittime, bool isAutoPass = false)
        {
            yield return new WaitForSeconds(waittime);
            if (passCoroutine != null)
            {
                StopCoroutine(passCoroutine);
                passCoroutine = null;
            }
            string voiceKey = TableVoiceHelper.YaoBuQi(MonoSingleton<JingdianManager>.Instance.myGender, true, tableTools.landlordLastOutCards, true);
            if (voiceKey != null)
            {
                SoundMgr.Instance.PlayVoice(voiceKey);
            }
            MonoSingleton<DDZCanjuMgr>.Instance.playerCards.Add(new List<int>());
            robotBuchuTip.SetTransActive(IsRobotTurn);
            playerBuchuTip.SetTransActive(!IsRobotTurn);
            // Flips the turn. After a player pass this gives the robot the turn and calls
            // CalculateAI with an empty play.
            ChangeTurn(!IsRobotTurn);
            if (IsRobotTurn)
            {
                CalculateAI(new List<int>());
            }
            SendMsgForTableCard(new List<int>());
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLICK_PASS_BTN);
            operatePanel.gameObject.SetActive(false);
        }

        #region 头像框

        /// <summary>
        /// Reads the equipped decoration into rewardData and draws the frame from it.
        /// LoadItemPicFromLocalOrWebForLobby reads rewardData.kindId directly, so it needs
        /// SetSelfDecorationShow to return a non-null value.
        /// </summary>
        private void RefreshUserHeadFrame()
        {
            DecorationRewardData rewardData = null;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out rewardData);
            LoadItemPicFromLocalOrWebForLobby(headsPanel.gameObject, rewardData);

            var rawImage = UITools.GetChild("rawImg_head_decoration", headsPanel).GetComponent<URLRawImage>();
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(rawImage);
            Updateredpoint();
        }

        private void LoadItemPicFromLocalOrWebForLobby(GameObject rewardGO, DecorationRewardData rewardData)
        {
            // Two frame children are passed together, one named as a raw image and one as an
            // image, along with the kind id and picture URL. GameCommon.ShowPlayerHeadFrame
            // chooses how to show the frame from them.
            Transform tranFrameNative = UITools.GetChild("rawImg_head_frame", rewardGO.transform);
            Transform tranFrameUrl = UITools.GetChild("img_head_frame", rewardGO.transform);
            GameCommon.ShowPlayerHeadFrame(tranFrameNative.gameObject, tranFrameUrl.gameObject, rewardData.kindId, rewardData.picUrl, ImageSizeType.NativeSize);
        }

        #endregion

        /// <summary>
        /// Runs on UI_CANJU_BACK_TABLE. It clears the cards and the history but does not deal. The
        /// replay button stays disabled until OnGameStart runs again.
        /// </summary>
        private void ResetTable()
        {
            ClearTable();
            tableTools.Clear();
            btnReplay.enabled = false;
            operatePanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// 刷新关卡数据
        /// </summary>
        /// <param name="info">关卡数据</param>
        public void RefreshTableInfo(System.Object tableInfo)
        {
            // The as cast gives null for any other type, and the lines below then dereference
            // info, so the argument must be a DDZCanjuGameStartInfo.
            DDZCanjuGameStartInfo info = tableInfo as DDZCanjuGameStartInfo;
            // The win count text, hidden in initView, becomes visible only from here.
            textWinNum.gameObject.SetActive(true);
            winPlayerCount = info.clearGamerCount;
            UpdateWinCount(info.clearGamerCount);

            DDZCanjuTableTools.PlayCount = info.challengeCount;
            UpdatePlayCount(info.challengeCount);

            UpdateHeartCount(MonoSingleton<DDZCanjuMgr>.Instance.HeartCount, MonoSingleton<DDZCanjuMgr>.Instance.HeartMaxCount);
        }


        private void UpdateWinCount(int winCount)
        {
            // The count is shown in yellow inside the message, for example 120 players.
            textWinNum.text = string.Format("已有<color=yellow>{0}</color>位玩家通过此关", winCount);
        }

        public void UpdatePlayCount(int cnt)
        {
            // A selected level below CurLevelId has already been cleared. For example, selected 3
            // with current 5 shows the cleared text; 5 with 5 shows the challenge count.
            if (MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel < MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId)
            {
                textPlayCnt.text = "已通关";
                return;
            }
            textPlayCnt.text = string.Format("挑战 <color=yellow>{0}</color> 次", cnt);
        }

        public void UpdateHeartCount(int nowCount, int maxCount)
        {
            // Shows now over max with now in yellow, for example 4/5. The forced rebuild resizes
            // the heart layout in the same frame.
            textHeartCount.text = string.Format("<color=yellow>{0}</color>/{1}", nowCount, maxCount);
            LayoutRebuilder.ForceRebuildLayoutImmediate(heartRect);
        }

        public void UpdateLevelInfo()
        {
            textLvInfo.text = string.Format("第<color=yellow>{0}</color>/{1}关", MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel, MonoSingleton<DDZCanjuMgr>.Instance.MaxLevelNum);
        }

        /// <summary>
        /// Reads operates[0], so the list must not be empty. Unknown means the button set is worked
        /// out from the robot's last play: none gives OutCard only (a free lead); a play the
        /// player's hand can beat gives Pass and OutCard; otherwise only CantAfford.
        /// </summary>
        private void UpdateOperateState(List<OperateType> operates)
        {
            if (operates[0] == OperateType.Unknown)
            {
                // Clears the caller's list before replacing it. The shown callers always pass a
                // new list.
                operates.Clear();
                if (tableTools.landlordLastOutCards.Count == 0)
                {
                    operates = new List<OperateType> { OperateType.OutCard };
                }
                else
                {
                    var handCards = tableTools.handCards[CanjuMgr.PlayerPos.Down];
                    List<int> handNums = new List<int>();
                    for (int i = 0; i < handCards.Count; i++)
                    {
                        handNums.Add(handCards[i].cardInfo.ServerNum);
                    }
                    // DDZJDCardHelper.Tips is given the player's hand numbers and the robot's last
                    // play with its type, and any returned suggestion counts as beatable. This is
                    // worked out on the robot's turn too, from the player's hand.
                    if (DDZJDCardHelper.Tips(handNums, tableTools.landlordLastOutCards, tableTools.landlordLastOutCardsType).Count > 0)
                    {
                        operates = new List<OperateType> { OperateType.Pass, OperateType.OutCard };
                    }
                    else
                    {
                        operates = new List<OperateType> { OperateType.CantAfford };
                    }
                }
            }
            // The panel shows only on the player's turn, and the pass tip of the side about to act
            // is hidden.
            operatePanel.gameObject.SetActive(!IsRobotTurn);
            if (IsRobotTurn)
            {
                robotBuchuTip.SetTransActive(false);
            }
            else
            {
                playerBuchuTip.SetTransActive(false);
            }
            foreach (var opType in operateBtnsDict.Keys)
            {
                if (opType == OperateType.CantAfford)
                {
                    //这里大王都没显示的原因是这个按钮是个区域范围 激活父对象 
                    operateBtnsDict[opType].transform.parent.gameObject.SetActive(operates.Contains(opType));
                }
                else
                {
                    operateBtnsDict[opType].gameObject.SetActive(operates.Contains(opType));
                }
            }
            // Clears the out area of the side about to act, so each side's previous play stays
            // visible until that side acts again.
            ClearOutedCards();
            if (operates.Contains(OperateType.CantAfford) && !IsRobotTurn)
            {
                // On the player's turn with nothing beatable, the pass is made automatically after
                // 3 seconds unless CantAfford is tapped first.
                passCoroutine = StartCoroutine(ExecutePass(3f, true));
            }

            if (operates.Contains(OperateType.OutCard))
            {
                // Any earlier waiting coroutine is stopped first, so only one 2-second Waiting
                // timer is pending.
                if (dizhuWaitingCoroutine != null)
                {
                    StopCoroutine(dizhuWaitingCoroutine);
                    dizhuWaitingCoroutine = null;
                }
                dizhuWaitingCoroutine = StartCoroutine(DizhuWaiting());
            }
        }

        /// <summary>
        /// Destroy is deferred to the end of the frame, so childCount does not change while the
        /// loop runs from the last child down.
        /// </summary>
        private void ClearMyOutedCards()
        {
            for (int i = farmerOutCardsTran.childCount - 1; i >= 0; i--)
            {
                Destroy(farmerOutCardsTran.GetChild(i).gameObject);
            }
        }
        /// <summary>
        /// Open: the menu button fades for 0.17 s, then the group's Y scale goes to 1.05 by 0.37 s
        /// and settles at 1 by 0.45 s. Button i overshoots from 0.17 + i × 0.05 s and settles by
        /// 0.45 + i × 0.05 s, so the third button ends at 0.55 s and its callback finishes the
        /// switch.
        /// </summary>
        private void SwitchMenuPart(bool isOpen)
        {
            if (isSwitching) return;
            isSwitching = true;
            var fadeTime = 0.17f;
            var scaleTime = 0.2f;
            if (isOpen)
            {
                // The Y scale is set to 0 before the group is made active in the fade callback, so
                // it grows from nothing instead of flashing at full size.
                topLeftBtnsPart.transform.localScale = new Vector3(1, 0, 1);
                btnMenu.transform.GetComponent<Image>().DOFade(0, fadeTime).onComplete += () =>
                {
                    btnMenu.gameObject.SetActive(false);

                    topLeftBtnsPart.SetActive(true);
                    for (int i = 0; i < btnPartList.Count; i++)
                    {
                        btnPartList[i].transform.localScale = new Vector3(0.2f, 0.2f, 1);
                    }
                };
                topLeftBtnsPart.transform.GetComponent<Image>().DOFade(1, 0.12f).SetDelay(fadeTime);
                topLeftBtnsPart.transform.DOScaleY(1.05f, scaleTime).SetDelay(fadeTime);
                topLeftBtnsPart.transform.DOScaleY(1f, 0.08f).SetDelay(fadeTime + scaleTime);

                for (int i = 0; i < btnPartList.Count; i++)
                {
                    var delay = i * 0.05f;
                    var tween1 = btnPartList[i].transform.DOScale(new Vector3(1.05f, 1.05f, 1), scaleTime).SetDelay(fadeTime + delay);
                    var tween2 = btnPartList[i].transform.DOScale(new Vector3(1, 1, 1), 0.08f).SetDelay(fadeTime + scaleTime + delay);
                    if (i == btnPartList.Count - 1)
                    {
                        tween2.OnComplete(() =>
                        {
                            for (int i = 0; i < btnPartList.Count; i++)
                            {
                                // Button Animators are turned on only after the scale tweens have
                                // finished.
                                btnPartList[i].transform.GetComponent<Animator>().enabled = true;
                            }
                            isSwitching = false;
                        });
                    }

                }

            }
            else
            {

                // Close: the menu button fades back in after a 0.2 s delay and ends at 0.37 s. Its
                // callback restores the menu, hides the group, resets button scales and clears
                // isSwitching.
                btnMenu.transform.GetComponent<Image>().DOFade(1, fadeTime).SetDelay(scaleTime).onComplete += () =>
                {
                    btnMenu.gameObject.SetActive(true);
                    topLeftBtnsPart.SetActive(false);
                    btnMenu.enabled = true;
                    for (int i = 0; i < btnPartList.Count; i++)
                    {
                        btnPartList[i].transform.localScale = new Vector3(1f, 1f, 1);
                    }
                    isSwitching = false;
                };
                topLeftBtnsPart.transform.GetComponent<Image>().DOFade(0, fadeTime);
                topLeftBtnsPart.transform.DOScaleY(0, scaleTime);
                for (int i = btnPartList.Count - 1; i >= 0; i--)
                {
                    // Animators are turned off before the scale-down tweens start. Buttons shrink
                    // in reverse list order, with delays of 0, 0.05 and 0.1 s for Setting,
                    // Ornament and Retract.
                    btnPartList[i].transform.GetComponent<Animator>().enabled = false;
                    var time = (btnPartList.Count - 1 - i) * 0.05f;
                    btnPartList[i].transform.DOScale(new Vector3(0f, 0f, 1), 0.08f).SetDelay(time);
                }
            }
        }

        /// <summary>
        /// 清空桌面上的一切牌包括炸弹生成的牌
        /// </summary>
        public void ClearTable()
        {
            // Stops every coroutine this view started, including the automatic pass, the Waiting
            // timer, a pending robot play and the AI loaders, so nothing from the previous deal
            // runs on the new table.
            StopAllCoroutines();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuJiesuan>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuStartView>(true);
            // Resets the play history and the robot's last play to empty lists, so the next turn
            // is worked out as a free lead. Hand cards are not touched; callers pair this with
            // tableTools.Clear.
            MonoSingleton<DDZCanjuMgr>.Instance.playerCards = new List<List<int>>();
            tableTools.landlordLastOutCards = new List<int>();
            tableTools.landlordLastOutCardsType = 0;
            for (int i = landLordOutCardsTran.childCount - 1; i >= 0; i--)
            {
                Destroy(landLordOutCardsTran.GetChild(i).gameObject);
            }
            for (int i = farmerOutCardsTran.childCount - 1; i >= 0; i--)
            {
                Destroy(farmerOutCardsTran.GetChild(i).gameObject);
            }
        }

        private void ExitGame()
        {
            // On a level already cleared, the player goes straight back to level selection with
            // analytics. Otherwise a confirmation tip opens, with false as SetShow's first
            // argument here and true in Replay.
            if (MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel < MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId)
            {
                MonoSingleton<GAHelper>.Instance.GANewCanjuOutCardList();
                DDZCanjuTableTools.BackToLevelSelectWindow();
                MonoSingleton<GAHelper>.Instance.GANewCanjuLevelAction("newCanjuBackHall");
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuTipView>((obj) =>
                {
                    (obj as DDZCanjuTipView).SetShow(false, "退出房间体力不返还，确定放弃并退出吗？");
                });
            }
        }

        private void Replay()
        {
            // On a level already cleared, a new start request is sent at once. Otherwise a
            // confirmation tip opens, and btnReplay is enabled again in the callback that runs
            // when the tip opens.
            if (MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel < MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId)
            {
                MonoSingleton<DDZCanjuMgr>.Instance.SendReqStartGame();
                MonoSingleton<GAHelper>.Instance.GANewCanjuOutCardList();
                MonoSingleton<GAHelper>.Instance.GANewCanjuLevelAction("newCanjuLevelFail");
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuTipView>((obj) =>
                {
                    (obj as DDZCanjuTipView).SetShow(true, "重新挑战 本次体力不返还，确定重新挑战吗？");
                    btnReplay.enabled = true;
                });
            }
        }
        #region 地主动画

        private void UpdateDizhuState(DizhuState state)
        {
            // Update(0) applies the new state in this frame instead of waiting for the next
            // animator update.
            dizhuAnimatior.Play(dizhuStateDict[state]);
            dizhuAnimatior.Update(0);
        }

        /// <summary>
        /// Called only through dizhuWaitingCoroutine. It switches to Waiting after 2 seconds unless
        /// it is stopped or restarted first.
        /// </summary>
        private IEnumerator DizhuWaiting()
        {
            yield return new WaitForSeconds(2);
            UpdateDizhuState(DizhuState.Waiting);
        }
        
        #endregion
        protected override void OnEnable()
        {
            // Registers the event handlers and hides both pass tips each time the view becomes
            // active.
            base.OnEnable();
            RegisterEventHandler();
            playerBuchuTip.SetTransActive(false);
            robotBuchuTip.SetTransActive(false);
        }

        protected override void OnDisable()
        {
            // Stops coroutines and removes both the event handlers and the "dizhu" message handler
            // from ReadyComplete, then switches the music to bgm_hall.
            base.OnDisable();
            StopAllCoroutines();
            UnRegisterEventHandler();
            UnRegisterMsgHandler();
            SoundMgr.Instance.PlayBGAudio("bgm_hall", false, true);
        }

        /// <summary>
        /// 刷新所有按钮红点
        /// </summary>
        private void Updateredpoint()
        {
            // Both red points are turned off every time. Neither the bag red-point event nor the
            // head-frame refresh can show them.
            btnMenu_redpoint.SetActive(false);
            btnOrnament_redpoint.SetActive(false);
        }

        /// <summary>
        /// 切换出牌手牌的时候 清空出牌
        /// </summary>
        private void ClearOutedCards()
        {
            // IsRobotTurn has already been set to the side about to act when this runs from
            // UpdateOperateState.
            var gameObj = IsRobotTurn ? landLordOutCardsTran : farmerOutCardsTran;
            for (int i = gameObj.childCount - 1; i >= 0; i--)
            {
                Destroy(gameObj.GetChild(i).gameObject);
            }
        }

        private void ChangeTurn(bool isRobotTurn)
        {
            // The flag is set before UpdateOperateState so the buttons, tips and out area chosen
            // there match the new turn. The player's actions pass true and the robot's reply
            // passes false.
            IsRobotTurn = isRobotTurn;
            var operates = new List<OperateType> { OperateType.Unknown };
            UpdateOperateState(operates);
            aihinttips.text = "";
            aitips.text = "";
        }

        /// <summary>
        /// Checks the hand of the side named by IsRobotTurn, so callers set it to the side that
        /// just played. An empty Up hand sets IsWin to false, an empty Down hand sets it to true,
        /// and a non-empty hand returns false.
        /// </summary>
        private bool CheckGameFinish()
        {
            if (IsRobotTurn)
            {
                if (tableTools.handCards[CanjuMgr.PlayerPos.Up].Count <= 0)
                {
                    DDZCanjuTableTools.IsWin = false;
                    return true;
                }
            }
            else
            {
                if (tableTools.handCards[CanjuMgr.PlayerPos.Down].Count <= 0)
                {
                    DDZCanjuTableTools.IsWin = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Cleared with aiOutCardInfo in Update. When HandleRobotOutCardAI receives a non-null
        /// value, its ToString goes to aitips.
        /// </summary>
        private EndGameAI.AIResult airesult;
        bool refreshTips = false;
        // 0 预计算结果  1 即时运算  2 关闭
        private int aiState = 0;
        private Text aitips;
        private Text aihinttips;
        private string aihinttext = "";
        /// <summary>
        /// Stored by HandleRobotOutCard and read in Update. A non-null value while IsRobotTurn is
        /// set starts the robot's play.
        /// </summary>
        private DDZCanjuAIOutCard aiOutCardInfo;

        /// <summary>
        /// The flag is cleared and the stored reply taken in the same frame, so the next frame
        /// cannot start a second play from the same reply. HandleRobotOutCardAI sets IsRobotTurn to
        /// true again before it checks for a finish.
        /// </summary>
        private void Update()
        {
            if (IsRobotTurn && aiOutCardInfo != null)
            {
                IsRobotTurn = false;
                StartCoroutine(HandleRobotOutCardAI(aiOutCardInfo.aiOutCard, airesult));
                aiOutCardInfo = null;
                airesult = null;
            }
        }

        /// <summary>
        /// Called with the player's play, or an empty list after a pass, each time the turn goes to
        /// the robot.
        /// </summary>
        private void CalculateAI(List<int> outcards)
        {
            
        }

        /// <summary>
        /// After a random delay of 0.5 to 1 second, the robot's cards are removed from the Up hand,
        /// drawn in its out area and stored with their type as the play the player must beat. If
        /// the robot passes, the stored play becomes an empty list, so the player is offered
        /// OutCard only.
        /// </summary>
        private IEnumerator HandleRobotOutCardAI(List<int> robotCards, EndGameAI.AIResult result)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1f));
            // A null play from the server is treated as a pass.
            if (robotCards == null) robotCards = new List<int>();
            UpdateHandCards(CanjuMgr.PlayerPos.Up, robotCards, true);
            UpdateOutedCards(CanjuMgr.PlayerPos.Up, robotCards);
            tableTools.landlordLastOutCards = robotCards;
            int maxChain;
            tableTools.landlordLastOutCardsType = (int)EndGameCardHelper.GetCardsType(EndGameCardHelper.ConvertToBase(robotCards), out maxChain);
            // Set so CheckGameFinish checks the robot's hand.
            IsRobotTurn = true;
            if (CheckGameFinish())
            {
                DDZCanjuTableTools.PlayTime = (int)Time.time - DDZCanjuTableTools.StartTime;
                MonoSingleton<DDZCanjuMgr>.Instance.SendReqJiesuan();
            }
            else
            {
                ChangeTurn(isRobotTurn: false);
            }
            RobotThinkAni(false);
            if (robotCards == null || robotCards.Count <= 0)
            {
                // The pass tip is shown after ChangeTurn(false) because, on the player's turn,
                // UpdateOperateState hides only the player's tip.
                robotBuchuTip.SetTransActive(true);
                SoundMgr.Instance.PlayVoice("table_voice_male_follow_yaobuqi-3");
            }
            if (result != null)
            {
                aitips.text = result.ToString();
            }
        }


        public void SwitchAI()
        {
            var stateText = transform.Find("topLeftBtns/btnSwitch/text").GetComponent<Text>();
            // Cycles the mode 0 → 1 → 2 → 0 on each tap and sets the button label to match.
            switch (aiState)
            {
                case 0:
                    aiState = 1;
                    Debug.Log("切换AI至 全部即时运算");
                    stateText.text = "即时AI";
                    break;
                case 1:
                    aiState = 2;
                    Debug.Log("切换AI至 关闭");
                    stateText.text = "AI关闭";
                    break;
                case 2:
                    aiState = 0;
                    Debug.Log("切换AI至 使用预计算数据");
                    stateText.text = "快速AI";
                    break;
            }
        }

        public void GenerateAIData()
        {
            // Uses the hands copied in OnGameStart, so the data is built from the deal and not
            // from the cards currently in hand.
            List<int> farmerOriCards = DDZCanjuTableTools.farmerOriCards;
            List<int> landlordOriCards = DDZCanjuTableTools.landlordOriCards;
            EndGameAI.GenerateLevelPreData(5, farmerOriCards, landlordOriCards, "", true);
        }

        private void CalculateAIHint()
        {
            
        }

        private void RobotThinkAni(bool show)
        {
            // The graphic is hidden when show is false. When shown, its tracks are cleared and the
            // animations are set on track 0.
            _robotThinkSke.gameObject.SetActive(show);
            if (show)
            {
                _robotThinkSke.AnimationState.ClearTracks();
                _robotThinkSke.AnimationState.SetAnimation(0, "start", false);
                _robotThinkSke.AnimationState.SetAnimation(0, "idle", true);
            }
        }

        public void SendMsgForTableCard(List<int> cards)
        {
            // Sends one play with the ids from TableInfo. An empty list is a pass.
            var sendData = QMessageTools.GetBaseSendPackage<DDZCanjuOutCardVo>("dizhu", "endgame_v2_play_card");
            var temp = sendData.@params as DDZCanjuOutCardVo;
            temp.userId = MonoSingleton<DDZCanjuMgr>.Instance.TableInfo.userId;
            temp.clientId = MonoSingleton<DDZCanjuMgr>.Instance.TableInfo.clientId;
            temp.levelId = MonoSingleton<DDZCanjuMgr>.Instance.TableInfo.levelId;
            // Elapsed time in whole seconds since the deal; for example, StartTime 100 and
            // Time.time 135.6 give 35.
            temp.time = (int)Time.time - DDZCanjuTableTools.StartTime;
            temp.cards = cards;
            QMsgService.Instance.SendMsg(sendData);
        }
        private void HandleRobotOutCard(TMsgBody netpackage)
        {
            // Handles only endgame_v2_play_card. registerObj is cast with as and then
            // dereferenced, so it must be a DDZCanjuAIPackage.
            switch (netpackage.ActionName)
            {
                case "endgame_v2_play_card":
                    DDZCanjuAIOutCard aiInfo = (netpackage.registerObj as DDZCanjuAIPackage).result;
                    // A reply is kept only while it is the robot's turn; one that arrives during
                    // the player's turn is dropped. Update plays a kept reply on the next frame.
                    if (aiInfo != null && IsRobotTurn)
                    {
                        aiOutCardInfo = aiInfo;
                    }
                    break;
            }
        }
        #endregion
    }
}
