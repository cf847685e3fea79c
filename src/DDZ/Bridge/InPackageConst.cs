/*
 * Holds the package's fixed resource names and paths, a version number, two asset-bundle download
 * addresses and fixed display text lines. ResSetAssetPath asks the Android host for an asset path
 * and a version through a Java static class. It overwrites the address and version fields only
 * when it gets usable values, so anything read before that call sees the defaults.
 * GetVersionIntStr then formats whichever version is current.
 */
using DDZ.Bridge;
using UnityEngine;
using System;


namespace DDZ.Bridge
{
    public class InPackageConst
    {
        public const bool IsNeed = true;

        public const string DDZMain = "DDZBSBMainPackage";
        public const string DDZMainTag = "DDZMainTag";

        public const string CollectorRootPath = "Assets/AssetsDDZ/Res/BSBDDZGameData/Collector/";
        public const string CollectorJsonName = "cyrivoCollector.json";
        public const string DDZGameDataMainName = "DDZGameData.bytes";
        public const string DDZGameDataRootPath = "Assets/AssetsDDZ/Res/BSBDDZGameData/GameData/";
        public const string DDZGameDataJsonName = "cyrivoDDZGameData.json";

        /// <summary>
        /// Default version, replaced by ResSetAssetPath when the host returns a non-empty version.
        /// </summary>
        public static double InVersion = 6.319;

        public static string AssetBundleCDNAddr1 = "https://cdn1.example/ddz/BSBDDZPlugin/Android/";
        public static string AssetBundleCDNAddr2 = "https://cdn2.example/ddz/BSBDDZPlugin/Android/";

        public static void ResSetAssetPath()
        {
            Debug.LogError("InPackageConst ResSetAssetPath");
            string tempPath = "";
            string tempVer = "";
            // Both values come from static methods of this Java class in the host app; an empty
            // result leaves the matching default field unchanged.
            AndroidJavaObject apkHelper = new AndroidJavaClass("com.shared.lorsanex.NativeInterface");
            tempPath = apkHelper.CallStatic<string>("GetAssetPath");
            tempVer = apkHelper.CallStatic<string>("GetAssetVer");

            Debug.LogError("InPackageConst tempPath " + tempPath);
            Debug.LogError("InPackageConst tempVer " + tempVer);

            // The prefix check is ordinal and case-sensitive, so a path starting with "HTTP" or a
            // relative path is ignored.
            if (!string.IsNullOrEmpty(tempPath) && tempPath.StartsWith("http", StringComparison.Ordinal))
            {
                // Both addresses receive the same host path, so after this they no longer point at
                // different servers.
                AssetBundleCDNAddr2 = AssetBundleCDNAddr1 = tempPath;
            }
            if (!string.IsNullOrEmpty(tempVer))
            {
                // double.Parse reads the version with a dot decimal regardless of device locale and
                // throws on text it cannot read, so a malformed version from the host stops this method here.
                InVersion = double.Parse(tempVer, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public static string GetVersionIntStr()
        {
            // Scales the version by 100000 with no rounding, so 6.319 gives text close to 631900;
            // ToString formats it with the current culture.
            return (InVersion * 100000).ToString();
        }

        public static string Txt_line2
        {
            get { return "批准文号：新广出审[2017]9158 号  京新广文[2017]2822 号   出版物号：ISBN 978-7-498-02079-6"; }
        }

        public static string Txt_line1
        {
            get { return "出版单位：示例音像出版社有限公司 著作权人：示例网络科技有限公司"; }
        }

        public static string Txt_line0
        {
            get { return "《健康游戏忠告》抵制不良游戏，拒绝盗版游戏。注意自我保护，谨防受骗上当。适度游戏益脑，沉迷游戏伤身。合理安排时间，享受健康生活。"; }
        }

        public static string Txt_filing
        {
            get { return "APP备案编号:京ICP备13045574号-19A"; }
        }
    }
}
