/*
 * Tells YooAsset whether a file ships inside StreamingAssets by checking its file name against the
 * built-in manifest kept by DDZStreamingAssetsHelper.
 */
using UnityEngine;
using YooAsset;

namespace DDZ.Bridge
{
    /// <summary>
    /// 查询内置文件接口
    /// </summary>
    public class DDZGameQueryServices : IBuildinQueryServices
    {
        public bool QueryStreamingAssets(string packageName, string fileName)
        {
            // 注意：扩展相对路径方式（例如：yoo/DDZBSBMainPackage/xxx.bundle）
            return DDZStreamingAssetsHelper.FileExists(packageName, fileName);
        }
    }
}
