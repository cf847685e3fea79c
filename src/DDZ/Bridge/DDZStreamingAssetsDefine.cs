using UnityEngine;
using YooAsset;

namespace DDZ.Bridge
{
    /// <summary>
    /// StreamingAssets目录下的内置文件管理类
    /// </summary>
    public class DDZStreamingAssetsDefine
    {
        /// <summary>
        /// 内置文件的根目录
        /// </summary>
        public const string RootFolderName = "yoo";     
    }

}
