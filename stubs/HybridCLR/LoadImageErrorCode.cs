// Stand-in for HybridCLR.LoadImageErrorCode.
namespace HybridCLR
{
    public enum LoadImageErrorCode { OK = 0, BAD_IMAGE }
}
