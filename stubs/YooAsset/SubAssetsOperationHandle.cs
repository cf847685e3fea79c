// Stand-in for YooAsset.SubAssetsOperationHandle: the sub-assets of one location (none in placeholder content).
namespace YooAsset
{
    public class SubAssetsOperationHandle : OperationHandleBase
    {
        internal SubAssetsOperationHandle(AssetInfo info, string error) : base(info, error) { }

        public TObject GetSubAssetObject<TObject>(string subAssetName) where TObject : UnityEngine.Object
            => Status == EOperationStatus.Succeed ? (TObject)UnityEngine.Assets.Make(AssetInfo.AssetPath + "/" + subAssetName, typeof(TObject)) : null;
    }
}
