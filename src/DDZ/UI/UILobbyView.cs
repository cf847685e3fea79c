/*
 * Builds and maintains the main lobby screen: it finds the UI nodes, wires button clicks, and
 * fills the bottom bar, play-mode entry grid, top-right activity icons and left-side slots from
 * server-driven layout data held by LobbyMgr and LobbyEnterMgr. Prefabs for entry buttons,
 * activity icons, scroll banners and drawer buttons load asynchronously and are cached in
 * dictionaries and lists so later refreshes can reuse them. initView must run first to call
 * InitUi. Each OnEnable then registers EventCenter handlers and runs CallOnEnable, which resets
 * the 3D scene and audio, fires many info requests, and rebuilds the top, play-mode and bottom
 * areas through InitData. Red points, titles and icons are then kept current by those event
 * handlers, and Update ticks once per second.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using DG.Tweening;
using GamePlugin;
using DDZ.PersonalInfo;
namespace DDZ.UI
{
    using EventType = EvmeTia.GAManager.EventType; // inside the namespace, so that it is found before DDZ.EventType
    /// <summary>
    /// Lobby window; its lifetime is driven by UIBaseView (initView, OnEnable, OnDisable,
    /// OnRemoveListener), and most of its work is forwarding clicks to manager singletons and
    /// recording tracking events.
    /// </summary>
    public class UILobbyView : UIBaseView
    {
        private Transform leftGroup;
        private Transform rightGroup;
        private Transform topGroup;
        private Transform bottomGroup;
        private Transform root;
        private GameObject mask;
        private Animator _animator;
        private Transform topRightIconLayout;
        /// <summary>
        /// PlayerPrefs key read by RefreshMallTips, with 1 as the default when nothing is stored.
        /// </summary>
        private const string IS_NEW_PLAYER = "is_new_player";
        /// <summary>
        /// RefreshMallTips skips its first call and only sets this flag, so the bubble logic runs
        /// from the second call onward.
        /// </summary>
        private bool isHaveRequestStoreBubble = false;
        /// <summary>
        /// Set back to true on every CallOnEnable and cleared by the first RefreshMallTips that
        /// gets past the request check, giving at most one bubble refresh per lobby entry.
        /// </summary>
        private bool isNeedRefreshStoreBubble = true;
        private Button _liveStateBtn;
        private GameObject _liveCloseObj;
        private GameObject _liveOpenObj;
        private GameObject _settingRedObj;
        private Button _videoCollectionBtn;
        private Button _liveBtn;
        private Transform aiHelpRedPoint;
        private Button careFreeFirstChargeInconBtn;
        private Button yueKaBtn;
        private GameObject decorationRedPoint; //装扮商城红点
        private LobbyDrawer lobbyDrawer;
        private GameObject bagGuide;
        /// <summary>
        /// Anchored position of the quick-start button on normal screens; ResetLobbySize applies
        /// it.
        /// </summary>
        Vector3 _quickNomalAnchorPos = new Vector3(-33, 17);
        /// <summary>
        /// Position used on special pads; ResetLobbySize overwrites its y from the layer height
        /// before applying it.
        /// </summary>
        Vector3 _quickSpcecialAnchorPos = new Vector3(-33, 197);
        /// <summary>
        /// The four left-side slots in order activity1..activity4; InitLeftBtn pairs index i here
        /// with LobbyMgr.leftIcon[i].
        /// </summary>
        private List<Transform> leftActivityBtnList = new List<Transform>(4);
        private bool bagGuideLoading = false;
        private int counter = 0;
        private int wxjbCounter = 0;
        private int doushenCounter = 0;
        private int lingZuanGouCounter = 0;
        private int chongHuiDianFengCounter = 0;
        private int unlimitedGiftCounter = 0;
        private int fishChallengeCounter = 0;
        private int legendWishCounter = 0;
        /// <summary>
        /// Real-time deadline for the next once-per-second tick; it starts at 0, so the first
        /// Update fires the tick at once.
        /// </summary>
        private float TickTimer;
        /// <summary>
        /// Tick interval in seconds added to the real time after each tick.
        /// </summary>
        private float TickTimeValue = 1f;
        /// <summary>
        /// Number of play-mode rows built by InitUi; UpdatePlayMode only patches buttons in place
        /// while LobbyEnterMgr still reports this many rows.
        /// </summary>
        private int curLobbyEnterRow = 3;

        /// <summary>
        /// Row index to the item_lobbyenter parent of that row, filled once in InitUi.
        /// </summary>
        private Dictionary<int, Transform> _playNodeParentListNew = new Dictionary<int, Transform>(12);
        /// <summary>
        /// Loaded entry buttons keyed by row * 10 + column, so row 2 column 1 is key 21; unique
        /// because columns are only 0 or 1.
        /// </summary>
        private Dictionary<int, LobbyEnterBtn> _lobbyEnterBtnDictNew = new Dictionary<int, LobbyEnterBtn>();
        /// <summary>
        /// Icon names shown as single top-right icons on the last InitRightTopBtn pass; a non-empty
        /// list makes the next pass hide all cells before rebuilding.
        /// </summary>
        private List<string> curShowActivityIconName = new List<string>(8);
        /// <summary>
        /// Bottom-bar button pool: eight clones of btn_down, then btn_mall and btn_storedecoration
        /// when found; built once by ResetLobbyBottom.
        /// </summary>
        private List<GameObject> bottomBtnList = new List<GameObject>();
        private int mysteryShopCountDown;
        private Text _userName;
        private URLRawImage _userAvatar;
        private URLRawImage _userGuajian;
        private Transform _touxian;
        private Slider _touxianSlider;
        private Image _imgTitleBg;
        private Image _imgTitleName;
        private Text _txtCoin;
        private Text _txtDiamond;
        private Text _txtFuka;
        private Transform _quickStart;
        private RectTransform _quickStartTrans;
        private Text _txtQuickStartName;
        private GameObject quickStartGuideRoot;
        Text textI;

        private Transform btn_fuli;
        private Button playModeMoreBtn;
        private Coroutine pendingCoroutine;

        private Transform leftActivity1;
        private Transform leftActivity2;
        private Transform leftActivity3;
        private Transform leftActivity4;

        /// <summary>
        /// Consecutive one-second ticks the lobby has stayed at full scale; TryShowLobbyEnterGuide
        /// resets it whenever the scale differs.
        /// </summary>
        private int _onLobbyTime = 0;

        private Transform _modelEnterContent;

        private Button _wenjuan;

        private Transform _transEmpty;

        private Transform _mailRedPoint;
        private Transform _activityRedPoint;
        private Text _activityTxtRedPoint;
        private Transform _collectRedPoint;
        private Text _collectTxtRedPoint;
        private Transform _fuliRedPoint;
        private Text _fuliTxtRedPoint;
        private Transform _bagRedPoint;

        /// <summary>
        /// Buttons found under the view when InitUi runs, before ResetLobbyBottom clones the bottom
        /// buttons, so the clones are not in this array; BeforeLobbyShowSetData resets their scale.
        /// </summary>
        private Button[] lobbyBtns;
        private Button btnAdTime;
        private Transform adTimeRedPoint;

        private Button btnAnchorCompetition;

        private RectTransform bottomBg;

        private GameObject _rewardKuang;

        /// <summary>
        /// Resource path of the head item last loaded by updateHead, released when a different path
        /// replaces it.
        /// </summary>
        private string lastHeadItemPath = "";

        private Vector3 tipPos;
        private GameObject vedioPlayPrefab;
        private UIVideoLobbyPlayPop vedioPlay;
        private GameObject btnVipRoot;
        private Button btnVip;
        private GameObject vipRedPoint;
        private Transform leftAds;

        private URLRawImage designationImg;
        /// <summary>
        /// PlayerPrefs key holding the seconds timestamp of the last newcomer tip, so the tip shows
        /// at most once per day.
        /// </summary>
        private string lastDayKey = "CheckAndShowNewPlayerBookTip";

        /// <summary>
        /// Set by initView and cleared by the first CallOnEnable that takes the lobbyRefresh
        /// branch.
        /// </summary>
        private bool isFirstTimeLoadUI;
        private bool showBuyuLoadedTips;
        /// <summary>
        /// Scroll banners created by AddActScroll; GetIdleActScroll reuses entries that are
        /// inactive or have no parent.
        /// </summary>
        private List<LobbyActScrollImg> actScrollList = new List<LobbyActScrollImg>();
        private string curLockButUnLockIcon = "";
        /// <summary>
        /// Activity icon components keyed by icon name, one per name; SetActivityIconActive loads a
        /// prefab only when the name is missing.
        /// </summary>
        private Dictionary<string, LobbyActivityIconSingle> LobbyActivityIconDic = new Dictionary<string, LobbyActivityIconSingle>(64);
        /// <summary>
        /// Drawer buttons created by AddDrawerBtn; a button whose parent is the lobby root counts
        /// as idle for GetIdleDrawerBtn.
        /// </summary>
        private List<Transform> drawerBtnList = new List<Transform>(4);
        /// <summary>
        /// Drawer id to its drawer button, cleared at the start of InitLeftBtn and read by
        /// RefreshDrawerRedPoint.
        /// </summary>
        private Dictionary<string, Transform> drawerBtnDic = new Dictionary<string, Transform>(4);
        /// <summary>
        /// Left-slot indices whose drawer prefab is still loading, so AddDrawerBtn starts at most
        /// one load per slot.
        /// </summary>
        private List<int> loadingDrawerID = new List<int>();
        /// <summary>
        /// Seconds between flying boxes in IEShowChestAni; times boxNum it is also the life of the
        /// chest burst effect (0.1 * 6 = 0.6 s).
        /// </summary>
        private float boxDelayTime = 0.1f;
        private int boxNum = 6;

        /// <summary>
        /// Unity entry point: sets up the crash reporter with the current user id, schedules the
        /// welcome voice, records two show events, attaches the exit button and positions the
        /// quick-start button.
        /// </summary>
        public void Start()
        {
            BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
            BuglyAgent.EnableExceptionHandler();
            // The two integer arguments are passed as they stand to the crash reporter's
            // configuration.
            BuglyAgent.ConfigCrashReporter(0, 2);
            BuglyAgent.SetUserId(UserData.Instance.userId.ToString());

            // Runs as a coroutine so the welcome check happens one frame later, not inside Start.
            StartCoroutine(DelayWelcome());
            MonoSingleton<GAHelper>.Instance.TrackClickIntegrationShow(GAHelper.GAEventName.fishiconclick);
            MonoSingleton<GAHelper>.Instance.TrackClickIntegrationShow(GAHelper.GAEventName.zylclick);
            DDZExtern.Instance.AttachExitBtn(transform);
            // The resize also runs one frame later, inside the ResetLobbySize coroutine.
            ResetLobbySizeUpdate();
        }

        /// <summary>
        /// Waits one frame, then plays the welcome voice unless a main-view guide is showing or
        /// TableVoiceHelper returns no clip.
        /// </summary>
        IEnumerator DelayWelcome()
        {
            yield return null;
            string welVoice = TableVoiceHelper.Welcome(false);
            if (welVoice != null && !MonoSingleton<GuideMgr>.Instance.isShowGuideMainView())
            {
                SoundMgr.Instance.PlayVoice(welVoice);
            }
        }

        /// <summary>
        /// Subscribes every lobby handler with EventCenter and the "dizhu" message channel; it runs
        /// on each OnEnable, so matching Unregister calls are needed to avoid stacked handlers.
        /// </summary>
        public void OnAddListener()
        {
            QDebug.Log("大厅事件监听注册 - OnAddListener");
            // HallMsg carries an int that reaches UpdateModeUI and is passed on as the play-mode
            // lock refresh flag (1 means refresh locks).
            EventCenter.Instance.Register(NotifyUInumber.HallMsg, new EventCenter.EventIntHandler(UpdateModeUI));
            EventCenter.Instance.Register(NotifyUInumber.PlayerInfoUpdate, new EventCenter.EventNoneHandler(UpdateUserDataInfo));
            EventCenter.Instance.Register(NotifyUInumber.Switch_roleId, new EventCenter.EventNoneHandler(UpdateUserDataRoleId));
            EventCenter.Instance.Register(NotifyUInumber.MailStateUpdate, new EventCenter.EventNoneHandler(UpdateEmailUnReadInfo));
            EventCenter.Instance.Register(NotifyUInumber.PROP_UPDATE, new EventCenter.EventNoneHandler(UpdateActivityRedPoint));
            EventCenter.Instance.Register(NotifyUInumber.WelfareRedRefresh, new EventCenter.EventNoneHandler(UpdateBenefitRedPoint));
            EventCenter.Instance.Register(NotifyUInumber.LoginToHallDisplayFinish, new EventCenter.EventNoneHandler(AfterAniDone));
            EventCenter.Instance.Register(NotifyUInumber.PushWindowOver, new EventCenter.EventNoneHandler(PushWindowOver));
            EventCenter.Instance.Register(NotifyUInumber.UpdateQuickStartRoom, new EventCenter.EventNoneHandler(RefreshQuickStartShow));
            EventCenter.Instance.Register(SocketToUINumber.SocketStateChg, new EventCenter.EventIntHandler(ServerReConnectHandler));
            EventCenter.Instance.Register(NotifyUInumber.AiHelpMsgCome, new EventCenter.EventIntHandler(UpdateAIHelpRedPoint));
            EventCenter.Instance.Register(NotifyUInumber.OpenDefendingAnchorList, new EventCenter.EventNoneHandler(OpenDefendingAnchorList));
            EventCenter.Instance.Register(NotifyUInumber.OpenDefendingAnchorList2, new EventCenter.EventNoneHandler(OpenDefendingAnchorList2));
            EventCenter.Instance.Register(NotifyUInumber.OpenDefendingAnchorMainView, new EventCenter.EventNoneHandler(OpenDefendingAnchorMain));

            EventCenter.Instance.Register(NotifyUInumber.RefreshLobbyMallTips, new EventCenter.EventNoneHandler(RefreshMallTips));
            EventCenter.Instance.Register(NotifyUInumber.UpdateUserVipLevelInfo, new EventCenter.EventNoneHandler(UpdateVipIcon));
            EventCenter.Instance.Register(NotifyUInumber.UpdateFrameAndBg, new EventCenter.EventNoneHandler(RefreshDecorationLobbyShow));
            EventCenter.Instance.Register(NotifyUInumber.BuyuExitUpdate, new EventCenter.EventNoneHandler(ExitBuyuRefresh));
            EventCenter.Instance.Register(NotifyUInumber.UpdateBindPhoneRed, new EventCenter.EventNoneHandler(RefreshBindPhoneRed));
            // Closing the activity collection game hides the lobby drawer through
            // OnClickLobbyActivityIcon.
            EventCenter.Instance.Register(NotifyUInumber.CloseActivityCollectionGame, new EventCenter.EventNoneHandler(OnClickLobbyActivityIcon));
            EventCenter.Instance.Register(NotifyUInumber.UpdateTitleInfo, new EventCenter.EventNoneHandler(RefreshDesignation));
            //广告按钮倒计时开始暂时关闭
            RedPointMgr.Instance.adTimeSwitch = 0;
            // Network pushes on the "dizhu" channel go to HandlePrivilegeNotify, which only acts
            // on the privilege notify action.
            QMsgService.Instance.RegisterMsg("dizhu", HandlePrivilegeNotify);
            EventCenter.Instance.Register(NotifyUInumber.UI_UserTitleReward_RefreshSuccess, new EventCenter.EventNoneHandler(updateHead));
            EventCenter.Instance.Register(NotifyUInumber.UI_UserTitleInfo_Change, new EventCenter.EventNoneHandler(updateHead));
            EventCenter.Instance.Register(NotifyUInumber.UpdateCarefreeCardShowState, new EventCenter.EventNoneHandler(UpdateYueKaState));
            // Room message handlers of these two managers are registered from the lobby each time
            // it enables.
            MonoSingleton<JingdianManager>.Instance.RegisterRoomMsg();
            MonoSingleton<XLManager>.Instance.RegisterRoomMsg();
            EventCenter.Instance.Register(NotifyUInumber.StartLobbyVideo, new EventCenter.EventNoneHandler(ShowVideoLobby));
            EventCenter.Instance.Register(NotifyUInumber.UpdateDecorationRedPoint, new EventCenter.EventNoneHandler(RefreshDecorationRedPoint));
            EventCenter.Instance.Register(NotifyUInumber.UpdateDecorationStoreViewRed, new EventCenter.EventNoneHandler(RefreshDecorationStoreRedPoint));
            
            EventCenter.Instance.Register(NotifyUInumber.RefreshLobbyRightTopActBtn, new EventCenter.EventNoneHandler(InitRightTopBtn));
            EventCenter.Instance.Register(NotifyUInumber.RefreshLobbyLeftTopActBtn, new EventCenter.EventNoneHandler(InitLeftBtn));
            EventCenter.Instance.Register(NotifyUInumber.GloryRoadLevelUpdate, new EventCenter.EventNoneHandler(UpdateGloryRoadLevel));
            EventCenter.Instance.Register(NotifyUInumber.HallDrawerRefreshRedPoint, new EventCenter.EventNoneHandler(RefreshDrawerRedPoint));


            EventCenter.Instance.Register(NotifyUInumber.ResetHallSizeUpdate, new EventCenter.EventNoneHandler(ResetLobbySizeUpdate));
            EventCenter.Instance.Register(NotifyUInumber.FirstChargeStateUpdate, new EventCenter.EventNoneHandler(UpdateFirstChargeIcon));
            EventCenter.Instance.Register(NotifyUInumber.UpdateLobbyFanstoLocation, new EventCenter.EventNoneHandler(EnterSubHallView));

            EventCenter.Instance.Register(NotifyUInumber.LobbyButtonLockChange, new EventCenter.EventNoneHandler(CheckLobbyIconLockCallBack));

            EventCenter.Instance.Register(NotifyUInumber.UpdateCollectRedPoint, new EventCenter.EventNoneHandler(UpdateCollectRedPoint));
        }

        /// <summary>
        /// Removes handlers with fresh delegates; this works because C# delegates are equal when
        /// they wrap the same method on the same instance. The delegate type must match the one
        /// used in OnAddListener.
        /// </summary>
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(NotifyUInumber.UpdateQuickStartRoom, new EventCenter.EventNoneHandler(RefreshQuickStartShow));
            EventCenter.Instance.Unregister(NotifyUInumber.UI_UserTitleReward_RefreshSuccess, new EventCenter.EventNoneHandler(updateHead));
            EventCenter.Instance.Unregister(NotifyUInumber.UI_UserTitleInfo_Change, new EventCenter.EventNoneHandler(updateHead));
            EventCenter.Instance.Unregister(NotifyUInumber.HallMsg, new EventCenter.EventIntHandler(UpdateModeUI));
            EventCenter.Instance.Unregister(NotifyUInumber.PlayerInfoUpdate, new EventCenter.EventNoneHandler(UpdateUserDataInfo));
            EventCenter.Instance.Unregister(NotifyUInumber.Switch_roleId, new EventCenter.EventNoneHandler(UpdateUserDataRoleId));
            EventCenter.Instance.Unregister(NotifyUInumber.MailStateUpdate, new EventCenter.EventNoneHandler(UpdateEmailUnReadInfo));
            EventCenter.Instance.Unregister(NotifyUInumber.PROP_UPDATE, new EventCenter.EventNoneHandler(UpdateActivityRedPoint));
            EventCenter.Instance.Unregister(NotifyUInumber.WelfareRedRefresh, new EventCenter.EventNoneHandler(UpdateBenefitRedPoint));
            EventCenter.Instance.Unregister(NotifyUInumber.LoginToHallDisplayFinish, new EventCenter.EventNoneHandler(AfterAniDone));
            EventCenter.Instance.Unregister(NotifyUInumber.PushWindowOver, new EventCenter.EventNoneHandler(PushWindowOver));
            EventCenter.Instance.Unregister(SocketToUINumber.SocketStateChg, new EventCenter.EventIntHandler(ServerReConnectHandler));
            // Also clears any timer event queued under GradientChange.
            EventCenter.Instance.RemoveTimerEvent(NotifyUInumber.GradientChange);
            EventCenter.Instance.Unregister(NotifyUInumber.RefreshLobbyMallTips, new EventCenter.EventNoneHandler(RefreshMallTips));
            EventCenter.Instance.Unregister(NotifyUInumber.UpdateUserVipLevelInfo, new EventCenter.EventNoneHandler(UpdateVipIcon));
            EventCenter.Instance.Unregister(NotifyUInumber.UpdateFrameAndBg, new EventCenter.EventNoneHandler(RefreshDecorationLobbyShow));
            EventCenter.Instance.Unregister(NotifyUInumber.BuyuExitUpdate, new EventCenter.EventNoneHandler(ExitBuyuRefresh));
            EventCenter.Instance.Unregister(NotifyUInumber.UpdateBindPhoneRed, new EventCenter.EventNoneHandler(RefreshBindPhoneRed));
            EventCenter.Instance.Unregister(NotifyUInumber.UpdateTitleInfo, new EventCenter.EventNoneHandler(RefreshDesignation));
            EventCenter.Instance.Unregister(NotifyUInumber.AiHelpMsgCome, new EventCenter.EventIntHandler(UpdateAIHelpRedPoint));
            EventCenter.Instance.Unregister(NotifyUInumber.GloryRoadLevelUpdate, new EventCenter.EventNoneHandler(UpdateGloryRoadLevel));

            QMsgService.Instance.UnregisterMsg("dizhu", HandlePrivilegeNotify);
            EventCenter.Instance.Unregister(NotifyUInumber.UpdateCarefreeCardShowState, new EventCenter.EventNoneHandler(UpdateYueKaState));
            EventCenter.Instance.Unregister(NotifyUInumber.StartLobbyVideo, new EventCenter.EventNoneHandler(ShowVideoLobby));
            EventCenter.Instance.Unregister(NotifyUInumber.UpdateDecorationRedPoint, new EventCenter.EventNoneHandler(RefreshDecorationRedPoint));
            EventCenter.Instance.Unregister(NotifyUInumber.UpdateDecorationStoreViewRed, new EventCenter.EventNoneHandler(RefreshDecorationStoreRedPoint));
            EventCenter.Instance.Unregister(NotifyUInumber.OpenDefendingAnchorList, new EventCenter.EventNoneHandler(OpenDefendingAnchorList));
            EventCenter.Instance.Unregister(NotifyUInumber.OpenDefendingAnchorList2, new EventCenter.EventNoneHandler(OpenDefendingAnchorList2));
            EventCenter.Instance.Unregister(NotifyUInumber.OpenDefendingAnchorMainView, new EventCenter.EventNoneHandler(OpenDefendingAnchorMain));

            EventCenter.Instance.Unregister(NotifyUInumber.RefreshLobbyRightTopActBtn, new EventCenter.EventNoneHandler(InitRightTopBtn));
            EventCenter.Instance.Unregister(NotifyUInumber.RefreshLobbyLeftTopActBtn, new EventCenter.EventNoneHandler(InitLeftBtn));
            EventCenter.Instance.Unregister(NotifyUInumber.HallDrawerRefreshRedPoint, new EventCenter.EventNoneHandler(RefreshDrawerRedPoint));
            EventCenter.Instance.Unregister(NotifyUInumber.ResetHallSizeUpdate, new EventCenter.EventNoneHandler(ResetLobbySizeUpdate));
            EventCenter.Instance.Unregister(NotifyUInumber.FirstChargeStateUpdate, new EventCenter.EventNoneHandler(UpdateFirstChargeIcon));
            EventCenter.Instance.Unregister(NotifyUInumber.UpdateLobbyFanstoLocation, new EventCenter.EventNoneHandler(EnterSubHallView));
            EventCenter.Instance.Unregister(NotifyUInumber.LobbyButtonLockChange, new EventCenter.EventNoneHandler(CheckLobbyIconLockCallBack));

            EventCenter.Instance.Unregister(NotifyUInumber.UpdateCollectRedPoint, new EventCenter.EventNoneHandler(UpdateCollectRedPoint));
            EventCenter.Instance.Unregister(NotifyUInumber.CloseActivityCollectionGame, new EventCenter.EventNoneHandler(OnClickLobbyActivityIcon));
        }

        /// <summary>
        /// One-time lookup and wiring of the lobby hierarchy, called from initView. Missing child
        /// paths throw, since most Find results are used without null checks. It ends by building
        /// the play-mode grid from LobbyEnterMgr.
        /// </summary>
        void InitUi()
        {
            //常规
            root = transform.Find("ContentRoot");
            // The four edge groups are kept because EnterSubHallView tweens them off screen.
            leftGroup = root.Find("Left");
            rightGroup = root.Find("Right");
            topGroup = root.Find("Top");
            bottomGroup = root.Find("Bottom");

            _animator = root.GetComponent<Animator>();
            // Collected before ResetLobbyBottom clones bottom buttons, so only the buttons present
            // in the prefab are captured.
            lobbyBtns = transform.GetComponentsInChildren<Button>();
            // The drawer gets a back reference to this view so it can work with the lobby.
            lobbyDrawer = transform.Find("UILobbyDrawer").GetComponent<LobbyDrawer>();
            lobbyDrawer.Init(this);

            Transform thisTopGroup = topGroup;
            Transform thisLeftGroup = leftGroup;
            Transform thisRightGroup = rightGroup;
            Transform bottomBtnList = bottomGroup.Find("bottomList");
            //左侧公告栏
            leftAds = thisLeftGroup.Find("leftAds");
            leftActivity1 = leftAds.Find("activity1");
            leftActivity2 = leftAds.Find("activity2");
            leftActivity3 = leftAds.Find("activity3");
            leftActivity4 = leftAds.Find("activity4");

            leftActivityBtnList.Add(leftActivity1);
            leftActivityBtnList.Add(leftActivity2);
            leftActivityBtnList.Add(leftActivity3);
            leftActivityBtnList.Add(leftActivity4);

            //顶部
            Transform userInfoBg = thisTopGroup.Find("userInfoBg");
            Transform topRight = thisTopGroup.Find("topRight");
            // The top-right activity layout is found under the Right group, not the Top group; its
            // children are named "1", "2", ... for GetEmptyRightPos.
            topRightIconLayout = thisRightGroup.Find("ActivityLayout");

            Transform mailBtn = userInfoBg.Find("btn_mail");
            _mailRedPoint = mailBtn.Find("redPoint");

            // The test button is always hidden.
            userInfoBg.Find("btn_test").gameObject.SetActiveEx(false);
            bottomBg = bottomGroup.Find("Bottom_bg").GetComponent<RectTransform>();

            GameCommon.RegisterButtonClickEvent(userInfoBg.Find("btn_coin"), CoinBtnFunc, true, true);
            GameCommon.RegisterButtonClickEvent(userInfoBg.Find("btn_diamond"), DiamondBtnFunc, true, true);
            GameCommon.RegisterButtonClickEvent(userInfoBg.Find("btn_mail"), EmailBtnFunc, true, true);
            Transform userAvatar = topGroup.Find("userInfoBg/userAvatar");
            _rewardKuang = userAvatar.Find("reward_kuang").gameObject;
            _userName = topGroup.Find("userInfoBg/txt_userName").GetComponent<Text>();

            _userAvatar = userAvatar.Find("maskBg/img_userAvatar").GetComponent<URLRawImage>();
            _userGuajian = userAvatar.Find("guajian").GetComponent<URLRawImage>();
            GameCommon.RegisterButtonClickEvent(userAvatar, UserAvatarBtnFunc, true, true);
            btnVipRoot = userInfoBg.Find("BtnVip").gameObject; //特权入口
            btnVip = userInfoBg.Find("BtnVip/Button").GetComponent<Button>();
            vipRedPoint = userInfoBg.Find("BtnVip/RedPoint").gameObject;

            designationImg = userInfoBg.Find("userAvatar/designationBg").GetComponent<URLRawImage>();
            // The decoration store red point lives under the bottom list's btn_storedecoration, so
            // that node must exist in the prefab.
            decorationRedPoint = bottomBtnList.Find("btn_storedecoration/redPoint").gameObject;
            _touxian = userInfoBg.Find("touxian");
            textI = _touxian.Find("touxianIcon/name").GetComponent<Text>();
            _touxianSlider = _touxian.Find("Slider").GetComponent<Slider>();

            _touxian.Find("touxianIcon").GetComponent<Button>().onClick.AddListener(TitleInfoBtnFunc);
            _txtCoin = userInfoBg.Find("btn_coin/txtCoin").GetComponent<Text>();
            _txtDiamond = userInfoBg.Find("btn_diamond/txtDiamond").GetComponent<Text>();
            yueKaBtn = topGroup.Find("userInfoBg/btn_carefreeRights").GetComponent<Button>();
            // Clearing listeners first keeps a repeated InitUi from stacking click handlers.
            yueKaBtn.onClick.RemoveAllListeners();
            yueKaBtn.onClick.AddListener(ShowCareFreeCardView);
            _quickStart = thisRightGroup.Find("btn_quickStart/kuaikai_1");
            _quickStartTrans = thisRightGroup.Find("btn_quickStart").GetComponent<RectTransform>();
            _txtQuickStartName = thisRightGroup.Find("btn_quickStart/txt_quickStartRoom").GetComponent<Text>();
            GameCommon.RegisterButtonClickEvent(thisRightGroup.Find("btn_quickStart"), QuickStartBtnFunc, true, true);
            GameCommon.RegisterButtonClickEvent(btnVip, VipBtnFunc, true, true);
            // Hall icon requests for several managers are sent while the UI is being built, so
            // their replies can update icons later.
            MonoSingleton<DDZCanjuMgr>.Instance.SendReqHallIconInfo();
            Singleton<MianshuMgr>.Instance.SendReqMianshuInfo();
            Singleton<SniperAnchorMgr>.Instance.SendReqEntranceInfo();

            //直播状态按钮
            _liveStateBtn = userInfoBg.Find("btn_zhibo").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(_liveStateBtn, ZhiboStateBtnFunc, true, true);
            _liveCloseObj = _liveStateBtn.transform.Find("close").gameObject;
            _liveOpenObj = _liveStateBtn.transform.Find("open").gameObject;
            mask = root.Find("mask").gameObject;
            // Builds the bottom bar now; InitData rebuilds it again on every enable.
            ResetLobbyBottom();

            UpdateVipIcon();
            MonoSingleton<EvmeTia.GAManager>.Instance.track("SceneHallLoaded");
            MonoSingleton<SharkChargeMgr>.Instance.SendMsgForHallIconInfo();
            MonoSingleton<DDZBlessingBagMgr>.Instance.SendMsgForHallIconInfo();
            // Starts optional background asset downloads, subject to the network checks in
            // DownloadDDZInBackGround.
            DownloadDDZInBackGround();
            playModeMoreBtn = thisRightGroup.Find("PlayModeRoot/play_modes/playModeMore").GetComponent<Button>();
            playModeMoreBtn.onClick.RemoveAllListeners();
            playModeMoreBtn.onClick.AddListener(OnClickPlayModeMore);
            _modelEnterContent = thisRightGroup.Find("PlayModeRoot/play_modes/Content");
            // Stores the row count so UpdatePlayMode can tell whether the grid layout still
            // matches.
            curLobbyEnterRow = MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterDataLength();
            for (int j = 0; j < MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterDataLength(); j++)
            {
                // Rows are looked up by name item_lobbyenter0, item_lobbyenter1, ..., so the
                // prefab must hold at least as many rows as LobbyEnterMgr reports.
                Transform parent = _modelEnterContent.Find(string.Format("item_lobbyenter{0}", j));
                parent.gameObject.SetActiveEx(true);
                _playNodeParentListNew.Add(j, parent);
                LoadLobbyEnterBtn(parent, j);
            }
            // The "more" button shows only when hasMoreButton equals 1.
            playModeMoreBtn.gameObject.SetActiveEx(MonoSingleton<LobbyEnterMgr>.Instance.hasMoreButton == 1);
        }

        /// <summary>
        /// Opens the full mode list, unless the user title needs a reward refresh first; in that
        /// case the refresh request is sent and the lobby stays open.
        /// </summary>
        void OnClickPlayModeMore()
        {
            SoundMgr.Instance.PlayVoice(SoundDefine.BTN_CLICK_POSITIVE);

            // Tells UserTitleMgr where to go once a pending title refresh finishes.
            Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
            if (UserData.Instance.userTitleInfo.needRefresh)
            {
                Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILobbyView>();
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIModeView>();
            }

            // Tracking parameters are key/value pairs in a flat array: card1=game_btn, card2=10,
            // card3=heji.
            string[] param1 = new string[]{ "card1", "game_btn", "card2", "10", "card3", "heji"};
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param1);
        }

        /// <summary>
        /// Lays out the bottom bar from _hallInfo.downButton. Data entry i drives pool button i,
        /// except chipStore and decorStore, which use their named buttons. Nothing happens until
        /// hall info and its button list have arrived.
        /// </summary>
        private void ResetLobbyBottom()
        {
            if (MonoSingleton<LobbyMgr>.Instance._hallInfo != null && MonoSingleton<LobbyMgr>.Instance._hallInfo.downButton != null)
            {
                List<DownBtnData> downBtnDatas = MonoSingleton<LobbyMgr>.Instance._hallInfo.downButton;
                Transform bottomList = bottomGroup.Find("bottomList");
                // The first call builds the pool; later calls hide every pooled button and let the
                // data switch show only those still listed.
                if (bottomBtnList.Count == 0)
                {
                    GameObject btnDown = bottomList.Find("btn_down").gameObject;
                    // Eight generic slots are cloned from the btn_down template, which itself
                    // stays out of the pool.
                    for (int i = 0; i < 8; i++)
                    {
                        GameObject newBtn = Instantiate(btnDown, bottomList).gameObject;
                        bottomBtnList.Add(newBtn);
                    }

                    // The mall and decoration buttons join the pool after the eight clones, so
                    // later hide passes reset them too.
                    Transform bottomMallBtn = bottomList.Find("btn_mall");
                    if (bottomMallBtn != null)
                    {
                        bottomBtnList.Add(bottomMallBtn.gameObject);
                    }
                    Transform bottomStoreStoreBtn = bottomList.Find("btn_storedecoration");
                    if (bottomStoreStoreBtn != null)
                    {
                        bottomBtnList.Add(bottomStoreStoreBtn.gameObject);
                    }
                }
                else
                {
                    // SetActiveEx on all pooled buttons, named ones included, clears state from
                    // the previous layout.
                    for (int i = 0; i < bottomBtnList.Count; i++)
                    {
                        bottomBtnList[i].gameObject.SetActiveEx(false);
                    }
                }
                // Entries past the pool size are ignored; ids not named in the switch leave their
                // slot hidden.
                for (int i = 0; i < downBtnDatas.Count; i++)
                {
                    if (i < bottomBtnList.Count)
                    {
                        // Each case rebinds onClick with RemoveAllListeners first, because this
                        // method runs on every enable and every HallMsg.
                        switch (downBtnDatas[i].button)
                        {
                            case "chipStore":
                                GameObject chipBtn = bottomList.Find("btn_mall").gameObject;
                                // showType 1 shows a text label on a 156x64 button; showType 2
                                // shows the store icon on a 156x110 button; other values keep the
                                // current look.
                                if (downBtnDatas[i].showType == 1)
                                {
                                    chipBtn.transform.Find("IconStore").gameObject.SetActiveEx(false);

                                    // Splits the label at the midpoint and renders the second half
                                    // at size 26; "ABCDE" has length 5, so 5 / 2 = 2 gives "AB"
                                    // plus "CDE" in the size tag.
                                    string tempLeftString = downBtnDatas[i].text.Substring(0, downBtnDatas[i].text.Length / 2);
                                    string tempRightString = downBtnDatas[i].text.Substring(downBtnDatas[i].text.Length / 2);
                                    chipBtn.transform.Find("name").GetComponent<Text>().text = string.Format("{0}<size=26>{1}</size>", tempLeftString, tempRightString);
                                    chipBtn.transform.Find("name").gameObject.SetActiveEx(true);

                                    chipBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(156, 64);
                                }
                                else if (downBtnDatas[i].showType == 2)
                                {
                                    chipBtn.transform.Find("IconStore").gameObject.SetActiveEx(true);
                                    chipBtn.transform.Find("name").gameObject.SetActiveEx(false);

                                    chipBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(156, 110);
                                }
                                chipBtn.SetActiveEx(true);
                                Button chipBtnComp = chipBtn.GetComponent<Button>();
                                chipBtnComp.onClick.RemoveAllListeners();
                                chipBtnComp.onClick.AddListener(MallBtnFunc);
                                break;
                            case "decorStore":
                                // The decoration store button is always 156x110 and opens the
                                // decoration store.
                                GameObject decorationStoreBtn = bottomList.Find("btn_storedecoration").gameObject;
                                decorationStoreBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(156, 110);
                                decorationStoreBtn.SetActiveEx(true);
                                Button decorationStoreBtnComp = decorationStoreBtn.GetComponent<Button>();
                                decorationStoreBtnComp.onClick.RemoveAllListeners();
                                decorationStoreBtnComp.onClick.AddListener(OnClickLobbyDecrationStore);
                                break;
                            case "bag":
                                // Generic buttons take their label and visibility from
                                // LocalInitBtn using the data index.
                                Button buttonBagBtn = LocalInitBtn(i, bottomList, downBtnDatas[i]);
                                buttonBagBtn.onClick.RemoveAllListeners();
                                buttonBagBtn.onClick.AddListener(OnClickLobbyBag);
                                _bagRedPoint = buttonBagBtn.transform.Find("redPoint");
                                break;
                            case "activity":
                                Button buttonActivityBtn = LocalInitBtn(i, bottomList, downBtnDatas[i]);
                                buttonActivityBtn.onClick.RemoveAllListeners();
                                buttonActivityBtn.onClick.AddListener(ActivityBtnFunc);
                                _activityRedPoint = buttonActivityBtn.transform.Find("redPoint");
                                // Renaming the clone gives it a stable name other code can find
                                // (btn_activity, btn_benefit, btn_service, btn_setting,
                                // btn_collect).
                                buttonActivityBtn.transform.name = "btn_activity";
                                break;
                            case "benefit":
                                Button buttonFuliBtn = LocalInitBtn(i, bottomList, downBtnDatas[i]);
                                buttonFuliBtn.onClick.RemoveAllListeners();
                                buttonFuliBtn.onClick.AddListener(FuliBtnFunc);
                                _fuliRedPoint = buttonFuliBtn.transform.Find("redPoint");
                                buttonFuliBtn.transform.name = "btn_benefit";
                                break;
                            case "service":
                                // The service slot is filled only when the native layer reports AI
                                // help; otherwise that pooled button stays hidden and
                                // aiHelpRedPoint keeps any earlier value.
                                if (PluginMonoSingleton<NativeInterface>.Instance.HasAIHelp())
                                {
                                    Button buttonAiHelpBtn = LocalInitBtn(i, bottomList, downBtnDatas[i]);
                                    buttonAiHelpBtn.onClick.RemoveAllListeners();
                                    buttonAiHelpBtn.onClick.AddListener(FeedbackBtnFunc);
                                    aiHelpRedPoint = buttonAiHelpBtn.transform.Find("redPoint");
                                    buttonAiHelpBtn.transform.name = "btn_service";
                                }
                                break;
                            case "setting":
                                Button buttonSettingBtn = LocalInitBtn(i, bottomList, downBtnDatas[i]);
                                buttonSettingBtn.onClick.RemoveAllListeners();
                                buttonSettingBtn.onClick.AddListener(SettingBtnFunc);
                                buttonSettingBtn.transform.name = "btn_setting";
                                _settingRedObj = buttonSettingBtn.transform.Find("redPoint").gameObject;
                                break;
                            case "collect":
                                Button buttonCollectBtn = LocalInitBtn(i, bottomList, downBtnDatas[i]);
                                buttonCollectBtn.onClick.RemoveAllListeners();
                                buttonCollectBtn.onClick.AddListener(collectBtnFunc);
                                _collectRedPoint = buttonCollectBtn.transform.Find("redPoint");
                                buttonCollectBtn.transform.name = "btn_collect";

                                break;
                        }
                    }
                }
                // Forces the background rect to recompute now, after the buttons changed.
                bottomBg.ForceUpdateRectTransforms();
            }

            // Local helper: writes the split label into pool button idx, shows it and returns its
            // Button. Callers keep i below the pool size.
            Button LocalInitBtn(int idx, Transform bg, DownBtnData btnData)
            {
                // Same midpoint split as the chipStore case: the second half is drawn at size 26.
                string tempLeftString = btnData.text.Substring(0, btnData.text.Length / 2);
                string tempRightString = btnData.text.Substring(btnData.text.Length / 2);
                bottomBtnList[idx].transform.Find("name").GetComponent<Text>().text = string.Format("{0}<size=26>{1}</size>", tempLeftString, tempRightString);
                bottomBtnList[idx].SetActiveEx(true);
                return bottomBtnList[idx].GetComponent<Button>();
            }
        }

        /// <summary>
        /// Collect button: requests the collection base info and records the click.
        /// </summary>
        void collectBtnFunc()
        {
            SoundMgr.Instance.PlayVoice(SoundDefine.BTN_CLICK_POSITIVE);

            Singleton<UICollectionMgr>.Instance.SendReqBaseInfo();

            string[] param1 = new string[]{ "card1", "hall"};
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "shouji_btn", param1);
        }

        /// <summary>
        /// Opens the bag. On the first click after the bag guide appeared it destroys the guide and
        /// stores tag 1 in PlayerPrefs under a key that includes the user id, so the flag is per
        /// user.
        /// </summary>
        void OnClickLobbyBag()
        {
            SoundMgr.Instance.PlayVoice(SoundDefine.BTN_CLICK_POSITIVE);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBagMain>();
            if (bagGuide != null)
            {
                Destroy(bagGuide);
                MonoSingleton<LobbyMgr>.Instance.showLobbyBagGuideTag = 1;
                PlayerPrefs.SetInt($"SHOW_LOBBY_BAG_GUIDE_TAG{UserData.Instance.userId}", MonoSingleton<LobbyMgr>.Instance.showLobbyBagGuideTag);
            }

            string[] param1 = new string[]{ "card1", "bottom", "card2", "my_decoration"};
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param1);
        }

        /// <summary>
        /// Opens the decoration store view through DecorationMgr and records the click.
        /// </summary>
        void OnClickLobbyDecrationStore()
        {
            SoundMgr.Instance.PlayVoice(SoundDefine.BTN_CLICK_POSITIVE);
            Singleton<DecorationMgr>.Instance.OpenStoreDecorationView();

            string[] param1 = new string[] { "card1", "bottom", "card2", "shop_decoration" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param1);
        }

        /// <summary>
        /// Wrapper so the event handler and Start can both start the one-frame-delayed resize.
        /// </summary>
        private void ResetLobbySizeUpdate()
        {
            StartCoroutine(ResetLobbySize());
        }

        /// <summary>
        /// Positions the quick-start button after one frame, once layer size is available.
        /// </summary>
        IEnumerator ResetLobbySize()
        {
            yield return null;
            if (GameCommon.IsSpecialPad())
            {
                // The special pad y is half the layer height minus 360; a layer 1080 high gives
                // 540 - 360 = 180.
                _quickSpcecialAnchorPos = new Vector2(-33, MonoSingleton<DDZUIMgr>.Instance.GetLayerSize().y / 2 - 360);
                _quickStartTrans.anchoredPosition = _quickSpcecialAnchorPos;
            }
            else
            {
                _quickStartTrans.anchoredPosition = _quickNomalAnchorPos;
            }
        }

        /// <summary>
        /// Starts background downloads of four resource tags over LAN or Wi-Fi, or over mobile data
        /// only when LobbyMgr.noAutoFish is false; other reachability states download nothing.
        /// </summary>
        void DownloadDDZInBackGround()
        {
            bool canDown = false;
            if (UnityEngine.Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                canDown = true;
            }
            else if (UnityEngine.Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork && !MonoSingleton<LobbyMgr>.Instance.noAutoFish)
            {
                canDown = true;
            }
            if (canDown)
            {
                MonoSingleton<ResourceMgr>.Instance.DownloadResByTagBackGround("DDZRoleEffectTag");
                MonoSingleton<ResourceMgr>.Instance.DownloadResByTagBackGround("DDZRoleTag");
                MonoSingleton<ResourceMgr>.Instance.DownloadResByTagBackGround("DDZThemeXYQXPTag");
                MonoSingleton<ResourceMgr>.Instance.DownloadResByTagBackGround("DDZMiniGameTag");
            }
        }

        /// <summary>
        /// Re-broadcasts an incoming message count as AiHelpMsgCome so UpdateAIHelpRedPoint handles
        /// it on the event path.
        /// </summary>
        private void OnMessageCountArrivedCallback(int msgCount)
        {
            EventCenter.Instance.SendEvent(NotifyUInumber.AiHelpMsgCome, msgCount);
        }

        /// <summary>
        /// Rebuilds one play-mode row: hides every existing child of model_0 and model_1, then
        /// starts an async load of a new button into each. Old children are hidden, not destroyed.
        /// </summary>
        private void LoadLobbyEnterBtn(Transform parent, int index, int index1 = 0, int isRefreshPlayModeLock = 0)
        {
            // This length is fetched but not used further in the method.
            var lobbyEnterDataLengthByIndex = MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterDataLengthByIndex(index);
            VerticalLayoutGroup modeBtngroup = parent.GetComponent<VerticalLayoutGroup>();
            // Fixed 4-pixel spacing between the two cells of a row.
            modeBtngroup.spacing = 4;
            // Each row has exactly two cells, model_0 and model_1.
            for (int i = 0; i < 2; i++)
            {
                Transform modeBtn_child = parent.Find("model_" + i);
                for (int j = 0; j < modeBtn_child.childCount; j++)
                {
                    modeBtn_child.GetChild(j).gameObject.SetActiveEx(false);
                }

                // The new button loads asynchronously, so the hidden children stay until the load
                // callback instantiates the replacement.
                LoadOnePlayModeNew(index, i, modeBtn_child, isRefreshPlayModeLock);
                // The light child is hidden by the loop above and turned back on unless
                // hallShowType is "common".
                var tran = modeBtn_child.Find("light");
                if (tran != null)
                {
                    tran.gameObject.SetActiveEx(Login.Instance.hallShowType != "common");
                }
            }
        }

        /// <summary>
        /// Loads the prefab for row index, column index1 and instantiates it under parent. An empty
        /// path from LobbyEnterMgr means no button is made for that cell.
        /// </summary>
        private void LoadOnePlayModeNew(int index, int index1, Transform parent, int isRefreshPlayModeLock = 0)
        {
            string path = MonoSingleton<LobbyEnterMgr>.Instance.GetPathWithIndexNew(index, index1);
            if (!string.IsNullOrEmpty(path))
            {
                // The load is async, so the callback may run after the grid changed; it replaces
                // any dictionary entry for the same key.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(GameObject), delegate (UnityEngine.Object obj)
                {
                    LobbyEnterBtn enterBtn = Instantiate(obj as GameObject, parent).GetComponent<LobbyEnterBtn>();
                    enterBtn.Init(index, index1);
                    // Removing first keeps Add from throwing when a cell is reloaded; the old
                    // button object is not destroyed here.
                    if (_lobbyEnterBtnDictNew.ContainsKey(index * 10 + index1))
                    {
                        _lobbyEnterBtnDictNew.Remove(index * 10 + index1);
                    }
                    _lobbyEnterBtnDictNew.Add(index * 10 + index1, enterBtn);
                    // With the flag set to 1, the new button refreshes its lock state at once.
                    if (isRefreshPlayModeLock == 1)
                    {
                        enterBtn.RefreshLock();
                    }
                }, true);
            }
        }

        /// <summary>
        /// Brings existing entry buttons in line with LobbyEnterMgr without rebuilding the grid. It
        /// runs only if the row count equals the count used by InitUi and at least one button has
        /// loaded.
        /// </summary>
        void UpdatePlayMode(int isRefreshPlayModeLock)
        {
            playModeMoreBtn.gameObject.SetActiveEx(MonoSingleton<LobbyEnterMgr>.Instance.hasMoreButton == 1);
            // If the row count changed, nothing is patched here.
            if (curLobbyEnterRow == MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterDataLength() && _lobbyEnterBtnDictNew.Count > 0)
                for (int i = 0; i < MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterDataLength(); i++)
                {
                    Transform parent = _playNodeParentListNew[i];
                    for (int j = 0; j < MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterDataLengthByIndex(i); j++)
                    {
                        // Cells whose async load has not finished yet are skipped.
                        if (_lobbyEnterBtnDictNew.ContainsKey(i * 10 + j))
                        {
                            LobbyEnterBtn oldBtn = _lobbyEnterBtnDictNew[i * 10 + j];
                            string oldPM = MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterData(i, j)?.playMode;
                            string oldSpineType = MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterData(i, j)?.spineType;

                            // A button is stale when the data now names a different play mode or
                            // spine type; an empty play mode in the data never counts as stale.
                            if (!String.IsNullOrEmpty(oldPM) && (oldPM != oldBtn.PlayMode || oldSpineType != oldBtn.SpineType))
                            {
                                // The stale button is destroyed and the whole row is reloaded, so
                                // the remaining cells of that row need no checks and the inner
                                // loop breaks.
                                Destroy(oldBtn.gameObject);
                                LoadLobbyEnterBtn(parent, i, 0, isRefreshPlayModeLock);
                                break;
                            }
                            // Buttons still current only refresh their lock when the flag is 1.
                            if (isRefreshPlayModeLock == 1)
                            {
                                oldBtn?.RefreshLock();
                            }
                        }
                    }
                }
        }

        /// <summary>
        /// Opens the glory road main view on the rank tab (tag 0) only when GloryRoadMgr reports it
        /// enabled; otherwise the title icon does nothing.
        /// </summary>
        void TitleInfoBtnFunc()
        {
            if (MonoSingleton<GloryRoadMgr>.Instance.IsEnable())
            {
                SoundMgr.Instance.PlayVoice(SoundDefine.BTN_CLICK_POSITIVE);
                MonoSingleton<GloryRoadMgr>.Instance.showRuleOrRankTag = 0;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGloryRoadMainView>();

                MonoSingleton<GloryRoadMgr>.Instance.DoClickGa("cion_btn");
                string[] param1 = new string[]{ "card1", "user", "card2", "level"};
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param1);
            }
        }

        /// <summary>
        /// Runs NeedUpdateOneSeconds at most once per second of real time, so the tick keeps
        /// running when timeScale is 0.
        /// </summary>
        private void Update()
        {
            if (TickTimer < Time.realtimeSinceStartup)
            {
                NeedUpdateOneSeconds();
                // The next deadline is measured from now, so a long frame delays later ticks
                // instead of firing them in a burst.
                TickTimer = Time.realtimeSinceStartup + TickTimeValue;
            }
        }

        /// <summary>
        /// Per-second work: the guide timer, then a LobbyCoundDown broadcast for listeners that
        /// count down.
        /// </summary>
        void NeedUpdateOneSeconds()
        {
            TryShowLobbyEnterGuide();
            EventCenter.Instance.SendEvent(NotifyUInumber.LobbyCoundDown);
        }

        /// <summary>
        /// Counts seconds while the lobby is at full scale (1,1,1). From the fourth straight second
        /// it sends LobbyEnterGuideShow on every tick; any other scale resets the count.
        /// </summary>
        private void TryShowLobbyEnterGuide()
        {
            if (transform.localScale == Vector3.one)
            {
                _onLobbyTime++;
                if (_onLobbyTime > 3)
                {
                    EventCenter.Instance.SendEvent(NotifyUInumber.LobbyEnterGuideShow);
                }
            }
            else
            {
                _onLobbyTime = 0;
            }
        }

        /// <summary>
        /// Prefab loaded by InitVideoPrefab for the lobby video pop.
        /// </summary>
        string PLAY_PREFAB = "UI/Prefabs/View/videoPrefab/UIVideoLobbyPlayPop.prefab";

        /// <summary>
        /// Loads the video pop prefab and parents it 75 units above _videoCollectionBtn. If the
        /// load fails or that button is null, nothing is created and lobbyVideoHasExist is not set.
        /// </summary>
        IEnumerator InitVideoPrefab()
        {
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(PLAY_PREFAB, typeof(GameObject), delegate (UnityEngine.Object pref)
            {
                if (pref == null || _videoCollectionBtn == null)
                {
                    return;
                }
                vedioPlayPrefab = pref as GameObject;
                GameObject vedioObj = Instantiate<GameObject>(vedioPlayPrefab, _videoCollectionBtn.transform);
                vedioObj.transform.localPosition = new Vector3(0, 75, 0);
                vedioPlay = vedioObj.GetComponent<UIVideoLobbyPlayPop>();
                vedioPlay.initView();
                // Marks the lobby video as present in VideoMgr once the pop is set up.
                Singleton<VideoMgr>.Instance.lobbyVideoHasExist = true;
            }, false, false);
        }

        /// <summary>
        /// Each enable subscribes handlers first, so events raised during CallOnEnable already
        /// reach this view.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            OnAddListener();
            CallOnEnable(true);
        }

        /// <summary>
        /// Runs on each lobby entry. It clears non-resident resources, resets the 3D table, role,
        /// audio and match state, sends many info requests, rebuilds the UI through InitData, and
        /// then takes either the first-entry path or the animated return path based on
        /// LobbyMgr.lobbyRefresh.
        /// </summary>
        public void CallOnEnable(bool fromRealEnable = false)
        {
            // Non-resident resources from the previous screen are dropped before the lobby scene
            // is set up.
            MonoSingleton<ResourceMgr>.Instance.ClearUnResidentRes();
            MonoSingleton<DDZ3DTableMgr>.Instance.SetTableActive(0);
            // Asks the server for hall info with argument 1; UpdateUserDataInfo later sends the
            // same request with 0.
            MonoSingleton<LobbyMgr>.Instance.SendReqHallInfo(1);

            // Clears the 3D table data, then broadcasts LiuCengTa.
            MonoSingleton<DDZ3DTableMgr>.Instance.Clear3DTableData();
            EventCenter.Instance.SendEvent(NotifyTableGloableNumber.LiuCengTa);
            SoundMgr.Instance.StopRoleVoice();
            // Puts the 3D scene in lobby mode and shows the user's current role with its show
            // animation.
            Singleton<DDZ3DMgr>.Instance.ShowLobby();
            Singleton<DDZ3DMgr>.Instance.SetLobbyStage();
            Singleton<DDZ3DMgr>.Instance.ChangeRole(UserData.Instance.roleId);
            Singleton<DDZ3DMgr>.Instance.ShowRole();
            Singleton<DDZ3DMgr>.Instance.PlayShow(true);

            // Any leftover match window is closed and the 3D match ended before the lobby state
            // events go out.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIMatchView>();
            Singleton<DDZ3DMgr>.Instance.EndMatch();
            EventCenter.Instance.SendEvent(NotifyUInumber.LobbyStateUpdate, false);

            EventCenter.Instance.SendEvent(NotifyUInumber.LobbyReEnter_Rebuild, false);
            SoundMgr.Instance.PlayBGAudio(SoundDefine.BGM_HALL, true, true);

            // Passing 0 hides the AI help red point on entry.
            UpdateAIHelpRedPoint(0);
            MonoSingleton<DDZCanjuMgr>.Instance.HallIconCanClick = true;
            isNeedRefreshStoreBubble = true;
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = false;
            // InitData fills the top bar, play modes and bottom bar; it needs InitUi to have run.
            InitData();

            StoreFreeRewardMgr.Instance.SendSFR2Info();

            MonoSingleton<GAHelper>.Instance.SendDataRequestMsg();

            QMsgService.Instance.CheckStateCantNone();
            // Clears the exchanging flag on every scroll banner so none stays stuck from before
            // the lobby was left.
            for (int i = 0; i < actScrollList.Count; i++)
            {
                actScrollList[i].isExchanging = false;
            }

            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            EventCenter.Instance.SendEvent(NotifyUInumber.UI_Refresh_animator);
            // The quick-start room is recalculated before the decoration scene loads.
            QuickStartLogicCtrl.Instance.CalculateQuickStartRoom();
            // Loads the scene chosen by DecorationMgr as the current login scene.
            MonoSingleton<ScenesMgr>.Instance.LoadSceneByID(Singleton<DecorationMgr>.Instance.GetLoginCurrScene());

            showBuyuLoadedTips = false;
            MonoSingleton<FreeAdMgr>.Instance.UpdateGuanYingQuan();
            MonoSingleton<CarnivalMgr>.Instance.SendInfoReq();
            MonoSingleton<CarnivalMgr>.Instance.SendTabRedInfoReq();
            Singleton<DragonPalaceMgr>.Instance.SendReqBaseInfo();
            MonoSingleton<GloryRoadMgr>.Instance.SendMsgForConfig();
            // Refreshes the title slider with cached grade data right away; fresh config was just
            // requested.
            UpdateGloryRoadLevel();
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
            MonoSingleton<UIOnePurchaseMgr>.Instance.SendMsgOnePurchaseInfo();
            MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconInfo("all");
            MonoSingleton<RedPointMgr>.Instance.SendRedPointHallQueryRedPointStateReqMsg();

            // lobbyRefresh true is the first entry after login: the static layout is used and
            // AfterAniDone runs from WaitTimeAfterAniDone half a second later. Otherwise the entry
            // animation plays and AfterAniDone is expected from the LoginToHallDisplayFinish
            // event.
            if (MonoSingleton<LobbyMgr>.Instance.lobbyRefresh)
            {
                MonoSingleton<UISettingMgr>.Instance.SendReqUserTitleShowStatus();
                LeftInfoSetFirst();
                // The animator is disabled on this path.
                _animator.enabled = false;//关闭动态效果
                if (isFirstTimeLoadUI)
                {
                    isFirstTimeLoadUI = false;
                }

                // The coroutine calls AfterAniDone after 0.5 s, which sets lobbyRefresh back to
                // false.
                StartCoroutine(WaitTimeAfterAniDone());
                // 大厅音效邀请
                SoundMgr.Instance.MuteRoleAudio();
                // 大厅 正常状态
                SoundMgr.Instance.PlayVoice(SoundDefine.SLOGAN, () =>
                {
                    SoundMgr.Instance.StopRoleVoice();
                    SoundMgr.Instance.OpenRoleAudio();
                });
            }
            else
            {
                // Both screen branches set the same three animator flags: showAni and AniOpened
                // true, wide false.
                _animator.enabled = true;
                // Wide and normal screens currently drive the animator the same way.
                if (GameCommon.IsWideScreen())
                {
                    _animator.SetBool("showAni", true);
                    _animator.SetBool("wide", false);
                    _animator.SetBool("AniOpened", true);
                }
                else
                {
                    _animator.SetBool("wide", false);
                    _animator.SetBool("showAni", true);
                    _animator.SetBool("AniOpened", true);
                }

                // 奖励框重复执行动画
                _rewardKuang.transform.localScale = Vector3.one;
            }

            // Icon and red point refreshes run after InitData, once the bottom buttons and their
            // red point references exist.
            UpdateVipIcon();
            UpdateWenjuanIcon();
            RefreshBindPhoneRed();
            RefreshTable3DSettingRed();

            RefreshDecorationStoreRedPoint();
            RefreshDecorationRedPoint();

            MonoSingleton<ZhouyiGiftShopInfoManager>.Instance.SendMsg();

            // The real-name check is skipped when AppInfoManager reports the HUAWEI channel.
            if (!Singleton<EvmeTia.AppInfoManager>.Instance.isNeededChannel("HUAWEI"))
            {
                StartCoroutine(CheckVerifiedCo());
            }
            PlaySniperAnchorPop();
            PlaySniperAnchorBarrage();
            Singleton<YueKaMgr>.Instance.SendYueKaStateMsg();
            // Doushen info is requested only when no reward package result is cached; otherwise
            // the cached data is re-announced.
            if (Singleton<DoushenMgr>.Instance.GetdoushenRewardPackageResult() == null)
            {
                Singleton<DoushenMgr>.Instance.SendReqDoushenInfo(false, "", 0);
            }
            else
            {
                EventCenter.Instance.SendEvent(NotifyUInumber.LobbyDoushenInfoUpdate);
            }


            // The live on/off icons are shown only for the TUYOOZB channel, matching the current
            // ZB control flag.
            if (Singleton<EvmeTia.AppInfoManager>.Instance.GetChannelName().Equals("TUYOOZB"))
            {
                _liveCloseObj.SetActive(!MonoSingleton<TalnotiaZBControlMgr>.Instance.IsZBControlOn);
                _liveOpenObj.SetActive(MonoSingleton<TalnotiaZBControlMgr>.Instance.IsZBControlOn);
            }
            // May start the chest fly animation when TargetTaskMgr reports targets.
            CheckSmallTarget();

            // Entering the lobby always leaves replay mode.
            MonoSingleton<ReplayManager>.Instance.isReplay = false;

            MonoSingleton<GameFinishGiftMgr>.Instance.ClearBankruptWindowInfo();
            Singleton<GoFastContrlMgr>.Instance.ClearBankruptWindowInfo();
        }

        /// <summary>
        /// Waits while the attestation window is open, then asks RealNameVerifiedMgr; a false
        /// result opens the attestation window.
        /// </summary>
        IEnumerator CheckVerifiedCo()
        {
            while (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIAttestationView>())
            {
                yield return null;
            }
            Singleton<RealNameVerifiedMgr>.Instance.sendCheckVerified((bool bl) =>
            {
                if (!bl)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIAttestationView>();
                }
            });
        }

        /// <summary>
        /// Mail red point follows UIEmailMgr.GetRedPoint.
        /// </summary>
        private void UpdateEmailUnReadInfo()
        {
            _mailRedPoint.gameObject.SetActive(Singleton<UIEmailMgr>.Instance.GetRedPoint());
        }

        /// <summary>
        /// The activity red point shows when RedPointMgr counts more than zero; it does nothing
        /// before ResetLobbyBottom has set the red point.
        /// </summary>
        private void UpdateActivityRedPoint()
        {
            if (_activityRedPoint == null)
            {
                return;
            }
            _activityRedPoint.gameObject.SetActive(MonoSingleton<RedPointMgr>.Instance.activityRedPointCount > 0);
        }

        /// <summary>
        /// Order of checks: a positive collectCount shows the point; otherwise a stored value of -1
        /// under the version key forces it off; otherwise doushenCollectIsNew decides. With no
        /// stored value GetInt returns 0, so the last check applies.
        /// </summary>
        private void UpdateCollectRedPoint()
        {
            if (_collectRedPoint == null)
            {
                return;
            }
            // The point is hidden first, so every early return below leaves a defined state.
            GameObjectEx.SetActiveEx(_collectRedPoint.gameObject, false);

            if (MonoSingleton<RedPointMgr>.Instance.collectCount > 0)
            {
                GameObjectEx.SetActiveEx(_collectRedPoint.gameObject, true);
                return;
            }
            // The key includes the app version, so each version keeps its own switch.
            int key = PlayerPrefs.GetInt(string.Format("doushenCollectIsNew_{0}", EvmeTia.AppInfoManager.Version));
            if (key == -1)  //关
            {
                GameObjectEx.SetActiveEx(_collectRedPoint.gameObject, false);
                return;
            }
            GameObjectEx.SetActiveEx(_collectRedPoint.gameObject, MonoSingleton<RedPointMgr>.Instance.doushenCollectIsNew > 0);
        }

        /// <summary>
        /// The welfare red point shows when welfareRedCount is above zero; it does nothing until
        /// the benefit button exists.
        /// </summary>
        private void UpdateBenefitRedPoint()
        {
            if (_fuliRedPoint == null)
            {
                return;
            }
            _fuliRedPoint.gameObject.SetActive(MonoSingleton<RedPointMgr>.Instance.welfareRedCount > 0);
        }

        /// <summary>
        /// The settings red point shows only while the bind-phone activity is open and the stored
        /// phone is the string "0".
        /// </summary>
        private void RefreshBindPhoneRed()
        {
            if (_settingRedObj)
            {
                _settingRedObj.SetActiveEx(
                    MonoSingleton<BindPhoneMgr>.Instance.IsActivityOpen()
                    && MonoSingleton<BindPhoneMgr>.Instance.GetUserPhone() == "0"
                    );
            }
        }


        /// <summary>
        /// Applies the same condition as RefreshBindPhoneRed to the settings red point.
        /// </summary>
        private void RefreshTable3DSettingRed()
        {
            if (_settingRedObj)
            {
                _settingRedObj.SetActiveEx(
                    MonoSingleton<BindPhoneMgr>.Instance.IsActivityOpen()
                    && MonoSingleton<BindPhoneMgr>.Instance.GetUserPhone() == "0"
                    );
            }
        }

        /// <summary>
        /// Manages the store bubble flags: the first call only marks the request as done; a later
        /// call with isNeedRefreshStoreBubble set clears it.
        /// </summary>
        void RefreshMallTips()
        {
            int newPlayer = PlayerPrefs.GetInt(IS_NEW_PLAYER, 1);
            if (!isHaveRequestStoreBubble)
            {
                isHaveRequestStoreBubble = true;
                return;
            }
            bool canRefreshBubble = isNeedRefreshStoreBubble;
            if (canRefreshBubble)
            {
                isNeedRefreshStoreBubble = false;
            }
        }

        /// <summary>
        /// On a socket reconnect it re-requests title status and left-side data and runs
        /// AfterAniDone after 0.5 s. Open decoration store or bag windows are closed and the lobby
        /// reopened; the peak race view is only closed.
        /// </summary>
        protected void ServerReConnectHandler(int param)
        {
            if (param == (int)LifeDT.SocketState_ReConnected)
            {
                MonoSingleton<UISettingMgr>.Instance.SendReqUserTitleShowStatus();
                LeftInfoSetFirst();
                StartCoroutine(WaitTimeAfterAniDone());
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStoreDecoration>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreDecoration>();
                    MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
                }
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIBagMain>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagMain>();
                    MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
                }
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIChongHuiDianFengView>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIChongHuiDianFengView>();
                }
            }
        }

        /// <summary>
        /// Waits half a second using a cached wait object, then runs the post-animation logic.
        /// </summary>
        private IEnumerator WaitTimeAfterAniDone()
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            AfterAniDone();
        }

        /// <summary>
        /// Hides the input mask once the push window queue reports it is finished.
        /// </summary>
        private void PushWindowOver()
        {
            mask.SetActive(false);
        }

        /// <summary>
        /// Called by the UI manager when the view is created; builds the UI once and marks the
        /// first load.
        /// </summary>
        public override void initView()
        {
            InitUi();
            isFirstTimeLoadUI = true;
        }

        /// <summary>
        /// Coin shortcut: opens the coin store that returns to the lobby, records the click, and
        /// asks PushWindowMgr for store-related pop-ups.
        /// </summary>
        private void CoinBtnFunc(Button btn)
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("coin", StoreReturnView.Lobby);
            MonoSingleton<EvmeTia.GAManager>.Instance.track("ClickTopCoinButtonFromHall");
            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_STORE);

            string[] param1 = new string[]{ "card1", "top", "card2", "coin"};
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param1);
        }

        private void DiamondBtnFunc(Button btn)
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.Lobby);
            MonoSingleton<EvmeTia.GAManager>.Instance.track("ClickTopDiamondButtonFromHall");
            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_STORE);

            string[] param1 = new string[]{ "card1", "top", "card2", "diamond"};
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param1);
        }


        private void EmailBtnFunc(Button btn)
        {
            // -1 is passed as the mail window argument as it stands.
            Singleton<UIEmailMgr>.Instance.OpenWindow(-1);

            string[] param1 = new string[]{ "card1", "top", "card2", "email"};
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param1);
        }

        private void SettingBtnFunc()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
            SoundMgr.Instance.PlayVoice(SoundDefine.BTN_CLICK_POSITIVE);
            string[] param1 = new string[]{ "card1", "corner", "card2", "set"};
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param1);

        }

        private void UserAvatarBtnFunc(Button btn)
        {
            Singleton<PersonalInfoMgr>.Instance.OpenPersonalInfoWin(UserData.Instance.userId);

            string[] param1 = new string[]{ "card1", "user", "card2", "information"};
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param1);
        }

        /// <summary>
        /// A positive count shows the AI help point and 0 hides it; negative counts leave it
        /// unchanged. Nothing happens until the service button exists.
        /// </summary>
        private void UpdateAIHelpRedPoint(int msgCount)
        {
            if (aiHelpRedPoint == null)
                return;

            if (msgCount > 0)
            {
                aiHelpRedPoint.gameObject.SetActive(true);
            }
            else if (msgCount == 0) //节省刷新
            {
                aiHelpRedPoint.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The sniper anchor barrage and pop windows are opened on each lobby entry from
        /// CallOnEnable.
        /// </summary>
        private void PlaySniperAnchorBarrage()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
        }

        private void PlaySniperAnchorPop()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
        }

        /// <summary>
        /// Forwards a red point update for the given icon to the scroll banners, but only when
        /// exactly one banner exists.
        /// </summary>
        private void RefreshLobbyActScrollRed(string actIcon)
        {
            if (actScrollList.Count == 1)
            {
                for (int i = 0; i < actScrollList.Count; i++)
                {
                    actScrollList[i].TryUpdateActImgRed(actIcon);
                }
            }
        }

        /// <summary>
        /// Opens the bulletin activity window. The click is ignored before hall info arrives, or
        /// while defendingAnchorInfo holds a location of 0 or more.
        /// </summary>
        private void ActivityBtnFunc()
        {
            if (MonoSingleton<LobbyMgr>.Instance._hallInfo == null)
            {
                return;
            }
            if (MonoSingleton<LobbyMgr>.Instance.defendingAnchorInfo != null && MonoSingleton<LobbyMgr>.Instance.defendingAnchorInfo.location > -1)
            {
                return;
            }
            SoundMgr.Instance.PlayVoice(SoundDefine.BTN_CLICK_POSITIVE);
            Singleton<UIBulletinActivityMgr>.Instance.OpenWindow(true);
            string[] param1 = new string[]{ "card1", "bottom", "card2", "activity"};
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param1);
        }

        private void FuliBtnFunc()
        {
            SoundMgr.Instance.PlayVoice(SoundDefine.BTN_CLICK_POSITIVE);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<WelfareLobby>();
            string[] param1 = new string[]{ "card1", "bottom", "card2", "welfare"};
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param1);
        }

        /// <summary>
        /// Opens AI help and hides its red point; this handler is only bound when the service
        /// button exists, so aiHelpRedPoint is set by then.
        /// </summary>
        private void FeedbackBtnFunc()
        {
            SoundMgr.Instance.PlayVoice(SoundDefine.BTN_CLICK_POSITIVE);
            MonoSingleton<EvmeTia.LORSANEXManager>.Instance.ShowAiHelp();
            MonoSingleton<EvmeTia.GAManager>.Instance.track("ClickFeedbackInHall");
            aiHelpRedPoint.gameObject.SetActive(false);

            string[] param1 = new string[]{ "card1", "corner", "card2", "service"};
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param1);
        }


        /// <summary>
        /// Opens the diamond tab when StoreMgr reports a first-double diamond offer, otherwise the
        /// coin tab, then asks for store pop-ups.
        /// </summary>
        private void MallBtnFunc()
        {
            SoundMgr.Instance.PlayVoice(SoundDefine.BTN_CLICK_POSITIVE);
            if (MonoSingleton<StoreMgr>.Instance.isDiamondExistFirstDouble)
            {
                MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.Lobby);
            }
            else
            {
                MonoSingleton<StoreMgr>.Instance.ShowStoreView("coin", StoreReturnView.Lobby);
            }
            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_STORE);

            string[] param1 = new string[]{ "card1", "bottom", "card2", "shop"};
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param1);
        }

        /// <summary>
        /// Records the privilege entrance click and opens the privilege window.
        /// </summary>
        private void VipBtnFunc(Button btn)
        {
            MonoSingleton<EvmeTia.GAManager>.Instance.track("VipLobbyEntrance");

            MonoSingleton<GAHelper>.Instance.GAVipClick("lobby");
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPrivilege>();

            string[] param1 = new string[]{ "card1", "user", "card2", "privilege"};
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param1);
        }

        /// <summary>
        /// Flips the ZB control flag, swaps the open and close icons, opens or closes the control
        /// window, and sends status 1 (on) or 2 (off) to the live streaming manager.
        /// </summary>
        private void ZhiboStateBtnFunc(Button btn)
        {
            MonoSingleton<TalnotiaZBControlMgr>.Instance.IsZBControlOn = !MonoSingleton<TalnotiaZBControlMgr>.Instance.IsZBControlOn;
            _liveCloseObj.SetActive(!MonoSingleton<TalnotiaZBControlMgr>.Instance.IsZBControlOn);
            _liveOpenObj.SetActive(MonoSingleton<TalnotiaZBControlMgr>.Instance.IsZBControlOn);
            // Status follows the flag after the flip: from off to on gives 1.
            int status = MonoSingleton<TalnotiaZBControlMgr>.Instance.IsZBControlOn ? 1 : 2;
            if (status == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITalnotiaZBControl>();
                MonoSingleton<TalnotiaZBControlMgr>.Instance.IsZBControlOn = true;
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITalnotiaZBControl>();
                MonoSingleton<TalnotiaZBControlMgr>.Instance.IsZBControlOn = false;
            }

            MonoSingleton<LiveStreamingMgr>.Instance.SendMsgStartLiveo(status);
        }

        /// <summary>
        /// Shows the VIP red point when PrivilegeCount is above zero and loads the badge for the
        /// current level; level 3 loads UI/Atlas/privilege/vip_3.png. The button becomes visible
        /// only after the sprite loads.
        /// </summary>
        void UpdateVipIcon()
        {
            vipRedPoint.gameObject.SetActive(MonoSingleton<RedPointMgr>.Instance.PrivilegeCount > 0);
            btnVipRoot.SetActive(true);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync($"UI/Atlas/privilege/vip_{MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel}.png", typeof(Sprite), delegate (UnityEngine.Object obj)
            {
                btnVip.GetComponent<Image>().sprite = obj as Sprite;
                btnVip.GetComponent<Image>().SetNativeSize();
                btnVip.gameObject.SetActive(true);
            });
        }

        /// <summary>
        /// Asks UIWenjuanMgr whether a survey exists; the icon itself is set up elsewhere through
        /// the activity icon flow.
        /// </summary>
        void UpdateWenjuanIcon()
        {
            MonoSingleton<UIWenjuanMgr>.Instance.SendMsgHasWenjuan();
        }

        /// <summary>
        /// Lays out top-right activity icons from LobbyMgr.topRight: showType 1 is a single icon,
        /// showType 3 is a scroll banner, and other types are skipped. A refresh hides every cell
        /// first, then reapplies the data.
        /// </summary>
        public void InitRightTopBtn()
        {
            var data = MonoSingleton<LobbyMgr>.Instance.topRight;
            // A non-empty name list means icons were shown before, so all cells and their children
            // are hidden first.
            if (curShowActivityIconName.Count > 0)
            {
                // Cells and their children are hidden, not destroyed; the cached icons and banners
                // are reused below.
                for (int i = 0; i < topRightIconLayout.childCount; i++)
                {
                    var parent = topRightIconLayout.GetChild(i);
                    for (int j = 0; j < parent.childCount; j++)
                    {
                        parent.GetChild(j).gameObject.SetActiveEx(false);
                    }
                    parent.gameObject.SetActiveEx(false);
                }

                // Single icons use the first entry of their iconList.
                for (int i = 0; i < data.Count; i++)
                {
                    if (data[i].showType == 1)
                    {
                        SetActivityIconActive(data[i].iconList[0].icon, true, info: data[i].iconList[0], fromDraw: false);
                    }
                    else if (data[i].showType == 3)
                    {
                        // An idle banner is reused when available; otherwise AddActScroll loads a
                        // new one.
                        LobbyActScrollImg idleScroll = GetIdleActScroll();
                        if (idleScroll == null)
                        {
                            LobbyIconLayoutData tempData = data[i];

                            // actScrollList.Count is passed as the index, which AddActScroll also
                            // uses to skip loads already pending.
                            AddActScroll(GetEmptyRightPos(), actScrollList.Count, tempData.iconList);
                        }
                        else
                        {
                            // A reused banner is moved into the cell and centred, keeping its
                            // local layout (worldPositionStays false).
                            idleScroll.transform.SetParent(GetEmptyRightPos(), false);
                            idleScroll.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                            idleScroll.gameObject.SetActiveEx(true);
                            idleScroll.SetData(data[i].iconList, actScrollList.Count);
                        }
                    }
                }
                // Rebuilt after the layout so the next call knows which icons were shown.
                curShowActivityIconName.Clear();
                for (int i = 0; i < data.Count; i++)
                {
                    if (data[i].showType == 1)
                    {
                        var iconInfo = data[i].iconList[0];
                        curShowActivityIconName.Add(iconInfo.icon);
                    }
                }
            }
            else
            {
                // First pass: nothing to hide, so icons are placed and recorded in one loop.
                for (int i = 0; i < data.Count; i++)
                {
                    if (data[i].showType == 1)
                    {
                        var iconInfo = data[i].iconList[0];
                        SetActivityIconActive(iconInfo.icon, true, info: iconInfo, fromDraw: false);
                        curShowActivityIconName.Add(iconInfo.icon);
                    }
                    else if (data[i].showType == 3)
                    {
                        LobbyActScrollImg idleScroll = GetIdleActScroll();
                        LobbyIconLayoutData tempData = data[i];
                        if (idleScroll == null)
                        {
                            AddActScroll(GetEmptyRightPos(), actScrollList.Count, tempData.iconList);
                        }
                        else
                        {
                            idleScroll.transform.SetParent(GetEmptyRightPos(), false);
                            idleScroll.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                            idleScroll.gameObject.SetActiveEx(true);
                            idleScroll.SetData(data[i].iconList, actScrollList.Count);
                        }
                    }
                }
            }
            // Forces the layout group to place the new cells in this frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(topRightIconLayout.GetComponent<RectTransform>());
        }

        /// <summary>
        /// Runs when LobbyMgr reports an icon's lock state changed. It unlocks the cached icon and
        /// then acts as if that icon had been clicked, dispatching by icon name to the matching
        /// manager request or window and recording tracking events.
        /// </summary>
        void CheckLobbyIconLockCallBack()
        {
            // Nothing to do without a current icon name.
            if (String.IsNullOrEmpty(MonoSingleton<LobbyMgr>.Instance.curCheckLockIconName))
            {
                return;
            }
            // When the icon just checked is the one LobbyMgr flagged as locked but now unlocked,
            // the icon list is requested again.
            if (MonoSingleton<LobbyMgr>.Instance.curLockButUnLockIcon.Equals(MonoSingleton<LobbyMgr>.Instance.curCheckLockIconName))
            {
                MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconInfo();
            }
            // Only icons already loaded can be unlocked here.
            if (LobbyActivityIconDic.ContainsKey(MonoSingleton<LobbyMgr>.Instance.curCheckLockIconName))
            {
                LobbyActivityIconDic[MonoSingleton<LobbyMgr>.Instance.curCheckLockIconName].ChangeLock(false);
            }

            // Names without a case fall through and only get the unlock above.
            switch (MonoSingleton<LobbyMgr>.Instance.curCheckLockIconName)
            {
                case "doushen":
                    Singleton<DoushenMgr>.Instance.SendReqDoushenInfo(true, "", 1);
                    string[] param1 = new string[]{ "card1", "hall"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "doushen_btn", param1);

                    string[] param2 = new string[]{ "card1", "icon", "card2", "doushen"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param2);

                    break;
                case "infiniteCoin":
                    Singleton<UIWXJBGiftMgr>.Instance.SendMsgWXGiftViewInfo();
                    string[] param3 = new string[]{ "card1", "icon", "card2", "infiniteCoin"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param3);
                    break;
                case "firstChargeV2":
                    // The first-charge window needs the activity result; without it the method
                    // returns before tracking.
                    if (MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult == null)
                        return;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFirstChargeView>();
                    string[] param4 = new string[]{ "card1", "icon", "card2", "firstChargeV2"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param4);
                    break;
                case "douYiDou":
                    MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn(1);
                    string[] param5 = new string[]{ "card1", "icon", "card2", "douYiDou"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param5);
                    break;
                case "mondayGift":
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<ZhouYiGiftShopView>();

                    string[] param6 = new string[]{ "card1", "icon", "card2", "mondayGift"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param6);
                    break;
                case "mysteryShopV2":
                    MonoSingleton<MysteryShopInfoMgr>.Instance.SendMsg();
                    MonoSingleton<MysteryShopInfoMgr>.Instance.enterType = 0;
                    string[] param7 = new string[]{ "card1", "icon", "card2", "mysteryShop"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param7);
                    break;
                case "signIn":
                    MonoSingleton<UICheckInMgr>.Instance.SendMsgGetInfo();
                    string[] param8 = new string[]{ "card1", "icon", "card2", "signIn"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param8);
                    break;

                case "alipay1fengou": // 1分购
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIOnePurchaseView>();
                    string[] param9 = new string[]{ "card1", "icon", "card2", "alipay1fengou"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param9);
                    break;

                case "activityCollection":
                    Singleton<ActivityCollectionMgr>.Instance.OpenView();
                    string[] param10 = new string[]{ "card1", "hall"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "new_year_enter", param10);
                    string[] param11 = new string[]{ "card1", "icon", "card2", "activityCollection"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param11);
                    break;

                case "accumulatePay":
                    Singleton<ActivityLeiChongMgr>.Instance.OpenView(null);
                    string[] param12 = new string[]{ "card1", "icon", "card2", "accumulatePay"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param12);

                    string[] param13 = new string[]{ "card1", "hall_icon"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "sum_pay", param13);
                    break;

                case "surveySystem":
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIWenjuanStartView>();
                    string[] param14 = new string[]{ "param_0", MonoSingleton<UIWenjuanMgr>.Instance.wenjuanID, "param01", "button_lobby"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "wenjuanClick", param14);

                    string[] param15 = new string[]{ "card1", "icon", "card2", "surveySystem"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param15);

                    break;

                case "goBackBundle":
                    MonoSingleton<UIUserBackActivityMgr>.Instance.SendMsgUserBackIconInfo();
                    MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("goBackBundle");
                    MonoSingleton<UIUserBackActivityMgr>.Instance.WinClickGA("back_icon");

                    string[] param16 = new string[]{ "card1", "icon", "card2", "goBackBundle"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param16);
                    break;

                case "goBackBundleV3":
                    MonoSingleton<UIUserBackNewActivityMgr>.Instance.SendMsgUserBackIconInfo();
                    MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("goBackBundleV3");
                    MonoSingleton<UIUserBackNewActivityMgr>.Instance.WinClickGA("back_icon");

                    string[] param17 = new string[]{ "card1", "icon", "card2", "goBackBundleV3"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param17);
                    break;

                case "activityCarnival":
                    MonoSingleton<CarnivalMgr>.Instance.GaEnterType = "hall_qingming_icon";
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonActivityView>();
                    PlayerPrefs.SetInt(CarnivalMgr.ClickQingmingIcon, 1);
                    MonoSingleton<GAHelper>.Instance.GACarnivalEnter("hall_qingming_icon");
                    string[] param19 = new string[]{ "card1", "icon", "card2", "activityCarnival"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param19);
                    break;
                case "treasure":
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDragonPalaceView>();
                    string[] param20 = new string[]{ "card1", "icon", "card2", "treasure"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param20);
                    break;
                case "pokerUnion":
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<VillageOfAnchorList>();
                    string[] param21 = new string[]{ "param01", "click", "param02", "dating"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "unionEvent", param21);

                    string[] param22 = new string[]{ "card1", "icon", "card2", "pokerUnion"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param22);
                    break;
                case "dailyGacha":
                    Singleton<DailyTreasureHuntMgr>.Instance.SendBaseReq();

                    string[] param23 = new string[]{ "card1", "hall"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "lucky_roll_btn", param23);
                    string[] param24 = new string[]{ "card1", "icon", "card2", "dailyGacha"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param24);
                    break;
                case "hyll":
                    MonoSingleton<UIMoreFortuneMgr>.Instance.SendRequestMoreFortuneInfo();

                    string[] param25 = new string[]{ "card1", "hall"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "good_luck_enter", param25);
                    string[] param26 = new string[]{ "card1", "icon", "card2", "hyll"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param26);
                    break;
                case "chipChallenge":
                    MonoSingleton<CoinGoMgr>.Instance.SendMsgChallengeInfo(true);
                    string[] param27 = new string[]{ "card1", "hall"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "coinrush_btn", param27);
                    string[] param28 = new string[]{ "card1", "icon", "card2", "chipChallenge"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param28);
                    break;
                case "sniping":
                    MonoSingleton<EvmeTia.GAManager>.Instance.track("ClickLobbyJujiButton");
                    Singleton<SniperAnchorMgr>.Instance.SendReqAnchorList();
                    string[] param29 = new string[]{ "card1", "icon", "card2", "sniping"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param29);
                    break;
                case "defendingAnchor":
                    Singleton<DefendingAnchorMgr>.Instance.SendAnchorList2();

                    string[] param30 = new string[]{ "card1", "enterList"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "Battle", param30);

                    string[] param31 = new string[]{ "card1", "icon", "card2", "defendingAnchor"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param31);
                    break;
                case "anchorCupMatch":
                    Singleton<AnchorCompetitionMgr>.Instance.SendReqSendPassWord(0, Singleton<AnchorCompetitionMgr>.Instance.InitInfoType);
                    string[] param32 = new string[]{ "card1", "icon", "card2", "anchorCupMatch"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param32);
                    break;
                case "live":
                    MonoSingleton<LiveStreamingMgr>.Instance.SendMsgLiveInfo();
                    string[] param33 = new string[]{ "card1", "hall"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "broadcast_btn", param33);
                    string[] param34 = new string[]{ "card1", "icon", "card2", "live"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param34);
                    break;
                case "cumulativeRecharge":
                    MonoSingleton<CumulativeRechargeMgr>.Instance.SendBaseReq();
                    string[] param35 = new string[]{ "card1", "hall"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "cumul_recharge_btn", param35);
                    string[] param36 = new string[]{ "card1", "icon", "card2", "cumulativeRecharge"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param36);

                    break;
                case "anchorReplay":
                    Singleton<AnchorGameRecordMgr>.Instance.SendAnchorReplayMainListVo();
                    string[] param37 = new string[]{ "card1", "hall", "card2", UserData.Instance.userName};
                    MonoSingleton<ReplayManager>.Instance.Track(param37);

                    string[] param38 = new string[]{ "card1", "icon", "card2", "anchorReplay"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param38);
                    break;
                case "luckyHunt":
                    string[] param39 = new string[]{ "card1", "hall"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "lucky_hunt_enter", param39);
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILuckyHuntView>();
                    string[] param40 = new string[]{ "card1", "hall"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "luckyHunt_btn", param40);
                    string[] param41 = new string[]{ "card1", "icon", "card2", "luckyHunt"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param41);
                    break;
                case "friendlyMatch":
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<FansMatchList>();
                    string[] param42 = new string[]{ "card1", "icon", "card2", "friendlyMatch"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param42);
                    break;
                case "peakMatch":
                    MonoSingleton<PeakRaceMgr>.Instance.ShowPeakRaceView(UIPeakRaceMain.ToggleType.Main, PeakRaceAnchorType.My);
                    string[] param43 = new string[]{ "card1", "hall"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "peakRace_Btn", param43);
                    string[] param44 = new string[]{ "card1", "icon", "card2", "peakRace"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param44);
                    break;
                case "newcomerGuideAct":
                    Singleton<NewcomerGuideActMgr>.Instance.OpenView();

                    string[] param45 = new string[]{ "card1", "icon", "card2", "newcomerGuideAct"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param45);
                    break;
                case "advancedGuideAct":
                    Singleton<NewcomerGuideActMgr>.Instance.OpenAdvancedView();

                    string[] param46 = new string[]{ "card1", "icon", "card2", "advancedGuideAct"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param46);
                    break;
                case "excellentGuideAct":
                    Singleton<NewcomerGuideActMgr>.Instance.OpenExcellentView();

                    string[] param47 = new string[]{ "card1", "icon", "card2", "excellentGuideAct"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param47);
                    break;
                case "zeroDiamondBundle":
                    Singleton<LingZuanGouMgr>.Instance.SendLingZuanGouMsg();
                    string[] param48 = new string[]{ "card1", "act"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "lingzuan_btn", param48);
                    break;
                case "topOnceMore":
                    MonoSingleton<ChongHuiDianFengMgr>.Instance.SendChongHuiDianFengMsg();
                    string[] param49 = new string[]{ "card1", "active"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "chongHuiDianFengOpen", param49);
                    break;
                case "blindBox":
                    Singleton<DecorationMgr>.Instance.OpenDecorationStore(false);
                    string[] param50 = new string[]{ "card1", "banner", "card2", "blindBox"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param50);
                    break;
                case "sxzp":
                    Singleton<SiXiangZhuanPanMgr>.Instance.SendSiXiangZhuanPanMsg();
                    string[] param51 = new string[]{ "card1", "pan_tao_enter", "card2", "banner_sixiang"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "activity_collection", param51);
                    break;
                case "baJieZP":
                    Singleton<ActivityCollectionMgr>.Instance.OpenView(ActivityType.BaJieZP);
                    string[] param52 = new string[]{ "card1", "pan_tao_enter", "card2", "banner_bajie"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "activity_collection", param52);
                    break;
                case "bjrsg":
                    Singleton<ActivityCollectionMgr>.Instance.OpenView(ActivityType.FeedMonkey);
                    string[] param53 = new string[]{ "card1", "activity_enter", "card2", "banner_dallelor"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "activity_collection", param53);
                    break;
                case "jumpToRoom":
                    // Same flow as the quick-start and more-modes buttons: a pending title refresh
                    // is sent first and the jump waits.
                    Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
                    if (UserData.Instance.userTitleInfo.needRefresh)
                    {
                        Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                        return;
                    }

                    // When the selected initial mode is the list index of "bdk", the go-fast
                    // window opens; any other index opens the secondary hall for that mode's
                    // play-mode string.
                    if (HallInfo.Instance.roomList.selectModeInit == MonoSingleton<RoomMgr>.Instance.GetListIndex("bdk"))
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGoFastMain>();
                    }
                    else
                    {
                        string playModeStr = MonoSingleton<RoomMgr>.Instance.GetPlayModeByListIndex(HallInfo.Instance.roomList.selectModeInit);
                        MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(playModeStr);
                    }
                    break;
                case "fansMatch":
                    MonoSingleton<FansMatchManager310>.Instance.OpenMatchList();
                    string[] param54 = new string[]{ "card1", "icon", "card2", "fansMatch"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param54);
                    break;
                case "playModeChallenge":
                    MonoSingleton<PlayModeChallengeMgr>.Instance.SendBaseReq();

                    string[] param55 = new string[]{ "card1", "icon_click"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "game_challenge_click", param55);
                    break;
                case "exclusiveSignIn":
                    MonoSingleton<DaldalinSignInMgr>.Instance.SendBaseReq();
                    string[] param56 = new string[]{ "card1", "hall"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "Chenzeqiandao_BAOGUANG", param56);
                    break;
                case "infiniteSurpriseBundle":
                    MonoSingleton<UIUnLimitedGiftMgr>.Instance.SendMsgUnlimitedGiftInfo();
                    break;
                case "legendWish":
                    Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore = 23;
                    Singleton<DecorationMgr>.Instance.OpenDecorationStore(false);
                    break;
                case "bhdfGift":
                    string bhdfPlayMode = "baihua";
                    // The play mode comes from the cached icon info when present, otherwise it
                    // falls back to "baihua"; the same value is used in the tracking event.
                    if (LobbyActivityIconDic.ContainsKey("bhdfGift"))
                    {
                        bhdfPlayMode = LobbyActivityIconDic["bhdfGift"].info.bundlePlayMode;
                        MonoSingleton<UIBhdfGiftMgr>.Instance.SendMsgBhdfGiftInfo(LobbyActivityIconDic["bhdfGift"].info.bundlePlayMode);
                    }
                    else
                    {
                        MonoSingleton<UIBhdfGiftMgr>.Instance.SendMsgBhdfGiftInfo("baihua");
                    }

                    string[] param57 = new string[]{ "card1", "hall", "card3", bhdfPlayMode};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "baihua11_btn", param57);
                    break;
                case "fishChallenge":
                    MonoSingleton<UIFishChallengeMgr>.Instance.SendMsgEnterInfo();
                    string[] param58 = new string[]{ "card1", "hall"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_diaoyu_btn", param58);
                    break;
                case "yearCollect":
                    Singleton<UIPuzzleMgr>.Instance.SendReqBaseInfo();
                    string[] param59 = new string[]{ "card1", "hall_click"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "puzzle_click", param59);
                    break;
                case "marblesGame":
                    Singleton<ActivityBalinkoMgr>.Instance.ReqMarblesInfo();
                    string[] param60 = new string[]{ "card1", "hall", "card2", "marblesGame"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param60);
                    break;
                case "rolePieceInfo":
                    Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore = 22;
                    Singleton<DecorationMgr>.Instance.OpenDecorationStore(false);
                    string[] param61 = new string[]{ "card1", "enter", "card2", "icon"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "jijia_mibao", param61);
                    break;
                case "gemWorkshop":
                    MonoSingleton<UIGemShopMgr>.Instance.SendBaseInfo(0);
                    string[] param62 = new string[]{ "card1", "enter_jewelry", "card2", "icon"};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "Jeweller", param62);
                    break;
                case "gameManual":
                    MonoSingleton<AnPaiBattlePassMgr>.Instance.SendReqAnPaiBattlePassInfo();
                    break;
                case "luckyEgg":
                    MonoSingleton<LuckyEggManager>.Instance.SendLuckyEggInfoMsg(false);
                    break;
                case "anchorPk":
                    MonoSingleton<ZhuBoPkMgr>.Instance.showFirst = true;
                    Singleton<SniperAnchorMgr>.Instance.SendReqAnchorList();
                    // On the TUYOOZB channel the click is tracked as zhubo_btn, on others as
                    // zhuli_btn.
                    if (Singleton<EvmeTia.AppInfoManager>.Instance.GetChannelName().Equals("TUYOOZB"))
                    {
                        string[] param63 = new string[]{ "card1", "hall"};
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "zhubo_btn", param63);
                    }
                    else
                    {
                        string[] param64 = new string[]{ "card1", "hall"};
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "zhuli_btn", param64);
                    }
                    break;
            }
        }

        /// <summary>
        /// Handler for CloseActivityCollectionGame; hides the drawer.
        /// </summary>
        void OnClickLobbyActivityIcon()
        {
            lobbyDrawer.Hide();
        }

        /// <summary>
        /// Shows or hides one activity icon by name under parent, or under the cell
        /// GetEmptyRightPos finds for that name. A cached icon is updated in place; an unknown name
        /// loads lobbyIcon_&lt;name&gt;.prefab and caches it.
        /// </summary>
        public void SetActivityIconActive(string activityName, bool show, Transform parent = null, IconLayoutSingleInfo info = null, bool fromDraw = false)
        {
            // With no parent given, the target cell comes from the top-right layout data.
            Transform index = parent;
            if (index == null)
            {
                index = GetEmptyRightPos(activityName);
            }
            if (LobbyActivityIconDic.ContainsKey(activityName))
            {
                // From the drawer, the cached icon is hidden and a clone named "clone" is shown in
                // the drawer slot, so the original stays in the cache.
                if (fromDraw)
                {
                    LobbyActivityIconDic[activityName].UpdateState(false, index, info);
                    var cloneIcon = Instantiate(LobbyActivityIconDic[activityName]);
                    cloneIcon.Init(activityName, cloneIcon.gameObject, info);
                    cloneIcon.UpdateState(show, index, info);
                    cloneIcon.gameObject.transform.name = "clone";
                }
                else
                {
                    LobbyActivityIconDic[activityName].UpdateState(show, index, info);
                }
            }
            else
            {
                // The prefab path is built from the icon name, so every icon name needs its own
                // prefab.
                string path = string.Format("UI/Prefabs/View/lobbyActiveBtn/lobbyIcon_{0}.prefab", activityName);
                StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(path, typeof(GameObject), delegate (UnityEngine.Object pref)
                {
                    if (pref == null)
                    {

                        QDebug.LogError("==Prefab加载有问题========>>" + activityName);
                        return;
                    }
                    // Two calls for the same name can both start loads; this check keeps only the
                    // first result and drops later ones.
                    if (LobbyActivityIconDic.ContainsKey(activityName))
                    {
                        return;
                    }
                    GameObject obj = Instantiate(pref as GameObject, index).gameObject;
                    // The component is added only if the prefab lacks it, then initialised and
                    // cached under the name.
                    LobbyActivityIconSingle activityBtn = obj.TryAddComponent<LobbyActivityIconSingle>();
                    activityBtn.Init(activityName, obj, info);
                    LobbyActivityIconDic.Add(activityName, activityBtn);
                }, false, true));

            }
        }

        /// <summary>
        /// Finds the top-right cell for an icon. Cells are named by 1-based data index, so
        /// topRight[0] maps to child "1". A single icon cell is sized 90x100 and a scroll cell
        /// 220x98. Returns null when nothing matches.
        /// </summary>
        private Transform GetEmptyRightPos(string activityName = null)
        {
            // With a null name, showType 1 entries are passed over, so only a showType 3 cell can
            // be returned.
            for (int i = 0; i < MonoSingleton<LobbyMgr>.Instance.topRight.Count; i++)
            {
                if (MonoSingleton<LobbyMgr>.Instance.topRight[i].showType == 1)
                {
                    if (activityName != null)
                    {
                        var iconInfo = MonoSingleton<LobbyMgr>.Instance.topRight[i].iconList[0];
                        if (activityName == iconInfo.icon)
                        {
                            // The match is activated and resized before it is returned, so callers
                            // get a visible cell.
                            Transform groupCell = topRightIconLayout.Find((i + 1).ToString());
                            groupCell.gameObject.SetActiveEx(true);
                            groupCell.GetComponent<RectTransform>().sizeDelta = new Vector2(90, 100);
                            return groupCell;
                        }
                    }
                }
                else if (MonoSingleton<LobbyMgr>.Instance.topRight[i].showType == 3)
                {
                    Transform groupCell = topRightIconLayout.Find((i + 1).ToString());
                    groupCell.gameObject.SetActiveEx(true);
                    groupCell.GetComponent<RectTransform>().sizeDelta = new Vector2(220, 98);
                    return groupCell;
                }
            }
            // The caller receives null when no entry matches.
            return null;
        }

        /// <summary>
        /// Fills up to four left slots from LobbyMgr.leftIcon: an empty list hides the slot,
        /// showType 3 gets a scroll banner, one icon gets an activity icon, and more than one icon
        /// gets a drawer button. An empty leftIcon list leaves the slots unchanged.
        /// </summary>
        private void InitLeftBtn()
        {
            if (MonoSingleton<LobbyMgr>.Instance.leftIcon.Count == 0)
            {
                return;
            }
            // Drawer buttons are registered again below, so the map is cleared first.
            drawerBtnDic.Clear();
            // Entries past four, or past the data length, are ignored.
            for (int i = 0; i < 4; i++)
            {
                if (i >= MonoSingleton<LobbyMgr>.Instance.leftIcon.Count)
                {
                    break;
                }
                IconLayoutDrawer data = MonoSingleton<LobbyMgr>.Instance.leftIcon[i];
                Transform thisTransform = leftActivityBtnList[i];
                // A previous occupant is hidden and parked under the lobby root, which is how
                // GetIdleDrawerBtn and GetIdleActScroll later spot it as free.
                if (thisTransform.childCount > 0)
                {
                    Transform child = thisTransform.GetChild(0);
                    child.gameObject.SetActiveEx(false);
                    child.SetParent(transform, false);
                }
                // Copy of i captured by the click closure below, so each drawer opens its own
                // slot.
                int idx = i;
                // Slots without icons are hidden and skipped.
                if (data.iconList.Count == 0)
                {
                    thisTransform.gameObject.SetActiveEx(false);
                    continue;
                }
                if (data.showType == 3)
                {
                    LobbyActScrollImg idleScroll = GetIdleActScroll();
                    if (idleScroll == null)
                    {
                        AddActScroll(thisTransform, actScrollList.Count, data.iconList, true);
                    }
                    else
                    {
                        idleScroll.transform.SetParent(thisTransform, false);
                        // Left banners sit 55 units right of the slot origin, the same offset
                        // AddActScroll uses when isLeft is true.
                        idleScroll.GetComponent<RectTransform>().anchoredPosition = new Vector2(55, 0);
                        idleScroll.gameObject.SetActiveEx(true);
                        idleScroll.GetComponent<LobbyActScrollImg>().SetData(data.iconList, actScrollList.Count);
                        idleScroll.transform.localScale = Vector3.one;
                    }
                    thisTransform.gameObject.SetActiveEx(true);
                    continue;
                }
                // A single icon goes straight into the slot through SetActivityIconActive.
                if (data.iconList.Count == 1)
                {
                    SetActivityIconActive(data.iconList[0].icon, true, thisTransform, data.iconList[0]);
                }
                // Several icons share a drawer button that opens lobbyDrawer for this slot.
                if (data.iconList.Count > 1)
                {
                    // Reuses a parked drawer button if one exists; otherwise AddDrawerBtn loads a
                    // new one, which registers itself in drawerBtnDic when done.
                    Button drawerBtn = GetIdleDrawerBtn();
                    if (drawerBtn == null)
                    {
                        AddDrawerBtn(thisTransform, idx);
                    }
                    else
                    {
                        drawerBtn.transform.SetParent(thisTransform, false);
                        drawerBtn.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                        drawerBtn.onClick.RemoveAllListeners();
                        // Listeners are replaced so a reused button opens only this slot's drawer.
                        drawerBtn.onClick.AddListener(() =>
                        {
                            SendGADrawerClickEvent(data.drawerName);
                            lobbyDrawer.Show(idx, thisTransform);
                        });
                        drawerBtn.transform.Find("Icon").GetComponent<URLRawImage>().ImgUrl = data.drawerIcon;
                        drawerBtn.transform.Find("desc").GetComponent<Text>().text = data.drawerName;
                        drawerBtn.gameObject.SetActiveEx(true);

                        if (MonoSingleton<RedPointMgr>.Instance.lobbyDrawerRedPointIDList.Contains(data.drawerId))
                        {
                            drawerBtn.transform.Find("redPoint").gameObject.SetActiveEx(true);
                        }
                        else
                        {
                            drawerBtn.transform.Find("redPoint").gameObject.SetActiveEx(false);
                        }

                        // Add throws if two left slots share a drawer id, since the map was
                        // cleared only once above.
                        drawerBtnDic.Add(data.drawerId, drawerBtn.transform);
                    }
                }
                thisTransform.gameObject.SetActiveEx(true);

            }
            // Syncs red points for the buttons registered so far.
            RefreshDrawerRedPoint();
        }

        /// <summary>
        /// Loads a drawer button prefab into a left slot; loadingDrawerID keeps a second request
        /// for the same slot from starting while one is pending.
        /// </summary>
        private void AddDrawerBtn(Transform parent, int idx)
        {
            if (loadingDrawerID.Contains(idx))
            {
                return;
            }
            loadingDrawerID.Add(idx);
            // The slot index is copied for the closure; leftIcon[idx] is read when the load
            // finishes, so the button reflects the data at that time.
            int dataIdx = idx;
            StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(
                "UI/Prefabs/View/lobbyLeftActiveBtn/btn_drawer.prefab", typeof(UnityEngine.GameObject),
                    delegate (UnityEngine.Object pref)
                    {
                        if (pref == null)
                        {
                            return;
                        }
                        // If leftIcon shrank before the load finished, this index lookup throws.
                        IconLayoutDrawer data = MonoSingleton<LobbyMgr>.Instance.leftIcon[idx];
                        var newDrawerBtn = Instantiate(pref as GameObject, parent).GetComponent<Button>();
                        newDrawerBtn.gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                        newDrawerBtn.onClick.AddListener(() => { SendGADrawerClickEvent(data.drawerName);lobbyDrawer.Show(dataIdx, parent); });
                        newDrawerBtn.gameObject.SetActive(true);
                        newDrawerBtn.transform.Find("Icon").GetComponent<URLRawImage>().ImgUrl = data.drawerIcon;
                        newDrawerBtn.transform.Find("desc").GetComponent<Text>().text = data.drawerName;
                        drawerBtnList.Add(newDrawerBtn.transform);
                        if (MonoSingleton<RedPointMgr>.Instance.lobbyDrawerRedPointIDList.Contains(data.drawerId))
                        {
                            newDrawerBtn.transform.Find("redPoint").gameObject.SetActiveEx(true);
                        }
                        else
                        {
                            newDrawerBtn.transform.Find("redPoint").gameObject.SetActiveEx(false);
                        }
                        // The slot is freed for future loads once the button is built.
                        loadingDrawerID.Remove(dataIdx);
                        // A reused button may already hold this id, so the new one is added only
                        // if the id is missing.
                        if (!drawerBtnDic.ContainsKey(data.drawerId))
                        {
                            drawerBtnDic.Add(data.drawerId, newDrawerBtn.transform);
                        }
                    }, false, true));
        }

        /// <summary>
        /// Records a drawer_click event; callers in this view pass only the drawer name, so card2
        /// and card3 go out as empty strings.
        /// </summary>
        public void SendGADrawerClickEvent(string card1 = "", string card2 = "", string card3 = "")
        {
            string[] param2 = new string[]{ "card1", card1, "card2", card2, "card3", card3};
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "drawer_click", param2);
        }

        /// <summary>
        /// Returns the first drawer button parked under the lobby root, the spot InitLeftBtn moves
        /// old slot contents to, or null when none is free.
        /// </summary>
        Button GetIdleDrawerBtn()
        {
            if (drawerBtnList.Count == 0)
            {
                return null;
            }
            for (int i = 0; i < drawerBtnList.Count; i++)
            {
                // A parked button has the lobby root as its direct parent.
                if (drawerBtnList[i].parent == transform)
                {
                    return drawerBtnList[i].GetComponent<Button>();
                }
            }
            return null;
        }

        /// <summary>
        /// Shows the red point on each registered drawer button whose id is in RedPointMgr's list;
        /// an empty list hides them all.
        /// </summary>
        private void RefreshDrawerRedPoint()
        {
            if (MonoSingleton<RedPointMgr>.Instance.lobbyDrawerRedPointIDList.Count > 0)
            {
                foreach (var item in drawerBtnDic)
                {
                    if (MonoSingleton<RedPointMgr>.Instance.lobbyDrawerRedPointIDList.Contains(item.Key))
                    {
                        item.Value.Find("redPoint").gameObject.SetActiveEx(true);
                    }
                    else
                    {
                        item.Value.Find("redPoint").gameObject.SetActiveEx(false);
                    }
                }
            }
            else
            {
                foreach (var item in drawerBtnDic)
                {
                    item.Value.Find("redPoint").gameObject.SetActiveEx(false);
                }
            }
        }

        /// <summary>
        /// Returns the first banner that is inactive or has no parent, or null when all are in use.
        /// </summary>
        LobbyActScrollImg GetIdleActScroll()
        {
            if (actScrollList.Count == 0)
            {
                return null;
            }
            for (int i = 0; i < actScrollList.Count; i++)
            {
                // Banners hidden in InitRightTopBtn or parked in InitLeftBtn count as idle.
                if (actScrollList[i].transform.parent == null || (!actScrollList[i].gameObject.activeSelf))
                {
                    return actScrollList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Number of banner loads started; compared with the idx argument so a pending load for
        /// that index is not started twice.
        /// </summary>
        private int AddActScrollCount = 0;
        /// <summary>
        /// Loads a banner into parent. idx is the banner count at call time, so a second call made
        /// before the first finishes sees the same idx while the counter has already moved past it,
        /// and returns.
        /// </summary>
        private void AddActScroll(Transform parent, int idx, List<IconLayoutSingleInfo> iconList, bool isLeft = false)
        {
            // Example: the first call has idx 0 and counter 0, so it loads and the counter becomes
            // 1; a second call before the load ends has idx 0 and 1 > 0, so it is skipped.
            if (AddActScrollCount > idx)
            {
                return;
            }
            AddActScrollCount++;
            StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(
                "UI/Prefabs/View/UILobby/UILobbyActivityScrollImg.prefab", typeof(UnityEngine.GameObject),
                    delegate (UnityEngine.Object pref)
                    {
                        if (pref == null)
                        {
                            return;
                        }
                        LobbyActScrollImg newActScrollBtn = Instantiate(pref as GameObject, parent).GetComponent<LobbyActScrollImg>();
                        if (isLeft)
                        {
                            newActScrollBtn.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(55, 0);
                        }
                        else
                        {
                            newActScrollBtn.gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                        }
                        newActScrollBtn.SetData(iconList, idx);
                        newActScrollBtn.gameObject.SetActiveEx(true);
                        actScrollList.Add(newActScrollBtn);

                    }, false, true));
        }

        /// <summary>
        /// Shows the current grade name and fills the slider with progress in that grade; the last
        /// grade shows full.
        /// </summary>
        private void UpdateGloryRoadLevel()
        {
            var newLevel = MonoSingleton<GloryRoadMgr>.Instance.GetCurGrade();

            textI.text = MonoSingleton<GloryRoadMgr>.Instance.GetGradeName(newLevel);
            if (MonoSingleton<GloryRoadMgr>.Instance.IsLastGrade())
            {
                _touxianSlider.value = 1;
            }
            else
            {
                var curScore = MonoSingleton<GloryRoadMgr>.Instance.GetCurScore();
                // The total is cast to float so the division keeps its fraction; 30 points of 120
                // gives 0.25.
                var totalScore = (float)MonoSingleton<GloryRoadMgr>.Instance.GetGradeTotalScore(newLevel);
                var value = curScore / totalScore;
                _touxianSlider.value = value;
            }
            // A three-character grade name moves the slider to a fixed position (73, 1.3); other
            // lengths keep the current position.
            if (textI.text.Length == 3)
            {
                _touxianSlider.GetComponent<RectTransform>().anchoredPosition = new Vector2(73, 1.3f);
            }
        }

        /// <summary>
        /// Two event-driven openers for the two defending-anchor list views.
        /// </summary>
        private void OpenDefendingAnchorList()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorListView>();
        }

        private void OpenDefendingAnchorList2()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorListView2>();
        }

        /// <summary>
        /// Opens the defending-anchor view for the current match. The anchor waiting for
        /// challengers gets a select view; everyone else gets the main view. The seven-star variant
        /// picks the 2 versions. Nothing opens without match state.
        /// </summary>
        private void OpenDefendingAnchorMain()
        {
            if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo == null || Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchState == null)
            {
                return;
            }
            // The select view needs both conditions: the anchor id equals this user and the match
            // state is WAIT_HEROES.
            if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.anchorId == UserData.Instance.userId && Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchState.state == MatchStateEnum.WAIT_HEROES)
            {
                if (Singleton<DefendingAnchorMgr>.Instance.IsSevenStarDefendingAnchor())
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorSelectView2>();
                else
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorSelectView>();
            }
            else
            {
                if (Singleton<DefendingAnchorMgr>.Instance.IsSevenStarDefendingAnchor())
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMainView2>();
                else
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMainView>();
            }
            // A loading overlay that is still open is closed once the view is up.
            if (MonoSingleton<UILoadingView>.Instance.IsLoadingOpen())
            {
                MonoSingleton<UILoadingView>.Instance.CloseLoading();
            }
            Debug.Log("<color=yellow>Debug--------------------------OpenDefendingAnchorMain</color>");
            // Clearing the pending info also re-enables ActivityBtnFunc, which returns while a
            // location is set.
            MonoSingleton<LobbyMgr>.Instance.defendingAnchorInfo = null;
            // Unsubscribes itself, so after a successful open this handler runs once per
            // registration; the next OnEnable registers it again.
            EventCenter.Instance.Unregister(NotifyUInumber.OpenDefendingAnchorMainView, new EventCenter.EventNoneHandler(OpenDefendingAnchorMain));
        }

        /// <summary>
        /// Quick-start: for listed play modes whose table guide is unfinished it opens the guide
        /// pop-up and stops. Otherwise it shows loading and either sends a pending title refresh or
        /// starts the quick start.
        /// </summary>
        private void QuickStartBtnFunc(Button btn)
        {
            string[] param2 = new string[]{ "card1", "quickstart"};

            MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "hall_btn", param2);
            int quickStartRoomId = QuickStartLogicCtrl.Instance.quickStartRoomId;

            Sessions sessionDatas = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(quickStartRoomId);

            if (sessionDatas != null)
            {
                string curPlayMode = sessionDatas.playMode;

                // The guide check is skipped when RoomMgr marks the room as duobao lingji mode.
                if (!MonoSingleton<RoomMgr>.Instance.isDuoBaoLingjiMode(quickStartRoomId))
                {
                    // Only these play modes require a finished table guide before quick start.
                    if (curPlayMode.Equals("xueliubabao", StringComparison.Ordinal)
                    || curPlayMode.Equals("xueliubabao_duobao", StringComparison.Ordinal)
                    || curPlayMode.Equals("xueliubabao_mirror", StringComparison.Ordinal)
                    || curPlayMode.Equals("xueliubabao_baihua", StringComparison.Ordinal)
                    || curPlayMode.Equals("bomb_shuangdizhu", StringComparison.Ordinal)
                    || curPlayMode.Equals("gandengyan", StringComparison.Ordinal)
                    || curPlayMode.Equals("combo_bomb_joker", StringComparison.Ordinal)
                    || curPlayMode.Equals("super_guandan", StringComparison.Ordinal)
                    || curPlayMode.Equals("qiwangwuersan", StringComparison.Ordinal)
                        || curPlayMode.Equals("zhahongyan", StringComparison.Ordinal))
                    {
                        if (!MonoSingleton<GuideMgr>.Instance.TableGuideIsFinish(curPlayMode))
                        {
                            UIGuideStartPopupView.ViewData viewData = new UIGuideStartPopupView.ViewData();
                            viewData.playMode = curPlayMode;
                            viewData.enterType = "room";
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGuideStartPopupView>(null, viewData);
                            return;
                        }
                    }
                }
            }
            // Any current loading overlay is closed before a new one is shown; the arguments go to
            // ShowLoading as they stand.
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<UILoadingView>.Instance.ShowLoading(20f, 0.5f, 175, "正在加载中...");
            string[] param1 = new string[]{ "card1", QuickStartLogicCtrl.Instance.GetCurrentModeGA()};
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "ClickStartQuicklyInHall", param1);
            // A title refresh started here continues to a table, not a room.
            Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritTable;
            // When a refresh is needed the loading overlay is closed again and quick start waits
            // for the title flow.
            if (UserData.Instance.userTitleInfo.needRefresh)
            {
                Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                MonoSingleton<UILoadingView>.Instance.CloseLoading();
            }
            else
            {
                QuickStartLogicCtrl.Instance.QuickStartBtnFunction("quickStart");
            }
        }

        /// <summary>
        /// Refreshes name, avatar, coin and diamond labels, requests hall info, then updates the
        /// designation and quick-start label; registered for PlayerInfoUpdate and also called from
        /// TopInfoSet.
        /// </summary>
        public void UpdateUserDataInfo()
        {
            // Long names are shortened by ConvertLongStr2Short with a limit of 7.
            _userName.text = GameCommon.ConvertLongStr2Short(UserData.Instance.userName, 7);
            updateHead();
            _txtCoin.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            _txtDiamond.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            // Argument 0 here; CallOnEnable sends 1 for the same request.
            MonoSingleton<LobbyMgr>.Instance.SendReqHallInfo(0);
            RefreshDesignation();
            RefreshQuickStartShow();
        }

        /// <summary>
        /// Swaps the 3D role to the user's current role id.
        /// </summary>
        public void UpdateUserDataRoleId()
        {
            Singleton<DDZ3DMgr>.Instance.ChangeRole(UserData.Instance.roleId);
        }

        /// <summary>
        /// Loads the avatar from the user's picture URL and head item key
        /// "item:&lt;headKindId&gt;". The callback releases the previous resident head resource
        /// when the path changes, so only one stays resident.
        /// </summary>
        private void updateHead()
        {
            _userAvatar.imgSizeType = ImageSizeType.NativeSizeScale;
            string keyStr = string.Format("item:{0}", UserData.Instance.headKindId);

            GameCommon.SetHeadAvatar(_userAvatar, UserData.Instance.purl, keyStr, 1f, true, (string path) =>
            {
                // An unchanged path is kept resident, not released and reloaded.
                if (lastHeadItemPath != path)
                {
                    MonoSingleton<ResourceMgr>.Instance.ReleaseResident(lastHeadItemPath);
                }
                lastHeadItemPath = path;
            });
        }

        /// <summary>
        /// Shows the designation badge from the cached personal profile; id 0 hides it. The image
        /// comes from the item config when it has an imagePath, otherwise from the profile's
        /// picture URL.
        /// </summary>
        void RefreshDesignation()
        {
            if (Singleton<PersonalInfoMgr>.Instance.userProfileUserInfoUser == null)//没打开过头像界面，为空是正常
            {
                return;
            }
            Designation info = Singleton<PersonalInfoMgr>.Instance.userProfileUserInfoUser.user_info.designation;
            // Hidden for id 0; the steps below run only for a real designation.
            designationImg.gameObject.SetActive(info.id != 0);
            if (info.id != 0)
            {
                designationImg.ClearImgUrl();
                designationImg.GetComponent<RectTransform>().sizeDelta = new Vector2(130, 130);
                // The config lookup key is "item:<kindId>" with field imagePath.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var itemName, $"item:{info.kindId}", "imagePath"))
                {
                    // For the kind id the comment names, the icon is picked from
                    // DarkCardsKingMgr's list by the index it returns for countAsLevel.
                    if (info.kindId == 18202) // 暗斗王称号
                    {
                        int idx = MonoSingleton<DarkCardsKingMgr>.Instance.GetAnDouWangChengHaoIdxByRank(info.countAsLevel);
                        itemName = MonoSingleton<DarkCardsKingMgr>.Instance .chenghaoIconPathList[idx];
                    }
                    
                    GameCommon.LoadRawImage(designationImg.GetComponent<RawImage>(), itemName, ImageSizeType.NativeSizeScale);
                }
                else
                {
                    // The URL branch resets the scale before setting the image URL.
                    designationImg.transform.localScale = Vector3.one;
                    designationImg.ImgUrl = info.pic;
                }
            }
        }


        /// <summary>
        /// 当界面关闭
        /// </summary>
        protected override void OnDisable()
        {
            // base.OnDisable runs first, then the lobby clean-up.
            base.OnDisable();
            CallOnDisable();

        }

        /// <summary>
        /// Stops this view's coroutines, removes the quick-start guide, and unless the app is
        /// quitting clears balloonInHall, marks the animator closed and hides the 3D role when
        /// hideRole is true.
        /// </summary>
        public void CallOnDisable(bool hideRole = true)
        {
            // Pending delayed work is cancelled here: resize, AfterAniDone delay, icon loads
            // started on this component, and chest animations.
            StopAllCoroutines();
            if (quickStartGuideRoot != null)
            {
                Destroy(quickStartGuideRoot);
                quickStartGuideRoot = null;
            }

            // After OnApplicationQuit, the animator, manager flags and 3D role are left alone.
            if (isQuit)
            {
                return;
            }

            MonoSingleton<LobbyMgr>.Instance.balloonInHall = false;
            _animator.SetBool("AniOpened", false);
            // The role is hidden only while the DDZ3DMgr singleton is valid.
            if (hideRole && Singleton<DDZ3DMgr>.IsValid())
                Singleton<DDZ3DMgr>.Instance?.HideRole();
        }

        /// <summary>
        /// Copies QuickStartLogicCtrl's show string into the quick-start label.
        /// </summary>
        private void RefreshQuickStartShow()
        {
            _txtQuickStartName.text = QuickStartLogicCtrl.Instance.quickStartShowStr;
        }

        /// <summary>
        /// Refreshes the avatar frame from the user's decoration (slot 3 passed to
        /// SetSelfDecorationShow) and the pendant image.
        /// </summary>
        private void RefreshDecorationLobbyShow()
        {
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out DecorationRewardData frameData);
            LoadItemPicFromLocalOrWebForLobby(_rewardKuang, frameData);
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_userGuajian);
        }

        /// <summary>
        /// Shows a decoration item in the frame's "pic" child, trying sources in order: effect
        /// prefab from config, config image path, local picture path, then the item's picture URL.
        /// The first source found wins.
        /// </summary>
        private void LoadItemPicFromLocalOrWebForLobby(GameObject rewardGO, DecorationRewardData rewardData)
        {
            GameObject picObj = rewardGO.transform.Find("pic").gameObject;
            Transform picTrans = picObj.transform;
            // Earlier effects and URL images are cleared first so the sources do not overlap.
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(picTrans);
            string itemKey = "item:" + rewardData.kindId;
            picObj.GetComponent<URLRawImage>().ClearImgUrl();
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string prefabPath, itemKey, "prefabPath"))
            {
                // Effect prefabs are drawn at 0.8 scale with the sorting order of the enclosing
                // canvas layer, so they render in that layer.
                picTrans.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                int sortingOrder = gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortingOrder, picTrans, Convert.ToInt32(rewardData.kindId), prefabPath, false, null);
                return;
            }
            picTrans.localScale = Vector3.one;
            // Static images use scale 1.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string imagePath, itemKey, "imagePath"))
            {
                GameCommon.LoadRawImage(picObj.GetComponent<RawImage>(), imagePath, ImageSizeType.None);
                return;
            }
            // A non-empty local path loads from disk before the web URL is tried.
            string localPicPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId, 1L);
            if (localPicPath != "")
            {
                GameCommon.LoadRawImage(picObj.GetComponent<RawImage>(), localPicPath, ImageSizeType.None);
                return;
            }
            // Last resort: the URL from the reward data.
            picObj.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
        }

        /// <summary>
        /// Starts the video pop load only when the lobby video info has a video with a URL.
        /// </summary>
        private void ShowVideoLobby()
        {
            if (Singleton<VideoMgr>.Instance.videoLobbyInfo.video != null && Singleton<VideoMgr>.Instance.videoLobbyInfo.video.videoUrl != null)
            {
                StartCoroutine(InitVideoPrefab());
            }
        }

        /// <summary>
        /// Single entry for the per-enable data fill.
        /// </summary>
        void InitData()
        {
            BeforeLobbyShowSetData();

        }

        /// <summary>
        /// Fill order: top bar, play modes with no lock refresh, bottom bar, reset of button
        /// scales, mall bubble check.
        /// </summary>
        void BeforeLobbyShowSetData()
        {
            TopInfoSet();
            UpdateModeUI(0);

            BottomInfoSet();
            // Scales are reset to one so buttons left scaled by a previous animation show at
            // normal size.
            for (int i = 0; i < lobbyBtns.Length; i++)
            {
                lobbyBtns[i].gameObject.GetComponent<RectTransform>().localScale = Vector3.one;
            }
            RefreshMallTips();
        }

        /// <summary>
        /// Post-entry step, run by the LoginToHallDisplayFinish event or after a 0.5 s delay. On
        /// first entry it queues login pop-ups or the lucky egg and starts the secondary hall
        /// manager; on later entries it requests title status and may queue back-to-hall pop-ups.
        /// </summary>
        void AfterAniDone()
        {
            if (MonoSingleton<LobbyMgr>.Instance.lobbyRefresh == false)//大厅已经进入过了，本次为刷新下数据，比如机率刷新，重登下是走的退出大厅--再次进入大厅流程，会刷新头衔
            {
                MonoSingleton<UISettingMgr>.Instance.SendReqUserTitleShowStatus();
            }
            // This branch runs once: it sets lobbyRefresh to false, so later calls take the else
            // branch.
            if (MonoSingleton<LobbyMgr>.Instance.lobbyRefresh)
            {
                if (MonoSingleton<LuckyEggManager>.Instance.OpenLuckyEggOnLogin)
                {
                    MonoSingleton<LuckyEggManager>.Instance.SendLuckyEggInfoMsg(true);
                }
                else
                {
                    Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_LOGIN_TO_HALL);
                }
                // Cleared after the login pop-ups are requested, so they are requested once per
                // login.
                MonoSingleton<LobbyMgr>.Instance.lobbyRefresh = false;
                MonoSingleton<SecondaryHallMgr>.Instance.Startup();
            }
            else
            {
                if (MonoSingleton<LuckyEggManager>.Instance.OpenLuckyEggOnLogin)
                {
                    MonoSingleton<LuckyEggManager>.Instance.SendLuckyEggInfoMsg(true);
                }
                // Back-to-hall pop-ups and the newcomer tip depend on LobbyMgr.allowBackHallMsg.
                if (MonoSingleton<LobbyMgr>.Instance.allowBackHallMsg)
                {
                    Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_BACK_TO_HALL);

                    TryShowNewPlayerBookTip();
                }
            }

        }

        /// <summary>
        /// Set once the tip has been considered in this view's lifetime, so it is tried at most
        /// once per instance.
        /// </summary>
        private bool hasShowNewPlayerBookTip = false;
        private IconLayoutSingleInfo newPlayerBookIconInfo;

        /// <summary>
        /// Shows the newcomer icon's tip bubble once per day, only when that icon is loaded and its
        /// info carries tip text, then hides it after the DelayCallBack delay of 5.
        /// </summary>
        private void TryShowNewPlayerBookTip()
        {
            if (LobbyActivityIconDic.ContainsKey("newcomerGuideAct"))
            {
                if (!hasShowNewPlayerBookTip)
                {
                    newPlayerBookIconInfo = LobbyActivityIconDic["newcomerGuideAct"].info;
                    // hasShowNewPlayerBookTip is set only when tip text exists, so an icon without
                    // tips leaves later calls free to try again.
                    if (newPlayerBookIconInfo != null && newPlayerBookIconInfo.tips != null && !String.IsNullOrEmpty(newPlayerBookIconInfo.tips))
                    {
                        hasShowNewPlayerBookTip = true;
                        // The stored value is parsed as seconds; a fixed default is used when no
                        // value was saved.
                        if (!GameCommon.IsSameDay(Int64.Parse(PlayerPrefs.GetString(lastDayKey, "1709782060"))))
                        {
                            if (LobbyActivityIconDic["newcomerGuideAct"].Root.transform.Find("iconTip"))
                            {
                                LobbyActivityIconDic["newcomerGuideAct"].Root.transform.Find("iconTip").gameObject.SetActiveEx(true);
                                // The current seconds are stored before the bubble is hidden,
                                // which marks the day as used.
                                PlayerPrefs.SetString(lastDayKey, GameCommon.NowTimerSeconds().ToString());
                                // The callback looks the icon up again, so it needs the icon still
                                // in the dictionary when it fires.
                                GameCommon.DelayCallBack(5, () => {
                                    LobbyActivityIconDic["newcomerGuideAct"].Root.transform.Find("iconTip").gameObject.SetActiveEx(false);
                                });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Requests first-charge info, the tabbed item list and bag data; run on first entry and
        /// after reconnect.
        /// </summary>
        private void LeftInfoSetFirst()
        {
            MonoSingleton<UIFirstChargeMgr>.Instance.SendMsgFirstChargeInfo();
            MonoSingleton<BagMgr>.Instance.SendItemListWithTabsReqMsg();
            Singleton<UpdateUserData>.Instance.SendMsg_Bag();
        }

        /// <summary>
        /// Updates bulletin reward info before rebuilding the bottom bar.
        /// </summary>
        void BottomInfoSet()
        {
            Singleton<UIBulletinActivityMgr>.Instance.UpdateHasRewardInfo();
            ResetLobbyBottom();
        }

        /// <summary>
        /// Top bar fill. On first entry the mail list itself is refreshed; on later entries only
        /// the mail red point is redrawn from cached state. The live button follows
        /// LobbyMgr.showLiveCDK.
        /// </summary>
        void TopInfoSet()
        {
            UpdateUserDataInfo();
            RefreshDecorationLobbyShow();
            // The branch depends on lobbyRefresh, which AfterAniDone clears after first entry.
            if (MonoSingleton<LobbyMgr>.Instance.lobbyRefresh)
            {
                Singleton<UIEmailMgr>.Instance.UpdateEmailList(); //避免其余模块都要监听
            }
            else
            {
                UpdateEmailUnReadInfo();//重复登陆的时候，会导致监听消失
            }
            _liveStateBtn.gameObject.SetActive(MonoSingleton<LobbyMgr>.Instance.showLiveCDK);
        }

        /// <summary>
        /// HallMsg handler: patches play-mode buttons with the given lock flag and rebuilds the
        /// bottom bar.
        /// </summary>
        void UpdateModeUI(int isRefreshPlayModeLock)
        {
            UpdatePlayMode
                (isRefreshPlayModeLock);
            ResetLobbyBottom();
        }

        /// <summary>
        /// Opens the share window.
        /// </summary>
        void ShareToWx(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<HallShareView>();
        }

        /// <summary>
        /// 特权消息通知
        /// </summary>
        /// <param name="netpackage"></param>
        private void HandlePrivilegeNotify(TMsgBody netpackage)
        {
            // Only the privilege notify action is handled; other actions on the channel are
            // ignored.
            if (netpackage.ActionName == "dizhu_privilege_notify")
            {
                // A payload of another type, or with no result, skips the level update but still
                // sends PrivilegeNotify.
                var res = (netpackage.registerObj as PrivilegeNotifyPackage)?.result;
                if (res != null)
                {
                    MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel = res.currentLevel;
                    UpdateVipIcon();
                    MonoSingleton<ChatMgr>.Instance.ResetTableIDAndRoomID();
                }

                // PrivilegeNotify is sent for every privilege notify action.
                EventCenter.Instance.SendEvent(NotifyUInumber.PrivilegeNotify);
            }
        }

        /// <summary>
        /// Sets the month card button's red point, owned badge and discount tag from
        /// YueKaMgr.stateData: red_point when redPoint is 1, has when active is 1, zhekou when
        /// discountTips is non-empty.
        /// </summary>
        void UpdateYueKaState()
        {
            if (yueKaBtn == null)
            {
                return;
            }
            yueKaBtn.transform.Find("red_point").gameObject.SetActiveEx(Singleton<YueKaMgr>.Instance.stateData.redPoint == 1);

            GameObjectEx.SetActiveEx(yueKaBtn.transform.Find("has").gameObject, Singleton<YueKaMgr>.Instance.stateData.active == 1);

            GameObjectEx.SetActiveEx(yueKaBtn.transform.Find("zhekou").gameObject, !String.IsNullOrEmpty(Singleton<YueKaMgr>.Instance.stateData.discountTips));
        }

        /// <summary>
        /// A first-charge state change triggers a full activity icon request.
        /// </summary>
        void UpdateFirstChargeIcon()
        {
            MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconInfo();
        }

        /// <summary>
        /// Requests month card data, which the manager uses to show its view, and records the
        /// click.
        /// </summary>
        private void ShowCareFreeCardView()
        {
            SoundMgr.Instance.PlayVoice(SoundDefine.BTN_CLICK_POSITIVE);
            Singleton<YueKaMgr>.Instance.SendYueKaMsg();
            string[] param29 = new string[]{ "card1", "hall"};
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EventType.game, "month_card_btn", param29);
        }

        /// <summary>
        /// Bag red point follows decorationCount; it waits until ResetLobbyBottom has set
        /// _bagRedPoint.
        /// </summary>
        void RefreshDecorationRedPoint()
        {
            if (_bagRedPoint == null)
            {
                return;
            }
            _bagRedPoint.gameObject.SetActive(MonoSingleton<RedPointMgr>.Instance.decorationCount > 0);
        }

        /// <summary>
        /// Store red point follows decorationStoreRedPoint, and the blindBox banner image gets the
        /// matching update.
        /// </summary>
        void RefreshDecorationStoreRedPoint()
        {
            decorationRedPoint.gameObject.SetActive(MonoSingleton<RedPointMgr>.Instance.decorationStoreRedPoint > 0);
            RefreshLobbyActScrollRed("blindBox");
        }

        /// <summary>
        /// Set by OnApplicationQuit so CallOnDisable skips work during shutdown.
        /// </summary>
        private bool isQuit = false;

        public void OnApplicationQuit()
        {
            isQuit = true;
        }

        Text state;
        /// <summary>
        /// Shows the burst effect toggle under topGroup when its node exists and binds it to
        /// OnClickEffC; the label reflects XLManager.isShowBurstEff.
        /// </summary>
        void InitControlEff()
        {
            Transform effC = topGroup.Find("controlEff");
            if (effC == null)
            {
                return;
            }
            effC.gameObject.SetActiveEx(true);
            topGroup.Find("controlEff/UISoundButton").GetComponent<UISoundButton>().AddListener(OnClickEffC);
            state = topGroup.Find("controlEff/UISoundButton/state").GetComponent<Text>();
            state.text = MonoSingleton<XLManager>.Instance.isShowBurstEff ? "开启" : "关闭";
        }
        /// <summary>
        /// Flips XLManager's burst effect flag and updates the label to match.
        /// </summary>
        void OnClickEffC()
        {
            MonoSingleton<XLManager>.Instance.isShowBurstEff = !MonoSingleton<XLManager>.Instance.isShowBurstEff;
            state.text = MonoSingleton<XLManager>.Instance.isShowBurstEff ? "开启" : "关闭";
        }


        /// <summary>
        /// Starts the chest animation only when TargetTaskMgr reports target tasks to show.
        /// </summary>
        void CheckSmallTarget()
        {
            if (Singleton<TargetTaskMgr>.Instance.CheckTargetTaskCount())
            {
                StartCoroutine(IECheckSmallTarget());
            }
        }
        /// <summary>
        /// After one frame it loads a chest burst effect into the bottom group and the flying box
        /// prefab; both loads run in parallel.
        /// </summary>
        IEnumerator IECheckSmallTarget()
        {
            yield return null;
            MonoSingleton<ResourceMgr>.Instance.LoadAsync("EffPref/DDZ_qkds_bx_suanjie/baoxiang_chuxian.prefab", typeof(GameObject), obj =>
            {
                GameObject chestBombEff = Instantiate(obj as GameObject, bottomGroup);
                // The burst is removed after boxDelayTime * boxNum seconds (0.1 * 6 = 0.6),
                // matching the time the boxes take to launch.
                Timer.DelayCallBack(boxDelayTime * boxNum, _ => { GameObjectEx.SetActiveEx(chestBombEff, false); Destroy(chestBombEff); });
            }, true, false);

            // Box spawning starts as a separate coroutine on this component once the prefab
            // arrives.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Prefabs/View/targetTask/lobbyFlyBox.prefab", typeof(GameObject), obj =>
            {
                StartCoroutine(IEShowChestAni(obj as GameObject));
            }, true, false);
        }

        /// <summary>
        /// Spawns boxNum boxes 0.1 s apart, each flying to btn_task with a random start point and
        /// force.
        /// </summary>
        IEnumerator IEShowChestAni(GameObject go)
        {
            var rand = new System.Random();
            Transform bottomBox = bottomGroup.Find("btn_task");
            for (int i = 0; i < boxNum; i++)
            {
                // Next has an exclusive upper bound: target x is in [-80, 79], x force is twice
                // that, and y is in [120, 219].
                float randTargetX = rand.Next(-80, 80);
                float randForceX = randTargetX * 2;
                float randForceY = rand.Next(120, 220);
                // NextDouble * 2 - 1 gives a value in [-1, 1), scaled by 60 to a sideways offset
                // in [-60, 60).
                float randOffset = (((float)rand.NextDouble() * 2) - 1) * 60;
                var bagGo = Instantiate(go, bottomGroup);
                bagGo.GetComponent<FlyToTarget>().Init(bottomBox, new Vector3(randTargetX, randForceY, 0), new Vector3(randForceX, randOffset, 0));
                // The wait is created anew each box, so boxes launch at steady intervals.
                yield return new WaitForSeconds(boxDelayTime);
            }
        }

        /// <summary>
        /// After leaving the fishing game, the frame, pendant and designation are redrawn.
        /// </summary>
        void ExitBuyuRefresh()
        {
            RefreshDecorationLobbyShow();
            RefreshDesignation();
        }

        /// <summary>
        /// Animates the lobby out before opening the secondary hall. The animator is disabled so
        /// DOTween can move the four groups one layer width or height off screen in 0.4 s. The
        /// avatar frame is hidden at once.
        /// </summary>
        void EnterSubHallView()
        {
            //播放出门动画
            float time = 0.4f;
            _animator.enabled = false;
            // Left and bottom move in the negative direction, right and top in the positive
            // direction, each by the full layer size.
            leftGroup.DOLocalMoveX(-MonoSingleton<DDZUIMgr>.Instance.GetLayerSize().x, time);
            rightGroup.DOLocalMoveX(MonoSingleton<DDZUIMgr>.Instance.GetLayerSize().x, time);
            topGroup.DOLocalMoveY(MonoSingleton<DDZUIMgr>.Instance.GetLayerSize().y, time);
            bottomGroup.DOLocalMoveY(-MonoSingleton<DDZUIMgr>.Instance.GetLayerSize().y, time);
            _rewardKuang.transform.localScale = Vector3.zero;
            // The secondary hall opens after 0.1 s, while the 0.4 s slide is still running.
            time = 0.1f;

            GameCommon.DelayExecute(time, OpenSubHall);
        }

        /// <summary>
        /// Opens the secondary hall and turns the lobby animator back on in the open callback.
        /// </summary>
        private void OpenSubHall(object[] callbackparams)
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISecondaryHallView>((UIBaseView view) => { _animator.enabled = true; });
        }
    }
}
