// Stand-in for UnityEngine.ShadowQuality.
namespace UnityEngine
{
    public enum ShadowQuality { All = 2 }
}
