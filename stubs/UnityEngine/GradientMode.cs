// Stand-in for UnityEngine.GradientMode.
namespace UnityEngine
{
    public enum GradientMode { Blend, Fixed }
}
