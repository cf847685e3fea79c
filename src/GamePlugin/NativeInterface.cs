using GamePlugin;
using MotionFramework.Resource;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GamePlugin
{
    /// <summary>
    /// Bridge to the Android class com.talnotia.union.NativeInterface; every native call goes
    /// through JavaCall, which builds the Java class lazily.
    /// </summary>
    public class NativeInterface : PluginMonoSingleton<NativeInterface>
    {
        /// <summary>
        /// Created once by CheckAndroidClass and reused for every later call; it is static, so it
        /// outlives any instance.
        /// </summary>
        static AndroidJavaClass javaClass = null;
        /// <summary>
        /// Read by the GamePluginInfo URL properties on every access. It is set only through
        /// SetDebugMode, which then refreshes the server URLs.
        /// </summary>
        public static bool isDebugMode = false;
        public static bool isLogOn = false;
        /// 版权类型是否为 yydx
        static bool _isYYDX = false;
        #region Android Native
        /// <summary>
        /// Awake runs before Start, so these native queries are the first JavaCall uses, and they
        /// create javaClass themselves through CheckAndroidClass.
        /// </summary>
        void Awake()
        {
            Debug.Log("[NativeInterface]Awake");
            Debug.Log("[NativeInterface]fetch DebugMode");
            // The debug flag is set first because SetDebugMode copies the matching server URLs
            // into the Fish and DDZ modules.
            SetDebugMode(Native_GetDebugMode());
            // A false answer turns off all Unity logging, including the JavaCall trace lines that
            // follow.
            SetLogOn(Native_GetLogOn());
            SetCopyRight(Native_GetCopyRight());
        }

        #region Native Methods
        private static void Native_ShowUnity()
        {
            JavaCall("ShowUnity");
        }

        private static void Native_SendJsMessage(string jsonstr)
        {
            JavaCall("SendJsMessage", jsonstr);
        }

        private static void Native_ShowCocos()
        {
            JavaCall("ShowCocos");
        }

        private static string Native_GetEnterParams(string gametype)
        {
            return JavaCall<string>("GetEnterParams", gametype);
        }

        private static string Native_GetEnterGame()
        {
            return JavaCall<string>("GetEnterGame");
        }

        /// <summary>
        /// Packs the order into a JSON object of string values. gameId + "" leaves a string as it
        /// is and turns null into an empty string.
        /// </summary>
        private static void Native_Purchase(string userId, string productId, string price, string name, string productCount, string gameId, string orderID, string appInfo)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("userId", userId);
            data.Add("productId", productId);
            data.Add("productName", name);
            data.Add("productCount", productCount);
            data.Add("gameId", gameId + "");
            data.Add("orderId", orderID);
            data.Add("productPrice", price);
            data.Add("appInfo", appInfo);

            var paramDataStr = Newtonsoft.Json.JsonConvert.SerializeObject(data);

            JavaCall("Purchase", paramDataStr);
        }

        private static bool Native_GetDebugMode()
        {
            return JavaCall<bool>("GetDebugMode");
        }

        private static bool Native_GetLogOn()
        {
            return JavaCall<bool>("GetLogOn");
        }


        private static string Native_GetCopyRight()
        {
            return JavaCall<string>("GetCopyRight");
        }

        /// <summary>
        /// 获取刘海屏安全区域
        /// </summary>
        /// <returns></returns>
        private static int Native_GetNotchInfo()
        {
            return JavaCall<int>("GetNotchInfo");
        }

        private static void Native_GATrack(string eventName, string jsonMsg)
        {
            JavaCall("SendGATrack", jsonMsg);
        }

        private static bool Native_IsAIHelpValid()
        {
            return JavaCall<bool>("IsAIHelpValid");
        }

        private static void Native_OpenAIHelp(string jsonParams)
        {
            JavaCall("OpenAIHelp", jsonParams);
        }


        /// <summary>
        /// Each call both asks the native side to open the address and passes it to
        /// Manage.Instance.OpenUrl.
        /// </summary>
        private static void Native_OpenUrl(string url)
        {
            JavaCall("OpenURL", url);
            Manage.Instance.OpenUrl(url);
        }

        private static void Native_CallCommand(string param)
        {
            JavaCall("CallCommand", param);
        }



        #endregion
        #endregion
        void Start()
        {
            CheckAndroidClass();
        }

        /// <summary>
        /// Both JavaCall overloads call this first, so the call from Start only makes the class
        /// ready earlier.
        /// </summary>
        private static void CheckAndroidClass()
        {
            if (javaClass == null)
            {
                javaClass = new AndroidJavaClass("com.talnotia.union.NativeInterface");
            }
        }

        /// <summary>
        /// A null jsonParam selects the Java method with no arguments. Any other string, including
        /// an empty one, is passed as the single argument, and each call is logged with that
        /// argument.
        /// </summary>
        public static void JavaCall(string method, string jsonParam = null)
        {
            CheckAndroidClass();
            if (jsonParam == null)
            {
                Debug.Log("[NativeInterface]JavaCall:" + method + "()");
                javaClass.CallStatic(method);
            }
            else
            {
                Debug.Log("[NativeInterface]JavaCall:" + method + "(" + jsonParam + ")");
                javaClass.CallStatic(method, jsonParam);
            }
        }

        /// <summary>
        /// Dispatches like JavaCall, but returns the Java method's result through
        /// CallStatic&lt;ReturnType&gt;; the log line also names the expected type.
        /// </summary>
        public static ReturnType JavaCall<ReturnType>(string method, string jsonParam = null)
        {
            CheckAndroidClass();
            if (jsonParam == null)
            {
                Debug.Log("[NativeInterface]JavaCall:" + method + "()" + " => " + typeof(ReturnType));
                return javaClass.CallStatic<ReturnType>(method);
            }
            else
            {
                Debug.Log("[NativeInterface]JavaCall:" + method + "(" + jsonParam + ")" + " => " + typeof(ReturnType));
                return javaClass.CallStatic<ReturnType>(method, jsonParam);
            }
        }

        /// <summary>
        /// Fetches the enter parameters for gametype from native code and keeps their token field
        /// as PluginLogin.HallPluginToken. It then hands the raw JSON to Manage to start the game.
        /// A parse error is only logged, so the game still starts; an absent token field sets the
        /// token to null.
        /// </summary>
        public void EnterLocalGame(string gametype)
        {
            Debug.Log("[NativeInterface]EnterLocalGame:" + gametype);
            var enterParams = Native_GetEnterParams(gametype);
            try
            {
                PluginLogin.HallPluginToken = (string)Newtonsoft.Json.Linq.JObject.Parse(enterParams).GetValue("token");
            }
            catch (Exception e)
            {
                Debug.LogError("Set HallPluginToken Error:" + e);
            }
            Manage.Instance.EnterPluginGame(gametype, enterParams);
        }



        #region Debug和debugInfo开关
        //是否开启Debug
        public void SetDebugMode(string msg)
        {

            // Only the exact text "1" turns debug mode on; anything else, including "true", turns
            // it off.
            SetDebugMode("1".Equals(msg));
        }

        //是否开启Debug
        public void SetDebugMode(bool isOn)
        {
            isDebugMode = isOn;
            Debug.Log("[NativeInterface]SetDebugMode:" + isOn);
            // This must run after isDebugMode is stored, since the GamePluginInfo URL properties
            // read that flag.
            SetServerUrl();
            if (!isOn)
            {
                //如果不是debug模式,就去掉界面上的debuginfo
                var reporter = GameObject.Find("Reporter");
                // The Reporter object is removed when debug is off, and this method never creates
                // it again.
                if (reporter != null) GameObject.Destroy(reporter);
            }

        }
        #endregion

        #region Debug Info
        //是否开启debugInfo
        public void SetLogOn(string msg)
        {
            // Compares with "1" like SetDebugMode(string), but calls Equals on msg itself, so a
            // null msg throws.
            SetLogOn(msg.Equals("1"));
        }

        private void SetLogOn(bool logOn)
        {
            Debug.Log("[NativeInterface]SetLogOn:" + logOn);
            isLogOn = logOn;
            // Disabling the logger silences every Debug.Log in the app, not just the ones in this
            // class.
            Debug.unityLogger.logEnabled = isLogOn;
        }
        #endregion

        #region 设置四大游戏的服务器地址
        /// <summary>
        /// Fish gets the same host for its SDK and server URLs. The DDZ address goes to
        /// EvmeTia.AppInfoManager, while the MJ address is only logged.
        /// </summary>
        private void SetServerUrl()
        {
            Fish.Global.clientId = GamePluginInfo.FishClientId;
            Fish.Global.sdkUrl = GamePluginInfo.FishSdkUrl;
            Fish.Global.srvUrl = GamePluginInfo.FishSdkUrl;
            EvmeTia.AppInfoManager.ServerAddr = GamePluginInfo.DDZSdkUrl;
            Debug.Log("[NativeInterface]PluginGameServer| Fish:" + GamePluginInfo.FishSdkUrl + " DDZ:" + GamePluginInfo.DDZSdkUrl + " MJ:" + GamePluginInfo.MJSdkUrl);
            Debug.Log("[NativeInterface]ClientId| Fish:" + Fish.Global.clientId + " DDZ:" + GamePluginInfo.DDZClientId + " MJ:" + GamePluginInfo.MJClientId);
        }
        #endregion

        /// <summary>
        /// 是否有可用的AIHelp
        /// </summary>
        /// <returns></returns>
        public bool HasAIHelp()
        {
            return Native_IsAIHelpValid();
        }

        public void OpenAIHelp(string jsonParams)
        {
            Native_OpenAIHelp(jsonParams);
        }


        #region Pay
        public void OpenUrl(string url)
        {
            Native_OpenUrl(url);
        }

        public void CallNativeCommand(string param)
        {
            Native_CallCommand(param);
        }

        public void NativeMsg(string msg)
        {
            Debug.Log("[NativeInterface]Recieve Native Msg:" + msg);
            // A message that is not JSON, or that lacks any of target, function or param, makes
            // ToString throw on null and is reported as invalid.
            try
            {
                var json = Newtonsoft.Json.Linq.JObject.Parse(msg);
                string target = json["target"].ToString();
                string function = json["function"].ToString();
                string param = json["param"].ToString();
            }
            catch (System.Exception)
            {
                Debug.LogError("NativeMsgInvalid: " + msg);
            }
        }

        public void SetCopyRight(string type)
        {
            // Only the exact string "yydx" sets the flag; null or any other value clears it.
            if ("yydx".Equals(type))
            {
                Debug.Log("[NativeInterface] using isbn yydx");
                _isYYDX = true;
            }
            else
            {
                Debug.Log("[NativeInterface] using isbn ty");
                _isYYDX = false;
            }
        }

        public static bool isYYDX()
        {
            return _isYYDX;
        }

        /// <summary>
        /// Unlike isYYDX, which returns the value cached at Awake, this asks the native side on
        /// every call.
        /// </summary>
        public static bool isVELNEZO()
        {
            return JavaCall<bool>("IsVELNEZO");
        }

        /// <summary>
        /// Reads the operation field of a JSON command and runs the matching Fish update, start or
        /// exit step; unknown operations do nothing. If the operation field is absent, GetValue
        /// returns null and the ToString call throws before the switch.
        /// </summary>
        public void HandleJSCmd(string jsonstr)
        {
            var jobj = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(jsonstr);
            var op = jobj.GetValue("operation").ToString();
            if (op != null)
            {
                switch (op)
                {
                    case "StartUpdateFish":
                        {
                            UpdateHelper.Instance.StartUpdate();
                        }
                        break;
                    case "EnterFish":
                        {
                            // The game is started before the Unity view is brought forward.
                            UpdateHelper.Instance.StartGame();
                            NativeInterface.Native_ShowUnity();
                        }
                        break;
                    case "ExitFish":
                        {
                            // Fish scene objects are cleared before Manage leaves the plugin game.
                            SceneMgr.Instance.ClearBuyu();
                            Manage.Instance.ExitPluginGame();
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Runs the order request as a coroutine on this object, so the object must be active. The
        /// call returns before the order exists.
        /// </summary>
        public void NativeBuy(string prodPrice, string productCount, string prodId, string productName, string prodOrderId, string orderID, string appInfo)
        {
            StartCoroutine(DoNativeBuy(prodPrice, productCount, prodId, productName, prodOrderId, orderID, appInfo));

        }

        /// <summary>
        /// Fish and DDZ each supply their own user id, client id, server and ids; for any other
        /// game these stay empty strings. A failed request, or a result code other than 0, ends the
        /// coroutine with no callback.
        /// </summary>
        public IEnumerator DoNativeBuy(string prodPrice, string productCount, string prodId, string productName, string prodOrderId, string orderID, string appInfo)
        {

            Debug.Log("[SDKInterface]DoBuy orderId转订单： " + prodOrderId);
            Debug.Log($"[SDKInterface]DoBuy original params：price:{prodPrice} count:{productCount} prodId:{prodId} name:{productName} prodOrderId:{prodOrderId} orderId:{orderID} appinfo:{appInfo}");
            string clientId = "";
            string userId = "";
            string sdkUrl = "";
            string gameId = "";
            string appId = "";
            switch (Manage.Instance.currentGame)
            {
                case PluginGameType.Fish:
                    userId = Fish.Me.userId.ToString();
                    clientId = GamePluginInfo.FishClientId;
                    sdkUrl = GamePluginInfo.FishSdkUrl;
                    appId = "10010";
                    gameId = "10010";
                    break;
                case PluginGameType.DDZ:
                    userId = DDZ.UserData.Instance.userId.ToString();
                    clientId = GamePluginInfo.DDZClientId;
                    sdkUrl = GamePluginInfo.DDZSdkUrl;
                    appId = "9999";
                    gameId = "20533";
                    break;
                case PluginGameType.MJ:
                    break;
            }
            string packageName = "com.talnotia.tyxiangqi";
            // A SortedDictionary is enumerated in key order, so the query parameters come out
            // sorted by name whatever order they are added in.
            var values = new SortedDictionary<string, string>
            {
                { "userId", userId },
                { "appId", appId },
                { "gameId", gameId },
                { "clientId", clientId },
                { "packageName", packageName },
                { "prodId", prodId },
                { "prodCount", "1" },
                { "chargeType", "talnotia.self" },
                { "appInfo", appInfo },
            };

            // prodOrderId is added only when it is not empty, and a null prodOrderId throws here.
            if (!prodOrderId.Equals(String.Empty))
            {
                values.Add("prodOrderId", prodOrderId);
            }
            var urlParams = Fish.Utils.GetUrlParams(values);
            // sdkUrl must end in a slash, as all the GamePluginInfo hosts do, for this path to
            // join correctly.
            string url = sdkUrl + "open/v4/sk/ios/ode?" + urlParams;
            Debug.Log("[SDKInterface]DoBuy url： " + url);
            WWW www = new WWW(url);
            yield return www;
            // Only an empty error string counts as success. The reply must then hold result.code,
            // and chargeInfo when that code is 0.
            if (string.IsNullOrEmpty(www.error))
            {
                Debug.Log("[SDKInterface]DoBuy response： " + www.text);
                var data = (Newtonsoft.Json.Linq.JObject)Newtonsoft.Json.Linq.JObject.Parse(www.text)["result"];
                if ((int)data["code"] == 0)
                {
                    var chargeInfo = (Newtonsoft.Json.Linq.JObject)data["chargeInfo"];
                    var price = prodPrice;
                    // A price of exactly "1" is replaced by chargeInfo.diamondPrice: "1" with a
                    // diamondPrice of "6" sends "6", while "1.0" is kept.
                    if (price.Equals("1"))
                    {
                        price = (string)chargeInfo["diamondPrice"];
                        Debug.Log("订单价格修正： " + prodPrice + " => " + price);
                    }
                    var sdkOrderId = (string)chargeInfo["platformOrderId"];
                    Debug.Log("[SDKInterface]DoBuy 订单platformOrderId： " + sdkOrderId);
                    var orderIosCode = (string)((Newtonsoft.Json.Linq.JObject)chargeInfo["chargeData"])["orderIosCode"];
                    // The service's platformOrderId becomes the orderId sent to native code; the
                    // caller's orderID argument is only logged.
                    Native_Purchase(userId, prodId, price, productName, productCount, gameId, sdkOrderId, appInfo);
                }
            }
        }
        #endregion


        public void SendJSEvent(string eventstr)
        {
            Native_SendJsMessage(eventstr);
        }

        /// <summary>
        /// Forwards the native purchase result string to Manage unchanged.
        /// </summary>
        public void OnSDKPurchaseResult(string result)
        {
            Debug.Log("[NativeInterface]OnSDKPurchaseResult:" + result);
            Manage.Instance.OnSDKPurchaseResult(result);
        }



        #region 接口方法
        /// <summary>
        /// 获取游戏的所有启动参数
        /// gametype：请求启动的游戏类型
        /// </summary>
        /// <returns></returns>
        public string GetEnterParams(string gametype)
        {
            return Native_GetEnterParams(gametype);
        }


        public string GetEnterGame()
        {
            return Native_GetEnterGame();
        }

        /// <summary>
        /// 访问cocos，将unity活动缩小
        /// </summary>
        public void ShowCocos()
        {
            Native_ShowCocos();
        }

        /// <summary>
        /// 显示unity
        /// </summary>
        public void ShowUnity()
        {
            Native_ShowUnity();
        }

        public int GetNotchInfo()
        {
            return Native_GetNotchInfo();
        }

        /// <summary>
        /// The dictionary reaches the native side as one serialised JSON object string.
        /// </summary>
        public void SendGATrack(string eventName, Dictionary<string, string> data)
        {
            Native_GATrack(eventName, Newtonsoft.Json.JsonConvert.SerializeObject(data));
        }
        #endregion

    }
}
