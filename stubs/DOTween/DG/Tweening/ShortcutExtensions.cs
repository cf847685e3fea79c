// Stand-in for DOTween's ShortcutExtensions: tweens of transforms, materials, cameras and others, each with its
// target set so that DOKill and DOComplete find it.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal static T Target<T>(this T t, object target) where T : Tween { t.target = target; return t; }

        static TweenerCore<Vector3, Vector3, VectorOptions> V3(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 end, float duration, object target, bool snapping = false)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = DOTween.To(getter, snapping ? (DOSetter<Vector3>)(v => setter(new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)))) : setter, end, duration);
            t.plugOptions.snapping = snapping;
            return t.Target(target);
        }
        static TweenerCore<Vector3, Vector3, VectorOptions> Axis(DOGetter<Vector3> getter, DOSetter<Vector3> setter, int axis, float end, float duration, object target, bool snapping)
        {
            // Only the one axis moves: the others are read back at each step.
            Vector3 endV = getter();
            endV[axis] = end;
            TweenerCore<Vector3, Vector3, VectorOptions> t = V3(getter, v => { Vector3 cur = getter(); cur[axis] = v[axis]; setter(cur); }, endV, duration, target, snapping);
            t.plugOptions.axisConstraint = axis == 0 ? AxisConstraint.X : axis == 1 ? AxisConstraint.Y : AxisConstraint.Z;
            return t;
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => V3(() => target.position, v => target.position = v, endValue, duration, target, snapping);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => Axis(() => target.position, v => target.position = v, 0, endValue, duration, target, snapping);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => Axis(() => target.position, v => target.position = v, 1, endValue, duration, target, snapping);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => V3(() => target.localPosition, v => target.localPosition = v, endValue, duration, target, snapping);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => Axis(() => target.localPosition, v => target.localPosition = v, 0, endValue, duration, target, snapping);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => Axis(() => target.localPosition, v => target.localPosition = v, 1, endValue, duration, target, snapping);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
            => Axis(() => target.localPosition, v => target.localPosition = v, 2, endValue, duration, target, snapping);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
            => V3(() => target.localScale, v => target.localScale = v, endValue, duration, target);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
            => DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue, float duration)
            => Axis(() => target.localScale, v => target.localScale = v, 0, endValue, duration, target, false);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration)
            => Axis(() => target.localScale, v => target.localScale = v, 1, endValue, duration, target, false);

        static TweenerCore<Quaternion, Vector3, QuaternionOptions> Rotate(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration, RotateMode mode, object target)
        {
            // Fast takes the short way round on each axis; the other modes turn through the whole angle given.
            var t = new TweenerCore<Quaternion, Vector3, QuaternionOptions>(getter, setter, endValue, duration, q => q.eulerAngles, Quaternion.Euler,
                (a, b, f) =>
                {
                    Vector3 d = b - a;
                    if (mode == RotateMode.Fast)
                        for (int i = 0; i < 3; i++) { float x = d[i] % 360f; if (x > 180f) x -= 360f; else if (x < -180f) x += 360f; d[i] = x; }
                    return a + d * f;
                }, (a, b) => a + b);
            t.plugOptions.rotateMode = mode;
            // WorldAxisAdd and LocalAxisAdd are both added to the Euler angles here, so they act
            // alike; DOTween turns about the world axes or the target's own axes respectively.
            if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd) t.isRelative = true;
            return DOTween.Make(t).Target(target);
        }
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => Rotate(() => target.rotation, q => target.rotation = q, endValue, duration, mode, target);
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => Rotate(() => target.localRotation, q => target.localRotation = q, endValue, duration, mode, target);
        public static TweenerCore<Quaternion, Quaternion, NoOptions> DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
            => DOTween.To(() => target.localRotation, q => target.localRotation = q, endValue, duration).Target(target);

        static TweenerCore<Vector3, Path, PathOptions> PathTween(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3[] path, float duration, PathType pathType, PathMode pathMode, object target)
        {
            var t = new TweenerCore<Vector3, Path, PathOptions>(getter, setter, new Path(pathType, path), duration,
                v => new Path(pathType, new[] { v }), p => p.points.Count > 0 ? p.points[p.points.Count - 1] : Vector3.zero,
                (from, to, f) =>
                {
                    // The path runs from where the target stands through the waypoints.
                    var whole = new Path(pathType, from.wps);
                    whole.points.AddRange(to.points);
                    return new Path(pathType, new[] { whole.GetPoint(f) });
                }, null);
            t.plugOptions.mode = pathMode;
            return DOTween.Make(t).Target(target);
        }
        /// <summary>
        /// resolution and gizmoColor are ignored here, in both DOPath and DOLocalPath; DOTween uses
        /// resolution to subdivide curved paths and gizmoColor to draw the path in the editor.
        /// </summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
            => PathTween(() => target.position, v => target.position = v, path, duration, pathType, pathMode, target);
        public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
            => PathTween(() => target.localPosition, v => target.localPosition = v, path, duration, pathType, pathMode, target);

        static Tweener Shake(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, Vector3 strength, int vibrato, bool fadeOut, object target)
        {
            Vector3 origin = default;
            bool read = false;
            var rng = new System.Random();
            int shakes = Mathf.Max(1, (int)(vibrato * duration));
            return DOTween.To(f =>
            {
                if (!read) { origin = getter(); read = true; }
                if (f >= 1f) { setter(origin); return; }
                float power = fadeOut ? 1f - f : 1f;
                int step = (int)(f * shakes);
                var r = new System.Random(step + rng.GetHashCode() % 7);
                var offset = new Vector3(strength.x * (float)(r.NextDouble() * 2 - 1), strength.y * (float)(r.NextDouble() * 2 - 1), strength.z * (float)(r.NextDouble() * 2 - 1));
                setter(origin + offset * power);
            }, 0f, 1f, duration).SetEase(Ease.Linear).Target(target);
        }
        /// <summary>
        /// randomness and snapping are ignored here, as is randomness in DOShakeScale; each axis
        /// gets its own random offset, whereas DOTween turns each shake's direction by up to
        /// randomness degrees and rounds to integers when snapping.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
            => Shake(() => target.localPosition, v => target.localPosition = v, duration, strength, vibrato, fadeOut, target);
        public static Tweener DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
            => Shake(() => target.localScale, v => target.localScale = v, duration, strength, vibrato, fadeOut, target);
        internal static Color Alpha(Color c, float a) { c.a = a; return c; }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
        public static int DOComplete(this Component target, bool withCallbacks = false) => DOTween.Complete(target, withCallbacks);
    }
}
