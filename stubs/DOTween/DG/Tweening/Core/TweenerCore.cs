// Stand-in for DOTween's TweenerCore: reads the start value through the getter when it starts, then sets the
// eased value between start and end through the setter at each step.
using System;

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue, endValue;
        /// <summary>
        /// The options are only stored, and this stub's ApplyAt never reads them. DOTween's plugins
        /// apply them, for example for snapping or rich text.
        /// </summary>
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        internal readonly Func<T1, T2> toEnd;
        internal readonly Func<T2, T1> fromEnd;
        /// <summary>Unclamped interpolation from start to end.</summary>
        internal readonly Func<T2, T2, float, T2> lerp;
        internal readonly Func<T2, T2, T2> add;
        bool fromValueSet;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration,
            Func<T1, T2> toEnd, Func<T2, T1> fromEnd, Func<T2, T2, float, T2> lerp, Func<T2, T2, T2> add)
        {
            this.getter = getter; this.setter = setter; this.endValue = endValue; this.duration = duration;
            this.toEnd = toEnd; this.fromEnd = fromEnd; this.lerp = lerp; this.add = add;
        }

        internal void SetFrom(bool relative, T2 fromValue, bool hasFromValue)
        {
            isFrom = true;
            isRelative = relative;
            if (hasFromValue) { startValue = fromValue; fromValueSet = true; }
        }

        internal override void Startup()
        {
            T2 current = toEnd(getter());
            if (isFrom)
            {
                T2 from = fromValueSet ? startValue : endValue;
                if (isRelative && add != null) from = add(current, from);
                startValue = from;
                endValue = current;
                setter(fromEnd(startValue));
            }
            else
            {
                startValue = current;
                if (isRelative && add != null) endValue = add(current, endValue);
            }
        }

        internal override void ApplyAt(float position, int loop)
        {
            float t = Eased(position);
            T2 from = startValue, to = endValue;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) { from = endValue; to = startValue; }
            // Incremental loops go on from where the last loop ended: the (unclamped) lerp past 1.
            if (loopType == LoopType.Incremental && loop > 0) t += loop;
            T2 value = lerp(from, to, t);
            try { setter(fromEnd(value)); } catch (Exception e) { UnityEngine.Debug.LogException(e); Kill(false); }
        }

        /// <summary>
        /// This only stores the value, and the duration when it is positive. DOTween also rewinds
        /// the tween and only warns on a value of another type, where this stub's cast throws. The
        /// same holds for ChangeEndValue and ChangeValues.
        /// </summary>
        public override Tweener ChangeStartValue(object newStartValue, float newDuration = -1f)
        {
            startValue = (T2)newStartValue;
            if (newDuration > 0f) duration = newDuration;
            return this;
        }
        public override Tweener ChangeEndValue(object newEndValue, float newDuration = -1f, bool snapStartValue = false)
        {
            endValue = (T2)newEndValue;
            if (newDuration > 0f) duration = newDuration;
            if (snapStartValue && started) startValue = toEnd(getter());
            return this;
        }
        public override Tweener ChangeEndValue(object newEndValue, bool snapStartValue) => ChangeEndValue(newEndValue, -1f, snapStartValue);
        public override Tweener ChangeValues(object newStartValue, object newEndValue, float newDuration = -1f)
        {
            startValue = (T2)newStartValue;
            endValue = (T2)newEndValue;
            if (newDuration > 0f) duration = newDuration;
            return this;
        }
    }
}
