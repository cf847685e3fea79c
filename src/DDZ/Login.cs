/*
 * Drives account login from an SDK identity request, through the game server handshake, to the
 * lobby. LoginByType, LoginByPwd and AutoLoginFun ask the SDK for an identity.
 * SdkLoginResultHandlerReal keeps the returned user id, name and authorCode and then connects to
 * the TCP server, where ServerConnectHandler sends bind_user, the dizhu login and a batch of lobby
 * requests. Replies come through handlers registered in Init: user_info fills UserData and decides
 * whether to rejoin a table, team-up or fans match; the dizhu login reply loads hall config and
 * shows popups; bag sets currency values; logout disconnects. The reconnect flags and
 * userLocRoomId written by the user_info handler are read by the dizhu login handler, and
 * isloginin blocks a second SDK login until a result comes back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Bridge;
using DDZ.UI;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;


namespace DDZ
{
    /// <summary>
    /// A Singleton whose Init registers the four server message handlers and whose Destroy removes
    /// them. Between the SDK callback and the server connection it holds the SDK identity (userId,
    /// userName, authorCode, isCreate), read later by ServerConnectHandler.
    /// </summary>
    public class Login : Singleton<Login>
    {
        //从桌子里回到大厅后重连会再次走登录状态，这个变量用以控制登录完成后是否需要跳转到上次桌子，用后要还原
        public bool IsDirectLogin = true;

        /// <summary>
        /// Never assigned, so it is 0. AccountType returns it when nothing is stored; the account
        /// type values below run from 1 to 6.
        /// </summary>
        public readonly int NoneAccount;
        public readonly int guestAccount = 1;
        public readonly int wxAccount = 2;
        public readonly int channelAccount = 3;
        public readonly int yidunAccount = 4;
        public readonly int googleplayAccount = 5;
        public readonly int facebookAccount = 6;
        /// <summary>
        /// LoginByType("wechat") sets it true; every other login entry sets it false. While true, a
        /// failed SDK result with the login view open returns silently, with no tip and no failure
        /// tracking event.
        /// </summary>
        public bool IsWxFirstFail = true;

        /// <summary>
        /// These three flags mark that the last user_info reply pointed at an unfinished table,
        /// team-up or fans match. While any is true, DizhuLoginMsgRspHandler skips the real-name
        /// check, guide and reward popups of a normal login.
        /// </summary>
        public bool ReconnectFlagByLoc;
        public bool ReconnectFlagByGuaneggTeamup;
        public bool ReconnectFlagByFansMatchReady;
        private int userId;
        private string userName = "";
        private string authorCode = "";
        private int isCreate = 0;
        /// <summary>
        /// Guards against overlapping SDK logins. LoginByType and LoginByPwd set it and return
        /// early while it is set. SdkLoginResultHandlerReal clears it on every result, success or
        /// failure. AutoLoginFun neither checks nor sets it.
        /// </summary>
        public bool isloginin = false;
        /// <summary>
        /// Stays -1 until LoginByType picks a type. LoginByPwd does not change it, so a password
        /// login records whatever type an earlier LoginByType left. With -1, the success path
        /// leaves AccountType untouched.
        /// </summary>
        private int m_loginType = -1;
        ///游戏登录的账户
        private string accontType = "Play_Account_Type";


        /// <summary>
        /// Set by the dizhu new_user_reward action. DizhuLoginMsgRspHandler then runs the guide and
        /// real-name checks in a separate block of its own.
        /// </summary>
        public bool NewPlayerGotoTableDirectly = false;

        public bool isShowYidunLogin = false;

        /// <summary>
        /// Small room id taken from the reconnect location in UserInfoMsgRspHandler.
        /// DizhuLoginMsgRspHandler reads it to set up the secondary hall and then resets it to 0.
        /// </summary>
        private int userLocRoomId = 0;

        /// <summary>
        /// Kept in PlayerPrefs, so it lasts across restarts. The getter returns NoneAccount (0)
        /// when no value is stored.
        /// </summary>
        public int AccountType
        {
            get { return PlayerPrefs.GetInt(accontType, NoneAccount); }
            private set
            {
                // The setter never replaces the stored value. It ORs a positive value into it and
                // ignores zero or negative values: stored 1 and new value 2 give 3; stored 3 and 4
                // give 7.
                int tempType = PlayerPrefs.GetInt(accontType, NoneAccount);

                if (value > 0)
                {
                    int result = tempType | value;
                    PlayerPrefs.SetInt(accontType, result);
                }
            }
        }

        //登录天选逻辑实现
        public string loginShowType = "common";
        public string hallShowType = "common";
        //天选登录推出金比鹏涨上架礼包提示
        public bool isShowJinbipengzhangPushAnim = false;
        /// <summary>
        /// Stays -1 until a login reply carries the jinbipengzhang push, then holds that push's
        /// mail id.
        /// </summary>
        public int JinbipengzhangMailID = -1;
        //新手大礼信息
        public List<DDZ.UI.Reward> NewUserGuideReward;

        /// <summary>
        /// Runs when the singleton instance is set up, so the handlers are in place before any
        /// login starts; Destroy undoes it.
        /// </summary>
        protected override void Init()
        {
            RegisterMsg();
        }

        /// <summary>
        /// Binds server message names to handlers. The dizhu and bag handlers then filter on
        /// ActionName (login, new_user_reward, update) and ignore other actions.
        /// </summary>
        public void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("user_info", UserInfoMsgRspHandler);
            QMsgService.Instance.RegisterMsg("dizhu", DizhuLoginMsgRspHandler);
            QMsgService.Instance.RegisterMsg("bag", BagUpdateMsgRspHandler);
            QMsgService.Instance.RegisterMsg("logout", LogoutMsgRspHandler);
        }

        public void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("user_info", UserInfoMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("dizhu", DizhuLoginMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("bag", BagUpdateMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("logout", LogoutMsgRspHandler);
        }

        /// <summary>
        /// Maps the login type string to one of the account constants and records it in m_loginType
        /// for SdkLoginResultHandlerReal to store. An unknown string leaves m_loginType and
        /// IsWxFirstFail unchanged but still starts the SDK login with the string as given.
        /// </summary>
        public void LoginByType(string loginType)
        {
            if (isloginin)
            {
                return;
            }
            QDebug.Log("登陆类型： " + loginType);

            if (loginType == "tyGuest")
            {
                IsWxFirstFail = false;
                m_loginType = guestAccount;
            }
            else if (loginType == "wechat")
            {
                IsWxFirstFail = true;
                m_loginType = wxAccount;
            }
            else if (loginType == "channel")
            {
                IsWxFirstFail = false;
                m_loginType = channelAccount;
            }
            else if (loginType == "yidun")
            {
                IsWxFirstFail = false;
                m_loginType = yidunAccount;
            }
            else if (loginType == "facebook")
            {
                IsWxFirstFail = false;
                m_loginType = facebookAccount;
            }
            else if (loginType == "googleplay")
            {
                IsWxFirstFail = false;
                m_loginType = googleplayAccount;
            }
            
            // Set before the SDK call, so a second tap while the request is pending is dropped by
            // the guard above. The SDK result handler clears it.
            isloginin = true;
            EvmeTia.LORSANEXManager.Instance.GetIdentityFun(loginType, SdkLoginResultHandler);

            EvmeTia.GAManager.Instance.track("AwakeSdkLogin");
        }

        /// <summary>
        /// Password login through the same SDK result handler as LoginByType. It clears
        /// IsWxFirstFail, so a failure with the login view open shows a tip. It leaves m_loginType
        /// as it was.
        /// </summary>
        public void LoginByPwd(string account, string pwd)
        {
            if (isloginin)
            {
                return;
            }
            QDebug.Log("登陆账号： " + account);
            IsWxFirstFail = false;
            isloginin = true;
            EvmeTia.LORSANEXManager.Instance.GetIdentityFun(account, pwd, SdkLoginResultHandler);

            EvmeTia.GAManager.Instance.track("AwakeSdkLogin");
        }

        /// <summary>
        /// Attempts a silent login with a stored token. If the user has not agreed to the current
        /// agreement, the stored token is cleared before the SDK auto login is requested.
        /// </summary>
        public void AutoLoginFun()
        {
            QDebug.Log("AutoLoginFun begin. LORSANEXManager.Instance.GetLoginTonken().Length = " + EvmeTia.LORSANEXManager.Instance.GetLoginTonken());
            if (!PrivaceUpdateMgr.Instance.IsNowUserAgreeAgreementInLogin())
            {
                EvmeTia.LORSANEXManager.Instance.ClearLoginTonken();
            }
            EvmeTia.LORSANEXManager.Instance.AutoLoginFun(AutoLoginResultHandle);
        }

        /// <summary>
        /// Counts as success only when code is 0 and the parsed result has a non-empty authorCode.
        /// Only then is the same raw string passed on to SdkLoginResultHandler, which parses it
        /// again. Any other outcome, including code 0 with an empty authorCode, opens the login
        /// window for a manual login.
        /// </summary>
        protected void AutoLoginResultHandle(int code, string strResult)
        {
            SdkLoginResultResult result = null;
            if (code == 0)
            {
                var resultVo = LitJson.JsonMapper.ToObject<SdkLoginResultVo>(strResult);
                if (resultVo != null)
                {
                    result = resultVo.result;
                }
                if (result != null && !string.IsNullOrEmpty(result.authorCode))
                {
                    LoadingMgr.Instance?.ShowLoginTips();
                    //自动登录时UI服务器端数据验证
                    SdkLoginResultHandler(code, strResult);
                    return;
                }
            }
            DDZUIMgr.Instance.OpenWindow<UILoginView>();
        }

        /// <summary>
        /// Public entry that hands an externally obtained login result to the same handling as an
        /// SDK login.
        /// </summary>
        public void MJLoginResultHandler(int code, string strResult)
        {
            SdkLoginResultHandler(code, strResult);
        }

        /// <summary>
        /// Handles every SDK login result. On code 0 it first stores m_loginType into AccountType,
        /// then needs a non-empty authorCode to treat the login as good. Otherwise it takes the
        /// failure branch, even when code was 0.
        /// </summary>
        protected void SdkLoginResultHandlerReal(int code, string strResult)
        {
            QDebug.Log("登陆返回数据处理：" + Time.realtimeSinceStartup);
            QDebug.Log("<color=yellow>登陆返回数据处理 code：</color>" + code + "； " + strResult);
            // Cleared before any parsing, so every failure path, including the silent early
            // return, allows the next login attempt.
            isloginin = false;

            SdkLoginResultResult result = null;
            if (code == 0)
            {
                QDebug.Log("登陆成功账号类型：" + m_loginType);
                if (m_loginType > 0)
                {
                    AccountType = m_loginType;
                }


                var resultVo = LitJson.JsonMapper.ToObject<SdkLoginResultVo>(strResult);
                if (resultVo != null)
                {
                    result = resultVo.result;
                }
            }
            if (code == 0 && result != null && !string.IsNullOrEmpty(result.authorCode))
            {
                // The identity fields are stored on this instance because ServerConnectHandler
                // reads them when the TCP connection opens. They are written before the connection
                // is started.
                PrivaceUpdateMgr.Instance.UpdateUserAgreementStateInLogin(true);

                userId = result.userId;
                isCreate = result.isCreate;
                userName = result.userName;
                authorCode = result.authorCode;

                UserData.Instance.userId = userId;


                EvmeTia.LORSANEXManager.Instance.SetLoginTonken(result.token);
                RealNameVerifiedMgr.Instance.jwttoken = result.jwttoken;

                DDZUIMgr.Instance.GetWindowView<UILoginView>()?.showLoginTips();
                // ServerConnectHandler is the callback for this connection. bind_user and the
                // dizhu login are sent from there, not here.
                QMsgService.Instance.ConnectServer(result.tcpsrv.ip, result.tcpsrv.port, ServerConnectHandler);
                
                EvmeTia.GAManager.Instance.setUserId(userId.ToString());
                EvmeTia.HallInterface.LeBianQueryUpdate();
            }
            else
            {
                // Every failure drops the stored token, so the next AutoLoginFun cannot reuse it,
                // and shows the login buttons again.
                EvmeTia.LORSANEXManager.Instance.ClearLoginTonken();
                var loginView = DDZUIMgr.Instance.GetWindowView<UILoginView>();
                loginView?.showLoginBtn();
                // A result text containing the not-installed message gets its own tip with a store
                // link, skipped when GameCommon.isOnlyLoginYiDun is true. The other tips below
                // appear only while the login window exists.
                if (strResult.IndexOf("没有安装微信客户端") != -1)
                {
                    //登录天选时移除用户未安装微信提示
                    if (!GameCommon.isOnlyLoginYiDun())
                    {
                        UINoticeTip.Instance.ShowOneButtonTip("提示", "您手机未安装微信，要安装微信才可以登录哦", "确定", () =>
                        {
                            Application.OpenURL("market://details?id=com.tencent.mm");
                        });
                    }
                }
                else if (loginView != null)
                {
                    if (IsWxFirstFail) //微信第一次登录失败
                    {
                         return;
                    }
                    
                    // For yidunAccount the error JSON is read for error.code. Code 5 shows
                    // nothing; any other code shows the raw result text as the tip.
                    if (m_loginType == yidunAccount)
                    {
                        QDebug.Log("SdkLoginResultHandler 易盾登录失败" + strResult);
                        var jsonObject = LitJson.JsonMapper.ToObject(strResult);
                        if (jsonObject["error"].IsObject)
                        {  
                            int tmpErrCode = int.Parse(jsonObject["error"]["code"].ToString());
                                
                            if (tmpErrCode != 5)
                            {
                                if (string.IsNullOrEmpty(strResult))
                                {
                                    strResult = "授权失败，请稍后再试!";
                                }
                                UINoticeTip.Instance.ShowOneButtonTip("提示", strResult, "确定");
                            }
                        }
                        
                    } else
                    {
                        // Builds the tip from the error JSON. For example, error.code 1001 with
                        // info "x" gives "登录失败 错误码:1001x". A result that is not JSON, or has no
                        // error object, gets one of the generic texts, which differ only in their
                        // number of exclamation marks.
                        string tmpErrStr = null;
                        if (string.IsNullOrEmpty(strResult))
                        {
                            tmpErrStr = "授权失败，请稍后再试!";
                        }
                        else
                        {
                            try
                            {
                                var jsonObject = LitJson.JsonMapper.ToObject(strResult);
                                if (jsonObject["error"].IsObject)
                                {
                                    var tmpErrCode = jsonObject.GetInt(new string[] { "error", "code" });
                                    var tmpErrDesc = jsonObject.GetString(new string[] { "error", "info" });
                                    tmpErrStr = "登录失败 错误码:" + tmpErrCode;
                                    if (!string.IsNullOrEmpty(tmpErrDesc))
                                    {
                                        tmpErrStr += tmpErrDesc;
                                    }
                                } 
                                else
                                {
                                    tmpErrStr = "授权失败，请稍后再试!!";
                                }
                            }
                            catch (Exception)
                            {
                                tmpErrStr = "授权失败，请稍后再试!!!";
                            }
                        }
                        
                        UINoticeTip.Instance.ShowOneButtonTip("登录失败", tmpErrStr, "确定");
                    }
                }
                // Tracked on every failure that reaches this point. The silent wechat return above
                // skips it.
                EvmeTia.GAManager.Instance.track("SDKLoginFail5");
            }
        }

        /// <summary>
        /// Used as the callback for both SDK login calls and for the auto-login path.
        /// </summary>
        protected void SdkLoginResultHandler(int code, string strResult)
        {
            SdkLoginResultHandlerReal(code, strResult);
        }

        /// <summary>
        /// Callback for the TCP connection opened after SDK success. State 1 sends bind_user, the
        /// dizhu login, auth_send_rewards and the SendReqLogin batch, in that order. State 3 sends
        /// only bind_user and the batch, clears IsDirectLogin, sets ReconnectFlagByLoc and raises
        /// the lost-connect and reconnect-bar events. Other states only update the user id at the
        /// end.
        /// </summary>
        protected void ServerConnectHandler(int connectState)
        {
            if (connectState == 1)
            {
                // bind_user carries the name, isCreate and authorCode saved by
                // SdkLoginResultHandlerReal; the other fields are fixed values.
                BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<BinduserVo>("bind_user", "");

                BinduserVo bindUser = sendPackage.@params as BinduserVo;
                bindUser.name = this.userName;
                bindUser.gameId = 9999;
                bindUser.isCreate = this.isCreate;
                bindUser.authorCode = this.authorCode;
                bindUser.sex = 0;
                bindUser.snsId = "";
                bindUser.purl = "";
                bindUser.payCount = 1;
                bindUser.reconnect = 1;
                bindUser.phonenumber = 10000;

                QMsgService.Instance.SendMsg(sendPackage);
                QDebug.Log("游戏服连接成功：" + Time.realtimeSinceStartup);
                BaseNetSendPackage sendLoginPackage = QMessageTools.GetBaseSendPackage<DizhuLoginActionVo>("dizhu", "login");

                DizhuLoginActionVo loginActionVo = sendLoginPackage.@params as DizhuLoginActionVo;

                loginActionVo.gameId = 6;
                loginActionVo.authorCode = authorCode;

                QMsgService.Instance.SendMsg(sendLoginPackage);

                QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", "auth_send_rewards"));

                SendReqLogin();

                EvmeTia.GAManager.Instance.track("TCPOpened");
                EvmeTia.GAManager.Instance.hasLogined = true;
            }
            else if (connectState == 3)
            {
                // Cleared so that UserInfoMsgRspHandler forces a return to the old table on this
                // path only when the player is already in one or one of its listed match windows
                // is open.
                IsDirectLogin = false;
                BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<BinduserVo>("bind_user", "");

                BinduserVo bindUser = sendPackage.@params as BinduserVo;
                bindUser.name = this.userName;
                bindUser.gameId = 9999;
                bindUser.isCreate = this.isCreate;
                bindUser.authorCode = this.authorCode;
                bindUser.sex = 0;
                bindUser.purl = "";
                bindUser.snsId = "";
                bindUser.payCount = 1;
                bindUser.reconnect = 1;
                bindUser.phonenumber = 10000;

                QMsgService.Instance.SendMsg(sendPackage);

                SendReqLogin();

                ReconnectFlagByLoc = true;
                UILoadingView.Instance.CloseLoading();

                EventCenter.Instance.SendEvent(EventID.lostConnect, connectState);
                EventCenter.Instance.SendEvent(EventID.reconnectBarEnded);
            }

            // Runs for every connect state, so QMessageTools gets the current UserData user id.
            QMessageTools.setUserID(UserData.Instance.userId);
        }

        /// <summary>
        /// Fires the requests that refresh lobby data after a connection: decorations, entry cards,
        /// personal info, play rules, store config and table atmosphere. The red point query is
        /// sent only when the lobby window is already open.
        /// </summary>
        private void SendReqLogin()
        {
            Singleton<DecorationMgr>.Instance.GetDecorationTypeList();
            Singleton<DecorationMgr>.Instance.GetDecorationListByType(5);
            Singleton<DecorationMgr>.Instance.GetDecorationListByType(8);
            Singleton<DecorationMgr>.Instance.GetDecorationItems();
            Singleton<DecorationMgr>.Instance.GetDecorationAllWear();
            Singleton<DecorationMgr>.Instance.SendReqAllDecorationItem();
            if (DDZUIMgr.Instance.GetWindowOpened<UILobbyView>())
            {
                RedPointMgr.Instance.SendRedPointHallQueryRedPointStateReqMsg();
            }
            RuChangKaMgr.Instance.LoadRuChangKaTip();
            PersonalInfoMgr.Instance.SendReqUserInfo(UserData.Instance.userId);
            XLPlayRuleMgr.Instance.SendReq();
            StoreMgr.Instance.SendReqStoreConfigUpdate();
                
            TableManager.Instance.SendReqAtmosphereConfig();
        }

        /// <summary>
        /// Handles the user_info reply. It copies profile and currency fields into UserData, loads
        /// per-user guide state from PlayerPrefs keyed by user id and updates the AIHelp user
        /// config. When reason is bind_user, it uses loc to decide whether to rejoin a table. It
        /// then sets the team-up and fans match reconnect flags that DizhuLoginMsgRspHandler reads.
        /// </summary>
        protected void UserInfoMsgRspHandler(TMsgBody netpackage)
        {
            UserInfoVo result = (netpackage.registerObj as UserInfoVoPackage).result;

            UserData.Instance.userId = result.userId;
            UserData.Instance.sex = result.udata.sex;
            // Emoji are stripped from the name before it is stored. AIHelp below receives the
            // stripped name.
            UserData.Instance.userName = GameCommon.DeleteEmojiFromStr(result.udata.name);
            UserData.Instance.purl = result.udata.purl;

            UserData.Instance.headKindId = result.udata.headKindId;

            UserData.Instance.chip = result.udata.chip;
            UserData.Instance.tableChip = result.udata.tableChip;
            UserData.Instance.coupon = result.udata.coupon;
            UserData.Instance.isIn2v2Team = result.in2v2Team;
            UserData.Instance.defendingAnchorInfo = result.defendingAnchorInfo;
            UserData.Instance.raffleCoin = result.udata.raffleCoin;
            UserData.Instance.roleLevel = result.udata.roleInfo.level;
            UserData.Instance.roleEffects = result.udata.roleInfo.effects;

            EventCenter.Instance.SendEvent(EventID.userInfoUpdated);

            DDZ.UI.LobbyMgr.Instance.curLobbyGuideHandIndex = PlayerPrefs.GetInt(string.Format("CUR_LOBBY_GUIDE_HAND_INDEX_{0}", UserData.Instance.userId));
            DDZ.UI.LobbyMgr.Instance.showLobbyBagGuideTag = PlayerPrefs.GetInt(string.Format("SHOW_LOBBY_BAG_GUIDE_TAG{0}", UserData.Instance.userId));

            // The refresh event fires only when the role id actually changes, not on every
            // user_info.
            if (UserData.Instance.roleId != result.udata.roleId)
            {
                UserData.Instance.roleId = result.udata.roleId;
                //推送角色ID改变通知
                EventCenter.Instance.SendEvent(EventID.scRefreshHallTxt);
            }
            

            string channelID = EvmeTia.AppInfoManager.Instance.GetChannelName();
            string aiHelpUserName = string.IsNullOrEmpty(UserData.Instance.userName) ? "UnKnownUser" : UserData.Instance.userName;

            string abilityStr = RedPointMgr.Instance.PrivilegeLevel.ToString() + "," + channelID;
            AIHelp.UserConfig userConfig = null;
            // A user id of 0 gets a config with only the name. The tags (privilege level and
            // channel) are sent only with a non-zero id.
            if (UserData.Instance.userId != 0)
            {
                userConfig = new AIHelp.UserConfig.Builder()
                    .SetUserId(UserData.Instance.userId.ToString())
                    .SetUserName(aiHelpUserName)
                    .SetUserTags(abilityStr)
                    .build();
            }
            else
            {
                userConfig = new AIHelp.UserConfig.Builder()
                    .SetUserName(aiHelpUserName)
                    .build();
            }
            AIHelp.AIHelpSupport.UpdateUserInfo(userConfig);


            if (result.reason != null && result.reason.Equals("bind_user"))
            {
                if (result.loc != null)
                {
                    if (DDZUIMgr.Instance.GetWindowActive<UIDefendingAnchorMatchingRadarView>())
                    {
                        DDZUIMgr.Instance.CloseWindow<UIDefendingAnchorMatchingRadarView>();//重连打开界面
                    }
                    // loc is a dot-separated location. Field 0 is checked as a room id, field 1 is
                    // the room id used for rejoining and field 3 is a table id. A field 0 of 0 or
                    // less goes to the else branch and cancels linking to an old room. int.Parse
                    // throws on a non-numeric field.
                    string[] tableData = result.loc.Split('.');
                    int currRoomId = int.Parse(tableData[0]);
                    if (currRoomId > 0)
                    {
                        GloryRoadMgr.Instance.SendMsgForConfig(false);
                        
                        // If the player is already seated and not marked for reconnect, the whole
                        // method returns here. That skips everything below, including the lucky
                        // egg flag, tracking, and the team and fans match handling.
                        if (ReconnectFlagByLoc == false && TableManager.Instance.IsInTableGame())
                        {
                            return;
                        }

                        //IsDirectLogin == true表示从table回到大厅，此状态下就需要强行进入桌子
                        //TableManager.Instance.IsInTableGame()表示已经在桌子中，避免不必要的断端重连
                        if (IsDirectLogin == true || TableManager.Instance.IsInTableGame() ||
                            DDZUIMgr.Instance.GetWindowActive<DDZArenaLobbyDetail>() || DDZUIMgr.Instance.GetWindowActive<DDZArenaOBReady>() ||
                            DDZUIMgr.Instance.GetWindowActive<DDZArenaOBPreReady>() || DDZUIMgr.Instance.GetWindowActive<UIDefendingAnchorMainView>() ||
                            DDZUIMgr.Instance.GetWindowActive<UIDefendingAnchorMainView2>() || DDZUIMgr.Instance.GetWindowActive<FansMatchReady>() ||
                            DDZUIMgr.Instance.GetWindowActive<FansMatchWait>() || DDZUIMgr.Instance.GetWindowActive<UIFansMatchReadyView310>())
                        {
                            // Rejoining goes ahead only with a non-zero table id. Both reconnect
                            // flags are then set, so the table is entered again even after a scene
                            // switch to the hall.
                            int tableId = int.Parse(tableData[3]);

                            if (tableId != 0)
                            {
                                Singleton<UpdateUserData>.Instance.SendMsg_Bag();
                                UIBulletinActivityMgr.Instance.UpdateHasRewardInfo();
                                ReconnectFlagByLoc = true;  // 场景切换到大厅也会新进入桌子
                                TableManager.Instance.ReconnectFlagByLoc_inTable = true;
                                int roomIdInTable = int.Parse(tableData[1]);
                        
                                Singleton<AnchorCompetitionMgr>.Instance.curRoomId = roomIdInTable;
                                Singleton<NewYearCompetitionMgr>.Instance.curRoomId = roomIdInTable;
                                EventCenter.Instance.SendEvent(EventID.startLinkOldRoom, roomIdInTable);
                                Singleton<SniperAnchorMgr>.Instance.SendReqSniperTableInfo();
                                // Integer division keeps the leading digits as the small room id,
                                // so 1230456 / 10000 = 123. DizhuLoginMsgRspHandler uses it to
                                // open the secondary hall.
                                userLocRoomId = roomIdInTable / 10000;
                                
                                
                                Singleton<GoFastContrlMgr>.Instance.SendMainReq();
                            }
                        }
                    }
                    else
                    {
                        ReconnectFlagByLoc = false;
                        EventCenter.Instance.SendEvent(EventID.cancelLinkOldRoom);
                    }
                }
                else
                {
                    // A reply with no loc at all clears the flag, so DizhuLoginMsgRspHandler
                    // treats it as a normal login.
                    ReconnectFlagByLoc = false;
                }
                LuckyEggManager.Instance.OpenLuckyEggOnLogin = result.luckyEgg;
            }
            
            EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "BindUser", 
                "card1", Screen.width.ToString() + "_" + Screen.height.ToString(), "card2", (Screen.width / (float)Screen.height).ToString("f2"));

            //非重连会保留进入房间之前的列表位置
            if (DDZUIMgr.Instance.GetWindowActive<UISecondaryHallView>())
            {
                // Reloads the selected session so an open secondary hall list is refreshed after
                // the reply.
                RoomMgr.Instance.SelectedRoomNew(RoomMgr.Instance.selectedSession);
            }
            // Defending anchor info with a location of -1 or lower is ignored.
            if (result.defendingAnchorInfo != null && result.defendingAnchorInfo.location > -1)
            {
                LobbyMgr.Instance.defendingAnchorInfo = result.defendingAnchorInfo;
                DefendingAnchorMgr.Instance.roomId = result.defendingAnchorInfo.roomId;
                DefendingAnchorMgr.Instance.anchorId = result.defendingAnchorInfo.location;
            }
            
            if (result.guandanTeamInfo != null)
            {
                DDZ.Singleton<GuanEggTeamupMgr>.Instance.UpdateTeamInfoOnReconnect(result.guandanTeamInfo);
                RoomMgr.Instance.curQueryRoomId = result.guandanTeamInfo.roomId;
                if (result.loc == "0.0.0.0")
                {
                    if (!DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>())
                    {
                        ReconnectFlagByGuaneggTeamup = true;
                    }
                    else
                    {
                        EventCenter.Instance.SendEvent(EventID.guanEggTeamInfoRefresh);
                    }
                }
            }
            else
            {
                ReconnectFlagByGuaneggTeamup = false;
            }


            if (result.friendlyMatch != null)
            {
                RoomMgr.Instance.curQueryRoomId = result.friendlyMatch.roomId;

                if (result.loc == "0.0.0.0")
                {
                    ReconnectFlagByFansMatchReady = true;
                    DDZ.UI.FansMatchManager.Instance.OpenReadyView(FansMatchReadyState.Null);
                }
                else
                {
                    ReconnectFlagByFansMatchReady = false;
                }

                DDZ.UI.FansMatchManager.Instance.SendMsgSignRefresh(result.friendlyMatch.roomId, result.friendlyMatch.anchorId);
            }
            else 
            {
                ReconnectFlagByFansMatchReady = false;
            }


            //重连进入3.10新约战局
            if (result.fansMatchLoc != null)
            {
                if (result.loc == "0.0.0.0")
                {
                    Singleton<UpdateUserData>.Instance.SendMsg_Bag();

                    ReconnectFlagByFansMatchReady = true;

                    //约战状态CP选择
                    if (result.fansMatchState == 1)
                    {
                        var tableData = result.fansMatchLoc.Split('_');
                        var viewData = new UIFansMatchReadyView310.ViewData();
                        viewData.roomId = int.Parse(tableData[1]);
                        viewData.anchorId = int.Parse(tableData[0]);
                        viewData.matchId = result.fansMatchLoc;

                        FansMatchManager310.Instance.OpenMatchList(() => 
                        {
                            DDZUIMgr.Instance.OpenWindow<UIFansMatchReadyView310>(null, viewData);
                        });
                        return;
                    }

                    //约战状态开局中 scoket数据包延后0.5s到达
                    if (result.fansMatchState == 2 || result.fansMatchState == 3)
                    {
                        var tableData = result.fansMatchLoc.Split('_');
                        var roomId = GlobalFunc.Instance.ToBigRoomId(int.Parse(tableData[1]));

                        EventCenter.Instance.SendEvent(EventID.MatchOpenTable);
                        FansMatchManager310.Instance.isReconnectToFaketable = true;

                        // MatchStart runs 0.5 seconds later, with the room id converted by
                        // ToBigRoomId.
                        Timer.DelayCallBack(0.5f, (args) =>
                        {
                            FansMatchManager310.Instance.MatchStart(roomId);
                        });

                        return;
                    }

                    //约战状态待领奖
                    if (result.fansMatchState == 4)
                    {
                        var viewData = new UIFansMatchSettlementView310.ViewData();
                        viewData.openType = 0;
                        DDZUIMgr.Instance.OpenWindow<UIFansMatchSettlementView310>(null, viewData);

                        return;
                    }
                }
                else
                {
                    FansMatchManager310.Instance.isFansMatchMode = true;
                    FansMatchManager310.Instance.isReconnectToFaketable = true;
                    ReconnectFlagByFansMatchReady = false;
                    return;
                }
            }
            else if (result.loc != null)
            {
                // With no fans match but some location, the match table is closed and fans match
                // mode is cleared. When both are null, nothing here changes.
                EventCenter.Instance.SendEvent(EventID.MatchCloseTable);
                ReconnectFlagByFansMatchReady = false;
                FansMatchManager310.Instance.isFansMatchMode = false;
            }
        }

        /// <summary>
        /// Handles dizhu replies. For login with ok 0 it shows the error and quits the app from
        /// either button. Otherwise it copies hall config and switches into HallInfo, LobbyMgr,
        /// RoomMgr, StoreMgr and RealNameVerifiedMgr and indexes sessions by room and play mode. It
        /// then runs the normal-login or new-player popup chain and finally uses the team-up flag
        /// and userLocRoomId. new_user_reward only sets flags for the new-player path.
        /// </summary>
        protected void DizhuLoginMsgRspHandler(TMsgBody netpackage)
        {
            if (netpackage.ActionName == "login")
            {
                QDebug.Log("登录成功：" + Time.realtimeSinceStartup);
                LoginInfoVo result = (netpackage.registerObj as LoginPackage).result;

                if (result.ok == 0)
                {
                    // The logo layer is removed so that the failure tip is not covered by it.
                    GameObject logoLayer = GameObject.Find("LogoLayer");
                    if (logoLayer != null)
                    {
                        UnityEngine.Object.Destroy(logoLayer);
                    }

                    UINoticeTip.Instance.ShowOneButtonTip("登录失败", result.errMsg, "确定", () =>
                    {
                        Application.Quit();
                    }, () =>
                    {
                        Application.Quit();
                    });
                    return;
                }

                UserData.Instance.currAvatar = result.currAvatar;
                UserData.Instance.currAvatarSkin = result.currAvatarSkin;
                UserData.Instance.isStreamer = result.hall_info.switchConf.isStreamer;
                HallInfo.Instance.isPokerUnionAnchor = result.hall_info.isPokerUnionAnchor;
                HallInfo.Instance.popwndSeconds = result.popwndSeconds;
                UserData.Instance.isFullPay = result.hall_info.switchConf.fullPay;
                if (HallInfo.Instance.isPokerUnionAnchor)
                {
                    VillageOfAnchorMgr.Instance.SendHonorMgr(UserData.Instance.userId, "juji");
                    VillageOfAnchorMgr.Instance.SendHonorMgr(UserData.Instance.userId, "cishan");
                }
                PaodekuaiManager.Instance.updateRoominfo(result.hall_info.sessions);
                RealNameVerifiedMgr.Instance.isVerified = result.isVerified;
                RealNameVerifiedMgr.Instance.isShow = (result.hall_info.switchConf.showVerifySwitch == 1);
                RealNameVerifiedMgr.Instance.isOpen = (result.hall_info.switchConf.totalVerifySwitch == 1);
                RealNameVerifiedMgr.Instance.chargeVerify = (result.hall_info.switchConf.chargeVerifySwitch == 1);
                StoreMgr.Instance.isShowSubscribe = (result.hall_info.switchConf.subscription == 1);

                RealNameVerifiedMgr.Instance.verifyGroupinfo = result.verifyGroup;
                //是否未满18岁(30005)
                RealNameVerifiedMgr.Instance.isAdult = !(result.loginLimitedCode == 30005);

                StoreMgr.Instance.payFailedTipCount = result.hall_info.payFailedConf.count;
                StoreMgr.Instance.payFailedTipContentAndroid = result.hall_info.payFailedConf.tips_android;
                StoreMgr.Instance.payFailedTipContentIOS = result.hall_info.payFailedConf.tips_ios;

                DDZ.UI.LobbyMgr.Instance.count_paiwei = result.hall_info.ptUnlockRank;
                DDZ.UI.LobbyMgr.Instance.count_dajiang = result.hall_info.ptUnlockMatch;
                DDZ.UI.LobbyMgr.Instance.fankuiopen = (result.hall_info.switchConf.fankuiclosed == 0);
                DDZ.UI.LobbyMgr.Instance.sharepic = result.hall_info.switchConf.shareswitchpic;
                DDZ.UI.LobbyMgr.Instance.adclosed = (result.hall_info.switchConf.adclosed == 1);
                DDZ.UI.LobbyMgr.Instance.showChangeNameIcon = (result.hall_info.switchConf.changeNameEntryClosed == 0);
                DDZ.UI.LobbyMgr.Instance._hallInfo = result.hall_info;
                DDZ.LobbyEnterMgr.Instance.ModeDataDict=result.hall_info.subHallLayout;
                DDZ.UI.LobbyMgr.Instance.playGuide = result.hall_info.playGuide;

                //大厅ICON布局  接口返回
                DDZ.LobbyEnterMgr.Instance.LobbyShowLayoutEnterDataDict = result.hall_info.hallLayoutAll.layout;
                DDZ.LobbyEnterMgr.Instance.hasMoreButton = result.hall_info.hallLayoutAll.hasMoreButton;

                // Compares against the play count held before SetGamePlayCountCurrent below stores
                // the new value from this reply.
                if (result.hall_info.switchConf.showFishIcon == 1 && DDZ.UI.LobbyMgr.Instance.gamePlayCountCurrent >= result.hall_info.switchConf.fishOpenGameNum)
                {
                    DDZ.UI.LobbyMgr.Instance.showBuyuIcon = true;
                }
                else
                {
                    DDZ.UI.LobbyMgr.Instance.showBuyuIcon = false;
                }

                if (result.hall_info.switchConf.nofriendsroom == 1)
                {
                    DDZ.UI.LobbyMgr.Instance.showFriend = false;
                }
                else
                {
                    DDZ.UI.LobbyMgr.Instance.showFriend = true;
                }
                DDZ.UI.LobbyMgr.Instance.showVillageIcon = result.hall_info.pokerUnion;
                DDZ.UI.LobbyMgr.Instance.showYuchang = (result.hall_info.switchConf.fish_farmclosed == 0);
                DDZ.UI.LobbyMgr.Instance.showMajiang = (result.hall_info.switchConf.showMjIcon == 1);
                DDZ.UI.LobbyMgr.Instance.noAutoFish = (result.hall_info.switchConf.noAutoFish == 1);
                DDZ.UI.LobbyMgr.Instance.openturntable = result.hall_info.switchConf.openturntable == 1;

                //CDK图标
                DDZ.UI.LobbyMgr.Instance.showLiveCDK = (result.anchorInfo != null);
                DDZ.Singleton<CanjuLiveMgr>.Instance.CurAnchorInfo = result.anchorInfo;

                //惊喜桌
                DDZ.UI.LobbyMgr.Instance.showLiveCanju = (result.hall_info.switchConf.showLiveIcon == 1);

                //直播配置
                if (DDZ.UI.LobbyMgr.Instance.showLiveCanju)
                {
                    CanjuLiveMgr.Instance.StartLoadConfig();
                }
                ThemeMgr.Instance.StartLoadConfig();
                NewUserGuideReward = result.createReward;
                DDZ.UI.LobbyMgr.Instance.SetGamePlayCountCurrent(result.hall_info.gamePlayCountCtrl.gamePlayCountCurrent);
                DDZ.UI.LobbyMgr.Instance.registerdays = result.registerDays;
                DDZ.UI.LobbyMgr.Instance.chargeTotal = result.chargeTotal;
                DDZ.UI.LobbyMgr.Instance.showFishDeadLine = result.hall_info.switchConf.adaction == 1;
                DDZ.UI.LobbyMgr.Instance.closeFishDeadLine = result.hall_info.switchConf.fishaction == 1;


                // Each room id is mapped to a table type (5 for normal4 sessions, 1 for every
                // other play mode) and to its play mode. The sessions dictionary keeps the first
                // session seen for each play mode; later duplicates are ignored, including ones
                // from an earlier login reply.
                for (int i = 0; i < result.hall_info.sessions.Count; i++)
                {
                    Sessions session = result.hall_info.sessions[i];
                    switch (session.playMode)
                    {
                        case "normal4":
                            QDebug.Log("DizhuLoginMsgRspHandler ----> normal4 in roomCount=" + session.rooms.Count);
                            for (int j = 0; j < session.rooms.Count; j++)
                            {
                                RoomInfo roomInfo = session.rooms[j];
                                HallInfo.Instance.AddKeyAndValueToRommToTableTypeDictionary(roomInfo.id, 5);
                                HallInfo.Instance.AddKeyAndValueToRomeToPlayModeDictionary(roomInfo.id, session.playMode);
                            }
                            break;
                        default:
                            for (int j = 0; j < session.rooms.Count; j++)
                            {
                                RoomInfo roomInfo = session.rooms[j];
                                HallInfo.Instance.AddKeyAndValueToRommToTableTypeDictionary(roomInfo.id, 1);
                                HallInfo.Instance.AddKeyAndValueToRomeToPlayModeDictionary(roomInfo.id, session.playMode);				
                            }
                            break;
                    }

                    if (!HallInfo.Instance.sessionsDictionary.ContainsKey(session.playMode))
                    {
                        HallInfo.Instance.sessionsDictionary.Add(session.playMode, session);
                    }
                }

                RoomMgr.Instance.keepHighLevel=result.keepHighLevel;


                RoomMgr.Instance.GetSessions();
                // Looks up the match session in the dictionary filled above, so it must come after
                // the loop. matchOpen is true only when that session exists.
                HallInfo.Instance.sessionsDictionary.TryGetValue("match", out RoomMgr.Instance.sessionMatch);
                DDZ.UI.LobbyMgr.Instance.matchOpen = (RoomMgr.Instance.sessionMatch != null);

                //快速再来一局
                QuickStartLogicCtrl.Instance.UpdateLastQuickStartData(result.lastQuickStartInfo);

                // Normal-login popups run only when no reconnect flag is set. In the channel
                // branch the real-name flow is skipped and the reward push and guide show
                // directly. Otherwise, AutoShow returning true shows the verification view, a
                // non-adult gets the force-logout view, and only an adult gets the reward push and
                // guide.
                if (ReconnectFlagByLoc == false && ReconnectFlagByGuaneggTeamup == false && ReconnectFlagByFansMatchReady == false)
                {
                    //华为版本需求删除未成年人防沉迷登录流程
                    if (EvmeTia.AppInfoManager.Instance.isNeededChannel("HUAWEI"))
                    {
                        if (result.jinbipengzhang != null)
                        {
                            isShowJinbipengzhangPushAnim = true;
                            JinbipengzhangMailID = result.jinbipengzhang.mailid;
                            RuChangKaMgr.Instance.ShowJinBiPengZhangLoginShow();
                        }
                        showGuild();
                    }
                    else
                    {
                        //判断是否触发强制退出
                        if (!RealNameVerifiedMgr.Instance.AutoShow())
                        {
                            if (!RealNameVerifiedMgr.Instance.isAdult)
                            {
                                DDZUIMgr.Instance.OpenWindow<UIForceLogoutView>();
                            }
                            else
                            {
                                //触发金比鹏涨弹窗
                                if (result.jinbipengzhang != null)
                                {
                                    isShowJinbipengzhangPushAnim = true;
                                    JinbipengzhangMailID = result.jinbipengzhang.mailid;
                                    RuChangKaMgr.Instance.ShowJinBiPengZhangLoginShow();
                                }
                                showGuild();
                            }
                        }
                        else
                        {
                            RealNameVerifiedMgr.Instance.ShowRealNameVerifiedView();
                        }
                    }
                }

                // The new-player path repeats the checks above without the reward push.
                // new_user_reward also sets ReconnectFlagByLoc, which keeps the normal-login block
                // above from running while it stays set.
                LobbyMgr.Instance._newUserAutoTableEnable = false;
                if (NewPlayerGotoTableDirectly)
                {
                    if (EvmeTia.AppInfoManager.Instance.isNeededChannel("HUAWEI"))
                    {
                        showGuild();
                    }
                    else
                    {
                        if (!RealNameVerifiedMgr.Instance.AutoShow())
                        {
                            if (!RealNameVerifiedMgr.Instance.isAdult)
                            {
                                DDZUIMgr.Instance.OpenWindow<UIForceLogoutView>();
                            }
                            else
                            {
                                showGuild();
                            }
                        }
                        else
                        {
                            RealNameVerifiedMgr.Instance.ShowRealNameVerifiedView();
                        }
                    }
                }
                QDebug.Log("Login_xyz:::: " + RealNameVerifiedMgr.Instance.isVerified + "...." + UserData.Instance.isIn2v2Team);

                // The match handlers are removed and registered again on every successful login
                // reply.
                DDZCanjuMatchMgr.Instance.UNRegisterMsg();
                DDZCanjuMatchMgr.Instance.RegisterMsgHandler();

                //头衔处理
                UserTitleMgr.Instance.DealReqUserTitleDuringLogin(result.userTitleInfo);

                //发送其他界面监听
                EventCenter.Instance.SendEvent(EventID.dizhuLoginReqRspFinish);


                //检查隐私政策用户协议是否有更新
                PrivaceUpdateMgr.Instance.UpdateUserAndPrivaceVersion();


                if (ReconnectFlagByGuaneggTeamup)
                {
                    // Integer division turns the team's room id into the small room id, so 1230456
                    // gives 123. RoomMgr then requests that room's config.
                    int smallRoomId = GuanEggTeamupMgr.Instance.currTeamInfo.roomId / 10000;
                    RoomMgr.Instance.SendReqGetRoomConf("", smallRoomId);
                }

                if (userLocRoomId != 0)
                {
                    RoomInfo roomInfo = RoomMgr.Instance.GetCurRoomInfo(userLocRoomId, "");
                    Sessions session = RoomMgr.Instance.GetSessionsFromRoomId(userLocRoomId);

                    // Reset before use, so the secondary hall is set up once per reconnect
                    // location. roomInfo and session both come from RoomMgr for the small room id.
                    userLocRoomId = 0;
                    SecondaryHallMgr.Instance.fromRoomId = roomInfo.id;
                    SecondaryHallMgr.Instance.CurrentPlayMode = session.playMode;
                    SecondaryHallMgr.Instance.SendSecondHallInfo();
                }

                //天选登录界面
                loginShowType = result.loginShowType;
                hallShowType = result.hallShowType;
                // Any show type other than common stores a special loading prefab path in
                // PlayerPrefs; common stores an empty string.
                if (loginShowType != "common")
                {
                    PlayerPrefs.SetString("InLoadingSpecial", "Assets/AssetsDDZ/Res/UI/Prefabs/Common/DDZLauncher/InLoadingSpecial.prefab");
                }
                else
                {
                    PlayerPrefs.SetString("InLoadingSpecial", "");
                }
                Singleton<DDZ3DMgr>.Instance.SetLobbyStage();
            }
            else if (netpackage.ActionName == "new_user_reward")
            {
                // Marks the player for the new-player path of the next login reply.
                // ReconnectFlagByLoc also keeps the normal-login popup block from running.
                ReconnectFlagByLoc = true;
                NewPlayerGotoTableDirectly = true;
            }
        }

        /// <summary>
        /// A pending new-user reward shows the new-player window. Otherwise the guide window is
        /// loaded in a coroutine, but only if GuideMgr reports the main guide as enabled.
        /// loginSuccess is sent in every case.
        /// </summary>
        public void showGuild()
        {
            if (NewUserGuideReward != null)
            {
                MonoSingleton<GuideMgr>.Instance.ShowGuideNewPlayerWindow();
            }
            else if (MonoSingleton<GuideMgr>.Instance.isShowGuideMainView())
            {
                // redmine 190795  加入这个if 当引导开关开启时 再显示新手指引 
                CoroutineMgr.Instance.StartSomeCoroutine(MonoSingleton<GuideMgr>.Instance.LoadGuideWindow());
            }

            EventCenter.Instance.SendEvent(EventID.loginSuccess);
        }
        /// <summary>
        /// Sends a quick start to the given room and mix id, with both flags false.
        /// </summary>
        private void GoToTable(int roomId, string mixId)
        {
            TableMsgSender.Instance.SendMsg_QuickStart(roomId, mixId, false, false);
        }

        /// <summary>
        /// Logs the count and forwards it as the unread mail event.
        /// </summary>
        private void OnMessageCountArrivedCallback(int msgCount)
        {
            Debug.Log("msgCount --------------->" + msgCount);
            EventCenter.Instance.SendEvent(EventID.SC_MAIL_UNREAD, msgCount);
        }

        protected void BagUpdateMsgRspHandler(TMsgBody netpackage)
        {
            if (netpackage.ActionName == "update")
            {
                BagUpdateResult result = (netpackage.registerObj as BagUpdatePackage).result;

                // Diamond, glory and gem are zeroed before the list is read, so an item missing
                // from it counts as zero. This happens even when normal_list is null: they then
                // stay zero and no update event is sent. raffleCoin is not reset.
                UserData.Instance.diamond = 0;  // redmine 162701 要先置0
                UserData.Instance.glory = 0;
                UserData.Instance.gem = 0;

                if (result.normal_list != null)
				{
					// toUpdate is 1 only while the list is being applied, and goes back to 0 after
					// the update event.
					BagData.Instance.toUpdate = 1;
					for (int i = 0; i < result.normal_list.Count; i++)
					{
						BagItem bagItem = result.normal_list[i];
						// Each listed item id writes one field, and other ids are ignored.
						// Diamond, the two jpq counts and gem are cast to int; glory and
						// raffleCoin take num as is.
						if (bagItem.id == 1311)
						{
							UserData.Instance.diamond = (int)bagItem.num;
						}
						else if (bagItem.id == 1490)
						{
							Singleton<UIFriendRoomMgr>.Instance.jpq_matchCount = (int)bagItem.num;
						}
						else if (bagItem.id == 30)
						{
							Singleton<UIFriendRoomMgr>.Instance.jpq_dayCount = (int)bagItem.num;
						}
                        else if (bagItem.id == 6666)
						{
							UserData.Instance.glory = bagItem.num;
						}
                        else if (bagItem.id == 18222)
                        {
                            UserData.Instance.raffleCoin = bagItem.num;
                        }
                        else if (bagItem.id == 18500)
                        {
                            UserData.Instance.gem = (int)bagItem.num;
                        }
					}
					EventCenter.Instance.SendEvent(EventID.userInfoUpdated);
					BagData.Instance.toUpdate = 0;
                }
            }
        }

        /// <summary>
        /// Handles a logout pushed by the server. The connection is dropped first, then a tip is
        /// shown whose text depends on error code 4. Both button callbacks call the SDK logout with
        /// the same arguments.
        /// </summary>
        protected void LogoutMsgRspHandler(TMsgBody netpackage)
        {
            QMsgService.Instance.DisconnectServer();
            string errorMsg = "账号异常，请重新登录";
            var result = (netpackage.registerObj as LogoutPackage);
            if (result?.error?.code == 4)
            {
                errorMsg = "您的账号在其他设备登录，请重新登录";
            }

            UINoticeTip.Instance.ShowOneButtonTip("提示", errorMsg, "返回登录",()=>{
                EvmeTia.LORSANEXManager.Instance.LoginOutFun("LogoutMsgRspHandler", true);
            },()=>{
                EvmeTia.LORSANEXManager.Instance.LoginOutFun("LogoutMsgRspHandler", true);
            } ,true);

        }


        /// <summary>
        /// Coroutine that sends a GET to the url. When there is no request error, it reads
        /// result.fishUid from the JSON body into UserData and into PlayerPrefs under "fishUid". On
        /// error nothing is stored.
        /// </summary>
        private IEnumerator StartGetFishUid(string url)
        {
            UnityWebRequest req = UnityWebRequest.Get(url);
            req.chunkedTransfer = false;

            yield return req.SendWebRequest();
            string error = req.error;
            if (string.IsNullOrEmpty(error))
            {
                string response = req.downloadHandler.text;
                Debug.Log("StartGetFishUid response:" + response);
                var jsonObject = LitJson.JsonMapper.ToObject(response);
                int uid = jsonObject.GetInt(new string[] { "result", "fishUid" });
                UserData.Instance.fishUid = uid;
                PlayerPrefs.SetInt("fishUid", uid);
            }
        }

        /// <summary>
        /// Counterpart of Init: removes the four message handlers.
        /// </summary>
        public void Destroy()
        {
            UnRegisterMsg();
        }

        public static string litterVersion = "";
    }
}
