using System.Collections.Generic;
using YooAsset;

namespace DDZ.AssetBundles
{
    /// <summary>
    /// The loader AssetBundleManager.LoadAssetAsync hands out: it follows one ResourceMgr handle
    /// and gives its asset once loaded. Dispose returns it to the pool that Get draws from.
    /// </summary>
    public class AssetAsyncLoader : BaseAssetAsyncLoader
    {
        private static readonly Queue<AssetAsyncLoader> pool = new Queue<AssetAsyncLoader>();

        private AssetOperationHandle handle;

        public static AssetAsyncLoader Get()
        {
            return pool.Count > 0 ? pool.Dequeue() : new AssetAsyncLoader();
        }

        public void Init(AssetOperationHandle handle)
        {
            this.handle = handle;
        }

        public override UnityEngine.Object asset
        {
            get => handle != null && handle.IsDone ? handle.AssetObject : null;
            protected set { }
        }

        public override void Update()
        {
        }

        public override bool IsDone()
        {
            return handle == null || handle.IsDone;
        }

        public override float Progress()
        {
            return handle == null ? 1f : handle.Progress;
        }

        public override void Dispose()
        {
            base.Dispose();
            handle = null;
            pool.Enqueue(this);
        }
    }
}
