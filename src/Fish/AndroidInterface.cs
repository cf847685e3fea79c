/*
 * Bridges the game's platform-neutral SDK calls to an Android Java plugin through Unity's
 * AndroidJavaObject wrapper. Commands are built as a JObject with a "cmd" field, serialized to one
 * string and handed to the Java static callSDKFunction, which returns nothing, so their results
 * come back later as EventCenter events or through callbacks stored in inherited fields. Queries
 * instead call a named static Java method and return its value synchronously. Both Java handles
 * are created in the constructor and shared by every method. ExitGame has a fixed order:
 * Unity-side teardown first, then the native exit question.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace Fish
{
    /// <summary>
    /// Android implementation of SDKInterface; every platform call here goes through either
    /// frameworkHelper or sdkManager.
    /// </summary>
    public class AndroidInterface : SDKInterface
    {
        private static AndroidInterface instance;

        // Android本地interface对象
        AndroidJavaObject frameworkHelper;
        /// <summary>
        /// Second Java handle, used for the device id, OAID, ad-trace values, the app-log switch
        /// and type names; everything else uses frameworkHelper. Both handles are only ever used
        /// with CallStatic, so only the Java class each one wraps matters, not per-instance Java
        /// state.
        /// </summary>
        AndroidJavaObject sdkManager;

        /// <summary>
        /// Creating the AndroidJavaObjects resolves the Java classes at once, so construction
        /// throws if the plugin classes are not in the build.
        /// </summary>
        public AndroidInterface()
        {
            frameworkHelper = new AndroidJavaObject("com.talnotia.plugin.framework.FrameworkHelper");
            sdkManager = new AndroidJavaObject("com.talnotia.plugin.framework.SDKManager");
            // deviceInfo is inherited. Only uuid gets a real value here; idfa, phoneType and mac
            // are set to empty strings, so readers see "" rather than null.
            deviceInfo = new DeviceInfo();
            deviceInfo.idfa = "";
            deviceInfo.uuid = Utils.GetDeviceUUID();
            deviceInfo.phoneType = "";
            deviceInfo.mac = "";

            // The native side reports results as EventCenter events with these names. Handlers
            // receive an object[] whose first element the handlers below cast to JObject.
            EventCenter.Listen("third_extend_success_ret", OnThirdExtendSuccess);
            EventCenter.Listen("third_extend_failed_ret", OnThirdExtendFailed);

            EventCenter.Listen("shanyan_preget_complete", OnShanyanPregetComplete);

            EventCenter.Listen("native_screen_size_changed", OnNativeScreenSizeChanged);
        }

        /// <summary>
        /// base.InitSdk runs before the native init command. isLightMode is sent as the string
        /// "true", not a JSON boolean.
        /// </summary>
        public override void InitSdk()
        {
            base.InitSdk();
            var obj = new JObject();
            obj.Add(new JProperty("cmd", "initSdk"));
            obj.Add(new JProperty("loginUrl", Global.sdkUrl));
            obj.Add(new JProperty("isLightMode", "true"));
            callSDKFunction(obj);
        }

        void getProductlist()
        {
            var obj = new JObject();
            obj.Add(new JProperty("cmd", "getProductlist"));
            callSDKFunction(obj);
        }

        /// <summary>
        /// Every JSON command goes through here. JObject.ToString() emits indented JSON, which the
        /// Java side receives as a single string. The call is fire-and-forget, so the caller gets
        /// no result from it.
        /// </summary>
        public void callSDKFunction(JObject json)
        {
            frameworkHelper.CallStatic("callSDKFunction", json.ToString());
        }

        /// <summary>
        /// Same Java entry point as callSDKFunction, but the caller supplies the finished JSON
        /// text, which has to carry its own "cmd".
        /// </summary>
        public override void CallNativeCommand(string data)
        {
            frameworkHelper.CallStatic("callSDKFunction", data);
        }

        public void login()
        {
            var obj = new JObject();
            obj.Add(new JProperty("cmd", "login"));
            callSDKFunction(obj);
        }

        public override void loginByToken(string token)
        {
            var obj = new JObject();
            obj.Add(new JProperty("cmd", "loginByToken"));
            obj.Add(new JProperty("token", token));
            callSDKFunction(obj);
        }

        /// <summary>
        /// Both prefs change before any dispatch, including on the guest path. For example,
        /// loginByType("tyGuest") leaves lastLoginType = "tyGuest" and no lastLoginToken, then
        /// sends the same command loginByGuest builds. The comparison is case-sensitive, so
        /// "TYGuest" goes through the generic loginByType command instead.
        /// </summary>
        public override void loginByType(string loginType)
        {
            PlayerPrefs.DeleteKey("lastLoginToken");
            PlayerPrefs.SetString("lastLoginType", loginType);
            if (loginType.Equals("tyGuest"))
            {
                loginByGuest();
                return;
            }

            var obj = new JObject();
            obj.Add(new JProperty("cmd", "loginByType"));
            obj.Add(new JProperty("loginType", loginType));
            callSDKFunction(obj);
        }

        /// <summary>
        /// This getter and the similar ones below cross into Java on every call and cache nothing;
        /// only GetOriginalDeviceId and GetFingerPointId memoize.
        /// </summary>
        public override string GetClientId()
        {
            return frameworkHelper.CallStatic<String>("getClientId");
        }

        public override string GetServerUrl()
        {
            return frameworkHelper.CallStatic<String>("getServerUrl");
        }

        public override string GetCdnUrl()
        {
            return frameworkHelper.CallStatic<String>("getCdnUrl");
        }

        public override string GetBasePackageVersion()
        {
            return frameworkHelper.CallStatic<String>("getBasePackageVersion");
        }

        public override string GetFishPackageVersion()
        {
            return frameworkHelper.CallStatic<String>("getFishPackageVersion");
        }

        /// <summary>
        /// The cache lives in the inherited originalDeviceId field. Because the test is
        /// IsNullOrEmpty, a null or "" answer from Java is not kept, and the next call queries
        /// again.
        /// </summary>
        public override string GetOriginalDeviceId()
        {
            if (string.IsNullOrEmpty(originalDeviceId))
            {
                originalDeviceId = sdkManager.CallStatic<string>("getDeviceId");
            }
            return originalDeviceId;
        }

        public override string GetFingerPointId()
        {
            // Same test as IsNullOrEmpty, so an empty fingerprint id is fetched again on the next
            // call.
            if (fingerPointId == null || fingerPointId.Length == 0)
            {
                fingerPointId = frameworkHelper.CallStatic<string>("getFingerPointId");
            }

            return fingerPointId;
        }

        public override string GetOaid()
        {
            return sdkManager.CallStatic<string>("getOaid");
        }

        public override string GetAdTraceNamespace()
        {
            return sdkManager.CallStatic<string>("getAdTraceNamespace");
        }

        public override string GetAdTraceAid()
        {
            return sdkManager.CallStatic<string>("getAdTraceAid");
        }

        /// <summary>
        /// The int crosses into Java as an int; the meaning of each value is decided on the Java
        /// side.
        /// </summary>
        public override void SetRangerAppLog(int enable)
        {
            sdkManager.CallStatic("setAppLogEnabled", enable);
        }

        /// <summary>
        /// Forwards an empty captcha id; the Java side decides what an empty id selects.
        /// </summary>
        public override void ShowYidunCaptcha(Action<string, string> action)
        {
            ShowYidunCaptcha("", action);
        }

        public override void ShowYidunCaptcha(string captchaId, Action<string, string> action)
        {
            // The callback is stored before the Java call, so a reply that arrives on the event
            // path finds it. A second request replaces it, leaving only the latest request's
            // callback.
            yidunCaptchaAction = action;
            frameworkHelper.CallStatic("showYidunCaptcha", captchaId);
        }

        public override void ShowYidunLiveDetect()
        {
            frameworkHelper.CallStatic("showYidunLiveDetect");
        }

        public override void ShowYidunFaceDetect(string sdk_yidun_face_track_id, string authorize_msg, string authorize_msg2, Action<string, string> action)
        {
            // Stored the same way as the captcha callback. Note that the command sent is
            // "getLiveDetectInfo", not a name matching this method.
            yidunFaceDetectAction = action;
            var obj = new JObject();
            obj.Add(new JProperty("cmd", "getLiveDetectInfo"));
            obj.Add(new JProperty("sdk_yidun_face_track_id", sdk_yidun_face_track_id));
            obj.Add(new JProperty("authorize_msg", authorize_msg));
            obj.Add(new JProperty("authorize_msg2", authorize_msg2));
            callSDKFunction(obj);
        }

        public override string GetSdkClientVersion()
        {
            return frameworkHelper.CallStatic<String>("getSdkClientVersion");
        }

        public override string GetSdkSessionId()
        {
            return frameworkHelper.CallStatic<String>("getSdkSessionId");
        }

        public override string GetInstallUUID()
        {
            return frameworkHelper.CallStatic<String>("getInstallUUID");
        }

        public override void showLocalAccount()
        {
            JObject obj = new JObject();
            obj.Add(new JProperty("cmd", "showLocalAccount"));
            callSDKFunction(obj);
        }

        public override string getLoginTypes()
        {
            return frameworkHelper.CallStatic<String>("getLoginTypes");
        }

        /// <summary>
        /// A synchronous query to the second Java class; the string passed in is forwarded
        /// unchanged.
        /// </summary>
        public string getTypeName(string typeName)
        {
            return sdkManager.CallStatic<string>("getTypeName", typeName);
        }

        public override void upgradeAccount()
        {
            JObject obj = new JObject();
            obj.Add(new JProperty("cmd", "upgradeAccount"));
            callSDKFunction(obj);
        }

        public void logoutAccountDefaultSDK(string sdkName)
        {
            JObject obj = new JObject();
            obj.Add(new JProperty("cmd", "logoutAccountDefaultSDK"));
            callSDKFunction(obj);
        }

        public void bindMobile()
        {
            JObject obj = new JObject();
            obj.Add(new JProperty("cmd", "bindMobile"));
            callSDKFunction(obj);
        }

        public void sdkShare(string cmd, string sdk)
        {
            // Only this one sdk value sends anything; any other value, including null, returns
            // without a call.
            if (sdk == "weixin")
            {
                var obj = new JObject();
                obj.Add(new JProperty("cmd", "share"));
                obj.Add(new JProperty("sdk", "sdk"));
                callSDKFunction(obj);
            }
        }

        public void setUserInfo(string name, string address, string trueName, string phoneNumber, string idCardNo, string sex, string sdk)
        {
            // Any null argument becomes a JSON null value under its key rather than dropping the
            // key.
            var obj = new JObject();
            obj.Add(new JProperty("cmd", "setUserInfo"));
            obj.Add(new JProperty("name", name));
            obj.Add(new JProperty("address", address));
            obj.Add(new JProperty("phoneNumber", phoneNumber));
            obj.Add(new JProperty("idCardNo", idCardNo));
            obj.Add(new JProperty("sex", sex));
            obj.Add(new JProperty("trueName", trueName));
            obj.Add(new JProperty("sdk", sdk));
            callSDKFunction(obj);
        }

        public void getUserInfo()
        {
            JObject obj = new JObject();
            obj.Add(new JProperty("cmd", "getUserInfo"));
            callSDKFunction(obj);
        }

        public override void getSnsInfo(string typeName)
        {
            JObject obj = new JObject();
            obj.Add(new JProperty("cmd", "getSnsInfo"));
            obj.Add(new JProperty("typeName", typeName));
            callSDKFunction(obj);
        }

        public void bindBySnsId(string uid)
        {
            JObject obj = new JObject();
            obj.Add(new JProperty("cmd", "bindBySnsId"));
            obj.Add(new JProperty("uid", uid));
            callSDKFunction(obj);
        }

        public void setPreHead(string head)
        {
            JObject obj = new JObject();
            obj.Add(new JProperty("cmd", "setPreHead"));
            obj.Add(new JProperty("url", head));
            callSDKFunction(obj);
        }

        public void postLifePic()
        {
            JObject obj = new JObject();
            obj.Add(new JProperty("cmd", "postLifePic"));
            callSDKFunction(obj);
        }


        /// <summary>
        /// Unlike payDiamond and buyCoinDirect, this purchase command does not open the pay wait
        /// view.
        /// </summary>
        public void buy(string productId, string productName, string orderId, string extraParam)
        {
            JObject obj = new JObject();
            obj.Add(new JProperty("cmd", "buy"));
            obj.Add(new JProperty("productId", productId));
            obj.Add(new JProperty("productName", productName));
            obj.Add(new JProperty("orderId", orderId));
            obj.Add(new JProperty("extraParam", extraParam));
            callSDKFunction(obj);
        }

        /// <summary>
        /// typeExt and userId go into the JSON as numbers; the other fields stay strings exactly as
        /// passed.
        /// </summary>
        public override void payDiamond(string diamondId, string diamondCount, string diamondName, string diamondPrice, string appInfo, string prodOrderId, int typeExt, long userId)
        {
            JObject obj = new JObject();
            obj.Add(new JProperty("cmd", "payDiamond"));
            obj.Add(new JProperty("diamondId", diamondId));
            obj.Add(new JProperty("diamondCount", diamondCount));
            obj.Add(new JProperty("diamondName", diamondName));
            obj.Add(new JProperty("diamondPrice", diamondPrice));
            obj.Add(new JProperty("appInfo", appInfo));
            obj.Add(new JProperty("prodOrderId", prodOrderId));
            obj.Add(new JProperty("typeExt", typeExt));
            obj.Add(new JProperty("userId", userId));
            callSDKFunction(obj);
            // Raised right after the request is sent rather than on completion, since
            // callSDKFunction returns no result. The "payDiamond" argument tells listeners which
            // purchase flow opened the view.
            EventCenter.Trigger("MSG_OPEN_PAY_WAIT_VIEW", "payDiamond");
        }

        public override void buyCoinDirect(string prodId, string prodName, string prodCount, string prodPrice, string appInfo, string prodOrderId, int typeExt, long userId)
        {
            JObject obj = new JObject();
            obj.Add(new JProperty("cmd", "buyCoinDirect"));
            obj.Add(new JProperty("prodId", prodId));
            obj.Add(new JProperty("prodName", prodName));
            obj.Add(new JProperty("prodCount", prodCount));
            obj.Add(new JProperty("prodPrice", prodPrice));
            obj.Add(new JProperty("appInfo", appInfo));
            obj.Add(new JProperty("prodOrderId", prodOrderId));
            obj.Add(new JProperty("typeExt", typeExt));
            obj.Add(new JProperty("userId", userId));
            callSDKFunction(obj);
            // Same wait-view event as payDiamond, tagged "buyCoinDirect".
            EventCenter.Trigger("MSG_OPEN_PAY_WAIT_VIEW", "buyCoinDirect");
        }

        public override void ExitGame(string sdkName)
        {
            Debug.LogWarning("ExitGame " + sdkName);

            // 建立进出小游戏背景资源
            var exitPrefab = Resources.Load<GameObject>("exit_bg");
            // DontDestroyOnLoad moves the new background object out of the active scene, so the
            // root-object loop below does not reach it.
            GameObject.DontDestroyOnLoad(GameObject.Instantiate(exitPrefab));

            // 容错处理 有可能进入其他环节 存在对话框或其他弹框界面
            List<GameObject> rootObjects = new List<GameObject>();
            Scene scene = SceneManager.GetActiveScene();
            scene.GetRootGameObjects(rootObjects);
            // Collects the active scene's roots into a list before destroying any of them. The
            // name check spares only a root whose name is exactly "exit_bg".
            for (int i = 0; i < rootObjects.Count; ++i)
            {
                var go = rootObjects[i];
                if (go.name != "exit_bg")
                {
                    // DestroyImmediate removes the objects now, rather than at the end of the
                    // frame as Destroy would, so they are gone before the teardown calls run.
                    GameObject.DestroyImmediate(go);
                }
            }

            // Exceptions from the teardown are logged and swallowed, so the native exit question
            // below is still sent even when cleanup fails.
            try
            {
                GameDestroy.DestroyMotionFramework();
                GameDestroy.DestroyAll();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DestroyMotionFramework catch exception " + e.ToString());
            }

            // 转原生自行退出判断接口
            JObject obj = new JObject();
            obj.Add(new JProperty("cmd", "ask_sdk_exit_ornot"));
            obj.Add(new JProperty("sdk", sdkName));
            callSDKFunction(obj);
        }

        public override void sdkExit(string sdkName)
        {
            Debug.LogWarning("sdkExit with " + sdkName);
            // Only the "plugin" name sets Global.pluginExit; any other name is just logged.
            if (sdkName == "plugin")
            {
                Global.pluginExit = true;
            }
        }

        /// <summary>
        /// Sends the guest login directly and leaves PlayerPrefs alone, so callers that skip
        /// loginByType also skip its lastLoginType and lastLoginToken updates.
        /// </summary>
        public override void loginByGuest()
        {
            JObject obj = new JObject();
            obj.Add(new JProperty("cmd", "loginByType"));
            obj.Add(new JProperty("loginType", "tyGuest"));
            callSDKFunction(obj);
        }

        public override bool isWXAppInstalled()
        {
            return frameworkHelper.CallStatic<bool>("isWXAppInstalled");
        }

        public void clickStat(string eventStr, string paramStr)
        {
        }

        /// <summary>
        /// All three share methods send cmd "share" and differ in shareType. type goes out as a
        /// string, so 2 becomes "type":"2". A null url is left out entirely rather than sent as
        /// null.
        /// </summary>
        public override void shareUrl(int type, string title, string content, string url)
        {
            JObject obj = new JObject();
            obj.Add(new JProperty("cmd", "share"));
            obj.Add(new JProperty("title", title));
            obj.Add(new JProperty("content", content));
            if (url != null)
            {
                obj.Add(new JProperty("url", url));
            }
            obj.Add(new JProperty("type", type.ToString()));
            obj.Add(new JProperty("shareType", "url"));
            CallNativeCommand(obj.ToString());
        }

        public override void sharePic(int type, string title, string content, string pic)
        {
            JObject obj = new JObject();
            obj.Add(new JProperty("cmd", "share"));
            obj.Add(new JProperty("title", title));
            obj.Add(new JProperty("content", content));
            // As in shareUrl, a null pic leaves the key out.
            if (pic != null)
            {
                obj.Add(new JProperty("pic", pic));
            }
            obj.Add(new JProperty("type", type.ToString()));
            obj.Add(new JProperty("shareType", "pic"));
            CallNativeCommand(obj.ToString());
        }

        public override void shareVideo(int type, string title, string content, string videoUrl)
        {
            JObject obj = new JObject();
            obj.Add(new JProperty("cmd", "share"));
            obj.Add(new JProperty("type", type.ToString()));
            obj.Add(new JProperty("shareType", "video"));
            obj.Add(new JProperty("title", title));
            obj.Add(new JProperty("content", content));
            // Unlike url and pic, video is always added, so a null videoUrl is sent as a JSON
            // null.
            obj.Add(new JProperty("video", videoUrl));
            CallNativeCommand(obj.ToString());
        }

        public override byte[] readAssetFile(string path)
        {
            // The path is passed unchanged and nothing is cached, so every read crosses into Java
            // again.
            var data = frameworkHelper.CallStatic<byte[]>("getFileData", path);
            return data;
        }

        public override Vector2 GetDisplayMetrics()
        {
            // Two separate Java calls. The ints become floats in the Vector2, so 1080 by 2340
            // gives (1080.0, 2340.0).
            int width = frameworkHelper.CallStatic<int>("getDisplayWidth");
            int height = frameworkHelper.CallStatic<int>("getDisplayHeight");
            return new Vector2(width, height);
        }

        /// <summary>
        /// Called only from AgreePrivacy in this class, so this module is loaded after the privacy
        /// agreement is reported.
        /// </summary>
        private void shanyanLoad()
        {
            JObject obj = new JObject();
            obj.Add(new JProperty("cmd", "shanyanLoad"));
            callSDKFunction(obj);
        }

        public override void showSDKAuthView(string sdk)
        {
            JObject jsonObj = new JObject();
            jsonObj.Add(new JProperty("action", "ACTION_THIRD_SURVEY"));
            // param is added as a nested JSON object, not a string. The action value in it is the
            // same string the third-extend handlers below compare against.
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "thirdExtend"));
            json.Add(new JProperty("sdk", sdk));
            json.Add(new JProperty("param", jsonObj));
            callSDKFunction(json);
        }

        public void OnThirdExtendSuccess(object[] parms)
        {
            // Throws InvalidCastException if the first parameter is not a JObject. If "action" is
            // missing, action is null and Equals throws NullReferenceException. A message box
            // appears only for the survey action.
            string action = (string)((JObject)parms[0])["action"];
            if (action.Equals("ACTION_THIRD_SURVEY"))
            {
                MessageBox.Inst.Show("恭喜您完成了实名认证");
            }
        }

        public void OnThirdExtendFailed(object[] parms)
        {
            string action = (string)((JObject)parms[0])["action"];
            if (action.Equals("ACTION_THIRD_SURVEY"))
            {
            }
        }

        public override void RatePraise()
        {
            frameworkHelper.CallStatic("jumpAppMarket");
        }

        public override void AgreePrivacy()
        {
            // The agreement is reported to Java before shanyanLoad is sent, so that load request
            // always follows the consent call.
            frameworkHelper.CallStatic("agreePrivacy");
            shanyanLoad();
        }

        void OnShanyanPregetComplete(object[] parms)
        {
        }

        void OnNativeScreenSizeChanged(object[] parms)
        {
            // Re-reads the size from Java and only logs it, truncating to ints; nothing in this
            // handler changes Unity's resolution.
            Vector2 metrics = GetDisplayMetrics();
            GameLogger.Info(String.Format("Fix screen resolution by android : width={0} height={1}", (int)metrics.x, (int)metrics.y));
        }

        public override string ReadClipboard()
        {
            return frameworkHelper.CallStatic<string>("readTextFromClipboard");
        }

        public override void WriteClipboard(string text)
        {
            frameworkHelper.CallStatic("writeTextToClipboard", text);
        }

        public override void ReportPay(string product, int price)
        {
            frameworkHelper.CallStatic("onPay", price);
        }

        /// <summary>
        /// A C# long reaches Java as a long. CallStatic derives the Java signature from the
        /// argument types, so the types here must match the Java method or the lookup fails at run
        /// time.
        /// </summary>
        public override void ReportGunUp(long multiple)
        {
            frameworkHelper.CallStatic("onGunUp", multiple);
        }

        public override void ReportBankrupt()
        {
            frameworkHelper.CallStatic("onBankrupt");
        }

        public override void ReportCertificate()
        {
            frameworkHelper.CallStatic("onCertificate");
        }

        public override void ReportUserInfo(int userId, string userName, int level)
        {
            // Arguments are matched by position and type, here int, string, int, so their order
            // must match the Java setUserInfo parameters.
            frameworkHelper.CallStatic("setUserInfo", userId, userName, level);
        }

        /// <summary>
        /// Returns the Java int as-is rather than a bool; what each value means is set on the Java
        /// side.
        /// </summary>
        public override int IsAllowedNotification()
        {
            return frameworkHelper.CallStatic<int>("isAllowedNotification");
        }

        public override void RequestNotificationPerm()
        {
            frameworkHelper.CallStatic("requestNotificationPerm");
        }

        public override long GetDeviceAvailableSpace()
        {
            return frameworkHelper.CallStatic<long>("getDeviceAvailableSpace");
        }

        public override void RequestStoragePerm()
        {
            frameworkHelper.CallStatic("requestStoragePerm");
        }

        public override void PushLocalNotification(int alarmId, long delay, string title, string subText, string content, string param)
        {
            JObject obj = new JObject();
            obj.Add(new JProperty("title", title));
            obj.Add(new JProperty("subText", subText));
            obj.Add(new JProperty("content", content));
            obj.Add(new JProperty("param", param));
            // The text fields are packed into one JSON string, while alarmId and delay travel as
            // separate arguments in the order alarmId, json, delay. The same alarmId is what
            // CancelLocalNotification takes.
            frameworkHelper.CallStatic("pushLocalNotification", alarmId, obj.ToString(), delay);
        }

        public override void CancelLocalNotification(int alarmId)
        {
            // Identifies the notification by the alarmId given to PushLocalNotification.
            frameworkHelper.CallStatic("cancelLocalNotification", alarmId);
        }

        public override string GetNotificationParam()
        {
            return frameworkHelper.CallStatic<string>("getNotificationParam");
        }

        public override void OpenAPP(string app)
        {
            frameworkHelper.CallStatic("openApp", app);
        }

        public override void openUrl(string url)
        {
            // Uses Unity's Application.OpenURL instead of the Java plugin.
            Application.OpenURL(url);
        }

        public override bool HasDeviceAccount()
        {
            // The Java method named getDeviceAccount supplies the boolean.
            return frameworkHelper.CallStatic<bool>("getDeviceAccount");
        }

        public override void ShowElva(string showConversationFlag, string userId, string userName, int vip)
        {
            // This overload and the next reach Java methods of the same name with different
            // argument lists; CallStatic picks the Java overload from the argument count and
            // types.
            frameworkHelper.CallStatic("showAIHelp", showConversationFlag, userId, userName, vip);
        }

        public override void ShowElva(string showConversationFlag, int vip = 0)
        {
            frameworkHelper.CallStatic("showAIHelp", showConversationFlag);
        }

        public override string GetBIParams()
        {
            return frameworkHelper.CallStatic<string>("getBIParams");
        }

        public override void ShowKSTask()
        {
            frameworkHelper.CallStatic("showKSTask");
        }

        public override void OneKeyCertificate()
        {
            // Sends whatever Global.jwttoken holds at the moment of the call.
            frameworkHelper.CallStatic("oneKeyCertificate", Global.jwttoken);
        }

        public override string GetPackageSignature()
        {
            return frameworkHelper.CallStatic<string>("getPackageSignature");
        }

        public override void InstallApk(string path)
        {
            frameworkHelper.CallStatic("installAPK", path);
        }

        public override void RestartGame()
        {
            // Unlike ExitGame, this does no Unity-side teardown before handing control to Java.
            frameworkHelper.CallStatic("doRestart");
        }

        public override int CheckHWSystem()
        {
            return frameworkHelper.CallStatic<int>("checkHWSystem");
        }

        public override string GetLangType()
        {
            return frameworkHelper.CallStatic<string>("getLangType");
        }

        public override string GetLocalProducts()
        {
            return frameworkHelper.CallStatic<string>("getLocalProducts");
        }

        public override int GetScreenOrientation()
        {
            return frameworkHelper.CallStatic<int>("getScreenOrientation");
        }

        /// <summary>
        /// Returns the Java value without scaling or unit conversion.
        /// </summary>
        public override int GetScreenNotchSize()
        {
            return frameworkHelper.CallStatic<int>("getNotchSize");
        }

        public override void ShowCollectedThirdInfo()
        {
            frameworkHelper.CallStatic("showCollectedThirdInfo");
        }
    }
}
