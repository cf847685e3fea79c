// Stand-in for YooAsset.OperationHandleBase: a handle to a loaded asset; valid until released.
namespace YooAsset
{
    public abstract class OperationHandleBase : AsyncOperationBase
    {
        public AssetInfo GetAssetInfo() => AssetInfo;
        internal AssetInfo AssetInfo { get; }
        public bool IsValid { get; private set; } = true;

        internal OperationHandleBase(AssetInfo assetInfo, string error)
        {
            AssetInfo = assetInfo;
            if (error != null) Fail(error);
        }

        public void Release() => IsValid = false;
        public void Dispose() => Release();
    }
}
