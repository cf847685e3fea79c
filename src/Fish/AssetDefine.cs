/*
 * Holds fixed configuration asset paths. PrefabManifest.Parse loads the manifest path from the
 * base package.
 */
namespace Fish
{
    public class AssetDefine
    {
        /// <summary>
        /// 构建文件资源路径。
        /// </summary>
        public const string BuildFileAssetPath = "Assets/GameRes/Config/build.bytes";

        /// <summary>
        /// 预制体资源清单
        /// </summary>
        public const string PrefabManifestAssetPath = "Assets/GameRes/Config/PrefabManifest.bytes";
    }
}
