/*
 * Tracks the player's real-name verification state and runs three request/reply exchanges with the
 * server over the "dizhu" message channel: identity submission, payment verification and a
 * verification check. Each send method stores its caller's callback in a field and sends a
 * package. RealNameVerifiedHandle, registered in Init, then branches on the reply's ActionName and
 * invokes the matching callback. Each exchange keeps only one callback field, so a second send
 * before the reply arrives replaces the first callback. The flags and tipTitle set here are shared
 * with the verification and logout windows this class opens.
 */
using UnityEngine;
using DDZ.UI;
using System;
using EvmeTia;
using DDZ;
using QFramework;
namespace DDZ
{
	public class RealNameVerifiedMgr : Singleton<RealNameVerifiedMgr>
	{ 
        public bool isVerified;
        public bool isAdult;
        public bool isShow;
        public bool isOpen;
        public VerifyGroupVo verifyGroupinfo;
        /// <summary>
        /// Set by sendRealNameVerified and set back to null after every
        /// verifySystem_realNameVerified reply.
        /// </summary>
        System.Action<bool> realNameVerifiedAct = null;
        public System.Action<bool> _viewCallBack = null;
        /// <summary>
        /// Set by sendPayVerified and set back to null after every verifySystem_info reply,
        /// whatever the channel or result.
        /// </summary>
        System.Action<bool> payVerifiedAct = null;
        /// <summary>
        /// Unlike the other two callbacks, this one is not cleared after its reply, so it stays set
        /// until the next sendCheckVerified replaces it.
        /// </summary>
        System.Action<bool> checkVerifiedAct = null;
        public string jwttoken = "";
        /// <summary>
        /// When true and the channel is outside the list, an unverified player with verification
        /// open is sent to the verification window instead of a payment request going out.
        /// </summary>
        public bool chargeVerify = false;
        public string tipTitle = "";
        /// <summary>
        /// One-shot flag that NewPlayerTimeLimitedTipInTable consumes and resets to false.
        /// </summary>
        public bool newerQuickResTimeLimited = false;
        public bool closeToLogin = false;
        protected override void Init()
        {
            // A single handler receives every "dizhu" message; it checks ActionName, so any action
            // other than the three verifySystem ones passes through with no effect.
            QMsgService.Instance.RegisterMsg("dizhu", RealNameVerifiedHandle);
        }
        public bool AutoShow()
        {
            // Example: isOpen=true, isVerified=false, isShow=true gives true; flipping any one of
            // them gives false.
            if (isOpen && !isVerified && isShow)
            {
                return true;
            }
            return false;
        }
        #region  Net
        private void RealNameVerifiedHandle(TMsgBody netpackage)
        {
            if (netpackage.ActionName == "verifySystem_realNameVerified")
            {
                RealNameVerifiedReturnVo vo = (netpackage.registerObj as RealNameVerifiedPackage).result;
                if (vo.code == 0)
                {
                    // A code-0 reply carrying loginLimitedCode 30005 does not mark the player
                    // verified and calls no callback. It forces the logout window and closes the
                    // verification window.
                    if (vo.loginLimitedCode == 30005)
                    {
                        DDZUIMgr.Instance.OpenWindow<UIForceLogoutView>(null, null);
                        DDZUIMgr.Instance.CloseWindow<UIAttestationView>(true, null);
                    }
                    else
                    {
                        // Only this path sets isVerified, which later lets sendCheckVerified
                        // answer true without a request.
                        isVerified = true;
                        if (realNameVerifiedAct != null)
                        {
                            realNameVerifiedAct(true);
                        }
                    }
                }
                else if (vo.code == 201)
                {
                    if (realNameVerifiedAct != null) realNameVerifiedAct(false);
                    string buttonStr = "确定";
                    // The button label and whether dismissing goes on to showGuild both depend on
                    // being at the loading or login stage, which is detected by a LoadingMgr
                    // instance existing or the login window being active.
                    if (LoadingMgr.Instance != null || DDZUIMgr.Instance.GetWindowActive<UILoginView>()) 
                    {
                        buttonStr = "进入游戏";
                    }
                    UINoticeTip.Instance.ShowOneButtonTip("提示", "当日验证次数已达上限", buttonStr, () => { DDZUIMgr.Instance.CloseWindow<UIAttestationView>(true, null); if (LoadingMgr.Instance != null || DDZUIMgr.Instance.GetWindowActive<UILoginView>()) { showGuild(); } }, null, true);
                }
                else
                {
                    if (realNameVerifiedAct != null) realNameVerifiedAct(false);
                    UINoticeTip.Instance.ShowOneButtonTip("提示", "您的姓名或身份证号错误!", "确定", null, null, true);
                }
                // Cleared after every outcome, so a second reply for the same action finds no
                // callback.
                realNameVerifiedAct = null;
                return;
            }
            if (netpackage.ActionName == "verifySystem_check")
            {
                PayVerifiedSystemResult vo = (netpackage.registerObj as RealNameCheckPackage).result;
                if (vo.code == 0)
                {
                    if (checkVerifiedAct != null) checkVerifiedAct(true);
                }
                else
                {
                    // closeToLogin is set before the callback runs, so the callback already sees
                    // it.
                    closeToLogin = true;
                    checkVerifiedAct(false);
                }
                return;
            }
            if (netpackage.ActionName == "verifySystem_info")
            {

                // Outside the listed channel the reply's result is not read and the payment
                // callback always gets true. For that case sendPayVerified has already applied its
                // local check before sending.
                if (!AppInfoManager.Instance.isNeededChannel(new string[] { "HUAWEI" }))
                {
                    if (payVerifiedAct != null)
                    {
                        payVerifiedAct(true);
                    }
                }
                else
                {
                    PayVerifiedSystemResult result = (netpackage.registerObj as RealNameVerifiedPayPackage).result;
                    if (result.code == 0)
                    {
                        if (payVerifiedAct != null)
                        {
                            payVerifiedAct(true);
                        }
                    }
                    else
                    {
                        if (payVerifiedAct != null) payVerifiedAct(false);
                        // Code 30300 opens the verification window with the standard tip. A
                        // nonzero checkCode sets closeToLogin and zero clears it, so the flag
                        // reflects this reply rather than any earlier one.
                        if (result.code == 30300)
                        {
                            Debug.LogError("result.checkCode  " + result.checkCode.ToString());
                            if (result.checkCode != 0)
                            {
                                closeToLogin = true;
                            }
                            else
                            {
                                closeToLogin = false;
                            }
                            tipTitle = "根据国家新闻出版署发布的《关于防止未成年人沉迷网络游戏的通知》要求，必须进行实名认证才能完整体验游戏。";
                            DDZUIMgr.Instance.OpenWindow<UIAttestationView>(null, null);
                        }
                        else if (result.code == 30301)
                        {
                            UINoticeTip.Instance.ShowOneButtonTip("提示", "根据国家法律规定，您未满8周岁，无法进行充值", "确定", null, null, true);
                        }
                        else if (result.code == 30302)
                        {
                            UINoticeTip.Instance.ShowOneButtonTip("提示", "根据国家法律规定，您的单次充值金额超过已达上限，无法继续充值", "确定", null, null, true);

                        }
                        else if (result.code == 30303)
                        {
                            UINoticeTip.Instance.ShowOneButtonTip("提示", "根据国家法律规定，您的当月充值金额超过已达上限，无法继续充值", "确定", null, null, true);

                        }
                        else
                        {
                            // Any other nonzero code shows the server's own error text.
                            UINoticeTip.Instance.ShowOneButtonTip("提示", result.error, "确定", null, null, true);
                        }
                    }
                }
                payVerifiedAct = null;
            }
        }

        public void showGuild()
        {          
            // If a new-user reward exists, the new-player guide is shown. Otherwise the main guide
            // window loads only when GuideMgr allows it. Either way, the jump-to-game event is
            // sent afterwards.
            if (Login.Instance.NewUserGuideReward != null)
            {            
                GuideMgr.Instance.ShowGuideNewPlayerWindow();            
            }
            else
            {            
                if (GuideMgr.Instance.isShowGuideMainView())
                {
                    CoroutineMgr.Instance.StartSomeCoroutine(GuideMgr.Instance.LoadGuideWindow());
                }
            }
            EventCenter.Instance.SendEvent(UIEventType.UI_LOGIN_WINDOW_JUMPTOGAME);
        }

        public void sendRealNameVerified(string name, string numcode, System.Action<bool> callBack)
        { 
            // The callback is stored before sending so the reply handler can find it. jwttoken is
            // copied into the request, so it must already hold the token at this point.
            realNameVerifiedAct = callBack;
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage<RealNameVerified>("dizhu", "verifySystem_realNameVerified");
            RealNameVerified _params = baseSendPackage.@params as RealNameVerified;
            _params.jwttoken = jwttoken;
            _params.citizenId = numcode;
            _params.citizenName = name;
            QMsgService.Instance.SendMsg(baseSendPackage);
        }
        public void sendPayVerified(int charge, System.Action<bool> callBack)
        {
            if (!AppInfoManager.Instance.isNeededChannel(new string[] { "HUAWEI" }))
            {
                // Outside the listed channel, an unverified player is stopped locally when isOpen
                // and chargeVerify are both true. The callback gets false, the verification window
                // opens and no request is sent.
                if (!isVerified && isOpen && chargeVerify)
                {
                    if (callBack != null)
                    {
                        callBack(false);
                    }
                    tipTitle = "根据国家新闻出版署发布的《关于防止未成年人沉迷网络游戏的通知》要求，必须进行实名认证才能完整体验游戏。";
                    DDZUIMgr.Instance.OpenWindow<UIAttestationView>(null, null);
                    return;
                }
            }
            // Every other case, including all calls on the listed channel, goes to the server, and
            // the reply decides the result.
            payVerifiedAct = callBack;
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage<PayVerifiedSystem>("dizhu", "verifySystem_info");
            PayVerifiedSystem _params = baseSendPackage.@params as PayVerifiedSystem;
            _params.charge = charge;
            QMsgService.Instance.SendMsg(baseSendPackage);
        }
        public void sendCheckVerified(System.Action<bool> callBack)
        {
            // When the player is verified and verification is on, the call answers true at once
            // with no request. callBack is invoked here without a null check, so it must be
            // non-null.
            if (isVerified && isOpen)
            {
                callBack(true);
                return;
            }
            checkVerifiedAct = callBack;
            tipTitle = "根据国家新闻出版署发布的《关于防止未成年人沉迷网络游戏的通知》要求，必须进行实名认证才能完整体验游戏。";
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage<CheckVerifiedSystemActionVo>("dizhu", "verifySystem_check");
            QMsgService.Instance.SendMsg(baseSendPackage);
        }
        #endregion

        public void ShowRealNameVerifiedView()
        {
            tipTitle = "根据国家新闻出版署发布的《关于防止未成年人沉迷网络游戏的通知》要求，必须进行实名认证才能完整体验游戏。";
            DDZUIMgr.Instance.OpenWindow<UIAttestationView>(null, null);
        }
        public void ShowRealNameVerifiedView(System.Action<bool> viewCallBack)
        {
            tipTitle = "根据国家新闻出版署发布的《关于防止未成年人沉迷网络游戏的通知》要求，必须进行实名认证才能完整体验游戏。";
            // This overload also stores viewCallBack, replacing any callback stored earlier.
            _viewCallBack = viewCallBack;
            DDZUIMgr.Instance.OpenWindow<UIAttestationView>(null, null);
        }
        public void NewPlayerTimeLimitedTipInTable()
        {
            // Runs once per setting of the flag. It clears the flag, sets the reward prompt text
            // and closeToLogin, then opens the forced-logout window for a verified player or the
            // verification window otherwise.
            if (newerQuickResTimeLimited)
            {
                QDebug.LogError("新玩家quickStart到达可游戏时长，进入牌桌提示");
                newerQuickResTimeLimited = false;
                tipTitle = "为了响应国家实名认证的规定，同时给您带来更丰富游戏内容，请您尽快实名，领取<color=#FE3333>认证大礼包</color>哦！";
                Singleton<RealNameVerifiedMgr>.Instance.closeToLogin = true;
                if (Singleton<RealNameVerifiedMgr>.Instance.isVerified)
                {
                    DDZUIMgr.Instance.OpenWindow<UIForceLogoutView>(null, null);
                    return;
                }
                else
                {
                    DDZUIMgr.Instance.OpenWindow<UIAttestationView>(null, null);
                }
            }
        }
    }
}
