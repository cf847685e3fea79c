// Stand-in for YooAsset.AssetInfo: what a load asked for.
using System;

namespace YooAsset
{
    public class AssetInfo
    {
        public string PackageName { get; }
        public string AssetPath { get; }
        public Type AssetType { get; }
        /// <summary>Why the location names no asset of the package; null when it does.</summary>
        public string Error { get; }

        internal AssetInfo(string packageName, string assetPath, Type assetType, string error = null)
        {
            Error = error;
            PackageName = packageName;
            AssetPath = assetPath;
            AssetType = assetType;
        }
    }
}
