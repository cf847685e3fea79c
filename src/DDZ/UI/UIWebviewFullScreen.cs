/*
 * Full-screen web page window built on a Vuplex CanvasWebViewPrefab. InitUi takes the close button
 * and the webview from UIRuntimeComponents in stored order. Awake starts the asynchronous
 * InitView, which wires the close button first and then waits for the webview to initialize. It
 * then loads the URL held by UIBulletinActivityMgr, turning anything not starting with "http" into
 * a StreamingAssets URL. Click and URL-change events are only logged. Closing goes through the
 * plain Button's onClick rather than the MButton list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Threading.Tasks;

using Vuplex.WebView;
using Newtonsoft.Json;

namespace DDZ.UI
{
    public class UIWebviewFullScreen : UIBaseView
    {
        public UnityEngine.UI.Button m_btn_close_Button;
        public CanvasWebViewPrefab m_canvasWebView_CanvasWebViewPrefab;
        private List<MButton> ButtonList = new List<MButton>();

        public override void initView()
        {
            base.initView();

            InitUi();
        }

        #region Generate
        public void InitUi()
        {
            var uiComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiComponents.Reset();

            // The button must come before the webview here, to match the order in which
            // UIRuntimeComponents returns them.
            m_btn_close_Button = uiComponents.CurrentObject() as UnityEngine.UI.Button;
            m_canvasWebView_CanvasWebViewPrefab = uiComponents.CurrentObject() as CanvasWebViewPrefab;
        }

        #region regist and unregist button
        private void RegisterButton()
        {
            var uiComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiComponents.ButtonList;

            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Iterates from the end because each removal shortens the list being walked.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Existing listeners are cleared before OnButtonClick is added, so repeated registration
        /// leaves one handler per button.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 移除点击事件监听
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        #endregion

        protected override void Awake()
        {
            base.Awake();

            // Awake does not wait for the returned Task. The code after the await in InitView runs
            // later, once the webview reports it is initialized.
            InitView();
        }

        #region register event handler
        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }
        #endregion

        protected override void OnEnable()
        {
            base.OnEnable();

            RegisterEventHandler();

            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            UnRegisterEventHandler();
        }

        public override void OnAddListener()
        {

        }

        public override void OnRemoveListener()
        {
        }
        #endregion

        #region logic func

        public async Task InitView()
        {
            // The close handler is attached before the await, so the window can be closed while
            // the webview is still initializing.
            m_btn_close_Button.onClick.RemoveAllListeners();
            m_btn_close_Button.onClick.AddListener(OnCloseView);

            await m_canvasWebView_CanvasWebViewPrefab.WaitUntilInitialized();

            string webUrl = Singleton<UIBulletinActivityMgr>.Instance.webviewUrl;
            // The prefix check accepts both http and https addresses. Any other value is treated
            // as a path under StreamingAssets and converted by UniWebViewHelper.
            if (!webUrl.StartsWith("http"))
            {
                webUrl = UniWebViewHelper.StreamingAssetURLForPath(webUrl);
            }

            m_canvasWebView_CanvasWebViewPrefab.WebView.LoadUrl(webUrl);
            // Web页面加载事件
            m_canvasWebView_CanvasWebViewPrefab.WebView.LoadProgressChanged += (sender, eventArgs) =>
            {
            };
            // Logs the point of each click on the webview.
            m_canvasWebView_CanvasWebViewPrefab.Clicked += (sender, eventArgs) =>
            {
                GameCommon.ColorDebug("WebViewPrefab was clicked at point: " + eventArgs.Point);
            };
            // Logs each navigation to a new URL.
            m_canvasWebView_CanvasWebViewPrefab.WebView.UrlChanged += (sender, eventArgs) =>
            {
                GameCommon.ColorDebug("URL changed: " + eventArgs.Url, null);
            };
        }

        public void SetView()
        {

        }


        /// <summary>
        /// Plays the negative click sound, then closes this window.
        /// </summary>
        private void OnCloseView()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWebviewFullScreen>();
        }
        #endregion
    }
}
