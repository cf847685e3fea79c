/*
 * Fetches a JSON version manifest from the CDN in the StartLoadRemoteInfo coroutine and keeps it
 * in a static field for later lookups. The manifest is keyed by game name; under each game sit a
 * "version" entry and entries keyed by theme. The lookup overloads return -1 or an empty string
 * when the manifest isn't loaded, the game name is empty, or the entry is null. DDZLoadExten uses
 * the per-theme string as its installed-version token.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using EvmeTia;
using LitJson;

namespace DDZ
{
    public class DDZLoadExtenInfo
    {
        private static LitJson.JsonData remoteVersionData;
        private const string versionName = "version";
        static string remotePath;
        public static IEnumerator StartLoadRemoteInfo()
        {
            if (string.IsNullOrEmpty(remotePath))
            {
                 // The path is built once and cached, so later changes to cdnurl or
                 // ChildPackageVersion don't change which manifest is fetched.
                 remotePath = $"{DDZLoadExten.cdnurl}DDZZIP/{EvmeTia.AppInfoManager.ChildPackageVersion}/theme/{versionName}";
            }

            UnityWebRequest request = UnityWebRequest.Get(remotePath);
            // These headers ask caches along the way not to serve a stored copy of the manifest.
            request.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
            request.SetRequestHeader("Pragma", "no-cache");
            yield return request.SendWebRequest();

            // On a failed request the previous manifest is kept, which is null on the first run.
            if (!string.IsNullOrEmpty(request.error))
            {
                Debug.LogError("Remote Theme Version Get Error.");
                yield break;
            }

            remoteVersionData = JsonMapper.ToObject(request.downloadHandler.text);
        }

        public static JsonData GetDDZLoadExtenInfo()
        {
            return remoteVersionData;
        }

        public static int GetDDZLoadExtenInfo(string gameName)
        {
            if (remoteVersionData == null || string.IsNullOrEmpty(gameName))
            {
                return -1;
            }
            JsonData gameData = remoteVersionData[gameName];
            if (gameData == null)
            {
                return -1;
            }

            JsonData verData = gameData[versionName];
            if (verData == null)
            {
                return -1;
            }

            // Parses the text form of the entry, so a value that isn't integer text throws instead
            // of returning -1.
            return Convert.ToInt32(verData.ToString());
        }

        public static string GetDDZLoadExtenInfo(string gameName, string gameTheme)
        {
            if (remoteVersionData == null || string.IsNullOrEmpty(gameName))
            {
                return string.Empty;
            }
            JsonData gameData = remoteVersionData[gameName];
            if (gameData == null)
            {
                return string.Empty;
            }

            JsonData verData = gameData[gameTheme];
            if (verData == null)
            {
                return string.Empty;
            }

            return verData.ToString();
        }
    }
}
