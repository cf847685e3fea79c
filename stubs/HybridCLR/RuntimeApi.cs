// Stand-in for HybridCLR.RuntimeApi: on .NET every assembly already carries its full metadata, so supplementary AOT
// metadata is only checked to be a managed image.
namespace HybridCLR
{
    public static class RuntimeApi
    {
        public static LoadImageErrorCode LoadMetadataForAOTAssembly(byte[] dllBytes, HomologousImageMode mode)
        {
            if (dllBytes == null || dllBytes.Length < 2 || dllBytes[0] != 'M' || dllBytes[1] != 'Z') return LoadImageErrorCode.BAD_IMAGE;
            return LoadImageErrorCode.OK;
        }
    }
}
