// Stand-in for UnityEngine.AnimationState: one clip of a legacy Animation and its play time.
namespace UnityEngine
{
    public sealed class AnimationState
    {
        readonly Animation owner;
        float startTime;
        internal AnimationState(AnimationClip clip, string name, Animation owner) { this.clip = clip; this.name = name; this.owner = owner; }

        public AnimationClip clip { get; }
        public string name { get; set; }
        public float speed { get; set; } = 1f;
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length => clip != null ? clip.length : 0f;
        /// <summary>
        /// Time is worked out from Time.time, so a new speed also rescales the time already played,
        /// whereas Unity advances time each frame by speed.
        /// </summary>
        public float time { get => (Time.time - startTime) * speed; set => startTime = Time.time - (speed == 0f ? 0f : value / speed); }

        internal void Start() { startTime = Time.time; enabled = true; }
        internal bool IsRunning
        {
            get
            {
                WrapMode mode = wrapMode != WrapMode.Default ? wrapMode : owner.wrapMode != WrapMode.Default ? owner.wrapMode : clip?.wrapMode ?? WrapMode.Once;
                return mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever || speed == 0f || time < length;
            }
        }
    }
}
