// Stand-in for YooAsset.ClearUnusedCacheFilesOperation: the stand-in keeps no cache files, so nothing is left to clear.
namespace YooAsset
{
    public class ClearUnusedCacheFilesOperation : AsyncOperationBase
    {
    }
}
