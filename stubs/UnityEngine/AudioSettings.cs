// Stand-in for UnityEngine.AudioSettings.
namespace UnityEngine
{
    public static class AudioSettings
    {
        public static int outputSampleRate => 48000;
        public static double dspTime => Time.realtimeSinceStartupAsDouble;
        public static AudioSpeakerMode speakerMode { get; set; } = AudioSpeakerMode.Stereo;
        public static void GetDSPBufferSize(out int bufferLength, out int numBuffers) { bufferLength = 1024; numBuffers = 4; }
    }

    public enum AudioSpeakerMode { Mono = 1, Stereo = 2, Quad = 3, Surround = 4, Mode5point1 = 5, Mode7point1 = 6, Prologic = 7 }
}
