// Stand-in for UnityEngine.Rendering.RenderBufferLoadAction.
namespace UnityEngine.Rendering
{
    public enum RenderBufferLoadAction { DontCare = 2 }
}
