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
        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name] => GetState(name);

        AnimationState GetState(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            // Any name not yet seen makes a new state with a blank clip here, so the indexer and
            // Play succeed; Unity gives null and Play returns false for a name with no clip.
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
        public AnimationClip GetClip(string name) => states.TryGetValue(name, out AnimationState s) ? s.clip : clip != null && clip.name == name ? clip : null;
        public IEnumerator GetEnumerator() => new List<AnimationState>(states.Values).GetEnumerator();
    }
}
