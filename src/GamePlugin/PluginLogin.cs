/*
 * Builds the JSON enter parameters that the hall passes to plugin games. They live in one shared
 * static dictionary that is serialised again into DebugEnterParams after each change. GuestLogin
 * only fills in the game type and reports success at once. The listener methods handle a longer
 * chain. An SDK login reply opens the TCP connection, the user-info update fills the user fields,
 * and a token request to the hall service completes the parameters. A failure at any step calls
 * the stored failure callback and removes the listeners.
 */
using System;
using System.Collections.Generic;
using Hall;
using Newtonsoft.Json.Linq;
using QFramework;
using EvmeTia;
using UnityEngine;
namespace GamePlugin
{
    public class PluginLogin
    {

        /// <summary>
        /// Written both by NativeInterface.EnterLocalGame and by the token request below, so it
        /// holds whichever ran last.
        /// </summary>
        public static string HallPluginToken = "";
        public static string DebugEnterParams = "";
        /// <summary>
        /// Template for the enter parameters. gametype, userId, openId, purl, sex, userToken and
        /// token are overwritten during login, and the rest are sent as written.
        /// </summary>
        static Dictionary<string, string> enterParamsDict = new Dictionary<string, string>()
        {
            { "cmd","gotoLocalGame" },
            {"gametype",""},
            {"clientId",GamePluginInfo.ClientId},
            {"userId","0"},
            {"token",""},
            {"channelType","ddz2by3d"},
            {"openId","0"},
            {"purl",""},
            {"sex",""},
            {"signKey","<SIGN_KEY>"},
            {"userToken",""},
            {"imei","null"},
            {"packageName",""},
            {"packageType","chess"}
        };
        /// <summary>
        /// Stored statically, so a later GuestLogin replaces the callbacks of any login still in
        /// progress.
        /// </summary>
        static Action successCallback = null;
        static Action failedCallback = null;

        public static void GuestLogin(string gameType, Action success = null, Action failed = null)
        {
            successCallback = success;
            failedCallback = failed;

            enterParamsDict["gametype"] = gameType;
            DebugEnterParams = Newtonsoft.Json.JsonConvert.SerializeObject(enterParamsDict);

            // There is no network step here: success fires before GuestLogin returns.
            success?.Invoke();
        }


        static bool Connected = false;

        static void RegisterListener()
        {
            TypeEventSystem.Global.Register<SDKLoginResponse>(OnSDKLoginResponse);
            TypeEventSystem.Global.Register<SDKLoginFailed>(OnSDKLoginFailed);
            TypeEventSystem.Global.Register<EventUserInfoUpdate>(OnGameLoginSuccess);
            TypeEventSystem.Global.Register<LoginFailedEvent>(OnGameLoginFailed);

        }

        static void UnRegisterListener()
        {
            TypeEventSystem.Global.UnRegister<SDKLoginResponse>(OnSDKLoginResponse);
            TypeEventSystem.Global.UnRegister<SDKLoginFailed>(OnSDKLoginFailed);
            TypeEventSystem.Global.UnRegister<EventUserInfoUpdate>(OnGameLoginSuccess);
            TypeEventSystem.Global.UnRegister<LoginFailedEvent>(OnGameLoginFailed);
        }

        private static void OnSDKLoginResponse(SDKLoginResponse response)
        {
            // A successful SDK login leads to the game-server TCP connection, and its user-info
            // update drives the next step.
            Singleton<LoginModel>.Instance.ConnectTcp();
        }

        private static void OnSDKLoginFailed(SDKLoginFailed response)
        {
            failedCallback?.Invoke();
            UnRegisterListener();
        }

        private static void OnGameLoginSuccess(EventUserInfoUpdate response)
        {
            Connected = true;
            // The logout handler only removes itself; Connected stays true after logout.
            TypeEventSystem.Global.Register<LogoutGameEvent>(OnGameLogout);
            DoGetToken();
        }

        private static void OnGameLoginFailed(LoginFailedEvent response)
        {
            failedCallback?.Invoke();
            UnRegisterListener();
        }

        private static void OnGameLogout(LogoutGameEvent response)
        {
            TypeEventSystem.Global.UnRegister<LogoutGameEvent>(OnGameLogout);
        }


        static void DoGetToken()
        {
            enterParamsDict["userToken"] = Singleton<LoginModel>.Instance.currentSDKInfo.token;
            enterParamsDict["userId"] = Singleton<UserInfoModel>.Instance.CurrentUser.userId.ToString();
            enterParamsDict["openId"] = Singleton<UserInfoModel>.Instance.CurrentUser.userId.ToString();
            enterParamsDict["purl"] = Singleton<UserInfoModel>.Instance.CurrentUser.userInfo.purl;
            enterParamsDict["sex"] = Singleton<UserInfoModel>.Instance.CurrentUser.userInfo.sex.ToString();
            enterParamsDict["userToken"] = Singleton<LoginModel>.Instance.currentSDKInfo.token;
            enterParamsDict["userToken"] = Singleton<LoginModel>.Instance.currentSDKInfo.token;
            DebugEnterParams = Newtonsoft.Json.JsonConvert.SerializeObject(enterParamsDict);
            GetPluginLoginToken();

        }


        static void GetPluginLoginToken()
        {
            // userToken, userId and clientId for the token request come from the native enter
            // parameters, not from the dictionary filled just above.
            var jsonstr = NativeInterface.Instance.GetEnterParams("");
            var enterParams = JObject.Parse(jsonstr);
            var userToken = (string)enterParams.GetValue("userToken");
            var userId = (string)enterParams.GetValue("userId");
            var clientId = (string)enterParams.GetValue("clientId");
            var appId = "9999";
            var tokenUri = GamePluginInfo.HallSdkUrl + "open/v4/user/get_login_token?appId=" + appId + "&clientId=" + clientId + "&user_id=" + userId + "&token=" + userToken;
            // The logged address leaves out the token parameter.
            Debug.Log("toeknUri:" + GamePluginInfo.HallSdkUrl + "open/v4/user/get_login_token?appId=" + appId + "&clientId=" + clientId + "&user_id=" + userId);
            MonoSingleton<Core.HttpRequest>.Instance.HttpGet(tokenUri, null, response =>
            {
                if (!response.error)
                {
                    Debug.Log("OnGetLoginToken");
                    HallPluginToken = (string)JObject.Parse(response.content)["result"]["data"]["token"];
                    enterParamsDict["token"] = HallPluginToken;
                    // openId becomes the user id, an underscore and the token, so "123" with a
                    // token of "abc" gives "123_abc".
                    enterParamsDict["openId"] = enterParamsDict["openId"] + "_" + HallPluginToken;
                    DebugEnterParams = Newtonsoft.Json.JsonConvert.SerializeObject(enterParamsDict);
                    Debug.Log("Got Plugin token");
                    successCallback?.Invoke();
                    // Listeners are removed on both outcomes, so each login must register them
                    // again.
                    UnRegisterListener();
                }
                else
                {
                    Debug.Log(string.Format("OnGetLoginToken Faield:{0}", response.error));
                    failedCallback?.Invoke();
                    UnRegisterListener();

                }
            });
        }
    }
}
