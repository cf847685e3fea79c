// Stand-in for UnityEngine.Animation (legacy): its clips by name, and which one plays; a clip plays for its
// length in frame time (nothing is animated).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState playing;

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }
        public AnimationCullingType cullingType { get; set; }
        public bool isPlaying => playing != null && playing.IsRunning;

        public AnimationState this[string name] => GetState(name);

        AnimationState GetState(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (!states.TryGetValue(name, out AnimationState s))
            {
                AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
                states[name] = s = new AnimationState(c, name, this);
            }
            return s;
        }

        public bool Play() => Play(clip != null ? clip.name : null);
        public bool Play(PlayMode mode) => Play();
        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = GetState(animation);
            if (s == null) return false;
            playing = s;
            s.Start();
            return true;
        }
        public void CrossFade(string animation) => Play(animation);
        public void CrossFade(string animation, float fadeLength) => Play(animation);
        public void CrossFade(string animation, float fadeLength, PlayMode mode) => Play(animation);
        public AnimationState PlayQueued(string animation) { Play(animation); return playing; }
        public AnimationState CrossFadeQueued(string animation) => PlayQueued(animation);
        public void Stop() => playing = null;
        public void Stop(string name) { if (playing != null && playing.name == name) playing = null; }
        public void Rewind() { playing?.Start(); }
        public void Rewind(string name) => GetState(name)?.Start();
        public void Sample() { }
        public bool IsPlaying(string name) => isPlaying && playing.name == name;
        public void AddClip(AnimationClip c, string newName) { states[newName] = new AnimationState(c, newName, this); }
        public void RemoveClip(string name) => states.Remove(name);
        public void RemoveClip(AnimationClip c) { foreach (var p in new List<KeyValuePair<string, AnimationState>>(states)) if (p.Value.clip == c) states.Remove(p.Key); }
        public AnimationClip GetClip(string name) => states.TryGetValue(name, out AnimationState s) ? s.clip : clip != null && clip.name == name ? clip : null;
        public int GetClipCount() => states.Count;
        public IEnumerator GetEnumerator() => new List<AnimationState>(states.Values).GetEnumerator();
    }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers }
}
