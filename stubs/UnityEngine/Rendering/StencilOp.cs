// Stand-in for UnityEngine.Rendering.StencilOp.
namespace UnityEngine.Rendering
{
    public enum StencilOp { Replace = 2 }
}
