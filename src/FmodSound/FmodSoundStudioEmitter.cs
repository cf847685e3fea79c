/*
 * Plays an FMOD Studio event and keeps the handle of its current instance. Play stops and releases
 * the previous instance before creating and starting a new one, so one emitter runs one instance
 * at a time. Volume, pause, resume and parameters act on that instance, and destroying the
 * component stops it.
 */
using FMOD.Studio;
using FMODUnity;
using UnityEngine;

namespace FmodSound
{
    /// <summary>
    /// Plays one FMOD event, named by eventNmae, with its volume and parameters. Play starts a new
    /// instance and stops the previous one; Pause and Reuse pause and resume it.
    /// </summary>
    public class FmodSoundStudioEmitter : MonoBehaviour
    {
        public string eventNmae;
        protected bool isQuitting;
        private float _volume = 1f;

        public EventInstance EventInstance { get; private set; }

        public float volume
        {
            get { return _volume; }
            set
            {
                // Play applies the stored volume to each new instance, so a value set before Play
                // still takes effect.
                _volume = value;
                EventInstance.setVolume(value);
            }
        }

        public void Play()
        {
            Stop();
            EventInstance = RuntimeManager.CreateInstance(eventNmae);
            EventInstance.setVolume(_volume);
            EventInstance.start();
        }

        public void Stop()
        {
            // Skips a handle that was never created or is no longer valid, so calling Stop before
            // the first Play does nothing.
            if (!EventInstance.isValid())
                return;
            EventInstance.stop();
            EventInstance.release();
        }

        public void Pause()
        {
            EventInstance.setPaused(true);
        }

        public void Reuse()
        {
            EventInstance.setPaused(false);
        }

        public bool IsPlaying()
        {
            return EventInstance.isPlaying();
        }

        public void SetParameter(string name, float value)
        {
            EventInstance.setParameterByName(name, value);
        }

        private void OnApplicationQuit()
        {
            isQuitting = true;
        }

        private void OnDestroy()
        {
            Stop();
        }
    }
}
