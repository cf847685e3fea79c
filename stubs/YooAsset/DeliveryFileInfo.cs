// Stand-in for YooAsset.DeliveryFileInfo (older name): where a delivered file lies.
namespace YooAsset
{
    public struct DeliveryFileInfo
    {
    }
}
