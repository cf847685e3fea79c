// Stand-in for DOTween's TweenExtensions: control of a tween once made.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static void Complete(this Tween t) => t?.Complete(false);
        public static void Complete(this Tween t, bool withCallbacks) => t?.Complete(withCallbacks);
        public static void Flip(this Tween t) { if (t != null) t.isBackwards = !t.isBackwards; }
        public static void Goto(this Tween t, float to, bool andPlay = false) => t?.Goto(to, andPlay);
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
        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (t == null || t.killed) return;
            if (changeDelayTo >= 0f) t.delay = changeDelayTo;
            t.Restart();
        }
        public static float Delay(this Tween t) => t?.delay ?? 0f;
        public static float Duration(this Tween t, bool includeLoops = true) => t == null ? 0f : includeLoops ? t.FullDuration : t.duration;
        public static float Elapsed(this Tween t, bool includeLoops = true) => t == null ? 0f : Mathf.Max(0f, t.elapsed - t.delay);
        public static bool IsActive(this Tween t) => t != null && !t.killed;
        public static bool IsPlaying(this Tween t) => t != null && !t.killed && t.playing && !t.completed;
        public static int Loops(this Tween t) => t?.loops ?? 0;
    }
}
