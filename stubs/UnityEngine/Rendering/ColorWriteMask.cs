// Stand-in for UnityEngine.Rendering.ColorWriteMask.
namespace UnityEngine.Rendering
{
    public enum ColorWriteMask { }
}
