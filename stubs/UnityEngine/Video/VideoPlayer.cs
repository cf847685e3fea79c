// Stand-in for UnityEngine.Video.VideoPlayer: the clip or URL and play state; frames advance with frame time at
// the clip's rate, and the prepare and end events fire as the engine fires them. No video is decoded.
using System;

namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);
        public delegate void FrameReadyEventHandler(VideoPlayer source, long frameIdx);

        public event EventHandler prepareCompleted, loopPointReached, started;
        public event ErrorEventHandler errorReceived;
        public event FrameReadyEventHandler frameReady;

        double playedAt = -1, pausedTime = -1;
        bool prepared, ended;

        public VideoSource source { get; set; }
        public string url { get; set; }
        public VideoClip clip { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isLooping { get; set; }
        public bool waitForFirstFrame { get; set; } = true;
        public float playbackSpeed { get; set; } = 1f;
        public RenderTexture targetTexture { get; set; }
        public VideoAudioOutputMode audioOutputMode { get; set; }
        public bool sendFrameReadyEvents { get; set; }
        public Texture texture => targetTexture;
        public bool isPlaying => playedAt >= 0 && pausedTime < 0 && !ended;
        public double length => clip != null ? clip.length : 1.0;
        public float frameRate => clip != null ? (float)clip.frameRate : 30f;
        public uint width => clip != null ? clip.width : 1280u;
        public double time
        {
            get => pausedTime >= 0 ? pausedTime : playedAt < 0 ? 0 : Math.Min(length, (Time.time - playedAt) * playbackSpeed);
            set { if (pausedTime >= 0) pausedTime = value; else playedAt = Time.time - value / playbackSpeed; }
        }
        public long frame { get => (long)(time * frameRate); set => time = value / frameRate; }

        static void Raise(EventHandler e, VideoPlayer p) { try { e?.Invoke(p); } catch (Exception ex) { Debug.LogException(ex); } }

        public void Prepare()
        {
            if (prepared) return;
            Engine.NextFrame(() => { prepared = true; Raise(prepareCompleted, this); });
        }
        public void Play()
        {
            ended = false;
            if (pausedTime >= 0) { playedAt = Time.time - pausedTime / playbackSpeed; pausedTime = -1; }
            else playedAt = Time.time;
            if (!prepared) { prepared = true; Raise(prepareCompleted, this); }
            Raise(started, this);
            Watch();
        }
        void Watch()
        {
            Engine.NextFrame(() =>
            {
                if (this == null || !isPlaying) return;
                if (time >= length)
                {
                    Raise(loopPointReached, this);
                    if (isLooping) playedAt = Time.time; else { ended = true; return; }
                }
                if (sendFrameReadyEvents) frameReady?.Invoke(this, frame);
                Watch();
            });
        }
        public void Stop() { playedAt = -1; pausedTime = -1; prepared = false; }
        /// <summary>
        /// Empty body, so the arguments are ignored; Unity's VideoPlayer sends the given audio
        /// track to the AudioSource.
        /// </summary>
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }
    }
}
