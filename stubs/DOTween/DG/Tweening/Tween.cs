// Stand-in for DOTween's Tween: a timeline (delay, duration, loops) that runs over frame time from the engine's
// loop, renders its value at each step and calls its callbacks; it can be paused, completed and killed.
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public float timeScale = 1f;
        public bool isBackwards;
        public object id;
        public string stringId;
        public int intId = -999;
        public object target;
        public TweenCallback onPlay, onPause, onRewind, onUpdate, onStepComplete, onComplete, onKill;
        public TweenCallback<int> onWaypointChange;
        public bool isRelative;

        internal float duration, delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = DOTween.defaultEaseType;
        internal AnimationCurve easeCurve;
        internal EaseFunction easeFunction;
        internal float easeOvershoot = 1.70158f;
        internal bool autoKill = DOTween.defaultAutoKill;
        internal bool independentUpdate;
        internal bool isFrom;
        internal bool playing = true, started, completed, killed, inSequence;
        internal float elapsed;
        internal int completedLoops;
        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        /// <summary>Sets the value for a position inside one loop (0..duration) of the given loop index.</summary>
        internal abstract void ApplyAt(float position, int loop);
        /// <summary>Reads the start values the first time the tween runs.</summary>
        internal virtual void Startup() { }
        internal virtual void ResetForLoop() { }

        internal static void Call(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); } catch (System.Exception e) { Debug.LogException(e); }
        }

        /// <summary>Advances a tween that runs on its own (not inside a sequence).</summary>
        internal void Step(float dt)
        {
            if (killed || !playing || inSequence) return;
            Render(elapsed + (isBackwards ? -dt : dt) * timeScale);
            if ((completed && autoKill) || (isBackwards && elapsed <= 0f && started)) { if (completed || autoKill) Kill(false); }
        }

        /// <summary>Renders the timeline at a time from its start (its delay included), calling the callbacks passed.</summary>
        internal void Render(float time)
        {
            if (killed) return;
            elapsed = time;
            float local = time - delay;
            if (local < 0f) return;
            if (!started)
            {
                started = true;
                Startup();
                Call(onPlay);
            }
            float full = FullDuration;
            if (local > full) local = full;
            int loop = duration <= 0f ? 0 : (int)(local / duration);
            float pos = duration <= 0f ? 0f : local - loop * duration;
            if (loops >= 0 && loop >= loops) { loop = loops - 1; pos = duration; }
            while (completedLoops < loop)
            {
                ApplyAt(duration, completedLoops);
                completedLoops++;
                Call(onStepComplete);
                ResetForLoop();
            }
            ApplyAt(pos, loop);
            Call(onUpdate);
            if (!completed && local >= full)
            {
                completed = true;
                if (loops > 0) Call(onStepComplete);
                Call(onComplete);
            }
        }

        internal void Complete(bool withCallbacks)
        {
            if (killed || completed || loops < 0) return;
            if (!withCallbacks) { var c = onComplete; onComplete = null; Render(delay + FullDuration); onComplete = c; }
            else Render(delay + FullDuration);
            if (autoKill) Kill(false);
        }

        internal void Kill(bool complete)
        {
            if (killed) return;
            if (complete) Complete(true);
            if (killed) return;
            killed = true;
            DOTween.Remove(this);
            Call(onKill);
        }

        /// <summary>
        /// Nothing is rendered here: the target keeps its current value until the next step, while
        /// DOTween's Restart sends it back to its start at once.
        /// </summary>
        internal void Restart()
        {
            completed = false;
            completedLoops = 0;
            started = false;
            elapsed = 0f;
            playing = true;
            Call(onRewind);
        }

        internal float Eased(float position)
        {
            float t = duration <= 0f ? 1f : Mathf.Clamp01(position / duration);
            if (easeCurve != null) return easeCurve.Evaluate(t);
            // The period passed is always 0 here; DOTween passes the tween's ease period.
            if (easeFunction != null) return easeFunction(t * duration, duration, easeOvershoot, 0f);
            return Core.Easing.EaseManager.Evaluate(ease, t, easeOvershoot);
        }

        internal bool Matches(object targetOrId)
            => targetOrId == null || Equals(target, targetOrId) || Equals(id, targetOrId) || (targetOrId is string s && stringId == s)
               || (targetOrId is int i && intId == i);
    }
}
