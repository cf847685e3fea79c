// Stand-in for UnityEngine.GradientMode.
namespace UnityEngine
{
    public enum GradientMode { Fixed = 1 }
}
