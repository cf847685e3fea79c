// Stand-in for UnityEngine.AssetBundleRequest.
using System;

namespace UnityEngine
{
    public class AssetBundleRequest : AsyncOperation
    {
        Object loaded;
        internal AssetBundleRequest(Func<Object> load) : base(null) { completed += _ => loaded = load(); }
        /// <summary>
        /// This is null until completed; Unity stalls to finish the load.
        /// </summary>
        public Object asset => loaded;
    }
}
