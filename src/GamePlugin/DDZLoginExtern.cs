/*
 * Logs the player into DDZ after a host guest login. Login runs the guest login and, on success,
 * passes the host's enter parameters to OnGetLoginTokenResult. That method derives the player's
 * snsId, builds a query for the SDK's processSnsId endpoint and starts StartLogin. StartLogin
 * sends the request and hands a successful reply to the game's own login handler. Each failure
 * path shows a popup whose retry button calls Login again and whose other button exits the plugin
 * game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json.Linq;
using PluginGameCore;
using DDZ;
using DDZ.AssetBundles;
using DDZ.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using YooAsset;

namespace GamePlugin
{
    /// <summary>
    /// Singleton component that drives the DDZ login; StartLogin runs as a coroutine on it.
    /// </summary>
    public class DDZLoginExtern : PluginMonoSingleton<DDZLoginExtern>
    {
        public void Login()
        {
            // Both buttons of the failure dialog exit the plugin game, so a failed guest login
            // offers no retry.
            PluginLogin.GuestLogin("DDZ",() =>
            {
                var enterParams = NativeInterface.Instance.GetEnterParams("DDZ");
                OnGetLoginTokenResult(enterParams);
            },()=>{
                BootMessageBox.ShowMessageBox("登录失败", "登录状态失效，请退出后重新进入游戏", null, () =>
                {
                    Manage.Instance.ExitPluginGame();
                }, () =>
                {
                    Manage.Instance.ExitPluginGame();
                });
            });
        }

        /// <summary>
        /// Expects a JSON object string; JObject.Parse throws on anything else, and this method
        /// does not catch that. Keys absent from the object read as null.
        /// </summary>
        public void OnGetLoginTokenResult(string result)
        {
            Debug.Log("OnGetLoginTokenResult");
            var jObject = JObject.Parse(result);
            var token = (string)jObject.GetValue("userToken"); 
            var hallUserId = (string)jObject.GetValue("userId");
            var hallToken = PluginLogin.HallPluginToken;
            // A missing packageType falls back to "chess".
            string game = jObject.GetValue("packageType")==null? "chess" : (string)jObject.GetValue("packageType");

            var clientId = GamePluginInfo.DDZClientId;
            var appId = "9999";
            var packageName = (string)jObject.GetValue("packageName");

            string playerId = "";
            JToken snsValue;
            jObject.TryGetValue("snsId",out snsValue);
            Debug.Log("input snsId:"+playerId);

            // snsId is used as given when the key is present. Otherwise it is derived from game,
            // the fixed text "2ddz:" and userId: with packageType absent and userId "42", FtEncode
            // receives "chess2ddz:42".
            if (snsValue != null)
            {
                playerId = (string)jObject.GetValue("snsId");
            }
            //老版本不支持传sns，则需要使用ftencode计算
            else
            {
                var original = game + "2ddz:" + (string)jObject.GetValue("userId");
                Debug.Log("original snsId:"+original);
                playerId = PluginGameUtil.FtEncode(original);
            }
            Debug.Log("FtEncode snsId:"+playerId);
            var imei = (string)jObject.GetValue("imei");
            var parameters = new Dictionary<string, object>
            {
                {"clientId",clientId},
                {"appId",appId},
                {"snsToken",hallToken},
                {"packageName",packageName},
                {"snsId",playerId},
                {"imei",imei},
                {"uuid",PluginGameUtil.GetDeviceUUID()}
            };
            // GetUrlParams turns the parameter dictionary into the query string. The log on the
            // next line omits that query, so the token and ids are not written out.
            var url = GamePluginInfo.DDZSdkUrl + "open/v3/user/processSnsId?"+ PluginGameUtil.GetUrlParams(parameters);
            Debug.Log("StartLoginDDZ url:" + GamePluginInfo.DDZSdkUrl + "open/v3/user/processSnsId");
            StartCoroutine(StartLogin(url));
        }

        /// <summary>
        /// The coroutine yields once and does not wait for the reply; all handling happens in the
        /// callback passed to HttpGet.
        /// </summary>
        private IEnumerator StartLogin(string url)
        {
            Manage.Instance.HttpGet(url, 10, (code, response) =>
            {
                Debug.Log("StartLoginDDZ response:" + response);
                try
                {
                    var jObject = JObject.Parse(response);
                    JToken result;
                    jObject.TryGetValue("result",out result);
                    if (result!=null)
                    {
                        var resultObject = (JObject) jObject["result"];
                        // A result without an integer code throws here and is handled by the catch
                        // below.
                        var retCode = (int) resultObject["code"];
                        if (retCode == 0)
                        {
                            //成功后直接走登录
                            Debug.Log("StartLoginDDZ  code0:登录成功");
                            // On code 0 the private SdkLoginResultHandler of DDZ.Login is called
                            // by reflection, with the code and the whole raw response string as
                            // arguments.
                            ReflectionHelper.GetMethod(DDZ.Login.Instance, "SdkLoginResultHandler", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(DDZ.Login.Instance, new object[] { retCode, response });
                        }
                        else
                        {
                            //失败后需要弹窗 重试/退出
                            Debug.Log("StartLoginDDZ  code2:弹窗");
                            // Shows the server's info text. Retry restarts from the guest login,
                            // not just from this request.
                            PluginGameCore.DDZUIPopup.ShowDDZPopup("登录失败", resultObject["info"].ToString(), null, () =>
                            {
                                Login();
                            }, () =>
                            {
                                Manage.Instance.ExitPluginGame();
                            });
                        }
                    }
                    else
                    {
                        //没有返回结果result 请求出错，需要弹窗 重试/退出
                        Debug.Log("StartLoginDDZ error:弹窗");
                        PluginGameCore.DDZUIPopup.ShowDDZPopup("登录失败", "网络连接可能存在问题，请稍后重试", null, () =>
                        {
                            Login();
                        }, () =>
                        {
                            Manage.Instance.ExitPluginGame();
                        }); 
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("StartLoginDDZ parse responses error:"+e);
                    PluginGameCore.DDZUIPopup.ShowDDZPopup("登录失败", "网络连接可能存在问题，请检查网络后重试", null, () =>
                    {
                        Login();
                    }, () =>
                    {
                        Manage.Instance.ExitPluginGame();
                    });
                    throw;
                }
            });
            yield return null;
        }

    }
}
