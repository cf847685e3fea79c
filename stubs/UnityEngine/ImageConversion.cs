// Stand-in for UnityEngine.ImageConversion: image bytes into and out of a texture.
namespace UnityEngine
{
    public static class ImageConversion
    {
        public static byte[] EncodeToPNG(this Texture2D tex) => tex.EncodeToPNG();
    }
}
