// Stand-in for UnityEngine.AudioSettings.
namespace UnityEngine
{
    public static class AudioSettings
    {

        public delegate void AudioConfigurationChangeHandler(bool deviceWasChanged);
        /// <summary>Raised when the output device or the configuration changes (here only by Reset).</summary>
        public static event AudioConfigurationChangeHandler OnAudioConfigurationChanged;
        static AudioConfiguration configuration = new AudioConfiguration { dspBufferSize = 1024, sampleRate = 48000, speakerMode = AudioSpeakerMode.Stereo, numRealVoices = 32, numVirtualVoices = 512 };
        public static AudioConfiguration GetConfiguration() => configuration;
        public static bool Reset(AudioConfiguration config)
        {
            configuration = config;
            OnAudioConfigurationChanged?.Invoke(false);
            return true;
        }
    }
}
