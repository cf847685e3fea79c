// Stand-in for DOTween's DOTween: the running tweens, stepped once a frame by the engine's loop, and the
// static calls that make, find, pause and kill them.
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();
        static bool hooked;

        public static float timeScale = 1f;
        /// <summary>
        /// This flag is only stored: the stub's TweenerCore always catches setter exceptions and
        /// kills the tween, whereas DOTween does so only when safe mode is on.
        /// </summary>
        public static bool useSafeMode = true;
        public static bool defaultAutoKill = true;
        public static Ease defaultEaseType = Ease.OutQuad;
        public static AutoPlay defaultAutoPlay = AutoPlay.All;
        public static LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly;

        internal static void Add(Tween t)
        {
            if (!hooked)
            {
                hooked = true;
                Engine.Updating += Update;
                Engine.Resetting += () => { running.Clear(); timeScale = 1f; };
            }
            if (defaultAutoPlay == AutoPlay.None || defaultAutoPlay == (t is Sequence ? AutoPlay.AutoPlayTweeners : AutoPlay.AutoPlaySequences))
                t.playing = false;
            running.Add(t);
        }
        internal static void Remove(Tween t) => running.Remove(t);

        static void Update()
        {
            foreach (Tween t in running.ToArray())
                if (!t.killed && !t.inSequence) t.Step((t.independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime) * timeScale);
        }

        static IEnumerable<Tween> Find(object targetOrId)
        {
            foreach (Tween t in running.ToArray()) if (!t.killed && t.Matches(targetOrId)) yield return t;
        }

        /// <summary>
        /// recycleAllByDefault is ignored here; DOTween sets its default recycling from it.
        /// </summary>
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            if (useSafeMode.HasValue) DOTween.useSafeMode = useSafeMode.Value;
            if (logBehaviour.HasValue) DOTween.logBehaviour = logBehaviour.Value;
            return new DOTweenSettings();
        }
        /// <summary>
        /// destroy is ignored here. In DOTween, destroy true also destroys DOTween's own object and
        /// resets its initialization and settings.
        /// </summary>
        public static void Clear(bool destroy = false) { foreach (Tween t in running.ToArray()) t.Kill(false); running.Clear(); }

        public static Sequence Sequence() { var s = new Sequence(); Add(s); return s; }

        internal static TweenerCore<T1, T2, TOpt> Make<T1, T2, TOpt>(TweenerCore<T1, T2, TOpt> t) where TOpt : struct { Add(t); return t; }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => Make(new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration, v => v, v => v, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        public static TweenerCore<long, long, NoOptions> To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
            => Make(new TweenerCore<long, long, NoOptions>(getter, setter, endValue, duration, v => v, v => v, (a, b, t) => (long)System.Math.Round(a + (b - a) * (double)t), (a, b) => a + b));
        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
            => Make(new TweenerCore<Vector2, Vector2, VectorOptions>(getter, setter, endValue, duration, v => v, v => v, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
            => Make(new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration, v => v, v => v, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
            => Make(new TweenerCore<Color, Color, ColorOptions>(getter, setter, endValue, duration, v => v, v => v, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        public static TweenerCore<Quaternion, Quaternion, NoOptions> To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Quaternion endValue, float duration)
            => Make(new TweenerCore<Quaternion, Quaternion, NoOptions>(getter, setter, endValue, duration, v => v, v => v, Quaternion.SlerpUnclamped, (a, b) => a * b));
        public static TweenerCore<string, string, StringOptions> To(DOGetter<string> getter, DOSetter<string> setter, string endValue, float duration)
            => Make(new TweenerCore<string, string, StringOptions>(getter, setter, endValue, duration, v => v, v => v, RevealText, null));
        /// <summary>A virtual tween: the setter gets the eased value between two floats.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            float v = startValue;
            return To(() => v, x => { v = x; setter(x); }, endValue, duration).SetEase(defaultEaseType);
        }

        /// <summary>The end text shown up to the fraction of its characters, after the start text's rest.</summary>
        internal static string RevealText(string from, string to, float t)
        {
            from ??= ""; to ??= "";
            int n = (int)System.Math.Round(to.Length * Mathf.Clamp01(t));
            return to.Substring(0, n) + (n < from.Length ? from.Substring(n) : "");
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in Find(targetOrId)) { t.Kill(complete); n++; }
            return n;
        }
        public static int KillAll(bool complete = false) => Kill(null, complete);
        public static int Complete(object targetOrId, bool withCallbacks = false)
        {
            int n = 0;
            foreach (Tween t in Find(targetOrId)) { t.Complete(withCallbacks); n++; }
            return n;
        }
        public static int Pause(object targetOrId)
        {
            int n = 0;
            foreach (Tween t in Find(targetOrId)) if (t.playing) { t.playing = false; Tween.Call(t.onPause); n++; }
            return n;
        }
        public static int Play(object targetOrId)
        {
            int n = 0;
            foreach (Tween t in Find(targetOrId)) if (!t.playing) { t.playing = true; Tween.Call(t.onPlay); n++; }
            return n;
        }
        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
        {
            foreach (Tween t in Find(targetOrId)) if (!alsoCheckIfIsPlaying || t.playing) return true;
            return false;
        }
    }
}
