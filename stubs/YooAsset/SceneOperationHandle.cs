// Stand-in for YooAsset.SceneOperationHandle: loads the engine scene named after the location's file name.
namespace YooAsset
{
    public class SceneOperationHandle : OperationHandleBase
    {
        internal SceneOperationHandle(AssetInfo info, string error) : base(info, error) { }
    }
}
