/*
 * A live-stream player window built on a Vuplex CanvasWebViewPrefab. Components are read in order
 * from UIRuntimeComponents. Awake calls InitView, which pauses background music, resets zoom and
 * rotation, hides the click area, and scales the web view by the screen's width/height ratio.
 * Start waits for the prefab to initialize, hooks load-finished, click and URL-change handlers,
 * then loads LiveStreamingMgr.webviewUrl. The buttons zoom, rotate, re-run InitView for full
 * screen, or close the window. OnEnable records an entry time, and OnDisable destroys the web
 * view, resumes the music and sends a track event carrying the time spent and the streamer id.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuplex.WebView;
using Debug = UnityEngine.Debug;
using System;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using UnityEngine.Networking;


namespace DDZ.UI
{
    /// <summary>
    /// 直播界面
    /// </summary>
    public class UIWebviewLiveStreaming : UIAniBaseView
    {
        #region 组件

        public Button m_btn_close_Button;
        public RectTransform m_canvasWebView_RectTransform;
        public CanvasWebViewPrefab m_canvasWebViewPrefab;
        public RawImage m_PrefabView_RawImage;
        public RectTransform m_clickArea_RectTransform;
        public UISoundButton m_up_UISoundButton;
        public UISoundButton m_down_UISoundButton;
        public UISoundButton m_rotate_UISoundButton;
        public Text m_scale_Text;
        public UISoundButton m_fullScreen_UISoundButton;
        public UISoundButton m_btn_back_UISoundButton;

        #endregion

        #region 系统函数

        public override void initView()
        {
            base.initView();

            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();


            this.m_btn_close_Button = uiRuntimeComponents.CurrentObject() as Button;
            this.m_canvasWebView_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            this.m_canvasWebViewPrefab = uiRuntimeComponents.CurrentObject() as CanvasWebViewPrefab;
            this.m_PrefabView_RawImage = uiRuntimeComponents.CurrentObject() as RawImage;
            this.m_clickArea_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            this.m_up_UISoundButton = uiRuntimeComponents.CurrentObject() as UISoundButton;
            this.m_down_UISoundButton = uiRuntimeComponents.CurrentObject() as UISoundButton;
            this.m_rotate_UISoundButton = uiRuntimeComponents.CurrentObject() as UISoundButton;
            this.m_scale_Text = uiRuntimeComponents.CurrentObject() as Text;
            this.m_fullScreen_UISoundButton = uiRuntimeComponents.CurrentObject() as UISoundButton;
            this.m_btn_back_UISoundButton = uiRuntimeComponents.CurrentObject() as UISoundButton;
        }

        protected override void Awake()
        {
            base.Awake();

            InitView();
        }

        /// <summary>
        /// 界面注册事件
        /// </summary>
        public void RegisterEventHandler()
        {
            
        }

        /// <summary>
        /// 界面反注册事件
        /// </summary>
        public void UnRegisterEventHandler()
        {

        }

        /// <summary>
        /// 视频宽高
        /// </summary>
        public bool isVideoWidth = false;

        /// <summary>
        /// 旋转
        /// </summary>
        public float rotation = 0f;

        /// <summary>
        /// 全屏
        /// </summary>
        public bool isFullScreen = false;

        /// <summary>
        /// Both hold GameCommon.NowTimer() divided by 1000 with integer division; their difference
        /// is sent as the duration tag.
        /// </summary>
        public long enterTime;
        public long leaveTime;

        protected override void OnEnable()
        {
            base.OnEnable();

            // 全局事件注册
            RegisterEventHandler();

            SetView();

            enterTime = GameCommon.NowTimer() / 1000;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            // 全局事件反注册
            UnRegisterEventHandler();

            // The web view is destroyed whenever the window is disabled, and the music paused by
            // InitView is resumed right after.
            m_canvasWebViewPrefab.Destroy();

            SoundMgr.Instance.ContinuewBgm();

            leaveTime = GameCommon.NowTimer() / 1000;
            string[] tags = new string[]
            {
                "card1","living","card2",(leaveTime-enterTime).ToString(),"card3", MonoSingleton<LiveStreamingMgr>.Instance.streamer_id.ToString()
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "broadcast_btn", tags);
        }



        #endregion

        #region UI事件

        public override void OnAddListener()
        {
            this.m_btn_close_Button.onClick.RemoveAllListeners();
            this.m_btn_close_Button.onClick.AddListener(OnCloseBtn);

            this.m_btn_back_UISoundButton.RemoveAllListeners();
            this.m_btn_back_UISoundButton.AddListener(() =>
            {
                OnCloseBtn();

            }, true, true);

            this.m_up_UISoundButton.RemoveAllListeners();
            this.m_up_UISoundButton.AddListener(() =>
            {
                // Zoom starts from baseScale, not from the screen-ratio scale set by InitView. For
                // example, a view scaled to about 1.184 jumps to 1.2 on the first press, then to
                // 1.4; the label shows the x scale.
                baseScale += scaleStep;
                this.m_canvasWebView_RectTransform.transform.localScale = Vector3.one * baseScale;
                this.m_scale_Text.text = this.m_canvasWebView_RectTransform.transform.localScale.x.ToString();
                
            }, true, true);

            this.m_down_UISoundButton.RemoveAllListeners();
            this.m_down_UISoundButton.AddListener(() =>
            {
                // Nothing clamps baseScale, so repeated presses drive the scale toward zero and
                // past it.
                baseScale -= scaleStep;
                this.m_canvasWebView_RectTransform.transform.localScale = Vector3.one * baseScale;
                this.m_scale_Text.text = this.m_canvasWebView_RectTransform.transform.localScale.x.ToString(); 
                
            }, true, true);

            this.m_rotate_UISoundButton.RemoveAllListeners();
            this.m_rotate_UISoundButton.AddListener(() =>
            {
                // Rotation steps through 0, 90, 180 and 270, then wraps to 0.
                rotation += 90;
                if (rotation >= 360)
                {
                    rotation = 0;
                }
                this.m_canvasWebView_RectTransform.transform.localRotation = Quaternion.Euler(0, 0, rotation);

            }, true, true);

            this.m_fullScreen_UISoundButton.RemoveAllListeners();
            this.m_fullScreen_UISoundButton.AddListener(() =>
            {
                // Re-running InitView resets zoom to the screen-ratio scale and pauses the music
                // again; the raw image is then made opaque white.
                isFullScreen = true;
                InitView();

                this.m_PrefabView_RawImage.color = new Color(1f, 1f, 1f, 1.0f);

            }, true, true);

        }

        public override void OnRemoveListener()
        {

        }
        #endregion

        #region 工具函数

        public float baseScale = 1f;
        public float scaleStep = 0.2f;

        public void InitView()
        {
            SoundMgr.Instance.PauseBgm();

            baseScale = 1f;
            scaleStep = 0.2f;
            rotation = 0f;
            GameObjectEx.SetActiveEx(m_clickArea_RectTransform.gameObject, false);

            // Thresholds compared with Screen.width / Screen.height. A ratio between them leaves
            // the scale at 1. For 1024×768 the ratio is 1.333, giving 1.7766 / 1.333 ≈ 1.33; for
            // 2400×1080 it is 2.222, giving 2.222 / 2.2128 ≈ 1.004.
            float scalingFactorYES = 1.7765957f;
            float scalingFactorXES = 2.212766f;

            float deviceScale = Screen.width * 1f / Screen.height;
            float xScale = 1f;
            if (deviceScale < scalingFactorYES)
            {
                xScale = scalingFactorYES / deviceScale;
            }
            else if (deviceScale > scalingFactorXES)
            {
                xScale = deviceScale / scalingFactorXES;
            }

            this.m_canvasWebView_RectTransform.transform.localScale = Vector3.one * xScale;
        }

        private async void Start()
        {
            // isVideoWidth doubles the prefab's own scale; otherwise the scale is left at 1.
            if (isVideoWidth)
            {
                m_canvasWebViewPrefab.transform.localScale = Vector3.one * 2;
            }
            else
            {
                m_canvasWebViewPrefab.transform.localScale = Vector3.one ;
            }

            // Wait for the prefab to initialize.
            await m_canvasWebViewPrefab.WaitUntilInitialized();

            m_canvasWebViewPrefab.WebView.LoadProgressChanged += (sender, eventArgs) => {
                // The raw image turns white only when a load reports Finished.
                if (eventArgs.Type == ProgressChangeType.Finished) {
                    m_PrefabView_RawImage.color = UnityEngine.Color.white;
                }
            };

            m_canvasWebViewPrefab.Clicked += (sender, eventArgs) => {
                
                Debug.LogError("WebViewPrefab was clicked at point: " + eventArgs.Point);
                // A click on the web view shows the click area, which InitView hides again.
                GameObjectEx.SetActiveEx(m_clickArea_RectTransform.gameObject, true);
            };


            // The URL comes from LiveStreamingMgr, so it must be set before this window starts.
            m_canvasWebViewPrefab.WebView.LoadUrl(MonoSingleton<LiveStreamingMgr>.Instance.webviewUrl);
            m_canvasWebViewPrefab.WebView.UrlChanged += (sender, eventArgs) => {
                Debug.LogError($"URL changed: {eventArgs.Url}");
            };
        }

        public void SetView()
        {

        }

        private void OnCloseBtn()
        {
            OnCloseView();
        }

        /// <summary>
        /// Both the close button and the back button end here, playing the negative click sound
        /// before DDZUIMgr closes the window.
        /// </summary>
        private void OnCloseView()
        {
            Debug.LogError("OnCloseView");
            SoundMgr.Instance.PlayVoice("btn_click_negative");

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWebviewLiveStreaming>();
        }

        void Update()
        {
          
        }

        #endregion
    }
}
