// Stand-in for UnityEngine.Rendering.BuiltinRenderTextureType.
namespace UnityEngine.Rendering
{
    public enum BuiltinRenderTextureType { }
}
