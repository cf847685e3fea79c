// Stand-in for YooAsset.EOperationStatus.
namespace YooAsset
{
    public enum EOperationStatus { None, Processing, Succeed, Failed }
}
