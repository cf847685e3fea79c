// Stand-in for UnityEngine.AudioSpeakerMode.
namespace UnityEngine
{
    public enum AudioSpeakerMode { Stereo = 2 }
}
