// Stand-in for UnityEngine.Rendering.BuiltinRenderTextureType.
namespace UnityEngine.Rendering
{
    public enum BuiltinRenderTextureType { CameraTarget = -2, None = 0, CurrentActive = 1 }
}
