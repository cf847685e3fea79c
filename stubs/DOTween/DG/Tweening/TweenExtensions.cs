// Stand-in for DOTween's TweenExtensions: control of a tween once made.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) => t?.Kill(complete);
        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.playing && !t.killed) { t.playing = false; Tween.Call(t.onPause); }
            return t;
        }
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && !t.playing && !t.killed) { t.playing = true; Tween.Call(t.onPlay); }
            return t;
        }
        /// <summary>
        /// includeDelay is ignored: the delay always plays again, where DOTween skips it when
        /// includeDelay is false.
        /// </summary>
        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (t == null || t.killed) return;
            if (changeDelayTo >= 0f) t.delay = changeDelayTo;
            t.Restart();
        }
        public static bool IsPlaying(this Tween t) => t != null && !t.killed && t.playing && !t.completed;
    }
}
