/*
 * Connects the game to native platform plugins for customer support, login, logout, payment,
 * sharing, permissions and push settings, and handles the string results those plugins send back.
 * Every login entry point stores one shared callback, starts a native or HTTP login, and later
 * receives a "code#message" result through LoginResult. The guest and token HTTP logins run as
 * coroutines that each make several GET requests in sequence. Each request uses the previous
 * response, so they must run in order. The login token lives in PlayerPrefs under TOKEN_KEY, and
 * logout resets many other managers back to the login view.
 */
using System;
using System.Collections;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.Networking;
using LitJson;
using DDZ;
using DDZ.UI;
using UnityEngine.SceneManagement;
using System.Globalization;

namespace EvmeTia
{
    public class LORSANEXManager : MonoSingleton<LORSANEXManager>
    {
        #region sdk方法

        private const string appKey = "YOUR_AIHELP_APP_KEY";
        private const string domain = "helpdesk.example";
        private const string appId = "YOUR_AIHELP_APP_ID";
        /// <summary>
        /// PlayerPrefs key shared by SetLoginTonken, GetLoginTonken, ClearLoginTonken and
        /// AutoLoginFun, so changing it drops any token already saved on devices.
        /// </summary>
        public const string TOKEN_KEY = "login_token_key";

        /// <summary>
        /// Reused argument array for the logout tracking event; index 1 is overwritten with the
        /// logout source before every track call, and index 0 stays fixed.
        /// </summary>
        string[] LoginOutParm = new string[] { "param01", "" };

        /// <summary>
        /// Only one login callback is held at a time: each login entry point replaces it, so if two
        /// logins overlap, only the last caller is told of either result.
        /// </summary>
        private System.Action<int, string> logincallback;
        private System.Action _Sharecallback;
        private System.Action _fishShareCallback;
        public static string UOPAggregationAttributionType = "-1";//uop聚合归因字段

        /// <summary>
        /// Builds an "init" JSON request holding the help-desk keys and a fixed language, and hands
        /// it to the native OpenAIHelp bridge. It runs once, when the singleton is set up.
        /// </summary>
        protected override void Init()
        {
            string channelName = Singleton<AppInfoManager>.Instance.GetChannelName();
            JsonData data = new JsonData();
            data["type"] = "init";
            if (channelName.Equals("GOOGLEPLAY"))
            {
                data["appKey"] = appKey;
                data["domain"] = domain;
                data["appId"] = appId;
                data["lang"] = "zh_CN";
            }
            else
            {
                data["appKey"] = appKey;
                data["domain"] = domain; 
                data["appId"] = appId; 
                data["lang"] = "zh_CN";
            }
            Debug.Log("[GamePlugin]Init AIHelp:" + data.ToJson());
            GamePlugin.PluginMonoSingleton<GamePlugin.NativeInterface>.Instance.OpenAIHelp(data.ToJson());
        }

        private void OnSpecificFormSubmittedCallback()
        {
            QDebug.Log("______OnSpecificFormSubmittedCallback_________");
        }

        private void OnAIHelpInitializedCallback(bool issuccess, string message)
        {
            QDebug.Log("AIHelp init success, message:" + message);
        }

        /// <summary>
        /// 打开客服系统
        /// </summary>
        public void ShowAiHelp()
        {
            string channelName = Singleton<AppInfoManager>.Instance.GetChannelName();
            // For the one channel name excluded here, the method does nothing at all, so no help
            // window opens.
            if (!channelName.Equals("XIAOMI"))
            {
                JsonData data = new JsonData();
                data["type"] = "show";
                // An empty user name is replaced by a placeholder, so the plugin always receives a
                // non-empty name.
                string name = string.IsNullOrEmpty(UserData.Instance.userName) ? "UnKnownUser" : UserData.Instance.userName;
                // Tag combines privilege level and channel, e.g. level 3 on channel "A" gives
                // "VIP3,渠道:A".
                string tag = "VIP" + MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel.ToString() + ",渠道:" + channelName;
                // A userId of 0 is treated as not logged in, and only the name is sent; a
                // logged-in user also gets tag, id and customData with client id, privilege level
                // and total charge.
                if (UserData.Instance.userId != 0)
                {
                    JsonData customData = new JsonData();
                    customData["ClientId"] =  Singleton<AppInfoManager>.Instance.GetClientId();
                    customData["荣耀等级"] = MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel;
                    customData["充值总金额"] = MonoSingleton<LobbyMgr>.Instance.chargeTotal;
                    JsonData userConfig = new JsonData();
                    userConfig["name"] = name;
                    userConfig["tag"] = tag;
                    userConfig["userId"] = UserData.Instance.userId.ToString();
                    userConfig["customData"] = customData;
                    data["userConfig"] = userConfig;
                }
                else
                {
                    JsonData userConfig = new JsonData();
                    userConfig["name"] = name;
                    data["userConfig"] = userConfig;
                }
                
                // Both help entry methods send the same fixed entrance id with every show request.
                string entraceId = "E001";
                data["entraceId"] = entraceId;
                Debug.Log("[GamePlugin]OpenAIHelpEX:" + data.ToJson());
                GamePlugin.PluginMonoSingleton<GamePlugin.NativeInterface>.Instance.OpenAIHelp(data.ToJson());
            }
        }

        /// <summary>
        /// Same show request as ShowAiHelp, but customData also carries the caller's sub-game
        /// account id, nickname and VIP. These are added only when the lobby user is logged in.
        /// </summary>
        public void ShowAiHelpEx(string type, string userId, string userName, string vip = "")
        {
            string channelName = Singleton<AppInfoManager>.Instance.GetChannelName();
            if (!channelName.Equals("XIAOMI"))
            {
                JsonData data = new JsonData();
                data["type"] = "show";
                string name = string.IsNullOrEmpty(UserData.Instance.userName) ? "UnKnownUser" : UserData.Instance.userName;
                if (UserData.Instance.userId != 0)
                {
                    string tag = "VIP" + MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel.ToString() + ",渠道:" + channelName;

                    JsonData customData = new JsonData();
                    customData["荣耀等级"] = MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel;
                    customData["充值总金额"] = MonoSingleton<LobbyMgr>.Instance.chargeTotal;
                    string typeGame = "";
                    // The type picks a key prefix: "fish" and "mahjong" get their own prefix, and
                    // any other value leaves it empty, giving the keys "Id", "昵称" and "VIP".
                    if (type == "fish")
                    {
                        typeGame = "捕鱼";
                    }
                    else if (type == "mahjong")
                    {
                        typeGame = "麻将";
                    }

                    customData[typeGame + "Id"] = userId;
                    customData[typeGame + "昵称"] = userName;
                    customData[typeGame + "VIP"] = vip;
                    JsonData userConfig = new JsonData();
                    userConfig["name"] = name;
                    userConfig["tag"] = tag;
                    userConfig["userId"] = UserData.Instance.userId.ToString();
                    userConfig["customData"] = customData;
                    data["userConfig"] = userConfig;
                }
                else
                {
                    JsonData userConfig = new JsonData();
                    userConfig["name"] = name;
                    data["userConfig"] = userConfig;
                }
                string entraceId = "E001";
                data["entraceId"] = entraceId;
                GamePlugin.PluginMonoSingleton<GamePlugin.NativeInterface>.Instance.OpenAIHelp(data.ToJson());
            }

        }

        /// <summary>
        /// 获取身份信息
        /// </summary>
        public void GetIdentityFun(string type, System.Action<int, string> acllback)
        {
            // A null callback is rejected before any state changes, so an earlier stored callback
            // stays in place.
            if (acllback == null)
            {
                QDebug.LogError("回调函数不能传空！");
                return;
            }
            logincallback = acllback;
            // The result comes back asynchronously through LoginResult, which calls the callback
            // stored just above.
            HallInterface.LoginByType(type);
        }

        public void GetIdentityFun(string account, string pwd, System.Action<int, string> acllback)
        {
            if (acllback == null)
            {
                QDebug.LogError("回调函数不能传空！");
                return;
            }
            logincallback = acllback;
            HallInterface.LoginByPwd(account, pwd);
        }

        /// <summary>
        /// Logs in with the saved token; without one it reports failure at once through the same
        /// LoginResult path.
        /// </summary>
        public void AutoLoginFun(System.Action<int, string> acllback)
        {
            if (acllback == null)
            {
                QDebug.LogError("回调函数不能传空！");
                return;
            }
            logincallback = acllback;

            string token = PlayerPrefs.GetString(TOKEN_KEY, "");
            if (string.IsNullOrEmpty(token))
            {
                // A synthetic result with code 3 is passed through LoginResult, so the callback
                // runs synchronously with the same split and error handling as a plugin result.
                LoginResult("3#token不存在");
            }
            else
            {
                HallInterface.LoginByToken(token);
            }
        }

        /// <summary>
        /// 退出注销
        /// </summary>
        /// <param name="logOutFrom">退出渠道</param>
        public void LoginOutFun(string logOutFrom, bool iscleartoken = false)
        {
            // Inside either sub-game scene, the scene exit runs first and CallLogoutPlugins
            // finishes the logout. That path always clears the token and records "Plugins" as the
            // source, ignoring both arguments.
            if (MonoSingleton<ScenesMgr>.Instance.curSceneForGA.Equals("fishing"))
            {
                MonoSingleton<ScenesMgr>.Instance.ExitBuyu(CallLogoutPlugins);
                return;
            }
            else if (MonoSingleton<ScenesMgr>.Instance.curSceneForGA.Equals("majiang"))
            {
                MonoSingleton<ScenesMgr>.Instance.ExitMJ(CallLogoutPlugins);
                return;
            }

            // The source is written into the shared array right before tracking, because
            // CallLogoutPlugins writes to the same slot.
            LoginOutParm[1] = logOutFrom;
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "LogOutGame", LoginOutParm);

            // Disconnects before resetting data, so no server message can arrive after
            // DataCenter.reset().
            QMsgService.Instance.DisconnectServer(); //断开网络连接
            DataCenter.reset();
            QMsgService.Instance.IsReConneted = false;
            // Normal-layer windows close before the login view opens, so the login view is not
            // closed along with them.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindowByLayer(UILayers.NormalLayer);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILoginView>();
            // These flags make lobby, direct login, push popups and turnplate rewards start fresh
            // on the next login.
            MonoSingleton<LobbyMgr>.Instance.lobbyRefresh = true;
            Singleton<Login>.Instance.IsDirectLogin = true;
            Singleton<PushWindowMgr>.Instance.firstOpen = true;
            Singleton<UITurnplateMgr>.Instance.rewardsListResult = null;
            MonoSingleton<PrivaceUpdateMgr>.Instance.UpdateUserAgreementStateInLogin(false);
            MonoSingleton<GloryRoadMgr>.Instance.ClearData();

            // The token is kept by default, so AutoLoginFun can sign in again unless the caller
            // asks to clear it.
            if (iscleartoken)
            {
                this.ClearLoginTonken(); //清除token
            }
        }

        /// <summary>
        /// Same reset as LoginOutFun, used as the completion callback after leaving a sub-game
        /// scene; unlike LoginOutFun it always deletes the saved token.
        /// </summary>
        public void CallLogoutPlugins()
        {
            LoginOutParm[1] = "Plugins";
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "LogOutGame", LoginOutParm);

            QMsgService.Instance.DisconnectServer(); //断开网络连接
            DataCenter.reset();
            QMsgService.Instance.IsReConneted = false;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindowByLayer(UILayers.NormalLayer);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILoginView>();
            MonoSingleton<LobbyMgr>.Instance.lobbyRefresh = true;
            Singleton<Login>.Instance.IsDirectLogin = true;
            Singleton<PushWindowMgr>.Instance.firstOpen = true;
            Singleton<UITurnplateMgr>.Instance.rewardsListResult = null;
            this.ClearLoginTonken(); //清除token
        }

        /// <summary>
        /// token检测是否安装微信
        /// </summary>
        public bool CanSendShareToWeixin()
        {



            if (IsWXAppInstalled() == false)
            {
                MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", "您手机未安装微信，要安装微信才可以登录哦", "确定", () =>
                {
                    Application.OpenURL("market://details?id=com.tencent.mm");
                }, null, true);
                return false;
            }


            return true;
        }

        /// <summary>
        /// 判断是否有安装微信
        /// <return></return>
        /// </summary>
        public bool IsWXAppInstalled()
        {
            return HallInterface.IsWXAppInstalled();
        }

        /// <summary>
        /// 设置保存token
        /// </summary>
        /// <param name="token"></param>
        public void SetLoginTonken(string token)
        {
            // Written without PlayerPrefs.Save(), so the token is persisted whenever Unity next
            // flushes preferences.
            PlayerPrefs.SetString(TOKEN_KEY, token);
        }

        /// <summary>
        /// 清除token
        /// </summary>
        public void ClearLoginTonken()
        {
            // Save() right after deleting makes the removal persist even if the app is killed
            // before a normal flush.
            PlayerPrefs.DeleteKey(TOKEN_KEY);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// 读取token
        /// </summary>
        /// <returns></returns>
        public string GetLoginTonken()
        {
            // Returns an empty string when no token is stored, the same test AutoLoginFun uses.
            return PlayerPrefs.GetString(TOKEN_KEY, "");
        }

        public void UpdateUOP(string result)
        {
            Debug.Log("UpdateUOP ==================== " + result);
        }

        /// <summary>
        /// 第三方渠道登录回调
        /// </summary>
        /// <param name="result"></param>
        public void LoginResult(string result)
        {
            QDebug.Log("LoginResult ==================== " + result);
            // Splitting into at most 2 parts keeps any '#' inside the message, e.g. "0#a#b" gives
            // code 0 and message "a#b".
            string[] paras = result.Split(new char[] { '#' }, 2);
            // The part before '#' must parse as an int, and a '#' must be present, so that
            // paras[1] exists.
            int code = int.Parse(paras[0]);

            // The callback runs before any loading or tip handling, for success and failure alike.
            if (logincallback != null)
            {
                logincallback(code, paras[1]);
            }

            if (code != 0)
            {
                // When IsWxFirstFail is false, a failure only closes the loading view. When it is
                // true and there is no network, the tip is shown and the flag is reset, so later
                // failures take the quiet path.
                if (!Singleton<Login>.Instance.IsWxFirstFail)
                {
                    MonoSingleton<UILoadingView>.Instance.CloseLoading();
                    return;
                }
                else
                {
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        MonoSingleton<UILoadingView>.Instance.CloseLoading();
                        MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", "网络异常，请稍后再试", "确认", null, null, true);
                        Singleton<Login>.Instance.IsWxFirstFail = false;
                        return;
                    }
                }
            }
            Debug.Log("LoginResult------>in! result=" + result);
        }

        /// <summary>
        /// 去商城充值
        /// </summary>
        /// <param name="result"></param>
        public void GoShopFromZFB(string result)
        {
            GameCommon.ColorDebug("tester say gotoshop");
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.Lobby);
        }
        //网络协程

        public IEnumerator SendLoginFun()
        {
            //http请求中间地址
            string paramUrl = "/gtest/tydesencode?param=";
            //请求body对象
            JsonData headTailResult;
            //请求body json字符串
            string headTailbody;
            //body的md5
            string MD5head;
            //请求的source
            string source;
            //请求getUri
            string getUri = "";
            // Guest login in three chained GET requests. It needs logincallback to be set already
            // through one of the login entry points, because failures call it without a null
            // check.
            string MacAddr = QMessageTools.GetMacAddr();

            string mac = "";
            string deviceId = "1";
            UnityWebRequest request;
            // First request: the raw device address is appended unescaped, and the response text
            // becomes the mac value used below.
            getUri = Singleton<AppInfoManager>.Instance.GetServerAddr + paramUrl + MacAddr;
            QDebug.LogError("getUri : " + getUri);
            request = UnityWebRequest.Get(getUri);
            request.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
            request.SetRequestHeader("Pragma", "no-cache");
            yield return request.SendWebRequest();
            if (!string.IsNullOrEmpty(request.error))
            {
                logincallback(2, "登录异常");
                yield break;
            }
            headTailbody = request.downloadHandler.text;

            mac = request.downloadHandler.text;

            source = "appId=" + AppInfoManager.HallId.ToString() + "&";
            source = source + "clientId=" + Singleton<AppInfoManager>.Instance.GetClientId() + "&";
            source = source + "deviceId=" + deviceId + "&";
            // Identifiers longer than 20 characters go as uuid, shorter ones as mac. A
            // 17-character address such as "aa:bb:cc:dd:ee:ff" takes the mac branch, using the
            // server's first response.
            if (MacAddr.Length > 20)
            {
                source = source + "uuid=" + MacAddr;
            }
            else
            {
                source = source + "mac=" + mac;
            }
            // The whole query string is escaped as one parameter value, so its '&' and '=' reach
            // the server as data and not as separate query fields.
            source = UnityWebRequest.EscapeURL(source);
            getUri = Singleton<AppInfoManager>.Instance.GetServerAddr + paramUrl + source;
            QDebug.LogError("getUri2 : " + getUri);
            request = UnityWebRequest.Get(getUri);
            request.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
            request.SetRequestHeader("Pragma", "no-cache");
            yield return request.SendWebRequest();
            if (!string.IsNullOrEmpty(request.error))
            {
                logincallback(2, "登录异常");
                yield break;
            }
            headTailbody = request.downloadHandler.text;

            // The MD5 of the second response becomes the code that the guest-creation request must
            // carry.
            MD5head = DDZ.Common.GetMD5(headTailbody);

            // Third request: each value is escaped on its own here, because these are real query
            // parameters.
            getUri = Singleton<AppInfoManager>.Instance.GetServerAddr + "/open/v4/user/createGuest?";
            getUri = getUri + "appId=" + AppInfoManager.HallId.ToString() + "&";
            getUri = getUri + "clientId=" + UnityWebRequest.EscapeURL(Singleton<AppInfoManager>.Instance.GetClientId()) + "&";
            getUri = getUri + "deviceId=" + deviceId + "&";
            if (MacAddr.Length > 20)
            {
                getUri = getUri + "uuid=" + UnityWebRequest.EscapeURL(MacAddr) + "&";
            }
            else
            {
                getUri = getUri + "mac=" + UnityWebRequest.EscapeURL(mac) + "&";
            }
            getUri = getUri + "code=" + MD5head;
            QDebug.LogError("url+code : " + getUri);
            request = UnityWebRequest.Get(getUri);
            request.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
            request.SetRequestHeader("Pragma", "no-cache");
            yield return request.SendWebRequest();
            if (!string.IsNullOrEmpty(request.error))
            {
                logincallback(2, "登录异常");
                yield break;
            }
            headTailbody = request.downloadHandler.text;
            //请求体
            headTailResult = JsonMapper.ToObject(headTailbody);
            // Every level of result.token is checked before indexing, so a malformed or missing
            // body reports code 2 and does not throw.
            if (!headTailResult.IsObject || !((IDictionary)headTailResult).Contains("result") || headTailResult["result"] == null
                || !headTailResult["result"].IsObject || !((IDictionary)headTailResult["result"]).Contains("token")
                || headTailResult["result"]["token"] == null)
            {
                logincallback(2, "登录异常");
                yield break;
            }

            string token = headTailResult["result"]["token"].ToString();

            // Runs the token login as a separate coroutine, so this coroutine ends while that one
            // finishes the login.
            StartCoroutine(SendLoginByToken(token));
        }

        /// <summary>
        /// Token login in two GET requests: the first yields a response that is MD5-hashed into the
        /// code for the second. A successful body is passed to LoginResult with code 0.
        /// </summary>
        public IEnumerator SendLoginByToken(string token)
        {
            string code = "";
            string userData;
            //http请求中间地址
            string paramUrl = "/gtest/tydesencode?param=";
            string source = "appId=" + AppInfoManager.HallId.ToString() + "&";
            source = source + "clientId=" + Singleton<AppInfoManager>.Instance.GetClientId() + "&";
            source = source + "token=" + token;
            // Escaped as one parameter value for the same reason as in SendLoginFun.
            source = UnityWebRequest.EscapeURL(source);
            UnityWebRequest request = UnityWebRequest.Get(Singleton<AppInfoManager>.Instance.GetServerAddr + paramUrl + source);
            request.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
            request.SetRequestHeader("Pragma", "no-cache");
            yield return request.SendWebRequest();
            if (!string.IsNullOrEmpty(request.error))
            {
                // A failed token request deletes the stored token, so the next AutoLoginFun takes
                // the "no token" path and does not retry it.
                ClearLoginTonken();
                logincallback(2, "登录异常");
                yield break;
            }
            code = request.downloadHandler.text;
            code = DDZ.Common.GetMD5(code);

            source = Singleton<AppInfoManager>.Instance.GetServerAddr + "/open/v4/user/loginByToken?";
            source = source + "appId=" + AppInfoManager.HallId.ToString() + "&";
            source = source + "clientId=" + UnityWebRequest.EscapeURL(Singleton<AppInfoManager>.Instance.GetClientId()) + "&";
            source = source + "token=" + token + "&";
            source = source + "code=" + code;

            request = UnityWebRequest.Get(source);
            request.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
            request.SetRequestHeader("Pragma", "no-cache");
            yield return request.SendWebRequest();
            if (!string.IsNullOrEmpty(request.error))
            {
                ClearLoginTonken();
                logincallback(2, "登录异常");
                yield break;
            }
            userData = request.downloadHandler.text;
            // An empty success body ends the coroutine without calling the callback or
            // LoginResult.
            if (!string.IsNullOrEmpty(userData))
            {
                LoginResult("0#" + userData);
            }
        }

        #endregion 接sdk方法

        #region 测试相关
        /// <summary>
        /// 直接购买道具
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="productPrice"></param>
        /// <param name="productName"></param>
        /// <param name="productCount"></param>
        public void BuyDirectProduct(string productId, string productPrice, string productName, string productCount, int gameId = 9999, string appInfo = "", SKProductType skProductType = SKProductType.XYNormal)
        {
            // Tracking happens before verification, so it records a click even when the purchase
            // later stops.
            MonoSingleton<GAHelper>.Instance.TrackPayClick(productId);
            MonoSingleton<GAHelper>.Instance.NewTrackPayClick(productId, productPrice);

            QDebug.Log("BuyDirectProduct------> productId: " + productId + ", productPrice: " + productPrice +
                ", productName: " + productName + ", productCount: " + productCount + ", gameId: " + gameId
                + ", appInfo: " + appInfo);

            // 先实名认证
            Singleton<RealNameVerifiedMgr>.Instance.sendPayVerified(
                    (int)(float.Parse(productPrice, CultureInfo.InvariantCulture) * 100),
                    (bool ok) =>
                    {
                        // The price is turned into hundredths: "6" gives 600, and the int cast
                        // truncates any fractional rest. A false result stops the purchase
                        // silently.
                        if (ok)
                        {
                            MonoSingleton<ProductCheckMgr>.Instance.CheckProductCanBuy(productId, productCount,
                            (bool canBuy) =>
                            {
                                // The pay method view opens only after both checks pass; a false
                                // result shows nothing from here.
                                if (canBuy)
                                {
                                    MonoSingleton<StoreMgr>.Instance.ShowPayMethodView(productId, productPrice,
                                        productName, productCount, gameId, "", appInfo, skProductType);
                                }
                            });
                        }
                    });
        }
        #endregion

        /// <summary>
        /// 充值
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <param name="productPrice">商品价格</param>
        /// <param name="productName">商品名称</param>
        /// <param name="productCount">商品数量</param>
        public void Pay(string productId, string productPrice, string productName, string productCount = "1", int gameId = 9999, string orderID = "", string pt = "", string appInfo = "", SKProductType skProductType = SKProductType.XYNormal)
        {
            // The loading view opened here stays up until PayResult closes it.
            MonoSingleton<UILoadingView>.Instance.ShowLoading(15, 0, 175, "订单生成中....");

            // orderID is passed for two arguments of NativeBuy.
            GamePlugin.PluginMonoSingleton<GamePlugin.NativeInterface>.Instance.NativeBuy(productPrice, productCount, productId, productName, orderID, orderID, appInfo);
        }

        /// <summary>
        /// 扩展版 参考slots
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <param name="productPrice">商品价格</param>
        /// <param name="productName">商品名称</param>
        /// <param name="productCount">商品数量</param>
        public void PayExtend(string productId, string productPrice, string productName, string productCount = "1", int gameId = 9999, string orderID = "", string pt = "", string appInfo = "", SKProductType skProductType = SKProductType.XYNormal)
        {
            MonoSingleton<UILoadingView>.Instance.ShowLoading(15, 0, 175, "订单生成中....");

            GamePlugin.PluginMonoSingleton<GamePlugin.NativeInterface>.Instance.NativeBuy(productPrice, productCount, productId, productName, orderID, orderID, appInfo);
        }

        /// <summary>
        /// 有些平台发现方法有问题所以新加的方法跟PayResult一样国内平台在 提交订单成功之后调用
        /// </summary>
        public void FirstPurchase(FirstPurchaseResult Result)
        {

        }
        /// <summary>
        /// 支付结果回复
        /// </summary>
        /// <param name="result">失败：1# 成功 0#</param>
        public void PayResult(string result)
        {
            // The raw "code#message" result is broadcast to listeners before the loading view from
            // Pay closes.
            EventCenter.Instance.SendEvent(EventType.UPDATE_PAY_RESULT, result);
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            Debug.Log("PayResult------>in! result=" + result);
        }

        /// <summary>
        /// 调用微信小游戏
        /// </summary>
        /// <param name="miniAppId">小游戏的usernma</param>
        /// <param name="minipath">跳转路径</param>
        /// <param name="title"></param>
        /// <param name="des"></param>
        /// <param name="picPath"></param>
        public void ShareApplets(string miniAppId, string minipath, string title, string des, string picPath)
        {
        }

        /// <summary>
        /// 分享网页
        /// </summary>
        /// <param name="scene"></param>
        /// <param name="pageurl"></param>
        public void ShareWeixinUrl(int scene, string pageurl, string title, string des, string picPath, System.Action Sharecallback = null, System.Action fishShareCallback = null)
        {
        }

        /// <summary>
        /// 分享图片
        /// </summary>
        /// <param name="scene"></param>
        public void ShareWeixinPic(int scene, string title, string des, string picPath, System.Action Sharecallback = null, System.Action fishShareCallback = null)
        {
        }

        /// <summary>
        /// 闲置 预留
        /// </summary>
        /// <param name="param"></param>
        public void ShareResult(string param)
        {
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            // Expects "code#..." with an int code; only code 0 counts as success.
            string[] paras = param.Split('#');
            int code = int.Parse(paras[0]);
            if (code == 0)
            {
                MonoSingleton<ShareMgr>.Instance.ReportShareSuccess();
            }

            if (code == 0)
            {
                if (_Sharecallback != null || _fishShareCallback != null)
                {
                    MonoSingleton<GAHelper>.Instance.TrackShareSuccess();
                    _Sharecallback();
                    if (_fishShareCallback != null)
                        _fishShareCallback();
                }
            }
            else
            {
                MonoSingleton<GAHelper>.Instance.TrackShareFailure();
            }
            // Both callbacks are cleared after every result, so each one fires at most once per
            // share.
            _Sharecallback = null;
            _fishShareCallback = null;
        }

        /// <summary>
        /// 检测定位权限
        /// </summary>
        /// PERMISSION_GRANTED    授权
        /// PERMISSION_DENIED     无授权
        public void CheckLocationPermission()
        {
            QDebug.Log("AndroidSDKHelper.FuncCall(CheckLocationPermission)");
            // When permission is already granted, the result handler is called directly; otherwise
            // a native permission request is started.
            if (HallInterface.CheckPermission("android.permission.ACCESS_FINE_LOCATION"))
            {
                CheckLocationPermissionResult("已授权");
            }
            else
            {
                HallInterface.RequestPermission("android.permission.ACCESS_FINE_LOCATION");
            }
        }

        /// <summary>
        /// 检测位置权限回调
        /// </summary>
        /// <param name="param"></param>
        public void CheckLocationPermissionResult(string param)
        {
            Debug.Log("CheckLocationPermissionResult:" + param);
            // Any param value, granted or not, leads to a location attempt.
            MonoSingleton<LocationMgr>.Instance.TryToGetLocation(true);
        }
        /// <summary>
        /// 第三方SDK推送权限
        /// </summary>
        /// <param name="result"></param>

        public void HandlerNotificationState(string result)
        {
            GameCommon.ColorDebug("tester say HandlerNotificationState result:" + result);
            // Only the exact, case-sensitive string "true" turns both flags on; any other value
            // turns them off.
            MonoSingleton<UISettingMgr>.Instance.isOpenedPushMessage = result.Equals("true");
            MonoSingleton<ScenesMgr>.Instance.isOpenedMessage = result.Equals("true");
        }
    }
}
