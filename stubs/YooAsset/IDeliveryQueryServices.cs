// Stand-in for YooAsset.IDeliveryQueryServices (older name): whether a file is delivered by other means.
namespace YooAsset
{
    public interface IDeliveryQueryServices
    {
        bool QueryDeliveryFiles(string packageName, string fileName);
        DeliveryFileInfo GetDeliveryFileInfo(string packageName, string fileName);
    }
}
