/*
 * Login screen that shows one button per configured login channel and, on a click, starts a guest
 * login and a simulated progress bar. Results arrive through global events. An SDK failure
 * restores the buttons, an SDK success opens the TCP connection, and the server login event loads
 * the hall scene. _isInLogin keeps the progress coroutine running and is cleared on failure or
 * when leaving for the hall.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Core;
using QFramework;

namespace Hall
{
    public class UILoginView : UIPanel
    {
        public RectTransform layout_login_btns;
        public UIScaleButton btn_login;
        public UIScaleButton btn_login_channel_1;
        public UIScaleButton btn_login_channel_2;
        public RectTransform node_loading;
        public Image img_loading_bar;

        private UIScaleButton[] _loginBtnArray;
        private ResLoader _resLoader = ResLoader.Allocate();
        
        bool _isInLogin;

        float loadingBarValue;
        
        private UILoginView()
        {
        }

        void Start()
        {
            node_loading.gameObject.SetActive(false);
            img_loading_bar.fillAmount = 0;
            
            btn_login.gameObject.SetActive(true);
            // Index order matters: the first channelConfig.Length buttons in this array are the
            // ones shown.
            _loginBtnArray = new UIScaleButton[] { btn_login, btn_login_channel_1, btn_login_channel_2 };
            InitBtnState();
            
            // These handlers are unregistered in OnDestroy.
            TypeEventSystem.Global.Register<SDKLoginFailed>(OnSDKLoginFailed);
            TypeEventSystem.Global.Register<SDKLoginResponse>(OnSDKLoginSuccess);
            TypeEventSystem.Global.Register<LoginGameEvent>(OnServerConnectSuccess);
        }

        void OnDestroy()
        {
            TypeEventSystem.Global.UnRegister<SDKLoginFailed>(OnSDKLoginFailed);
            TypeEventSystem.Global.UnRegister<SDKLoginResponse>(OnSDKLoginSuccess);
            TypeEventSystem.Global.UnRegister<LoginGameEvent>(OnServerConnectSuccess);
            CloseSelf();
        }

        protected override void OnClose()
        {
        }

        void OnSDKLoginFailed(SDKLoginFailed e)
        {
            _isInLogin = false;
            ShowLoginBtns();
        }
        
        void OnSDKLoginSuccess(SDKLoginResponse e)
        {
            Singleton<LoginModel>.Instance.ConnectTcp();
        }

        void OnServerConnectSuccess(LoginGameEvent e)
        {        
            StartCoroutine(GotoHall());
        }

        void InitBtnState()
        {
            // channelConfig.Length must not exceed the three buttons in _loginBtnArray. With two
            // channels, btn_login and btn_login_channel_1 are shown and btn_login_channel_2 is
            // hidden.
            var activeBtnNum = Singleton<LoginModel>.Instance.channelConfig.Length;
            for (int i = 0; i < activeBtnNum; i++)
            {
                _loginBtnArray[i].gameObject.SetActive(true);
                // Copying i gives each listener its own index, because the loop variable is shared
                // and every lambda would otherwise see its final value.
                int index = i;
                _loginBtnArray[i].onClick.AddListener(() => { OnLoginClick(index); });
            }

            for (int i = activeBtnNum; i < _loginBtnArray.Length; i++)
            {
                _loginBtnArray[i].gameObject.SetActive(false);
            }
        }

        void OnLoginClick(int index)
        {
            // Every channel button leads to the same guest login; the index is not used here.
            Singleton<LoginModel>.Instance.GuestLogin();
            ShowLoginState();
        }

        void ShowLoginBtns()
        {
            node_loading.gameObject.SetActive(false);
            layout_login_btns.gameObject.SetActive(true);
        }

        void ShowLoginState()
        {
            // Set before the coroutine starts, so its loop condition holds on the first check.
            _isInLogin = true;
            node_loading.gameObject.SetActive(true);
            layout_login_btns.gameObject.SetActive(false);
            // Resetting both the bar and loadingBarValue restarts progress from zero on a retry
            // after a failure.
            img_loading_bar.fillAmount = loadingBarValue = 0;
            StartCoroutine(ShowFakeLoading());
        }

        IEnumerator ShowFakeLoading()
        {
            while (_isInLogin)
            {
                // Each step adds the smaller of 0.01 and a tenth of the distance left. From 0 to
                // 0.9 the bar grows 0.01 per step; at 0.95 the step is 0.005, so the bar
                // approaches full but never reaches it.
                loadingBarValue += Math.Min(0.01f, (1-loadingBarValue)* 0.1f);

                img_loading_bar.fillAmount = loadingBarValue;
                // One step per physics update; the loop ends at the first check after _isInLogin
                // turns false.
                yield return new WaitForFixedUpdate();
            }
        }

        IEnumerator GotoHall()
        {            
            // Waits one frame before clearing the flag and switching scenes.
            yield return null;
            _isInLogin = false;
            SceneManager.LoadScene("hall");
        }
    }
}
