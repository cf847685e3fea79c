// Stand-in for YooAsset.AssetInfo: what a load asked for.
using System;

namespace YooAsset
{
    public class AssetInfo
    {
        public string PackageName { get; }
        public string AssetPath { get; }
        public Type AssetType { get; }

        internal AssetInfo(string packageName, string assetPath, Type assetType)
        {
            PackageName = packageName;
            AssetPath = assetPath;
            AssetType = assetType;
        }
    }
}
