// Stand-in for UnityEngine.ShadowQuality.
namespace UnityEngine
{
    public enum ShadowQuality { Disable, HardOnly, All }
}
