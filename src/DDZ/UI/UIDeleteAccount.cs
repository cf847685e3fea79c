/*
 * Shows an account-deletion confirmation window. Confirm requests a signed code from a remote
 * endpoint and opens a web page through the native layer; cancel, close and the background mask
 * only dismiss the window. initView wires the four buttons once. Confirm plays a sound and starts
 * the QuestNicaiCode coroutine, which builds one query string of app, device and user values and
 * sends it escaped to the first endpoint. It then hashes the returned code and appends it as sign
 * to a second page URL. The window closes after the request finishes unless parsing the response
 * throws.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using EvmeTia;
using Newtonsoft.Json.Linq;
using System;
using System.Security.Cryptography;
using System.Collections;
using GamePlugin;
using DG.Tweening.Plugins.Options;

namespace DDZ.UI
{

    public class UIDeleteAccount : UIBaseView
    {

        private Button btnOK;
        private Button btnCancel;
        private Button btnMask;
        private Button btnClose;

        public override void initView()
        {
            base.initView();
            // Buttons are found by fixed hierarchy paths, so a renamed or moved child makes Find
            // return null and GetComponent throw here. The close button shares the cancel handler.
            btnOK = transform.Find("ContentRoot/ButtonTwo/Button").GetComponent<Button>();
            btnOK.onClick.AddListener(onClickOk);

            btnCancel = transform.Find("ContentRoot/ButtonOne/Button").GetComponent<Button>();
            btnCancel.onClick.AddListener(onClickCancel);

            btnMask = transform.Find("BgRoot/Mask/MaskBtn").GetComponent<Button>();
            btnMask.onClick.AddListener(onClickBg);

            btnClose = transform.Find("ContentRoot/ButtonClose").GetComponent<Button>();
            btnClose.onClick.AddListener(onClickCancel);
        }

        public void onClickOk()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            StartCoroutine(QuestNicaiCode());
        }

        private const string NicaiUrl = "https://sign.example/hellotcp";
        private const string access_id = "YOUR_ACCESS_ID";
        private const string secret_key = "YOUR_SECRET_KEY";

        private WWW www;
        

        /// <summary>
        /// paramStr is used twice: escaped as the nicaiCode value of the first request, and
        /// appended raw after the page path together with the sign, so both endpoints receive the
        /// same parameter text.
        /// </summary>
        IEnumerator QuestNicaiCode()
        {
            QDebug.Log("QuestNicaiCode begin ");
            string url = "https://service.example";
            string afterurl = "/template/appCancel/note.html?";
            string paramStr = "appid=" + AppInfoManager.HallId.ToString() + "&certification=" + (Singleton<RealNameVerifiedMgr>.Instance.isVerified ? "1" : "0") + "&clientid=" + Singleton<AppInfoManager>.Instance.GetClientId() + "&cloudid=" + AppInfoManager.CloudId.ToString() + "&gameid=" + AppInfoManager.GameId.ToString() + "&gamename=富豪斗地主&ischannel=" + (GameCommon.isOnlyChannel() ? 1 : 0).ToString() + "&roleid=0&sdkurl=" + Singleton<AppInfoManager>.Instance.GetServerAddr + "&tysdktoken=" + MonoSingleton<LORSANEXManager>.Instance.GetLoginTonken() + "&uid=" + UserData.Instance.userId.ToString();
            string encodeParamStr = WWW.EscapeURL(paramStr);
            string questUrl = NicaiUrl + "?" + "gameId=6" + "&nicaiCode=" + encodeParamStr + "&userId=" + UserData.Instance.userId.ToString();
            www = new WWW(questUrl);
            yield return www;
            //判断是否有错误信息。返回空就代表OK
            if (string.IsNullOrEmpty(www.error))
            {

                string response = www.text;
                QDebug.Log("QuestNicaiCode response " + response);

                try
                {
                    // Expects a JSON body with a result object holding nicaiCode. A missing result
                    // leaves result null and makes GetValue throw, which lands in the catch.
                    JObject jb = JObject.Parse(response);
                    var result = (JObject)jb["result"];

                    string cededStr = (string)result.GetValue("nicaiCode");
                    QDebug.Log("QuestNicaiCode cededStr " + cededStr);

                    // The sign is the uppercase MD5 of the returned code, not of the parameter
                    // string itself.
                    string signStr = CommonTools.GetMd5Upper(cededStr);

                    string httpUrl = (url + afterurl + paramStr + "&sign=" + signStr);

                    QDebug.Log(" nicai =" + cededStr);
                    GamePlugin.NativeInterface.Instance.OpenUrl(httpUrl);
                }
                catch (Exception)
                {
                    QDebug.LogError("QuestNicaiCode error");
                    // Rethrowing ends the coroutine here, so CloseWindow below is not reached when
                    // parsing fails. A network error only logs and still closes the window.
                    throw;
                }
            }
            else
            {
                QDebug.LogError("QuestNicaiCode error " + www.error);
            }

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDeleteAccount>();
        }

        private void onClickBg()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDeleteAccount>();
        }

        /// <summary>
        /// Unlike onClickBg, which closes at once, this closes the window only from the close
        /// sound's callback.
        /// </summary>
        private void onClickCancel()
        {
            SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDeleteAccount>();
            });
        }
    }
}
