// Stand-in for YooAsset.AssetOperationHandle (the older name of the asset handle): the asset is a blank
// placeholder of the asked type, named after its location (missing art).
using UnityEngine;

namespace YooAsset
{
    public class AssetOperationHandle : OperationHandleBase
    {
        public Object AssetObject { get; }

        internal AssetOperationHandle(AssetInfo info, string error) : base(info, error)
        {
            if (error == null) AssetObject = Assets.Make(info.AssetPath, info.AssetType);
        }

        public GameObject InstantiateSync(Transform parent = null)
            => AssetObject is GameObject go ? Object.Instantiate(go, parent) : null;
    }
}
