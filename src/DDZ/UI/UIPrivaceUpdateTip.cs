/*
 * Selects, opens and records acceptance of the user agreement, privacy policy and child policy
 * documents, and drives the popup that asks for that acceptance. PrivaceUpdateMgr keeps a shared
 * document index, set by the Switch methods and read by GetUrl and the open methods, and picks
 * addresses by channel. On the default path, the privacy document goes through a coroutine that
 * fetches a code from a server, signs it and builds a parameterised link, falling back to the
 * plain address on failure. Agreement state and the accepted version are kept in PlayerPrefs, and
 * IsUserProtocolUpdated compares that version with the built-in one. UIPrivaceUpdateTip wires its
 * buttons to these calls: agree stores state and version, notifies listeners and closes after a
 * delay, and refuse either asks before quitting or records the refusal.
 */
using System;
using System.Collections;
using System.Text;
using Input = UnityEngine.Input;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EvmeTia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Application = UnityEngine.Application;

namespace DDZ.UI
{
    public class PrivaceUpdateMgr : MonoSingleton<PrivaceUpdateMgr>
    {
        /// <summary>
        /// Default addresses for indices 0, 1 and 2; GetUrl swaps in the three alternate-channel
        /// entries below when that channel check passes.
        /// </summary>
        string              UserProtocolUrl = "https://static-cdn.example/agreement/main/agreement_hk.html";
        string              PrivaceUrl = "https://static-cdn.example/agreement/main/PrivacyPolicy.html";
        string              ChildPolicyUrl = "https://static-cdn.example/agreement/main/ty_18_policy.html";
        string              PrivaceUrl_huawei = "https://static-cdn.example/agreement/main/dx_privacy.html";
        string              UserProtocolUrl_huawei = "https://static-cdn.example/agreement/main/yydx_agreement.html";
        string              ChildPolicyUrl_huawei = "https://static-cdn.example/agreement/main/yydx_18_policy.html";
        /// <summary>
        /// Used only by GetUrlAndOpenHW, which maps index 0 and index 1 to these two and has no
        /// entry for index 2.
        /// </summary>
        string              UserProtocolUrlHW = "http://legal-en.example/agreement_en.html";
        string              PrivaceUrlHW= "http://policy-en.example/agreement_en.html";
        /// <summary>
        /// When false, IsUserProtocolUpdated returns false without reading PlayerPrefs or clearing
        /// the in-login flag.
        /// </summary>
        bool                isHttpResultValid = true;
        /// <summary>
        /// PlayerPrefs key for the agreement version last accepted on this device; an absent value
        /// reads as "0.0" in IsUserProtocolUpdated.
        /// </summary>
        const string        USER_VERSION_KEY = "user_privace_agreement_version";
        /// <summary>
        /// Stored as 1 or 0 by UpdateUserAgreementState; an unset key reads as 0, so a new install
        /// counts as not agreed.
        /// </summary>
        const string        USER_NOW_AGREEMENT_STATE_KEY = "user_now_agreement_state";

        /// <summary>
        /// Separate 1/0 flag for the login flow; IsUserProtocolUpdated clears it whenever it
        /// detects a newer version.
        /// </summary>
        const string        USER_NOW_AGREEMENT_STATE_KEY_IN_LOGIN = "user_now_agreement_state_in_login";

        /// <summary>
        /// Compared with the stored version and written by UpdateUserAndPrivaceVersion, so raising
        /// this value makes devices that stored an older one report an update, as judged by
        /// BuildUtils.CheckIsNewVersion2.
        /// </summary>
        private string 		newAgreementVersion = "1.5";
        /// <summary>
        /// Shared selection read by GetUrl and both open paths: 0 is the user protocol, 1 the
        /// privacy policy, 2 the child policy; callers set it through a Switch method before
        /// opening.
        /// </summary>
        private int         currentUrlIndex = 0;
        
        public void SwitchToUserProtocol()
        {
            currentUrlIndex = 0;
        }
        public void SwitchToPrivace()
        {
            currentUrlIndex = 1;
        }

        public void SwitchToChildPolicy()
        {
            currentUrlIndex = 2;
        }
        public int GetCurUrlIdx()
        {
            return currentUrlIndex;
        }

        public string GetUrl()
        {
            // Any index other than 0 or 1 falls through to the child-policy address.
            if (currentUrlIndex == 0)
            {
                if (AppInfoManager.Instance.isNeededChannel("HUAWEI"))
                    return UserProtocolUrl_huawei;
                return UserProtocolUrl;
            }
            else if (currentUrlIndex == 1)
            {
                if (AppInfoManager.Instance.isNeededChannel("HUAWEI"))
                    return PrivaceUrl_huawei;
                return PrivaceUrl;
            }
            else
            {
                if (AppInfoManager.Instance.isNeededChannel("HUAWEI"))
                    return ChildPolicyUrl_huawei;
                return ChildPolicyUrl;
            }
        }
        public void GetUrlAndOpen()
        {
            // One channel uses the fixed pair of addresses in GetUrlAndOpenHW; every other channel
            // goes through GetUrlAndOpenCN.
            if (AppInfoManager.Instance.isNeededChannel("GOOGLEPLAY"))
            {
                GetUrlAndOpenHW();
            }
            else
            {
                GetUrlAndOpenCN();
            }
            
        }

        public void GetUrlAndOpenCN()
        {
            // The privacy document is opened by the coroutine, which builds a signed link; the
            // other indices open their address directly.
            if (currentUrlIndex == 1)
            {
                StartCoroutine(OpenPrivacyUrlWithCancleAccount());
                return;
            }
            HallInterface.OpenURL(GetUrl());
        }

        public void GetUrlAndOpenHW()
        {
            // Index 2 matches neither branch, so this path opens nothing for the child policy.
            if (currentUrlIndex == 0)
            {
                HallInterface.OpenURL(UserProtocolUrlHW);
            }
            else if(currentUrlIndex == 1)
            {
                HallInterface.OpenURL(PrivaceUrlHW);
            }
        }

        public void UpdateUserAndPrivaceVersion()
        {
            QDebug.Log("UpdateUserAndPrivaceVersion newAgreementVersion = " + newAgreementVersion);
            // After this, IsUserProtocolUpdated compares newAgreementVersion with itself.
            PlayerPrefs.SetString(USER_VERSION_KEY, newAgreementVersion);
        }
        public void UpdateUserAgreementState(bool isAgree)
        {
            QDebug.Log("UpdateUserAgreementState isAgree = " + isAgree);
            PlayerPrefs.SetInt(USER_NOW_AGREEMENT_STATE_KEY, isAgree ? 1 : 0);
        }
        

        public bool IsNowUserAgreeAgreement()
        {
            return PlayerPrefs.GetInt(USER_NOW_AGREEMENT_STATE_KEY, 0) == 1;
        }

        public void UpdateUserAgreementStateInLogin(bool isAgree)
        {
            QDebug.Log("UpdateUserAgreementStateByLogin isAgree = " + isAgree);
            PlayerPrefs.SetInt(USER_NOW_AGREEMENT_STATE_KEY_IN_LOGIN, isAgree ? 1 : 0);
        }
        public bool IsNowUserAgreeAgreementInLogin()
        {
            int state =  PlayerPrefs.GetInt(USER_NOW_AGREEMENT_STATE_KEY_IN_LOGIN, 0);
            QDebug.Log("IsNowUserAgreeAgreementInLogin state = " + state);
            return  state == 1;
        }

        public bool IsUserProtocolUpdated()
        {
            if (!isHttpResultValid)
            {
                return false;
            }
            // With no stored value the comparison is against "0.0", so on a fresh install 1.5 is
            // checked against 0.0.
            string localVersion = PlayerPrefs.GetString(USER_VERSION_KEY, "0.0");
            bool isNewProtocol = BuildUtils.CheckIsNewVersion2(newAgreementVersion, localVersion);
            QDebug.Log("IsUserProtocolUpdated isNewProtocol = " + isNewProtocol + "; newversion = " + newAgreementVersion + ";localVersion " + localVersion);
            // A detected update also clears the in-login flag, so IsNowUserAgreeAgreementInLogin
            // returns false until UpdateUserAgreementStateInLogin(true) is called.
            if (isNewProtocol)
            {
                UpdateUserAgreementStateInLogin(false);
            }

            return isNewProtocol;
        }

        IEnumerator OpenPrivacyUrlWithCancleAccount()
        {
            string host = "https://agreement-api.example/hellotcp";
            // Carries the app, client, cloud and game ids, real-name status, a channel flag, the
            // server address, the login token and the user id; it is escaped once and then reused
            // in both the request and the final link.
            string paramStr = "appid=" + AppInfoManager.HallId +
                              "&certification=" + (RealNameVerifiedMgr.Instance.isVerified?"1":"0")+
                              "&clientid=" + AppInfoManager.Instance.GetClientId()+
                              "&cloudid=" + AppInfoManager.CloudId +
                              "&gameid=" + AppInfoManager.GameId+
                              "&gamename=富豪斗地主" +
                              "&ischannel=" + (GameCommon.isOnlyChannel() ? 1 : 0) +
                              "&roleid=0"+
                              "&sdkurl=" + AppInfoManager.Instance.GetServerAddr +
                              "&tysdktoken=" + LORSANEXManager.Instance.GetLoginTonken()+
                              "&uid=" + UserData.Instance.userId;

            string             encodeParamStr = WWW.EscapeURL(paramStr);
            // gameId is fixed, and userId is appended unescaped next to the escaped parameter
            // block.
            string             strUrl         = host + "?gameId=6&nicaiCode=" + encodeParamStr + "&userId=" + UserData.Instance.userId;
            QDebug.Log("QuestNicaiCode begin questUrl " + host);
            WWW  www = new WWW(strUrl);
            // The coroutine resumes when the request finishes; a non-empty error skips parsing and
            // opens the fallback address.
            yield return                                             www;
            QDebug.Log("www.error:" + www.error);
            if (string.IsNullOrEmpty(www.error))
            {
                string response = www.text;
                QDebug.Log("QuestNicaiCode response " + response);
                try
                {
                    
                    var jObject = JObject.Parse(response);
                    // Expects the code under result.nicaiCode; a missing result makes GetValue
                    // throw and a non-object result makes the cast throw, and the catch below
                    // turns either into the fallback.
                    string cededStr = (string)((JObject)jObject["result"]).GetValue("nicaiCode");
                    QDebug.Log("QuestNicaiCode cededStr " + cededStr);
                    // The sign comes from CommonTools.GetMd5Upper applied to the returned code.
                    string sign = CommonTools.GetMd5Upper(cededStr);


                    string curPriUrl = PrivaceUrl;
                    if (AppInfoManager.Instance.isNeededChannel("HUAWEI"))
                    {
                        curPriUrl = PrivaceUrl_huawei;
                    }
                    // The final link is the channel's privacy address followed by the same escaped
                    // parameter block and the sign.
                    string priUrl = curPriUrl + "?" + encodeParamStr + "&sign=" + sign;
                    QDebug.Log(" nicai ="+ cededStr);
                    QDebug.Log("最终串 ="+ curPriUrl);
                    HallInterface.OpenURL(priUrl);
                }
                catch (Exception e)
                {
                    QDebug.LogError("QuestNicaiCode error, use default url");
                    // GetUrl reads currentUrlIndex at this point, after the request completes, not
                    // at the moment it was started.
                    HallInterface.OpenURL(GetUrl());
                }
            }
            else
            {
                QDebug.LogError("QuestNicaiCode error:" + www.error + " , use default url");
                HallInterface.OpenURL(GetUrl());
            }
        }
    }

    public class UIPrivaceUpdateTip : UIBaseView
    {
        
        
        /// <summary>
        /// Found by fixed child paths in initView; if a child is renamed, Find returns null and the
        /// GetComponent call on it throws.
        /// </summary>
        Text txtNoticeInfo;

        Button btnRefuse;
        Button btnAgree;
        
        Button btnUserProtocol;
        Button btnUserProtocol1;
        Button btnPrivaceProtocol;
        Button btnChildPrivaceProtocol;
        
        Button              btnUserProtocolBottom;
        Button              btnPrivaceProtocolBottom;
        Button              btnChildPrivaceProtocolBottom;

        /// <summary>
        /// Whether this check mark is active is the consent checkbox value: onClickAgree reads it
        /// and ConfirmRule toggles it.
        /// </summary>
        Transform           checkMarkImg;
        /// <summary>
        /// Hint shown when agreeing is blocked by an unticked box; it is hidden at start and again
        /// by ConfirmRule.
        /// </summary>
        GameObject          guideNode;

        #region 基本方法
        public override void initView()
        {
            base.initView();
            
            txtNoticeInfo        =  transform.Find("ContentRoot/Desc/NoticeInfo").GetComponent<Text>();

            // 同意
            btnAgree =  transform.Find("ContentRoot/ButtonTwo/Button").GetComponent<Button>();
            btnAgree.onClick.AddListener(onClickAgree);
            
            // 拒绝
            btnRefuse =  transform.Find("ContentRoot/ButtonOne/Button").GetComponent<Button>();
            btnRefuse.onClick.AddListener(onClickRefuse);

            // The two user-protocol buttons in the text share onClickUserProtocol, and the bottom
            // row below repeats the three document handlers.
            btnUserProtocol = transform.Find("ContentRoot/Desc/BtnUserProtocol").GetComponent<Button>();
            btnUserProtocol.onClick.AddListener(onClickUserProtocol);
            
            btnUserProtocol1 = transform.Find("ContentRoot/Desc/BtnUserProtocol1").GetComponent<Button>();
            btnUserProtocol1.onClick.AddListener(onClickUserProtocol); 
            
            btnPrivaceProtocol = transform.Find("ContentRoot/Desc/BtnPrivaceProtocol").GetComponent<Button>();
            btnPrivaceProtocol.onClick.AddListener(onClickPrivaceProtocol);
            
            btnChildPrivaceProtocol = transform.Find("ContentRoot/Desc/BtnChildPrivaceProtocol").GetComponent<Button>();
            btnChildPrivaceProtocol.onClick.AddListener(onClickChildPrivaceProtocol);
            
            // 底部
            btnUserProtocolBottom =  transform.Find("ContentRoot/PrivacyRoot/btn_rule").GetComponent<Button>();
            btnUserProtocolBottom.onClick.AddListener(onClickUserProtocol);
            
            btnPrivaceProtocolBottom = transform.Find("ContentRoot/PrivacyRoot/btn_policy").GetComponent<Button>();
            btnPrivaceProtocolBottom.onClick.AddListener(onClickPrivaceProtocol);
            
            btnChildPrivaceProtocolBottom = transform.Find("ContentRoot/PrivacyRoot/btn_child_policy").GetComponent<Button>();
            btnChildPrivaceProtocolBottom.onClick.AddListener(onClickChildPrivaceProtocol);
            
            // Only the click is needed from this button, so it stays a local; its check mark is
            // kept in checkMarkImg.
            Button btnConfirmRule =  transform.Find("ContentRoot/PrivacyRoot/btn_confirm").GetComponent<Button>();
            btnConfirmRule.onClick.AddListener(ConfirmRule);
            
            checkMarkImg = transform.Find("ContentRoot/PrivacyRoot/btn_confirm/img_checkMark");
            
            guideNode = transform.Find("ContentRoot/guideNode").gameObject;
            guideNode.SetActiveEx(false);
            // Runs last because it uses btnChildPrivaceProtocolBottom, which must already be
            // found.
            dealNoticeInfoHw();
        }

        void dealNoticeInfoHw()
        {
            // Only one channel changes the panel: its bottom child-policy button is hidden, in
            // line with GetUrlAndOpenHW having no child-policy address, and the notice text is
            // replaced with a fixed one.
            if(!AppInfoManager.Instance.isNeededChannel("GOOGLEPLAY"))
                return;
            btnChildPrivaceProtocolBottom.gameObject.SetActiveEx(false);
            txtNoticeInfo.text =
                "为完善对用户个人信息的保护，保障用户合法权益，我们于近期更新了<color=#FF3000>《用户协议》</color>、<color=#FF3000>《隐私政策》</color>，" +
                "我们将严格按照政策内容使用和保护您的个人信息，为您提供更好的服务。\n如您同意相关政策，请点击“同意并继续”。\n同时，如您是未成年人，请联系您的监护人阅读并同意我们更新后的政策。";
        }

        void onClickRefuse()
        {
            // On channels that must accept, the window is hidden with scale zero instead of being
            // closed so it can come back: the first and third callbacks restore the scale, and the
            // second quits the app.
            if (GameCommon.isMustAcceptProtocolChannel())
            {
                transform.localScale                     = Vector3.zero;
                String a = "您确认不同意用户协议么？拒绝后将直接退出游戏客户端。";
                MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", a, "返回", "确认"
                    , () => { transform.localScale = Vector3.one; }
                    , () => { Application.Quit(); }
                    , () => { transform.localScale = Vector3.one; });
            }
            else
            {
                // Other channels record the refusal: listeners get ON_AGREEMENT_CHANGE with 0, the
                // window closes, and the stored state becomes 0.
                EventCenter.Instance.SendEvent(EventID.ON_AGREEMENT_CHANGE, 0);
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPrivaceUpdateTip>();
                MonoSingleton<PrivaceUpdateMgr>.Instance.UpdateUserAgreementState(false);
            }
        }

        void onClickAgree()
        {
            // On one channel an unticked box blocks agreeing and shows the hint; ticking it
            // through ConfirmRule and pressing again lets agreement go ahead.
            if (AppInfoManager.Instance.isNeededChannel("XIAOMI") && !checkMarkImg.gameObject.activeSelf)
            {
                guideNode.SetActiveEx(true);
                return;
            }

            if (AppInfoManager.Instance.isNeededChannel("XIAOMI"))
            {
                GameCommon.SetFirstLoginState(true);
            }
            // Other channels tick the box here, because agreeing there does not depend on it.
            checkMarkImg.gameObject.SetActive(true);
            // Listeners then get 1, the stored state becomes 1, the accepted version is saved for
            // IsUserProtocolUpdated, the hall is told, and the window closes after a delay.
            EventCenter.Instance.SendEvent(EventID.ON_AGREEMENT_CHANGE, 1);
            MonoSingleton<PrivaceUpdateMgr>.Instance.UpdateUserAgreementState(true);
            MonoSingleton<PrivaceUpdateMgr>.Instance.UpdateUserAndPrivaceVersion();
            EvmeTia.HallInterface.UserAcceptedPrivacy();
            StartCoroutine(closeWindow());
        }

        public IEnumerator closeWindow()
        {
            // Waits 0.3 seconds before closing; the coroutine runs on this window.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPrivaceUpdateTip>();
            onClose();
        }

        void onClickUserProtocol()
        {
            // Sets the shared index before opening because GetUrlAndOpen reads it; the two
            // handlers below follow the same order.
            MonoSingleton<PrivaceUpdateMgr>.Instance.SwitchToUserProtocol();
            MonoSingleton<PrivaceUpdateMgr>.Instance.GetUrlAndOpen();
        }
        void onClickPrivaceProtocol()
        {
            MonoSingleton<PrivaceUpdateMgr>.Instance.SwitchToPrivace();
            MonoSingleton<PrivaceUpdateMgr>.Instance.GetUrlAndOpen();
        }
        void onClickChildPrivaceProtocol()
        {
            MonoSingleton<PrivaceUpdateMgr>.Instance.SwitchToChildPolicy();
            MonoSingleton<PrivaceUpdateMgr>.Instance.GetUrlAndOpen();
        }

        void onClose()
        {
        }

        void ConfirmRule()
        {
            // Any toggle hides the hint first, then the check mark flips between shown and hidden.
            if (guideNode.activeSelf)
            {
                guideNode.SetActiveEx(false);
            }

            if (checkMarkImg.gameObject.activeSelf)
            {
                checkMarkImg.gameObject.SetActive(false);
            }
            else
            {
                checkMarkImg.gameObject.SetActive(true);
            }
        }

        #endregion
    }
}
