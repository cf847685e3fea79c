// Stand-in for UnityEngine.RenderTextureFormat.
namespace UnityEngine
{
    public enum RenderTextureFormat { ARGB32 = 0, ARGBHalf = 2, ARGB4444 = 5, ARGB1555 = 6, Default = 7, ARGBFloat = 11, DefaultHDR = 9, ARGB64 = 10, ARGB2101010 = 8, RGBAUShort = 17, ARGBInt = 22, BGRA32 = 20, BGRA10101010_XR = 27 }
}
