/*
 * Drives the team-up screen for the guan egg mode as a state machine. Each TeamupState set through
 * the State setter shows or hides the entry buttons, the team-number input, the return button and
 * the team info panel. Most button handlers only send requests through GuanEggTeamupMgr. The
 * screen's state then moves when EventCenter events such as team join, single match and team leave
 * arrive, or when outside code calls Matching, Playing or BackToTeam. While the panel is visible,
 * UpdateTeamInfo reads GuanEggTeamupMgr.currTeamInfo and redraws the two player slots and the
 * operation buttons.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZGuanEggTeamupComponent : DDZMonoBehaviour
    {
        /// <summary>
        /// Screens the component can show. NONE is the zero value, so it is the state before Awake
        /// runs. SetState handles it only through its default branch, which leaves the table.
        /// </summary>
        public enum TeamupState
        {
            NONE,
            ENTRY,
            SINGLEMODE,
            TEAMMODE,
            JOINTEAM,
            OPENINPUT,
            MATCHING,
            PLAYING,
        }
        /// <summary>
        /// Backing field. It is written only inside SetState, so it always matches the layout that
        /// was last applied.
        /// </summary>
        private TeamupState state;
        public TeamupState State
        {
            get { return state; }
            // Setting the current value again does nothing, so a repeat event cannot redraw the
            // screen through the setter. Handlers that need a redraw in the same state call
            // UpdateTeamInfo directly instead.
            set
            {
                if (state != value) SetState(value);
            }
        }

        // 外层
        private GameObject objBtns;

        private Button btnSingleMode;
        private Button btnTeamMode;
        private Button btnCreateTeam;
        private Button btnJoinTeam;

        // 队伍信息
        private GameObject objPanel;
        private GameObject objLeftPlayer;
        private GuanEggTeamPlayerComponent leftPlayer;
        private GameObject objRightPlayer;
        private GuanEggTeamPlayerComponent rightPlayer;

        private GameObject objMatching;
        private Text txtMatchingCountDown;

        private GameObject objOperate;
        private Button btnChangeTeam;
        private Button btnReady;
        private Button btnUnready;
        private Button btnStart;

        private GameObject objTeamNumber;
        private UIHyperlinkText txtTeamNumber;
        private Button btnCopyTeamNumber;

        // 输队伍号
        private GameObject objInputTeamNum;
        private Button btnCloseInput;
        private InputField inputTeamNum;
        private Button btnClearInput;
        private Button btnJoinInput;

        // 返回
        private Button btnReturn;

        // 其他
        QUICountdown matchingCountdown;

        /// <summary>
        /// Reads the serialized UI references in a fixed sequence from UIRuntimeComponents, wires
        /// the buttons, then picks the first state. Unity runs Awake before the first OnEnable, so
        /// the panel events registered here are already flagged when OnEnable runs.
        /// </summary>
        void Awake()
        {
            // Each CurrentObject call after Reset gives the next stored object. Moving or
            // inserting an assignment below shifts every later field onto the wrong object.
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            objBtns = runtimeComponents.CurrentObject() as GameObject;
            btnSingleMode = runtimeComponents.CurrentObject() as Button;
            btnTeamMode = runtimeComponents.CurrentObject() as Button;
            btnCreateTeam = runtimeComponents.CurrentObject() as Button;
            btnJoinTeam = runtimeComponents.CurrentObject() as Button;

            objPanel = runtimeComponents.CurrentObject() as GameObject;
            objLeftPlayer = runtimeComponents.CurrentObject() as GameObject;
            // Each player slot wraps its GameObject in a GuanEggTeamPlayerComponent that
            // UpdateInfo and EmojiHandler later use.
            leftPlayer = new GuanEggTeamPlayerComponent(objLeftPlayer);

            objRightPlayer = runtimeComponents.CurrentObject() as GameObject;
            rightPlayer = new GuanEggTeamPlayerComponent(objRightPlayer);

            objMatching = runtimeComponents.CurrentObject() as GameObject;
            txtMatchingCountDown = runtimeComponents.CurrentObject() as Text;

            objOperate = runtimeComponents.CurrentObject() as GameObject;
            btnChangeTeam = runtimeComponents.CurrentObject() as Button;
            btnReady = runtimeComponents.CurrentObject() as Button;
            btnUnready = runtimeComponents.CurrentObject() as Button;
            btnStart = runtimeComponents.CurrentObject() as Button;

            objTeamNumber = runtimeComponents.CurrentObject() as GameObject;
            txtTeamNumber = runtimeComponents.CurrentObject() as UIHyperlinkText;
            btnCopyTeamNumber = runtimeComponents.CurrentObject() as Button;

            objInputTeamNum = runtimeComponents.CurrentObject() as GameObject;
            btnCloseInput = runtimeComponents.CurrentObject() as Button;
            inputTeamNum = runtimeComponents.CurrentObject() as InputField;
            btnClearInput = runtimeComponents.CurrentObject() as Button;
            btnJoinInput = runtimeComponents.CurrentObject() as Button;

            btnReturn = runtimeComponents.CurrentObject() as Button;

            // The matching countdown is driven through a QUICountdown on the same object as the
            // countdown text.
            matchingCountdown = txtMatchingCountDown.GetComponent<QUICountdown>();
            matchingCountdown.InitUI("", "", 3);

            RegisterButton();

            // On a reconnect, the team state is restored instead of showing the entry screen, and
            // ENTRY is never set in that case.
            if (Singleton<Login>.Instance.ReconnectFlagByGuaneggTeamup)
            {
                OnReconnect();
                return;
            }

            // State is still NONE here, so this assignment differs from the current value and
            // SetState runs, applying the entry layout.
            State = TeamupState.ENTRY;
        }

        /// <summary>
        /// General team events are subscribed while the component is enabled. Panel events are
        /// added only if the panel is already showing, for example after the object is re-enabled
        /// while in SINGLEMODE.
        /// </summary>
        private void OnEnable()
        {
            RegisterEvent();
            if (objPanel.activeSelf)
            {
                RegisterPanelEvent();
            }
        }

        /// <summary>
        /// Both sets are removed together. UnRegisterPanelEvent returns at once when its flag is
        /// clear, so calling it with the panel hidden is harmless.
        /// </summary>
        private void OnDisable()
        {
            UnRegisterEvent();
            UnRegisterPanelEvent();
        }

        /// <summary>
        /// True while the panel handlers are subscribed. It lets ShowTeamInfoPanel, OnEnable and
        /// the reconnect path all call RegisterPanelEvent without adding the handlers twice.
        /// </summary>
        private bool panelEventRegistered;

        private void RegisterPanelEvent()
        {
            if (panelEventRegistered) return;
            panelEventRegistered = true;
            EventCenter.Instance.Register(UIEventType.UI_GUANEGGTEAMUP_UPDATETEAMINFO, UpdateTeamInfo);
            // The chat handler is wrapped in a new delegate of the same target and method on both
            // sides, so Unregister can match it by delegate equality.
            EventCenter.Instance.Register(UIEventType.UI_GUANEGGTEAMUP_TEAMCHAT, new EventCenter.EventObjectHandler(EmojiHandler));
        }

        private void UnRegisterPanelEvent()
        {
            if (!panelEventRegistered) return;
            panelEventRegistered = false;
            EventCenter.Instance.Unregister(UIEventType.UI_GUANEGGTEAMUP_UPDATETEAMINFO, UpdateTeamInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_GUANEGGTEAMUP_TEAMCHAT, new EventCenter.EventObjectHandler(EmojiHandler));
        }

        /// <summary>
        /// Listeners are added once from Awake. Buttons are only shown or hidden later, never
        /// rewired.
        /// </summary>
        private void RegisterButton()
        {
            btnSingleMode.onClick.AddListener(OnbtnSingleModeClicked);
            btnTeamMode.onClick.AddListener(OnbtnTeamModeClicked);
            btnCreateTeam.onClick.AddListener(OnbtnCreateTeamClicked);
            btnJoinTeam.onClick.AddListener(OnbtnJoinTeamClicked);

            btnChangeTeam.onClick.AddListener(OnbtnChangeTeamClicked);
            btnReady.onClick.AddListener(OnbtnReadyClicked);
            btnUnready.onClick.AddListener(OnbtnUnreadyClicked);
            btnStart.onClick.AddListener(OnbtnStartClicked);

            btnCopyTeamNumber.onClick.AddListener(OnbtnCopyTeamNumClicked);

            btnCloseInput.onClick.AddListener(OnbtnCloseInputClicked);
            btnClearInput.onClick.AddListener(OnbtnClearInputClicked);
            btnJoinInput.onClick.AddListener(OnbtnJoinInputClicked);

            btnReturn.onClick.AddListener(OnbtnReturnClicked);
        }

        /// <summary>
        /// These events arrive whether or not the panel is visible, because they are what opens or
        /// closes it.
        /// </summary>
        private void RegisterEvent()
        {
            EventCenter.Instance.Register(UIEventType.UI_GUANEGGTEAMUP_TEAMLEAVE, TeamLeave);
            EventCenter.Instance.Register(UIEventType.UI_GUANEGGTEAMUP_TEAMSINGLEMATCH, TeamSingleMatch);
            EventCenter.Instance.Register(UIEventType.UI_GUANEGGTEAMUP_TEAMJOIN, TeamJoin);
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, new EventCenter.EventStringHandler(BuySuccess));
        }

        private void UnRegisterEvent()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_GUANEGGTEAMUP_TEAMLEAVE, TeamLeave);
            EventCenter.Instance.Unregister(UIEventType.UI_GUANEGGTEAMUP_TEAMSINGLEMATCH, TeamSingleMatch);
            EventCenter.Instance.Unregister(UIEventType.UI_GUANEGGTEAMUP_TEAMJOIN, TeamJoin);
            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, new EventCenter.EventStringHandler(BuySuccess));
        }

        /// <summary>
        /// Applies the layout for the new state. Every branch except PLAYING keeps the return
        /// button visible, and each branch either shows or hides the team panel. Showing the panel
        /// also subscribes its events and redraws it from the current team info.
        /// </summary>
        private void SetState(TeamupState state)
        {
            this.state = state;

            switch (state)
            {
                // ENTRY offers single mode and team mode. Create and join stay hidden until
                // TEAMMODE swaps them in within the same button group.
                case TeamupState.ENTRY:
                    objBtns.SetActiveEx(true);
                    objInputTeamNum.SetActiveEx(false);

                    btnReturn.gameObject.SetActiveEx(true);

                    btnSingleMode.gameObject.SetActiveEx(true);
                    btnTeamMode.gameObject.SetActiveEx(true);
                    btnCreateTeam.gameObject.SetActiveEx(false);
                    btnJoinTeam.gameObject.SetActiveEx(false);

                    HideTeamInfoPanel();
                    break;
                // Single mode uses the team panel with no button group. The panel's content then
                // depends on how many players the team list holds.
                case TeamupState.SINGLEMODE:
                    objBtns.SetActiveEx(false);
                    objInputTeamNum.SetActiveEx(false);

                    btnReturn.gameObject.SetActiveEx(true);

                    ShowTeamInfoPanel();
                    break;
                case TeamupState.TEAMMODE:
                    objBtns.SetActiveEx(true);
                    objInputTeamNum.SetActiveEx(false);
                    btnReturn.gameObject.SetActiveEx(true);

                    btnSingleMode.gameObject.SetActiveEx(false);
                    btnTeamMode.gameObject.SetActiveEx(false);
                    btnCreateTeam.gameObject.SetActiveEx(true);
                    btnJoinTeam.gameObject.SetActiveEx(true);

                    HideTeamInfoPanel();
                    break;
                case TeamupState.JOINTEAM:
                    objBtns.SetActiveEx(false);
                    objInputTeamNum.SetActiveEx(false);

                    btnReturn.gameObject.SetActiveEx(true);

                    ShowTeamInfoPanel();
                    break;
                // Only the team-number input is shown. Its join button sends the typed text as the
                // team id.
                case TeamupState.OPENINPUT:
                    objBtns.SetActiveEx(false);
                    objInputTeamNum.SetActiveEx(true);

                    btnReturn.gameObject.SetActiveEx(true);

                    HideTeamInfoPanel();
                    break;
                case TeamupState.MATCHING:
                    objBtns.SetActiveEx(false);
                    objInputTeamNum.SetActiveEx(false);

                    btnReturn.gameObject.SetActiveEx(true);

                    HideTeamInfoPanel();
                    break;
                case TeamupState.PLAYING:
                    objBtns.SetActiveEx(false);
                    objInputTeamNum.SetActiveEx(false);

                    btnReturn.gameObject.SetActiveEx(false);

                    HideTeamInfoPanel();
                    break;
                // NONE and any value without its own case end here, which closes the screen by
                // leaving the table. OnbtnReturnClicked reaches this path from ENTRY.
                default:
                    LeaveTable();
                    break;
            }
        }

        /// <summary>
        /// Picks the redraw for the team type stored on currTeamInfo. Any type other than TeamMode
        /// is drawn as single mode.
        /// </summary>
        private void UpdateTeamInfo()
        {
            GuanEggTeamInfo teamInfo = Singleton<GuanEggTeamupMgr>.Instance.currTeamInfo;
            if (teamInfo.teamType == (int)GuanEggTeamType.TeamMode)
            {
                UpdateInfoOnTeamMode(teamInfo);
            }
            else
            {
                UpdateInfoOnSingleMode(teamInfo);
            }
        }

        /// <summary>
        /// The team number is always hidden in single mode. With one member the matching countdown
        /// runs and the right slot is cleared. With two members the countdown stops and the local
        /// player's ready buttons are set. Any other count changes nothing but the team number.
        /// </summary>
        private void UpdateInfoOnSingleMode(GuanEggTeamInfo teamInfo)
        {
            // 由于单队伍的数据同步存在延迟，所以有可能队伍信息是错误的，需要进行正确性检查
            int count = teamInfo.teamList.Count;
            objTeamNumber.SetActiveEx(false);
            switch (count)
            {
                case 1:
                    objMatching.SetActiveEx(true);
                    StartMatchingCountdown();
                    objOperate.SetActiveEx(false);
                    leftPlayer.UpdateInfo(0, teamInfo.teamList[0], false);
                    rightPlayer.UpdateInfo(0, null, false);
                    break;
                case 2:
                    objMatching.SetActiveEx(false);
                    StopMatchingCountdown();
                    objOperate.SetActiveEx(true);
                    btnChangeTeam.gameObject.SetActiveEx(true);
                    btnStart.gameObject.SetActiveEx(false);
                    // Locates the local player. For example, if teamList[0] is someone else,
                    // current becomes 1 and the buttons below follow teamList[1].state.
                    int current = (teamInfo.teamList[0].userId == UserData.Instance.userId ? 0 : 1);
                    // Ready shows while the local player is not Ready and Unready shows while they
                    // are, so exactly one of the two is visible.
                    btnReady.gameObject.SetActiveEx(teamInfo.teamList[current].state != (int)GuanEggTeamPlayerState.Ready);
                    btnUnready.gameObject.SetActiveEx(teamInfo.teamList[current].state == (int)GuanEggTeamPlayerState.Ready);
                    // Any state value above Ready grays out the ready button and its first child
                    // image, although the button stays active.
                    btnReady.GetComponent<Image>().SetGray(teamInfo.teamList[current].state > (int)GuanEggTeamPlayerState.Ready);
                    btnReady.transform.GetChild(0).GetComponent<Image>().SetGray(teamInfo.teamList[current].state > (int)GuanEggTeamPlayerState.Ready);

                    leftPlayer.UpdateInfo(0, teamInfo.teamList[0], false);
                    rightPlayer.UpdateInfo(0, teamInfo.teamList[1], false);
                    break;
            }
        }

        /// <summary>
        /// In team mode the change-team button and matching indicator are always hidden. The start
        /// button is shown only to the player at index 0, while the other member gets ready or
        /// unready. With zero members the switch draws nothing.
        /// </summary>
        private void UpdateInfoOnTeamMode(GuanEggTeamInfo teamInfo)
        {
            int count = teamInfo.teamList.Count;
            // The count check keeps teamList[0] from being read on an empty list. Only the member
            // at index 0 sees the team number and its copy button.
            objTeamNumber.SetActiveEx(count > 0 && teamInfo.teamList[0].userId == UserData.Instance.userId);
            // Wraps the team id in a hyperlink tag for UIHyperlinkText. The text is set even when
            // the number is hidden.
            txtTeamNumber.text = string.Format("<a href=\"Tip#1102201\">{0}</a>", teamInfo.teamId);

            objMatching.SetActiveEx(false);
            objOperate.SetActiveEx(true);
            btnChangeTeam.gameObject.SetActiveEx(false);

            switch (count)
            {
                // Alone in the team, start is shown but grayed and not clickable, since there is
                // no second member to wait for.
                case 1:
                    btnReady.gameObject.SetActiveEx(false);
                    btnUnready.gameObject.SetActiveEx(false);
                    btnStart.gameObject.SetActiveEx(true);
                    btnStart.GetComponent<Image>().SetGray(true);
                    btnStart.transform.GetChild(0).GetComponent<Image>().SetGray(true);
                    btnStart.interactable = false;

                    leftPlayer.UpdateInfo(1, teamInfo.teamList[0], true);
                    rightPlayer.UpdateInfo(1, null, false);
                    break;
                case 2:
                    if (teamInfo.teamList[0].userId == UserData.Instance.userId)
                    {
                        btnReady.gameObject.SetActiveEx(false);
                        btnUnready.gameObject.SetActiveEx(false);
                        btnStart.gameObject.SetActiveEx(true);

                        // Start becomes clickable for the index-0 player whenever the second
                        // member's state is anything other than NotReady.
                        if (teamInfo.teamList[1].state == (int)GuanEggTeamPlayerState.NotReady)
                        {
                            btnStart.GetComponent<Image>().SetGray(true);
                            btnStart.transform.GetChild(0).GetComponent<Image>().SetGray(true);
                            btnStart.interactable = false;
                        }
                        else
                        {
                            btnStart.GetComponent<Image>().SetGray(false);
                            btnStart.transform.GetChild(0).GetComponent<Image>().SetGray(false);
                            btnStart.interactable = true;
                        }
                    }
                    else
                    {
                        btnStart.gameObject.SetActiveEx(false);
                        if (teamInfo.teamList[1].state == (int)GuanEggTeamPlayerState.NotReady)
                        {
                            btnReady.gameObject.SetActiveEx(true);
                            btnUnready.gameObject.SetActiveEx(false);
                        }
                        else
                        {
                            btnReady.gameObject.SetActiveEx(false);
                            btnUnready.gameObject.SetActiveEx(true);
                        }
                    }
                    // Team mode passes 1 as the first UpdateInfo argument, where single mode
                    // passes 0. Only the slot for index 0 gets true as the last argument.
                    leftPlayer.UpdateInfo(1, teamInfo.teamList[0], true);
                    rightPlayer.UpdateInfo(1, teamInfo.teamList[1], false);
                    break;
            }
        }

        /// <summary>
        /// Server confirmation of a single match. The first event moves into SINGLEMODE, whose
        /// layout already redraws the panel. A later event in the same state only redraws, because
        /// the setter would ignore the repeat.
        /// </summary>
        private void TeamSingleMatch()
        {
            if (State != TeamupState.SINGLEMODE)
            {
                State = TeamupState.SINGLEMODE;
                return;
            }

            UpdateTeamInfo();
        }

        /// <summary>
        /// Same pattern as TeamSingleMatch for joining or creating a team: enter JOINTEAM once,
        /// then redraw on each further event.
        /// </summary>
        private void TeamJoin()
        {
            if (State != TeamupState.JOINTEAM)
            {
                State = TeamupState.JOINTEAM;
                return;
            }

            UpdateTeamInfo();
        }

        /// <summary>
        /// Leaving a joined team returns to the create and join choice. Leaving from any other
        /// state returns to ENTRY and stops the countdown that single mode may have left running.
        /// </summary>
        private void TeamLeave()
        {
            if (State == TeamupState.JOINTEAM)
            {
                State = TeamupState.TEAMMODE;
            }
            else
            {
                State = TeamupState.ENTRY;
                StopMatchingCountdown();
            }
        }

        /// <summary>
        /// Restores the panel state from the stored team type, then clears the login flag so a
        /// later Awake takes the normal ENTRY path.
        /// </summary>
        private void OnReconnect()
        {
            if (Singleton<GuanEggTeamupMgr>.Instance.currTeamInfo.teamType == (int)GuanEggTeamType.TeamMode)
            {
                State = TeamupState.JOINTEAM;
            }
            else
            {
                State = TeamupState.SINGLEMODE;
            }

            Singleton<Login>.Instance.ReconnectFlagByGuaneggTeamup = false;
        }

        /// <summary>
        /// The redraw runs even when the panel was already open, so calling this again refreshes
        /// the content.
        /// </summary>
        private void ShowTeamInfoPanel()
        {
            if (!objPanel.activeSelf)
            {
                objPanel.SetActiveEx(true);
                RegisterPanelEvent();
            }
            UpdateTeamInfo();
        }

        /// <summary>
        /// Unsubscribes only when the panel was actually visible, which keeps the flag and the
        /// subscriptions in step.
        /// </summary>
        private void HideTeamInfoPanel()
        {
            if (objPanel.activeSelf)
            {
                objPanel.SetActiveEx(false);
                UnRegisterPanelEvent();
            }
        }

        /// <summary>
        /// Sends the request only. The screen changes when TEAMSINGLEMATCH arrives and
        /// TeamSingleMatch runs.
        /// </summary>
        void OnbtnSingleModeClicked()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            Singleton<GuanEggTeamupMgr>.Instance.SendGuanEggTeamSingleMatchVo(MonoSingleton<RoomMgr>.Instance.curQueryRoomId);
        }

        void OnbtnTeamModeClicked()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            State = TeamupState.TEAMMODE;
        }

        /// <summary>
        /// The state changes later, when the TEAMJOIN event arrives.
        /// </summary>
        void OnbtnCreateTeamClicked()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            Singleton<GuanEggTeamupMgr>.Instance.SendGuanEggTeamCreateVo(MonoSingleton<RoomMgr>.Instance.curQueryRoomId);
        }

        void OnbtnJoinTeamClicked()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            State = TeamupState.OPENINPUT;
        }

        private void OnbtnLeftPlayerEmojiClicked()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }

        /// <summary>
        /// Sends the same single-match request as the single mode button. A team that has already
        /// formed is looked up again this way.
        /// </summary>
        void OnbtnChangeTeamClicked()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            Singleton<GuanEggTeamupMgr>.Instance.SendGuanEggTeamSingleMatchVo(MonoSingleton<RoomMgr>.Instance.curQueryRoomId);
        }

        /// <summary>
        /// CanReady also reports a wait time. When readying is refused, the tip shows that many
        /// seconds before the player may retry.
        /// </summary>
        void OnbtnReadyClicked()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            int time;
            if (Singleton<GuanEggTeamupMgr>.Instance.CanReady(out time))
            {
                Singleton<GuanEggTeamupMgr>.Instance.SendGuanEggTeamReadyVo(MonoSingleton<RoomMgr>.Instance.curQueryRoomId);
            }
            else
            {
                GameCommon.ShowTips(string.Format("请{0}s后再试", time));
            }
        }

        void OnbtnUnreadyClicked()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            Singleton<GuanEggTeamupMgr>.Instance.SendGuanEggTeamUnreadyVo(MonoSingleton<RoomMgr>.Instance.curQueryRoomId);
        }

        void OnbtnStartClicked()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Starts the current team by its id from currTeamInfo.
            Singleton<GuanEggTeamupMgr>.Instance.SendGuanEggTeamStartVo(MonoSingleton<RoomMgr>.Instance.curQueryRoomId, Singleton<GuanEggTeamupMgr>.Instance.currTeamInfo.teamId);
        }

        void OnbtnCopyTeamNumClicked()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Puts the team id on the system clipboard and confirms with a tip.
            GUIUtility.systemCopyBuffer = Singleton<GuanEggTeamupMgr>.Instance.currTeamInfo.teamId;
            GameCommon.ShowTips("复制成功");
        }

        void OnbtnCloseInputClicked()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            State = TeamupState.TEAMMODE;
        }

        void OnbtnClearInputClicked()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            inputTeamNum.text = null;
        }

        /// <summary>
        /// Sends whatever text is in the input as the team id. The state moves to JOINTEAM only if
        /// the server answers with TEAMJOIN.
        /// </summary>
        void OnbtnJoinInputClicked()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");

            Singleton<GuanEggTeamupMgr>.Instance.SendGuanEggTeamJoinVo(MonoSingleton<RoomMgr>.Instance.curQueryRoomId, inputTeamNum.text);
        }

        /// <summary>
        /// Back-navigation depends on the current state. Purely local screens change state at once,
        /// while leaving a team or stopping a match sends a request and waits for the server event.
        /// </summary>
        void OnbtnReturnClicked()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            switch (state)
            {
                case TeamupState.ENTRY:
                    // NONE falls to SetState's default branch, which leaves the table.
                    State = TeamupState.NONE;
                    break;
                case TeamupState.SINGLEMODE:
                    // No state change here. TeamLeave moves to ENTRY when the leave event comes
                    // back.
                    Singleton<GuanEggTeamupMgr>.Instance.SendGuanEggTeamLeaveVo(MonoSingleton<RoomMgr>.Instance.curQueryRoomId, Singleton<GuanEggTeamupMgr>.Instance.currTeamInfo.teamId);
                    break;
                case TeamupState.TEAMMODE:
                    State = TeamupState.ENTRY;
                    break;
                case TeamupState.JOINTEAM:
                    // Asks for confirmation before leaving the team. Only the first button sends
                    // the leave request, and the second does nothing.
                    MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提示", "您确定要离开队伍吗？", "是", "否",
                        () =>
                        {
                            Singleton<GuanEggTeamupMgr>.Instance.SendGuanEggTeamLeaveVo(MonoSingleton<RoomMgr>.Instance.curQueryRoomId, Singleton<GuanEggTeamupMgr>.Instance.currTeamInfo.teamId);
                        }, null);
                    break;
                case TeamupState.OPENINPUT:
                    State = TeamupState.TEAMMODE;
                    break;
                case TeamupState.MATCHING:
                    // The server's reply decides the next state, for example through BackToTeam.
                    Singleton<GuanEggTeamupMgr>.Instance.SendGuanEggTeamMatchingBackVo(MonoSingleton<RoomMgr>.Instance.curQueryRoomId);
                    break;
                case TeamupState.PLAYING:
                    // 禁用返回按钮
                    break;
            }
        }

        /// <summary>
        /// Entry point for other code when matching begins. It hides the panel but keeps the return
        /// button, which then sends the matching-back request.
        /// </summary>
        public void Matching()
        {
            State = TeamupState.MATCHING;
        }

        /// <summary>
        /// The PLAYING layout hides the return button, so the screen cannot be left from here while
        /// a game is running.
        /// </summary>
        public void Playing()
        {
            State = TeamupState.PLAYING;
        }

        /// <summary>
        /// Picks the screen from the current team info. With no team, the player returns to ENTRY.
        /// A TeamMode team goes to JOINTEAM and any other type goes to SINGLEMODE, each of which
        /// redraws the panel.
        /// </summary>
        public void BackToTeam()
        {
            GuanEggTeamInfo teamInfo = Singleton<GuanEggTeamupMgr>.Instance.currTeamInfo;
            if (teamInfo == null)
            {
                State = TeamupState.ENTRY;
            }
            else
            {
                if (teamInfo.teamType == (int)GuanEggTeamType.TeamMode)
                {
                    State = TeamupState.JOINTEAM;
                }
                else
                {
                    State = TeamupState.SINGLEMODE;
                }
            }
        }

        /// <summary>
        /// Closes this flow by opening the two views, clearing isTableToTable and sending a
        /// room-leave message. It is reached only from SetState's default branch.
        /// </summary>
        void LeaveTable()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;

            TableMsgSender.Instance.SendMsg_RoomLeave();
        }

        void StartMatchingCountdown()
        {
            // Counts down 30 seconds, and the completion callback starts the count again. The
            // countdown therefore loops until StopMatchingCountdown is called, for example when a
            // second player arrives or the team is left.
            matchingCountdown.Play(30, CountdownFormat.SS, -1, (_) =>
            {
                StartMatchingCountdown();
            });
        }

        void StopMatchingCountdown()
        {
            matchingCountdown.Stop();
        }

        /// <summary>
        /// After a purchase succeeds, repeats the action the current screen offers: rejoin with the
        /// typed team number, start a single match, or create a team. From any other state it asks
        /// the server for the user's state instead.
        /// </summary>
        void BuySuccess(string proId)
        {
            if (State == TeamupState.OPENINPUT)
            {
                Singleton<GuanEggTeamupMgr>.Instance.SendGuanEggTeamJoinVo(MonoSingleton<RoomMgr>.Instance.curQueryRoomId, inputTeamNum.text);
                return;
            }

            if (State == TeamupState.ENTRY)
            {
                Singleton<GuanEggTeamupMgr>.Instance.SendGuanEggTeamSingleMatchVo(MonoSingleton<RoomMgr>.Instance.curQueryRoomId);
                return;
            }

            if (State == TeamupState.TEAMMODE)
            {
                Singleton<GuanEggTeamupMgr>.Instance.SendGuanEggTeamCreateVo(MonoSingleton<RoomMgr>.Instance.curQueryRoomId);
                return;
            }

            Singleton<GuanEggTeamupMgr>.Instance.SendGuanEggTeamCheckUserStateVo(MonoSingleton<RoomMgr>.Instance.curQueryRoomId);
        }

        /// <summary>
        /// Plays a team chat emoji between the two slots. If the sender is the left player, the
        /// emoji goes from left to right with isLeft false. Any other sender is treated as the
        /// right player, and isLeft is true.
        /// </summary>
        void EmojiHandler(object o)
        {
            GuanEggTeamChat teamChat = o as GuanEggTeamChat;
            Transform fromHead = null;
            Transform toHead = null;
            bool isLeft = false;
            if (leftPlayer.info.userId == teamChat.fromUserId)
            {
                fromHead = leftPlayer.GetHeadTransform();
                toHead = rightPlayer.GetHeadTransform();
            }
            else
            {
                fromHead = rightPlayer.GetHeadTransform();
                toHead = leftPlayer.GetHeadTransform();
                isLeft = true;
            }

            // 根据类型播放表情
            Singleton<GuanEggTeamupEmojiMgr>.Instance.PlayEmoji(teamChat.msgId, fromHead, toHead, isLeft);
        }
    }
}
