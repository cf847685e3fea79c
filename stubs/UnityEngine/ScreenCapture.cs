// Stand-in for UnityEngine.ScreenCapture: a blank capture of the screen's size (nothing is rendered).
namespace UnityEngine
{
    public static class ScreenCapture
    {
        public static Texture2D CaptureScreenshotAsTexture() => new Texture2D(Screen.width, Screen.height);
    }
}
