// Stand-in for UnityEngine.Video.VideoAspectRatio.
namespace UnityEngine.Video
{
    public enum VideoAspectRatio { NoScaling, FitVertically, FitHorizontally, FitInside, FitOutside, Stretch }
}
