// Stand-in for UnityEngine.Video.VideoClip: a clip's length and size (not decoded).
namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        public double length { get; set; } = 1.0;
        public double frameRate { get; set; } = 30.0;
        public uint width { get; set; } = 1280;
    }
}
