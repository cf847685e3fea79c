/*
 * Logs into the fish game over HTTP and places its purchase orders. LoginBuyu stores the caller's
 * callback, reads the launch parameters from NativeInterface, and LoginBySnsIdNoVerify builds a
 * signed query string that StartLoginBuyu sends. OnGetFishLoginTokenResult is a second entry point
 * that builds a different query from the hall token and a persisted device UUID, then uses the
 * same response handler. A response whose result.code is 0 goes to the stored callback; anything
 * else opens a dialog whose retry reruns LoginBuyu with that same callback. The static helpers
 * build query strings, hashes, DES-encoded IDs and PlayerPrefs-backed device IDs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using DDZ;
using Fish;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using YooAsset;
namespace GamePlugin
{
    public class FishLoginExtern : PluginMonoSingleton<FishLoginExtern>
    {
        /// <summary>
        /// FtEncode turns this into ASCII bytes and uses them as the DES key; DES only accepts an
        /// 8-byte key, so any other length makes the Key setter throw.
        /// </summary>
        private const string KEY = "YOUR_KEY";

        public const String LOGIN_BUYU_TIME = "LOGIN_BUYU_TIME";
        /// <summary>
        /// PlayerPrefs key under which GetTmpMAC keeps its generated address, so the same value
        /// comes back on later runs.
        /// </summary>
        public const String LOGIN_BUYU_MAC = "LOGIN_BUYU_MAC";
        /// <summary>
        /// PlayerPrefs key for an int flag that CheckBuyuVer resets to 0.
        /// </summary>
        public const String SAVE_PRELOAD_BUYU_KEY = "SAVE_PRELOAD_BUYU_KEY";
        

        /** SDK 登录回调 */
        private Action<bool, JObject> _sdkLoginCallback;

        protected override void Init()
        {

        }

        public void StartUp()
        {
        }

        /// <summary>
        /// Each call overwrites the stored callback. Calling with no argument, as Manage's retry
        /// dialogs do, stores null, so a later success notifies no one.
        /// </summary>
        public void LoginBuyu(Action<bool, JObject> loginCallback = null)
        {
            Debug.Log("LoginBuyu:OC_GetFishLoginToken");
            _sdkLoginCallback = loginCallback;
            //通过捕鱼sdk获取token
            string getFishLoginToken= PluginMonoSingleton<NativeInterface>.Instance.GetEnterParams(GameTypeNames.GAME_FISH);
            LoginBuyu(getFishLoginToken);
        }

        public void LoginBuyu(string tokenResult)
        {
            //通过token去登陆
            LoginBySnsIdNoVerify(tokenResult);
        }
        
        /// <summary>
        /// signParams must be a JSON object; JObject.Parse throws on anything else, and nothing
        /// here catches it. A missing openId, purl, sex or channelType comes back as null and later
        /// makes GetUrlParams throw when it calls ToString on that value.
        /// </summary>
        public void LoginBySnsIdNoVerify(string signParams)
        {
            JObject jsonObj = JObject.Parse(signParams);
            var openId = (string) jsonObj.GetValue("openId");
            var purl = (string) jsonObj.GetValue("purl");
            var sex = (string) jsonObj.GetValue("sex");
            var signKey = (string) jsonObj.GetValue("signKey");
            var channelType = (string) jsonObj.GetValue("channelType");

            // The insertion order fixes the signed text as openId, purl, sex. For example,
            // openId=a1, purl=p, sex=1 and signKey=k hash the string "openId=a1&purl=p&sex=1:k".
            // These values are not URL-encoded before hashing, although they are encoded later in
            // the query.
            OrderedDictionary<string,string> dic = new OrderedDictionary<string, string>();
            dic.Add("openId",openId);
            dic.Add("purl",purl);
            dic.Add("sex",sex);
            var keyValues = new List<string>();
            foreach (var item in dic)
            {
                keyValues.Add(item.Key + "=" + item.Value);
            }
            // SHA256EncryptString returns 64 lowercase hex characters. The server can only match
            // this if it joins the same three pairs, in the same order, with the same ":"
            // separator.
            var cps_sign = SHA256EncryptString(string.Join("&",keyValues) + ":" + signKey);

            var snsId = openId;
            var cps_openId = openId;
            var cps_purl = purl;
            var cps_sex = sex;
            var cps_nickName = "";
            var cps_type = channelType;
            var appId = "YOUR_APP_ID";
            var clientId = GamePluginInfo.FishClientId;
            var gameId = "28";
            var imie = "null";
            var idfa = "";
            // GetUrlParams writes these pairs in the dictionary's enumeration order and
            // URL-encodes each value, so the ":" in the prefixed snsId is sent as %3A.
            var urlParamsDict = new Dictionary<string, object>();
            urlParamsDict.Add("clientId", clientId);
            urlParamsDict.Add("appId",appId);
            urlParamsDict.Add("gameId",gameId);
            urlParamsDict.Add("snsId", "cpsGuest.h5:" + snsId);
            urlParamsDict.Add("cps_sign", cps_sign);
            urlParamsDict.Add("cps_openId", cps_openId);
            urlParamsDict.Add("cps_purl", cps_purl);
            urlParamsDict.Add("cps_sex", cps_sex);
            urlParamsDict.Add("cps_nickName", cps_nickName);
            urlParamsDict.Add("cps_type", cps_type);
            urlParamsDict.Add("imei", imie);
            urlParamsDict.Add("idfa", idfa);
            var paramsStr = GetUrlParams(urlParamsDict);
            
            // FishSdkUrl is joined without a separator, so it must end with "/".
            String url = GamePluginInfo.FishSdkUrl + "open/v6/user/LoginBySnsIdNoVerify?" + paramsStr;
            Debug.Log("StartLoginBuyu url:" + url);
            // The result arrives asynchronously through StartLoginBuyu's callback, and this method
            // returns right away.
            StartCoroutine(StartLoginBuyu(url));
        }

        /// <summary>
        /// result must be JSON. If it has no snsId, the ID is built by FtEncode from a fixed prefix
        /// plus userId. When userId is missing too, the null adds nothing to the string, so only
        /// the prefix is encoded. HallPluginToken is set by Manage.AutoEnter. If it is still null,
        /// GetUrlParams throws.
        /// </summary>
        public void OnGetFishLoginTokenResult(string result)
        {
            Debug.Log("OnGetFishLoginTokenResult:" + result);
            JObject jsonObj = JObject.Parse(result);
            string token = PluginLogin.HallPluginToken;
            String clientId = GamePluginInfo.FishClientId;
            String appId = "YOUR_APP_ID";
            String packageName = "com.Company.ProductName";

            JToken snsTokenValue;
            jsonObj.TryGetValue("snsId", out snsTokenValue);
            string snsId = "";
            if (snsTokenValue != null)
            {
                snsId = (string) jsonObj.GetValue("snsId");
            }
            else
            {
                snsId = FtEncode("chess2fish:" + (string) jsonObj.GetValue("userId"));
            }
            String imei = "null";
            var urlParamsDict = new Dictionary<string, object>();
            urlParamsDict.Add("clientId", clientId);
            urlParamsDict.Add("appId",appId);
            urlParamsDict.Add("snsToken", token);
            urlParamsDict.Add("packageName", packageName);
            urlParamsDict.Add("snsId", snsId);
            urlParamsDict.Add("imei", imei);
            // The UUID is cached in PlayerPrefs, so every request from the same install sends the
            // same value.
            urlParamsDict.Add("uuid", GetDeviceUUID());
            var paramsStr = GetUrlParams(urlParamsDict);
            String url = GamePluginInfo.FishSdkUrl + "open/v3/user/processSnsId?" + paramsStr;
            Debug.Log("StartLoginBuyu url:" + url);
            StartCoroutine(StartLoginBuyu(url));
        }

        /// <summary>
        /// The coroutine only starts the request and ends after one frame; all of the handling runs
        /// inside the HttpGet2 callback.
        /// </summary>
        IEnumerator StartLoginBuyu(string url)
        {
            Utils.HttpGet2(url, 10, (code, response) =>
            {
                
                Debug.Log("StartLoginBuyu response:" + response);
                JObject jsonObj = null;
                // A body that is not JSON is only logged. jsonObj then stays null, the
                // null-conditional call skips TryGetValue, and the flow falls through to the
                // generic failure dialog below.
                try
                {
                    jsonObj = JObject.Parse(response);
                }
                catch (Exception e)
                {
                    Debug.Log("StartLoginBuyu parse error:" + e.Message + " code:" + code);
                }
                JToken snsTokenValue = null;
                jsonObj?.TryGetValue("result", out snsTokenValue);
                if (snsTokenValue != null)
                {
                    JObject data = (JObject) jsonObj["result"];
                    // result.code must exist and be numeric, because casting a missing token to
                    // int throws inside this callback.
                    int errorCode = (int) data["code"];
                    
                    if (errorCode == 0)
                    {
                        OnSdkLoginSuccess(data);
                    }
                    else
                    {
                        //再次请求
                        Debug.Log("StartLoginBuyu code2:弹窗");
                        
                        // The first button retries with the callback stored by the original
                        // LoginBuyu call. The second button leaves the plugin game through Manage.
                        BootMessageBox.ShowMessageBox("登录失败", $"登录验证失败请重新尝试\n错误码:{errorCode}", Manage.Instance.transform, () =>
                        {
                            LoginBuyu(_sdkLoginCallback);
                        }, () =>
                        {
                            Manage.Instance.ExitPluginGame();
                        });
                    }
                }
                else
                {
                    Debug.Log("StartLoginBuyu error:弹窗");
                    BootMessageBox.ShowMessageBox("登录失败", "登录验证失败请重新尝试", Manage.Instance.transform, () =>
                    {
                        LoginBuyu(_sdkLoginCallback);
                    }, () =>
                    {
                        Manage.Instance.ExitPluginGame();
                    });
                }
            });
            yield return null;
        }

        public void ExitBuyu()
        {
        }

        /// <summary>
        /// Hands the caller the inner result object, not the whole response. Within this class,
        /// only success is reported; failures stay inside the dialogs.
        /// </summary>
        void OnSdkLoginSuccess(JObject response)
        {
            Debug.Log("OnSdkLoginSuccess");
            _sdkLoginCallback?.Invoke(true, response);
        }

        /// <summary>
        /// Registered just before NetCenter.Connect, so it runs once the fish socket reports a
        /// connection and then loads the lobby scene.
        /// </summary>
        private void OnEvtLoginFinish(params object[] arr)
        {
            Debug.Log("OnEvtLoginFinish ");
            //进入捕鱼大厅场景
            GameLauncher.LoadScene("lobby");
        }
        
        /// <summary>
        /// code is the transport status, where non-zero means the request failed. Note the button
        /// order here: the first button exits and the second retries. The JSON-level error below
        /// uses the opposite order.
        /// </summary>
        private void OnGetConnResponse(int code, string json)
        {
            Debug.Log("OnGetConnResponse ");
            if (code != 0)
            {
                BootMessageBox.ShowMessageBox("连接错误", "网络连接失败，是否返回大厅", Manage.Instance.transform, 
                    () =>
                    {
                        Manage.Instance.ExitPluginGame();
                    }, () =>
                    {
                        LoginBuyu();
                    });
                return;
            }
            
            // Reached only with transport code 0. The JSON must then carry a numeric code, plus ip
            // and port when that code is 0.
            JObject jsonObj = JObject.Parse(json);
            
            if ((int)jsonObj["code"] != 0)
            {
                BootMessageBox.ShowMessageBox("登录状态变动", "登录状态已失效，请重新登录", Manage.Instance.transform, 
                    () =>
                    {
                        LoginBuyu();
                    }, () =>
                    {
                        Manage.Instance.ExitPluginGame();
                    });
                return;
            }

            string ip = (string) jsonObj["ip"];
            int port = (int)jsonObj["port"];

            // The listener is added before Connect, so the handler is already in place when the
            // success event fires.
            Fish.EventCenter.Listen("SOCKET_CONNECT_SUCCESS", OnEvtLoginFinish);
            NetCenter.Connect(ip, port);
            
            //注册推送token到捕鱼
            Framework4Unity.Instance.sdkInterface.submitPushToken();
        }

        public long GetUpBuyuSec()
        {
            return 0;
        }
        
        /// <summary>
        /// Keys come out sorted by the default string comparer, values are not encoded, and null
        /// values become an empty value. For example, {b:2, a:null} gives "a=&amp;b=2". An empty
        /// dictionary makes the final Substring(0, -1) throw.
        /// </summary>
        public static string SerilizeDict(Dictionary<String, object> dicParams)
        {
            var e = new SortedDictionary<String, object>(dicParams).GetEnumerator();
            StringBuilder sb = new StringBuilder();

            while (e.MoveNext())
            {
                String key = e.Current.Key;
                sb.Append(key).Append("=");
                object value = e.Current.Value;
                if (value != null)
                {
                    sb.Append(value.ToString());
                }
                else
                {
                    sb.Append(String.Empty);
                }

                sb.Append("&");
            }

            // Drops the "&" that follows the last pair.
            return sb.ToString().Substring(0, sb.Length - 1);
        }
        
        public void BuyuPay(string productId, string productPrice, string productName,
            string productCount, string gameId, string orderId, string pt)
        {
            // orderId is passed third because that is where dobuy takes prodOrderId; its parameter
            // order differs from this method's.
            StartCoroutine(dobuy(productId, productPrice, orderId, productName, productCount, pt));
        }

        /// <summary>
        /// The parameters sit in a SortedDictionary, so they are emitted in key order. prodOrderId
        /// is sent only when it is non-empty, and a null value throws on Equals. prodCount is
        /// always "1", whatever count is passed.
        /// </summary>
        protected IEnumerator dobuy(string prodId, string prodPrice, string prodOrderId, string productName,
            string productCount, string pt)
        {
            Debug.Log("[SDKInterface]DoBuy捕鱼订单： " + prodOrderId);
            var urlParams = new SortedDictionary<string, string>();
            urlParams.Add("userId", Me.userId.ToString());
            urlParams.Add("appId", "YOUR_APP_ID");
            urlParams.Add("clientId", GamePluginInfo.FishClientId);
            urlParams.Add("packageName", Application.identifier);
            urlParams.Add("prodId", prodId);
            urlParams.Add("prodCount", "1");
            urlParams.Add("chargeType", "talnotia.self");
            if (!prodOrderId.Equals(string.Empty))
            {
                urlParams.Add("prodOrderId", prodOrderId);
            }
            
            var paramStr = Utils.GetUrlParams(urlParams);
            var url = GamePluginInfo.FishSdkUrl + "open/v4/sk/ios/ode?" + paramStr;
            Debug.Log("[SDKInterface]DoBuy url： " + url);
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                Debug.Log("[SDKInterface]DoBuy response： " + www.text);
                // This parse is not guarded, so a non-JSON body throws and ends the coroutine.
                JObject response = (JObject) JObject.Parse(www.text)["result"];

                var errorCode = (int) response["code"];
                if (0 == errorCode)
                {
                    var chargeInfo = (JObject) response["chargeInfo"];
                    //下单成功
                    string platformOrderId = (string) chargeInfo["platformOrderId"];
                    Debug.LogError("捕鱼订单platformOrderId： " + platformOrderId);
                    Debug.Log("[SDKInterface]DoBuy 捕鱼订单platformOrderId： " + platformOrderId);
                    var chargeData = (JObject) chargeInfo["chargeData"];
                    var orderIosCode = (string) chargeData["orderIosCode"];
                }
            }
        }

        public static string GetTmpMAC()
        {
            // Random.Range's upper bound is exclusive, so the value lies in 0..int.MaxValue-1.
            // "D12" left-pads it to 12 digits, so 12345 becomes "000000012345". The random value
            // is only a default for the lookup below.
            var macAddr = UnityEngine.Random.Range(0, int.MaxValue).ToString("D12").Replace("-", "");

            // A stored value wins over the new random one, so the address stays fixed once it has
            // been saved. No PlayerPrefs.Save is called here; the value is written with Unity's
            // normal PlayerPrefs saving.
            macAddr = PlayerPrefs.GetString(LOGIN_BUYU_MAC, macAddr);
            PlayerPrefs.SetString(LOGIN_BUYU_MAC, macAddr);
            Debug.Log("[SDKInterface]Generate Fake Mac:" + macAddr);
            return macAddr;
        }

        public static string GetMacAddr()
        {
            var macAddr = "";
            // Takes the first adapter whose physical address is non-empty.
            // PhysicalAddress.ToString gives uppercase hex with no separators.
            foreach (var adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                macAddr = adapter.GetPhysicalAddress().ToString();
                if (macAddr.Length > 0)
                {
                    break;
                }
            }
            Debug.Log("[SDKInterface]try get Mac:" + macAddr);

            if (macAddr.Length == 0)
            {
                macAddr = GetTmpMAC();
            }

            return macAddr;
        }

        /// <summary>
        /// Wraps the content in fixed text, zero-pads it to whole 8-byte blocks, encrypts it with
        /// DES in ECB mode without padding, and returns Base64. The same input always gives the
        /// same output.
        /// </summary>
        public static string FtEncode(string strContent)
        {
            string str = "TALNOTIA~" + strContent + "~POKER201309031548";
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Padding = PaddingMode.None;
            des.Mode = CipherMode.ECB;
            byte[] key = Encoding.ASCII.GetBytes(KEY);
            des.Key = key;
            byte[] inputByteArray = Encoding.UTF8.GetBytes(str);
            // This always adds at least one byte: 21 UTF-8 bytes become 21/8*8+8 = 24, and 24
            // bytes become 32, a whole extra block of zeros. Because of that, PaddingMode.None
            // never sees a partial block.
            byte[] inputBytes = new byte[inputByteArray.Length / 8 * 8 + 8];
            for (int i = 0; i < inputBytes.Length; i++)
            {
                inputBytes[i] = 0;
            }
            Array.Copy(inputByteArray, 0, inputBytes, 0, inputByteArray.Length);
            ICryptoTransform cTransform = des.CreateEncryptor();
            string encrypt = Convert.ToBase64String(cTransform.TransformFinalBlock(inputBytes, 0, inputBytes.Length));
            if (encrypt.Equals(""))
            {
                encrypt = "error";
            }
            return encrypt;
        }

        /**
         * 获取设备UUID
         * @return
         */
        public static string GetDeviceUUID()
        {
            // The UUID is generated once and saved at once with PlayerPrefs.Save, so a crash right
            // after generation does not lose it.
            String uuid = PlayerPrefs.GetString("device_uuid_fish", "");
            if (uuid == null || uuid.Length == 0)
            {
                uuid = GenerateDeviceUUID();
                PlayerPrefs.SetString("device_uuid_fish", uuid);
                PlayerPrefs.Save();
            }
            Debug.Log("[SDKInterface]GetDeviceUUID :" + uuid);
            return uuid;
        }

        /// <summary>
        /// MD5 of deviceUniqueIdentifier is written as uppercase hex. Sixteen bytes give exactly 32
        /// characters, so the Substring keeps the whole hash. A stable identifier rebuilds the same
        /// UUID even if PlayerPrefs is cleared.
        /// </summary>
        public static string GenerateDeviceUUID()
        {
            String identifier = SystemInfo.deviceUniqueIdentifier;
            Debug.Log("[SDKInterface]GenerateDeviceUUID identifier:" + identifier);
            using (System.Security.Cryptography.MD5 md5 = MD5.Create())
            {
                byte[] ss = md5.ComputeHash(Encoding.UTF8.GetBytes(identifier));
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < ss.Length; i++)
                {
                    sb.Append(ss[i].ToString("X2"));
                }
                var shortValue = sb.ToString().Substring(0, 32);
                Debug.Log("[SDKInterface]GenerateDeviceUUID:" + shortValue);
                return shortValue;
            }
        }
        
        public static string GetUrlParams(Dictionary<String, object> urlParamsDict)
        {
            String urlParams = "";
            foreach (KeyValuePair<string, object> item in urlParamsDict)
            {
                if (urlParams.Length > 0)
                {
                    urlParams = urlParams + "&";
                }
                urlParams = urlParams + item.Key + "=" + item.Value.ToString();
            }

            // Only this second, encoded string is returned. WebUtility.UrlEncode turns spaces into
            // "+" and ":" into %3A, keys are appended as they are, and a null value throws. An
            // empty dictionary gives "".
            var urlParams2 = "";
            foreach (KeyValuePair<string, object> item in urlParamsDict)
            {
                if (urlParams2.Length > 0)
                {
                    urlParams2 = urlParams2 + "&";
                }
                urlParams2 = urlParams2 + item.Key + "=" + WebUtility.UrlEncode(item.Value.ToString());
            }
            return urlParams2;
        }
        
        public static void CheckBuyuVer()
        {
            // The folder name is Global.cdnVer under persistentDataPath. When that folder is
            // missing, the saved preload flag is set back to 0.
            if (!System.IO.Directory.Exists(Application.persistentDataPath + "/" + Global.cdnVer))
            {
                PlayerPrefs.SetInt(SAVE_PRELOAD_BUYU_KEY, 0);
            }
        }
        
        /// <summary>
        /// 计算字符串的SHA256哈希值
        /// </summary>
        /// <param name="data">原始字符串</param>
        /// <returns>SHA256哈希值</returns>
        public static string SHA256EncryptString(string data)
        {
            // Hashes the UTF-8 bytes and writes them as 64 lowercase hex characters. The login
            // signature is compared in this form.
            byte[] bytes = Encoding.UTF8.GetBytes(data);
            var hashBytes = SHA256.Create().ComputeHash(bytes);
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < hashBytes.Length; i++)
            {
                builder.Append(hashBytes[i].ToString("x2"));
            }
            return builder.ToString();
        }
    }
}
