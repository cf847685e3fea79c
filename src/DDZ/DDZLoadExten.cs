/*
 * Downloads one zipped theme bundle from the CDN into a cache folder, copies it into the
 * AssetBundles tree and records the installed version in PlayerPrefs. PreloadPlugin is the entry
 * point. IsFirstIn compares the stored version with the one DDZLoadExtenInfo loaded from the
 * remote manifest, and wipes stale data when they differ. beginCheck then starts DDZDownZip.Sync
 * with four callbacks that report progress and speed through EventCenter and finish the install.
 * All state is static, and the manifest must be loaded first: otherwise the remote version is
 * empty and every check reports "not downloaded".
 */
using System.IO;
using EvmeTia;
using UnityEngine;
using DDZ;
using QFrameWork;
using LitJson;
using static DDZ.DDZDownloader;

namespace DDZ
{
    public class DDZLoadExten
    {
        /// <summary>
        /// gameName and gameTheme together build the CDN URL, the cache, asset and temp paths, and
        /// the PlayerPrefs key "lianzha_xiyou".
        /// </summary>
        public static string gameName = "lianzha";
        public static string gameTheme = "xiyou";

        /// <summary>
        /// isLoading stops PreloadPlugin from starting a second download and makes OnFinish ignore
        /// a finish that arrives after Stop.
        /// </summary>
        private static bool isLoadedPlugin = false;
        private static bool isLoading = false;
        public static string DownTempPath = DDZUtil.DownTempPath;
        public static string cdnurl = "http://172.16.3.40:8083/";
        /// <summary>
        /// -1 until GetSize has run.
        /// </summary>
        private static long _totalSize = -1;
        private static float _progress = 0f;
        /// <summary>
        /// Last speed value received; a repeated value is dropped instead of being sent again.
        /// </summary>
        private static long preMinuse;

        /// <summary>
        /// Start timestamp from Util.ConvertDateTimeToLong; OnFinish subtracts it to log down_time.
        /// </summary>
        public static long m_startTime = 0;

        /// <summary>
        /// Returns true when a download is needed. On a version mismatch it first deletes the cache
        /// root, the partial ".temp" zip and the old theme folder, so the next download starts from
        /// nothing.
        /// </summary>
        public static bool IsFirstIn()
        {
            if (!CheckDDZIsDown())
            {
                //清除之前所有操作
                string cachePath = GetCacheRootPath();
                if (Directory.Exists(cachePath))
                {
                    GameUtility.SafeDeleteDir(cachePath);
                }

                string tempPath = DownTempPath + gameName + ".zip" + ".temp";
                if (File.Exists(tempPath))
                {
                    File.Delete(tempPath);
                }

                string path = Application.persistentDataPath + "/theme/" + gameName + "/" + gameTheme;
                if (Directory.Exists(path))
                {
                    GameUtility.SafeDeleteDir(path);
                }

                isLoadedPlugin = false;
            }
            else
            {
                isLoadedPlugin = true;
            }
            return !isLoadedPlugin;
        }

        public static bool IsLoadingEnd()
        {
            return !isLoading;
        }

        public static long GetSize(out float progress)
        {
            // Must match the URL in beginCheck: cdnurl +
            // "DDZZIP/<ChildPackageVersion>/theme/lianzha/xiyou.zip".
            string url = cdnurl + "DDZZIP/" + AppInfoManager.ChildPackageVersion.ToString() + "/theme/" + gameName + "/" + gameTheme + ".zip";
            string savePath = GetCacheRootPath();
            DDZDownloadUnit unit = new DDZDownloadUnit(url, savePath);
            // Asks DDZDownZip for the size still to fetch against the same save path that the
            // download uses, so a partial download shrinks the result.
            _totalSize = DDZDownZip.GetSurplusCount(unit, out _progress);
            progress = _progress;
            return _totalSize;
        }

        /// <summary>
        /// Highest percent forwarded so far; OnProgress sends only values that are larger.
        /// </summary>
        private static float preProgress = 0f;//当前进度

        public static void PreloadPlugin()
        {
            if (isLoading)
                return;

            if (IsFirstIn())
            {
                isLoading = true;
                beginCheck();
            }
            else
            {
                isLoading = false;
                // A value of 1 on UnpackPlugin is the "complete" signal; the same event carries
                // fractional progress during a download.
                EventCenter.Instance.SendEvent((int)Config.EventCenter2Int.UnpackPlugin, 1);
            }
        }


        static void beginCheck()
        {
            m_startTime = Util.ConvertDateTimeToLong(System.DateTime.Now);
            QDebug.Log("ddz res 下载开始-----------------= "+m_startTime);

            string url = cdnurl + "DDZZIP/" + AppInfoManager.ChildPackageVersion.ToString() + "/theme/" + gameName + "/" + gameTheme + ".zip";
            string savePath = GetCacheRootPath();
            
            
            GameCommon.ColorDebug($"devuser say savePath:{savePath}");
            
            DDZDownloadUnit unit =  new DDZDownloadUnit(url, savePath);
            // Starts the transfer. From here on, control returns only through OnProgress,
            // OnProgressEx, OnRetry and OnFinish.
            DDZDownZip.Sync(unit, OnProgress, OnFinish, OnRetry, OnProgressEx);
        }

        private static void OnProgress(string fileName, float percent)
        {
            // Any progress report marks loading as active again, so a report that arrives after
            // Stop makes IsLoadingEnd false once more.
            isLoading = true;
            if (preProgress >= percent)
                return;
            preProgress = percent;
            EventCenter.Instance.SendEvent((int)Config.EventCenter2Int.UnpackPlugin, percent);
        }

        /// <summary>
        /// Turns the value into whole units of 1048576 (1024×1024) with truncating division, and
        /// never reports less than 1. For example, 3,500,000 gives 3, and 500,000 is raised to
        /// 1048576 and gives 1.
        /// </summary>
        private static void OnProgressEx(long minuse)
        {
            isLoading = true;
            if (preMinuse == minuse)
                return;
            preMinuse = minuse;

            minuse = minuse > 1048576L ? minuse : 1048576L;

            long minuseM = minuse / 1048576L;
            EventCenter.Instance.SendEvent((int)Config.EventCenter2Int.UpdateSpeed, minuseM.ToString());
        }

        private static void OnFinish(string fileNames, bool isSuccess)
        {
            // Skips a finish that comes after Stop, or one that follows no started download.
            if (!isLoading)
                return;

            isLoading = false;
            // Set even when isSuccess is false; on failure only these two flags change and no
            // event is sent.
            isLoadedPlugin = true;

            if (isSuccess)
            {
                try
                {
                  string cachePath = GetCacheRootPath();

                  string assetPath = Path.Combine(Application.persistentDataPath, "AssetBundles", "theme", gameName, gameTheme);

                  // The version is written only after the copy and clear succeed. An exception
                  // jumps to the empty catch, which skips WriteNewVersion, so the next IsFirstIn
                  // sees a mismatch and downloads again.
                  GameUtility.CopyDir(cachePath, assetPath, true);
                  GameUtility.SafeClearDir(cachePath);
                  WriteNewVersion(DDZLoadExtenInfo.GetDDZLoadExtenInfo(gameName, gameTheme));

                  EventCenter.Instance.SendEvent((int)Config.EventCenter2Int.UnpackPlugin, 1);
                  EventCenter.Instance.SendEvent((int)Config.EventCenter2Int.PluginUpdated);

                  // Elapsed time in the units of ConvertDateTimeToLong, measured from m_startTime
                  // set in beginCheck.
                  long minus = Util.ConvertDateTimeToLong(System.DateTime.Now) - m_startTime;
                  var jobdData = new JsonData();
                  jobdData["down_time"] = minus;
                  QDebug.Log("ddz res 下载完成-----------------= "+minus);
                  
                  string[] updateParams = new string[2] { "param01", Util.ConvertDateTimeToLong(System.DateTime.UtcNow).ToString() };
									MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "DNDDZSuccess",updateParams);
                }
                catch (System.Exception)
                {

                }

            }
        }

        /// <summary>
        /// Forwards each retry count to GAManager as "DNDDZRetry".
        /// </summary>
        private static void OnRetry(int times)
        {
            string[] updateParams = new string[2] { "param01", times.ToString() };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "DNDDZRetry", updateParams);
        }

        /// <summary>
        /// The comparison ignores case. An empty stored value, or an empty remote value when the
        /// manifest isn't loaded, means "not downloaded".
        /// </summary>
        public static bool CheckDDZIsDown()
        {
            string md5 = PlayerPrefs.GetString(gameName + "_" + gameTheme);
            if (string.IsNullOrEmpty(md5))
            {
                return false;
            }
            string currmd5 = DDZLoadExtenInfo.GetDDZLoadExtenInfo(gameName, gameTheme);
            if (md5.Equals(currmd5, System.StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static void WriteNewVersion(string md5)
        {
            PlayerPrefs.SetString(gameName + "_" + gameTheme, md5);
        }

        /// <summary>
        /// Only clears the flag, so the next OnFinish returns early.
        /// </summary>
        public static void Stop()
        {
            isLoading = false;
        }

        /// <summary>
        /// Download target; OnFinish copies its contents to
        /// persistentDataPath/AssetBundles/theme/lianzha/xiyou.
        /// </summary>
        public static string GetCacheRootPath()
        {
            return Application.persistentDataPath + "/ThemeUtil/" + gameName + "/" + gameTheme;
        }
    }
}
