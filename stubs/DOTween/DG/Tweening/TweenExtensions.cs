// Stand-in for DOTween's TweenExtensions: control of a tween once made.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static void Complete(this Tween t) => t?.Complete(false);
        public static void Complete(this Tween t, bool withCallbacks) => t?.Complete(withCallbacks);
        public static void Flip(this Tween t) { if (t != null) t.isBackwards = !t.isBackwards; }
        public static void ForceInit(this Tween t) { if (t != null && !t.started) { t.started = true; t.Startup(); } }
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
        public static void PlayBackwards(this Tween t) { if (t != null) { t.isBackwards = true; t.playing = true; } }
        public static void PlayForward(this Tween t) { if (t != null) { t.isBackwards = false; t.playing = true; } }
        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (t == null || t.killed) return;
            if (changeDelayTo >= 0f) t.delay = changeDelayTo;
            t.Restart();
        }
        public static void Rewind(this Tween t, bool includeDelay = true) { if (t != null) { t.Goto(0f, false); Tween.Call(t.onRewind); } }
        public static void SmoothRewind(this Tween t) => Rewind(t);
        public static void TogglePause(this Tween t) { if (t != null) t.playing = !t.playing; }

        public static int CompletedLoops(this Tween t) => t?.completedLoops ?? 0;
        public static float Delay(this Tween t) => t?.delay ?? 0f;
        public static float Duration(this Tween t, bool includeLoops = true) => t == null ? 0f : includeLoops ? t.FullDuration : t.duration;
        public static float Elapsed(this Tween t, bool includeLoops = true) => t == null ? 0f : Mathf.Max(0f, t.elapsed - t.delay);
        public static float ElapsedPercentage(this Tween t, bool includeLoops = true)
            => t == null || t.duration <= 0f ? 0f : Mathf.Clamp01(Elapsed(t) / (includeLoops ? t.FullDuration : t.duration));
        public static bool IsActive(this Tween t) => t != null && !t.killed;
        public static bool IsBackwards(this Tween t) => t != null && t.isBackwards;
        public static bool IsComplete(this Tween t) => t != null && t.completed;
        public static bool IsInitialized(this Tween t) => t != null && t.started;
        public static bool IsPlaying(this Tween t) => t != null && !t.killed && t.playing && !t.completed;
        public static int Loops(this Tween t) => t?.loops ?? 0;

        /// <summary>Waits in a coroutine until the tween is complete or killed.</summary>
        public static CustomYieldInstruction WaitForCompletion(this Tween t) => new WaitUntil(() => t == null || t.killed || t.completed);
        public static CustomYieldInstruction WaitForKill(this Tween t) => new WaitUntil(() => t == null || t.killed);
        public static CustomYieldInstruction WaitForElapsedLoops(this Tween t, int elapsedLoops) => new WaitUntil(() => t == null || t.killed || t.completedLoops >= elapsedLoops);
        public static CustomYieldInstruction WaitForStart(this Tween t) => new WaitUntil(() => t == null || t.killed || t.started);
        public static System.Threading.Tasks.Task AsyncWaitForCompletion(this Tween t)
        {
            var done = new System.Threading.Tasks.TaskCompletionSource<bool>();
            if (t == null || t.killed || t.completed) done.SetResult(true);
            else { t.onComplete += () => done.TrySetResult(true); t.onKill += () => done.TrySetResult(true); }
            return done.Task;
        }
    }
}
