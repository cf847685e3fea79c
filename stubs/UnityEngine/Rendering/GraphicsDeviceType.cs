// Stand-in for UnityEngine.Rendering.GraphicsDeviceType.
namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType { Null = 4, OpenGLES3 = 11 }
}
