// Stand-in for DOTween's TweenSettingsExtensions: the chained settings of tweens and the building of sequences.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { if (t != null) t.autoKill = autoKillOnCompletion; return t; }
        public static T SetId<T>(this T t, string stringId) where T : Tween { if (t != null) t.stringId = stringId; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { if (t != null) t.target = target; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween => SetLoops(t, loops, t?.loopType ?? LoopType.Restart);
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null || t.started) return t;
            t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t != null) { t.ease = ease; t.easeCurve = null; t.easeFunction = null; } return t; }
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween { if (t != null) { t.easeCurve = animCurve; t.ease = Ease.INTERNAL_Custom; } return t; }
        public static T SetEase<T>(this T t, EaseFunction customEase) where T : Tween
        { if (t != null) { t.easeFunction = customEase; t.easeCurve = null; t.ease = Ease.INTERNAL_Custom; } return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { if (t != null) t.independentUpdate = isIndependentUpdate; return t; }
        /// <summary>
        /// updateType is ignored here; DOTween runs the tween in the normal, late, fixed or manual
        /// update it names.
        /// </summary>
        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate) where T : Tween => SetUpdate(t, isIndependentUpdate);
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (t != null && !t.started) t.delay = delay; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onKill = action; return t; }
        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween { if (t != null) t.onWaypointChange = action; return t; }

        /// <summary>
        /// These add to a sequence even after it has started; DOTween refuses changes to a sequence
        /// once it has started.
        /// </summary>
        public static Sequence Append(this Sequence s, Tween t) => s?.Append(t);
        public static Sequence Join(this Sequence s, Tween t) => s?.Join(t);
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s?.Insert(atPosition, t);
        public static Sequence AppendInterval(this Sequence s, float interval) => s?.AppendInterval(interval);
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s?.AppendCallback(callback);
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) => s?.InsertCallback(atPosition, callback);

        public static TweenerCore<T1, T2, TOpt> From<T1, T2, TOpt>(this TweenerCore<T1, T2, TOpt> t) where TOpt : struct
        { t?.SetFrom(false, default, false); return t; }
    }
}
