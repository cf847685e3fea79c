/*
 * Manage is the long-lived root of the plugin UI: a singleton created on demand from a Resources
 * prefab and kept across scene loads. On Start it fades in the splash and asks NativeInterface
 * which game to launch and with what parameters, storing the hall token before entering.
 * EnterPluginGame and ExitPluginGame switch currentGame and drive SceneMgr. Entering starts a
 * coroutine that sends a tracking event every minute, and exiting stops it and sends one last
 * event. The class also offers an HTTP GET helper, a debug-only fish config panel, a per-frame
 * notch fix, and methods that only reference types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DDZ;
using DDZ;
using Fish;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EvmeTia;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GamePlugin
{
    public class Manage : MonoBehaviour
    {
        /** 全局单例 */
        public static Manage Instance
        {
            get
            {
                // Unity's overloaded bool is false for a destroyed object too, so a destroyed root
                // gets rebuilt. Awake runs during Instantiate and has already set _instance by the
                // time the assignment here runs.
                if (!_instance)
                {
                    _instance = GameObject.Instantiate(Resources.Load<GameObject>("pluginRoot")).GetComponent<Manage>();
                }

                return _instance;
            }
            set
            {
                _instance = value;
            }
        }
        
        private static Manage _instance;
        
        public GameObject bgNode;
        public Image imgBg;
        public Image imgBgFish;
        public Image imgBgDDZ;
        public CanvasGroup cg;
        public GameObject debugView;
        public Button btnFishExit;
        public Text lbl_version;
        public RectTransform node_fishConfig;
        public InputField input_fishClientId;
        public InputField input_fishVersion;
        public InputField input_fishCDN;
        
        //当前游戏状态
        public PluginGameType currentGame;
        
        //刘海屏检查
        public bool hasNotch;
        public int notchHeight;
        
        /** 协程：一分钟打点 */
        private Coroutine _oneMinuteLogCo;
        /** 一分钟打点数据 */
        private Dictionary<string, string> _oneMinuteLogData = new Dictionary<string, string>
        {
            { "event", "one_minite_log" },
            { "game_id", "0" }
        };
        
        private void Awake()
        {
            // A second root, whether from the prefab or from a scene, destroys itself so only the
            // first survives. The return skips Init for it.
            if (_instance)
            {
                Destroy(gameObject);
                return;
            }

            DontDestroyOnLoad(gameObject);
            _instance = this;

            Debug.Log("[Manage]Awake");
            // debugView must be assigned in the prefab. It is shown only in debug mode.
            debugView.SetActive(NativeInterface.isDebugMode);
            
            this.Init();
            AvoidClip();
        }
        
        private void Start()
        {
            this.ShowSplash();
            StartCoroutine(AutoEnter());
            StartCoroutine(GetNotchInfo());
            
            PreventCodeStrip();
        }
        
        private void Init()
        {
            var loadSceneMgr = SceneMgr.Instance;
            var buyuLogin = FishLoginExtern.Instance;
            var nativeMgr = NativeInterface.Instance;

            if (!NativeInterface.isDebugMode)
            {
                Destroy(GameObject.Find("Reporter"));
            }

            Certificate.inst.last_valid_conclusion = 0;
            Certificate.inst.verified = true;
            Certificate.inst.is_adult = true;

            // Shows the display version and the app version together, for example "1.2.0/v100".
            lbl_version.text = $"{Global.displayVersion}/v{AppInfoManager.Version}";
            SetFishExitButton(false);
            GameObjectEx.SetActiveEx(node_fishConfig.gameObject, false);
        }

        private void ShowSplash()
        {
            imgBgFish.gameObject.SetActive(false);
            imgBgDDZ.gameObject.SetActive(false);
            
            // Starts fully transparent and fades to opaque over one second with DOTween.
            this.imgBg.color = new Color(0f, 0f, 0f, 0f);
            this.imgBg.DOFade(1f, 1f);
        }
        
        private IEnumerator AutoEnter()
        {
            // Waits one frame before querying NativeInterface for the launch game.
            yield return null;
            var gameType = PluginMonoSingleton<NativeInterface>.Instance.GetEnterGame();
            var paramsJson = PluginMonoSingleton<NativeInterface>.Instance.GetEnterParams(gameType);
            // An empty parameter string means no game is entered automatically. Invalid JSON or a
            // non-string token is caught and logged, and no game is entered.
            if (paramsJson != "")
            {
                try
                {
                    // FishLoginExtern.OnGetFishLoginTokenResult later sends this token as
                    // snsToken.
                    PluginLogin.HallPluginToken = (string)JObject.Parse(paramsJson).GetValue("token");
                    Debug.Log("[Manage]AutoEnter:" + gameType + ",token:" + PluginLogin.HallPluginToken);
                    EnterPluginGame(gameType);
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
            yield return null;
        }

        private IEnumerator GetNotchInfo()
        {
            // Only logs screen metrics. hasNotch and notchHeight are read here, not computed.
            Debug.Log($"[Manage]screen params {Screen.width}x{Screen.height} // {Screen.safeArea.width}x{Screen.safeArea.height}");
            
            var trans = GetComponent<RectTransform>();
            var size = trans.sizeDelta;
            Debug.Log($"[Manage]screen trans {size.x}x{size.y}");
            
            var currentResolution = Screen.currentResolution;
            Debug.Log($"[Manage]Screen.currentResolution {currentResolution.width}x{currentResolution.height}");
            
            var dpi = Screen.dpi;
            Debug.Log($"[Manage]Screen.dpi {dpi}");
            
            Debug.Log($"[Manage]notchInfo {this.hasNotch} : {this.notchHeight}");
            yield return null;
        }

        public void SetActive(bool active)
        {
            if (this.bgNode)
            {
                this.bgNode.SetActive(active);
            }
            
            if (this.debugView)
            {
                // The debug view follows both the debug flag and the requested state, so it never
                // appears outside debug mode.
                this.debugView.SetActive(NativeInterface.isDebugMode && active);
            }
            
            this.cg.gameObject.SetActive(active);
        }
        
        /// <summary>
        /// Fades the CanvasGroup over one second after delay seconds, then applies the hard
        /// SetActive. With active false, the alpha goes 1 to 0 and the nodes are hidden. With true,
        /// it goes 0 to 1 and they are shown.
        /// </summary>
        public void SetActive(bool active, float delay) 
        {
            float start;
            float end;
            
            if (active)
            {
                start = 0;
                end = 1;
            }
            else
            {
                start = 1;
                end = 0;
            }

            this.cg.alpha = start;
            this.cg.gameObject.SetActive(true);
            var dur = 1;
            this.cg.DOFade(end, dur).SetDelay(delay).OnComplete(()=>
            {
                this.SetActive(active);
                this.cg.alpha = end;
            });
            
        }

        public void ChangeBg(string gameType)
        {
            switch (gameType)
            {
                case GameTypeNames.GAME_FISH:
                    break;
                case GameTypeNames.GAME_DDZ:
                break;
                case GameTypeNames.GAME_MJ:
                    break;
            }
        }
        
        public void EnterPluginGame(string gameType, string param = null)
        {
            switch (gameType)
            {
                case GameTypeNames.GAME_FISH:
                    // Only fish refuses to enter again; DDZ and MJ run their setup on every call.
                    if (currentGame == PluginGameType.Fish)
                    {
                        Debug.LogWarning("already enter fish");
                        return;
                    }
                    
                    StartCoroutine(GetNotchInfo());
                    ChangeBg(GameTypeNames.GAME_FISH);
                    // currentGame is set before StartOneMinuteLog, because that method reads it to
                    // choose game_id.
                    currentGame = PluginGameType.Fish;
                    if (NativeInterface.isDebugMode)
                    {
                        // In debug mode the config panel opens instead, and
                        // OnClickFishConfigFinish carries on with EnterBuyu and the logging.
                        ShowFishConfig();
                    }
                    else
                    {
                        SceneMgr.Instance.EnterBuyu();
                        StartOneMinuteLog();
                    }
                    break;
                
                case GameTypeNames.GAME_DDZ:
                    currentGame = PluginGameType.DDZ;
                    ChangeBg(GameTypeNames.GAME_DDZ);
                    SceneMgr.Instance.EnterDDZ();
                    
                    StartOneMinuteLog();
                    break;
                
                case GameTypeNames.GAME_MJ:
                    ChangeBg(GameTypeNames.GAME_MJ);
                    currentGame = PluginGameType.MJ;
                    break;
                default: 
                    break;
            }
        }

        /**
         * 回到UIHall主界面
         */
        public void ExitPluginGame()
        {
            Debug.Log("ExitPluginGame");
            // The log stops first, so the final tracking event still carries the game_id of the
            // game being left.
            StopOneMinuteLog();

            // Each branch fades the root back in with no delay and tears down its own scene. When
            // no game is active, the state is only reset.
            switch (currentGame)
            {
                case PluginGameType.Fish:
                    SetFishExitButton(false);
                    SetActive(true, 0);
                    SceneMgr.Instance.ExitBuyu();
                    currentGame = PluginGameType.None;
                    break;

                case PluginGameType.DDZ:
                    SetActive(true, 0);
                    SceneMgr.Instance.ExitDDZ();
                    NativeInterface.Instance.ShowCocos();
                    currentGame = PluginGameType.None;
                    break;

                case PluginGameType.MJ:
                    SetActive(true, 0);
                    currentGame = PluginGameType.None;
                    break;
            }

            currentGame = PluginGameType.None;
        }
        
        public void ManualEnter()
        {
            NativeInterface.Instance.SetDebugMode("1");
            EnterPluginGame("Fish");
        }

        public void ManualEnterDDZ()
        {
            EnterPluginGame(GameTypeNames.GAME_DDZ);
        }

        public void ExitGame()
        {
            ExitPluginGame();
        }
        
        public void ShowFishConfig()
        {
            GameObjectEx.SetActiveEx(node_fishConfig.gameObject, true);
            input_fishCDN.text = GamePluginInfo.GetFishHostServerURL();
            input_fishClientId.text = GamePluginInfo.FishClientId;
            input_fishVersion.text = Global.displayVersion;
        }

        public void OnClickFishConfigFinish()
        {
            // This logs the host URL before debugCDNUrl is updated below.
            Debug.Log("Fish URL: " + HostRemoteServices
                    .GetHostServerURL());
            GameObjectEx.SetActiveEx(node_fishConfig.gameObject, false);
            // Of the three inputs, only the CDN text is applied; the client ID and version fields
            // are display only.
            GamePluginInfo.debugCDNUrl = input_fishCDN.text;
            SceneMgr.Instance.EnterBuyu();
            StartOneMinuteLog();
        }
        
        public void OnSDKPurchaseResult(string result)
        {
            // Purchase results reach DDZ only while DDZ is the current game; otherwise they are
            // dropped.
            if (currentGame == PluginGameType.DDZ)
            {
                Debug.Log("[Manage]Send Purchase Result To DDZ: " + result);
                MonoSingleton<LORSANEXManager>.Instance.PayResult(result);
            }
        }
        
        public void SetFishExitButton(bool isShow)
        {
            btnFishExit.gameObject.SetActive(isShow);
        }
        
        public void HttpGet(string uri, int timeout, Action<int, string> callback)
        {
            StartCoroutine(SendRequest(uri, timeout, callback));
        }

        /// <summary>
        /// The callback gets -1 with the error for network failures, -2 for HTTP error statuses,
        /// and 0 with the body on success. Because of the using block, the request is disposed once
        /// the callback returns.
        /// </summary>
        IEnumerator SendRequest(string uri, int timeout, Action<int, string> callback)
        {
            using (UnityWebRequest request = UnityWebRequest.Get(uri))
            {
                // A timeout of zero or less falls back to 15 seconds.
                request.timeout = timeout > 0 ? timeout : 15;
                yield return request.SendWebRequest();
                if (request.isNetworkError)
                {
                    callback(-1, request.error);
                }
                else if (request.isHttpError)
                {
                    callback(-2, request.error);
                }
                else
                {
                    callback(0, request.downloadHandler.text);
                }
            }
        }

        public void StartOneMinuteLog()
        {
            // Maps the current game to the game_id sent with each event, for example Fish to "88".
            // Unknown states get "9999".
            switch (Instance.currentGame)
            {
                case PluginGameType.Fish:
                    this._oneMinuteLogData["game_id"] = "88";
                    break;

                case PluginGameType.MJ:
                    this._oneMinuteLogData["game_id"] = "-1";
                    break;

                case PluginGameType.DDZ:
                    this._oneMinuteLogData["game_id"] = "20533";
                    break;

                default:
                    this._oneMinuteLogData["game_id"] = "9999";
                    break;
            }

            // The handle is overwritten. The loop sends the first event at once, without waiting a
            // minute.
            this._oneMinuteLogCo = StartCoroutine(OneMinuteLog());
        }

        public void StopOneMinuteLog()
        {
            // A final event is sent only if logging was ever started. The handle is not cleared,
            // so a later call sends another event.
            if (this._oneMinuteLogCo != null)
            {
                StopCoroutine(this._oneMinuteLogCo);
                
                //停止时再发送一次数据
                SendOneMinuteLog();
            }
        }

        private IEnumerator OneMinuteLog()
        {
            while (true)
            {
                this.SendOneMinuteLog();
                // WaitForSeconds uses scaled time, so setting Time.timeScale to 0 pauses the
                // reports.
                yield return new WaitForSeconds(60f);
            }
        }

        private void SendOneMinuteLog()
        {
            // The event name is passed separately from the "event" entry in the data.
            PluginMonoSingleton<NativeInterface>.Instance.SendGATrack("one_minite_log", this._oneMinuteLogData);
        }

        void Update()
        {
            // Applies the notch fix every frame, but only while fish is running on a device
            // flagged as notched.
            if (hasNotch && currentGame == PluginGameType.Fish)
            {
                FishInject.NotchFix();
            }
        }
        
        private void AvoidClip()//防打包裁剪
        {
            // Called once from Awake. Each dictionary is created and dropped straight away; the
            // method has no other effect.
            var sortedDictionary = new SortedDictionary<String, int>();
            var sortedDictionary2 = new SortedDictionary<String, String>();
            var sortedDictionary3 = new SortedDictionary<String, int>();
            var sortedDictionary4 = new SortedDictionary<int, int>();
            var sortedDictionary5 = new SortedDictionary<int, String>();
            var sortedDictionary6 = new SortedDictionary<int, object>();
            var sortedDictionary7 = new SortedDictionary<String, object>();
            var sortedDictionary8 = new SortedDictionary<object, object>();
        }
        
        public void OpenUrl(string url)
        {
            Debug.Log("[Manage]OpenUrl:" + url);
            // Creates a new web view from a Resources prefab under this root on every call, so
            // each call leaves its own instance.
            var item = Instantiate<GameObject>(Resources.Load("FullScreenWebView") as GameObject,this.transform);
            var fullScreenWebView= item.GetComponent<UIFullScreenWebView>();
            Debug.Log("[Manage]set UIFullScreenWebView url:" + url);
            fullScreenWebView.OpenUrl(url);
        }
        
        public void PreventCodeStrip()
        {
            // Called once from Start. It runs a zero-length DOAnchorPos on a temporary
            // RectTransform, so the tween call is referenced from code.
            var rt = new GameObject().AddComponent<RectTransform>();
            rt.DOAnchorPos(Vector2.zero, 0);
            Destroy(rt);
        }
    }
}
