/*
 * Runs the login screen. initView looks up the scene nodes and wires the buttons. Each enable
 * resets the screen, picks which login buttons to show for the current channel and account, and
 * starts the rotating tip text and the animated dots. The check mark image in the privacy row
 * holds the agreement state: the agreement toggle, the agreement event and the startup setup
 * change it, and every login click handler except the yidun one does nothing useful unless it is
 * active. Each such handler plays a click sound, checks agreement and network, then hands a login
 * type string, or an account and password, to the Login singleton. Update can start the yidun
 * login by itself, guarded by a one-shot flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using EvmeTia;
using DDZ;
using DDZ.Bridge;
using YooAsset;
using QFramework;
using DG.Tweening;

namespace DDZ.UI
{
    public class UILoginView : UIBaseView
    {
        /// <summary>
        /// One-shot guard for the yidun login: Update and loginByYiDunFunc set it to true, and
        /// nothing in this class sets it back to false, so the automatic login in Update starts at
        /// most once per instance.
        /// </summary>
        private bool isShowYidunLogin = false;
        /// <summary>
        /// The active state of this image is the agreement flag that the login handlers read, so
        /// toggling it directly changes whether login buttons work.
        /// </summary>
        private Transform checkMarkImg;
        private GameObject LoginTips;
        private GameObject UpContent;
        private GameObject PrivacyRoot;
        private GameObject loginTypeNode;
        private GameObject loginTypeNodePassword;
        private Button btn_wxLogin;
        private Button btn_guestLogin;
        private Button btn_wxlogin_ios;
        private Button btn_applelogin_ios;
        private Button btn_guestlogin_txt_ios;
        private Button btn_guestlogin_ios;
        private Button btn_passwordLogin;
        private Button btn_yidunLogin;
        private Text text_account;
        private InputField inputFiled_password;
        private Image loadingImg;
        private Text loadingTest;
        private GameObject tipsbg;
        private Text text1;
        private Text versionTxt;
        private Button kefuBtn;
        private Button btn_channelLogin;
        private Button btn_googleLogin;
        private Button btn_facebookLogin;
        /// <summary>
        /// Fills the three line texts from constants, tears down any match or table UI still
        /// showing, clears pending push windows and records the analytics event. It then resolves
        /// every child node by fixed path and attaches the click listeners. Any renamed node in the
        /// prefab makes the matching Find return null and the following GetComponent throw.
        /// </summary>
        public override void initView()
        {
            this.transform.Find("ContentRoot/lineBg/txt_line2").GetComponent<Text>().text = InPackageConst.Txt_line2;
            this.transform.Find("ContentRoot/lineBg/txt_line1").GetComponent<Text>().text = InPackageConst.Txt_line1;
            this.transform.Find("ContentRoot/lineBg/txt_line0").GetComponent<Text>().text = InPackageConst.Txt_line0;
            EventCenter.Instance.SendEvent(UIEventType.UI_OPEN_LOGINVIEW);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIMatchView>();
            Singleton<DDZ3DMgr>.Instance.EndMatch();
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LOCAL_BG_SHOW, false);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW, false);
            // The push window manager may not exist yet at this point, so its list is cleared only
            // when an instance is present.
            if (Singleton<PushWindowMgr>.Instance != null)
            {
                Singleton<PushWindowMgr>.Instance.ClearPushList();
            }
            MonoSingleton<GAManager>.Instance.track("SceneLoginLoaded");
            checkMarkImg = transform.Find("ContentRoot/UpContent/PrivacyRoot/btn_confirm/img_checkMark");
            loginTypeNode = transform.Find("ContentRoot/UpContent/LoginTypeNode_android").gameObject;
            loginTypeNodePassword = transform.Find("ContentRoot/LoginTypeNode_password").gameObject;
            btn_passwordLogin = loginTypeNodePassword.transform.Find("btn_login_password").GetComponent<Button>();
            text_account = loginTypeNodePassword.transform.Find("bg_account/input_account/text_account").GetComponent<Text>();
            inputFiled_password = loginTypeNodePassword.transform.Find("bg_password/input_password").GetComponent<InputField>();
            btn_wxLogin = transform.Find("ContentRoot/UpContent/LoginTypeNode_android/btn_wxLogin").GetComponent<Button>();
            btn_guestLogin = transform.Find("ContentRoot/UpContent/LoginTypeNode_android/btn_guestLogin").GetComponent<Button>();
            btn_channelLogin = transform.Find("ContentRoot/UpContent/LoginTypeNode_android/btn_channelLogin").GetComponent<Button>();
            btn_googleLogin = transform.Find("ContentRoot/UpContent/LoginTypeNode_android/btn_googleLogin").GetComponent<Button>();
            btn_facebookLogin = transform.Find("ContentRoot/UpContent/LoginTypeNode_android/btn_facebookLogin").GetComponent<Button>();

            // The confirm button toggles the check mark, which is the agreement state every gated
            // login handler checks.
            Button confirmBtn = this.transform.Find("ContentRoot/UpContent/PrivacyRoot/btn_confirm").GetComponent<Button>();
            confirmBtn.onClick.AddListener(new UnityAction(this.ConfirmRule));

            Button btn_rule = this.transform.Find("ContentRoot/UpContent/PrivacyRoot/btn_rule").GetComponent<Button>();
            Button btn_policy = this.transform.Find("ContentRoot/UpContent/PrivacyRoot/btn_policy").GetComponent<Button>();
            Button btn_child_policy = this.transform.Find("ContentRoot/UpContent/PrivacyRoot/btn_child_policy").GetComponent<Button>();
            btn_rule.onClick.AddListener(new UnityAction(CheckRule));
            btn_policy.onClick.AddListener(new UnityAction(CheckPolicy));
            btn_child_policy.onClick.AddListener(new UnityAction(CheckChildPolicy));
            // On the listed channel the child policy link is hidden; the other two document links
            // stay.
            if (Singleton<AppInfoManager>.Instance != null && Singleton<AppInfoManager>.Instance.isNeededChannel(new string[] { "GOOGLEPLAY" }))
            {
                btn_child_policy.gameObject.SetActiveEx(false);
            }
            LoginTips = this.transform.Find("ContentRoot/LoginTips").gameObject;
            UpContent = this.transform.Find("ContentRoot/UpContent").gameObject;
            PrivacyRoot = this.transform.Find("ContentRoot/UpContent/PrivacyRoot").gameObject;
            loadingImg = this.transform.Find("ContentRoot/LoginTips/loadimg").GetComponent<Image>();
            loadingTest = this.transform.Find("ContentRoot/LoginTips/test").GetComponent<Text>();
            tipsbg = this.transform.Find("ContentRoot/LoginTips/bg").gameObject;
            versionTxt = this.transform.Find("BgRoot/Bg/versionTxt").GetComponent<Text>();
            kefuBtn = this.transform.Find("ContentRoot/kefu").GetComponent<Button>();
            kefuBtn.onClick.AddListener(new UnityAction(ShowKefu));
            // Hides the kefu button on either of the two listed channels; every other channel
            // keeps it.
            if (Singleton<AppInfoManager>.Instance.isNeededChannel(new string[] { "XIAOMI" }) ||
                Singleton<AppInfoManager>.Instance.isNeededChannel(new string[] { "BILIBILI" }))
            {
                kefuBtn.gameObject.SetActiveEx(false);
            }
            btn_wxLogin.onClick.AddListener(new UnityAction(LoginWxFunc));
            btn_guestLogin.onClick.AddListener(new UnityAction(LoginGuestFunc));
            // The ios buttons reuse the same handlers as the android node, so the agreement and
            // network checks are identical on both layouts.
            btn_wxlogin_ios = this.transform.Find("ContentRoot/UpContent/btn_wxlogin_ios").GetComponent<Button>();
            btn_applelogin_ios = this.transform.Find("ContentRoot/UpContent/btn_applelogin_ios").GetComponent<Button>();
            btn_guestlogin_txt_ios = this.transform.Find("ContentRoot/UpContent/btn_guestlogin_txt_ios").GetComponent<Button>();
            btn_guestlogin_ios = this.transform.Find("ContentRoot/UpContent/btn_guestlogin_ios").GetComponent<Button>();
            btn_yidunLogin = this.transform.Find("ContentRoot/UpContent/btn_yidunLogin").GetComponent<Button>();
            btn_wxlogin_ios.onClick.AddListener(new UnityAction(LoginWxFunc));
            btn_applelogin_ios.onClick.AddListener(new UnityAction(LoginAppleFunc));
            btn_guestlogin_txt_ios.onClick.AddListener(new UnityAction(LoginGuestFunc));
            btn_guestlogin_ios.onClick.AddListener(new UnityAction(LoginGuestFunc));
            btn_channelLogin.onClick.AddListener(new UnityAction(LoginChannelFunc));
            btn_passwordLogin.onClick.AddListener(new UnityAction(LoginPasswordFunc));
            btn_yidunLogin.onClick.AddListener(new UnityAction(loginByYiDunFunc));
            btn_googleLogin.onClick.AddListener(new UnityAction(LoginGPFunc));
            btn_facebookLogin.onClick.AddListener(new UnityAction(LoginFBFunc));
            
            GameObject newChar = this.transform.Find("BgRoot/Bg/Bg").gameObject;
            GameObject oldChar = this.transform.Find("BgRoot/Bg/Bg_special").gameObject;
            // PlayerPrefs.GetString returns an empty string when the key is missing, so by default
            // the regular background shows; any non-empty stored value switches to the special
            // one.
            string value = PlayerPrefs.GetString("InLoadingSpecial");
            newChar.SetActiveEx(string.IsNullOrEmpty(value));
            oldChar.SetActiveEx(!string.IsNullOrEmpty(value));
        }

        /// <summary>
        /// Polled every frame. With no network it does nothing, so the automatic yidun login waits
        /// until the device is reachable and the user has agreed.
        /// </summary>
        public void Update()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return;
            }
            // 对于一键登录要延迟登陆
            if (!isShowYidunLogin && MonoSingleton<PrivaceUpdateMgr>.Instance.IsNowUserAgreeAgreement() && GameCommon.isOnlyLoginYiDun())
            {
                // The flag is set before the coroutine starts so later frames in which the
                // condition still holds do not start another login.
                isShowYidunLogin = true;
                StartCoroutine(loginByYiDun());
            }
        }

        /// <summary>
        /// Waits one frame, then replaces any open loading overlay with a fresh one showing the
        /// loading message and requests the yidun login type.
        /// </summary>
        public IEnumerator loginByYiDun()
        {
            yield return null;
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<UILoadingView>.Instance.ShowLoading(3f, 0f, 0f, "正在加载中...");
            Singleton<Login>.Instance.LoginByType("yidun");
        }

        /// <summary>
        /// Manual yidun button. Unlike the other login handlers it does not check the agreement
        /// check mark, only the network.
        /// </summary>
        private void loginByYiDunFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                MonoSingleton<UILoadingView>.Instance.CloseLoading();
                MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", "网络异常，请稍后再试", "确认", null);
                return;
            }
            QDebug.Log("UILoginView loginByYiDunFunc");
            // Closing first and then showing makes the overlay restart with these parameters even
            // if another loading view was already up.
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<UILoadingView>.Instance.ShowLoading(3f, 0f, 0f, "正在加载中...");
            // Marks the yidun login as started so Update will not also launch the automatic one.
            isShowYidunLogin = true;
            Singleton<Login>.Instance.LoginByType("yidun");
        }

        private void ShowKefu()
        {
            MonoSingleton<LORSANEXManager>.Instance.ShowAiHelp();
        }

        /// <summary>
        /// Runs on every activation. The order matters: SetPlatformBtnStyle sets the check mark
        /// and, in yidun-only mode, hides PrivacyRoot. SetPrivacyState is skipped in that mode so
        /// it cannot show the privacy row again.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            // Reads the stored value into the static field on Login, with an empty string when the
            // key has never been written.
            Login.litterVersion = PlayerPrefs.GetString("litter_Version_key", "");
            SoundMgr.Instance.PlayBGAudio("bgm_hall", true, true);
            showLoginBtn();
            SetPlatformBtnStyle();
            if (!GameCommon.isOnlyLoginYiDun())
            {
                SetPrivacyState();
            }
            showRandomStr();
            animationStr();
            if (versionTxt != null)
            {
                // Example: with application version 1.2.0 and client id 7 the label reads the
                // version prefix followed by "1.2.0(cl7)".
                versionTxt.text = "当前版本: " + Application.version + "(cl" + Singleton<AppInfoManager>.Instance.GetIntClientId().ToString() + ")";
            }
        }

        /// <summary>
        /// Removes the repeating tip timer that showRandomStr registers under this key on every
        /// enable.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_LOGINGTIPS_TEST);
        }

        /// <summary>
        /// The agreement event drives the check mark through SetCheckMarkActive; OnRemoveListener
        /// undoes the same registration.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.EVENT_CLICK_AGREEMENT, SetCheckMarkActive);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.EVENT_CLICK_AGREEMENT, SetCheckMarkActive);
        }

        /// <summary>
        /// Only the value 1 turns the check mark on; 0, negative or any other value turns it off.
        /// </summary>
        private void SetCheckMarkActive(int active)
        {
            if (active == 1)
            {
                checkMarkImg.gameObject.SetActiveEx(true);
            }
            else
            {
                checkMarkImg.gameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Order of checks: the agreement is tested before the network, so without the check mark
        /// only the agreement tip appears whatever the connection. The same order holds in the
        /// other single-type handlers below.
        /// </summary>
        private void LoginWxFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (checkMarkImg.gameObject.activeSelf)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MonoSingleton<UILoadingView>.Instance.CloseLoading();
                    MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", "网络异常，请稍后再试", "确认", null);
                    return;
                }
                Singleton<Login>.Instance.LoginByType("wechat");
            }
            else
            {
                GameCommon.ShowTips("请勾选同意下方的协议和指引，即可进入游戏");
            }
        }

        private void LoginAppleFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (checkMarkImg.gameObject.activeSelf)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MonoSingleton<UILoadingView>.Instance.CloseLoading();
                    MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", "网络异常，请稍后再试", "确认", null);
                    return;
                }

                Singleton<Login>.Instance.LoginByType("apple");
            }
            else
            {
                GameCommon.ShowTips("请勾选同意下方的协议和指引，即可进入游戏");
            }
        }

        /// <summary>
        /// Both ios guest buttons and the android guest button route here, so all guest logins
        /// share one login type string.
        /// </summary>
        private void LoginGuestFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (checkMarkImg.gameObject.activeSelf)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MonoSingleton<UILoadingView>.Instance.CloseLoading();
                    MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", "网络异常，请稍后再试", "确认", null);
                    return;
                }
                Singleton<Login>.Instance.LoginByType("tyGuest");
            }
            else
            {
                GameCommon.ShowTips("请勾选同意下方的协议和指引，即可进入游戏");
            }
        }
        private void LoginFBFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (checkMarkImg.gameObject.activeSelf)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MonoSingleton<UILoadingView>.Instance.CloseLoading();
                    MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", "网络异常，请稍后再试", "确认", null);
                    return;
                }
                Singleton<Login>.Instance.LoginByType("facebook");
            }
            else
            {
                GameCommon.ShowTips("请勾选同意下方的协议和指引，即可进入游戏");
            }
        }
        private void LoginGPFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (checkMarkImg.gameObject.activeSelf)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MonoSingleton<UILoadingView>.Instance.CloseLoading();
                    MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", "网络异常，请稍后再试", "确认", null);
                    return;
                }
                Singleton<Login>.Instance.LoginByType("googleplay");
            }
            else
            {
                GameCommon.ShowTips("请勾选同意下方的协议和指引，即可进入游戏");
            }
        }

        private void LoginChannelFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (checkMarkImg.gameObject.activeSelf)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MonoSingleton<UILoadingView>.Instance.CloseLoading();
                    MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", "网络异常，请稍后再试", "确认", null);
                    return;
                }
                Singleton<Login>.Instance.LoginByType("channel");
            }
            else
            {
                GameCommon.ShowTips("请勾选同意下方的协议和指引，即可进入游戏");
            }
        }

        /// <summary>
        /// Returns silently, after the click sound, unless the app is on the listed channel. That
        /// channel is the one for which SetPlatformBtnStyle shows the password node.
        /// </summary>
        private void LoginPasswordFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (!Singleton<AppInfoManager>.Instance.isNeededChannel(new string[] { "TUYOOZB" }))
            {
                return;
            }
            if (checkMarkImg.gameObject.activeSelf)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MonoSingleton<UILoadingView>.Instance.CloseLoading();
                    MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", "网络异常，请稍后再试", "确认", null);
                    return;
                }
                // The account is read from the displayed Text inside the input rather than from an
                // InputField, while the password comes from the InputField itself.
                string str_account = text_account.text;
                string str_password = inputFiled_password.text;
                // Both fields must be non-empty; either one empty shows a tip and sends no
                // request.
                if (string.IsNullOrEmpty(str_account) || string.IsNullOrEmpty(str_password))
                {
                    GameCommon.ShowTips("请输入用户名和密码!");
                    return;
                }
                Singleton<Login>.Instance.LoginByPwd(str_account, str_password);
            }
            else
            {
                GameCommon.ShowTips("请勾选同意下方的协议和指引，即可进入游戏");
            }
        }

        /// <summary>
        /// Swaps to the loading panel and starts the spinner. Rotating to -360 degrees with
        /// FastBeyond360 makes a full turn every 2 seconds, and SetLoops(-1) repeats it until
        /// showLoginBtn kills the tween.
        /// </summary>
        public void showLoginTips()
        {
            LoginTips.SetActiveEx(true);
            UpContent.SetActiveEx(false);
            loadingImg.transform.DORotate(new Vector3(0f, 0f, -360.00f), 2f, RotateMode.FastBeyond360).SetLoops(-1);
        }

        /// <summary>
        /// Truth table: the privacy row is hidden only when this is the first login and the
        /// agreement is not yet recorded; any other combination shows it.
        /// </summary>
        private void SetPrivacyState()
        {
            bool isFirstLogin = GameCommon.GetFirstLoginState();
            bool isAgree = MonoSingleton<PrivaceUpdateMgr>.Instance.IsNowUserAgreeAgreementInLogin();
            PrivacyRoot.gameObject.SetActiveEx(isAgree || !isFirstLogin); //是否需要勾选隐私协议与运营承诺书
        }

        /// <summary>
        /// Chooses the visible login entry points. It first hides every optional button, then takes
        /// the first matching mode in this order: yidun-only, password channel, and the general
        /// layout. The general layout can be narrowed further by the channel-only, Hw-only or
        /// Wx-only rules.
        /// </summary>
        private void SetPlatformBtnStyle()
        {
            bool isFirstLogin = GameCommon.GetFirstLoginState();
            bool isAgree = MonoSingleton<PrivaceUpdateMgr>.Instance.IsNowUserAgreeAgreementInLogin();
            QDebug.Log("---SetPlatformBtnStyle--- isAgree");
            // The check mark starts on when the agreement was already recorded or when this is the
            // first login; it starts off only for a returning user without a recorded agreement.
            checkMarkImg.gameObject.SetActiveEx(isAgree || isFirstLogin); //直接勾选协议
            QDebug.Log("=====nightowl say ====" + Singleton<AppInfoManager>.Instance.GetChannelName() + "  GameCommon.isOnlyLoginYiDun():" + GameCommon.isOnlyLoginYiDun());
            btn_wxlogin_ios.gameObject.SetActiveEx(false);
            btn_applelogin_ios.gameObject.SetActiveEx(false);
            btn_guestlogin_txt_ios.gameObject.SetActiveEx(false);
            btn_guestlogin_ios.gameObject.SetActiveEx(false);
            btn_channelLogin.gameObject.SetActiveEx(false);
            btn_googleLogin.gameObject.SetActiveEx(false);
            btn_facebookLogin.gameObject.SetActiveEx(false);
            btn_yidunLogin.gameObject.SetActiveEx(false);
            QDebug.Log("---SetPlatformBtnStyle--- GameCommon.isOnlyLoginYiDun:" + GameCommon.isOnlyLoginYiDun());
            if (GameCommon.isOnlyLoginYiDun())
            {
                PrivacyRoot.SetActiveEx(false);
                loginTypeNode.gameObject.SetActiveEx(false);
                loginTypeNodePassword.gameObject.SetActiveEx(false);
                btn_yidunLogin.gameObject.SetActiveEx(true);
                // In yidun-only mode the agreement is recorded automatically unless the channel
                // must accept the protocol explicitly. That stored state is what lets Update start
                // the automatic yidun login.
                if (!MonoSingleton<PrivaceUpdateMgr>.Instance.IsNowUserAgreeAgreementInLogin()
                    && !GameCommon.isMustAcceptProtocolChannel())
                {
                    MonoSingleton<PrivaceUpdateMgr>.Instance.UpdateUserAgreementStateInLogin(true);
                    HallInterface.UserAcceptedPrivacy();
                }
                return;
            }
            QDebug.Log("---SetPlatformBtnStyle--- 主播包处理:");
            // The password channel gets only the account and password panel; the general button
            // node stays hidden.
            if (Singleton<AppInfoManager>.Instance.isNeededChannel(new string[] { "TUYOOZB" }))
            {
                //主播APP不显示其他登录入口
                loginTypeNode.gameObject.SetActiveEx(false);
                loginTypeNodePassword.gameObject.SetActiveEx(true);
                return;
            }

            // The button for the login handled by LoginWxFunc is shown only when that app is
            // reported as installed.
            bool showWxBtn = MonoSingleton<LORSANEXManager>.Instance.IsWXAppInstalled();
            string[] platformpositions = new string[4];
            btn_wxLogin.gameObject.SetActiveEx(showWxBtn);
            if (showWxBtn)
            {
                platformpositions[0] = "btn_wx";
                platformpositions[1] = "1";
            }
            else
            {
                platformpositions[0] = "btn_wx";
                platformpositions[1] = "0";
            }
            QDebug.Log("当前账号类型：" + Singleton<Login>.Instance.AccountType);
            // The guest button shows when there is no account at all. Otherwise it shows only when
            // AccountType contains every bit of guestAccount. For example, if guestAccount were 1,
            // an AccountType of 3 gives 3 & 1 = 1 and keeps guest, while 2 gives 0 and hides it.
            if (Singleton<Login>.Instance.AccountType == Singleton<Login>.Instance.NoneAccount)
            {
                QDebug.Log("无账号");
                btn_guestLogin.gameObject.SetActiveEx(true);
                platformpositions[2] = "btn_guest";
                platformpositions[3] = "1";
            }
            else
            {
                QDebug.Log("有账号：账号类型：" + (Singleton<Login>.Instance.AccountType & Singleton<Login>.Instance.guestAccount));
                if ((Singleton<Login>.Instance.AccountType & Singleton<Login>.Instance.guestAccount) == Singleton<Login>.Instance.guestAccount)
                {
                    QDebug.Log("有账号：打开游客");
                    btn_guestLogin.gameObject.SetActiveEx(true);
                    platformpositions[2] = "btn_guest";
                    platformpositions[3] = "1";
                }
                else
                {
                    QDebug.Log("有账号：关闭游客");
                    btn_guestLogin.gameObject.SetActiveEx(false);
                    platformpositions[2] = "btn_guest";
                    platformpositions[3] = "0";
                }

                // Fallback so a returning user is never left with neither of these two buttons: if
                // both are hidden, guest is shown again.
                if (!btn_wxLogin.gameObject.activeSelf && !btn_guestLogin.gameObject.activeSelf)
                {
                    QDebug.Log("按钮保护");
                    btn_guestLogin.gameObject.SetActiveEx(true);
                    platformpositions[2] = "btn_guest";
                    platformpositions[3] = "1";
                }
            }

            // These channel rules run last and override the choices above. Only the first matching
            // rule applies, and the Hw rule is the only place the two buttons hidden at the top
            // are turned on.
            if (GameCommon.isOnlyLoginChannel())
            {
                btn_guestLogin.gameObject.SetActiveEx(false);
                btn_wxLogin.gameObject.SetActiveEx(false);
                btn_channelLogin.gameObject.SetActiveEx(true);
                btn_googleLogin.gameObject.SetActiveEx(false);
                btn_facebookLogin.gameObject.SetActiveEx(false);
            }
            else if (GameCommon.isOnlyLoginHw())
            {
                btn_guestLogin.gameObject.SetActiveEx(false);
                btn_wxLogin.gameObject.SetActiveEx(false);
                btn_channelLogin.gameObject.SetActiveEx(false);
                btn_googleLogin.gameObject.SetActiveEx(true);
                btn_facebookLogin.gameObject.SetActiveEx(true);
            }
            else if (GameCommon.isOnlyLoginWx())
            {
                btn_guestLogin.gameObject.SetActiveEx(false);
                btn_wxLogin.gameObject.SetActiveEx(true);
                btn_channelLogin.gameObject.SetActiveEx(false);
                btn_googleLogin.gameObject.SetActiveEx(false);
                btn_facebookLogin.gameObject.SetActiveEx(false);
            }

            // Reached by every non-yidun, non-password channel, so the general button node ends
            // visible and the password node hidden.
            loginTypeNode.gameObject.SetActiveEx(true);
            loginTypeNodePassword.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Returns from the loading state to the buttons. DOKill(false) stops the spinner tween
        /// without jumping it to its end rotation.
        /// </summary>
        public void showLoginBtn()
        {
            LoginTips.SetActiveEx(false);
            UpContent.SetActiveEx(true);
            // Repeats the yidun-only hiding here because this method is also called on its own,
            // outside SetPlatformBtnStyle.
            if (GameCommon.isOnlyLoginYiDun())
            {
                PrivacyRoot.SetActiveEx(false);
                loginTypeNode.gameObject.SetActiveEx(false);
                loginTypeNodePassword.gameObject.SetActiveEx(false);
                btn_yidunLogin.gameObject.SetActiveEx(true);
            }
            loadingImg.transform.DOKill(false);
        }

        /// <summary>
        /// Toggles the check mark and stores the matching agreement state. Unchecking always
        /// records false. Checking records true except on the listed channel, and it reports the
        /// acceptance through HallInterface on every channel.
        /// </summary>
        private void ConfirmRule()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (checkMarkImg.gameObject.activeSelf)
            {
                checkMarkImg.gameObject.SetActiveEx(false);
                MonoSingleton<PrivaceUpdateMgr>.Instance.UpdateUserAgreementStateInLogin(false);
            }
            else
            {
                checkMarkImg.gameObject.SetActiveEx(true);
                if (!Singleton<AppInfoManager>.Instance.isNeededChannel(new string[] { "DOUYINZB" }))
                {
                    MonoSingleton<PrivaceUpdateMgr>.Instance.UpdateUserAgreementStateInLogin(true);
                }
                HallInterface.UserAcceptedPrivacy();
            }
        }

        /// <summary>
        /// Each document link first selects which document type is current, then asks for a URL to
        /// be opened; the three handlers differ only in the switch call.
        /// </summary>
        private void CheckRule()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<PrivaceUpdateMgr>.Instance.SwitchToUserProtocol();
            MonoSingleton<PrivaceUpdateMgr>.Instance.GetUrlAndOpen();
        }

        private void CheckPolicy()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<PrivaceUpdateMgr>.Instance.SwitchToPrivace();
            MonoSingleton<PrivaceUpdateMgr>.Instance.GetUrlAndOpen();
        }

        private void CheckChildPolicy()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<PrivaceUpdateMgr>.Instance.SwitchToChildPolicy();
            MonoSingleton<PrivaceUpdateMgr>.Instance.GetUrlAndOpen();
        }

        /// <summary>
        /// Shows a random tip now and swaps it every 3 seconds with no end, because the repeat
        /// count is -1. The background width is set to the text's preferred width plus 100 and
        /// keeps the height measured once at the start.
        /// </summary>
        protected void showRandomStr()
        {
            string[] test = new string[6]
            {
                "星乐斗地主，分分钟百万金币！",
                "巅峰场二缺一，等你来战！",
                "嘘！听说反馈建议给客服有神秘礼包！",
                "没什么事情是一把斗地主解决不了的！",
                "参加活动免费拿头像框气泡等装扮哦~",
                "出烂牌，给他十连冲天锤！"
            };
            // The random generator, n and pre are captured by the timer callback and persist
            // across its calls.
            System.Random rand = new System.Random();
            int n = rand.Next(0, test.Length);
            int pre = n;
            this.loadingTest.text = test[n];
            float tipsbg_height = this.tipsbg.GetComponent<RectTransform>().rect.height;
            this.tipsbg.GetComponent<RectTransform>().sizeDelta = new Vector2(this.loadingTest.preferredWidth + 100f, tipsbg_height);
            EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_LOGINGTIPS_TEST, () =>
            {
                // Rerolls until the index differs from the last one, so the same tip never shows
                // twice in a row. For example, with n = 2 a roll of 2 is discarded and the next
                // roll of 5 is used. This loop can only end because the array holds more than one
                // entry.
                while (n == pre)
                {
                    n = rand.Next(0, test.Length);
                }
                this.loadingTest.text = test[n];
                this.tipsbg.GetComponent<RectTransform>().sizeDelta = new Vector2(this.loadingTest.preferredWidth + 100f, tipsbg_height);
                pre = n;
            }, 3f, -1);
        }

        /// <summary>
        /// Looks up the label on each enable and types out three dots, separated by small rich-text
        /// spaces, over 1.5 seconds. DOText with rich text enabled keeps the size tags intact, and
        /// SetLoops(-1) repeats it forever.
        /// </summary>
        protected void animationStr()
        {
            this.text1 = this.transform.Find("ContentRoot/LoginTips/Text/Text1").GetComponent<Text>();
            text1.DOText(".<size=10> </size>.<size=10> </size>.<size=10> </size>", 1.5f, true).SetLoops(-1);
        }
    }
}
