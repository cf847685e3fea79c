// Stand-in for UnityEngine.Rendering.ColorWriteMask.
namespace UnityEngine.Rendering
{
    public enum ColorWriteMask { Alpha = 1, Blue = 2, Green = 4, Red = 8, All = 15 }
}
