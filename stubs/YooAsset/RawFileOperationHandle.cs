// Stand-in for YooAsset.RawFileOperationHandle (the older name of the raw-file handle): a raw file of placeholder
// content is empty.
namespace YooAsset
{
    public class RawFileOperationHandle : OperationHandleBase
    {
        internal RawFileOperationHandle(AssetInfo info, string error) : base(info, error) { }
    }
}
