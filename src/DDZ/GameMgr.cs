/*
 * Keeps the game running across scenes: Start brings up many singleton managers in batches spread
 * over several frames, then registers the login jump and message handler and begins login. Each
 * frame Update pumps the event center and, unless a smoothing window is open, the message service
 * and DataCenter; it also checks for screen resizes and ticks Timer. SmoothStartFun opens that
 * window and Update counts it down. Pause and resume change Time.timeScale, and on resume queued
 * messages and events are handled at once. JumpToGame waits for DecorationMgr's login flag before
 * loading the scene and opening the lobby.
 */
using DDZ.Bridge;
using DDZ.UI;
using GamePlugin;
using System.Collections;
using EvmeTia;
using UnityEngine;

namespace DDZ
{
  public class GameMgr : MonoSingleton<GameMgr>
  {
    private bool _isInBackGround;
    /// <summary>
    /// Start sets both of these only after the config and 3D managers have finished, so they are
    /// null for the first frames and every use checks for null.
    /// </summary>
    private EventCenter _eventMgr;
    private QMsgService _msgService;
    /// <summary>
    /// While _issmooth is set, Update skips the message service and DataCenter, and _smoothTime
    /// holds the seconds left in that window.
    /// </summary>
    private bool _issmooth;
    private float _smoothTime;
    private int lastwidth;
    private int lastheight;
    private bool isQuit;

    private void Awake()
    {
      // Keeps this object through the scene load in LoadCurrentScene, so Update keeps pumping
      // events and messages.
      Object.DontDestroyOnLoad(this.gameObject);
      // Caching the starting size keeps the first ScreenAdjust from reporting a resize that never
      // happened.
      this.lastwidth = Screen.width;
      this.lastheight = Screen.height;
    }

    public bool GetSmooth()
    {
      return this._issmooth;
    }

    private IEnumerator Start()
    {
      // Both initializers are awaited first, so every Startup below runs only after they finish.
      yield return Singleton<ConfigFormMgr>.Instance.Initialize();
      yield return Singleton<DDZ3DMgr>.Instance.Initialize();
      this._eventMgr = EventCenter.Instance;
      this._msgService = QMsgService.Instance;
      MonoSingleton<LocationMgr>.Instance.Startup();
      MonoSingleton<RedPointMgr>.Instance.Startup();
      Singleton<PersonalInfoMgr>.Instance.Startup();
      Singleton<UserTitleMgr>.Instance.Startup();
      Singleton<UpdateUserData>.Instance.Startup();
      Singleton<DetailInfoMgr>.Instance.Startup();
      Singleton<ExshopProductInfoMgr>.Instance.Startup();
      Singleton<QuickExchangeAddrMgr>.Instance.Startup();
      MonoSingleton<ExchangeAddrInfoMgr>.Instance.Startup();
      Singleton<ExchangeInfoMgr>.Instance.Startup();
      Singleton<DDZ.UI.UIEmailMgr>.Instance.Startup();
      Singleton<DecorationMgr>.Instance.Startup();
      Singleton<DDZ.UI.UIRewardIntegrateMgr>.Instance.Startup();
      // Each yield return null ends a batch, spreading the Startup calls over several frames;
      // within a batch they run in the order written.
      yield return null;
      MonoSingleton<DDZ.UI.LobbyMgr>.Instance.Startup();
      MonoSingleton<PopWindMgr>.Instance.Startup();
      MonoSingleton<StoreMgr>.Instance.Startup();
      MonoSingleton<ExchangeStoreMgr>.Instance.Startup();
      MonoSingleton<ShutDownMgr>.Instance.Startup();
      MonoSingleton<CountBuyProductsMgr>.Instance.Startup();
      MonoSingleton<BagMgr>.Instance.Startup();
      yield return null;
      MonoSingleton<DDZ.UI.RoomMgr>.Instance.Startup();
      MonoSingleton<QuickStartResPopupMgr>.Instance.Startup();
      Singleton<RoomBaseConfMgr>.Instance.Startup();
      yield return null;
      Singleton<DDZ.UI.AchievementMgr>.Instance.Startup();
      MonoSingleton<MatchMgr>.Instance.Startup();
      MonoSingleton<MatchJiesuanManager>.Instance.Startup();
      MonoSingleton<DDZ.UI.DDZArenaMgr>.Instance.Startup();
      MonoSingleton<DDZ.UI.DDZArenaOBMgr>.Instance.Startup();
      MonoSingleton<TableLogicCtrl>.Instance.Startup();
      MonoSingleton<TableQueueExeMgr>.Instance.Startup();
      MonoSingleton<FxMgr>.Instance.Startup();
      MonoSingleton<AIMgr>.Instance.Startup();
      MonoSingleton<TDLZAIHelp>.Instance.Startup();
      Singleton<FriendTableManager>.Instance.Startup();
      MonoSingleton<FriendTableJiesuanManager>.Instance.Startup();
      Singleton<PochanMgr>.Instance.Startup();
      Singleton<BaopeiMgr>.Instance.Startup();
      Singleton<CardPlayerMgr>.Instance.Startup();
      Singleton<MagicSmilesMgr>.Instance.Startup();
      MonoSingleton<ChatMgr>.Instance.Startup();
      MonoSingleton<TableManager>.Instance.Startup();
      Singleton<SpecialJiesuanMgr>.Instance.Startup();
      Singleton<BFGetBulletMgr>.Instance.Startup();
      yield return null;
      MonoSingleton<DDZ.UI.UIFirstChargeMgr>.Instance.Startup();
      Singleton<PushWindowMgr>.Instance.Startup();
      Singleton<DDZ.UI.UIOneGiftMgr>.Instance.Startup();
      Singleton<ChargeRebateMgr>.Instance.Startup();
      Singleton<DDZ.UI.UIBulletinActivityMgr>.Instance.Startup();
      Singleton<DDZ.UI.UITurnplateMgr>.Instance.Startup();
      StoreFreeRewardMgr.Instance.Init();
      MonoSingleton<DDZ.UI.UILuckyHuntMgr>.Instance.Startup();
      MonoSingleton<GameFinishGiftMgr>.Instance.Startup();
      Singleton<DDZFiveStarMgr>.Instance.Startup();
      MonoSingleton<RuChangKaMgr>.Instance.Startup();
      MonoSingleton<DDZ.UI.UITaskInTableMgr>.Instance.Startup();
      yield return null;
      Singleton<Login>.Instance.Startup();
      MonoSingleton<ZhuBoPkMgr>.Instance.Startup();
      MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBackgroundView>(null, null);
      MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITipsView>(null, null);
      MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICoinEffView>(null, null);
      Singleton<TotalRechargeMgr>.Instance.Startup();
      Singleton<DDZ.UI.UIMatchMgr>.Instance.Startup();
      Singleton<DoushenMgr>.Instance.Startup();
      Singleton<DragonPalaceMgr>.Instance.Startup();
      MonoSingleton<DDZ.UI.GameGuideRewardMgr>.Instance.Startup();
      MonoSingleton<DDZ.UI.GuideMgr>.Instance.Startup();
      Singleton<DiscountStoreMgr>.Instance.Startup();
      MonoSingleton<DDZ.UI.PeakRaceMgr>.Instance.Startup();
      Singleton<GiftRecommendMgr>.Instance.Startup();
      MonoSingleton<DDZ.UI.FansMatchManager310>.Instance.Startup();
      yield return null;
      // The handlers are registered only after every manager has started, and before login is
      // requested.
      QDebug.Log("开始登录处理：" + Time.realtimeSinceStartup.ToString());
      EventCenter.Instance.Register(UIEventType.UI_LOGIN_WINDOW_JUMPTOGAME, new EventCenter.EventNoneHandler(this.JumpToGame));
      this.RegisterMsg();
      DDZGAManagerBridge.Instance.track(INEventType.game, InEventStr.Funnel, new string[4]{ "card1", "GameMgr", "card2", "Login_Start" });
      PluginMonoSingleton<DDZLoginExtern>.Instance.Login();
      EvmeTia.NativeInterface.isNotificationOpened();
    }

    public void SmoothStartFun(float smoothTime = 3f)
    {
      this._issmooth = true;
      // Keeps the longer of the time left and the time asked for. With 2 s left, a call with 3
      // sets 3; with 5 s left it stays 5. The flag is set in both cases.
      if (_smoothTime >= (double) smoothTime)
        return;
      this._smoothTime = smoothTime;
    }

    public void ClearSmoothFun()
    {
      this._issmooth = false;
      this._smoothTime = 0.0f;
    }

    public void OnApplicationPause(bool isPause)
    {
      if (isPause)
      {
        this._isInBackGround = true;
        // Scaled time slows to a tenth, and Time.deltaTime shrinks with it, so the smoothing
        // countdown also runs slower.
        Time.timeScale = 0.1f;
        QDebug.Log((object) "切到后台了！！ Application enter background!!!");
      }
      else
      {
        // On resume the login flag is cleared and normal time restored, and the message service is
        // resumed and pumped once along with the event center, so nothing waits for the next
        // frame.
        Singleton<Login>.Instance.isloginin = false;
        this._isInBackGround = false;
        Time.timeScale = 1f;
        QMsgService.Instance.Resume();
        if (this._msgService != null)
          this._msgService.Update();
        if (this._eventMgr != null)
          this._eventMgr.Update();
        // Event 2923 is sent only if no device location has been got yet; 2032 and 2033 are sent
        // on every resume.
        if (!MonoSingleton<LocationMgr>.Instance.isDeviceLocationGot)
        {
          Debug.Log("GameMgr EventCenter.Instance.SendEvent(EventType.EVENT_TRY_TO_GOT_LOCATION_AFTER_COMEBACK_FROM_BACKGROUND);");
          EventCenter.Instance.SendEvent(2923);
        }
        EventCenter.Instance.SendEvent(2032);
        EventCenter.Instance.SendEvent(2033);
        EvmeTia.NativeInterface.isNotificationOpened();
        QDebug.Log((object) "切回前台了！！ Application come back from background!!!");
      }
    }

        public bool IsInBackground()
        {
            return this._isInBackGround;
        }

        private void Update()
        {
            if (this._eventMgr != null)
                this._eventMgr.Update();
            if (this._issmooth)
            {
                // The window counts down by scaled frame time and closes at zero or below, so
                // message handling resumes on the next frame. For example, a 3 s window at 60 fps
                // closes after about 180 frames.
                this._smoothTime -= Time.deltaTime;
                if (_smoothTime <= 0.0)
                {
                    this._issmooth = false;
                    this._smoothTime = 0.0f;
                }
            }
            else
            {
                if (this._msgService != null)
                    this._msgService.Update();
                DataCenter.update();
            }
            this.ScreenAdjust();
            Timer.Update();
        }

    private void ScreenAdjust()
    {
      // Sends UI_VIEWRESIZE_UPDATE once per change in width or height, then caches the new size so
      // the event is not sent again until the size changes.
      if (this.lastwidth == Screen.width && this.lastheight == Screen.height)
        return;
      this.lastwidth = Screen.width;
      this.lastheight = Screen.height;
      QDebug.Log("=======屏幕变化", null);
      EventCenter.Instance.SendEvent(UIEventType.UI_VIEWRESIZE_UPDATE);
    }

    protected override void OnDestroy()
    {
      // Only these managers are torn down. GiftRecommendMgr is destroyed only if IsValid reports
      // it, and _msgService only if Start got far enough to set it.
      Singleton<UpdateUserData>.Instance.Destroy();
      Singleton<Login>.Instance.Destroy();
      if (this._msgService != null)
        this._msgService.Destroy();
      Singleton<PushWindowMgr>.Instance.Destroy();
      if (Singleton<GiftRecommendMgr>.IsValid())
        Singleton<GiftRecommendMgr>.Instance.Destroy();
      base.OnDestroy();
    }

    private void JumpToGame()
    {
      // If the login return flag is already set, the scene loads now; otherwise waitRet checks it
      // every frame and loads once it becomes true.
      if (Singleton<DecorationMgr>.Instance.isLoginReturn)
        this.LoadCurrentScene();
      else
        this.StartCoroutine(this.waitRet());
    }

    private void RegisterMsg()
    {
      QMsgService.Instance.RegisterMsg("dizhu", new QMsgService.MsgHandler(this.DizhuMsgRspHandler));
    }

    private IEnumerator waitRet()
    {
      while (!Singleton<DecorationMgr>.Instance.isLoginReturn)
        yield return 0;
      this.LoadCurrentScene();
    }

    private void LoadCurrentScene()
    {
      // DecorationMgr supplies the scene ID, and the lobby opens from the completion callback
      // passed to LoadSceneByID.
      MonoSingleton<ScenesMgr>.Instance.LoadSceneByID(Singleton<DecorationMgr>.Instance.GetLoginCurrScene(), () => MonoSingleton<DDZ.UI.LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null));
    }

    private void DizhuMsgRspHandler(TMsgBody netpackage)
    {
      // Ignores replies with no registered object and any action other than message_show_test; for
      // that action the object is cast to MessageShowTestPackage and its result message is logged
      // as an error.
      if (netpackage.registerObj == null)
        return;
      string actionName = netpackage.ActionName;
      if (actionName == null || !(actionName == "message_show_test"))
        return;
      QDebug.LogError((object) (netpackage.registerObj as MessageShowTestPackage).result.message);
    }

    public void OnApplicationQuit()
    {
      this.isQuit = true;
    }
  }
}
