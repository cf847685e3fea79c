/*
 * Actions are built by the static factories, bound to a GameObject with Start, then advanced by
 * repeated Step calls until Step returns true. Interval actions turn elapsed time into a clamped,
 * optionally eased progress that their Update override applies, and they read the starting
 * transform value in Start. Sequence, Spawn and Repeat hold child actions and call their Start and
 * Step themselves, passing on the same target. Per-run state such as elapsed time and start values
 * lives in each instance, and a new Start resets it.
 */
using System;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// An action run on a GameObject by GActionManager, one step a frame: timed moves, scales,
    /// rotations and fades, delays and callbacks, and their sequences, spawns and repeats.
    /// </summary>
    public abstract class GAction
    {
        public delegate void CallBack();

        protected GameObject target;

        /// <summary>Called when the action starts on its target.</summary>
        public virtual void Start(GameObject go)
        {
            target = go;
        }

        /// <summary>Advances the action by dt seconds; true once it has finished.</summary>
        public abstract bool Step(float dt);

        /// <summary>
        /// Only GActionInterval subclasses take an ease. On any other action, such as a Sequence,
        /// the call changes nothing and returns the same action for chaining.
        /// </summary>
        public GAction Ease(EaseType type)
        {
            if (this is GActionInterval interval)
                interval.easeType = type;
            return this;
        }

        public static GAction Sequence(params GAction[] actions) => new GActionSequence(actions);
        public static GAction Spawn(params GAction[] actions) => new GActionSpawn(actions);
        public static GAction DelayTime(float duration) => new GActionDelayTime(duration);
        public static GAction CallFunc(CallBack callback) => new GActionCallFunc(callback);
        public static GAction MoveBy(float duration, Vector3 delta, bool local = true) => new GActionMoveBy(duration, delta, local);
        public static GAction ScaleTo(float duration, float x, float y, float z = 1f) => new GActionScaleTo(duration, new Vector3(x, y, z));
        public static GAction RotateBy(float duration, float angle) => new GActionRotateBy(duration, angle);
        /// <summary>
        /// uint.MaxValue is the value GActionRepeat reads as endless, so Repeat with its default
        /// count behaves the same as RepeatForever.
        /// </summary>
        public static GAction Repeat(GAction action, uint times = uint.MaxValue) => new GActionRepeat(action, times);
        public static GAction RepeatForever(GAction action) => new GActionRepeat(action, uint.MaxValue);
    }

    /// <summary>An action that runs over a duration; Update gets the eased progress from 0 to 1.</summary>
    public abstract class GActionInterval : GAction
    {
        public EaseType easeType = EaseType.Linear;
        protected readonly float duration;
        private float elapsed;

        protected GActionInterval(float duration)
        {
            this.duration = duration;
        }

        public override void Start(GameObject go)
        {
            base.Start(go);
            elapsed = 0f;
        }

        public override bool Step(float dt)
        {
            elapsed += dt;
            // A zero or negative duration finishes on the first Step with progress 1. Otherwise,
            // for example, duration 0.5 and elapsed 0.2 give t = 0.4, and time past the end is
            // clamped so that the final value is exact.
            float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
            // Only ExpoOut is mapped here; every other EaseType runs linear. ExpoOut at t = 0.4
            // gives 1 - 2^-4 = 0.9375, and t = 1 is forced to 1 because the formula alone would
            // give about 0.999.
            Update(easeType == EaseType.ExpoOut ? (t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t)) : t);
            return t >= 1f;
        }

        protected virtual void Update(float progress)
        {
        }
    }

    public class GActionDelayTime : GActionInterval
    {
        public GActionDelayTime(float duration) : base(duration) { }
    }

    public class GActionCallFunc : GAction
    {
        private readonly CallBack action;

        public GActionCallFunc(CallBack action)
        {
            this.action = action;
        }

        public override bool Step(float dt)
        {
            // The callback runs once and the action finishes in the same Step, so inside a
            // Sequence it fires in the frame the previous child ended.
            action?.Invoke();
            return true;
        }
    }

    public class GActionMoveBy : GActionInterval
    {
        private readonly Vector3 delta;
        private readonly bool local;
        private Vector3 start;

        public GActionMoveBy(float duration, Vector3 delta, bool local) : base(duration)
        {
            this.delta = delta;
            this.local = local;
        }

        public override void Start(GameObject go)
        {
            base.Start(go);
            // The position is read at Start, not at construction, so the move is relative to where
            // the object is when the action begins. local picks localPosition or world position
            // for both the read and the write.
            start = local ? go.transform.localPosition : go.transform.position;
        }

        protected override void Update(float progress)
        {
            if (local)
                target.transform.localPosition = start + delta * progress;
            else
                target.transform.position = start + delta * progress;
        }
    }

    public class GActionScaleTo : GActionInterval
    {
        private readonly Vector3 end;
        private Vector3 start;

        public GActionScaleTo(float duration, Vector3 end) : base(duration)
        {
            this.end = end;
        }

        public override void Start(GameObject go)
        {
            base.Start(go);
            // ScaleTo is absolute: it interpolates from the scale found at Start to end. For
            // example, start (1,1,1) and end (2,2,1) at progress 0.5 give (1.5,1.5,1).
            start = go.transform.localScale;
        }

        protected override void Update(float progress)
        {
            target.transform.localScale = start + (end - start) * progress;
        }
    }

    public class GActionRotateBy : GActionInterval
    {
        private readonly float angle;
        private Vector3 start;

        public GActionRotateBy(float duration, float angle) : base(duration)
        {
            this.angle = angle;
        }

        public override void Start(GameObject go)
        {
            base.Start(go);
            start = go.transform.localEulerAngles;
        }

        protected override void Update(float progress)
        {
            // Only z turns, by angle degrees in total from the angle read at Start; x and y are
            // written back as they were read.
            target.transform.localEulerAngles = new Vector3(start.x, start.y, start.z + angle * progress);
        }
    }

    public class GActionCanvasGroupAlphaFadeTo : GActionInterval
    {
        private readonly float alpha;
        private float start;

        public GActionCanvasGroupAlphaFadeTo(float duration, float alpha) : base(duration)
        {
            this.alpha = alpha;
        }

        public override void Start(GameObject go)
        {
            base.Start(go);
            start = go.GetComponent<CanvasGroup>().alpha;
        }

        protected override void Update(float progress)
        {
            target.GetComponent<CanvasGroup>().alpha = start + (alpha - start) * progress;
        }
    }

    /// <summary>Runs its actions one after another.</summary>
    public class GActionSequence : GAction
    {
        private readonly GAction[] actions;
        private int index;

        public GActionSequence(GAction[] actions)
        {
            this.actions = actions;
        }

        public override void Start(GameObject go)
        {
            base.Start(go);
            index = 0;
            // Only the first child starts here. Each later child is started by Step when its
            // predecessor finishes, so it reads its starting values at that moment.
            if (actions.Length > 0)
                actions[0].Start(go);
        }

        public override bool Step(float dt)
        {
            while (index < actions.Length)
            {
                if (!actions[index].Step(dt))
                    return false;
                // dt is zeroed so that this frame's time is not counted twice, and the loop steps
                // the next child at once. This lets CallFunc and zero-length children chain within
                // one frame. An empty sequence finishes on its first Step.
                dt = 0f;
                if (++index < actions.Length)
                    actions[index].Start(target);
            }
            return true;
        }
    }

    /// <summary>Runs its actions together; done when all are done.</summary>
    public class GActionSpawn : GAction
    {
        private readonly GAction[] actions;
        private bool[] done;

        public GActionSpawn(GAction[] actions)
        {
            this.actions = actions;
        }

        public override void Start(GameObject go)
        {
            base.Start(go);
            // done is rebuilt on every Start, so a Spawn restarted by Repeat runs all its children
            // again. A finished child is not stepped further while the others run.
            done = new bool[actions.Length];
            foreach (var action in actions)
                action.Start(go);
        }

        public override bool Step(float dt)
        {
            bool all = true;
            for (int i = 0; i < actions.Length; i++)
            {
                if (!done[i])
                    done[i] = actions[i].Step(dt);
                all &= done[i];
            }
            return all;
        }
    }

    /// <summary>Runs its action the given number of times (uint.MaxValue: for ever).</summary>
    public class GActionRepeat : GAction
    {
        private readonly GAction action;
        private readonly uint times;
        private uint count;

        public GActionRepeat(GAction action, uint times)
        {
            this.action = action;
            this.times = times;
        }

        public override void Start(GameObject go)
        {
            base.Start(go);
            count = 0;
            action.Start(go);
        }

        public override bool Step(float dt)
        {
            // times 0 finishes at once without stepping the child. Otherwise, a child still
            // running returns false.
            if (times == 0 || !action.Step(dt))
                return times == 0;
            // With times 3, count becomes 1, 2 and 3 as each run ends, and the third run returns
            // true. With uint.MaxValue count is never incremented, so the child restarts without
            // end.
            if (times != uint.MaxValue && ++count >= times)
                return true;
            // The restart resets the child's state on the same target. Its next Step comes in the
            // following call, so time left over from this frame is not carried into the new run.
            action.Start(target);
            return false;
        }
    }
}
