/*
 * Tracks whether the downloaded bundle for the current Fish.Global.cdnVer is present, using the
 * PlayerPrefs keys DDZ_FishVersion and DOWNZIP_DDZ together with static flags. When the version
 * changes, IsFirstIn deletes temp and stale files, stores the new version and resets the
 * downloaded flag. PreloadPlugin uses isLoading and IsFirstIn to decide whether to start
 * beginCheck. On success, OnFinish sets DOWNZIP_DDZ to 1, which IsLoaded then requires along with
 * a matching version.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using System.IO;
using UnityEngine.SceneManagement;
using System.IO.Compression;
using Ionic.Zlib;
using LitJson;
using System.Text;
/**
 * 捕鱼插件下载
 * 由于修改较多，先用新的版本走这边
 */
namespace GamePlugin
{
    public class FishLoadExten
    {
        private static bool isLoadedPlugin = false;
        private static bool isLoading = false;
        public static string LocalFISHABPath = Application.streamingAssetsPath + "/FISH_AB";//本地
        public static string DownFISHABPath = Application.persistentDataPath + "/FISH_AB";//下载地址
        public static string DownTempPath = Application.persistentDataPath + "/Temp";
        public static string cdnurl = "https://cdn.fishplugin.example/dizhu/";
        public static long m_startTime = 0;

        /// <summary>
        /// 是否是第一次登陆
        /// </summary>
        public static bool IsFirstIn()
        {
            string curVersion = PlayerPrefs.GetString("DDZ_FishVersion");
            // This comparison is exact, while IsLoaded ignores case. A stored V1 against cdnVer v1
            // therefore counts as a version change here and resets the download flag.
            if (curVersion != Fish.Global.cdnVer)
            {
                if (File.Exists(FishLoadExten.DownTempPath + "/FISH_AB.zip.temp"))
                {
                    File.Delete(FishLoadExten.DownTempPath + "/FISH_AB.zip.temp");
                }
                if (File.Exists(FishLoadExten.DownTempPath + "/" + curVersion + ".zip.temp"))
                {
                    File.Delete(FishLoadExten.DownTempPath + "/" + curVersion + ".zip.temp");
                }
                if (File.Exists(Application.persistentDataPath + "/FISH_AB"))
                {
                    File.Delete(Application.persistentDataPath + "/FISH_AB");
                }
                if (File.Exists(Application.persistentDataPath + "/" + curVersion))
                {
                    File.Delete(Application.persistentDataPath + "/" + curVersion);
                }
                PlayerPrefs.SetString("DDZ_FishVersion", Fish.Global.cdnVer);
                PlayerPrefs.SetInt("DOWNZIP_DDZ", 0);
                isLoadedPlugin = false;
            }
            // Even without a version change, a missing download flag forces a reload, so this
            // returns true whenever a download is still needed.
            if (!IsLoaded) isLoadedPlugin = false;
            return !isLoadedPlugin;
        }

        /// <summary>
        /// 是否加载结束
        /// </summary>
        public static bool IsLoadingEnd()
        {
            return !isLoading;
        }

        public static bool IsLoaded
        {
            get
            {
                bool fishVersionCurrent = PlayerPrefs.GetString("DDZ_FishVersion", "").Equals(Fish.Global.cdnVer, StringComparison.OrdinalIgnoreCase);
                return PlayerPrefs.GetInt("DOWNZIP_DDZ", 0) == 1 && fishVersionCurrent;
            }
        }

        /// <summary>
        /// A second call while loading returns at once. Otherwise isLoading is set only when
        /// IsFirstIn reports that a download is needed.
        /// </summary>
        public static void PreloadPlugin()
        {
            if (isLoading)
            {
                return;
            }
            if (IsFirstIn())
            {
                isLoading = true;
                beginCheck();
            }
            else
            {
                isLoading = false;
            }
        }



        private static void beginCheck()
        {
            string zip_table = cdnurl + "FISHZIP/" + Fish.Global.cdnVer + "/" + Fish.Global.platform + "/FISH_AB.zip";
            string save_path = Application.persistentDataPath + "/Sandbox/CacheFiles";
        }

        private static void OnProgress(string fileName, float percent)
        {
            isLoading = true;
        }

        /// <summary>
        /// A call made while not loading is ignored. On failure DOWNZIP_DDZ stays 0, so IsLoaded is
        /// false and the next IsFirstIn resets isLoadedPlugin and returns true again.
        /// </summary>
        private static void OnFinish(string fileNames, bool isSuccess)
        {
            if (!isLoading)
            {
                return;
            }
            isLoading = false;
            isLoadedPlugin = true;
            if (isSuccess)
            {
                PlayerPrefs.SetInt("DOWNZIP_DDZ", 1);
                JsonData table_js = new JsonData();
                string[] data_paras = new string[0];

            }

        }

        private static void OnRetry(int times)
        {
            string[] data_paras = new string[] { "param01", times.ToString() };
        }

        public static bool CheckBuyuIsDown()
        {
            return IsLoaded;
        }

        // 全局共用变量
        public static bool ZipIsLoading = false;
        /// <summary>
        /// The first caller that finds no download sets ZipIsLoading and gets false. Later callers
        /// also get false while the flag stays set, and true once DOWNZIP_DDZ is 1.
        /// </summary>
        public static bool CheckZipIsDown(string path, string zip_path)
        {
            if (ZipIsLoading)
            {
                return false;
            }
            if (PlayerPrefs.GetInt("DOWNZIP_DDZ") == 1)
            {
                return true;
            }
            ZipIsLoading = true;
            return false;
        }
    }
}
