// Stand-in for HybridCLR.HomologousImageMode: how supplementary AOT metadata is matched.
namespace HybridCLR
{
    public enum HomologousImageMode { SuperSet = 1 }
}
