// Stand-in for UnityEngine.TextureWrapMode.
namespace UnityEngine
{
    public enum TextureWrapMode { Clamp = 1 }
}
