/*
 * Runs one endgame-challenge card table in Unity, where the local player (the farmer, at the Down
 * position) plays against a landlord robot whose moves come from the server. initView wires up the
 * UI, creates a fresh CanjuTableTools component and starts LoadRes. Button listeners and the
 * "dizhu" message handler are registered only after the two card prefabs have loaded. Server
 * replies "endgame_start" and "endgame_card" arrive through HandleCanjuMsg and drive dealing, card
 * removal, the out-card panels, the operate buttons and the robot's Animator, while the player's
 * plays and passes leave through SendMsgOutCard. Game state is shared through the tableTools
 * instance and static CanjuTableTools fields such as StartTime, PlayTime, PlayCount, IsWin and
 * Surpass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using CardGame;

namespace DDZ.UI
{
    // 残局闯关桌面
    public class UITableCanju : UITableBaseView
    {
        // UI结构
        private GameObject topLeftBtnsPart;
        /// <summary>
        /// Collapsed menu entry. Its click disables it, and it is re-enabled only when the close
        /// animation in SwitchMenuPart completes.
        /// </summary>
        private Button btnMenu;
        private Button btnRetract;
        // 头像框按钮入口
        private Button btnOrnament;
        private Button btnExit;
        // 设置按钮入口
        private Button btnSetting;
        /// <summary>
        /// Both red dots are driven together by Updateredpoint from the same decoration count.
        /// </summary>
        private GameObject btnMenu_redpoint;
        private GameObject btnOrnament_redpoint;
        /// <summary>
        /// The order Retract, Ornament, Setting set in initView fixes the stagger order of the open
        /// and close animations in SwitchMenuPart.
        /// </summary>
        private List<Button> btnPartList = new List<Button>();
        /// <summary>
        /// Disabled on click so a replay request is not sent twice. OnGameStart re-enables it and
        /// ResetTable disables it again.
        /// </summary>
        private Button btnReplay;
        /// <summary>
        /// Visible before a round starts. OnGameStart hides it and ResetTable shows it again.
        /// </summary>
        private Button btnStart;
        /// <summary>
        /// Holds the pass, play and can't-afford buttons. Hidden whenever it is not the player's
        /// turn.
        /// </summary>
        private Transform operatePanel;
        // 通关人数
        private int winPlayerCount = 0;
        /// <summary>
        /// Filled once in initView. UpdateOperateState walks its keys to show or hide each button,
        /// and for CantAfford it toggles the button's parent.
        /// </summary>
        private Dictionary<OperateType, Button> operateBtnsDict = new Dictionary<OperateType, Button>();
        private Button btnPass;
        private Button btnOut;
        private Button btnCantAfford;
        private Button btnRule;
        /// <summary>
        /// Blocks a new menu animation while one is running. The last tween callback of each
        /// direction clears it.
        /// </summary>
        private bool isSwitching = false;
        // 资源加载状态
        private bool isResLoading = false;
        /// <summary>
        /// Set when LoadRes finishes. OnEnable then re-registers the message handler directly
        /// instead of loading again.
        /// </summary>
        private bool isResReady = false;
        /// <summary>
        /// Set by OnDisable when it stops LoadRes mid-way, so the next OnEnable restarts the load.
        /// </summary>
        private bool isResLoadInterrupted = false;

        // 关卡信息
        private Text textLvInfo;
        /// <summary>
        /// Hidden in initView and shown only by RefreshTableInfo.
        /// </summary>
        private Text textWinNum;
        // 挑战次数
        private Text textPlayCnt;

        #region 牌
        /// <summary>
        /// Prefab for hand cards. It is instantiated under the hand panels by UpdateHandCards.
        /// </summary>
        private const string CARD_PREFAB = "UI/Prefabs/Common/JD/JDCardPrefab.prefab";
        /// <summary>
        /// Prefab for played cards. It is instantiated under the out-card panels by
        /// UpdateOutedCards.
        /// </summary>
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/JD/JDCardOutPrefab.prefab";
        private GameObject cardPrefab;
        private GameObject cardPrefab_M;
        private Transform cardsPanel;
        // 手上牌的位置盒子
        private Transform farmerHandCardsTran;
        private Transform landLordHandCardsTran;
        // 出牌的位置盒子
        private Transform farmerOutCardsTran;
        private Transform landLordOutCardsTran;
        // 牌的间距
        private Vector2 wideSpace = new Vector2(166, 214);
        private Vector2 narrowSpace = new Vector2(158, 214);
        #endregion

        #region 动画
        /// <summary>
        /// Robot animation states. Each is mapped to an Animator state name in dizhuStateDict.
        /// </summary>
        private enum DizhuState
        {
            Idle,
            Waiting,
            Victory,
            Defeated
        }
        /// <summary>
        /// Each value must match a state name in the robot's Animator, because UpdateDizhuState
        /// passes it straight to Animator.Play.
        /// </summary>
        private Dictionary<DizhuState, string> dizhuStateDict = new Dictionary<DizhuState, string>()
        {
            {DizhuState.Idle,"AnimR_Idle"},
            {DizhuState.Waiting,"AnimR_Waiting"},
            {DizhuState.Victory,"AnimR_Victory"},
            {DizhuState.Defeated,"AnimR_Defeated"},
        };
        private Animator dizhuAnimatior;
        #endregion

        // 头像区
        private Transform headsPanel;

        /// <summary>
        /// Shared per-table state: hand card lists by position, the selected and last played cards,
        /// and the landlord's last cards and card type.
        /// </summary>
        private CanjuTableTools tableTools;

        // 开始倒计时协程
        private Coroutine passCoroutine = null;
        // 地主出牌思考协程
        private Coroutine dizhuWaitingCoroutine = null;

        /// <summary>
        /// Unknown is not shown as a button. It tells UpdateOperateState to work out which buttons
        /// apply from the hand and the landlord's last play.
        /// </summary>
        private enum OperateType
        {
            Pass,
            OutCard,
            CantAfford,
            Unknown
        }


        /// <summary>
        /// Builds the table view: rebuilds tableTools, caches UI references, fills the level and
        /// player info, and starts loading the card prefabs. Buttons stay without listeners until
        /// LoadRes finishes.
        /// </summary>
        public override void initView()
        {
            // 移除已有的CanjuTableTools
            tableTools = GetComponent<CanjuTableTools>();
            // Any existing CanjuTableTools is destroyed and a new one is added, so no hand lists
            // or last-play state carry over from an earlier table.
            if (tableTools != null)
            {
                Destroy(tableTools);
            }
            tableTools = this.gameObject.AddComponent<CanjuTableTools>();
            tableTools.IsGameStarted = false;
            // A static back-reference that lets CanjuTableTools code reach this view.
            CanjuTableTools.canjuTable = this;

            #region UI结构
            Transform levelInfo = UITools.GetChild("levelInfo", this.transform);
            Transform bottomInfo = UITools.GetChild("bottomInfo", this.transform);
            Transform topRightBtns = UITools.GetChild("topRightBtns", this.transform);
            // The expandable button group is the "downParts" child of topRightBtns. It is shown
            // and hidden as a whole by SwitchMenuPart.
            topLeftBtnsPart = UITools.GetChild("downParts", topRightBtns).gameObject;
            btnMenu = UITools.GetChild("btnMenu", this.transform).GetComponent<Button>();
            btnRetract = topLeftBtnsPart.transform.Find("btnRetract").GetComponent<Button>();
            btnOrnament = topLeftBtnsPart.transform.Find("btnOrnament").GetComponent<Button>();
            btnExit = transform.Find("topLeftBtns/btnExit").GetComponent<Button>();
            // 设置按钮入口
            btnSetting = topLeftBtnsPart.transform.Find("btnSetting").GetComponent<Button>();
            // This order sets the stagger of the menu animations: Retract animates first on open
            // and last on close.
            btnPartList.Add(btnRetract);
            btnPartList.Add(btnOrnament);
            btnPartList.Add(btnSetting);
            btnMenu_redpoint = btnMenu.transform.Find("redpoint").gameObject;
            btnOrnament_redpoint = btnOrnament.transform.Find("redpoint").gameObject;
            btnReplay = transform.Find("topLeftBtns/btnReplay").GetComponent<Button>();
            MonoSingleton<DDZGlobleFunc>.Instance.ShowLogoImage(transform.Find("logo").gameObject);

            btnRule = UITools.GetChild("btnRule", levelInfo).GetComponent<Button>();

            // Start with the menu collapsed: only the menu button is visible.
            btnMenu.gameObject.SetActive(true);
            topLeftBtnsPart.SetActive(false);
            #endregion

            btnStart = UITools.GetChild("btnStart", this.transform).GetComponent<Button>();
            // Before a round, only the start button shows and the operate panel is hidden until
            // OnGameStart.
            btnStart.gameObject.SetActive(true);
            operatePanel = UITools.GetChild("operatePanel", this.transform);
            operatePanel.gameObject.SetActive(false);

            #region 不出,出牌
            btnPass = operatePanel.Find("btnPass").GetComponent<Button>();
            btnOut = operatePanel.Find("btnOut").GetComponent<Button>();
            btnCantAfford = operatePanel.Find("notAfford/btnNotAfford").GetComponent<Button>();
            // Keys are Pass, OutCard and CantAfford. Unknown never has a button.
            operateBtnsDict.Add(OperateType.Pass, btnPass);
            operateBtnsDict.Add(OperateType.OutCard, btnOut);
            operateBtnsDict.Add(OperateType.CantAfford, btnCantAfford);
            #endregion

            #region 头像区
            headsPanel = UITools.GetChild("headsPanel", this.transform);
            // The robot's Animator, driven through UpdateDizhuState.
            dizhuAnimatior = UITools.GetChild("CanJu_Robot", headsPanel).GetComponent<Animator>();
            UITools.GetChild("imgHead", headsPanel).GetComponent<URLRawImage>().ImgUrl = UserData.Instance.purl;
            UITools.GetChild("textUserName", headsPanel).GetComponent<Text>().text = UserData.Instance.userName;
            // Loads the current head frame and ornament, and also refreshes the red dots.
            RefreshUserHeadFrame();
            #endregion

            #region 关卡信息
            textLvInfo = UITools.GetChild("textLevelInfo", this.transform).GetComponent<Text>();
            // With CurSelLevel 3 and MaxLevelNum 10, this reads "第3/10关" with the 3 in yellow.
            // UpdateLevelInfo rebuilds the same text after each start.
            textLvInfo.text = string.Format("第<color=yellow>{0}</color>/{1}关", MonoSingleton<CanjuMgr>.Instance.CurSelLevel,
                                                        MonoSingleton<CanjuMgr>.Instance.MaxLevelNum);
            textWinNum = UITools.GetChild("textWinNumber", levelInfo).GetComponent<Text>();
            // Pass counts show only when the table is opened from a level, which happens through
            // RefreshTableInfo.
            textWinNum.gameObject.SetActive(false);
            #endregion

            #region 底部栏
            textPlayCnt = UITools.GetChild("textPlayCnt", bottomInfo).GetComponent<Text>();

            #endregion

            // Four panels: the Down and Up hands, and each side's played cards. Pivot and scale
            // differ by side in UpdateHandCards and UpdateOutedCards.
            cardsPanel = UITools.GetChild("cardsPanel", this.transform);
            farmerHandCardsTran = cardsPanel.Find("myHandCardsPanel");
            landLordHandCardsTran = cardsPanel.Find("landLordHandCardsPanel");
            farmerOutCardsTran = cardsPanel.Find("myOutCardsPanel");
            landLordOutCardsTran = cardsPanel.Find("landLordOutCardsPanel");

            // Card prefabs load asynchronously. ReadyComplete, which adds the button listeners and
            // the message handler, runs only after both have loaded.
            StartCoroutine(LoadRes());

            // May only request red-point data from the server at this point, because
            // Updateredpoint hides the dots until that data exists.
            Updateredpoint();
            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);

            // Also set again in OnGameStart.
            MonoSingleton<TableManager>.Instance.CurPlayMode = "end_game";

            // 关闭弹窗
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>(true);
        }

        /// <summary>
        /// Loads the hand-card prefab, then the out-card prefab, one after the other, waiting a
        /// frame after each. isResLoading stays true throughout, so if OnDisable stops this
        /// coroutine midway, the load is flagged as interrupted and restarted on the next OnEnable.
        /// </summary>
        IEnumerator LoadRes()
        {
            isResLoading = true;
            yield return ResourceMgr.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), pref =>
            {
                cardPrefab = pref as GameObject;
            });
            yield return null;

            yield return ResourceMgr.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject), (UnityEngine.Object pref) =>
            {
                 cardPrefab_M = pref as GameObject;
            });

            yield return null;

            // Cleared only when both loads have completed. A stopped run leaves it true for
            // OnDisable to record.
            isResLoading = false;
            ReadyComplete();
        }

        /// <summary>
        /// Runs once per completed LoadRes. It adds the button listeners and registers the "dizhu"
        /// message handler, then puts the robot into its Waiting animation.
        /// </summary>
        private void ReadyComplete()
        {
            isResReady = true;
            RegsiterButtonsEvent();
            RegisterMsgHandler();

            UpdateDizhuState(DizhuState.Waiting);   // 待机
        }

        /// <summary>
        /// UI按钮响应
        /// </summary>
        private void RegsiterButtonsEvent()
        {
            #region 功能按钮
            // Disables the menu button before opening, so repeated clicks cannot start another
            // open. The close animation's callback re-enables it.
            btnMenu.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                btnMenu.enabled = false;
                SwitchMenuPart(true);
            });
            btnRetract.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                SwitchMenuPart(false);
            });
            // Opens the decoration window only if it is not already open. The setting and rule
            // buttons below follow the same pattern.
            btnOrnament.onClick.AddListener(delegate ()
            {
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIDecorationInGameView>())
                {
                    SoundMgr.Instance.PlayVoice("effect_btn_click");
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDecorationInGameView>();
                }
            });
            // Only sends the request. The table changes when the server answers with
            // "endgame_start", handled in OnGameStart.
            btnStart.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // 发起开始游戏协议
                MonoSingleton<CanjuMgr>.Instance.SendReqStartGame();

            });
            btnExit.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                ExitGame();
            });
            btnRule.onClick.AddListener(delegate ()
            {
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UICanjuRule>())
                {
                    SoundMgr.Instance.PlayVoice("effect_btn_click");
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICanjuRule>();
                }
            });
            btnSetting.onClick.AddListener(delegate ()
            {
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISettingView>())
                {
                    SoundMgr.Instance.PlayVoice("effect_btn_click");
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
                }
            });
            // Disabled immediately to block repeat clicks until OnGameStart enables it again.
            btnReplay.onClick.AddListener(delegate ()
            {
                btnReplay.enabled = false;
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                Replay();
            });
            #endregion

            #region 玩家操作按钮
            // 要不起
            btnPass.onClick.AddListener(delegate ()
            {
                // 语音播放
                string audio = TableVoiceHelper.YaoBuQi(MonoSingleton<JingdianManager>.Instance.myGender, true, tableTools.landlordLastOutCards, true);
                // The voice helper may return null when no line applies, so playback is skipped in
                // that case.
                if (audio != null)
                {
                    SoundMgr.Instance.PlayVoice(audio);
                }

                operatePanel.gameObject.SetActive(false);
                // An empty card list is how a pass is sent. OnOutCardHandle then moves no cards
                // from the hand.
                SendMsgOutCard(new List<int>());

                // 更新托管状态
                EventCenter.Instance.SendEvent(GameEventDefine.GameEventDefine.NewMyChosenState);
            });
            // 出牌
            btnOut.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // Returns the ServerNum values of the cards selected in the Down hand.
                List<int> cards = tableTools.GetSelectedCards();    // 获取当前玩家选中的牌
                // An empty selection is rejected with a tip and nothing is sent.
                if (cards.Count == 0)
                {
                    GameCommon.ShowTips("请选择牌型");
                    return;
                }
                int cardsType = 0;
                int left = 0;
                int right = 0;
                // Only the card type is used here. The left and right outputs are not read.
                cardsType = DDZJDCardHelper.GetCardType(cards, out left, out right);    // 计算出的牌型
                // Checks the selection against the landlord's last play. When the landlord has not
                // played, landlordLastOutCards is empty (ClearTable resets it), which counts as a
                // free lead.
                if (!DDZJDCardHelper.CanSend(cards, tableTools.landlordLastOutCards, cardsType, tableTools.landlordLastOutCardsType))
                {
                    GameCommon.ShowTips("出牌的牌型不符合规则");
                    // 取消所有选中的牌
                    foreach (PokerCard card in tableTools.handCards[CanjuMgr.PlayerPos.Down])
                    {
                        // On a rejected play, every card in the Down hand is deselected so the
                        // player starts a fresh choice.
                        card.cardClickable.SetSelected(false);
                    }
                    return;
                }
                SendMsgOutCard(cards);
            });
            // Passes at once with no delay. ExecutePass also stops the pending 3-second auto-pass
            // countdown, so only one pass is sent.
            btnCantAfford.onClick.AddListener(delegate ()
            {
                StartCoroutine(ExecutePass(0));
                EventCenter.Instance.SendEvent(GameEventDefine.GameEventDefine.NewMyChosenState);
            });
            #endregion

        }

        /// <summary>
        /// 发送自身的出牌信息
        /// </summary>
        /// <param name="outcards">出牌</param>
        private void SendMsgOutCard(List<int> outcards)
        {
            // The old list is emptied, then replaced. OnOutCardHandle reads curOutCards when the
            // server reply arrives to know which cards to take from the hand and show as played.
            tableTools.curOutCards.Clear();
            tableTools.curOutCards = outcards;

            // 停止地主等待动画协程
            if (dizhuWaitingCoroutine != null)
            {
                // The player has acted, so the robot must not switch to its Waiting animation 2
                // seconds later.
                StopCoroutine(dizhuWaitingCoroutine);
                dizhuWaitingCoroutine = null;
            }

            // Whole seconds since the round started. For example, with StartTime 100 (set in
            // OnGameStart) and Time.time 125.7, PlayTime is 125 - 100 = 25.
            CanjuTableTools.PlayTime = (int)Time.time - CanjuTableTools.StartTime;

            // The reply comes back under the same "dizhu" module and "endgame_card" action, and
            // HandleCanjuMsg routes it to OnOutCardHandle.
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage<EndgameCardSendVo>("dizhu", "endgame_card");
            EndgameCardSendVo sendVo = baseSendPackage.@params as EndgameCardSendVo;
            sendVo.cards = outcards;

            // 出牌计时
            sendVo.seconds = CanjuTableTools.PlayTime;

            QMsgService.Instance.SendMsg(baseSendPackage);
        }

        /// <summary>
        /// Builds and sends the same "endgame_card" packet as SendMsgOutCard, but only after a
        /// 1-second wait. It does not touch curOutCards or the robot waiting coroutine.
        /// </summary>
        IEnumerator RealSendMsgOutCard(List<int> outcards)
        {
            yield return new WaitForSeconds(1);

            CanjuTableTools.PlayTime = (int)Time.time - CanjuTableTools.StartTime;

            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage<EndgameCardSendVo>("dizhu", "endgame_card");
            EndgameCardSendVo sendVo = baseSendPackage.@params as EndgameCardSendVo;
            sendVo.cards = outcards;

            // 出牌计时
            sendVo.seconds = CanjuTableTools.PlayTime;

            QMsgService.Instance.SendMsg(baseSendPackage);
        }

        /// <summary>
        /// Called from OnEnable. Each registration is undone in UnRegisterEventHandler from
        /// OnDisable, so the pair must stay in step.
        /// </summary>
        private void RegisterEventHandler()
        {
            // 一局开始
            EventCenter.Instance.Register(GameEventDefine.GameEventDefine.NewStartLevel, ResetTable);
            // 更新我的头像框
            EventCenter.Instance.Register(GameEventDefine.GameEventDefine.NewChangedHeadFrame, RefreshUserHeadFrame);
            // A bag update re-evaluates the red dots.
            EventCenter.Instance.Register(GameEventDefine.GameEventDefine.NewBagUpdate, Updateredpoint);
        }

        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(GameEventDefine.GameEventDefine.NewStartLevel, ResetTable);
            EventCenter.Instance.Unregister(GameEventDefine.GameEventDefine.NewChangedHeadFrame, RefreshUserHeadFrame);
            EventCenter.Instance.Unregister(GameEventDefine.GameEventDefine.NewBagUpdate, Updateredpoint);
        }

        /// <summary>
        /// Registered in ReadyComplete, after resources load, and again in OnEnable; removed in OnDisable.
        /// </summary>
        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", HandleCanjuMsg);
        }

        private void UnRegisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", HandleCanjuMsg);
        }

        /// <summary>
        /// Routes server replies by action name. Any other action under "dizhu" is ignored here.
        /// </summary>
        private void HandleCanjuMsg(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "endgame_start":
                    OnGameStart(netpackage.registerObj);
                    break;
                case "endgame_card":
                    OnOutCardHandle(netpackage.registerObj);
                    break;
            }
        }

        /// <summary>
        /// 开始游戏
        /// </summary>
        private void OnGameStart(object netmsg)
        {
            // ClearTable stops every coroutine first, including a pending auto-pass or robot reply
            // from the previous round, before the new deal is laid out.
            ClearTable();
            tableTools.Clear();

            btnStart.gameObject.SetActive(false);
            // Replay becomes usable once a round is actually running.
            btnReplay.enabled = true;

            // The reply is cast to EndgameStartRecvResultPackage. Its result carries the counts
            // and both hands.
            EndgameStartRecvResult result = (netmsg as EndgameStartRecvResultPackage).result;
            // 总挑战次数
            CanjuTableTools.PlayCount = result.challengeCount;
            // UpdatePlayCount shows "已通关" instead of the count when the selected level is below
            // CurLevelId.
            UpdatePlayCount(CanjuTableTools.PlayCount);
            // 通关人数
            winPlayerCount = result.clearGamerCount;
            UpdateWinCount(result.clearGamerCount);
            // 更新关卡信息
            UpdateLevelInfo();

            #region 发牌
            // Copies of the dealt hands are kept in static fields, separate from the lists used
            // for the on-screen cards.
            CanjuTableTools.farmerOriCards = new List<int>(result.farmerCards);
            CanjuTableTools.landlordOriCards = new List<int>(result.landlordCards);
            // Farmer cards are dealt face-up and clickable at full scale. Landlord cards are dealt
            // at 0.6 scale without touch handling.
            UpdateHandCards(CanjuMgr.PlayerPos.Down, result.farmerCards);
            UpdateHandCards(CanjuMgr.PlayerPos.Up, result.landlordCards);
            SoundMgr.Instance.PlayVoice("mopai");
            #endregion

            #region 出牌按钮
            // The player leads first, so only the play button is offered and no pass is allowed.
            List<OperateType> operates = new List<OperateType>();
            operates.Add(OperateType.OutCard);
            UpdateOperateState(operates);
            #endregion

            // The round timer starts now, and SendMsgOutCard measures PlayTime from it.
            CanjuTableTools.StartTime = (int)Time.time;
            CanjuTableTools.PlayTime = 0;
            // Marks the round as running, after the cards are dealt.
            tableTools.IsGameStarted = true;
            UpdateDizhuState(DizhuState.Idle);  // 挑战开始，出牌待机状态
            MonoSingleton<TableManager>.Instance.CurPlayMode = "end_game";
            // Clears the lobby's new-user auto-go-to-table flag once a round starts.
            MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
        }

        /// <summary>
        /// 处理出牌结果
        /// </summary>
        /// <param name="netmsg">出牌协议</param>
        private void OnOutCardHandle(object netmsg)
        {
            // 有选择出牌，把选择的牌从被放到打出的牌中
            if (tableTools.curOutCards.Count > 0)
            {
                // Removes the cards the player just played from the Down hand, then shows them in
                // the farmer's out panel. This is skipped on a pass, where curOutCards is empty.
                UpdateHandCards(CanjuMgr.PlayerPos.Down, tableTools.curOutCards, true);
                operatePanel.gameObject.SetActive(false);

                UpdateOutedCards(CanjuMgr.PlayerPos.Down, tableTools.curOutCards);
            }

            // The robot's reply is applied in a coroutine so it can be delayed. ClearTable and
            // OnDisable can stop it, since both call StopAllCoroutines.
            StartCoroutine(HandleRobotOutCard(netmsg));
        }

        /// <summary>
        /// A null state counts as 1 (keep playing): the robot's cards appear after 1 second and the
        /// player's buttons are recomputed. Any other state is shown at once and ends the round: 2
        /// is a win, and every other value is a loss. For example, with state 2 there is no wait,
        /// IsWin becomes true, and the settlement window opens.
        /// </summary>
        IEnumerator HandleRobotOutCard(object netmsg)
        {
            EndgameCardRecvResult msg = (netmsg as EndgameCardRecvResultPackage).result;
            // With no result, nothing is shown and the player's buttons are not updated.
            if (msg == null)
            {
                yield break;
            }

            int state = 1;
            if (msg.state != null)
            {
                state = (int)msg.state;
            }

            // For example, state 1 gives a 1-second pause before the robot plays. State 2 or 3
            // gives 0 seconds.
            int time = (state == 1) ? 1 : 0;
            yield return new WaitForSeconds(time);

            // Removes the robot's played cards from its hand and shows them in the landlord's out
            // panel. An empty list only clears that panel.
            UpdateHandCards(CanjuMgr.PlayerPos.Up, msg.robotCards, true);
            UpdateOutedCards(CanjuMgr.PlayerPos.Up, msg.robotCards);

            // Stored for the player's next turn, where CanSend and Tips compare against it.
            tableTools.landlordLastOutCards = msg.robotCards;
            // 所出牌型
            int left = 0;
            int right = 0;
            tableTools.landlordLastOutCardsType = DDZJDCardHelper.GetCardType(msg.robotCards, out left, out right);
            // An empty robot play means the landlord could not beat the player's cards. This plays
            // a fixed voice line and the Defeated animation.
            if (msg.robotCards.Count == 0)
            {
                SoundMgr.Instance.PlayVoice("table_voice_male_follow_yaobuqi-3");
                UpdateDizhuState(DizhuState.Defeated);
            }
            // The server's rank is stored as a float in CanjuTableTools.Surpass.
            CanjuTableTools.Surpass = (float)msg.rank;

            // The game continues. Unknown makes UpdateOperateState choose the buttons from the
            // hand and the robot's last play.
            if (state == 1)
            {
                // 状态正常，轮庄
                List<OperateType> operates = new List<OperateType>();
                operates.Add(OperateType.Unknown);
                UpdateOperateState(operates);   // 具体逻辑需要结合出牌情况来判断
            }
            else
            {
                // Only state 2 is a win. Any other value reaching this branch is a loss.
                CanjuTableTools.IsWin = (state == 2);
                // 通关
                if (CanjuTableTools.IsWin && MonoSingleton<CanjuMgr>.Instance.CurLevelId == MonoSingleton<CanjuMgr>.Instance.CurSelLevel)
                {
                    UpdateWinCount(winPlayerCount + 1);
                }

                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICanjuJiesuan>();
            }
        }

        /// <summary>
        /// 更新手牌
        /// </summary>
        /// <param name="pPos">玩家的位置</param>
        /// <param name="cards">牌</param>
        /// <param name="isOut">是否出牌</param>
        private void UpdateHandCards(CanjuMgr.PlayerPos pPos, List<int> cards, bool isOut = false)
        {
            List<PokerCard> myCardList = tableTools.handCards[pPos];

            if (isOut)
            {
                List<PokerCard> outCards = new List<PokerCard>();
                if (pPos == 0)
                {
                    for (int i = 0; i < myCardList.Count; i++)
                    {
                        PokerCard card = myCardList[i];
                        // Matching is by value, so every hand card whose ServerNum appears
                        // anywhere in cards is removed.
                        if (cards.Contains(card.cardInfo.ServerNum))
                        {
                            outCards.Add(card);
                        }
                    }
                }
                else if (pPos == CanjuMgr.PlayerPos.Up)
                {
                    for (int i = 0; i < myCardList.Count; i++)
                    {
                        PokerCard card = myCardList[i];
                        if (cards.Contains(card.cardInfo.ServerNum))
                        {
                            outCards.Add(card);
                        }
                    }
                }

                // Cards are collected first and removed afterwards, so myCardList is never changed
                // while the loops above iterate over it.
                foreach (PokerCard bgCard in outCards)
                {
                    myCardList.Remove(bgCard);
                    Destroy(bgCard.gameObject);
                }

                return;
            }

            // The farmer hand uses full scale and the landlord hand uses 0.6, which also shrinks
            // the spacing used to size the panel.
            float scale = (pPos == 0) ? 1 : 0.6f;

            Transform myCardSpacePanel = (pPos == 0) ? farmerHandCardsTran : landLordHandCardsTran;
            int allCardsCnt = cards.Count;
            float spacing = 166f * scale;
            // Panel width grows with card count. For 10 farmer cards, spacing is 166 and width is
            // 10 * 166 * 0.35 + 166 = 747. For 10 landlord cards, spacing is 99.6 and width is
            // 348.6 + 99.6 = 448.2.
            float size = allCardsCnt * spacing * 0.35f + spacing;
            myCardSpacePanel.GetComponent<RectTransform>().sizeDelta = new Vector2(size, 100);
            // 发牌动画结束时的间距
            float resetSpacing = -100f;

            #region 实例化牌

            List<CardInfo> cardInfo = new List<CardInfo>();
            for (int i = 0; i < cards.Count; i++)
            {
                cardInfo.Add(new CardInfo(cards[i]));
            }
            // Cards are sorted before they are instantiated, so the on-screen order and SortIndex
            // follow CardCommon's sort, not the server's order.
            cardInfo = CardCommon.GetCardListSorted(cardInfo);

            // Farmer cards get a left pivot, a clickable component and touch events, and SortIndex
            // records each card's position after sorting.
            if (pPos == 0)
            {
                for (int i = 0; i < cardInfo.Count; i++)
                {
                    #region 实例化
                    GameObject go = GameObject.Instantiate(cardPrefab, farmerHandCardsTran);
                    go.transform.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
                    PokerCard card = go.AddComponent<PokerCard>();
                    card.cardClickable = go.AddComponent<JDCardEndgameClickable>();
                    card.cardInfo = cardInfo[i];
                    card.cardClickable.SetCardInfoByNum(cardInfo[i].ServerNum);
                    card.cardClickable.SetZhaShow(false);
                    card.cardClickable.SetDizhuShow(false);
                    card.RegisterTouchEvent();
                    card.SortIndex = i;
                    myCardList.Add(card);
                    #endregion
                }
            }
            else if (pPos == CanjuMgr.PlayerPos.Up)
            {
                // The landlord hand settles at a tighter -130 overlap, against -100 for the
                // farmer, and its cards are right-pivoted and not touch-enabled.
                resetSpacing = -130f;
                for (int i = 0, count = cardInfo.Count; i < count; i++)
                {
                    #region 实例化
                    GameObject go = GameObject.Instantiate(cardPrefab, landLordHandCardsTran);
                    go.transform.GetComponent<RectTransform>().pivot = new Vector2(1, 0.5f);
                    PokerCard card = go.AddComponent<PokerCard>();
                    card.cardClickable = go.AddComponent<JDCardEndgameClickable>();
                    card.cardInfo = cardInfo[i];
                    card.cardClickable.SetCardInfoByNum(cardInfo[i].ServerNum);
                    card.cardClickable.SetZhaShow(false);
                    // reset
                    card.transform.localScale = new Vector3(scale, scale, scale);
                    myCardList.Add(card);
                    #endregion
                }
            }

            #endregion

            #region 发牌
            // The layout spacing jumps to -166, a stronger overlap than either final value, then
            // tweens out to resetSpacing over 0.5 seconds with OutBack. This produces the fan-out
            // deal animation.
            HorizontalLayoutGroup myCardsGroup = myCardSpacePanel.GetComponent<HorizontalLayoutGroup>();
            myCardsGroup.spacing = -166f;
            DOTween.To(() => myCardsGroup.spacing, x => myCardsGroup.spacing = x, resetSpacing, 0.5f).SetEase(Ease.OutBack);
            #endregion
        }

        /// <summary>
        /// 更新出的牌
        /// </summary>
        /// <param name="pPos">玩家的位置</param>
        /// <param name="cards">牌</param>
        private void UpdateOutedCards(CanjuMgr.PlayerPos pPos, List<int> cards)
        {
            // When pPos is 0 the farmer's out panel is used. Any other position uses the
            // landlord's.
            Transform outCardSpacePanel = (pPos == 0) ? farmerOutCardsTran : landLordOutCardsTran;

            #region 清空当方出的牌
            // Children are destroyed from the last index down.
            for (int i = outCardSpacePanel.childCount - 1; i >= 0; i--)
            {
                Destroy(outCardSpacePanel.GetChild(i).gameObject);
            }
            #endregion

            int allCardsCnt = cards.Count;
            float spacing = 84f;
            // For 5 cards the width is 5 * 84 * 0.35 + 84 = 231.
            float size = allCardsCnt * spacing * 0.35f + spacing;
            outCardSpacePanel.GetComponent<RectTransform>().sizeDelta = new Vector2(size, 100);

            // Farmer cards are left-pivoted and landlord cards right-pivoted, matching the pivots
            // of the two hands.
            Vector2 cardPivot = new Vector2(0, 0.5f);
            if (pPos == CanjuMgr.PlayerPos.Up)
            {
                cardPivot = new Vector2(1, 0.5f);
            }

            for (int i = 0; i < allCardsCnt; i++)
            {
                #region 出牌实例化
                GameObject go = GameObject.Instantiate(cardPrefab_M, outCardSpacePanel);
                go.transform.GetComponent<RectTransform>().pivot = cardPivot;
                go.transform.LocalNormalize();
                JDCardEndComponent card = go.AddComponent<JDCardEndComponent>();
                card.SetCardInfoByServerNum(cards[i], false);
                card.SetDizhuShow(false);
                card.SetGrayShow(false);
                #endregion
            }

            #region 播放出牌的语音
            int left = 0;
            int right = 0;
            // The card type is worked out here only to pick the voice line.
            int cardsType = DDZJDCardHelper.GetCardType(cards, out left, out right);
            string audio = TableVoiceHelper.ChuPai(MonoSingleton<JingdianManager>.Instance.myGender, cards, cardsType);
            if (audio != null)
            {
                SoundMgr.Instance.PlayVoice(audio);
            }
            #endregion
        }

        /// <summary>
        /// Sends a pass after waittime seconds. It is used with 3 seconds for the automatic pass
        /// when the player can't beat the landlord, and with 0 from the can't-afford button.
        /// </summary>
        IEnumerator ExecutePass(float waittime, bool isAutoPass = false)
        {
            // 倒计时结束，自动执行不出
            yield return new WaitForSeconds(waittime);

            // 执行完成，倒计时停止
            if (passCoroutine != null)
            {
                // When the can't-afford button triggers this, the pending 3-second countdown is
                // stopped, so the pass is not sent a second time.
                StopCoroutine(passCoroutine);
                passCoroutine = null;
            }

            string audio = TableVoiceHelper.YaoBuQi(MonoSingleton<JingdianManager>.Instance.myGender, true, tableTools.landlordLastOutCards, true);
            if (audio != null)
            {
                SoundMgr.Instance.PlayVoice(audio);
            }

            // 更新托管状态
            EventCenter.Instance.SendEvent(GameEventDefine.GameEventDefine.NewMyChosenState);

            // Hides the buttons, then sends an empty play, the same way the pass button does.
            operatePanel.gameObject.SetActive(false);
            SendMsgOutCard(new List<int>());
        }

        #region 头像框
        // 刷新玩家头像
        private void RefreshUserHeadFrame()
        {
            DecorationRewardData rewardData;
            // 获取头像框
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow((int)DecorationType.HeadFrame, out rewardData);
            LoadItemPicFromLocalOrWebForLobby(headsPanel.gameObject, rewardData);

            URLRawImage decorationGuajian = UITools.GetChild("rawImg_head_decoration", headsPanel).GetComponent<URLRawImage>();
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(decorationGuajian);
            Updateredpoint();
        }

        // 展示对应素材
        void LoadItemPicFromLocalOrWebForLobby(GameObject rewardGO, DecorationRewardData rewardData)
        {
            Transform rawExpFrame = UITools.GetChild("rawImg_head_frame", rewardGO.transform);
            Transform spExpFrame = UITools.GetChild("img_head_frame", rewardGO.transform);
            GameCommon.ShowPlayerHeadFrame(rawExpFrame.gameObject, spExpFrame.gameObject, rewardData.kindId, rewardData.picUrl, ImageSizeType.NativeSize);
        }
        #endregion

        /// <summary>
        /// 重置桌面
        /// </summary>
        private void ResetTable()
        {
            ClearTable();
            tableTools.Clear();

            btnStart.gameObject.SetActive(true);
            btnReplay.enabled = false;
            operatePanel.gameObject.SetActive(false);
        }

        // 刷新关卡开始界面的信息
        public void RefreshTableInfo(object tableInfo)
        {
            CanjuTableInfo result = tableInfo as CanjuTableInfo;

            // 标明是点击关卡来的, 有winnum, 显示通关人数
            textWinNum.gameObject.SetActive(true);

            // Also stored, so a later win can display this value plus one.
            winPlayerCount = result.clearGamerCount;
            UpdateWinCount(result.clearGamerCount);

            // 更新挑战次数
            CanjuTableTools.PlayCount = result.challengeCount;
            UpdatePlayCount(result.challengeCount);
        }

        private void UpdateWinCount(int winCount)
        {
            textWinNum.text = string.Format("已有<color=yellow>{0}</color>位玩家通过此关", winCount);
        }

        #region 关卡信息刷新
        /// <summary>
        /// When the selected level is below CurLevelId, the level counts as cleared. For example,
        /// with CurLevelId 5 and CurSelLevel 3 it shows "已通关". With CurSelLevel 5 it shows
        /// "挑战&lt;cnt&gt;次".
        /// </summary>
        public void UpdatePlayCount(int cnt)
        {
            if (MonoSingleton<CanjuMgr>.Instance.CurSelLevel < MonoSingleton<CanjuMgr>.Instance.CurLevelId)
            {
                textPlayCnt.text = "已通关";
                return;
            }
            textPlayCnt.text = string.Format("挑战<color=yellow>{0}</color>次", cnt);
        }

        public void UpdateLevelInfo()
        {
            textLvInfo.text = string.Format("第<color=yellow>{0}</color>/{1}关", MonoSingleton<CanjuMgr>.Instance.CurSelLevel,
                                                       MonoSingleton<CanjuMgr>.Instance.MaxLevelNum);
        }
        #endregion

        #region 操作  
        /// <summary>
        /// 更新按钮状态
        /// </summary>
        /// <param name="operates">按钮列表</param>
        private void UpdateOperateState(List<OperateType> operates)
        {
            // 判断能否打出手牌
            if (operates[0] == OperateType.Unknown)
            {
                #region 计算可操作的按钮
                // Empties the caller's list before the computed list replaces the local reference.
                operates.Clear();
                // 判断能否压得住对方的出牌
                if (tableTools.landlordLastOutCards.Count == 0)
                {
                    // The landlord passed or has not played, so the player must lead and no pass
                    // is offered.
                    operates = new List<OperateType> { OperateType.OutCard };
                }
                else
                {
                    // Tips works on ServerNum values, so the Down hand's PokerCards are converted
                    // to ints first.
                    List<PokerCard> CardList = tableTools.handCards[CanjuMgr.PlayerPos.Down];
                    List<int> handCards = new List<int>();
                    for (int i = 0; i < CardList.Count; i++)
                    {
                        handCards.Add(CardList[i].cardInfo.ServerNum);
                    }
                    // 计算能否压住对方所出牌
                    List<List<int>> canOut = DDZJDCardHelper.Tips(handCards, tableTools.landlordLastOutCards, tableTools.landlordLastOutCardsType);
                    if (canOut.Count > 0)
                    {
                        // The player can beat the last play, so both pass and play are offered.
                        operates = new List<OperateType> { OperateType.Pass, OperateType.OutCard };
                    }
                    else
                    {
                        operates = new List<OperateType> { OperateType.CantAfford };
                    }
                }
                #endregion
            }
            #region 更新按钮可见性
            // The panel is shown first, then each button is set, so only the chosen buttons end up
            // visible.
            operatePanel.gameObject.SetActive(true);
            foreach (OperateType t in operateBtnsDict.Keys)
            {
                // The can't-afford button sits under its own parent node, and that parent is what
                // gets shown or hidden.
                if (t == OperateType.CantAfford)
                {
                    // 此时隐藏的是父节点
                    operateBtnsDict[t].transform.parent.gameObject.SetActive(operates.Contains(t));
                    continue;
                }
                operateBtnsDict[t].gameObject.SetActive(operates.Contains(t));
            }
            #endregion

            // 清理自己打出的牌
            ClearMyOutedCards();

            // 要不起，3s中倒计时
            if (operates.Contains(OperateType.CantAfford))
            {
                // The handle is kept so that pressing can't-afford, or ExecutePass itself, can
                // stop this 3-second automatic pass.
                passCoroutine = StartCoroutine(ExecutePass(3, true));
            }

            if (operates.Contains(OperateType.OutCard))
            {
                // Restarts the timer whenever the player can play. If the player has not acted
                // within 2 seconds, the robot switches to Waiting, and SendMsgOutCard cancels this
                // timer when the player plays.
                if (dizhuWaitingCoroutine != null)
                {
                    StopCoroutine(dizhuWaitingCoroutine);
                    dizhuWaitingCoroutine = null;
                }
                dizhuWaitingCoroutine = StartCoroutine(DizhuWaiting());
            }
        }

        /// <summary>
        /// 清理自己打出的牌
        /// </summary>
        private void ClearMyOutedCards()
        {
            // Children are destroyed from the last index down.
            for (int i = farmerOutCardsTran.childCount - 1; i >= 0; i--)
            {
                Destroy(farmerOutCardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// 打开收起牌局菜单
        /// </summary>
        /// <param name="isOpen">打开收起</param>
        private void SwitchMenuPart(bool isOpen)
        {
            // A click during a running animation is ignored.
            if (isSwitching)
            {
                return;
            }
            isSwitching = true;
            float fadeTime = 0.17f;
            float ScaleTime = 0.2f;
            if (isOpen)
            {
                #region 展开动画
                // Opening the menu runs a short timeline. The menu button fades out over 0.17s.
                // The panel grows from 0 height to 1.05 over 0.2s, then settles to 1 over 0.08s.
                // Each button overshoots and settles 0.05s after the one before. With three
                // buttons, the last settle starts at 0.17 + 0.2 + 0.1 = 0.47s and ends at 0.55s.
                topLeftBtnsPart.transform.localScale = new Vector3(1, 0, 1);
                btnMenu.transform.GetComponent<Image>().DOFade(0, fadeTime).onComplete += delegate ()
                {
                    btnMenu.gameObject.SetActive(false);
                    topLeftBtnsPart.SetActive(true);
                    // 重置拆分按钮大小为0.2
                    for (int i = 0; i < btnPartList.Count; i++)
                    {
                        // The buttons start small at 0.2 each time the panel becomes active, so
                        // the scale-up tweens start from there.
                        btnPartList[i].transform.localScale = new Vector3(0.2f, 0.2f, 1);
                    }
                };

                topLeftBtnsPart.transform.GetComponent<Image>().DOFade(1, 0.12f).SetDelay(fadeTime);
                topLeftBtnsPart.transform.DOScaleY(1.05f, ScaleTime).SetDelay(fadeTime);
                topLeftBtnsPart.transform.DOScaleY(1, 0.08f).SetDelay(fadeTime + ScaleTime);

                for (int i = 0; i < btnPartList.Count; i++)
                {
                    float delyPerBtn = i * 0.05f;
                    btnPartList[i].transform.DOScale(new Vector3(1.05f, 1.05f, 1), ScaleTime).SetDelay(fadeTime + delyPerBtn);
                    Tweener tempTweener = btnPartList[i].transform.DOScale(new Vector3(1, 1, 1), 0.08f).SetDelay(fadeTime + ScaleTime + delyPerBtn);
                    // Only the last button's final tween completes the open. It re-enables the
                    // press animators, which were disabled when the menu was last closed, and
                    // clears isSwitching.
                    if (i == btnPartList.Count - 1)
                    {
                        tempTweener.OnComplete(() =>
                        {
                            // 恢复按钮的按下动画
                            for (int j = 0; j < btnPartList.Count; j++)
                            {
                                btnPartList[j].transform.GetComponent<Animator>().enabled = true;
                            }
                            isSwitching = false;
                        });
                    }
                }
                #endregion
            }
            else
            {
                #region 收起动画
                // Closing fades and collapses the panel and shrinks the buttons from last to
                // first. With three buttons the delays are 0, 0.05 and 0.1s.
                topLeftBtnsPart.transform.GetComponent<Image>().DOFade(0, fadeTime);
                topLeftBtnsPart.transform.DOScaleY(0, ScaleTime);
                for (int i = btnPartList.Count - 1; i >= 0; i--)
                {
                    // 关闭带有按下特效的按钮
                    btnPartList[i].transform.GetComponent<Animator>().enabled = false;
                    float delyPerBtn = (btnPartList.Count - 1 - i) * 0.05f;
                    btnPartList[i].transform.DOScale(new Vector3(0, 0, 1), 0.08f).SetDelay(delyPerBtn);
                }
                // The menu button fades back in after a 0.2s delay and finishes at 0.37s. Its
                // callback hides the panel, resets the button scales to 1 and clears isSwitching.
                btnMenu.transform.GetComponent<Image>().DOFade(1, fadeTime).SetDelay(ScaleTime).OnComplete(() =>
                {
                    btnMenu.gameObject.SetActive(true);
                    // Re-enables the clicks disabled in the btnMenu listener.
                    btnMenu.enabled = true;
                    topLeftBtnsPart.SetActive(false);
                    // 重置拆分按钮大小为1
                    for (int i = 0; i < btnPartList.Count; i++)
                    {
                        btnPartList[i].transform.localScale = new Vector3(1, 1, 1);
                    }
                    isSwitching = false;
                });
                #endregion
            }
        }
        #endregion

        /// <summary>
        /// 清除牌局
        /// </summary>
        public void ClearTable()
        {
            this.StopAllCoroutines();

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICanjuJiesuan>(true);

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

        /// <summary>
        /// 退出游戏
        /// </summary>
        private void ExitGame()
        {
            // Leaves the table through CanjuTableTools.BackToLevelSelectWindow.
            CanjuTableTools.BackToLevelSelectWindow();
        }

        /// <summary>
        /// 再来一局
        /// </summary>
        private void Replay()
        {
            // Stops pending coroutines so nothing from the current round fires after the restart
            // request. The new deal arrives with "endgame_start".
            StopAllCoroutines();
            UpdateDizhuState(DizhuState.Idle);
            MonoSingleton<CanjuMgr>.Instance.SendReqStartGame();
        }

        /// <summary>
        /// Calling Animator.Update(0) right after Play applies the new state in the same frame.
        /// </summary>
        private void UpdateDizhuState(DizhuState state)
        {
            dizhuAnimatior.Play(dizhuStateDict[state]);
            dizhuAnimatior.Update(0);
        }

        /// <summary>
        /// Switches the robot to Waiting after 2 seconds unless it is stopped first, by
        /// SendMsgOutCard, a restart in UpdateOperateState, or StopAllCoroutines.
        /// </summary>
        IEnumerator DizhuWaiting()
        {
            yield return new WaitForSeconds(2);
            UpdateDizhuState(DizhuState.Waiting);
        }

        /// <summary>
        /// Re-adds the event handlers. The message handler is registered only if the prefabs are
        /// ready. If the load was cut off by a disable, it restarts instead, and ReadyComplete
        /// registers the handler when the load finishes.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            if (isResReady)
            {
                RegisterMsgHandler();
            }
            else if (isResLoadInterrupted)
            {
                // Cleared before the restart, so a second enable does not start a second load.
                isResLoadInterrupted = false;
                StartCoroutine(LoadRes());
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>(true);
        }

        /// <summary>
        /// Stops all coroutines, removes the handlers, switches the background music to the hall
        /// track and announces that the table is closing.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            this.StopAllCoroutines();
            // True only when LoadRes was stopped mid-way. For example, a disable during the second
            // prefab load leaves isResLoading true, so it is recorded here.
            isResLoadInterrupted = isResLoading;

            UnRegisterEventHandler();
            UnRegisterMsgHandler();

            SoundMgr.Instance.PlayBGAudio("bgm_hall", false, true);

            EventCenter.Instance.SendEvent(GameEventDefine.GameEventDefine.ClosingCurrentTable);
        }

        /// <summary>
        /// Hides both dots first. If no decoration red-point data exists yet, it requests it and
        /// returns, so the dots stay hidden until a later call finds the data. Otherwise both dots
        /// show when decorationCount is above zero.
        /// </summary>
        private void Updateredpoint()
        {
            btnMenu_redpoint.SetActive(false);
            btnOrnament_redpoint.SetActive(false);
            // 等待服务器回调
            if (MonoSingleton<RedPointMgr>.Instance.decorationRedInfo == null)
            {
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("decoration");
                return;
            }
            else
            {
                btnMenu_redpoint.SetActive(MonoSingleton<RedPointMgr>.Instance.decorationCount > 0);
                btnOrnament_redpoint.SetActive(MonoSingleton<RedPointMgr>.Instance.decorationCount > 0);
            }
        }
    }
}
