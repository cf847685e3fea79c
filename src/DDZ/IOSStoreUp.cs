/*
 * Checks whether the installed app must be updated by fetching a channel-specific JSON config,
 * copying its fields into VerDataConfig and comparing the remote app version with
 * Application.version. When an update is required, it shows a blocking update window, logs a
 * funnel event, waits for the window to close and runs the whole check again. The coroutine
 * therefore finishes only once a pass finds no update required. The needDownloadGame field is
 * shared: the fetch may set it, and the comparison then overwrites it.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using LitJson;

using EvmeTia;
using DDZ.Bridge;
using DDZ.UI;

namespace DDZ
{
    public class IOSStoreUp : MonoBehaviour
    {
        /// <summary>
        /// Filled from Application.version on every pass and compared against
        /// VerDataConfig.AppVersion.
        /// </summary>
        private string clientAppVersion;
        /// <summary>
        /// Only the fetch or the version comparison changes this, and it keeps its value across the
        /// recursive pass.
        /// </summary>
        private bool needDownloadGame;
        public IEnumerator CUOrDownloadGame()
        {
            yield return 0;
            clientAppVersion = Application.version;
            // Waiting here makes VerDataConfig.AppVersion hold the remote value before comparing;
            // a failed fetch leaves its earlier value in place.
            yield return OutnetGetUrlList();
            // The remote needup flag chooses which comparison decides the result.
            if (!needDownloadGame)
            {
                needDownloadGame = BuildUtils.CheckIsNewVersion(clientAppVersion, VerDataConfig.AppVersion);
            }
            else
            {
                needDownloadGame = BuildUtils.CheckIsNewVersionFull(clientAppVersion, VerDataConfig.AppVersion);
            }
            if (needDownloadGame)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIVersionMustUpdateView>(null, null);
                DDZGAManagerBridge.Instance.track(INEventType.game, InEventStr.Funnel, new string[]
                {
                     "card1","StoreUp",
                     "card2","Show"
                });
                yield return null;
                // Polls once per frame until the update window closes.
                while (MonoSingleton<DDZUIMgr>.Instance.IsWindowOpening<UIVersionMustUpdateView>())
                {
                    yield return null;
                }
                // Restarts the check as a nested coroutine; needDownloadGame is still true here,
                // so the next pass uses the full comparison.
                yield return CUOrDownloadGame();
            }
        }
        IEnumerator OutnetGetUrlList()
        {
            // Default config address; the checks below replace it when the channel name matches
            // one of the listed values, and at most one can match.
            var appIosUrl = "https://config.example/ddz/fuhao/iOS/dataios.txt";
            var channel = Singleton<AppInfoManager>.Instance.GetChannelName();
            if (channel == "OPPO")
            {
                appIosUrl = "https://config.example/ddz/fuhao/iOS/dataoppo.txt";
            }
            if (channel == "VIVO")
            {
                appIosUrl = "https://config.example/ddz/fuhao/iOS/datavivo.txt";
            }
            if (channel == "HUAWEI")
            {
                appIosUrl = "https://config.example/ddz/fuhao/iOS/datahuawei.txt";
            }
            if (channel == "XIAOMI")
            {
                appIosUrl = "https://config.example/ddz/fuhao/iOS/dataxiaomi.txt";
            }
            if (channel == "SANLIULING")
            {
                appIosUrl = "https://config.example/ddz/fuhao/iOS/datasanliuling.txt";
            }
            if (channel == "YINGYONGBAO")
            {
                appIosUrl = "https://config.example/ddz/fuhao/iOS/datayingyongbao.txt";
            }
            if (channel == "SSJJ")
            {
                appIosUrl = "https://config.example/ddz/fuhao/iOS/datasisanjiujiu.txt";
            }
            WWW www = new WWW(appIosUrl);
            yield return www;
            // On a request error or an empty body, logs and stops without touching VerDataConfig
            // or needDownloadGame.
            if (www is null || !string.IsNullOrEmpty(www.error) || www.bytes is null || www.bytes.Length == 0)
            {
                Debug.LogError("Get url  with err : " + www.error);
                yield break;
            }

            Dictionary<string, object> netApkDataMap = JsonMapper.ToObject<Dictionary<string, object>>(DataUtils.BytesToString(www.bytes));
            if (null == netApkDataMap)
            {
                Debug.LogError("Get url list for args {0} with err : Deserialize url list null!");
                yield break;
            }

            // Each key is copied only when present with a non-empty string form, so missing keys
            // keep earlier values.
            if (netApkDataMap.ContainsKey("app_version") && !string.IsNullOrEmpty(netApkDataMap["app_version"].ToString()))
            {
                VerDataConfig.AppVersion = netApkDataMap["app_version"].ToString();
            }

            if (netApkDataMap.ContainsKey("app") && !string.IsNullOrEmpty(netApkDataMap["app"].ToString()))
            {
                VerDataConfig.APP_DOWNLOAD_URL = netApkDataMap["app"].ToString();
            }

            if (netApkDataMap.ContainsKey("title") && !string.IsNullOrEmpty(netApkDataMap["title"].ToString()))
            {
                VerDataConfig.Title = netApkDataMap["title"].ToString();
            }

            if (netApkDataMap.ContainsKey("desc") && !string.IsNullOrEmpty(netApkDataMap["desc"].ToString()))
            {
                VerDataConfig.Desc = netApkDataMap["desc"].ToString();
            }
            if (netApkDataMap.ContainsKey("needup") && !string.IsNullOrEmpty(netApkDataMap["needup"].ToString()))
            {
                // Any value other than "1" leaves the field unchanged; this never sets it false.
                if (netApkDataMap["needup"].ToString() == "1")
                {
                    needDownloadGame = true;
                }
            }
        }
    }
}
