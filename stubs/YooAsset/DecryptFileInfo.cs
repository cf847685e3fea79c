// Stand-in for YooAsset.DecryptFileInfo: the bundle a decryption service reads.
namespace YooAsset
{
    public struct DecryptFileInfo
    {
        public string BundleName;
        public string FilePath;
    }
}
