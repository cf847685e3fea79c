// Stand-in for HybridCLR.LoadImageErrorCode.
namespace HybridCLR
{
    public enum LoadImageErrorCode { OK = 0, BAD_IMAGE, NOT_IMPLEMENT, AOT_ASSEMBLY_NOT_FIND, HOMOLOGOUS_ONLY_SUPPORT_AOT_ASSEMBLY, HOMOLOGOUS_ASSEMBLY_HAS_LOADED }
}
