// Stand-in for UnityEngine.Video.VideoAudioOutputMode.
namespace UnityEngine.Video
{
    public enum VideoAudioOutputMode { AudioSource = 1 }
}
