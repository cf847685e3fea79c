/*
 * Keeps the built-in file names from the DDZBuildinFileManifest resource in a set and answers
 * exact-name lookups from it. The manifest is read once, on the first Init or FileExists call.
 */
using System.Collections.Generic;
using UnityEngine;
using YooAsset;

namespace DDZ.Bridge
{
    /// <summary>
    /// StreamingAssets目录的资源帮助类
    /// </summary>
    public sealed class DDZStreamingAssetsHelper
    {
        private static bool _isInit = false;
        private static readonly HashSet<string> _cacheData = new HashSet<string>();

        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init()
        {
            // The flag is set before loading, so a missing manifest is not retried and every later
            // lookup returns false.
            if (_isInit == false)
            {
                _isInit = true;

                // StreamingAssetes目录下的内置资源是需要解压的（PS：沙盒目录也需要解压）
                // 华为云存储内置资源时如果文件名是Hash命名格式，会导致华为云后台解压出错。
                // 为了不给文件名添加特殊字符，本系统采用了清单列表的方式
                DDZBuildinFileManifest buildinFileManifest = Resources.Load<DDZBuildinFileManifest>("DDZBuildinFileManifest");
                if (buildinFileManifest != null)
                {
                    foreach (var fileName in buildinFileManifest.BuildinFiles)
                    {
                        _cacheData.Add(fileName);
                    }
                }
            }
        }

        public static bool FileExists(string packageName, string fileName)
        {
            if (_isInit == false)
                Init();
            // Matches the exact file name string, for example a relative bundle path as listed in
            // the manifest.
            return _cacheData.Contains(fileName);
        }
    }
}
