// Stand-in for UnityEngine.Rendering.RenderBufferStoreAction.
namespace UnityEngine.Rendering
{
    public enum RenderBufferStoreAction { Store = 0 }
}
