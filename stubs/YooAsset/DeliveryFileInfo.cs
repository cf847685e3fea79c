// Stand-in for YooAsset.DeliveryFileInfo (older name): where a delivered file lies.
namespace YooAsset
{
    public struct DeliveryFileInfo
    {
        public string DeliveryFilePath;
        public ulong DeliveryFileOffset;
    }
}
