// Stand-in for UnityEngine.AudioSource: a clip that plays for its length in frame time; no sound is made.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        float startedAt = -1f, pausedAt = -1f;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public int priority { get; set; } = 128;

        float Played => pausedAt >= 0f ? pausedAt : Time.time - startedAt;
        public bool isPlaying => startedAt >= 0f && pausedAt < 0f && clip != null && (loop || Played * pitch < clip.length);
        public float time
        {
            get => startedAt < 0f || clip == null ? 0f : loop ? Played * pitch % clip.length : Mathf.Min(Played * pitch, clip.length);
            set => startedAt = Time.time - value / (pitch == 0f ? 1f : pitch);
        }

        public void Play() { startedAt = Time.time; pausedAt = -1f; }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) { startedAt = Time.time + delay; pausedAt = -1f; }
        /// <summary>
        /// Does nothing here; Unity plays the clip over the current one.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void Stop() { startedAt = -1f; pausedAt = -1f; }
        /// <summary>
        /// Fills zeros here; Unity fills the spectrum of the playing sound.
        /// </summary>
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window) => System.Array.Clear(samples, 0, samples.Length);
    }
}
