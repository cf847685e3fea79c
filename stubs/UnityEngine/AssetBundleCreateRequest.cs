// Stand-in for UnityEngine.AssetBundleCreateRequest.
using System;

namespace UnityEngine
{
    public class AssetBundleCreateRequest : AsyncOperation
    {
        /// <summary>
        /// Kept but not exposed here; Unity offers it as assetBundle.
        /// </summary>
        AssetBundle bundle;
        internal AssetBundleCreateRequest(Func<AssetBundle> load) : base(null) { completed += _ => bundle = load(); }
    }
}
